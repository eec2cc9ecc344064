/*
 * Provides a service window for a serial-connected instrument, with three tabs: a firmware
 * upgrade, language packages, and a list of image and font files to load or verify. The
 * constructor reads two profile files to pick tab visibility, port speed and download settings. If
 * the instrument passed in is not an iAPC, the constructor reopens the same port as an iAPC and
 * keeps only the firmware tab. Each long job runs on one worker thread held in t. Starting a job
 * disables the other tabs and buttons; the worker or a Stop handler enables them again and clears
 * t, and FormClosing and the item context menu check t. Image jobs leave the port at the loading
 * speed, so the refresh handlers switch it back to the instrument speed before they send commands.
 */
using System.CRC;
using XTerminal.Main.ListBox;
using XTerminal.Main.Zip;
using RibbonStyle;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using XTerminal.Main;
using XTerminal.Main.Instrument;
using RibbonButton = RibbonStyle.RibbonButton;

namespace HMITerminal.Main.Instrument
{
    /// <summary>
    /// Every handler that talks to the instrument casts instrument to iAPC. The constructor makes
    /// that cast succeed by replacing any other instrument with a new iAPC opened on the same port.
    /// </summary>
    public class IapcInstrument : Form
    {
        private System.Windows.Forms.Panel panel1;
        private TabPageSwitcher tabPageSwitcher1;
        private TabStripPage tabStripPage4;
        private TabStripPage tabStripPage3;
        private TabStripPage tabStripPage2;
        private TabStripPage tabStripPage1;
        private TabStrip tabInstrument;
        private Tab tabImages;
        private Tab tabLanguage;
        private Tab tabFirmware;
        private TabPanel tabPanel5;
        private TabPanel tabPanel4;
        private TabPanel tabPanel1;
        private TabPanel tabPanel2;
        private TabPanel lblVersion;
        private TabPanel tabPanel9;
        private RibbonButton btnAdd;
        private RibbonButton btnClear;
        private RibbonButton btnLoad;
        private RibbonButton btnRefresh_langpack;
        private RibbonButton btnUpgradeRefresh;
        private iListBox iListBox1;
        private RibbonButton btnVerify;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private RibbonButton btnStop;
        /// <summary>
        /// Speed for image loading and verifying. aDownload, aVerify and menuLoad_Click switch the
        /// port to it and leave it there when they finish.
        /// </summary>
        private int BaudrateLoading = 115200;
        /// <summary>
        /// Normal command speed, read from Instrument/Baudrate in the service-pack profile. The
        /// refresh handlers and btnUpgradeStop_Click restore it before they talk to the instrument.
        /// </summary>
        private int BaudrateInstrument = 9600;
        /// <summary>
        /// Set by the first load or verify after it asks for HMI initialization, whether that
        /// succeeded or the user chose to continue. Clicking the language or firmware tab clears
        /// it, so the next image job initializes again.
        /// </summary>
        private bool bInitialzeiHMI = false;
        /// <summary>
        /// The single worker thread, non-null while a job runs. The image and firmware workers
        /// clear it when they finish, and the stop handlers clear it after aborting. The context
        /// menu refuses to open while it is set.
        /// </summary>
        private Thread t = null;
        /// <summary>
        /// Once the constructor returns this is either the caller's iAPC or a new iAPC opened with
        /// the caller's port settings.
        /// </summary>
        private iInstrument instrument = null;
        /// <summary>
        /// Snapshot of the list items that the current load or verify walks. It is filled on the UI
        /// thread before the worker starts, so the worker reads this list and not the list control.
        /// </summary>
        private List<iListBoxItem> items = new List<iListBoxItem>();
        /// <summary>
        /// Full paths of the files named by the checked language radio button, sorted by numeric
        /// prefix. It is filled on the UI thread and then read by aLoadLanguagePacks.
        /// </summary>
        private List<string> langPackFiles = new List<string>();

        private ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuRemove;
        private System.Windows.Forms.ToolStripMenuItem menuLoad;
        private System.Windows.Forms.ToolStripMenuItem menuVerify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private RibbonButton btnLoad_langpack;
        private System.Windows.Forms.GroupBox gBoxLang;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblInstrumentHMIVersion;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.LinkLabel lblServicePackFileName;
        private RibbonButton btnUpgradeLoad;
        private System.Windows.Forms.TextBox txtUpgradingLog;
        private System.Windows.Forms.Label lblServicePackFwVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblServicePackCreateTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label label15;
        private RibbonButton btnUpgradeStop;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Service-pack profile under ServicePack\APC. It supplies the baud rate, the language URL,
        /// tab visibility, bulk length, the language radio sections and the HART library settings.
        /// </summary>
        private Profile _Profile = null;
        /// <summary>
        /// Tab flags; each one stays true unless the Service section of the profile holds a value
        /// that parses as false.
        /// </summary>
        private bool _FirmwareVisible = true;
        private bool _LanguageVisible = true;
        private bool _ImagesVisible = true;
        private System.Windows.Forms.LinkLabel lblModel;
        /// <summary>
        /// Base for language zip downloads; a slash and the file name {Major:D2}_{Minor:D2}.zip are
        /// appended to it. A non-empty Language/URL value in the profile replaces it.
        /// </summary>
        private string urlLanguage = "http://www.vendor.example/downloads/Service/ADT761/Language";
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblNotice;
        private System.Windows.Forms.Label lblHardwareVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblServicePackHwVersion;
        private System.Windows.Forms.Label label9;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="m">仪表类</param>
        public IapcInstrument(iInstrument m)
        {
            // For an iAPC, the serial number is checked against the comma list under
            // absEnabled/List in the application profile before the form is built.
            if (m is iAPC)
            {
                iAPC apc = m as iAPC;
                string list = new Profile(string.Format(@"{0}\Profile", System.Windows.Forms.Application.StartupPath)).GetValue("absEnabled", "List");
                if (!string.IsNullOrEmpty(list))
                {
                    // Spaces are removed before splitting, so " A1, b2 " gives A1 and b2. The
                    // comparison ignores case and trims the instrument's serial.
                    string[] absSerialNumber = list.Replace(" ", "").Split(new char[] { ',' });
                    if (absSerialNumber != null && absSerialNumber.Length > 0)
                    {
                        for (int i = 0; i < absSerialNumber.Length; i++)
                        {
                            if (apc.SerialNumber.Trim().Equals(absSerialNumber[i], StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A failed enable only shows a message. The model is still set,
                                // and the scan stops at the first matching entry.
                                if (!apc.SetAbsEnabled(true))
                                {
                                    System.Windows.Forms.MessageBox.Show("Open absolute failed, please try again.", "Telveria/Terminal",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                }
                                apc.SetModel("Telveria 761");
                                break;
                            }
                        }
                    }
                }
            }

            // SetStyle needs the controls to exist, so it follows InitializeComponent. Azure has
            // no case of its own in SetStyle and gets the default colours.
            InitializeComponent();
            SetStyle("Azure");
            // Stop stays hidden until a load or verify starts; it then takes the place of the
            // button that started the job.
            btnStop.Visible = false;
            this.instrument = m;
            this.iListBox1.Instrument = m;
            _Profile = new Profile(string.Format(@"{0}\ServicePack\APC\Profile", System.Windows.Forms.Application.StartupPath));
            // int.TryParse writes 0 when it fails, so the default has to be put back by hand. A
            // missing or non-numeric Baudrate gives 9600.
            if (!int.TryParse(_Profile.GetValue("Instrument", "Baudrate"), out BaudrateInstrument))
            {
                BaudrateInstrument = 9600;
            }
            string url = _Profile.GetValue("Language", "URL");
            if (!string.IsNullOrEmpty(url)) urlLanguage = url;

            // A missing or non-boolean value keeps the tab's default.
            bool visible;
            if (bool.TryParse(_Profile.GetValue("Service", "Images"), out visible)) _ImagesVisible = visible;
            if (bool.TryParse(_Profile.GetValue("Service", "Language"), out visible)) _LanguageVisible = visible;
            if (bool.TryParse(_Profile.GetValue("Service", "Firmware"), out visible)) _FirmwareVisible = visible;
            // Visible tabs are filled at once: the firmware and language refreshes query the
            // instrument during construction, and the images tab only reads folders. Hidden tabs
            // are removed from the strip.
            if (m is iAPC)
            {
                if (!_FirmwareVisible)
                {
                    this.tabInstrument.Items.Remove(tabFirmware);
                }
                else
                {
                    this.btnUpgradeRefresh_Click(null, new EventArgs());
                }
                if (!_ImagesVisible)
                {
                    this.tabInstrument.Items.Remove(tabImages);
                }
                else
                {
                    LoadImages();
                }
                if (!_LanguageVisible)
                {
                    this.tabInstrument.Items.Remove(tabLanguage);
                }
                else
                {
                    this.btnRefresh_langpack_Click(this.btnRefresh_langpack, new EventArgs());
                }
            }
            else
            {
                // Any other instrument is closed and reopened as an iAPC with the same port,
                // speed, parity, data bits and stop bits. The language and images tabs are
                // dropped, and the firmware tab is filled only when clicked or refreshed.
                m.Close();
                instrument = new iAPC(m.PortName, m.BaudRate, m.Parity, m.DataBits, m.StopBits);
                instrument.Open();
                this.tabInstrument.Items.Remove(tabLanguage);
                this.tabInstrument.Items.Remove(tabImages);
            }
        }

        /// <summary>
        /// Only calls the base handler; all setup happens in the constructor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void IapcInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A thread that has ended reports Stopped, so a finished job whose t is still set does
            // not block closing; only a live job cancels the close.
            if (t != null && t.ThreadState != ThreadState.Stopped)
            {
                MessageBox.Show("The thread is running , please stop it and try again.", "iHMITerminal",
                      MessageBoxButtons.OK, MessageBoxIcon.Question);
                e.Cancel = true;
            }
            // The port this form opened for an instrument that is not an APC is closed with it.
            else if (!(this.iListBox1.Instrument is iAPC)) this.instrument.Close();
        }

        /// <summary>
        /// 选择改变函数
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is ignored and the Azure scheme is applied again.
            SetStyle("Azure");
        }

