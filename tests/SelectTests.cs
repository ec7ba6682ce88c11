/*
 * Checks that clicks, a rubber-band drag, Escape and selectControl each leave the expected
 * selection and raise SelectionChanged the expected number of times.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class SelectTests
    {
        [Fact]
        public void ClickRangeEscapeAndSelectControlEachChangeTheSelectionOnce()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            KDLabel b = new KDLabel { Name = "b", Bounds = new Rectangle(100, 10, 60, 20) };
            KDPanel panel = new KDPanel { Name = "p", Bounds = new Rectangle(10, 100, 200, 100) };
            KDLabel inner = new KDLabel { Name = "inner", Bounds = new Rectangle(10, 10, 60, 20) };
            panel.Controls.Add(inner);
            using (Host host = new Host(a, b, panel))
            {
                Designer designer = host.Attach();
                // Counts SelectionChanged events so each step can assert how many changes it
                // caused.
                int changes = 0;
                designer.getEventsProxy().SelectionChanged += delegate { changes++; };
                SelectionManage selection = designer.getSelection();

                // (40, 20) lies inside a, which spans x 10 to 70 and y 10 to 30.
                host.Click(40, 20);
                Assert.Equal(new Control[] { a }, selection.getSelectedControls());
                host.Click(130, 20);
                Assert.Equal(new Control[] { b }, selection.getSelectedControls());
                Assert.Equal(2, changes);

                // The press on empty space clears the selection, the release selects the range.
                host.Drag(5, 5, 170, 30);
                // The selection order is not part of the contract, so the controls are sorted by
                // left edge before comparing.
                Assert.Equal(new Control[] { a, b }, selection.getSelectedControls().OrderBy(c => c.Left));
                Assert.Equal(4, changes);

                // selectControl reaches a control nested inside the panel and returns true.
                Assert.True(designer.selectControl(inner));
                host.Key(Keys.Escape);
                Assert.Same(panel, selection.getPrimaryControl());
                // selectControl and Escape each add one change, taking the count from 4 to 6;
                // Escape moves the selection from inner to its parent panel.
                Assert.Equal(6, changes);
            }
        }
    }
}
