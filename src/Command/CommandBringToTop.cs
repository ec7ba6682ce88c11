using Kingdee.BOS.FormDesigner.widget;
using System;

namespace Kingdee.BOS.FormDesigner.Command
{
    /// <summary>
    /// Undoable command that raises a widget's control to the top of the z-order.
    /// </summary>
    public class CommandBringToTop : ICommand
	{
		private WidgetItemBase optItem;

		private OverlayWindow overWnd;

		private IntPtr handleBefore;

		public CommandBringToTop(WidgetItemBase item, OverlayWindow wnd)
		{
			this.optItem = item;
			this.overWnd = wnd;
		}

		/// <summary>
		/// True when the last execute found the control already on top and changed nothing.
		/// </summary>
		public bool isCanceled()
		{
			return this.handleBefore == IntPtr.Zero;
		}

		public void execute()
		{
			// GW_HWNDPREV asks for the window just above this one. Zero means it is already on
			// top, so nothing changes and undo also does nothing.
			this.handleBefore = Win32Api.GetWindow(this.optItem.getControl().Handle, Win32Api.GW_HWNDPREV);
			if (this.handleBefore == IntPtr.Zero)
			{
				return;
			}
			this.optItem.getControl().BringToFront();
			this.overWnd.resetItemLayer(this.optItem);
		}

		public void unExecute()
		{
			if (this.handleBefore == IntPtr.Zero)
			{
				return;
			}
			// Puts the control back below its former upper neighbour, keeping its size and
			// position.
			Win32Api.SetWindowPos(this.optItem.getControl().Handle, this.handleBefore, 0, 0, 0, 0, Win32Api.SWP_NOSIZE | Win32Api.SWP_NOMOVE);
			this.overWnd.resetItemLayer(this.optItem);
		}

		public string getDescription()
		{
            return this.optItem.getTypeName() + " " + this.optItem.getControl().Name + Kingdee.BOS.Resource.ResManager.LoadKDString("置于顶层", "002430030008221", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]);
		}
	}
}
