/*
 * An undoable removal of a widget from its parent control. execute first asks the events proxy
 * whether the removal is cancelled. If not, it records the tab page's position, fires the remove
 * event while keeping the data it returns, and removes the item. unExecute adds the item back to
 * the same parent and slot, reselects the page if it was the one shown, and hands the kept data
 * back through the events proxy.
 */
using Kingdee.BOS.FormDesigner.widget;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.Command
{
	public class CommandRemove : ICommand
	{
		private WidgetItemBase removeObject;

		private OverlayWindow overWnd;

		private Control parent;

		private object bindData;

		private bool canceled;

		private object para;

		private bool selectedPage;

		/// <summary>
		/// Reports whether the last execute was refused by the before-remove event. A refused
		/// removal also makes undo do nothing.
		/// </summary>
		public bool isCanceled()
		{
            return canceled;
		}
        /// <summary>
        /// 构造方法
        /// 主要data数据结构-主要记录相关信息）
        /// </summary>
		public CommandRemove(OverlayWindow form, WidgetItemBase obj, Control parent, object para)
		{
			this.overWnd = form;
			this.removeObject = obj;
			this.parent = parent;
            this.para = para;
		}
		public void execute()
		{
			this.canceled = this.overWnd.getEventsProxy().FireControlBeforeRemove(this.removeObject.getControl());
			if (!this.canceled)
			{
				// A tab page's place in the tab strip, and whether it was the shown page, are
				// recorded, so undo puts it back there and shows the pages as they were.
				DevExpress.XtraTab.XtraTabControl tabs = this.parent as DevExpress.XtraTab.XtraTabControl;
				// Example: removing the third page of a tab control stores 2 as para, so undo adds
				// the page back at that index.
				if (tabs != null)
				{
					this.para = tabs.TabPages.IndexOf((DevExpress.XtraTab.XtraTabPage)this.removeObject.getControl());
					this.selectedPage = tabs.SelectedTabPage == this.removeObject.getControl();
				}
				this.bindData = this.overWnd.getEventsProxy().FireCommandRemoveExecute(this.removeObject.getControl());
				this.overWnd.removeItem(this.removeObject, this.parent);
			}
		}
		public void unExecute()
		{
			if (!this.canceled)
			{
				this.overWnd.addItem(this.removeObject, this.parent, this.para);
				if (this.selectedPage)
				{
					((DevExpress.XtraTab.XtraTabControl)this.parent).SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)this.removeObject.getControl();
				}
                this.overWnd.getEventsProxy().FireCommandRemoveUnExecute(this.removeObject.getControl(), this.bindData);
			}
		}
		public string getDescription()
		{
            return Kingdee.BOS.Resource.ResManager.LoadKDString("删除", "002430030008248", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]) + this.removeObject.getTypeName() + " " + this.removeObject.getControl().Name;
		}
	}
}
