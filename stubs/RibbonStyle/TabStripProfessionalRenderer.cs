// Stand-in for the RibbonStyle library's TabStripProfessionalRenderer: draws a TabStrip's Tabs, the
// checked one in BaseColor (the colour of the pages) and the one under the mouse in HaloColor.
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
    public class TabStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        public Color BaseColor { get; set; } = Color.FromArgb(215, 227, 242);

        public Color HaloColor { get; set; } = Color.White;

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
            if (button != null && button.Checked)
            {
                using (SolidBrush brush = new SolidBrush(BaseColor))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
                using (Pen pen = new Pen(ControlPaint.Dark(BaseColor)))
                {
                    e.Graphics.DrawLines(pen, new Point[] { new Point(0, rect.Bottom), new Point(0, 0),
                        new Point(rect.Right - 1, 0), new Point(rect.Right - 1, rect.Bottom) });
                }
            }
            else if (e.Item.Selected)
            {
                using (SolidBrush brush = new SolidBrush(HaloColor))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
            }
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(e.ToolStrip.BackColor))
            {
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
