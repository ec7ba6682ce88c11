/*
 * Design-time widget for a KDMobileListview that behaves as a flow-layout container whose children
 * live in the control's inner ListView. The base is built on the ListView, and then control is
 * switched to the outer list view. Selection and bounds therefore act on the outer control, while
 * child lookup, drops and the container rect all use the ListView.
 */
using System.Drawing;
using Kingdee.BOS.Resource;

namespace Kingdee.BOS.FormDesigner.widget
{
    public class WidgetMobileListview : WidgetFlowLayoutPanel
    {
        private Kingdee.BOS.WinForm.Ctrl.KDMobileListview listview;

        public WidgetMobileListview(OverlayWindow wnd, Kingdee.BOS.WinForm.Ctrl.KDMobileListview panel)
            : base(wnd, panel.ListView)
        {
            // Replaces the ListView set by the base constructor; the base's Layout handler stays
            // attached to the ListView.
            control = panel;
            listview = panel;
        }

        #region WidgetContainerBase members

        public override System.Windows.Forms.Control getContainerControl()
        {
            // Copies the outer control's Name onto the ListView each time it is fetched.
            this.listview.ListView.Name = control.Name;
            return this.listview.ListView;
        }

        #endregion

        #region WidgetItemBase members

        public override System.Collections.Generic.List<System.Windows.Forms.Control> getChildrenControls()
        {
            System.Collections.Generic.List<System.Windows.Forms.Control> children = new System.Collections.Generic.List<System.Windows.Forms.Control>();
            // Lists every ListView child, named or not.
            foreach (System.Windows.Forms.Control containercontrol in listview.ListView.Controls)
            {
                children.Add(containercontrol);
            }
            return children;
        }

        #endregion
        

        public override System.Drawing.Rectangle getContainerClientRect()
        {
            System.Windows.Forms.Control con = this.listview.ListView;
            Rectangle rect = con.Bounds;
            // Same mapping as in WidgetContainer, applied to the ListView instead of a content
            // panel.
            rect.Y = rect.Y - overWnd.Bounds.Y;
            return overWnd.ParentToDesignForm(con.Parent, rect);
        }

        protected override Kingdee.BOS.WinForm.Ctrl.KDFlowLayoutPanel getFlowLayoutPanel()
        {
            return this.listview.ListView;
        }
    }
}
