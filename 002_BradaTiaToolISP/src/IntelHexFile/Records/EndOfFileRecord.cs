/*
 * Represents the Intel HEX end-of-file record, which has no payload: its length is 0 and Data is
 * an empty, non-null array.
 */
namespace BradaTia.Tool.ISP.IntelHexFile.Records
{
	internal class EndOfFileRecord : Record
	{
		public override int RecordLength
		{
			get
			{
				return 0;
			}
		}

		public override HexRecordType RecordType
		{
			get
			{
				return HexRecordType.END_OF_FILE_RECORD;
			}
		}

		public override byte[] Data
		{
			get
			{
				return new byte[]{};
			}
		}
	}
}
