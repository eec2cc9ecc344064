/*
 * Holds one Intel HEX data record. The constructor keeps the bytes and the load offset only when
 * the array is non-null and at most 255 bytes long, the most a one-byte record length field can
 * state, and then sets the inherited isAvailable flag. A rejected record reports length 0, offset
 * 0 and null data instead of throwing. Its type is always DATA_RECORD.
 */
using System;

namespace BradaTia.Tool.ISP.IntelHexFile.Records
{
    internal class DataRecord : Record
    {
        private byte[] data = null;

        private UInt16 loadOffset = 0;

        public DataRecord(UInt16 tLoadOffset, byte[] tData)
        {
            if (null != tData && tData.Length <= 0xFF)
            {
                // The array is kept by reference, so later changes made by the caller show up in
                // Data.
                data = tData;
                loadOffset = tLoadOffset;

                isAvailable = true;
            }
        }

        public override int RecordLength
        {
            get
            {
                // Reads the field directly; it stays null when the constructor rejected the input,
                // which gives 0.
                if (null == data)
                {
                    return 0;
                }
                return data.Length;
            }
        }

        public override UInt16 LoadOffset
        {
            get
            {
                if (!isAvailable)
                {
                    return 0;
                }
                return loadOffset;
            }
        }

        public override HexRecordType RecordType
        {
            get
            {
                return HexRecordType.DATA_RECORD;
            }
        }

        public override byte[] Data
        {
            get
            {
                if (!isAvailable)
                {
                    return null;
                }
                return data;
            }
        }
    }
}
