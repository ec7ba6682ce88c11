/*
 * Wraps a ConditionPanel as a design-form item with a localized type name; it reports no child
 * controls, so removeChildren finds nothing inside the panel to remove.
 */
using Kingdee.BOS.Resource;
using Kingdee.BOS.WinForm.CommonFilter;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.widget
{
	public class WidgetConditionPanel : WidgetItem
	{
		public WidgetConditionPanel(OverlayWindow wnd, ConditionPanel bindpanel) : base(wnd, bindpanel)
		{
			this.typeName = ResManager.LoadKDString("过滤面板", "002430030008257", SubSystemType.WinForm, new object[0]);
		}

		public override List<Control> getChildrenControls()
		{
			return new List<Control>();
		}
	}
}
