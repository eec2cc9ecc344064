extern alias devices;
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using devices::Stubs.Devices;
using XTerminal.Main;
using XTerminal.Main.Instrument;
using XTerminal.Tests.Common;
using Xunit;
using Timer = System.Windows.Forms.Timer;
using static XTerminal.Tests.Common.Handlers;

namespace XTerminal.Tests.Apc
{
    /// <summary>
    /// The APC form against the APC stand-in, with the service pack shipped in the program's
    /// ServicePack\APC folder (OS\APC-LP_V05.03.BIN, Language\05_03, Library\HARTDD.bin, XA).
    /// </summary>
    public class ApcFormTests
    {
        private static string ServicePack(string name)
        {
            return Path.Combine(Application.StartupPath, "ServicePack", "APC", name);
        }


        /// <summary>
        /// The form's private field t holds the upgrade thread; a null field, as after Stop, or a
        /// thread that has ended counts as not upgrading.
        /// </summary>
        private static bool Upgrading(Form form)
        {
            Thread t = Field<Thread>(form, "t");
            return t != null && t.IsAlive;
        }

        /// <summary>Clicks Upgrade and pumps messages until the upgrade thread ends; returns the log box text.</summary>
        private static string Upgrade(IapcInstrument form)
        {
            Call(form, "btnUpgradeLoad_Click");
            // Polls every 50 ms for at most 50 s, pumping messages meanwhile; the assertion fails
            // the test rather than letting it hang when the thread never ends.
            for (DateTime end = DateTime.Now.AddSeconds(50); Upgrading(form); Thread.Sleep(50))
            {
                Assert.True(DateTime.Now < end, "the upgrade did not end");
                Application.DoEvents();
            }
            // One more pump after the thread ends, so messages still queued reach the form before
            // the log is read.
            Application.DoEvents();
            return Field<TextBox>(form, "txtUpgradingLog").Text;
        }

        /// <summary>Opens the form on the device, lets set change it, and upgrades; returns the log box text.</summary>
        private static string UpgradeOn(ApcDevice device, Action<IapcInstrument> set = null)
        {
            // The form is disposed before the port is closed, and the pty pair outlives both.
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iAPC apc = new iAPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(apc.Open());
                string log;
                using (IapcInstrument form = new IapcInstrument(apc))
                {
                    set?.Invoke(form);
                    log = Upgrade(form);
                }
                apc.Close();
                return log;
            }
        }

        private static string Label(Form form, string name)
        {
            return Field<Control>(form, name).Text;
        }

