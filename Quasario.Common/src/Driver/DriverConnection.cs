using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;

namespace Quasario.Common.Driver
{
	/// <summary>The binding kinds as some drivers name them.</summary>
	public enum CONNECTION_TYPE
	{
		/// <summary>
		/// These members reuse ConnectionType values, so a cast between the enums keeps the same
		/// binding kind.
		/// </summary>
		CONTROL = Quasario.Common.ConnectionType.Control,
		PROXY = Quasario.Common.ConnectionType.Proxy
	}

	public static class Connection
	{
		public enum BindingType
		{
			CONTROLSET = Quasario.Common.ConnectionType.Control,
			PROXY = Quasario.Common.ConnectionType.Proxy
		}
	}

	/// <summary>A port of a network connection (the port number as its name); written with the connection.</summary>
	public class ConnectionPort
	{
		public string Name;
		public bool AutoConnect;
		public string Delimiter = "";
		public string Size = "";

		public ConnectionPort(string name, bool autoConnect)
		{
			Name = name;
			AutoConnect = autoConnect;
		}

		public ConnectionPort(string name, bool autoConnect, string delimiter, string size) : this(name, autoConnect)
		{
			Delimiter = delimiter;
			Size = size;
		}
	}

	/// <summary>
	/// A binding point of the driver: its ID, name, binding type, whether it consumes (true) or
	/// provides, and its binding classes. The controller binds consumers to providers of a class.
	/// </summary>
	public class DriverConnection : DriverItem
	{
		/// <summary>Binding types under the names some drivers give them.</summary>
		public enum ConnectionType : uint
		{
			eRS232 = Quasario.Common.ConnectionType.Control,
			eHDMIAnalogVideo = Quasario.Common.ConnectionType.RoomControl
		}

		public enum ConnectionTypes
		{
			OPTIONAL = Quasario.Common.ConnectionType.Control,
			EXISTING = Quasario.Common.ConnectionType.Proxy
		}

		private Quasario.Common.ConnectionType m_type;
		private bool m_consumer;
		private StringCollection m_classes = new StringCollection();
		private List<ConnectionPort> m_ports = new List<ConnectionPort>();

		public DriverConnection(int id, string name, Quasario.Common.ConnectionType type, bool consumer)
		{
			m_id = id;
			m_name = name;
			m_type = type;
			m_consumer = consumer;
		}

		public DriverConnection(int id, string name, Quasario.Common.ConnectionType type, bool consumer, string className) : this(id, name, type, consumer)
		{
			AddClass(className);
		}

		/// <summary>
		/// The number is cast unchecked to the enum, so a value with no named member passes through
		/// as it is.
		/// </summary>
		public DriverConnection(int id, string name, int type, bool consumer, string className) : this(id, name, (Quasario.Common.ConnectionType)type, consumer, className)
		{
		}

		public DriverConnection(uint id, string name, uint type, bool consumer, string className) : this((int)id, name, (Quasario.Common.ConnectionType)type, consumer, className)
		{
		}

		public DriverConnection(int id, string name, Connection.BindingType type, bool consumer, string className) : this(id, name, (Quasario.Common.ConnectionType)type, consumer, className)
		{
		}

		public Quasario.Common.ConnectionType Type
		{
			get { return m_type; }
		}

		public bool Consumer
		{
			get { return m_consumer; }
		}

		public List<ConnectionPort> Ports
		{
			get { return m_ports; }
		}

		/// <summary>An empty class name adds nothing.</summary>
		public void AddClass(string className)
		{
			// Duplicates are ignored, and classes keep the order they were first added in, which
			// is the order they are written.
			if (!string.IsNullOrEmpty(className) && !m_classes.Contains(className))
			{
				m_classes.Add(className);
			}
		}

		public bool HasClass(string className)
		{
			// StringCollection.Contains compares with Equals, so the match is case-sensitive.
			return m_classes.Contains(className);
		}

		/// <summary>Everything but a video-only connection can carry sound.</summary>
		public bool IsAudio()
		{
			return m_type != Quasario.Common.ConnectionType.Video;
		}

		public bool IsRf()
		{
			return m_type == Quasario.Common.ConnectionType.COAX;
		}

		internal void Write(XmlWriter writer)
		{
			writer.WriteStartElement("connection");
			writer.WriteElementString("id", m_id.ToString());
			// The type is written as its number, which FromXml casts back.
			writer.WriteElementString("type", ((int)m_type).ToString());
			writer.WriteElementString("connectionname", m_name);
			// bool.ToString writes "True" or "False", and FromXml reads only bool.TrueString as
			// true; any other text reads as false.
			writer.WriteElementString("consumer", m_consumer.ToString());
			writer.WriteStartElement("classes");
			foreach (string className in m_classes)
			{
				writer.WriteElementString("class", className);
			}
			writer.WriteEndElement();
			// The ports element is written only when there are ports; a connection without it
			// reads back with none.
			if (m_ports.Count > 0)
			{
				writer.WriteStartElement("ports");
				foreach (ConnectionPort port in m_ports)
				{
					writer.WriteStartElement("port");
					writer.WriteElementString("name", port.Name);
					writer.WriteElementString("auto_connect", port.AutoConnect.ToString());
					writer.WriteElementString("delimiter", port.Delimiter);
					writer.WriteElementString("size", port.Size);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		internal static DriverConnection FromXml(XmlNode node)
		{
			// The id and type elements are required; a missing one leaves a null node, and reading
			// its InnerText throws.
			DriverConnection connection = new DriverConnection(Convert.ToInt32(node["id"].InnerText), DriverBase.Text(node["connectionname"]),
				(Quasario.Common.ConnectionType)Convert.ToInt32(node["type"].InnerText), DriverBase.Text(node["consumer"]) == bool.TrueString);
			foreach (XmlNode classNode in node.SelectNodes("classes/class"))
			{
				connection.AddClass(classNode.InnerText);
			}
			foreach (XmlNode port in node.SelectNodes("ports/port"))
			{
				connection.Ports.Add(new ConnectionPort(DriverBase.Text(port["name"]), DriverBase.Text(port["auto_connect"]) == bool.TrueString,
					DriverBase.Text(port["delimiter"]), DriverBase.Text(port["size"])));
			}
			return connection;
		}
	}

	/// <summary>Orders connections by ID.</summary>
	public class DriverConnectionIDComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			// Sorts by ascending ID. Both arguments must be DriverConnection, or the cast throws.
			return ((DriverConnection)x).ID.CompareTo(((DriverConnection)y).ID);
		}
	}
}
