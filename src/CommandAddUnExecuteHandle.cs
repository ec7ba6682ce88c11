/*
 * Handler signature that receives the sender and a CommandAddArgs payload and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void CommandAddUnExecuteHandle(object sender, CommandAddArgs e);
}
