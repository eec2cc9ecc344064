/*
 * Runs firmware upgrades from the PGC and LPC windows through the external flasher. It checks the
 * sequence of notes and message boxes shown, the bootloader device's flash, and the flasher's log.
 * Each test's pty pair is created at the prefix plus a port number, so the flasher reaches the
 * same device as the instrument. Run drives a handler while a timer records and closes each window
 * that pops up, so the modal flow finishes without user input.
 */
extern alias devices;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devices::Stubs.Devices;
using XTerminal.Main.Instrument;
using XTerminal.Tests.Common;
using Xunit;
using static XTerminal.Tests.Common.Handlers;

namespace XTerminal.Tests.InstrumentForms
{
    /// <summary>
    /// Firmware upgrades through FM.EXE started by the PGC and LPC windows. The flasher opens the port
    /// FM_PORT_PREFIX + n for COM(n); the pairs here live outside /dev so that a scan running beside
    /// these tests does not find them.
    /// </summary>
    public class UpgradeTests : IDisposable
    {
        private const string Prefix = "/tmp/xt-fm-ttyUSB";

        public UpgradeTests()
        {
            // xUnit builds a new instance for each test, so the variable is set before every test
            // and cleared by Dispose after it.
            Environment.SetEnvironmentVariable("FM_PORT_PREFIX", Prefix);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FM_PORT_PREFIX", null);
        }


        /// <summary>
        /// Closes the note before flashing and every message box while handler runs; returns the
        /// notes ("FormPGCMessage") and the message boxes' texts in the order they came.
        /// </summary>
        private static List<string> Run(Form form, string handler)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToArray takes a snapshot first, because Close removes forms from OpenForms while
                // the loop runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Message boxes are recognised by a private msgbox_text field. Forms with
                    // neither that field nor the FormPGCMessage type, such as the instrument
                    // window itself, are left open.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (f is FormPGCMessage)
                        shown.Add("FormPGCMessage");
                    else if (text != null)
                        shown.Add((string)text.GetValue(f));
                    else
                        continue;
                    f.Close();
                }
            };
            timer.Start();
            // Ticks can only fire while the handler pumps messages, as its modal windows do, and
            // the timer is disposed once the handler returns.
            Call(form, handler);
            timer.Dispose();
            return shown;
        }

        [Fact]
        public void PgcUpgradeFromTheServicePackLandsInTheFlash()
        {
            PgcDevice device = new PgcDevice();
            List<string> shown;
            string file;
            // The pair's path has the prefix-plus-number form the flasher opens, here for COM51.
            using (PtyPair pair = new PtyPair(Prefix + "51"))
            {
                pair.Start(device.Serve);
                iPGC pgc = new iPGC(pair.HostPath, 9600, Parity.None, 8, StopBits.Two);
                Assert.True(pgc.Open());
                pgc.Update();
                using (IPGCInstrument form = new IPGCInstrument(pgc))
                {
                    // The form fills in a default file before any click, and the path is read here
                    // so its name can be checked afterwards.
                    file = Field<LinkLabel>(form, "lblFileName").Tag.ToString();
                    shown = Run(form, "btnUpgradeLoad_Click");
                }
                pgc.Close();
            }
            // The note closes before flashing, then one success message follows, and no other
            // window appears.
            Assert.Equal(new[] { "FormPGCMessage", "Firmware upgrade succeed, please restart the instrument manually." }, shown);
            byte[] image = { 0xFE, 0xFF, 0xFF, 0xEA, 0x0E, 0x00, 0x00, 0x93 };
            // The first four image bytes sit at 0x00 to 0x03 and the other four at 0x14 to 0x17.
            Assert.Equal(image.Take(4), device.Bootloader.Flash.Take(4));
            Assert.Equal(image.Skip(4), device.Bootloader.Flash.Skip(0x14).Take(4));
            // 0x20 stays erased, so the write did not run past the image.
            Assert.Equal(0xFF, device.Bootloader.Flash[0x20]);
            Assert.EndsWith("PGC.HEX", file);
        }

        [Fact]
        public void UpgradeOfAMissingFileIsRefused()
        {
            // The instrument is never opened: the missing file is caught before any serial or
            // flasher work, so only the message box appears and no note.
            iPGC pgc = new iPGC(Prefix + "52", 9600, Parity.None, 8, StopBits.Two);
            using (IPGCInstrument form = new IPGCInstrument(pgc))
            {
                Field<LinkLabel>(form, "lblFileName").Tag = Path.Combine(Path.GetTempPath(), "missing.HEX");
                Assert.Equal(new[] { "File does not exist, please select an available file." }, Run(form, "btnUpgradeLoad_Click"));
            }
        }

        [Fact]
        public void LpcUpgradeThatFailsVerifyReportsFailure()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { ":10000000FEFFFFEAFEFFFFEAFEFFFFEAFEFFFFEA58", ":00000001FF" });
            LpcDevice device = new LpcDevice();
            // Worn sets up the bootloader device so that the flasher's verify step fails, as the
            // log check below expects.
            device.Bootloader.Worn = true;
            List<string> shown;
            using (PtyPair pair = new PtyPair(Prefix + "53"))
            {
                pair.Start(device.Serve);
                iLPC lpc = new iLPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(lpc.Open());
                lpc.Update();
                using (IlpcInstrument form = new IlpcInstrument(lpc))
                {
                    Field<LinkLabel>(form, "lblFileName").Tag = file;
                    shown = Run(form, "btnUpgradeLoad_Click");
                }
                lpc.Close();
            }
            File.Delete(file);
            Assert.Equal(new[] { "FormPGCMessage", "Upgrading failed, please try again." }, shown);
            // The flasher writes its log into the FM folder under the program's start path, and
            // the verify failure is read from there.
            Assert.Contains("Verify failed", File.ReadAllText(Path.Combine(Application.StartupPath, "FM", "Log.txt")));
        }
    }
}
