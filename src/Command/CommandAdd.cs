using Kingdee.BOS.FormDesigner.widget;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.Command
{
    /// <summary>
    /// Undoable command that adds a widget to a parent on the overlay window.
    /// </summary>
    public class CommandAdd : ICommand
	{
		private WidgetItemBase addObject;

		private OverlayWindow overWnd;

		private Control parent;

		private object bindData;

		private bool canceled;

		private object para;

        /// <summary>
        /// 构造方法
        /// 主要data数据结构-主要记录相关信息）
        /// </summary>
		public CommandAdd(OverlayWindow form, WidgetItemBase obj, Control parent, object para)
		{
			this.overWnd = form;
			this.addObject = obj;
			this.parent = parent;
			this.canceled = false;
			this.para = para;
		}

        /// <summary>
        /// 执行
        /// 添加操作
        /// </summary>
		public void execute()
		{
			// Set when an earlier undo was vetoed; the widget is still present, so adding it again
			// is skipped.
			if (this.canceled)
			{
				return;
			}
			this.overWnd.addItem(this.addObject, this.parent, this.para);
            // The value returned by the Add handlers is kept so undo can hand it back to the
            // CommandAddUnExecute handlers.
            this.bindData = this.overWnd.getEventsProxy().FireCommandAddExecute(this.addObject.getControl());
		}

        /// <summary>
        /// 返回执行
        /// 撤销操作
        /// </summary>
		public void unExecute()
		{
			// A ControlBeforeRemove handler can veto the undo; the control then stays and the next
			// redo is skipped.
			this.canceled = this.overWnd.getEventsProxy().FireControlBeforeRemove(this.addObject.getControl());
			if (!this.canceled)
			{
                this.overWnd.getEventsProxy().FireCommandAddUnExecute(this.addObject.getControl(), this.bindData);
				// Undo recording is off while the control is removed, so its children leave the
				// overlay without adding commands to the history.
				this.overWnd.setAddToUndo(false);
				this.overWnd.removeItem(this.addObject, this.parent);
				this.overWnd.setAddToUndo(true);
			}
		}

		public string getDescription()
		{
            return Kingdee.BOS.Resource.ResManager.LoadKDString("增加", "002430030008218", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]) + this.addObject.getTypeName();
		}
	}
}
