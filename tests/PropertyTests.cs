/*
 * Checks property changes made through a control's widget, and the text that commands give as
 * their description. Each widget setter is one undo step, so undoing in reverse order restores
 * text, back colour, fore colour and font. Descriptions are compared as exact strings, spaces
 * included.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.FormDesigner.Command;
using Kingdee.BOS.FormDesigner.widget;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class PropertyTests
    {
        [Fact]
        public void FontColoursAndTextChangeThroughTheWidgetAndUndo()
        {
            KDItemContainer item = new KDItemContainer { Name = "item", Bounds = new Rectangle(10, 10, 200, 22), LabelText = "Old", Control = new TextBox() };
            using (Host host = new Host(item))
            {
                Designer designer = host.Attach();
                int textChanges = 0;
                designer.getEventsProxy().ControlTextChanged += delegate { textChanges++; };
                WidgetItemBase widget = host.Item(item);
                Font font = new Font(FontFamily.GenericSerif, 14f);
                Color fore = item.ForeColor;
                widget.setFont(font);
                widget.setForeColor(Color.Red);
                widget.setBackColor(Color.Yellow);
                // setText takes a LocaleValue, and for this item container it sets the label text.
                widget.setText(new LocaleValue("New"));
                Assert.Same(font, item.Font);
                Assert.Equal(Color.Red, item.ForeColor);
                Assert.Equal(Color.Yellow, item.BackColor);
                Assert.Equal("New", item.LabelText);
                Assert.True(textChanges > 0);

                // Undo runs in reverse order: text first, then back colour, then fore colour, then
                // font.
                designer.Toolbar.Undo();
                Assert.Equal("Old", item.LabelText);
                designer.Toolbar.Undo();
                designer.Toolbar.Undo();
                Assert.Equal(fore, item.ForeColor);
                designer.Toolbar.Undo();
                // The last undo puts back the earlier font, so the item no longer holds the
                // instance set above.
                Assert.NotSame(font, item.Font);
            }
        }

        [Fact]
        public void CommandsDescribeWhatTheyChange()
        {
            KDItemContainer item = new KDItemContainer { Name = "item", Bounds = new Rectangle(10, 10, 200, 22), Control = new TextBox() };
            using (Host host = new Host(item))
            {
                Designer designer = host.Attach();
                WidgetItemBase widget = host.Item(item);
                CommandModify modify = new CommandModify(designer.overWnd, widget);
                // The description ends with the new value b, not the old value a.
                modify.setValue(PropertyType.Text_Value, "a", "b");
                Assert.Equal("标签容器 item 文字 设置为b", modify.getDescription());
                MultiCommand group = new MultiCommand();
                // An empty group describes itself as an empty string.
                Assert.Equal("", group.getDescription());
                group.Add(modify);
                group.Add(new CommandRemove(designer.overWnd, widget, host.Panel, null));
                // The group joins its members' descriptions latest first, so the remove comes
                // before the modify, and each is followed by a space.
                Assert.Equal("删除标签容器 item 标签容器 item 文字 设置为b ", group.getDescription());
                // The add command's description names the kind of control without the control's
                // name.
                Assert.Equal("增加标签容器", new CommandAdd(designer.overWnd, widget, host.Panel, null).getDescription());
                Assert.Equal("标签容器 item置于顶层", new CommandBringToTop(widget, designer.overWnd).getDescription());
            }
        }
    }
}
