/*
 * Handler signature that takes the sender and a VGridActiveToDesignArgs payload and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void VGridActiveToDesignHandle(object sender, VGridActiveToDesignArgs e);
}
