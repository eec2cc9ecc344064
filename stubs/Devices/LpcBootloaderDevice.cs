// Stand-in for the serial ISP bootloader in the ROM of an NXP LPC chip (LPC1343, LPC1768, LPC1788, LPC2138,
// LPC2368): the synchronisation, then text commands answered with echo and status codes, and a flash memory
// that the erase and copy commands really change. Another device can hand its port over by calling Serve.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Stubs.Devices
{
    public class LpcBootloaderDevice : Device
    {
        // Status codes of the bootloader.
        private const int CMD_SUCCESS = 0, INVALID_COMMAND = 1, COUNT_ERROR = 6, INVALID_SECTOR = 7,
            SECTOR_NOT_PREPARED = 9, PARAM_ERROR = 12, ADDR_ERROR = 13, CMD_LOCKED = 15, INVALID_CODE = 16;

        // Part name, part ID, flash sectors as (count, size in KB) pairs, RAM base and size.
        private static readonly Dictionary<string, Tuple<uint, int[], uint, int>> Parts = new Dictionary<string, Tuple<uint, int[], uint, int>>
        {
            { "LPC2138", Tuple.Create(196389u, new[] { 8, 4, 14, 32, 5, 4 }, 0x40000000u, 32 * 1024) },
            { "LPC2368", Tuple.Create(369162533u, new[] { 8, 4, 14, 32, 6, 4 }, 0x40000000u, 32 * 1024) },
            { "LPC1343", Tuple.Create(1023410219u, new[] { 8, 4 }, 0x10000000u, 8 * 1024) },
            { "LPC1768", Tuple.Create(637615927u, new[] { 16, 4, 14, 32 }, 0x10000000u, 32 * 1024) },
            { "LPC1788", Tuple.Create(673005383u, new[] { 16, 4, 14, 32 }, 0x10000000u, 64 * 1024) },
        };

        /// <summary>The flash memory; erased bytes are 0xFF.</summary>
        public byte[] Flash;

        /// <summary>A worn-out flash: copying reports success but the cells keep what they held.</summary>
        public bool Worn;

        /// <summary>A chip that synchronises and then answers no command.</summary>
        public bool Silent;

        private uint partId;
        private List<int> sectorStart;   // start address of each sector, and the end of flash last
        private bool[] prepared;
        private uint ramBase;
        private byte[] ram;
        private bool echo = true;
        private bool unlocked;
        private Stream port;
        private readonly byte[] inBuf = new byte[4096];
        private int inPos, inLen;

        public LpcBootloaderDevice() : this("LPC2138")
        {
        }

        public LpcBootloaderDevice(string partName)
        {
            SetPart(partName);
        }

        /// <summary>Takes the part name, e.g. LPC2138.</summary>
        public override void Configure(string[] args)
        {
            if (args.Length > 0)
                SetPart(args[0]);
        }

        private void SetPart(string partName)
        {
            Tuple<uint, int[], uint, int> part;
            if (!Parts.TryGetValue(partName.ToUpperInvariant(), out part))
                throw new ArgumentException("unknown part " + partName);
            partId = part.Item1;
            sectorStart = new List<int> { 0 };
            for (int i = 0; i < part.Item2.Length; i += 2)
                for (int j = 0; j < part.Item2[i]; j++)
                    sectorStart.Add(sectorStart.Last() + part.Item2[i + 1] * 1024);
            Flash = Enumerable.Repeat((byte)0xFF, sectorStart.Last()).ToArray();
            prepared = new bool[sectorStart.Count - 1];
            ramBase = part.Item3;
            ram = new byte[part.Item4];
        }

        /// <summary>Synchronises on "?", then answers commands until the stream ends or Stop is called.</summary>
        public override void Serve(Stream port)
        {
            this.port = port;
            inPos = inLen = 0;
            echo = true;
            unlocked = false;
            int state = 0;   // 0: waits for "?", 1: for "Synchronized", 2: for the crystal frequency, 3: commands
            string line;
            while (!Stopped && null != (line = ReadLine()))
            {
                if (state == 0)
                {
                    if (line == "?")
                    {
                        Write("Synchronized\r\n");
                        state = 1;
                    }
                }
                else if (state == 1)
                {
                    if (line == "Synchronized")
                    {
                        Write("Synchronized\r\nOK\r\n");
                        state = 2;
                    }
                    else if (line != "?")
                        state = 0;
                }
                else if (state == 2)
                {
                    Write(line + "\r\n");
                    uint kHz;
                    if (uint.TryParse(line, out kHz))
                    {
                        Write("OK\r\n");
                        state = 3;
                    }
                }
                else
                    Command(line);
            }
        }

        private void Command(string line)
        {
            if (Silent)
                return;
            if (echo)
                Write(line + "\r\n");
            string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0)
                return;
            long[] n = new long[a.Length - 1];
            for (int i = 1; i < a.Length; i++)
                if (!long.TryParse(a[i], out n[i - 1]) && !(a[0] == "G" && i == 2))
                {
                    Reply(PARAM_ERROR);
                    return;
                }

            switch (a[0])
            {
                case "U":
                    unlocked = n.Length == 1 && n[0] == 23130;
                    Reply(unlocked ? CMD_SUCCESS : INVALID_CODE);
                    break;
                case "A":
                    if (n.Length != 1 || n[0] > 1)
                    {
                        Reply(PARAM_ERROR);
                        break;
                    }
                    Reply(CMD_SUCCESS);
                    echo = n[0] == 1;
                    break;
                case "J":
                    Write("0\r\n" + partId + "\r\n");
                    break;
                case "P":
                    if (n.Length != 2 || n[0] > n[1] || n[1] >= prepared.Length)
                    {
                        Reply(INVALID_SECTOR);
                        break;
                    }
                    for (long s = n[0]; s <= n[1]; s++)
                        prepared[s] = true;
                    Reply(CMD_SUCCESS);
                    break;
                case "E":
                    if (!unlocked)
                        Reply(CMD_LOCKED);
                    else if (n.Length != 2 || n[0] > n[1] || n[1] >= prepared.Length)
                        Reply(INVALID_SECTOR);
                    else if (!IsPrepared(sectorStart[(int)n[0]], sectorStart[(int)n[1] + 1]))
                        Reply(SECTOR_NOT_PREPARED);
                    else
                    {
                        for (int i = sectorStart[(int)n[0]]; i < sectorStart[(int)n[1] + 1]; i++)
                            Flash[i] = 0xFF;
                        Array.Clear(prepared, 0, prepared.Length);
                        Reply(CMD_SUCCESS);
                    }
                    break;
                case "W":
                    if (n.Length != 2 || n[0] % 4 != 0 || n[0] < ramBase || n[0] + n[1] > ramBase + ram.Length)
                        Reply(ADDR_ERROR);
                    else if (n[1] % 4 != 0)
                        Reply(COUNT_ERROR);
                    else
                    {
                        Reply(CMD_SUCCESS);
                        ReceiveData((int)(n[0] - ramBase), (int)n[1]);
                    }
                    break;
                case "R":
                    // Reading here covers only the flash range, while the ROM bootloader's Read
                    // Memory command also accepts RAM addresses.
                    if (n.Length != 2 || n[0] % 4 != 0 || n[0] < 0 || n[0] + n[1] > Flash.Length)
                        Reply(ADDR_ERROR);
                    else if (n[1] % 4 != 0)
                        Reply(COUNT_ERROR);
                    else
                    {
                        Reply(CMD_SUCCESS);
                        SendData((int)n[0], (int)n[1]);
                    }
                    break;
                case "C":
                    if (!unlocked)
                        Reply(CMD_LOCKED);
                    else if (n.Length != 3 || n[0] % 256 != 0 || n[0] < 0 || n[0] + n[2] > Flash.Length ||
                             n[1] % 4 != 0 || n[1] < ramBase || n[1] + n[2] > ramBase + ram.Length)
                        Reply(ADDR_ERROR);
                    else if (!new long[] { 256, 512, 1024, 4096 }.Contains(n[2]))
                        Reply(COUNT_ERROR);
                    else if (!IsPrepared((int)n[0], (int)(n[0] + n[2])))
                        Reply(SECTOR_NOT_PREPARED);
                    else
                    {
                        // Programming can only clear bits of the flash.
                        for (int i = 0; i < n[2] && !Worn; i++)
                            Flash[n[0] + i] &= ram[n[1] - ramBase + i];
                        Array.Clear(prepared, 0, prepared.Length);
                        Reply(CMD_SUCCESS);
                    }
                    break;
                // The address and the mode letter after G are not checked here, whereas the ROM
                // bootloader rejects a bad address or a mode other than T or A.
                case "G":
                    // The program in RAM is not run; the bootloader goes on answering.
                    Reply(unlocked ? CMD_SUCCESS : CMD_LOCKED);
                    break;
                case "OK":
                case "RESEND":
                    // The host's answer to the checksum of the last block a read sent.
                    break;
                // Other commands of the ROM bootloader get INVALID_COMMAND here, where the chip
                // would carry them out. These include read boot code version (K), read serial
                // number (N), blank check (I) and compare (M).
                default:
                    Reply(INVALID_COMMAND);
                    break;
            }
        }

        private bool IsPrepared(int start, int end)
        {
            for (int s = 0; s < prepared.Length; s++)
                if (sectorStart[s] < end && sectorStart[s + 1] > start && !prepared[s])
                    return false;
            return true;
        }

        /// <summary>Takes UU lines into RAM; after every 20 lines and at the end a checksum, answered OK or RESEND.</summary>
        private void ReceiveData(int offset, int count)
        {
            int received = 0;
            while (received < count)
            {
                List<byte> block = new List<byte>();
                for (int lines = 0; lines < 20 && received + block.Count < count; lines++)
                {
                    string line = ReadLine();
                    if (null == line)
                        return;
                    if (echo)
                        Write(line + "\r\n");
                    block.AddRange(UUDecode(line));
                }
                string sumLine = ReadLine();
                if (null == sumLine)
                    return;
                if (echo)
                    Write(sumLine + "\r\n");
                if (sumLine == block.Sum(b => (long)b).ToString())
                {
                    int n = Math.Min(block.Count, count - received);
                    block.CopyTo(0, ram, offset + received, n);
                    received += n;
                    Write("OK\r\n");
                }
                else
                    Write("RESEND\r\n");
            }
        }

        /// <summary>Sends flash as UU lines, a checksum after every 20 lines and at the end; waits for OK between.</summary>
        private void SendData(int address, int count)
        {
            int sent = 0;
            while (sent < count)
            {
                int start = sent;
                long sum = 0;
                StringBuilder sb = new StringBuilder();
                for (int lines = 0; lines < 20 && sent < count; lines++)
                {
                    int n = Math.Min(45, count - sent);
                    sb.Append(UUEncode(Flash, address + sent, n)).Append("\r\n");
                    for (int i = 0; i < n; i++)
                        sum += Flash[address + sent + i];
                    sent += n;
                }
                Write(sb.Append(sum).Append("\r\n").ToString());
                if (sent < count)
                {
                    string answer = ReadLine();
                    if (null == answer)
                        return;
                    if (echo)
                        Write(answer + "\r\n");
                    if (answer == "RESEND")
                        sent = start;
                }
            }
        }

        private static string UUEncode(byte[] data, int offset, int count)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(UUChar(count));
            for (int i = 0; i < count; i += 3)
            {
                int v = (data[offset + i] << 16) | ((i + 1 < count ? data[offset + i + 1] : 0) << 8) | (i + 2 < count ? data[offset + i + 2] : 0);
                for (int k = 18; k >= 0; k -= 6)
                    sb.Append(UUChar((v >> k) & 0x3F));
            }
            return sb.ToString();
        }

        private static char UUChar(int value)
        {
            return value == 0 ? '`' : (char)(0x20 + value);
        }

        /// <summary>Both a space and a backquote stand for 0.</summary>
        private static byte[] UUDecode(string line)
        {
            List<byte> bytes = new List<byte>();
            int count = line.Length > 0 ? (line[0] - 0x20) & 0x3F : 0;
            for (int p = 1; bytes.Count < count; p += 4)
            {
                int v = 0;
                for (int k = 0; k < 4; k++)
                    v = (v << 6) | (p + k < line.Length ? (line[p + k] - 0x20) & 0x3F : 0);
                for (int k = 16; k >= 0 && bytes.Count < count; k -= 8)
                    bytes.Add((byte)(v >> k));
            }
            return bytes.ToArray();
        }

        private void Reply(int status)
        {
            Write(status + "\r\n");
        }

        private void Write(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            port.Write(bytes, 0, bytes.Length);
            port.Flush();
        }

        /// <summary>One line without its CR/LF, or null when the stream ends.</summary>
        private string ReadLine()
        {
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (inPos == inLen)
                {
                    // Mono's FileStream (the pty) keeps what a short read fetched in the buffer its
                    // next write flushes, so the port is read in large pieces here, past that buffer.
                    try
                    {
                        inLen = port.Read(inBuf, 0, inBuf.Length);
                    }
                    catch (IOException)
                    {
                        return null;
                    }
                    inPos = 0;
                    if (inLen <= 0)
                    {
                        inLen = 0;
                        return null;
                    }
                }
                if (Stopped)
                    return null;
                byte b = inBuf[inPos++];
                if (b == '\n')
                    return sb.ToString();
                if (b != '\r')
                    sb.Append((char)b);
            }
        }
    }
}
