/*
 * One class turns a byte block into a checksum: the coding fixed at construction picks one of
 * three bit-by-bit loops in Sum, and any coding other than the two 16-bit ones takes the 32-bit
 * loop.
 */
namespace System.CRC
{
    /// <summary>
    /// Computes the checksum of a byte block with the algorithm of its CRCCoding:
    /// CRC16CCITT (poly 0x1021, init 0xFFFF), CRC16 (CRC-16/ARC) and CRC32 (zlib).
    /// </summary>
    public class CRCEntity
    {
        private readonly CRCCoding coding;

        public CRCEntity(CRCCoding coding)
        {
            this.coding = coding;
        }

        public ulong Sum(byte[] data)
        {
            switch (coding)
            {
                case CRCCoding.CRC16CCITT:
                    {
                        ushort crc = 0xFFFF;
                        foreach (byte b in data)
                        {
                            // Bytes enter the top eight bits and shift left, so each step tests
                            // bit 15.
                            crc ^= (ushort)(b << 8);
                            for (int i = 0; i < 8; i++)
                                crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                        }
                        // With no bytes the result is the initial 0xFFFF, returned widened to
                        // ulong.
                        return crc;
                    }
                case CRCCoding.CRC16:
                    {
                        ushort crc = 0x0000;
                        foreach (byte b in data)
                        {
                            // Bytes enter the low end and shift right, so 0xA001 is 0x8005 with
                            // its bits reversed.
                            crc ^= b;
                            for (int i = 0; i < 8; i++)
                                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                        }
                        return crc;
                    }
                default:
                    {
                        uint crc = 0xFFFFFFFF;
                        foreach (byte b in data)
                        {
                            crc ^= b;
                            for (int i = 0; i < 8; i++)
                                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                        }
                        // The final XOR inverts all 32 bits, so an empty block gives 0xFFFFFFFF ^
                        // 0xFFFFFFFF = 0.
                        return crc ^ 0xFFFFFFFF;
                    }
            }
        }
    }
}
