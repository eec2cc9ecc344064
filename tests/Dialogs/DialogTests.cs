/*
 * Drives the logic behind three tool dialogs without showing them: the CRC calculator's text
 * parsing, the data-package telegram builder and decoder, and the image converter's RGB565 output
 * file.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using XTerminal.Main;
using XTerminal.Main.Conversion;
using Xunit;

namespace XTerminal.Tests.Dialogs
{
    public class DialogTests
    {
        [Fact]
        public void CrcCalculatorGivesEachCoding()
        {
            string result;
            // The hex pairs, split by spaces and a line break, spell the ASCII digits 1 to 9, so
            // each coding must print its usual check value.
            Assert.True(new FormCRCCalc().Calculate("31 32 33 34 35\r\n36 37 38 39", out result));
            Assert.Contains("CRC16CCITT: 29B1", result);
            Assert.Contains("CRC16: BB3D", result);
            Assert.Contains("CRC32: CBF43926", result);
        }

        [Fact]
        public void CrcCalculatorRefusesTextThatIsNotHex()
        {
            string result;
            Assert.False(new FormCRCCalc().Calculate("31 3G", out result));
            // "3G" has a non-hex digit and a lone "3" is half a byte, so both inputs fail and must
            // leave an explanation in result.
            Assert.False(new FormCRCCalc().Calculate("31 3", out result));
            Assert.NotEmpty(result);
        }

        [Fact]
        public void DataPackageMakesAndDecodesTelegram()
        {
            FormDataPackage form = new FormDataPackage();
            string frame, decoded;
            Assert.True(form.MakeTelegram("05", "0102", "01 02 03", out frame));
            Assert.Equal("AA BB CC DD 05 02 01 02 00 03 01 02 03 29 D4 DD CC BB AA", frame);

            Assert.True(form.Decode(frame, out decoded));
            Assert.Equal("Response: OK\r\nAddress: 05\r\nCode: 0102\r\nBlock: 01 02 03\r\n", decoded);
            // With its last checksum byte changed the frame still decodes, but the report stops
            // after the CRCError response line.
            Assert.True(form.Decode(frame.Replace("29 D4", "29 D5"), out decoded));
            Assert.Equal("Response: CRCError\r\n", decoded);
        }

        [Fact]
        public void ImageConverterWritesRgb565BesideThePicture()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string png = Path.Combine(dir, "pic.png");
            using (Bitmap bmp = new Bitmap(2, 1))
            {
                bmp.SetPixel(0, 0, Color.FromArgb(255, 0, 0));
                bmp.SetPixel(1, 0, Color.FromArgb(0, 0, 255));
                bmp.Save(png, ImageFormat.Png);
            }

            string bin = new FormImageConverter().ConvertImage(png);

            Assert.Equal(Path.Combine(dir, "pic.bin"), bin);
            // Pure red packs to 0xF800, with its five red bits set, and pure blue packs to 0x001F;
            // each value is written high byte first.
            Assert.Equal(new byte[] { 0xF8, 0x00, 0x00, 0x1F }, File.ReadAllBytes(bin));
            Directory.Delete(dir, true);
        }
    }
}
