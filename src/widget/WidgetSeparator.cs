/*
 * Adapts a separator control to the designer: no selection frame is drawn, and while the overlay
 * is unlocked two square handles sit just outside its left and right ends at mid-height. hitTest
 * uses the same handle geometry as drawHandles, so the two methods must change together. For a
 * selected separator it reports the left or right handle, a drag-move inside the bounds, or
 * nothing, and it defers to the base only for unselected separators.
 */
using System;
using Kingdee.BOS.WinForm.Ctrl;
using System.Drawing;
using System.Windows.Forms;
namespace Kingdee.BOS.FormDesigner.widget {
    public class WidgetSeparator : WidgetItem {
        public WidgetSeparator(OverlayWindow wnd, KDSeparator com)
            : base(wnd, com) {
            control = com;
            typeName = Kingdee.BOS.Resource.ResManager.LoadKDString("分割线", "002430030008272", Kingdee.BOS.Resource.SubSystemType.FORM);   
        }
        #region OverrideMethods
        public override Control getControl() {
            return control;
        }
        /// <summary>
        /// Left empty, so a selected separator shows only its handles.
        /// </summary>
        public override void drawSelectFrame(Graphics g) {

        }
        public override void drawHandles(Graphics gis, Color brushColor, Color penColor) {
            if (!overWnd.Locked) {
                Rectangle rectBound = getClientRect();

                // Example: bounds (100,40,200,10) put the left handle at x = 100 -
                // SelectFocusWidth - 1, y = 40, and the right one at x = 301, one pixel past the
                // right edge.
                Rectangle rectLeft = new Rectangle(rectBound.X - SelectFocusWidth - 1, rectBound.Y + rectBound.Height / 2 - 5, SelectFocusWidth, SelectFocusWidth);
                drawHandle(gis, brushColor, penColor, rectLeft);
                rectLeft.X = rectBound.X + rectBound.Width + 1;
                drawHandle(gis, brushColor, penColor, rectLeft);
            } else {
                base.drawHandles(gis, brushColor, penColor);
            }
        }
        public override HitResult hitTest(Point pt) {
            HitResult hr = HitResult.None_Value;
            if (overWnd.getSelection().isItemSelected(this)) {
                Rectangle rectBound = getClientRect();
                // The hit box lies where drawHandles draws the handle (Height/2 - 5).
                Rectangle rectLeft = new Rectangle(rectBound.X - SelectFocusWidth - 1, rectBound.Y + rectBound.Height / 2 - 5, SelectFocusWidth, SelectFocusWidth);
                if (rectLeft.Contains(pt)) {
                    hr = HitResult.LeftHandle_Value;
                } else {
                    rectLeft.X = rectBound.X + rectBound.Width + 1;
                    if (rectLeft.Contains(pt)) {
                        hr = HitResult.RightHandle_Value;
                    } else if (rectBound.Contains(pt)) {
                        hr = HitResult.InDragMoveHandle_Value;
                    }
                }
            } else {
                hr = base.hitTest(pt);
            }

            return hr;
        }
        #endregion
    }
}
