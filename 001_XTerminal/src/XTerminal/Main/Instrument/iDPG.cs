/*
 * Drives a serial-connected gauge. It reads the model, serial number and firmware version through
 * text queries, and writes new firmware through a binary exchange. Each binary command follows one
 * pattern: discard pending input, write a frame, then poll every 100 ms and collect bytes until
 * the reply has a fixed shape or a timeout passes. Every frame except the reset starts 0x80 0x7F,
 * then a length byte and its complement, and ends in an XOR checksum. LSDLoadFirmware parses a
 * text image into address segments, sends them in 62-byte chunks through LSDWriteFlash, and
 * reports progress through the event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Globalization;
using XTerminal.Properties;

namespace XTerminal.Main.Instrument
{
    public class iDPG : iInstrument
    {
        public iDPG(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            IsAvailable = true;
        }

        #region Events

        /// <summary>
        /// Raised by LSDLoadFirmware after each chunk that writes successfully, with the share of
        /// chunks done as a percent from 0 to 100.
        /// </summary>
        public event OnLoadingProgressChangedEventHandler OnLoadingProgressChanged;

        #endregion

        #region Properties

        public override Type InstrumentType
        {
            get { return typeof(DPGInstrument); }
        }

        public override Image Image
        {
            get { return Resources.iPGauge; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Asks for type, code and version in turn, splits each reply on ':' and keeps its fourth
        /// field. A property stays unchanged when its reply lacks the expected tag or has fewer
        /// than four fields, and the method returns true even when nothing answered.
        /// </summary>
        public override bool Update()
        {
            string data = SendCommand("255:R:OTYPE", "\0", 3);
            string[] result;

            if (data.Contains("F:OTYPE"))
            {
                result = data.Split(':');
                if ((result != null) && (result.Length > 3))
                {
                    Model = result[3];
                    // A non-empty Model entry in the profile section named after the runtime class
                    // replaces the reported model; it is read only when the type reply was valid.
                    string model = new Profile().GetValue(GetType().Name, "Model");
                    if (model != string.Empty)
                        Model = model;
                }
            }

            data = SendCommand("255:R:OCODE", "\0", 3);
            if (data.Contains("F:OCODE"))
            {
                result = data.Split(':');
                if ((result != null) && (result.Length > 3))
                {
                    SerialNumber = result[3];
                }
            }

            data = SendCommand("255:R:OVER", "\0", 3);
            if (data.Contains("F:OVER"))
            {
                result = data.Split(':');
                if ((result != null) && (result.Length > 3))
                {
                    FwVersion.Text = result[3];
                }
            }

            return true;
        }

        /// <summary>
        /// XORs every byte but the last, which is the checksum slot the caller fills. In frames
        /// starting 0x80 0x7F n ~n those four bytes cancel to zero, so for the handshake frame the
        /// result is 0x22 ^ 0x45 = 0x67. An empty array throws.
        /// </summary>
        private byte Xor(byte[] bytes)
        {
            byte result = bytes[0];

            for (int i = 1; i < bytes.Length - 1; i++)
            {
                result ^= bytes[i];
            }

            return result;
        }

        /// <summary>
        /// XORs length bytes from startIndex; a length of 0 or 1 returns bytes[startIndex] alone.
        /// </summary>
        private byte Xor(byte[] bytes, int startIndex, int length)
        {
            byte result = bytes[startIndex];

            for (int i = startIndex + 1; i < startIndex + length; i++)
            {
                result ^= bytes[i];
            }

            return result;
        }

        /// <summary>
        /// Sends a fixed five-byte sequence with no checksum and waits about one second for an
        /// 8-byte reply whose seventh byte is 0x10.
        /// </summary>
        public bool LSDReset()
        {
            byte[] Bytes = { 0x88, 0x01, 0x55, 0x66, 0x77 };

            DiscardInBuffer();
            Write(Bytes, 0, Bytes.Length);

            List<byte> received = new List<byte>();
            DateTime time = DateTime.Now;

            while (true)
            {
                Sleep(100);
                int nRead = BytesToRead;
                if (nRead > 0)
                {
                    byte[] data = new byte[nRead];
                    Read(data, 0, nRead);
                    received.AddRange(data);
                    // The check runs only when the running total is exactly 8, so a reply that
                    // totals more than 8 bytes is never accepted and the call ends with false.
                    if (received.Count == 8)
                    {
                        if (received[6] == 0x10)
                        {
                            return true;
                        }
                    }
                }
                // The timeout is tested after the read, so bytes that came in during the last pass
                // are still examined.
                if ((DateTime.Now - time).TotalMilliseconds >= 1000) break;
            }

            return false;
        }

        /// <summary>
        /// Succeeds once all bytes gathered so far, read as ASCII and upper-cased, contain UPDATE;
        /// the text is rebuilt each pass, so the word may arrive split across reads. Gives up after
        /// about two seconds.
        /// </summary>
        public bool LSDHandshake()
        {
            byte[] Bytes = { 0x80, 0x7F, 0x02, 0xFD, 0x22, 0x45, 0x00 };
            Bytes[Bytes.Length - 1] = Xor(Bytes);

            DiscardInBuffer();
            Write(Bytes, 0, Bytes.Length);

            List<byte> received = new List<byte>();
            DateTime time = DateTime.Now;

            while (true)
            {
                Sleep(100);
                int nRead = BytesToRead;
                if (nRead > 0)
                {
                    byte[] data = new byte[nRead];
                    Read(data, 0, nRead);
                    received.AddRange(data);
                    string s = Encoding.ASCII.GetString(received.ToArray());
                    if (s.ToUpper().Contains("UPDATE"))
                    {
                        return true;
                    }
                }
                if ((DateTime.Now - time).TotalMilliseconds >= 2000) break;
            }

            return false;
        }

        /// <summary>
        /// Accepts only a 12-byte reply with 0x10 at index 4 and 0x70 at index 10; erase and write
        /// use the same shape with 0x30 and 0x40 at index 10.
        /// </summary>
        public bool LSDRunApp()
        {
            byte[] Bytes = { 0x80, 0x7F, 0x02, 0xFD, 0xE5, 0xC6, 0x00 };
            Bytes[Bytes.Length - 1] = Xor(Bytes);

            DiscardInBuffer();
            Write(Bytes, 0, Bytes.Length);

            List<byte> received = new List<byte>();
            DateTime time = DateTime.Now;

            while (true)
            {
                Sleep(100);
                int nRead = BytesToRead;
                if (nRead > 0)
                {
                    byte[] data = new byte[nRead];
                    Read(data, 0, nRead);
                    received.AddRange(data);
                    if (received.Count == 12)
                    {
                        if ((received[4] == 0x10) && (received[10] == 0x70))
                        {
                            return true;
                        }
                    }
                }
                if ((DateTime.Now - time).TotalMilliseconds >= 1000) break;
            }

            return false;
        }

        public bool LSDEraseChip()
        {
            // The trailing 0x53 is overwritten by the checksum on the next line, as the zero
            // placeholder is in the other frames.
            byte[] Bytes = { 0x80, 0x7F, 0x02, 0xFD, 0x3A, 0x69, 0x53 };
            Bytes[Bytes.Length - 1] = Xor(Bytes);

            DiscardInBuffer();
            Write(Bytes, 0, Bytes.Length);

            List<byte> received = new List<byte>();
            DateTime time = DateTime.Now;

            while (true)
            {
                Sleep(100);
                int nRead = BytesToRead;
                if (nRead > 0)
                {
                    byte[] data = new byte[nRead];
                    Read(data, 0, nRead);
                    received.AddRange(data);
                    if (received.Count == 12)
                    {
                        if ((received[4] == 0x10) && (received[10] == 0x30))
                        {
                            return true;
                        }
                    }
                }
                // Erasing gets five seconds, longer than the one- or two-second timeouts of the
                // other commands.
                if ((DateTime.Now - time).TotalMilliseconds >= 5000) break;
            }

            return false;
        }

        /// <summary>
        /// Frame layout: 0x80 0x7F, count, ~count, 0x4D 0xA5, address low byte first, the data,
        /// then the XOR of all earlier bytes. Count covers the command, address and data bytes, so
        /// it fits a byte only for up to 251 padded data bytes; LSDLoadFirmware sends at most 62.
        /// </summary>
        private bool LSDWriteFlash(ushort address, byte[] data)
        {
            byte[] padded = data;
            // make sure padded byte array length is even
            if (data.Length % 2 != 0)
            {
                // Odd input gets a trailing 0xFF, so five bytes become six.
                padded = new byte[data.Length + 1];
                Array.Copy(data, padded, data.Length);
                padded[padded.Length - 1] = 255;
            }

            // Example: 62 data bytes give count 66 (0x42), complement 0xBD and a 71-byte frame of
            // eight header bytes, 62 data bytes and the checksum.
            byte count = (byte)(padded.Length + 4);
            byte[] frame = new byte[padded.Length + 9];

            frame[0] = 0x80;
            frame[1] = 0x7F;
            frame[2] = count;
            frame[3] = (byte)~count;
            frame[4] = 0x4D;
            frame[5] = 0xA5;
            frame[6] = (byte)address;
            frame[7] = (byte)(address >> 8);
            Array.Copy(padded, 0, frame, 8, padded.Length);
            byte checksum = frame[0];
            for (int i = 1; i < frame.Length - 1; i++)
            {
                checksum ^= frame[i];
            }
            frame[frame.Length - 1] = checksum;

            DiscardInBuffer();
            Write(frame, 0, frame.Length);
            List<byte> received = new List<byte>();
            DateTime time = DateTime.Now;
            while (true)
            {
                Sleep(100);
                int nRead = BytesToRead;
                if (nRead > 0)
                {
                    byte[] bytes = new byte[nRead];
                    Read(bytes, 0, nRead);
                    received.AddRange(bytes);
                    if (received.Count == 12)
                    {
                        if ((received[4] == 0x10) && (received[10] == 0x40))
                        {
                            return true;
                        }
                    }
                }
                if ((DateTime.Now - time).TotalMilliseconds >= 1000) break;
            }

            return false;
        }

        /// <summary>
        /// Parses a text image of '@'-led segments, each a hex address line followed by lines of
        /// space-separated hex bytes, then writes the segments in file order. Returns false at the
        /// first failed write, with earlier chunks already written; each segment's byte list is
        /// emptied as it is sent.
        /// </summary>
        public bool LSDLoadFirmware(string fileName)
        {
            string data = File.ReadAllText(fileName).Replace("\r", string.Empty).TrimEnd('\n', 'q'); // LF - 0x0A, @...q
            string[] segments = data.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            if ((segments == null) || (segments.Length == 0)) return false;
            List<LSDFlashSegment> lsFlash = new List<LSDFlashSegment>();
            for (int i = 0; i < segments.Length; i++)
            {
                string s = segments[i].Trim();
                string[] lines = s.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // A segment that trims to nothing fails the whole load, while one whose address
                // does not parse is skipped.
                if ((lines == null) || (lines.Length == 0)) return false;
                ushort address = 0;
                // All lines after the address are joined into one token list; tokens that are not
                // a hex byte, such as empties from doubled spaces, are dropped by the TryParse
                // below.
                string[] bytes = string.Join(" ", lines, 1, lines.Length - 1).Split(' ');
                if (ushort.TryParse(lines[0], NumberStyles.HexNumber, null, out address) && (bytes != null) && (bytes.Length > 0))
                {
                    LSDFlashSegment seg = new LSDFlashSegment();
                    seg.Address = address;
                    for (int j = 0; j < bytes.Length; j++)
                    {
                        byte pByte = 0;
                        if (byte.TryParse(bytes[j], NumberStyles.HexNumber, null, out pByte))
                        {
                            seg.Block.Add(pByte);
                        }
                    }
                    lsFlash.Add(seg);
                }
            }

            byte BlockSize = 62;
            int written = 0, total = 0;
            foreach (LSDFlashSegment item in lsFlash)
            {
                // Chunks per segment, rounded up: 130 bytes give 129 / 62 + 1 = 3 chunks, of 62,
                // 62 and 6 bytes.
                total += (item.Block.Count - 1) / BlockSize + 1;
            }

            for (int i = 0; i < lsFlash.Count; i++)
            {
                ushort address = lsFlash[i].Address;
                while (lsFlash[i].Block.Count > 0)
                {
                    byte[] bytes = null;
                    if (lsFlash[i].Block.Count >= BlockSize)
                    {
                        bytes = new byte[BlockSize];
                    }
                    else
                    {
                        bytes = new byte[lsFlash[i].Block.Count];
                    }
                    lsFlash[i].Block.CopyTo(0, bytes, 0, bytes.Length);
                    lsFlash[i].Block.RemoveRange(0, bytes.Length);

                    if (!LSDWriteFlash(address, bytes))
                    {
                        return false;
                    }
                    // Advances by the unpadded length; only a segment's last chunk can be odd, so
                    // padding never overlaps a later chunk.
                    address += (ushort)bytes.Length;

                    if (OnLoadingProgressChanged != null)
                    {
                        // With 3 chunks the event receives about 33.3, 66.7 and 100.
                        float percent = (float)(++written) / total * 100.0f;
                        OnLoadingProgressChanged(this, percent);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Removes CR, LF and spaces, finds the marker DPGMV written as uppercase hex digits, and
        /// returns the marker plus the next five bytes decoded as ASCII, ten characters in all.
        /// Matching is case-sensitive. Returns ??? when the marker is absent or anything throws,
        /// such as too few or non-hex digits after it.
        /// </summary>
        public static string GetServicePackVersion(string fileName)
        {
            try
            {
                string filestr = File.ReadAllText(fileName);
                filestr = filestr.Replace("\r", string.Empty)
                    .Replace("\n", string.Empty)
                    .Replace(" ", string.Empty);
                string marker = "DPGMV";
                string markerHex = string.Empty;
                for (int i = 0; i < marker.Length; i++)
                {
                    markerHex += ((int)marker[i]).ToString("x").PadLeft(2, '0');
                }
                markerHex = markerHex.ToUpper();
                if (filestr.Contains(markerHex))
                {
                    int markerIndex = filestr.IndexOf(markerHex);
                    // The marker is 10 hex digits; 10 more add five bytes, so 20 digits become 10
                    // bytes.
                    string subStr = filestr.Substring(markerIndex, markerHex.Length + 10);
                    byte[] data = new byte[subStr.Length / 2];
                    for (int i = 0; i < subStr.Length / 2; i++)
                    {
                        data[i] = byte.Parse(subStr.Substring(i * 2, 2), NumberStyles.HexNumber);
                    }

                    return Encoding.ASCII.GetString(data);
                }
            }
            catch
            {
                return @"???";
            }

            return @"???";
        }

        #endregion
    }
}
