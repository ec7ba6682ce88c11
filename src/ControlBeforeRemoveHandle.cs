/*
 * Handler signature that takes the sender plus ControlBeforeRemoveArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void ControlBeforeRemoveHandle(object sender, ControlBeforeRemoveArgs e);
}
