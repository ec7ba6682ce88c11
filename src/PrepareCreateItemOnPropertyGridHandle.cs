/*
 * Handler signature that takes the sender and PrepareCreateItemOnPropertyGridArgs and returns
 * nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void PrepareCreateItemOnPropertyGridHandle(object sender, PrepareCreateItemOnPropertyGridArgs e);
}
