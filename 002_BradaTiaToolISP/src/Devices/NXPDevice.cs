/*
 * Holds the settings shared by each NXP device model: the allowed sector range, the selected start
 * and end sectors, fock, a RAM start address, the expected signature and a ReadFlashInfo.
 * Subclasses pass all of these through the one constructor. After that, only StartSector,
 * EndSector and Fock can change. IsSignatureOK compares a signature string obtained elsewhere with
 * the stored value written in decimal.
 */
using System;

namespace BradaTia.Tool.ISP.Devices
{
    //
    // 摘要:
    //     NXP设备模型
    public abstract class NXPDevice
    {
    	public byte MinSector { get { return this.minSector; }}
        public readonly byte minSector = 0x00;

    	public byte MaxSector { get { return this.maxSector; }}
        public readonly byte maxSector = 0x00;

        private byte startSector = 0x00;
        public byte StartSector {
            get { return this.startSector; }
            set {
                // Only the lower bound is checked: a value below MinSector is dropped and the
                // previous start sector is kept.
                if ( value >= this.MinSector)
                    this.startSector = value;
            }
        }

        private byte endSector = 0x00;
        public byte EndSector {
            get { return this.endSector;}
            set {
                // Only the upper bound is checked: a value above MaxSector is dropped and the
                // previous end sector is kept.
                if (value <= this.MaxSector)
                    this.endSector = value;
            }
        }

        private ulong fock = 12000;
        public ulong Fock { get { return this.fock; } set { this.fock = value; } }
        
        private ulong startRAMAddress = 0x10000200;
        public ulong StartRAMAddress { get { return this.startRAMAddress; } }

        private ulong signature = 0x00000000;
        public ulong Signature { get { return this.signature; } }

        private ReadFlashInfo readFlashSetting = null;
		public ReadFlashInfo ReadFlashSetting { get{ return this.readFlashSetting; } }
      
        /// <summary>
        /// Fields are assigned directly, so the property setter checks do not apply to the start
        /// and end sectors passed here.
        /// </summary>
        public NXPDevice(byte startSector, byte endSector, byte minSector, byte maxSector, ulong fock, ulong startRAMAddress, ulong signature, ReadFlashInfo flashInfo)
        {

        	this.minSector = minSector;
        	this.maxSector = maxSector;

            this.startSector = startSector;
            this.endSector = endSector;

            this.fock = fock;

            this.startRAMAddress = startRAMAddress;
            
            this.signature = signature;

            this.readFlashSetting = flashInfo;
        }

        public virtual bool IsSignatureOK(String signatureStr)
        {
        	if(String.IsNullOrEmpty(signatureStr)) return false;
        	
        	// The "d" format gives plain decimal digits; for example, a signature of 0x1F formats
        	// as "31". The caller must therefore pass decimal text, and it must match exactly.
        	String resultStr = String.Format("{0:d}", this.signature);
        	
        	if(resultStr.Equals(signatureStr)) return true;
        	
        	return false;
        }

        /// <summary>
        /// Bundles code text, size, checksum and mode given by a subclass; every value is read-only
        /// once constructed.
        /// </summary>
        public class ReadFlashInfo
        {
            public ulong RunChecksum { get { return this.runChecksum; } }
            public ulong RunSize { get { return this.runSize; } }
            public String RunCodeContent { get { return this.runCodeContent; } }
            public byte RunMode { get { return this.runMode; } }

            private ulong runChecksum = 0;
            private ulong runSize = 0;
            private String runCodeContent = null;
            private byte runMode = 0;

            public ReadFlashInfo(String codeStr, ulong sz, ulong checkSum, byte runMode)
            {
                this.runCodeContent = codeStr;
                this.runSize = sz;
                this.runChecksum = checkSum;
                this.runMode = runMode;
            }
        }

    }
}
