// Stands in for the controller (the Director), which commands other machines and can't be had here.
// Answers SSDP M-SEARCH requests sent to it on UDP for its own types: "c4:director" (the c4soap
// port), "c4:sysman" (the management port) and "c4:ipdktt-e-b" (the dock stand-in, when it answers).
// The USN begins with the type, as the System Manager expects of a sysman uuid ("c4:sysman:<hostname>").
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
		private int m_port;
		private string[] m_types;
		private int[] m_typePorts;

		public Ssdp(Project project, int port, int directorPort, int sysmanPort, int dockPort)
		{
			m_project = project;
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
					if (!request.StartsWith("M-SEARCH"))
					{
						continue;
					}
					string st = Regex.Match(request, "^ST:\\s*(.*?)\\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Groups[1].Value;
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
	}
}
