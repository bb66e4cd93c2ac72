using Quasario.Common.Driver;

namespace tuner_232_cytabex
{
	/// <summary>
	/// The serial tuner protocol driver: the tuner proxy it serves is bound on ProxyConnection.TUNER, the
	/// tuner on its serial port.
	/// </summary>
	public class Driver : ProtocolBase
	{
		public Driver() : base("tuner_232_cytabex", "tuner_232_cytabex", "tuner")
		{
			Connections.Add(new DriverConnection((int) ProxyConnection.TUNER, "Tuner", 2, false, "TUNER"));
			Connections.Add(new DriverConnection(1, "Serial 232", 1, true, "RS_232"));
		}
	}
}
