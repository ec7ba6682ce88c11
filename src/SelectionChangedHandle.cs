/*
 * Handler signature that takes the sender and a plain EventArgs and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;
using System;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void SelectionChangedHandle(object sender, EventArgs e);
}
