namespace XTerminal.Main.ListBox
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.IO;
    using System.Drawing;
    using XTerminal.Main.Instrument;

    /// <summary>
    /// List of file items.
    /// </summary>
    public class iListBox: Panel
    {
        #region max
        private iInstrument instrument = null;
        /// <summary>
        /// All file are showing in this instrument.
        /// This value will be null when it's showing already transfered temp file.
        /// It means the file related instrument have already exit. However, the files still there.
        /// </summary>
        public iInstrument Instrument
        {
            get { return instrument; }
            set { instrument = value; }
        }
        #endregion

        #region item
        /// <summary>
        /// Get the item of the assigned index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>item</returns>
        public iListBoxItem this[int index]
        {
            // This indexer casts any child control, so it throws InvalidCastException if a child
            // is not an iListBoxItem; Items filters by type instead.
            get { return (iListBoxItem)this.Controls[index]; }
        }

        private ContextMenuStrip itemContextMenu = null;
        /// <summary>
        /// Item context menu strip.
        /// </summary>
        public ContextMenuStrip ItemContextMenu
        {
            get { return itemContextMenu; }
            set { itemContextMenu = value; }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        public List<iListBoxItem> Items
        {
            get
            {
                List<iListBoxItem> items = new List<iListBoxItem>();
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] is iListBoxItem)
                    {
                        items.Add((iListBoxItem)this.Controls[i]);
                    }
                }
                return items;
            }
        }

        /// <summary>
        /// Get the selected item.
        /// </summary>
        public iListBoxItem SelectedItem
        {
            get
            {
                // Items builds a new list on every access, so this loop rebuilds it on each step.
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Selected) return Items[i];
                }
                return null;
            }
        }
        #endregion

        private OnItemClickEventHandler itemClickHandler = null;//item_Click
        /// <summary>
        /// Item click event
        /// </summary>
        public event OnItemClickEventHandler OnListBoxItemClick
        {
            add { itemClickHandler += value; }
            remove { itemClickHandler -= value; }
        }

        /// <summary>
        /// Creates the list box.
        /// </summary>
        public iListBox()
        {
            this.BackColor = Color.White;
            this.AutoScroll = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Item height.
        /// </summary>
        private int itemHeight = 30;

        #region override
        /// <summary>
        /// Places the added control below the existing items.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            Control c = e.Control;
            c.Left = 0;
            // The new control is already counted, so the first row gets Top 0 and the third gets 2
            // * 30 = 60.
            c.Top = (this.Controls.Count - 1) * itemHeight;
            c.Width = this.Width;
            c.Height = itemHeight;
            c.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
            base.OnControlAdded(e);
        }

        /// <summary>
        /// Rearranges the remaining items.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            // AutoScroll is off while rows are restacked, so Top values are set from the
            // unscrolled origin with no gaps left by the removed row.
            this.AutoScroll = false;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                this.Controls[i].Top = i * itemHeight;
            }
            base.OnControlRemoved(e);
            // Turning AutoScroll back on after the base call makes the panel recompute its scroll
            // range for the shorter list.
            this.AutoScroll = true;//workaround: properly update the scrollbar caption
        }

        /// <summary>
        /// Takes the focus when the mouse enters.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // The panel takes focus on mouse enter so the mouse wheel scrolls it.
            this.Focus();// Focus to this in order to work the scroll.
            base.OnMouseEnter(e);
        }

        #endregion

        /// <summary>
        /// Adds the files that are not listed yet.
        /// </summary>
        /// <param name="fileNames"></param>
        public void AddFiles(string[] fileNames)
        {
            // AutoScroll stays off while rows are added so each new row's Top is computed from the
            // unscrolled origin; it is switched back on after the loop.
            this.AutoScroll = false; // Fixed item duplicate issue.
            for (int i = 0; i < fileNames.Length; i++)
            {
                FileInfo fileInfo = new FileInfo(fileNames[i]);
                // The extension is stripped for the duplicate check, so "a.txt" and "a.csv" count
                // as the same file and only the first is listed. Replace removes every occurrence
                // of the extension text, not only the trailing one.
                string name = fileInfo.Extension.Length > 0 ? fileInfo.Name.Replace(fileInfo.Extension, string.Empty) : fileInfo.Name;
                bool listed = false;
                for (int k = 0; k < Items.Count; k++)
                {
                    if (name == Items[k].FileName)
                    {
                        listed = true;
                        break;
                    }
                }
                if (!listed)
                {
                    iListBoxItem item = new iListBoxItem();
                    item.FullName = fileNames[i];
                    // Index is the position at adding time and is not renumbered when rows are
                    // removed.
                    item.Index = this.Controls.Count;
                    item.Click += new EventHandler(item_Click);
                    item.MouseDown += new MouseEventHandler(item_MouseDown);
                    // Every row shares the same menu instance, so ItemContextMenu must be set
                    // before AddFiles; rows added earlier keep the menu they got.
                    item.ContextMenuStrip = ItemContextMenu;
                    item.IsImage = iImage.IsImage(fileNames[i]);
                    this.Controls.Add(item);
                }
            }
            this.AutoScroll = true;
        }

        private void item_MouseDown(object sender, MouseEventArgs e)
        {
            iListBoxItem item = sender as iListBoxItem;
            // Clicking the already selected row changes nothing; otherwise every selected row is
            // cleared first, so at most one row stays selected.
            if (!item.Selected)
            {
                for (int k = 0; k < Items.Count; k++)
                {
                    if (Items[k].Selected) Items[k].Selected = false;
                }
                item.Selected = true;
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            // The row is passed as sender; the original event arguments are not forwarded.
            if (itemClickHandler != null) itemClickHandler(sender,new EventArgs());
        }
    }
}
