/*
 * Exercises instrument windows end to end. A device object answers on a pseudo-terminal pair, the
 * real instrument class opens the host side, and private handlers and fields are reached through
 * Call and Field. Edits made in modal property dialogs are answered by a polling WinForms timer.
 * Service pack uploads are checked both in the form's status text and in the device's memory. The
 * static GetServicePackVersion readers are also tested on their own against temp files.
 */
extern alias devices;
using System;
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
    public class InstrumentFormTests
    {
        /// <summary>
        /// This holds two address blocks: ten bytes from 0xF000 to 0xF009, and two bytes at 0xFFFE
        /// and 0xFFFF, ended by the q line. The upload test reads back bytes from each block.
        /// </summary>
        private const string ServicePack = "@F000\n31 40 00 03 B2 40 80 5A 20 01\n@FFFE\n00 F0\nq\n";


        /// <summary>Answers the next modal dialog of type T with OK after set has filled it in.</summary>
        private static void AnswerDialog<T>(Action<T> set) where T : Form
        {
            // A WinForms timer ticks on the UI thread, and a modal dialog's message loop keeps
            // pumping it, so a tick can reach the dialog while ShowDialog blocks the handler.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                // Ticks that come before the dialog opens do nothing, and the timer keeps polling
                // every 100 ms.
                if (dialog == null)
                    return;
                // Stopping first keeps a later tick from answering a second dialog of the same
                // type.
                timer.Stop();
                set(dialog);
                // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
        }

        [Fact]
        public void LpcModelAndDateEditedInTheFormReachTheInstrument()
        {
            LpcDevice device = new LpcDevice();
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iLPC lpc = new iLPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(lpc.Open());
                // Update reads the instrument's values before the form is built from them.
                lpc.Update();
                using (IlpcInstrument form = new IlpcInstrument(lpc))
                {
                    // AnswerDialog is armed before each Call, because the handler does not return
                    // until its dialog has closed.
                    AnswerDialog<InstrumentModelProperty>(p => p.aModel = "LPC-200");
                    Call(form, "lblModel_LinkClicked");
                    AnswerDialog<MFRDateProperty>(p => p.MFRDate = new DateTime(2024, 2, 29));
                    Call(form, "lblMFGDate_LinkClicked");
                }
                lpc.Close();
            }
            Assert.Equal("LPC-200", device.Values["OMODEL"]);
            // The date chosen in the dialog reaches the device formatted as year-month-day.
            Assert.Equal("2024-02-29", device.Values["OMDATE"]);
        }

        [Theory]
        [InlineData("DPG", false)]
        [InlineData("DPGw", false)]
        [InlineData("CDP", false)]
        [InlineData("DPG", true)]
        [InlineData("DPGw", true)]
        [InlineData("CDP", true)]
        public void ServicePackLoadedThroughTheFormReachesTheFlash(string kind, bool refuseHandshake)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, ServicePack);
            // The cast gives the conditional one type, DpgDevice, so Lsd can be reached for every
            // kind.
            DpgDevice device = kind == "DPG" ? new DpgDevice() : kind == "DPGw" ? new DpgwDevice() : (DpgDevice)new CdpDevice();
            // When the handshake is refused, the upload must fail and the status text must say so.
            device.Lsd.RefuseHandshake = refuseHandshake;
            string status;
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iInstrument instrument = kind == "DPG" ? new iDPG(pair.HostPath, 9600, Parity.None, 8, StopBits.One)
                    : kind == "DPGw" ? new iDPGw(pair.HostPath, 9600, Parity.None, 8, StopBits.Two)
                    : (iInstrument)new iCDP(pair.HostPath, 4800, Parity.None, 8, StopBits.Two);
                Assert.True(instrument.Open());
                // The form type comes from the instrument itself, so each kind is tested in its
                // own window.
                using (Form form = (Form)Activator.CreateInstance(instrument.InstrumentType, instrument))
                {
                    // The upgrade handler takes the file path from the label's Tag.
                    Field<LinkLabel>(form, "lblFileName").Tag = file;
                    Call(form, "btnUpgrade_Click");
                    status = Field<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text;
                }
                instrument.Close();
            }
            File.Delete(file);
            if (refuseHandshake)
            {
                Assert.Contains("failed", status);
            }
            else
            {
                Assert.Contains("succeed", status);
                // 0xF000 holds the first byte of the first block and 0xF009 its tenth; 0xFFFF
                // holds the second byte after @FFFE.
                Assert.Equal(0x31, device.Lsd.Read(0xF000));
                Assert.Equal(0x01, device.Lsd.Read(0xF009));
                Assert.Equal(0xF0, device.Lsd.Read(0xFFFF));
            }
        }

        [Fact]
        public void ServicePackVersionIsReadFromTheMarker()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "@F000\n44 50 47 4D 56 31 2E 30 2E 30 43 44 50 56 31 2E 37 2E 30\nq\n");
            // Both readers look at the same file, and each picks out only its own marker.
            Assert.Equal("DPGMV1.0.0", iDPG.GetServicePackVersion(file));
            Assert.Equal("CDPV1.7.0", iCDP.GetServicePackVersion(file));
            File.WriteAllText(file, ServicePack);
            // A file with no marker gives the placeholder "???".
            Assert.Equal("???", iDPGw.GetServicePackVersion(file));
            File.Delete(file);
        }
    }
}
