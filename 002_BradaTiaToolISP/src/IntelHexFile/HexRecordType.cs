/*
 * Intel HEX record types; each value equals the type byte the parser casts from a record line.
 */
namespace BradaTia.Tool.ISP.IntelHexFile
{
    //
    // 摘要:
    //     Intel HEX 记录类型 (值即文件中的类型码)
    public enum HexRecordType
    {
        DATA_RECORD = 0x00,
        END_OF_FILE_RECORD = 0x01,
        EXTEND_SEGMENT_ADDRESS_RECORD = 0x02,
        START_SEGMENT_ADDRESS_RECORD = 0x03,
        EXTEND_LINEAR_ADDRESS_RECORD = 0x04,
        START_LINEAR_ADDRESS_RECORD = 0x05
    }
}
