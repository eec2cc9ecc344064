using System;
using System.Globalization;
using BradaTia.Tool.ISP.IntelHexFile.Records;

namespace BradaTia.Tool.ISP.IntelHexFile
{
    //
    // 摘要:
    //     读取一行 Intel HEX 文本 ":LLAAAATT<data>CC"
    internal static class RecordParser
    {
        /// <summary>
        /// Returns null when the line is not a record: no leading ':', not hex, a length that does
        /// not match LL, a checksum that does not bring the byte sum to 0, or an unknown type.
        /// </summary>
        public static Record Parse(string line)
        {
            if (string.IsNullOrEmpty(line) || line[0] != ':' || line.Length < 11 || (line.Length - 1) % 2 != 0)
                return null;

            byte[] bytes = new byte[(line.Length - 1) / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(line.Substring(1 + i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return null;
            }

            // Length, offset, type and checksum take 5 bytes.
            int length = bytes[0];
            if (bytes.Length != length + 5)
                return null;

            byte sum = 0;
            foreach (byte b in bytes)
                sum += b;
            if (sum != 0)
                return null;

            UInt16 loadOffset = (UInt16)((bytes[1] << 8) | bytes[2]);
            byte[] data = new byte[length];
            Array.Copy(bytes, 4, data, 0, length);

            Record record;
            switch ((HexRecordType)bytes[3])
            {
                case HexRecordType.DATA_RECORD:
                    record = new DataRecord(loadOffset, data);
                    break;
                case HexRecordType.END_OF_FILE_RECORD:
                    record = new EndOfFileRecord();
                    break;
                case HexRecordType.EXTEND_SEGMENT_ADDRESS_RECORD:
                    record = new ExtendSegmentAddressRecord(data);
                    break;
                case HexRecordType.START_SEGMENT_ADDRESS_RECORD:
                    record = new StartSegmentAddressRecord(data);
                    break;
                case HexRecordType.EXTEND_LINEAR_ADDRESS_RECORD:
                    record = new ExtendLinearAddressRecord(data);
                    break;
                case HexRecordType.START_LINEAR_ADDRESS_RECORD:
                    record = new StartLinearAddressRecord(data);
                    break;
                default:
                    return null;
            }

            // A record whose data has the wrong length for its type reports no data.
            if (null == record.Data)
                return null;
            return record;
        }
    }
}
