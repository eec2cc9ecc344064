/*
 * Drives a serial-connected display module. It turns image files into RGB565 pixel data and
 * font-library files into raw byte blocks, frames them with a 0xAA header and a CC 33 C3 3C
 * trailer, and streams them out through the inherited port Write. A file's numeric ID comes from
 * its file name and picks the slot the data is stored in. The CRC methods recompute a CRC16-CCITT
 * over the same data, ask the device for the CRC it holds for that slot and compare the two.
 * BulkLength is shared by all bulk sends and sets how many bytes each Write carries.
 */
using System;
using System.CRC;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using OpenCV;

namespace XTerminal.Main.Instrument
{
    public class iHMIComponent : iSerialPort
    {
        /// <summary>
        /// Bytes per port Write for bulk sends. The default 1 routes everything through the
        /// byte-by-byte path. Any value set here must be positive because it is used as a divisor.
        /// </summary>
        public int BulkLength { get; set; } = 1;

        public iHMIComponent(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        { }

        /// <summary>
        /// Derives a slot ID from the file name without its extension. "0x1A.bmp" gives 26 through
        /// base-16 parsing, and "12.bin" gives 12 through decimal parsing. Returns false, with id
        /// 0, when the file is missing or the name is not a number.
        /// </summary>
        private bool aGetFileID(string fileName, out uint id)
        {
            id = 0x00;

            if (!File.Exists(fileName))
                return false;

            var fi = new FileInfo(fileName);
            var onlyName = fi.Name;

            // Replace removes every occurrence of the extension text in the name, not only the
            // trailing one.
            if (fi.Extension != string.Empty)
                onlyName = onlyName.Replace(fi.Extension, string.Empty);

            if (onlyName.ToUpper().StartsWith("0X"))
            {
                try
                {
                    id = Convert.ToUInt32(onlyName, 16);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                if (UInt32.TryParse(onlyName, out id))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 加载文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        public void aLoadFile(string fileName)
        {
            uint id = 0x00;

            if (!aGetFileID(fileName, out id))
                return;

            // Files that iImage recognises as images go to the pixel path. Anything else is
            // treated as a font library, and its ID is cut to its low byte, so 300 becomes 44.
            if (iImage.IsImage(fileName))
            {
                aLoadImage(fileName, id);
            }
            else // 字库
            {
                aLoadFontLib(fileName, (byte)id);
            }
        }

        private void aLoadImage(string fileName, uint imageID)
        {
            if (File.Exists(fileName))
            {
                // The pause and the screen clear both happen before any pixel packet is sent.
                Sleep(200);
                aClearScreen();

                // Flag 1 loads a colour image, which aGetImageArray reads as 3 bytes per pixel in
                // blue, green, red order.
                var image = cvlib.CvLoadImage(fileName, 1);
                // Width >= height gives R0 (no rotation); portrait images use R90.
                Rotate rotate = image.width >= image.height ? Rotate.R0 : Rotate.R90;// 判断图片是否进行旋转

                // Each packet carries 120 pixels, so a 480 x 272 image needs 130560 / 120 = 1088
                // packets. Because this is integer division, only whole groups of 120 pixels are
                // sent.
                int packetCount = image.width * image.height / 120;
                // Packet layout: 2 header bytes, a 3-byte pixel offset, 240 data bytes (120 pixels
                // at 2 bytes each) and a 4-byte trailer, 249 bytes in all.
                byte[] packet = new byte[249];

                int pixelOffset = 0;
                int byteOffset = 0;

                var bytes = aGetImageArray(image, rotate);

                for (int i = 0; i < packetCount; i++)
                {
                    packet[0] = 0xAA;
                    packet[1] = 0x72;
                    // The pixel offset is sent big-endian over 24 bits, so offset 240 goes out as
                    // 00 00 F0.
                    packet[2] = (byte)(pixelOffset >> 16);
                    packet[3] = (byte)((pixelOffset >> 8) & 0x00ff);
                    packet[4] = (byte)(pixelOffset & 0x00ff);
                    Array.Copy(bytes, byteOffset, packet, 5, 120 * 2);
                    packet[245] = 0xCC;
                    packet[246] = 0x33;
                    packet[247] = 0xC3;
                    packet[248] = 0x3C;

                    // pixelOffset counts pixels and byteOffset counts bytes, so the third packet
                    // starts at pixel 240 and at byte 480 of the array.
                    pixelOffset += 120;
                    byteOffset += 240;


                    aSendPackageByBulk(packet);
                }

                // After all packets are sent, the displayed frame is stored under the image ID,
                // cut to one byte.
                Sleep(200);
                aSaveImage((byte)imageID);

                // The native image is released only after its pixel array has been built and sent.
                cvlib.CvReleaseImage(ref image);
            }
        }

        /// <summary>
        /// Reads the whole file, then sends a font-library command (AA F2 F2 F2 5A A5, the ID,
        /// trailer) followed by the data. Files up to 1 MiB go as one block after a 3 s pause.
        /// Larger files are split into 1 MiB chunks, each sent under the next ID, so a 2.5 MiB file
        /// with ID 5 fills IDs 5, 6 and 7.
        /// </summary>
        private void aLoadFontLib(string fileName, byte libID)
        {
            if (!File.Exists(fileName))
                return;

            FileStream fs = File.OpenRead(fileName);
            byte[] bytes = new byte[fs.Length];

            int startIndex = 0;
            int fileLength = bytes.Length;
            string id = libID.ToString();

            int rLength;
            // Read may return fewer bytes than asked for, so the loop keeps advancing the offset
            // until the whole length is in memory.
            while (fileLength > 0)
            {
                rLength = fs.Read(bytes, startIndex, fileLength);
                fileLength -= rLength;
                startIndex += rLength;
            }
            // 加载完毕后关闭文件
            fs.Close();
            fs.Dispose();

            // 可读取最大包
            if (bytes.Length <= 1048576)
            {
                var command = new byte[11] { 0xAA, 0xF2, 0xF2, 0xF2, 0x5A, 0xA5, 0x00, 0xCC, 0x33, 0xC3, 0x3C };
                command[6] = libID;

                aSendPackageByBulk(command);
                Sleep(3000);
                aSendPackageByBulk(bytes);
            }
            else // 分包，多字库
            {
                // remaining falls by 1 MiB for each full chunk, and the last, shorter chunk takes
                // what is left and ends the loop.
                long remaining = bytes.Length;
                int chunkIndex = 0;
                while (remaining > 0)
                {
                    if (remaining > 1048576)
                    {
                        var data = new byte[1048576];
                        for (int i = 0; i < 1048576; i++)
                        {
                            data[i] = bytes[chunkIndex * 1048576 + i];
                        }

                        remaining -= 1048576;
                        chunkIndex++;

                        var command = new byte[11] { 0xAA, 0xF2, 0xF2, 0xF2, 0x5A, 0xA5, 0x00, 0xCC, 0x33, 0xC3, 0x3C };
                        command[6] = libID;

                        aSendPackageByBulk(command);
                        // Incremented after the command so the next chunk targets the following
                        // ID. aCRCFontLib checks chunk i against ID + i in the same way.
                        libID++;
                        Sleep(100);
                        aSendPackageByBulk(data);
                        Sleep(3000);
                    }
                    else if (remaining <= 1048576)
                    {
                        var data = new byte[remaining];
                        for (int i = 0; i < remaining; i++)
                        {
                            data[i] = bytes[chunkIndex * 1048576 + i];
                        }

                        remaining -= remaining;
                        chunkIndex++;

                        var command = new byte[11] { 0xAA, 0xF2, 0xF2, 0xF2, 0x5A, 0xA5, 0x00, 0xCC, 0x33, 0xC3, 0x3C };
                        command[6] = libID;

                        aSendPackageByBulk(command);
                        Sleep(100);
                        aSendPackageByBulk(data);
                        Sleep(3000);
                    }

                    // An extra 2 s pause follows every chunk, on top of the 3 s that follows its
                    // data.
                    Sleep(2000);
                }
            }
        }

        /// <summary>
        /// Sends the fixed query frame AA 00 54 plus the trailer; no reply is read here.
        /// </summary>
        public void aShowVersion()
        {
            var pack = new byte[7] { 0xAA, 0x00, 0x54, 0xCC, 0x33, 0xC3, 0x3C };

            aSendPackageByByte(pack);
        }

        /// <summary>
        /// Writes one byte per call and runs Application.DoEvents between bytes, so the window
        /// keeps processing messages during long transfers.
        /// </summary>
        private void aSendPackageByByte(byte[] package)
        {
            if (package != null)
            {
                for (int i = 0; i < package.Length; i++)
                {
                    this.Write(package, i, 1);
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Splits the package into ceil(length / BulkLength) writes. With 249 bytes and BulkLength
        /// 64, writeCount is 248 / 64 + 1 = 4, giving three 64-byte writes and a final write of 249
        /// % 64 = 57. With 256 bytes the remainder is 0, so the last write is a full 64.
        /// </summary>
        private void aSendPackageByBulk(byte[] package)
        {
            if (package == null || package.Length == 0)
                return;

            if (BulkLength == 1)
            {
                aSendPackageByByte(package);
                return;
            }

            int index = 0;
            int writeCount = (package.Length - 1) / BulkLength + 1;
            for (int i = 0; i < writeCount - 1; i++)
            {
                Write(package, index, BulkLength);
                index += BulkLength;
                Application.DoEvents();
            }

            if (package.Length % BulkLength == 0)
                Write(package, index, BulkLength);
            else
                Write(package, index, package.Length % BulkLength);
        }

        /// <summary>
        /// Writes the whole frame in one call. The CRC queries use it and then poll for a reply.
        /// </summary>
        private void aSendPackage(byte[] package)
        {
            if (package != null && package.Length > 0)
            {
                this.Write(package, 0, package.Length);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Frame AA 52 plus the trailer; aLoadImage sends it before streaming pixels.
        /// </summary>
        public void aClearScreen()
        {
            var pack = new byte[6] { 0xAA, 0x52, 0xCC, 0x33, 0xC3, 0x3C };

            aSendPackageByByte(pack);
        }

        /// <summary>
        /// Only the low byte of imageID is sent, so 258 selects slot 2.
        /// </summary>
        public void aShowImage(int imageID)
        {
            var pack = new byte[7] { 0xAA, 0x70, 0x00, 0xCC, 0x33, 0xC3, 0x3C };
            pack[2] = (byte)imageID;

            aSendPackageByByte(pack);
        }

        /// <summary>
        /// Packs a colour into big-endian RGB565. The high byte holds the 5 red bits and the top 3
        /// green bits; the low byte holds the other 3 green bits and the 5 blue bits. White gives
        /// FF FF, and pure red gives F8 00.
        /// </summary>
        public byte[] aGetRGB16Bits(Color color)
        {
            byte[] ret = new byte[2];

            byte R = (byte)(color.R & 0xf8);
            byte G = (byte)(color.G & 0xfc);
            byte B = (byte)(color.B & 0xf8);

            ret[0] = (byte)(R + (G >> 5));
            ret[1] = (byte)((G << 3) + (B >> 3));

            return ret;
        }

        /// <summary>
        /// Inverse of aGetRGB16Bits, leaving the dropped low bits of each channel at zero, so F8 00
        /// gives (248, 0, 0).
        /// </summary>
        public static Color aGetRGB32Bits(byte high, byte low)
        {
            byte R = (byte)(high & 0xf8);
            byte G = (byte)(((high << 5) & 0xE0) | ((low >> 3) & 0x1C));
            byte B = (byte)(low << 3);

            return Color.FromArgb(R, G, B);
        }

        /// <summary>
        /// Converts the loaded 3-byte-per-pixel image to 2-byte RGB565, using the same packing as
        /// aGetRGB16Bits. R0 walks the buffer row by row. R90 makes the rightmost column, read top
        /// to bottom, the first output row, so a portrait image comes out as landscape rows. The
        /// R90 indexing takes each row as exactly width * 3 bytes.
        /// </summary>
        internal static unsafe byte[] aGetImageArray(IplImage image, Rotate rotate)
        {
            int byteCount = image.width * image.height * 2;
            byte[] data = new byte[byteCount];
            byte R, G, B;

            byte r, g;
            int start = 0;
            byte* bytes = (byte*)image.imageData;

            if (rotate == Rotate.R0)// 不旋转
            {
                for (int i = 0; i < image.imageSize; i += 3)
                {
                    // Pixels are stored blue, green, red, so the red byte is at i + 2.
                    R = (byte)(bytes[i + 2] & 0xf8);
                    G = (byte)(bytes[i + 1] & 0xfc);
                    B = (byte)(bytes[i] & 0xf8);

                    r = (byte)(R + (G >> 5));
                    g = (byte)((G << 3) + (B >> 3));

                    data[start++] = r;
                    data[start++] = g;
                }
            }
            else if (rotate == Rotate.R90)// 旋转90度
            {
                for (int j = 0; j < image.width; j++)
                {
                    for (int i = 0; i < image.height; i++)
                    {
                        R = (byte)(bytes[image.width * 3 * i + (image.width - j - 1) * 3 + 2] & 0xf8);
                        G = (byte)(bytes[image.width * 3 * i + (image.width - j - 1) * 3 + 1] & 0xfc);
                        B = (byte)(bytes[image.width * 3 * i + (image.width - j - 1) * 3] & 0xf8);

                        r = (byte)(R + (G >> 5));
                        g = (byte)((G << 3) + (B >> 3));

                        data[start++] = r;
                        data[start++] = g;
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Frame AA E2, the slot, then the trailer; stores the current screen under that slot.
        /// </summary>
        private void aSaveImage(byte index)
        {
            var pack = new byte[7] { 0xAA, 0xE2, 0x00, 0xCC, 0x33, 0xC3, 0x3C };
            pack[2] = index;

            aSendPackageByByte(pack);
        }

        /// <summary>
        /// 计算校验值
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="verify">检验</param>
        /// <returns>0: CRC matches; 1: wrong reply or CRC mismatch; 2: no reply; -1: no ID in the file name</returns>
        public int aCRC(string fileName, out string verify)
        {
            verify = string.Empty;

            if (iImage.IsImage(fileName))
            {
                return aCRCImage(fileName, out verify);
            }
            else
            {
                return aCRCFontLib(fileName, out verify);
            }
        }

        /// <summary>
        /// Computes the CRC locally, then asks the device (AA 7A, ID byte, trailer) for the CRC it
        /// holds for that ID. verifyText is filled before the ID check, so even a -1 result carries
        /// the local CRC.
        /// </summary>
        public int aCRCImage(string fileName, out string verifyText)
        {
            uint id = 0x00;
            verifyText = string.Empty;

            CRCEntity crc = new CRCEntity(CRCCoding.CRC16CCITT);

            var image = cvlib.CvLoadImage(fileName, 1);
            // Uses the same width-versus-height rotation rule as aLoadImage.
            Rotate rotate = image.width >= image.height ? Rotate.R0 : Rotate.R90;// 判断图片是否进行旋转
                                                                                 // 获得 LCD 可用格式的图片
            var data = iImage.ImagetoBytes(image, rotate);
            cvlib.CvReleaseImage(ref image);

            int sum = (int)crc.Sum(data);
            // Formatted as four uppercase hex digits, so a sum of 0x1A2 shows as 01A2.
            verifyText = Convert.ToString(sum, 16).ToUpper().PadLeft(4, '0');

            // With a valid ID, the input buffer is cleared first so leftover bytes cannot count
            // toward the 8-character reply.
            if (aGetFileID(fileName, out id))
            {
                // 清除缓冲区
                DiscardInBuffer();
                byte[] command = new byte[7] { 0xAA, 0x7A, 0x00, 0xCC, 0x33, 0xC3, 0x3C };
                command[2] = (byte)id;

                // 发送
                aSendPackage(command);

                string reply = string.Empty;
                DateTime now = DateTime.Now;

                // Polls every 100 ms for up to 2 s and stops as soon as exactly 8 characters have
                // arrived. If more than 8 arrive, the loop runs until the timeout and the reply is
                // rejected.
                while (true)
                {
                    var time = DateTime.Now - now;
                    if (time.TotalMilliseconds > 2 * 1000)
                    {
                        break;
                    }

                    Sleep(100);
                    reply += ReadExisting();
                    if (reply.Length == 8)
                        break;
                }

                if (reply.Length == 0)
                    return 2;
                if (reply.Length == 8)
                {
                    // Expected reply: AA 7A, CRC high byte, CRC low byte, then the CC 33 C3 3C
                    // trailer.
                    if ((reply[0] == 0xAA) && (reply[1] == 0x7A) &&// header
                        (reply[4] == 0xCC) && (reply[5] == 0X33) && (reply[6] == 0XC3) && (reply[7] == 0X3C))// end
                    {
                        int deviceCrc = (reply[2] << 8) | (reply[3]);

                        if (deviceCrc == sum)
                        {
                            return 0x00;
                        }
                        else
                        {
                            return 0x01;
                        }
                    }
                    return 0x01;
                }
                else
                {
                    return 0x01;
                }
            }

            return -1;
        }

        /// <summary>
        /// Checks a font-library file in 1 MiB chunks against consecutive IDs, the way aLoadFontLib
        /// stored them. The chunk count is (length - 1) / 1 MiB + 1, so 2.5 MiB gives 3 chunks with
        /// a last one of 524288 bytes, and an empty file gives one empty chunk. It stops at the
        /// first mismatch, so verifyText lists CRCs up to and including that chunk. It returns 0
        /// only when all chunks matched.
        /// </summary>
        public int aCRCFontLib(string fileName, out string verifyText)
        {
            uint id = 0x00;
            verifyText = string.Empty;

            CRCEntity crc = new CRCEntity(CRCCoding.CRC16CCITT);

            if (aGetFileID(fileName, out id))
            {
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                fs.Close();
                fs.Dispose();

                int length = (bytes.Length - 1) / 1024 / 1024 + 1;
                bool[] chunkMatches = new bool[length];

                for (int i = 0; i < length; i++)
                {
                    byte[] data = null;
                    if (i == length - 1)
                        data = new byte[bytes.Length - 1024 * 1024 * (length - 1)];
                    else
                        data = new byte[1024 * 1024];

                    Array.Copy(bytes, 1024 * 1024 * i, data, 0, data.Length);

                    // id + i is cut to a byte before it is sent.
                    var deviceCrc = aCRCFontLib((byte)(id + i), data.Length);
                    var sum = (ushort)crc.Sum(data);

                    verifyText += Convert.ToString(sum, 16).ToUpper().PadLeft(4, '0') + " ";

                    if (deviceCrc == sum)
                    {
                        chunkMatches[i] = true;
                    }
                    else
                    {
                        chunkMatches[i] = false;
                        break;
                    }
                }

                for (int i = 0; i < chunkMatches.Length; i++)
                {
                    if (!chunkMatches[i])
                    {
                        return 0x01;
                    }
                }

                return 0x00;
            }
            else
                return -1;
        }

        /// <summary>
        /// Asks the device for the CRC of a stored library: AA F3, the ID, the chunk length as 4
        /// big-endian bytes, then the trailer. A length of 524288 goes out as 00 08 00 00. Returns
        /// 0 when no well-formed 8-character reply arrives within about 2 s.
        /// </summary>
        private UInt16 aCRCFontLib(byte libID, int length)
        {
            byte[] lengthBytes = new byte[4];

            lengthBytes[0] = (byte)(length >> 24);
            lengthBytes[1] = (byte)(length >> 16);
            lengthBytes[2] = (byte)(length >> 8);
            lengthBytes[3] = (byte)length;

            // 清除缓冲区
            DiscardInBuffer();
            byte[] command = new byte[11] { 0xAA, 0xF3, 0x00, 0x00, 0x00, 0x00, 0x00, 0xCC, 0x33, 0xC3, 0x3C };
            command[2] = libID;
            command[3] = lengthBytes[0];
            command[4] = lengthBytes[1];
            command[5] = lengthBytes[2];
            command[6] = lengthBytes[3];

            // 发送
            aSendPackage(command);

            string reply = string.Empty;
            DateTime now = DateTime.Now;

            while (true)
            {
                var time = DateTime.Now - now;
                if (time.TotalMilliseconds > 2 * 1000)
                {
                    break;
                }

                Sleep(100);
                reply += ReadExisting();
                if (reply.Length == 8)
                    break;
            }

            if (reply.Length == 8)
            {
                if ((reply[0] == 0xAA) && (reply[1] == 0xF3) &&// header
                    (reply[4] == 0xCC) && (reply[5] == 0X33) && (reply[6] == 0XC3) && (reply[7] == 0X3C))// end
                {
                    return (UInt16)((reply[2] << 8) | reply[3]);
                }
            }

            return 0x00;
        }

        /// <summary>
        /// Splits an RGB565 value into its 5-, 6- and 5-bit fields and passes them on unscaled, so
        /// FF FF gives (31, 63, 31) rather than values in 0-255.
        /// </summary>
        public Color GetSystemColor(byte high, byte low)
        {
            int rgb565 = high << 8 | low;
            int R = rgb565 >> 11, G = rgb565 >> 5 & 0x3f, B = rgb565 & 0x1f;

            return Color.FromArgb(R, G, B);
        }
    }
}
