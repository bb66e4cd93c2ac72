namespace tuner
{
	/// <summary>
	/// Members take implicit values in declaration order, so inserting or reordering a member
	/// renumbers every member after it.
	/// </summary>
	internal enum Command
	{
		SET_INPUT,
		INPUT_TOGGLE,
		SET_CHANNEL,
		START_CH_UP,
		PULSE_CH_UP,
		STOP_CH_UP,
		START_CH_DOWN,
		STOP_CH_DOWN,
		PULSE_CH_DOWN,
		SCAN_FWD,
		SCAN_REV,
		PRESET_UP,
		PRESET_DOWN,
		SET_PRESET,
		ON,
		OFF,
		NUMBER_0, NUMBER_1, NUMBER_2, NUMBER_3, NUMBER_4, NUMBER_5, NUMBER_6, NUMBER_7, NUMBER_8, NUMBER_9,
	}

	internal enum Conditional
	{
		IS_ON,
		IS_OFF,
	}

	public enum BandTypes
	{
		BAND_UNKNOWN,
		BAND_AM,
		BAND_FM,
		BAND_XM,
	}

	internal enum MoveModes
	{
		MODE_PULSE,
		MODE_START,
		MODE_STOP,
	}

	public delegate void EventHandlerPowerChanged();
	public delegate void EventHandlerChannelChanged();
	public delegate void EventHandlerInputChanged();
	public delegate void EventHandlerIncrementChanged();
}
