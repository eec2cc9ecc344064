/*
 * Describes one device model to NXP_ARM7 with a fixed signature and the allowed sectors 0 to 27,
 * using 12000 as fock when none is given. It also replaces the signature check with its own looser
 * test.
 */
using System;

namespace BradaTia.Tool.ISP.Devices
{
    public class LPC2368 : NXP_ARM7
    {
        private const UInt64 SIGNATURE = 369162533;
        private const Byte MIN_SECTOR = 0;
        private const Byte MAX_SECTOR = 27;

        public LPC2368(Byte startSector, Byte endSector, UInt64 fock)
            : base(startSector, endSector, MIN_SECTOR, MAX_SECTOR, fock, SIGNATURE)
        {
        }

        public LPC2368(UInt64 fock)
            : base(MIN_SECTOR, MAX_SECTOR, MIN_SECTOR, MAX_SECTOR, fock, SIGNATURE)
        {
        }

        public LPC2368()
            : base(MIN_SECTOR, MAX_SECTOR, MIN_SECTOR, MAX_SECTOR, 12000, SIGNATURE)
        {
        }

        public override bool IsSignatureOK(string signatureStr)
        {
            try
            {
                if (string.IsNullOrEmpty(signatureStr))
                    return false;
                // Any non-empty string that Convert.ToUInt64 accepts passes, and it is not
                // compared to SIGNATURE; "42" returns true, while "abc" or "-1" throw and return
                // false.
                Convert.ToUInt64(signatureStr);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
