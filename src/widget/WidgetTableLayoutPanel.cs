/*
 * Adds row and column splitter editing to a TableLayoutPanel in the designer. hitTest on a
 * selected panel finds the 2-pixel band on each inner column or row boundary and caches that
 * column or row with its neighbour in the six fields. drawDragHandleRect then previews the drop
 * and endDrag moves size from one neighbour to the other, both reading that cache, so a hit test
 * must come first. A Layout handler turns extra computed columns or rows into absolute styles and
 * reports every layout, and draw paints dashed grid lines straight onto the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.widget {
    /// <summary>
    /// 取到分割线对应的列和高度变量逻辑
    /// </summary>
    public class WidgetTableLayoutPanel : WidgetContainerBase {
        #region member
        /// <summary>
        /// Index of the column left of the grabbed boundary; together with the two widths below it
        /// is set by hitTestGridLine and read during the drag.
        /// </summary>
        int curCol;
        int curColWidth;
        int nextColWidth;
        /// <summary>
        /// Row counterparts of the column fields, filled by the same hit test.
        /// </summary>
        int curRow;
        int curRowHeight;
        int nextRowHeight; 
        #endregion
        public WidgetTableLayoutPanel(OverlayWindow wnd, TableLayoutPanel panel)
            : base(wnd, panel) {
            control= panel;
            typeName =  Kingdee.BOS.Resource.ResManager.LoadKDString("布局表格", "002430030008281", Kingdee.BOS.Resource.SubSystemType.FORM);   
            // w[0] and h[0] are read, so the panel needs at least one column and one row; a single
            // column or row leaves the next size at 0.
            int[] w = panel.GetColumnWidths();
            curCol = 0;
            curColWidth = w[0];
            if (w.Length > 1) {
                nextColWidth = w[1];
            }

            int[] h = panel.GetRowHeights();
            curRow = 0;
            curRowHeight = h[0];
            if (h.Length > 1) {
                nextRowHeight = h[1];
            }
            // Every layout pass of the panel now runs panel_Layout.
            panel.Layout += new LayoutEventHandler(panel_Layout);
        }
        #region OverrideMethods
        public void panel_Layout(object sender, LayoutEventArgs e) {
            TableLayoutPanel tablePanel = (TableLayoutPanel)sender;
            int[] w = tablePanel.GetColumnWidths();
            int i;
            // Example: ColumnCount 2 with computed widths [80,60,40] adds one Absolute style of 40
            // and sets ColumnCount to 3; styles for columns already counted are untouched.
            if (w.Length > tablePanel.ColumnCount) {
                for (i = tablePanel.ColumnCount; i < w.Length; i++) {
                    tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, w[i]));
                }
                tablePanel.ColumnCount = w.Length;
            }
            int[] h = tablePanel.GetRowHeights();
            if (h.Length > tablePanel.RowCount) {
                for (i = tablePanel.RowCount; i < h.Length; i++) {
                    tablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, h[i]));
                }
                tablePanel.RowCount = h.Length;
            }
            // Raised after every layout, whether or not anything was added.
            overWnd.getEventsProxy().FireTableLayoutPanelChanged(tablePanel);
        }
        /// <summary>
        /// The passed Graphics is unused; DrawBorder creates and disposes its own for the control.
        /// </summary>
        public override void draw(Graphics g) {
            DrawBorder();
             }
        void DrawBorder() {

            Graphics g = control.CreateGraphics();
            TableLayoutPanel panel = (TableLayoutPanel)control;
            // Lightens a dark background and darkens a light one so the dashed lines stay visible.
            Color c = control.BackColor.GetBrightness() < 0.5 ? ControlPaint.Light(control.BackColor) : ControlPaint.Dark(control.BackColor);
            Pen p = new Pen(c);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            
                // draw a border around the panel's bounds
            Rectangle r = control.ClientRectangle;
            // DrawRectangle covers width + 1 pixels, so shrinking by one keeps the right and
            // bottom edges inside the client area.
            r.Width -= 1;
            r.Height -= 1;
            g.DrawRectangle(p, r);


            Rectangle client = control.DisplayRectangle;
            client.Width -= 1;
            client.Height -= 1;
            int[] widths = panel.GetColumnWidths();
            int[] heights = panel.GetRowHeights();

            using (g)
            using (p) {
                // Lines go only between columns, never after the last. Example: widths [50,70,30]
                // from left 0 draw at x 50 and 120; right-to-left starts at the right edge and
                // subtracts instead.
                if (widths.Length > 1) {
                    bool rtl = panel.RightToLeft == RightToLeft.Yes;
                    int x = rtl ? client.Right : client.Left;

                    for (int i = 0; i < widths.Length - 1; i++) {
                        if (rtl) {
                            x -= widths[i];
                        } else {
                            x += widths[i];
                        }
                        g.DrawLine(p, x, client.Top, x, client.Bottom);
                    }
                }

                if (heights.Length > 1) {
                    int y = client.Top;

                    for (int i = 0; i < heights.Length - 1; i++) {
                        y += heights[i];
                        g.DrawLine(p, client.Left, y, client.Right, y);
                    }
                }
            }
        }
        public override HitResult hitTest(Point pt) {
            HitResult hr = base.hitTest(pt);
            // Only a selected panel tests its grid lines; a miss is reported as InObject.
            if (hr == HitResult.InObject_Value && isSelected()) {

                Control parent = getContainerControl();
                hr = hitTestGridLine(pt);

                if (hr == HitResult.None_Value || hr == HitResult.InDragMoveHandle_Value) {
                    //没命中分割线
                    hr = HitResult.InObject_Value;
                }
            }
            return hr;
        }
        /// <param name="pt">在DockingControls上的相对坐标</param>
        HitResult hitTestGridLine(Point pt) {
            TableLayoutPanel panel = (TableLayoutPanel)control;
            Rectangle rect = getContainerClientRect();
            int[] widths = panel.GetColumnWidths();
            int[] heights = panel.GetRowHeights();
            // Each band is 2 pixels wide, starting one pixel left of the boundary. Example:
            // container X 20 and widths [50,70,30] give bands at x 69-70 and 139-140. Columns are
            // tested before rows, so a crossing point hits the vertical line.
            for (int i = 1; i < widths.Length; i++) {
                rect.X = rect.X + widths[i - 1];
                Rectangle splitter = new Rectangle(rect.X - 1, rect.Y, 2, rect.Height);
                if (splitter.Contains(pt)) {
                    curCol = i - 1;
                    curColWidth = widths[i - 1];
                    nextColWidth = widths[i];
                    return HitResult.GridVLine_Value;
                }
            }
            rect = getContainerClientRect();
            for (int i = 1; i < heights.Length; i++) {
                rect.Y = rect.Y + heights[i - 1];
                Rectangle splitter = new Rectangle(rect.X, rect.Y, rect.Width, 2);
                if (splitter.Contains(pt)) {
                    curRow = i - 1;
                    curRowHeight = heights[i - 1];
                    nextRowHeight = heights[i];
                    return HitResult.GridHLine_Value;
                }
            }
            return HitResult.None_Value;
        }
        /// <summary>
        /// 设计时，在布局表格内放置合法的控件
        /// </summary>
        /// <param name="data">数据(也可能是控件本身)</param>
        /// <param name="createType">创建的类型(比如标准创建;快速创建;正方体)</param>
        public override bool handleCreateOnItem(Object data, int createType, System.Drawing.Rectangle rect) {
            bool handled = false;
            Control con = getContainerControl();
            if (con != null) {
                // Converts the design-form rect into the container's coordinates before the cell
                // lookup.
                rect = overWnd.DesignFormToParent(con, rect);
                TableLayoutPanel tlp = (TableLayoutPanel)control;
                TableLayoutPanelCellPosition cellPos = overWnd.GetTableLaoutCellPosition(tlp, rect.Location);
                // A negative row from the cell lookup leaves the drop unhandled and raises no
                // event.
                if (cellPos.Row < 0) {
                    return handled;
                }
                overWnd.getEventsProxy().FirePrepareAddControl(data, rect, createType, con, cellPos);

                handled = true;
            }
            return handled;
        }
        /// <summary>
        /// 拖拽分割线后，重新设置列或是行的大小，保证布局表格的大小不变
        /// </summary>
        public override void endDrag(HitResult hr, Point offset) {
            TableLayoutPanel tableLayoutPanel = (TableLayoutPanel)control;
            if (hr == HitResult.GridVLine_Value) {
                // A drop that the preview refuses, leaving either column 10 pixels or narrower,
                // changes nothing.
                if (curColWidth + offset.X <= 10 || nextColWidth - offset.X <= 10) {
                    return;
                }
                // Suspending layout lets both style changes take effect in a single layout pass.
                tableLayoutPanel.SuspendLayout();
                // Only the two neighbouring columns change, so their sum and the panel width stay
                // the same. Example: widths 80 and 60 with offset 15 become 95 and 45; offset 55
                // would leave 5 and is refused above.
                tableLayoutPanel.ColumnStyles[curCol].Width = curColWidth + offset.X;
                tableLayoutPanel.ColumnStyles[curCol + 1].Width = nextColWidth - offset.X;
                tableLayoutPanel.ResumeLayout();
                // Invalidates the panel's area, children included, so the old grid lines are
                // repainted.
                getContainerControl().Invalidate(tableLayoutPanel.Bounds, true);
            } else if (hr == HitResult.GridHLine_Value) {
                // Rows follow the same 10-pixel limit and the same transfer between neighbours as
                // columns.
                if (curRowHeight + offset.Y <= 10 || nextRowHeight - offset.Y <= 10) {
                    return;
                }
                tableLayoutPanel.SuspendLayout();
                tableLayoutPanel.RowStyles[curRow].Height = curRowHeight + offset.Y;
                tableLayoutPanel.RowStyles[curRow + 1].Height = nextRowHeight - offset.Y;
                tableLayoutPanel.ResumeLayout();
                getContainerControl().Invalidate(tableLayoutPanel.Bounds, true);
            } else {
                base.endDrag(hr, offset);
            }
        }
        public override void drawDragHandleRect(HitResult hr, Point offset) {
            TableLayoutPanel tablePanel = (TableLayoutPanel)control;
            if (hr == HitResult.GridVLine_Value) {
                // The preview line is only drawn while both columns stay wider than 10 pixels, and
                // endDrag applies only such a drop.
                if (curColWidth + offset.X > 10 && nextColWidth - offset.X > 10) {
                    int[] widths = tablePanel.GetColumnWidths();
                    int curColWith = 0;
                    //算上curCol前面一列的宽度
                    for (int k = 0; k <= curCol; k++) {
                        curColWith += widths[k];
                    }
                    Rectangle rectBound = getClientRect();
                    rectBound.X = rectBound.X + curColWith + offset.X;
                    rectBound = overWnd.RectangleToScreen(rectBound);
                    ControlPaint.DrawReversibleLine(rectBound.Location, new Point(rectBound.X, rectBound.Y + rectBound.Height), Color.Gray);
                }
            } else if (hr == HitResult.GridHLine_Value) {
                if (curRowHeight + offset.Y > 10 && nextRowHeight - offset.Y > 10) {
                    int[] heights = tablePanel.GetRowHeights();
                    // Inside this block curRowHeight is a local running sum that hides the field;
                    // the condition above still reads the field.
                    int curRowHeight = 0;
                    for (int k = 0; k <= curRow; k++) {
                        curRowHeight += heights[k];
                    }
                    Rectangle rectBound = getClientRect();
                    rectBound.Y = rectBound.Y + curRowHeight + offset.Y;
                    rectBound = overWnd.RectangleToScreen(rectBound);
                    ControlPaint.DrawReversibleLine(rectBound.Location, new Point(rectBound.X + rectBound.Width, rectBound.Y), Color.Gray);
                }
            } 
            else {
                base.drawDragHandleRect(hr, offset);
            }


        }
        /// <summary>
        /// Always false; no refresh condition is evaluated.
        /// </summary>
        public override bool IsNeedRefresh {
            get {
                return false;
            }
        }
        #endregion // OverrideMethods
    }
}
