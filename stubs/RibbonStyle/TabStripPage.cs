// Stand-in for the RibbonStyle library's TabStripPage: one page of a TabPageSwitcher, painted like a
// TabPanel.
namespace RibbonStyle
{
    public class TabStripPage : TabPanel
    {
    }
}
