using System;

namespace BradaTia.Tool.ISP.IntelHexFile.Records
{
    internal class ExtendSegmentAddressRecord : Record
	{
        // Extended Segment Address Record.
        // For 8086/80286 processors, when using segmented addressing,
        // this record provides a 16-bit base address for subsequent
        // data records. (cf. 20.4.1)

		private ushort extendSegmentUpperBaseAddress = 0;
		private byte[] data = null;

		public ExtendSegmentAddressRecord(byte[] tData)
		{
			// Any other length leaves isAvailable false, so every getter returns 0 or null.
			if (null != tData && 2 == tData.Length)
			{
				this.data = tData;
				try
				{
					// Record bytes are big-endian, so they are swapped before BitConverter reads
					// them on a little-endian host: {0x12, 0x34} gives 0x1234.
					byte[] rd = {tData[1], tData[0]};
					this.extendSegmentUpperBaseAddress = BitConverter.ToUInt16(rd, 0);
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

				return 2;
			}
		}

		public override HexRecordType RecordType
		{
			get
			{
				return HexRecordType.EXTEND_SEGMENT_ADDRESS_RECORD;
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

		public uint ExtendSegmentBaseAddress
		{
			get
			{
				if(!this.isAvailable) return 0;
                // Shift left 4 bit
                // (one hexadecimal digit) represents 4 bits.
				return ((uint)this.extendSegmentUpperBaseAddress << 4); 
			}
		}
	}
}
