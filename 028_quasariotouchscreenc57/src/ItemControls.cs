using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace quasario_touchscreen_c57
{
	/// <summary>The conditionals the .c4i defines, as "If" or, for a loop, "While" items.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The buttons' press and release events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(Registered(driver))
		{
		}

		/// <summary>The button events exist once the driver has registered them.</summary>
		private static Driver Registered(Driver driver)
		{
			driver.CheckInitialization();
			return driver;
		}
	}
}
