/*
 * Services a DPC-type instrument through its iInstrument connection, with one tab page per ribbon
 * tab: firmware upgrade from local HEX packs, language package download, HMI image download, model
 * and manufacturing-date editing, and a diagnostics readout. On load, flags in the
 * ServicePack\DPC\Profile file decide which tabs are removed, and the remaining tabs are filled
 * from folders under the application's startup path. Most handlers run on the UI thread and wait
 * through serial traffic and Sleep pauses. Only the image download runs on its own thread; it
 * posts item status changes back through Invoke and ends by invoking aStop. Several handlers cast
 * the instrument to iDPC and use FwVersion to build version folder names of the form MM_mm.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Drawing;
using System.Runtime.InteropServices;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// DPC界面分区
    /// 1）适配器的软件版本：软件版本；日期；可刷机的非语言固件版本号/型号；刷机按钮；语言包下载；
    /// 2）对于数字仪器：主机信息：基本信息；日期等仪器出厂设置；语言（支持的语言包数目）
    ///复合仪器等
    /// 3）适配器：HMI界面的图片更新：支持添加多张图片，查看属性、添加、清空文件列表并更新；
    /// </summary>
    public partial class IdpcInstrument : Form
    {
        /// <summary>
        /// 115200波特率下，刷机固件的速度最快
        /// </summary>
        int BaudrateLoading = 115200;

        /// <summary>
        /// Set once a Load press gets past HMI initialization, whether InitialzieHMI succeeded or
        /// the user chose to continue, so later loads skip initialization.
        /// </summary>
        bool bInitialzeiHMI = false;

        /// <summary>
        /// 图片下载进度
        /// </summary>
        Thread t = null;

        /// <summary>
        /// Connection passed to the constructor and shared by every handler and by the image list
        /// box; it is cast to iDPC wherever DPC-only commands are needed.
        /// </summary>
        iInstrument instrument = null;

        /// <summary>
        /// 图片列表
        /// </summary>
        List<XTerminal.Main.ListBox.iListBoxItem> items = new List<XTerminal.Main.ListBox.iListBoxItem>();

        public IdpcInstrument(iInstrument m)
        {
            InitializeComponent();
            // The tab control's position and height are changed in code after the designer layout
            // has been applied, so these values override whatever the designer set.
            tabControl1.Top = 116;
            tabControl1.Height += 30;
            instrument = m;
            this.iListBox1.Instrument = m;
            // Clear and Load stay disabled until files enter the list, either through the Add
            // dialog or through LoadImages.
            btnClear.Enabled = btnLoad.Enabled = false;
        }

        private void ribbon1_ActiveTabChanged(object sender, EventArgs e)
        {
            // Ribbon tabs and tab pages sit at matching positions because IdpcInstrument_Load
            // removes each hidden feature from both collections together, so the ribbon tab index
            // selects the matching page.
            this.tabControl1.SelectedIndex = this.ribbon1.ActiveTab.Index;
        }

        private void rbtnAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = true;
            // The dialog offers only bmp, jpg and png images and hzk or dzk font files.
            fd.Filter = "Image & Font files(Bmp,Jpg,Png,Hzk,Dzk)|*.bmp;*.jpg;*.png;*.hzk;*.dzk";
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // Several files can be picked at once. All of them are appended to the list, and
                // Clear and Load are enabled.
                iListBox1.AddFiles(fd.FileNames);
                btnClear.Enabled = btnLoad.Enabled = true;
            }
        }

        /// <summary>
        /// The button's Tag holds its mode, "Load" or "Stop", so the same button both starts and
        /// cancels the download.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            string TagName = this.btnLoad.Tag.ToString();
            if (TagName == "Load")
            {
                // There is nothing to send when the list box holds no child controls.
                if (this.iListBox1.Controls.Count == 0) return;

                //初始化HMI模块
                if (!bInitialzeiHMI)
                {
                    // If initialization fails, the user can cancel or go on without it.
                    if (!instrument.InitialzieHMI())
                    {
                        if (MessageBox.Show("Initialize HMI Module failed. Continue?", string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }
                bInitialzeiHMI = true;

                this.btnLoad.Text = "Stop";
                this.btnLoad.Tag = "Stop";
                this.btnLoad.Image = global::XTerminal.Properties.Resources.Stop2;
                this.btnAdd.Enabled = this.btnClear.Enabled = false;
                // The worker thread iterates this snapshot, not the list box, so files added or
                // cleared afterwards do not change a running download. Every item is reset to
                // Ready first.
                this.items.Clear();
                this.items.AddRange(this.iListBox1.Items);
                for (int i = 0; i < this.items.Count; i++)
                {
                    this.items[i].Status = iListBoxItemStatus.Ready;
                }

                // The download runs off the UI thread so the Stop button can still be pressed.
                t = new Thread(aDownload);
                t.Start();
            }
            else if (TagName == "Stop")
            {
                aStop();
            }
        }

        /// <summary>
        /// Ends a download and puts the buttons back in Load mode. It is called from the Stop
        /// button and, through Invoke, at the end of aDownload, by which point t is already null.
        /// </summary>
        private void aStop()
        {
            if (t != null)
            {
                try
                {
                    try
                    {
                        // Exceptions from aborting are swallowed, and the finally block runs
                        // either way.
                        t.Abort();
                    }
                    catch { }
                }
                finally
                {
                    t = null;
                    // Only the first item still in Loading or Verifying is marked Stoped. Items
                    // that never started keep Ready, and finished ones keep Loaded.
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        if (this.items[i].Status == iListBoxItemStatus.Loading || this.items[i].Status == iListBoxItemStatus.Verifying)
                        {
                            //最后一个Loading状态的设为Stoped
                            this.items[i].Status = iListBoxItemStatus.Stoped;
                            break;
                        }
                    }
                }
            }
            this.btnLoad.Text = "Load";
            this.btnLoad.Tag = "Load";
            this.btnLoad.Image = global::XTerminal.Properties.Resources.Load2;
            this.btnAdd.Enabled = this.btnClear.Enabled = true;
        }

        /// <summary>
        /// Worker thread body. It sends each snapshotted file in order, switches the instrument to
        /// BaudrateLoading for the transfer, and restores the previous rate afterwards.
        /// </summary>
        private void aDownload()
        {
            iInstrument ins = instrument;

            int nBulkLength = 1;
            // Bulk length comes from the Instrument/Bulks profile value. When that value is
            // missing or not an integer, TryParse leaves 0, so 1 is used instead.
            if (int.TryParse(new Profile().GetValue("Instrument", "Bulks"), out nBulkLength))
            {
                ins.BulkLength = nBulkLength;
            }
            else
            {
                ins.BulkLength = 1;
            }

            int baudRate = ins.BaudRate;
            // The port is reconfigured only when the rate differs, and a 500 ms pause follows
            // before the first transfer.
            if (ins.BaudRate != this.BaudrateLoading)
            {
                ins.BaudRate = this.BaudrateLoading;
                iSerialPort.Sleep(500);
            }
            for (int i = 0; i < this.items.Count; i++)
            {
                // Status changes touch list controls, so they are marshalled to the UI thread.
                // Invoke waits for the lambda, so i still holds the loop's current value when it
                // runs.
                this.Invoke(new MethodInvoker(() => this.items[i].Status = iListBoxItemStatus.Loading));
                ins.aLoadFile(this.items[i].FullName);
                // A fixed 2 s pause follows each file before it is marked Loaded; with three files
                // this adds 6 s to the total time.
                iSerialPort.Sleep(2000);
                this.Invoke(new MethodInvoker(() => this.items[i].Status = iListBoxItemStatus.Loaded));
            }
            ins.BaudRate = baudRate;
            // Clearing the thread reference tells aStop there is nothing left to abort, so it
            // only sets the buttons back to Load.
            this.t = null;
            // aStop changes ribbon buttons, so it must run on the UI thread.
            this.Invoke(new MethodInvoker(aStop));
        }

        /// <summary>
        /// Clearing the list box's controls leaves the items snapshot untouched; the snapshot is
        /// rebuilt on the next Load.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            iListBox1.Controls.Clear();
            btnClear.Enabled = btnLoad.Enabled = false;
        }

        /// <summary>
        /// 根据下载目录检测可用服务包有。
        /// 启动目录下，OS目录是否存在，存在，是否存在. hex文件
        /// </summary>
        /// <returns>
        /// 本地是否存在可用服务包存在
        /// </returns>
        private bool aLoadLocalPacks()
        {
            // Turns every .HEX file in ServicePack\DPC\OS into a radio button in the packs group
            // box. It returns false when the folder or the files are missing, which makes the Load
            // handler disable the firmware button.
            if (Directory.Exists(string.Format(@"{0}\ServicePack\DPC\OS", Application.StartupPath)))
            {
                string path = string.Format(@"{0}\ServicePack\DPC\OS", Application.StartupPath);

                string[] files = Directory.GetFiles(path, "*.HEX");
                if (files != null && files.Length > 0)
                {
                    List<RadioButton> rbtns = new List<RadioButton>();
                    for (int i = 0; i < files.Length; i++)
                    {
                        FileInfo fi = new FileInfo(files[i]);
                        string version = aGetDPCLocalFileVersion(files[i]);

                        RadioButton rb = new RadioButton();
                        rb.AutoSize = true;
                        // The caption is the file name without its extension, followed by the
                        // version read from the file. For example, Main.HEX with no version text
                        // found gives "Main  (Unknow)".
                        rb.Text = string.Format("{0}  ({1})", fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length), version);
                        // The full path kept in Tag is what btnLoadFirmware_Click passes to
                        // Upgrade.
                        rb.Tag = files[i];
                        rb.Left = 50 + 82 + 10;
                        // Buttons sit at x=142 and are stacked 50 pixels apart from y=35, so the
                        // third file appears at y=135.
                        rb.Top = 35 + 50 * i;
                        this.gBoxPacks.Controls.Add(rb);
                        rbtns.Add(rb);
                    }
                    //默认勾选了第一个
                    rbtns[0].Checked = true;
                    // Returns true after the first radio button has been checked, so a file is
                    // selected by default.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the checked pack, puts the instrument into ISP mode, closes its connection and
        /// runs Upgrade synchronously on the UI thread. The ribbon stays disabled and a notice
        /// stays shown until Upgrade returns.
        /// </summary>
        private void btnLoadFirmware_Click(object sender, EventArgs e)
        {
            iDPC dpc = instrument as iDPC;
            string firmwareFile = string.Empty;
            // Only radio buttons are checked; the notice label in the same group box is skipped.
            // firmwareFile stays empty if nothing is checked.
            for (int i = 0; i < this.gBoxPacks.Controls.Count; i++)
            {
                if (this.gBoxPacks.Controls[i] is RadioButton)
                {
                    if (((RadioButton)this.gBoxPacks.Controls[i]).Checked)
                    {
                        firmwareFile = this.gBoxPacks.Controls[i].Tag.ToString();
                        break;
                    }
                }
            }

            if (dpc.GoIspMode())
            {
                // The connection is closed before upgrading and reopened at the end if it is still
                // closed.
                dpc.Close();
                lblNotice.Visible = true;
                lblNotice.Text = "Upgrading firmware, be patient......\r\n\r\n" +
                    "(This process may take several minutes, please do not interrupt the upgrade process)";
                this.ribbon1.Enabled = false;
                iSerialPort.Sleep(1000);

                // Any FM\Log.txt left from a previous run is deleted after its attributes are
                // reset to Normal; a failed delete is ignored.
                string fileName = string.Format(@"{0}\FM\Log.txt", Application.StartupPath);
                if (System.IO.File.Exists(fileName))
                {
                    try
                    {
                        System.IO.File.SetAttributes(fileName, FileAttributes.Normal);
                        System.IO.File.Delete(fileName);
                    }
                    catch { }
                }

                // Both the success and the failure message are modal, so the notice and the
                // disabled ribbon stay until the user closes the message box.
                if (!dpc.Upgrade(firmwareFile))
                {
                    MessageBox.Show("Upgrading failed.");
                }
                else
                {
                    MessageBox.Show("Firmware upgrade complete, please restart the instrument manually and then download language package."
                        ,"Terminal",MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
                lblNotice.Visible = false;
                this.ribbon1.Enabled = true;

                // IsUpdated is cleared here, just as the refresh handlers clear it before calling
                // Update.
                dpc.IsUpdated = false;
                if (!dpc.IsOpen)
                {
                    dpc.Open();
                }
            }
            else
            {
                MessageBox.Show("Instrument reset failed, please try again!", "Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 由新固件最适合的语言包进行下载
        /// </summary>
        private bool ReloadLanguage()
        {
            // For each language the instrument reports, downloads the first .bin file in
            // Service\DPC\MM_mm whose LCID matches. Firmware 2.30 maps to folder 02_30.
            iDPC dpc = (instrument as iDPC);
            string[] files = null;
            string sPath = string.Format(@"{0}\Service\DPC\{1:D2}_{2:D2}", Application.StartupPath, dpc.FwVersion.Major, dpc.FwVersion.Minor);
            if (!Directory.Exists(sPath))
            {
                return false;
            }
            else
            {
                //获取语言列表
                files = Directory.GetFiles(sPath, "*.bin");
                // A missing folder or a folder without .bin files gives false.
                if (files == null || files.Length <= 0)
                {
                    return false;
                }
                else
                {
                    //逐条下载语言包
                    int[] lcids = dpc.GetLanguageList();
                    if (lcids != null && lcids.Length > 0)
                    {
                        for (int i = 0; i < lcids.Length; i++)
                        {
                            int lcid = lcids[i];
                            foreach (string file in files)
                            {
                                // LCIDs without a matching file are skipped. The first failed
                                // download returns false at once, and later languages are not
                                // sent.
                                if (lcid == dpc.GetLangFileLcid(file))
                                {
                                    if (!dpc.LoadLanguagePackage(file))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    // True is also returned when the instrument reports no languages.
                    return true;
                }
            }
        }

        /// <summary>
        /// 获取DPC本地文件的版本号
        /// 04 06 0F 74f80001 9A 44508175f80001280025002C005300
        /// 20 44005000432001710020005600320038000A000000000000
        /// AA
        /// 
        /// ASCII:
        /// DPC V2.89
        /// 先转换为字符串，再搜索"DPC V"对应Ascii字符"756080893520"，
        /// 然后从搜索位置中截取固定长度
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string aGetDPCLocalFileVersion(string fileName)
        {
            // Scans an Intel HEX file for the text "DPC V" and returns that text plus the five
            // characters after it, or "Unknow" when the text is absent.
            string keyWord = "DPC V";
            string keyWordHex = string.Empty;
            string DPCVersion = "Unknow";

            byte[] data = File.ReadAllBytes(fileName);
            string hexText = Encoding.ASCII.GetString(data).Replace("\r\n", string.Empty);

            string[] records = hexText.Split(':');

            StringBuilder dataHex = new StringBuilder();

            //去除数据长度、地址偏移、校验和等信息
            for (int i = 0; i < records.Length; i++)
            {
                // Splitting on ':' yields the record bodies. Each body has 8 hex digits of length,
                // address and type in front and 2 checksum digits at the end. Pieces of 10
                // characters or fewer carry no data and are dropped; the rest keep only their data
                // digits, joined into one string.
                if (records[i].Length > 10)
                {
                    dataHex.Append(records[i].Substring(8, records[i].Length - 10));
                }
            }

            for (int i = 0; i < keyWord.Length; i++)
            {
                // Each keyword character becomes two uppercase hex digits; for example, 'D' (68)
                // gives "44". The five-character keyword therefore becomes 10 digits, which are
                // searched for in the joined data.
                keyWordHex += Convert.ToString((short)keyWord[i], 16).ToUpper().PadLeft(2, '0');
            }

            int index = dataHex.ToString().IndexOf(keyWordHex);

            if (index != -1)
            {
                // 20 hex digits, covering the keyword plus 5 more characters, are taken, but only
                // when more digits remain beyond them.
                if (dataHex.Length > index + keyWordHex.Length + 10)
                {
                    DPCVersion = string.Empty;
                    string localVersion = dataHex.ToString().Substring(index, keyWordHex.Length + 10);
                    for (int i = 0; i < localVersion.Length / 2; i++)
                    {
                        // Each pair of hex digits is turned back into one character.
                        DPCVersion += ((char)Convert.ToInt16(localVersion.Substring(i * 2, 2), 16)).ToString();
                    }
                }
            }

            return DPCVersion;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Forces the tab control to repaint after the form is resized.
            this.tabControl1.Refresh();
        }

        /// <summary>
        /// 编辑机器型号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblModel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only DPC instruments can have their model edited; any other instrument is ignored.
            if (instrument is iDPC)
            {
                iDPC dpc = instrument as iDPC;
                InstrumentModelProperty p = new InstrumentModelProperty();
                p.aModel = dpc.Model;
                if (p.ShowDialog() == DialogResult.OK)
                {
                    // On success the instrument is re-read and the link shows the new model. On
                    // failure the old text stays.
                    if (!dpc.SetModel(p.aModel))
                    {
                        MessageBox.Show("Edit calibrator model failed.");
                    }
                    else
                    {
                        dpc.IsUpdated = false;
                        dpc.Update();
                        this.lblModel.Text = p.aModel;
                    }
                }
            }
        }

        /// <summary>
        /// 刷新仪器机器信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPropertyRefresh_Click(object sender, EventArgs e)
        {
            DateTime dt;
            iDPC dpc = instrument as iDPC;
            // IsUpdated is cleared before Update, and the model and manufacturing date are
            // re-read. The date shows as "???" when it cannot be read. IdpcInstrument_Load also
            // calls this handler with a null sender.
            dpc.IsUpdated = false;
            dpc.Update();
            this.lblModel.Text = dpc.Model;
            if (dpc.GetMFRDate(out dt))
            {
                this.lblMFGDate.Text = string.Format("{0:yyyy/MM/dd}", dt);
            }
            else
            {
                this.lblMFGDate.Text = "???";
            }
        }

        /// <summary>
        /// 立即显示HMI上的版本号信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowHMI_Click(object sender, EventArgs e)
        {
            // Saves the current baud rate, initializes the HMI and switches to 115200. It then
            // sends the show-version command twice with short pauses and finally restores the
            // saved rate.
            int savedBaudRate = instrument.BaudRate;
            instrument.InitialzieHMI();
            instrument.BaudRate = 115200;
            iSerialPort.Sleep(200);
            instrument.aShowVersion();
            iSerialPort.Sleep(100);
            instrument.aShowVersion();

            iSerialPort.Sleep(200);
            instrument.BaudRate = savedBaudRate;
        }

        /// <summary>
        /// 编辑仪器制造日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblMFGDate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DateTime dt;
            iDPC dpc = instrument as iDPC;
            // When the date cannot be read, the dialog starts from the current time.
            if (!dpc.GetMFRDate(out dt))
            {
                dt = DateTime.Now;
            }
            MFRDateProperty p = new MFRDateProperty();
            p.MFRDate = dt;
            if (p.ShowDialog() == DialogResult.OK)
            {
                if (dpc.SetMFRDate(p.MFRDate))
                {
                    this.lblMFGDate.Text = string.Format("{0:yyyy/MM/dd}", p.MFRDate);
                }
                else
                {
                    MessageBox.Show("Modify instrument's MFG-date faild.");
                }
            }
        }

        /// <summary>
        /// 加载图片前的预处理操作，加载图片库
        /// </summary>
        private void LoadImages()
        {
            // Adds every file in ServicePack\DPC\Images, then every file in its MM_mm subfolder
            // for the current firmware, such as Images\02_35 for 2.35. Subfolders are not
            // searched, so the version folder's files come only from the second pass.
            iDPC dpc = instrument as iDPC;
            string[] Files;
            if (Directory.Exists(string.Format(@"{0}\ServicePack\DPC\Images", Application.StartupPath)))
            {
                Files = Directory.GetFiles(string.Format(@"{0}\ServicePack\DPC\Images", Application.StartupPath), "*.*", SearchOption.TopDirectoryOnly);
                if (Files != null && Files.Length > 0)
                {
                    iListBox1.AddFiles(Files);
                    // Load and Clear are enabled as soon as either folder yields a file.
                    btnLoad.Enabled = btnClear.Enabled = true;
                }
            }

            string versionImageFolder = string.Format(@"{0}\ServicePack\DPC\Images\{1}",
                Application.StartupPath,
                string.Format("{0:D2}_{1:D2}", dpc.FwVersion.Major, dpc.FwVersion.Minor));
            if (Directory.Exists(versionImageFolder))
            {
                Files = Directory.GetFiles(versionImageFolder, "*.*", SearchOption.TopDirectoryOnly);
                if (Files != null && Files.Length > 0)
                {
                    iListBox1.AddFiles(Files);
                    btnLoad.Enabled = btnClear.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 加载本地语言包列表
        /// </summary>
        private void LoadLocalLanguage()
        {
            // Builds one radio button for each profile section whose Parent is "Language". The
            // Name value becomes the caption, and the List value, a comma-separated file list,
            // goes into the Tag that btnLanguageLoad_Click reads.
            Profile p = new Profile(string.Format(@"{0}\ServicePack\DPC\Profile", Application.StartupPath));
            List<string> sections = p.GetSectionNames();
            int j = 0;
            for (int i = 0; i < sections.Count; i++)
            {
                string parent = p.GetValue(sections[i], "Parent");
                if (parent == "Language")
                {
                    string sName = p.GetValue(sections[i], "Name");
                    string sList = p.GetValue(sections[i], "List");
                    RadioButton rBtn = new RadioButton();
                    rBtn.AutoSize = true;
                    rBtn.Left = 110;
                    // j counts only language sections, so the buttons sit at y=50, 90, 130 and so
                    // on, with no gaps for other sections.
                    rBtn.Top = 50 + 40 * j++;
                    rBtn.Text = sName;
                    rBtn.Tag = sList;
                    gboxLangList.Controls.Add(rBtn);
                }
            }

            // Checks the first radio button in the group box and skips the notice label. With no
            // language sections, nothing is checked.
            for (int i = 0; i < gboxLangList.Controls.Count; i++)
            {
                if (gboxLangList.Controls[i] is RadioButton)
                {
                    ((RadioButton)gboxLangList.Controls[i]).Checked = true;
                    return;
                }
            }
        }

        /// <summary>
        /// A null sender marks an internal call, from the Load handler or after a language
        /// download, and skips re-reading the instrument.
        /// </summary>
        private void btnLanguageRefresh_Click(object sender, EventArgs e)
        {
            iDPC dpc = instrument as iDPC;
            if (sender != null)
            {
                dpc.IsUpdated = false;
                dpc.Update();
                this.lblModel.Text = dpc.Model;
            }
            // The language list is read only from firmware 2.30 onward: 3.0 and 2.30 qualify, 2.29
            // does not, and for older firmware the text box is left unchanged.
            if (dpc.FwVersion.Major > 2 || (dpc.FwVersion.Major == 2 && dpc.FwVersion.Minor >= 30))
            {
                int[] lcids = dpc.GetLanguageList();
                string sNames = string.Empty;
                if (lcids != null)
                {
                    for (int i = 0; i < lcids.Length; i++)
                    {
                        bool found = false;
                        // Each LCID is looked up in dpcLangItmes, and one not listed there is
                        // shown by its hex value; for example, an unlisted 1033 would give
                        // "Unknow(0x0409)".
                        for (int j = 0; j < dpcLangItmes.Itmes.Length; j++)
                        {
                            if (lcids[i] == dpcLangItmes.Itmes[j].ID)
                            {
                                sNames = string.Format("{0}, {1}", sNames, dpcLangItmes.Itmes[j].Name);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            sNames = string.Format("{0}, Unknow(0x{1:X4})", sNames, lcids[i]);
                        }
                    }
                }
                // Every name was appended after ", ", so the leading separator is trimmed and ",
                // A, B" becomes "A, B". A null list leaves the box empty.
                sNames = sNames.TrimStart(new char[] { ' ', ',' });
                txtLangNames.Text = sNames;
            }
        }

        /// <summary>
        /// Downloads the package files listed by the checked language button, in list order, after
        /// pinging the instrument and formatting its language memory. Afterwards it sets the UI
        /// language to 1033, restarts the instrument and refreshes the list.
        /// </summary>
        private void btnLanguageLoad_Click(object sender, EventArgs e)
        {
            Log log = new Log();
            ribbon1.Enabled = false;
            iDPC dpc = instrument as iDPC;
            dpc.Update();
            this.lblModel.Text = dpc.Model;
            lblLangNotice.Visible = true;
            lblLangNotice.Text = "Loading language package, be patient......\r\n\r\n" +
                    "(This process may take several minutes, please do not interrupt the upgrade process)";

            log.WriteLine(Application.StartupPath);
            log.WriteLine("Model: " + dpc.Model);
            log.WriteLine("SerialNumber: " + dpc.SerialNumber);
            log.WriteLine("Firmware Version: " + dpc.FwVersion.Text);
            log.WriteLine("Hardware Version: " + dpc.HwVersion.Text);
            // A failed ping stops the handler before anything on the instrument changes.
            if (!dpc.Ping())
            {
                log.WriteLine("Ping calibrator failed.");
                MessageBox.Show("Connection failure, make sure the connection is correct and the unit is turned on.  ",
                    "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ribbon1.Enabled = true;
                lblLangNotice.Visible = false;
                return;
            }

            log.WriteLine("Ping calibrator okay.");

            // Formatting has to succeed before any file is sent.
            if (!dpc.FormatLanguage())
            {
                log.WriteLine("Format language memory failed.");
                MessageBox.Show("The language list initialization failed, please restart the instrument and try again.");
                this.Enabled = ribbon1.Enabled = true;
                lblLangNotice.Visible = false;
                return;
            }

            log.WriteLine("Format language memory okay.");
            // A 1 s pause separates the format from the first download.
            iSerialPort.Sleep(1000);

            //计算可下载的语言
            bool failed = false;
            for (int i = 0; i < gboxLangList.Controls.Count; i++)
            {
                if (gboxLangList.Controls[i] is RadioButton)
                {
                    if (((RadioButton)gboxLangList.Controls[i]).Checked)
                    {
                        // Spaces are removed before splitting, so "a.bin, b.bin" yields a.bin and
                        // b.bin, which are looked up in ServicePack\DPC\Language\MM_mm.
                        string sList = ((RadioButton)gboxLangList.Controls[i]).Tag.ToString().Replace(" ", string.Empty);
                        string[] fileNames = sList.Split(',');
                        for (int j = 0; j < fileNames.Length; j++)
                        {
                            lblLoadLangNote.Text = string.Format("Downloading language package({0}/{1})... ", j + 1, fileNames.Length);
                            string file = string.Format(@"{0}\ServicePack\DPC\Language\{1:D2}_{2:D2}\{3}",
                                Application.StartupPath, dpc.FwVersion.Major, dpc.FwVersion.Minor, fileNames[j]);
                            // A missing file is logged and skipped, but the progress label still
                            // counts it.
                            if (!File.Exists(file))
                            {
                                log.WriteLine(string.Format("Langeuage file does not exist:  {0}", file));
                                continue;
                            }

                            try
                            {
                                if (!dpc.LoadLanguagePackage(file))
                                {
                                    log.WriteLine(string.Format("Download file failed:    {0}", file));
                                    lblLoadLangNote.Text = "Language Package Downloading failed.";
                                    MessageBox.Show("Language Package Downloading failed.");
                                    // A failure, whether from the return value or from an
                                    // exception, stops the remaining files but still falls through
                                    // to the language reset and restart below.
                                    failed = true;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                log.WriteLine(string.Format("Downloading error: {0}", ex.Message));
                                lblLoadLangNote.Text = "Language Package Downloading failed.";
                                MessageBox.Show("Language Package Downloading failed.");
                                failed = true;
                                break;
                            }
                        }
                        // Only the first checked button is used.
                        break;
                    }
                }
            }
            // This runs whether or not downloads failed; "Done." is shown only when none did.
            dpc.SetMUILanguageByLcid(1033);//设为英文
            if (!failed)
                lblLoadLangNote.Text = "Done.";
            dpc.Restart();
            // Waits 5.5 s for the restart, then reads the language list again through the internal
            // refresh.
            iSerialPort.Sleep(5500);

            btnLanguageRefresh_Click(null, new EventArgs());
            ribbon1.Enabled = true;
            lblLangNotice.Visible = false;
        }

        private void btnDiagnostics_Click(object sender, EventArgs e)
        {
            // The button and ribbon stay disabled while the queries run on the UI thread.
            btnDiagnostics.Enabled = ribbon1.Enabled = false;
            lblDiagnostics.Text = "Reading instrument information(Do not exit the process)......";
            this.txtDiagnostics.Cursor = Cursors.WaitCursor;

            iDPC dpc = instrument as iDPC;
            this.txtDiagnostics.Clear();
            // Each query goes to address 255 with "\0" as the second argument, and the reply is
            // shown exactly as returned.
            this.txtDiagnostics.AppendText(string.Format("Model: {0}\r\n", dpc.SendCommand("255:R:OMODEL", "\0")));
            this.txtDiagnostics.AppendText(string.Format("Serial Number: {0}\r\n", dpc.SendCommand("255:R:OCODE", "\0")));
            this.txtDiagnostics.AppendText(string.Format("MFR Date: {0}\r\n", dpc.SendCommand("255:R:OMFGDATE", "\0")));
            this.txtDiagnostics.AppendText(string.Format("Language: {0}\r\n", dpc.SendCommand("255:R:OMULTILINGUAL", "\0")));
            this.txtDiagnostics.AppendText(string.Format("Firmware Version: {0}\r\n", dpc.SendCommand("255:R:VERSION", "\0")));
            string pmOnline = dpc.SendCommand("255:R:PMONLINE", "\0");
            this.txtDiagnostics.AppendText(string.Format("External Pressure Module: {0}\r\n", pmOnline));
            // Queries to address 129 are sent only when the PMONLINE reply contains TRUE in any
            // letter case, with 1 s pauses between them.
            if (pmOnline.ToUpper().Contains("TRUE"))
            {
                iSerialPort.Sleep(1000);
                this.txtDiagnostics.AppendText(string.Format("PM Serial Number: {0}\r\n", dpc.SendCommand("129:R:OTYPE", "\0",20)));
                iSerialPort.Sleep(1000);
                this.txtDiagnostics.AppendText(string.Format("PM Firmware Version: {0}\r\n", dpc.SendCommand("129:R:OVER", "\0",20)));
                iSerialPort.Sleep(1000);
                this.txtDiagnostics.AppendText(string.Format("PM Span: {0}\r\n", dpc.SendCommand("129:R:ORAN", "\0",20)));
                iSerialPort.Sleep(1000);
                this.txtDiagnostics.AppendText(string.Format("PM Pressure: {0}\r\n", dpc.SendCommand("129:R:MRMD", "\0",20)));
            }


            btnDiagnostics.Enabled = ribbon1.Enabled = true;
            lblDiagnostics.Text = "Ready.";
            this.txtDiagnostics.Cursor = Cursors.Default;
            MessageBox.Show("Information has been obtained, please copy the diagnostic information and send it to engineers.", "Telveria",
                MessageBoxButtons.OK,MessageBoxIcon.Information);
        }

        /// <summary>
        /// Profile opened by IdpcInstrument_Load to read the Service flags.
        /// </summary>
        Profile _Profile = null;


        /// <summary>
        /// Reads the Service flags Images, Language, Firmware and Property. A missing or unparsable
        /// value leaves its flag false, and an exception while opening the profile leaves all four
        /// false, so only the diagnostics tab remains.
        /// </summary>
        private void IdpcInstrument_Load(object sender, EventArgs e)
        {
            //加载可能加载是否可显示的标签
            bool bImage = false;
            bool bLanguage = false;
            bool bFirmware = false;
            bool bProperty = false;
            try
            {
                _Profile = new Profile(string.Format(@"{0}\ServicePack\DPC\Profile", Application.StartupPath));
                Boolean.TryParse(_Profile.GetValue("Service", "Images"), out bImage);
                Boolean.TryParse(_Profile.GetValue("Service", "Language"), out bLanguage);
                Boolean.TryParse(_Profile.GetValue("Service", "Firmware"), out bFirmware);
                Boolean.TryParse(_Profile.GetValue("Service", "Property"), out bProperty);
            }
            catch { }
            iDPC dpc = instrument as iDPC;
            
            if (!bImage)
            {
                // The ribbon tab and its page are removed together so that their positions stay
                // aligned for ribbon1_ActiveTabChanged.
                ribbon1.Tabs.Remove(this.tabImage);
                tabControl1.TabPages.Remove(this.tabPageImage);
            }
            else
            {
                LoadImages();
            }

            if (!bLanguage)
            {
                ribbon1.Tabs.Remove(this.tabLanguage);  
                tabControl1.TabPages.Remove(this.tabPageLanguage);
            }
            else
            {
                LoadLocalLanguage();
                // Below firmware 2.30 the language buttons and list are disabled, and both notice
                // labels show the aDpcLangSupportVersion resource text.
                if (dpc.FwVersion.Major > 2 || (dpc.FwVersion.Major == 2 && dpc.FwVersion.Minor >= 30))
                {
                    this.btnLanguageRefresh.Enabled = true;
                    this.btnLanguageLoad.Enabled = true;
                    btnLanguageRefresh_Click(null, new EventArgs());
                }
                else
                {
                    this.btnLanguageRefresh.Enabled = false;
                    this.btnLanguageLoad.Enabled = false;
                    this.gboxLangList.Enabled = false;
                    this.lblLoadLangNote.Text = this.lblLangNotice.Text = aResource.GetString("aDpcLangSupportVersion");
                }
            }

            if (!bFirmware)
            {
                ribbon1.Tabs.Remove(this.tabFirmware);
                tabControl1.TabPages.Remove(this.tabPageFirmware);
            }
            else
            {
                this.lblFirmwareVersion.Text = instrument.FwVersion.ToString();

                // Without a local pack the firmware button is disabled, and the red notice says
                // why.
                if (!aLoadLocalPacks())
                {
                    this.btnLoadFirmware.Enabled = false;
                    this.lblNotice.Visible = true;
                    this.lblNotice.Text = "Local service pack is not found or not available.";
                }
            }

            if (!bProperty)
            {
                ribbon1.Tabs.Remove(this.tabProperty);
                tabControl1.TabPages.Remove(this.tabPageProperty);
            }
            else
            {
                 btnPropertyRefresh_Click(null, new EventArgs());
            }

            // The diagnostics tab is never removed, so Tabs[0] exists even when every flag is
            // false.
            this.ribbon1.ActiveTab = this.ribbon1.Tabs[0];
            tabControl1.SelectedIndex = 0;
        }
    }
}
