namespace tv
{
	/// <summary>
	/// The television's commands; each value is the command's ID in the driver's list.
	/// </summary>
	public enum Command
	{
		ON, OFF, MENU, UP, DOWN, LEFT, RIGHT, ENTER,
		SET_VOLUME_LEVEL, START_VOL_UP, STOP_VOL_UP, START_VOL_DOWN, STOP_VOL_DOWN, PULSE_VOL_UP, PULSE_VOL_DOWN,
		SET_INPUT, INPUT_TOGGLE, MUTE_ON, MUTE_OFF, MUTE_TOGGLE,
		SET_CHANNEL, START_CH_UP, STOP_CH_UP, START_CH_DOWN, STOP_CH_DOWN, PULSE_CH_UP, PULSE_CH_DOWN,
		TV_VIDEO, INFO, CANCEL, RECALL,
		NUMBER_0, NUMBER_1, NUMBER_2, NUMBER_3, NUMBER_4, NUMBER_5, NUMBER_6, NUMBER_7, NUMBER_8, NUMBER_9,
		SET_BASS_LEVEL, START_BASS_UP, STOP_BASS_UP, PULSE_BASS_UP, START_BASS_DOWN, STOP_BASS_DOWN, PULSE_BASS_DOWN,
		SET_TREBLE_LEVEL, START_TREBLE_UP, STOP_TREBLE_UP, PULSE_TREBLE_UP, START_TREBLE_DOWN, STOP_TREBLE_DOWN, PULSE_TREBLE_DOWN,
		SET_BALANCE, START_BALANCE_UP, STOP_BALANCE_UP, PULSE_BALANCE_UP, START_BALANCE_DOWN, STOP_BALANCE_DOWN, PULSE_BALANCE_DOWN,
		LOUDNESS_ON, LOUDNESS_OFF, LOUDNESS_TOGGLE, HYPHEN, STAR, POUND
	}

	/// <summary>
	/// The commands the volume dialog sends, by the IDs of the driver's commands.
	/// </summary>
	public enum DriverCommands
	{
		MUTE_ON = Command.MUTE_ON,
		MUTE_OFF = Command.MUTE_OFF,
		MUTE_TOGGLE = Command.MUTE_TOGGLE,
		LOUDNESS_TOGGLE = Command.LOUDNESS_TOGGLE,
		TURN_ON_LOUDNESS = Command.LOUDNESS_ON,
		TURN_OFF_LOUDNESS = Command.LOUDNESS_OFF,
		BASSUP = Command.START_BASS_UP,
		BASSUP_STOP = Command.STOP_BASS_UP,
		BASSDOWN = Command.START_BASS_DOWN,
		BASSDOWN_STOP = Command.STOP_BASS_DOWN,
		TREBLEUP = Command.START_TREBLE_UP,
		TREBLEUP_STOP = Command.STOP_TREBLE_UP,
		TREBLEDOWN = Command.START_TREBLE_DOWN,
		TREBLEDOWN_STOP = Command.STOP_TREBLE_DOWN,
		BALANCEUP = Command.START_BALANCE_UP,
		BALANCEUP_STOP = Command.STOP_BALANCE_UP,
		BALANCEDOWN = Command.START_BALANCE_DOWN,
		BALANCEDOWN_STOP = Command.STOP_BALANCE_DOWN
	}

	public enum Conditional
	{
		IS_ON, IS_OFF, LAST_CHANNEL, CURRENT_VOLUME_LEVEL, CURRENT_INPUT, CURRENT_BASS_LEVEL,
		CURRENT_TREBLE_LEVEL, CURRENT_BALANCE, IS_LOUDNESS, IS_MUTE, IS_MUTE_OFF
	}

	/// <summary>
	/// The events the driver raises to its panels, by the IDs of the driver's events.
	/// </summary>
	public enum Event
	{
		VOLUME_LEVEL_CHANGED = 5
	}

	public delegate void EventHandlerPowerChanged();
	public delegate void EventHandlerInputChanged(int input);
	public delegate void EventHandlerChannelChanged(string channel);
	public delegate void EventHandlerVolume(Event e, int val);
}
