/*
 * Handler signature that takes the sender and RequestTypeDefaultSizeEventArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void RequestTypeDefaultSizeHandle(object sender, RequestTypeDefaultSizeEventArgs e);
}
