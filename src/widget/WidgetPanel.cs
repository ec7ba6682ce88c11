/*
 * Design-time widget for a KDPanel that sets the panel's design flag when wrapped and paints it
 * only while it is not selected.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.Resource;
using Kingdee.BOS.WinForm.Ctrl;
using Kingdee.BOS;
using DevExpress.XtraBars;

namespace Kingdee.BOS.FormDesigner.widget
{
    public class WidgetPanel : WidgetContainerBase
    {
        public WidgetPanel(OverlayWindow wnd, Kingdee.BOS.WinForm.Ctrl.KDPanel panel)
            : base(wnd, panel)
        {
            control = panel;
            typeName = ResManager.LoadKDString("面板", "002430030008266", SubSystemType.WinForm);
            // Set once, when the widget wraps the panel.
            panel.IsDesign = true;
        }

        public override void draw(System.Drawing.Graphics gis)
        {
            // 因为Panel是个容器，有可能会把子控件覆盖住，所以必须判断一下
            if (!isSelected() && this.control.Parent != null
                    && overWnd.isItemParentVisible(this.control.Parent))
            {
                // The base adds its own visibility checks, so a panel that is selected or not
                // visible is never painted here.
                base.draw(gis);
            }
        }

        public override void setText(object value)
        {
            base.setText(value);

        }
    }
}
