/*
 * Handler signature that takes the sender and a CommandRemoveArgs payload and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void CommandRemoveUnExecuteHandle(object sender, CommandRemoveArgs e);
}
