using System;

namespace Quasario.RemoteAccess
{
	/// <summary>
	/// The Designer's Remote Access link. A remote Director is reached by its address through the
	/// controllers dialog and the Designer opens no VPN itself, so Disconnect has none to end.
	/// </summary>
	public class VPN
	{
		public static readonly VPN Instance = new VPN();

		private VPN()
		{
		}

		public void Disconnect()
		{
		}
	}
}
