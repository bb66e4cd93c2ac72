using Quasario.Common.Driver;

namespace talvonor
{
	/// <summary>The relay's opened/closed events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}

	/// <summary>The relay's states; the IDs are the ones States[1] and States[2] look up.</summary>
	internal enum State
	{
		OPENED = 1, CLOSED
	};
}
