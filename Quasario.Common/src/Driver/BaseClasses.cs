using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Quasario.Designer.Interfaces;

namespace Quasario.Common.Driver
{
	public delegate void DataFromUIHandler(string xml, XmlAttributeCollection attributes);
	public delegate void AVConnectionsChangedEventHandler();

	/// <summary>
	/// A proxy driver: the device type's commands, conditionals and events (added by the driver or
	/// defined in its .c4i) and handlers for the values the protocol driver reports.
	/// </summary>
	public class ProxyBase : DriverBase
	{
		private Dictionary<string, DataFromUIHandler> m_handlers = new Dictionary<string, DataFromUIHandler>();
		private int m_gettingFromDevice;

		public ProxyBase(string id, string name, string proxyType) : base(id, name, proxyType)
		{
		}

		/// <summary>Raised when the connections are loaded anew, as when the device's driver is edited.</summary>
		public event AVConnectionsChangedEventHandler AVConnectionsChanged;

		protected override void OnLoadConfigData(XmlNode node)
		{
			if (AVConnectionsChanged != null)
			{
				AVConnectionsChanged();
			}
		}

		/// <summary>Calls the handler with the inner XML and attributes of every element named tag the device sends.</summary>
		public void RegisterDeviceDataHandler(string tag, DataFromUIHandler handler)
		{
			m_handlers[tag] = handler;
		}

		/// <summary>True while any device data handler runs (answers are handled on pool threads, several at once), so
		/// setters know not to send the value back.</summary>
		public bool GettingFromDevice
		{
			get { return m_gettingFromDevice > 0; }
		}

		public override void OnDataFromDriver(string xml)
		{
			if (m_handlers.Count == 0)
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			System.Threading.Interlocked.Increment(ref m_gettingFromDevice);
			try
			{
				foreach (XmlElement element in doc.SelectNodes("//*"))
				{
					DataFromUIHandler handler;
					if (m_handlers.TryGetValue(element.Name, out handler))
					{
						handler(element.InnerXml, element.Attributes);
					}
				}
			}
			finally
			{
				System.Threading.Interlocked.Decrement(ref m_gettingFromDevice);
			}
		}

		/// <summary>The consuming connections of a type (any type for ConnectionType.Input).</summary>
		public ArrayList GetInputs(ConnectionType type)
		{
			return GetConnections(true, type);
		}

		public ArrayList GetOutputs(ConnectionType type)
		{
			return GetConnections(false, type);
		}

		private ArrayList GetConnections(bool consumer, ConnectionType type)
		{
			ArrayList list = new ArrayList();
			foreach (DriverConnection connection in Connections)
			{
				if (connection.Consumer == consumer && (connection.Type == type || type == ConnectionType.Input))
				{
					list.Add(connection);
				}
			}
			return list;
		}
	}

	/// <summary>A protocol driver: it talks to a device for the proxy of proxyType.</summary>
	public class ProtocolBase : DriverBase
	{
		public ProtocolBase(string id, string name, string proxyType) : base(id, name, proxyType)
		{
		}

		public void SendSimpleCommandToDriver(string command, params string[] nameValuePairs)
		{
			SendCommandToDriver(command, nameValuePairs);
		}
	}

	/// <summary>
	/// An IR protocol driver: the IR codes it sends, named for the user and kept in the config as
	/// ircodes/ircode (id, name, code).
	/// </summary>
	public class IRProtocolBase : ProtocolBase
	{
		private DriverItemCollection<CommandCode> m_codes = new DriverItemCollection<CommandCode>();

		public IRProtocolBase(string id, string name, string proxyType) : base(id, name, proxyType)
		{
		}

		public DriverItemCollection<CommandCode> CommandCodes
		{
			get { return m_codes; }
		}

		protected override void OnLoadConfigData(XmlNode node)
		{
			foreach (XmlNode item in node.SelectNodes("ircodes/ircode"))
			{
				CommandCode code = m_codes[Convert.ToInt32(Text(item["id"]))];
				if (code != null)
				{
					code.Code = Text(item["code"]);
				}
			}
		}

		protected override void OnSaveConfigData(XmlWriter writer)
		{
			RemoveConfig("ircodes");
			writer.WriteStartElement("ircodes");
			foreach (CommandCode code in m_codes)
			{
				writer.WriteStartElement("ircode");
				writer.WriteElementString("id", code.ID.ToString());
				writer.WriteElementString("name", code.Name);
				writer.WriteElementString("code", code.Code);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}

	/// <summary>A driver that is its own proxy.</summary>
	public class ProxyProtocolBase : DriverBase
	{
		public ProxyProtocolBase(string id, string name) : base(id, name, name)
		{
		}
	}

	/// <summary>
	/// A controller's driver. The derived driver sets what the controller supports in its
	/// constructor; its audio outputs become audio connections when it is initialized.
	/// </summary>
	public class ControllerBase : DriverBase, IController
	{
		protected int m_audioOutputCount;
		protected List<short> m_audioOutputBindings = new List<short>();
		protected bool m_supportsVideo;
		protected bool m_supportsIr;
		protected bool m_supportsIrCapture;
		protected bool m_supportsZServer2;
		protected bool m_supportsZap;
		protected bool m_HasMediaStorage;

		public ControllerBase(string id, string name) : base(id, name, name)
		{
		}

		public override bool IsController
		{
			get { return true; }
		}

		public bool SupportsVideo
		{
			get { return m_supportsVideo; }
		}

		/// <summary>A controller with media storage keeps media on its hard drive.</summary>
		public override MediaTypes MediaTypes
		{
			get { return m_HasMediaStorage ? MediaTypes.HD : MediaTypes.None; }
		}

		public override void Initialize()
		{
			for (int i = 0; i < m_audioOutputCount && i < m_audioOutputBindings.Count; i++)
			{
				Connections.Add(new DriverConnection(m_audioOutputBindings[i], "Audio Output " + (i + 1), ConnectionType.Audio, false, "STEREO"));
			}
		}
	}
}
