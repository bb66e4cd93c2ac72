// Stands in for the controller (the Director), which commands other machines and can't be had here.
// It controls no device: it holds the project the Designer sends it and answers from that.
//   mono Director.exe [port | /PORT:n] [/SYSMAN:n] [/SSDP:n] [/DOCK:n] [/PASSWORD:system-password] [/EMULATE:hwnd]
// A line "<device id> <xml>" on its standard input is sent as data from that device.
using System;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

// The Designer's own version (030): it warns about an older controller and asks a newer one for SSL.
[assembly: AssemblyVersion("1.8.1.0")]

namespace Director
{
	public class Program
	{
		// C4System.DEFAULT_PASSWORD of the client: the system password when none is given.
		public const string DEFAULT_PASSWORD = "<default-system-password>";

		public static int Main(string[] args)
		{
			int port = 5020, sysmanPort = 5800, ssdpPort = 1900, dockPort = 8750;
			string password = DEFAULT_PASSWORD, emulate = null;
			foreach (string arg in args)
			{
				int colon = arg.IndexOf(':');
				string key = arg.StartsWith("/") ? (colon > 0 ? arg.Substring(1, colon - 1) : arg.Substring(1)).ToUpperInvariant() : "PORT";
				string value = arg.StartsWith("/") ? (colon > 0 ? arg.Substring(colon + 1) : "") : arg;
				int number;
				int.TryParse(value, out number);
				if (key == "PASSWORD")
				{
					password = value;
				}
				else if (key == "EMULATE")
				{
					emulate = value;
				}
				else if (key == "DOCK" && value == number.ToString())
				{
					// 0: no dock answers.
					dockPort = number;
				}
				else if (number > 0 && (key == "PORT" || key == "SYSMAN" || key == "SSDP"))
				{
					port = key == "PORT" ? number : port;
					sysmanPort = key == "SYSMAN" ? number : sysmanPort;
					ssdpPort = key == "SSDP" ? number : ssdpPort;
				}
				else
				{
					Console.WriteLine("usage: Director.exe [port | /PORT:n] [/SYSMAN:n] [/SSDP:n] [/DOCK:n] [/PASSWORD:system-password] [/EMULATE:hwnd]");
					return 1;
				}
			}
			Project project = new Project(password);
			Sysman sysman = new Sysman(project, sysmanPort);
			Server server = new Server(project, port);
			try
			{
				server.Start();
			}
			catch (SocketException e)
			{
				Console.WriteLine("Director: can't listen on 127.0.0.1:{0}: {1}", port, e.Message);
				return 1;
			}
			sysman.Servers["director"] = "running";
			Console.WriteLine("Director listening on 127.0.0.1:{0}", port);
			if (emulate != null && !PostPort(emulate, port))
			{
				Console.WriteLine("/EMULATE:{0}: a window message can't be posted to the Designer on this machine; listening on port {1}.", emulate, port);
			}
			try
			{
				sysman.Start();
				Console.WriteLine("sysman listening on 127.0.0.1:{0}", sysmanPort);
			}
			catch (SocketException e)
			{
				Console.WriteLine("sysman: can't listen on 127.0.0.1:{0}: {1}", sysmanPort, e.Message);
			}
			try
			{
				if (dockPort > 0)
				{
					new Dock(project, dockPort).Start();
					Console.WriteLine("Dock answering on 127.0.0.1:{0} (udp)", dockPort);
				}
			}
			catch (SocketException e)
			{
				Console.WriteLine("Dock: can't listen on 127.0.0.1:{0}: {1}", dockPort, e.Message);
				dockPort = 0;
			}
			try
			{
				new Ssdp(project, server, ssdpPort, port, sysmanPort, dockPort).Start();
				sysman.Servers["ssdp"] = "running";
				Console.WriteLine("SSDP answering on 127.0.0.1:{0} (udp)", ssdpPort);
			}
			catch (SocketException e)
			{
				Console.WriteLine("SSDP: can't listen on 127.0.0.1:{0}: {1}", ssdpPort, e.Message);
			}
			// Each line on standard input, "<device id> <xml>", is data that device sends on its own.
			for (string line; (line = Console.In.ReadLine()) != null; )
			{
				server.DataFromDevice(line);
			}
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		[DllImport("user32")]
		private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// The Designer's Virtual start (030 PortWindow) waits for WM_USER+1 with the port in lParam; only Windows has user32.
		/// </summary>
		private static bool PostPort(string hwnd, int port)
		{
			long handle;
			return Environment.OSVersion.Platform == PlatformID.Win32NT && long.TryParse(hwnd, out handle) && PostMessage(new IntPtr(handle), 0x0400 + 1, IntPtr.Zero, new IntPtr(port));
		}
	}
}
