namespace blindV2
{
	public delegate void EventHandlerConfigurationChanged();
	public delegate void EventHandlerPositionChanged();

	/// <summary>
	/// Values are the command IDs the Driver adds, so do not reorder them.
	/// </summary>
	public enum Command
	{
		BLINDS_OPEN,
		BLINDS_CLOSE,
		BLINDS_STOP,
		BLINDS_TOGGLE,
		BLINDS_GOTO_PRESET,
		BLINDS_GOTO_LEVEL,
		LOUVERS_OPEN,
		LOUVERS_CLOSE,
		LOUVERS_STOP,
		LOUVERS_TOGGLE,
		LOUVERS_GOTO_PRESET,
		LOUVERS_GOTO_LEVEL,
	}

	public enum Conditional
	{
		BLINDS_OPEN,
		BLINDS_CLOSED,
		LOUVERS_OPEN,
		LOUVERS_CLOSED,
	}
}
