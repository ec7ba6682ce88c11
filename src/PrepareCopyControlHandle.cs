/*
 * Handler signature that takes the sender and PrepareCopyControlEventArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void PrepareCopyControlHandle(object sender, PrepareCopyControlEventArgs e);
}
