/*
 * Adapts grid controls as designer items: a drop onto the grid is handed to an event proxy instead
 * of creating a child directly, a double-click brings the grid above the overlay, and while it is
 * the brought-to-top control its selection is a hatched 5-pixel frame. WidgetPropertyGrid reuses
 * all of this but routes drops to the property-grid event.
 */
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using System.Drawing.Drawing2D;
using System.Drawing;
using DevExpress.XtraGrid;
using Kingdee.BOS.WinForm.Ctrl;

namespace Kingdee.BOS.FormDesigner.widget {
    public class WidgetTable : WidgetItem {

        public WidgetTable(OverlayWindow wnd, Control grid)
            : base(wnd, grid) {
            control = grid;
            typeName = Kingdee.BOS.Resource.ResManager.LoadKDString("表格", "002430030008269", Kingdee.BOS.Resource.SubSystemType.FORM);
        }

        public override Control getControl() {
            return control;
        }
        public override Control getCreateParent() {
            return control;
        }

        /// <summary>
        /// The control must be a KDTable for this cast; the drop is always reported as handled.
        /// </summary>
        public override bool handleCreateOnItem(object data, int createType, Rectangle rect) {
            overWnd.getEventsProxy().FirePrepareCreateItemOnGrid(data, createType, (Kingdee.BOS.WinForm.Ctrl.KDTable)control);

            return true;
        }
        public override void mouseDoubleClick(MouseEventArgs e) {
            if (!overWnd.Locked) {
                overWnd.bringControlToTop(control);
                invalidate();
            }
        }

        public override void drawSelect(Graphics g) {
            if (overWnd.isControlBringTop() && overWnd.getBringTopControl() == getControl()) {
                // Four 5-pixel strips wrap the bounds like a pinwheel. Example: bounds
                // (10,100,200,50) with overlay Y 40 give top (10,55,205,5), right (211,60,5,55),
                // bottom (5,110,205,5) and left (4,55,5,55).
                HatchBrush brush = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.Black, Color.White);
                Rectangle rctBound = control.Bounds;

                // Bounds are in parent coordinates; subtracting the overlay's Y maps them into
                // overlay space.
                rctBound.Y -= overWnd.Bounds.Y;
                Rectangle rctFrame = new Rectangle(rctBound.X, rctBound.Y - 5, rctBound.Width + 5, 5);
                g.FillRectangle(brush, rctFrame);
                rctFrame.X = rctBound.Right + 1;
                rctFrame.Y = rctBound.Y;
                rctFrame.Width = 5;
                rctFrame.Height = rctBound.Height + 5;
                g.FillRectangle(brush, rctFrame);
                rctFrame.X = rctBound.X - 5;
                rctFrame.Y = rctBound.Bottom;
                rctFrame.Width = rctBound.Width + 5;
                rctFrame.Height = 5;
                g.FillRectangle(brush, rctFrame);
                rctFrame.X = rctBound.X - 5 - 1;
                rctFrame.Y = rctBound.Y - 5;
                rctFrame.Width = 5;
                rctFrame.Height = rctBound.Height + 5;
                g.FillRectangle(brush, rctFrame);
                brush.Dispose();
            } else {
                base.drawSelect(g);
            }
        }
        public override void setClientRect(Rectangle value) {

            base.setClientRect(value);
        }
    }
    public class WidgetPropertyGrid : WidgetTable {

        public WidgetPropertyGrid(OverlayWindow wnd, KDPropertyGridExt grid)
            : base(wnd, grid) {
            control = grid;
            typeName = Kingdee.BOS.Resource.ResManager.LoadKDString("表格", "002430030008269", Kingdee.BOS.Resource.SubSystemType.FORM);
        }
        /// <summary>
        /// Same contract as the base, except the control must be a KDPropertyGridExt.
        /// </summary>
        public override bool handleCreateOnItem(object data, int createType, Rectangle rect) {
            overWnd.getEventsProxy().FirePrepareCreateItemOnPropertyGrid(data, createType, (Kingdee.BOS.WinForm.Ctrl.KDPropertyGridExt)control);

            return true;
        }

    }
}
