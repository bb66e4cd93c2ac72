namespace roomdevice
{
	/// <summary>
	/// The press type chosen for a remote button: a plain command, or a pulse, start or stop of a
	/// held button.
	/// </summary>
	public enum CommandButtonId
	{
		Commands,
		Pulse,
		Start,
		Stop
	}
}
