// Stands in for the controller (the Director), which commands other machines and can't be had here.
// The c4soap server: UTF-8 XML messages each ended by one 0x00 byte; a sync request gets one reply
// (result="1"), an async one none; each change is followed by the notifications (result="0") the
// client's managers wait for. Every answer comes from the project held in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		private class Connection
		{
			public TcpClient Client;
			public Stream Stream;
			public bool Events;

			public void Send(string message)
			{
				byte[] bytes = Encoding.UTF8.GetBytes(message + "\0");
				try
				{
					lock (this)
					{
						Stream.Write(bytes, 0, bytes.Length);
					}
				}
				catch (IOException)
				{
				}
			}
		}

		private Project m_project;
		private int m_port;
		private List<Connection> m_connections = new List<Connection>();
		private List<string> m_notifications = new List<string>();
		private Timer m_aliveTimer;

		public Server(Project project, int port)
		{
			m_project = project;
			m_port = port;
		}

		public void Start()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, m_port);
			listener.Start();
			Thread accept = new Thread(delegate()
			{
				while (true)
				{
					Connection connection = new Connection();
					connection.Client = listener.AcceptTcpClient();
					connection.Stream = connection.Client.GetStream();
					lock (m_connections)
					{
						m_connections.Add(connection);
					}
					Thread reader = new Thread(delegate() { Read(connection); });
					reader.IsBackground = true;
					reader.Start();
				}
			});
			accept.IsBackground = true;
			accept.Start();
			// The client counts the Director as not responding after 5 s without a message.
			m_aliveTimer = new Timer(delegate(object state) { Broadcast("<c4soap name=\"OnAlive\" result=\"0\"></c4soap>"); }, null, 2000, 2000);
		}

		private void Read(Connection connection)
		{
			MemoryStream message = new MemoryStream();
			byte[] buffer = new byte[8192];
			try
			{
				int count;
				while ((count = connection.Stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					for (int ix = 0; ix < count; ix++)
					{
						if (buffer[ix] == 0x00)
						{
							Handle(connection, Encoding.UTF8.GetString(message.ToArray()));
							message.SetLength(0);
						}
						else
						{
							message.WriteByte(buffer[ix]);
						}
					}
				}
			}
			catch (IOException)
			{
			}
			lock (m_connections)
			{
				m_connections.Remove(connection);
			}
			connection.Client.Close();
		}

		private void Handle(Connection connection, string message)
		{
			Request request = Request.Parse(message);
			if (request == null)
			{
				Console.WriteLine("Not a c4soap message: {0}", message);
				return;
			}
			string reply;
			List<string> notifications;
			lock (m_project)
			{
				m_notifications.Clear();
				try
				{
					reply = Dispatch(request, connection);
				}
				catch (Exception e)
				{
					Console.WriteLine("{0} failed: {1}", request.Name, e.Message);
					reply = "";
				}
				notifications = new List<string>(m_notifications);
			}
			if (!request.Async)
			{
				connection.Send(string.Format("<c4soap name=\"{0}\" result=\"1\">{1}</c4soap>", SecurityElement.Escape(request.Name), reply));
			}
			foreach (string notification in notifications)
			{
				Broadcast(notification);
			}
		}

		private void Broadcast(string message)
		{
			List<Connection> connections;
			lock (m_connections)
			{
				connections = new List<Connection>(m_connections);
			}
			foreach (Connection connection in connections)
			{
				if (connection.Events)
				{
					connection.Send(message);
				}
			}
		}

		/// <summary>
		/// Queues a notification: name/value pairs become params, ints typed number.
		/// </summary>
		private void Notify(string name, params object[] args)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("<c4soap name=\"{0}\" result=\"0\">", name);
			for (int ix = 0; ix < args.Length; ix += 2)
			{
				sb.AppendFormat("<param name=\"{0}\" type=\"{1}\">{2}</param>", args[ix], (args[ix + 1] is int) ? "number" : "string", SecurityElement.Escape(Convert.ToString(args[ix + 1])));
			}
			sb.Append("</c4soap>");
			m_notifications.Add(sb.ToString());
			IntercomNotify(name, args);
		}

		private string Dispatch(Request r, Connection connection)
		{
			switch (r.Name)
			{
				// Connection and session
				case "GetVersionInfo":
					DateTime built = File.GetLastWriteTime(typeof(Server).Assembly.Location);
					return string.Format("<versions><version name=\"Director\" version=\"{0}\" builddate=\"{1:MM/dd/yyyy}\" buildtime=\"{1:HH:mm:ss}\" buildtype=\"stand-in\"/></versions>", m_project.Version, built);
				case "Login":
					return Login(r);
				case "AuthenticatePassword":
					return r["password"] == m_project.SystemPassword ? "<success/>" : "<fail>The system password is not correct.</fail>";
				case "EnableEvents":
					connection.Events = r.Bool("enable");
					return "";
				case "GetDirectorInfo":
					return string.Format("<director_info><name>HomeController300</name><uuid>{0}</uuid></director_info>", SecurityElement.Escape(m_project.Uuid));
				case "GetLocalAddress":
					return ((IPEndPoint)connection.Client.Client.LocalEndPoint).Address.ToString();
				case "PIP":
					// File > Refresh Navigators (async, no reply): the controller would have its navigators reload; it holds none.
					Console.WriteLine("Refresh navigators: no navigator is connected.");
					return "";
				case "IsProjectLocked":
					return "0";
				case "GetControllerDisabled":
					// Never disabled, so no OnControllerDisabled follows.
				case "GetCommonName":
					// No certificate name: the client then builds it from sysman.
					return "";
				case "GetLocale":
					if (Setting("locale_info") == null)
					{
						SetSetting("locale_info", "locale", System.Globalization.CultureInfo.CurrentCulture.Name, "secondary_locale", "", "encoding", "UTF-8");
					}
					return Setting("locale_info").OuterXml;
				case "SetLocale":
					SetSetting("locale_info", "locale", r["locale"], "secondary_locale", r["secondary_locale"], "encoding", r["encoding"]);
					return "";
				case "SetTimezone":
					m_project.Net["timezone"] = r["Timezone"];
					return "";
				case "GetWebServiceInfo":
					return Setting("webservice_info") != null ? Setting("webservice_info").OuterXml : "";
				case "SetWebServiceInfo":
					SetSetting("webservice_info", "username", r["username"], "password", r["password"], "account", r["account"]);
					return "";
				case "GetSSLOnly":
					return string.Format("<sslonly>{0}</sslonly>", Setting("sslonly") != null && Project.Bool(Setting("sslonly").InnerText));
				case "SetSSLOnly":
					m_project.Set(m_project["settings"], "sslonly", r.Bool("sslonly"));
					return "";
				case "GetScanSchedule":
					return Setting("xml") != null ? Setting("xml").OuterXml : "";
				case "SetScanSchedule":
					if (r.Xml("xml") != null)
					{
						m_project.Replace(m_project["settings"], r.Xml("xml"));
					}
					return "";

				// Project
				case "New":
					m_project.New();
					return "";
				case "Upload":
					return m_project.Doc.DocumentElement.OuterXml;
				case "Download":
					if (r.Param("project") != null)
					{
						m_project.Download(r.Param("project"));
					}
					return "";

				// Items
				case "GetItems":
					return m_project["systemitems"].OuterXml;
				case "GetItem":
					// The item alone: each of its subitems comes with its own OnItemAdded.
					XmlElement item = m_project.FindItem(r.Int("iditem"));
					Announce(r.Int("iditem"));
					XmlNode copy = item != null ? item.CloneNode(true) : null;
					if (copy != null && copy["subitems"] != null)
					{
						copy.RemoveChild(copy["subitems"]);
					}
					return copy != null ? copy.OuterXml : "";
				case "AddItem":
					return AddItem(r);
				case "AddItems":
					return AddItems(r);
				case "EditItemName":
					return EditItem(r, "name", r["name"]);
				case "EditItemData":
					XmlElement data = r.Xml("data");
					return EditItem(r, "itemdata", (data != null && data.Name != "itemdata") ? data["itemdata"] : data);
				case "EditDeviceData":
					return EditItem(r, "devicedata", r.Xml("data"));
				case "MoveItem":
					return MoveItem(r);
				case "RemoveItem":
					return RemoveItem(r);
				case "GetUUIDToDeviceIdMap":
					return GetUUIDToDeviceIdMap();
				case "SendToDevice":
				case "SendToDeviceAsync":
					Sent(r.Int("iddevice"), r["data"]);
					return DeviceCommand(r.Int("iddevice"), r["data"], r.Async);
				case "ExecuteCommand":
					foreach (XmlElement code in Event(r.Int("iddevice"), r.Int("idevent")).SelectNodes(".//codeitem[type='1']"))
					{
						Sent(Project.Int(code["device"]), code["cmdcond"].InnerXml);
					}
					return "";
				case "IdentifyDevice":
					return Identify(r.Int("iddevice"), r.Int("idbinding"));
				case "CancelIdentify":
					m_identified.Clear();
					return "";
				case "UpdateProjectC4i":
					return UpdateProjectC4i(r["name"], r["c4i"]);
				case "GetDataFromVault":
					// The stand-in's vault holds nothing (no licence or service address): an empty value.
					return "<value></value>";
				case "GetNetworkConnections":
					return NetworkConnections();
				case "GetPhysicalDevices":
					return "<physicaldevices>" + string.Concat(m_physicalDevices.Values) + "</physicaldevices>";

				// Bindings
				case "AddBinding":
					return AddBinding(r);
				case "RemoveBinding":
					return RemoveBinding(r);
				case "GetBindingsByDevice":
					return GetBindings(r.Int("iddevice"), null, -1, false);
				case "GetBindingsByClass":
					return GetBindings(-1, r["class"], -1, r.Bool("isprovider"));
				case "GetBindingsByType":
					return GetBindings(-1, null, r.Int("type"), r.Bool("isprovider"));
				case "AddNetworkBinding":
					return AddNetworkBinding(r);
				case "RemoveNetworkBinding":
					return RemoveNetworkBinding(r.Int("iddevice"), r.Int("networkbindingid"), true);
				case "GetNetworkBinding":
					return List("networkbindings", m_project["networkbindings"].SelectNodes(string.Format("networkbinding[deviceid='{0}' and networkbindingid='{1}']", r.Int("iddevice"), r.Int("idbinding"))));
				case "GetNetworkBindingsByDevice":
					return List("networkbindings", m_project["networkbindings"].SelectNodes(string.Format("networkbinding[deviceid='{0}']", r.Int("iddevice"))));
				case "GetNetworkBindings":
					// A binding to a device's uuid (type 1) is on the IP network (2) too.
					return List("networkbindings", m_project["networkbindings"].SelectNodes(string.Format("networkbinding[addresstype='{0}' or ({0}=2 and addresstype='1')]", r.Int("type"))));

				// Code items
				case "GetCodeItems":
					return Event(r.Int("iddevice"), r.Int("idevent")).OuterXml;
				case "GetAllCodeItems":
					return m_project["events"].OuterXml;
				case "AddCodeItem":
					return AddCodeItem(r);
				case "MoveCodeItem":
					return MoveCodeItem(r);
				case "RemoveCodeItem":
					return RemoveCodeItem(r);
			}
			string answer = DispatchData(r);
			if (answer == null)
			{
				Console.WriteLine("Unknown request: {0}", r.Name);
				answer = "";
			}
			return answer;
		}

		private string Login(Request r)
		{
			// A controller with no users yet lets anyone in; otherwise login and password hash must match.
			XmlNodeList users = m_project["acls"].SelectNodes("user");
			bool known = users.Count == 0;
			foreach (XmlElement user in users)
			{
				known |= user["login"].InnerText == r["UserName"] && user["password"].InnerText == r["UserPassword"];
			}
			uint session = known ? (uint)new Random().Next(1, int.MaxValue) : 0;
			return string.Format("<session_id>{0}</session_id>", session);
		}

		private XmlElement Setting(string name)
		{
			return m_project["settings"][name];
		}

		private void SetSetting(string name, params string[] values)
		{
			XmlElement setting = m_project.Element(name);
			for (int ix = 0; ix < values.Length; ix += 2)
			{
				m_project.Add(setting, values[ix], values[ix + 1]);
			}
			m_project.Replace(m_project["settings"], setting);
		}

		private string List(string name, XmlNodeList nodes)
		{
			XmlElement list = m_project.Element(name);
			foreach (XmlNode node in nodes)
			{
				list.AppendChild(node.CloneNode(true));
			}
			return list.OuterXml;
		}

		/// <summary>
		/// Keeps what was sent to a device: the stand-in commands none, it shows it on the console.
		/// </summary>
		private void Sent(int deviceID, string data)
		{
			m_project.LastData[deviceID] = data;
			XmlElement device = m_project.FindItem(deviceID);
			string line = string.Format("To device {0} ({1}): {2}", deviceID, device != null ? device["name"].InnerText : "?", data);
			Console.WriteLine(line);
			m_project.Diagnostics(4, line);
		}
	}
}
