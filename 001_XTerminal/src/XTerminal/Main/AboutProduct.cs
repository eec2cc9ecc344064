using System.Reflection;
using System.Windows.Forms;

namespace XTerminal.Main
{
    public partial class AboutProduct : Form
    {
        public AboutProduct()
        {
            InitializeComponent();
            lblProduct.Text = Application.ProductName;
            // The assembly version, as the main window's title shows it.
            lblVersion.Text = string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
