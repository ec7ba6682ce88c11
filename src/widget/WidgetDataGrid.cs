/*
 * Design-time widget for a KDDataGrid. Left clicks go to the grid's own object selection, and a
 * drag-move handle is drawn above the grid while it is selected. Points on the grid's internal
 * lines become grid-line hits with sizing cursors, and resizing the widget pushes the new width
 * and height into the inner DataGrid.
 */
using System;
using Kingdee.BOS.Resource;
using System.Drawing;
using Kingdee.BOS;
using System.Windows.Forms;
using Kingdee.BOS.NotePrinting.ReportOne.Common.Utils;

namespace Kingdee.BOS.FormDesigner.widget
{
    public class WidgetDataGrid : WidgetItem
    {
        public WidgetDataGrid(OverlayWindow wnd, Kingdee.BOS.NotePrinting.ReportOne.Form.KDDataGrid grid) : base(wnd,grid)
        {
            this.control = grid;
            typeName = ResManager.LoadKDString("数据表格", "002430030008260", SubSystemType.WinForm);
        }

        public override void draw(Graphics g)
        {
            base.draw(g);
        }

        /// <summary>
        /// Only the left button is handled; returning true marks the click as consumed once the
        /// grid has selected whatever lies under the mouse.
        /// </summary>
        public override bool mouseDown(MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return false;
            }
            Kingdee.BOS.NotePrinting.ReportOne.Form.KDDataGrid grid = (Kingdee.BOS.NotePrinting.ReportOne.Form.KDDataGrid)control;
            grid.SelectObject(e);
            return true;
        }
        /// <summary>
        /// 创建ControlInfo的选择框
        /// </summary>
        /// <param name="gis"></param>
        public override void drawSelect(System.Drawing.Graphics gis)
        {
            // 先画选择框
            base.drawSelect(gis);

            // 画DragMove按钮，重写HitTest也要修改此处
            if ((!overWnd.Locked) && HasDragMode() && (!overWnd.Locked))
            {
                // 画DragMove按钮
                Point pt = this.getDragMoveRect().Location;
                gis.DrawImage(Kingdee.BOS.FormDesigner.Properties.Resources.DragHandle, pt);
            }
        }

        /// <summary>
        /// No drag handle is given when the grid sits directly on a DevExpress tab control.
        /// </summary>
        protected virtual bool HasDragMode()
        {
            return !(control.Parent is DevExpress.XtraTab.XtraTabControl);
        }

        public override HitResult hitTest(Point pt)
        {
            // The handle takes priority only while the grid is selected.
            if (this.isSelected() && HasDragMode() )
            {
                Rectangle dragMoveRect = this.getDragMoveRect();
                if (dragMoveRect.Contains(pt))
                {
                    return HitResult.InDragMoveHandle_Value;
                }
            }
            HitResult result = base.hitTest(pt);
            if (result == HitResult.InDragMoveHandle_Value)
            {
                Kingdee.BOS.NotePrinting.ReportOne.Form.KDDataGrid grid = (Kingdee.BOS.NotePrinting.ReportOne.Form.KDDataGrid)control;
                // An interior hit is refined by asking the grid for a direction at the point.
                // Example: 2 yields GridVLine_Value and so a SizeWE cursor, and 8 yields
                // GridHLine_Value and SizeNS. Any other value keeps the interior result, which
                // then becomes InObject_Value.
                int dir = grid.getDirectionByPoint(pt);
                switch (dir)
                {
                    case 1:
                    case 2:
                        result = HitResult.GridVLine_Value;
                        break;
                    case 4:
                    case 8:
                        result = HitResult.GridHLine_Value;
                        break;
                    case 3:
                    default:
                        break;
                }

                if (result == HitResult.None_Value || result == HitResult.InDragMoveHandle_Value)
                {
                    result = HitResult.InObject_Value;
                }
            }
            return result;
        }

        public override System.Windows.Forms.Cursor getCursor(HitResult hr)
        {
            switch (hr)
            {
                case HitResult.GridVLine_Value:
                    return System.Windows.Forms.Cursors.SizeWE;
                case HitResult.GridHLine_Value:
                    return System.Windows.Forms.Cursors.SizeNS;
                default:
                    return base.getCursor(hr);
            }
        }

        public override void setClientRect(Rectangle value)
        {
            base.setClientRect(value);
            // After the bounds change, the pixel width and height go through Util.pixel2Lom and
            // are set on the inner DataGrid, so its own size follows the widget.
            Kingdee.BOS.NotePrinting.ReportOne.Form.KDDataGrid grid = (Kingdee.BOS.NotePrinting.ReportOne.Form.KDDataGrid)control;
            grid.DataGrid.setWidthLom(Util.pixel2Lom(value.Width));
            grid.DataGrid.setHeightLom(Util.pixel2Lom(value.Height));
        }

        /// <summary>
        /// Same placement as the container handle: shifted right and up by SelectFocusWidth from
        /// the client rect's top-left, and sized to the DragHandle image.
        /// </summary>
        private Rectangle getDragMoveRect()
        {
            Point pos = this.getClientRect().Location;
            pos.X += WidgetForm.SelectFocusWidth;
            pos.Y -= WidgetForm.SelectFocusWidth;
            int widdh = Kingdee.BOS.FormDesigner.Properties.Resources.DragHandle.Width;
            int height = Kingdee.BOS.FormDesigner.Properties.Resources.DragHandle.Height;
            return new Rectangle(pos.X, pos.Y, widdh, height);
        }
    }
}
