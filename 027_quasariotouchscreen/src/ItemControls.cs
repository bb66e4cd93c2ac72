using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace quasario_touchscreen
{
	/// <summary>The proxy's commands the .c4i lists; choosing one reports it as a code item.</summary>
	public class CommandsControl : DriverItemsControl
	{
		public CommandsControl(Driver driver) : base(driver, CodeItemType.Command)
		{
		}
	}

	/// <summary>The conditionals the .c4i lists, as "If" or, for a loop, "While" items.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The shortcut and button events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(Registered(driver))
		{
		}

		/// <summary>The events exist once the driver has registered them.</summary>
		private static Driver Registered(Driver driver)
		{
			driver.CheckInitialization();
			return driver;
		}
	}
}
