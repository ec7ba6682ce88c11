/*
 * Presents a tab page as a container, named by a localized label, that reports no drag handle.
 */
using DevExpress.XtraTab;
using Kingdee.BOS.WinForm.Ctrl;

namespace Kingdee.BOS.FormDesigner.widget {
    public class WidgetTabPage : WidgetContainerBase {
        public WidgetTabPage(OverlayWindow wnd, KDTabPage com)
            : base(wnd, com) {
            typeName = Kingdee.BOS.Resource.ResManager.LoadKDString("页签", "002430030008278", Kingdee.BOS.Resource.SubSystemType.FORM);
        }
        public override bool hasDragHandle() {
            return false;
        }
    }
}
