/*
 * Generic design item that binds any control to the overlay. For auto-height items on an unlocked
 * overlay it draws only the two middle side handles instead of the full set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.widget
{
	public class WidgetItem : WidgetItemBase
	{
		public WidgetItem(OverlayWindow wnd, Control ctrl) : base(wnd)
		{
			this.control = ctrl;
		}

		public override void drawHandles(Graphics gis, Color brushColor, Color penColor)
		{
			if (!this.autoHeight || this.overWnd.Locked)
			{
				base.drawHandles(gis, brushColor, penColor);
				return;
			}
			Rectangle clientRect = this.getClientRect();
			// The left handle sits SelectFocusWidth + 1 pixels left of the item, centred
			// vertically at Height / 2 - 2; the right one mirrors it just past the right edge.
			Rectangle handle = new Rectangle(clientRect.X - SelectFocusWidth - 1, clientRect.Y + clientRect.Height / 2 - 2, SelectFocusWidth, SelectFocusWidth);
			this.drawHandle(gis, brushColor, penColor, handle);
			handle.X = clientRect.X + clientRect.Width + 1;
			this.drawHandle(gis, brushColor, penColor, handle);
		}
	}
}
