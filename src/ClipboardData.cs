/*
 * A plain holder for a model object, a sorted array of widget items and an overlay window, all
 * settable.
 */
namespace Kingdee.BOS.FormDesigner
{
	internal class ClipboardData
	{
		public object Model
		{
			get;
            set;
		}

        public SortedArray<Kingdee.BOS.FormDesigner.widget.WidgetItemBase> OperatorObjects
		{
			get;
            set;
		}

		public OverlayWindow OverWnd
		{
			get;
            set;
		}
	}
}
