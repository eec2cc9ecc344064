using System.Windows.Forms;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// Modal editor for an instrument's model; the caller reads aModel when it returns OK.
    /// </summary>
    public partial class InstrumentModelProperty : Form
    {
        public InstrumentModelProperty()
        {
            InitializeComponent();
        }

        public string aModel
        {
            get { return txtModel.Text; }
            set { txtModel.Text = value; }
        }
    }
}
