/*
 * Supplies the settings shared by the device classes derived from it. NXPDevice receives the fixed
 * address 0x40000200 and a ReadFlashInfo built from the RUN_ constants, together with each model's
 * sectors, fock and signature.
 */
using System;

namespace BradaTia.Tool.ISP.Devices
{
    public abstract class NXP_ARM7 : NXPDevice
    {
        private const UInt64 RUN_SIZE = 24;
        private const UInt64 RUN_CHECKSUM = 2837;
        private const string RUN_PROGRAMCONTENT = "8#`\"?Y0$0H.,`$(#E#N\"!X1[_+^%`P!_@";
        private const Byte RUN_MODE = 1;

        public NXP_ARM7(Byte startSector, Byte endSector, Byte minSector, Byte maxSector, UInt64 fock, UInt64 signature)
            : base(startSector, endSector, minSector, maxSector, fock, 0x40000200, signature, new ReadFlashInfo(RUN_PROGRAMCONTENT, RUN_SIZE, RUN_CHECKSUM, RUN_MODE))
        {
        }
    }
}