        public void SetStyle(string Name)
        {
            // Only the Dark and Nature cases use this variable; the other cases pass their halo
            // colour straight to SetBase.
            Color haloColor = Color.White;
            // Each case sets the form background and hands a base RGB plus a halo colour to
            // SetBase. Any name without a case, Azure among them, takes the default branch.
            switch (Name)
            {
                case "Dark":
                    this.BackColor = Color.FromArgb(88, 77, 69);
                    haloColor = Color.FromArgb(200, 200, 200);
                    SetBase(87, 61, 53, haloColor);
                    break;
                case "Nature":
                    this.BackColor = Color.FromArgb(78, 127, 52);
                    haloColor = Color.FromArgb(254, 209, 94);
                    SetBase(73, 118, 46, haloColor);
                    break;
                case "Dawn":
                    this.BackColor = Color.FromArgb(177, 108, 45);
                    SetBase(172, 99, 39, Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    this.BackColor = Color.FromArgb(230, 193, 106);
                    SetBase(225, 184, 100, Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    this.BackColor = Color.FromArgb(87, 54, 34);
                    SetBase(82, 45, 28, Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    this.BackColor = Color.FromArgb(88, 121, 169);
                    SetBase(84, 112, 163, Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    this.BackColor = Color.FromArgb(235, 243, 236);
                    SetBase(228, 234, 230, Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    this.BackColor = Color.FromArgb(233, 243, 213);
                    SetBase(228, 234, 207, Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    this.BackColor = Color.FromArgb(235, 226, 197);
                    SetBase(228, 217, 191, Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    this.BackColor = Color.FromArgb(235, 213, 197);
                    SetBase(228, 204, 198, Color.FromArgb(254, 209, 94));
                    break;
                default:
                    this.BackColor = Color.FromArgb(191, 219, 255);
                    SetBase(215, 227, 242, Color.FromArgb(254, 209, 94));
                    break;
            }
        }

        /// <summary>
        /// 设置风格
        /// </summary>
        /// <param name="R">R</param>
        /// <param name="G">G</param>
        /// <param name="B">B</param>
        /// <param name="HaloColor">光影颜色</param>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Layout is suspended while the colours change. Only direct children of panel1 are
            // scanned, and they must match TabStrip or TabPageSwitcher exactly, so subclasses are
            // skipped.
            this.SuspendLayout();
            //TabStrip
            foreach (System.Windows.Forms.Control control in panel1.Controls)
            {
                // The strip base is the given colour raised by (4, 3, 3), and its back colour is
                // shifted by (-24, -8, +12). For the default (215, 227, 242) that gives (219, 230,
                // 245) and (191, 219, 254).
                if (typeof(TabStrip) == control.GetType())
                {
                    ((TabStripProfessionalRenderer)((TabStrip)control).Renderer).HaloColor = HaloColor;
                    ((TabStripProfessionalRenderer)((TabStrip)control).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    //Tab的颜色只根据基础色做替换，由于Tab有阴影效果不能简单根据基础色进行替换，
                    //所以这里Tab的颜色做了亮度的判定进行替换。这里tab的ForeColor和BackColor要分开设置，因为
                    //ForeColor没有实现透明，所以不能简单的根据BackColor进行替换。
                    for (int i = 0; i < ((TabStrip)control).Items.Count; i++)
                    {
                        Tab tab = (Tab)((TabStrip)control).Items[i];
                        // GetBrightness averages the largest and smallest channel. (215, 227, 242)
                        // gives about 0.90, so the dark-text rule applies and the fore colour
                        // becomes (119, 136, 156). Dark (87, 61, 53) gives about 0.27, so the text
                        // is lightened to (163, 132, 119).
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            // Color.FromArgb throws ArgumentException when a channel falls outside
                            // 0–255, for example when the red base is above 179 in this branch.
                            // The catch then uses near-white.
                            try
                            {
                                tab.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                // A red base below 96 would make this channel negative and throw;
                                // the fallback is near-black.
                                tab.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                            }
                            catch
                            {
                                tab.ForeColor = Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    control.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                }
                // The page switcher gets the same back colour as the strip. Its pages take the
                // base itself, their panels a highlight raised by (16, 11, 6), and the buttons
                // inside the panels an info colour equal to the base.
                if (typeof(TabPageSwitcher) == control.GetType())
                {
                    control.BackColor = Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (System.Windows.Forms.Control control2 in control.Controls)
                    {
                        if (typeof(TabStripPage) == control2.GetType())
                        {
                            ((TabStripPage)control2).BaseColor = Color.FromArgb(R, G, B);
                            ((TabStripPage)control2).BaseColorOn = Color.FromArgb(R, G, B);
                            //TabPanel的颜色由于有阴影效果不能简单根据基础色进行替换，
                            //所以这里做了亮度的判定进行替换。
                            foreach (System.Windows.Forms.Control control3 in control2.Controls)
                            {
                                // Panel fore colours follow the same brightness rule and fallbacks
                                // as the tabs above.
                                if (typeof(TabPanel) == control3.GetType())
                                {
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            control3.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch
                                        {
                                            control3.ForeColor = Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            control3.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch
                                        {
                                            control3.ForeColor = Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((TabPanel)control3).BaseColor = Color.FromArgb(R, G, B);
                                    ((TabPanel)control3).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Only RibbonButtons that are direct children of a TabPanel
                                    // are recoloured; they use the same light or dark rule.
                                    foreach (System.Windows.Forms.Control con in control3.Controls)
                                    {
                                        if (typeof(RibbonButton) == con.GetType())
                                        {
                                            ((RibbonButton)con).InfoColor = Color.FromArgb(R, G, B);
                                            RibbonButton rb = (RibbonButton)con;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    rb.ForeColor = Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch
                                                {
                                                    rb.ForeColor = Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    rb.ForeColor = Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch
                                                {
                                                    rb.ForeColor = Color.FromArgb(10, 10, 10);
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
            // Passing false resumes without forcing an immediate layout pass, since only colours
            // changed.
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 加载测试图片
        /// </summary>
        private void LoadImages()
        {
            // The version subfolder needs an iAPC. This method only runs while instrument is one,
            // because the images tab exists only in that case.
            iAPC apc = instrument as iAPC;
            // Files come from two places: every file at the top of ServicePack\APC\Images, then
            // every file in its version subfolder. Verify, Load and Clear are enabled only when
            // one of these folders gave at least one file.
            if (Directory.Exists(string.Format(@"{0}\ServicePack\APC\Images", System.Windows.Forms.Application.StartupPath)))
            {
                string[] files = Directory.GetFiles(string.Format(@"{0}\ServicePack\APC\Images", System.Windows.Forms.Application.StartupPath),
                    "*.*", SearchOption.TopDirectoryOnly);
                if (files != null && files.Length > 0)
                {
                    this.iListBox1.AddFiles(files);
                    this.btnVerify.Enabled = btnLoad.Enabled = btnClear.Enabled = true;
                }
            }
            // The subfolder name is the firmware major and minor version, each padded to two
            // digits: version 5.16 gives Images\05_16 and 5.3 gives 05_03.
            string path = string.Format(@"{0}\ServicePack\APC\Images\{1}", System.Windows.Forms.Application.StartupPath, string.Format("{0:D2}_{1:D2}", apc.FwVersion.Major, apc.FwVersion.Minor));
            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly);
                if (files != null && files.Length > 0)
                {
                    this.iListBox1.AddFiles(files);
                    this.btnVerify.Enabled = btnLoad.Enabled = btnClear.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 加载测试图片
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void tab1_Click(object sender, EventArgs e)
        {
            // Reloads only when tabInstrument does not already report the images tab as selected.
            if (tabInstrument.SelectedTab.Equals(tabImages))
                return;
            LoadImages();
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Multiple selection is allowed. The chosen paths go into the list as they are and
            // enable Verify, Load and Clear.
            OpenFileDialog openTestImageFileDialog = new OpenFileDialog();
            openTestImageFileDialog.Multiselect = true;
            openTestImageFileDialog.Filter = "Image & Font files(Bmp,Jpg,Png,Hzk,Dzk)|*.bmp;*.jpg;*.png;*.hzk;*.dzk";
            if (openTestImageFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.iListBox1.AddFiles(openTestImageFileDialog.FileNames);
                this.btnVerify.Enabled = btnLoad.Enabled = btnClear.Enabled = true;
            }
        }

        /// <summary>
        /// 清空文件列表
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The list is emptied through its Controls collection, which is the same collection
            // the load and verify handlers test for emptiness.
            this.iListBox1.Controls.Clear();
            this.btnVerify.Enabled = btnLoad.Enabled = btnClear.Enabled = false;
        }

        /// <summary>
        /// 加载文件
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            // With an empty list nothing happens, and the HMI is not initialized either.
            if (this.iListBox1.Controls.Count == 0)
                return;
            // HMI initialization runs once until a tab click clears the flag. If it fails the user
            // may cancel or go on, and going on also sets the flag, so the question is not asked
            // again.
            if (!bInitialzeiHMI)
            {
                if (!instrument.InitialzieHMI())
                {
                    if (MessageBox.Show("Initialize HMI Module failed. Continue?", string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            bInitialzeiHMI = true;
            // Stop takes Load's place on screen. Add, Clear, Verify and the other two tabs stay
            // disabled until aDownload or btnStop_Click enables them again.
            btnLoad.Visible = false;
            btnStop.Visible = true;
            this.btnStop.Left = btnLoad.Left;
            this.btnAdd.Enabled = btnClear.Enabled = btnVerify.Enabled = false;
            this.tabLanguage.Enabled = tabFirmware.Enabled = false;
            this.items.Clear();
            // Every item is reset to Ready before the worker starts, so results from an earlier
            // run do not show during the new one.
            this.items.AddRange(iListBox1.Items);
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Status = iListBoxItemStatus.Ready;
            }
            t = new Thread(new ThreadStart(aDownload));
            t.Start();
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        private void aDownload()
        {
            iInstrument aIns = this.instrument;
            int length = 1;
            // Bulks from the profile becomes the instrument's BulkLength; a missing or non-numeric
            // value gives 1.
            if (int.TryParse(_Profile.GetValue("Instrument", "Bulks"), out length))
            {
                aIns.BulkLength = length;
            }
            else
            {
                aIns.BulkLength = 1;
            }
            // A speed change waits 500 ms before the first file. The port stays at the loading
            // speed afterwards, and the refresh handlers switch it back.
            if (aIns.BaudRate != BaudrateLoading)
            {
                aIns.BaudRate = BaudrateLoading;
                iSerialPort.Sleep(500);
            }
            for (int i = 0; i < items.Count; i++)
            {
                // Invoke blocks until the UI thread has run the lambda, so the captured i still
                // holds this item's index when the lambda runs.
                this.Invoke(new MethodInvoker(() => items[i].Status = iListBoxItemStatus.Loading));
                aIns.aLoadFile(items[i].FullName);
                // A fixed 2 s pause follows each file, whatever aLoadFile did, and the item is
                // then marked Loaded.
                iSerialPort.Sleep(2000);
                this.Invoke(new MethodInvoker(() => items[i].Status = iListBoxItemStatus.Loaded));
            }
            // Restores the controls that btnLoad_Click disabled, then clears t so the context menu
            // can open again.
            this.Invoke(new MethodInvoker(delegate
            {
                btnAdd.Enabled = btnClear.Enabled = btnVerify.Enabled = true;
                tabLanguage.Enabled = tabFirmware.Enabled = true;
                btnLoad.Visible = true;
                btnStop.Visible = false;
            }));
            t = null;
        }

        /// <summary>
        /// 校验
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            // Uses the same empty-list guard and one-time HMI initialization as btnLoad_Click.
            if (this.iListBox1.Controls.Count == 0)
                return;
            if (!bInitialzeiHMI)
            {
                if (!this.instrument.InitialzieHMI())
                {
                    if (MessageBox.Show("Initialize HMI Module failed. Continue?", string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            bInitialzeiHMI = true;
            this.items.Clear();
            this.items.AddRange(iListBox1.Items);
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Status = iListBoxItemStatus.Ready;
            }
            // Stop takes Verify's place. Add, Clear, Load and the other tabs stay disabled until
            // aVerify or btnStop_Click enables them again.
            this.btnVerify.Visible = false;
            this.btnStop.Visible = true;
            this.btnStop.Left = btnVerify.Left;
            this.btnAdd.Enabled = btnClear.Enabled = btnLoad.Enabled = false;
            this.tabLanguage.Enabled = tabFirmware.Enabled = false;
            this.t = new Thread(new ThreadStart(this.aVerify));
            t.Start();
        }

        /// <summary>
        /// 校验
        /// </summary>
        private void aVerify()
        {
            if (instrument.BaudRate != BaudrateLoading)
            {
                instrument.BaudRate = BaudrateLoading;
            }
            // Unlike aDownload, the 500 ms wait happens even when the speed was already right.
            iSerialPort.Sleep(500);
            for (int i = 0; i < items.Count; i++)
            {
                string filename = items[i].FullName;
                this.Invoke(new MethodInvoker(() => items[i].Status = iListBoxItemStatus.Verifying));
                string value = string.Empty;
                // aCRC returns 0 for a pass, 1 for a mismatch and 2 for no response. Any other
                // value leaves the item at Verifying, though its text is still set.
                int ret = instrument.aCRC(filename, out value);
                // The status and the text that aCRC wrote to its out parameter are set together in
                // one UI-thread call.
                this.Invoke(new MethodInvoker(delegate
                {
                    if (ret == 0)
                    {
                        items[i].Status = iListBoxItemStatus.VerifyPass;
                    }
                    else if (ret == 1)
                    {
                        items[i].Status = iListBoxItemStatus.VerifyFailed;
                    }
                    else if (ret == 2)
                    {
                        items[i].Status = iListBoxItemStatus.VerifyNoRespone;
                    }
                    items[i].VerifyText = value;
                }));
            }
            // Puts back Add, Clear, Load, both tabs and the Verify button, then clears t.
            this.Invoke(new MethodInvoker(delegate
            {
                btnAdd.Enabled = btnClear.Enabled = btnLoad.Enabled = true;
                tabLanguage.Enabled = tabFirmware.Enabled = true;
                btnVerify.Visible = true;
                btnStop.Visible = false;
            }));
            t = null;
        }

        /// <summary>
        /// 终止
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (t != null)
            {
                try
                {
                    // Thread.Abort raises ThreadAbortException inside the worker, which has no
                    // handler for it, so the worker's closing Invoke does not run and this handler
                    // restores the controls itself. Any failure of Abort is swallowed.
                    t.Abort();
                }
                catch
                {
                }
                finally
                {
                    t = null;
                    // Items run one at a time, so at most one is Loading or Verifying. Only that
                    // first match is marked Stoped; later items keep Ready.
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i].Status == iListBoxItemStatus.Loading || items[i].Status == iListBoxItemStatus.Verifying)
                        {
                            items[i].Status = iListBoxItemStatus.Stoped;
                            break;
                        }
                    }
                }
            }
            // Both Load and Verify are shown again, because Stop may have replaced either one.
            btnAdd.Enabled = btnClear.Enabled = btnVerify.Enabled = btnLoad.Enabled = true;
            tabLanguage.Enabled = tabFirmware.Enabled = true;
            btnLoad.Visible = btnVerify.Visible = true;
            btnStop.Visible = false;
        }

        /// <summary>
        /// 菜单删除事件
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void menuRemove_Click(object sender, EventArgs e)
        {
            // Removes only the selected entry. The context menu cannot open while a job runs, so
            // no worker is walking the list at this point.
            iListBox1.Controls.Remove(iListBox1.SelectedItem);
        }

        /// <summary>
        /// 菜单加载事件
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void menuLoad_Click(object sender, EventArgs e)
        {
            // Uses the same empty-list check and one-time HMI initialization as btnLoad_Click, but
            // the job covers only the selected item.
            if (this.iListBox1.Controls.Count == 0)
                return;
            if (!bInitialzeiHMI)
            {
                if (!instrument.InitialzieHMI())
                {
                    if (MessageBox.Show("Initialize HMI Module failed. Continue?", string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            bInitialzeiHMI = true;
            // The speed is switched here on the UI thread with no wait. aDownload then finds the
            // port already at the loading speed and skips its own 500 ms pause.
            instrument.BaudRate = BaudrateLoading;
            items.Clear();
            // The selected item's status is not set back to Ready first, unlike in the button
            // paths.
            items.Add(iListBox1.SelectedItem);

            btnLoad.Visible = false;
            btnStop.Visible = true;
            this.btnStop.Left = btnLoad.Left;
            this.tabLanguage.Enabled = tabFirmware.Enabled = false;
            this.btnAdd.Enabled = btnClear.Enabled = btnVerify.Enabled = false;
            t = new Thread(new ThreadStart(this.aDownload));
            t.Start();
        }

        /// <summary>
        /// 菜单校验事件
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void menuVerify_Click(object sender, EventArgs e)
        {
            // Verifies only the selected item. aVerify still switches the speed and waits 500 ms.
            if (iListBox1.Controls.Count == 0)
                return;
            if (!bInitialzeiHMI)
            {
                if (!instrument.InitialzieHMI())
                {
                    if (MessageBox.Show("Initialize HMI Module failed. Continue?", string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            bInitialzeiHMI = true;
            items.Clear();
            items.Add(iListBox1.SelectedItem);
            btnVerify.Visible = false;
            btnStop.Visible = true;
            this.btnStop.Left = btnVerify.Left;
            this.tabLanguage.Enabled = tabFirmware.Enabled = false;
            this.btnAdd.Enabled = btnClear.Enabled = btnLoad.Enabled = false;
            t = new Thread(new ThreadStart(this.aVerify));
            t.Start();
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // While t is set the item menu does not open, so Remove, Load and Verify cannot run
            // during a job.
            if (t != null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 打开语言界面
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void tab2_Click(object sender, EventArgs e)
        {
            // Makes the next image job initialize the HMI again and rebuilds the language choices
            // from the instrument.
            bInitialzeiHMI = false;
            btnRefresh_langpack_Click(this.btnRefresh_langpack, new EventArgs());
        }

        /// <summary>
        /// 加载语言包
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnLoad_langpack_Click(object sender, EventArgs e)
        {
            // Assumes an iAPC; the language tab exists only in that case.
            iAPC apc = instrument as iAPC;

            // The notice fills the panel, and DoEvents paints it before the blocking folder,
            // network and unzip work below.
            lblNotice.Dock = System.Windows.Forms.DockStyle.Fill;
            lblNotice.Visible = true;
            System.Windows.Forms.Application.DoEvents();

            //检测目录
            string directory = string.Format(@"{0}\ServicePack\APC\Language\{1}", System.Windows.Forms.Application.StartupPath,
                string.Format("{0:D2}_{1:D2}", apc.FwVersion.Major, apc.FwVersion.Minor));
            // Packages are kept per firmware version: version 5.16 looks in Language\05_16. When
            // that folder is missing the user may download 05_16.zip from urlLanguage; declining
            // hides the notice and stops.
            if (!Directory.Exists(directory))
            {
                if (MessageBox.Show("The target package is not found. Download it from website?",
                    "Telveria", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // An old zip with the same name is made writable and deleted first. A failure
                    // here is ignored and the download is still tried.
                    string filename = string.Format(@"{0}\ServicePack\APC\Language\{1:D2}_{2:D2}.zip", System.Windows.Forms.Application.StartupPath, apc.FwVersion.Major, apc.FwVersion.Minor);
                    if (File.Exists(filename))
                    {
                        try
                        {
                            File.SetAttributes(filename, FileAttributes.Normal);
                            File.Delete(filename);
                        }
                        catch
                        {
                        }
                    }
                    // The zip is unpacked into the folder checked above, so a later run finds it
                    // there directly. A failed download or unzip hides the notice and stops.
                    if (WebLoader.Download(string.Format("{0}/{1:D2}_{2:D2}.zip", urlLanguage, apc.FwVersion.Major, apc.FwVersion.Minor), filename))
                    {
                        //解压缩文件
                        ZipHelper zip = new ZipHelper();
                        string destDir = string.Format(@"{0}\ServicePack\APC\Language\{1:D2}_{2:D2}", System.Windows.Forms.Application.StartupPath, apc.FwVersion.Major, apc.FwVersion.Minor);
                        string message = string.Empty;
                        if (!zip.UnZipFile(filename, destDir, out message))
                        {
                            this.lblNotice.Visible = false;
                            MessageBox.Show("Invalid language pack, please try again or contact the manufacturer",
                                 "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else
                    {
                        this.lblNotice.Visible = false;
                        MessageBox.Show("Download language pack error, please verify whether network connections on your computer are functioning correctly.",
                             "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    this.lblNotice.Visible = false;
                    return;
                }

            }

            //加载语言文件
            langPackFiles.Clear();
            // Only the first checked radio button counts. Its Tag holds a comma list of file names
            // relative to the version folder, such as 00_a.bin,02_b.bin. With no button checked
            // the list stays empty.
            for (int i = 0; i < gBoxLang.Controls.Count; i++)
            {
                if (gBoxLang.Controls[i] is RadioButton && ((RadioButton)gBoxLang.Controls[i]).Checked)
                {
                    string files = ((RadioButton)gBoxLang.Controls[i]).Tag.ToString();
                    string[] fs = files.Split(new char[] { ',' });
                    for (int j = 0; j < fs.Length; j++)
                    {
                        langPackFiles.Add(string.Format(@"{0}\{1}", directory, fs[j]));
                    }
                    break;
                }
            }
            // Every file must exist before anything is sent. The first missing file is named in
            // the message, and nothing is loaded.
            for (int i = 0; i < langPackFiles.Count; i++)
            {
                if (!File.Exists(langPackFiles[i]))
                {
                    this.lblNotice.Visible = false;
                    MessageBox.Show(string.Format("Language pack is missing.\r\n'{0}'", langPackFiles[i]), "iHMITerminal",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Sorting by numeric prefix sends the files in language-number order; the same list
            // then gives the ID mask.
            langPackFiles.Sort(ComparisonServiceLangPack);
            // The instrument must accept the mask before the worker starts. The buttons, tabs and
            // group stay disabled until aLoadLanguagePacks restores them.
            if (apc.SetLanguageIdArray(aGetLangID(langPackFiles)))
            {
                System.Windows.Forms.Application.DoEvents();
                this.btnRefresh_langpack.Enabled = btnLoad_langpack.Enabled = false;
                this.tabImages.Enabled = tabLanguage.Enabled = tabFirmware.Enabled = false;
                this.gBoxLang.Enabled = false;
                t = new Thread(new ThreadStart(this.aLoadLanguagePacks));
                t.Start();
            }
            else
            {
                this.lblNotice.Visible = false;
                MessageBox.Show("Setting language list-ID failed!");
            }
        }

        private void aLoadLanguagePacks()
        {
            iAPC apc = instrument as iAPC;
            this.Invoke(new MethodInvoker(delegate
            {
                this.Cursor = Cursors.WaitCursor;
                toolStripStatusLabel1.Text = "Downloading language packages...";
            }));

            // Sends every file in the sorted langPackFiles order.
            apc.LoadLanguageFiles(langPackFiles);
            string currentVersion = string.Empty;
            // The instrument restarts after the packages; it has as long to come back as a
            // firmware load gives it to connect.
            DateTime start = DateTime.Now;
            // Polls once a second for a firmware version; an empty answer means the instrument is
            // not back yet. If the time runs out, currentVersion stays empty and the error message
            // is shown.
            while ((DateTime.Now - start).TotalSeconds < apc.UpdateConnectionTimeout)
            {
                iSerialPort.Sleep(1000);
                apc.GetFirmwareVersion(out currentVersion);
                if (currentVersion != string.Empty)
                {
                    break;
                }
            }
            // Language 1 is selected whether or not the instrument answered.
            apc.SetLanguageSelectedID(1);

            // The cursor, buttons, tabs, language group, status text and notice are restored in
            // one UI call before the result message.
            this.Invoke(new MethodInvoker(delegate
            {
                this.Cursor = Cursors.Default;
                this.btnRefresh_langpack.Enabled = btnLoad_langpack.Enabled = true;
                this.tabImages.Enabled = tabLanguage.Enabled = tabFirmware.Enabled = true;
                this.gBoxLang.Enabled = true;
                toolStripStatusLabel1.Text = "Ready.";
                lblNotice.Visible = false;
            }));
            if (currentVersion == string.Empty)
                MessageBox.Show("The instrument did not come back after the language packages.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show("Language package download complete.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 刷新语言界面
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnRefresh_langpack_Click(object sender, EventArgs e)
        {
            // Rebuilds the language radios from the profile after querying the instrument. Load is
            // enabled only when apc.Update succeeds; for an instrument that is not an iAPC it
            // stays disabled and no radios are added.
            this.Cursor = Cursors.WaitCursor;
            bool ret = false;
            gBoxLang.Controls.Clear();
            lblInstrumentHMIVersion.Text = "???";
            if (this.instrument is iAPC)
            {
                iAPC apc = instrument as iAPC;
                // Commands go at the instrument speed; a port left at the loading speed by an
                // image job is switched back, with a 500 ms wait.
                if (instrument.BaudRate != BaudrateInstrument)
                {
                    instrument.BaudRate = BaudrateInstrument;
                    iSerialPort.Sleep(500);
                }
                ret = apc.Update();
                // The HMI version is shown even when Update failed.
                lblInstrumentHMIVersion.Text = apc.HMIVersion;
                if (ret)
                {
                    // An HMI version that contains "CST" lists each profile section whose Parent
                    // is Multilingual as one radio, stacked at y = 50, 100, 150 and so on. Any
                    // other version offers only the DIWIN section, at y = 30.
                    if (apc.HMIVersion.Contains("CST"))
                    {
                        int row = 1;
                        List<string> sections = _Profile.GetSectionNames();
                        for (int i = 0; i < sections.Count; i++)
                        {
                            string section = sections[i];

                            if (_Profile.GetValue(section, "Parent").Trim().Equals("Multilingual", StringComparison.InvariantCultureIgnoreCase))
                            {
                                string item = _Profile.GetValue(section, "Name");
                                string files = _Profile.GetValue(section, "List");
                                RadioButton radio = new RadioButton();
                                radio.AutoSize = true;
                                radio.Text = item;
                                radio.Tag = files;
                                radio.Left = 160;
                                radio.Top = 50 * row++;
                                this.gBoxLang.Controls.Add(radio);
                            }
                        }
                    }
                    else
                    {
                        string files = _Profile.GetValue("DIWIN", "List");
                        string item = _Profile.GetValue("DIWIN", "Name");
                        RadioButton radio = new RadioButton();
                        radio.AutoSize = true;
                        radio.Text = item;
                        radio.Tag = files;
                        radio.Left = 160;
                        radio.Top = 30;
                        this.gBoxLang.Controls.Add(radio);
                    }
                    // The first radio added is pre-checked, so Load has a default choice.
                    for (int i = 0; i < gBoxLang.Controls.Count; i++)
                    {
                        if (gBoxLang.Controls[i] is RadioButton)
                        {
                            ((RadioButton)gBoxLang.Controls[i]).Checked = true;
                            break;
                        }
                    }
                }
            }
            this.btnLoad_langpack.Enabled = ret;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 获取语言包的ID
        /// </summary>
        /// <param name="files">文件列表</param>
        /// <returns>语言包ID</returns>
        private int aGetLangID(List<string> files)
        {
            // Builds a 32-digit bit string where position 31 stands for language 0. A file whose
            // name starts with number n before the first underscore sets ID[31 - n]; numbers of 32
            // or more and names with no numeric prefix are skipped. For example, 00_en.bin and
            // 02_de.bin set ID[31] and ID[29], which gives …0101, or 5.
            byte[] ID = new byte[32];
            foreach (string filename in files)
            {
                FileInfo file = new FileInfo(filename);
                // Replace removes every occurrence of the extension text from the name, not only
                // the one at the end. The number is the part before the first underscore.
                string[] nameParts = file.Name.Replace(file.Extension, string.Empty).Split(new char[] { '_' });
                if (nameParts != null && nameParts.Length > 0)
                {
                    int number = 0;
                    if (int.TryParse(nameParts[0], out number))
                    {
                        if (number < ID.Length)
                        {
                            ID[ID.Length - 1 - number] = 1;
                        }
                    }
                }
            }
            string bitText = string.Empty;
            for (int i = 0; i < ID.Length; i++)
            {
                bitText += ID[i].ToString();
            }
            // Convert.ToInt32 in base 2 reads the 32 digits as two's complement, so language 31
            // alone gives int.MinValue.
            return Convert.ToInt32(bitText, 2);
        }

        /// <summary>
        /// Lists the .bin files in a folder whose names start with a number from 0 to 31 before the
        /// first underscore, sorted by that number; a missing folder gives an empty list.
        /// </summary>
        private List<string> aLoadLocalLangPacks(string directory)
        {
            List<string> files = new List<string>();
            if (!Directory.Exists(directory))
            {
                return files;
            }
            string[] names = Directory.GetFiles(directory, "*.bin", SearchOption.TopDirectoryOnly);
            if (names == null && names.Length == 0)
            {
                return files;
            }
            foreach (string name in names)
            {
                FileInfo info = new FileInfo(name);
                // The extension is checked again, ignoring case, after the *.bin search.
                if (info.Extension.ToUpper() == ".BIN")
                {
                    string[] nameParts = info.Name.Replace(info.Extension, string.Empty).Split(new char[] { '_' });
                    if (nameParts != null && nameParts.Length > 0)
                    {
                        uint languageNumber = 0;
                        // uint parsing rejects a minus sign, so only 0 to 31 pass the check below.
                        if (uint.TryParse(nameParts[0], out languageNumber))
                        {
                            if (languageNumber < 32)
                            {
                                files.Add(name);
                            }
                        }
                    }
                }
            }
            files.Sort(ComparisonServiceLangPack);
            return files;
        }

        /// <summary>
        /// Orders paths by the number before the first underscore of the file name. Numbers are
        /// compared, not text, so 9_z.bin comes before 10_y.bin. If either name has no numeric
        /// prefix the pair counts as equal, and since List.Sort is not stable, such files have no
        /// fixed place.
        /// </summary>
        private int ComparisonServiceLangPack(string fileName1, string fileName2)
        {
            int lang1 = 0;
            int lang2 = 0;
            FileInfo file1 = new FileInfo(fileName1);
            FileInfo file2 = new FileInfo(fileName2);
            string[] nameParts1 = file1.Name.Split(new char[] { '_' });
            string[] nameParts2 = file2.Name.Split(new char[] { '_' });
            if (nameParts1 != null && nameParts2 != null && nameParts1.Length > 0 && nameParts2.Length > 0)
            {
                if (int.TryParse(nameParts1[0], out lang1) && int.TryParse(nameParts2[0], out lang2))
                {
                    if (lang1 == lang2)
                    {
                        return 0;
                    }
                    else if (lang1 < lang2)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 打开固件界面
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void tab3_Click(object sender, EventArgs e)
        {
            // Like the language tab click: resets HMI initialization and reloads the instrument
            // and service-pack details.
            bInitialzeiHMI = false;
            btnUpgradeRefresh_Click(btnUpgradeRefresh, new EventArgs());
        }

        /// <summary>
        /// 获取固件的版本号
        /// </summary>
        /// <param name="fileFullName">文件全名</param>
        public IVersion aGetFirmwareVersion(string fileFullName)
        {
            // Unknow is returned when the file holds no match.
            IVersion result = new IVersion();
            result.Text = "Unknow";
            byte[] bytes = File.ReadAllBytes(fileFullName);
            // The whole file is decoded as ASCII so the regex can search the binary; bytes above
            // 127 become '?'.
            string text = Encoding.ASCII.GetString(bytes);
            //所要求的的是　APC-761.. V05.16(只有一个小数点), 要注意部分固件程序会有2个小数点
            Regex rx = new Regex(@"[APC]{3}[\s]V[\d]{2}.[\d]{2}[^.]");
            // The pattern needs three letters from A, P and C, a whitespace character, V, two
            // digits, any character, two digits, then one character that is not a dot. The first
            // match is used with its last character cut off, so "APC V05.16 " gives "APC V05.16",
            // while "APC V05.16.02" does not match.
            MatchCollection matches = rx.Matches(text);
            if (matches.Count > 0)
            {
                int i = 0;
                while (i < matches.Count)
                {
                    string value = matches[i].Value;
                    if (value[value.Length - 1] != '.')
                    {
                        result.Text = value.Substring(0, (value.Length - 1));
                        break;
                    }
                    i++;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取硬件的版本号
        /// </summary>
        /// <param name="fileFullName">文件全名</param>
        public IVersion aGetHardwareVersion(string fileFullName)
        {
            IVersion result = new IVersion();
            result.Text = "Unknow";
            byte[] bytes = File.ReadAllBytes(fileFullName);
            string text = Encoding.ASCII.GetString(bytes);
            Regex rx = new Regex(@"[APC-]{4}.{0,3}[\s]V[\d]{2}.[\d]{2}.[\d]{2}.[\d]{2}");
            MatchCollection m = rx.Matches(text);
            if (m.Count > 0)
            {
                result.Text = m[0].Value;
            }
            return result;
        }

        /// <summary>
        /// 刷新固件界面
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnUpgradeRefresh_Click(object sender, EventArgs e)
        {
            // The constructor makes instrument an iAPC, so this cast does not give null.
            iAPC apc = instrument as iAPC;
            this.lblModel.Text = this.lblSerialNumber.Text = this.lblFirmwareVersion.Text = "???";
            this.lblSerialNumber.Text = "???";
            this.lblServicePackFileName.Text = "???";
            // The file Tag is reset to "???" so btnUpgradeLoad_Click_1 finds no file until one is
            // matched here or picked by hand.
            this.lblServicePackFileName.Tag = "???";
            this.lblServicePackFwVersion.Text = this.lblServicePackHwVersion.Text = "???";
            this.lblServicePackCreateTime.Text = "???";
            // Switches back to the instrument speed, with a 500 ms wait, in case an image job left
            // the port at the loading speed.
            if (apc.BaudRate != BaudrateInstrument)
            {
                apc.BaudRate = BaudrateInstrument;
                iSerialPort.Sleep(500);
            }
            // If Update fails, every label above stays "???", and the hardware version label keeps
            // its previous text.
            if (apc.Update())
            {
                this.lblSerialNumber.Text = apc.FwVersion.ToString();
                this.lblModel.Text = apc.Model;
                this.lblSerialNumber.Text = apc.SerialNumber;
                this.lblFirmwareVersion.Text = apc.FwVersion.ToString();
                this.lblHardwareVersion.Text = apc.HwVersion == null ? "Unknow" : apc.HwVersion.ToString();
                string path = string.Format(@"{0}\ServicePack\APC\OS", System.Windows.Forms.Application.StartupPath);
                if (Directory.Exists(path))
                {
                    // Each *.BIN in ServicePack\APC\OS is read in full to get its versions. The
                    // first file whose embedded hardware version equals the instrument's is shown
                    // and stored in the Tag. When the instrument gives no hardware version, no
                    // file is picked.
                    string[] files = Directory.GetFiles(path, "*.BIN");
                    if (apc.HwVersion != null)
                    {
                        foreach (string f in files)
                        {
                            FileInfo fi = new FileInfo(f);
                            IVersion xFwVersion = aGetFirmwareVersion(f);
                            IVersion xHwVersion = aGetHardwareVersion(f);
                            if (apc.HwVersion.Equals(xHwVersion))
                            {
                                this.lblServicePackFileName.Text = fi.Name;
                                this.lblServicePackFileName.Tag = f;
                                this.lblServicePackFwVersion.Text = xFwVersion.Text;
                                this.lblServicePackHwVersion.Text = xHwVersion.Text;
                                // Shows the file's last-write time; a file picked by hand shows
                                // its creation time instead.
                                this.lblServicePackCreateTime.Text = fi.LastWriteTime.ToString();
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 升级固件
        /// </summary>
        private void aUpgradeFirmware()
        {
            // hartLoaded decides the final message. It stays false unless the DD library is
            // enabled, present and loads.
            bool hartLoaded = false;
            // The Tag holds the path that btnUpgradeLoad_Click_1 checked for existence before
            // starting this thread.
            string filename = lblServicePackFileName.Tag.ToString();
            iAPC apc = instrument as iAPC;
            // Speed and stop bits are saved so they can be restored after the bootloader exchange.
            int baudrateold = apc.BaudRate;
            StopBits stopold = apc.StopBits;
            #region 第一步骤
            this.AppendLog("\r\n>> Please restart the instrument by power off and on again...\r\n");
            #endregion

            // The bootloader exchange uses 115200 baud and two stop bits. The buffers are emptied
            // so stale bytes cannot look like an answer.
            if (!apc.IsOpen) apc.Open();
            apc.BaudRate = 115200;
            apc.StopBits = StopBits.Two;
            apc.DiscardInBuffer();
            apc.DiscardOutBuffer();
            string str = string.Empty;
            // Sends Update about every 20 ms until a reply contains "!", which comes while the
            // user power-cycles the instrument. There is no timeout; only Stop ends this wait.
            while (true)
            {
                apc.Write("Update\r\n");
                iSerialPort.Sleep(20);
                System.Windows.Forms.Application.DoEvents();
                str = apc.ReadExisting();
                if (str.Contains("!"))
                {
                    this.AppendLog(">> The instrument has been connected(This process may take several minutes, please do not interrupt the upgrade process).\r\n");
                    break;
                }
            }
            iSerialPort.Sleep(200);
            // The handshake then needs a "#" back within 3 s of sending "#".
            apc.Write("#\r\n");
            DateTime start = DateTime.Now;
            while (true)
            {
                iSerialPort.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
                str = apc.ReadExisting();
                if (str.Contains("#"))
                {
                    break;
                }
                else if ((DateTime.Now - start).TotalSeconds > 3)
                {
                    // With no thread left to stop, the stop handler puts the form back.
                    apc.BaudRate = baudrateold;
                    apc.StopBits = stopold;
                    t = null;
                    this.Invoke(new EventHandler(this.btnUpgradeStop_Click), this, EventArgs.Empty);
                    return;
                }
            }
            // After the handshake the buffers are emptied again and the file is read, with short
            // pauses before the transfer.
            this.AppendLog(">> Upgrading the firmware...\r\n");
            iSerialPort.Sleep(500);
            //清空缓冲区
            apc.DiscardInBuffer();
            apc.DiscardOutBuffer();
            byte[] fluxBuffer = File.ReadAllBytes(filename);
            iSerialPort.Sleep(500);
            // The whole file goes out in one write. The success line is logged as soon as the
            // write returns, before any CRC check.
            apc.Write(fluxBuffer, 0, fluxBuffer.Length);
            this.AppendLog(">> Firmware update succeeded.\r\n");
            //检测是否含有HART-DD Libray加载
            bool ddEnabled = false;
            // DDEnabled decides whether a wait notice is logged here and whether the library is
            // loaded later; a missing or non-boolean value counts as false.
            if (bool.TryParse(_Profile.GetValue("Library", "DDEnabled"), out ddEnabled))
            {
                if (ddEnabled)
                {
                    this.AppendLog(">> Please wait, connecting instrument(Do not exit the process)...\r\n");
                }
            }
            // A fixed 5 s pause comes before the checksum reply is read.
            iSerialPort.Sleep(5000);

            //检测固件正确性
            ushort localCRC = GetLocalFirmwareCRC(filename);
            // Collects reply bytes until at least 7 have arrived or 10 s have passed. All bytes
            // waiting are read each time, so more than 7 may be kept.
            start = DateTime.Now;
            List<byte> crcBuffer = new List<byte>();
            while (true)
            {
                while (apc.BytesToRead > 0)
                {
                    crcBuffer.Add((byte)apc.ReadByte());
                }
                if (crcBuffer.Count >= 7 || (DateTime.Now - start).TotalSeconds > 10)
                {
                    break;
                }
                System.Windows.Forms.Application.DoEvents();
            }
            // Byte 0 is skipped; bytes 1–2 and 5–6 must frame the value. The CRC is byte 3 as the
            // high byte and byte 4 as the low byte, so 0x12 0x34 gives 0x1234. A short or badly
            // framed reply logs no CRC result at all.
            if (crcBuffer.Count >= 7)
            {
                //AA 55, 95 1F, 55 AA
                if (crcBuffer[1] == 0xAA && crcBuffer[2] == 0x55 && crcBuffer[5] == 0x55 && crcBuffer[6] == 0xAA)
                {
                    if ((crcBuffer[3] << 8) + crcBuffer[4] == localCRC)
                    {
                        this.AppendLog(">> Firmware CRC Okay.\r\n");
                    }
                    else
                    {
                        this.AppendLog(">> Firmware CRC Error.\r\n");
                    }
                }
            }
            // The saved speed and stop bits are restored before the library step, which talks to
            // the restarted instrument at its normal settings.
            apc.BaudRate = baudrateold;
            apc.StopBits = stopold;
            //加载HART-DD Library
            if (ddEnabled)
            {
                // The library file name comes from Library/DDLib under ServicePack\APC\Library. If
                // the file does not exist, this step is skipped without a message.
                string libraryFile = string.Format(@"{0}\ServicePack\APC\Library\{1}", System.Windows.Forms.Application.StartupPath,
                    _Profile.GetValue("Library", "DDLib"));
                if (File.Exists(libraryFile))
                {
                    //待引导界面重启后再进行下载HART-DDLibrary
                    iSerialPort.Sleep(10000);
                    // After a fixed 10 s, the mode is polled every second until it is non-empty,
                    // with no upper limit.
                    while (true)
                    {
                        iSerialPort.Sleep(1000);
                        if (apc.GetMode() != string.Empty)
                        {
                            break;
                        }
                    }
                    iSerialPort.Sleep(500);
                    this.AppendLog(">> Downloading HART-DD Library...\r\n");
                    hartLoaded = apc.LoadHartLibrary(libraryFile);
                    if (hartLoaded)
                    {
                        // The instrument is restarted only after a successful library load.
                        apc.Restart();
                        this.AppendLog(">> HART-DD download succeeded.\r\n");
                    }
                    else
                    {
                        this.AppendLog(">> HART-DD download failed, please retry the process.\r\n");
                    }
                }
            }

            // Restores the firmware tab controls and the other tabs. Unlike the 3 s timeout path,
            // no "aborted" line is logged.
            this.Invoke(new MethodInvoker(delegate
            {
                this.btnUpgradeRefresh.Enabled = true;
                this.btnUpgradeLoad.Visible = true;
                this.btnUpgradeStop.Visible = false;
                this.lblServicePackFileName.Enabled = true;
                this.tabImages.Enabled = tabLanguage.Enabled = tabFirmware.Enabled = true;
                lblModel.Enabled = true;
                this.Cursor = Cursors.Default;
            }));
            t = null;
            // A completion message appears only when the HART library loaded; a firmware-only
            // upgrade ends with the log lines alone.
            if (hartLoaded)
            {
                MessageBox.Show("Upgrade complete, please download language package.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The upgrade runs on its own thread; the log box is written on the UI thread.
        /// </summary>
        private void AppendLog(string text)
        {
            // Invoke is synchronous, so each log line is on screen before the worker continues.
            this.Invoke(new Action<string>(this.txtUpgradingLog.AppendText), text);
        }

        /// <summary>
        /// 获得固件的CRC,ushort
        /// </summary>
        /// <param name="fileName">固件全名</param>
        /// <returns>CRC</returns>
        private ushort GetLocalFirmwareCRC(string fileName)
        {
            // The checksum covers bytes 0–254 and byte 4352 onward, skipping the range between. A
            // 10,000-byte file gives a buffer of 255 + 5,648 = 5,903 bytes, summed as CRC-16/CCITT
            // by CRCEntity.
            int LENGTH = 255;
            int WORK_LENGTH = 4352;
            byte[] fluxBuffer = File.ReadAllBytes(fileName);
            CRCEntity crc = new CRCEntity(CRCCoding.CRC16CCITT);
            byte[] buffer = new byte[fluxBuffer.Length - WORK_LENGTH + LENGTH];
            Array.Copy(fluxBuffer, 0, buffer, 0, LENGTH);
            Array.Copy(fluxBuffer, WORK_LENGTH, buffer, LENGTH, fluxBuffer.Length - WORK_LENGTH);
            // The sum is cut to 16 bits so it can be compared with the two reply bytes in
            // aUpgradeFirmware.
            return (ushort)crc.Sum(buffer);
        }

        /// <summary>
        /// 升级固件
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnUpgradeLoad_Click_1(object sender, EventArgs e)
        {
            // The Tag holds "???" until a file is matched or chosen, and that value fails the
            // existence check.
            string filename = lblServicePackFileName.Tag.ToString();
            if (!File.Exists(filename))
            {
                MessageBox.Show("Please select the local file.", "iHMITerminal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Disables everything that could start another exchange; aUpgradeFirmware or
            // btnUpgradeStop_Click enables it again.
            lblModel.Enabled = false;
            btnUpgradeRefresh.Enabled = false;
            btnUpgradeLoad.Visible = false;
            this.btnUpgradeStop.Left = btnUpgradeLoad.Left;
            btnUpgradeStop.Visible = true;
            lblServicePackFileName.Enabled = false;
            tabImages.Enabled = tabLanguage.Enabled = tabFirmware.Enabled = false;
            t = new Thread(new ThreadStart(aUpgradeFirmware));
            t.Start();
        }

        /// <summary>
        /// 中止固件升级
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void btnUpgradeStop_Click(object sender, EventArgs e)
        {
            // This handler is also reached from the worker's 3 s handshake timeout with t already
            // null, and then only the reset below runs.
            if (t != null)
            {
                try
                {
                    t.Abort();
                }
                catch
                {

                }
                finally
                {
                    t = null;
                }
            }
            // The upgrade may have left the port at 115200 with two stop bits.
            instrument.BaudRate = BaudrateInstrument;
            // Stop bits are set to One, not to the value that aUpgradeFirmware saved.
            instrument.StopBits = StopBits.One;
            lblServicePackFileName.Enabled = true;
            lblModel.Enabled = true;
            btnUpgradeRefresh.Enabled = true;
            btnUpgradeStop.Visible = false;
            btnUpgradeLoad.Visible = true;
            this.tabImages.Enabled = tabLanguage.Enabled = tabFirmware.Enabled = true;
            this.Cursor = Cursors.Default;
            // AppendText is called directly because this handler always runs on the UI thread,
            // whether clicked or invoked.
            this.txtUpgradingLog.AppendText(">> Upgrading aborted.\r\n");
        }

        /// <summary>
        /// 选择本地文件
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void lblUpgradeLocalFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog opens in ServicePack\APC, or in the folder of the file already in the
            // sender's Tag when that file exists.
            OpenFileDialog op = new OpenFileDialog();
            op.InitialDirectory = string.Format(@"{0}\ServicePack\APC", System.Windows.Forms.Application.StartupPath);
            if (((System.Windows.Forms.Control)sender).Tag != null)
            {
                string fn = ((System.Windows.Forms.Control)sender).Tag.ToString();
                if (File.Exists(fn))
                {
                    op.InitialDirectory = new FileInfo(fn).DirectoryName;
                }
            }

            op.Filter = "Binary File(*.bin)|*.bin";
            if (op.ShowDialog() == DialogResult.OK)
            {
                string fileFullName = op.FileName;
                FileInfo fi = new FileInfo(fileFullName);
                lblServicePackFileName.Text = fi.Name;
                lblServicePackFileName.Tag = fileFullName;
                // The versions are read from the chosen file for display only; unlike the
                // automatic pick, no hardware match is required.
                IVersion fwVersion = aGetFirmwareVersion(fileFullName);
                IVersion hwVersion = aGetHardwareVersion(fileFullName);
                this.lblServicePackFwVersion.Text = fwVersion.Text;
                this.lblServicePackHwVersion.Text = hwVersion.Text;
                this.lblServicePackCreateTime.Text = fi.CreationTime.ToString();
            }
        }

        /// <summary>
        /// 修改模型名称
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void lblModel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.instrument is iAPC)
            {
                iAPC apc = this.instrument as iAPC;
                // The current model is filled in. On OK the new name is sent, and the firmware tab
                // is refreshed so the label shows what the instrument now reports; on failure the
                // text in Reecived is shown.
                InstrumentModelProperty property = new InstrumentModelProperty();
                property.aModel = apc.Model;
                if (property.ShowDialog() == DialogResult.OK)
                {
                    if (!apc.SetModel(property.aModel))
                    {
                        MessageBox.Show(string.Format("Edit calibrator model failed.\r\nReceived: {0}", apc.Reecived),
                            "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        this.btnUpgradeRefresh_Click(btnUpgradeRefresh, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// 修改出厂日期
        /// </summary>
        /// <param name="sender">用户事件对象</param>
        /// <param name="e">用户事件参数</param>
        private void lblMFRDate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.instrument is iAPC)
            {
                iAPC apc = this.instrument as iAPC;
                DateTime time;
                // The editor opens only if the current date can be read; a failed read does
                // nothing visible.
                if (apc.GetMFRDate(out time))
                {
                    MFRDateProperty property = new MFRDateProperty();
                    property.MFRDate = time;
                    if (property.ShowDialog() == DialogResult.OK)
                    {
                        if (!apc.SetMFRDate(property.MFRDate))
                        {
                            MessageBox.Show(string.Format("Edit calibrator MFR Date failed. \r\nReceived: {0}", apc.Reecived),
                                "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            this.btnUpgradeRefresh_Click(btnUpgradeRefresh, new EventArgs());
                        }
                    }
                }
            }
        }

        private void ribbonButton1_Click(object sender, EventArgs e)
        {
            // Loads any chosen file as the HART library at once, without changing the speed,
            // restarting the instrument or using a worker thread.
            iAPC apc = this.instrument as iAPC;
            OpenFileDialog openFileDD = new OpenFileDialog();
            if (openFileDD.ShowDialog() == DialogResult.OK)
            {
                string locaLibrary = openFileDD.FileName;
                if (!apc.LoadHartLibrary(locaLibrary))
                {
                    MessageBox.Show("error");
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu that was created with it; base.Dispose releases the
            // form's controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IapcInstrument));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtUpgradingLog = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblModel = new System.Windows.Forms.LinkLabel();
            this.lblHardwareVersion = new System.Windows.Forms.Label();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblServicePackFileName = new System.Windows.Forms.LinkLabel();
            this.lblServicePackCreateTime = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblServicePackHwVersion = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblServicePackFwVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblNotice = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblInstrumentHMIVersion = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.gBoxLang = new System.Windows.Forms.GroupBox();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabFirmware = new RibbonStyle.Tab();
            this.tabLanguage = new RibbonStyle.Tab();
            this.tabImages = new RibbonStyle.Tab();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblVersion = new RibbonStyle.TabPanel();
            this.btnUpgradeStop = new RibbonStyle.RibbonButton();
            this.btnUpgradeLoad = new RibbonStyle.RibbonButton();
            this.btnUpgradeRefresh = new RibbonStyle.RibbonButton();
            this.tabPanel9 = new RibbonStyle.TabPanel();
            this.btnLoad_langpack = new RibbonStyle.RibbonButton();
            this.btnRefresh_langpack = new RibbonStyle.RibbonButton();
            this.iListBox1 = new XTerminal.Main.ListBox.iListBox();
            this.tabPanel5 = new RibbonStyle.TabPanel();
            this.btnStop = new RibbonStyle.RibbonButton();
            this.btnVerify = new RibbonStyle.RibbonButton();
            this.btnLoad = new RibbonStyle.RibbonButton();
            this.btnClear = new RibbonStyle.RibbonButton();
            this.btnAdd = new RibbonStyle.RibbonButton();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.lblVersion.SuspendLayout();
            this.tabPanel9.SuspendLayout();
            this.tabPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabPageSwitcher1);
            this.panel1.Controls.Add(this.tabInstrument);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tabPageSwitcher1
            // 
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage3);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage4);
            resources.ApplyResources(this.tabPageSwitcher1, "tabPageSwitcher1");
            this.tabPageSwitcher1.Name = "tabPageSwitcher1";
            this.tabPageSwitcher1.SelectedTabStripPage = this.tabStripPage3;
            this.tabPageSwitcher1.TabStrip = this.tabInstrument;
            // 
            // tabStripPage3
            // 
            this.tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage3.Caption = "";
            this.tabStripPage3.Controls.Add(this.groupBox3);
            this.tabStripPage3.Controls.Add(this.groupBox4);
            this.tabStripPage3.Controls.Add(this.groupBox2);
            this.tabStripPage3.Controls.Add(this.lblVersion);
            resources.ApplyResources(this.tabStripPage3, "tabStripPage3");
            this.tabStripPage3.Name = "tabStripPage3";
            this.tabStripPage3.Opacity = 255;
            this.tabStripPage3.Speed = 8;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.txtUpgradingLog);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // txtUpgradingLog
            // 
            this.txtUpgradingLog.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtUpgradingLog, "txtUpgradingLog");
            this.txtUpgradingLog.Name = "txtUpgradingLog";
            this.txtUpgradingLog.ReadOnly = true;
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.lblModel);
            this.groupBox4.Controls.Add(this.lblHardwareVersion);
            this.groupBox4.Controls.Add(this.lblFirmwareVersion);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.lblSerialNumber);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.label15);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lblModel
            // 
            resources.ApplyResources(this.lblModel, "lblModel");
            this.lblModel.Name = "lblModel";
            this.lblModel.TabStop = true;
            this.lblModel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblModel_LinkClicked);
            // 
            // lblHardwareVersion
            // 
            resources.ApplyResources(this.lblHardwareVersion, "lblHardwareVersion");
            this.lblHardwareVersion.Name = "lblHardwareVersion";
            // 
            // lblFirmwareVersion
            // 
            resources.ApplyResources(this.lblFirmwareVersion, "lblFirmwareVersion");
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblSerialNumber
            // 
            resources.ApplyResources(this.lblSerialNumber, "lblSerialNumber");
            this.lblSerialNumber.Name = "lblSerialNumber";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.lblServicePackFileName);
            this.groupBox2.Controls.Add(this.lblServicePackCreateTime);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.lblServicePackHwVersion);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.lblServicePackFwVersion);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblServicePackFileName
            // 
            resources.ApplyResources(this.lblServicePackFileName, "lblServicePackFileName");
            this.lblServicePackFileName.Name = "lblServicePackFileName";
            this.lblServicePackFileName.TabStop = true;
            this.lblServicePackFileName.Tag = "???";
            this.lblServicePackFileName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblUpgradeLocalFile_LinkClicked);
            // 
            // lblServicePackCreateTime
            // 
            resources.ApplyResources(this.lblServicePackCreateTime, "lblServicePackCreateTime");
            this.lblServicePackCreateTime.Name = "lblServicePackCreateTime";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblServicePackHwVersion
            // 
            resources.ApplyResources(this.lblServicePackHwVersion, "lblServicePackHwVersion");
            this.lblServicePackHwVersion.Name = "lblServicePackHwVersion";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // lblServicePackFwVersion
            // 
            resources.ApplyResources(this.lblServicePackFwVersion, "lblServicePackFwVersion");
            this.lblServicePackFwVersion.Name = "lblServicePackFwVersion";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Controls.Add(this.panel2);
            this.tabStripPage2.Controls.Add(this.tabPanel9);
            resources.ApplyResources(this.tabStripPage2, "tabStripPage2");
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Opacity = 255;
            this.tabStripPage2.Speed = 8;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblNotice);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.gBoxLang);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // lblNotice
            // 
            resources.ApplyResources(this.lblNotice, "lblNotice");
            this.lblNotice.ForeColor = System.Drawing.Color.Red;
            this.lblNotice.Name = "lblNotice";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.lblInstrumentHMIVersion);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblInstrumentHMIVersion
            // 
            resources.ApplyResources(this.lblInstrumentHMIVersion, "lblInstrumentHMIVersion");
            this.lblInstrumentHMIVersion.Name = "lblInstrumentHMIVersion";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // gBoxLang
            // 
            resources.ApplyResources(this.gBoxLang, "gBoxLang");
            this.gBoxLang.BackColor = System.Drawing.Color.Transparent;
            this.gBoxLang.Name = "gBoxLang";
            this.gBoxLang.TabStop = false;
            // 
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.iListBox1);
            this.tabStripPage1.Controls.Add(this.tabPanel5);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuRemove,
            this.toolStripSeparator1,
            this.menuLoad,
            this.menuVerify});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // menuRemove
            // 
            resources.ApplyResources(this.menuRemove, "menuRemove");
            this.menuRemove.Name = "menuRemove";
            this.menuRemove.Click += new System.EventHandler(this.menuRemove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuLoad
            // 
            resources.ApplyResources(this.menuLoad, "menuLoad");
            this.menuLoad.Name = "menuLoad";
            this.menuLoad.Click += new System.EventHandler(this.menuLoad_Click);
            // 
            // menuVerify
            // 
            resources.ApplyResources(this.menuVerify, "menuVerify");
            this.menuVerify.Name = "menuVerify";
            this.menuVerify.Click += new System.EventHandler(this.menuVerify_Click);
            // 
            // tabStripPage4
            // 
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            this.tabStripPage4.Controls.Add(this.tabPanel2);
            resources.ApplyResources(this.tabStripPage4, "tabStripPage4");
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = 255;
            this.tabStripPage4.Speed = 8;
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabFirmware,
            this.tabLanguage,
            this.tabImages});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = 0;
            // 
            // tabFirmware
            // 
            resources.ApplyResources(this.tabFirmware, "tabFirmware");
            this.tabFirmware.Checked = true;
            this.tabFirmware.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabFirmware.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabFirmware.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabFirmware.Name = "tabFirmware";
            this.tabFirmware.TabStripPage = this.tabStripPage3;
            this.tabFirmware.Click += new System.EventHandler(this.tab3_Click);
            // 
            // tabLanguage
            // 
            resources.ApplyResources(this.tabLanguage, "tabLanguage");
            this.tabLanguage.Checked = true;
            this.tabLanguage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabLanguage.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabLanguage.Name = "tabLanguage";
            this.tabLanguage.TabStripPage = this.tabStripPage2;
            this.tabLanguage.Click += new System.EventHandler(this.tab2_Click);
            // 
            // tabImages
            // 
            resources.ApplyResources(this.tabImages, "tabImages");
            this.tabImages.Checked = true;
            this.tabImages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabImages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(90)))), ((int)(((byte)(154)))));
            this.tabImages.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabImages.Name = "tabImages";
            this.tabImages.TabStripPage = this.tabStripPage1;
            this.tabImages.Click += new System.EventHandler(this.tab1_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.lblVersion.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.lblVersion.Caption = "";
            this.lblVersion.Controls.Add(this.btnUpgradeStop);
            this.lblVersion.Controls.Add(this.btnUpgradeLoad);
            this.lblVersion.Controls.Add(this.btnUpgradeRefresh);
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Opacity = 255;
            this.lblVersion.Speed = 1;
            // 
            // btnUpgradeStop
            // 
            this.btnUpgradeStop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeStop, "btnUpgradeStop");
            this.btnUpgradeStop.filename = null;
            this.btnUpgradeStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeStop.FlatAppearance.BorderSize = 0;
            this.btnUpgradeStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeStop.folder = null;
            this.btnUpgradeStop.img = ((System.Drawing.Image)(resources.GetObject("btnUpgradeStop.img")));
            this.btnUpgradeStop.img_back = null;
            this.btnUpgradeStop.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnUpgradeStop.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnUpgradeStop.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnUpgradeStop.InfoComment = "Watch the last and critical error logs";
            this.btnUpgradeStop.InfoImage = "";
            this.btnUpgradeStop.InfoTitle = "Log Window";
            this.btnUpgradeStop.Name = "btnUpgradeStop";
            this.btnUpgradeStop.Tag = "";
            this.btnUpgradeStop.UseVisualStyleBackColor = true;
            this.btnUpgradeStop.Click += new System.EventHandler(this.btnUpgradeStop_Click);
            // 
            // btnUpgradeLoad
            // 
            this.btnUpgradeLoad.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeLoad, "btnUpgradeLoad");
            this.btnUpgradeLoad.filename = null;
            this.btnUpgradeLoad.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeLoad.FlatAppearance.BorderSize = 0;
            this.btnUpgradeLoad.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeLoad.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeLoad.folder = null;
            this.btnUpgradeLoad.img = ((System.Drawing.Image)(resources.GetObject("btnUpgradeLoad.img")));
            this.btnUpgradeLoad.img_back = null;
            this.btnUpgradeLoad.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnUpgradeLoad.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnUpgradeLoad.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnUpgradeLoad.InfoComment = "Watch the last and critical error logs";
            this.btnUpgradeLoad.InfoImage = "";
            this.btnUpgradeLoad.InfoTitle = "Log Window";
            this.btnUpgradeLoad.Name = "btnUpgradeLoad";
            this.btnUpgradeLoad.Tag = "";
            this.btnUpgradeLoad.UseVisualStyleBackColor = true;
            this.btnUpgradeLoad.Click += new System.EventHandler(this.btnUpgradeLoad_Click_1);
            // 
            // btnUpgradeRefresh
            // 
            this.btnUpgradeRefresh.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeRefresh, "btnUpgradeRefresh");
            this.btnUpgradeRefresh.filename = null;
            this.btnUpgradeRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeRefresh.FlatAppearance.BorderSize = 0;
            this.btnUpgradeRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnUpgradeRefresh.folder = null;
            this.btnUpgradeRefresh.img = ((System.Drawing.Image)(resources.GetObject("btnUpgradeRefresh.img")));
            this.btnUpgradeRefresh.img_back = null;
            this.btnUpgradeRefresh.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnUpgradeRefresh.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnUpgradeRefresh.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnUpgradeRefresh.InfoComment = "Watch the last and critical error logs";
            this.btnUpgradeRefresh.InfoImage = "";
            this.btnUpgradeRefresh.InfoTitle = "Log Window";
            this.btnUpgradeRefresh.Name = "btnUpgradeRefresh";
            this.btnUpgradeRefresh.UseVisualStyleBackColor = true;
            this.btnUpgradeRefresh.Click += new System.EventHandler(this.btnUpgradeRefresh_Click);
            // 
            // tabPanel9
            // 
            this.tabPanel9.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel9.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel9.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel9.Caption = "";
            this.tabPanel9.Controls.Add(this.btnLoad_langpack);
            this.tabPanel9.Controls.Add(this.btnRefresh_langpack);
            resources.ApplyResources(this.tabPanel9, "tabPanel9");
            this.tabPanel9.Name = "tabPanel9";
            this.tabPanel9.Opacity = 255;
            this.tabPanel9.Speed = 1;
            // 
            // btnLoad_langpack
            // 
            this.btnLoad_langpack.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnLoad_langpack, "btnLoad_langpack");
            this.btnLoad_langpack.filename = null;
            this.btnLoad_langpack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLoad_langpack.FlatAppearance.BorderSize = 0;
            this.btnLoad_langpack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLoad_langpack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLoad_langpack.folder = null;
            this.btnLoad_langpack.img = ((System.Drawing.Image)(resources.GetObject("btnLoad_langpack.img")));
            this.btnLoad_langpack.img_back = null;
            this.btnLoad_langpack.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnLoad_langpack.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnLoad_langpack.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnLoad_langpack.InfoComment = "Watch the last and critical error logs";
            this.btnLoad_langpack.InfoImage = "";
            this.btnLoad_langpack.InfoTitle = "Log Window";
            this.btnLoad_langpack.Name = "btnLoad_langpack";
            this.btnLoad_langpack.UseVisualStyleBackColor = true;
            this.btnLoad_langpack.Click += new System.EventHandler(this.btnLoad_langpack_Click);
            // 
            // btnRefresh_langpack
            // 
            this.btnRefresh_langpack.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnRefresh_langpack, "btnRefresh_langpack");
            this.btnRefresh_langpack.filename = null;
            this.btnRefresh_langpack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefresh_langpack.FlatAppearance.BorderSize = 0;
            this.btnRefresh_langpack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefresh_langpack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRefresh_langpack.folder = null;
            this.btnRefresh_langpack.img = ((System.Drawing.Image)(resources.GetObject("btnRefresh_langpack.img")));
            this.btnRefresh_langpack.img_back = null;
            this.btnRefresh_langpack.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnRefresh_langpack.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnRefresh_langpack.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRefresh_langpack.InfoComment = "Watch the last and critical error logs";
            this.btnRefresh_langpack.InfoImage = "";
            this.btnRefresh_langpack.InfoTitle = "Log Window";
            this.btnRefresh_langpack.Name = "btnRefresh_langpack";
            this.btnRefresh_langpack.UseVisualStyleBackColor = true;
            this.btnRefresh_langpack.Click += new System.EventHandler(this.btnRefresh_langpack_Click);
            // 
            // iListBox1
            // 
            resources.ApplyResources(this.iListBox1, "iListBox1");
            this.iListBox1.BackColor = System.Drawing.Color.White;
            this.iListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.iListBox1.Instrument = null;
            this.iListBox1.ItemContextMenu = this.contextMenuStrip1;
            this.iListBox1.Name = "iListBox1";
            // 
            // tabPanel5
            // 
            this.tabPanel5.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel5.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel5.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel5.Caption = "";
            this.tabPanel5.Controls.Add(this.btnStop);
            this.tabPanel5.Controls.Add(this.btnVerify);
            this.tabPanel5.Controls.Add(this.btnLoad);
            this.tabPanel5.Controls.Add(this.btnClear);
            this.tabPanel5.Controls.Add(this.btnAdd);
            resources.ApplyResources(this.tabPanel5, "tabPanel5");
            this.tabPanel5.Name = "tabPanel5";
            this.tabPanel5.Opacity = 255;
            this.tabPanel5.Speed = 1;
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.filename = null;
            this.btnStop.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStop.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStop.folder = null;
            this.btnStop.img = ((System.Drawing.Image)(resources.GetObject("btnStop.img")));
            this.btnStop.img_back = null;
            this.btnStop.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnStop.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnStop.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnStop.InfoComment = "Watch the last and critical error logs";
            this.btnStop.InfoImage = "";
            this.btnStop.InfoTitle = "Log Window";
            this.btnStop.Name = "btnStop";
            this.btnStop.Tag = "";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnVerify
            // 
            this.btnVerify.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnVerify, "btnVerify");
            this.btnVerify.filename = null;
            this.btnVerify.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnVerify.FlatAppearance.BorderSize = 0;
            this.btnVerify.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnVerify.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnVerify.folder = null;
            this.btnVerify.img = ((System.Drawing.Image)(resources.GetObject("btnVerify.img")));
            this.btnVerify.img_back = null;
            this.btnVerify.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnVerify.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnVerify.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnVerify.InfoComment = "Watch the last and critical error logs";
            this.btnVerify.InfoImage = "";
            this.btnVerify.InfoTitle = "Log Window";
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.UseVisualStyleBackColor = true;
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.filename = null;
            this.btnLoad.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLoad.FlatAppearance.BorderSize = 0;
            this.btnLoad.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLoad.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnLoad.folder = null;
            this.btnLoad.img = ((System.Drawing.Image)(resources.GetObject("btnLoad.img")));
            this.btnLoad.img_back = null;
            this.btnLoad.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnLoad.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnLoad.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnLoad.InfoComment = "Watch the last and critical error logs";
            this.btnLoad.InfoImage = "";
            this.btnLoad.InfoTitle = "Log Window";
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Tag = "Load";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.filename = null;
            this.btnClear.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClear.folder = null;
            this.btnClear.img = ((System.Drawing.Image)(resources.GetObject("btnClear.img")));
            this.btnClear.img_back = null;
            this.btnClear.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnClear.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnClear.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnClear.InfoComment = "Watch the last and critical error logs";
            this.btnClear.InfoImage = "";
            this.btnClear.InfoTitle = "Log Window";
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.filename = null;
            this.btnAdd.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnAdd.folder = null;
            this.btnAdd.img = ((System.Drawing.Image)(resources.GetObject("btnAdd.img")));
            this.btnAdd.img_back = null;
            this.btnAdd.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnAdd.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnAdd.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnAdd.InfoComment = "You can modify and create new parameters for tha main software of the company.";
            this.btnAdd.InfoImage = "diagram.png";
            this.btnAdd.InfoTitle = "Set the main parameters";
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // tabPanel4
            // 
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.Caption = "";
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Speed = 1;
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.Caption = "";
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Speed = 1;
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.Caption = "";
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Speed = 1;
            // 
            // IapcInstrument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "IapcInstrument";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IapcInstrument_FormClosing);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.lblVersion.ResumeLayout(false);
            this.tabPanel9.ResumeLayout(false);
            this.tabPanel5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
