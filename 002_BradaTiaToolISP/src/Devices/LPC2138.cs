/*
 * Describes one device model to NXP_ARM7 with a fixed signature and the allowed sectors 0 to 26.
 * The single-argument constructor uses the full sector range, and the parameterless one also
 * passes 11059 as fock.
 */
using System;

namespace BradaTia.Tool.ISP.Devices
{
    public class LPC2138 : NXP_ARM7
    {
        private const UInt64 SIGNATURE = 196389;
        private const Byte MIN_SECTOR = 0;
        private const Byte MAX_SECTOR = 26;

        public LPC2138(Byte startSector, Byte endSector, UInt64 fock)
            : base(startSector, endSector, MIN_SECTOR, MAX_SECTOR, fock, SIGNATURE)
        {
        }

        public LPC2138(UInt64 fock)
            : base(MIN_SECTOR, MAX_SECTOR, MIN_SECTOR, MAX_SECTOR, fock, SIGNATURE)
        {
        }

        public LPC2138()
            : base(MIN_SECTOR, MAX_SECTOR, MIN_SECTOR, MAX_SECTOR, 11059, SIGNATURE)
        {
        }
    }
}
