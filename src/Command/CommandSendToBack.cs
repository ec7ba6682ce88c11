/*
 * An undoable send-to-back of a widget's control. execute records the window just above it, sends
 * it to the bottom and refreshes the item's layer, and unExecute puts it back below the recorded
 * window. When nothing was above it the recorded handle is zero, which SetWindowPos treats as the
 * top, so undo returns it to the top.
 */
using Kingdee.BOS.FormDesigner.widget;
using System;

namespace Kingdee.BOS.FormDesigner.Command
{
	public class CommandSendToBack : ICommand
	{
		private WidgetItemBase optItem;

		private OverlayWindow overWnd;

		private IntPtr handleBefore;

		public CommandSendToBack(WidgetItemBase item, OverlayWindow wnd)
		{
			this.optItem = item;
			this.overWnd = wnd;
		}

		public void execute()
		{
			this.handleBefore = Win32Api.GetWindow(this.optItem.getControl().Handle, Win32Api.GW_HWNDPREV);
			this.optItem.getControl().SendToBack();
			this.overWnd.resetItemLayer(this.optItem);
		}

		public void unExecute()
		{
			// Puts the control back below its recorded neighbour without moving or resizing it.
			Win32Api.SetWindowPos(this.optItem.getControl().Handle, this.handleBefore, 0, 0, 0, 0, Win32Api.SWP_NOSIZE | Win32Api.SWP_NOMOVE);
			this.overWnd.resetItemLayer(this.optItem);
		}

		public string getDescription()
		{
            return this.optItem.getTypeName() + " " + this.optItem.getControl().Name + Kingdee.BOS.Resource.ResManager.LoadKDString("置于底层", "002430030008251", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]);
		}
	}
}
