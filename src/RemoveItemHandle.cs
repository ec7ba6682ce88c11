/*
 * Internal callback that takes only a WidgetItemBase, with no sender argument, and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	internal delegate void RemoveItemHandle(WidgetItemBase item);
}
