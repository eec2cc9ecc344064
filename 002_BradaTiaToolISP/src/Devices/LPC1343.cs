/*
 * Describes one device model by handing its base class a fixed signature and the allowed sectors 0
 * to 7. The single-argument constructor uses the full sector range, and the parameterless one also
 * passes 12000 as fock.
 */
using System;

namespace BradaTia.Tool.ISP.Devices
{
    public class LPC1343 : NXP_ARM_Cortex
    {
        private const UInt64 SIGNATURE = 1023410219UL;
        private const Byte MIN_SECTOR = 0;
        private const Byte MAX_SECTOR = 7;

        public LPC1343(Byte startSector, Byte endSector, UInt64 fock)
            : base(startSector, endSector, MIN_SECTOR, MAX_SECTOR, fock, SIGNATURE)
        {
        }

        public LPC1343(UInt64 fock)
            : base(MIN_SECTOR, MAX_SECTOR, MIN_SECTOR, MAX_SECTOR, fock, SIGNATURE)
        {
        }

        public LPC1343()
            : base(MIN_SECTOR, MAX_SECTOR, MIN_SECTOR, MAX_SECTOR, 12000, SIGNATURE)
        {
        }
    }
}
