/*
 * Parses the four payload bytes of a start linear address record into one 32-bit address; a
 * payload that is null or not exactly four bytes long leaves the record unavailable.
 */
using System;

namespace BradaTia.Tool.ISP.IntelHexFile.Records
{
	internal class StartLinearAddressRecord : Record
	{
		private uint startLinearAddress = 0;
		private byte[] data = null;

		public StartLinearAddressRecord(byte[] tData)
		{
			if(null != tData && 4 == tData.Length)
			{
				this.data = tData;
				try
				{
					// The bytes are reversed because the payload is most significant first; on a
					// little-endian machine {0x00, 0x00, 0x01, 0x00} yields 0x00000100.
					byte[] rd = {tData[3], tData[2], tData[1], tData[0]};
					this.startLinearAddress = BitConverter.ToUInt32(rd, 0);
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
				return HexRecordType.START_LINEAR_ADDRESS_RECORD;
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

		public uint StartLinearAddress
		{
			get
			{
				if(!this.isAvailable) return 0;
				return this.startLinearAddress;
			}
		}
	}
}
