/*
 * Checks the designer's modes: locked, hide and tab-index design. One test drives a Designer
 * directly and expects every edit to be refused while locked. Another clicks the format menu items
 * of a TestDesigner host and reads each item's Checked state. The third numbers tab order by
 * clicks and by the toolbar's AutoIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class ModeTests
    {
        [Fact]
        public void WhileLockedNothingMovesResizesAlignsOrChanges()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(100, 50, 60, 20) };
            using (Host host = new Host(a, b))
            {
                Designer designer = host.Attach();
                designer.Locked = true;
                // (40,20) falls inside a, so without the lock this drag would move it by (50,50).
                host.Drag(40, 20, 50, 50);
                host.Select(b);
                designer.Toolbar.AlignLefts();
                designer.getSelection().changeWidth(10);
                host.Item(a).setBackColor(Color.Red);
                // The drag, align, width change and back colour have all been refused, leaving
                // both labels as built.
                Assert.Equal(new Rectangle(10, 10, 60, 20), a.Bounds);
                Assert.Equal(new Rectangle(100, 50, 60, 20), b.Bounds);
                Assert.NotEqual(Color.Red, a.BackColor);
            }
        }

        [Fact]
        public void LockHideAndTabIndexItemsToggleTheirModesAndChecks()
        {
            using (Host host = new Host())
            {
                TestDesigner designer = host.AttachHost();
                designer.Click("mnuFmtLock");
                Assert.True(designer.Designer.Locked);
                Assert.True(designer.Item("mnuFmtLock").Checked);
                designer.Click("mnuFmtHide");
                Assert.True(designer.Designer.IsHideMode);
                Assert.True(designer.Item("mnuFmtHide").Checked);
                designer.Click("mnuFmtTabIndex");
                Assert.True(designer.Designer.IsDesignTabIndexMode);
                Assert.True(designer.Item("mnuFmtTabIndex").Checked);
                // A second click on the lock clears both the mode and the check. It was still on,
                // so the hide and tab-index clicks had not turned it off.
                designer.Click("mnuFmtLock");
                Assert.False(designer.Designer.Locked);
                Assert.False(designer.Item("mnuFmtLock").Checked);
            }
        }

        [Fact]
        public void TabOrderIsNumberedPerParentByClicksAndByPosition()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(100, 10, 60, 20) };
            KDPanel panel = new KDPanel { Name = "p", Bounds = new Rectangle(10, 100, 200, 100) };
            KDLabel inner = new KDLabel { Name = "inner", Bounds = new Rectangle(100, 10, 60, 20) };
            KDLabel inner2 = new KDLabel { Name = "inner2", Bounds = new Rectangle(10, 50, 60, 20) };
            panel.Controls.Add(inner);
            panel.Controls.Add(inner2);
            using (Host host = new Host(b, a, panel))
            {
                Designer designer = host.Attach();
                designer.IsDesignTabIndexMode = true;
                // Each click numbers the control under it in turn: b at (130,20) gets 0, then a
                // gets 1.
                host.Click(130, 20);
                host.Click(40, 20);
                // (40,160) is (30,60) inside the panel, which lands on inner2, and numbering
                // restarts at 0 for each parent.
                host.Click(40, 160);
                Assert.Equal(new[] { 0, 1, 0 }, new[] { b.TabIndex, a.TabIndex, inner2.TabIndex });

                int changes = 0;
                // Changes are counted only from here on, so the clicks above are not included.
                designer.getEventsProxy().ControlTabIndexChanged += delegate { changes++; };
                designer.Toolbar.AutoIndex();
                // AutoIndex orders by top, then by left. a and b share top 10 and a lies further
                // left. Inside the panel, inner's top of 10 comes before inner2's 50, although
                // inner2 is further left.
                Assert.Equal(new[] { 0, 1, 2 }, new[] { a.TabIndex, b.TabIndex, panel.TabIndex });
                Assert.Equal(new[] { 0, 1 }, new[] { inner.TabIndex, inner2.TabIndex });
                Assert.Equal(3, changes);

                // Controls at the same place are all numbered.
                inner2.Location = inner.Location;
                inner2.TabIndex = 0;
                designer.Toolbar.AutoIndex();
                // Two controls at one place still get distinct indices 0 and 1. Which one gets
                // which is not fixed, hence the Max and Min.
                Assert.Equal(1, Math.Max(inner.TabIndex, inner2.TabIndex));
                Assert.Equal(0, Math.Min(inner.TabIndex, inner2.TabIndex));
            }
        }
    }
}
