/*
 * Turns the ZServer's XML reports into objects and keeps them per server device. ZServerInfo and
 * ZigBeeMeshInfo each read one report through an internal constructor behind FromXml. ZServer
 * stores the latest of each and rebuilds its ZAP and ZigBee node lists from item elements. It
 * links ZAPs to a Device by IP address against a connection table, and nodes by EUID against a
 * binding list; the caller supplies both. All four Parse methods take the same lock and ignore a
 * null node, keeping what was parsed before.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System.Net;
using System.Globalization;

using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
	public class ZServerInfo
	{
		private string m_xmlVersion = "";
		private int m_classId = 0;
		private int m_trackingLevel = 0;
		/// <summary>
		/// Kept as is when no version_ element exists below the report.
		/// </summary>
		private string m_version = "unknown";
		private Device m_device = null;
		private DateTime m_timeStarted = DateTime.MinValue;

		public Device Device {
			get { return m_device; }
			// ZServer.ParseZServerXml sets it to the owning server's device, and ParseZapsXml then
			// gives that device to loopback ZAPs.
			set { m_device = value; }
		}

		public string Version
		{
			get { return m_version; }
		}

		public DateTime TimeStarted
		{
			get { return m_timeStarted; }
		}

		internal ZServerInfo()
		{
		}

		internal ZServerInfo(XmlNode node)
		{
			XmlAttribute attr = node.Attributes["class_id"];
			if (attr != null)
			{
				int.TryParse(attr.Value, out m_classId);
			}
			attr = node.Attributes["tracking_level"];
			if (attr != null)
			{
				int.TryParse(attr.Value, out m_trackingLevel);
			}
			attr = node.Attributes["version"];
			if (attr != null)
			{
				m_xmlVersion = attr.Value;
			}
			// The leading ".//" searches only below this node, so the first version_ within this
			// report wins.
			XmlNode versionNode = node.SelectSingleNode(".//version_");
			if (versionNode != null)
			{
				m_version = versionNode.InnerText;
			}

			// Same search below this node as for version_.
			XmlNode timeNode = node.SelectSingleNode(".//time_started_");
			if (timeNode != null)
			{
				double secondsSince1970 = 0;
				if (double.TryParse(timeNode.InnerText, out secondsSince1970))
				{
					m_timeStarted = ZigBeeNode.UNIX_EPOCH.AddSeconds(secondsSince1970).ToLocalTime();
				}
			}
		}

		public static ZServerInfo FromXml(XmlNode node)
		{
			return new ZServerInfo(node);
		}

		public override string ToString()
		{
			return "ZServer v." + Version;
		}
	}

	public class ZigBeeMeshInfo
	{
		private string m_xmlVersion = "";
		private int m_classId = 0;
		private int m_trackingLevel = 0;
		private int m_status = 0;
		private ZigBeeLongId m_xPanId = new ZigBeeLongId();
		/// <summary>
		/// Unlike ZapNode, the PAN ID and channel default to 0, so an unreported PAN ID shows as
		/// 0x0000.
		/// </summary>
		private int m_panId = 0;
		private int m_channel = 0;

		/// <summary>
		/// Returns the status of the ZigBee mesh.
		/// </summary>
		public int Status
		{
			get
			{
				return m_status;
			}
		}

		/// <summary>
		/// Returns the extended PAN identifier of the ZigBee mesh.
		/// </summary>
		public ZigBeeLongId XPanId
		{
			get
			{
				return m_xPanId;
			}
		}

		/// <summary>
		/// Returns the normal PAN identifier of the ZigBee mesh.
		/// </summary>
		public string PanId
		{
			get
			{
				return String.Format("0x{0:x4}", m_panId);
			}
		}

		/// <summary>
		/// Returns the radio channel that the mesh is using.
		/// </summary>
		public int Channel
		{
			get
			{
				return m_channel;
			}
		}

		internal ZigBeeMeshInfo()
		{
		}

		/// <summary>
		/// Reads status_, xpanid_, panid_ and channel_ as direct children only; a present value
		/// that fails int.TryParse becomes 0.
		/// </summary>
		internal ZigBeeMeshInfo(XmlNode node)
		{
			XmlAttribute attr = node.Attributes["class_id"];
			if (attr != null)
			{
				int.TryParse(attr.Value, out m_classId);
			}
			attr = node.Attributes["tracking_level"];
			if (attr != null)
			{
				int.TryParse(attr.Value, out m_trackingLevel);
			}
			attr = node.Attributes["version"];
			if (attr != null)
			{
				m_xmlVersion = attr.Value;
			}

			XmlNode dataNode = node.SelectSingleNode("status_");
			if (dataNode != null)
			{
				int.TryParse(dataNode.InnerText, out m_status);
			}

			dataNode = node.SelectSingleNode("xpanid_");
			if (dataNode != null)
			{
				m_xPanId = ZigBeeLongId.FromXml(dataNode);
			}

			dataNode = node.SelectSingleNode("panid_");
			if (dataNode != null)
			{
				int.TryParse(dataNode.InnerText, out m_panId);
			}

			dataNode = node.SelectSingleNode("channel_");
			if (dataNode != null)
			{
				int.TryParse(dataNode.InnerText, out m_channel);
			}
		}

		public static ZigBeeMeshInfo FromXml(XmlNode node)
		{
			return new ZigBeeMeshInfo(node);
		}

		public override string ToString()
		{
			// Shows the mesh by its extended PAN ID.
			return this.XPanId.ToString();
		}
	}

	public class ZServer
	{
		private Device m_device = null;
		private ZServerInfo m_info = null;
		private ZigBeeMeshInfo m_meshInfo = null;
		private List<ZapNode> m_zaps = new List<ZapNode>();

		private List<ZigBeeNode> m_nodes = new List<ZigBeeNode>();

		/// <summary>
		/// Raw report payloads kept for ZigBeeManager.GetSnapshot. The notification handler sets
		/// them; the Parse methods do not.
		/// </summary>
		private string m_lastZServerInfoXml = "";
		private string m_lastMeshInfoXml = "";
		private string m_lastZapsXml = "";
		private string m_lastZigbeeNodesXml = "";

		/// <summary>
		/// Keeps the Parse methods from running at the same time. The Zaps and Nodes getters return
		/// the same list objects that parsing clears and refills, not copies.
		/// </summary>
		private object m_locker = new object();

		public Device Device
		{
			get { return m_device; }
			set { m_device = value; }
		}

		public ZServerInfo Info
		{
			get { return m_info; }
			set { m_info = value; }
		}

		public ZigBeeMeshInfo MeshInfo
		{
			get { return m_meshInfo; }
			set { m_meshInfo = value; }
		}

		public List<ZapNode> Zaps
		{
			get { return m_zaps; }
		}

		public List<ZigBeeNode> Nodes
		{
			get { return m_nodes; }
		}

		public string LastZServerInfoXml
		{
			get { return m_lastZServerInfoXml; }
			set { m_lastZServerInfoXml = value; }
		}

		public string LastMeshInfoXml
		{
			get { return m_lastMeshInfoXml; }
			set { m_lastMeshInfoXml = value; }
		}

		public string LastZapsXml
		{
			get { return m_lastZapsXml; }
			set { m_lastZapsXml = value; }
		}

		public string LastZigbeeNodesXml
		{
			get { return m_lastZigbeeNodesXml; }
			set { m_lastZigbeeNodesXml = value; }
		}

		public ZServer(Device device)
		{
			this.m_device = device;
		}

		/// <summary>
		/// Replaces the server info with a new object and gives it this server's device; a null
		/// node keeps the old info.
		/// </summary>
		internal void ParseZServerXml(XmlNode node)
		{
			lock (m_locker)
			{
				if (node != null)
				{
					m_info = ZServerInfo.FromXml(node);
					m_info.Device = m_device;
				}
			}
		}

		internal void ParseMeshXml(XmlNode node)
		{
			lock (m_locker)
			{
				if (node != null)
				{
					m_meshInfo = ZigBeeMeshInfo.FromXml(node);
				}
			}
		}

		internal void ParseZapsXml(XmlNode zapsNode, Hashtable connections)
		{
			lock (m_locker)
			{
				if (zapsNode != null)
				{
					// The list is rebuilt from scratch, so a zaps element with no item children
					// leaves it empty, and every ZAP starts with no device.
					m_zaps.Clear();

					XmlNodeList nodes = zapsNode.SelectNodes("item");
					foreach (XmlNode node in nodes)
					{
						m_zaps.Add(ZapNode.FromXml(node));
					}

					// Hook up connections
					foreach (ZapNode layer3 in m_zaps)
					{
						// A loopback ZAP gets the server's own device, but only once
						// ParseZServerXml has set m_info. Until then it goes through the
						// connection search like any other ZAP.
						if (IPAddress.IsLoopback(layer3.EndPoint.Address) && m_info != null)
						{
							layer3.Device = m_info.Device; // Localhost
						}
						else
						{
							// Takes the first connection, in Hashtable enumeration order, that
							// meets all of these: its address parses as an IP equal to the ZAP's,
							// it has a device, and its driver implements IZServerDriver. When the
							// device's own driver does not, the driver of a proxy's protocol
							// device is tried instead. A ZAP with no such connection keeps a null
							// device.
							foreach (Connection conn in connections.Values)
							{
								bool found = false;
								IPAddress dstIp = IPAddress.None;
								if (IPAddress.TryParse(conn.Address, out dstIp))
								{
									if (dstIp.Equals(layer3.EndPoint.Address) && conn.Device != null)
									{
										IZServerDriver driver = conn.Device.Driver as IZServerDriver;
										if (driver == null)
										{
											ProxyDevice proxy = conn.Device as ProxyDevice;
											ProtocolDevice proDevice = proxy != null ? proxy.ProtocolDevice : null;
											if (proDevice != null)
											{
												driver = proDevice.Driver as IZServerDriver;
											}
										}
										if (driver != null)
										{
											layer3.Device = conn.Device;
											found = true;
										}
									}
								}

								if (found)
								{
									break;
								}
							}
						}
					}
				}
			}
		}

		internal void ParseZigBeeNodesXml(XmlNode znodesNode, ArrayList bindings)
		{
			lock (m_locker)
			{
				if (znodesNode != null)
				{
					// Rebuilt from scratch like the ZAP list, so every node starts unlinked.
					m_nodes.Clear();

					XmlNodeList nodes = znodesNode.SelectNodes("item");
					foreach (XmlNode node in nodes)
					{
						m_nodes.Add(ZigBeeNode.FromXml(node));
					}

					// Hook up connections
					foreach (ZigBeeNode zbNode in m_nodes)
					{
						foreach (NetworkBinding bind in bindings)
						{
							ulong bindaddr = 0;
							// Binding addresses are read as plain hex with no 0x prefix, so
							// 00124B0001A2B3C4 matches a node whose Euid.Addr is
							// 0x00124B0001A2B3C4. Addresses that do not parse are skipped, and the
							// first match wins.
							if (ulong.TryParse(bind.Address, NumberStyles.HexNumber, CultureInfo.CurrentCulture.NumberFormat, out bindaddr))
							{
								if (bindaddr == zbNode.Euid.Addr)
								{
									// The device is null when the binding's device is not a
									// Device.
									zbNode.Device = bind.Device as Device;
									break;
								}
							}
						}
					}
				}
			}
		}
	}
}
