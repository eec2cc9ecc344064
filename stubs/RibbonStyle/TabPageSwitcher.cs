// Stand-in for the RibbonStyle library's TabPageSwitcher: holds TabStripPages and shows only the
// selected one, filling the switcher; the Tab selected on its TabStrip picks the page.
using System;
using System.Windows.Forms;

namespace RibbonStyle
{
    public class TabPageSwitcher : Panel
    {
        private TabStrip tabStrip;
        private TabStripPage selectedTabStripPage;

        public TabStrip TabStrip
        {
            get { return tabStrip; }
            set
            {
                if (tabStrip != null) tabStrip.SelectedTabChanged -= tabStrip_SelectedTabChanged;
                tabStrip = value;
                if (tabStrip != null) tabStrip.SelectedTabChanged += tabStrip_SelectedTabChanged;
            }
        }

        public TabStripPage SelectedTabStripPage
        {
            get { return selectedTabStripPage; }
            set
            {
                selectedTabStripPage = value;
                foreach (Control ctrl in Controls)
                {
                    ShowIfSelected(ctrl);
                }
                if (value != null) value.BringToFront();
            }
        }

        private void tabStrip_SelectedTabChanged(object sender, EventArgs e)
        {
            Tab tab = tabStrip.SelectedTab;
            if (tab != null && tab.TabStripPage != null)
            {
                SelectedTabStripPage = tab.TabStripPage;
            }
        }

        private void ShowIfSelected(Control ctrl)
        {
            if (ctrl is TabStripPage)
            {
                ctrl.Dock = DockStyle.Fill;
                ctrl.Visible = ctrl == selectedTabStripPage;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            ShowIfSelected(e.Control);
        }
    }
}
