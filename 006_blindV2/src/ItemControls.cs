using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace blindV2
{
	/// <summary>The blinds' and louvers' commands as a list; choosing one reports it as a code item.</summary>
	public class CommandsControl : DriverItemsControl
	{
		public CommandsControl(Driver driver) : base(driver, CodeItemType.Command)
		{
		}
	}

	/// <summary>The open/closed conditionals, as "If" or, for a loop, "While" items.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The blinds' and louvers' events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}
}
