/*
 * An undoable change to one property of a widget. setValue stores the property with its old and
 * new values, execute applies the new value and unExecute restores the old one. Undo recording is
 * switched off during both, so applying a stored value does not itself add a command to the
 * history.
 */
using Kingdee.BOS.FormDesigner.widget;
using System.Text;

namespace Kingdee.BOS.FormDesigner.Command
{
	public class CommandModify : ICommand
	{
		private WidgetItemBase sender;

		private PropertyType property;

		private object oldValue;

		private object newValue;

		private OverlayWindow overWnd;

		public CommandModify(OverlayWindow form, WidgetItemBase obj)
		{
			this.overWnd = form;
			this.sender = obj;
		}

		/// <summary>
		/// Must be called before execute or unExecute. Until then the property holds the enum's
		/// default value and both values are null.
		/// </summary>
		public void setValue(PropertyType pt, object old, object cur)
		{
			this.property = pt;
			this.oldValue = old;
			this.newValue = cur;
		}

		public void execute()
		{
			// Recording is turned back on only after the property is set, so any command the
			// change would raise is not logged. The widget is invalidated both before and after
			// the change.
			this.overWnd.setAddToUndo(false);
			this.sender.invalidate();
			this.sender.setProperty(this.property, this.newValue);
			this.sender.invalidate();
            this.overWnd.setAddToUndo(true);
		}

		public void unExecute()
		{
			this.overWnd.setAddToUndo(false);
			this.sender.invalidate();
			this.sender.setProperty(this.property, this.oldValue);
			this.sender.invalidate();
            this.overWnd.setAddToUndo(true);
		}

		/// <summary>
		/// Builds a description from the type name, the control name, a localized label for the
		/// property and the new value, joined with spaces after each name.
		/// </summary>
		public string getDescription()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(this.sender.getTypeName());
			stringBuilder.Append(" ");
			stringBuilder.Append(this.sender.getControl().Name);
			stringBuilder.Append(" ");
			// A property not listed here adds no label, so the text runs straight from the control
			// name to the value.
			switch (this.property)
			{
			case PropertyType.BackColor_Value:
                stringBuilder.Append(Kingdee.BOS.Resource.ResManager.LoadKDString("背景色 设置为", "002430030008224", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]));
				break;
			case PropertyType.ClientRect_Value:
                stringBuilder.Append(Kingdee.BOS.Resource.ResManager.LoadKDString("位置 设置为", "002430030008227", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]));
				break;
			case PropertyType.Control2Width_Value:
                stringBuilder.Append(Kingdee.BOS.Resource.ResManager.LoadKDString("第二子控件宽度 设置为", "002430030008230", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]));
				break;
			case PropertyType.Font_Value:
                stringBuilder.Append(Kingdee.BOS.Resource.ResManager.LoadKDString("字体 设置为", "002430030008233", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]));
				break;
			case PropertyType.ForeColor_Value:
                stringBuilder.Append(Kingdee.BOS.Resource.ResManager.LoadKDString("前景色 设置为", "002430030008236", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]));
				break;
			case PropertyType.LabelWidth_Value:
                stringBuilder.Append(Kingdee.BOS.Resource.ResManager.LoadKDString("标签宽度 设置为", "002430030008239", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]));
				break;
            case PropertyType.TabIndex_Value:
                stringBuilder.Append(Kingdee.BOS.Resource.ResManager.LoadKDString("tab顺序 设置为", "002430030008242", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]));
				break;
            case PropertyType.Text_Value:
                stringBuilder.Append(Kingdee.BOS.Resource.ResManager.LoadKDString("文字 设置为", "002430030008245", (Kingdee.BOS.Resource.SubSystemType)2, new object[0]));
				break;
			}
			// newValue must not be null, since ToString is called on it.
			stringBuilder.Append(this.newValue.ToString());
			return stringBuilder.ToString();
		}
	}
}
