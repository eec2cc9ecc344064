namespace XTerminal.Main.Instrument
{
    partial class IdpcInstrument
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IdpcInstrument));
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
            this.ribbonTab1 = new System.Windows.Forms.RibbonTab();
            this.ribbonPanel5 = new System.Windows.Forms.RibbonPanel();
            this.btnDiagnostics = new System.Windows.Forms.RibbonButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageFirmware = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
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
            this.iListBox1 = new XTerminal.Main.ListBox.iListBox();
            this.tabPageProperty = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblMFGDate = new System.Windows.Forms.LinkLabel();
            this.lblModel = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblDiagnostics = new System.Windows.Forms.Label();
            this.txtDiagnostics = new System.Windows.Forms.TextBox();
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
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbon1
            // 
            resources.ApplyResources(this.ribbon1, "ribbon1");
            this.ribbon1.Minimized = false;
            this.ribbon1.Name = "ribbon1";
            this.ribbon1.OrbDropDown.BorderRoundness = 8;
            this.ribbon1.OrbDropDown.Location = ((System.Drawing.Point)(resources.GetObject("ribbon1.OrbDropDown.Location")));
            this.ribbon1.OrbDropDown.Name = "";
            this.ribbon1.OrbDropDown.Size = ((System.Drawing.Size)(resources.GetObject("ribbon1.OrbDropDown.Size")));
            this.ribbon1.OrbDropDown.TabIndex = ((int)(resources.GetObject("ribbon1.OrbDropDown.TabIndex")));
            this.ribbon1.OrbImage = null;
            this.ribbon1.OrbVisible = false;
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
            this.ribbon1.Tabs.Add(this.ribbonTab1);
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
            this.btnLoadFirmware.Image = ((System.Drawing.Image)(resources.GetObject("btnLoadFirmware.Image")));
            this.btnLoadFirmware.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLoadFirmware.SmallImage")));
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
            this.btnLanguageRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguageRefresh.Image")));
            this.btnLanguageRefresh.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguageRefresh.SmallImage")));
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
            this.btnLanguageLoad.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguageLoad.Image")));
            this.btnLanguageLoad.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLanguageLoad.SmallImage")));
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
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.SmallImage")));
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
            this.ribbonButton3.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.Image")));
            this.ribbonButton3.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton3.SmallImage")));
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
            this.ribbonButton4.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton4.Image")));
            this.ribbonButton4.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton4.SmallImage")));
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
            this.ribbonButton5.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton5.Image")));
            this.ribbonButton5.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton5.SmallImage")));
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
            this.ribbonButton6.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton6.Image")));
            this.ribbonButton6.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton6.SmallImage")));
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
            this.ribbonButton7.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton7.Image")));
            this.ribbonButton7.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton7.SmallImage")));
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
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnClear.SmallImage")));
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
            this.btnLoad.Image = ((System.Drawing.Image)(resources.GetObject("btnLoad.Image")));
            this.btnLoad.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnLoad.SmallImage")));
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
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.SmallImage")));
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
            this.btnShowHMI.Image = ((System.Drawing.Image)(resources.GetObject("btnShowHMI.Image")));
            this.btnShowHMI.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnShowHMI.SmallImage")));
            this.btnShowHMI.Style = System.Windows.Forms.RibbonButtonStyle.Normal;
            this.btnShowHMI.Tag = null;
            resources.ApplyResources(this.btnShowHMI, "btnShowHMI");
            this.btnShowHMI.ToolTip = null;
            this.btnShowHMI.ToolTipImage = null;
            this.btnShowHMI.ToolTipTitle = null;
            this.btnShowHMI.Click += new System.EventHandler(this.btnShowHMI_Click);
            // 
            // ribbonTab1
            // 
            this.ribbonTab1.Panels.Add(this.ribbonPanel5);
            this.ribbonTab1.Tag = null;
            resources.ApplyResources(this.ribbonTab1, "ribbonTab1");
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
            this.btnDiagnostics.Image = ((System.Drawing.Image)(resources.GetObject("btnDiagnostics.Image")));
            this.btnDiagnostics.SmallImage = ((System.Drawing.Image)(resources.GetObject("btnDiagnostics.SmallImage")));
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
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageFirmware
            // 
            this.tabPageFirmware.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabPageFirmware.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPageFirmware, "tabPageFirmware");
            this.tabPageFirmware.Name = "tabPageFirmware";
            this.tabPageFirmware.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.gBoxPacks);
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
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
            this.tabPageImage.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabPageImage.Controls.Add(this.iListBox1);
            resources.ApplyResources(this.tabPageImage, "tabPageImage");
            this.tabPageImage.Name = "tabPageImage";
            this.tabPageImage.Tag = "";
            this.tabPageImage.UseVisualStyleBackColor = true;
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
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lblDiagnostics);
            this.tabPage1.Controls.Add(this.txtDiagnostics);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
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
            // IdpcInstrument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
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
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Ribbon ribbon1;
        private System.Windows.Forms.RibbonTab tabImage;
        private System.Windows.Forms.RibbonPanel ribbonPanel1;
        private System.Windows.Forms.RibbonTab tabFirmware;
        private System.Windows.Forms.RibbonButton btnAdd;
        private System.Windows.Forms.RibbonButton ribbonButton3;
        private System.Windows.Forms.RibbonButton ribbonButton4;
        private System.Windows.Forms.RibbonButton ribbonButton5;
        private System.Windows.Forms.RibbonButton ribbonButton6;
        private System.Windows.Forms.RibbonButton ribbonButton7;
        private System.Windows.Forms.RibbonButton btnClear;
        private System.Windows.Forms.RibbonButton btnLoad;
        private System.Windows.Forms.RibbonPanel ribbonPanel2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageImage;
        private System.Windows.Forms.TabPage tabPageFirmware;
        private XTerminal.Main.ListBox.iListBox iListBox1;
        private System.Windows.Forms.RibbonButton btnLoadFirmware;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gBoxPacks;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label lblNotice;
        private System.Windows.Forms.RibbonTab tabProperty;
        private System.Windows.Forms.TabPage tabPageProperty;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.LinkLabel lblModel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RibbonPanel ribbonPanel3;
        private System.Windows.Forms.RibbonButton btnRefresh;
        private System.Windows.Forms.RibbonButton btnShowHMI;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel lblMFGDate;
        private System.Windows.Forms.RibbonTab tabLanguage;
        private System.Windows.Forms.RibbonPanel ribbonPanel4;
        private System.Windows.Forms.RibbonButton btnLanguageRefresh;
        private System.Windows.Forms.RibbonButton btnLanguageLoad;
        private System.Windows.Forms.TabPage tabPageLanguage;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtLangNames;
        private System.Windows.Forms.GroupBox gboxLangList;
        private System.Windows.Forms.Label lblLoadLangNote;
        private System.Windows.Forms.Label lblLangNotice;
        private System.Windows.Forms.RibbonTab ribbonTab1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.RibbonPanel ribbonPanel5;
        private System.Windows.Forms.RibbonButton btnDiagnostics;
        private System.Windows.Forms.TextBox txtDiagnostics;
        private System.Windows.Forms.Label lblDiagnostics;
    }
}
