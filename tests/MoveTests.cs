/*
 * Checks moving and resizing controls with drags sent through Host, including moves into a
 * container, and the CanParent and PrepareCopyControl events. It also covers step moves and size
 * changes on the selection, each with undo. Coordinates are in the host panel's client space, and
 * a control moved into a container gets bounds relative to that container. Screen turns a
 * rectangle of the screen into text so that two captures can be compared.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class MoveTests
    {
        /// <summary>The screen's pixels in the rectangle, as text.</summary>
        private static string Screen(Rectangle rect)
        {
            // The capture is read column by column as ARGB integers joined by commas. Only the
            // equality of two strings matters, so the order just has to stay the same for both
            // captures.
            using (Bitmap shot = new Bitmap(rect.Width, rect.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                {
                    g.CopyFromScreen(rect.Location, Point.Empty, rect.Size);
                }
                System.Text.StringBuilder pixels = new System.Text.StringBuilder();
                for (int x = 0; x < rect.Width; x++)
                {
                    for (int y = 0; y < rect.Height; y++)
                    {
                        pixels.Append(shot.GetPixel(x, y).ToArgb()).Append(',');
                    }
                }
                return pixels.ToString();
            }
        }

        [Fact]
        public void DragMovesIntoAContainerAndResizesAndUndoRestores()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDPanel panel = new KDPanel { Name = "p", Bounds = new Rectangle(200, 100, 150, 150) };
            using (Host host = new Host(a, panel))
            {
                Designer designer = host.Attach();
                Control oldParent = null;
                Rectangle oldBounds = Rectangle.Empty;
                designer.getEventsProxy().ControlPositionChanged += (s, e) => { oldParent = e.OldParent; oldBounds = e.OldPosition; };

                // The drop point (240,120) lies in the panel at (200,100), so a becomes its child
                // at (10 + 200 - 200, 10 + 100 - 100) = (10,10).
                host.Drag(40, 20, 200, 100);
                Assert.Same(panel, a.Parent);
                Assert.Equal(new Rectangle(10, 10, 60, 20), a.Bounds);
                Assert.Same(host.Panel, oldParent);
                // The event reports the parent and bounds from before the move. They equal the new
                // bounds only because of the numbers chosen.
                Assert.Equal(new Rectangle(10, 10, 60, 20), oldBounds);

                // The right handle of the selected label, now at (210,110) on the form.
                host.Drag(273, 120, 30, 0);
                // The label's right edge is at 210 + 60 = 270 and its mid-height at 110 + 10 =
                // 120, so the drag adds 30 to the width.
                Assert.Equal(new Size(90, 20), a.Size);

                designer.Toolbar.Undo();
                // The first undo reverts the resize, and the second moves the label back into the
                // host panel.
                designer.Toolbar.Undo();
                Assert.Same(host.Panel, a.Parent);
                Assert.Equal(new Rectangle(10, 10, 60, 20), a.Bounds);

                // A drag on the panel's body moves nothing, and the frame it draws is erased again.
                Rectangle around = host.Overlay.RectangleToScreen(new Rectangle(190, 90, 170, 170));
                string before = Screen(around);
                host.Drag(300, 200, 30, 20);
                Assert.Equal(new Point(200, 100), panel.Location);
                // The pixels around the panel, 10 beyond each edge, must match the capture taken
                // before the drag.
                Assert.Equal(before, Screen(around));
            }
        }

        [Fact]
        public void TopRightHandleWinsOverAControlLyingOnIt()
        {
            KDPanel panel = new KDPanel { Name = "p", Bounds = new Rectangle(30, 40, 150, 100) };
            KDLabel over = new KDLabel { Name = "over", Bounds = new Rectangle(170, 30, 60, 20) };
            using (Host host = new Host(over, panel))
            {
                Designer designer = host.Attach();
                designer.selectControl(panel);
                // The label lies over the selected panel's top-right handle at (181,35).
                host.Drag(183, 37, 30, -10);
                // The top-right handle keeps the left at 30 and the bottom at 140. The right edge
                // grows by 30 and the top rises by 10, giving 180x110 at (30,30).
                Assert.Equal(new Rectangle(30, 30, 180, 110), panel.Bounds);
                // The press went to the handle, so the label lying over it was not selected.
                Assert.False(designer.getSelection().isItemSelected(host.Item(over)));
            }
        }

        [Fact]
        public void CanParentRefusingKeepsTheControlWhereItWas()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDPanel panel = new KDPanel { Name = "p", Bounds = new Rectangle(200, 100, 150, 150) };
            using (Host host = new Host(a, panel))
            {
                Designer designer = host.Attach();
                // Every parent change is refused.
                designer.getEventsProxy().CanParent += (s, e) => e.Allow = false;
                host.Drag(40, 20, 200, 100);
                Assert.Same(host.Panel, a.Parent);
                // The refused move does not leave a at the dropped spot in its old parent; it
                // stays at (10,10).
                Assert.Equal(new Point(10, 10), a.Location);
            }
        }

        [Fact]
        public void DragCopyAsksForACopyAtTheNewBoundsInTheContainerThere()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDPanel panel = new KDPanel { Name = "p", Bounds = new Rectangle(200, 100, 150, 150) };
            using (Host host = new Host(a, panel))
            {
                Designer designer = host.Attach();
                PrepareCopyControlEventArgs asked = null;
                designer.getEventsProxy().PrepareCopyControl += (s, e) => asked = e;
                designer.selectControl(a);
                // The point is an offset: a at (10,10) plus (200,100) lands inside the panel, at
                // (10,10) in the panel's coordinates.
                designer.getSelection().endDragCopy(Kingdee.BOS.FormDesigner.widget.HitResult.InDragMoveHandle_Value, new Point(200, 100));
                Assert.Same(a, asked.Component);
                Assert.Same(panel, asked.Parent);
                // The event asks for a copy and names the component to copy, the container under
                // the drop and the bounds there.
                Assert.Equal(new Rectangle(10, 10, 60, 20), asked.Bounds);
            }
        }

        [Fact]
        public void ArrowMovesAndSizeStepsAreOneUndoStepEach()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(100, 10, 60, 20) };
            using (Host host = new Host(a, b))
            {
                Designer designer = host.Attach();
                SelectionManage selection = designer.getSelection();
                host.Select(a, b);
                designer.overWnd.setMoveStep(4);
                selection.moveRight();
                selection.moveDown();
                selection.moveLeft();
                selection.moveUp();
                selection.moveRight();
                // The net motion is one step of 4 to the right, applied to both selected labels.
                Assert.Equal(new Point(14, 10), a.Location);
                Assert.Equal(new Point(104, 10), b.Location);
                selection.changeWidth(5);
                selection.changeHeight(-3);
                // b goes from 60x20 to 65x17, one step for the width and one for the height.
                Assert.Equal(new Size(65, 17), b.Size);
                designer.Toolbar.Undo();
                designer.Toolbar.Undo();
                // Two undos revert the height and width steps for a as well as b.
                Assert.Equal(new Size(60, 20), a.Size);
                designer.Toolbar.Undo();
                // The four moves before the last moveRight net to zero, so undoing just that one
                // step restores both labels to where they started.
                Assert.Equal(new Point(10, 10), a.Location);
                Assert.Equal(new Point(100, 10), b.Location);
            }
        }
    }
}
