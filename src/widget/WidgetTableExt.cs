/*
 * A grid item that declines every drop instead of passing it to the grid event.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using System.Drawing.Drawing2D;
using System.Drawing;
using DevExpress.XtraGrid;

namespace Kingdee.BOS.FormDesigner.widget {
    public class WidgetTableExt : WidgetTable {
        public WidgetTableExt(OverlayWindow wnd, GridControl grid)
            : base(wnd, grid) {
        }
        /// <summary>
        /// Returning false reports the drop as unhandled, unlike the base, which always returns
        /// true.
        /// </summary>
        public override bool handleCreateOnItem(Object data, int createType, Rectangle rect) {  
            return false;
        }
    }
}
