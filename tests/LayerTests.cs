/*
 * Checks bring-to-front and send-to-back through the toolbar, with undo and redo. Index 0 of the
 * host panel's Controls is the front. After BringToFront the moved control's widget also heads the
 * overlay's item container.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class LayerTests
    {
        [Fact]
        public void BringToFrontAndSendToBackUndoAndRedo()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(20, 40, 60, 20) };
            KDLabel c = new KDLabel { Name = "c", Bounds = new Rectangle(30, 70, 60, 20) };
            using (Host host = new Host(a, b, c))
            {
                Designer designer = host.Attach();
                Control.ControlCollection z = host.Panel.Controls;
                designer.selectControl(c);
                designer.Toolbar.BringToFront();
                Assert.Same(c, z[0]);
                Assert.Same(host.Item(c), designer.overWnd.getItemContainer().First.Value);
                designer.Toolbar.Undo();
                // The undo puts c back at index 3, so once the designer is attached the panel
                // holds at least one child besides the three labels.
                Assert.Equal(3, z.GetChildIndex(c));
                designer.Toolbar.Redo();
                Assert.Same(c, z[0]);
                designer.Toolbar.SendToBack();
                Assert.Same(c, z[z.Count - 1]);
                designer.Toolbar.Undo();
                Assert.Same(c, z[0]);
                // Front on the control already on top records no step, so the redo is kept.
                designer.Toolbar.BringToFront();
                // No step was recorded by that BringToFront, so this Redo still re-applies the
                // SendToBack undone above.
                designer.Toolbar.Redo();
                Assert.Same(c, z[z.Count - 1]);
            }
        }
    }
}
