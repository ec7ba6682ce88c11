using Kingdee.BOS.FormDesigner.widget;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.Command
{
	/// <summary>
	/// Undoable removal of a widget from its parent, which ControlBeforeRemove handlers can veto.
	/// </summary>
	public class CommandRemove : ICommand
	{
		private WidgetItemBase removeObject;

		private OverlayWindow overWnd;

		private Control parent;

		private object bindData;

		private bool canceled;

		private object para;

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
			// A vetoed removal does nothing and is also skipped on undo.
			this.canceled = this.overWnd.getEventsProxy().FireControlBeforeRemove(this.removeObject.getControl());
			if (!this.canceled)
			{
				this.bindData = this.overWnd.getEventsProxy().FireCommandRemoveExecute(this.removeObject.getControl());
				this.overWnd.removeItem(this.removeObject, this.parent);
			}
		}
		public void unExecute()
		{
			if (!this.canceled)
			{
				// The widget is added back before the handlers are told, and they receive the data
				// returned when it was removed.
				this.overWnd.addItem(this.removeObject, this.parent, this.para);
                this.overWnd.getEventsProxy().FireCommandRemoveUnExecute(this.removeObject.getControl(), this.bindData);
			}
		}
		public string getDescription()
		{
            return Kingdee.BOS.Resource.ResManager.LoadKDString("删除", "002430030008248", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]) + this.removeObject.getTypeName() + " " + this.removeObject.getControl().Name;
		}
	}
}
