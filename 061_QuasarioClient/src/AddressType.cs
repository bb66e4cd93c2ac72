namespace Quasario.Client
{
	/// <summary>
	/// UNKNOWN is declared first, so it is the default value, 0.
	/// </summary>
	public enum AddressType
	{
		UNKNOWN,
		UUID,
		IP,
		ZIGBEE,
		HOSTNAME,
	}
}
