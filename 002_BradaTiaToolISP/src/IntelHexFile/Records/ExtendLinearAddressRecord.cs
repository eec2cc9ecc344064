/*
 * Turns the two payload bytes of an extended linear address record into a 16-bit value, which
 * UpperLinearBaseAddress shifts into place.
 */
using System;

namespace BradaTia.Tool.ISP.IntelHexFile.Records
{
	internal class ExtendLinearAddressRecord : Record
	{
        // Extended Linear Address Record.
        // For 32-bit processors, this record scpecifies bits 16 to 31 of a
        // the linear base address for subsequent data records.
		private ushort upperLinearBaseAddress = 0;
		private byte[] data = null;

		public ExtendLinearAddressRecord(byte[] tData)
		{
			// Any other payload leaves isAvailable false, so RecordLength and the address read 0
			// and Data reads null.
			if(null != tData && 2 == tData.Length)
			{
				this.data = tData;
				try
				{
					// The bytes are swapped because the record stores the high byte first; on a
					// little-endian machine {0x12, 0x34} yields 0x1234.
					byte[] rd = {tData[1], tData[0]};
					this.upperLinearBaseAddress = BitConverter.ToUInt16(rd, 0);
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
				return HexRecordType.EXTEND_LINEAR_ADDRESS_RECORD;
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

		public uint UpperLinearBaseAddress
		{
			get
			{
				if(!this.isAvailable) return 0;
				// For example, a stored 0x1234 yields the base 0x12340000.
				return ((uint)this.upperLinearBaseAddress << 16);
			}
		}
	}
}
