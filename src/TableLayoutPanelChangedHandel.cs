/*
 * Handler signature TableLayoutPanelChangedHandel, which takes the sender and
 * TableLayoutPanelChangedArgs and returns void.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner
{
	public delegate void TableLayoutPanelChangedHandel(object sender, TableLayoutPanelChangedArgs e);
}
