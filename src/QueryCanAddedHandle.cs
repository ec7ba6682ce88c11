/*
 * Handler signature that takes the sender and a QueryAddedArgs payload and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void QueryCanAddedHandle(object sender, QueryAddedArgs e);
}
