namespace Kingdee.BOS.FormDesigner
{
	/// <summary>
	/// Mouse interaction mode; None means no drag or range selection is in progress.
	/// </summary>
	internal enum MouseState
	{
		None,
		SelectRange,
		DragHandle,
		DragObject
	}
}
