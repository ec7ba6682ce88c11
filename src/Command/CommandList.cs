/*
 * Keeps the undo history as a list of commands plus a cursor, currentUndoPos, on the last command
 * in effect; -1 means nothing can be undone. Undo runs the command at the cursor backwards and
 * moves the cursor down, and redo moves it up and runs that command again. Adding a command drops
 * every entry after the cursor and keeps at most 16 entries. Commands added between
 * PrepareMultiCommand and EndMultiCommand are gathered into one MultiCommand entry, and such
 * groups may nest. Each change reports the new undo and redo availability through the designer's
 * events proxy.
 */
using System;
using System.Collections.Generic;

namespace Kingdee.BOS.FormDesigner.Command
{
    public class CommandList
	{
		private const int MaxCommandListLength = 16;

		private OverlayWindow overWnd;

        private List<ICommand> commands;

        private int currentUndoPos;

        private List<MultiCommand> preparedMultiCmd;

		private int maxLength;

		public CommandList(OverlayWindow wnd)
		{
            currentUndoPos = -1;
			overWnd = wnd;
            commands = new List<ICommand>();
            preparedMultiCmd = new List<MultiCommand>();
            maxLength = MaxCommandListLength;
		}

		public void initToolbarAction()
		{
			this.fireInitToolbarAction();
		}

		public void setToolbarLocateAction(int selectedCount)
		{
			this.fireSetToolbarLocateAction(selectedCount);
		}

		public void undo()
		{
			// comeBackControl on the overlay runs first, even when there is nothing to undo.
			this.overWnd.comeBackControl();

			if (currentUndoPos < 0)
			{
				return;
			}
            commands[this.currentUndoPos].unExecute();
            currentUndoPos--;
			this.fireUndoRedoChanged();
		}

		public void redo()
		{
			this.overWnd.comeBackControl();
            // Redo at the end of the history steps past it and is pulled back, leaving the cursor
            // on the last entry with nothing run and no event raised.
            if (++currentUndoPos >= commands.Count)
			{
                currentUndoPos = commands.Count - 1;
				return;
			}
            commands[this.currentUndoPos].execute();
			this.fireUndoRedoChanged();
		}

        /// <summary>
        /// 增加命令
        /// </summary>
		public void addCommand(ICommand cmd)
		{
            // While a group is open the command goes only into the innermost group, and the
            // history stays untouched until the outermost group ends.
            if (preparedMultiCmd.Count > 0)
			{
                preparedMultiCmd[preparedMultiCmd.Count - 1].Add(cmd);
			}
			else
			{
                // Example: five commands with the cursor at 2 after two undos. The cursor moves to
                // 3, entries 4 and 3 are removed, and the new command lands at index 3, where the
                // cursor then stays.
                if (currentUndoPos < commands.Count - 1)
				{
                    currentUndoPos++;
                    for (int j = commands.Count - 1; j >= this.currentUndoPos; j--)
					{
                        commands.RemoveAt(j);
					}
				}
                commands.Add(cmd);
                // Adding a seventeenth command removes the oldest one, so the cursor ends at 15.
                if (commands.Count > this.maxLength && commands.Count > 0)
				{
                    commands.RemoveAt(0);
				}
                currentUndoPos = commands.Count - 1;
			}
			this.fireUndoRedoChanged();
		}

		public void PrepareMultiCommand()
		{
			this.overWnd.getDesigner().getEventsProxy().FireBeginMultiCommand();
            preparedMultiCmd.Add(new MultiCommand());
		}

		public void EndMultiCommand()
		{
            MultiCommand multiCommand = preparedMultiCmd[preparedMultiCmd.Count - 1];
            preparedMultiCmd.RemoveAt(preparedMultiCmd.Count - 1);
			// An empty group is dropped without raising the end event or an undo state change.
			if (multiCommand.isEmpty())
			{
				return;
			}
            // Only closing the outermost group adds to the history. An inner group is added as one
            // command to the group around it.
            if (preparedMultiCmd.Count == 0)
			{
                if (currentUndoPos < commands.Count - 1)
				{
					currentUndoPos++;
                    for (int j = this.commands.Count - 1; j >= this.currentUndoPos; j--)
					{
                        if (this.commands.Count > j)
						{
                            commands.RemoveAt(j);
						}
					}
				}
                commands.Add(multiCommand);
                this.currentUndoPos = this.commands.Count - 1;
			}
			else
			{
                preparedMultiCmd[preparedMultiCmd.Count - 1].Add(multiCommand);
			}
			this.overWnd.getDesigner().getEventsProxy().FireEndMultiCommand();
			this.fireUndoRedoChanged();
		}

		public void clear()
		{
            currentUndoPos = -1;
            commands.Clear();
			this.fireUndoRedoChanged();
		}

		private void fireUndoRedoChanged()
		{
			bool undo = false;
			bool redo = false;
			bool[] canUndoRedo = this.getCanUndoRedo(undo, redo);
			this.fireCommandSizeChanged(canUndoRedo[0], canUndoRedo[1]);
		}

		public void initUndoRedoAction()
		{
			bool undo = false;
			bool redo = false;
			bool[] canUndoRedo = this.getCanUndoRedo(undo, redo);
			this.fireCommandSizeChanged(canUndoRedo[0], canUndoRedo[1]);
		}

		/// <summary>
		/// Returns [undo, redo]: both false with no commands, undo false when the cursor is -1,
		/// redo false when it is on the last entry, and both true otherwise.
		/// </summary>
		private bool[] getCanUndoRedo(bool undo, bool redo)
		{
			undo = true;
			redo = true;
            if (commands.Count == 0)
			{
				undo = false;
				redo = false;
			}
            else if (currentUndoPos < 0)
			{
				undo = false;
			}
            else if (currentUndoPos == commands.Count - 1)
			{
				redo = false;
			}
			return new bool[]
			{
				undo,
				redo
			};
		}

		private void fireCommandSizeChanged(bool canUndo, bool canRedo)
		{
            overWnd.getDesigner().getEventsProxy().FireUndoRedoStateChanged(canUndo, canRedo);
		}

		private void fireInitToolbarAction()
		{
		}

		private void fireSetToolbarLocateAction(int selectedCount)
		{
		}
	}
}
