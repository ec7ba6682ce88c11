/*
 * Handler signature that takes the sender and a plain EventArgs and returns nothing.
 */
using Kingdee.BOS.FormDesigner.widget;
using System;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void EndMultiCommandHandle(object sender, EventArgs e);
}
