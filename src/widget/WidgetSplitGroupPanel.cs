/*
 * Wraps a split group panel as a container with no drag handle, no drag mode and no double-click
 * action. When the panel's name ends with ~GroupPanel or ~ChildPanel, a tagged flow layout panel
 * inside it takes over as the real container: children are listed from it, it is returned as the
 * container control, and its bounds define the client rect. Otherwise each container method falls
 * back to the base.
 */
using System;
using System.Collections.Generic;
using Kingdee.BOS.WinForm.Ctrl;

namespace Kingdee.BOS.FormDesigner.widget {
    //分割容器
    public class WidgetSplitGroupPanel : WidgetContainerBase {
        /// <summary>
        /// Null unless the constructor found a tagged inner panel; each override checks it first.
        /// </summary>
        KDFlowLayoutPanel flowPanel;
        public WidgetSplitGroupPanel(OverlayWindow wnd, DevExpress.XtraEditors.SplitGroupPanel com)
            : base(wnd, com) {
            typeName =  Kingdee.BOS.Resource.ResManager.LoadKDString("分割容器", "002430030008275", Kingdee.BOS.Resource.SubSystemType.FORM);   
            if (com.Name.EndsWith("~GroupPanel", StringComparison.OrdinalIgnoreCase) || com.Name.EndsWith("~ChildPanel", StringComparison.OrdinalIgnoreCase)) {
                foreach (System.Windows.Forms.Control c in com.Controls) {
                    // The first KDFlowLayoutPanel child whose trimmed tag equals GroupPanel or
                    // ChildPanel, ignoring case, is taken; later matches are ignored.
                    if (c is KDFlowLayoutPanel && c.Tag != null) {
                        if (c.Tag.ToString().Trim().Equals("GroupPanel", StringComparison.OrdinalIgnoreCase) || c.Tag.ToString().Trim().Equals("ChildPanel", StringComparison.OrdinalIgnoreCase)) {
                           
                            flowPanel = c as KDFlowLayoutPanel;
                            break;
                        }
                    }
                }
            } 
        }
        #region OverrideMethods
        public override bool hasDragHandle() {
            return false;
        }
        protected override bool HasDragMode() {
            return false;
        }
        public override void mouseDoubleClick(System.Windows.Forms.MouseEventArgs e) {
            
        }
        public override List<System.Windows.Forms.Control> getChildrenControls() {
            List<System.Windows.Forms.Control> lstCon = new List<System.Windows.Forms.Control>();
            if (flowPanel != null) {    
                // Copied into a fresh list, so callers can change the list without touching the
                // panel's collection.
                foreach (System.Windows.Forms.Control c in flowPanel.Controls) {
                    lstCon.Add(c);
                }
            } else {
                lstCon = base.getChildrenControls();
            }
            return lstCon;
        }
        public override System.Windows.Forms.Control getContainerControl() {
            List<System.Windows.Forms.Control> lstCon = new List<System.Windows.Forms.Control>();
            if (flowPanel !=null) {
                // Each call renames the inner panel to the outer control's name before returning
                // it.
                flowPanel.Name = control.Name;
                return flowPanel;
            }
            return base.getContainerControl();
        }

        public override System.Drawing.Rectangle getContainerClientRect() {
            if (flowPanel != null) {
                System.Drawing.Rectangle r = flowPanel.Bounds;
                // Shifted up by the overlay's Y offset before conversion to design-form
                // coordinates.
                r.Y -= overWnd.Bounds.Y;
                return overWnd.ParentToDesignForm(flowPanel.Parent, r);

            }
            return base.getContainerClientRect();
        }
        #endregion
    }
}
