/*
 * Drives the designer's menu items and right-click menu through TestDesigner. Item enabling
 * follows the selection, clicks run the format and undo commands, and item names are matched
 * whatever their letter case.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class BarTests
    {
        [Fact]
        public void BarItemsRunTheirOperationsInAnyCaseAndFollowTheSelection()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(100, 10, 60, 20) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(10, 50, 40, 20) };
            using (Host host = new Host(a, b))
            {
                TestDesigner designer = host.AttachHost();
                // With only a selected, alignment items are off and delete is on. Adding b enables
                // alignment, with a as the reference the moves are measured from.
                host.Select(a);
                designer.SetItemsEnabled();
                Assert.False(designer.Item("mnuFmtAligLeft").Enabled);
                Assert.True(designer.Item("mnuEditDel").Enabled);

                host.Select(b);
                designer.SetItemsEnabled();
                Assert.True(designer.Item("mnuFmtAligLeft").Enabled);
                Assert.False(designer.Item("mnuFmtEquLabelWidth").Enabled);

                // The three clicks spell item names in upper, mixed and lower case. Left alignment
                // moves b to a's left edge of 100.
                designer.Click("MNUFMTALIGLEFT");
                Assert.Equal(100, b.Left);
                Assert.True(designer.Item("mnuUndo").Enabled);
                Assert.False(designer.Item("mnuRedo").Enabled);
                // a's centre is 100 + 60 / 2 = 130, so the 40-wide b is placed at 130 - 20 = 110.
                designer.Click("mnuFmtAligCenterV");
                Assert.Equal(110, b.Left);
                designer.Click("mnuundo");
                Assert.Equal(100, b.Left);
                Assert.True(designer.Item("mnuRedo").Enabled);
                // Both controls are 20 high and a's top is 10, so centring b on a's horizontal
                // axis puts b's top at 10.
                designer.Click("mnuFmtAligCenterH");
                Assert.Equal(10, b.Top);
            }
        }

        [Fact]
        public void RightClickMenuItemsBringToFrontAndSendToBack()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(100, 10, 60, 20) };
            using (Host host = new Host(a, b))
            {
                TestDesigner designer = host.AttachHost();
                // The right press at (130, 20) falls on b and opens the menu for it. Index 0 of
                // Controls is the top, so bring-to-front puts b first and send-to-back puts it
                // last.
                host.Down(130, 20, MouseButtons.Right);
                Assert.True(designer.Menu.Visible);
                designer.Menu.Items["mnuBringToFront"].PerformClick();
                Assert.Same(b, host.Panel.Controls[0]);
                host.Down(130, 20, MouseButtons.Right);
                designer.Menu.Items["mnuSendToBack"].PerformClick();
                Assert.Same(b, host.Panel.Controls[host.Panel.Controls.Count - 1]);
                designer.Menu.Close();
            }
        }
    }
}
