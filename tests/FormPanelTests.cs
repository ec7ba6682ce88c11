using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.Component;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class FormPanelTests
    {
        [Fact]
        public void DragOfTheRightHandleResizesTheSelectedFormAndTheOverlayOverIt()
        {
            FormDesignerPanel panel = new FormDesignerPanel { Bounds = new Rectangle(0, 0, 600, 400) };
            FormContainer designed = new FormContainer { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Bounds = new Rectangle(10, 10, 300, 200) };
            panel.Add(designed);
            using (Host host = new Host(panel))
            {
                designed.Show();
                Designer designer = new Designer(panel, designed);
                panel.SetSelected(true);
                Assert.True(panel.IsSelected());
                // The right handle lies just right of the form, at mid-height.
                Host.Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 313, 110, 0));
                Host.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 333, 110, 0));
                Host.Call(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 353, 112, 0));
                Host.Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 353, 112, 0));
                Assert.Equal(new Rectangle(10, 10, 340, 200), designed.Bounds);
                Assert.Equal(designed.Bounds, designer.overWnd.Bounds);

                panel.SetFormSize(new Size(200, 100));
                Assert.Equal(new Rectangle(10, 10, 200, 100), designed.Bounds);
            }
        }
    }
}
