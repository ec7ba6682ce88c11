/*
 * Handler signature that takes the sender and PrepareAddControlEventArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void PrepareAddControlHandle(object sender, PrepareAddControlEventArgs e);
}
