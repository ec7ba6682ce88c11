/*
 * Checks copy, paste and cut through the selection manager. Pasted copies are named after their
 * originals with a Copy suffix, placed 5 pixels right and 25 down, selected, and stacked above the
 * originals. One undo removes the whole paste.
 */
using System.Drawing;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class ClipboardTests
    {
        [Fact]
        public void PastedCopiesAreSelectedBelowTheOriginalsOnTopAndOneUndoRemovesThem()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20), Text = "A" };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(100, 10, 60, 20), Text = "B" };
            using (Host host = new Host(a, b))
            {
                TestDesigner designer = host.AttachHost();
                SelectionManage selection = host.Designer.getSelection();
                host.Select(a, b);
                selection.Copy();
                selection.Paste();

                Control copyA = host.Panel.Controls["aCopy"];
                Control copyB = host.Panel.Controls["bCopy"];
                // a sits at (10, 10), so its copy goes to (15, 35) with the same 60x20 size.
                Assert.Equal(new Rectangle(15, 35, 60, 20), copyA.Bounds);
                Assert.Equal("B", copyB.Text);
                Assert.Equal(2, selection.getCount());
                Assert.True(selection.isItemSelected(host.Item(copyA)) && selection.isItemSelected(host.Item(copyB)));
                // A lower child index is nearer the top, so both copies are stacked over the
                // originals.
                Assert.True(host.Panel.Controls.GetChildIndex(copyA) < host.Panel.Controls.GetChildIndex(a));
                Assert.True(host.Panel.Controls.GetChildIndex(copyB) < 2);

                host.Designer.Toolbar.Undo();
                Assert.Null(copyA.Parent);
                Assert.Null(copyB.Parent);
                Assert.Same(host.Panel, a.Parent);

                selection.clear();
                host.Select(b);
                // After the cut, b is still on the panel. Pasting then places bCopy at (105, 35),
                // offset from b's (100, 10).
                selection.Cut();
                Assert.Same(host.Panel, b.Parent);
                selection.Paste();
                Assert.Equal(new Rectangle(105, 35, 60, 20), host.Panel.Controls["bCopy"].Bounds);
            }
        }
    }
}
