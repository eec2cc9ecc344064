/*
 * A fixed-size dialog that lists the machine's serial ports and lets the user pick one. On OK it
 * stores the choice in PortName and closes with DialogResult.OK; Cancel closes through
 * CancelButton. XType is preset to the IapcInstrument type for the caller to read.
 */
namespace XTerminal.Main
{
    using System;
    using System.IO.Ports;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the serial port of the APC calibrator to update. XType is the form FormEntry opens
    /// on that port.
    /// </summary>
    public class XapcUpdateWizard : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboPort;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public string PortName { get; set; }

        public Type XType { get; set; }

        public XapcUpdateWizard()
        {
            this.InitializeComponent();
            this.XType = typeof(XTerminal.Main.Instrument.IapcInstrument);
            this.cboPort.Items.AddRange(SerialPort.GetPortNames());
            // With no ports found the list stays empty, and OK then only shows the warning.
            if (this.cboPort.Items.Count > 0) this.cboPort.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cboPort = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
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
            this.cboPort.Location = new System.Drawing.Point(90, 12);
            this.cboPort.Name = "cboPort";
            this.cboPort.Size = new System.Drawing.Size(150, 21);
            this.cboPort.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(84, 50);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // XapcUpdateWizard
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(254, 85);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboPort);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XapcUpdateWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "APC Update Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.cboPort.Text))
            {
                MessageBox.Show("Please select a serial port.", "APC Update Wizard", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.PortName = this.cboPort.Text;
            // Setting DialogResult closes a modal dialog; the OK button has no DialogResult of its
            // own, so the empty-port check can keep the dialog open.
            this.DialogResult = DialogResult.OK;
        }
    }
}
