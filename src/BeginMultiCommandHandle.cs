/*
 * Declares a callback type with the standard sender and EventArgs event signature.
 */
using System;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void BeginMultiCommandHandle(object sender, EventArgs e);
}
