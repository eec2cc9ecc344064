namespace HMITerminal.Main
{
    partial class FormEntry
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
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
            this.btnUpdatewizard});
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
            this.tabPanelEntry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelEntry.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelEntry.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.tabPanelEntry.Caption = "";
            this.tabPanelEntry.Controls.Add(this.btnConnect);
            this.tabPanelEntry.Name = "tabPanelEntry";
            this.tabPanelEntry.Opacity = ((byte)(255));
            this.tabPanelEntry.Speed = 1;
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.filename = null;
            this.btnConnect.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnConnect.FlatAppearance.BorderSize = 0;
            this.btnConnect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnConnect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnConnect.folder = null;
            this.btnConnect.img = ((System.Drawing.Image)(resources.GetObject("btnConnect.img")));
            this.btnConnect.img_back = null;
            this.btnConnect.img_click = global::HMITerminal.Properties.Resources.B_click1;
            this.btnConnect.img_on = global::HMITerminal.Properties.Resources.B_on1;
            this.btnConnect.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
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
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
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

        #endregion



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
    }
}
