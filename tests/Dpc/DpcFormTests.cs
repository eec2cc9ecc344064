extern alias devices;
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using devices::Stubs.Devices;
using HMITerminal.Main.Instrument;
using XTerminal.Main.Instrument;
using iDPC = HMITerminal.Main.Instrument.iDPC;
using IdpcInstrument = HMITerminal.Main.Instrument.IdpcInstrument;
using XTerminal.Main.ListBox;
using XTerminal.Tests.Common;
using Xunit;
using static XTerminal.Tests.Common.Handlers;

namespace XTerminal.Tests.Dpc
{
    /// <summary>
    /// The DPC service form's jobs through its own handlers, against the DPC stand-in, with the
    /// service pack the program ships (ServicePack\DPC beside the executable).
    /// </summary>
    public class DpcFormTests
    {
        /// <summary>
        /// Language packs, firmware and the HART library are read from this folder; one test adds a
        /// file to it and deletes it afterwards.
        /// </summary>
        private static readonly string Pack = Path.Combine(Application.StartupPath, "ServicePack", "DPC");


        /// <summary>Answers the next modal dialog of type T (a MessageBox when T is Form) with OK after set has filled it in.</summary>
        private static void Answer<T>(Action<T> set = null) where T : Form
        {
            // Polls every 100 ms, and the timer stops on the first match, so one call answers one
            // dialog and a second dialog needs a second call.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // When T is Form every open form matches the type, so the message-box class name
                // narrows it; any other T matches by type alone.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => typeof(T) != typeof(Form) || f.GetType().Name == "MessageBoxForm");
                if (dialog == null)
                    return;
                timer.Stop();
                set?.Invoke(dialog);
                // Setting DialogResult on a modal form closes it and makes its ShowDialog return
                // OK.
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
        }

        /// <summary>Opens the form on a connected DPC stand-in as the instrument box does after a scan.</summary>
        private static void WithForm(DpcDevice device, Action<iDPC, IdpcInstrument> use)
        {
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iDPC dpc = new iDPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(dpc.Open());
                // Update runs before the form is made on this connection, as it would after a
                // scan.
                dpc.Update();
                using (IdpcInstrument form = new IdpcInstrument(dpc))
                {
                    form.Show();
                    use(dpc, form);
                }
                // The form is disposed before the connection closes, and the pair, disposed last,
                // kills socat.
                dpc.Close();
            }
        }

        [Fact]
        public void PropertiesEditedInTheFormReachTheDpc()
        {
            DpcDevice device = new DpcDevice();
            WithForm(device, (dpc, form) =>
            {
                Assert.Equal("DPC-10", Field<LinkLabel>(form, "lblModel").Text);
                Assert.Equal("2023/04/05", Field<LinkLabel>(form, "lblMFGDate").Text);
                // Each Answer is armed just before the link handler that opens its property
                // dialog, and it fills in the dialog before confirming.
                Answer<InstrumentModelProperty>(p => p.aModel = "DPC-20");
                Call(form, "lblModel_LinkClicked");
                Answer<MFRDateProperty>(p => p.MFRDate = new DateTime(2024, 2, 29));
                Call(form, "lblMFGDate_LinkClicked");
                device.Values["OMODEL"] = "DPC-30";
                Call(form, "btnPropertyRefresh_Click");
                Assert.Equal("DPC-30", Field<LinkLabel>(form, "lblModel").Text);
                Assert.Equal("2024/02/29", Field<LinkLabel>(form, "lblMFGDate").Text);
                Call(form, "btnShowHMI_Click");
            });
            Assert.Contains("255:W:OMODEL:DPC-20", device.Commands);
            // The date picked as 29 February 2024 is stored as year:month:day without padding, and
            // the form shows it as 2024/02/29.
            Assert.Equal("2024:2:29", device.Values["OMFGDATE"]);
            Assert.Equal("VERSION", device.Screen);
        }

