using Quasario.Common.Driver;

namespace torbedex
{
	/// <summary>
	/// The serial security panel protocol driver: the security system proxy it serves is bound on
	/// ProxyConnection.SECURITYSYSTEM, the panel on its serial port.
	/// </summary>
	public class Driver : ProtocolBase
	{
		public Driver() : base("torbedex", "torbedex", "security")
		{
			Connections.Add(new DriverConnection((int) ProxyConnection.SECURITYSYSTEM, "Security System", 2, false, "SECURITYSYSTEM"));
			Connections.Add(new DriverConnection((int) ControlConnection.RS_232, "Serial 232", 1, true, "RS_232"));
		}
	}
}
