/*
 * Draws one instrument as a rounded card and opens that instrument's dialog when clicked. OnPaint
 * fills and outlines a rounded rectangle, then, once Instrument is set, draws its image on the
 * left. Next to the image it draws three localized labels right-aligned in a 300-pixel column with
 * the model, serial number and firmware version beside them, plus the port on the first row. Mouse
 * enter and leave swap the fill color through BackColor, which repaints at once.
 */
#region Using Directives

using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.ComponentModel;

#endregion

namespace XTerminal.Main.Instrument {
    public class iInstrumentItem : Control {
        #region Members

        /// <summary>
        /// Supplies the label texts. The culture is read once when the control is built, so later
        /// changes to the thread's UI culture are not picked up.
        /// </summary>
        private ResourceManager res = new ResourceManager(typeof(iInstrumentItem));
        private CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;

        private Form subForm = null;
        private iInstrument machine = null;

        /// <summary>
        /// Used only for the label column; the constructor sets Far alignment so labels end flush
        /// against x = 300.
        /// </summary>
        StringFormat format = new StringFormat();

        /// <summary>
        /// DrawRoundedRectangle sets this pen's caps to Round on every paint.
        /// </summary>
        Pen pBorder = new Pen(Color.LightBlue, 1);
        /// <summary>
        /// Holds the hover color for the rounded fill; the base Control.BackColor is hidden, not
        /// changed.
        /// </summary>
        Color backColor = Color.White;

        #endregion

        #region Constructors

        public iInstrumentItem() {
            Cursor = Cursors.Hand;
            Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // UserPaint makes OnPaint do all drawing; double buffering keeps the repaint on every
            // hover change from flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

            format.Alignment = StringAlignment.Far;
        }

        #endregion

        #region Properties

        /// <summary>
        /// OnMouseClick assigns each new dialog here and disposes it after it closes, but the
        /// reference is kept.
        /// </summary>
        public Form SubForm { // Form非组件，需要自行释放
            get { return subForm; }
            set { subForm = value; }
        }

        public iInstrument Instrument {
            get { return machine; }
            set {
                machine = value;
            }
        }

        /// <summary>
        /// Refresh repaints synchronously, so the new fill shows as soon as the mouse enters or
        /// leaves.
        /// </summary>
        public new Color BackColor {
            get { return backColor; }
            set {
                backColor = value;
                Refresh();
            }
        }
        #endregion

        #region Events

        protected override void OnPaint(PaintEventArgs e) {
            if (DesignMode)
                return;

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.CompositingQuality = CompositingQuality.HighQuality;

            // For a 400x80 control, rc is (1,1,395,78) and the fill uses (1,1,393,76). The border
            // is then shrunk by the pen width to (2,2,393,76).
            Rectangle rc = new Rectangle(1, 1, Width - 5, Height - 2);
            FillRoundedRectangle(g, new Rectangle(rc.Left, rc.Top, rc.Width - 2, rc.Height - 2), 20, backColor);
            DrawRoundedRectangle(g, rc, 20, pBorder);

            // Text color follows the parent, so a Parent must exist when painting; the brush is
            // disposed after drawing.
            Brush forceBrush = new SolidBrush(Parent.ForeColor);

            if (this.Instrument != null) {
                // The image is drawn at its native size, 20 pixels from the left and centered
                // vertically.
                g.DrawImage(this.Instrument.Image, new Rectangle(20, (Height - this.Instrument.Image.Height) / 2,
                    this.Instrument.Image.Width, this.Instrument.Image.Height), 0, 0, this.Instrument.Image.Width, this.Instrument.Image.Height, GraphicsUnit.Pixel);

                int itemHeight = (int)Font.GetHeight() + 1;
                // Spreads three rows evenly. With Height 80 and itemHeight 16, offset =
                // (80-10-48)/4 = 5 by integer division, so the rows sit at y = 5, 26 and 47.
                int offset = (Height - 10 - itemHeight * 3) / 4;

                string model = res.GetString("Model", cultureInfo);
                string serial = res.GetString("SerialNumber", cultureInfo);
                string version = res.GetString("FirmwareVersion", cultureInfo);
                string port = res.GetString("PortName", cultureInfo);
                string status = res.GetString("Status", cultureInfo);
                g.DrawString(string.Format("{0}:", model), Font,
                    forceBrush, new RectangleF(0, offset, 300, itemHeight), format);
                g.DrawString(string.Format("{0}:", serial), Font,
                    forceBrush, new RectangleF(0, offset * 2 + itemHeight, 300, itemHeight), format);
                g.DrawString(string.Format("{0}:", version), Font,
                    forceBrush, new RectangleF(0, offset * 3 + itemHeight * 2, 300, itemHeight), format);

                // Values start at x = 310, ten pixels right of the label column.
                g.DrawString(string.Format("{0}", this.Instrument.Model), Font,
                    forceBrush, new PointF(310, offset));
                g.DrawString(string.Format("{0}", this.Instrument.SerialNumber), Font,
                    forceBrush, new PointF(310, offset * 2 + itemHeight));
                g.DrawString(string.Format("{0}", this.Instrument.FwVersion), Font,
                    forceBrush, new PointF(310, offset * 3 + itemHeight * 2));

                // Port label and value share one string on the first row at x = 450.
                g.DrawString(string.Format("{0}:  {1}", port, this.Instrument.PortName), Font,
                    forceBrush, new PointF(450, offset));
            }           
            forceBrush.Dispose();

            base.OnPaint(e);
        }

