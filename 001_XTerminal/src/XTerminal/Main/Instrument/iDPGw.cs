/*
 * Drives a DPGw instrument over the serial link from iInstrument in two ways: colon-separated
 * ASCII commands through SendCommand for identity and reset, and a binary loader protocol in the
 * LSD methods for firmware work. Each LSD method clears the input buffer, writes one frame
 * beginning 0x80 0x7F, then polls every 100 ms, appending whatever arrived, until the accumulated
 * reply matches an expected length and marker bytes or a per-command timeout passes.
 * LSDLoadFirmware parses a text image into address segments and streams them through LSDWriteFlash
 * in chunks, reporting progress through the delegate behind OnLoadingProgressChanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using BradaTia.Communication.CPPI;
using System.CRC;
using System.IO;
using System.Runtime.CompilerServices;

namespace XTerminal.Main.Instrument
{
    public class iDPGw : iInstrument
    {
        /// <summary>
        /// Backing delegate for OnLoadingProgressChanged; LSDLoadFirmware invokes it with a
        /// percentage after each written chunk.
        /// </summary>
        private OniDPGwLoadingProgressChangedEventHandler LoadingProgressChangedCore = null;

        public iDPGw(string portName,
                     int baudRate,
                     Parity parity,
                     int dataBits,
                     StopBits stopBits)
            : base(portName,
                   baudRate,
                   parity,
                   dataBits,
                   stopBits)
        {
            IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get { return typeof(DPGwInstrument); }
        }

        public override System.Drawing.Image Image
        {
            get { return XTerminal.Properties.Resources.iDPGw; }
        }

        public override bool Update()
        {
            // Replies are split on ':' and field 3 holds the value; a reply without the expected
            // tag or with fewer than four fields leaves the property unchanged.
            string tMsg = SendCommand("255:R:OTYPE", "\0", 3);
            if (tMsg.Contains("F:OTYPE"))
            {
                string[] line = tMsg.Split(':');
                if (line != null && line.Length > 3)
                {
                    Model = line[3];
                    // A non-empty Model entry in the profile section named after this class
                    // overrides what the device reported.
                    string profileModel = new Profile().GetValue(this.GetType().Name, "Model");
                    if (profileModel != String.Empty)
                        Model = profileModel;
                }
            }
            string tCode = SendCommand("255:R:OCODE", "\0", 3);
            if (tCode.Contains("F:OCODE"))
            {
                string[] line = tCode.Split(':');
                if (line != null && line.Length > 3)
                {
                    SerialNumber = line[3];
                }
            }
            string tVer = SendCommand("255:R:OVER", "\0", 3);
            if (tVer.Contains("F:OVER"))
            {
                string[] line = tVer.Split(':');
                if (line != null && line.Length > 3)
                {
                    FwVersion.Text = line[3];
                }
            }

            // Returns true whatever the device answered.
            return true;
        }

        /// <summary>
        /// XORs every byte except the last, the checksum slot, so that slot's initial value does
        /// not matter. The 0x80 0x7F pair and the length byte with its complement each XOR to 0xFF
        /// and cancel, so the result equals the XOR of the command bytes: for LSDHandshake 0x22 ^
        /// 0x45 = 0x67.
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
        /// XORs length bytes from startIndex; bytes[startIndex] is read even when length is 0.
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

        public bool LSDReset()
        {
            // Sent as-is without a checksum; success needs the accumulated reply to total exactly
            // 8 bytes with 0x10 at index 6, within about one second.
            byte[] bytes = new byte[] { 0x88, 0x01, 0x55, 0x66, 0x77 };

            // Stale input would be counted into the reply and upset the exact-length checks.
            DiscardInBuffer();
            Write(bytes, 0, bytes.Length);

            List<byte> answer = new List<byte>();
            DateTime start = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int cnt = BytesToRead;
                if (cnt > 0)
                {
                    byte[] buffer = new byte[cnt];
                    Read(buffer, 0, cnt);
                    answer.AddRange(buffer);

                    if (answer.Count == 8 &&
                       answer[6] == 0x10)
                    {
                        return true;
                    }
                }

                // Checked after each 100 ms sleep, so the wait can overrun the limit by up to one
                // poll.
                if ((DateTime.Now - start).TotalMilliseconds >= 1000)
                    break;
            }

            return false;
        }

        public bool Reset()
        {
            // Succeeds if "OK" appears anywhere in the reply.
            return SendCommand("255:W:ORPP", "\0", 3).Contains("OK");
        }

        public bool LSDHandshake()
        {
            byte[] bytes = new byte[] { 0x80, 0x7f, 0x02, 0xFD, 0x22, 0x45, 0x00 };
            bytes[bytes.Length - 1] = Xor(bytes);

            DiscardInBuffer();
            Write(bytes, 0, bytes.Length);

            List<byte> answer = new List<byte>();
            DateTime start = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int cnt = BytesToRead;
                if (cnt > 0)
                {
                    byte[] buffer = new byte[cnt];
                    Read(buffer, 0, cnt);
                    answer.AddRange(buffer);
                    string strAnswer = Encoding.ASCII.GetString(answer.ToArray());
                    // Matched as ASCII text, ignoring case, anywhere in the bytes received so far,
                    // with only 500 ms allowed.
                    if (strAnswer.ToUpper().Contains("UPDATE"))
                    {
                        return true;
                    }
                }

                if ((DateTime.Now - start).TotalMilliseconds >= 500)
                    break;
            }

            return false;
        }

        public bool LSDRunApp()
        {
            byte[] bytes = new byte[] { 0x80, 0x7f, 0x02, 0xFD, 0xE5, 0xC6, 0x00 };
            bytes[bytes.Length - 1] = Xor(bytes);

            DiscardInBuffer();
            Write(bytes, 0, bytes.Length);

            List<byte> answer = new List<byte>();
            DateTime start = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int cnt = BytesToRead;
                if (cnt > 0)
                {
                    byte[] buffer = new byte[cnt];
                    Read(buffer, 0, cnt);
                    answer.AddRange(buffer);
                    // Accepted reply: exactly 12 bytes with 0x10 at index 4 and 0x70 at index 10;
                    // LSDEraseChip and LSDWriteFlash use the same shape with 0x30 and 0x40 at
                    // index 10.
                    if (answer.Count == 12 &&
                       answer[4] == 0x10 &&
                       answer[10] == 0x70)
                    {
                        return true;
                    }
                }

                if ((DateTime.Now - start).TotalMilliseconds >= 1000)
                    break;
            }

            return false;
        }

        public bool LSDEraseChip()
        {
            byte[] bytes = new byte[] { 0x80, 0x7f, 0x02, 0xFD, 0x3A, 0x69, 0x53 };
            // The trailing 0x53 is overwritten here, since Xor skips the last byte and its result
            // replaces it.
            bytes[bytes.Length - 1] = Xor(bytes);

            DiscardInBuffer();
            Write(bytes, 0, bytes.Length);

            List<byte> answer = new List<byte>();
            DateTime start = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int cnt = BytesToRead;
                if (cnt > 0)
                {
                    byte[] buffer = new byte[cnt];
                    Read(buffer, 0, cnt);
                    answer.AddRange(buffer);
                    if (answer.Count == 12 &&
                       answer[4] == 0x10 &&
                       answer[10] == 0x30)
                    {
                        return true;
                    }
                }

                // Erase gets five seconds, the longest wait of the LSD commands.
                if ((DateTime.Now - start).TotalMilliseconds >= 5000)
                    break;
            }

            return false;
        }

        private bool LSDWriteFlash(uint address, byte[] data)
        {
            byte[] finalData = data;
            // Odd-length data is padded with 0xFF to an even count; since LSDLoadFirmware sends
            // 60-byte chunks, only a segment's final chunk can be odd.
            if (data.Length % 2 != 0)
            {
                finalData = new byte[data.Length + 1];
                Array.Copy(data, finalData, data.Length);
                finalData[finalData.Length - 1] = 0xFF;
            }

            // The length byte counts the two command bytes, four address bytes and the data, so 60
            // data bytes give 66. The frame adds the 0x80 0x7F pair, the length and its
            // complement, and the checksum, for 71 bytes.
            byte length = (byte)(finalData.Length + 6);
            byte[] bytes = new byte[finalData.Length + 11];
            bytes[0] = 0x80;
            bytes[1] = 0x7f;
            bytes[2] = length;
            bytes[3] = (byte)~length;
            bytes[4] = 0x5d;
            bytes[5] = 0xa5;
            // The address goes little-endian, lowest byte first.
            bytes[6] = (byte)address;
            bytes[7] = (byte)((address & 0xFF00) >> 8);
            bytes[8] = (byte)((address & 0xFF0000) >> 16);
            bytes[9] = (byte)((address & 0xFF000000) >> 24);
            Array.Copy(finalData, 0, bytes, 10, finalData.Length);

            // Same computation as Xor(bytes).
            byte checksum = bytes[0];
            for (int i = 1; i < bytes.Length - 1; i++)
            {
                checksum ^= bytes[i];
            }
            bytes[bytes.Length - 1] = checksum;

            DiscardInBuffer();
            Write(bytes, 0, bytes.Length);

            List<byte> answer = new List<byte>();
            DateTime start = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                int cnt = BytesToRead;
                if (cnt > 0)
                {
                    byte[] buffer = new byte[cnt];
                    Read(buffer, 0, cnt);
                    answer.AddRange(buffer);
                    if (answer.Count == 12 &&
                       answer[4] == 0x10 &&
                       answer[10] == 0x40)
                    {
                        return true;
                    }
                }

                if ((DateTime.Now - start).TotalMilliseconds >= 1000)
                    break;
            }

            return false;
        }

        public bool LSDLoadFirmware(string fileName)
        {
            // The image is text: '@' starts a segment whose first line is a hex address and whose
            // later lines hold space-separated hex bytes. Carriage returns are removed first,
            // along with trailing newlines and 'q' characters.
            string content = File.ReadAllText(fileName).Replace("\r", string.Empty).TrimEnd('\n', 'q');
            string[] blocks = content.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
            if (blocks == null || blocks.Length == 0) return false;

            List<LSDFlashSegmentW> segments = new List<LSDFlashSegmentW>();
            for (int i = 0; i < blocks.Length; i++)
            {
                string[] lines = blocks[i].Trim().Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // A segment with no lines after trimming aborts the whole load.
                if (lines == null || lines.Length == 0) return false;
                uint AddressSeg = 0;
                // Data lines are joined with spaces so the tokens from every line form one list.
                string[] byteTokens = string.Join(" ", lines, 1, lines.Length - 1).Split(' ');
                // A segment whose address is not valid hex is skipped without failing the load.
                if (uint.TryParse(lines[0], System.Globalization.NumberStyles.HexNumber, null, out AddressSeg)
                    && byteTokens != null && byteTokens.Length > 0)
                {
                    LSDFlashSegmentW flashSegment = new LSDFlashSegmentW();
                    flashSegment.Address = AddressSeg;
                    for (int j = 0; j < byteTokens.Length; j++)
                    {
                        byte value = 0;
                        // Tokens that do not parse, such as empty strings from doubled spaces, are
                        // skipped.
                        if (byte.TryParse(byteTokens[j], System.Globalization.NumberStyles.HexNumber, null, out value))
                        {
                            flashSegment.Block.Add(value);
                        }
                    }
                    segments.Add(flashSegment);
                }
            }

            byte maxBytesPerWrite = 60;
            int totalTimes = 0, currTimes = 0;
            foreach (LSDFlashSegmentW segment in segments)
            {
                // Chunks per segment are (count - 1) / 60 + 1: 130 bytes give 129 / 60 + 1 = 3
                // chunks of 60, 60 and 10.
                totalTimes += (segment.Block.Count - 1) / maxBytesPerWrite + 1;
            }

            for (int i = 0; i < segments.Count; i++)
            {
                uint address = segments[i].Address;
                while (segments[i].Block.Count > 0)
                {
                    byte[] data = null;
                    if (segments[i].Block.Count >= maxBytesPerWrite)
                    {
                        data = new byte[maxBytesPerWrite];
                    }
                    else
                    {
                        data = new byte[segments[i].Block.Count];
                    }
                    // Each chunk is removed from its segment as it is taken, so the load consumes
                    // the parsed segments.
                    segments[i].Block.CopyTo(0, data, 0, data.Length);
                    segments[i].Block.RemoveRange(0, data.Length);

                    // A failed chunk stops the load at once; chunks written before it stay in
                    // flash.
                    if (!LSDWriteFlash(address, data))
                    {
                        return false;
                    }
                    // Advances by the unpadded length, so the next chunk starts right after the
                    // real data.
                    address += (uint)data.Length;

                    if (LoadingProgressChangedCore != null)
                    {
                        // Progress counts this chunk, so the last report is 100.
                        float progressPercentage = ((float)++currTimes / totalTimes) * 100.0f;
                        LoadingProgressChangedCore(this, progressPercentage);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Looks in the image, with line breaks and spaces removed, for the hex spelling of the
        /// ASCII text DPGMV, and returns those 5 characters plus the next 5 bytes decoded as ASCII.
        /// No match, or any exception such as a match too near the end, gives "???".
        /// </summary>
        public static string GetServicePackVersion(string fileName)
        {
            try
            {
                string content = File.ReadAllText(fileName);
                content = content.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty);
                string marker = "DPGMV";
                string markerHex = string.Empty;
                for (int i = 0; i < marker.Length; i++)
                {
                    // Two lowercase hex digits per character, upper-cased below to match the
                    // image.
                    markerHex += ((int)marker[i]).ToString("x").PadLeft(2, '0');
                }
                markerHex = markerHex.ToUpper();
                if (content.Contains(markerHex))
                {
                    int idx = content.IndexOf(markerHex);
                    // The marker digits plus 10 more hex digits, i.e. 5 bytes after the marker.
                    string target = content.Substring(idx, markerHex.Length + 10);
                    byte[] bytes = new byte[target.Length / 2];
                    for (int i = 0; i < target.Length / 2; i++)
                    {
                        bytes[i] = byte.Parse(target.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                    }
                    return System.Text.Encoding.ASCII.GetString(bytes);
                }
            }
            catch { return "???"; }
            return "???";
        }

        public  event OniDPGwLoadingProgressChangedEventHandler OnLoadingProgressChanged
        {
            // Add and remove lock on the instance, so concurrent subscription changes do not race
            // on the delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                LoadingProgressChangedCore += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                LoadingProgressChangedCore -= value;
            }
        }
    }
}
