/*
 * Handler signature that takes the sender and UndoRedoStateChangedEventArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void UndoRedoStateChangedHandle(object sender, UndoRedoStateChangedEventArgs e);
}
