/*
 * Picks one of three CRC variants: 16-bit CCITT, plain 16-bit, or 32-bit.
 */
namespace System.CRC
{
    public enum CRCCoding
    { CRC16CCITT, CRC16, CRC32 };
}
