using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace tuner
{
	/// <summary>The tuner's conditionals (on, off), as a list; each is reported as chosen.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The tuner's events (from tuner.c4i), as a list.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}
}
