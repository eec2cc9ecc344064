/*
 * Runs FormUpdateWizard.Start against an LpcBootloaderDevice with a four-byte HEX image, once with
 * a matching chip description and once with a mismatched one, and checks Start's result and the
 * flash.
 */
extern alias devices;
using System.IO;
using System.Linq;
using BradaTia.Tool.ISP.Devices;
using devices::Stubs.Devices;
using XTerminal.Main;
using XTerminal.Tests.Common;
using Xunit;

namespace XTerminal.Tests.Wizards
{
    public class UpdateWizardTests
    {
        private static bool Start(NXPDevice chip, LpcBootloaderDevice dev)
        {
            string hex = Path.GetTempFileName();
            File.WriteAllLines(hex, new[] { ":020000040000FA", ":0400000001020304F2", ":00000001FF" });
            using (var pair = new PtyPair())
            {
                pair.Start(dev.Serve);
                // Start runs to completion before the pair is disposed, and its result is passed
                // back.
                return new FormUpdateWizard().Start(pair.HostPath, chip, hex);
            }
        }

        [Fact]
        public void StartLoadsTheHexFileIntoTheChip()
        {
            var dev = new LpcBootloaderDevice("LPC2138");
            Assert.True(Start(new LPC2138(), dev));
            // The four data bytes are written at address 0, and the next byte stays erased at
            // 0xFF.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0xFF }, dev.Flash.Take(5).ToArray());
        }

        [Fact]
        public void StartFailsWhenThePartIdDiffers()
        {
            // An LPC1768 description against an LPC2138 device makes Start return false.
            Assert.False(Start(new LPC1768(), new LpcBootloaderDevice("LPC2138")));
        }
    }
}
