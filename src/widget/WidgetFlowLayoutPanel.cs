/*
 * Design-time widget for a KDFlowLayoutPanel that acts as an ordinary container while the panel
 * itself arranges the children. When a new control is dropped onto it, the child under the drop
 * point decides where in the flow order the control is inserted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS;
using Kingdee.BOS.FormDesigner;
using Kingdee.BOS.Resource;
using Kingdee.BOS.WinForm.Ctrl;
/// <summary>
/// 流式布局,思路还是让widget 容器,但内部的实际布局控制交由flowlayout
///总之流式布局的加入 不会对原有的设计器流程产生干扰 
/// </summary>
namespace Kingdee.BOS.FormDesigner.widget
{
    /// <summary>
    /// FlowLayout
    /// </summary>
    public class WidgetFlowLayoutPanel : WidgetContainerBase
    {
        public WidgetFlowLayoutPanel(OverlayWindow wnd, KDFlowLayoutPanel panel)
            : base(wnd, panel)
        {
            this.control = panel;
            typeName = ResManager.LoadKDString("流式布局", "002430030014830", SubSystemType.WinForm);
            panel.Layout += new LayoutEventHandler(panel_Layout);
        }

        public void panel_Layout(object sender, LayoutEventArgs e)
        {
            KDFlowLayoutPanel panel = (KDFlowLayoutPanel)sender;
        }

        /// <summary>
        /// Converts the drop rect into the container's coordinates and looks for an existing child
        /// at its top-left. If one is found, its index is passed so the new control can take that
        /// position; otherwise null is passed. Returns false only when there is no container
        /// control.
        /// </summary>
        public override bool handleCreateOnItem(Object data, int createType, Rectangle rect) { 
            bool res = false;
            Control container = getContainerControl();
            if (container != null)
            {
                rect = overWnd.DesignFormToParent(container, rect);
                //直接当做一个容器来用
                //再看是否有子控件，如果有
                var targetControl = getFlowLayoutPanel();
                var control = targetControl.GetChildAtPoint(rect.Location);
                if(control!=null){
                    var index = targetControl.Controls.GetChildIndex(control, false);
                    overWnd.getEventsProxy().FirePrepareAddControl(data, rect, createType, container,index);
                }
                else{
                    overWnd.getEventsProxy().FirePrepareAddControl(data, rect, createType, container, null);
                }

                res = true;
            }
            return res;
        }
        /// <summary>
        /// Virtual so that WidgetMobileListview can point the child lookup at its inner list view.
        /// </summary>
        protected virtual KDFlowLayoutPanel getFlowLayoutPanel()
        {
            return (KDFlowLayoutPanel)control;
        }
        //是否有拖拽功能
        protected override bool HasDragMode()
        {
            // Always allows the drag handle, even inside a tab control.
            return true;
        }
        

    }
}
