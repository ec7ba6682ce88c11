/*
 * Handler signature that takes the sender plus ControlTabIndexChangedArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void ControlTabIndexChangedHandle(object sender, ControlTabIndexChangedArgs e);
}
