/*
 * Applies designer toolbar commands (alignment, sizing, spacing, grid layout, z-order, deletion,
 * undo/redo and lock) to the widgets selected in an overlay window. Most layout methods treat the
 * selection's primary item as the fixed reference and rewrite the client rectangles of the other
 * widgets. The spacing and grid methods first sort the selection by left or top edge with
 * SortedArray and LeftCompare or TopCompare. Each multi-widget change sits between
 * PrepareMultiCommand and EndMultiCommand on the window's command list, which Undo and Redo then
 * walk. Layout and z-order calls do nothing while the window's Locked flag is set, and Setlock
 * flips that flag.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.FormDesigner.compare;
using Kingdee.BOS.FormDesigner.Command;

#endregion

namespace Kingdee.BOS.FormDesigner
{
    /// <summary>
    /// Holds nothing but the window reference, and every call reads the current selection again, so
    /// results always follow the selection as it is at call time.
    /// </summary>
    public class ToolBarOperation
    {
        /// <summary>
        /// Horizontal Spacing Step
        /// </summary>
        private const int HorizontalSpacingStep = 5;
        /// <summary>
        /// Vertical Spacing Step
        /// </summary>
        private const int VerticalSpacingStep = 5;

        /// <summary>
        /// Overlay window holding the designed widgets
        /// </summary>
        private OverlayWindow overWnd;

        /// <summary>
        /// Creates the toolbar operations for an overlay window
        /// </summary>
        public ToolBarOperation(OverlayWindow wnd)
        {
            overWnd = wnd;
        }

        /// <summary>
        /// Whether the current selection can support group operations
        /// </summary>
        /// <returns>Whether the current selection can support the group operation</returns>
        private bool SelectionCanDoGroupOperation()
        {
            // False when a widget and one of its parents are both selected; every guarded group
            // operation then returns without changing anything.
            return !overWnd.getSelection().isFatherAndChildSelected();
        }

        /// <summary>
        /// Automatic sorting
        /// </summary>
        public void AutoIndex()
        {
            // Delegates numbering to the window; unlike the layout methods, it does not check
            // Locked.
            overWnd.autoIndex();
        }

        /// <summary>
        /// Align left
        /// </summary>
        public void AlignLefts()
        {
            // Guard shared by the layout methods: at least two widgets, no parent-child pair,
            // window unlocked; otherwise no command group is opened and nothing moves.
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            // The primary item is the reference and is never moved; its left edge is read once,
            // before any widget changes.
            int x = overWnd.getSelection().getPrimaryItem().getClientRect().X;

            // Opening the group before the loop and closing it after keeps every setClientRect of
            // this alignment in one group of the command list.
            overWnd.getCommandList().PrepareMultiCommand();
            Rectangle rect;
            // Align all the widgrt left
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    // Rectangle is a value type, so this is a copy; it must be written back
                    // through setClientRect, and editing rect alone would move nothing.
                    rect = item.getClientRect();
                    rect.X = x;
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// align
        /// </summary>
        public void AlignCenters()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            // Center line of the primary, e.g. X 100 and width 80 give 140; integer division
            // truncates an odd width.
            int x = rect.X + rect.Width / 2;

            overWnd.getCommandList().PrepareMultiCommand();

            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    rect = item.getClientRect();
                    // A widget of width 30 gets X = 140 - 15 = 125, so the centers meet; with odd
                    // widths they can differ by one unit.
                    rect.X = x - (rect.Width / 2);
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// align right
        /// </summary>
        public void AlignRights()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            // Right edge of the primary: X 100 and width 80 give 180, so a widget of width 50 gets
            // X 130.
            int x = rect.X + rect.Width;

            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    rect = item.getClientRect();
                    rect.X = x - rect.Width;
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// align up
        /// </summary>
        public void AlignTops()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            // Only Y is changed; each widget keeps its X and its size.
            int y = rect.Y;

            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {

                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    rect = item.getClientRect();
                    rect.Y = y;
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// align
        /// </summary>
        public void AlignMiddles()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            // Vertical center, e.g. Y 40 and height 20 give 50, so a widget of height 10 gets Y
            // 45.
            int y = rect.Y + rect.Height / 2;

            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    rect = item.getClientRect();
                    rect = item.getClientRect();
                    rect.Y = y - rect.Height / 2;
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// align the bottom
        /// </summary>
        public void AlignBottoms()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            // Bottom edge of the primary; each widget's Y becomes this minus its own height.
            int y = rect.Y + rect.Height;

            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    rect = item.getClientRect();
                    rect.Y = y - rect.Height;
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Equal Width
        /// </summary>
        public void MakeSameWidth()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }
            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            // Only the width is copied, so each widget keeps its X and grows or shrinks from its
            // left edge.
            int width = rect.Width;

            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    rect = item.getClientRect();
                    rect.Width = width;
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Equal Height
        /// </summary>
        public void MakeSameHeight()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            int height = rect.Height;

            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    rect = item.getClientRect();
                    rect.Height = height;
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// same width and height
        /// </summary>
        public void MakeSameSize()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }
            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            // Size copies width and height in one assignment while each widget keeps its location.
            Size size = rect.Size;
            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item != overWnd.getSelection().getPrimaryItem())
                {
                    rect = item.getClientRect();
                    rect.Size = size;
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Horizontal line with equal spacing
        /// </summary>
        public void MakeHorizontalSpacingEqual()
        {
            // Needs three widgets, because the first and last stay put and only the ones between
            // them move.
            if (overWnd.getSelection().getCount() < 3 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }
            // Sorted by left edge; AllowMulti is enabled, as widgets may share the same X.
            SortedArray<WidgetItemBase> sa = new SortedArray<WidgetItemBase>(overWnd.getSelection().getCount());
            sa.AllowMulti = true;
            sa.Comparer = new LeftCompare();
            sa.AddRange(overWnd.getSelection().getSelectList());
            Rectangle last = sa[sa.Count - 1].getClientRect();
            int x1 = sa[0].getClientRect().X;
            // Span from the first widget's X to the right edge of the widget sorted last.
            int totalSpace = last.X + last.Width - x1;
            int width = 0;
            foreach (WidgetItemBase item in sa)
            {
                width += item.getClientRect().Width;
            }

            // Gap shared by all neighbours. For X 0 width 10, X 30 width 10 and X 100 width 20:
            // span 120, widths 40, so spacing is 80 / 2 = 40.
            int spacing = (totalSpace - width) / (sa.Count - 1);
            overWnd.getCommandList().PrepareMultiCommand();
            // Each middle widget is placed after the one before it in sorted order, so the
            // example's middle widget goes to X 50. Any remainder from the integer division ends
            // up in the last gap.
            for (int i = 1; i < sa.Count - 1; i++)
            {
                WidgetItemBase item = sa[i];
                Rectangle rect = item.getClientRect();
                last = sa[i - 1].getClientRect();
                rect.X = last.X + last.Width + spacing;
                item.setClientRect(rect);
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Moves each widget other than the primary by step times its distance from the primary in
        /// left-edge order, so every neighbouring gap changes by about one step while the primary
        /// stays fixed.
        /// </summary>
        private void changeHorizontalSpacing(int step)
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }
            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            SortedArray<WidgetItemBase> sa = new SortedArray<WidgetItemBase>(overWnd.getSelection().getCount());
            sa.AllowMulti = true;
            sa.Comparer = new LeftCompare();
            sa.AddRange(overWnd.getSelection().getSelectList());

            // Index of the primary in sorted order; widgets before it have j < i, widgets after it
            // have j > i.
            int i = sa.Find(overWnd.getSelection().getPrimaryItem());
            int x = rect.X;
            overWnd.getCommandList().PrepareMultiCommand();
            for (int j = 0; j < sa.Count; j++)
            {
                if (j != i)
                {
                    WidgetItemBase item = sa[j];
                    rect = item.getClientRect();
                    if (step < 0)
                    {
                        // For a negative step, widgets left of the primary move right and Math.Min
                        // stops them at the primary's X. Widgets right of it move left and
                        // Math.Max stops them at the same X. With step -5, primary X 100 and a
                        // widget two places left at X 60, the result is min(70, 100) = 70.
                        rect.X = j < i ? Math.Min(rect.X + (j - i) * step, x) : Math.Max(x, rect.X + (j - i) * step);
                    }
                    else
                    {
                        // For a positive step, (j - i) is negative on the left and moves those
                        // widgets left; on the right it moves them right. With step 5, one place
                        // right moves +5 and two places right moves +10.
                        rect.X += (j - i) * step;
                    }
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Increase spacing
        /// </summary>
        public void IncreaseHorizontalSpacing()
        {
            changeHorizontalSpacing(HorizontalSpacingStep);
        }

        /// <summary>
        /// Reduce spacing
        /// </summary>
        public void DecreaseHorizontalSpacing()
        {
            changeHorizontalSpacing(-HorizontalSpacingStep);
        }

        /// <summary>
        /// Aligned Grid
        /// </summary>
        public void MakeGrid()
        {
            // Stacks the selection in a column under its topmost widget.
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }
            SortedArray<WidgetItemBase> sa = new SortedArray<WidgetItemBase>(overWnd.getSelection().getCount());
            sa.AllowMulti = true;
            sa.Comparer = new TopCompare();
            sa.AddRange(overWnd.getSelection().getSelectList());
            overWnd.getCommandList().PrepareMultiCommand();
            WidgetItemBase item = sa[0];
            // rect begins as the topmost widget's rectangle and only its Y changes, so every later
            // widget takes that widget's X, width and height.
            Rectangle rect = item.getClientRect();
            for (int i = 1; i < sa.Count; i++)
            {
                // Each step goes down by the height minus one, so neighbours share a one-unit
                // border: first at Y 20 and height 30 gives 49, then 78.
                rect.Y = rect.Y + rect.Height - 1;
                item = sa[i];
                item.setClientRect(rect);
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Make horizontal grid
        /// </summary>
        public void MakeHGrid()
        {
            // Lines the selection up in a row to the right of its leftmost widget.
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }
            SortedArray<WidgetItemBase> sa = new SortedArray<WidgetItemBase>(overWnd.getSelection().getCount());
            sa.AllowMulti = true;
            sa.Comparer = new LeftCompare();
            sa.AddRange(overWnd.getSelection().getSelectList());
            overWnd.getCommandList().PrepareMultiCommand();
            WidgetItemBase item = sa[0];
            Rectangle rect = item.getClientRect();
            for (int i = 1; i < sa.Count; i++)
            {
                item = sa[i];
                Rectangle r = item.getClientRect();
                // Next X is the previous widget's right edge minus one: first at X 10 width 50
                // gives 59, and a second of width 40 puts the third at 98.
                rect.X = rect.X + rect.Width - 1;
                // Every widget takes the first widget's top but keeps its own width and height.
                r.Y = rect.Y;
                r.X = rect.X;
                item.setClientRect(r);
                // Carries this widget's width forward, so the next X is measured from its right
                // edge.
                rect.Width = r.Width;
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Set the horizontal spacing
        /// </summary>
        /// <param name="x">Shift x</param>
        public void SetHorizontalSpacing(int x)
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            SortedArray<WidgetItemBase> sa = new SortedArray<WidgetItemBase>(overWnd.getSelection().getCount());
            sa.AllowMulti = true;
            sa.Comparer = new LeftCompare();
            sa.AddRange(overWnd.getSelection().getSelectList());

            overWnd.getCommandList().PrepareMultiCommand();
            // The first widget in left-edge order stays. With x = 5 and a first widget at X 10
            // width 50, the second goes to X 65, and each later widget is measured from the one
            // before it.
            for (int i = 1; i < sa.Count; i++)
            {
                WidgetItemBase item = sa[i];
                Rectangle rect = item.getClientRect();
                Rectangle lastRect = sa[i - 1].getClientRect();
                rect.X = lastRect.X + lastRect.Width + x;
                item.setClientRect(rect);
            }

            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Remove horizontal spacing
        /// </summary>
        public void RemoveHorizontalSpacing()
        {
            // Zero spacing puts the widgets edge to edge in left-edge order.
            SetHorizontalSpacing(0);
        }

        /// <summary>
        /// Vertical spacing with equal spacing
        /// </summary>
        public void MakeVerticalSpacingEqual()
        {
            // Vertical counterpart of the horizontal equal-spacing call: widgets sorted by top,
            // first and last fixed, and the remainder of the integer division left in the last
            // gap.
            if (overWnd.getSelection().getCount() < 3 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }
            SortedArray<WidgetItemBase> sa = new SortedArray<WidgetItemBase>(overWnd.getSelection().getCount());
            sa.AllowMulti = true;
            sa.Comparer = new TopCompare();
            sa.AddRange(overWnd.getSelection().getSelectList());

            Rectangle last = sa[sa.Count - 1].getClientRect();
            int y1 = sa[0].getClientRect().Y;
            int totalSpace = last.Y + last.Height - y1;
            int height = 0;
            foreach (WidgetItemBase item in sa)
            {
                height += item.getClientRect().Height;
            }

            // E.g. tops at 0, 40 and 100 with heights 20, 20 and 30 give span 130, heights 70,
            // spacing 30, so the middle widget moves to Y 50.
            int spacing = (totalSpace - height) / (sa.Count - 1);
            overWnd.getCommandList().PrepareMultiCommand();
            for (int i = 1; i < sa.Count - 1; i++)
            {
                WidgetItemBase item = sa[i];
                Rectangle rect = item.getClientRect();
                last = sa[i - 1].getClientRect();
                rect.Y = last.Y + last.Height + spacing;
                item.setClientRect(rect);
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Vertical counterpart of changeHorizontalSpacing: each widget is offset by step times its
        /// distance from the primary in top-edge order.
        /// </summary>
        private void changeVerticalSpacing(int step)
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            Rectangle rect = overWnd.getSelection().getPrimaryItem().getClientRect();
            SortedArray<WidgetItemBase> sa = new SortedArray<WidgetItemBase>(overWnd.getSelection().getCount());
            sa.AllowMulti = true;
            sa.Comparer = new TopCompare();
            sa.AddRange(overWnd.getSelection().getSelectList());

            int i = sa.Find(overWnd.getSelection().getPrimaryItem());
            int y = rect.Y;
            overWnd.getCommandList().PrepareMultiCommand();
            for (int j = 0; j < sa.Count; j++)
            {
                if (j != i)
                {
                    WidgetItemBase item = sa[j];
                    rect = item.getClientRect();
                    if (step < 0)
                    {
                        // When shrinking, widgets above the primary cannot pass below its Y, and
                        // widgets below it cannot pass above it.
                        rect.Y = j < i ? Math.Min(rect.Y + (j - i) * step, y) : Math.Max(rect.Y + (j - i) * step, y);
                    }
                    else
                    {
                        rect.Y += (j - i) * step;
                    }
                    item.setClientRect(rect);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Increase the vertical space
        /// </summary>
        public void IncreaseVerticalSpacing()
        {
            changeVerticalSpacing(VerticalSpacingStep);
        }

        /// <summary>
        /// Decrease vertical spacing
        /// </summary>
        public void DecreaseVerticalSpacing()
        {
            changeVerticalSpacing(-VerticalSpacingStep);
        }

        /// <summary>
        /// Set the vertical spacing
        /// </summary>
        /// <param name="y">Offset y</param>
        public void SetVerticalSpacing(int y)
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }
            SortedArray<WidgetItemBase> sa = new SortedArray<WidgetItemBase>(overWnd.getSelection().getCount());
            sa.AllowMulti = true;
            sa.Comparer = new TopCompare();
            sa.AddRange(overWnd.getSelection().getSelectList());

            overWnd.getCommandList().PrepareMultiCommand();
            for (int i = 1; i < sa.Count; i++)
            {
                WidgetItemBase item = sa[i];
                Rectangle rect = item.getClientRect();
                Rectangle lastRect = sa[i - 1].getClientRect();
                // The first widget in top-edge order stays; each later one starts y below the
                // previous bottom edge.
                rect.Y = lastRect.Y + lastRect.Height + y;
                item.setClientRect(rect);
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Remove vertical spacing
        /// </summary>
        public void RemoveVerticalSpacing()
        {
            SetVerticalSpacing(0);
        }

        /// <summary>
        /// top level
        /// </summary>
        public void BringToFront()
        {
            // Works on a single widget too, and skips the parent-child check used by the layout
            // methods.
            if (overWnd.getSelection().getCount() <= 0 || overWnd.Locked)
            {
                return;
            }

            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                // Each widget gets its own command; one already on top changes nothing and is not
                // recorded, as a canceled removal is not. Within the group, one Undo reverses all
                // of them.
                CommandBringToTop cmd = new CommandBringToTop(item, overWnd);
                cmd.execute();
                if (!cmd.isCanceled())
                {
                    overWnd.getCommandList().addCommand(cmd);
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// bottom layer
        /// </summary>
        public void SendToBack()
        {
            if (overWnd.getSelection().getCount() <= 0 || overWnd.Locked)
            {
                return;
            }

            overWnd.getCommandList().PrepareMultiCommand();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                // Here each command is added to the list before it runs, and added whatever it
                // does, unlike in BringToFront.
                CommandSendToBack cmd = new CommandSendToBack(item, overWnd);
                overWnd.getCommandList().addCommand(cmd);
                cmd.execute();
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// DeleteSelect
        /// </summary>
        public void DeleteSelect()
        {
            // An empty selection ends here. DeleteSelect does not read Locked, so it also runs on
            // a locked window.
            if (overWnd != null && overWnd.getSelection().getCount() <= 0)
            {
                return;
            }

            // Nothing is deleted while the in-place editor is visible.
            if (overWnd.IsInplaceEditVisible)
            {
                return;
            }
            // The selection object performs the deletion; no command group is opened here.
            overWnd.getSelection().deleteSelectItems();
        }

        /// <summary>
        /// Cancel operation
        /// </summary>
        public void Undo()
        {
            // Undo and Redo delegate to the command list and, like AutoIndex, ignore Locked.
            overWnd.getCommandList().undo();
        }

        /// <summary>
        /// Recovery operations
        /// </summary>
        public void Redo()
        {
            overWnd.getCommandList().redo();
        }

        /// <summary>
        /// Unified Tag width
        /// </summary>
        public void ItemContainerSameLabelWidth()
        {
            if (overWnd.getSelection().getCount() < 2 || !SelectionCanDoGroupOperation() || overWnd.Locked)
            {
                return;
            }

            //if property is not widegetLabelContainer,return.
            if (!(overWnd.getSelection().getPrimaryItem() is WidgetLabelContainer))
                return;

            WidgetLabelContainer itemContainer = (WidgetLabelContainer)overWnd.getSelection().getPrimaryItem();
            if (itemContainer == null)
            {
                return;
            }

            overWnd.getCommandList().PrepareMultiCommand();
            // The reference width is read once, before any widget changes.
            int width = itemContainer.getLabelWidth();
            foreach (WidgetItemBase item in overWnd.getSelection().getSelectList())
            {
                if (item is WidgetLabelContainer)
                {
                    WidgetLabelContainer widget = (WidgetLabelContainer)item;
                    if (widget != null && widget != itemContainer)
                    {
                        widget.setLabelWidth(width);

                    }
                }
            }
            overWnd.getCommandList().EndMultiCommand();
        }

        /// <summary>
        /// Lock the control in the design process
        /// </summary>
        public void Setlock()
        {
            // Toggles the flag; every guarded method reads it at call time, so the next call sees
            // the change.
            overWnd.Locked = !overWnd.Locked;
        }

        /// <summary>
        /// Command list of the overlay window
        /// </summary>
        public CommandList getCommandList()
        {
            // Exposes the window's command list, the same one that groups the changes made here.
            return overWnd.getCommandList();
        }
    }
}
