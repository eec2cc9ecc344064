using System;
using System.Windows.Forms;
using XTerminal.Main.Instrument;

namespace XTerminal.Main
{
    /// <summary>
    /// The baud rate the scan uses (Profile [Instrument] Baudrate, read by FormEntry).
    /// </summary>
    public partial class FormSerialport : Form
    {
        public FormSerialport()
        {
            InitializeComponent();
            int baudRate;
            // A missing or non-numeric setting shows 9600, the rate the scan then falls back to.
            if (!int.TryParse(new Profile().GetValue("Instrument", "Baudrate"), out baudRate))
            {
                baudRate = 9600;
            }
            if (!cmbBaudRate.Items.Contains(baudRate.ToString()))
            {
                cmbBaudRate.Items.Add(baudRate.ToString());
            }
            cmbBaudRate.SelectedItem = baudRate.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            new Profile().SetValue("Instrument", "Baudrate", cmbBaudRate.SelectedItem.ToString());
            this.DialogResult = DialogResult.OK;
        }
    }
}
