/*
 * Handler signature that takes the sender and a plain EventArgs, so it carries no extra data.
 */
using Kingdee.BOS.FormDesigner.widget;
using System;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void ControlTextChangedHandle(object sender, EventArgs e);
}
