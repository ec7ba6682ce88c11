/*
 * Tests adding, dropping and deleting controls in the designer. Each test builds a small form of
 * KD controls and gives it to a Host. It then drives the designer through its toolbar, its events
 * proxy and direct calls to the overlay's protected OnDragDrop and OnDragOver. Each test checks
 * where a new or deleted control ends up: a table cell, a flow index, a tab page or the form
 * panel. It also checks that undo and redo restore both the control tree and the overlay's widget
 * list.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class AddDeleteTests
    {
        /// <summary>
        /// DragEventArgs carries screen coordinates, so the overlay point goes through
        /// PointToScreen first. The allowed effect is Copy, which is the effect OnDragOver is later
        /// expected to grant.
        /// </summary>
        private static DragEventArgs Drop(Host host, int x, int y)
        {
            Point screen = host.Overlay.PointToScreen(new Point(x, y));
            return new DragEventArgs(new DataObject(), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
        }

        /// <summary>
        /// Columns are an absolute 100 pixels and rows 30, so a table placed at (10, 10) has its
        /// inner cell lines at x 110 and y 40. A drop at (150, 50) therefore lies past both lines,
        /// in cell (1, 1).
        /// </summary>
        private static KDTableLayoutPanel Table(string name, Rectangle bounds)
        {
            KDTableLayoutPanel table = new KDTableLayoutPanel { Name = name, Bounds = bounds, ColumnCount = 2, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            return table;
        }

        [Fact]
        public void AddAndDropCreateThroughTheHostIntoCellsFlowIndexesAndTheForm()
        {
            KDTableLayoutPanel table = Table("tbl", new Rectangle(10, 10, 200, 60));
            KDFlowLayoutPanel flow = new KDFlowLayoutPanel { Name = "flow", Bounds = new Rectangle(250, 10, 300, 60) };
            flow.Controls.Add(new KDLabel { Name = "f0", Size = new Size(50, 20) });
            flow.Controls.Add(new KDLabel { Name = "f1", Size = new Size(50, 20) });
            KDTable grid = new KDTable { Name = "grid", Bounds = new Rectangle(10, 300, 150, 80) };
            using (Host host = new Host(table, flow, grid))
            {
                TestDesigner designer = host.AttachHost();
                // Every later drop carries these two values: the expected Created.Text is "made",
                // and the grid event's CreateType is 7.
                host.Designer.setCreateType(7);
                host.Designer.setCreateData("made");

                // add puts the control straight on the panel with its own widget. One undo takes
                // it off again, leaving Parent null.
                KDLabel added = new KDLabel { Name = "added", Bounds = new Rectangle(300, 200, 40, 20) };
                host.Designer.add(added, host.Panel, null);
                Assert.Same(host.Panel, added.Parent);
                Assert.NotNull(host.Item(added));
                host.Designer.Toolbar.Undo();
                Assert.Null(added.Parent);

                // The first drop lands in the table's lower right cell; the second, at x 315 over
                // the flow, is expected at child index 1, between f0 and f1.
                host.Call("OnDragDrop", Drop(host, 150, 50));
                Assert.Equal(new TableLayoutPanelCellPosition(1, 1), table.GetCellPosition(designer.Created));
                host.Call("OnDragDrop", Drop(host, 315, 20));
                Assert.Equal(1, flow.Controls.GetChildIndex(designer.Created));
                // Outside every container the control goes onto the form panel at the drop point,
                // with the 50x20 size seen in the expected bounds.
                host.Call("OnDragDrop", Drop(host, 400, 250));
                Assert.Same(host.Panel, designer.Created.Parent);
                Assert.Equal("made", designer.Created.Text);
                Assert.Equal(new Rectangle(400, 250, 50, 20), designer.Created.Bounds);

                // The grid spans y 300 to 380, so (50, 330) is inside it. The test expects no new
                // control there, only the PrepareCreateItemOnGrid event carrying the grid and the
                // create type.
                PrepareCreateItemOnGridArgs onGrid = null;
                host.Designer.getEventsProxy().PrepareCreateItemOnGrid += (s, e) => onGrid = e;
                host.Call("OnDragDrop", Drop(host, 50, 330));
                Assert.Same(grid, onGrid.Grid);
                Assert.Equal(7, onGrid.CreateType);

                // The same args object goes through OnDragOver twice, so its Effect holds the
                // latest answer. It is Copy while nothing vetoes, and None once a QueryCanAdded
                // handler sets AllowAdded to false.
                DragEventArgs over = Drop(host, 400, 250);
                host.Call("OnDragOver", over);
                Assert.Equal(DragDropEffects.Copy, over.Effect);
                host.Designer.getEventsProxy().QueryCanAdded += (s, e) => e.AllowAdded = false;
                host.Call("OnDragOver", over);
                Assert.Equal(DragDropEffects.None, over.Effect);
            }
        }

        /// <summary>
        /// The pane is added through add rather than handed to Host, so undo has an entry that
        /// removes it. The loop runs undo then redo twice to show that one round trip leaves the
        /// history usable.
        /// </summary>
        [Fact]
        public void UndoAndRedoOfAddingTabsLeaveOneWidgetPerPageAndKeepTheHistory()
        {
            KDTabbedPane tabs = new KDTabbedPane { Name = "tabs", Bounds = new Rectangle(10, 10, 300, 150) };
            KDTabPage[] pages = { new KDTabPage { Name = "page1" }, new KDTabPage { Name = "page2" } };
            tabs.TabPages.Add(pages[0]);
            tabs.TabPages.Add(pages[1]);
            using (Host host = new Host())
            {
                TestDesigner designer = host.AttachHost();
                UndoRedoStateChangedEventArgs state = null;
                host.Designer.getEventsProxy().UndoRedoStateChanged += (s, e) => state = e;
                host.Designer.add(tabs, host.Panel, null);
                // Selecting the pane and page2 first lets the undo assert show that the selection
                // is cleared along with the widgets.
                host.Select(tabs, pages[1]);
                for (int i = 0; i < 2; i++)
                {
                    host.Designer.Toolbar.Undo();
                    Assert.Null(tabs.Parent);
                    Assert.Empty(host.Overlay.getItemContainer());
                    Assert.Equal(0, host.Designer.getSelection().getCount());
                    Assert.False(state.CanUndo);
                    Assert.True(state.CanRedo);

                    host.Designer.Toolbar.Redo();
                    Assert.Same(host.Panel, tabs.Parent);
                    Assert.Equal(pages, tabs.Controls.Cast<Control>());
                    // Three widgets after each redo means one for the pane and one per page. The
                    // repeated redo leaves no duplicate page widgets.
                    Assert.Equal(3, host.Overlay.getItemContainer().Count);
                    Assert.Equal(pages, host.Overlay.getItemContainer().Select(item => item.getControl()).OfType<KDTabPage>().OrderBy(page => page.Name));
                }
                // With page2 shown, a drop inside the pane is expected to land on that page rather
                // than on page1.
                tabs.SelectedIndex = 1;
                host.Call("OnDragDrop", Drop(host, 100, 100));
                Assert.Same(pages[1], designer.Created.Parent);
            }
        }

        /// <summary>
        /// Deleting the whole pane or only page1 is each tried twice. Every undo must bring both
        /// pages back in order, with page1 shown and the label still on it. The overlay must again
        /// hold four widgets: pane, two pages and label.
        /// </summary>
        [Fact]
        public void UndoOfDeletingTabsOrAPageBringsThePagesBackInTheirOrderWithTheShownPage()
        {
            KDTabbedPane tabs = new KDTabbedPane { Name = "tabs", Bounds = new Rectangle(10, 10, 300, 150) };
            KDTabPage[] pages = { new KDTabPage { Name = "page1" }, new KDTabPage { Name = "page2" } };
            tabs.TabPages.Add(pages[0]);
            tabs.TabPages.Add(pages[1]);
            KDLabel label = new KDLabel { Name = "lbl", Bounds = new Rectangle(5, 5, 50, 20) };
            pages[0].Controls.Add(label);
            using (Host host = new Host(tabs))
            {
                Designer designer = host.Attach();
                foreach (Control deleted in new Control[] { tabs, pages[0] })
                {
                    for (int i = 0; i < 2; i++)
                    {
                        host.Select(deleted);
                        designer.Toolbar.DeleteSelect();
                        Assert.Null(deleted.Parent);
                        designer.Toolbar.Undo();
                        Assert.Same(host.Panel, tabs.Parent);
                        Assert.Equal(pages, ((TabControl)tabs).TabPages.Cast<Control>());
                        Assert.Same(pages[0], ((TabControl)tabs).SelectedTab);
                        Assert.Same(pages[0], label.Parent);
                        Assert.Equal(4, host.Overlay.getItemContainer().Count);
                        designer.Toolbar.Redo();
                        Assert.Null(deleted.Parent);
                        designer.Toolbar.Undo();
                        Assert.Equal(pages, ((TabControl)tabs).TabPages.Cast<Control>());
                    }
                }
            }
        }

        [Fact]
        public void DeleteTakesChildrenAlongHonoursAVetoAndUndoRestoresCellAndIndex()
        {
            KDPanel panel = new KDPanel { Name = "p", Bounds = new Rectangle(10, 10, 150, 100) };
            KDLabel child = new KDLabel { Name = "child", Bounds = new Rectangle(5, 5, 50, 20) };
            panel.Controls.Add(child);
            KDTableLayoutPanel table = Table("tbl", new Rectangle(200, 10, 200, 60));
            KDLabel cell = new KDLabel { Name = "cell", Size = new Size(50, 20) };
            table.Controls.Add(cell, 1, 1);
            KDFlowLayoutPanel flow = new KDFlowLayoutPanel { Name = "flow", Bounds = new Rectangle(10, 200, 300, 60) };
            KDLabel[] flowed = { new KDLabel { Name = "f0" }, new KDLabel { Name = "f1" }, new KDLabel { Name = "f2" } };
            flow.Controls.AddRange(flowed);
            KDLabel kept = new KDLabel { Name = "kept", Bounds = new Rectangle(400, 200, 50, 20) };
            using (Host host = new Host(panel, table, flow, kept))
            {
                Designer designer = host.Attach();
                // The handler cancels the removal of kept only, so the other three selected
                // controls go while kept stays on the panel.
                designer.getEventsProxy().ControlBeforeRemove += (s, e) => e.Cancel = e.Control == kept;
                host.Select(panel, cell, flowed[1], kept);
                designer.Toolbar.DeleteSelect();
                Assert.Null(panel.Parent);
                Assert.Null(child.Parent);
                // The panel's child loses its widget along with the panel.
                Assert.Null(host.Item(child));
                Assert.Null(cell.Parent);
                // Only f1 leaves the flow, so two children remain. Undo must put f1 back at index
                // 1 between f0 and f2, and the cell label back in cell (1, 1).
                Assert.Equal(2, flow.Controls.Count);
                Assert.Same(host.Panel, kept.Parent);

                designer.Toolbar.Undo();
                Assert.Same(host.Panel, panel.Parent);
                Assert.Same(panel, child.Parent);
                Assert.NotNull(host.Item(child));
                Assert.Equal(new TableLayoutPanelCellPosition(1, 1), table.GetCellPosition(cell));
                Assert.Equal(1, flow.Controls.GetChildIndex(flowed[1]));
            }
        }

        [Fact]
        public void DeleteItemRemovesTheHeldWidgetAndUndoBringsBackOne()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            using (Host host = new Host(a))
            {
                Designer designer = host.Attach();
                designer.selectControl(a);
                // DeleteItem takes the control and its parent directly rather than the selection.
                // The asserts show that the selected widget also leaves the selection.
                designer.DeleteItem(a, host.Panel);
                Assert.Null(a.Parent);
                Assert.Empty(designer.overWnd.getItemContainer());
                Assert.Equal(0, designer.getSelection().getCount());
                designer.Toolbar.Undo();
                Assert.Same(host.Panel, a.Parent);
                Assert.Single(designer.overWnd.getItemContainer());
            }
        }
    }
}
