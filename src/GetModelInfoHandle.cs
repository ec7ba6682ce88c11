/*
 * Handler signature GetModelInfoHandel, which takes the sender and a ModelInfoArgs payload and
 * returns void.
 */
namespace Kingdee.BOS.FormDesigner
{
	public delegate void GetModelInfoHandel(object sender, ModelInfoArgs e);
}
