using System;
using System.IO;
using System.Windows.Forms;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// The window shared by the instruments flashed through the LSD bootloader (DPG, DPGw, CDP):
    /// the instrument's identity, the service pack file with its version, and the upgrade with its
    /// progress. A subclass supplies the version marker and the flashing sequence of its class.
    /// </summary>
    public abstract partial class LSDInstrument : Form
    {
        private iInstrument instrument = null;

        protected LSDInstrument(iInstrument m)
        {
            InitializeComponent();
            this.instrument = m;
            lblModel.Text = this.instrument.Model;
            lblSerialNumber.Text = this.instrument.SerialNumber;
            lblFirmwareVersion.Text = this.instrument.FwVersion.Text;
            // "???" is not a valid path, so the upgrade refuses to start until a file is chosen.
            lblFileName.Tag = "???";
            lblFileName.Text = "???";
            lblServicePackVersion.Text = "???";
        }

        /// <summary>
        /// The version the service pack file carries, "???" without its marker.
        /// </summary>
        protected abstract string GetServicePackVersion(string fileName);

        /// <summary>
        /// Puts the instrument into its bootloader, flashes the file and starts the application.
        /// </summary>
        protected abstract bool LoadServicePack(string fileName);

        /// <summary>
        /// Fed by the instrument's OnLoadingProgressChanged event while the file is written.
        /// </summary>
        protected void LoadingProgressChanged(float percent)
        {
            progressBar1.Value = Math.Max(0, Math.Min(100, (int)percent));
            progressBar1.Refresh();
        }

        /// <summary>
        /// Closing the window also closes the instrument.
        /// </summary>
        private void LSDInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.instrument.Close();
        }

        private void lblFileName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Service pack (*.txt)|*.txt;*.TXT|All files (*.*)|*.*";
            dialog.InitialDirectory = Application.StartupPath + "\\ServicePack";
            // Cancelling the dialog leaves the current selection unchanged.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                lblFileName.Tag = dialog.FileName;
                lblFileName.Text = new FileInfo(dialog.FileName).Name;
                lblServicePackVersion.Text = GetServicePackVersion(dialog.FileName);
            }
        }

        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            string filename = lblFileName.Tag.ToString();
            if (!File.Exists(filename))
            {
                MessageBox.Show("File does not exist, please select an available file.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            btnUpgrade.Enabled = false;
            progressBar1.Value = 0;
            toolStripStatusLabel1.Text = "Upgrading firmware, please do not interrupt the upgrade process......";
            statusStrip1.Refresh();
            if (!this.instrument.IsOpen)
            {
                this.instrument.Open();
            }
            if (LoadServicePack(filename))
            {
                progressBar1.Value = 100;
                toolStripStatusLabel1.Text = "Firmware upgrade succeed.";
            }
            else
            {
                toolStripStatusLabel1.Text = "Upgrading failed, please try again.";
            }
            btnUpgrade.Enabled = true;
        }
    }
}
