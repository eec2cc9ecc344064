using System;
using System.CRC;
using System.Text;
using System.Windows.Forms;

namespace XTerminal.Main
{
    public partial class FormCRCCalc : Form
    {
        public FormCRCCalc()
        {
            InitializeComponent();
        }

        private void btnCalc_Click(object sender, EventArgs e)
        {
            string result;
            if (Calculate(txtData.Text, out result))
            {
                txtResult.Text = result;
            }
            else
            {
                MessageBox.Show(result, "XTerminal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// One line per CRCCoding with the CRC of the hex bytes in text, such as
        /// "CRC16CCITT: 29B1". False, with the message in result, when text is not hex.
        /// </summary>
        public bool Calculate(string text, out string result)
        {
            byte[] data;
            if (!HexText.TryParse(text, out data))
            {
                result = "The data must be bytes in hex, such as 01 A2 FF.";
                return false;
            }
            StringBuilder sb = new StringBuilder();
            foreach (CRCCoding coding in Enum.GetValues(typeof(CRCCoding)))
            {
                ulong sum = new CRCEntity(coding).Sum(data);
                sb.AppendFormat("{0}: {1}\r\n", coding, sum.ToString(coding == CRCCoding.CRC32 ? "X8" : "X4"));
            }
            result = sb.ToString();
            return true;
        }
    }
}
