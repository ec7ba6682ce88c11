/*
 * Checks the undo history through the toolbar: how many steps it keeps, how a new command clears
 * redo, and how nested command groups undo as one step. The UndoRedoStateChanged handler keeps
 * only the latest event arguments, so CanUndo and CanRedo are read from the last state raised.
 */
using System.Drawing;
using Kingdee.BOS.WinForm.Ctrl;
using Xunit;

namespace Kingdee.BOS.FormDesigner.Tests
{
    public class HistoryTests
    {
        [Fact]
        public void HistoryKeepsSixteenStepsAndDropsRedoAfterANewCommand()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            using (Host host = new Host(a))
            {
                Designer designer = host.Attach();
                UndoRedoStateChangedEventArgs state = null;
                designer.getEventsProxy().UndoRedoStateChanged += (s, e) => state = e;
                for (int i = 1; i <= 17; i++)
                {
                    host.Item(a).setBackColor(Color.FromArgb(i, i, i));
                }
                Assert.True(state.CanUndo);
                Assert.False(state.CanRedo);
                for (int i = 0; i < 20; i++)
                {
                    designer.Toolbar.Undo();
                }
                // Seventeen changes with sixteen steps kept means the first change, to (1,1,1),
                // can no longer be undone. The undo calls past the oldest step change nothing.
                Assert.Equal(Color.FromArgb(1, 1, 1), a.BackColor);
                Assert.False(state.CanUndo);
                Assert.True(state.CanRedo);

                designer.Toolbar.Redo();
                Assert.Equal(Color.FromArgb(2, 2, 2), a.BackColor);
                Assert.True(state.CanUndo && state.CanRedo);
                // A new command drops the pending redo steps, so the Redo that follows does
                // nothing and the colour stays red.
                host.Item(a).setBackColor(Color.Red);
                designer.Toolbar.Redo();
                Assert.Equal(Color.Red, a.BackColor);
                Assert.False(state.CanRedo);
                designer.Toolbar.Undo();
                // Undo reverts the red change back to the colour that the earlier redo had
                // restored.
                Assert.Equal(Color.FromArgb(2, 2, 2), a.BackColor);
            }
        }

        [Fact]
        public void GroupedCommandsUndoAsOne()
        {
            KDLabel a = new KDLabel { Name = "a", Bounds = new Rectangle(10, 10, 60, 20) };
            using (Host host = new Host(a))
            {
                Designer designer = host.Attach();
                Command.CommandList commands = designer.Toolbar.getCommandList();
                commands.PrepareMultiCommand();
                host.Item(a).setBackColor(Color.Red);
                commands.PrepareMultiCommand();
                host.Item(a).setForeColor(Color.Blue);
                // The inner End closes only the inner group and the outer End closes the whole, so
                // the two colour changes form one undo step.
                commands.EndMultiCommand();
                commands.EndMultiCommand();
                designer.Toolbar.Undo();
                Assert.NotEqual(Color.Red, a.BackColor);
                Assert.NotEqual(Color.Blue, a.ForeColor);
                designer.Toolbar.Redo();
                Assert.Equal(Color.Red, a.BackColor);
                Assert.Equal(Color.Blue, a.ForeColor);
            }
        }
    }
}
