/*
 * The main window of the terminal. The constructor titles the window with the assembly version and
 * reads a Release flag from the Profile store to show or hide two developer tools. The connect
 * button and the Scan menu both load the instrument list into iMachineBox1, using a baud rate from
 * the Profile. The language menu marks the stored culture when it opens, and a click writes the
 * new culture back and offers a restart. Updating languages downloads each package archive over
 * the web and unpacks it under the application's ServicePack folder, one package at a time on the
 * UI thread.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using HMITerminal.Main.Instrument;
using XTerminal.Main;
using XTerminal.Main.Instrument;
using XTerminal.Main.Zip;

namespace HMITerminal.Main
{
    public partial class FormEntry : Form
    {
        public FormEntry()
        {
            InitializeComponent();
            this.Text = string.Format("Telveria/Terminal V{0}", Assembly.GetExecutingAssembly().GetName().Version);
            bool release = false;
            // When the Release value is missing or not a boolean, both menus keep their designer
            // visibility; a value of true hides them and false shows them.
            if (bool.TryParse(new Profile().GetValue("Application", "Release"), out release))
            {
                menuCRCCalc.Visible = !release;
                menuDataPackage.Visible = !release;
            }
        }
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // menuScan_Click calls this handler directly, so this check stops a menu-started scan
            // while the button is disabled.
            if (!btnConnect.Enabled) return;
            this.Cursor = Cursors.WaitCursor;
            // aLoad runs synchronously, so the panel stays disabled only while the scan runs. This
            // keeps the button from being pressed again before it finishes.
            tabPanelEntry.Enabled = false;
            int baudrate = 0;
            // A missing or non-numeric Baudrate setting falls back to 9600, the same rate the
            // designer sets.
            if (!int.TryParse(new Profile().GetValue("Instrument", "Baudrate"), out baudrate))
            {
                baudrate = 9600;
            }
            iMachineBox1.BaudRate = baudrate;
            iMachineBox1.aLoad();
            tabPanelEntry.Enabled = true;
            this.Cursor = Cursors.Default;
            if (iMachineBox1.AvailableInstrumentsCount == 0)
            {
                MessageBox.Show("If the calibrator that you want is not in the list.\r\n\r\nCheck the calibrator power and connections, then repeat the selection.", "HMITerminal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        private void menuScan_Click(object sender, EventArgs e)
        {
            btnConnect_Click(btnConnect, new EventArgs());
        }
        private void menuSerialPort_Click(object sender, EventArgs e)
        {
            FormSerialport dlg = new FormSerialport();
            dlg.ShowDialog();
        }
        private void menuAbout_Click(object sender, EventArgs e)
        {
            new AboutProduct().ShowDialog();
        }
        private void menuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void menuImageConverter_Click(object sender, EventArgs e)
        {
            new XTerminal.Main.Conversion.FormImageConverter().ShowDialog();
        }

        

        private void menuLanguageSelected_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Checked marks are set by menuLanguage_DropDownOpening, so picking the language
            // already in use does nothing.
            if (item.Checked) return;
            string culture = item.Tag.ToString();
            // The culture is saved before the prompt, so it applies on the next start even when
            // the user chooses Cancel.
            new Profile().SetValue("Globalization", "Culture", culture);
            if (MessageBox.Show("Changes will take effect when you restart the application.\r\nRestart the application now?", "iHMITerminal", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                Application.Restart();
            }
        }
        private void menuLanguage_DropDownOpening(object sender, EventArgs e)
        {
            string culture = new Profile().GetValue("Globalization", "Culture");
            for (int i = 0; i < menuLanguage.DropDownItems.Count; i++)
              {
                  // The Tag set in the designer is compared with the stored culture, ignoring
                  // case. Each item is checked only on a match, so at most one item is checked.
                  if (menuLanguage.DropDownItems[i].Tag.ToString().ToUpper().Equals(culture.ToUpper()))
                  {
                      ((ToolStripMenuItem)menuLanguage.DropDownItems[i]).Checked = true;
                  }
                  else
                  {
                      ((ToolStripMenuItem)menuLanguage.DropDownItems[i]).Checked = false;
                  }
              }
        }

        private void menuCRCCalc_Click(object sender, EventArgs e)
        {
            new FormCRCCalc().ShowDialog();
        }

        private void menuDataPackage_Click(object sender, EventArgs e)
        {
            new FormDataPackage().ShowDialog();
        }

        private void menuUpdateLanguge_Click(object sender, EventArgs e)
        {
            // The dialog is shown modeless and the form is disabled. DoEvents lets both repaint
            // before the blocking downloads run on this thread.
            FormMsgbox dlg = new FormMsgbox("Updating language files...");
            dlg.Show();
            this.Cursor = Cursors.WaitCursor;
            this.Enabled = false;
            Application.DoEvents();
            ZipHelper zipHelper = new ZipHelper();
            string[] packages = ADT761LangPackage.GetAllPackages();
            // i lives outside the loop because its final value shows whether every package was
            // handled; any break leaves it below packages.Length.
            int i = 0;
            if (packages != null && packages.Length > 0)
            {
                for (i = 0; i < packages.Length; i++)
                {
                    string url = packages[i];
                    string[] items = url.Split('/');
                    // The last URL segment, uppercased, is the archive name. For example, a URL
                    // ending in "/en.zip" gives "EN.ZIP", and destDir then becomes the folder
                    // "EN".
                    string fileName = items[items.Length - 1].ToUpper(); // contain '.ZIP'
                    string tempPath = string.Format("{0}\\ServicePack\\APC\\Language\\{1}", Application.StartupPath, fileName);
                    if (System.IO.File.Exists(tempPath))
                    {
                        try
                        {
                            // The attributes are reset first so that a read-only copy can still be
                            // deleted.
                            System.IO.File.SetAttributes(tempPath, System.IO.FileAttributes.Normal);
                            System.IO.File.Delete(tempPath);
                        }
                        catch
                        {
                            MessageBox.Show("Deleting obsolete files failed. Please try again.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }
                    }
                    string destDir = string.Format("{0}\\ServicePack\\APC\\Language\\{1}", Application.StartupPath, fileName.Replace(".ZIP", string.Empty));
                    if (System.IO.Directory.Exists(destDir))
                    {
                        try
                        {
                            // The old folder is removed with its contents, so the archive unpacks
                            // into an empty directory.
                            System.IO.Directory.Delete(destDir, true);
                        }
                        catch
                        {
                            MessageBox.Show("Deleting obsolete directory failed. Please try again.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }
                    }
                    // Each package is downloaded to tempPath and then unpacked into destDir. It is
                    // skipped only by the breaks above.
                    if (WebLoader.Download(packages[i], tempPath))
                    {
                        string error = string.Empty;
                        if (!zipHelper.UnZipFile(tempPath, destDir, out error))
                        {
                            MessageBox.Show("Mission failed. Please try again.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Mission failed. Please try again.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        break;
                    }
                }
            }
            else
            {
                // This branch runs when GetAllPackages returns null or an empty list.
                MessageBox.Show("Get language list failed. Please verify whether network connections on your computer are functioning correctly.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            dlg.Close();
            this.Enabled = true;
            this.Cursor = Cursors.Default;
            // The completion message appears only when no break occurred. For example, with three
            // packages and a failure on the second, i stays at 1 and no message is shown.
            if (packages != null && packages.Length > 0 && i == packages.Length)
                MessageBox.Show("Updating language files complete.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private void btnUpdatewizard_Click(object sender, EventArgs e)
        {
            new FormUpdateWizard().ShowDialog();
        }
    }
}
