/*
 * Shows a firmware-upgrade window for one instrument: the constructor fills the serial number and
 * firmware version from the instrument and picks an OS image from the ServicePack\PGC folder.
 * lblFileName.Tag holds the full path of the chosen image, and Text holds only its file name. The
 * link click lets the user pick another .HEX file, and the upgrade button reads Tag to run the
 * upgrade. SetStyle maps a theme name to a base RGB. SetBase then walks panel1's control tree and
 * recolours the ribbon parts from that base. Closing the form closes the instrument.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace XTerminal.Main.Instrument
{
    public partial class IPGCInstrument : Form
    {
        /// <summary>
        /// Instrument passed in by the caller. The upgrade handler casts it to iPGC, and
        /// FormClosing closes it.
        /// </summary>
        private iInstrument instrument = null;
        /// <summary>
        /// Profile read from ServicePack\PGC\Profile under the program folder. Only its Service/OS
        /// entry is read, to name the default OS image.
        /// </summary>
        private Profile profile = null;
        public IPGCInstrument(iInstrument m)
        {
            InitializeComponent();
            // There is no "Azure" case, so this takes the default branch: form back colour
            // 191,219,255, base 215,227,242 and halo 254,209,94.
            this.SetStyle("Azure");
            this.instrument = m;
            this.profile = new Profile(Application.StartupPath + "\\ServicePack\\PGC\\Profile");
            lblSerialNumber.Text = this.instrument.SerialNumber;
            lblFirmwareVersion.Text = this.instrument.FwVersion.Text;
            // The file name here is joined onto the OS folder and only used if that file exists.
            string osName = profile.GetValue("Service", "OS");
            string osPath = Application.StartupPath + "\\ServicePack\\PGC\\OS" + "\\" + osName;
            if (File.Exists(osPath))
            {
                lblFileName.Tag = osPath;
                lblFileName.Text = osName;
            }
            else
            {
                // Fallback when the profile's file is missing: the first *.HEX file in the OS
                // folder is used, in whatever order Directory.GetFiles returns them.
                string[] osFiles = Directory.GetFiles(Application.StartupPath + "\\ServicePack\\PGC\\OS", "*.HEX");
                if (osFiles != null && osFiles.Length > 0)
                {
                    lblFileName.Tag = osFiles[0];
                    lblFileName.Text = new FileInfo(osFiles[0]).Name;
                }
                else
                {
                    // Placeholder when no image is found. "???" fails the File.Exists check in
                    // btnUpgradeLoad_Click, so an upgrade is refused until the user picks a file
                    // through the link.
                    lblFileName.Tag = "???";
                    lblFileName.Text = "???";
                }
            }
        }
        private void IapcInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The instrument is closed whenever the window closes, however it was closed.
            this.instrument.Close();
        }
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetStyle("Azure");
        }

        /// <summary>
        /// Unknown names fall to the default branch, so any string gives a theme. Each case sets
        /// the form back colour and passes a base RGB and halo colour to SetBase.
        /// </summary>
        public void SetStyle(string Name)
        {
            Color haloColor = Color.White;
            switch (Name)
            {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    haloColor = Color.FromArgb(200, 200, 200);
                    this.SetBase(87, 61, 53, haloColor);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    haloColor = Color.FromArgb(254, 209, 94);
                    this.SetBase(73, 118, 46, haloColor);
                    break;
                case "Dawn":
                    this.BackColor = Color.FromArgb(177, 108, 45);
                    this.SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    this.BackColor = Color.FromArgb(230, 193, 106);
                    this.SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    this.BackColor = Color.FromArgb(87, 54, 34);
                    this.SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    this.BackColor = Color.FromArgb(88, 121, 169);
                    this.SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    this.BackColor = Color.FromArgb(235, 243, 236);
                    this.SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    this.BackColor = Color.FromArgb(233, 243, 213);
                    this.SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    this.BackColor = Color.FromArgb(235, 226, 197);
                    this.SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    this.BackColor = Color.FromArgb(235, 213, 197);
                    this.SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    this.SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }
        /// <summary>
        /// Recolours the direct children of panel1. Matching uses exact GetType equality, so
        /// subclasses of the ribbon types are skipped. Labels and group boxes are left alone.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Layout is suspended so the many colour changes are batched. ResumeLayout(false) at
            // the end does not force an immediate relayout.
            this.SuspendLayout();
            foreach (Control ctrl in this.panel1.Controls)
            {
                // The strip's Renderer is cast to TabStripProfessionalRenderer. Its halo colour is
                // set, and its base is the base colour plus 4,3,3 (default 215,227,242 gives
                // 219,230,245).
                if (typeof(RibbonStyle.TabStrip) == ctrl.GetType())
                {
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)ctrl).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)ctrl).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((RibbonStyle.TabStrip)ctrl).Items.Count; i++)
                    {
                        RibbonStyle.Tab Tab = (RibbonStyle.Tab)((RibbonStyle.TabStrip)ctrl).Items[i];
                        // GetBrightness is (max+min)/2 of the components scaled to 0..1. Default
                        // 215,227,242 gives (242+215)/2/255 ≈ 0.90, which is light. The "Dark"
                        // base 87,61,53 gives 70/255 ≈ 0.27, which is dark.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                // Dark base: the tab text is lightened by 76,71,66, so 87,61,53
                                // gives 163,132,119. Color.FromArgb throws if any sum passes 255,
                                // and the catch then uses near-white.
                                Tab.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                Tab.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Light base: the text is darkened by 96,91,86, so the default
                                // 215,227,242 gives 119,136,156. A negative component throws, and
                                // the catch falls back to near-black.
                                Tab.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                Tab.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // This offset has no try/catch. The base must have R ≥ 24, G ≥ 8 and B ≤ 243,
                    // or FromArgb throws. Default 215,227,242 gives 191,219,254.
                    ctrl.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                if (typeof(RibbonStyle.TabPageSwitcher) == ctrl.GetType())
                {
                    // The page switcher gets the same offset background as the tab strip, under
                    // the same range limits.
                    ctrl.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control c in ctrl.Controls)
                    {
                        if (typeof(RibbonStyle.TabStripPage) == c.GetType())
                        {
                            ((RibbonStyle.TabStripPage)c).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)c).BaseColorOn = Color.FromArgb(R, G, B);
                            // Only TabPanel children of each page are recoloured. In the designer,
                            // lblVersion is such a panel and holds btnUpgradeLoad.
                            foreach (Control cc in c.Controls)
                            {
                                if (typeof(RibbonStyle.TabPanel) == cc.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            cc.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            cc.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            cc.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            cc.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((RibbonStyle.TabPanel)cc).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)cc).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    foreach (Control ctrlButton in cc.Controls)
                                    {
                                        // Ribbon buttons directly inside a panel take the base as
                                        // their info colour. Their text follows the same lighten
                                        // or darken rule as the tabs.
                                        if (typeof(RibbonStyle.RibbonButton) == ctrlButton.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)ctrlButton).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonStyle.RibbonButton button = (RibbonStyle.RibbonButton)ctrlButton;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    button.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    button.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    button.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    button.ForeColor = Color.FromArgb(10, 10, 10);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            this.ResumeLayout(false);
        }

        private void btnUpgradeLoad_Click(object sender, EventArgs e)
        {
            // The instrument is assumed to be an iPGC. The chosen path comes from Tag, which the
            // constructor or the link handler set.
            iPGC pgc = this.instrument as iPGC;
            string filename = lblFileName.Tag.ToString();
            if (!File.Exists(filename))
            {
                MessageBox.Show("File does not exist, please select an available file.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The modal message form must be closed before the upgrade starts, and it is disposed
            // right after.
            FormPGCMessage notice = new FormPGCMessage();
            notice.ShowDialog();
            notice.Dispose();
            lblNotice.Visible = true;
            lblNotice.Text = "Upgrading firmware, be patient......" + "\r\n" + "\r\n" + "(This process may take several minutes, please do not interrupt the upgrade process)";
            // Docked to fill so the notice covers the firmware tab while the upgrade runs.
            lblNotice.Dock = DockStyle.Fill;
            // The instrument connection is closed before Upgrade is called and reopened
            // afterwards. The reopen happens on both success and failure.
            pgc.Close();
            if (!pgc.Upgrade(filename))
            {
                MessageBox.Show("Upgrading failed, please try again.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("Firmware upgrade succeed, please restart the instrument manually.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            pgc.Open();
            lblNotice.Visible = false;
        }

        private void lblFileName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Limited to .HEX files and opens in the OS folder. If the dialog is cancelled, the
            // current selection stays.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "*.HEX|*.HEX";
            dialog.InitialDirectory = Application.StartupPath + "\\ServicePack\\PGC\\OS";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string filename = dialog.FileName;
                // Full path goes into Tag for the upgrade, and only the file name is shown as the
                // link text.
                lblFileName.Tag = filename;
                lblFileName.Text = new FileInfo(filename).Name;
            }
        }
    }
}
