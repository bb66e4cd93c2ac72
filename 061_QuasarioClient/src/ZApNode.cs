/*
 * Holds what is known about one ZAP node so a property grid can show it: its network end point,
 * its ZigBee identifiers, its mesh status and its counters. Values come from an XML report, which
 * the internal constructor behind FromXml reads field by field. They can also come from a bare
 * EUID or a NetworkBinding, which fill only one or two fields and leave the rest at their
 * defaults. The Device link is set later through the internal setter. Once that link exists,
 * ToString shows the room and device name instead of the EUID.
 */
using System;
using System.Net;
using System.Xml;
using System.ComponentModel;

using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
	public class ZapNode
	{
		private string m_xmlVersion = "";
		private int m_classId = 0;
		private int m_trackingLevel = 0;
		/// <summary>
		/// Stays IPAddress.None with port 0 when no address could be read.
		/// </summary>
		private IPEndPoint m_endPoint = new IPEndPoint(IPAddress.None, 0);
		private ZigBeeLongId m_euid = new ZigBeeLongId();
		private ZigBeeLongId m_xPanId = new ZigBeeLongId();
		/// <summary>
		/// -1 marks a PAN ID or channel that was never reported; PanId then formats it as
		/// 0xffffffff.
		/// </summary>
		private int m_panId = -1;
		private int m_channel = -1;
		private Device m_device = null;
		private int m_status = 0;
		private bool m_isCoordinator = false;
		private int m_radioTxPower = 0;
		private DateTime m_timeStarted = DateTime.MinValue;
		private int m_rolloverCount = 0;
		private int m_noBufferCount = 0;

		/// <summary>
		/// Hidden from the property grid. ZServer.ParseZapsXml sets it when the ZAP's address
		/// matches the local server or a connection.
		/// </summary>
		[Browsable(false)]
		public Device Device
		{
			get { return m_device; }
			internal set { m_device = value; }
		}

		[Browsable(true)]
		[DisplayName("IP Address")]
		[Category("ZAP Info")]
		[Description("The IP address and port for the ZAP.")]
		public IPEndPoint EndPoint
		{
			get { return m_endPoint; }
		}

		[Browsable(true)]
		[DisplayName("EUID")]
		[Category("ZigBee Info")]
		[Description("The unique ZigBee address for this ZAP.")]
		public ZigBeeLongId Euid
		{
			get { return m_euid; }
		}

		[Browsable(true)]
		[DisplayName("Extended PAN ID")]
		[Category("ZigBee Info")]
		[Description("The extended PAN identifier for the mesh that this ZAP is participating in.")]
		public ZigBeeLongId XPanId
		{
			get { return m_xPanId; }
		}

		[Browsable(true)]
		[DisplayName("Short PAN ID")]
		[Category("ZigBee Info")]
		[Description("The short PAN identifier for the mesh that this ZAP is participating in.")]
		public string PanId
		{
			// Formats as at least four lowercase hex digits, so 6699 becomes 0x1a2b; the unset -1
			// default shows as 0xffffffff.
			get { return String.Format("0x{0:x4}", m_panId); }
		}

		[Browsable(true)]
		[DisplayName("Channel")]
		[Category("ZigBee Info")]
		[Description("The ZigBee channel that this ZAP is currently using.")]
		public int Channel
		{
			get { return m_channel; }
		}

		[Browsable(true)]
		[DisplayName("Status")]
		[Category("ZAP Info")]
		[Description("Whether or not the ZAP is joined to the mesh.")]
		public string Status
		{
			get 
			{ 
				// Only a reported status of exactly 1 counts as up; 0, a missing status_ or any
				// other value reads as down.
				if (m_status == 1)
				{
					return "Mesh Up";
				}
				return "Mesh Down";
			}
		}

		[Browsable(true)]
		[DisplayName("Coordinator")]
		[Category("ZAP Info")]
		[Description("True if this ZAP is the coordinator for the mesh.")]
		public bool IsCoordinator
		{
			get { return m_isCoordinator; }
		}

		[Browsable(false)]
		[DisplayName("Radio Tx Power")]
		[Category("ZigBee Info")]
		[Description("")]
		public int RadioTxPower
		{
			get { return m_radioTxPower; }
		}

		[Browsable(true)]
		[DisplayName("Time Started")]
		[Category("ZAP Info")]
		[Description("The time when the ZAP was started.")]
		public DateTime TimeStarted
		{
			get { return m_timeStarted; }
		}

		[Browsable(true)]
		[DisplayName("Restarts")]
		[Category("ZAP Info")]
		[Description("The number of times that the ZAP has restarted.")]
		public int RolloverCount
		{
			get { return m_rolloverCount; }
		}

		[Browsable(true)]
		[DisplayName("No Buffers")]
		[Category("ZAP Info")]
		[Description("The number of times the ZAP has run out of buffers.")]
		public int NoBufferCount
		{
			get { return m_noBufferCount; }
		}

		public ZapNode(ZigBeeLongId euid)
		{
			m_euid = euid;
		}

		/// <summary>
		/// Uses the binding's address only when it parses as an IP address, always with port 0;
		/// otherwise the end point stays IPAddress.None. The device is null when the binding's
		/// device is not a Device.
		/// </summary>
		public ZapNode(NetworkBinding binding)
		{
			m_device = binding.Device as Device;
			IPAddress address;
			if (IPAddress.TryParse(binding.Address, out address))
			{
				m_endPoint = new IPEndPoint(address, 0);
			}
		}

		/// <summary>
		/// Every attribute and child element is optional. A missing one keeps the field default,
		/// but a present one that fails int.TryParse sets the field to 0, so unparsable panid_ or
		/// channel_ text gives 0 rather than -1.
		/// </summary>
		internal ZapNode(XmlNode node)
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
			XmlNode ipNode = node.SelectSingleNode("ip_");
			XmlNode portNode = node.SelectSingleNode("port_");
			long ip = 0;
			if (ipNode != null)
			{
				long.TryParse(ipNode.InnerText, out ip);
			}
			int port = 0;
			if (portNode != null)
			{
				int.TryParse(portNode.InnerText, out port);
			}
			byte[] tmpIp = new IPAddress(ip).GetAddressBytes();
			byte[] ipbytes = new byte[] { tmpIp[3], tmpIp[2], tmpIp[1], tmpIp[0] };
			m_endPoint = new IPEndPoint(new IPAddress(ipbytes), port);

			XmlNode tmpNode = node.SelectSingleNode("id_");
			if (tmpNode != null)
			{
				m_euid = ZigBeeLongId.FromXml(tmpNode);
			}

			tmpNode = node.SelectSingleNode("xpanid_");
			if (tmpNode != null)
			{
				m_xPanId = ZigBeeLongId.FromXml(tmpNode);
			}

			tmpNode = node.SelectSingleNode("panid_");
			if (tmpNode != null)
			{
				int.TryParse(tmpNode.InnerText, out m_panId);
			}

			tmpNode = node.SelectSingleNode("channel_");
			if (tmpNode != null)
			{
				int.TryParse(tmpNode.InnerText, out m_channel);
			}

			tmpNode = node.SelectSingleNode("status_");
			if (tmpNode != null)
			{
				int.TryParse(tmpNode.InnerText, out m_status);
			}

			tmpNode = node.SelectSingleNode("is_coordinator_");
			if (tmpNode != null)
			{
				// Only the exact text 1 sets the flag; any other text clears it.
				m_isCoordinator = (tmpNode.InnerText == "1");
			}

			tmpNode = node.SelectSingleNode("radio_tx_power_");
			if (tmpNode != null)
			{
				int.TryParse(tmpNode.InnerText, out m_radioTxPower);
			}

			tmpNode = node.SelectSingleNode("time_started_");
			if (tmpNode != null)
			{
				double secondsSince1970 = 0;
				if (double.TryParse(tmpNode.InnerText, out secondsSince1970))
				{
					// Adds the reported seconds to ZigBeeNode.UNIX_EPOCH and converts the result
					// to local time; text that does not parse as a double leaves
					// DateTime.MinValue.
					m_timeStarted = ZigBeeNode.UNIX_EPOCH.AddSeconds(secondsSince1970).ToLocalTime();
				}
			}

			tmpNode = node.SelectSingleNode("rollover_count_");
			if (tmpNode != null)
			{
				int.TryParse(tmpNode.InnerText, out m_rolloverCount);
			}

			tmpNode = node.SelectSingleNode("no_buffer_count_");
			if (tmpNode != null)
			{
				int.TryParse(tmpNode.InnerText, out m_noBufferCount);
			}
		}

		public static ZapNode FromXml(XmlNode node)
		{
			return new ZapNode(node);
		}

		public override string ToString()
		{
			// A linked device shows as room -> device name; without one the EUID string is used.
			if (m_device != null)
			{
				return m_device.Room.Name + " -> " + m_device.Name;
			}

			return m_euid.ToString();
		}
	}
}
