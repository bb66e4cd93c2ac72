using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace quasario_touchscreen_c57
{
	/// <summary>
	/// Takes no arguments; subscribers re-read the driver's properties when it is raised.
	/// </summary>
	public delegate void EventHandlerDisplayUpdate();

	/// <summary>
	/// The proxy's button events: press IDs from 100, release IDs from 200, one per button.
	/// </summary>
	public enum Event
	{
		BUTTON_PRESSED		= 100,
		DIGITAL_1_PRESSED	= 101,
		DIGITAL_2_PRESSED	= 102,
		DIGITAL_3_PRESSED	= 103,
		BUTTON_RELEASED		= 200,
		DIGITAL_1_RELEASED	= 201,
		DIGITAL_2_RELEASED	= 202,
		DIGITAL_3_RELEASED	= 203
	}
}
