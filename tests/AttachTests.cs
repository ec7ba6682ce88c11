using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class AttachTests
    {
        [Fact]
        public void SyncGivesEachNamedControlAWidget()
        {
            Form form = new Form();
            Panel panel = new Panel { Size = new Size(400, 300) };
            form.Controls.Add(panel);
            KDContainer container = new KDContainer { Name = "grp", Bounds = new Rectangle(10, 10, 150, 100) };
            KDLabel label = new KDLabel { Name = "lbl", Bounds = new Rectangle(200, 10, 80, 20), Text = "Name" };
            panel.Controls.Add(container);
            panel.Controls.Add(label);
            form.Show();
            Designer designer = new Designer(panel, null);
            designer.syncByControls();
            Assert.NotNull(designer.overWnd.getItemFromControl(container));
            Assert.NotNull(designer.overWnd.getItemFromControl(label));
            Assert.True(designer.selectControl(container));
            Assert.Equal(Kingdee.BOS.FormDesigner.widget.HitResult.InObject_Value, designer.overWnd.getItemFromControl(container).hitTest(new Point(80, 80)));
            designer.overWnd.Refresh();
            form.Dispose();
        }
    }
}
