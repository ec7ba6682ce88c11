/*
 * Assigns tab order to the designer's widgets and paints each widget's tab path as a label. Order
 * comes either automatically from position or from the user clicking widgets one at a time. Clicks
 * number siblings in click order per parent, with a next index per parent kept in parentIndexMap
 * and the clicked widgets recorded in dealList. Once dealList holds as many widgets as the
 * overlay's item container, the click round completes and dealList is cleared. Until then, Draw
 * shows the clicked widgets in inverted colours.
 */
using System;
using System.Collections.Generic;
using Kingdee.BOS.FormDesigner.widget;
using System.Windows.Forms;
using System.Collections;
using Kingdee.BOS.FormDesigner.compare;
using System.Drawing;

namespace Kingdee.BOS.FormDesigner
{
     public class TabIndexManage
    {
        OverlayWindow overWnd;

        //共用一个指针，表示当前的下一个控件
        Hashtable parentIndexMap;
        //作为容器存储每个父控件中的子控件是否已经被点击
        SortedArray<WidgetItemBase> dealList;
        //当前形成集合
        bool isCompleted;

        public TabIndexManage(OverlayWindow wnd)
        {
            overWnd = wnd;
            parentIndexMap = new Hashtable();
            dealList = new SortedArray<WidgetItemBase>();
            dealList.Comparer = new UniqueIDCompare();
            isCompleted = false;
        }

        /// <summary>
        /// Recurses into children before numbering siblings. Siblings get 0, 1, 2 and so on in
        /// XYCompare order. Widgets at the same place, such as the pages of a tab control, are all
        /// kept and numbered.
        /// </summary>
        public void autoIndex(Control container)
        {
            SortedArray<WidgetItemBase> sortList = new SortedArray<WidgetItemBase>();
            sortList.AllowMulti = true;
            sortList.Comparer = new XYCompare();
            Control.ControlCollection ctrls = container.Controls;
            for (int i = 0; i < ctrls.Count; i++)
            {
                if (ctrls[i].Controls.Count > 0)
                {
                    autoIndex(ctrls[i]);
                }

                WidgetItemBase widget = overWnd.getItemFromControl(ctrls[i]);
                if (widget != null)
                {
                    sortList.Add(widget);
                }

            }
            // Only controls that map to a widget are numbered; other controls keep their TabIndex.
            for (int i = 0; i < sortList.Count; i++)
            {
                WidgetItemBase item = sortList[i];
                item.setTabIndex(i);
            }
        }

        /// <summary>
        /// The first click under a parent gets TabIndex 0, and each later click under the same
        /// parent gets the stored next value. Example: under a parent with three children, the
        /// clicks get 0, 1 and 2, and the fourth wraps back to 0.
        /// </summary>
        public void ClickInItem(WidgetItemBase item)
        {
            Control parent=item.getControl().Parent;
            int next = 0;
            if (!parentIndexMap.ContainsKey(parent))
            {
                parentIndexMap[parent] = next;
            }
            else
            {
                next = (int)parentIndexMap[parent];
            }
            item.getControl().TabIndex = next;

            parentIndexMap[parent] = GetNextIndex(parent, next);

            // dealList rejects duplicates, so clicking the same widget twice counts once toward
            // completion.
            dealList.Add(item);

            if (CheckComplete())
            {
                dealList.Clear();
                isCompleted = true;
                return;
            }
            // Repaints the clicked widget and, recursively, every descendant control that maps to
            // a widget.
            Invalidate(item);
            isCompleted = false;

        }

        /// <summary>
        /// Wraps to 0 at the parent's child count. Under the design form, that count is reduced by
        /// two. Example: index 2 with three children gives 3, which wraps to 0.
        /// </summary>
        public int GetNextIndex(Control parent, int index)
        {
            int count = parent.Controls.Count;
            if (parent == overWnd.getDesignForm())
            {
                count -= 2;
            }
            int next = index + 1;
            if (next >= count)
            {
                next = 0;
            }

            return next;
        }

        public void Invalidate(WidgetItemBase item)
        {
            item.invalidate();
            foreach (Control ctrl in item.getChildrenControls())
            {
                WidgetItemBase widget = overWnd.getItemFromControl(ctrl);
                if (widget != null)
                {
                    Invalidate(widget);
                }
            }
        }

        public bool CheckComplete()
        {
            if (dealList.Count == overWnd.getItemContainer().Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skips widgets that are hidden or whose client rect misses bounds. Each label is the
        /// measured tab path plus one pixel in each direction. During a click round, clicked
        /// widgets show blue text on white. All others, and every widget once the round completes,
        /// show white text on blue.
        /// </summary>
        public void Draw(Graphics gis,Rectangle bounds)
        {
            foreach (WidgetItemBase item in overWnd.getItemContainer())
            {
                Rectangle rect = item.getClientRect();
                if (!rect.IntersectsWith(bounds))
                {
                    continue;
                }
                if (!item.isVisible())
                {
                    continue;
                }
                string tabPath = item.getTabPath();
                SizeF mySize=gis.MeasureString(tabPath, item.getFont());
                rect.Width = (int)mySize.Width + 1;
                rect.Height = (int)mySize.Height + 1;

                if ( !isCompleted && dealList.Contains(item))
                {

                    gis.FillRectangle(Brushes.White, rect);
                    gis.DrawString(tabPath, item.getFont(), Brushes.Blue, rect.Location);
                    continue;
                }

                gis.FillRectangle(Brushes.Blue, rect);
                gis.DrawString(tabPath, item.getFont(), Brushes.White, rect.Location);
                
            }
        }
    }
}
