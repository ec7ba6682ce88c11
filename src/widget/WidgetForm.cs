/*
 * Selection and resize logic for a single control, without an overlay window. It computes the
 * rectangle a handle drag would produce and applies it to the control's Bounds unless locked. It
 * also hit-tests points against the handles and the body, and paints the eight handles or a locked
 * marker. Hit testing, drawing and dragging all build their handle rectangles from getClientRect
 * and SelectFocusWidth, so they must change together.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Kingdee.BOS;

namespace Kingdee.BOS.FormDesigner.widget
{
    public class WidgetForm
    {
        /// <summary>
        /// Side length in pixels of each handle square, and the smallest width or height a resize
        /// drag can leave.
        /// </summary>
        public const int SelectFocusWidth = 5;
        /// <summary>
        /// When true, setClientRect ignores new bounds and drawHandles shows the locked marker
        /// instead of handles.
        /// </summary>
        protected bool locked = false;
        protected Control control;

        public WidgetForm(Control control)
        {
            this.control = control;
            locked = false;
        }

        public Cursor getCursor(HitResult hr)
        {
            switch (hr)
            {
                case HitResult.SmartTag_Value:
                    return Cursors.Hand;
                case HitResult.TopLeftHandle_Value:
                case HitResult.BottomRightHandle_Value:
                    return Cursors.SizeNWSE;
                case HitResult.TopHandle_Value:
                case HitResult.BottomHandle_Value:
                    return Cursors.SizeNS;
                case HitResult.TopRightHandle_Value:
                case HitResult.BottomLeftHandle_Value:
                    return Cursors.SizeNESW;
                case HitResult.RightHandle_Value:
                case HitResult.LeftHandle_Value:
                    return Cursors.SizeWE;
                case HitResult.InDragMoveHandle_Value:
                    return Cursors.SizeAll;
                default:
                    return Cursors.Default;
            }
        }

        public Control getControl()
        {
            return control;
        }

        /// <summary>
        /// Each handle moves only its own edges, and each moved edge is clamped to stay at least
        /// SelectFocusWidth from the opposite edge. Example: client rect (10, 10, 100, 50) dragged
        /// by LeftHandle with offset X 120 gives l = min(130, 105) = 105, so the result is (105,
        /// 10, 5, 50). Unlisted hit results return the client rect unchanged.
        /// </summary>
        public Rectangle getDragHandleRect(HitResult hr, Point offset)
        {
            Rectangle rect = new Rectangle();
            Rectangle rectClient = this.getClientRect();
            if (hr == HitResult.InDragMoveHandle_Value)
            {
                rect = rectClient;
                // A move drag returns the client rect translated by the offset.
                rect.Offset(offset.X, offset.Y);
                return rect;
            }

            // Edges are kept as left, top, right and bottom so that the clamps compare edges
            // rather than sizes.
            double l = rectClient.X;
            double t = rectClient.Y;
            double r = l + rectClient.Width;
            double b = t + rectClient.Height;
            switch (hr)
            {
                case HitResult.TopLeftHandle_Value:
                    l = Math.Min(l + offset.X, r - SelectFocusWidth);
                    t = Math.Min(t + offset.Y, b - SelectFocusWidth);
                    break;
                case HitResult.TopHandle_Value:
                    t = Math.Min(t + offset.Y, b - SelectFocusWidth);
                    break;
                case HitResult.TopRightHandle_Value:
                    r = Math.Max(l + SelectFocusWidth, r + offset.X);
                    t = Math.Min(t + offset.Y, b - SelectFocusWidth);
                    break;
                case HitResult.RightHandle_Value:
                    r = Math.Max(l + SelectFocusWidth, r + offset.X);
                    break;
                case HitResult.BottomRightHandle_Value:
                    r = Math.Max(l + SelectFocusWidth, r + offset.X);
                    b = Math.Max(t + SelectFocusWidth, b + offset.Y);
                    break;
                case HitResult.BottomHandle_Value:
                    b = Math.Max(t + SelectFocusWidth, b + offset.Y);
                    break;
                case HitResult.BottomLeftHandle_Value:
                    l = Math.Min(l + offset.X, r - SelectFocusWidth);
                    b = Math.Max(t + SelectFocusWidth, b + offset.Y);
                    break;
                case HitResult.LeftHandle_Value:
                    l = Math.Min(l + offset.X, r - SelectFocusWidth);
                    break;
                default:
                    break;
            }
            rect.X = (int)l;
            rect.Y = (int)t;
            rect.Width = (int)(r - l);
            rect.Height = (int)(b - t);
            return rect;
        }

        /// <summary>
        /// Applies the dragged rectangle; if the form is locked, setClientRect drops it and nothing
        /// changes.
        /// </summary>
        public void endDrag(HitResult hr, Point offset)
        {
            Rectangle rect = this.getDragHandleRect(hr, offset);
            this.setClientRect(rect);
        }

        public void drawSelect(Graphics gis)
        {
            this.drawSelectFrame(gis);
            Color brushColor = System.Drawing.Color.White;
            Color penColor = Color.Black;
            this.drawHandles(gis, brushColor, penColor);
        }

        /// <summary>
        /// Returns None for points beyond the client rect grown by SelectFocusWidth + 1 on each
        /// side. Only the right, bottom-right and bottom handles are tested, and then the body,
        /// which counts as a move. Example: client rect (0, 0, 100, 40) puts the right handle at
        /// (101, 18, 5, 5), so point (103, 20) hits RightHandle_Value.
        /// </summary>
        public HitResult HitTest(Point pt)
        {
            Rectangle clientRect = this.getClientRect();
            clientRect.Inflate(SelectFocusWidth + 1, SelectFocusWidth + 1);
            Rectangle rcChild = this.getClientRect();
            if (!clientRect.Contains(pt))
            {
                return HitResult.None_Value;
            }

            Rectangle rcHandle;
            rcHandle = new Rectangle(this.getClientRect().X - SelectFocusWidth, this.getClientRect().Y - SelectFocusWidth, SelectFocusWidth, SelectFocusWidth);

            rcHandle.X = rcChild.X + rcChild.Width / 2 - SelectFocusWidth / 2;
            rcHandle.X = rcChild.X + rcChild.Width + 1;
            rcHandle.Y = rcChild.Y + rcChild.Height / 2 - SelectFocusWidth / 2;
            if (rcHandle.Contains(pt))
                return HitResult.RightHandle_Value;


            rcHandle.Y = rcChild.Y + rcChild.Height + 1;
            if (rcHandle.Contains(pt))
                return HitResult.BottomRightHandle_Value;

            rcHandle.X = rcChild.X + rcChild.Width / 2 - SelectFocusWidth / 2;
            if (rcHandle.Contains(pt))
                return HitResult.BottomHandle_Value;

            rcHandle.X = rcChild.X - SelectFocusWidth;
            rcHandle.Y = rcChild.Y + rcChild.Height / 2 - SelectFocusWidth / 2;

            if (rcChild.Contains(pt))
                return HitResult.InDragMoveHandle_Value;

            // A point in the ring around the rect that is on none of the tested handles ends here
            // as None.
            return HitResult.None_Value;
        }

        public void drawSelectFrame(Graphics g)
        {
        }

        /// <summary>
        /// When unlocked, eight 5-pixel squares are drawn clockwise from the top-left, with each
        /// step changing only X or Y from the previous square. The top three, bottom-left and
        /// left-centre squares are filled with penColor and outlined with brushColor; the
        /// right-centre, bottom-right and bottom-centre ones use the colours the other way round.
        /// </summary>
        public void drawHandles(Graphics gis, Color brushColor, Color penColor)
        {
            Rectangle clientRect = this.getClientRect();
            if (!locked)
            {
                Rectangle rcHandle = new Rectangle(clientRect.X - SelectFocusWidth - 1, clientRect.Y - SelectFocusWidth - 1, SelectFocusWidth, SelectFocusWidth);
                this.drawHandle(gis, penColor, brushColor, rcHandle);
                //creat top center
                rcHandle.X = clientRect.X + clientRect.Width / 2 - SelectFocusWidth / 2;
                this.drawHandle(gis, penColor, brushColor, rcHandle);
                //creat top right
                rcHandle.X = clientRect.X + clientRect.Width + 1;
                this.drawHandle(gis, penColor, brushColor, rcHandle);
                //creat right center
                rcHandle.Y = clientRect.Y + clientRect.Height / 2 - SelectFocusWidth / 2;
                this.drawHandle(gis, brushColor, penColor, rcHandle);
                //right bottom
                rcHandle.Y = clientRect.Y + clientRect.Height + 1;
                this.drawHandle(gis, brushColor, penColor, rcHandle);
                //bottom center
                rcHandle.X = clientRect.X + clientRect.Width / 2 - SelectFocusWidth / 2;
                this.drawHandle(gis, brushColor, penColor, rcHandle);
                //bottom left
                rcHandle.X = clientRect.X - SelectFocusWidth - 1;
                this.drawHandle(gis, penColor, brushColor, rcHandle);
                //center left
                rcHandle.Y = clientRect.Y + clientRect.Height / 2 - SelectFocusWidth / 2;
                this.drawHandle(gis, penColor, brushColor, rcHandle);
            }
            else
            {
                //locked
                Color border = System.Drawing.Color.Black;
                // When locked, no resize handles are drawn; instead an arc and a small square,
                // placed 8 pixels above the top edge and SelectFocusWidth right of the left edge,
                // mark the control as locked.
                Rectangle rcHandle = new Rectangle(clientRect.X + SelectFocusWidth, clientRect.Y - 8, SelectFocusWidth, SelectFocusWidth);
                gis.DrawArc(Pens.Black, rcHandle.X, rcHandle.Y,
                        rcHandle.Width, rcHandle.Height, 180, 360);
                rcHandle.Y = rcHandle.Y + 3;
                this.drawHandle(gis, brushColor, border, rcHandle);
            }
        }

        public void drawHandle(Graphics gis, Color brushColor, Color penColor, Rectangle handle)
        {
            // A new brush and pen are created and disposed for every handle drawn.
            SolidBrush brush = new SolidBrush(brushColor);
            Pen pen = new Pen(penColor);
            gis.FillRectangle(brush, handle);
            gis.DrawRectangle(pen, handle);
            brush.Dispose();
            pen.Dispose();
        }

        public bool isLocked()
        {
            return locked;
        }

        public void setLocked(bool value)
        {
            locked = value;
        }

        public bool isVisible()
        {
            return control.Visible;
        }

        public Rectangle getClientRect()
        {
            // Bounds are in the parent's coordinates, so every handle rectangle is too.
            Rectangle rect = this.control.Bounds;
            return rect;
        }

        public void setClientRect(Rectangle value)
        {
            // A locked form keeps its bounds; drags and setSize are ignored without notice.
            if (locked)
            {
                return;
            }
            this.control.Bounds = value;
        }
        /// <summary>
        /// 调用这个方法时一定要保证设计窗口有这个控件
        /// </summary>
        /// <param name="d"></param>
        public void setSize(Size d)
        {
            // Keeps the current location and changes only the size, subject to the lock.
            this.setClientRect(new Rectangle(this.control.Location, d));
        }
    }
}
