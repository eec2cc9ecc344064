namespace XTerminal.Main
{
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Windows.Forms;
    using BradaTia.Tool.ISP;
    using BradaTia.Tool.ISP.Devices;

    /// <summary>
    /// Loads an Intel HEX file into an NXP LPC chip through its serial bootloader (ISP).
    /// </summary>
    public class FormUpdateWizard : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboPort;
        private System.Windows.Forms.ComboBox cboDevice;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnClose;

        public FormUpdateWizard()
        {
            this.InitializeComponent();
            this.cboPort.Items.AddRange(SerialPort.GetPortNames());
            if (this.cboPort.Items.Count > 0) this.cboPort.SelectedIndex = 0;
            this.cboDevice.DisplayMember = "Name";
            this.cboDevice.Items.AddRange(new object[] { typeof(LPC1343), typeof(LPC1768), typeof(LPC1788), typeof(LPC2138), typeof(LPC2368) });
            this.cboDevice.SelectedItem = typeof(LPC2138);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cboPort = new System.Windows.Forms.ComboBox();
            this.cboDevice = new System.Windows.Forms.ComboBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Serial port:";
            // 
            // cboPort
            // 
            this.cboPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPort.Location = new System.Drawing.Point(100, 12);
            this.cboPort.Name = "cboPort";
            this.cboPort.Size = new System.Drawing.Size(150, 21);
            this.cboPort.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "Chip:";
            // 
            // cboDevice
            // 
            this.cboDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDevice.Location = new System.Drawing.Point(100, 42);
            this.cboDevice.Name = "cboDevice";
            this.cboDevice.Size = new System.Drawing.Size(150, 21);
            this.cboDevice.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Text = "HEX file:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(100, 72);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(280, 20);
            this.txtFileName.TabIndex = 2;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(386, 70);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(36, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 108);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(410, 20);
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(12, 135);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(410, 36);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(266, 180);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 4;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(347, 180);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            // 
            // FormUpdateWizard
            // 
            this.AcceptButton = this.btnStart;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(434, 215);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboPort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboDevice);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUpdateWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Intel HEX (*.hex)|*.hex|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK) this.txtFileName.Text = dlg.FileName;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.cboPort.Text))
            {
                MessageBox.Show("Please select a serial port.", "Update Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (!File.Exists(this.txtFileName.Text))
            {
                MessageBox.Show("Please select an existing HEX file.", "Update Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            this.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            bool ok = this.Start(this.cboPort.Text, (NXPDevice)Activator.CreateInstance((Type)this.cboDevice.SelectedItem), this.txtFileName.Text);
            this.Cursor = Cursors.Default;
            this.Enabled = true;

            if (ok)
                MessageBox.Show("Firmware update complete.", "Update Wizard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show("Firmware update failed.", "Update Wizard", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Downloads the HEX file into the chip on the port and verifies it; true when both succeed.
        /// The port runs at 115200 8N1, as for the DPC upgrade.
        /// </summary>
        public bool Start(string portName, NXPDevice device, string fileName)
        {
            this.progressBar.Value = 0;
            this.lblNote.Text = "Preparing...";
            SerialPort port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            try
            {
                port.Open();
                ISPLoader loader = new ISPLoader(port);
                loader.Device = device;
                loader.ErrorReceived += new ISPErrorReceivedEventHandler(this.loader_ErrorReceived);
                loader.ProgressChanged += new ISPProgressEventHandler(this.loader_ProgressChanged);
                return loader.OpenHexFile(fileName) && loader.Download() && loader.Verify();
            }
            catch (Exception ex)
            {
                this.lblNote.Text = ex.Message;
                return false;
            }
            finally
            {
                if (port.IsOpen) port.Close();
            }
        }

        private void loader_ProgressChanged(object sender, ISPProgressEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ISPProgressEventHandler(this.loader_ProgressChanged), new object[] { sender, e });
                return;
            }
            ISPLoader loader = sender as ISPLoader;
            if (loader == null || loader.UpperBounds <= 0) return;
            // Writing fills the bar to 80 percent and verifying fills the rest.
            if (e.EventType == ISPProgressEventType.Writing)
            {
                this.lblNote.Text = string.Format("Loading @ 0x{0:X8}", e.Current);
                this.progressBar.Value = (int)(Math.Min(e.Current, loader.UpperBounds) * 80 / loader.UpperBounds);
            }
            else if (e.EventType == ISPProgressEventType.Verifying)
            {
                this.lblNote.Text = string.Format("Verifying @ 0x{0:X8}", e.Current);
                this.progressBar.Value = 80 + (int)(Math.Min(e.Current, loader.UpperBounds) * 20 / loader.UpperBounds);
            }
            this.progressBar.Refresh();
            this.lblNote.Refresh();
        }

        private void loader_ErrorReceived(object sender, ISPErrorReceivedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ISPErrorReceivedEventHandler(this.loader_ErrorReceived), new object[] { sender, e });
                return;
            }
            this.lblNote.Text = string.Format("{0}: {1}", e.ErrorType, e.Message);
            this.lblNote.Refresh();
        }
    }
}
