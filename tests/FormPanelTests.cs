/*
 * Checks a design panel that hosts one borderless, non-top-level form. A hit-test message sent to
 * the form must reach its default window procedure. With the form selected, a drag on its right
 * handle widens it, SetFormSize sets its size directly, and a drag on its body moves it. The
 * overlay has to follow the form's bounds after the resize. ProbedForm records the hit test, and
 * Host.Call invokes the panel's protected mouse handlers, so each gesture runs without real input.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.Component;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class FormPanelTests
    {
        /// <summary>Records whether a hit test reached the form's default handling.</summary>
        private class ProbedForm : FormContainer
        {
            /// <summary>
            /// Set once the hit-test message reaches DefWndProc; the |= keeps it set when later
            /// messages of other kinds pass through.
            /// </summary>
            public bool HitTested;

            protected override void DefWndProc(ref Message m)
            {
                HitTested |= m.Msg == 0x84;
                base.DefWndProc(ref m);
            }
        }

        [Fact]
        public void HandleAndBodyDragsResizeAndMoveTheSelectedFormAndHitTestsReachIt()
        {
            FormDesignerPanel panel = new FormDesignerPanel { Bounds = new Rectangle(0, 0, 600, 400) };
            ProbedForm designed = new ProbedForm { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Bounds = new Rectangle(10, 10, 300, 200) };
            panel.Add(designed);
            using (Host host = new Host(panel))
            {
                designed.Show();
                // A hit test near the form's top left, inside its client area, reaches the form.
                Point screen = designed.PointToScreen(new Point(5, 5));
                // The screen point is packed with y in the high 16 bits and x in the low 16. The
                // hit test is sent before any Designer exists.
                Stubs.User32.User32Stub.SendMessage(designed.Handle, 0x84, 0, screen.Y << 16 | screen.X);
                Assert.True(designed.HitTested);
                Designer designer = new Designer(panel, designed);
                panel.SetSelected(true);
                Assert.True(panel.IsSelected());
                // The right handle lies just right of the form, at mid-height.
                Host.Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 313, 110, 0));
                Host.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 333, 110, 0));
                Host.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 353, 112, 0));
                Host.Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 353, 112, 0));
                // The width grows by 40, the distance from the press at 313 to the release at 353,
                // not from the first move at 333. The 2-pixel drop in y leaves the height at 200,
                // since the right handle changes width only.
                Assert.Equal(new Rectangle(10, 10, 340, 200), designed.Bounds);
                Assert.Equal(designed.Bounds, designer.overWnd.Bounds);

                panel.SetFormSize(new Size(200, 100));
                Assert.Equal(new Rectangle(10, 10, 200, 100), designed.Bounds);

                // A drag on the form's body moves it and keeps its size.
                Host.Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 60, 0));
                Host.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 110, 60, 0));
                Host.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 120, 75, 0));
                Host.Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 120, 75, 0));
                // Press at (100,60) and release at (120,75) give an offset of (20,15), which moves
                // the origin from (10,10) to (30,25) and leaves the 200x100 size unchanged.
                Assert.Equal(new Rectangle(30, 25, 200, 100), designed.Bounds);
            }
        }
    }
}
