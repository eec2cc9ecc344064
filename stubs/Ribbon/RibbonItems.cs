// Stand-in for the Office-style ribbon library (its types live in System.Windows.Forms): the items a
// Ribbon shows. A RibbonTab holds RibbonPanels, a RibbonPanel holds RibbonButtons; each reaches its
// Ribbon through its owners to have it redrawn.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public enum RibbonArrowDirection
    {
        Up,
        Down
    }

    public enum RibbonButtonStyle
    {
        Normal
    }

    public class RibbonTab
    {
        private string text;

        public RibbonTab()
        {
            Panels = new RibbonPanelCollection(this);
        }

        internal Ribbon Owner;
        internal Rectangle Bounds;

        public RibbonPanelCollection Panels { get; }

        public object Tag { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value; Owner?.Invalidate(); }
        }

        /// <summary>Place of the tab in its Ribbon's Tabs, -1 while in none.</summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.Tabs.IndexOf(this); }
        }
    }

    public class RibbonPanel
    {
        private string text;

        public RibbonPanel()
        {
            Items = new RibbonItemCollection(this);
        }

        internal RibbonTab OwnerTab;
        internal Rectangle Bounds;

        public RibbonItemCollection Items { get; }

        public object Tag { get; set; }

        /// <summary>The panel's caption, drawn along its foot.</summary>
        public string Text
        {
            get { return text; }
            set { text = value; OwnerTab?.Owner?.Invalidate(); }
        }

        /// <summary>The original's "more" button in the caption; the callers hide it and none is drawn.</summary>
        public bool ButtonMoreVisible { get; set; }
    }

    public class RibbonItem
    {
        private string text;
        private Image image;

        internal RibbonPanel OwnerPanel;
        internal Rectangle Bounds;

        public string Text
        {
            get { return text; }
            set { text = value; Redraw(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Redraw(); }
        }

        public object Tag { get; set; }

        // Key tip and tool tip of the original; the callers set them to null.
        public string AltKey { get; set; }
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public Image ToolTipImage { get; set; }

        internal void Redraw()
        {
            OwnerPanel?.OwnerTab?.Owner?.Invalidate();
        }
    }

    public class RibbonButton : RibbonItem
    {
        private bool enabled = true;

        public RibbonButton()
        {
            DropDownItems = new RibbonItemCollection(null);
        }

        public event EventHandler Click;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Redraw(); }
        }

        /// <summary>Image for the small size of the original; buttons are drawn large here.</summary>
        public Image SmallImage { get; set; }

        public RibbonButtonStyle Style { get; set; }

        /// <summary>Items of the original's drop-down; a Normal button only raises Click.</summary>
        public RibbonItemCollection DropDownItems { get; }

        public RibbonArrowDirection DropDownArrowDirection { get; set; }

        public Size DropDownArrowSize { get; set; }

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RibbonQuickAccessToolbar : RibbonItem
    {
    }

    /// <summary>The original's orb menu; the callers hide the orb, so it is never shown.</summary>
    public class RibbonOrbDropDown : Control
    {
        public int BorderRoundness { get; set; }
    }

    public class RibbonTabCollection : Collection<RibbonTab>
    {
        private readonly Ribbon owner;

        internal RibbonTabCollection(Ribbon owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, RibbonTab item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.OnTabsChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            owner.OnTabsChanged();
        }
    }

    public class RibbonPanelCollection : Collection<RibbonPanel>
    {
        private readonly RibbonTab owner;

        internal RibbonPanelCollection(RibbonTab owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, RibbonPanel item)
        {
            base.InsertItem(index, item);
            item.OwnerTab = owner;
            owner.Owner?.Invalidate();
        }
    }

    public class RibbonItemCollection : Collection<RibbonItem>
    {
        private readonly RibbonPanel owner;

        internal RibbonItemCollection(RibbonPanel owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, RibbonItem item)
        {
            base.InsertItem(index, item);
            if (owner != null)
            {
                item.OwnerPanel = owner;
                item.Redraw();
            }
        }
    }
}
