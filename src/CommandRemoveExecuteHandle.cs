/*
 * Handler signature that takes the sender and a CommandRemoveArgs payload and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void CommandRemoveExecuteHandle(object sender, CommandRemoveArgs e);
}
