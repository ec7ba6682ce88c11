// Stand-in for the outside DevExpress controls (XtraEditors, XtraTab, XtraGrid, XtraVerticalGrid,
// XtraBars), which can't be had: small working controls on System.Windows.Forms with only the
// members the designer calls and what a host needs to create and fill them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class PanelControl : Panel
    {
    }

    public class SimpleButton : Button
    {
    }

    /// <summary>One half of a split container.</summary>
    public class SplitGroupPanel : PanelControl
    {
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }

    /// <summary>The tab control's pages, typed as XtraTabPage.</summary>
    public class XtraTabPageCollection
    {
        private readonly TabControl owner;

        public XtraTabPageCollection(TabControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return owner.TabPages.Count; }
        }

        public XtraTabPage this[int index]
        {
            get { return (XtraTabPage)owner.TabPages[index]; }
        }

        public void Add(XtraTabPage page)
        {
            owner.TabPages.Add(page);
        }

        /// <summary>
        /// The page that was shown stays selected. Mono's TabControl keeps the selected index
        /// instead, so a page put before it would be selected while the old one stays shown.
        /// </summary>
        public void Insert(int index, XtraTabPage page)
        {
            TabPage shown = owner.SelectedTab;
            owner.TabPages.Insert(index, page);
            if (shown != null)
            {
                owner.SelectedTab = shown;
            }
        }

        public int IndexOf(XtraTabPage page)
        {
            return owner.TabPages.IndexOf(page);
        }
    }

    /// <summary>
    /// Tab control; a mouse-down on a header selects that page (the TabControl beneath does this).
    /// </summary>
    public class XtraTabControl : TabControl
    {
        public new XtraTabPageCollection TabPages
        {
            get { return new XtraTabPageCollection(this); }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return (XtraTabPage)SelectedTab; }
            set { SelectedTab = value; }
        }

        /// <summary>The page area below the headers, in the control's client coordinates.</summary>
        public Rectangle PageClientBounds
        {
            get { return DisplayRectangle; }
        }
    }
}

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
    }
}

namespace DevExpress.XtraVerticalGrid
{
    public class VGridControl : PropertyGrid
    {
    }
}

namespace DevExpress.XtraBars
{
    public class BarItem
    {
        public string Name { get; set; }

        public string Caption { get; set; }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarItems : List<BarItem>
    {
        public BarItem this[string name]
        {
            get { return Find(item => item.Name == name); }
        }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class BarManager
    {
        private readonly BarItems items = new BarItems();

        public BarItems Items
        {
            get { return items; }
        }

        public event ItemClickEventHandler ItemClick;

        internal void OnItemClick(BarItem item)
        {
            if (ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(item));
            }
        }
    }

    /// <summary>
    /// A context menu of bar items; a click raises the manager's ItemClick with that item.
    /// </summary>
    public class PopupMenu : ContextMenuStrip
    {
        private readonly BarManager manager;

        public PopupMenu()
        {
        }

        public PopupMenu(BarManager manager)
        {
            this.manager = manager;
        }

        public void AddItems(BarItem[] barItems)
        {
            foreach (BarItem item in barItems)
            {
                BarItem clicked = item;
                Items.Add(new ToolStripMenuItem(item.Caption, null, delegate
                {
                    if (manager != null)
                    {
                        manager.OnItemClick(clicked);
                    }
                }) { Name = item.Name });
            }
        }

        public void ClearLinks()
        {
            Items.Clear();
        }

        public void ShowPopup(Point screenPoint)
        {
            Show(screenPoint);
        }
    }
}
