using System;

namespace BradaTia.Tool.ISP.IntelHexFile.Records
{
    internal class StartSegmentAddressRecord : Record
	{
        // Start Segment Address Record
        // For 8086/80286 processors, the address pointed to by the address
        // register CS:IP will be transferred directly to the user
        // (CS- The code segment register, IP- Instruction Pointer)

        private uint startSegmentAddress = 0;
		private byte[] data = null;

		public StartSegmentAddressRecord(byte[] tData)
		{
			// Any other length leaves isAvailable false, so all getters return 0 or null.
			if(null != tData && 4 == tData.Length)
			{
				this.data = tData;
				try
				{
					// Record bytes are big-endian and are reversed for BitConverter on a
					// little-endian host.
					byte[] rd = {tData[3], tData[2], tData[1], tData[0]};
					this.startSegmentAddress = BitConverter.ToUInt32(rd, 0);
				}
				catch(Exception x)
				{
					x.ToString();
					return;
				}

				this.isAvailable = true;
			}
		}

		public override int RecordLength
		{
			get
			{
				if(!this.isAvailable) return 0;

				return 4;
			}
		}

		public override HexRecordType RecordType
		{
			get
			{
				return HexRecordType.START_SEGMENT_ADDRESS_RECORD;
			}
		}

		public override byte[] Data
		{
			get
			{
				if(!this.isAvailable) return null;
				return this.data;
			}
		}

		public uint StartSegmentAddress
		{
			get
			{
				if(!this.isAvailable) return 0;
                return ((uint)this.CS << 4) + this.IP;  // 20-bit equalent: CS * 16 + IP
			}
		}

        public ushort CS
		{
			get
			{
				if(!this.isAvailable) return 0;
                return (ushort)(this.startSegmentAddress >> 16);
			}
		}

        public ushort IP
		{
			get
			{
				if(!this.isAvailable) return 0;
                return (ushort)(this.startSegmentAddress & 0xFFFF);
			}
		}
	}
}
