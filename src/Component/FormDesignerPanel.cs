/*
 * Hosts one design form on a white panel and lets the user drag its handles or body with the
 * mouse. Add wraps an XtraForm child in a WidgetForm, which does hit-testing, cursor choice,
 * selection drawing and the final drag result. A press on a selected panel hit-tests the point.
 * The first tracked move then records the down point and picks a drag mode, and later moves update
 * offsets and repaint a gray outline. Mouse-up hands the total displacement to endDrag and resets
 * the state; nothing is tracked or outlined unless SetSelected(true) was called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.FormDesigner;
using DevExpress.XtraEditors;

namespace Kingdee.BOS.FormDesigner.Component
{
    public class FormDesignerPanel : PanelControl
    {
        /// <summary>
        /// Wrapper around the last XtraForm passed to Add, used by painting, hit-testing and
        /// dragging once the panel is selected, so such a form should be added first.
        /// </summary>
        WidgetForm item;
        MouseState mouseState;
        /// <summary>
        /// Displacement of the previous tracked point from downPoint; curOffset below holds the
        /// same for the current point.
        /// </summary>
        Point oldOffset;
        Point curOffset;
        Point curPoint;
        /// <summary>
        /// Where the drag began, set by the first tracked move after a press; both offsets and the
        /// final displacement are measured from it.
        /// </summary>
        Point downPoint;
        HitResult hitResult;
        Point movePoint;
        /// <summary>
        /// True only between a press and the next TrackPointer call, which then records the down
        /// point and chooses the drag mode.
        /// </summary>
        bool mouseDownFirstMove;
        bool selected;

        public FormDesignerPanel()
        {
            this.hitResult = HitResult.None_Value;
            this.mouseState = MouseState.None;
            this.mouseDownFirstMove = false;
            this.selected = false;
            this.BackColor = Color.White;
        }

        public void Add(Control comp)
        {
            Controls.Add(comp);
            if (comp is XtraForm)
            {
                // Only an XtraForm becomes the edited item; other controls are just added as
                // children, and a later form replaces the earlier wrapper.
                item = new WidgetForm(comp);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (selected)
            {
                item.drawSelect(g);
                // The outline is drawn over the selection only while a handle or object drag is
                // under way; in other states just the selection is painted.
                switch (mouseState)
                {
                    case MouseState.DragHandle:
                    case MouseState.DragObject:
                        drawDragRect(g, hitResult, oldOffset, curOffset);
                        return;
                }
            }
        }

        protected void drawDragRect(Graphics g, HitResult hr, Point oldOffset, Point curOffset)
        {
            Rectangle rect = item.getDragHandleRect(hr, curOffset);
            Rectangle globalBounds = rect;
            g.DrawRectangle(Pens.Gray, globalBounds.X, globalBounds.Y, globalBounds.Width, globalBounds.Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press on the selected form takes the handle under it; as the first move, it
            // records the down point and chooses the drag mode.
            if (selected)
            {
                this.hitResult = HitTest(e.Location);
                mouseDownFirstMove = true;
                TrackPointer(e.Location);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Point pt = e.Location;
            // The handle drag is committed before the mode and hit result are cleared, so the next
            // press starts fresh and the repaint erases the outline.
            PointerToolMouseUp(pt);
            this.mouseState = MouseState.None;
            this.hitResult = HitResult.None_Value;
            this.Invalidate();
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            TrackPointer(new Point(drgevent.X, drgevent.Y));
        }

        void TrackPointer(Point pt)
        {
            // The cursor follows the hit result captured at press time, not whatever lies under
            // the pointer now.
            this.Cursor = item.getCursor(this.hitResult);
            PointerToolMouseMove(pt);
            // movePoint is overwritten only after PointerToolMouseMove has read it as the previous
            // point, and the first-move flag is cleared afterwards, so only the first call after a
            // press starts the drag.
            movePoint = pt;
            mouseDownFirstMove = false;
        }

        void PointerToolMouseMove(Point pt)
        {
            if (mouseDownFirstMove)
            {
                PointerToolFirstMove(pt);
            }
            switch (mouseState)
            {
                case MouseState.DragHandle:
                case MouseState.DragObject:

                    {
                        // Example: down at (100,50), previous point (110,55), now (120,60) gives
                        // oldOffset (10,5) and curOffset (20,10).
                        this.oldOffset = new Point(movePoint.X - downPoint.X, movePoint.Y - downPoint.Y);
                        this.curOffset = new Point(pt.X - downPoint.X, pt.Y - downPoint.Y);
                        this.curPoint = Point.Empty;
                        this.Invalidate();

                        // A point outside Bounds gets a cross cursor, overriding the one
                        // TrackPointer just set.
                        if (!this.Bounds.Contains(pt))
                        {
                            this.Cursor = Cursors.Cross;
                        }
                        return;
                    }
                case MouseState.SelectRange:
                    this.curPoint = pt;
                    this.Invalidate();
                    break;
            }
        }

        void PointerToolFirstMove(Point pt)
        {
            this.downPoint = pt;
            this.movePoint = downPoint;

            switch (hitResult)
            {
                case HitResult.InObject_Value:
                case HitResult.InDragMoveHandle_Value:
                    // A move handle gives DragHandle and a press inside the object gives
                    // DragObject.
                    this.mouseState = hitResult == HitResult.InDragMoveHandle_Value ? MouseState.DragHandle : MouseState.DragObject;
                    return;
                // Any other hit result, None included, also yields DragHandle, so even a press off
                // every handle enters drag mode.
                default:
                    this.mouseState = MouseState.DragHandle;
                    return;
            }
        }

        void PointerToolMouseUp(Point pt)
        {
            switch (mouseState)
            {
                // Only DragHandle commits anything: down at (100,50) and up at (130,40) send
                // (30,-10) with the hit handle to endDrag; a DragObject drag ends with no call.
                case MouseState.DragHandle:
                    {
                        Point mv = new Point(pt.X - this.downPoint.X, pt.Y - downPoint.Y);
                        item.endDrag(this.hitResult, mv);

                        this.Cursor = Cursors.Default;
                        this.Invalidate();
                        break;
                    }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // While the left button is held on a selected form, the drag its press started is
            // tracked.
            if (e.Button == MouseButtons.Left && this.selected)
            {
                TrackPointer(e.Location);
            }
        }

        HitResult HitTest(Point pt)
        {
            HitResult hr = HitResult.None_Value;
            // Only a visible item is hit-tested; otherwise the result stays None.
            if (item.isVisible())
            {
                hr = item.HitTest(pt);
                if (hr != HitResult.None_Value)
                {
                    return hr;
                }
            }
            return hr;
        }

        public bool IsSelected()
        {
            return selected;
        }

        public void SetSelected(bool isSelected)
        {
            // Selection gates all mouse tracking and selection painting, and the repaint shows or
            // removes it at once.
            this.selected = isSelected;
            this.Invalidate();
        }

        public void SetFormSize(Size d)
        {
            item.setSize(d);
        }
    }
}
