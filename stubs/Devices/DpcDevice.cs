// Stand-in for a DPC calibrator (HMITerminal iDPC and its form): the text commands, the pressure
// module behind it (address 129), the CPPI language-memory telegrams (0x83 format, 0x82 upload),
// the HART DD upload ("T"), and after 255:W:INITUPGRADE the NXP ISP boot loader of its LPC2138.
// Start: Devices.exe Dpc PATH [NAME=VALUE ...], e.g. OCODE=654321 OMODEL=DPC-20.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BradaTia.Communication.CPPI;

namespace Stubs.Devices
{
    public class DpcDevice : InstrumentDevice
    {
        public class LanguagePack
        {
            public int Id;
            public string DisplayName;
            public string Name;
            public byte[] Body;
            /// <summary>The body length the submit telegram announced.</summary>
            public int Length;
        }

        /// <summary>The language memory: packs by LCID.</summary>
        public Dictionary<int, LanguagePack> Languages = new Dictionary<int, LanguagePack>();

        public HartLibrary Hart = new HartLibrary();

        /// <summary>The boot loader that took over after INITUPGRADE (holds the flashed image).</summary>
        public LpcBootloaderDevice Bootloader;

        /// <summary>Set by INITUPGRADE: the next '?' starts the ISP boot loader.</summary>
        public bool IspMode;

        private LanguagePack pending;
        private MemoryStream pendingBody;

        public DpcDevice()
        {
            Values["OTYPE"] = "DPC";
            Values["OMODEL"] = "DPC-10";
            Values["OCODE"] = "123456";
            Values["VERSION"] = "DPC V2.30";
            Values["OMFGDATE"] = "2023:4:5";
            Values["OLANG"] = "0";
            Values["PMONLINE"] = "TRUE";
            Values["129:OTYPE"] = "PM700001";
            Values["129:OVER"] = "PM V1.00";
            Values["129:ORAN"] = "0.000:700.000:BAR";
            Values["129:MRMD"] = "0.0000:BAR";
            Languages[0x0409] = new LanguagePack { Id = 0x0409, DisplayName = "English", Name = "en-US", Body = new byte[0] };
        }

        protected override string Answer(string addr, string op, string name, string[] args)
        {
            if (addr == "255" && op == "W" && name == "INITUPGRADE")
            {
                IspMode = true;
                return addr + ":F:" + name + ":OK";
            }
            if (addr == "255" && op == "W" && name == "ORESTART")
                return addr + ":F:" + name + ":OK";
            if (addr == "255" && op == "R" && name == "OMULTILINGUAL")
                return addr + ":F:" + name + ":" + string.Join(":", Languages.Keys.Select(id => "0x" + id.ToString("X4")));
            if (addr == "255" && op == "R" && name == "HARTDD")
                return addr + ":F:" + name + ":" + Hart.Count + ":" + Hart.Version;
            if (addr == "255" && op == "T" && name == "HARTDD")
                return Hart.Take(args) ? addr + ":F:" + name + ":OK" : addr + ":E:" + name;
            if (addr == "129" && Values.ContainsKey("PMONLINE") && Values["PMONLINE"] != "TRUE")
                return "";
            return base.Answer(addr, op, name, args);
        }

        protected override void Binary(int first)
        {
            if (first == '?' && IspMode)
            {
                IspMode = false;
                Bootloader = new LpcBootloaderDevice("LPC2138");
                Bootloader.Serve(new HandedStream(this, first));
            }
            else if (first == 0xAA)
            {
                int second = Next(1000);
                if (second == 0xBB)
                    Telegram();
                else
                    DisplayFrame(second);
            }
        }

        /// <summary>A CPPI telegram after its AA BB: answered with exactly one frame.</summary>
        private void Telegram()
        {
            List<byte> frame = new List<byte> { 0xAA, 0xBB };
            int length = -1;
            while (length < 0 || frame.Count < length)
            {
                int b = Next(1000);
                if (b < 0)
                    return;
                frame.Add((byte)b);
                if (frame.Count == 10)
                    length = 16 + (frame[8] << 8 | frame[9]);
            }
            CDatagram request = new CDatagram(frame.ToArray());
            if (request.Response != CResponse.OK)
                return;
            bool ok = false;
            if (request.Code == 0x83)
            {
                Languages.Clear();
                ok = true;
            }
            else if (request.Code == 0x82 && request.Block.Length > 0)
                ok = Upload(request.Block);
            ushort code = (ushort)(ok ? request.Code : request.Code | 0x8000);
            Write(new CTelegram(request.Address, code).Telegram);
        }

        private bool Upload(byte[] block)
        {
            switch (block[0])
            {
                case 0:
                    if (block.Length < 3)
                        return false;
                    int i = 3;
                    pending = new LanguagePack { Id = block[1] << 8 | block[2] };
                    pending.DisplayName = Field(block, ref i, 34);
                    pending.Name = Field(block, ref i, 28);
                    pendingBody = new MemoryStream();
                    return true;
                case 1:
                    if (pending == null)
                        return false;
                    pendingBody.Write(block, 1, block.Length - 1);
                    return true;
                case 2:
                    if (pending == null || block.Length < 3)
                        return false;
                    pending.Length = block[1] << 8 | block[2];
                    pending.Body = pendingBody.ToArray();
                    if (pending.Body.Length > pending.Length)
                        return false;
                    Languages[pending.Id] = pending;
                    pending = null;
                    return true;
            }
            return false;
        }

        /// <summary>A name ended by 00 or by the end of its field.</summary>
        private static string Field(byte[] block, ref int i, int size)
        {
            int start = i;
            while (i < block.Length && i - start < size && block[i] != 0)
                i++;
            string text = Encoding.GetEncoding(28591).GetString(block, start, i - start);
            if (i < block.Length && block[i] == 0)
                i++;
            return text;
        }

        /// <summary>The port as the boot loader sees it: the bytes still to come, the first one given back.</summary>
        private class HandedStream : Stream
        {
            private readonly DpcDevice device;
            private int first;

            public HandedStream(DpcDevice device, int first)
            {
                this.device = device;
                this.first = first;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int n = 0;
                if (first >= 0 && count > 0)
                {
                    buffer[offset + n++] = (byte)first;
                    first = -1;
                }
                while (n == 0)
                {
                    if (device.Stopped)
                        return 0;
                    int b = device.Next(200);
                    if (b == -2)
                        return 0;
                    if (b >= 0)
                        buffer[offset + n++] = (byte)b;
                }
                int more;
                while (n < count && (more = device.Next(0)) >= 0)
                    buffer[offset + n++] = (byte)more;
                return n;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                byte[] bytes = new byte[count];
                System.Array.Copy(buffer, offset, bytes, 0, count);
                device.Write(bytes);
            }

            public override void Flush()
            {
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new System.NotSupportedException();
            public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
            public override void SetLength(long value) => throw new System.NotSupportedException();
        }
    }
}
