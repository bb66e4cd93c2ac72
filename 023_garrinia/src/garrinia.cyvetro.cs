using Quasario.Common;

namespace garrinia
{
	/// <summary>
	/// Capability names are matched by their exact text, so renaming a member changes what is
	/// reported.
	/// </summary>
	internal enum Capability
	{
		does_management,
		button_count, // number of buttons on the device
	}

	internal enum Command
	{
		SET_LED_COLOR,
		SET_LED_STATE,
		DO_PUSH,
		DO_RELEASE,
		DO_CLICK,
		SET_ALL_LED_COLOR,
		SET_ALL_LED_OFF_COLOR,
		SET_ALL_LED_ON_COLOR,
		SET_LED_ON,
		SET_LED_OFF,
	}

	internal enum Conditional
	{
		LED_STATE_ON,
		LED_STATE_OFF,
		LED_COLOR_EQ,
		LED_COLOR_NEQ,
	}

	/// <summary>
	/// Values start at 1 and alternate press then release per button, so button n pressed is 2n+1
	/// and released is 2n+2; button 3 gives 7 and 8.
	/// </summary>
	internal enum Event
	{
		PRESSED_0 = 1, // button 0 pressed
		RELEASED_0, // button 0 released
		PRESSED_1, // button 1 pressed
		RELEASED_1, // button 1 released
		PRESSED_2, // button 2 pressed
		RELEASED_2, // button 2 released
		PRESSED_3, // button 3 pressed
		RELEASED_3, // button 3 released
		PRESSED_4, // button 4 pressed
		RELEASED_4, // button 4 released
		PRESSED_5, // button 5 pressed
		RELEASED_5, // button 5 released
	}

	public delegate void EventHandlerDisplayUpdate();
}
