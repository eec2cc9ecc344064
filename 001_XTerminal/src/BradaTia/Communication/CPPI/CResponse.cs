/*
 * Result codes for a response: success, or one of three failure kinds.
 */
namespace BradaTia.Communication.CPPI
{
    public enum CResponse
    {
        OK,
        CError,
        InvalidTelegram,
        CRCError
    }
}
