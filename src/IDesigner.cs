/*
 * Contract that exposes a DesignerEventsProxy, an untyped create-data object and an integer create
 * type.
 */
namespace Kingdee.BOS.FormDesigner
{
	public interface IDesigner
	{
		DesignerEventsProxy getEventsProxy();

		object getCreateData();

		int getCreateType();
	}
}
