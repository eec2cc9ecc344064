/*
 * Supplies what the Cortex-based models share: each instance gets RAM start 0x10000200 and a
 * ReadFlashInfo built from the same constants, so a subclass only provides sector bounds, fock and
 * signature.
 */
using System;

namespace BradaTia.Tool.ISP.Devices
{
    //
    // 摘要:
    //     ARM Cortex 下载配置
    public abstract class NXP_ARM_Cortex : NXPDevice
    {
        private const ulong RUN_SIZE = 16;
        private const ulong RUN_CHECKSUM = 1010;
        private const String RUN_PROGRAMCONTENT = "0`DA/\\`$!`6!P1P``0,`/0*&&M";
        private const byte RUN_MODE = 0;

        public NXP_ARM_Cortex(byte startSector, byte endSector, byte minSector, byte maxSector, ulong fock, ulong signature)
            : base(startSector, endSector, minSector, maxSector, fock, 0x10000200, signature, new ReadFlashInfo(RUN_PROGRAMCONTENT, RUN_SIZE, RUN_CHECKSUM, RUN_MODE))
        {            
        }
    }
    
    
}
