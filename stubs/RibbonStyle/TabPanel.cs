// Stand-in for the RibbonStyle library's TabPanel: a container panel painted as a ribbon group, a
// gradient from BaseColor to BaseColorOn with the Caption along its foot.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RibbonStyle
{
    public class TabPanel : Panel
    {
        private Color baseColor = Color.FromArgb(215, 227, 242);
        private Color baseColorOn = Color.FromArgb(215, 227, 242);
        private string caption = "";
        private int opacity = 255;

        public TabPanel()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; Invalidate(); }
        }

        public Color BaseColorOn
        {
            get { return baseColorOn; }
            set { baseColorOn = value; Invalidate(); }
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; Invalidate(); }
        }

        /// <summary>Alpha (0-255) of the gradient over the panel's BackColor.</summary>
        public int Opacity
        {
            get { return opacity; }
            set { opacity = value; Invalidate(); }
        }

        /// <summary>Fade speed of the original's hover glow; kept, not animated here.</summary>
        public int Speed { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (Width <= 0 || Height <= 0) return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle,
                Color.FromArgb(opacity, baseColor), Color.FromArgb(opacity, baseColorOn), LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (!string.IsNullOrEmpty(caption))
            {
                Rectangle foot = new Rectangle(0, Height - Font.Height - 2, Width, Font.Height + 2);
                TextRenderer.DrawText(e.Graphics, caption, Font, foot, Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
