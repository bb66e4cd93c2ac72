namespace thermostat_gen
{
	using Quasario.Common.Driver;
	using Quasario.Designer.Interfaces;

	public delegate void UpdateDisplayHandler();

	/// <summary>
	/// The HVAC modes the thermostat offers; the names go to the device as SET_SYSTEM_MODES' MODES.
	/// </summary>
	public enum AllowedModes
	{
		HEAT_COOL,
		HEAT,
		COOL
	}

	/// <summary>The thermostat proxy's conditionals or loops.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}
}
