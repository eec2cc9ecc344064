namespace XTerminal.Main.Instrument
{
    partial class IPGCInstrument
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPGCInstrument));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPageSwitcher1 = new RibbonStyle.TabPageSwitcher();
            this.tabStripPage3 = new RibbonStyle.TabStripPage();
            this.lblNotice = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblFirmwareVersion = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblFileName = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.lblVersion = new RibbonStyle.TabPanel();
            this.btnUpgradeLoad = new RibbonStyle.RibbonButton();
            this.tabStripPage2 = new RibbonStyle.TabStripPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tabPanel9 = new RibbonStyle.TabPanel();
            this.tabStripPage1 = new RibbonStyle.TabStripPage();
            this.iListBox1 = new XTerminal.Main.ListBox.iListBox();
            this.tabPanel5 = new RibbonStyle.TabPanel();
            this.tabStripPage4 = new RibbonStyle.TabStripPage();
            this.tabPanel4 = new RibbonStyle.TabPanel();
            this.tabPanel1 = new RibbonStyle.TabPanel();
            this.tabPanel2 = new RibbonStyle.TabPanel();
            this.tabInstrument = new RibbonStyle.TabStrip();
            this.tabFirmware = new RibbonStyle.Tab();
            this.label4 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1.SuspendLayout();
            this.tabPageSwitcher1.SuspendLayout();
            this.tabStripPage3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.lblVersion.SuspendLayout();
            this.tabStripPage2.SuspendLayout();
            this.tabStripPage1.SuspendLayout();
            this.tabStripPage4.SuspendLayout();
            this.tabInstrument.SuspendLayout();
            this.statusStrip1.SuspendLayout();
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
            this.tabPageSwitcher1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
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
            this.tabStripPage3.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage3.Caption = "";
            this.tabStripPage3.Controls.Add(this.lblNotice);
            this.tabStripPage3.Controls.Add(this.groupBox4);
            this.tabStripPage3.Controls.Add(this.groupBox2);
            this.tabStripPage3.Controls.Add(this.lblVersion);
            resources.ApplyResources(this.tabStripPage3, "tabStripPage3");
            this.tabStripPage3.Name = "tabStripPage3";
            this.tabStripPage3.Opacity = 255;
            this.tabStripPage3.Speed = 8;
            // 
            // lblNotice
            // 
            this.lblNotice.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lblNotice, "lblNotice");
            this.lblNotice.ForeColor = System.Drawing.Color.Red;
            this.lblNotice.Name = "lblNotice";
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.lblFirmwareVersion);
            this.groupBox4.Controls.Add(this.lblSerialNumber);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // lblFirmwareVersion
            // 
            resources.ApplyResources(this.lblFirmwareVersion, "lblFirmwareVersion");
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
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
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.lblFileName);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.TabStop = true;
            this.lblFileName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFileName_LinkClicked);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.lblVersion.Caption = "";
            this.lblVersion.Controls.Add(this.btnUpgradeLoad);
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Opacity = 255;
            this.lblVersion.Speed = 1;
            // 
            // btnUpgradeLoad
            // 
            this.btnUpgradeLoad.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUpgradeLoad, "btnUpgradeLoad");
            this.btnUpgradeLoad.filename = null;
            this.btnUpgradeLoad.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeLoad.FlatAppearance.BorderSize = 0;
            this.btnUpgradeLoad.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeLoad.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.btnUpgradeLoad.folder = null;
            this.btnUpgradeLoad.img = ((System.Drawing.Image)(resources.GetObject("btnUpgradeLoad.img")));
            this.btnUpgradeLoad.img_back = null;
            this.btnUpgradeLoad.img_click = global::XTerminal.Properties.Resources.B_click1;
            this.btnUpgradeLoad.img_on = global::XTerminal.Properties.Resources.B_on1;
            this.btnUpgradeLoad.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.btnUpgradeLoad.InfoComment = "Watch the last and critical error logs";
            this.btnUpgradeLoad.InfoImage = "";
            this.btnUpgradeLoad.InfoTitle = "Log Window";
            this.btnUpgradeLoad.Name = "btnUpgradeLoad";
            this.btnUpgradeLoad.Tag = "";
            this.btnUpgradeLoad.UseVisualStyleBackColor = true;
            this.btnUpgradeLoad.Click += new System.EventHandler(this.btnUpgradeLoad_Click);
            // 
            // tabStripPage2
            // 
            this.tabStripPage2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabStripPage2.Caption = "";
            this.tabStripPage2.Controls.Add(this.groupBox1);
            this.tabStripPage2.Controls.Add(this.tabPanel9);
            resources.ApplyResources(this.tabStripPage2, "tabStripPage2");
            this.tabStripPage2.Name = "tabStripPage2";
            this.tabStripPage2.Opacity = 255;
            this.tabStripPage2.Speed = 8;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tabPanel9
            // 
            this.tabPanel9.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel9.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel9.Caption = "";
            resources.ApplyResources(this.tabPanel9, "tabPanel9");
            this.tabPanel9.Name = "tabPanel9";
            this.tabPanel9.Opacity = 255;
            this.tabPanel9.Speed = 1;
            // 
            // tabStripPage1
            // 
            this.tabStripPage1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage1.Caption = "";
            this.tabStripPage1.Controls.Add(this.iListBox1);
            this.tabStripPage1.Controls.Add(this.tabPanel5);
            resources.ApplyResources(this.tabStripPage1, "tabStripPage1");
            this.tabStripPage1.Name = "tabStripPage1";
            this.tabStripPage1.Opacity = 255;
            this.tabStripPage1.Speed = 8;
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
            // tabPanel5
            // 
            this.tabPanel5.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel5.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel5.Caption = "";
            resources.ApplyResources(this.tabPanel5, "tabPanel5");
            this.tabPanel5.Name = "tabPanel5";
            this.tabPanel5.Opacity = 255;
            this.tabPanel5.Speed = 1;
            // 
            // tabStripPage4
            // 
            this.tabStripPage4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabStripPage4.Caption = "";
            this.tabStripPage4.Controls.Add(this.tabPanel4);
            this.tabStripPage4.Controls.Add(this.tabPanel1);
            this.tabStripPage4.Controls.Add(this.tabPanel2);
            resources.ApplyResources(this.tabStripPage4, "tabStripPage4");
            this.tabStripPage4.Name = "tabStripPage4";
            this.tabStripPage4.Opacity = 255;
            this.tabStripPage4.Speed = 8;
            // 
            // tabPanel4
            // 
            this.tabPanel4.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel4.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel4.Caption = "";
            resources.ApplyResources(this.tabPanel4, "tabPanel4");
            this.tabPanel4.Name = "tabPanel4";
            this.tabPanel4.Opacity = 255;
            this.tabPanel4.Speed = 1;
            // 
            // tabPanel1
            // 
            this.tabPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel1.Caption = "";
            resources.ApplyResources(this.tabPanel1, "tabPanel1");
            this.tabPanel1.Name = "tabPanel1";
            this.tabPanel1.Opacity = 255;
            this.tabPanel1.Speed = 1;
            // 
            // tabPanel2
            // 
            this.tabPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tabPanel2.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.tabPanel2.Caption = "";
            resources.ApplyResources(this.tabPanel2, "tabPanel2");
            this.tabPanel2.Name = "tabPanel2";
            this.tabPanel2.Opacity = 255;
            this.tabPanel2.Speed = 1;
            // 
            // tabInstrument
            // 
            resources.ApplyResources(this.tabInstrument, "tabInstrument");
            this.tabInstrument.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.tabInstrument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabInstrument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabFirmware});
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
            this.tabFirmware.ForeColor = System.Drawing.Color.FromArgb(44, 90, 154);
            this.tabFirmware.Margin = new System.Windows.Forms.Padding(6, 1, 0, 2);
            this.tabFirmware.Name = "tabFirmware";
            this.tabFirmware.TabStripPage = this.tabStripPage3;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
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
            // IPGCInstrument
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "IPGCInstrument";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IapcInstrument_FormClosing);
            this.panel1.ResumeLayout(false);
            this.tabPageSwitcher1.ResumeLayout(false);
            this.tabStripPage3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.lblVersion.ResumeLayout(false);
            this.tabStripPage2.ResumeLayout(false);
            this.tabStripPage1.ResumeLayout(false);
            this.tabStripPage4.ResumeLayout(false);
            this.tabInstrument.ResumeLayout(false);
            this.tabInstrument.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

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
        private XTerminal.Main.ListBox.iListBox iListBox1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private RibbonStyle.RibbonButton btnUpgradeLoad;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblSerialNumber;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblFirmwareVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel lblFileName;
        private System.Windows.Forms.Label lblNotice;
    }
}
