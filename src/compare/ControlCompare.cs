/*
 * Comparers that order WidgetItemBase items for sorting: by position in reading order, by left
 * edge, by top edge, by the control's hash code or by unique ID. Each returns 0 for equal keys, 1
 * when x's key is greater and -1 otherwise.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.widget;


namespace Kingdee.BOS.FormDesigner.compare
{
    public struct XYCompare : IComparer<WidgetItemBase>
    {
        public int Compare(WidgetItemBase x, WidgetItemBase y)
        {
            // Y is weighted by a million so rows decide first and X breaks ties: (5,3) gives
            // 3000005, which sorts after (900,2) at 2000900.
            int value_x = x.getClientRect().X + x.getClientRect().Y * 1000000;
            int value_y = y.getClientRect().X + y.getClientRect().Y * 1000000;
            if (value_x == value_y) return 0;
            // Equal keys have already returned 0, so this branch is reached only when x's key is
            // strictly greater.
            if (value_x >= value_y) return 1;
            return -1;
        }
    }

    public struct LeftCompare : IComparer<WidgetItemBase>
    {
        public int Compare(WidgetItemBase x, WidgetItemBase y)
        {
            int value_x = x.getClientRect().Left;
            int value_y = y.getClientRect().Left;
            if (value_x == value_y) return 0;
            if (value_x >= value_y) return 1;
            return -1;
        }
    }

    public struct TopCompare : IComparer<WidgetItemBase>
    {
        public int Compare(WidgetItemBase x, WidgetItemBase y)
        {
            int value_x = x.getClientRect().Top;
            int value_y = y.getClientRect().Top;
            if (value_x == value_y) return 0;
            if (value_x >= value_y) return 1;
            return -1;
        }
    }

    //Control排序
    public struct ControlCompare : IComparer<WidgetItemBase>
    {
        public int Compare(WidgetItemBase x, WidgetItemBase y)
        {
            // Items whose controls share a hash code compare equal, and the order has no relation
            // to position on the form.
            int value_x = x.getControl().GetHashCode();
            int value_y = y.getControl().GetHashCode();
            if (value_x == value_y) return 0;
            if (value_x >= value_y) return 1;
            return -1;
        }
    }

    //id比较方法
    public struct UniqueIDCompare : IComparer<WidgetItemBase>
    {
        public int Compare(WidgetItemBase x, WidgetItemBase y)
        {
            // Equal IDs give 0, so a sort treats those items as ties.
            if (x.getUniqueID() == y.getUniqueID()) return 0;
            if (x.getUniqueID() >= y.getUniqueID()) return 1;
            return -1;
        }
    }
}
