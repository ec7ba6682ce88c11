/*
 * Checks that the smart tag is bound only while exactly one widget is selected, and that a click
 * on the tag calls the SmartTagClicked handler and shows the handler's control in a popup form
 * placed beside the tag.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class SmartTagTests
    {
        [Fact]
        public void TagIsBoundToASingleSelectionAndAClickShowsTheHandlersControl()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(100, 50, 80, 20) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(10, 150, 80, 20) };
            using (Host host = new Host(a, b))
            {
                Designer designer = host.Attach();
                Label shown = new Label { Size = new Size(120, 40) };
                Control clicked = null;
                // Records which control raised the click and supplies the control and caption the
                // popup form will show.
                designer.getEventsProxy().SmartTagClicked += (s, e) =>
                {
                    clicked = (Control)s;
                    e.UserControl = shown;
                    e.SmartFormCaption = "Tasks";
                };
                SmartTag tag = designer.overWnd.getSmartTag();
                SelectionManage selection = designer.getSelection();
                selection.selectItem(host.Item(a));
                Assert.Same(host.Item(a), tag.getBindObject());
                selection.selectItem(host.Item(b));
                // With a and b both selected the tag has no binding.
                Assert.Null(tag.getBindObject());
                // Unselecting b leaves a as the single selection, so the tag binds to a again.
                selection.unSelectItem(host.Item(b));

                Rectangle bounds = tag.getBounds();
                // Label a spans x 100 to 180 and starts at y 50; its tag is expected at (164, 43)
                // with an 8 by 8 size.
                Assert.Equal(new Rectangle(164, 43, 8, 8), bounds);
                // Clicks the centre of the tag.
                host.Click(bounds.X + 4, bounds.Y + 4);
                Assert.Same(a, clicked);
                Form popup = shown.FindForm();
                Assert.True(popup.Visible);
                Assert.Equal("Tasks", popup.Text);
                // The popup's screen position is one pixel right of the tag's right edge (172 + 1)
                // at the tag's top (43).
                Assert.Equal(designer.overWnd.PointToScreen(new Point(bounds.Right + 1, bounds.Top)), popup.Location);
                Assert.True(tag.isExpand());
            }
        }
    }
}
