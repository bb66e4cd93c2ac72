namespace Quasario.Client
{
	using System;
	using System.Configuration;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Threading;

	using log4net;

	/// <summary>
	/// Simple Service Discovery: Search sends an M-SEARCH for a search target and every reply
	/// raises NewDevice (and NewController for a controller's search target) on a background
	/// thread. A "ssdp:byebye" notice for a controller raises RemovedController.
	/// </summary>
	public static class SSDP
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(SSDP));

		/// <summary>
		/// "address" or "address:port" the searches go to: the appSettings key "SSDPAddress", by
		/// default the standard multicast group.
		/// </summary>
		public static string SearchAddress = ConfigurationManager.AppSettings["SSDPAddress"] ?? "239.255.255.250:1900";

		private static UdpClient s_client;

		public static event NewDeviceEventHandler NewDevice;
		public static event NewControllerEventHandler NewController;
		public static event RemovedControllerEventHandler RemovedController;

		public static void SearchForControllers()
		{
			Search(DiscoveryManager.ControllerST());
		}

		public static void Search(string searchTarget)
		{
			lock (typeof(SSDP))
			{
				string[] address = SearchAddress.Split(':');
				int port = address.Length > 1 ? Int32.Parse(address[1]) : 1900;
				byte[] request = Encoding.ASCII.GetBytes(String.Format("M-SEARCH * HTTP/1.1\r\nHOST: {0}:{1}\r\nMAN: \"ssdp:discover\"\r\nMX: 3\r\nST: {2}\r\n\r\n", address[0], port, searchTarget));
				try
				{
					if (s_client == null)
					{
						s_client = new UdpClient(0);
						Thread thread = new Thread(new ParameterizedThreadStart(Listen));
						thread.IsBackground = true;
						thread.Start(s_client);
					}
					s_client.Send(request, request.Length, address[0], port);
				}
				catch (SocketException e)
				{
					log.Error(String.Format("SSDP search for {0} failed", searchTarget), e);
				}
			}
		}

		public static void Stop()
		{
			lock (typeof(SSDP))
			{
				if (s_client != null)
				{
					// Closing the socket ends the listening thread.
					s_client.Close();
					s_client = null;
				}
			}
		}

		private static void Listen(object state)
		{
			UdpClient client = (UdpClient)state;
			try
			{
				while (true)
				{
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					string message = Encoding.UTF8.GetString(client.Receive(ref from));
					string usn = Header(message, "USN");
					if (Header(message, "NTS") == "ssdp:byebye")
					{
						if (Header(message, "NT").StartsWith(DiscoveryManager.ControllerST()) && RemovedController != null)
							RemovedController(usn);
						continue;
					}
					string st = Header(message, "ST");
					if (NewDevice != null)
						NewDevice(usn, from.Address.ToString(), st, Header(message, "NAME"));
					if (st.StartsWith(DiscoveryManager.ControllerST()) && NewController != null)
						NewController(usn, from.Address.ToString());
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		private static string Header(string message, string name)
		{
			Match m = Regex.Match(message, "^" + name + @":[ \t]*(.*?)\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
			return m.Groups[1].Value;
		}
	}
}
