/*
 * Handler signature SplitPositionChangedHandel, which takes the sender and
 * SplitPositionChangedArgs and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void SplitPositionChangedHandel(object sender, SplitPositionChangedArgs e);
}
