// Stand-in for the text protocol every calibrator speaks, and for the display module (iHMIComponent)
// behind every one of them. Requests are "<addr>:<R|W|T>:<NAME>[:args]" ended by \0 (or \r, \n);
// replies are "<addr>:F:<NAME>:<v1>[:v2...]\0", writes are acknowledged "<addr>:F:<NAME>:OK\0" and
// unknown commands get "<addr>:E:<NAME>\0". R reads and W changes the device's Values table.
// A first byte that is not an ASCII digit goes to Binary: 0xAA display frames here, other frames
// (LSD, boot loaders) in the subclasses.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.CRC;
using System.IO;
using System.Text;
using System.Threading;

namespace Stubs.Devices
{
    public abstract class InstrumentDevice : Device
    {
        /// <summary>
        /// What R reads and W changes. The key is NAME for address 255 and "addr:NAME" for the
        /// modules behind the instrument (129, 130). A value holding ':' is several reply fields.
        /// </summary>
        public Dictionary<string, string> Values = new Dictionary<string, string>();

        /// <summary>The display module's saved images (RGB565 bytes, high byte first) by id.</summary>
        public Dictionary<int, byte[]> Images = new Dictionary<int, byte[]>();

        /// <summary>The display module's font libraries by id.</summary>
        public Dictionary<int, byte[]> Fonts = new Dictionary<int, byte[]>();

        /// <summary>The last display action: "VERSION", "CLEAR" or "IMAGE <id>".</summary>
        public string Screen = "";

        /// <summary>Every text command received, in order.</summary>
        public List<string> Commands = new List<string>();

        protected static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private Stream port;
        private readonly BlockingCollection<int> input = new BlockingCollection<int>();
        private MemoryStream pendingImage = new MemoryStream();

        /// <summary>Words NAME=VALUE set entries of Values (e.g. OCODE=123456).</summary>
        public override void Configure(string[] args)
        {
            foreach (string arg in args)
            {
                int i = arg.IndexOf('=');
                if (i > 0)
                    Values[arg.Substring(0, i)] = arg.Substring(i + 1);
            }
        }

