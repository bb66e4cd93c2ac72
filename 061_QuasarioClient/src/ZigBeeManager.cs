/*
 * Runs a chained refresh of ZigBee state from the controller and passes the results on as events.
 * RefreshConnectionInfo must run first. It builds one ZServer per controller device whose ZServer
 * driver reports Running, and reloads the connection table and ZigBee bindings used for linking.
 * RefreshNodes then asks the first server for its info. Each notification for the server at
 * m_currentZServer stores the raw payload, parses it, raises its event and requests the next
 * report: info, then mesh, ZAPs and nodes, then the next server's info. GetSnapshot and
 * ApplySnapshot save and replay the stored payloads.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Reflection;

using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
	public class ZigBeeManager : IDisposable
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger( MethodBase.GetCurrentMethod( ).DeclaringType );

		#region Events

		public delegate void MeshStatusChangedHandler(ZServer zServer, ZigBeeMeshInfo meshInfo);
		public event MeshStatusChangedHandler MeshStatusChanged;

		public delegate void ZServerChangedHandler(ZServer zServer, ZServerInfo zServerInfo);
		public event ZServerChangedHandler ZServerChanged;

		public delegate void ZapsChangedHandler(ZServer zServer, List<ZapNode> nodes);
		public event ZapsChangedHandler ZapsChanged;

		public delegate void NodesChangedHandler(ZServer zServer, List<ZigBeeNode> nodes);
		public event NodesChangedHandler NodesChanged;

		public delegate void MiniAppNodeAddedHandler(string euid, string deviceType);
		public event MiniAppNodeAddedHandler MiniAppNodeAdded;

		#endregion Events

		/// <summary>
		/// Replaced wholesale by RefreshConnectionInfo; handed to ZServer to link nodes by EUID and
		/// ZAPs by IP.
		/// </summary>
		private ArrayList m_bindings = new ArrayList();
		private Hashtable m_connections = new Hashtable();

		public ArrayList Bindings
		{
			get { return m_bindings; }
		}

		public Hashtable Connections
		{
			get { return m_connections; }
		}

		public void RefreshConnectionInfo()
		{
			// Clearing drops every previously parsed ZServer together with its stored XML.
			m_zServers.Clear();
			List<Device> devices = C4System.Instance.ItemManager.GetAllControllerDevices( );
			foreach (Device dev in devices)
			{
				IZServerDriver driver = dev.Driver as IZServerDriver;
				if (driver != null)
				{
					if (driver.ZServerUserState == "Running")
					{
						bool isZServer = false;
						foreach (ZServer server in m_zServers)
						{
							// Skips a device whose driver's DeviceID matches a server already
							// added in this pass.
							if (server.Device.ID == driver.DeviceID)
							{
								isZServer = true;
								break;
							}
						}

						if (isZServer == false)
						{
							m_zServers.Add(new ZServer(dev));
						}
					}
				}
			}
			m_connections = C4System.Instance.BindingManager.GetNetworkConnections();
			m_bindings = C4System.Instance.BindingManager.GetNetworkBindings(AddressType.ZIGBEE);
		}

		private List<ZServer> m_zServers = new List<ZServer>();
		public List<ZServer> ZServers
		{
			get
			{
				return m_zServers;
			}
		}

		/// <summary>
		/// Returns -1 when no server has that device ID.
		/// </summary>
		private int FindZServerIndex(int deviceId)
		{
			for (int i = 0; i < m_zServers.Count; i++)
			{
				if (m_zServers[i].Device.ID == deviceId)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// A refresh counts as running while the finish time is earlier than the start time. Both
		/// start at MinValue, so the first RefreshNodes is never blocked.
		/// </summary>
		private DateTime m_lastRefreshStarted = DateTime.MinValue;
		private DateTime m_lastRefreshFinished = DateTime.MinValue;

		public ZigBeeManager()
		{
			// The handler stays attached until Dispose. Removing a new delegate for the same
			// method and instance detaches it, because delegates compare by target and method.
			C4System.Instance.Controller.ControllerNotification += new ControllerNotificationEventHandler(OnControllerNotification);
		}

		public void Dispose()
		{
			C4System.Instance.Controller.ControllerNotification -= new ControllerNotificationEventHandler(OnControllerNotification);
		}

		/// <summary>
		/// Index of the server whose reports the chain is fetching; only notifications for this
		/// index request the next report.
		/// </summary>
		private int m_currentZServer = 0;
		private void OnControllerNotification(string name, string xml)
		{
			int id = -1;
			if (name == "OnZigbeeZserverChanged")
			{
				XmlDocument xd = XmlConvert.CreateDocument(xml);
				if (xd != null)
				{
					XmlNode node = xd.SelectSingleNode("//c4soap/param[@name = 'id']");
					// A missing or unparsable id leaves the index at 0, the first server. An id
					// that matches no server gives -1, and the notification is ignored; the other
					// handlers below do the same.
					int zserverIndex = 0;
					if (node != null)
					{
						if (int.TryParse(node.InnerText, out id))
						{
							zserverIndex = FindZServerIndex(id);
						}
					}
					if (zserverIndex >= 0 && zserverIndex < m_zServers.Count)
					{
						node = xd.SelectSingleNode("//c4soap/param[@name = 'zserver']");
						if (node != null)
						{
							// The raw payload is stored before parsing so GetSnapshot can
							// reproduce it.
							m_zServers[zserverIndex].LastZServerInfoXml = node.InnerText;

							// The notification document is reused: LoadXml replaces its content
							// with the payload. With no resolver set, no external resources are
							// fetched while loading.
							xd.XmlResolver = null;
							xd.LoadXml(node.InnerText);
							XmlNode zServerInfo = xd.SelectSingleNode("//zserver_info");

							m_zServers[zserverIndex].ParseZServerXml(zServerInfo);

							if (ZServerChanged != null)
							{
								ZServerChanged(m_zServers[zserverIndex], m_zServers[zserverIndex].Info);
							}

							if (zserverIndex == m_currentZServer)
							{
								// Next link in the chain: the info report leads to the mesh report
								// for the same server.
								C4System.Instance.Controller.GetZigBeeMeshInfo(m_zServers[m_currentZServer].Device.ID);
							}
						}
					}
				}
			}
			else if (name == "OnZigbeeMeshChanged")
			{
				XmlDocument xd = XmlConvert.CreateDocument(xml);
				if (xd != null)
				{
					XmlNode node = xd.SelectSingleNode("//c4soap/param[@name = 'id']");
					int zServerIndex = 0;
					if (node != null)
					{
						if (int.TryParse(node.InnerText, out id))
						{
							zServerIndex = FindZServerIndex(id);
						}
					}

					if (zServerIndex >= 0 && zServerIndex < m_zServers.Count)
					{
						node = xd.SelectSingleNode("//c4soap/param[@name = 'mesh']");
						if (node != null)
						{
							m_zServers[zServerIndex].LastMeshInfoXml = node.InnerText;

							xd.XmlResolver = null;
							xd.LoadXml(node.InnerText);
							XmlNode meshInfo = xd.SelectSingleNode("//mesh_info");

							m_zServers[zServerIndex].ParseMeshXml(meshInfo);

							if (MeshStatusChanged != null)
							{
								MeshStatusChanged(m_zServers[zServerIndex], m_zServers[zServerIndex].MeshInfo);
							}

							if (zServerIndex == m_currentZServer)
							{
								// The mesh report leads to the ZAP list.
								C4System.Instance.Controller.GetZigBeeZaps(m_zServers[m_currentZServer].Device.ID);
							}
						}
					}
				}
			}
			else if (name == "OnZigbeeZapsChanged")
			{
				XmlDocument xd = XmlConvert.CreateDocument(xml);
				if (xd != null)
				{
					XmlNode node = xd.SelectSingleNode("//c4soap/param[@name = 'id']");
					int zServerIndex = 0;
					if (node != null)
					{
						if (int.TryParse(node.InnerText, out id))
						{
							zServerIndex = FindZServerIndex(id);
						}
					}

					if (zServerIndex >= 0 && zServerIndex < m_zServers.Count)
					{
						node = xd.SelectSingleNode("//c4soap/param[@name = 'zaps']");
						if (node != null)
						{
							m_zServers[zServerIndex].LastZapsXml = node.InnerText;

							xd.XmlResolver = null;
							xd.LoadXml(node.InnerText);
							XmlNode zaps = xd.SelectSingleNode("//zaps");

							// Links ZAPs using the connection table from the last
							// RefreshConnectionInfo.
							m_zServers[zServerIndex].ParseZapsXml(zaps, m_connections);

							if (ZapsChanged != null)
							{
								ZapsChanged(m_zServers[zServerIndex], m_zServers[zServerIndex].Zaps);
							}

							if (zServerIndex == m_currentZServer)
							{
								// The ZAP list leads to the node list.
								C4System.Instance.Controller.GetAllZigBeeNodes(m_zServers[m_currentZServer].Device.ID);
							}
						}
					}
				}
			}
			else if (name == "OnZigbeeNodesChanged")
			{
				XmlDocument xd = XmlConvert.CreateDocument(xml);
				if (xd != null)
				{
					XmlNode node = xd.SelectSingleNode("//c4soap/param[@name = 'id']");
					int zServerIndex = 0;
					if (node != null)
					{
						if (int.TryParse(node.InnerText, out id))
						{
							zServerIndex = FindZServerIndex(id);
						}
					}

					if (zServerIndex >= 0 && zServerIndex < m_zServers.Count)
					{
						node = xd.SelectSingleNode("//c4soap/param[@name = 'znodes']");
						if (node != null)
						{
							m_zServers[zServerIndex].LastZigbeeNodesXml = node.InnerText;

							xd.XmlResolver = null;
							xd.LoadXml(node.InnerText);
							XmlNode znodes = xd.SelectSingleNode("//znodes");

							m_zServers[zServerIndex].ParseZigBeeNodesXml(znodes, m_bindings);

							if (NodesChanged != null)
							{
								NodesChanged(m_zServers[zServerIndex], m_zServers[zServerIndex].Nodes);
							}

							if (zServerIndex == m_currentZServer)
							{
								// The node list finishes this server, so the chain moves on to the
								// next one. With three servers, index 0 goes to 1 and 1 goes to 2.
								// After index 2 the finish time is recorded and the chain stops.
								if (m_currentZServer < m_zServers.Count - 1)
								{
									C4System.Instance.Controller.GetZigBeeZserverInfo(m_zServers[++m_currentZServer].Device.ID);
								}
								else
								{
									m_lastRefreshFinished = DateTime.Now;
								}
							}
						}
					}
				}
			}
			else if (name == "OnMiniAppNodeAdded")
			{
				XmlDocument xd = XmlConvert.CreateDocument(xml);
				if (xd != null)
				{
					string euid = "";
					string deviceType = "";

					XmlNode node = xd.SelectSingleNode("//c4soap/param[@name = 'euid']");
					if (node != null)
					{
						euid = node.InnerText;
					}

					node = xd.SelectSingleNode("//c4soap/param[@name = 'type']");
					if (node != null)
					{
						deviceType = node.InnerText;
					}

					// The event fires only with a non-empty EUID; the device type may be empty.
					if (string.IsNullOrEmpty(euid) == false)
					{
						if (MiniAppNodeAdded != null)
						{
							MiniAppNodeAdded(euid, deviceType);
						}
					}
				}
			}
		}

		public void RefreshNodes()
		{
			// A refresh that is still running blocks a new one for one minute from its start. A
			// call 30 seconds in returns at once. After 61 seconds, the chain restarts from the
			// first server even though the old run never finished.
			if (m_lastRefreshFinished.Subtract(m_lastRefreshStarted) < TimeSpan.Zero)
			{
				if (DateTime.Now.Subtract(m_lastRefreshStarted) < new TimeSpan(0, 1, 0))
				{
					return;
				}
			}

			// With no servers, nothing is requested and the start time stays unchanged.
			if (m_zServers.Count > 0)
			{
				m_lastRefreshStarted = DateTime.Now;
				m_currentZServer = 0;
				C4System.Instance.Controller.GetZigBeeZserverInfo(m_zServers[m_currentZServer].Device.ID); // Kick off the chain
			}
		}

		public string GetSnapshot()
		{
			XmlDocument xd = new XmlDocument();
			XmlNode xnSnapshot = xd.CreateElement("snapshot");

			foreach (ZServer server in m_zServers)
			{
				XmlNode nodeServer = xd.CreateElement("zserver");

				XmlAttribute attr = xd.CreateAttribute("name");
				attr.Value = server.Device.Room.Name + " -- " + server.Device.Name;
				nodeServer.Attributes.Append(attr);

				attr = xd.CreateAttribute("id");
				attr.Value = server.Device.ID.ToString();
				nodeServer.Attributes.Append(attr);

				// Concatenates the four stored payloads as child markup; setting InnerXml parses
				// them, and if all four are empty the element stays empty.
				nodeServer.InnerXml = server.LastZServerInfoXml + server.LastMeshInfoXml + server.LastZapsXml + server.LastZigbeeNodesXml;

				xnSnapshot.AppendChild(nodeServer);
			}

			// The snapshot element is never appended to the document, but OuterXml of the detached
			// element still returns its full markup.
			return xnSnapshot.OuterXml;
		}

		public void ApplySnapshot(string xml)
		{
			XmlDocument xd = XmlConvert.CreateDocument(xml);
			if (xd != null)
			{
				XmlNodeList nodes = xd.SelectNodes("/snapshot/zserver");
				foreach (XmlNode node in nodes)
				{
					int id = 0;
					if (int.TryParse(node.SelectSingleNode("@id").InnerText, out id))
					{
						// Servers missing from the current list are skipped, so a snapshot applies
						// only after RefreshConnectionInfo has listed the same device IDs.
						int index = FindZServerIndex(id);
						if (index < 0)
						{
							continue;
						}
						// Looks for each report as a direct child of zserver. A missing one yields
						// null, and that part keeps its current state. Replaying stores no raw XML
						// and raises no events.
						m_zServers[index].ParseZServerXml(node.SelectSingleNode("zserver_info"));
						m_zServers[index].ParseMeshXml(node.SelectSingleNode("mesh_info"));
						m_zServers[index].ParseZapsXml(node.SelectSingleNode("zaps"), m_connections);
						m_zServers[index].ParseZigBeeNodesXml(node.SelectSingleNode("znodes"), m_bindings);
					}
				}
			}
		}
	}
}
