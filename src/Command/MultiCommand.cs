/*
 * Groups commands so they act as one. Execute runs them in the order they were added. UnExecute
 * undoes them newest first, and the description joins their descriptions in that same reverse
 * order.
 */
using System.Collections.Generic;

namespace Kingdee.BOS.FormDesigner.Command
{
    public class MultiCommand : ICommand
    {
        private List<ICommand> list;

        public MultiCommand()
        {
            this.list = new List<ICommand>();
        }

        public void Add(ICommand cmd)
        {
            this.list.Add(cmd);
        }

        public void execute()
        {
            foreach (ICommand item in this.list)
            {
                item.execute();
            }
        }

        public void unExecute()
        {
            // Undo walks from the last added command back to the first, the mirror of the order
            // execute uses.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                ICommand cmd = list[i];
                cmd.unExecute();
            }
        }

        public bool isEmpty()
        {
            return (this.list.Count == 0);
        }

        public string getDescription()
        {
            if (this.list.Count == 0)
            {
                return "";
            }

            System.Text.StringBuilder buffer = new System.Text.StringBuilder();

            // Each description is followed by one space, newest first: for commands A then B the
            // result is "B A " with a trailing space.
            for (int i = this.list.Count - 1; i >= 0; i--)
            {
                ICommand cmd = list[i];
                buffer.Append(cmd.getDescription());
                buffer.Append(" ");
            }
            return buffer.ToString();
        }

    }
}
