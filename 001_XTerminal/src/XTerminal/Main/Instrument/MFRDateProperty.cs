using System;
using System.Windows.Forms;

namespace XTerminal.Main.Instrument
{
    /// <summary>
    /// Modal editor for an instrument's manufacture date; the caller reads MFRDate when it returns
    /// OK. Only the date part is kept.
    /// </summary>
    public partial class MFRDateProperty : Form
    {
        public MFRDateProperty()
        {
            InitializeComponent();
        }

        public DateTime MFRDate
        {
            get { return dtpMFRDate.Value.Date; }
            set { dtpMFRDate.Value = value; }
        }
    }
}
