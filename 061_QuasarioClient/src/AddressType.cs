/*
 * Address kinds; IPv4 and ZigBee are aliases of IP (2) and ZIGBEE (3).
 */
namespace Quasario.Client
{
	public enum AddressType
	{
		UNKNOWN,
		UUID,
		IP,
		ZIGBEE,
		HOSTNAME,
		IPv6,
		WiFi,
		Advanced,
		IPv4 = IP,
		ZigBee = ZIGBEE,
	}
}
