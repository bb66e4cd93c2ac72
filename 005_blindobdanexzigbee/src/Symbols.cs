namespace blind_obdanex_zigbee
{
	/// <summary>
	/// This is a delegate for properties.
	/// </summary>
	public delegate void EventHandlerProperty(Property prop, object val);

	public enum Property
	{
		network_channel,
		network_gateway,
		firmware_version,
		mac_address,
		parameters,
		status,
		reflash
	}

	public enum TrueFalse
	{
		False,
		True
	}

	/// <summary>
	/// The names go out as the COMMAND parameter of SHADE_COMMAND.
	/// </summary>
	public enum Command
	{
		UP,
		DOWN,
		STOP,
		PRESET,
		POSITION
	}
}
