// Stands in for an iPod dock on the network, a device that can't be had here.
// The dock's text protocol over UDP (port 8750), as 074's MibHardwareDevice speaks it:
// "0g<nnnn> c4.ip.cfg" reads the network settings, answered "0r<nnnn> 000 c4.ip.cfg <dhcp> "<ip>"
// "<mask>" "<gateway>""; "0s<nnnn> c4.ip.cfg <dhcp in hex> "<ip>" "<mask>" "<gateway>"" sets them (no
// answer). The settings are kept with the controller's (dock.*), starting from this machine's address.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Director
{
	public class Dock
	{
		private Project m_project;
		private int m_port;

		public Dock(Project project, int port)
		{
			m_project = project;
			m_port = port;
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
					string answer;
					lock (m_project)
					{
						answer = Answer(request);
					}
					if (answer != null)
					{
						byte[] bytes = Encoding.ASCII.GetBytes(answer);
						udp.Send(bytes, bytes.Length, sender);
					}
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private string Answer(string request)
		{
			Match get = Regex.Match(request, @"^0g(\d+)\s+c4\.ip\.cfg\s*$");
			Match set = Regex.Match(request, "^0s(\\d+)\\s+c4\\.ip\\.cfg\\s+([0-9A-Fa-f]+)\\s+\"([^\"]*)\"\\s+\"([^\"]*)\"\\s+\"([^\"]*)\"");
			if (get.Success)
			{
				return string.Format("0r{0} 000 c4.ip.cfg {1} \"{2}\" \"{3}\" \"{4}\"\r\n", get.Groups[1].Value, Setting("dhcp", "1"), Setting("address", m_project.Net["eth0.address"]),
					Setting("netmask", m_project.Net["eth0.netmask"]), Setting("gateway", "0.0.0.0"));
			}
			if (set.Success)
			{
				m_project.Net["dock.dhcp"] = Convert.ToInt32(set.Groups[2].Value, 16).ToString();
				m_project.Net["dock.address"] = set.Groups[3].Value;
				m_project.Net["dock.netmask"] = set.Groups[4].Value;
				m_project.Net["dock.gateway"] = set.Groups[5].Value;
				Console.WriteLine("Dock network settings: {0}", request.Trim());
				return null;
			}
			Console.WriteLine("Dock: not a request: {0}", request.Trim());
			return null;
		}

		private string Setting(string name, string initial)
		{
			string value;
			return m_project.Net.TryGetValue("dock." + name, out value) && value.Length > 0 ? value : initial;
		}
	}
}
