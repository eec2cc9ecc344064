/*
 * A custom-drawn WinForms control that paints one row of a firmware file list. Each row shows a
 * rounded background, an image-or-font icon, the file name without its extension, and a localized
 * status text with a matching icon. The setters for Status, VerifyText, BackColor and Selected
 * store the value and call Refresh, so each change repaints at once through OnPaint. OnPaint draws
 * in a fixed order: fill, type icon, name, border, then status icon and text. Mouse enter and
 * leave swap the background color to give a hover highlight.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using XTerminal.Main.Instrument;

namespace XTerminal.Main.ListBox
{
	/// <summary>
	/// used to display binary file in iListBoxItem.
	/// </summary>
	public class iListBoxItem : Control
	{
		ResourceManager res = new ResourceManager(typeof(iListBoxItem));
		/// <summary>
		/// Read once, when the item is constructed, so every later status string uses the UI
		/// culture the thread had at that moment.
		/// </summary>
		CultureInfo cultureInfo = Thread.CurrentThread.CurrentUICulture;
		
		int index = 0;

		public int Index 
		{
			get {
				return index;
			}
			set {
				index = value;
			}
		}

		/// <summary>
		/// get or set the file full name
		/// need include file extention
		/// </summary>
		public string FullName
		{
			get {
				return fileName;
			}
			set {
				fileName = value;
			}
		}

		/// <summary>
		/// just get the file name
		/// exclued file extention
		/// </summary>
		public string FileName
		{
			get
			{
				FileInfo fileInfo = new FileInfo(FullName);
				// Replace removes every occurrence of the extension text, not just the suffix:
				// "map.png" gives "map", but "x.bin.bin" gives "x". FileInfo throws on an empty
				// path, so FullName must be set before this is read, including by OnPaint.
				return fileInfo.Name.Replace(fileInfo.Extension, string.Empty);
			}
		}

		/// <summary>
		/// frimware type is Image (*.PNG) 
		/// true
		/// frimware type is Font (*.AFF)
		/// false
		/// </summary>
		bool bIsImage = true;

		/// <summary>
		/// frimware type is Image or Font ?
		/// default value is true for image.
		/// </summary>
		public bool IsImage
		{
			get
			{
				return bIsImage;
			}
			set
			{
				bIsImage = value;
			}
		}

		string fileName = string.Empty;
		/// <summary>
		/// A new item starts as Ready, so it paints the "aReady" text and no status icon.
		/// </summary>
		XTerminal.Main.Instrument.iListBoxItemStatus status = iListBoxItemStatus.Ready;
		string verifyText = string.Empty;
		/// <summary>
		/// Shared across paints; DrawRoundedRectangle sets its line caps each time it runs.
		/// </summary>
		Pen pBorder = new Pen(Color.LightBlue, 1);
		Color backColor = Color.White;
		bool selected = false;
		/// <summary>
		/// Centre alignment applies only to the file name box; the status text is drawn at a point
		/// without this format.
		/// </summary>
		StringFormat format = new StringFormat();

		public iListBoxItem()
		{
			this.BackColor = Color.White;
			this.Cursor = Cursors.Hand;

			// With UserPaint, OnPaint does all the drawing. Double buffering keeps the frequent
			// Refresh calls from the setters and hover handlers from flickering.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

			format.Alignment = StringAlignment.Center;
		}

		///   <summary>  
		///   the image or font file status in firmware table
		///   </summary>
		public iListBoxItemStatus Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;

				this.Refresh();
			}
		}

		/// <summary>
		/// the iFile crc value is verified in instrument
		/// </summary>
		public string VerifyText
		{
			get
			{
				return verifyText;
			}
			set
			{
				verifyText = value;

				this.Refresh();
			}
		}

		/// <summary>
		/// current file item backColor
		/// </summary>
		public new Color BackColor
		{
			get
			{
				return backColor;
			}
			set
			{
				backColor = value;

				this.Refresh();
			}
		}

		/// <summary>
		/// this item has been selected ?
		/// </summary>
		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				selected = value;

				this.Refresh();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing custom is drawn in the designer, where FullName is usually still empty.
			if (this.DesignMode) return;
			 
			Graphics g = e.Graphics;

			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.CompositingQuality = CompositingQuality.HighQuality;

			// For a 300x40 control, rec is (1,1,296,39), and the inner fill is (2,2,294,37).
			Rectangle rec = new Rectangle(1, 1, Width - 4, Height - 1);

			if (Selected)
			{
				// When the item is selected, the dark blue fill replaces any hover colour held in
				// backColor.
				FillRoundedRectangle(g, new Rectangle(rec.Left + 1, rec.Top + 1, rec.Width - 2, rec.Height - 2), 5, Color.DarkBlue);
			}
			else
			{
				FillRoundedRectangle(g, new Rectangle(rec.Left + 1, rec.Top + 1, rec.Width - 2, rec.Height - 2), 5, backColor);
			}

			Image img;

			/// Image OR Font
			if (IsImage)
			{
				img = XTerminal.Properties.Resources.Image_icon;

				// Vertically centred with integer division: a 24px icon in a 40px row sits at y=8.
				g.DrawImage(img, new RectangleF(20, (Height - img.Height) / 2, img.Width, img.Height));
			}
			else
			{
				img = XTerminal.Properties.Resources.font_type_3_icon;

				g.DrawImage(img, new RectangleF(20, (Height - img.Height) / 2, img.Width, img.Height));
			}

			/// 图片名称或者字体名称
			if (Selected)
			{
				// The name is clipped to an 80px box one line tall, starting at x=60.
				g.DrawString(this.FileName, this.Font, Brushes.White, new RectangleF(60, (Height - Font.GetHeight()) / 2, 80, Font.GetHeight() + 1), format);
			}
			else
			{
				g.DrawString(this.FileName, this.Font, Brushes.Black, new RectangleF(60, (Height - Font.GetHeight()) / 2, 80, Font.GetHeight() + 1), format);
			}

			// The border is drawn after the fill and the name so it lies on top of both.
			DrawRoundedRectangle(g, rec, 5, pBorder);

			/// 图片或字体的状态
			SolidBrush sBrush = new SolidBrush(Color.Black);

			// Only pass and failed get a colour; every other status, no-response included, keeps
			// black text.
			if (Status == iListBoxItemStatus.VerifyPass) sBrush.Color = Color.DarkGreen;
			else if (Status == iListBoxItemStatus.VerifyFailed) sBrush.Color = Color.Red;

			string statusInfo = string.Empty;

			// Status icons go at x=220 and text at x=250. A status not matched here leaves
			// statusInfo empty and draws no icon.
			if (Status == iListBoxItemStatus.Ready)
			{
				statusInfo = res.GetString("aReady", cultureInfo);
			}
			else if (Status == iListBoxItemStatus.Loading)
			{
				statusInfo = res.GetString("aLoading", cultureInfo);

				img = XTerminal.Properties.Resources.Hourglass;

				g.DrawImage(img, new RectangleF(220, (Height - img.Height) / 2, img.Width, img.Height));
			}
			else if (Status == iListBoxItemStatus.Loaded)
			{
				statusInfo = res.GetString("aLoaded", cultureInfo);

				img = XTerminal.Properties.Resources.Loaded_icon;

				g.DrawImage(img, new RectangleF(220, (Height - img.Height) / 2, img.Width, img.Height));
			}
			else if (Status == iListBoxItemStatus.Verifying)
			{
				statusInfo = res.GetString("aCRCVerifying", cultureInfo);

				img = XTerminal.Properties.Resources.Hourglass;

				g.DrawImage(img, new RectangleF(220, (Height - img.Height) / 2, img.Width, img.Height));
			}
			else if (Status == iListBoxItemStatus.VerifyPass)
			{
				img = XTerminal.Properties.Resources.System_Security_ON_24;

				g.DrawImage(img, new RectangleF(220, (Height - img.Height) / 2, img.Width, img.Height));

				// The verify result from the instrument is shown in parentheses after the
				// localized label.
				statusInfo = string.Format("{0} ({1})", res.GetString("aCRCPass", cultureInfo), VerifyText);
			}
			else if (Status == iListBoxItemStatus.VerifyFailed)
			{
				img = XTerminal.Properties.Resources.System_Security_OFF_24;

				g.DrawImage(img, new RectangleF(220, (Height - img.Height) / 2, img.Width, img.Height));

				statusInfo = string.Format("{0} ({1})", res.GetString("aCRCFailed", cultureInfo), VerifyText);
			}
			else if (Status == iListBoxItemStatus.VerifyNoRespone)
			{
				img = XTerminal.Properties.Resources.Noresponse;

				g.DrawImage(img, new RectangleF(220, (Height - img.Height) / 2, img.Width, img.Height));

				statusInfo = string.Format("{0} ({1})", res.GetString("aCRCNoResponse", cultureInfo), VerifyText);
			}
			else if (Status == iListBoxItemStatus.Stoped)
			{
				img = XTerminal.Properties.Resources.Stoped_icon;

				g.DrawImage(img, new RectangleF(220, (Height - img.Height) / 2, img.Width, img.Height));

				statusInfo = res.GetString("aStoped", cultureInfo);
			}

			// Selected rows use white text on the dark blue fill, overriding the status colour.
			if (Selected)
			{
				g.DrawString(statusInfo, this.Font, Brushes.White, new PointF(250, (Height - Font.GetHeight()) / 2));
			}
			else
			{
				g.DrawString(statusInfo, this.Font, sBrush, new PointF(250, (Height - Font.GetHeight()) / 2));
			}
			sBrush.Dispose();
		
			// Called after the custom drawing, so any Paint handlers draw on top of it.
			base.OnPaint(e);
		}

		#region Auto events

		protected override void OnMouseEnter(EventArgs e)
		{
			// This hover colour stays until OnMouseLeave resets it to white. Keyboard focus moves
			// to the containing control.
			this.BackColor = Color.FromArgb(215, 227, 242);

			if (this.Parent != null) this.Parent.Focus();

			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.BackColor = Color.White;

			base.OnMouseLeave(e);
		}

		#endregion

		/// <summary>
		/// The layout depends on Width and Height, so a resize forces a full repaint.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			this.Refresh();
			base.OnSizeChanged(e);
		}

		#region OnPaint Methods

		private void DrawRoundedRectangle(Graphics g, Rectangle bounds, int radius, Pen pen)
		{
			// The bounds shrink by the ceiling of the pen width so the stroke stays inside. With a
			// 1px pen, (1,1,296,39) becomes (2,2,294,37).
			int d = Convert.ToInt32(Math.Ceiling(pen.Width));
			bounds = Rectangle.Inflate(bounds, -d, -d);
			pen.StartCap = pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
			GraphicsPath gp = new GraphicsPath();
			// Each AddArc takes a radius-by-radius box, so radius 5 gives corners curving about
			// 2.5px. The four quarter arcs run clockwise from the top-left corner.
			gp.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
			gp.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
			gp.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
			gp.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
			gp.CloseAllFigures();

			g.DrawPath(pen, gp);
			gp.Dispose();
		}

		/// <summary>
		/// This builds the same corner path as DrawRoundedRectangle but with no inset, because
		/// OnPaint already passes a rectangle shrunk by one pixel.
		/// </summary>
		private void FillRoundedRectangle(Graphics g, Rectangle bounds, int radius, Color fillColor)
		{
			GraphicsPath gp = new GraphicsPath();
			gp.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
			gp.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
			gp.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
			gp.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
			gp.CloseAllFigures();

			using (SolidBrush brush = new SolidBrush(fillColor))
				g.FillPath(brush, gp);
			gp.Dispose();
		}
		#endregion

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iListBoxItem));
			this.SuspendLayout();
			// 
			// $this
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Font = null;
			this.ResumeLayout(false);

		}
	}
}
