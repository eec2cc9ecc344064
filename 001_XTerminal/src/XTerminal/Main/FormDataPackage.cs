using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using BradaTia.Communication.CPPI;

namespace XTerminal.Main
{
    /// <summary>
    /// Makes a CPPI telegram from address, code and data, and decodes a received frame.
    /// </summary>
    public partial class FormDataPackage : Form
    {
        public FormDataPackage()
        {
            InitializeComponent();
        }

        private void btnMake_Click(object sender, EventArgs e)
        {
            string result;
            if (MakeTelegram(txtAddress.Text, txtCode.Text, txtData.Text, out result))
                txtTelegram.Text = result;
            else
                MessageBox.Show(result, "XTerminal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnDecode_Click(object sender, EventArgs e)
        {
            string result;
            if (Decode(txtReceived.Text, out result))
                txtDecoded.Text = result;
            else
                MessageBox.Show(result, "XTerminal", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The frame for a one-byte address, a 16-bit code and data bytes, all in hex. False, with
        /// the message in result, when one of them is not hex.
        /// </summary>
        public bool MakeTelegram(string address, string code, string data, out string result)
        {
            byte addressByte;
            ushort codeWord;
            byte[] block;
            if (!byte.TryParse(address.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out addressByte) ||
                !ushort.TryParse(code.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out codeWord) ||
                !HexText.TryParse(data, out block))
            {
                result = "Address (00-FF), code (0000-FFFF) and data must be written in hex.";
                return false;
            }
            result = HexText.ToText(new CTelegram(addressByte, codeWord, block).Telegram);
            return true;
        }

        /// <summary>
        /// The response of a received frame written in hex and, when it parsed, its address, code
        /// and block. False, with the message in result, when the text is not hex.
        /// </summary>
        public bool Decode(string frame, out string result)
        {
            byte[] buffer;
            if (!HexText.TryParse(frame, out buffer))
            {
                result = "The frame must be bytes in hex, such as AA BB CC DD ...";
                return false;
            }
            CDatagram datagram = new CDatagram(buffer);
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Response: {0}\r\n", datagram.Response);
            // Address, code and block are read only from a frame whose CRC matched.
            if (datagram.Response == CResponse.OK || datagram.Response == CResponse.CError)
            {
                sb.AppendFormat("Address: {0:X2}\r\n", datagram.Address);
                sb.AppendFormat("Code: {0:X4}\r\n", datagram.Code);
                sb.AppendFormat("Block: {0}\r\n", HexText.ToText(datagram.Block));
            }
            result = sb.ToString();
            return true;
        }
    }
}
