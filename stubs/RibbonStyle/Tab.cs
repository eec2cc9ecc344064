// Stand-in for the RibbonStyle library's Tab: a button of a TabStrip that selects its TabStripPage.
using System;
using System.Windows.Forms;

namespace RibbonStyle
{
    public class Tab : ToolStripButton
    {
        public TabStripPage TabStripPage { get; set; }

        protected override void OnClick(EventArgs e)
        {
            TabStrip strip = this.Owner as TabStrip;
            if (strip != null)
            {
                strip.SelectedTab = this;
            }
            base.OnClick(e);
        }
    }
}
