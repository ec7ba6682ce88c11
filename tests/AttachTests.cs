/*
 * Checks that syncByControls walks the panel's control tree and gives each named control a widget
 * by the type map. This covers children nested in a container's content panel, split and tab
 * parts, and a type registered with registControlType before the sync. The Designer is built here
 * and set on the host by hand so the button mapping is in place before the sync runs. The order of
 * the overlay's widget list is checked too: a nested control's widget comes ahead of its
 * container's.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class AttachTests
    {
        [Fact]
        public void SyncGivesEachNamedControlAWidgetByTheTypeMap()
        {
            KDContainer group = new KDContainer { Name = "grp", Bounds = new Rectangle(10, 10, 150, 100) };
            KDLabel inner = new KDLabel { Name = "inner", Bounds = new Rectangle(5, 5, 60, 20) };
            group.ContentPanel.Controls.Add(inner);
            KDItemContainer item = new KDItemContainer { Name = "item", Bounds = new Rectangle(200, 10, 200, 22), Control = new TextBox() };
            KDTableLayoutPanel table = new KDTableLayoutPanel { Name = "tbl", Bounds = new Rectangle(10, 150, 200, 60), ColumnCount = 2, RowCount = 2 };
            KDFlowLayoutPanel flow = new KDFlowLayoutPanel { Name = "flow", Bounds = new Rectangle(250, 150, 200, 60) };
            KDSplitContainer split = new KDSplitContainer { Name = "split", Bounds = new Rectangle(10, 250, 200, 80) };
            // Panel1 is named so it gets its own split-group widget. The unnamed Label below is
            // expected to get no widget at all.
            split.Panel1.Name = "split1";
            KDTabbedPane tabs = new KDTabbedPane { Name = "tabs", Bounds = new Rectangle(250, 250, 200, 100) };
            KDTabPage page = new KDTabPage { Name = "page1" };
            tabs.TabPages.Add(page);
            KDTable grid = new KDTable { Name = "grid", Bounds = new Rectangle(470, 10, 100, 80) };
            SimpleButton button = new SimpleButton { Name = "btn", Bounds = new Rectangle(470, 150, 80, 25) };
            Label unnamed = new Label { Bounds = new Rectangle(470, 250, 60, 20) };
            using (Host host = new Host(group, item, table, flow, split, tabs, grid, button, unnamed))
            {
                Designer designer = new Designer(host.Panel, null);
                host.Designer = designer;
                // The registration must come before syncByControls for the SimpleButton to get a
                // WidgetButton.
                designer.registControlType(typeof(SimpleButton), typeof(WidgetButton));
                designer.syncByControls();
                Assert.IsType<WidgetContainer>(host.Item(group));
                Assert.IsType<WidgetLabel>(host.Item(inner));
                Assert.IsType<WidgetLabelContainer>(host.Item(item));
                Assert.IsType<WidgetTableLayoutPanel>(host.Item(table));
                Assert.IsType<WidgetFlowLayoutPanel>(host.Item(flow));
                Assert.IsType<WidgetSplitContainer>(host.Item(split));
                Assert.IsType<WidgetSplitGroupPanel>(host.Item(split.Panel1));
                Assert.IsType<WidgetTabbedPane>(host.Item(tabs));
                Assert.IsType<WidgetTabPage>(host.Item(page));
                Assert.IsType<WidgetTable>(host.Item(grid));
                Assert.IsType<WidgetButton>(host.Item(button));
                Assert.Null(host.Item(unnamed));
                // Nested controls come ahead of their containers, so they win the hit test.
                Assert.True(designer.overWnd.getItemContainer().Find(host.Item(inner)).Next != null);
                // The group spans (10, 10) to (160, 110), so once it is selected, (80, 80) falls
                // inside its body and hits the object itself.
                Assert.True(designer.selectControl(group));
                Assert.Equal(HitResult.InObject_Value, host.Item(group).hitTest(new Point(80, 80)));
                // Refresh makes the overlay paint with the widgets and selection in place, running
                // the drawing code with no assertion on it.
                designer.overWnd.Refresh();
            }
        }
    }
}
