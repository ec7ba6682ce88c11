/*
 * Handler signature that takes the sender and a ControlBindInfoArgs payload and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void GetControlBindInfoHandle(object sender, ControlBindInfoArgs e);
}
