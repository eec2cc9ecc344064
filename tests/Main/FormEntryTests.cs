/*
 * Tests the main window against the Profile file kept beside the program. The constructor saves
 * that file's text and Dispose writes it back, so settings a test stores through Profile do not
 * reach later tests. The tests check menu visibility under release settings, and the language menu
 * and translated text under a saved culture. They also follow one path from the serial port
 * dialog, through a scan, to opening an instrument's window.
 */
extern alias devices;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using devices::Stubs.Devices;
using XTerminal.Main;
using XTerminal.Main.Instrument;
using XTerminal.Tests.Common;
using Xunit;
using static XTerminal.Tests.Common.Handlers;

namespace XTerminal.Tests.Main
{
    /// <summary>The main window, with the program's own Profile beside the tests.</summary>
    public class FormEntryTests : IDisposable
    {
        private readonly string profile = Path.Combine(Application.StartupPath, "Profile");
        private readonly string saved;

        public FormEntryTests()
        {
            // xUnit creates an instance per test, so each test starts from the profile as it was.
            saved = File.ReadAllText(profile);
        }

        public void Dispose()
        {
            File.WriteAllText(profile, saved);
        }


        [Fact]
        public void StartShowsTheMenusAndReleaseHidesTheDeveloperEntries()
        {
            using (FormEntry form = new FormEntry())
            {
                Assert.StartsWith("Telveria/Terminal V", form.Text);
                // With the profile as saved, the window shows four top menus and the developer
                // entries.
                Assert.Equal(4, Field<MenuStrip>(form, "menuStrip1").Items.Count);
                Assert.True(Field<ToolStripMenuItem>(form, "menuCRCCalc").Available);
                Assert.True(Field<ToolStripMenuItem>(form, "btnXapcUpdateWizard").Available);
            }
            // Release mode, with UpdateWizard turned off, hides the developer entries and the
            // wizard in a window built after these settings are stored.
            new Profile().SetValue("Application", "Release", "true");
            new Profile().SetValue("Menu", "UpdateWizard", "false");
            using (FormEntry form = new FormEntry())
            {
                Assert.False(Field<ToolStripMenuItem>(form, "menuCRCCalc").Available);
                Assert.False(Field<ToolStripMenuItem>(form, "menuDataPackage").Available);
                Assert.False(Field<ToolStripMenuItem>(form, "btnXapcUpdateWizard").Available);
            }
        }

        [Fact]
        public void LanguageMenuChecksTheSavedCultureAndTheSatelliteTranslatesTheWindow()
        {
            new Profile().SetValue("Globalization", "Culture", "zh-CHS");
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // The UI culture is switched as well, so resources come from the zh-CHS satellite
            // assembly. The finally block restores the old culture for other tests on this thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
            try
            {
                using (FormEntry form = new FormEntry())
                {
                    // The check marks are set when the menu drops down, so the handler is called
                    // before they are read.
                    Call(form, "menuLanguage_DropDownOpening");
                    Assert.True(Field<ToolStripMenuItem>(form, "menuLanguageCHS").Checked);
                    Assert.False(Field<ToolStripMenuItem>(form, "menuLanguageEN").Checked);
                    // Replace strips the mnemonic suffix that the translated text carries.
                    Assert.Equal("扫描", Field<ToolStripMenuItem>(form, "menuScan").Text.Replace("(&S)", ""));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void SerialPortRateIsUsedByTheScanAndAFoundRowOpensItsForm()
        {
            // This pair lives under /dev, where the scan looks for ports.
            using (PtyPair pair = new PtyPair("/dev/ttyUSB50"))
            {
                pair.Start(new LpcDevice().Serve);
                using (FormSerialport dialog = new FormSerialport())
                {
                    Field<ComboBox>(dialog, "cmbBaudRate").SelectedItem = "19200";
                    // OK stores the chosen rate, which the scan then uses.
                    Call(dialog, "btnOK_Click");
                }
                using (FormEntry form = new FormEntry())
                {
                    form.Show();
                    Call(form, "menuScan_Click");
                    iInstrumentBox box = Field<iInstrumentBox>(form, "iMachineBox1");
                    Assert.Equal(19200, box.BaudRate);
                    iInstrumentItem row = null;
                    foreach (iInstrumentItem item in box.Controls)
                        if (item.Instrument.PortName == pair.HostPath)
                            row = item;
                    Form opened = null;
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 500 };
                    timer.Tick += (s, e) =>
                    {
                        // The window opened by the click is the last entry in OpenForms. The click
                        // does not return before this tick, so opened is set when it is checked.
                        opened = Application.OpenForms[Application.OpenForms.Count - 1];
                        timer.Stop();
                        opened.Close();
                    };
                    timer.Start();
                    typeof(iInstrumentItem).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(row, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
                    Assert.IsType<IlpcInstrument>(opened);
                    // Closes the box before the pair behind its instrument is disposed.
                    box.aClose();
                }
            }
        }
    }
}
