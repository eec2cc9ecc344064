// Stand-in for the RibbonStyle library's RibbonButton: a flat button showing img above its text,
// with img_on under the mouse and img_click while pressed (img_back otherwise) behind them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
    public class RibbonButton : Button
    {
        private bool hover;
        private bool pressed;
        private Image image;

        public RibbonButton()
        {
            this.FlatStyle = FlatStyle.Flat;
        }

        public Image img
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        public Image img_back { get; set; }
        public Image img_on { get; set; }
        public Image img_click { get; set; }

        // Folder and file of the original's image loading, and its information tip; the callers
        // set them, nothing here reads them.
        public string folder { get; set; }
        public string filename { get; set; }
        public Color InfoColor { get; set; }
        public string InfoTitle { get; set; }
        public string InfoComment { get; set; }
        public string InfoImage { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            hover = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = pressed = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            pressed = mevent.Button == MouseButtons.Left;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            pressed = false;
            base.OnMouseUp(mevent);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            OnPaintBackground(pevent);

            Image back = pressed && img_click != null ? img_click : hover && img_on != null ? img_on : img_back;
            if (back != null && Enabled)
            {
                g.DrawImage(back, ClientRectangle);
            }

            int top = 2;
            if (image != null)
            {
                Rectangle at = new Rectangle((Width - image.Width) / 2, top, image.Width, image.Height);
                if (Enabled)
                {
                    g.DrawImage(image, at);
                }
                else
                {
                    ControlPaint.DrawImageDisabled(g, image, at.X, at.Y, BackColor);
                }
                top = at.Bottom;
            }
            Rectangle textArea = new Rectangle(0, top, Width, Height - top);
            TextRenderer.DrawText(g, Text, Font, textArea, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
