using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class EditTests
    {
        private static void EditAndEnter(Host host, int x, int y, string text)
        {
            host.Call("OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, x, y, 0));
            KDMultiLangBox editor = host.Overlay.getInplaceEdit();
            Assert.True(editor.Visible);
            editor.Text = text;
            Host.Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.False(editor.Visible);
        }

        [Fact]
        public void EnterSetsTheCaptionOfALabelContainerAndOfALabel()
        {
            KDItemContainer item = new KDItemContainer { Name = "item", Bounds = new Rectangle(10, 10, 200, 22), LabelText = "Name", Control = new TextBox() };
            KDLabel label = new KDLabel { Name = "lbl", Bounds = new Rectangle(10, 60, 80, 20), Text = "Title" };
            using (Host host = new Host(item, label))
            {
                Designer designer = host.Attach();
                Control changed = null;
                designer.getEventsProxy().ControlTextChanged += (s, e) => changed = (Control)s;

                EditAndEnter(host, 30, 20, "Code");
                Assert.Equal("Code", item.LabelText);
                Assert.Same(item, changed);

                EditAndEnter(host, 30, 70, "Heading");
                Assert.Equal("Heading", label.Text);
                Assert.Same(label, changed);
                Assert.Equal("Code", item.LabelText);
            }
        }
    }
}
