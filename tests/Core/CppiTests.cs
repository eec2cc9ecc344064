/*
 * Checks the CPPI library's CRC entity and its telegram framing. Each CRC coding is run over the
 * ASCII digits 1 to 9 and compared with its known check value. A built telegram is then parsed
 * back through CDatagram, both intact and after single changes.
 */
using System.CRC;
using System.Text;
using BradaTia.Communication.CPPI;
using Xunit;

namespace XTerminal.Tests.Core
{
    public class CppiTests
    {
        [Theory]
        [InlineData(CRCCoding.CRC16CCITT, 0x29B1UL)]
        [InlineData(CRCCoding.CRC16, 0xBB3DUL)]
        [InlineData(CRCCoding.CRC32, 0xCBF43926UL)]
        public void CheckValueOfEachCoding(CRCCoding coding, ulong check)
        {
            // Encoding.ASCII turns "123456789" into the nine bytes 0x31 to 0x39, which is the
            // input these check values belong to.
            Assert.Equal(check, new CRCEntity(coding).Sum(Encoding.ASCII.GetBytes("123456789")));
        }

        [Fact]
        public void TelegramParsesBackThroughDatagram()
        {
            byte[] frame = new CTelegram(0x05, 0x0102, new byte[] { 1, 2, 3 }).Telegram;
            CDatagram datagram = new CDatagram(frame);
            Assert.Equal(CResponse.OK, datagram.Response);
            Assert.Equal(0x05, datagram.Address);
            Assert.Equal(0x0102, datagram.Code);
            Assert.Equal(new byte[] { 1, 2, 3 }, datagram.Block);
        }

        [Fact]
        public void DatagramReportsBadFrames()
        {
            byte[] frame = new CTelegram(0x05, 0x0102, new byte[] { 1, 2, 3 }).Telegram;
            byte[] changed = (byte[])frame.Clone();
            // Flipping every bit of byte 11 leaves the start of the frame intact, so the frame is
            // still recognised and the mismatch shows only as CRCError.
            changed[11] ^= 0xFF;
            Assert.Equal(CResponse.CRCError, new CDatagram(changed).Response);

            byte[] header = (byte[])frame.Clone();
            header[0] = 0x00;
            Assert.Equal(CResponse.InvalidTelegram, new CDatagram(header).Response);

            // A code with its top bit set (0x8102) must come back as CError rather than OK.
            Assert.Equal(CResponse.CError, new CDatagram(new CTelegram(0x05, 0x8102).Telegram).Response);
        }
    }
}
