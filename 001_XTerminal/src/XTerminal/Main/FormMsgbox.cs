using System.Windows.Forms;

namespace XTerminal.Main
{
    /// <summary>
    /// Shows a message while the caller works; shown with Show() and closed by the caller.
    /// </summary>
    public partial class FormMsgbox : Form
    {
        public FormMsgbox(string message)
        {
            InitializeComponent();
            lblMessage.Text = message;
        }
    }
}
