/*
 * Drives ISPLoader against an LpcBootloaderDevice served on a pseudo-terminal pair, then checks
 * the device's flash and the progress and error events the loader raised. Each test writes a temp
 * Intel HEX file and calls OpenHexFile before Download and Verify, in that order. Handlers are
 * attached before those calls, so every event is collected. Errors are checked with Single once
 * the loader and port are gone, so each failing case must raise exactly one ErrorReceived event.
 */
extern alias devices;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using BradaTia.Tool.ISP;
using devices::Stubs.Devices;
using XTerminal.Tests.Common;
using Xunit;

namespace XTerminal.Tests.ISP
{
    public class IspLoaderTests
    {
        // 16 bytes at 0x0000 and 4 at 0x0210: two 512-byte blocks with a gap between.
        private static readonly string[] HexLines =
        {
            ":020000040000FA",
            ":100000000102030405060708090A0B0C0D0E0F1068",
            ":04021000DEADBEEFB2",
            ":00000001FF",
        };

        private static string WriteHexFile(string[] lines)
        {
            // GetTempFileName creates an empty file with a unique name, and WriteAllLines then
            // overwrites it with the records.
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            return file;
        }

        /// <summary>Runs the loader against the bootloader stand-in on a pty pair, as iDPC.Upgrade opens its port.</summary>
        private static void WithBootloader(LpcBootloaderDevice device, System.Action<ISPLoader> use)
        {
            // The pair and the port are disposed when the using blocks end, so assertions placed
            // after WithBootloader look at the device's flash once the session is over.
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                // The port uses 115200 baud, 8 data bits, no parity and one stop bit, and the
                // loader receives it already open.
                using (SerialPort port = new SerialPort(pair.HostPath, 115200, Parity.None, 8, StopBits.One))
                {
                    port.Open();
                    use(new ISPLoader(port));
                }
            }
        }

        [Fact]
        public void DownloadThenVerifyLeavesTheFileInFlash()
        {
            LpcBootloaderDevice device = new LpcBootloaderDevice("LPC2138");
            List<ISPProgressEventArgs> progress = new List<ISPProgressEventArgs>();
            WithBootloader(device, loader =>
            {
                // The handler is attached before Download, so every write and verify step is
                // captured.
                loader.ProgressChanged += (s, e) => progress.Add(e);
                Assert.True(loader.OpenHexFile(WriteHexFile(HexLines)));
                Assert.True(loader.Download());
                Assert.True(loader.Verify());
                // The data ends at 0x213, inside the second 512-byte block (512 to 1023), so the
                // loaded range is rounded up to 1024 bytes.
                Assert.Equal(1024, loader.UpperBounds);
            });

            // Bytes 1 through 16 land at 0x0000 to 0x000F in file order.
            Assert.Equal(Enumerable.Range(1, 16).Select(i => (byte)i), device.Flash.Take(16));
            // 0x20F and 0x214 keep the erased value 0xFF on either side of the four written bytes,
            // so nothing outside the record's range changed.
            Assert.Equal(new byte[] { 0xFF, 0xDE, 0xAD, 0xBE, 0xEF, 0xFF }, device.Flash.Skip(0x20F).Take(6));
            // Writing reports progress in bytes up to the full upper bound: its last event reaches
            // 1024, not the 20 bytes of data.
            Assert.Equal(1024, progress.Last(e => e.EventType == ISPProgressEventType.Writing).Current);
            // Verify runs after Download, so the final event of all comes from verifying, again at
            // 1024.
            Assert.Equal(1024, progress.Last().Current);
            Assert.Equal(ISPProgressEventType.Verifying, progress.Last().EventType);
        }

        [Fact]
        public void BadChecksumLineIsRefused()
        {
            string[] lines = (string[])HexLines.Clone();
            // Only the final checksum byte changes, so the record's bytes no longer sum to zero
            // modulo 256 as Intel HEX requires.
            lines[2] = ":04021000DEADBEEFB3";
            // This port is never opened, because the file is rejected while it is parsed, before
            // any serial traffic.
            ISPLoader loader = new ISPLoader(new SerialPort("unused"));
            List<ISPErrorReceivedEventArgs> errors = new List<ISPErrorReceivedEventArgs>();
            loader.ErrorReceived += (s, e) => errors.Add(e);

            Assert.False(loader.OpenHexFile(WriteHexFile(lines)));
            Assert.Equal(ISPError.FileError, errors.Single().ErrorType);
        }

        [Fact]
        public void OtherPartIdFailsWithError()
        {
            // This device identifies as a different part from the LPC2138 used in the other tests.
            LpcBootloaderDevice device = new LpcBootloaderDevice("LPC1768");
            List<ISPErrorReceivedEventArgs> errors = new List<ISPErrorReceivedEventArgs>();
            WithBootloader(device, loader =>
            {
                loader.ErrorReceived += (s, e) => errors.Add(e);
                // Opening the file still succeeds, and the mismatch only appears once Download
                // talks to the chip.
                Assert.True(loader.OpenHexFile(WriteHexFile(HexLines)));
                Assert.False(loader.Download());
            });

            Assert.Equal(ISPError.SignatureMismatch, errors.Single().ErrorType);
            // Flash[0] still holds the erased 0xFF, so nothing was written after the mismatch.
            Assert.Equal(0xFF, device.Flash[0]);
        }

        [Fact]
        public void ChipSilentAtUnlockFailsWithUnlockError()
        {
            // Silent makes the device give no answer, and the one error expected from that is
            // UnlockFailed.
            LpcBootloaderDevice device = new LpcBootloaderDevice("LPC2138") { Silent = true };
            List<ISPErrorReceivedEventArgs> errors = new List<ISPErrorReceivedEventArgs>();
            WithBootloader(device, loader =>
            {
                loader.ErrorReceived += (s, e) => errors.Add(e);
                Assert.True(loader.OpenHexFile(WriteHexFile(HexLines)));
                Assert.False(loader.Download());
            });

            Assert.Equal(ISPError.UnlockFailed, errors.Single().ErrorType);
        }

        [Fact]
        public void VerifyFailsWhenFlashDiffers()
        {
            LpcBootloaderDevice device = new LpcBootloaderDevice("LPC2138");
            List<ISPErrorReceivedEventArgs> errors = new List<ISPErrorReceivedEventArgs>();
            WithBootloader(device, loader =>
            {
                loader.ErrorReceived += (s, e) => errors.Add(e);
                Assert.True(loader.OpenHexFile(WriteHexFile(HexLines)));
                Assert.True(loader.Download());
                // Changing one byte inside the written range 0x210 to 0x213 after a good download
                // makes the read-back differ from the file.
                device.Flash[0x211] = 0x00;
                Assert.False(loader.Verify());
            });

            Assert.Equal(ISPError.VerifyFailed, errors.Single().ErrorType);
        }
    }
}
