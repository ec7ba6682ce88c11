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
		DragObject,
		/// <summary>
		/// A drag started on an item's body (InObject) rather than on its move handle.
		/// </summary>
		DragWholeItem
	}
}
