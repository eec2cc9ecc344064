// Stand-in for an LPC pressure calibrator (iLPC): model, serial number and version (OMODEL, OCODE,
// OVER "LPC ..."), the manufacture date OMDATE (read as one field, written as Y:M:D), the reset OFIRE,
// and, once the flasher that iLPC.Upgrade starts sends the "?" sync, the ISP bootloader of its LPC2138.
// Configure: NAME=VALUE words set Values.
using System;
using System.IO;
using System.Threading;

namespace Stubs.Devices
{
    public class LpcDevice : InstrumentDevice
    {
        /// <summary>The chip's ROM bootloader and its flash; it takes the port at the first "?".</summary>
        public LpcBootloaderDevice Bootloader = new LpcBootloaderDevice("LPC2138");

        public LpcDevice()
        {
            Values["OMODEL"] = "LPC-100";
            Values["OCODE"] = "100000001";
            Values["OVER"] = "LPC V1.00";
            Values["OMDATE"] = "2023-04-05";
        }

        protected override string Answer(string addr, string op, string name, string[] args)
        {
            if (op == "W" && name == "OFIRE")
            {
                // Restarts the instrument: the display module starts blank.
                Screen = "";
                return addr + ":F:" + name + ":OK";
            }
            if (op == "W" && name == "OMDATE")
            {
                int y, m, d;
                if (args.Length != 3 || !int.TryParse(args[0], out y) || !int.TryParse(args[1], out m) || !int.TryParse(args[2], out d)
                    || y < 1 || y > 9999 || m < 1 || m > 12 || d < 1 || d > DateTime.DaysInMonth(y, m))
                    return addr + ":E:" + name;
                Values["OMDATE"] = new DateTime(y, m, d).ToString("yyyy-MM-dd");
                return addr + ":F:" + name + ":OK";
            }
            return base.Answer(addr, op, name, args);
        }

        protected override void Binary(int first)
        {
            if (first == '?')
                Bootloader.Serve(new HandedPort(first, Next, Write));
            else
                base.Binary(first);
        }

        /// <summary>
        /// The port as a device that takes it over reads and writes it: the byte already taken first,
        /// then what the instrument's reader receives.
        /// </summary>
        internal class HandedPort : Stream
        {
            private int first;
            private readonly Func<int, int> next;
            private readonly Action<byte[]> write;
            private readonly MemoryStream pending = new MemoryStream();

            public HandedPort(int first, Func<int, int> next, Action<byte[]> write)
            {
                this.first = first;
                this.next = next;
                this.write = write;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                Send();
                int b = first >= 0 ? first : next(Timeout.Infinite);
                first = -1;
                if (b < 0)
                    return 0;
                buffer[offset] = (byte)b;
                int n = 1;
                while (n < count && (b = next(0)) >= 0)
                    buffer[offset + n++] = (byte)b;
                return n;
            }

            /// <summary>
            /// Held until the device reads again, so that an echo and its reply leave in one write:
            /// the instrument's reader thread reads the same FileStream, and mono's FileStream mixes
            /// up a short buffered write with a read running beside it.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
                pending.Write(buffer, offset, count);
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            /// <summary>The bootloader flushes after every write; what it wrote leaves when it reads again.</summary>
            public override void Flush()
            {
            }

            private void Send()
            {
                if (pending.Length > 0)
                    write(pending.ToArray());
                pending.SetLength(0);
            }

            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
