/*
 * Hides TcpClient.Connected so it reports false whenever the underlying socket is null.
 */
using System.Net.Sockets;

namespace galroto
{
	internal class TcpClientEx : TcpClient
	{
		public TcpClientEx(string ipAddress, int port) : base(ipAddress, port)
		{
		}

		public new bool Connected
		{
			get
			{
				return Client != null && Client.Connected;
			}
		}
	}
}
