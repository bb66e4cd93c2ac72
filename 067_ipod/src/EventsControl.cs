using Quasario.Common.Driver;

namespace ipod
{
	/// <summary>
	/// The dock's events (docked, undocked, play, stop, pause), listed for the programming view.
	/// </summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}
}
