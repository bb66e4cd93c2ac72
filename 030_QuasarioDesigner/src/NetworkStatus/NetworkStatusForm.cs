using System;

namespace Quasario.NetworkStatus
{
	/// <summary>
	/// Network status of a Director from 1.8 on: the IP and ZigBee connections, as the older form
	/// shows them.
	/// </summary>
	public class NetworkStatusForm : Quasario.Designer.OldNetworkStatusForm
	{
	}
}
