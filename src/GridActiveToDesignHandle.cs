/*
 * Handler signature that takes the sender and a GridActiveToDesignArgs payload and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void GridActiveToDesignHandle(object sender, GridActiveToDesignArgs e);
}
