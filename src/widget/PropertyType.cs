/*
 * Eight property kinds with implicit values from zero, so ClientRect_Value is 0 and
 * Control2Width_Value is 7.
 */
namespace Kingdee.BOS.FormDesigner.widget
{
	public enum PropertyType
	{
		ClientRect_Value,
		Font_Value,
		BackColor_Value,
		ForeColor_Value,
		Text_Value,
		TabIndex_Value,
		LabelWidth_Value,
		Control2Width_Value
	}
}
