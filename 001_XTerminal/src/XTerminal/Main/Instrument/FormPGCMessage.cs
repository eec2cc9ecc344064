using System.Windows.Forms;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// The note shown before the LPC firmware is flashed through its ISP bootloader; flashing
    /// starts when it closes.
    /// </summary>
    public partial class FormPGCMessage : Form
    {
        public FormPGCMessage()
        {
            InitializeComponent();
        }
    }
}
