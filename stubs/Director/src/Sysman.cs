// Stands in for the controller (the Director), which commands other machines and can't be had here.
// Its management service: the sysman text protocol of Quasario.Client.SysManager, one "command\n"
// line in, the answer and "OK\n" out. Network settings are held, applied by "net apply" (the
// "real" views show what is applied) and saved or loaded by name. The root shell that the client's
// update opens with its password answers apt-get as done and runs nothing on this machine; "reboot"
// and "oldupdate" reboot the device: every connection drops and it listens again a few seconds later.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Director
{
	public class Sysman
	{
		private static readonly string[] NetKeys = { "hostname", "domain", "nstype", "nameserver1", "nameserver2", "nameserver3", "ntpserver" };
		private static readonly string[] IfaceKeys = { "name", "enabled", "type", "address", "netmask", "gateway", "mac", "up" };
		// The installed packages ("version"); the board's kernel modules name the device type (wolverine: HC300, as GetDirectorInfo says).
		private static readonly string[] Packages = { "director|Director (stand-in)", "sysman|System manager (stand-in)", "system-version|System version", "kernel-modules-wolverine|Kernel modules" };
		// The password SysManager sends to open the root shell, and the shell's prompt it waits for.
		private const string RootPassword = "ducati900ss", Prompt = "sysman.d# ";
		private const int RebootSeconds = 3;
		private TcpListener m_listener;
		private List<TcpClient> m_clients = new List<TcpClient>();
		private Project m_project;
		private int m_port;
		private Dictionary<string, string> m_real;
		private Dictionary<string, Dictionary<string, string>> m_saved = new Dictionary<string, Dictionary<string, string>>();
		private Dictionary<string, string> m_servers = new Dictionary<string, string>();
		private TimeSpan m_clockOffset = TimeSpan.Zero;

		public Sysman(Project project, int port)
		{
			m_project = project;
			m_port = port;
			m_real = new Dictionary<string, string>(project.Net);
		}

		public Dictionary<string, string> Servers { get { return m_servers; } }

		public void Start()
		{
			Listen();
			m_servers["sysman"] = "running";
			Thread accept = new Thread(delegate()
			{
				while (true)
				{
					TcpClient client;
					try
					{
						client = m_listener.AcceptTcpClient();
					}
					catch (Exception)
					{
						// Rebooting: not listening.
						Thread.Sleep(100);
						continue;
					}
					Thread serve = new Thread(delegate() { Serve(client); });
					serve.IsBackground = true;
					serve.Start();
				}
			});
			accept.IsBackground = true;
			accept.Start();
		}

		private void Listen()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, m_port);
			// The connections the reboot closed still hold the port for a while.
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Start();
			m_listener = listener;
		}

		/// <summary>
		/// The device goes down as it answers: it takes no new connection and drops every other one.
		/// </summary>
		private void Reboot(TcpClient answering)
		{
			m_listener.Stop();
			lock (m_clients)
			{
				foreach (TcpClient client in m_clients)
				{
					if (client != answering)
					{
						client.Close();
					}
				}
			}
			Thread boot = new Thread(delegate() { Thread.Sleep(RebootSeconds * 1000); Listen(); });
			boot.IsBackground = true;
			boot.Start();
		}

		private void Serve(TcpClient client)
		{
			lock (m_clients)
			{
				m_clients.Add(client);
			}
			try
			{
				Stream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.UTF8);
				bool shell = false;
				string line;
				while ((line = reader.ReadLine()) != null && line.Trim() != "QUIT")
				{
					string command = line.Trim();
					if (command == "tail /var/log/diagnostics")
					{
						Thread tail = new Thread(delegate() { Tail(stream); });
						tail.IsBackground = true;
						tail.Start();
						continue;
					}
					string answer;
					if (shell || command == RootPassword)
					{
						// Each answer ends with the prompt; "exit" leaves the shell and ends the command that opened it.
						answer = command == "exit" ? "OK\n" : (shell ? Shell(command) : "") + Prompt;
						shell = command != "exit";
					}
					else if (command.StartsWith("net test "))
					{
						// It waits on the network, with the project free.
						answer = Execute(command) + "\nOK\n";
					}
					else
					{
						lock (m_project)
						{
							answer = Execute(command);
						}
						answer = answer.Length > 0 ? answer + "\nOK\n" : "OK\n";
					}
					if (answer.StartsWith("REBOOTING"))
					{
						Reboot(client);
					}
					// One write, so that the client sees the answer end with "OK\n" (or the prompt).
					byte[] bytes = Encoding.UTF8.GetBytes(answer);
					stream.Write(bytes, 0, bytes.Length);
					if (answer.StartsWith("REBOOTING"))
					{
						break;
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			lock (m_clients)
			{
				m_clients.Remove(client);
			}
			client.Close();
		}

		/// <summary>
		/// A command in the root shell, as SysManager's update, repair and kernel update send them: apt-get
		/// answers from the installed packages (nothing is newer here), and nothing else is found.
		/// </summary>
		private string Shell(string command)
		{
			string[] words = command.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return "";
			}
			if (words[0] != "apt-get" || words.Length < 2 || (words[1] != "update" && words[1] != "clean" && words[1] != "install"))
			{
				return string.Format("sh: {0}: not found\n", words[0]);
			}
			StringBuilder output = new StringBuilder(words[1] == "clean" ? "" : "Reading package lists... Done\n");
			if (words[1] == "install")
			{
				for (int ix = 2; ix < words.Length; ix++)
				{
					if (words[ix] == "-o")
					{
						ix++;
					}
					else if (!words[ix].StartsWith("-"))
					{
						bool installed = Array.Exists(Packages, package => package.StartsWith(words[ix] + "|"));
						output.AppendFormat(installed ? "{0} is already the newest version ({1}).\n" : "E: Unable to locate package {0}\n", words[ix], m_project.Version);
					}
				}
				output.Append("0 upgraded, 0 newly installed, 0 to remove and 0 not upgraded.\n");
			}
			return output.ToString();
		}

		/// <summary>
		/// net test HOST PORT: whether a TCP connection to HOST on PORT is made within a few seconds.
		/// </summary>
		private static string Test(List<string> words)
		{
			int port;
			if (words.Count != 4 || !int.TryParse(words[3], out port))
			{
				return "Invalid command";
			}
			TcpClient tcp = new TcpClient();
			try
			{
				bool connected = System.Threading.Tasks.Task.Run(() => tcp.Connect(words[2], port)).Wait(5000);
				return string.Format(connected ? "Connected to {0}" : "Could not connect to {0}", words[2]);
			}
			catch (AggregateException)
			{
				return "Could not connect to " + words[2];
			}
			finally
			{
				tcp.Close();
			}
		}

		/// <summary>
		/// tail: the diagnostics log's lines, and each one written after, until the client goes.
		/// </summary>
		private void Tail(Stream stream)
		{
			try
			{
				for (int sent = 0; ; Thread.Sleep(500))
				{
					List<string> lines;
					lock (m_project)
					{
						lines = m_project.DiagnosticsLog.GetRange(sent, m_project.DiagnosticsLog.Count - sent);
					}
					foreach (string line in lines)
					{
						byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
						stream.Write(bytes, 0, bytes.Length);
					}
					sent += lines.Count;
				}
			}
			catch (Exception)
			{
				// The client closed the connection.
			}
		}

		public string Execute(string line)
		{
			List<string> words = new List<string>();
			foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
			{
				words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
			}
			if (words.Count == 0)
			{
				return "";
			}
			string value = words.Count > 1 ? words[1] : null;
			DateTime now = DateTime.Now + m_clockOffset;
			CultureInfo us = new CultureInfo("en-US");
			switch (words[0])
			{
				case "status":
					StringBuilder status = new StringBuilder("NAME STATE");
					foreach (KeyValuePair<string, string> server in m_servers)
					{
						status.AppendFormat("\n{0} {1}", server.Key, server.Value);
					}
					return status.ToString();
				case "version":
					StringBuilder packages = new StringBuilder("ST NAME VERSION DESCRIPTION");
					foreach (string package in Packages)
					{
						string[] parts = package.Split('|');
						packages.AppendFormat("\nii {0} {1} {2}", parts[0], m_project.Version, parts[1]);
					}
					return packages.ToString();
				case "timezones":
					// This machine's zone names, one a line, its own among them.
					List<string> zones = new List<string>();
					foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
					{
						zones.Add(zone.Id);
					}
					if (!zones.Contains(TimeZoneInfo.Local.Id))
					{
						zones.Add(TimeZoneInfo.Local.Id);
					}
					zones.Sort(StringComparer.Ordinal);
					return string.Join("\n", zones.ToArray());
				case "timezone":
					return Setting(m_project.Net, "timezone", value != null ? line.Substring(line.IndexOf(' ') + 1) : null);
				case "date":
				case "time":
					DateTime set;
					bool date = words[0] == "date";
					if (value != null && DateTime.TryParseExact(value, date ? "MM/dd/yyyy" : "HH:mm:ss", us, DateTimeStyles.None, out set))
					{
						m_clockOffset += (date ? set.Date + now.TimeOfDay : now.Date + set.TimeOfDay) - now;
						return "";
					}
					return now.ToString(date ? "MM/dd/yyyy" : "HH:mm:ss", us);
				case "net":
					return Net(words);
				case "reboot":
				case "oldupdate":
					m_real = new Dictionary<string, string>(m_project.Net);
					return "REBOOTING";
				case "procpoll":
					// The controller reports its own processes: this machine's load and memory, and the stand-in itself.
					System.Diagnostics.Process self = System.Diagnostics.Process.GetCurrentProcess();
					return string.Format("<procpoll><load>{0}</load><memory>{1}</memory><procs>PID NAME RSS\n{2} Director {3}</procs><cpu>PID NAME %CPU\n{2} Director 0</cpu></procpoll>",
						System.Security.SecurityElement.Escape(ReadProc("loadavg")), System.Security.SecurityElement.Escape(ReadProc("meminfo")), self.Id, self.WorkingSet64 / 1024);
				case "syslog":
					// syslog config <section> [settings]: the logging settings of a section, as last set.
					return words.Count > 2 && value == "config" ? Setting(m_project.Syslog, words[2], words.Count > 3 ? line.Substring(line.IndexOf(words[2]) + words[2].Length + 1) : null) : "Invalid command";
			}
			return "Invalid command";
		}

		private static string ReadProc(string name)
		{
			return File.Exists("/proc/" + name) ? File.ReadAllText("/proc/" + name).Trim() : "";
		}

		private string Net(List<string> words)
		{
			string what = words.Count > 1 ? words[1] : "";
			string value = words.Count > 2 ? words[2] : null;
			switch (what)
			{
				case "real":
					return Lines(m_real, NetKeys, "");
				case "iface":
					if (value == null)
					{
						return "eth0\nwlan0";
					}
					return Iface(value, words.Count > 3 ? words[3] : null, words.Count > 4 ? words[4] : null, words);
				case "save":
					m_saved[value != null ? value : ""] = new Dictionary<string, string>(m_project.Net);
					return "";
				case "load":
					if (value == null || !m_saved.ContainsKey(value))
					{
						return "No such file";
					}
					foreach (KeyValuePair<string, string> pair in m_saved[value])
					{
						m_project.Net[pair.Key] = pair.Value;
					}
					return "";
				case "apply":
					m_real = new Dictionary<string, string>(m_project.Net);
					return "";
				case "test":
					return Test(words);
			}
			if (Array.IndexOf(NetKeys, what) >= 0)
			{
				return Setting(m_project.Net, what, value);
			}
			return "Invalid command";
		}

		private string Iface(string iface, string what, string value, List<string> words)
		{
			if (!m_project.Net.ContainsKey(iface + ".type"))
			{
				return "No such interface";
			}
			switch (what)
			{
				case null:
					return Lines(m_project.Net, IfaceKeys, iface);
				case "real":
					return Lines(m_real, IfaceKeys, iface);
				case "enable":
				case "disable":
					m_project.Net[iface + ".enabled"] = what == "enable" ? "1" : "0";
					return "";
				case "static":
				case "dhcp":
					m_project.Net[iface + ".type"] = what;
					return "";
				case "address":
				case "netmask":
				case "gateway":
					return Setting(m_project.Net, iface + "." + what, value);
				case "up":
					m_real[iface + ".up"] = value;
					return "";
				case "ap":
					if (value == null)
					{
						return string.Format("essid=\"{0}\" type=\"{1}\" key=\"{2}\"", Setting(m_project.Net, iface + ".essid", null), Setting(m_project.Net, iface + ".aptype", null), Setting(m_project.Net, iface + ".key", null));
					}
					m_project.Net[iface + ".essid"] = value;
					m_project.Net[iface + ".aptype"] = words.Count > 5 ? words[5] : "None";
					m_project.Net[iface + ".key"] = words.Count > 6 ? words[6] : "";
					return "";
			}
			return "Invalid command";
		}

		/// <summary>
		/// Reads a setting, or sets it when a value is given ("nul" clears it).
		/// </summary>
		private static string Setting(Dictionary<string, string> settings, string key, string value)
		{
			if (value == null)
			{
				return settings.ContainsKey(key) ? settings[key] : "";
			}
			settings[key] = value == "nul" ? "" : value;
			return "";
		}

		private static string Lines(Dictionary<string, string> settings, string[] keys, string iface)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string key in keys)
			{
				string name = iface.Length > 0 ? iface + "." + key : key;
				sb.AppendFormat("{0}={1}\n", key, key == "name" ? iface : (settings.ContainsKey(name) ? settings[name] : ""));
			}
			return sb.ToString().TrimEnd('\n');
		}
	}
}
