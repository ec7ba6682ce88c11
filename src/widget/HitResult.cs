/*
 * Sixteen hit outcomes: none, inside the object, the drag-move handle, eight edge or corner
 * handles, a smart tag, and width or grid lines.
 */
namespace Kingdee.BOS.FormDesigner.widget
{
	public enum HitResult
	{
		/// <summary>
		/// None_Value is zero, so a default HitResult equals None_Value.
		/// </summary>
		None_Value,
		InObject_Value,
		InDragMoveHandle_Value,
		TopLeftHandle_Value,
		TopHandle_Value,
		TopRightHandle_Value,
		RightHandle_Value,
		BottomRightHandle_Value,
		BottomHandle_Value,
		BottomLeftHandle_Value,
		LeftHandle_Value,
		SmartTag_Value,
		LabelWidth_Value,
		Control2Width_Value,
		GridVLine_Value,
		GridHLine_Value
	}
}
