using System;
using DevExpress.XtraTab;
using System.Drawing;
using System.Windows.Forms;

namespace Kingdee.BOS.FormDesigner.widget {
    public class WidgetTabbedPane : WidgetContainerBase {
        public WidgetTabbedPane(OverlayWindow wnd, XtraTabControl com)
            : base(wnd, com) {
            typeName = Kingdee.BOS.Resource.ResManager.LoadKDString("页签", "002430030008278", Kingdee.BOS.Resource.SubSystemType.FORM);   
        }
        #region OverrrideMethods
        /// <summary>
        /// Clicks above the page area land on the tab headers; a WM_LBUTTONDOWN is sent to the real
        /// tab control so it switches page, the overlay keeps the focus, then normal selection
        /// handling runs.
        /// </summary>
        public override bool mouseDown(MouseEventArgs e) {
            // Mouse position made relative to the tab control; MakeLong packs it as low word X,
            // high word Y.
            System.Drawing.Point point = new Point(e.X - getClientRect().X, e.Y - getClientRect().Y);
            XtraTabControl tabc =  (XtraTabControl)control;
            if (point.Y < tabc.PageClientBounds.Top) {
                Win32Api.SendMessage(control.Handle, Win32Api.WM_LBUTTONDOWN, Win32Api.MK_LBUTTON, Win32Api.MakeLong((short)point.X, (short)point.Y));
                // The tab control takes the focus on the press; the overlay takes it back for the
                // designer's keys.
                overWnd.Focus();
            }
            invalidate();
            return base.mouseDown(e);
        }
        /// <summary>
        /// Never handles creation itself, so dropped controls go to a tab page rather than the tab
        /// control.
        /// </summary>
        public override bool handleCreateOnItem(Object data, int createType, System.Drawing.Rectangle rect) {  
            return false;
        }
        public override Control getContainerControl() {
            return control;
        }

        /// <summary>
        /// Copies page by page by index; the target must already have at least as many pages as the
        /// source. Nested containers are copied recursively.
        /// </summary>
        protected override void copyChild(WidgetContainerBase conItem, Control con, OverlayWindow tagetOverWnd, object model) {
            if (conItem is WidgetTabbedPane) {
                XtraTabControl sourceTabs = (XtraTabControl)conItem.getControl();
                XtraTabControl targetTabs = (XtraTabControl)con;
                for (int i = 0; i < sourceTabs.TabPages.Count; i++) {
                    XtraTabPage sourcePage = sourceTabs.TabPages[i];
                    XtraTabPage targetPage = targetTabs.TabPages[i];
                    foreach (Control c in sourcePage.Controls) {// c是控件
                        Control ctrlNew = tagetOverWnd.getEventsProxy().FirePrepareCopyControl(c.Bounds, c, targetPage, model);
                        WidgetItemBase item = overWnd.getItemFromControl(c);
                        if (item is WidgetContainerBase) {
                            copyChild((WidgetContainerBase)item, ctrlNew, tagetOverWnd, model);
                        }
                    }
                }
            } else {
                base.copyChild(conItem, con, tagetOverWnd, model);
            }
        }
        #endregion OverrideMethods
    }
}
