/*
 * Builds a service window for one connected instrument, used as an iDPC, with six ribbon tabs:
 * firmware upgrade, language packages, image and font download, model and manufacturing-date
 * editing, HART DD library loading, and diagnostics. Each ribbon tab is paired with a tab page at
 * the same index, and switching ribbon tabs selects the matching page. On Load, flags in the
 * ServicePack\DPC\Profile file decide which pairs stay, and each removal takes a tab from both
 * collections so the indexes still line up. Most actions talk to the instrument on the UI thread
 * and block until they finish. The image download is the exception: it runs on the worker thread
 * `t`, sends status changes back through Invoke, and ends through aStop. The handlers share the
 * `instrument`, `items`, `_Profile` and `_IsISPDll` state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.IO;
using System.Resources;
using BradaTia.Tool.ISP;
using XTerminal.Main;
using XTerminal.Main.Instrument;

namespace HMITerminal.Main.Instrument
{
    public class IdpcInstrument : Form
    {
        #region Designer

        private Ribbon ribbon1;
        private RibbonTab tabImage;
        private RibbonPanel ribbonPanel1;
        private RibbonTab tabFirmware;
        private RibbonButton btnAdd;
        private RibbonButton ribbonButton3;
        private RibbonButton ribbonButton4;
        private RibbonButton ribbonButton5;
        private RibbonButton ribbonButton6;
        private RibbonButton ribbonButton7;
        private RibbonButton btnClear;
        private RibbonButton btnLoad;
        private RibbonPanel ribbonPanel2;
        private TabControl tabControl1;
        private TabPage tabPageImage;
        private TabPage tabPageFirmware;
        private XTerminal.Main.ListBox.iListBox iListBox1;
        private RibbonButton btnLoadFirmware;
        private Panel panel1;
        private GroupBox groupBox1;
        private Label label2;
        private GroupBox gBoxPacks;
        private Label lblFirmwareVersion;
        private Label lblNotice;
        private RibbonTab tabProperty;
        private TabPage tabPageProperty;
        private GroupBox groupBox2;
        private LinkLabel lblModel;
        private Label label1;
        private RibbonPanel ribbonPanel3;
        private RibbonButton btnRefresh;
        private RibbonButton btnShowHMI;
        private Label label3;
        private LinkLabel lblMFGDate;
        private RibbonTab tabLanguage;
        private RibbonPanel ribbonPanel4;
        private RibbonButton btnLanguageRefresh;
        private RibbonButton btnLanguageLoad;
        private TabPage tabPageLanguage;
        private GroupBox groupBox3;
        private TextBox txtLangNames;
        private GroupBox gboxLangList;
        private Label lblLoadLangNote;
        private Label lblLangNotice;
        private RibbonTab tabDiagnosis;
        private TabPage tabPageDiagnosis;
        private RibbonPanel ribbonPanel5;
        private RibbonButton btnDiagnostics;
        private TextBox txtDiagnostics;
        private Label lblDiagnostics;
        private ProgressBar progressBar;
        private Label lblLoadFirmwareProgressNote;
        private RibbonTab tabHartDD;
        private TabPage tabPageHartDD;
        private RibbonPanel ribbonPanel6;
        private RibbonButton btnLoadHartDD;
        private Label lblCalibratorDDVersion;
        private Label lblCalibratorDDLibVersionTitle;
        private Label lblLoadDDNote;
        private Label lblLocalDDLibVerstionTitle;
        private Label lblLocalDDVersion;
        private RibbonTab ribbonTab2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer component container only on an explicit dispose, then lets the
        /// base Form release its own handles.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ribbon and the tab control in the same order: Firmware, Language, Image,
        /// Property, HartDD, Diagnosis. ribbon1_ActiveTabChanged depends on that order matching.
        /// Texts, sizes and images come from the form's resources. btnLoad starts with Tag "Load",
        /// which btnLoad_Click reads as its state.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IdpcInstrument));
            this.ribbon1 = new System.Windows.Forms.Ribbon();
            this.tabFirmware = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel2 = new System.Windows.Forms.RibbonPanel();
            this.btnLoadFirmware = new System.Windows.Forms.RibbonButton();
            this.tabLanguage = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel4 = new System.Windows.Forms.RibbonPanel();
            this.btnLanguageRefresh = new System.Windows.Forms.RibbonButton();
            this.btnLanguageLoad = new System.Windows.Forms.RibbonButton();
            this.tabImage = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel1 = new System.Windows.Forms.RibbonPanel();
            this.btnAdd = new System.Windows.Forms.RibbonButton();
            this.ribbonButton3 = new System.Windows.Forms.RibbonButton();
            this.ribbonButton4 = new System.Windows.Forms.RibbonButton();
            this.ribbonButton5 = new System.Windows.Forms.RibbonButton();
            this.ribbonButton6 = new System.Windows.Forms.RibbonButton();
            this.ribbonButton7 = new System.Windows.Forms.RibbonButton();
            this.btnClear = new System.Windows.Forms.RibbonButton();
            this.btnLoad = new System.Windows.Forms.RibbonButton();
            this.tabProperty = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel3 = new System.Windows.Forms.RibbonPanel();
            this.btnRefresh = new System.Windows.Forms.RibbonButton();
            this.btnShowHMI = new System.Windows.Forms.RibbonButton();
            this.tabHartDD = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel6 = new System.Windows.Forms.RibbonPanel();
            this.btnLoadHartDD = new System.Windows.Forms.RibbonButton();
            this.tabDiagnosis = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel5 = new System.Windows.Forms.RibbonPanel();
            this.btnDiagnostics = new System.Windows.Forms.RibbonButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageFirmware = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblLoadFirmwareProgressNote = new System.Windows.Forms.Label();
            this.gBoxPacks = new System.Windows.Forms.GroupBox();
            this.lblNotice = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPageLanguage = new System.Windows.Forms.TabPage();
            this.lblLoadLangNote = new System.Windows.Forms.Label();
            this.gboxLangList = new System.Windows.Forms.GroupBox();
            this.lblLangNotice = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtLangNames = new System.Windows.Forms.TextBox();
            this.tabPageImage = new System.Windows.Forms.TabPage();
            this.tabPageProperty = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblMFGDate = new System.Windows.Forms.LinkLabel();
            this.lblModel = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageHartDD = new System.Windows.Forms.TabPage();
            this.lblLocalDDVersion = new System.Windows.Forms.Label();
            this.lblCalibratorDDVersion = new System.Windows.Forms.Label();
            this.lblLoadDDNote = new System.Windows.Forms.Label();
            this.lblLocalDDLibVerstionTitle = new System.Windows.Forms.Label();
            this.lblCalibratorDDLibVersionTitle = new System.Windows.Forms.Label();
            this.tabPageDiagnosis = new System.Windows.Forms.TabPage();
            this.lblDiagnostics = new System.Windows.Forms.Label();
            this.txtDiagnostics = new System.Windows.Forms.TextBox();
            this.iListBox1 = new XTerminal.Main.ListBox.iListBox();
            this.tabControl1.SuspendLayout();
            this.tabPageFirmware.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gBoxPacks.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageLanguage.SuspendLayout();
            this.gboxLangList.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPageImage.SuspendLayout();
            this.tabPageProperty.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageHartDD.SuspendLayout();
            this.tabPageDiagnosis.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbon1
            // 
            resources.ApplyResources(this.ribbon1, "ribbon1");
            this.ribbon1.Minimized = false;
            this.ribbon1.Name = "ribbon1";
            // 
            // 
            // 
            this.ribbon1.OrbDropDown.BorderRoundness = 8;
            this.ribbon1.OrbDropDown.Location = ((System.Drawing.Point)(resources.GetObject("ribbon1.OrbDropDown.Location")));
            this.ribbon1.OrbDropDown.Name = "";
            this.ribbon1.OrbDropDown.Size = ((System.Drawing.Size)(resources.GetObject("ribbon1.OrbDropDown.Size")));
            this.ribbon1.OrbDropDown.TabIndex = ((int)(resources.GetObject("ribbon1.OrbDropDown.TabIndex")));
            this.ribbon1.OrbImage = null;
            this.ribbon1.OrbVisible = false;
            // 
            // 
            // 
            this.ribbon1.QuickAcessToolbar.AltKey = null;
            this.ribbon1.QuickAcessToolbar.Image = null;
            this.ribbon1.QuickAcessToolbar.Tag = null;
            this.ribbon1.QuickAcessToolbar.Text = null;
            this.ribbon1.QuickAcessToolbar.ToolTip = null;
            this.ribbon1.QuickAcessToolbar.ToolTipImage = null;
            this.ribbon1.QuickAcessToolbar.ToolTipTitle = null;
            this.ribbon1.Tabs.Add(this.tabFirmware);
            this.ribbon1.Tabs.Add(this.tabLanguage);
            this.ribbon1.Tabs.Add(this.tabImage);
            this.ribbon1.Tabs.Add(this.tabProperty);
            this.ribbon1.Tabs.Add(this.tabHartDD);
            this.ribbon1.Tabs.Add(this.tabDiagnosis);
            this.ribbon1.TabSpacing = 6;
            this.ribbon1.ActiveTabChanged += new System.EventHandler(this.ribbon1_ActiveTabChanged);
            // 
            // tabFirmware
            // 
            this.tabFirmware.Panels.Add(this.ribbonPanel2);
            this.tabFirmware.Tag = null;
            resources.ApplyResources(this.tabFirmware, "tabFirmware");
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.ButtonMoreVisible = false;
            this.ribbonPanel2.Items.Add(this.btnLoadFirmware);
            this.ribbonPanel2.Tag = null;
            resources.ApplyResources(this.ribbonPanel2, "ribbonPanel2");
            // 
            // btnLoadFirmware
            // 
            this.btnLoadFirmware.AltKey = null;
            this.btnLoadFirmware.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnLoadFirmware.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLoadFirmware.Image = ((global::System.Drawing.Image)(resources.GetObject("btnLoadFirmware.Image")));
            this.btnLoadFirmware.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnLoadFirmware.SmallImage")));
            this.btnLoadFirmware.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLoadFirmware.Tag = null;
            resources.ApplyResources(this.btnLoadFirmware, "btnLoadFirmware");
            this.btnLoadFirmware.ToolTip = null;
            this.btnLoadFirmware.ToolTipImage = null;
            this.btnLoadFirmware.ToolTipTitle = null;
            this.btnLoadFirmware.Click += new System.EventHandler(this.btnLoadFirmware_Click);
            // 
            // tabLanguage
            // 
            this.tabLanguage.Panels.Add(this.ribbonPanel4);
            this.tabLanguage.Tag = null;
            resources.ApplyResources(this.tabLanguage, "tabLanguage");
            // 
            // ribbonPanel4
            // 
            this.ribbonPanel4.Items.Add(this.btnLanguageRefresh);
            this.ribbonPanel4.Items.Add(this.btnLanguageLoad);
            this.ribbonPanel4.Tag = null;
            resources.ApplyResources(this.ribbonPanel4, "ribbonPanel4");
            // 
            // btnLanguageRefresh
            // 
            this.btnLanguageRefresh.AltKey = null;
            this.btnLanguageRefresh.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnLanguageRefresh.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguageRefresh.Image = ((global::System.Drawing.Image)(resources.GetObject("btnLanguageRefresh.Image")));
            this.btnLanguageRefresh.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnLanguageRefresh.SmallImage")));
            this.btnLanguageRefresh.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguageRefresh.Tag = null;
            resources.ApplyResources(this.btnLanguageRefresh, "btnLanguageRefresh");
            this.btnLanguageRefresh.ToolTip = null;
            this.btnLanguageRefresh.ToolTipImage = null;
            this.btnLanguageRefresh.ToolTipTitle = null;
            this.btnLanguageRefresh.Click += new System.EventHandler(this.btnLanguageRefresh_Click);
            // 
            // btnLanguageLoad
            // 
            this.btnLanguageLoad.AltKey = null;
            this.btnLanguageLoad.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnLanguageLoad.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLanguageLoad.Image = ((global::System.Drawing.Image)(resources.GetObject("btnLanguageLoad.Image")));
            this.btnLanguageLoad.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnLanguageLoad.SmallImage")));
            this.btnLanguageLoad.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLanguageLoad.Tag = null;
            resources.ApplyResources(this.btnLanguageLoad, "btnLanguageLoad");
            this.btnLanguageLoad.ToolTip = null;
            this.btnLanguageLoad.ToolTipImage = null;
            this.btnLanguageLoad.ToolTipTitle = null;
            this.btnLanguageLoad.Click += new System.EventHandler(this.btnLanguageLoad_Click);
            // 
            // tabImage
            // 
            this.tabImage.Panels.Add(this.ribbonPanel1);
            this.tabImage.Tag = null;
            resources.ApplyResources(this.tabImage, "tabImage");
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.ButtonMoreVisible = false;
            this.ribbonPanel1.Items.Add(this.btnAdd);
            this.ribbonPanel1.Items.Add(this.btnClear);
            this.ribbonPanel1.Items.Add(this.btnLoad);
            this.ribbonPanel1.Tag = null;
            resources.ApplyResources(this.ribbonPanel1, "ribbonPanel1");
            // 
            // btnAdd
            // 
            this.btnAdd.AltKey = null;
            this.btnAdd.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Up;
            this.btnAdd.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnAdd.DropDownItems.Add(this.ribbonButton3);
            this.btnAdd.DropDownItems.Add(this.ribbonButton4);
            this.btnAdd.DropDownItems.Add(this.ribbonButton5);
            this.btnAdd.DropDownItems.Add(this.ribbonButton6);
            this.btnAdd.DropDownItems.Add(this.ribbonButton7);
            this.btnAdd.Image = ((global::System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnAdd.SmallImage")));
            this.btnAdd.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnAdd.Tag = null;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.ToolTip = null;
            this.btnAdd.ToolTipImage = null;
            this.btnAdd.ToolTipTitle = null;
            this.btnAdd.Click += new System.EventHandler(this.rbtnAdd_Click);
            // 
            // ribbonButton3
            // 
            this.ribbonButton3.AltKey = null;
            this.ribbonButton3.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton3.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton3.Image = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton3.Image")));
            this.ribbonButton3.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton3.SmallImage")));
            this.ribbonButton3.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton3.Tag = null;
            resources.ApplyResources(this.ribbonButton3, "ribbonButton3");
            this.ribbonButton3.ToolTip = null;
            this.ribbonButton3.ToolTipImage = null;
            this.ribbonButton3.ToolTipTitle = null;
            // 
            // ribbonButton4
            // 
            this.ribbonButton4.AltKey = null;
            this.ribbonButton4.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton4.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton4.Image = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton4.Image")));
            this.ribbonButton4.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton4.SmallImage")));
            this.ribbonButton4.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton4.Tag = null;
            resources.ApplyResources(this.ribbonButton4, "ribbonButton4");
            this.ribbonButton4.ToolTip = null;
            this.ribbonButton4.ToolTipImage = null;
            this.ribbonButton4.ToolTipTitle = null;
            // 
            // ribbonButton5
            // 
            this.ribbonButton5.AltKey = null;
            this.ribbonButton5.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton5.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton5.Image = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton5.Image")));
            this.ribbonButton5.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton5.SmallImage")));
            this.ribbonButton5.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton5.Tag = null;
            resources.ApplyResources(this.ribbonButton5, "ribbonButton5");
            this.ribbonButton5.ToolTip = null;
            this.ribbonButton5.ToolTipImage = null;
            this.ribbonButton5.ToolTipTitle = null;
            // 
            // ribbonButton6
            // 
            this.ribbonButton6.AltKey = null;
            this.ribbonButton6.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton6.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton6.Image = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton6.Image")));
            this.ribbonButton6.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton6.SmallImage")));
            this.ribbonButton6.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton6.Tag = null;
            resources.ApplyResources(this.ribbonButton6, "ribbonButton6");
            this.ribbonButton6.ToolTip = null;
            this.ribbonButton6.ToolTipImage = null;
            this.ribbonButton6.ToolTipTitle = null;
            // 
            // ribbonButton7
            // 
            this.ribbonButton7.AltKey = null;
            this.ribbonButton7.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.ribbonButton7.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.ribbonButton7.Image = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton7.Image")));
            this.ribbonButton7.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("ribbonButton7.SmallImage")));
            this.ribbonButton7.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.ribbonButton7.Tag = null;
            resources.ApplyResources(this.ribbonButton7, "ribbonButton7");
            this.ribbonButton7.ToolTip = null;
            this.ribbonButton7.ToolTipImage = null;
            this.ribbonButton7.ToolTipTitle = null;
            // 
            // btnClear
            // 
            this.btnClear.AltKey = null;
            this.btnClear.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnClear.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnClear.Image = ((global::System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnClear.SmallImage")));
            this.btnClear.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnClear.Tag = null;
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.ToolTip = null;
            this.btnClear.ToolTipImage = null;
            this.btnClear.ToolTipTitle = null;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.AltKey = null;
            this.btnLoad.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnLoad.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLoad.Image = ((global::System.Drawing.Image)(resources.GetObject("btnLoad.Image")));
            this.btnLoad.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnLoad.SmallImage")));
            this.btnLoad.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLoad.Tag = "Load";
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.ToolTip = null;
            this.btnLoad.ToolTipImage = null;
            this.btnLoad.ToolTipTitle = null;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // tabProperty
            // 
            this.tabProperty.Panels.Add(this.ribbonPanel3);
            this.tabProperty.Tag = null;
            resources.ApplyResources(this.tabProperty, "tabProperty");
            // 
            // ribbonPanel3
            // 
            this.ribbonPanel3.Items.Add(this.btnRefresh);
            this.ribbonPanel3.Items.Add(this.btnShowHMI);
            this.ribbonPanel3.Tag = null;
            resources.ApplyResources(this.ribbonPanel3, "ribbonPanel3");
            // 
            // btnRefresh
            // 
            this.btnRefresh.AltKey = null;
            this.btnRefresh.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnRefresh.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnRefresh.Image = ((global::System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnRefresh.SmallImage")));
            this.btnRefresh.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnRefresh.Tag = null;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.ToolTip = null;
            this.btnRefresh.ToolTipImage = null;
            this.btnRefresh.ToolTipTitle = null;
            this.btnRefresh.Click += new System.EventHandler(this.btnPropertyRefresh_Click);
            // 
            // btnShowHMI
            // 
            this.btnShowHMI.AltKey = null;
            this.btnShowHMI.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnShowHMI.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnShowHMI.Image = ((global::System.Drawing.Image)(resources.GetObject("btnShowHMI.Image")));
            this.btnShowHMI.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnShowHMI.SmallImage")));
            this.btnShowHMI.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnShowHMI.Tag = null;
            resources.ApplyResources(this.btnShowHMI, "btnShowHMI");
            this.btnShowHMI.ToolTip = null;
            this.btnShowHMI.ToolTipImage = null;
            this.btnShowHMI.ToolTipTitle = null;
            this.btnShowHMI.Click += new System.EventHandler(this.btnShowHMI_Click);
            // 
            // tabHartDD
            // 
            this.tabHartDD.Panels.Add(this.ribbonPanel6);
            this.tabHartDD.Tag = null;
            resources.ApplyResources(this.tabHartDD, "tabHartDD");
            // 
            // ribbonPanel6
            // 
            this.ribbonPanel6.Items.Add(this.btnLoadHartDD);
            this.ribbonPanel6.Tag = null;
            resources.ApplyResources(this.ribbonPanel6, "ribbonPanel6");
            // 
            // btnLoadHartDD
            // 
            this.btnLoadHartDD.AltKey = null;
            this.btnLoadHartDD.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnLoadHartDD.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnLoadHartDD.Image = global::HMITerminal.Properties.Resources.Load;
            this.btnLoadHartDD.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnLoadHartDD.SmallImage")));
            this.btnLoadHartDD.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnLoadHartDD.Tag = null;
            resources.ApplyResources(this.btnLoadHartDD, "btnLoadHartDD");
            this.btnLoadHartDD.ToolTip = null;
            this.btnLoadHartDD.ToolTipImage = null;
            this.btnLoadHartDD.ToolTipTitle = null;
            this.btnLoadHartDD.Click += new System.EventHandler(this.btnLoadHartDD_Click);
            // 
            // tabDiagnosis
            // 
            this.tabDiagnosis.Panels.Add(this.ribbonPanel5);
            this.tabDiagnosis.Tag = null;
            resources.ApplyResources(this.tabDiagnosis, "tabDiagnosis");
            // 
            // ribbonPanel5
            // 
            this.ribbonPanel5.Items.Add(this.btnDiagnostics);
            this.ribbonPanel5.Tag = null;
            resources.ApplyResources(this.ribbonPanel5, "ribbonPanel5");
            // 
            // btnDiagnostics
            // 
            this.btnDiagnostics.AltKey = null;
            this.btnDiagnostics.DropDownArrowDirection = System.Windows.Forms.RibbonArrowDirection.Down;
            this.btnDiagnostics.DropDownArrowSize = new System.Drawing.Size(5, 3);
            this.btnDiagnostics.Image = ((global::System.Drawing.Image)(resources.GetObject("btnDiagnostics.Image")));
            this.btnDiagnostics.SmallImage = ((global::System.Drawing.Image)(resources.GetObject("btnDiagnostics.SmallImage")));
            this.btnDiagnostics.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnDiagnostics.Tag = null;
            resources.ApplyResources(this.btnDiagnostics, "btnDiagnostics");
            this.btnDiagnostics.ToolTip = null;
            this.btnDiagnostics.ToolTipImage = null;
            this.btnDiagnostics.ToolTipTitle = null;
            this.btnDiagnostics.Click += new System.EventHandler(this.btnDiagnostics_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPageFirmware);
            this.tabControl1.Controls.Add(this.tabPageLanguage);
            this.tabControl1.Controls.Add(this.tabPageImage);
            this.tabControl1.Controls.Add(this.tabPageProperty);
            this.tabControl1.Controls.Add(this.tabPageHartDD);
            this.tabControl1.Controls.Add(this.tabPageDiagnosis);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageFirmware
            // 
            this.tabPageFirmware.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageFirmware.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPageFirmware, "tabPageFirmware");
            this.tabPageFirmware.Name = "tabPageFirmware";
            this.tabPageFirmware.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.progressBar);
            this.panel1.Controls.Add(this.lblLoadFirmwareProgressNote);
            this.panel1.Controls.Add(this.gBoxPacks);
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // lblLoadFirmwareProgressNote
            // 
            resources.ApplyResources(this.lblLoadFirmwareProgressNote, "lblLoadFirmwareProgressNote");
            this.lblLoadFirmwareProgressNote.Name = "lblLoadFirmwareProgressNote";
            // 
            // gBoxPacks
            // 
            resources.ApplyResources(this.gBoxPacks, "gBoxPacks");
            this.gBoxPacks.Controls.Add(this.lblNotice);
            this.gBoxPacks.Name = "gBoxPacks";
            this.gBoxPacks.TabStop = false;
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
            this.groupBox1.Controls.Add(this.lblFirmwareVersion);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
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
            // tabPageLanguage
            // 
            this.tabPageLanguage.Controls.Add(this.lblLoadLangNote);
            this.tabPageLanguage.Controls.Add(this.gboxLangList);
            this.tabPageLanguage.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.tabPageLanguage, "tabPageLanguage");
            this.tabPageLanguage.Name = "tabPageLanguage";
            this.tabPageLanguage.UseVisualStyleBackColor = true;
            // 
            // lblLoadLangNote
            // 
            resources.ApplyResources(this.lblLoadLangNote, "lblLoadLangNote");
            this.lblLoadLangNote.Name = "lblLoadLangNote";
            // 
            // gboxLangList
            // 
            resources.ApplyResources(this.gboxLangList, "gboxLangList");
            this.gboxLangList.Controls.Add(this.lblLangNotice);
            this.gboxLangList.Name = "gboxLangList";
            this.gboxLangList.TabStop = false;
            // 
            // lblLangNotice
            // 
            resources.ApplyResources(this.lblLangNotice, "lblLangNotice");
            this.lblLangNotice.ForeColor = System.Drawing.Color.Red;
            this.lblLangNotice.Name = "lblLangNotice";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.txtLangNames);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // txtLangNames
            // 
            resources.ApplyResources(this.txtLangNames, "txtLangNames");
            this.txtLangNames.Name = "txtLangNames";
            this.txtLangNames.ReadOnly = true;
            // 
            // tabPageImage
            // 
            this.tabPageImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.tabPageImage.Controls.Add(this.iListBox1);
            resources.ApplyResources(this.tabPageImage, "tabPageImage");
            this.tabPageImage.Name = "tabPageImage";
            this.tabPageImage.Tag = "";
            this.tabPageImage.UseVisualStyleBackColor = true;
            // 
            // tabPageProperty
            // 
            this.tabPageProperty.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPageProperty, "tabPageProperty");
            this.tabPageProperty.Name = "tabPageProperty";
            this.tabPageProperty.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.lblMFGDate);
            this.groupBox2.Controls.Add(this.lblModel);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblMFGDate
            // 
            resources.ApplyResources(this.lblMFGDate, "lblMFGDate");
            this.lblMFGDate.Name = "lblMFGDate";
            this.lblMFGDate.TabStop = true;
            this.lblMFGDate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMFGDate_LinkClicked);
            // 
            // lblModel
            // 
            resources.ApplyResources(this.lblModel, "lblModel");
            this.lblModel.Name = "lblModel";
            this.lblModel.TabStop = true;
            this.lblModel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblModel_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabPageHartDD
            // 
            this.tabPageHartDD.Controls.Add(this.lblLocalDDVersion);
            this.tabPageHartDD.Controls.Add(this.lblCalibratorDDVersion);
            this.tabPageHartDD.Controls.Add(this.lblLoadDDNote);
            this.tabPageHartDD.Controls.Add(this.lblLocalDDLibVerstionTitle);
            this.tabPageHartDD.Controls.Add(this.lblCalibratorDDLibVersionTitle);
            resources.ApplyResources(this.tabPageHartDD, "tabPageHartDD");
            this.tabPageHartDD.Name = "tabPageHartDD";
            this.tabPageHartDD.UseVisualStyleBackColor = true;
            // 
            // lblLocalDDVersion
            // 
            resources.ApplyResources(this.lblLocalDDVersion, "lblLocalDDVersion");
            this.lblLocalDDVersion.Name = "lblLocalDDVersion";
            // 
            // lblCalibratorDDVersion
            // 
            resources.ApplyResources(this.lblCalibratorDDVersion, "lblCalibratorDDVersion");
            this.lblCalibratorDDVersion.Name = "lblCalibratorDDVersion";
            // 
            // lblLoadDDNote
            // 
            resources.ApplyResources(this.lblLoadDDNote, "lblLoadDDNote");
            this.lblLoadDDNote.Name = "lblLoadDDNote";
            // 
            // lblLocalDDLibVerstionTitle
            // 
            resources.ApplyResources(this.lblLocalDDLibVerstionTitle, "lblLocalDDLibVerstionTitle");
            this.lblLocalDDLibVerstionTitle.Name = "lblLocalDDLibVerstionTitle";
            // 
            // lblCalibratorDDLibVersionTitle
            // 
            resources.ApplyResources(this.lblCalibratorDDLibVersionTitle, "lblCalibratorDDLibVersionTitle");
            this.lblCalibratorDDLibVersionTitle.Name = "lblCalibratorDDLibVersionTitle";
            // 
            // tabPageDiagnosis
            // 
            this.tabPageDiagnosis.Controls.Add(this.lblDiagnostics);
            this.tabPageDiagnosis.Controls.Add(this.txtDiagnostics);
            resources.ApplyResources(this.tabPageDiagnosis, "tabPageDiagnosis");
            this.tabPageDiagnosis.Name = "tabPageDiagnosis";
            this.tabPageDiagnosis.UseVisualStyleBackColor = true;
            // 
            // lblDiagnostics
            // 
            resources.ApplyResources(this.lblDiagnostics, "lblDiagnostics");
            this.lblDiagnostics.Name = "lblDiagnostics";
            // 
            // txtDiagnostics
            // 
            resources.ApplyResources(this.txtDiagnostics, "txtDiagnostics");
            this.txtDiagnostics.Name = "txtDiagnostics";
            this.txtDiagnostics.ReadOnly = true;
            // 
            // iListBox1
            // 
            resources.ApplyResources(this.iListBox1, "iListBox1");
            this.iListBox1.BackColor = System.Drawing.Color.White;
            this.iListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.iListBox1.Instrument = null;
            this.iListBox1.ItemContextMenu = null;
            this.iListBox1.Name = "iListBox1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.ribbon1);
            this.Controls.Add(this.tabControl1);
            this.Name = "IdpcInstrument";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.IdpcInstrument_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageFirmware.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gBoxPacks.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageLanguage.ResumeLayout(false);
            this.gboxLangList.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPageImage.ResumeLayout(false);
            this.tabPageProperty.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tabPageHartDD.ResumeLayout(false);
            this.tabPageHartDD.PerformLayout();
            this.tabPageDiagnosis.ResumeLayout(false);
            this.tabPageDiagnosis.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Baud rate that aDownload switches the instrument to while files are sent. The previous
        /// rate is restored once the loop ends.
        /// </summary>
        int BaudrateLoading = 115200;
        /// <summary>
        /// Set after the first Load that either initialises the HMI or continues past a failed
        /// initialisation. While it is set, later loads skip the initialisation step.
        /// </summary>
        private bool bInitialzeiHMI = false;
        /// <summary>
        /// Worker thread running aDownload. It is null when no download is running, which aStop
        /// checks before aborting.
        /// </summary>
        private Thread t = null;
        /// <summary>
        /// Instrument passed to the constructor. Every handler except the image ones casts it to
        /// iDPC and uses it without a null check.
        /// </summary>
        private iInstrument instrument = null;
        /// <summary>
        /// Snapshot of the list box items taken when a download starts. The worker updates their
        /// Status, and aStop reads Status to find the item that was in progress.
        /// </summary>
        private List<XTerminal.Main.ListBox.iListBoxItem> items = new List<XTerminal.Main.ListBox.iListBoxItem>();
        /// <summary>
        /// Service profile loaded in IdpcInstrument_Load. LoadDDLibInfo and btnLoadHartDD_Click
        /// read the DD library file name from it.
        /// </summary>
        private Profile _Profile = null;
        /// <summary>
        /// True when the profile's Service/FirmwareMethod is "ISP" in any letter case. It picks the
        /// Upgrade overload that reports progress and decides whether the progress bar and its note
        /// are shown.
        /// </summary>
        private bool _IsISPDll = false;

        /// <summary>
        /// Takes the instrument whose services this window offers. The same object is handed to the
        /// image list box so the box can work with it.
        /// </summary>
        public IdpcInstrument(iInstrument m)
        {
            InitializeComponent();
            // Moves the tab control to 116 pixels from the top and makes it 30 pixels taller. This
            // overrides the layout set by the designer resources.
            tabControl1.Top = 116;
            tabControl1.Height += 30;
            instrument = m;
            this.iListBox1.Instrument = m;
            // Clear and Load stay disabled until files are added, either through Add or through
            // LoadImages.
            btnClear.Enabled = this.btnLoad.Enabled = false;
            // Localised tab captions from aResource replace the designer texts for these two tabs.
            tabFirmware.Text = aResource.GetString("iDPCFirmware");
            tabLanguage.Text = aResource.GetString("iDPCLoadLanguage");
        }

        private void ribbon1_ActiveTabChanged(object sender, EventArgs e)
        {
            // Maps the ribbon tab index straight to the tab page index. This only works because
            // IdpcInstrument_Load removes the same tabs from both controls.
            tabControl1.SelectedIndex = ribbon1.ActiveTab.Index;
        }

        private void rbtnAdd_Click(object sender, EventArgs e)
        {
            // Lets the user pick several image or font files at once. Only the bmp, jpg, png, hzk
            // and dzk extensions are offered.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Filter = "Image & Font files(Bmp,Jpg,Png,Hzk,Dzk)|*.bmp;*.jpg;*.png;*.hzk;*.dzk";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.iListBox1.AddFiles(dialog.FileNames);
                btnClear.Enabled = btnLoad.Enabled = true;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            #region

            // The Tag string is the button's state: "Load" starts a download and "Stop" aborts the
            // one running. Both this handler and aStop switch it.
            string action = btnLoad.Tag.ToString();
            if (action == "Load")
            {
                // An empty list box, counted by its child controls, means there is nothing to
                // send.
                if (iListBox1.Controls.Count == 0) { return; }
                // Once HMI initialisation has succeeded, or the user has chosen to continue past a
                // failure, the flag stays set and it is skipped. Cancelling leaves the flag clear,
                // so the next Load tries again.
                if (!this.bInitialzeiHMI)
                {
                    // If initialisation fails, the user is asked whether to go on. Cancel returns
                    // without setting the flag.
                    if (!this.instrument.InitialzieHMI())
                    {
                        if (MessageBox.Show("Initialize HMI Module failed. Continue?", string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }
                this.bInitialzeiHMI = true;
                // The button becomes Stop before the thread starts, so a second click can only
                // abort.
                btnLoad.Text = "Stop";
                btnLoad.Tag = "Stop";
                btnLoad.Image = global::HMITerminal.Properties.Resources.Stop2;
                btnAdd.Enabled = btnClear.Enabled = false;
                // Copies the current list items into `items` and marks each one Ready. The worker
                // works only from this snapshot, not from the live list.
                this.items.Clear();
                this.items.AddRange(this.iListBox1.Items);
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Status = iListBoxItemStatus.Ready;
                }
                // Hands the transfer to a background thread so the form keeps responding.
                // aDownload reports back to the UI through Invoke.
                this.t = new Thread(new ThreadStart(this.aDownload));
                this.t.Start();
            }
            else if (action == "Stop")
            {
                this.aStop();
            }
            #endregion
        }

        /// <summary>
        /// 暂停/停止
        /// </summary>
        private void aStop()
        {
            // With no worker running, only the buttons are reset.
            if (t != null)
            {
                try
                {
                    // Thread.Abort can throw, for example when the thread has already ended. Any
                    // exception is swallowed so the cleanup in finally always runs.
                    t.Abort();
                }
                catch { }
                finally
                {
                    this.t = null;
                    // Files are sent one at a time, so at most one item can be Loading or
                    // Verifying. The first match is marked Stoped and the scan stops there.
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
            // Puts the button back into its Load state and enables Add and Clear again. This runs
            // both after a user stop and when aDownload finishes.
            btnLoad.Text = "Load";
            btnLoad.Tag = "Load";
            btnLoad.Image = global::HMITerminal.Properties.Resources.Load2;
            btnAdd.Enabled = btnClear.Enabled = true;
        }

        /// <summary>
        /// 加载升级
        /// </summary>
        private void aDownload()
        {
            iInstrument m = this.instrument;
            int bulk = 1;
            // Bulks comes from the default profile's Instrument section. If the value does not
            // parse, BulkLength is set to 1.
            if (int.TryParse(new Profile().GetValue("Instrument", "Bulks"), out bulk))
            {
                m.BulkLength = bulk;
            }
            else
            {
                m.BulkLength = 1;
            }
            int baudRate = m.BaudRate;
            // Only changes the rate when it differs. The 500 ms pause lets the port settle at the
            // new rate before the first file is sent.
            if (m.BaudRate != BaudrateLoading)
            {
                m.BaudRate = BaudrateLoading;
                iSerialPort.Sleep(500);
            }
            // For each item, the status goes to Loading, then aLoadFile sends the file, then a 2 s
            // pause, then the status goes to Loaded. Invoke waits for the UI thread, so each
            // lambda reads `i` before the loop moves on.
            for (int i = 0; i < items.Count; i++)
            {
                this.Invoke(new MethodInvoker(() => items[i].Status = iListBoxItemStatus.Loading));
                m.aLoadFile(items[i].FullName);
                iSerialPort.Sleep(2000);
                this.Invoke(new MethodInvoker(() => items[i].Status = iListBoxItemStatus.Loaded));
            }
            // Puts back the rate saved before the loop. Clearing `t` first means the aStop call
            // below only resets the buttons.
            m.BaudRate = baudRate;
            // With no thread left, aStop only sets the buttons back to Load.
            this.t = null;
            this.Invoke(new MethodInvoker(aStop));
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Removes every item control from the list box. The snapshot in `items` is left as it
            // is.
            this.iListBox1.Controls.Clear();
            btnClear.Enabled = btnLoad.Enabled = false;
        }

        /// <summary>
        /// Adds one radio button per *.HEX file in ServicePack\DPC\OS to the packs group and checks
        /// the first. It returns true only when at least one file is found; a missing directory or
        /// no matching files returns false.
        /// </summary>
        private bool aLoadLocalPacks()
        {
            if (Directory.Exists(string.Format(@"{0}\ServicePack\DPC\OS", Application.StartupPath)))
            {
                string osDir = string.Format(@"{0}\ServicePack\DPC\OS", Application.StartupPath);
                string[] hexs = Directory.GetFiles(osDir, "*.HEX");
                if (hexs != null && hexs.Length > 0)
                {
                    List<RadioButton> rbs = new List<RadioButton>();
                    for (int i = 0; i < hexs.Length; i++)
                    {
                        FileInfo info = new FileInfo(hexs[i]);
                        // Reads the version from the file's contents rather than from its name.
                        string fVersion = aGetDPCLocalFileVersion(hexs[i]);
                        RadioButton rb = new RadioButton();
                        rb.AutoSize = true;
                        // Shows the file name without its extension, followed by the version. For
                        // example, "Main.HEX" is shown as "Main  (" + version + ")".
                        rb.Text = string.Format("{0}  ({1})", info.Name.Substring(0, info.Name.Length - info.Extension.Length), fVersion);
                        // The full path is kept in Tag, where btnLoadFirmware_Click reads it back.
                        rb.Tag = hexs[i];
                        rb.Left = 142;
                        // Rows are 50 pixels apart, starting at 35: the first three sit at 35, 85
                        // and 135.
                        rb.Top = 35 + 50 * i;
                        this.gBoxPacks.Controls.Add(rb);
                        rbs.Add(rb);
                    }
                    rbs[0].Checked = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Switches the instrument into ISP mode and upgrades it from the checked HEX file.
        /// Depending on _IsISPDll, it uses either the plain Upgrade call or the one with progress
        /// and error callbacks. Afterwards it reopens the connection if it is closed.
        /// </summary>
        private void btnLoadFirmware_Click(object sender, EventArgs e)
        {
            iDPC dpc = this.instrument as iDPC;
            string path = string.Empty;
            // Takes the path from the first checked radio button. Non-radio controls in the group,
            // such as lblNotice, are skipped.
            for (int i = 0; i < gBoxPacks.Controls.Count; i++)
            {
                if (this.gBoxPacks.Controls[i] is RadioButton)
                {
                    if ((this.gBoxPacks.Controls[i] as RadioButton).Checked)
                    {
                        path = this.gBoxPacks.Controls[i].Tag.ToString();
                        break;
                    }
                }
            }
            // Writes a header to the log with the instrument's identity and versions before trying
            // the upgrade.
            Log log = Log.GetLog();
            log.WriteLine("==============================================================================================");
            log.WriteLine(Application.StartupPath);
            log.WriteLine("Model: " + dpc.Model);
            log.WriteLine("SerialNumber: " + dpc.SerialNumber);
            log.WriteLine("Firmware Version: " + dpc.FwVersion.Text);
            log.WriteLine("Hardware Version: " + dpc.HwVersion.Text);
            if (dpc.GoIspMode())
            {
                log.WriteLine("Set ISP mode Ok");
                log.WriteLine("Firmware upgrade start");
                // Closes the instrument connection before the upgrade. Near the end, the handler
                // reopens it if it is still closed.
                dpc.Close();

                if (this._IsISPDll)
                {
                    this.progressBar.Value = 0;
                    this.lblLoadFirmwareProgressNote.Text = "Preparing...";
                }
                this.lblNotice.Visible = true;
                this.lblNotice.Text = aResource.GetString("iDPCFirmwareNote_Upgrading");
                // The ribbon stays disabled for the whole upgrade so no other service can start at
                // the same time.
                this.ribbon1.Enabled = false;
                iSerialPort.Sleep(1000);
                if (!this._IsISPDll)
                {
                    string fLogFile = string.Format(@"{0}\FM\Log.txt", Application.StartupPath);

                    // The read-only attribute is cleared first so the delete can succeed. Any
                    // failure is ignored and the upgrade goes ahead.
                    if (File.Exists(fLogFile))
                    {
                        try
                        {
                            File.SetAttributes(fLogFile, FileAttributes.Normal);
                            File.Delete(fLogFile);
                        }
                        catch { }
                    }
                    if (!dpc.Upgrade(path))
                    {
                        MessageBox.Show(aResource.GetString("iDPCFirmwareNote_UpgradingFailed"));
                    }
                    else
                    {
                        MessageBox.Show(aResource.GetString("iDPCFirmwareNote_UpgradeComplete"), "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }//isp method
                else
                {
                    // This overload reports progress and errors through the two loader handlers
                    // below. Those handlers may be called from another thread, which is why they
                    // marshal back to the UI.
                    if (!dpc.Upgrade(path, new BradaTia.Tool.ISP.ISPProgressEventHandler(this.loader_ProgressChanged), new ISPErrorReceivedEventHandler(this.loader_ErrorReceived)))
                    {
                        log.WriteLine("Upgrading failed");
                        MessageBox.Show(aResource.GetString("iDPCFirmwareNote_UpgradingFailed"));
                    }
                    else
                    {
                        log.WriteLine("Firmware upgrade complete");
                        MessageBox.Show(aResource.GetString("iDPCFirmwareNote_UpgradeComplete"), "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.lblLoadFirmwareProgressNote.Text = "Finish.";
                    }
                    this.progressBar.Value = 0;
                }
                this.lblNotice.Visible = false;
                this.ribbon1.Enabled = true;
                // Cleared the same way the refresh handlers clear it before they call Update.
                dpc.IsUpdated = false;
                if (!dpc.IsOpen) dpc.Open();
            }
            else
            {
                log.WriteLine("Set ISP mode Failed");
                MessageBox.Show(aResource.GetString("iDPCFirmwareNote_ISPSetFailed"), "Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void loader_ProgressChanged(object sender, ISPProgressEventArgs e)
        {
            // Calls from another thread are re-sent to the UI thread through Invoke, and then the
            // handler runs again there.
            if (this.InvokeRequired)
            {
                this.Invoke(new ISPProgressEventHandler(this.loader_ProgressChanged), new object[] { sender, e });
            }
            else
            {
                ISPLoader loader = sender as ISPLoader;
                if (loader != null)
                {
                    // Writing fills the bar from 0 to 80 and Verifying from 80 to 100. For
                    // example, with UpperBounds 0x10000 and Current 0x8000, Writing gives 40 and
                    // Verifying gives 90.
                    if (e.EventType == ISPProgressEventType.Writing)
                    {
                        this.lblLoadFirmwareProgressNote.Text = string.Format("Loading @ 0x{0:X8}", e.Current);
                        this.progressBar.Value = (int)((float)e.Current / loader.UpperBounds * 80f);
                    }
                    else if (e.EventType == ISPProgressEventType.Verifying)
                    {
                        this.lblLoadFirmwareProgressNote.Text = string.Format("Verifying @ 0x{0:X8}", e.Current);
                        this.progressBar.Value = 80 + (int)((float)e.Current / loader.UpperBounds * 20f);
                        // Reaching UpperBounds exactly during verification changes the note to
                        // "Verified Ok.".
                        if (e.Current == loader.UpperBounds) lblLoadFirmwareProgressNote.Text = "Verified Ok.";
                    }
                }
            }
        }

        private void loader_ErrorReceived(object sender, ISPErrorReceivedEventArgs e)
        {
            // Same UI-thread marshalling as the progress handler.
            if (this.InvokeRequired)
            {
                this.Invoke(new ISPErrorReceivedEventHandler(loader_ErrorReceived), new object[] { sender, e });
            }
            else
            {
                //log
                Log log = Log.GetLog();
                // Logs a line of the form "Error type:  X; Error Message: Y" and puts the bare
                // message in the progress note.
                StringBuilder sb = new StringBuilder();
                sb.Append("Error type:  ");
                sb.Append(e.ErrorType);
                sb.Append("; Error Message: ");
                sb.Append(e.Message);
                log.WriteLine(sb.ToString());
                this.lblLoadFirmwareProgressNote.Text = e.Message;
            }
        }

        /// <summary>
        /// 重新加载语言包
        /// </summary>
        /// <returns></returns>
        private bool ReloadLanguage()
        {
            // Builds the package directory from the firmware version as two-digit major and minor
            // numbers. Version 2.30 gives Service\DPC\02_30, and 2.5 gives 02_05.
            iDPC dpc = instrument as iDPC;
            string[] files = null;
            string langDir = string.Format(@"{0}\Service\DPC\{1:D2}_{2:D2}", Application.StartupPath, dpc.FwVersion.Major, dpc.FwVersion.Minor);
            if (!Directory.Exists(langDir)) { return false; }
            files = Directory.GetFiles(langDir, "*.bin");
            // Returns false if the directory is missing or has no *.bin files.
            if (files == null || files.Length <= 0) { return false; }
            // For each LCID the instrument reports, it loads the first .bin file whose LCID
            // matches and then moves to the next LCID. An LCID with no matching file is skipped.
            // The first failed load returns false at once. A null or empty list returns true
            // without loading anything.
            int[] lcids = dpc.GetLanguageList();
            if (lcids != null && lcids.Length > 0)
            {
                for (int i = 0; i < lcids.Length; i++)
                {
                    int lcid = lcids[i];
                    foreach (string file in files)
                    {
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
            return true;
        }

        /// <summary>
        /// Returns "DPC V" plus the next five characters, found in the data of an Intel HEX file,
        /// or "Unknow" if the signature is absent or too close to the end of the data.
        /// </summary>
        public string    aGetDPCLocalFileVersion(string fileName)
		{
			string        sig          = "DPC V";
			string        sigFilter    = string.Empty;
			string        fwVer        = "Unknow";
			int           sigIndex     = -1;
			byte[]        fileContents = File.ReadAllBytes(fileName);
			string        hexText      = Encoding.ASCII.GetString(fileContents);
			// Removing CRLF and splitting on ':' leaves one string per record. The text before the
			// first ':' is empty and is dropped by the length check below.
			hexText = hexText.Replace("\r\n", string.Empty);
			string[]      records      = hexText.Split(':');
			StringBuilder sb           = new StringBuilder();
			for(int i=0; i<records.Length; i++)
			{
				if(records[i].Length>10)
				{
					// In an Intel HEX record, the first 8 hex characters are byte count, address
					// and record type, and the last 2 are the checksum. What remains is the data.
					// The data of all records is joined, so a signature that spans two records is
					// still found.
					sb.Append(records[i].Substring(8,records[i].Length-10));
				}
			}
			// Turns the signature into uppercase hex, two digits per character. For "DPC V" that
			// gives "4450432056", 10 characters.
			for(int i=0; i<sig.Length; i++)
			{
				sigFilter += Convert.ToString((short)sig[i],16).ToUpper().PadLeft(2,'0');
			}
			sigIndex = sb.ToString().IndexOf(sigFilter);
			if(sigIndex != -1)
			{
				// There must be 10 more hex characters (five bytes) after the signature. If there
				// are not, the result stays "Unknow".
				if(sb.Length >= (sigIndex+sigFilter.Length+10))
				{
					fwVer         = string.Empty;
					string sigHex = sb.ToString().Substring(sigIndex, sigFilter.Length+10);
					// Decodes the matched 20 hex characters back to 10 ASCII characters, two hex
					// digits at a time.
					for(int i=0; i<sigHex.Length/2; i++)
					{
						fwVer += ((char)Convert.ToInt16(sigHex.Substring(i*2,2), 16)).ToString();
					}
				}
			}
			return fwVer;
		}

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Repaints the tab control after every resize of the form.
            this.tabControl1.Refresh();
        }

        private void lblModel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Does nothing unless the instrument is an iDPC. The dialog opens with the current
            // model.
            if (this.instrument is iDPC)
            {
                iDPC dpc = this.instrument as iDPC;
                InstrumentModelProperty pro = new InstrumentModelProperty();
                pro.aModel = dpc.Model;
                if (pro.ShowDialog() == DialogResult.OK)
                {
                    // On success, the instrument is re-read and the label shows the model the user
                    // entered. On failure, the label keeps its old text.
                    if (!dpc.SetModel(pro.aModel))
                    {
                        MessageBox.Show("Edit calibrator model failed.");
                    }
                    else
                    {
                        dpc.IsUpdated = false;
                        dpc.Update();
                        this.lblModel.Text = pro.aModel;
                    }
                }
            }
        }

        /// <summary>
        /// Re-reads the instrument, then shows its model and manufacturing date.
        /// IdpcInstrument_Load calls this with a null sender to fill the Property page.
        /// </summary>
        private void btnPropertyRefresh_Click(object sender, EventArgs e)
        {
            DateTime mdate;
            iDPC dpc = this.instrument as iDPC;
            dpc.IsUpdated = false;
            dpc.Update();
            this.lblModel.Text = dpc.Model;
            // The date is shown as year/month/day with slashes. "???" is shown when the instrument
            // cannot return a date.
            if (dpc.GetMFRDate(out mdate))
            {
                this.lblMFGDate.Text = string.Format("{0:yyyy/MM/dd}", mdate);
            }
            else
            {
                this.lblMFGDate.Text = "???";
            }
        }

        /// <summary>
        /// Initialises the HMI and ignores the result. It then sends aShowVersion twice at 115200
        /// baud, 100 ms apart, and restores the baud rate that was set before.
        /// </summary>
        private void btnShowHMI_Click(object sender, EventArgs e)
        {
            int savedBaudRate = this.instrument.BaudRate;
            this.instrument.InitialzieHMI();
            this.instrument.BaudRate = 115200;
            iSerialPort.Sleep(200);
            this.instrument.aShowVersion();
            iSerialPort.Sleep(100);
            this.instrument.aShowVersion();
            iSerialPort.Sleep(200);
            this.instrument.BaudRate = savedBaudRate;
        }

        private void lblMFGDate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DateTime mDate;
            iDPC dpc = this.instrument as iDPC;
            // If the current date cannot be read, the editor starts at the PC's current time.
            if (!dpc.GetMFRDate(out mDate)) { mDate = DateTime.Now; }
            MFRDateProperty win = new MFRDateProperty();
            win.MFRDate = mDate;
            if (win.ShowDialog() == DialogResult.OK)
            {
                // The label changes only when the instrument accepts the new date.
                if (dpc.SetMFRDate(win.MFRDate))
                {
                    this.lblMFGDate.Text = string.Format("{0:yyyy/MM/dd}", win.MFRDate);
                }
                else
                {
                    MessageBox.Show("Modify instrument's MFG-date faild.");
                }
            }
        }

        /// <summary>
        /// Adds every top-level file, with no extension filter, from ServicePack\DPC\Images and
        /// then from the subfolder named after the firmware version. For example, firmware 2.5 uses
        /// Images\02_05. Both sets are appended to the same list, and Clear and Load are enabled
        /// whenever either folder has files.
        /// </summary>
        private void LoadImages()
        {
            iDPC dpc = this.instrument as iDPC;

            if (Directory.Exists(string.Format(@"{0}\ServicePack\DPC\Images", Application.StartupPath)))
            {
                string[] files = Directory.GetFiles(string.Format(@"{0}\ServicePack\DPC\Images", Application.StartupPath), "*.*", SearchOption.TopDirectoryOnly);
                if (files != null && files.Length > 0)
                {
                    this.iListBox1.AddFiles(files);
                    this.btnClear.Enabled = this.btnLoad.Enabled = true;
                }
            }
            // This subfolder is checked even when the parent Images folder is missing.
            // Directory.Exists then returns false for it too.
            string versionDir = string.Format(@"{0}\ServicePack\DPC\Images\{1}", Application.StartupPath, string.Format("{0:D2}_{1:D2}", dpc.FwVersion.Major, dpc.FwVersion.Minor));
            if (Directory.Exists(versionDir))
            {
                string[] files = Directory.GetFiles(versionDir, "*.*", SearchOption.TopDirectoryOnly);
                if (files != null && files.Length > 0)
                {
                    this.iListBox1.AddFiles(files);
                    this.btnClear.Enabled = this.btnLoad.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Every profile section whose Parent is "Language" becomes a radio button. Name is its
        /// caption, and List is its Tag: the comma-separated package file names that
        /// btnLanguageLoad_Click downloads.
        /// </summary>
        private void LoadLocalLanguage()
        {
            Profile profile = new Profile(string.Format(@"{0}\ServicePack\DPC\Profile", Application.StartupPath));
            List<string> sectionNames = profile.GetSectionNames();
            int langCount = 0;
            for (int i = 0; i < sectionNames.Count; i++)
            {
                string parentName = profile.GetValue(sectionNames[i], "Parent");
                if (parentName == "Language")
                {
                    string name = profile.GetValue(sectionNames[i], "Name");
                    string list = profile.GetValue(sectionNames[i], "List");
                    RadioButton rb = new RadioButton();
                    rb.AutoSize = true;
                    rb.Left = 110;
                    // Buttons are placed 40 pixels apart from 50, counting only language sections.
                    // The first three sit at 50, 90 and 130.
                    rb.Top = 50 + 40 * langCount++;
                    rb.Text = name;
                    rb.Tag = list;
                    this.gboxLangList.Controls.Add(rb);
                }
            }
            // The group also holds lblLangNotice, so only the first radio button in control order
            // is checked. With no language sections, nothing is checked.
            for (int i = 0; i < this.gboxLangList.Controls.Count; i++)
            {
                if (this.gboxLangList.Controls[i] is RadioButton)
                {
                    (this.gboxLangList.Controls[i] as RadioButton).Checked = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the names of the languages the instrument reports in txtLangNames. A real click
        /// first re-reads the instrument and the model label. Calls with a null sender, from Load
        /// and after a package load, skip that re-read.
        /// </summary>
        private void btnLanguageRefresh_Click(object sender, EventArgs e)
        {
            iDPC dpc = this.instrument as iDPC;
            if (sender != null)
            {
                dpc.IsUpdated = false;
                dpc.Update();
                this.lblModel.Text = dpc.Model;
            }
            // Language lists are only read when the firmware is 2.30 or later.
            if (dpc.FwVersion.Major > 2 || (dpc.FwVersion.Major == 2 && dpc.FwVersion.Minor >= 30))
            {
                int[] langs = dpc.GetLanguageList();
                string text = string.Empty;
                if (langs != null)
                {
                    for (int i = 0; i < langs.Length; i++)
                    {
                        bool found = false;
                        for (int j = 0; j < dpcLangItmes.Itmes.Length; j++)
                        {
                            if (langs[i] == dpcLangItmes.Itmes[j].ID)
                            {
                                // Each name is added after ", ", and the leading separator is
                                // trimmed at the end. For example, a known ID and the unknown ID 7
                                // give "Name, Unknow(0x0007)". A null list leaves the box empty.
                                text = string.Format("{0}, {1}", text, dpcLangItmes.Itmes[j].Name);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            text = string.Format("{0}, Unknow(0x{1:X4})", text, langs[i]);
                        }
                    }
                }
                text = text.TrimStart(' ', ',');
                this.txtLangNames.Text = text;
            }
        }

        /// <summary>
        /// Checks the connection with Ping and formats the instrument's language memory, then
        /// downloads the package files of the checked language. Whether or not that succeeds, it
        /// then selects language index 0, restarts the instrument, waits 5.5 s and refreshes the
        /// language list.
        /// </summary>
        private void btnLanguageLoad_Click(object sender, EventArgs e)
        {
            Log log = Log.GetLog();
            this.ribbon1.Enabled = false;
            iDPC dpc = this.instrument as iDPC;
            dpc.Update();
            this.lblModel.Text = dpc.Model;

            this.lblLangNotice.Visible = true;
            this.lblLangNotice.Text = "Loading language package, be patient......\r\n\r\n(This process may take several minutes, please do not interrupt the upgrade process)";
            log.WriteLine("==============================================================================================");
            log.WriteLine(Application.StartupPath);
            log.WriteLine("Model: " + dpc.Model);
            log.WriteLine("SerialNumber: " + dpc.SerialNumber);
            log.WriteLine("Firmware Version: " + dpc.FwVersion.Text);
            log.WriteLine("Hardware Version: " + dpc.HwVersion.Text);
            // A failed ping re-enables the ribbon and hides the notice before anything on the
            // instrument is changed.
            if (!dpc.Ping())
            {
                log.WriteLine("Ping calibrator failed.");
                MessageBox.Show("Connection failure, make sure the connection is correct and the unit is turned on.  ", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.ribbon1.Enabled = true;
                this.lblLangNotice.Visible = false;
                return;
            }
            log.WriteLine("Ping calibrator okay.");
            // The language memory is formatted before any file is sent, so every checked package
            // is loaded into freshly formatted memory.
            if (!dpc.FormatLanguage())
            {
                log.WriteLine("Format language memory failed.");
                MessageBox.Show("The language list initialization failed, please restart the instrument and try again.");
                this.Enabled = ribbon1.Enabled = true;
                this.lblLangNotice.Visible = false;
                return;
            }
            log.WriteLine("Format language memory okay.");
            iSerialPort.Sleep(1000);
            bool failed = false;
            for (int i = 0; i < this.gboxLangList.Controls.Count; i++)
            {
                if (this.gboxLangList.Controls[i] is RadioButton)
                {
                    RadioButton rb = this.gboxLangList.Controls[i] as RadioButton;
                    if (rb.Checked)
                    {
                        // The Tag "a.bin, b.bin" becomes { "a.bin", "b.bin" }. All spaces are
                        // removed before splitting on commas.
                        string[] fileNames = rb.Tag.ToString().Replace(" ", string.Empty).Split(',');
                        for (int j = 0; j < fileNames.Length; j++)
                        {
                            this.lblLoadLangNote.Text = string.Format("Downloading language package({0}/{1})... ", j + 1, fileNames.Length);
                            // Files are looked up under ServicePack\DPC\Language\MM_mm for the
                            // running firmware. A missing file is logged and skipped, and the
                            // others are still sent.
                            string fname = string.Format(@"{0}\ServicePack\DPC\Language\{1:D2}_{2:D2}\{3}", Application.StartupPath, dpc.FwVersion.Major, dpc.FwVersion.Minor, fileNames[j]);
                            if (!File.Exists(fname)) { log.WriteLine(string.Format("Langeuage file does not exist:  {0}", fname)); continue; }
                            try
                            {
                                if (!dpc.LoadLanguagePackage(fname))
                                {
                                    log.WriteLine(string.Format("Download file failed:    {0}", fname));
                                    this.lblLoadLangNote.Text = "Language Package Downloading failed.";
                                    MessageBox.Show("Language Package Downloading failed.");
                                    failed = true;
                                    // A failed load or an exception stops the remaining files. The
                                    // outer loop is left too, because only the first checked radio
                                    // button is ever handled.
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                log.WriteLine(string.Format("Downloading error: {0}", ex.Message));
                                this.lblLoadLangNote.Text = "Language Package Downloading failed.";
                                MessageBox.Show("Language Package Downloading failed.");
                                failed = true;
                                break;
                            }
                        }
                        break;
                    }
                }
            }

            // Runs even after a failure. Only the "Done." note depends on `failed`.
            dpc.SetMUILanguageByIndex(0);
            if (!failed)
                this.lblLoadLangNote.Text = "Done.";
            dpc.Restart();
            // The 5.5 s pause gives the restarted instrument time to come back before the list is
            // read again.
            iSerialPort.Sleep(5500);
            this.btnLanguageRefresh_Click(null, new EventArgs());
            this.ribbon1.Enabled = true;
            this.lblLangNotice.Visible = false;
        }

        /// <summary>
        /// Reads identity, version and language replies from the instrument into the text box.
        /// Extra pressure module queries are sent only when PMONLINE's reply contains "TRUE" in any
        /// letter case. The ribbon and the button stay disabled until every query has returned.
        /// </summary>
        private void btnDiagnostics_Click(object sender, EventArgs e)
        {
            this.btnDiagnostics.Enabled = this.ribbon1.Enabled = false;
            this.lblDiagnostics.Text = "Reading instrument information(Do not exit the process)......";
            this.txtDiagnostics.Cursor = Cursors.WaitCursor;
            iDPC dpc = this.instrument as iDPC;
            this.txtDiagnostics.Clear();
            // Each SendCommand reply is written as one labelled line. Queries prefixed 255 pass 3
            // as the last argument, and those prefixed 129 pass 20.
            this.txtDiagnostics.AppendText(string.Format("Model: {0}\r\n", dpc.SendCommand("255:R:OMODEL", "\0", 3)));
            this.txtDiagnostics.AppendText(string.Format("Serial Number: {0}\r\n", dpc.SendCommand("255:R:OCODE", "\0", 3)));
            this.txtDiagnostics.AppendText(string.Format("MFR Date: {0}\r\n", dpc.SendCommand("255:R:OMFGDATE", "\0", 3)));
            this.txtDiagnostics.AppendText(string.Format("Language: {0}\r\n", dpc.SendCommand("255:R:OMULTILINGUAL", "\0", 3)));
            this.txtDiagnostics.AppendText(string.Format("Firmware Version: {0}\r\n", dpc.SendCommand("255:R:VERSION", "\0", 3)));
            string pmOnline = dpc.SendCommand("255:R:PMONLINE", "\0", 3);
            this.txtDiagnostics.AppendText(string.Format("External Pressure Module: {0}\r\n", pmOnline));
            if (pmOnline.ToUpper().Contains("TRUE"))
            {
                // There is a 1 s pause before each of the four module queries.
                iSerialPort.Sleep(1000);
                this.txtDiagnostics.AppendText(string.Format("PM Serial Number: {0}\r\n", dpc.SendCommand("129:R:OTYPE", "\0", 20)));
                iSerialPort.Sleep(1000);
                this.txtDiagnostics.AppendText(string.Format("PM Firmware Version: {0}\r\n", dpc.SendCommand("129:R:OVER", "\0", 20)));
                iSerialPort.Sleep(1000);
                this.txtDiagnostics.AppendText(string.Format("PM Span: {0}\r\n", dpc.SendCommand("129:R:ORAN", "\0", 20)));
                iSerialPort.Sleep(1000);
                this.txtDiagnostics.AppendText(string.Format("PM Pressure: {0}\r\n", dpc.SendCommand("129:R:MRMD", "\0", 20)));
            }
            this.btnDiagnostics.Enabled = this.ribbon1.Enabled = true;
            this.lblDiagnostics.Text = "Ready.";
            this.txtDiagnostics.Cursor = Cursors.Default;
            System.Windows.Forms.MessageBox.Show("Information has been obtained, please copy the diagnostic information and send it to engineers.", "Telveria", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Reads the service flags from the profile and removes each disabled tab from both the
        /// ribbon and the tab control, then fills the enabled pages. The Diagnosis tab is never
        /// removed, so at least one ribbon tab is always left for the final selection.
        /// </summary>
        private void IdpcInstrument_Load(object sender, EventArgs e)
        {
            bool bImages = false;
            bool bLanguage = false;
            bool bFirmware = false;
            bool bProperty = false;
            bool bDD = false;
            string method;
            // The flags start false. A missing key, a value that does not parse, or any exception
            // while reading the profile therefore leaves that service's tab removed.
            try
            {
                this._Profile = new Profile(string.Format(@"{0}\ServicePack\DPC\Profile", Application.StartupPath));
                bool.TryParse(this._Profile.GetValue("Service", "Images"), out bImages);
                bool.TryParse(this._Profile.GetValue("Service", "Language"), out bLanguage);
                bool.TryParse(this._Profile.GetValue("Service", "Firmware"), out bFirmware);
                bool.TryParse(this._Profile.GetValue("Service", "Property"), out bProperty);
                method = this._Profile.GetValue("Service", "FirmwareMethod");
                // Any letter case of "ISP" selects the loader-based upgrade path and shows its
                // progress bar.
                this._IsISPDll = "ISP".Equals(method, StringComparison.OrdinalIgnoreCase);
                bool.TryParse(this._Profile.GetValue("Library", "DDEnabled"), out bDD);
            }
            catch (Exception)
            { }
            iDPC dpc = this.instrument as iDPC;

            if (!bImages)
            {
                this.ribbon1.Tabs.Remove(this.tabImage);
                this.tabControl1.TabPages.Remove(this.tabPageImage);
            }
            else
            {
                LoadImages();
            }
            if (!bLanguage)
            {
                this.ribbon1.Tabs.Remove(this.tabLanguage);
                this.tabControl1.TabPages.Remove(this.tabPageLanguage);
            }
            else
            {
                LoadLocalLanguage();
                // Uses the same 2.30 firmware limit as btnLanguageRefresh_Click. Older firmware
                // keeps the Language tab but disables its buttons and list and shows the version
                // notice.
                if (dpc.FwVersion.Major > 2 || (dpc.FwVersion.Major == 2 && dpc.FwVersion.Minor >= 30))
                {
                    btnLanguageRefresh.Enabled = true;
                    btnLanguageLoad.Enabled = true;
                    btnLanguageRefresh_Click(null, new EventArgs());
                }
                else
                {
                    btnLanguageRefresh.Enabled = false;
                    btnLanguageLoad.Enabled = false;
                    this.gboxLangList.Enabled = false;
                    lblLoadLangNote.Text = lblLangNotice.Text = aResource.GetString("aDpcLangSupportVersion");
                }
            }
            if (!bFirmware)
            {
                this.ribbon1.Tabs.Remove(this.tabFirmware);
                this.tabControl1.TabPages.Remove(this.tabPageFirmware);
            }
            else
            {
                this.lblFirmwareVersion.Text = this.instrument.FwVersion.ToString();
                // Without a local HEX pack, the upgrade button is disabled and the notice explains
                // why.
                if (!aLoadLocalPacks())
                {
                    this.btnLoadFirmware.Enabled = false;
                    this.lblNotice.Visible = true;
                    this.lblNotice.Text = "Local service pack is not found or not available.";
                }
                if (!this._IsISPDll)
                {
                    this.lblLoadFirmwareProgressNote.Visible = false;
                    this.progressBar.Visible = false;
                }
                else
                {
                    this.lblLoadFirmwareProgressNote.Visible = true;
                    this.progressBar.Visible = true;
                }
            }
            if (!bProperty)
            {
                this.ribbon1.Tabs.Remove(this.tabProperty);
                this.tabControl1.TabPages.Remove(this.tabPageProperty);
            }
            else
            {
                // A null sender fills the Property page without a user click.
                btnPropertyRefresh_Click(null, new EventArgs());
            }

            if (!bDD)
            {
                this.ribbon1.Tabs.Remove(this.tabHartDD);
                this.tabControl1.TabPages.Remove(this.tabPageHartDD);
            }
            else
            {
                this.LoadDDLibInfo();
            }
            // Selects the first tab left in both controls so they start at the same index.
            this.ribbon1.ActiveTab = this.ribbon1.Tabs[0];
            this.tabControl1.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the version and ID of the local DD library file named by Library/DDLib, and of the
        /// library already on the calibrator, each as "version (id)". A label whose query fails
        /// keeps its designer text.
        /// </summary>
        private void LoadDDLibInfo()
        {
            iDPC dpc = this.instrument as iDPC;
            string localDDVersion;
            int localDDID;
            string path = string.Format(@"{0}\ServicePack\DPC\Library\{1}", Application.StartupPath, this._Profile.GetValue("Library", "DDLib"));
            if (dpc.GetLocalHARTLibraryInfo(path, out localDDVersion, out localDDID))
            {
                this.lblLocalDDVersion.Text = string.Format("{0} ({1})", localDDVersion, localDDID);
            }
            string calibratorDDVersion;
            int calibratorDDID;
            if (dpc.GetCalibratorHARTLibraryInfo(out calibratorDDVersion, out calibratorDDID))
            {
                this.lblCalibratorDDVersion.Text = string.Format("{0} ({1})", calibratorDDVersion, calibratorDDID);
            }
        }

        /// <summary>
        /// Downloads the DD library file named in the profile to the calibrator. Progress is shown
        /// through the dpc_OnHARTDDLibDownloadProgress handler. If the file is missing, the buttons
        /// are simply enabled again.
        /// </summary>
        private void btnLoadHartDD_Click(object sender, EventArgs e)
        {
            this.ribbon1.Enabled = false;
            this.btnLoadHartDD.Enabled = false;
            iDPC dpc = this.instrument as iDPC;
            string libFile = string.Format(@"{0}\ServicePack\DPC\Library\{1}", Application.StartupPath, this._Profile.GetValue("Library", "DDLib"));
            if (File.Exists(libFile))
            {
                int i = 0;
                bool bPingOk = false;
                // Tries a ping up to three times, waiting 1 s before each try. It stops at the
                // first success.
                while (i++ < 3)
                {
                    iSerialPort.Sleep(1000);
                    if (dpc.Ping())
                    {
                        bPingOk = true;
                        break;
                    }
                }
                if (!bPingOk)
                {
                    MessageBox.Show(aResource.GetString("iDPCFirmwareNote_ConnectionFailed"), "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.btnLoadHartDD.Enabled = true;
                    this.ribbon1.Enabled = true;
                    return;
                }
                // The handler is added only once the connection is confirmed. The line after the
                // if block removes it again on both the success and the failure path.
                dpc.OnHARTDDLibDownloadProgress += new iDPC.OnHARTDDLibDownloadProgressHandler(this.dpc_OnHARTDDLibDownloadProgress);
                iSerialPort.Sleep(500);
                this.lblLoadDDNote.Text = aResource.GetString("iDPCHartDDNote_Downloading");
                if (dpc.LoadHARTLibrary(libFile))
                {                    
                    string title = aResource.GetString("iDPCHartDDNote_DownloadComplete");
                    MessageBox.Show(title, "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.lblLoadDDNote.Text = title;
                }
                else
                {
                    this.lblLoadDDNote.Text = aResource.GetString("LoadHARTDD_Failed");
                }
            }
            dpc.OnHARTDDLibDownloadProgress -= new iDPC.OnHARTDDLibDownloadProgressHandler(this.dpc_OnHARTDDLibDownloadProgress);
            this.btnLoadHartDD.Enabled = true;
            this.Cursor = Cursors.Default;
            this.ribbon1.Enabled = true;
        }

        void dpc_OnHARTDDLibDownloadProgress(iDPC dpc, float progress)
        {
            // The progress value is truncated to a whole number. For example, 42.7 is shown as
            // "42/100" after the downloading text.
            this.lblLoadDDNote.Text = string.Format("{0} {1}/100", aResource.GetString("iDPCHartDDNote_Downloading"), (int)progress);
        }
    }
}