        [Fact]
        public void UpgradeLoadsFirmwareLanguagesAndHartLibraryIntoTheApc()
        {
            ApcDevice device = new ApcDevice();
            // V05.02 on the device is older than the V05.03 image in the service pack, so there is
            // something to load.
            device.Values["OSOFTVER"] = "APC V05.02";
            string log;
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iAPC apc = new iAPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(apc.Open());
                using (IapcInstrument form = new IapcInstrument(apc))
                {
                    form.Show();
                    Assert.Equal("A0000001", Label(form, "lblSerialNumber"));
                    Assert.Equal("APC V05.02", Label(form, "lblFirmwareVersion"));
                    Assert.Equal("APC-LP_V05.03.BIN", Label(form, "lblServicePackFileName"));
                    log = Upgrade(form);
                    Assert.Equal("APC V05.03", Label(form, "lblFirmwareVersion"));
                }
                apc.Close();
            }
            Assert.Contains(aResource.GetString("UpgradeLog_Firmware_UpdateSuccess"), log);
            Assert.Equal(File.ReadAllBytes(ServicePack("OS/APC-LP_V05.03.BIN")), device.Firmware);
            // 3 has bits 0 and 1 set, one for each of the two language files, prefixed 0_ and 1_.
            Assert.Equal(3, device.LanguageMask);
            Assert.Equal(new[] { "0_Chinese.lng", "1_English.lng" }.Select(f => File.ReadAllBytes(ServicePack("Language/05_03/" + f))), device.LanguageFiles);
            Assert.Equal("1", device.Values["OLANGINDEX"]);
            // The first 64 bytes of HARTDD.bin are not sent; the device holds only the rest.
            Assert.Equal(File.ReadAllBytes(ServicePack("Library/HARTDD.bin")).Skip(64), device.Hart.Data);
            Assert.Equal("1", device.Values["OENABLEABS"]);
            // The low-range step rewrites the device's default 0.000kPa:250.000kPa:G, which is
            // kept when there is no hardware version (see the last tests).
            Assert.Equal("-95KPA:250KPA:G", device.Values["130:ORAN"]);
            // A successful upgrade empties the backup taken under 761.
            Assert.Equal("", BackupDataFile.GetFile().GetValue("761", "SN"));
            // The program logs to Log/yyyyMMdd.log, named after the current day.
            Assert.Contains("Firmware Update Success!", File.ReadAllText(Path.Combine(Application.StartupPath, "Log", DateTime.Now.ToString("yyyyMMdd") + ".log")));
        }

        [Fact]
        public void WizardOpensTheFormOnTheBackupAndUpgradesAnApcThatNoLongerAnswers()
        {
            // The APC has no firmware and does not answer, so the form is filled from this backup
            // under 761.
            BackupDataFile backup = BackupDataFile.GetFile();
            backup.SetValue("761", "MODEL", "APC-6363");
            backup.SetValue("761", "SN", "A0000001");
            backup.SetValue("761", "SW", "APC V05.02");
            backup.SetValue("761", "HW", "APC-LP V03.04.03.02");
            ApcDevice device = new ApcDevice { NoFirmware = true };
            string serialNumber = null, servicePack = null, log = null;
            // The wizard lists SerialPort.GetPortNames(): the pty's host end is linked as a ttyUSB.
            using (PtyPair pair = new PtyPair("/dev/ttyUSB" + (4000 + Environment.TickCount % 1000)))
            using (FormEntry entry = new FormEntry())
            {
                pair.Start(device.Serve);
                // The wizard click at the end blocks while its windows run; each tick acts on
                // whichever window is up, checked in this order.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form wizard = Application.OpenForms.OfType<XapcUpdateWizard>().FirstOrDefault();
                    Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Text == "Telveria");
                    IapcInstrument form = Application.OpenForms.OfType<IapcInstrument>().FirstOrDefault();
                    // Only while the wizard's DialogResult is still None, so OK is clicked once.
                    if (wizard != null && wizard.DialogResult == DialogResult.None)
                    {
                        Field<ComboBox>(wizard, "cboPort").SelectedItem = pair.HostPath;
                        Call(wizard, "btnOK_Click");
                    }
                    else if (question != null)
                        question.DialogResult = DialogResult.Yes;
                    else if (form != null && serialNumber == null)
                    {
                        serialNumber = Label(form, "lblSerialNumber");
                        servicePack = Label(form, "lblServicePackFileName");
                        Call(form, "btnUpgradeLoad_Click");
                    }
                    else if (form != null && !Upgrading(form))
                    {
                        timer.Stop();
                        log = Field<TextBox>(form, "txtUpgradingLog").Text;
                        form.Close();
                    }
                };
                timer.Start();
                Call(entry, "btnXapcUpdateWizard_Click");
                timer.Stop();
            }
            Assert.Equal("A0000001", serialNumber);
            Assert.Equal("APC-LP_V05.03.BIN", servicePack);
            Assert.Contains(aResource.GetString("UpgradeLog_Firmware_UpdateSuccess"), log);
            Assert.Equal(File.ReadAllBytes(ServicePack("OS/APC-LP_V05.03.BIN")), device.Firmware);
            Assert.Equal(2, device.LanguageFiles.Count);
            Assert.NotEmpty(device.Hart.Data);
            Assert.Equal("", backup.GetValue("761", "SN"));
        }

        [Fact]
        public void StopEndsTheRunningUpgradeAndClosingIsRefusedUntilThen()
        {
            ApcDevice device = new ApcDevice();
            string log;
            bool closeRefused;
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iAPC apc = new iAPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(apc.Open());
                using (IapcInstrument form = new IapcInstrument(apc))
                {
                    // Message boxes raised by the upgrade or by Stop are answered OK.
                    Timer answer = AnswerMessageBoxes("Telveria/Terminal", DialogResult.OK);
                    Call(form, "btnUpgradeLoad_Click");
                    // The firmware load takes about 6 s; 1.5 s in, the image is on its way.
                    for (DateTime end = DateTime.Now.AddSeconds(1.5); DateTime.Now < end; Thread.Sleep(20))
                        Application.DoEvents();
                    Assert.True(Upgrading(form));
                    FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    ((MethodInfo)Private(form, "IapcInstrument_FormClosing")).Invoke(form, new object[] { form, closing });
                    closeRefused = closing.Cancel;
                    Call(form, "btnUpgradeStop_Click");
                    answer.Stop();
                    // Stop leaves t null, not merely ended.
                    Assert.Null(Field<Thread>(form, "t"));
                    log = Field<TextBox>(form, "txtUpgradingLog").Text;
                }
                apc.Close();
            }
            Assert.True(closeRefused);
            // The program ends every log line with \r\n.
            Assert.EndsWith(aResource.GetString("UpgradeLog_Abort") + "\r\n", log);
            Assert.DoesNotContain(aResource.GetString("UpgradeLog_Firmware_UpdateSuccess"), log);
        }

        [Fact]
        public void MissingFirmwareFileIsRefused()
        {
            ApcDevice device = new ApcDevice();
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iAPC apc = new iAPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(apc.Open());
                using (IapcInstrument form = new IapcInstrument(apc))
                {
                    // Tag holds the path that is loaded; this one names a file that does not
                    // exist.
                    Field<LinkLabel>(form, "lblServicePackFileName").Tag = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".BIN");
                    Timer answer = AnswerMessageBoxes("Telveria/Terminal", DialogResult.OK);
                    Call(form, "btnUpgradeLoad_Click");
                    answer.Stop();
                    Assert.Null(Field<Thread>(form, "t"));
                }
                apc.Close();
            }
            // Nothing is sent when the file is missing.
            Assert.Null(device.Firmware);
        }

        [Fact]
        public void PickedServicePackFileIsShownAndRefreshMatchesAgain()
        {
            string other = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".BIN");
            byte[] image = File.ReadAllBytes(ServicePack("OS/APC-LP_V05.03.BIN"));
            // Byte 10 holds a version digit of the image: '4' turns V05.03 into V05.04, as checked
            // below.
            image[10] = (byte)'4';
            File.WriteAllBytes(other, image);
            ApcDevice device = new ApcDevice();
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iAPC apc = new iAPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(apc.Open());
                using (IapcInstrument form = new IapcInstrument(apc))
                {
                    // The file dialog (mono's CommonDialog form): type the name and click Open.
                    Timer timer = new Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
                        if (dialog == null)
                            return;
                        timer.Stop();
                        // The file-name box is the combo box that is still empty.
                        dialog.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = other;
                        dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    };
                    timer.Start();
                    LinkLabel link = Field<LinkLabel>(form, "lblServicePackFileName");
                    ((MethodInfo)Private(form, "lblUpgradeLocalFile_LinkClicked")).Invoke(form, new object[] { link, null });
                    Assert.Equal(other, link.Tag);
                    Assert.Equal("APC V05.04", Label(form, "lblServicePackFwVersion"));
                    // Refresh drops the picked file and matches the service pack file again.
                    Call(form, "btnUpgradeRefresh_Click");
                    Assert.Equal("APC-LP_V05.03.BIN", link.Text);
                    Assert.Equal("APC V05.03", Label(form, "lblServicePackFwVersion"));
                }
                apc.Close();
            }
            File.Delete(other);
        }

        /// <summary>
        /// LP and HP hardware with a 700 bar high range take the LP image; a 1000 bar range or V02
        /// hardware finds none.
        /// </summary>
        [Theory]
        [InlineData("APC-LP V03.04.03.02", "0.000:700.000:BAR", "APC-LP_V05.03.BIN")]
        [InlineData("APC-HP V03.04.03.02", "0.000:700.000:BAR", "APC-LP_V05.03.BIN")]
        [InlineData("APC-HP V03.04.03.02", "0.000:1000.000:BAR", "???")]
        [InlineData("APC-LP V02.03.03.02", "0.000:700.000:BAR", "???")]
        public void ServicePackIsTheFileForTheHardwareVersion(string hardware, string highRange, string expected)
        {
            ApcDevice device = new ApcDevice();
            device.Values["OHARDVER"] = hardware;
            device.Values["ORANH"] = highRange;
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iAPC apc = new iAPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(apc.Open());
                using (IapcInstrument form = new IapcInstrument(apc))
                    Assert.Equal(expected, Field<LinkLabel>(form, "lblServicePackFileName").Tag.ToString() == "???" ? "???" : Label(form, "lblServicePackFileName"));
                apc.Close();
            }
        }

        [Fact]
        public void ApcThatDoesNotAnswerIsShownAsUnknown()
        {
            ApcDevice device = new ApcDevice { NoFirmware = true };
            using (PtyPair pair = new PtyPair())
            {
                pair.Start(device.Serve);
                iAPC apc = new iAPC(pair.HostPath, 9600, Parity.None, 8, StopBits.One);
                Assert.True(apc.Open());
                using (IapcInstrument form = new IapcInstrument(apc))
                    Assert.All(new[] { "lblModel", "lblSerialNumber", "lblFirmwareVersion", "lblHardwareVersion", "lblHMIModuleVersion", "lblServicePackFileName" },
                        name => Assert.Equal("???", Label(form, name)));
                apc.Close();
            }
        }

        [Fact]
        public void LowPressureRangeOfCategoryAIsOpenedDownToItsCap()
        {
            ApcDevice device = new ApcDevice();
            device.Values["130:ORAN"] = "0.500bar:7.000bar:A";
            // The device's numbers keep their points under a culture that writes decimal commas.
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // DefaultThreadCurrentCulture is set as well, so the upgrade thread, started later,
            // also runs under de-DE.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                UpgradeOn(device);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                // null gives new threads the system culture again.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;
            }
            // The low bound 0.500bar is lowered to 0.05BAR, and 7.000bar is written as 7BAR.
            Assert.Equal("0.05BAR:7BAR:A", device.Values["130:ORAN"]);
            Assert.Equal("0", device.Values["OIPMBAUD"]);
        }

        [Fact]
        public void FirmwareWhoseCrcDiffersFailsTheUpgrade()
        {
            ApcDevice device = new ApcDevice { Corrupt = true };
            string log = UpgradeOn(device);
            Assert.Contains(aResource.GetString("APC_Firmeare_CRCFailed"), log);
            Assert.EndsWith(aResource.GetString("Firmware_UpdateFailed") + "\r\n", log);
            // A CRC failure stops the upgrade before any language file is sent.
            Assert.Empty(device.LanguageFiles);
            // A failed upgrade keeps the backup, so it is cleared for the tests that follow.
            BackupDataFile.GetFile().Clear();
        }

        [Fact]
        public void ApcWithNoHardwareVersionIsUpgradedWithoutTheLowRangeStep()
        {
            ApcDevice device = new ApcDevice();
            device.Values.Remove("OHARDVER");
            // The file is given directly here rather than left to the form's match on the hardware
            // version.
            string log = UpgradeOn(device, form => Field<LinkLabel>(form, "lblServicePackFileName").Tag = ServicePack("OS/APC-LP_V05.03.BIN"));
            Assert.Contains(aResource.GetString("UpgradeLog_Firmware_UpdateSuccess"), log);
            Assert.Equal("0.000kPa:250.000kPa:G", device.Values["130:ORAN"]);
        }

        [Fact]
        public void MissingLanguageFileStopsTheUpgradeAndKeepsTheBackup()
        {
            // A firmware whose version (05.09) has no language folder in the service pack.
            string firmware = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".BIN");
            byte[] image = File.ReadAllBytes(ServicePack("OS/APC-LP_V05.03.BIN"));
            // '9' turns the version into V05.09, for which the service pack has no language
            // folder.
            image[10] = (byte)'9';
            File.WriteAllBytes(firmware, image);
            ApcDevice device = new ApcDevice();
            string log = UpgradeOn(device, form => Field<LinkLabel>(form, "lblServicePackFileName").Tag = firmware);
            File.Delete(firmware);
            // The firmware was loaded before the language step stopped the upgrade.
            Assert.Equal("APC V05.09", device.Values["OSOFTVER"]);
            Assert.EndsWith(aResource.GetString("LanguageFile_Missed") + "\r\n", log);
            Assert.Empty(device.LanguageFiles);
            // No HART library is sent after a missing language file.
            Assert.Empty(device.Hart.Data);
            Assert.Equal("A0000001", BackupDataFile.GetFile().GetValue("761", "SN"));
            BackupDataFile.GetFile().Clear();
        }
    }
}
