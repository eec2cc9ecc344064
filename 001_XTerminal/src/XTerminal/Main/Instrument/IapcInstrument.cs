/*
 * Shows an APC calibrator's identity, finds a matching firmware image in the service pack folder,
 * and runs a full upgrade on a background thread. The constructor either adopts an instrument that
 * is already an iAPC, or builds and opens a new iAPC from the given port settings and marks the
 * session as manual. That manual flag decides three things: whether identity can come from the
 * backup data file, whether the port is closed when the form closes, and whether the file link is
 * re-enabled. _update fills the labels and stores the chosen image path in the file link's Tag,
 * which the load button and UpdateAll both read. UpdateAll flashes the firmware, waits for the
 * device, then sends language files, the HART library, an absolute-pressure unlock and a
 * low-pressure range correction. It reports through AppendLog and the progress bar on the UI
 * thread, and Stop closes the port and aborts that thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using XTerminal.Helper;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// One instance drives one instrument, held in instrument. The field t holds the only upgrade
    /// thread, and both FormClosing and the stop button check it before acting.
    /// </summary>
    public class IapcInstrument : Form
    {
        /// <summary>
        /// m is the instrument chosen elsewhere. If it is already an iAPC, it is used as is and its
        /// port is left as the caller set it. Any other type only supplies port settings for a new
        /// iAPC that this form opens and later closes.
        /// </summary>
        public IapcInstrument(iInstrument m)
        {
            InitializeComponent();
            // "Azure" has no case in SetStyle, so the default branch applies: form back color
            // 191,219,255 and base 215,227,242 with halo 254,209,94.
            this.SetStyle("Azure");

            btnStop.Visible = false;
            // The profile beside the executable is read later for Language/URL,
            // ServicePack/RepairTip, the Standard and DIWIN language lists, and Library/DDLib.
            this.Profile = new Profile(string.Format("{0}\\ServicePack\\APC\\Profile", Application.StartupPath));

            // The returned file is not kept here; _update and UpdateAll each call GetFile again.
            BackupDataFile.GetFile();

            // Only an instrument that arrives as an iAPC is handed to iListBox1; a new one built
            // below is not.
            if (m is iAPC)
            {
                this.instrument = m;
                this.iListBox1.Instrument = m;
            }
            else
            {
                // Set before _update runs, so the first refresh may take its values from the
                // backup data file when the device does not answer.
                IsManualUpdated = true;
                this.instrument = new iAPC(m.PortName, m.BaudRate, m.Parity, m.DataBits, m.StopBits);
                // If opening fails, load and refresh are disabled so no upgrade can start; the
                // form still opens and _update then finds no answer.
                if (!this.instrument.Open())
                {
                    btnUpgradeLoad.Enabled = btnUpgradeRefresh.Enabled = false;
                    string tip = aResource.GetString("message1");
                    // Fallback text used when the resource has no message1 entry; {0} receives the
                    // port name.
                    if (string.IsNullOrEmpty(tip)) tip = "Open {0} failed, please select a available port.";
                    MessageBox.Show(string.Format(tip, this.instrument.PortName), "Telveria/Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The file link becomes clickable only when this form's own port opened.
                    this.lblServicePackFileName.Enabled = true;
                }
            }

            // This runs even after a failed open, so the labels show either backup values or "???"
            // depending on the manual flag and the backup file.
            this._update(IsManualUpdated);
            // The two handlers below can be raised while UpdateAll runs on its own thread, which
            // is why both marshal to the UI thread.
            iAPC apc = this.instrument as iAPC;
            apc.OnUpdateStatusChanged += new OnUpdateStatusChangedEventHandler(apc_OnFirmwareUpdateStatusChanged);
            apc.OnWritingBufferProgressChanged += new OnUpdatingProgressChangedEventHandler(apc_OnUpdatingProgressChanged);
            // Replaces the field's initial value with the profile's Language/URL entry.
            urlLanguage = this.Profile.GetValue("Language", "URL");
        }
        /// <summary>
        /// Picks where identity comes from. apc.Update() is asked first, and answered is true only
        /// if it succeeds. In manual mode with no answer, values come from section "761" of the
        /// backup file, and only when SelectToUsed is set. When the device answers, values come
        /// from the live properties, in either mode. With no answer outside manual mode, every
        /// label becomes "???". With no answer in manual mode and no usable backup, the labels are
        /// left as they were.
        /// </summary>
        private void _update(bool isManual)
        {

            iAPC apc = this.instrument as iAPC;
            bool answered = false;
            if (apc != null)
                answered = apc.Update();
            if (isManual && !answered)
            {
                BackupDataFile bkFile = BackupDataFile.GetFile();
                if (bkFile != null && bkFile.SelectToUsed)
                {
                    this.lblServicePackFileName.Enabled = true;
                    // These keys are the ones UpdateAll writes before flashing a device found by
                    // the caller, so a device that no longer answers can still be matched by its
                    // last stored hardware version.
                    this.lblModel.Text = bkFile.GetValue("761", "MODEL");
                    this.lblSerialNumber.Text = bkFile.GetValue("761", "SN");
                    string swVersion = bkFile.GetValue("761", "SW");
                    string hwVersion = bkFile.GetValue("761", "HW");
                    this.lblFirmwareVersion.Text = swVersion;
                    this.lblHardwareVersion.Text = hwVersion;

                    string centerPath = string.Format("{0}\\ServicePack\\APC\\OS", Application.StartupPath);
                    if (Directory.Exists(centerPath))
                    {
                        // Every .BIN file in the OS folder is a candidate, and its firmware and
                        // hardware versions are read from the file itself by iAPC.
                        string[] files = Directory.GetFiles(centerPath, "*.BIN");
                        // An empty stored hardware version skips matching, so the image labels
                        // stay unchanged.
                        if (!string.IsNullOrEmpty(hwVersion))
                        {
                            foreach (string file in files)
                            {
                                FileInfo finfo = new FileInfo(file);
                                IVersion fVer = iAPC.GetLocalFirmwareVersion(file);
                                IVersion hVer = iAPC.GetLocalHardwareVersion(file);
                                // The backup holds only text, so the match here is a
                                // case-insensitive string comparison. The first file in GetFiles
                                // order that matches wins.
                                if (hwVersion.Equals(hVer.ToString(), StringComparison.OrdinalIgnoreCase))
                                {
                                    this.lblServicePackFileName.Text = finfo.Name;
                                    this.lblServicePackFileName.Tag = file;
                                    this.lblServicePackFwVersion.Text = fVer.Text;
                                    this.lblServicePackHwVersion.Text = hVer.Text;
                                    this.lblServicePackCreateTime.Text = finfo.LastWriteTime.ToString();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A live answer is used in both modes, so a manual session with a responding
                // device also takes this path.
                if (answered)
                {
                    this.lblServicePackFileName.Enabled = true;
                    this.lblModel.Text = apc.Model;
                    this.lblSerialNumber.Text = apc.SerialNumber;
                    this.lblFirmwareVersion.Text = apc.FwVersion.ToString();
                    // A null hardware version shows "Unknow", and the image search below is then
                    // skipped.
                    this.lblHardwareVersion.Text = apc.HwVersion == null ? "Unknow" : apc.HwVersion.ToString();
                    this.lblHMIModuleVersion.Text = apc.HMIVersion;

                    string centerPath = string.Format("{0}\\ServicePack\\APC\\OS", Application.StartupPath);
                    if (Directory.Exists(centerPath))
                    {
                        string[] files = Directory.GetFiles(centerPath, "*.BIN");
                        if (apc.HwVersion != null)
                        {
                            IVersion controllerHwVersion = apc.HwVersion;
                            float lowerRange = 0, upperRange = 0;
                            //高压模块范围特殊处理
                            if (apc.GetHighPressureModuleRange(out lowerRange, out upperRange))
                            {
                                if (upperRange < 1000)
                                {
                                    if (controllerHwVersion.Equals(new IVersion("APC-HP V03.04.03.04")) ||
                                        controllerHwVersion.Equals(new IVersion("APC-HP V03.04.03.02")))
                                    {
                                        //低压备份版本
                                        controllerHwVersion = new IVersion("APC-LP V03.04.03.02");
                                    }
                                    else if (controllerHwVersion.Equals(new IVersion("APC-HP V02.04.03.04")))
                                    {
                                        //低压备份版本
                                        controllerHwVersion = new IVersion("APC-LP V02.04.03.02");
                                    }
                                    else if (controllerHwVersion.Equals(new IVersion("APC-HP V02.03.03.04")))
                                    {
                                        //低压备份版本
                                        controllerHwVersion = new IVersion("APC-LP V02.03.03.02");
                                    }
                                }
                            }
                            // Stays false when no image's hardware version equals the
                            // controller's, which is the only case where the repair notice can
                            // appear.
                            bool FindServicePack = false;
                            foreach (string file in files)
                            {
                                FileInfo finfo = new FileInfo(file);
                                IVersion fVer = iAPC.GetLocalFirmwareVersion(file);
                                IVersion hVer = iAPC.GetLocalHardwareVersion(file);
                                // Comparison uses IVersion.Equals on the two version objects, not
                                // the display text as in the backup branch.
                                if (controllerHwVersion.Equals(hVer))
                                {
                                    this.lblServicePackFileName.Text = finfo.Name;
                                    this.lblServicePackFileName.Tag = file;
                                    this.lblServicePackFwVersion.Text = fVer.Text;
                                    this.lblServicePackHwVersion.Text = hVer.Text;
                                    this.lblServicePackCreateTime.Text = finfo.LastWriteTime.ToString();
                                    // Outside manual mode, an automatically matched image locks
                                    // the link so the user cannot swap it; in manual mode the link
                                    // stays enabled from above.
                                    if (!isManual) this.lblServicePackFileName.Enabled = false;
                                    FindServicePack = true;
                                    break;
                                }
                            }

                            bool RepairTip = false;
                            // The notice needs ServicePack/RepairTip to parse as true. A missing
                            // or unparseable value leaves RepairTip false and nothing is shown.
                            if (!FindServicePack && bool.TryParse(this.Profile.GetValue("ServicePack", "RepairTip"), out RepairTip) && RepairTip)
                            {
                                // Fixed notice, in Chinese, about the unit's older firmware.
                                System.Windows.Forms.MessageBox.Show("尊敬的用户朋友，您的这台Demo811压力校验仪的固件版本较老，建议您将该台校验仪尽快返回到我公司，我们将对该校验仪做全面的升级维护，并提供免费的检测、校准服务。\r\n地址：示例市示例区示例路1号。\r邮编：000000 \r电话：000-00000000 \r收货人：示例仪表有限公司客服部收。");
                            }
                        }
                    }
                }
                else
                {
                    // With no answer outside manual mode, both label groups are reset to "???" so
                    // values from an earlier refresh are not left showing.
                    this.lblModel.Text = this.lblSerialNumber.Text = this.lblFirmwareVersion.Text = this.lblHardwareVersion.Text = lblHMIModuleVersion.Text = "???";
                    this.lblServicePackFileName.Text = this.lblServicePackFwVersion.Text = this.lblServicePackHwVersion.Text = this.lblServicePackCreateTime.Text = "???";
                }
            }
        }
        /// <summary>
        /// Closing is refused while the upgrade thread is alive. Otherwise the port is closed only
        /// when this form opened it; an iAPC passed in stays open for its owner.
        /// </summary>
        void IapcInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (t != null && t.IsAlive)
            {
                MessageBox.Show("The thread is running , please stop it and try again.", "Telveria/Terminal", MessageBoxButtons.OK, MessageBoxIcon.Question);
                e.Cancel = true;
            }
            else if (this.IsManualUpdated) this.instrument.Close();
        }

        #region 样式设置
        /// <summary>
        /// Every selection reapplies "Azure", which SetStyle maps to its default branch.
        /// </summary>
        private void lB_Style_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetStyle("Azure");
        }
        /// <summary>
        /// Each named theme sets the form's back color and passes a base RGB and a halo color to
        /// SetBase. Any unlisted name, including "Azure", takes the default branch.
        /// </summary>
        public void SetStyle(string Name)
        {
            switch (Name)
            {
                case "Dark":
                    this.BackColor = System.Drawing.Color.FromArgb(88, 77, 69);
                    this.SetBase(87, 61, 53, System.Drawing.Color.FromArgb(200, 200, 200));
                    break;
                case "Nature":
                    this.BackColor = System.Drawing.Color.FromArgb(78, 127, 52);
                    this.SetBase(73, 118, 46, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                case "Dawn":
                    this.BackColor = System.Drawing.Color.FromArgb(177, 108, 45);
                    this.SetBase(172, 99, 39, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                case "Corn":
                    this.BackColor = System.Drawing.Color.FromArgb(230, 193, 106);
                    this.SetBase(225, 184, 100, System.Drawing.Color.FromArgb(191, 219, 255));
                    break;
                case "Chocolate":
                    this.BackColor = System.Drawing.Color.FromArgb(87, 54, 34);
                    this.SetBase(82, 45, 28, System.Drawing.Color.FromArgb(232, 80, 90));
                    break;
                case "Navy":
                    this.BackColor = System.Drawing.Color.FromArgb(88, 121, 169);
                    this.SetBase(84, 112, 163, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                case "Ice":
                    this.BackColor = System.Drawing.Color.FromArgb(235, 243, 236);
                    this.SetBase(228, 234, 230, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                case "Vanilla":
                    this.BackColor = System.Drawing.Color.FromArgb(233, 243, 213);
                    this.SetBase(228, 234, 207, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                case "Canela":
                    this.BackColor = System.Drawing.Color.FromArgb(235, 226, 197);
                    this.SetBase(228, 217, 191, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                case "Cake":
                    this.BackColor = System.Drawing.Color.FromArgb(235, 213, 197);
                    this.SetBase(228, 204, 198, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
                default:
                    this.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
                    this.SetBase(215, 227, 242, System.Drawing.Color.FromArgb(254, 209, 94));
                    break;
            }
        }
        /// <summary>
        /// Recolors only panel1's direct children whose runtime type is exactly one of the checked
        /// RibbonStyle types, because typeof equality skips subclasses. All colors are offsets from
        /// the base. With the default 215,227,242, the tab strip's base becomes 219,230,245, and
        /// the strip and switcher backs become 191,219,254.
        /// </summary>
        public void SetBase(int R, int G, int B, Color HaloColor)
        {
            // Paired with ResumeLayout(false) at the end, so the many property changes do not
            // trigger layout one by one.
            this.SuspendLayout();

            foreach (Control ctrl in panel1.Controls)
            {
                if (typeof(RibbonStyle.TabStrip) == ctrl.GetType())//判断操作面板区域
                {
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)ctrl).Renderer).HaloColor = HaloColor;
                    ((RibbonStyle.TabStripProfessionalRenderer)((RibbonStyle.TabStrip)ctrl).Renderer).BaseColor = Color.FromArgb(R + 4, G + 3, B + 3);
                    for (int i = 0; i < ((RibbonStyle.TabStrip)ctrl).Items.Count; i++)
                    {
                        RibbonStyle.Tab tab = (RibbonStyle.Tab)((RibbonStyle.TabStrip)ctrl).Items[i];


                        // Brightness is the HSL lightness, so a dark base gets lighter text and a
                        // light base darker text. For Dark, 87,61,53 gives (87+53)/2/255 ≈ 0.27,
                        // so text is 163,132,119. For Corn, 225,184,100 gives ≈ 0.64, so text is
                        // 129,93,14. Color.FromArgb throws when a component leaves 0..255, and the
                        // catch then uses near-white or near-black. For example, base 200,0,0 has
                        // brightness ≈ 0.39, R+76 = 276 throws, and the text becomes 250,250,250.
                        if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                        {
                            try
                            {
                                tab.ForeColor = System.Drawing.Color.FromArgb(R + 76, G + 71, B + 66);
                            }
                            catch (Exception)
                            {
                                tab.ForeColor = System.Drawing.Color.FromArgb(250, 250, 250);
                            }
                        }
                        else
                        {
                            try
                            {
                                tab.ForeColor = System.Drawing.Color.FromArgb(R - 96, G - 91, B - 86);

                            }
                            catch (Exception)
                            {
                                tab.ForeColor = System.Drawing.Color.FromArgb(10, 10, 10);
                            }
                        }
                    }
                    // This call is outside a try, so it needs R ≥ 24, G ≥ 8 and B ≤ 243 to stay in
                    // range; every theme in SetStyle meets that.
                    ctrl.BackColor = System.Drawing.Color.FromArgb(R - 24, G - 8, B + 12);
                }
                // The switcher is walked three levels down, TabStripPage to TabPanel to
                // RibbonButton, with the same exact-type test at each level.
                if (typeof(RibbonStyle.TabPageSwitcher) == ctrl.GetType())
                {
                    ctrl.BackColor = System.Drawing.Color.FromArgb(R - 24, G - 8, B + 12);
                    foreach (Control ctrl2 in ctrl.Controls)
                    {
                        if (typeof(RibbonStyle.TabStripPage) == ctrl2.GetType())
                        {
                            ((RibbonStyle.TabStripPage)ctrl2).BaseColor = Color.FromArgb(R, G, B);
                            ((RibbonStyle.TabStripPage)ctrl2).BaseColorOn = Color.FromArgb(R, G, B);
                            foreach (Control ctrl3 in ctrl2.Controls)
                            {
                                if (typeof(RibbonStyle.TabPanel) == ctrl3.GetType())
                                {
                                    // Panels use the same light-or-dark text rule as the tabs, and
                                    // after it their base color and a highlighted color of R+16,
                                    // G+11, B+6.
                                    if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                    {
                                        try
                                        {
                                            ctrl3.ForeColor = System.Drawing.Color.FromArgb(R + 76, G + 71, B + 66);
                                        }
                                        catch (Exception)
                                        {
                                            ctrl3.ForeColor = System.Drawing.Color.FromArgb(250, 250, 250);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            ctrl3.ForeColor = System.Drawing.Color.FromArgb(R - 96, G - 91, B - 86);
                                        }
                                        catch (Exception)
                                        {
                                            ctrl3.ForeColor = System.Drawing.Color.FromArgb(10, 10, 10);
                                        }
                                    }
                                    ((RibbonStyle.TabPanel)ctrl3).BaseColor = Color.FromArgb(R, G, B);
                                    ((RibbonStyle.TabPanel)ctrl3).BaseColorOn = Color.FromArgb(R + 16, G + 11, B + 6);
                                    // Buttons take the base as their info color, then text color
                                    // by the same brightness rule and fallbacks.
                                    foreach (Control ctrl4 in ctrl3.Controls)
                                    {
                                        if (typeof(RibbonStyle.RibbonButton) == ctrl4.GetType())
                                        {
                                            ((RibbonStyle.RibbonButton)ctrl4).InfoColor = Color.FromArgb(R, G, B);

                                            RibbonStyle.RibbonButton btn = (RibbonStyle.RibbonButton)ctrl4;
                                            if (Color.FromArgb(R, G, B).GetBrightness() < 0.5)
                                            {
                                                try
                                                {
                                                    btn.ForeColor = System.Drawing.Color.FromArgb(R + 76, G + 71, B + 66);
                                                }
                                                catch (Exception)
                                                {
                                                    btn.ForeColor = System.Drawing.Color.FromArgb(250, 250, 250);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    btn.ForeColor = System.Drawing.Color.FromArgb(R - 96, G - 91, B - 86);
                                                }
                                                catch (Exception)
                                                {
                                                    btn.ForeColor = System.Drawing.Color.FromArgb(10, 10, 10);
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
            // false skips an immediate layout pass, since only colors changed.
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The Tag holds the image path set by _update or the file dialog. The designer starts it
        /// as "???", so File.Exists fails and a warning is shown until an image is chosen. On
        /// success the controls that could change the image or start another run are locked, the
        /// stop button takes the load button's place, and UpdateAll starts on a new thread.
        /// </summary>
        private void btnUpgradeLoad_Click(object sender, EventArgs e)
        {
            string filename = this.lblServicePackFileName.Tag.ToString();
            if (!File.Exists(filename))
            {
                MessageBox.Show(aResource.GetString("Msg_Select_LocalFile"), "Telveria/Terminal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                this.lblModel.Enabled = false;
                this.btnUpgradeRefresh.Enabled = false;
                this.btnUpgradeLoad.Visible = false;
                this.btnUpgradeStop.Left = this.btnUpgradeLoad.Left;
                this.btnUpgradeStop.Visible = true;
                this.lblServicePackFileName.Enabled = false;

                t = new System.Threading.Thread(new ThreadStart(this.UpdateAll));
                t.Priority = System.Threading.ThreadPriority.AboveNormal;
                // A background thread does not keep the process alive after the last form closes.
                t.IsBackground = true;
                // UpdateAll reads its own thread's CurrentUICulture to choose the device language,
                // so it is copied from the UI thread here.
                t.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                t.Start();
            }
        }
        /// <summary>
        /// Confirmation is asked only while the thread is alive, and Cancel leaves the upgrade
        /// running. Otherwise the port is closed first, then after one second the thread is
        /// aborted. Any exception from these steps is swallowed, and t is cleared in finally so
        /// FormClosing and later clicks see no thread. The controls are then restored and an abort
        /// line is logged.
        /// </summary>
        private void btnUpgradeStop_Click(object sender, EventArgs e)
        {
            if (t != null && t.IsAlive)
            {
                if (MessageBox.Show(aResource.GetString("Msg_Stop_UpdatingProcess"), "Telveria/Terminal", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
                    return;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                try
                {
                    this.instrument.Close();
                    System.Threading.Thread.Sleep(1000);
                    if (t != null) t.Abort();
                }
                catch
                {
                }
            }
            finally
            {
                t = null;
            }

            this.lblModel.Enabled = true;
            this.btnUpgradeRefresh.Enabled = true;
            this.btnUpgradeStop.Visible = false;
            this.btnUpgradeLoad.Visible = true;
            // The link is re-enabled only in manual mode, matching the constructor and UpdateAll's
            // restore step.
            if (this.IsManualUpdated) this.lblServicePackFileName.Enabled = true;
            this.Cursor = Cursors.Default;


            // Stop runs on the UI thread, so the log box is written directly rather than through
            // AppendLog.
            this.txtUpgradingLog.AppendText(string.Format(">> {0}\r\n", aResource.GetString("UpgradeLog_Abort")));
            Log.GetLog().WriteLine("Upgrade Abort");
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Forwards each status message from the instrument as a "&gt;&gt; " log line, through
        /// AppendLog so calls from the upgrade thread reach the UI thread.
        /// </summary>
        void apc_OnFirmwareUpdateStatusChanged(object sender, string message)
        {
            this.AppendLog(string.Format(">> {0}\r\n", message));
        }
        /// <summary>
        /// Appends to the log box on the UI thread: the upgrade runs on its own thread, and under
        /// mono a text box scrolled from another thread waits forever for its redraw.
        /// </summary>
        void AppendLog(string text)
        {
            if (this.InvokeRequired)
                this.Invoke(new Action<string>(this.txtUpgradingLog.AppendText), text);
            else
                this.txtUpgradingLog.AppendText(text);
        }
        /// <summary>
        /// BeginInvoke posts the update without waiting, so the upgrade thread is not held up by
        /// the UI. The cast truncates, so 57.9 shows as 57.
        /// </summary>
        void apc_OnUpdatingProgressChanged(object sender, float progress)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new OnUpdatingProgressChangedEventHandler(apc_OnUpdatingProgressChanged), new object[] { sender, progress });
            }
            else
            {
                this.progressBar1.Value = (int)progress;
            }
        }
        /// <summary>
        /// Routes language-upload progress into the same progress bar.
        /// </summary>
        void apc_OnLanguageUpdateProgressChanged(object sender, float progress)
        {
            this.apc_OnUpdatingProgressChanged(sender, progress);
        }
        /// <summary>
        /// Runs the whole upgrade in this order: log the identity; snapshot it to the backup file
        /// outside manual mode; flash the firmware; wait for the device and re-read it; refresh the
        /// labels; send language files; wait again; select the language; send the HART library;
        /// apply the serial-number unlock and the low-pressure range correction; log success; clear
        /// the backup. A failing step throws XException, which skips every later step and leaves
        /// the backup file as it was. Only XException is caught here, and the finally block runs in
        /// every case.
        /// </summary>
        void UpdateAll()
        {
            Log sysLog = null;
            BackupDataFile bkFile = BackupDataFile.GetFile();
            try
            {
                iAPC apc = this.instrument as iAPC;

                sysLog = Log.GetLog();
                sysLog.WriteLine("==============================================================================================");
                sysLog.WriteLine(Application.StartupPath);
                sysLog.WriteLine("Model: " + apc.Model);
                sysLog.WriteLine("SerialNumber: " + apc.SerialNumber);
                sysLog.WriteLine("Firmware Version: " + ((apc.FwVersion != null && apc.FwVersion.Text != null) ? apc.FwVersion.Text : "Unknow"));
                sysLog.WriteLine("Hardware Version: " + ((apc.HwVersion != null && apc.HwVersion.Text != null) ? apc.HwVersion.Text : "Unknow"));

                // Only a device handed in by the caller is snapshotted. The file is cleared first
                // so no keys from an older device remain. A manual session keeps the existing
                // backup, which it may be relying on.
                if (!IsManualUpdated)
                {
                    if (bkFile != null)
                    {
                        bkFile.Clear();
                        bkFile.SetValue("761", "MODEL", apc.Model);
                        bkFile.SetValue("761", "SN", apc.SerialNumber);
                        bkFile.SetValue("761", "SW", ((apc.FwVersion != null && apc.FwVersion.Text != null) ? apc.FwVersion.Text : "Unknow"));
                        bkFile.SetValue("761", "HW", ((apc.HwVersion != null && apc.HwVersion.Text != null) ? apc.HwVersion.Text : "Unknow"));
                        bkFile.SetValue("761", "DATETIME", DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
                    }
                }

                this.AppendLog("\r\n");
                // The same path that the load button checked with File.Exists before starting this
                // thread.
                string filename = this.lblServicePackFileName.Tag.ToString();

                if (!apc.LoadFirmware(filename))
                {
                    sysLog.WriteLine("Firmware load Failed");
                    throw new XException(aResource.GetString("Firmware_UpdateFailed"));
                }

                sysLog.WriteLine("Firmware load Success.");
                // The bar is reset to 0 before each stage. It is called directly from this thread,
                // and the handler marshals the call itself.
                this.apc_OnUpdatingProgressChanged(this, 0);
                this.AppendLog(string.Format(">> {0}\r\n", aResource.GetString("UpgradeLog_ReConnectCalibrator")));
                string s;
                // Polls every two seconds until GetFirmwareVersion succeeds. There is no count
                // limit, so the loop ends only when the device answers or Stop aborts the thread.
                while (true)
                {
                    if (apc.GetFirmwareVersion(out s))
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(2000);
                }
                // Re-reads identity, so FwVersion, HwVersion and HMIVersion used below describe
                // the newly flashed firmware.
                if (!apc.Update())
                {
                    sysLog.WriteLine("Intrument Update Information Failed");
                    throw new XException(aResource.GetString("Intrument_UpdateFailed"));
                }

                // Invoke waits for _update to finish on the UI thread before continuing. Passing
                // false means a matched image locks the link.
                if (this.InvokeRequired) this.Invoke(new Action<bool>(this._update), false); else this._update(false);
                this.AppendLog(string.Format(">> {0}\r\n", aResource.GetString("UpgradeLog_LoadLanguage")));

                // The folder name is the new firmware's major and minor as two digits each; for
                // example, major 5 and minor 3 give "05_03".
                string LANGPATH = String.Format("{0}\\ServicePack\\APC\\Language\\{1}", Application.StartupPath, string.Format("{0:D2}_{1:D2}", apc.FwVersion.Major, apc.FwVersion.Minor));
                // An HMI version containing "CST" uses Standard/List, and any other uses
                // DIWIN/List. Spaces are removed, then the value is split on commas, so "a.lng,
                // b.lng" gives two names. A trailing comma yields an empty name whose path is the
                // folder itself, which fails File.Exists below.
                string[] languageCollection = (apc.HMIVersion.Contains("CST") ? this.Profile.GetValue("Standard", "List") : this.Profile.GetValue("DIWIN", "List")).Replace(" ", string.Empty).Split(',');

                List<string> FilesList = new List<string>();
                // Every listed file must exist before any is sent, and the first missing one stops
                // the upgrade.
                for (int i = 0; i < languageCollection.Length; i++)
                {
                    string file = string.Format("{0}\\{1}", LANGPATH, languageCollection[i]);
                    if (!File.Exists(file))
                    {
                        sysLog.WriteLine("LanguageFile Missed");
                        throw new XException(aResource.GetString("LanguageFile_Missed"));
                    }
                    FilesList.Add(file);
                }
                // Unlike the firmware and HART steps, a failed language upload is only logged and
                // the upgrade goes on.
                if (apc.LoadLanguageFiles(FilesList))
                { sysLog.WriteLine("Load Language Success!"); }
                else sysLog.WriteLine("Load Language Failed!");


                this.apc_OnUpdatingProgressChanged(this, 0);
                this.AppendLog(string.Format(">> {0}\r\n", aResource.GetString("UpgradeLog_ReConnectCalibrator")));
                while (true)
                {
                    if (apc.GetFirmwareVersion(out s))
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(2000);
                }

                // Only zh-CHS and zh-CN select Chinese; every other culture, including other
                // Chinese cultures, selects English.
                if (Thread.CurrentThread.CurrentUICulture.Name.Equals("zh-CHS", StringComparison.OrdinalIgnoreCase) || Thread.CurrentThread.CurrentUICulture.Name.Equals("zh-CN", StringComparison.OrdinalIgnoreCase))
                    apc.SetLanguageSelectedID((int)LanguagePackHelper.LanguageCategory.Chinese);
                else
                    apc.SetLanguageSelectedID((int)LanguagePackHelper.LanguageCategory.English);

                this.apc_OnUpdatingProgressChanged(this, 0);
                this.AppendLog(string.Format(">> {0}\r\n", aResource.GetString("UpgradeLog_LoadHARTDD")));
                // The library file name comes from the profile's Library/DDLib entry. A failed
                // load stops the upgrade before the unlock and range steps.
                string ddfile = String.Format("{0}\\ServicePack\\APC\\Library\\{1}", Application.StartupPath, this.Profile.GetValue("Library", "DDLib"));
                if (apc.LoadHartLibrary(ddfile))
                {
                    this.AppendLog(string.Format(">> {0}\r\n", aResource.GetString("UpgradeLog_LoadHARTDD_Success")));
                    sysLog.WriteLine(" Load HARTDD Success!");
                }
                else
                {
                    sysLog.WriteLine(" Load HARTDD Failed!");
                    throw new XException(aResource.GetString("LoadHARTDD_Failed"));
                }


                // XA is a file listing serial numbers, one per line. A line matches when, with
                // spaces, CR and LF removed, it equals the trimmed serial ignoring case, so " ab
                // 12 " matches "AB12". The first match enables the absolute pressure type, and
                // failure to enable stops the upgrade. A missing file or no match skips this step.
                string xaPath = String.Format("{0}\\ServicePack\\APC\\XA", Application.StartupPath);
                if (File.Exists(xaPath))
                {
                    string[] serialNums = File.ReadAllLines(xaPath);
                    if (serialNums != null && serialNums.Length > 0)
                    {
                        for (int i = 0; i < serialNums.Length; i++)
                        {
                            if (apc.SerialNumber.Trim().Equals(serialNums[i].Replace(" ", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty), StringComparison.InvariantCultureIgnoreCase))
                            {
                                if (!apc.SetAbsEnabled(true))
                                {
                                    sysLog.WriteLine("Unlock Abs Pressure Type Failed!");
                                    throw new XException(aResource.GetString("Unlock_AbsPressureType_Failed"));
                                }
                                this.AppendLog(string.Format(">> {0}\r\n", aResource.GetString("UpgradeLog_Unlock_AbsPressureType_Success")));
                                sysLog.WriteLine("Unlock Abs Pressure Type Success!");
                                break;
                            }
                        }
                    }
                }

                // Runs only for firmware text starting "APC V05." and a non-null hardware version
                // starting "APC-LP"; all other devices skip the range step.
                if (!string.IsNullOrEmpty(apc.FwVersion.Text) && apc.FwVersion.Text.StartsWith("APC V05.") &&
                    apc.HwVersion != null && !string.IsNullOrEmpty(apc.HwVersion.Text) && apc.HwVersion.Text.StartsWith("APC-LP"))
                {
                    bool rangeChanged = false;
                    // s is reused here for the module's serial number, which is only logged.
                    apc.GetLowPressureModuleDeviceSN(out s);
                    sysLog.WriteLine(string.Format("Start get low pressure module info: {0}", s));
                    float bottom = 0, ceiling = 0;
                    string unit = string.Empty, Category = string.Empty;
                    // The lower limit of the module's inner range is capped so the range reaches
                    // down far enough. Category "A" or "1" is capped at 5 kPa, 0.05 bar or 1.2
                    // psi. Any other category is capped at -95 kPa, -0.95 bar or -13.5 psi. For
                    // example, bottom 10 kPa with category A becomes 5. Units other than these
                    // three are left alone. rangeChanged marks that a write is needed.
                    if (apc.GetLowPressureModuleInnerRange(out bottom, out ceiling, out unit, out Category))
                    {
                        sysLog.WriteLine(string.Format("({0} ～ {1}){2} {3}", bottom, ceiling, unit, Category));
                        if (unit.Equals("kPa", StringComparison.OrdinalIgnoreCase))
                        {
                            if (Category.Equals("A", StringComparison.OrdinalIgnoreCase) || Category.Equals("1"))
                            {
                                if (bottom > 5)
                                {
                                    bottom = 5;
                                    rangeChanged = true;
                                }
                            }
                            else
                            {
                                if (bottom > -95)
                                {
                                    bottom = -95;
                                    rangeChanged = true;
                                }
                            }
                        }
                        else if (unit.Equals("bar", StringComparison.OrdinalIgnoreCase))
                        {
                            if (Category.Equals("A", StringComparison.OrdinalIgnoreCase) || Category.Equals("1"))
                            {
                                if (bottom > 0.05F)
                                {
                                    bottom = 0.05F;
                                    rangeChanged = true;
                                }
                            }
                            else
                            {
                                if (bottom > -0.95F)
                                {
                                    bottom = -0.95F;
                                    rangeChanged = true;
                                }
                            }
                        }
                        else if (unit.Equals("psi", StringComparison.OrdinalIgnoreCase))
                        {
                            if (Category.Equals("A", StringComparison.OrdinalIgnoreCase) || Category.Equals("1"))
                            {
                                if (bottom > 1.2F)
                                {
                                    bottom = 1.2F;
                                    rangeChanged = true;
                                }
                            }
                            else
                            {
                                // A bottom already at or below the cap, such as -14.5 psi in a
                                // non-A category, is kept, and rangeChanged stays false, so
                                // nothing is written.
                                if (bottom > -13.5F)
                                {
                                    bottom = -13.5F;
                                    rangeChanged = true;
                                }
                            }
                        }

                        // The range is written only when a cap was applied and the switch to IPM
                        // baud rate 1 succeeds. After that, baud rate 0 and a restart follow
                        // whether or not the write succeeded, and a failed write leaves no log
                        // line.
                        if (rangeChanged && apc.ChangeIPMBaudrate(1))
                        {
                            if (apc.SetLowRessureModuleRange(bottom, ceiling, unit))
                            {
                                sysLog.WriteLine(string.Format("Modified to: ({0} ～ {1}){2}", bottom, ceiling, unit));
                            }
                            apc.ChangeIPMBaudrate(0);
                            apc.Restart();
                        }
                    }
                }

                this.apc_OnUpdatingProgressChanged(this, 0);
                this.AppendLog(string.Format(">> {0}\r\n", aResource.GetString("UpgradeLog_Firmware_UpdateSuccess")));
                sysLog.WriteLine("Firmware Update Success!");

                // The snapshot is cleared only after every step succeeded, so after a failed run a
                // manual session can still match the device from it.
                if (bkFile != null)
                {
                    bkFile.Clear();
                }
            }
            catch (XException ex)
            {
                // The message goes to both the on-screen log and the system log; if the failure
                // came before the log was obtained, only the screen shows it.
                this.AppendLog(string.Format(">> {0}\r\n", ex.Message));
                if (sysLog != null) sysLog.WriteLine(ex.Message);
            }
            finally
            {
                // BeginInvoke: Stop's Abort waits for this block to end, so it must not wait for
                // the UI thread.
                MethodInvoker restore = delegate
                {
                    this.btnUpgradeLoad.Visible = true;
                    this.btnUpgradeStop.Visible = false;
                    this.btnUpgradeRefresh.Enabled = true;
                    if (this.IsManualUpdated) this.lblServicePackFileName.Enabled = true;
                    progressBar1.Value = 0;
                };
                // restore puts the load button back, re-enables refresh, re-enables the link only
                // in manual mode, and empties the progress bar.
                if (this.InvokeRequired) this.BeginInvoke(restore); else restore();
                // Reopens the port if it is closed, for example after Stop closed it, so the form
                // can still talk to the device afterwards.
                if (!instrument.IsOpen) instrument.Open();
                if (sysLog != null) sysLog.WriteLine("**********************************************************************************************");
            }
        }

        /// <summary>
        /// Lets the user choose an image by hand. The dialog starts in ServicePack\APC, or in the
        /// folder of the image currently in the link's Tag if that file exists. On OK, the Tag and
        /// the three image labels are replaced with the new file's path and its versions read from
        /// the file. This date comes from CreationTime, while _update shows LastWriteTime.
        /// </summary>
        private void lblUpgradeLocalFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = string.Format("{0}\\ServicePack\\APC", Application.StartupPath);
            if (((Control)sender).Tag != null)
            {
                string filename = ((Control)sender).Tag.ToString();
                if (File.Exists(filename))
                {
                    dialog.InitialDirectory = new FileInfo(filename).DirectoryName;
                }
            }
            dialog.Filter = "Binary File(*.bin)|*.bin";
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filename = dialog.FileName;
                FileInfo finfo = new FileInfo(filename);

                this.lblServicePackFileName.Text = finfo.Name;
                this.lblServicePackFileName.Tag = filename;
                IVersion fVer = iAPC.GetLocalFirmwareVersion(filename);
                IVersion hVer = iAPC.GetLocalHardwareVersion(filename);
                this.lblServicePackFwVersion.Text = fVer.Text;
                this.lblServicePackHwVersion.Text = hVer.Text;
                this.lblServicePackCreateTime.Text = finfo.CreationTime.ToString();
            }
        }

        /// <summary>
        /// _update runs synchronously on the UI thread, so both buttons are disabled and a wait
        /// cursor shown until it returns, with the session's manual flag kept.
        /// </summary>
        private void btnUpgradeRefresh_Click(object sender, EventArgs e)
        {

            this.btnUpgradeLoad.Enabled = this.btnUpgradeRefresh.Enabled = false;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this._update(this.IsManualUpdated);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnUpgradeLoad.Enabled = this.btnUpgradeRefresh.Enabled = true;
        }

        /// <summary>
        /// Either the iAPC passed in or one built and opened by this form; IsManualUpdated tells
        /// which, and so who closes it.
        /// </summary>
        private iInstrument instrument = null;
        /// <summary>
        /// Designer-created controls. SetBase recolors only those reachable from panel1 whose types
        /// it checks.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private RibbonStyle.TabPageSwitcher tabPageSwitcher1;
        private RibbonStyle.TabStripPage tabStripPage4;
        private RibbonStyle.TabStripPage tabStripPage3;
        private RibbonStyle.TabStripPage tabStripPage2;
        private RibbonStyle.TabStripPage tabStripPage1;
        private RibbonStyle.TabStrip tabInstrument;
        private RibbonStyle.Tab tabFirmware;
        private RibbonStyle.TabPanel tabPanel5;
        private RibbonStyle.TabPanel tabPanel4;
        private RibbonStyle.TabPanel tabPanel1;
        private RibbonStyle.TabPanel tabPanel2;
        private RibbonStyle.TabPanel lblVersion;
        private RibbonStyle.TabPanel tabPanel9;
        private RibbonStyle.RibbonButton btnAdd;
        private RibbonStyle.RibbonButton btnClear;
        private RibbonStyle.RibbonButton btnLoad;
        private RibbonStyle.RibbonButton btnRefresh_langpack;
        private RibbonStyle.RibbonButton btnUpgradeRefresh;
        private XTerminal.Main.ListBox.iListBox iListBox1;
        private RibbonStyle.RibbonButton btnVerify;
        private RibbonStyle.RibbonButton btnStop;
        private RibbonStyle.RibbonButton btnLoad_langpack;
        private System.Windows.Forms.GroupBox gBoxLang;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblInstrumentHMIVersion;
        private System.Windows.Forms.GroupBox gboxPackage;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.LinkLabel lblServicePackFileName;
        private RibbonStyle.RibbonButton btnUpgradeLoad;
        private System.Windows.Forms.TextBox txtUpgradingLog;
        private System.Windows.Forms.Label lblServicePackFwVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblServicePackCreateTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox gboxCalibrator;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label label15;
        private RibbonStyle.RibbonButton btnUpgradeStop;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lblModel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblNotice;
        private System.Windows.Forms.Label lblHardwareVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblServicePackHwVersion;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblHMIModuleVersion;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ProgressBar progressBar1;

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null if the designer created a container for non-visual
            // components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IapcInstrument));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtUpgradingLog = new System.Windows.Forms.TextBox();
            this.gboxCalibrator = new System.Windows.Forms.GroupBox();
            this.lblModel = new System.Windows.Forms.LinkLabel();
            this.lblHMIModuleVersion = new System.Windows.Forms.Label();
            this.lblHardwareVersion = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.gboxPackage = new System.Windows.Forms.GroupBox();
            this.lblServicePackFileName = new System.Windows.Forms.LinkLabel();
            this.lblServicePackCreateTime = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblServicePackHwVersion = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblServicePackFwVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblNotice = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblInstrumentHMIVersion = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.gBoxLang = new System.Windows.Forms.GroupBox();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabFirmware = new RibbonStyle.Tab();
            this.lblVersion = new RibbonStyle.TabPanel();
            this.btnUpgradeStop = new RibbonStyle.RibbonButton();
            this.btnUpgradeLoad = new RibbonStyle.RibbonButton();
            this.btnUpgradeRefresh = new RibbonStyle.RibbonButton();
            this.iListBox1 = new XTerminal.Main.ListBox.iListBox();
            this.tabPanel5 = new RibbonStyle.TabPanel();
            this.btnStop = new RibbonStyle.RibbonButton();
            this.btnVerify = new RibbonStyle.RibbonButton();
            this.btnLoad = new RibbonStyle.RibbonButton();
            this.btnClear = new RibbonStyle.RibbonButton();
            this.btnAdd = new RibbonStyle.RibbonButton();
            this.tabPanel9 = new RibbonStyle.TabPanel();
            this.btnLoad_langpack = new RibbonStyle.RibbonButton();
            this.btnRefresh_langpack = new RibbonStyle.RibbonButton();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gboxCalibrator.SuspendLayout();
            this.gboxPackage.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.lblVersion.SuspendLayout();
            this.tabPanel5.SuspendLayout();
            this.tabPanel9.SuspendLayout();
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
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage1);
            this.tabPageSwitcher1.Controls.Add(this.tabStripPage2);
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
            this.tabStripPage3.Controls.Add(this.progressBar1);
            this.tabStripPage3.Controls.Add(this.groupBox3);
            this.tabStripPage3.Controls.Add(this.gboxCalibrator);
            this.tabStripPage3.Controls.Add(this.gboxPackage);
            this.tabStripPage3.Controls.Add(this.lblVersion);
            resources.ApplyResources(this.tabStripPage3, "tabStripPage3");
            this.tabStripPage3.Name = "tabStripPage3";
            this.tabStripPage3.Opacity = ((byte)(255));
            this.tabStripPage3.Speed = ((byte)(8));
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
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
            // gboxCalibrator
            // 
            this.gboxCalibrator.BackColor = System.Drawing.Color.Transparent;
            this.gboxCalibrator.Controls.Add(this.lblModel);
            this.gboxCalibrator.Controls.Add(this.lblHMIModuleVersion);
            this.gboxCalibrator.Controls.Add(this.lblHardwareVersion);
            this.gboxCalibrator.Controls.Add(this.label8);
            this.gboxCalibrator.Controls.Add(this.lblFirmwareVersion);
            this.gboxCalibrator.Controls.Add(this.label2);
            this.gboxCalibrator.Controls.Add(this.lblSerialNumber);
            this.gboxCalibrator.Controls.Add(this.label3);
            this.gboxCalibrator.Controls.Add(this.label1);
            this.gboxCalibrator.Controls.Add(this.label15);
            resources.ApplyResources(this.gboxCalibrator, "gboxCalibrator");
            this.gboxCalibrator.Name = "gboxCalibrator";
            this.gboxCalibrator.TabStop = false;
            // 
            // lblModel
            // 
            resources.ApplyResources(this.lblModel, "lblModel");
            this.lblModel.Name = "lblModel";
            this.lblModel.TabStop = true;
            // 
            // lblHMIModuleVersion
            // 
            resources.ApplyResources(this.lblHMIModuleVersion, "lblHMIModuleVersion");
            this.lblHMIModuleVersion.Name = "lblHMIModuleVersion";
            // 
            // lblHardwareVersion
            // 
            resources.ApplyResources(this.lblHardwareVersion, "lblHardwareVersion");
            this.lblHardwareVersion.Name = "lblHardwareVersion";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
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
            // gboxPackage
            // 
            resources.ApplyResources(this.gboxPackage, "gboxPackage");
            this.gboxPackage.BackColor = System.Drawing.Color.Transparent;
            this.gboxPackage.Controls.Add(this.lblServicePackFileName);
            this.gboxPackage.Controls.Add(this.lblServicePackCreateTime);
            this.gboxPackage.Controls.Add(this.label7);
            this.gboxPackage.Controls.Add(this.lblServicePackHwVersion);
            this.gboxPackage.Controls.Add(this.label9);
            this.gboxPackage.Controls.Add(this.lblServicePackFwVersion);
            this.gboxPackage.Controls.Add(this.label5);
            this.gboxPackage.Controls.Add(this.label6);
            this.gboxPackage.Name = "gboxPackage";
            this.gboxPackage.TabStop = false;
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
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.iListBox1);
            this.tabStripPage1.Controls.Add(this.tabPanel5);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = ((byte)(255));
            this.tabStripPage1.Speed = ((byte)(8));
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
            this.tabStripPage2.Opacity = ((byte)(255));
            this.tabStripPage2.Speed = ((byte)(8));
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
            this.gBoxLang.Name = "gBoxLang";
            this.gBoxLang.TabStop = false;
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
            this.tabStripPage4.Opacity = ((byte)(255));
            this.tabStripPage4.Speed = ((byte)(8));
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabFirmware});
            this.tabInstrument.Name = "tabInstrument";
            this.tabInstrument.SelectedTab = null;
            this.tabInstrument.ShowItemToolTips = false;
            this.tabInstrument.TabOverlap = ((byte)(0));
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
            this.lblVersion.Opacity = ((byte)(255));
            this.lblVersion.Speed = ((byte)(1));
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
            this.btnUpgradeStop.img_click = global::XTerminal.Properties.Resources.B_click1;
            this.btnUpgradeStop.img_on = global::XTerminal.Properties.Resources.B_on1;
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
            this.btnUpgradeLoad.img_click = global::XTerminal.Properties.Resources.B_click1;
            this.btnUpgradeLoad.img_on = global::XTerminal.Properties.Resources.B_on1;
            this.btnUpgradeLoad.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnUpgradeLoad.InfoComment = "Watch the last and critical error logs";
            this.btnUpgradeLoad.InfoImage = "";
            this.btnUpgradeLoad.InfoTitle = "Log Window";
            this.btnUpgradeLoad.Name = "btnUpgradeLoad";
            this.btnUpgradeLoad.Tag = "";
            this.btnUpgradeLoad.UseVisualStyleBackColor = true;
            this.btnUpgradeLoad.Click += new System.EventHandler(this.btnUpgradeLoad_Click);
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
            this.btnUpgradeRefresh.img_click = global::XTerminal.Properties.Resources.B_click1;
            this.btnUpgradeRefresh.img_on = global::XTerminal.Properties.Resources.B_on1;
            this.btnUpgradeRefresh.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnUpgradeRefresh.InfoComment = "Watch the last and critical error logs";
            this.btnUpgradeRefresh.InfoImage = "";
            this.btnUpgradeRefresh.InfoTitle = "Log Window";
            this.btnUpgradeRefresh.Name = "btnUpgradeRefresh";
            this.btnUpgradeRefresh.UseVisualStyleBackColor = true;
            this.btnUpgradeRefresh.Click += new System.EventHandler(this.btnUpgradeRefresh_Click);
            // 
            // iListBox1
            // 
            resources.ApplyResources(this.iListBox1, "iListBox1");
            this.iListBox1.BackColor = System.Drawing.Color.White;
            this.iListBox1.Instrument = null;
            this.iListBox1.ItemContextMenu = null;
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
            this.tabPanel5.Opacity = ((byte)(255));
            this.tabPanel5.Speed = ((byte)(1));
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
            this.btnStop.img = null;
            this.btnStop.img_back = null;
            this.btnStop.img_click = null;
            this.btnStop.img_on = null;
            this.btnStop.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnStop.InfoComment = "";
            this.btnStop.InfoImage = "";
            this.btnStop.InfoTitle = "";
            this.btnStop.Name = "btnStop";
            this.btnStop.UseVisualStyleBackColor = false;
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
            this.btnVerify.img = null;
            this.btnVerify.img_back = null;
            this.btnVerify.img_click = null;
            this.btnVerify.img_on = null;
            this.btnVerify.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnVerify.InfoComment = "";
            this.btnVerify.InfoImage = "";
            this.btnVerify.InfoTitle = "";
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.UseVisualStyleBackColor = false;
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
            this.btnLoad.img = null;
            this.btnLoad.img_back = null;
            this.btnLoad.img_click = null;
            this.btnLoad.img_on = null;
            this.btnLoad.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnLoad.InfoComment = "";
            this.btnLoad.InfoImage = "";
            this.btnLoad.InfoTitle = "";
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.UseVisualStyleBackColor = false;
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
            this.btnClear.img = null;
            this.btnClear.img_back = null;
            this.btnClear.img_click = null;
            this.btnClear.img_on = null;
            this.btnClear.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnClear.InfoComment = "";
            this.btnClear.InfoImage = "";
            this.btnClear.InfoTitle = "";
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = false;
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
            this.btnAdd.img = null;
            this.btnAdd.img_back = null;
            this.btnAdd.img_click = null;
            this.btnAdd.img_on = null;
            this.btnAdd.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnAdd.InfoComment = "";
            this.btnAdd.InfoImage = "";
            this.btnAdd.InfoTitle = "";
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = false;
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
            this.tabPanel9.Opacity = ((byte)(255));
            this.tabPanel9.Speed = ((byte)(1));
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
            this.btnLoad_langpack.img = null;
            this.btnLoad_langpack.img_back = null;
            this.btnLoad_langpack.img_click = null;
            this.btnLoad_langpack.img_on = null;
            this.btnLoad_langpack.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnLoad_langpack.InfoComment = "";
            this.btnLoad_langpack.InfoImage = "";
            this.btnLoad_langpack.InfoTitle = "";
            this.btnLoad_langpack.Name = "btnLoad_langpack";
            this.btnLoad_langpack.UseVisualStyleBackColor = false;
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
            this.btnRefresh_langpack.img = null;
            this.btnRefresh_langpack.img_back = null;
            this.btnRefresh_langpack.img_click = null;
            this.btnRefresh_langpack.img_on = null;
            this.btnRefresh_langpack.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.btnRefresh_langpack.InfoComment = "";
            this.btnRefresh_langpack.InfoImage = "";
            this.btnRefresh_langpack.InfoTitle = "";
            this.btnRefresh_langpack.Name = "btnRefresh_langpack";
            this.btnRefresh_langpack.UseVisualStyleBackColor = false;
            // 
            // tabPanel4
            // 
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel4.Caption = "";
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = ((byte)(255));
            this.tabPanel4.Speed = ((byte)(1));
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel1.Caption = "";
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = ((byte)(255));
            this.tabPanel1.Speed = ((byte)(1));
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanel2.Caption = "";
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = ((byte)(255));
            this.tabPanel2.Speed = ((byte)(1));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
            this.gboxCalibrator.ResumeLayout(false);
            this.gboxPackage.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.lblVersion.ResumeLayout(false);
            this.tabPanel5.ResumeLayout(false);
            this.tabPanel9.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container the designer uses for non-visual components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The running upgrade thread. It is null before the first load and again after Stop, and
        /// FormClosing checks it.
        /// </summary>
        Thread t = null;
        /// <summary>
        /// Settings file read in the constructor, _update and UpdateAll.
        /// </summary>
        private Profile Profile = null;
        /// <summary>
        /// Initial value, replaced by the profile's Language/URL entry in the constructor.
        /// </summary>
        private string urlLanguage = "http://downloads.example/Service/ADT761/Language";
        /// <summary>
        /// True when this form built and opened its own iAPC. It enables the backup-file fallback,
        /// closing the port on exit and re-enabling the file link, and suppresses the backup
        /// snapshot in UpdateAll.
        /// </summary>
        private bool IsManualUpdated = false;
    }
}
