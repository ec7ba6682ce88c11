/*
 * Handler signature that takes the sender plus ControlPositionChangedArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void ControlPositionChangedHandle(object sender, ControlPositionChangedArgs e);
}