        protected override void OnMouseClick(MouseEventArgs e) {
            // Right clicks are ignored, and base.OnMouseClick runs only for handled clicks, so the
            // MouseClick event fires only then.
            if (e.Button != MouseButtons.Right && Instrument != null) {
                // InstrumentType must be a Form type with a constructor taking the instrument;
                // otherwise creation or the cast throws.
                SubForm = (Form)Activator.CreateInstance(Instrument.InstrumentType, Instrument);
                SubForm.ShowDialog();
                SubForm.Dispose();

                base.OnMouseClick(e);
            }
        }

        protected override void OnMouseEnter(EventArgs e) {
            BackColor = Color.FromArgb(215, 227, 242);
            if (Parent != null)
                Parent.Focus();
            
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e) {
            BackColor = Color.White;
            
            base.OnMouseLeave(e);
        }

        protected override void OnSizeChanged(EventArgs e) {
            // Layout depends on Width and Height, so a resize forces a full repaint.
            Refresh();
            base.OnSizeChanged(e);
        }

        #endregion

        #region Methods

        private void DrawRoundedRectangle(Graphics g, Rectangle bounds, int radius, Pen pen) {
            // A 1-pixel pen gives an offset of 1, so the outline is drawn one pixel inside bounds
            // on each side.
            int strokeOffset = Convert.ToInt32(Math.Ceiling(pen.Width));
            bounds = Rectangle.Inflate(bounds, -strokeOffset, -strokeOffset);

            pen.EndCap = pen.StartCap = LineCap.Round;

            GraphicsPath gfxPath = new GraphicsPath();
            // radius is passed as the arc's width and height, so each corner is a quarter circle
            // of diameter 20. The arcs run clockwise from the top-left corner.
            gfxPath.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
            gfxPath.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
            gfxPath.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
            gfxPath.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
            // Closing the figure joins the four arcs with straight edges.
            gfxPath.CloseAllFigures();

            g.DrawPath(pen, gfxPath);
            gfxPath.Dispose();
        }

        private void FillRoundedRectangle(Graphics g, Rectangle bounds, int radius, Color fillColor) {
            // Same path as the border, but with no inset, so the fill reaches the full bounds.
            GraphicsPath gfxPath = new GraphicsPath();
            gfxPath.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
            gfxPath.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
            gfxPath.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
            gfxPath.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
            gfxPath.CloseAllFigures();

            using (Brush brush = new SolidBrush(fillColor))
                g.FillPath(brush, gfxPath);
            gfxPath.Dispose();
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(iInstrumentItem));
            this.SuspendLayout();
            // 
            // iInstrumentItem
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
