/*
 * Failure kinds ISPLoader passes with ErrorReceived, from the hex file through connection, erase,
 * write and verify.
 */
namespace BradaTia.Tool.ISP
{
    //
    // 摘要:
    //     ISP 错误类型
    public enum ISPError
    {
        FileError,
        HandshakeFailed,
        UnlockFailed,
        SignatureMismatch,
        EraseFailed,
        WriteFailed,
        ReadFailed,
        VerifyFailed,
        CommunicationError
    }
}
