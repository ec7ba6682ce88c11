/*
 * Handler signature that receives the sender and a CommandAddArgs payload and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void CommandAddExecuteHandle(object sender, CommandAddArgs e);
}
