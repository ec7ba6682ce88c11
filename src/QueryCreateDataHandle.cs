/*
 * Handler signature that takes the sender and a plain EventArgs, with no payload beyond it.
 */
using Kingdee.BOS.FormDesigner.widget;
using System;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void QueryCreateDataHandle(object sender, EventArgs e);
}
