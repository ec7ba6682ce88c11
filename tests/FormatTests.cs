/*
 * Drives the toolbar's layout commands on labels and item containers in a shown Host and checks
 * the resulting bounds. Align and size commands use the primary control, the first one selected,
 * as the reference. Spacing and grid commands follow the controls' positions instead, and each
 * test checks them against worked coordinates. Some steps undo through the same toolbar, so the
 * next command starts from restored bounds.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class FormatTests
    {
        private static KDLabel Label(string name, int x, int y, int width, int height)
        {
            return new KDLabel { Name = name, Bounds = new Rectangle(x, y, width, height) };
        }

        [Fact]
        public void AlignAndSizeFollowThePrimaryControl()
        {
            KDLabel primary = Label("p", 100, 20, 60, 30);
            KDLabel other = Label("o", 10, 100, 40, 10);
            using (Host host = new Host(primary, other))
            {
                ToolBarOperation bar = host.Attach().Toolbar;
                host.Select(primary, other);
                bar.AlignLefts();
                Assert.Equal(100, other.Left);
                bar.AlignCenters();
                // The primary's centre x is 100 + 60/2 = 130, so the 40-wide label's left becomes
                // 130 - 20 = 110.
                Assert.Equal(110, other.Left);
                bar.AlignRights();
                // The primary's right edge at 160, minus the width of 40.
                Assert.Equal(120, other.Left);
                bar.AlignTops();
                Assert.Equal(20, other.Top);
                bar.AlignMiddles();
                // The primary's middle is 20 + 30/2 = 35; minus half of height 10 this gives 30.
                // AlignBottoms then gives 50 - 10 = 40.
                Assert.Equal(30, other.Top);
                bar.AlignBottoms();
                Assert.Equal(40, other.Top);
                bar.MakeSameWidth();
                Assert.Equal(new Size(60, 10), other.Size);
                bar.MakeSameHeight();
                Assert.Equal(new Size(60, 30), other.Size);
                bar.Undo();
                // The two undos revert MakeSameHeight and MakeSameWidth, so MakeSameSize starts
                // again from 40x10 and sets both sides in one step. The primary's own bounds stay
                // put through every command.
                bar.Undo();
                bar.MakeSameSize();
                Assert.Equal(new Size(60, 30), other.Size);
                Assert.Equal(new Rectangle(100, 20, 60, 30), primary.Bounds);
            }
        }

        [Fact]
        public void HorizontalSpacingIsEqualizedChangedSetAndRemoved()
        {
            KDLabel a = Label("a", 0, 10, 50, 20);
            KDLabel b = Label("b", 60, 10, 50, 20);
            KDLabel c = Label("c", 200, 10, 50, 20);
            using (Host host = new Host(a, b, c))
            {
                ToolBarOperation bar = host.Attach().Toolbar;
                // b is primary here, yet spacing follows the left-to-right order a, b, c.
                host.Select(b, a, c);
                bar.MakeHorizontalSpacingEqual();
                // The span 0..250 holds 150 of width, so the 100 left over splits into two gaps of
                // 50 and b moves to 50 + 50 = 100.
                Assert.Equal(new[] { 0, 100, 200 }, new[] { a.Left, b.Left, c.Left });
                bar.IncreaseHorizontalSpacing();
                // Each gap grows by 5 with the primary b held fixed, so a moves 5 left and c moves
                // 5 right.
                Assert.Equal(new[] { -5, 100, 205 }, new[] { a.Left, b.Left, c.Left });
                bar.DecreaseHorizontalSpacing();
                Assert.Equal(new[] { 0, 100, 200 }, new[] { a.Left, b.Left, c.Left });
                bar.SetHorizontalSpacing(10);
                // Setting a spacing keeps the leftmost control at 0 and chains the rest: 50 + 10 =
                // 60, then 110 + 10 = 120. Removing the spacing chains them edge to edge in
                // 50-wide steps.
                Assert.Equal(new[] { 0, 60, 120 }, new[] { a.Left, b.Left, c.Left });
                bar.RemoveHorizontalSpacing();
                Assert.Equal(new[] { 0, 50, 100 }, new[] { a.Left, b.Left, c.Left });
            }
        }

        [Fact]
        public void VerticalSpacingIsEqualizedChangedSetAndRemoved()
        {
            KDLabel a = Label("a", 10, 0, 50, 20);
            KDLabel b = Label("b", 10, 30, 50, 20);
            KDLabel c = Label("c", 10, 200, 50, 20);
            using (Host host = new Host(a, b, c))
            {
                ToolBarOperation bar = host.Attach().Toolbar;
                host.Select(b, a, c);
                bar.MakeVerticalSpacingEqual();
                // Same arithmetic vertically: the span 0..220 less 60 of height leaves two gaps of
                // 80, so b's top is 20 + 80 = 100.
                Assert.Equal(new[] { 0, 100, 200 }, new[] { a.Top, b.Top, c.Top });
                bar.IncreaseVerticalSpacing();
                Assert.Equal(new[] { -5, 100, 205 }, new[] { a.Top, b.Top, c.Top });
                bar.DecreaseVerticalSpacing();
                Assert.Equal(new[] { 0, 100, 200 }, new[] { a.Top, b.Top, c.Top });
                bar.SetVerticalSpacing(4);
                // A gap of 4 below the top control gives 20 + 4 = 24, then 44 + 4 = 48.
                Assert.Equal(new[] { 0, 24, 48 }, new[] { a.Top, b.Top, c.Top });
                bar.RemoveVerticalSpacing();
                Assert.Equal(new[] { 0, 20, 40 }, new[] { a.Top, b.Top, c.Top });
            }
        }

        [Fact]
        public void SpacingTakesEveryControlThatSharesAnEdge()
        {
            KDLabel a = Label("a", 0, 10, 50, 20);
            KDLabel b = Label("b", 100, 10, 50, 20);
            KDLabel c = Label("c", 200, 10, 50, 20);
            KDLabel d = Label("d", 0, 100, 50, 20);
            using (Host host = new Host(a, b, c, d))
            {
                ToolBarOperation bar = host.Attach().Toolbar;
                host.Select(a, b, c);
                bar.MakeVerticalSpacingEqual();
                // All three share top 10, so equalizing vertical spacing moves none of them.
                Assert.Equal(new[] { 10, 10, 10 }, new[] { a.Top, b.Top, c.Top });
                host.Designer.getSelection().clear();
                host.Select(a, b, d);
                bar.SetVerticalSpacing(4);
                // a and b share a top, yet each gets its own slot: 10, then 10 + 20 + 4 = 34, then
                // 58. Which of a or b stays at 10 is not fixed, so the tops are sorted before
                // comparing.
                Assert.Equal(new[] { 10, 34, 58 }, new[] { a.Top, b.Top, d.Top }.OrderBy(top => top));
                bar.Undo();
                bar.RemoveHorizontalSpacing();
                // After the undo, a and d share left 0, and removing horizontal spacing still
                // chains all three in 50-wide steps.
                Assert.Equal(new[] { 0, 50, 100 }, new[] { a.Left, d.Left, b.Left }.OrderBy(left => left));
            }
        }

        [Fact]
        public void MakeGridStacksByTopsAndMakeHGridChainsByLefts()
        {
            KDLabel a = Label("a", 10, 10, 50, 25);
            KDLabel b = Label("b", 300, 80, 70, 20);
            KDLabel c = Label("c", 150, 200, 40, 20);
            using (Host host = new Host(a, b, c))
            {
                ToolBarOperation bar = host.Attach().Toolbar;
                host.Select(c, b, a);
                bar.MakeGrid();
                // MakeGrid stacks by top (a, b, c) and anchors on a, the topmost, rather than the
                // primary c. Each control takes a's left and 50x25 size and sits at the previous
                // top plus the height minus 1: 10 + 24 = 34, then 34 + 24 = 58.
                Assert.Equal(new Rectangle(10, 34, 50, 25), b.Bounds);
                Assert.Equal(new Rectangle(10, 58, 50, 25), c.Bounds);
                bar.Undo();
                bar.MakeHGrid();
                Assert.Equal(new Rectangle(10, 10, 50, 25), a.Bounds);
                // MakeHGrid chains by left (a, c, b). Each control keeps its size and takes a's
                // top. It starts at the previous left plus that control's width minus 1: 10 + 49 =
                // 59, then 59 + 39 = 98.
                Assert.Equal(new Rectangle(59, 10, 40, 20), c.Bounds);
                Assert.Equal(new Rectangle(98, 10, 70, 20), b.Bounds);
            }
        }

        [Fact]
        public void LabelWidthIsDraggedAndMadeEqualAcrossTheSelection()
        {
            KDItemContainer first = new KDItemContainer { Name = "first", Bounds = new Rectangle(10, 10, 200, 22), LabelWidth = 80, Control = new TextBox() };
            KDItemContainer second = new KDItemContainer { Name = "second", Bounds = new Rectangle(10, 50, 200, 22), LabelWidth = 60, Control = new TextBox() };
            using (Host host = new Host(first, second))
            {
                Designer designer = host.Attach();
                int oldWidth = -1;
                designer.getEventsProxy().ItemContainerLabelWidthChanged += (s, e) => oldWidth = e.OldLabelWidth;
                designer.selectControl(first);
                // The label-width handle sits at the top edge, on the label's right end.
                Assert.Equal(HitResult.LabelWidth_Value, host.Item(first).hitTest(new Point(90, 7)));
                host.Drag(90, 7, 20, 0);
                Assert.Equal(100, first.LabelWidth);
                // The change event carries the width from before the drag.
                Assert.Equal(80, oldWidth);

                // first was selected earlier and stays primary, so its label width is the one
                // copied to second.
                host.Select(second);
                host.Item(first).invalidate();
                designer.Toolbar.ItemContainerSameLabelWidth();
                Assert.Equal(100, second.LabelWidth);
                designer.Toolbar.Undo();
                Assert.Equal(60, second.LabelWidth);
            }
        }
    }
}
