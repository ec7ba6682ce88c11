/*
 * Tests the designer's handling of containers. Dragging a split bar or a table grid line is sent
 * through the overlay and reported through the events proxy, and grid-line drags are undoable or
 * refused. Clicking a tab header switches the shown page, a data grid's borders count as grid
 * lines in hit tests, and a double click lifts a nested table onto the form panel. Points passed
 * to Host are in the panel's coordinates, with each control's location added in.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.NotePrinting.ReportOne.Form;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class ContainerTests
    {
        [Fact]
        public void SplitterDragReportsTheOldPosition()
        {
            // The split starts at x 10 with its splitter at 200, so the bar lies near x 210 and a
            // press at 211 catches it. Dragging 30 left gives 170, and the event reports the old
            // 200, which undo restores.
            KDSplitContainer split = new KDSplitContainer { Name = "split", Bounds = new Rectangle(10, 10, 300, 100), SplitterPosition = 200 };
            using (Host host = new Host(split))
            {
                Designer designer = host.Attach();
                SplitPositionChangedArgs changed = null;
                designer.getEventsProxy().SplitPositionChanged += (s, e) => changed = e;
                designer.selectControl(split);
                host.Drag(211, 60, -30, 0);
                Assert.Equal(170, split.SplitterPosition);
                Assert.Equal(200, changed.OldPosition);
                designer.Toolbar.Undo();
                Assert.Equal(200, split.SplitterPosition);
            }
        }

        [Fact]
        public void GridLineDragKeepsTheTableWidth()
        {
            // Columns of 80 and 120 put the inner line at x 10 + 80 = 90. Dragging it 20 right
            // gives 100 and 100, keeping the total width of 200.
            KDTableLayoutPanel table = new KDTableLayoutPanel { Name = "tbl", Bounds = new Rectangle(10, 10, 200, 60), ColumnCount = 2, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            using (Host host = new Host(table))
            {
                Designer designer = host.Attach();
                int changes = 0;
                designer.getEventsProxy().TableLayoutPanelChanged += delegate { changes++; };
                designer.selectControl(table);
                host.Drag(90, 20, 20, 0);
                Assert.Equal(new[] { 100, 100 }, table.GetColumnWidths());
                Assert.True(changes > 0);

                // Past the next column's or row's far edge, the drop is refused as its preview is.
                host.Drag(110, 20, 150, 0);
                // The row line sits at y 10 + 30 = 40. Dragging it 40 down would pass the second
                // row's far edge at 70, so both this drop and the one above leave the sizes
                // unchanged.
                host.Drag(50, 40, 0, 40);
                Assert.Equal(new[] { 100, 100 }, table.GetColumnWidths());
                Assert.Equal(new[] { 30, 30 }, table.GetRowHeights());
                // Moving the line up 10 gives rows of 20 and 40, still 60 in total.
                host.Drag(50, 40, 0, -10);
                Assert.Equal(new[] { 20, 40 }, table.GetRowHeights());
            }
        }

        [Fact]
        public void ClickOnASecondTabHeaderSelectsItsPageAndKeepsTheKeysOnTheOverlay()
        {
            KDTabbedPane tabs = new KDTabbedPane { Name = "tabs", Bounds = new Rectangle(10, 10, 300, 150) };
            tabs.TabPages.Add(new KDTabPage { Name = "page1", Text = "One" });
            tabs.TabPages.Add(new KDTabPage { Name = "page2", Text = "Two" });
            using (Host host = new Host(tabs))
            {
                host.Attach();
                // GetTabRect is relative to the pane, so the pane's (10, 10) is added to aim at
                // the centre of the second header.
                Rectangle header = tabs.GetTabRect(1);
                host.Click(10 + header.X + header.Width / 2, 10 + header.Y + header.Height / 2);
                Assert.Equal(1, tabs.SelectedIndex);
                // The overlay keeps the focus after the click, so keys keep going to it.
                Assert.True(host.Overlay.Focused);
            }
        }

        [Fact]
        public void DataGridBordersAreHitAsGridLines()
        {
            KDDataGrid grid = new KDDataGrid { Name = "dg", Bounds = new Rectangle(10, 10, 120, 40) };
            using (Host host = new Host(grid))
            {
                host.Attach();
                WidgetItemBase widget = host.Item(grid);
                // The grid spans x 10 to 130 and y 10 to 50, so (70, 25) lies on its vertical
                // midline and (40, 30) on its horizontal one. Both are hit as grid lines, while
                // (40, 20) hits the body.
                Assert.Equal(HitResult.GridVLine_Value, widget.hitTest(new Point(70, 25)));
                Assert.Equal(HitResult.GridHLine_Value, widget.hitTest(new Point(40, 30)));
                Assert.Equal(HitResult.InObject_Value, widget.hitTest(new Point(40, 20)));
            }
        }

        [Fact]
        public void DoubleClickBringsATableAboveTheOverlayAndAPressPutsItBack()
        {
            KDPanel panel = new KDPanel { Name = "p", Bounds = new Rectangle(10, 10, 300, 200) };
            KDTable grid = new KDTable { Name = "grid", Bounds = new Rectangle(20, 20, 150, 80) };
            panel.Controls.Add(grid);
            using (Host host = new Host(panel))
            {
                Designer designer = host.Attach();
                GridActiveToDesignArgs active = null;
                designer.getEventsProxy().GridActiveToDesign += (s, e) => active = e;
                // The grid sits at (20, 20) inside the panel at (10, 10), so (60, 60) is on it.
                // Lifted onto the form panel, it keeps its place on screen at (30, 30). A click at
                // (400, 300), outside it, puts it back in the panel at (20, 20).
                host.Call("OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 60, 60, 0));
                Assert.Same(host.Panel, grid.Parent);
                Assert.Equal(new Point(30, 30), grid.Location);
                Assert.Same(grid, active.Grid);
                Assert.Same(panel, active.GridParent);
                host.Click(400, 300);
                Assert.Same(panel, grid.Parent);
                Assert.Equal(new Point(20, 20), grid.Location);
            }
        }
    }
}
