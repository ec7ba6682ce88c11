/*
 * Declares the callback type that receives a widget item being added.
 */
namespace Kingdee.BOS.FormDesigner
{
    internal delegate void AddItemHandle(Kingdee.BOS.FormDesigner.widget.WidgetItemBase item);
}
