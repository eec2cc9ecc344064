/*
 * Loads an Intel HEX file into one flat memory image padded to 512-byte blocks, then drives an NXP
 * bootloader over a serial port to erase, write and read that image back. OpenHexFile must run
 * first: it sets image, baseAddress and upperBounds, which Download and Verify both walk block by
 * block. Each of those connects through Connect, which opens, synchronizes, unlocks and checks the
 * part ID only on the first successful call. Blocks travel as UU-encoded lines with a byte-sum
 * checksum, and every failure raises ErrorReceived before the method returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using BradaTia.Tool.ISP.Devices;
using BradaTia.Tool.ISP.IntelHexFile;
using BradaTia.Tool.ISP.IntelHexFile.Records;

namespace BradaTia.Tool.ISP
{
    //
    // 摘要:
    //     NXP单片机下载器: 读取 Intel HEX 文件, 经串口 ISP 写入 Flash 并校验
    //     使用: OpenHexFile -> Download -> Verify
    public class ISPLoader
    {
        /// <summary>
        /// One RAM-to-flash copy; the chip copies 256, 512, 1024 or 4096 bytes at a time.
        /// </summary>
        private const int BLOCK_SIZE = 512;

        /// <summary>
        /// A UU line holds at most 45 bytes; a 512-byte block is 12 lines, under the 20 lines after
        /// which the chip wants a checksum.
        /// </summary>
        private const int BYTES_PER_LINE = 45;

        /// <summary>
        /// All chip traffic goes through this wrapper of the port given to the constructor.
        /// </summary>
        private ISPInstrument instrument = null;

        /// <summary>
        /// Set only at the end of a fully successful Connect and never cleared, so a second
        /// Download or Verify skips the handshake.
        /// </summary>
        private bool isConnected = false;

        /// <summary>
        /// Defaults to an LPC2138; the device supplies the sectors to erase, the RAM buffer
        /// address, the handshake value and the read-back run program.
        /// </summary>
        private NXPDevice device = new LPC2138();
        /// <summary>
        /// Set this before the first Download or Verify, because Connect checks the part ID against
        /// it only once.
        /// </summary>
        public NXPDevice Device { get { return this.device; } set { this.device = value; } }

        /// <summary>
        /// The file's bytes from baseAddress to upperBounds, whole blocks, gaps filled with 0xFF.
        /// </summary>
        private byte[] image = null;
        /// <summary>
        /// Address of image[0]: the lowest data address rounded down to a block boundary.
        /// </summary>
        private long baseAddress = 0;

        /// <summary>
        /// Lowest block-aligned address above all data; it stays 0 until a file loads.
        /// </summary>
        private long upperBounds = 0;
        /// <summary>
        /// The end address of the loaded image: Writing and Verifying count their address up to it.
        /// </summary>
        public long UpperBounds { get { return this.upperBounds; } }

        /// <summary>
        /// Raised once per hex line while loading and once per block while writing and verifying.
        /// </summary>
        public event ISPProgressEventHandler ProgressChanged;

        public event ISPErrorReceivedEventHandler ErrorReceived;

        /// <summary>
        /// Only wraps the port; nothing is opened until Download or Verify connects.
        /// </summary>
        public ISPLoader(SerialPort port)
        {
            this.instrument = new ISPInstrument(port);
        }

        /// <summary>
        /// Collects each data record with its absolute address and stops at the end-of-file record,
        /// then builds the image. Returns false with a FileError on a bad line, a read failure, no
        /// data or no end record, and image stays null then, so Download and Verify refuse to run.
        /// </summary>
        public bool OpenHexFile(string fileName)
        {
            // Cleared first so a failed load leaves no earlier image behind.
            this.image = null;
            this.upperBounds = 0;

            List<KeyValuePair<long, byte[]>> dataRecords = new List<KeyValuePair<long, byte[]>>();
            long addressBase = 0;
            // low starts at long.MaxValue and high at 0, so the first data record sets both.
            long low = long.MaxValue;
            long high = 0;
            long lineNumber = 0;
            bool isEnd = false;
            try
            {
                using (StreamReader reader = new StreamReader(fileName))
                {
                    string line;
                    // Lines after the end-of-file record are never read.
                    while (!isEnd && null != (line = reader.ReadLine()))
                    {
                        lineNumber++;
                        line = line.Trim();
                        if (line.Length == 0)
                            continue;

                        Record record = RecordParser.Parse(line);
                        if (null == record)
                        {
                            FireError(ISPError.FileError, string.Format("Line {0} is not a valid record: {1}", lineNumber, line));
                            return false;
                        }

                        switch (record.RecordType)
                        {
                            case HexRecordType.DATA_RECORD:
                                // Absolute address is the base last set by an extended address
                                // record (0 before any) plus the 16-bit offset; e.g. base 0 and
                                // offset 0x0100 give 0x0100.
                                long address = addressBase + record.LoadOffset;
                                dataRecords.Add(new KeyValuePair<long, byte[]>(address, record.Data));
                                low = Math.Min(low, address);
                                high = Math.Max(high, address + record.RecordLength);
                                break;
                            // A base set here applies to every later data record until the next
                            // address record; start address records match no case and are skipped.
                            case HexRecordType.EXTEND_SEGMENT_ADDRESS_RECORD:
                                addressBase = ((ExtendSegmentAddressRecord)record).ExtendSegmentBaseAddress;
                                break;
                            case HexRecordType.EXTEND_LINEAR_ADDRESS_RECORD:
                                addressBase = ((ExtendLinearAddressRecord)record).UpperLinearBaseAddress;
                                break;
                            case HexRecordType.END_OF_FILE_RECORD:
                                isEnd = true;
                                break;
                        }
                        // Progress is the count of lines read so far, blank ones included.
                        FireProgress(ISPProgressEventType.FileLoadingBar_Event, lineNumber);
                    }
                }
            }
            catch (Exception ex)
            {
                FireError(ISPError.FileError, ex.Message);
                return false;
            }

            // A file cut off before its end record is refused even when it holds data.
            if (!isEnd || dataRecords.Count == 0)
            {
                FireError(ISPError.FileError, "The file holds no data or no end-of-file record.");
                return false;
            }

            // Example: low 0x1234 has 0x1234 % 512 = 0x34, so baseAddress is 0x1200; high 0x1350
            // gives (0x1350 + 511) / 512 * 512 = 0x1400, an image of 512 bytes.
            this.baseAddress = low - low % BLOCK_SIZE;
            this.upperBounds = (high + BLOCK_SIZE - 1) / BLOCK_SIZE * BLOCK_SIZE;
            this.image = new byte[this.upperBounds - this.baseAddress];
            // Gaps between records keep 0xFF, the value of erased flash.
            for (int i = 0; i < this.image.Length; i++)
                this.image[i] = 0xFF;
            // Records are copied in file order, so a later record that overlaps an earlier one
            // overwrites its bytes.
            foreach (KeyValuePair<long, byte[]> r in dataRecords)
                Array.Copy(r.Value, 0, this.image, r.Key - this.baseAddress, r.Value.Length);
            return true;
        }

        /// <summary>
        /// Erases StartSector..EndSector, then writes the image block by block through RAM.
        /// </summary>
        public bool Download()
        {
            // Any exception inside becomes a CommunicationError and a false result.
            try
            {
                // Connect fails first when no file is open, and does the handshake only on the
                // first call.
                if (!Connect())
                    return false;

                // Prepare must succeed before erase; the whole StartSector..EndSector range is
                // erased, however few sectors the image covers.
                if (!this.instrument.PrepareSectors(this.device.StartSector, this.device.EndSector) ||
                    !this.instrument.EraseSectors(this.device.StartSector, this.device.EndSector))
                {
                    FireError(ISPError.EraseFailed, string.Format("Sectors {0} to {1} cannot be erased.", this.device.StartSector, this.device.EndSector));
                    return false;
                }

                // baseAddress and upperBounds are both block aligned, so the last pass ends
                // exactly at upperBounds.
                for (long address = this.baseAddress; address < this.upperBounds; address += BLOCK_SIZE)
                {
                    List<string> lines = new List<string>();
                    // The checksum is the plain sum of the block's 512 bytes, sent after its
                    // lines.
                    ulong checkSum = 0;
                    // i takes 0, 45, ..., 495: eleven full 45-byte lines and a last one of 512 -
                    // 495 = 17 bytes, twelve lines in all.
                    for (int i = 0; i < BLOCK_SIZE; i += BYTES_PER_LINE)
                    {
                        // offset indexes image, not flash: the block's distance from baseAddress
                        // plus the line start.
                        int offset = (int)(address - this.baseAddress) + i;
                        int count = Math.Min(BYTES_PER_LINE, BLOCK_SIZE - i);
                        lines.Add(UUEncode(this.image, offset, count));
                        for (int j = 0; j < count; j++)
                            checkSum += this.image[offset + j];
                    }

                    // Copying clears the prepared state, so the sectors are prepared before each copy.
                    if (!WriteToRAM(BLOCK_SIZE, lines, checkSum) ||
                        !this.instrument.PrepareSectors(this.device.StartSector, this.device.EndSector) ||
                        !this.instrument.CopyRAMToFlash((ulong)address, this.device.StartRAMAddress, BLOCK_SIZE))
                    {
                        // The three steps run in order and stop at the first failure, so flash is
                        // written only after the RAM checksum is accepted.
                        FireError(ISPError.WriteFailed, string.Format("Writing at 0x{0:X8} failed.", address));
                        return false;
                    }
                    // Reports the address just past the block, e.g. 0x1400 after the block at
                    // 0x1200, so it can be compared with UpperBounds.
                    FireProgress(ISPProgressEventType.Writing, address + BLOCK_SIZE);
                }
                return true;
            }
            catch (Exception ex)
            {
                FireError(ISPError.CommunicationError, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the flash back block by block and compares it with the image.
        /// </summary>
        public bool Verify()
        {
            try
            {
                if (!Connect())
                    return false;

                // The device's run program maps the user flash at address 0, so the read sees the
                // written vectors rather than the boot block's.
                NXPDevice.ReadFlashInfo run = this.device.ReadFlashSetting;
                // The run program goes to RAM as a single line through WriteToRAM with its own
                // size and checksum, then runs from StartRAMAddress in the device's run mode.
                if (!WriteToRAM(run.RunSize, new string[] { run.RunCodeContent }, run.RunChecksum) ||
                    !this.instrument.ToRun(this.device.StartRAMAddress, run.RunMode))
                {
                    FireError(ISPError.ReadFailed, "The flash cannot be mapped for reading.");
                    return false;
                }

                for (long address = this.baseAddress; address < this.upperBounds; address += BLOCK_SIZE)
                {
                    string[] uuDatas;
                    ulong checkSum;
                    // Each read gives the block as UU lines plus the chip's checksum of it.
                    if (!this.instrument.ReadFlash((ulong)address, BLOCK_SIZE, out uuDatas, out checkSum))
                    {
                        FireError(ISPError.ReadFailed, string.Format("Reading at 0x{0:X8} failed.", address));
                        return false;
                    }
                    // The acknowledgement goes out before the decoded data is checked here.
                    this.instrument.OK();

                    byte[] data = UUDecode(uuDatas);
                    ulong sum = 0;
                    foreach (byte b in data)
                        sum += b;
                    // A short read or a sum that differs from the chip's checksum is a ReadFailed,
                    // kept apart from a real content mismatch, which is a VerifyFailed.
                    if (data.Length != BLOCK_SIZE || sum != checkSum)
                    {
                        FireError(ISPError.ReadFailed, string.Format("Reading at 0x{0:X8} gave a wrong checksum.", address));
                        return false;
                    }

                    // Stops at the first differing byte and reports its flash address.
                    for (int i = 0; i < BLOCK_SIZE; i++)
                    {
                        if (data[i] != this.image[address - this.baseAddress + i])
                        {
                            FireError(ISPError.VerifyFailed, string.Format("The flash differs from the file at 0x{0:X8}.", address + i));
                            return false;
                        }
                    }
                    FireProgress(ISPProgressEventType.Verifying, address + BLOCK_SIZE);
                }
                return true;
            }
            catch (Exception ex)
            {
                FireError(ISPError.CommunicationError, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Needs an open hex file; synchronizes with the bootloader, unlocks it and checks the part ID,
        /// once per loader.
        /// </summary>
        private bool Connect()
        {
            // Checked before the connection state, so even a connected loader refuses to run
            // without an image.
            if (null == this.image)
            {
                FireError(ISPError.FileError, "No hex file is open.");
                return false;
            }
            // Later calls return at once without touching the port.
            if (this.isConnected)
                return true;

            // Each step below needs the one before it and stops at the first failure.
            if (!this.instrument.Open())
            {
                FireError(ISPError.CommunicationError, "The serial port cannot be opened.");
                return false;
            }
            if (!this.instrument.ISPHandshake(this.device.Fock))
            {
                FireError(ISPError.HandshakeFailed, "The bootloader does not synchronize.");
                return false;
            }
            if (!this.instrument.Unlock())
            {
                FireError(ISPError.UnlockFailed, "The bootloader cannot be unlocked.");
                return false;
            }
            string id;
            // Both a failed read and an ID the device rejects count as a SignatureMismatch.
            if (!this.instrument.ReadSignature(out id) || !this.device.IsSignatureOK(id))
            {
                FireError(ISPError.SignatureMismatch, string.Format("Part ID {0} is not that of the {1}.", id, this.device.GetType().Name));
                return false;
            }
            this.isConnected = true;
            return true;
        }

        /// <summary>
        /// Writes UU lines to RAM at StartRAMAddress; the chip answers the checksum with "OK".
        /// </summary>
        private bool WriteToRAM(ulong size, IEnumerable<string> uuLines, ulong checkSum)
        {
            // Announces size bytes at StartRAMAddress, then sends each line, then the checksum in
            // decimal, and needs "OK" back.
            if (!this.instrument.WriteRAM(this.device.StartRAMAddress, size))
                return false;
            foreach (string line in uuLines)
            {
                // Stops at the first line the chip does not take.
                if (!this.instrument.WriteData(line))
                    return false;
            }
            return "OK".Equals(this.instrument.SendCommand(string.Format("{0:d}", checkSum), 1));
        }

        /// <summary>
        /// One UU line: a length character, then 4 characters per 3 bytes, 0 written as '`'.
        /// </summary>
        private static string UUEncode(byte[] data, int offset, int count)
        {
            // Capacity is one length character plus 4 per started group of 3 bytes; e.g. 45 bytes
            // give 1 + 15 * 4 = 61, and 17 bytes give 1 + 6 * 4 = 25.
            StringBuilder sb = new StringBuilder(1 + (count + 2) / 3 * 4);
            sb.Append(UUChar(count));
            for (int i = 0; i < count; i += 3)
            {
                int b0 = data[offset + i];
                // Bytes past count in the last group are taken as 0.
                int b1 = (i + 1 < count) ? data[offset + i + 1] : 0;
                int b2 = (i + 2 < count) ? data[offset + i + 2] : 0;
                // Splits 24 bits into four 6-bit values; e.g. bytes 0x41 0x42 0x43 give 16, 20, 9,
                // 3, written as "04)#".
                sb.Append(UUChar(b0 >> 2));
                sb.Append(UUChar(((b0 << 4) | (b1 >> 4)) & 0x3F));
                sb.Append(UUChar(((b1 << 2) | (b2 >> 6)) & 0x3F));
                sb.Append(UUChar(b2 & 0x3F));
            }
            return sb.ToString();
        }

        private static char UUChar(int value)
        {
            // Values 1 to 63 map to 0x21 to 0x5F; zero maps to '`' (0x60), which the decoder's &
            // 0x3F turns back into 0.
            return (0 == value) ? '`' : (char)(0x20 + value);
        }

        private static byte[] UUDecode(string[] uuLines)
        {
            List<byte> bytes = new List<byte>();
            foreach (string line in uuLines)
            {
                // The length comes from the first character, masked so that '`' reads as 0.
                int count = (line[0] - 0x20) & 0x3F;
                for (int i = 0; i < count; i++)
                {
                    // Byte i of a group of 3 takes bits from characters i and i + 1 of its group of 4.
                    int p = 1 + i / 3 * 4 + i % 3;
                    int c0 = UUValue(line, p);
                    int c1 = UUValue(line, p + 1);
                    // Left shifts are 2, 4, 6 and right shifts are 4, 2, 0 for i % 3 = 0, 1, 2;
                    // the cast drops bits above 8, e.g. for "04)#" at i = 1, 20 << 4 | 9 >> 2 =
                    // 322 gives 0x42.
                    bytes.Add((byte)((c0 << (2 + 2 * (i % 3))) | (c1 >> (4 - 2 * (i % 3)))));
                }
            }
            return bytes.ToArray();
        }

        private static int UUValue(string line, int index)
        {
            // An index past the line's end reads as 0, so a line missing its trailing characters
            // still decodes.
            return (index < line.Length) ? ((line[index] - 0x20) & 0x3F) : 0;
        }

        private void FireProgress(ISPProgressEventType type, long current)
        {
            // Copied to a local, so a handler removed on another thread between the check and the
            // call cannot turn the call into a null call.
            ISPProgressEventHandler handler = this.ProgressChanged;
            if (null != handler)
                handler(this, new ISPProgressEventArgs(type, current));
        }

        private void FireError(ISPError error, string message)
        {
            // Same local copy as in FireProgress.
            ISPErrorReceivedEventHandler handler = this.ErrorReceived;
            if (null != handler)
                handler(this, new ISPErrorReceivedEventArgs(error, message));
        }
    }
}
