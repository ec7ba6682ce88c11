/*
 * Contract for a command with execute and unExecute actions and a string description.
 */
using Kingdee.BOS.FormDesigner.widget;

namespace Kingdee.BOS.FormDesigner.Command
{
	public interface ICommand
	{
		void execute();

		void unExecute();

		string getDescription();
	}
}
