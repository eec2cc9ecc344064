/*
 * Shows an iLPC instrument's model, serial number, firmware version and manufacture date, and lets
 * the user edit the model and date, reset the instrument and flash a HEX file. Each action calls
 * one method on the iLPC held for the window's lifetime and reports its boolean result in a
 * message box or by refreshing the matching label. The chosen file's full path travels in
 * lblFileName.Tag and its bare name in the label's text; the upgrade button reads the path back
 * from the Tag. Closing the form closes the instrument.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// The LPC instrument's window: model and manufacture date (editable), reset, and firmware
    /// upgrade from a HEX file through the FM flasher.
    /// </summary>
    public partial class IlpcInstrument : Form
    {
        /// <summary>
        /// Set once by the constructor, which reads it straight away, so a null argument throws
        /// there.
        /// </summary>
        private iLPC instrument = null;

        public IlpcInstrument(iLPC m)
        {
            InitializeComponent();
            this.instrument = m;
            lblModel.Text = this.instrument.Model;
            lblSerialNumber.Text = this.instrument.SerialNumber;
            lblFirmwareVersion.Text = this.instrument.FwVersion.Text;
            DateTime dt;
            // A failed read shows "???" instead of a date; the yyyy/MM/dd format pads month and
            // day to two digits.
            if (this.instrument.GetMFRDate(out dt))
            {
                lblMFGDate.Text = string.Format("{0:yyyy/MM/dd}", dt);
            }
            else
            {
                lblMFGDate.Text = "???";
            }
            // "???" is not a valid path, so the upgrade refuses to start until a file is chosen.
            lblFileName.Tag = "???";
            lblFileName.Text = "???";
        }

        private void IlpcInstrument_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.instrument.Close();
        }

        private void lblModel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            InstrumentModelProperty dialog = new InstrumentModelProperty();
            dialog.aModel = this.instrument.Model;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (!this.instrument.SetModel(dialog.aModel))
                {
                    MessageBox.Show("Edit instrument model failed.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The label is filled from instrument.Model after Update, not from the
                    // dialog's text, so it shows what the instrument reports.
                    this.instrument.Update();
                    lblModel.Text = this.instrument.Model;
                }
            }
        }

        private void lblMFGDate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DateTime dt;
            // An unreadable date starts the picker at the current date so it still has a valid
            // value.
            if (!this.instrument.GetMFRDate(out dt))
            {
                dt = DateTime.Now;
            }
            MFRDateProperty dialog = new MFRDateProperty();
            dialog.MFRDate = dt;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (this.instrument.SetMFRDate(dialog.MFRDate))
                {
                    // Unlike the model edit, the label is set from the dialog's value without
                    // rereading the instrument.
                    lblMFGDate.Text = string.Format("{0:yyyy/MM/dd}", dialog.MFRDate);
                }
                else
                {
                    MessageBox.Show("Modify instrument's MFG-date failed.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            if (this.instrument.Reset())
            {
                MessageBox.Show("Instrument reset.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Reset instrument failed.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lblFileName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "*.HEX|*.HEX";
            // The dialog opens in the ServicePack folder beside the executable and lists only .HEX
            // files.
            dialog.InitialDirectory = Application.StartupPath + "\\ServicePack";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The Tag keeps the full path for btnUpgradeLoad_Click; the label shows only the
                // file name.
                lblFileName.Tag = dialog.FileName;
                lblFileName.Text = new FileInfo(dialog.FileName).Name;
            }
        }

        private void btnUpgradeLoad_Click(object sender, EventArgs e)
        {
            // The Tag always holds either the "???" set in the constructor or the last chosen
            // path, so ToString is never called on null.
            string filename = lblFileName.Tag.ToString();
            if (!File.Exists(filename))
            {
                MessageBox.Show("File does not exist, please select an available file.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The same ISP loading note as the PGC: flashing starts when it is closed.
            FormPGCMessage notice = new FormPGCMessage();
            notice.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            notice.Dispose();
            lblNotice.Visible = true;
            lblNotice.Text = "Upgrading firmware, be patient......" + "\r\n" + "\r\n" + "(This process may take several minutes, please do not interrupt the upgrade process)";
            // Refresh paints the notice now, before the long Upgrade call occupies this thread.
            lblNotice.Refresh();
            // Upgrade closes the port for the flasher and reopens it afterwards.
            if (!this.instrument.Upgrade(filename))
            {
                MessageBox.Show("Upgrading failed, please try again.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("Firmware upgrade succeed, please restart the instrument manually.", "Terminal", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // The notice is hidden on either outcome, only after the user dismisses the result
            // message box.
            lblNotice.Visible = false;
        }
    }
}
