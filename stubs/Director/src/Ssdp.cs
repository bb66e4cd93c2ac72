// Stands in for the controller (the Director), which commands other machines and can't be had here.
// Answers SSDP M-SEARCH requests sent to it on UDP for its own types: "c4:director" (the c4soap
// port), "c4:sysman" (the management port) and "c4:ipdktt-e-b" (the dock stand-in, when it answers).
// The USN begins with the type, as the System Manager expects of a sysman uuid ("c4:sysman:<hostname>").
// A device's NOTIFY announces it to the controller: ssdp:alive adds it (uuid from USN, type from NT, address from
// the sender), ssdp:byebye removes it (Server.PhysicalDevice).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Director
{
	public class Ssdp
	{
		private Project m_project;
		private Server m_server;
		private int m_port;
		private string[] m_types;
		private int[] m_typePorts;

		public Ssdp(Project project, Server server, int port, int directorPort, int sysmanPort, int dockPort)
		{
			m_project = project;
			m_server = server;
			m_port = port;
			m_types = dockPort > 0 ? new string[] { "c4:director", "c4:sysman", "c4:ipdktt-e-b" } : new string[] { "c4:director", "c4:sysman" };
			m_typePorts = new int[] { directorPort, sysmanPort, dockPort };
		}

		public void Start()
		{
			UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, m_port));
			Thread thread = new Thread(delegate()
			{
				while (true)
				{
					IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
					string request;
					try
					{
						request = Encoding.ASCII.GetString(udp.Receive(ref sender));
					}
					catch (SocketException)
					{
						continue;
					}
					string nts = Header(request, "NTS");
					if (request.StartsWith("NOTIFY") && (nts == "ssdp:alive" || nts == "ssdp:byebye"))
					{
						// "uuid:<uuid>::<type>" or the uuid alone.
						string uuid = Regex.Match(Header(request, "USN"), "^(?:uuid:)?(.*?)(?:::.*)?$").Groups[1].Value;
						if (uuid.Length > 0)
						{
							m_server.PhysicalDevice(uuid, Header(request, "NT"), sender.Address.ToString(), nts == "ssdp:alive");
						}
						continue;
					}
					if (!request.StartsWith("M-SEARCH"))
					{
						continue;
					}
					string st = Header(request, "ST");
					for (int ix = 0; ix < m_types.Length; ix++)
					{
						if (st == "ssdp:all" || st == m_types[ix])
						{
							string hostname;
							lock (m_project)
							{
								hostname = m_project.Net["hostname"];
							}
							string reply = string.Format("HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\nEXT:\r\nLOCATION: http://127.0.0.1:{0}/\r\nSERVER: Director stand-in\r\nST: {1}\r\nUSN: {1}:{2}\r\n\r\n",
								m_typePorts[ix], m_types[ix], hostname);
							byte[] bytes = Encoding.ASCII.GetBytes(reply);
							udp.Send(bytes, bytes.Length, sender);
						}
					}
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private static string Header(string request, string name)
		{
			return Regex.Match(request, "^" + name + ":\\s*(.*?)\\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Groups[1].Value;
		}
	}
}
