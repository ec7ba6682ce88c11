/*
 * Handler signature that takes the sender and a SmartTagClickArg payload and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void SmartTagClickedHandle(object sender, SmartTagClickArg e);
}
