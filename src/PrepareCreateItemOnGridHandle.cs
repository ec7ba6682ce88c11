/*
 * Handler signature that takes the sender and PrepareCreateItemOnGridArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void PrepareCreateItemOnGridHandle(object sender, PrepareCreateItemOnGridArgs e);
}
