/*
 * Main window of the terminal. The connect button and the Scan menu item both run the same
 * instrument scan, which reads the baud rate from the profile and falls back to 9600. Most other
 * menu items open a new modal dialog each time they are clicked. The language submenu writes a
 * culture tag to the profile and restarts the application. The update item downloads and unpacks
 * every language package that ADT761LangPackage lists. Profile values read in the constructor
 * decide which debug and wizard items are visible, and each profile read or write uses a fresh
 * Profile instance.
 */
namespace XTerminal.Main
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using XTerminal.Main.Conversion;
    using XTerminal.Main.Instrument;
    using XTerminal.Main.Zip;

    public class FormEntry : Form
    {
        private RibbonStyle.TabPanel tabPanelEntry;
        private RibbonStyle.RibbonButton btnConnect;
        private System.Windows.Forms.GroupBox groupBox1;
        private XTerminal.Main.Instrument.iInstrumentBox iMachineBox1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuScan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuExit;
        private System.Windows.Forms.ToolStripMenuItem menuAbout;
        private System.Windows.Forms.ToolStripMenuItem menuSerialPort;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem menuImageConverter;
        private System.Windows.Forms.ToolStripMenuItem menuLanguage;
        private System.Windows.Forms.ToolStripMenuItem menuLanguageEN;
        private System.Windows.Forms.ToolStripMenuItem menuLanguageCHS;
        private System.Windows.Forms.ToolStripMenuItem menuCRCCalc;
        private System.Windows.Forms.ToolStripMenuItem menuDataPackage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatusText;
        private System.Windows.Forms.ToolStripMenuItem menuUpdateLanguge;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem btnUpdatewizard;
        private System.Windows.Forms.ToolStripMenuItem btnXapcUpdateWizard;

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and the check in
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the containers before any control is configured and resumed at
        /// the end, so each property change does not trigger its own layout pass; ApplyResources
        /// loads the localized text, size and position for each control by its name from the form's
        /// resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEntry));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.iMachineBox1 = new XTerminal.Main.Instrument.iInstrumentBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuScan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImageConverter = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCRCCalc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnUpdatewizard = new System.Windows.Forms.ToolStripMenuItem();
            this.btnXapcUpdateWizard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSerialPort = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDataPackage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLanguageCHS = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLanguageEN = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUpdateLanguge = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabPanelEntry = new RibbonStyle.TabPanel();
            this.btnConnect = new RibbonStyle.RibbonButton();
            this.groupBox1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabPanelEntry.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.iMachineBox1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // iMachineBox1
            // 
            resources.ApplyResources(this.iMachineBox1, "iMachineBox1");
            this.iMachineBox1.BackColor = System.Drawing.Color.White;
            this.iMachineBox1.BaudRate = 9600;
            this.iMachineBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.iMachineBox1.EnumAvailableInstrumentOnly = true;
            this.iMachineBox1.Name = "iMachineBox1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem4,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuScan,
            this.toolStripSeparator1,
            this.menuExit});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuScan
            // 
            this.menuScan.Name = "menuScan";
            resources.ApplyResources(this.menuScan, "menuScan");
            this.menuScan.Click += new System.EventHandler(this.menuScan_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            resources.ApplyResources(this.menuExit, "menuExit");
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuImageConverter,
            this.menuCRCCalc,
            this.toolStripSeparator4,
            this.btnUpdatewizard,
            this.btnXapcUpdateWizard});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // menuImageConverter
            // 
            this.menuImageConverter.Name = "menuImageConverter";
            resources.ApplyResources(this.menuImageConverter, "menuImageConverter");
            this.menuImageConverter.Click += new System.EventHandler(this.menuImageConverter_Click);
            // 
            // menuCRCCalc
            // 
            this.menuCRCCalc.Name = "menuCRCCalc";
            resources.ApplyResources(this.menuCRCCalc, "menuCRCCalc");
            this.menuCRCCalc.Click += new System.EventHandler(this.menuCRCCalc_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // btnUpdatewizard
            // 
            this.btnUpdatewizard.Name = "btnUpdatewizard";
            resources.ApplyResources(this.btnUpdatewizard, "btnUpdatewizard");
            this.btnUpdatewizard.Click += new System.EventHandler(this.btnUpdatewizard_Click);
            // 
            // btnXapcUpdateWizard
            // 
            this.btnXapcUpdateWizard.Name = "btnXapcUpdateWizard";
            resources.ApplyResources(this.btnXapcUpdateWizard, "btnXapcUpdateWizard");
            this.btnXapcUpdateWizard.Click += new System.EventHandler(this.btnXapcUpdateWizard_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSerialPort,
            this.menuDataPackage,
            this.toolStripSeparator2,
            this.menuLanguage});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // menuSerialPort
            // 
            this.menuSerialPort.Name = "menuSerialPort";
            resources.ApplyResources(this.menuSerialPort, "menuSerialPort");
            this.menuSerialPort.Click += new System.EventHandler(this.menuSerialPort_Click);
            // 
            // menuDataPackage
            // 
            this.menuDataPackage.Name = "menuDataPackage";
            resources.ApplyResources(this.menuDataPackage, "menuDataPackage");
            this.menuDataPackage.Click += new System.EventHandler(this.menuDataPackage_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuLanguage
            // 
            this.menuLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLanguageCHS,
            this.menuLanguageEN});
            this.menuLanguage.Name = "menuLanguage";
            resources.ApplyResources(this.menuLanguage, "menuLanguage");
            this.menuLanguage.DropDownOpening += new System.EventHandler(this.menuLanguage_DropDownOpening);
            // 
            // menuLanguageCHS
            // 
            this.menuLanguageCHS.Name = "menuLanguageCHS";
            resources.ApplyResources(this.menuLanguageCHS, "menuLanguageCHS");
            this.menuLanguageCHS.Tag = "zh-CHS";
            this.menuLanguageCHS.Click += new System.EventHandler(this.menuLanguageSelected_Click);
            // 
            // menuLanguageEN
            // 
            this.menuLanguageEN.Name = "menuLanguageEN";
            resources.ApplyResources(this.menuLanguageEN, "menuLanguageEN");
            this.menuLanguageEN.Tag = "en-US";
            this.menuLanguageEN.Click += new System.EventHandler(this.menuLanguageSelected_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuUpdateLanguge,
            this.toolStripSeparator3,
            this.menuAbout});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // menuUpdateLanguge
            // 
            this.menuUpdateLanguge.Name = "menuUpdateLanguge";
            resources.ApplyResources(this.menuUpdateLanguge, "menuUpdateLanguge");
            this.menuUpdateLanguge.Click += new System.EventHandler(this.menuUpdateLanguge_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuAbout
            // 
            this.menuAbout.Name = "menuAbout";
            resources.ApplyResources(this.menuAbout, "menuAbout");
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatusText});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // lblStatusText
            // 
            resources.ApplyResources(this.lblStatusText, "lblStatusText");
            this.lblStatusText.Name = "lblStatusText";
            this.lblStatusText.Spring = true;
            // 
            // tabPanelEntry
            // 
            resources.ApplyResources(this.tabPanelEntry, "tabPanelEntry");
            this.tabPanelEntry.BackColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelEntry.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelEntry.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanelEntry.Caption = "";
            this.tabPanelEntry.Controls.Add(this.btnConnect);
            this.tabPanelEntry.Name = "tabPanelEntry";
            this.tabPanelEntry.Opacity = 255;
            this.tabPanelEntry.Speed = 1;
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.filename = null;
            this.btnConnect.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnConnect.FlatAppearance.BorderSize = 0;
            this.btnConnect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnConnect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnConnect.folder = null;
            this.btnConnect.img = ((System.Drawing.Image)(resources.GetObject("btnConnect.img")));
            this.btnConnect.img_back = null;
            this.btnConnect.img_click = XTerminal.Properties.Resources.B_click1;
            this.btnConnect.img_on = XTerminal.Properties.Resources.B_on1;
            this.btnConnect.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnConnect.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnConnect.InfoImage = "diagram.png";
            this.btnConnect.InfoTitle = "";
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // FormEntry
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabPanelEntry);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormEntry";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.groupBox1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabPanelEntry.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FormEntry()
        {
            this.InitializeComponent();
            // The caption carries the executing assembly's version, so it always matches the
            // running build.
            this.Text = string.Format("Telveria/Terminal V{0}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
           
            //根据配置确定菜单的显示与隐藏
            bool isRelease = false;
            // If the Release value is missing or is not a valid boolean, the CRC and data package
            // items keep their designer visibility; a value of "True" hides both.
            if (bool.TryParse(new Profile().GetValue("Application", "Release"), out isRelease))
            {
                menuCRCCalc.Visible = !isRelease;
                menuDataPackage.Visible = !isRelease;
            }
            bool show;
            // Unlike the Release switch, a missing or unparseable UpdateWizard value hides the
            // wizard item, and the separator above it is hidden with it so no empty divider is
            // left.
            if (bool.TryParse(new Profile().GetValue("Menu", "UpdateWizard"), out show))
            {
                btnXapcUpdateWizard.Visible = show;
                toolStripSeparator4.Visible = show;
            }
            else
            {
                btnXapcUpdateWizard.Visible = false;
                toolStripSeparator4.Visible = false;
            }
        }

        /// <summary>
        /// Runs the instrument scan and reports when it found nothing; menuScan_Click also calls
        /// this handler directly.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // This check matters because menuScan_Click calls the handler directly, which bypasses
            // the button's own disabled state.
            if (!btnConnect.Enabled)
                return;
            this.Cursor = Cursors.WaitCursor;
            // The ribbon panel is disabled while aLoad runs on the UI thread, so the button cannot
            // be clicked again during the scan.
            tabPanelEntry.Enabled = false;
            int baudRate = 0;
            // The fallback applies only when the value fails to parse, for example "abc" gives
            // 9600, while "0" parses and is used as it stands.
            if (!int.TryParse(new Profile().GetValue("Instrument", "Baudrate"), out baudRate))
            {
                baudRate = 9600;
            }
            iMachineBox1.BaudRate = baudRate;
            iMachineBox1.aLoad();
            tabPanelEntry.Enabled = true;
            this.Cursor = Cursors.Default;

            // A count of zero after the scan is the only failure reported here.
            if (iMachineBox1.AvailableInstrumentsCount == 0)
            {
                System.Windows.Forms.MessageBox.Show(aResource.GetString("ScanInstrument_Failed"),
                   "XTerminal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void menuScan_Click(object sender, EventArgs e)
        {
            // Passes btnConnect as the sender so the scan behaves the same as a click on the
            // button.
            btnConnect_Click(btnConnect, new EventArgs());
        }

        private void menuSerialPort_Click(object sender, EventArgs e)
        {
            new FormSerialport().ShowDialog();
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
            new FormImageConverter().ShowDialog();
        }

        private void menuLanguageSelected_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            // The Checked marks are set by menuLanguage_DropDownOpening, so choosing the current
            // language does nothing.
            if (mi.Checked)
                return;
            // The Tag holds the culture name set in InitializeComponent, either "zh-CHS" or
            // "en-US".
            string tag = mi.Tag.ToString();
            if (MessageBox.Show("Changes will take effect when you restart the application.\r\nRestart the application now?", "iXTerminal", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The culture is saved only when the user confirms, and the restart follows at
                // once; after Cancel the profile is left unchanged.
                new Profile().SetValue("Globalization", "Culture", tag);
                Application.Restart();
            }
        }

        private void menuLanguage_DropDownOpening(object sender, EventArgs e)
        {
            // Rechecks the items each time the submenu opens, comparing in upper case so that a
            // stored "EN-US" still matches the tag "en-US"; if nothing matches, every item is left
            // unchecked.
            string culture = new Profile().GetValue("Globalization", "Culture");
            for (int i = 0; i < menuLanguage.DropDownItems.Count; i++)
            {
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
            // The progress box is shown without blocking and the main form is disabled, and
            // DoEvents lets both repaint before the blocking download loop starts.
            FormMsgbox f = new FormMsgbox("Updating language files...");
            f.Show();
            this.Cursor = Cursors.WaitCursor;
            this.Enabled = false;
            Application.DoEvents();

            //获得语言包列表
            ZipHelper zip = new ZipHelper();
            // Each entry is a URL, and its last path segment gives the local file name.
            string[] packageList = ADT761LangPackage.GetAllPackages();
            int i = 0;
            if (packageList != null && packageList.Length > 0)
            {
                for (i = 0; i < packageList.Length; i++)
                {
                    string url = packageList[i];
                    string[] strs = url.Split(new char[] { '/' });
                    // For example, ".../en.zip" becomes "EN.ZIP", and the upper case also lets the
                    // ".ZIP" Replace below match whatever case the URL used.
                    string packageName = strs[strs.Length - 1].ToUpper(); //获得语言包文件名称

                    //建模下载目标路径
                    string dest = string.Format(@"{0}\ServicePack\APC\Language\{1}", Application.StartupPath, packageName);
                    if(System.IO.File.Exists(dest))
                    {
                        try
                        {
                            // Resetting the attributes clears a read-only flag that would
                            // otherwise make Delete fail.
                            System.IO.File.SetAttributes(dest, FileAttributes.Normal);
                            System.IO.File.Delete(dest);
                        }
                        catch
                        {
                            MessageBox.Show("Deleting obsolete files failed. Please try again.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Any failure stops the loop at that package. Packages already
                            // unpacked stay in place, and the completion message at the end is
                            // not shown.
                            break;
                        }
                    }

                    // The unpack folder is the file name without its extension, so "EN.ZIP"
                    // unpacks into "...\Language\EN"; it is deleted first so that no files from
                    // the old package remain.
                    string destDir = string.Format(@"{0}\ServicePack\APC\Language\{1}", Application.StartupPath, packageName.Replace(".ZIP", string.Empty));
                    if (System.IO.Directory.Exists(destDir))
                    {
                        try
                        {
                            System.IO.Directory.Delete(destDir, true);
                        }
                        catch
                        {
                            MessageBox.Show("Deleting obsolete directory failed. Please try again.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                    }

                    //下载、解压
                    if (WebLoader.Download(packageList[i], dest))
                    {
                        string msg = string.Empty;
                        // The archive stays in the Language folder after it is unpacked, and the
                        // next update deletes it before downloading it again.
                        if(!zip.UnZipFile(dest, destDir, out msg))
                        {
                            MessageBox.Show("Mission failed. Please try again.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Mission failed. Please try again.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    
                }
            }
            else
            {
                MessageBox.Show("Get language list failed. Please verify whether network connections on your computer are functioning correctly.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs on every path, including after a break or a failed list request, so the form
            // always becomes usable again.
            f.Close();
            this.Enabled = true;
            this.Cursor = Cursors.Default;

            // i equals Length only when the loop ran to the end without a break; for example, with
            // three packages and a failure on the third, i is 2 and the completion message is
            // skipped.
            if (packageList != null && packageList.Length > 0 && i == packageList.Length)
                MessageBox.Show("Updating language files complete.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btnUpdatewizard_Click(object sender, EventArgs e)
        {
            new FormUpdateWizard().ShowDialog();
        }

        /// <summary>
        /// Opens the update wizard; after OK it optionally marks the parameter backup for reuse and
        /// then opens the form type the wizard chose.
        /// </summary>
        private void btnXapcUpdateWizard_Click(object sender, EventArgs e)
        {
           
            XapcUpdateWizard f = new XapcUpdateWizard();
            if (f.ShowDialog() == DialogResult.OK)
            {
                //取得参数备份
                BackupDataFile bfile = BackupDataFile.GetFile();
                if (bfile != null)
                {
					// The flag is cleared before the question so that a choice from an earlier run
					// does not carry over when the user answers No or the backup lacks any of its
					// identifiers.
					bfile.SelectToUsed=false;
					
                    string sn = bfile.GetValue("761", "SN");
                    string sw = bfile.GetValue("761", "SW");
                    string hw = bfile.GetValue("761", "HW");
                    // The question is asked only when the backup holds a serial number and both
                    // software and hardware versions.
                    if (!string.IsNullOrEmpty(sn) && !string.IsNullOrEmpty(sw) && !string.IsNullOrEmpty(hw))
                    {
                        if (MessageBox.Show(string.Format(aResource.GetString("UpdateWizard_SN_IsSame"), sn), "Telveria",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            bfile.SelectToUsed = true;
                        }
                    }
                }

                // The connection uses the port the wizard chose with fixed 9600 baud and no
                // parity, 8 data bits and one stop bit, and it does not read the profile's
                // Baudrate value.
                iInstrument inst = new iInstrument(f.PortName, 9600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                // Activator looks for a constructor on f.XType that takes one iInstrument
                // argument, so any type the wizard returns must declare one and derive from Form.
                Form form = (Form)Activator.CreateInstance(f.XType, new object[] { inst });
                form.ShowDialog();
            }
        }
    }
}
