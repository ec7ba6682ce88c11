/*
 * xUnit tests for the designer's support rules: ordering and duplicate handling in SortedArray,
 * the widget comparers, undo and redo at the ends of the history, the events proxy's fallback
 * values while locked, drag-handle rectangles, and coordinate conversion through nested panels.
 * Each designer test wraps its controls in a Host, calls Attach to get a running Designer, and
 * uses Item to get a control's widget.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.compare;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Reverses natural int order by comparing y with x, so the test can check that swapping
        /// the comparer re-sorts the stored items.
        /// </summary>
        private class Descending : IComparer<int>
        {
            public int Compare(int x, int y)
            {
                return y.CompareTo(x);
            }
        }

        [Fact]
        public void SortedArrayKeepsOrderRefusesDuplicatesUnlessAllowedAndFindsTheComplement()
        {
            SortedArray<int> array = new SortedArray<int>();
            array.AddRange(new[] { 5, 1, 3 });
            // AddRange stored 5, 1, 3 as 1, 3, 5, and a second 3 is refused by default.
            Assert.False(array.Add(3));
            Assert.Equal(new[] { 1, 3, 5 }, array.ToArray());
            // 4 is absent, so Find returns the complement of its insertion index: it would go
            // between 3 and 5 at index 2, giving ~2.
            Assert.Equal(~2, array.Find(4));
            // Setting Comparer re-sorts the items already stored, not just later ones.
            array.Comparer = new Descending();
            Assert.Equal(new[] { 5, 3, 1 }, array.ToArray());
            array.AllowMulti = true;
            // With AllowMulti the duplicate is accepted and placed beside the equal item.
            Assert.True(array.Add(3));
            Assert.Equal(new[] { 5, 3, 3, 1 }, array.ToArray());
            Assert.True(array.Remove(3));
            // Remove takes out one 3 and reports true, and reports false for a value that is not
            // stored.
            Assert.False(array.Remove(4));
            // The constructor that takes items and a comparer drops duplicates too: { 1, 2, 2, 1 }
            // becomes { 2, 1 }.
            Assert.Equal(new[] { 2, 1 }, new SortedArray<int>(new[] { 1, 2, 2, 1 }, new Descending()).ToArray());
        }

        [Fact]
        public void ComparersOrderWidgetsByPositionAndId()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(50, 10, 10, 10) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(10, 20, 10, 10) };
            using (Host host = new Host(a, b))
            {
                host.Attach();
                WidgetItemBase wa = host.Item(a), wb = host.Item(b);
                // a is at (50, 10) and b at (10, 20); XYCompare is expected to put a first even
                // though it lies further right.
                Assert.True(new XYCompare().Compare(wa, wb) < 0);
                // By left edge a (50) follows b (10), while by top edge a (10) comes first (20).
                Assert.True(new LeftCompare().Compare(wa, wb) > 0);
                Assert.True(new TopCompare().Compare(wa, wb) < 0);
                Assert.Equal(0, new LeftCompare().Compare(wa, wa));
                // UniqueIDCompare gives -1 or 1 from the id order, not the size of the difference.
                Assert.Equal(wa.getUniqueID() < wb.getUniqueID() ? -1 : 1, new UniqueIDCompare().Compare(wa, wb));
            }
        }

        [Fact]
        public void UndoAndRedoStopAtTheEndsOfTheHistory()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            using (Host host = new Host(a))
            {
                Designer designer = host.Attach();
                // Undo and Redo on an empty history must do nothing.
                designer.Toolbar.Undo();
                designer.Toolbar.Redo();
                host.Item(a).setBackColor(Color.Red);
                // Nothing has been undone yet, so this Redo leaves the red back color in place.
                designer.Toolbar.Redo();
                Assert.Equal(Color.Red, a.BackColor);
                designer.Toolbar.Undo();
                // The second Undo and the second Redo run past the ends of the history and must
                // not change the result.
                designer.Toolbar.Undo();
                designer.Toolbar.Redo();
                designer.Toolbar.Redo();
                Assert.Equal(Color.Red, a.BackColor);
            }
        }

        [Fact]
        public void LockedEventsProxyGivesItsDefaults()
        {
            Designer designer = new Designer();
            DesignerEventsProxy proxy = designer.getEventsProxy();
            // The handlers return values that differ from every default, so each later result
            // shows whether the handlers ran.
            proxy.RequestTypeDefaultSize += (s, e) => e.Size = new Size(1, 1);
            proxy.QueryCanAdded += (s, e) => e.AllowAdded = false;
            proxy.ControlBeforeRemove += (s, e) => e.Cancel = true;
            proxy.GetControlBindInfo += (s, e) => e.BindInfo = "bound";
            Assert.Equal(new Size(1, 1), proxy.FireRequestTypeDefaultSize(0, null));
            // Once locked, the Fire methods skip the handlers and return defaults: an empty size,
            // adding allowed, removal not cancelled, and an empty bind string.
            proxy.setLockEvent(true);
            Assert.Equal(Size.Empty, proxy.FireRequestTypeDefaultSize(0, null));
            Assert.True(proxy.FireQueryCanAdded(null, Rectangle.Empty, 0, null));
            Assert.False(proxy.FireControlBeforeRemove(null));
            Assert.Equal("", proxy.FireGetControlBindinfo(null));
        }

        [Fact]
        public void DragHandleRectKeepsFivePixels()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(100, 100, 20, 20) };
            using (Host host = new Host(a))
            {
                host.Attach();
                WidgetItemBase widget = host.Item(a);
                // The label spans x 100 to 120; moving the left handle 30 to the right passes the
                // right edge, so the width is held at 5 and the rectangle ends at 120, starting at
                // 115.
                Assert.Equal(new Rectangle(115, 100, 5, 20), widget.getDragHandleRect(HitResult.LeftHandle_Value, new Point(30, 0)));
                // Pulling the bottom-right handle (-50, -50) shrinks the label to the 5 by 5
                // minimum, anchored at its top-left corner.
                Assert.Equal(new Rectangle(100, 100, 5, 5), widget.getDragHandleRect(HitResult.BottomRightHandle_Value, new Point(-50, -50)));
                // The move handle shifts the whole rectangle by the offset and keeps its 20 by 20
                // size.
                Assert.Equal(new Rectangle(110, 90, 20, 20), widget.getDragHandleRect(HitResult.InDragMoveHandle_Value, new Point(10, -10)));
            }
        }

        [Fact]
        public void CoordinatesConvertThroughNestedContainers()
        {
            KDPanel outer = new KDPanel { Name = "outer", Bounds = new Rectangle(10, 20, 300, 300) };
            KDPanel inner = new KDPanel { Name = "inner", Bounds = new Rectangle(30, 40, 200, 200) };
            KDLabel label = new KDLabel { Name = "lbl", Bounds = new Rectangle(5, 6, 50, 20) };
            outer.Controls.Add(inner);
            inner.Controls.Add(label);
            using (Host host = new Host(outer))
            {
                host.Attach();
                // Offsets add up through the containers: x 10 + 30 + 5 = 45 and y 20 + 40 + 6 =
                // 66.
                Assert.Equal(new Rectangle(45, 66, 50, 20), host.Item(label).getClientRect());
                // DesignFormToParent reverses that sum into inner's own coordinates.
                Assert.Equal(new Rectangle(5, 6, 50, 20), host.Overlay.DesignFormToParent(inner, new Rectangle(45, 66, 50, 20)));
                Assert.Same(inner, host.Overlay.getContainerFromPoint(label, new Point(100, 100)));
                // Given outer itself, the expected container is the host's design panel, not outer
                // or inner.
                Assert.Same(host.Panel, host.Overlay.getContainerFromPoint(outer, new Point(100, 100)));
            }
        }
    }
}
