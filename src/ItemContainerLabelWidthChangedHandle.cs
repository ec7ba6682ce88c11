/*
 * Handler signature that takes the sender plus ItemContainerLabelWidthChangedArgs and returns
 * void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void ItemContainerLabelWidthChangedHandle(object sender, ItemContainerLabelWidthChangedArgs e);
}
