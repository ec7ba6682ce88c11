/*
 * Design-time widget for a KDItemContainer, which carries label text, a label width and an inner
 * Control. It adds a separate label-width handle on top of the usual resize handles. The handle
 * sits at the end of the label area, is drawn only when unlocked, is hit-tested first while the
 * item is selected, is previewed with reversible screen lines during a drag, and is applied
 * through setLabelWidth when the drag ends. setLabelWidth either routes the change through
 * onPropertyChanged when the window records undo, or writes LabelWidth directly and fires the
 * width-changed event with the old value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kingdee.BOS;
using System.Drawing;
using Kingdee.BOS.WinForm.Ctrl;
using Kingdee.BOS.Resource;

namespace Kingdee.BOS.FormDesigner.widget
{
    public class WidgetLabelContainer : WidgetItem
    {

        public WidgetLabelContainer(OverlayWindow wnd, KDItemContainer com)
            : base(wnd, com)
        {
            typeName = ResManager.LoadKDString("标签容器", "002430030008263", SubSystemType.WinForm);
            // AutoHeight is read only once, here; later changes to the control's AutoHeight do not
            // reach autoHeight.
            autoHeight = com.AutoHeight;
        }
        public override Control getControl()
        {
            return this.control;
        }
        //WidgetItemBase members
        public override System.Collections.Generic.List<Control> getChildrenControls()
        {
            // An empty list makes this a leaf item even though the control holds an inner control.
            return new System.Collections.Generic.List<Control>();
        }

        public override void drawHandles(Graphics gis, Color brushColor, Color penColor)
        {
            if (!overWnd.Locked)
            {
                base.drawHandles(gis, brushColor, penColor);

                // 画宽度特殊按钮
                Control con = (control as KDItemContainer).Control;
                // Check boxes and radio buttons get no label-width handle drawn.
                if (!(con is KDCheckBox || con is KDRadioButton))
                {
                    // The width handle keeps the caller's outline colour only on the primary
                    // selection; other selected items outline it in green.
                    if (this != overWnd.getSelection().getPrimaryItem())
                    {
                        penColor = System.Drawing.Color.Green;
                    }
                    Rectangle labelwidthHandle = getLabelWidthHandle();
                    Color brushClr = System.Drawing.Color.Yellow;
                    drawHandle(gis, brushClr, penColor, labelwidthHandle);
                }
            }
            else
            {
                base.drawHandles(gis, brushColor, penColor);
            }
        }

        public override HitResult hitTest(Point pt)
        {
            HitResult result = HitResult.None_Value;
            Rectangle clientRect = getClientRect();

            // The special handles count only while the item is selected; unselected items use the
            // base test.
            if (overWnd.getSelection().isItemSelected(this))
            {
                Rectangle labelwidthHandle = getLabelWidthHandle();
                if (labelwidthHandle.Contains(pt))
                {
                    result = HitResult.LabelWidth_Value;
                }
                else if (autoHeight)
                {
                    // With autoHeight set, only the left and right centre handles resize, the rest
                    // of the body moves, and points outside return None. Example: client rect (20,
                    // 40, 200, 24) puts the left handle at (14, 50, 5, 5) and the right one at
                    // (221, 50, 5, 5).
                    Rectangle leftHandle = new Rectangle(clientRect.X - WidgetForm.SelectFocusWidth - 1, clientRect.Y + clientRect.Height / 2 - 2, WidgetForm.SelectFocusWidth, WidgetForm.SelectFocusWidth);
                    if (leftHandle.Contains(pt))
                    {
                        result = HitResult.LeftHandle_Value;  // 宽度调整
                    }
                    else
                    {
                        leftHandle.X = clientRect.X + clientRect.Width + 1;
                        if (leftHandle.Contains(pt))
                        {
                            result = HitResult.RightHandle_Value;
                        }
                        else
                        {
                            if (clientRect.Contains(pt))
                            {
                                result = HitResult.InDragMoveHandle_Value;   // 选择框上除了handle的内部可以拖动位置
                            }
                        }
                    }
                }
                else
                {
                    // Without autoHeight, all the base handles apply.
                    result = base.hitTest(pt);
                }
            }
            else
            {
                result = base.hitTest(pt);
            }
            return result;
        }

        public override void mouseDoubleClick(MouseEventArgs e)
        {
            // 锁定设计器：不允许双击进入编辑状态
            if (!overWnd.Locked)
            {
                Kingdee.BOS.WinForm.Ctrl.KDItemContainer con = (Kingdee.BOS.WinForm.Ctrl.KDItemContainer)this.getControl();
                Rectangle rect = this.getClientRect();
                rect.Y = rect.Y + overWnd.Bounds.Y;
                // The editor covers only the label area and is at least 50 pixels wide. Example:
                // RealLabelWidth 30 gives a 50-pixel editor, and 120 gives 120.
                rect.Width = con.RealLabelWidth;
                if (rect.Width < 50)
                {
                    rect.Width = 50;
                }
                Kingdee.BOS.WinForm.Ctrl.KDMultiLangBox edit = overWnd.getInplaceEdit();
                edit.EditValue = con.LocalText;
                edit.Bounds = rect;
                edit.Visible = true;
                edit.BringToFront();
                edit.Focus();
                this.overWnd.EditItem = this.control;
            }
        }
        // 获取LabelWidth调整按钮的位置偏移矩形
        private Rectangle getLabelWidthHandle()
        {
            // Example: a client rect at (20, 40) with RealLabelWidth 80 gives a 5-by-5 square at
            // (98, 35), straddling the top edge at the end of the label area.
            KDItemContainer con = (KDItemContainer)control;
            int width = con.RealLabelWidth;
            Rectangle rect = this.getClientRect();
            int x = rect.X + width - 2;
            int y = rect.Y - WidgetForm.SelectFocusWidth;
            return new Rectangle(x, y, WidgetForm.SelectFocusWidth, WidgetForm.SelectFocusWidth);
        }

        public override void drawDragHandleRect(HitResult hr, Point offset)
        {
            if (hr == HitResult.LabelWidth_Value)
            {
                KDItemContainer con = (KDItemContainer)control;
                Rectangle rect = this.getClientRect();
                // The preview is the label area widened by the drag offset and converted to screen
                // coordinates, drawn as a dashed frame plus a vertical line reaching 100 pixels
                // past the top and bottom at its right edge. Both are reversible, so drawing the
                // same shapes again erases them.
                int width = con.RealLabelWidth + offset.X;
                Rectangle r = new Rectangle(rect.X, rect.Y, width, rect.Height);
                r = this.overWnd.RectangleToScreen(r);
                r.Height = r.Height - 1;
                ControlPaint.DrawReversibleFrame(r, Color.Gray, FrameStyle.Dashed);
                ControlPaint.DrawReversibleLine(CalPoint(new System.Drawing.Point(r.X + r.Width, r.Y - 100)), CalPoint(new System.Drawing.Point(r.X + r.Width, r.Y + r.Height + 100)), Color.Gray);
            }
            else
            {
                base.drawDragHandleRect(hr, offset);
            }
        }

        public override void endDrag(HitResult hr, Point offset)
        {
            if (hr == HitResult.LabelWidth_Value)
            {
                KDItemContainer con = (KDItemContainer)control;
                // Example: RealLabelWidth 80 and a drag of 15 pixels to the right set the label
                // width to 95.
                int width = con.RealLabelWidth + offset.X;
                setLabelWidth(width);
            }
            else
            {
                base.endDrag(hr, offset);

            }
        }

        //3.判断LabelWidth的选择状态
        public override Cursor getCursor(HitResult hr)
        {
            Cursor cs;
            // Both label-width and Control2Width hits show a horizontal resize cursor.
            if (hr == HitResult.LabelWidth_Value || hr == HitResult.Control2Width_Value)
            {
                cs = Cursors.SizeWE;
            }
            else
            {
                cs = base.getCursor(hr);
            }
            return cs;
        }

        public int getLabelWidth()
        {
            KDItemContainer con = (KDItemContainer)control;
            return con.RealLabelWidth;
        }

        public void setLabelWidth(int value)
        {
            // An unchanged width does nothing, so no property change or event is produced.
            if (getLabelWidth() == value)
                return;

            if (overWnd.isAddToUndo())
            {
                // With undo recording on, the change goes through onPropertyChanged with the old
                // and new widths instead of being written here.
                onPropertyChanged(PropertyType.LabelWidth_Value, getLabelWidth(), value);
            }
            else
            {
                int old = getLabelWidth();
                KDItemContainer con = (KDItemContainer)control;
                con.LabelWidth = value;
                // The event carries the width from before the change.
                overWnd.getEventsProxy().FireItemContainerLabelWidthChanged(con, old);
            }
        }

        public override void setProperty(PropertyType pt, object value)
        {
            if (pt == PropertyType.LabelWidth_Value)
            {
                // value must be a boxed int; any other type fails the cast.
                setLabelWidth((int)value);
            }
            else
            {
                base.setProperty(pt, value);
            }
        }

        public override void setClientRect(Rectangle value)
        {
            base.setClientRect(value);

            // After the bounds change, LabelWidth is raised by one and lowered again; the two
            // steps leave the value as it was.
            KDItemContainer con = (KDItemContainer)control;
            // 为了刷新
            con.LabelWidth = con.LabelWidth + 1;
            con.LabelWidth = con.LabelWidth - 1;
        }

        public override void addControl(Control parent, object para)
        {
            base.addControl(parent, para);

            KDItemContainer con = (KDItemContainer)control;
        }

        public override void setText(object value)
        {
            base.setText(value);
            KDItemContainer con = (KDItemContainer)control;
            // value must not be null; its ToString becomes the label text.
            con.LabelText = value.ToString();
        }
    }
}
