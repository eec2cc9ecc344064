/*
 * Checks instrument discovery and its fallbacks. A scan of /dev must map each device kind to its
 * own instrument class, with the values that device serves, and skip ports that are silent or only
 * half answer. Seven devices and two bad ports are served on numbered pty pairs,
 * iInstrumentBox.aLoad runs the scan, and FindOn locates each result by port; rows are then
 * clicked through the protected OnMouseClick. A second test shows the placeholder values an
 * instrument keeps when Update gets no answer.
 */
extern alias devices;
using System;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devices::Stubs.Devices;
using XTerminal.Main.Instrument;
using XTerminal.Tests.Common;
using Xunit;

namespace XTerminal.Tests.Scan
{
    public class ScanTests
    {
        [Fact]
        public void ScanFindsEachKindOfStandInAsItsOwnClassAndNothingOnASilentPort()
        {
            // devices and types are parallel arrays: index i pairs a device with the class the
            // scan should create for it.
            InstrumentDevice[] devices = { new DpcDevice(), new ApcDevice(), new LpcDevice(), new DpgDevice(), new DpgwDevice(), new CdpDevice(), new PgcDevice() };
            Type[] types = { typeof(HMITerminal.Main.Instrument.iDPC), typeof(iAPC), typeof(iLPC), typeof(iDPG), typeof(iDPGw), typeof(iCDP), typeof(iPGC) };
            // The two extra slots hold one pair with no device behind it and one broken APC.
            PtyPair[] pairs = new PtyPair[devices.Length + 2];
            try
            {
                for (int i = 0; i < devices.Length; i++)
                {
                    // Each device gets its own OCODE so rows can be told apart; only some kinds
                    // report it as their serial number, as the checks below show.
                    devices[i].Values["OCODE"] = "SN" + i;
                    pairs[i] = new PtyPair("/dev/ttyUSB" + (40 + i));
                    pairs[i].Start(devices[i].Serve);
                }
                // This pair is never started, so nothing answers on ttyUSB47; the broken APC goes
                // on ttyUSB48.
                pairs[devices.Length] = new PtyPair("/dev/ttyUSB" + (40 + devices.Length));
                // An APC that answers the probe but not the update is not listed.
                ApcDevice broken = new ApcDevice();
                broken.Values.Remove("ODEVSN");
                pairs[devices.Length + 1] = new PtyPair("/dev/ttyUSB" + (41 + devices.Length));
                pairs[devices.Length + 1].Start(broken.Serve);

                iInstrumentBox box = new iInstrumentBox();
                box.aLoad();

                // The check is at least, not exactly, because other ports under /dev may also be
                // found.
                Assert.True(box.AvailableInstrumentsCount >= devices.Length);
                Assert.Null(FindOn(box, pairs[devices.Length].HostPath));
                Assert.Null(FindOn(box, pairs[devices.Length + 1].HostPath));
                for (int i = 0; i < devices.Length; i++)
                {
                    iInstrument instrument = FindOn(box, pairs[i].HostPath);
                    Assert.IsType(types[i], instrument);
                    Assert.NotEqual("", instrument.FwVersion.Text);
                }
                Assert.Equal("SN0", FindOn(box, pairs[0].HostPath).SerialNumber);
                // The APC's serial number does not come from OCODE: it reports A0000001, not SN1.
                Assert.Equal("A0000001", FindOn(box, pairs[1].HostPath).SerialNumber);
                Assert.Equal("LPC-100", FindOn(box, pairs[2].HostPath).Model);
                // Index 6 is the PGC, which does take its serial number from OCODE.
                Assert.Equal("SN6", FindOn(box, pairs[6].HostPath).SerialNumber);
                Assert.Equal("273 V1.02", FindOn(box, pairs[6].HostPath).FwVersion.Text);

                // A left click on a row opens its window and then tells the box's subscribers.
                iInstrumentItem row = box.Controls.OfType<iInstrumentItem>().First(r => r.Instrument.PortName == pairs[2].HostPath);
                iInstrumentItem clicked = null;
                // The handler keeps the sender, which must be the clicked row itself.
                box.OnInstrumentItemClick += (sender, e) => clicked = sender;
                Timer close = new Timer { Interval = 100 };
                // The timer closes the row's window once it is visible, which lets the click
                // return.
                close.Tick += (sender, e) => { if (row.SubForm != null && row.SubForm.Visible) row.SubForm.Close(); };
                close.Start();
                // Control.OnMouseClick is virtual, so invoking it on a row runs the row's own
                // override.
                MethodInfo click = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                click.Invoke(row, new object[] { left });
                close.Dispose();
                Assert.Same(row, clicked);
                // A row that holds no instrument yet opens nothing.
                click.Invoke(new iInstrumentItem(), new object[] { left });
                box.aClose();
            }
            finally
            {
                foreach (PtyPair pair in pairs)
                    pair?.Dispose();
            }
        }

        internal static iInstrument FindOn(iInstrumentBox box, string port)
        {
            // Searches the box linearly by port name, and returns null when no instrument is on
            // that port.
            for (int i = 0; i < box.Count; i++)
                if (box[i].PortName == port)
                    return box[i];
            return null;
        }

        [Fact]
        public void UpdateFallsBackToPlaceholdersWhenNothingAnswers()
        {
            // Nothing is started on this pair, so every request goes unanswered.
            using (PtyPair silent = new PtyPair())
            {
                iInstrument[] instruments =
                {
                    new HMITerminal.Main.Instrument.iDPC(silent.HostPath, 9600, Parity.None, 8, StopBits.One),
                    new iAPC(silent.HostPath, 9600, Parity.None, 8, StopBits.One),
                };
                foreach (iInstrument instrument in instruments)
                {
                    // Open succeeds on a silent port; only Update finds nothing and leaves "???"
                    // in each field.
                    Assert.True(instrument.Open());
                    instrument.Update();
                    instrument.Close();
                    Assert.Equal("???", instrument.Model);
                    Assert.Equal("???", instrument.SerialNumber);
                    Assert.Equal("???", instrument.FwVersion.Text);
                }
            }
        }
    }
}
