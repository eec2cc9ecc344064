// Stand-in for the RibbonStyle library's TabStrip: a ToolStrip of Tabs drawn by a
// TabStripProfessionalRenderer. Selecting a Tab checks it alone and tells the TabPageSwitcher.
using System;
using System.Windows.Forms;

namespace RibbonStyle
{
    public class TabStrip : ToolStrip
    {
        private Tab selectedTab;

        internal event EventHandler SelectedTabChanged;

        public TabStrip()
        {
            this.Renderer = new TabStripProfessionalRenderer();
        }

        public Tab SelectedTab
        {
            get { return selectedTab; }
            set
            {
                selectedTab = value;
                if (value == null) return;
                foreach (ToolStripItem item in Items)
                {
                    Tab tab = item as Tab;
                    if (tab != null) tab.Checked = tab == value;
                }
                SelectedTabChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Pixels by which neighbouring tabs overlap in the original; the callers set 0.</summary>
        public int TabOverlap { get; set; }
    }
}
