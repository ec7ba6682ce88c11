/*
 * Restricts drag-move hits on a rectangle widget to a 5-pixel band just inside its edges, so a
 * click in the interior reports no hit at all.
 */
using System;
using Kingdee.BOS.WinForm.Ctrl;
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.widget {
    public class WidgetRect : WidgetItem {
        public WidgetRect(OverlayWindow wnd, KDRect com)
            : base(wnd, com) {
        }
        public override HitResult hitTest(System.Drawing.Point pt) {
            HitResult hr = base.hitTest(pt);

            if (hr == HitResult.InDragMoveHandle_Value) {
                Rectangle rc = getClientRect();
                // Example: client rect (0,0,100,50) shrinks to (5,5,90,40); a click at (50,25)
                // becomes None, while one at (2,25) still drags.
                rc.X += 5;
                rc.Y += 5;
                rc.Width -= 10;
                rc.Height -= 10;
                if (rc.Contains(pt)) {
                    hr = HitResult.None_Value;
                }
            }

            return hr;
        }
    }
}