        [Fact]
        public void ImagesLoadToTheDisplayModuleAndVerifyByCrc()
        {
            DpcDevice device = new DpcDevice();
            WithForm(device, (dpc, form) =>
            {
                iListBox list = Field<iListBox>(form, "iListBox1");
                iListBoxItem item = list.Items.Single();
                Call(form, "btnLoad_Click");
                // The load ends by itself: the worker hands the rows and buttons to the UI thread.
                for (int i = 0; i < 100 && "Stop".Equals(Field<RibbonButton>(form, "btnLoad").Tag); i++)
                {
                    // DoEvents runs the UI-thread calls the worker posts; the loop gives up after
                    // 100 rounds of 100 ms, about ten seconds.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Equal("Load", Field<RibbonButton>(form, "btnLoad").Tag);
                Assert.Equal(iListBoxItemStatus.Loaded, item.Status);
                string crc;
                // A result of 0 from aCRC counts as success for the loaded item.
                Assert.Equal(0, dpc.aCRC(item.FullName, out crc));
                Call(form, "btnClear_Click");
                Assert.Empty(list.Items);
            });
            Assert.Equal(240, device.Images[1].Length);
            Assert.Contains("255:W:ORESETLED", device.Commands);
        }

        [Fact]
        public void ChosenLanguagePackIsLoadedAndListed()
        {
            DpcDevice device = new DpcDevice();
            WithForm(device, (dpc, form) =>
            {
                Assert.Equal("English (United States)", Field<TextBox>(form, "txtLangNames").Text);
                RadioButton both = Field<GroupBox>(form, "gboxLangList").Controls.OfType<RadioButton>().Single(r => r.Text == "English, Deutsch");
                // Checking this radio button picks the pack holding both English and German before
                // the load handler runs.
                both.Checked = true;
                Call(form, "btnLanguageLoad_Click");
                Assert.Equal("English (United States), German (Germany)", Field<TextBox>(form, "txtLangNames").Text);
            });
            // 0x0407 and 0x0409 are the Windows locale IDs of German (Germany) and English (United
            // States), the names listed in the form.
            Assert.Equal(new[] { 0x0407, 0x0409 }, device.Languages.Keys.OrderBy(k => k));
            Assert.Equal("Deutsch", device.Languages[0x0407].DisplayName);
            // Only two writes reach the device: the language setting and a restart.
            Assert.Equal(new[] { "255:W:OLANG:0", "255:W:ORESTART" }, device.Commands.Where(c => c.StartsWith("255:W:")));
        }

        [Fact]
        public void LanguagePackThatFailsIsNotReportedDone()
        {
            string shortFile = Path.Combine(Pack, "Language", "02_30", "short.lng");
            // Ten zero bytes are shorter than the 64-byte header the packs start with, so the load
            // must fail.
            File.WriteAllBytes(shortFile, new byte[10]);
            try
            {
                WithForm(new DpcDevice(), (dpc, form) =>
                {
                    RadioButton both = Field<GroupBox>(form, "gboxLangList").Controls.OfType<RadioButton>().Single(r => r.Text == "English, Deutsch");
                    both.Checked = true;
                    // The button's Tag is replaced by the short file's name, which the load then
                    // reads from the pack's folder.
                    both.Tag = "short.lng";
                    // A message box is expected during the failed load, and it is answered here so
                    // the handler can return.
                    Answer<Form>();
                    Call(form, "btnLanguageLoad_Click");
                    Assert.Equal("Language Package Downloading failed.", Field<Label>(form, "lblLoadLangNote").Text);
                });
            }
            finally
            {
                File.Delete(shortFile);
            }
        }

        [Fact]
        public void LanguagesAreListedFromFirmware230OnAcrossMajorVersions()
        {
            DpcDevice device = new DpcDevice();
            // Firmware V3.10 has a higher major version than 2.30, so languages must still be
            // offered even though its minor part, 10, is below 30.
            device.Values["VERSION"] = "DPC V3.10";
            WithForm(device, (dpc, form) =>
            {
                Assert.True(Field<RibbonButton>(form, "btnLanguageLoad").Enabled);
                Assert.Equal("English (United States)", Field<TextBox>(form, "txtLangNames").Text);
            });
        }

        [Fact]
        public void FirmwareIsFlashedThroughTheIspLoader()
        {
            DpcDevice device = new DpcDevice();
            WithForm(device, (dpc, form) =>
            {
                // Single fails unless exactly one firmware pack radio button is shown.
                RadioButton pack = Field<GroupBox>(form, "gBoxPacks").Controls.OfType<RadioButton>().Single();
                Assert.Equal("DPC_V02.31  (DPC V02.31)", pack.Text);
                Answer<Form>();
                Call(form, "btnLoadFirmware_Click");
                Assert.Equal("Finish.", Field<Label>(form, "lblLoadFirmwareProgressNote").Text);
            });
            // The first ten flashed bytes must hold the pack's version text.
            Assert.Equal("DPC V02.31", Encoding.ASCII.GetString(device.Bootloader.Flash, 0, 10));
        }

        [Fact]
        public void HartLibraryIsLoadedIntoTheCalibrator()
        {
            DpcDevice device = new DpcDevice();
            WithForm(device, (dpc, form) =>
            {
                // The local version and record count come from the library file; the calibrator
                // reports V1.0 with no records until the library is loaded.
                Assert.Equal("V2.1 (263)", Field<Label>(form, "lblLocalDDVersion").Text);
                Assert.Equal("V1.0 (0)", Field<Label>(form, "lblCalibratorDDVersion").Text);
                Answer<Form>();
                Call(form, "btnLoadHartDD_Click");
            });
            Assert.Equal(263, device.Hart.Count);
            Assert.Equal("V2.1", device.Hart.Version);
            // The library body is the 100 bytes 0 to 99.
            Assert.Equal(Enumerable.Range(0, 100).Select(i => (byte)i), device.Hart.Data);

            DpcDevice locked = new DpcDevice();
            locked.Hart.Locked = true;
            WithForm(locked, (dpc, form) =>
            {
                Call(form, "btnLoadHartDD_Click");
                Assert.Equal("Load HART language file failed.", Field<Label>(form, "lblLoadDDNote").Text);
            });
        }

        [Fact]
        public void DiagnosisListsTheDpcAndItsPressureModule()
        {
            DpcDevice device = new DpcDevice();
            WithForm(device, (dpc, form) =>
            {
                Answer<Form>();
                Call(form, "btnDiagnostics_Click");
                string text = Field<TextBox>(form, "txtDiagnostics").Text;
                // The diagnosis text must carry the device's raw replies after their labels.
                Assert.Contains("Serial Number: 255:F:OCODE:123456", text);
                Assert.Contains("PM Span: 129:F:ORAN:0.000:700.000:BAR", text);
            });
        }

        [Fact]
        public void LanguagePackHeaderAndPacketsReachTheDpc()
        {
            DpcDevice device = new DpcDevice();
            byte[] file = File.ReadAllBytes(Path.Combine(Pack, "Language", "02_30", "0407.lng"));
            // A body of exactly two full packets.
            string even = Path.GetTempFileName();
            // A 64-byte header comes before a 510-byte body; two full packets in 510 bytes means
            // 255 body bytes per packet, so no short last packet is sent.
            byte[] evenFile = new byte[64 + 510];
            // The header's first two bytes hold the locale ID high byte first: 0x04 then 0x0C
            // gives 0x040C, the key the pack is later looked up under.
            evenFile[0] = 0x04; evenFile[1] = 0x0C;
            // Bytes 2 to 35 hold a 34-character display name, and bytes 36 to 40 hold the culture
            // name.
            Encoding.ASCII.GetBytes(new string('F', 34) + "fr-FR").CopyTo(evenFile, 2);
            // Each body byte takes the low byte of its index, so every position holds a known
            // value.
            for (int i = 64; i < evenFile.Length; i++) evenFile[i] = (byte)i;
            File.WriteAllBytes(even, evenFile);
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iDPC dpc = new iDPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(dpc.Open());
                // GetLangFileLcid reads the locale ID from the header, which is 0x0407 for the
                // shipped German pack.
                Assert.Equal(0x0407, dpc.GetLangFileLcid(Path.Combine(Pack, "Language", "02_30", "0407.lng")));
                Assert.True(dpc.LoadLanguagePackage(Path.Combine(Pack, "Language", "02_30", "0407.lng")));
                Assert.True(dpc.LoadLanguagePackage(even));
                dpc.Close();
            }
            File.Delete(even);
            DpcDevice.LanguagePack de = device.Languages[0x0407];
            Assert.Equal("de-DE", de.Name);
            Assert.Equal(file.Skip(64), de.Body);
            // 300 is the shipped German pack's body length: the file minus its 64-byte header.
            Assert.Equal(300, de.Length);
            DpcDevice.LanguagePack fr = device.Languages[0x040C];
            Assert.Equal(new string('F', 34), fr.DisplayName);
            Assert.Equal("fr-FR", fr.Name);
            Assert.Equal(evenFile.Skip(64), fr.Body);
            Assert.Equal(510, fr.Length);
        }

        [Fact]
        public void HartLibraryHeaderIsAnnouncedAndItsCrcSentLast()
        {
            DpcDevice device = new DpcDevice();
            string lib = Path.Combine(Pack, "Library", "HARTDD.lib");
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iDPC dpc = new iDPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(dpc.Open());
                string version;
                int count;
                // Reads the version and the record count from the library file's header.
                Assert.True(dpc.GetLocalHARTLibraryInfo(lib, out version, out count));
                Assert.Equal("V2.1", version);
                Assert.Equal(263, count);
                Assert.True(dpc.LoadHARTLibrary(lib));
                dpc.Close();
            }
            // CRC16/CCITT of the body 00..63 (100 bytes), in decimal.
            Assert.Equal("255:T:HARTDD:0:263:V2.1", device.Commands.First(c => c.Contains("HARTDD")));
            // The CRC goes out as the last command, after every data packet.
            Assert.Equal("255:T:HARTDD:2:17578", device.Commands.Last());
        }
    }
}
