/*
 * Wraps a SimpleButton as a design-form item. The constructor sets a localized type name, and
 * setText also writes the value's string straight into the button's Text.
 */
using DevExpress.XtraEditors;
using Kingdee.BOS.Resource;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.widget
{
	public class WidgetButton : WidgetItem
	{
		public WidgetButton(OverlayWindow wnd, SimpleButton bindButton) : base(wnd, bindButton)
		{
			this.typeName = ResManager.LoadKDString("按钮", "002430030008254", SubSystemType.WinForm, new object[0]);
		}

		public override Control getControl()
		{
			return this.control;
		}

		public override void setText(object value)
		{
			base.setText(value);
			this.getControl().Text = value.ToString();
		}
	}
}
