/*
 * Tests in-place caption editing. A double click on the overlay opens the multi-language box over
 * the control, and Enter writes its text to the control's caption and hides the box. The change
 * raises ControlTextChanged and can be undone and redone.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class EditTests
    {
        /// <summary>
        /// Before typing, the editor must be visible at child index 0, the top of its parent's
        /// controls. Keys.Return is sent to the editor's own OnKeyDown and must close it.
        /// </summary>
        private static void EditAndEnter(Host host, int x, int y, string text)
        {
            host.Call("OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, x, y, 0));
            KDMultiLangBox editor = host.Overlay.getInplaceEdit();
            Assert.True(editor.Visible);
            Assert.Equal(0, editor.Parent.Controls.GetChildIndex(editor));
            editor.Text = text;
            Host.Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.False(editor.Visible);
        }

        [Fact]
        public void EnterSetsTheCaptionOfALabelContainerALabelAButtonAndATextArea()
        {
            KDItemContainer item = new KDItemContainer { Name = "item", Bounds = new Rectangle(10, 10, 200, 22), LabelText = "Name", Control = new TextBox() };
            KDLabel label = new KDLabel { Name = "lbl", Bounds = new Rectangle(10, 60, 80, 20), Text = "Title" };
            SimpleButton button = new SimpleButton { Name = "btn", Bounds = new Rectangle(10, 100, 80, 25), Text = "Button" };
            TextBox area = new TextBox { Name = "area", Bounds = new Rectangle(10, 140, 120, 40), Multiline = true };
            using (Host host = new Host(item, label, button, area))
            {
                Designer designer = host.Attach();
                designer.registControlType(typeof(SimpleButton), typeof(WidgetButton));
                // Registering these types and syncing again gives the button and the multiline
                // text box the widgets that allow their captions to be edited.
                designer.registControlType(typeof(TextBox), typeof(WidgetTextArea));
                designer.syncByControls();
                Control changed = null;
                designer.getEventsProxy().ControlTextChanged += (s, e) => changed = (Control)s;

                EditAndEnter(host, 30, 150, "Notes");
                Assert.Equal("Notes", area.Text);

                EditAndEnter(host, 30, 70, "Heading");
                Assert.Equal("Heading", label.Text);
                Assert.Same(label, changed);

                // On a label container the edit goes to LabelText rather than to a separate label,
                // and the earlier label keeps "Heading".
                EditAndEnter(host, 30, 20, "Code");
                Assert.Equal("Code", item.LabelText);
                Assert.Same(item, changed);
                Assert.Equal("Heading", label.Text);

                // A double click alone fills the editor with the current caption, "Button", before
                // anything is typed.
                host.Call("OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 30, 110, 0));
                Assert.Equal("Button", host.Overlay.getInplaceEdit().Text);
                EditAndEnter(host, 30, 110, "Go");
                Assert.Equal("Go", button.Text);
                // The caption edit is one undo step, so undo gives back "Button" and redo "Go".
                designer.Toolbar.Undo();
                Assert.Equal("Button", button.Text);
                designer.Toolbar.Redo();
                Assert.Equal("Go", button.Text);
            }
        }
    }
}
