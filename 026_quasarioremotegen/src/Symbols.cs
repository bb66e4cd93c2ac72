namespace quasario_remote_gen
{
	/// <summary>The remote's commands; each value is the command's ID, as Send looks it up.</summary>
	internal enum Command
	{
		DISPLAY = 1, ROOM_OFF, RADIO, MUSIC, TV, VIDEOS, PROGRAM_A, PROGRAM_B, PROGRAM_C, PROGRAM_D, QUASARIO, PIP, MENU, MUTE,
		START_VOL_DOWN, START_VOL_UP, PAGE_UP, PAGE_DOWN, GUIDE, UP, DOWN, LEFT, RIGHT, ENTER, RECALL, INFO, BACK, CANCEL, PVR,
		SKIP_REV, SKIP_FWD, SCAN_REV, PAUSE, SCAN_FWD, STOP, RECORD, PLAY,
		NUMBER_1, NUMBER_2, NUMBER_3, NUMBER_4, NUMBER_5, NUMBER_6, NUMBER_7, NUMBER_8, NUMBER_9, ASTERIK, NUMBER_0, POUND, BEEP,
		STOP_VOL_DOWN = 64, STOP_VOL_UP,
		SELECT_LAST_WATCH, SELECT_LAST_LISTEN, TV_OFF, ORDER, CLOSED_CAPTIONED, EXIT, FUNCTION, POWER, CHANNEL_UP, CHANNEL_DOWN
	}

	/// <summary>What the Watch and Listen buttons do: select the last used source, or show the list.</summary>
	public enum ButtonBehavior
	{
		SelectMRU, ShowList
	}

	/// <summary>The buttons a model may have or lack, named in its config (remote_gen/buttons/button[@name]).</summary>
	internal enum ButtonNames
	{
		SELECT_LAST_WATCH, SELECT_LAST_LISTEN, TV_OFF, ORDER, CLOSED_CAPTIONED, EXIT, FUNCTION, POWER, CHANNEL_UP, CHANNEL_DOWN
	}

	public enum Property
	{
		backlight_level, list_timeout, battery_level, firmware_version, mac_address, keybacklight_level, wake_on_motion,
		sleeping, button_behavior
	}

	public delegate void EventHandlerButton(string button);

	public delegate void EventHandlerProperty(Property property, object value);
}