        public override void Serve(Stream port)
        {
            this.port = port;
            Thread reader = new Thread(() =>
            {
                byte[] buffer = new byte[4096];
                try
                {
                    int n;
                    while ((n = port.Read(buffer, 0, buffer.Length)) > 0)
                        for (int i = 0; i < n; i++)
                            input.Add(buffer[i]);
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
                input.Add(-2);
            });
            reader.IsBackground = true;
            reader.Start();

            StringBuilder line = new StringBuilder();
            while (!Stopped)
            {
                int b = Next(200);
                if (b == -1)
                    continue;
                if (b == -2)
                    break;
                if (b == 0 || b == '\r' || b == '\n')
                {
                    if (line.Length > 0)
                        Command(line.ToString());
                    line.Clear();
                }
                else if (line.Length == 0 && (b < '0' || b > '9'))
                    Binary(b);
                else
                    line.Append((char)b);
            }
        }

        /// <summary>The next byte received, -1 after timeoutMs without one, -2 at the end of the stream.</summary>
        protected int Next(int timeoutMs)
        {
            int b;
            if (!input.TryTake(out b, timeoutMs))
                return -1;
            if (b == -2)
                input.Add(-2);
            return b;
        }

        /// <summary>Raw bytes until the line is idle for idleMs, waiting up to firstMs for the first one.</summary>
        protected byte[] Sink(int firstMs, int idleMs)
        {
            MemoryStream data = new MemoryStream();
            int b = Next(firstMs);
            while (b >= 0)
            {
                data.WriteByte((byte)b);
                b = Next(idleMs);
            }
            return data.ToArray();
        }

        protected void Write(byte[] bytes)
        {
            port.Write(bytes, 0, bytes.Length);
            port.Flush();
        }

        /// <summary>Sends a text reply with its \0 terminator.</summary>
        protected void Send(string reply)
        {
            Write(Latin1.GetBytes(reply + "\0"));
        }

        protected static ushort Crc(byte[] data)
        {
            return (ushort)new CRCEntity(CRCCoding.CRC16CCITT).Sum(data);
        }

        protected static string Key(string addr, string name)
        {
            return addr == "255" ? name : addr + ":" + name;
        }

        private void Command(string text)
        {
            Commands.Add(text);
            string[] parts = text.Split(':');
            if (parts.Length < 3)
                return;
            string addr = parts[0], op = parts[1].ToUpper(), name = parts[2].ToUpper();
            string[] args = new string[parts.Length - 3];
            Array.Copy(parts, 3, args, 0, args.Length);
            string reply = Answer(addr, op, name, args);
            if (reply == null)
            {
                string key = Key(addr, name);
                if (op == "R" && Values.ContainsKey(key))
                    reply = addr + ":F:" + name + ":" + Values[key];
                else if (op == "W" && Values.ContainsKey(key) && args.Length > 0)
                {
                    Values[key] = string.Join(":", args);
                    reply = addr + ":F:" + name + ":OK";
                }
                else
                    reply = addr + ":E:" + name;
            }
            if (reply.Length > 0)
                Send(reply);
        }

        /// <summary>
        /// Answers a command itself: the reply without its \0, "" for none, or null to leave it to the
        /// Values table. The base knows the display module's ORESETLED.
        /// </summary>
        protected virtual string Answer(string addr, string op, string name, string[] args)
        {
            if (op == "W" && name == "ORESETLED")
            {
                Screen = "";
                return addr + ":F:" + name + ":OK";
            }
            return null;
        }

        /// <summary>
        /// Handles input whose first byte is not an ASCII digit; the rest of it is read with Next.
        /// The base knows the display module's 0xAA frames and drops anything else.
        /// </summary>
        protected virtual void Binary(int first)
        {
            if (first == 0xAA)
                DisplayFrame(Next(1000));
        }

        private static readonly byte[] Trailer = { 0xCC, 0x33, 0xC3, 0x3C };

        /// <summary>A display frame after its 0xAA, from its command byte on.</summary>
        protected void DisplayFrame(int command)
        {
            int count;
            switch (command)
            {
                case 0x00: count = 1; break;        // AA 00 54: show version
                case 0x52: count = 0; break;        // clear screen
                case 0x70: count = 1; break;        // show image id
                case 0x72: count = 3 + 240; break;  // image packet: pixel offset, 120 RGB565 pixels
                case 0xE2: count = 1; break;        // save image idx
                case 0xF2: count = 5; break;        // F2 F2 5A A5 libID: select font library
                case 0x7A: count = 1; break;        // image CRC id
                case 0xF3: count = 5; break;        // font CRC id, length (big-endian)
                default: return;
            }
            byte[] args = new byte[count];
            for (int i = 0; i < count + Trailer.Length; i++)
            {
                int b = Next(1000);
                if (b < 0)
                    return;
                if (i < count)
                    args[i] = (byte)b;
                else if (b != Trailer[i - count])
                    return;
            }

            switch (command)
            {
                case 0x00:
                    Screen = "VERSION";
                    break;
                case 0x52:
                    Screen = "CLEAR";
                    break;
                case 0x70:
                    Screen = "IMAGE " + args[0];
                    break;
                case 0x72:
                    pendingImage.Position = ((args[0] << 16) | (args[1] << 8) | args[2]) * 2;
                    pendingImage.Write(args, 3, 240);
                    break;
                case 0xE2:
                    Images[args[0]] = pendingImage.ToArray();
                    pendingImage = new MemoryStream();
                    break;
                case 0xF2:
                    // The font data follows with no length: it ends when the line goes idle.
                    Fonts[args[4]] = Sink(6000, 1000);
                    break;
                case 0x7A:
                    ReplyCrc(0x7A, Images.ContainsKey(args[0]) ? Images[args[0]] : new byte[0]);
                    break;
                case 0xF3:
                    {
                        byte[] font = Fonts.ContainsKey(args[0]) ? Fonts[args[0]] : new byte[0];
                        int length = Math.Min(font.Length, (args[1] << 24) | (args[2] << 16) | (args[3] << 8) | args[4]);
                        byte[] part = new byte[length];
                        Array.Copy(font, part, length);
                        ReplyCrc(0xF3, part);
                    }
                    break;
            }
        }

        private void ReplyCrc(byte command, byte[] data)
        {
            ushort crc = Crc(data);
            Write(new byte[] { 0xAA, command, (byte)(crc >> 8), (byte)crc, 0xCC, 0x33, 0xC3, 0x3C });
        }
    }
}
