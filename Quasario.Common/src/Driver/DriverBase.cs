using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Quasario.Designer.Interfaces;

namespace Quasario.Common.Driver
{
	public delegate void NameChangedEventHandler(string name);
	public delegate void StateChangedEventHandler(DriverBase driver);
	public delegate void DataFromDeviceEventHandler(string data);

	/// <summary>
	/// The base of every driver plug-in. The host loads the driver with the devicedata element of
	/// its .c4i (LoadConfigData) and saves it back (GetConfigData). Besides what the catalogue
	/// reads, devicedata holds the driver's connections (connections/connection: id, type,
	/// connectionname, consumer, classes/class, ports/port), which the controller offers as
	/// bindings, and a config element with the driver's own settings, its capabilities
	/// (capabilities/*), service types (servicetypes/servicetype) and the commands,
	/// conditionals, events and states a proxy type defines (commands/command,
	/// conditionals/conditional, events/event, states/state, each with id, name, description).
	/// </summary>
	public abstract class DriverBase : HostLink, IDriver
	{
		private string m_name;
		private readonly string m_driverName;
		private readonly string m_type;
		private int m_deviceId = -1;
		private int m_mediaCount;
		private XmlDocument m_deviceData = new XmlDocument();
		private DriverState m_currentState;
		private List<string> m_proxies = new List<string>();

		private DriverItemCollection<DriverCommand> m_commands = new DriverItemCollection<DriverCommand>();
		private DriverItemCollection<DriverConditional> m_conditionals = new DriverItemCollection<DriverConditional>();
		private DriverItemCollection<DriverEvent> m_events = new DriverItemCollection<DriverEvent>();
		private DriverItemCollection<DriverState> m_states = new DriverItemCollection<DriverState>();
		private DriverItemCollection<DriverConnection> m_connections = new DriverItemCollection<DriverConnection>();

		public event GetDevicesByTypeEventHandler GetDevicesByType;
		public event GetControllersEventHandler GetControllers;
		public event LoadImageEventHandler LoadImage;
		public event SaveImageEventHandler SaveImage;
		public event MediaScanningProgressChangedEventHandler MediaScanningProgressChanged;
		public event NameChangedEventHandler NameChanged;
		public event StateChangedEventHandler StateChanged;
		public event DataFromDeviceEventHandler DataFromDevice;

		/// <param name="id">The driver's protocol ID.</param>
		/// <param name="name">Its name, the device name until the host names the device.</param>
		/// <param name="type">The device type it serves (its proxy type).</param>
		protected DriverBase(string id, string name, string type)
		{
			m_name = name;
			m_driverName = name;
			m_type = type;
			m_deviceData.LoadXml("<devicedata><config/></devicedata>");
		}

		#region Identity

		public string Name
		{
			get { return m_name; }
			set
			{
				m_name = value;
				if (NameChanged != null)
				{
					NameChanged(value);
				}
			}
		}

		public int DeviceID
		{
			get { return m_deviceId; }
			set { m_deviceId = value; }
		}

		public virtual bool IsController
		{
			get { return false; }
		}

		public virtual int MediaCount
		{
			get { return m_mediaCount; }
			set { m_mediaCount = value; }
		}

		public virtual MediaTypes MediaTypes
		{
			get { return MediaTypes.None; }
		}

		public virtual bool CanIdentifyMedia
		{
			get { return false; }
		}

		public virtual void IdentifyMedia(ArrayList indices)
		{
		}

		public virtual void StopIdentifyMedia()
		{
		}

		/// <summary>The device types this driver answers to: its name, its type and config/servicetypes.</summary>
		public string[] GetServiceType()
		{
			List<string> types = new List<string>();
			types.Add(m_driverName);
			if (m_type != m_driverName)
			{
				types.Add(m_type);
			}
			foreach (XmlNode node in Config.SelectNodes("servicetypes/servicetype"))
			{
				types.Add(node.InnerText);
			}
			return types.ToArray();
		}

		public virtual void Initialize()
		{
		}

		#endregion

		#region Items

		public DriverItemCollection<DriverCommand> Commands
		{
			get { return m_commands; }
		}

		public DriverItemCollection<DriverConditional> Conditionals
		{
			get { return m_conditionals; }
		}

		public DriverItemCollection<DriverEvent> Events
		{
			get { return m_events; }
		}

		public DriverItemCollection<DriverState> States
		{
			get { return m_states; }
		}

		public DriverItemCollection<DriverConnection> Connections
		{
			get { return m_connections; }
		}

		/// <summary>The proxies the .c4i names (proxy or proxies/proxy).</summary>
		public List<string> Proxies
		{
			get { return m_proxies; }
		}

		public DriverState CurrentState
		{
			get { return m_currentState; }
		}

		public void SetState(int id)
		{
			m_currentState = m_states[id];
			if (StateChanged != null)
			{
				StateChanged(this);
			}
		}

		public void SetState(uint id)
		{
			SetState((int)id);
		}

		#endregion

		#region Communication

		/// <summary>Sends a command with static string parameters given as name, value pairs.</summary>
		public void SendCommandToDriver(string command, params string[] nameValuePairs)
		{
			DriverCommand driverCommand = new DriverCommand(command);
			for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
			{
				driverCommand.AddStaticParameter(nameValuePairs[i], nameValuePairs[i + 1]);
			}
			DataToDriver(driverCommand.Data);
		}

		/// <summary>Data the controller sends up from the device.</summary>
		public void OnDataToUI(string data)
		{
			if (DataFromDevice != null)
			{
				DataFromDevice(data);
			}
			OnDataFromDriver(data);
		}

		public virtual void OnDataFromDriver(string xml)
		{
		}

		#endregion

		#region Configuration

		private XmlNode Config
		{
			get { return m_deviceData.DocumentElement["config"]; }
		}

		private XmlNode Capability(string key)
		{
			XmlNode capabilities = Config["capabilities"];
			return capabilities != null ? capabilities[key] : null;
		}

		internal static string Text(XmlNode node)
		{
			return node != null ? node.InnerText : "";
		}

		/// <summary>A value's text, or its markup when it holds elements (as button_list does).</summary>
		private static string Value(XmlNode node)
		{
			if (node == null)
			{
				return null;
			}
			return node.SelectSingleNode("*") != null ? node.InnerXml : node.InnerText;
		}

		public bool HasCapability(string key)
		{
			return Capability(key) != null;
		}

		/// <summary>Null when the capability is absent.</summary>
		public string GetCapability(string key)
		{
			return Value(Capability(key));
		}

		public string GetCapability(string key, string defaultValue)
		{
			string value = GetCapability(key);
			return value != null ? value : defaultValue;
		}

		public void AddCapability(string key, string value)
		{
			XmlNode capabilities = Config["capabilities"];
			if (capabilities == null)
			{
				capabilities = Config.AppendChild(m_deviceData.CreateElement("capabilities"));
			}
			XmlNode capability = capabilities[key];
			if (capability == null)
			{
				capability = capabilities.AppendChild(m_deviceData.CreateElement(key));
			}
			capability.InnerText = value;
		}

		/// <summary>A config setting, else a capability of that name, else the default.</summary>
		public string GetConfig(string key, string defaultValue)
		{
			string value = Value(Config[key]);
			if (value == null)
			{
				value = GetCapability(key, defaultValue);
			}
			return value;
		}

		public string this[string key]
		{
			get { return GetConfig(key, null); }
		}

		/// <summary>Drops a config setting, before OnSaveConfigData writes it anew.</summary>
		public void RemoveConfig(string key)
		{
			XmlNode node = Config[key];
			if (node != null)
			{
				Config.RemoveChild(node);
			}
		}

		/// <summary>A top-level devicedata value such as manufacturer or model ("" when absent).</summary>
		internal string GetDeviceData(string key)
		{
			return Text(m_deviceData.DocumentElement[key]);
		}

		internal void SetDeviceData(string key, string value)
		{
			XmlNode node = m_deviceData.DocumentElement[key];
			if (node == null)
			{
				node = m_deviceData.DocumentElement.InsertBefore(m_deviceData.CreateElement(key), Config);
			}
			node.InnerText = value;
		}

		/// <summary>Takes the devicedata element, then lets the driver read its config element.</summary>
		public void LoadConfigData(XmlNode node)
		{
			m_deviceData = new XmlDocument();
			m_deviceData.AppendChild(m_deviceData.ImportNode(node, true));
			if (Config == null)
			{
				m_deviceData.DocumentElement.AppendChild(m_deviceData.CreateElement("config"));
			}

			m_proxies.Clear();
			foreach (XmlNode proxy in m_deviceData.DocumentElement.SelectNodes("proxy|proxies/proxy"))
			{
				m_proxies.Add(proxy.InnerText);
			}
			LoadItems(m_commands, Config["commands"], delegate(XmlNode item) { return Declared(new DriverCommand(ItemId(item), Text(item["name"]), Text(item["description"])), item); });
			LoadItems(m_conditionals, Config["conditionals"], delegate(XmlNode item) { return Declared(new DriverConditional(ItemId(item), Text(item["name"]), Text(item["description"])), item); });
			LoadItems(m_events, Config["events"], delegate(XmlNode item) { return new DriverEvent(ItemId(item), Text(item["name"]), Text(item["description"])); });
			LoadItems(m_states, Config["states"], delegate(XmlNode item) { return new DriverState(ItemId(item), Text(item["name"])); });
			LoadItems(m_connections, m_deviceData.DocumentElement["connections"], DriverConnection.FromXml);
			if (HasCapability("media_count"))
			{
				m_mediaCount = Convert.ToInt32(GetCapability("media_count"));
			}

			OnLoadConfigData(Config);
		}

		/// <summary>A list in the .c4i replaces the items the driver made itself.</summary>
		private static void LoadItems<T>(DriverItemCollection<T> items, XmlNode node, Converter<XmlNode, T> create) where T : DriverItem
		{
			if (node != null)
			{
				items.Clear();
				foreach (XmlNode item in node.ChildNodes)
				{
					if (item is XmlElement)
					{
						items.Add(create(item));
					}
				}
			}
		}

		/// <summary>The parameters a .c4i command or conditional declares (params/param).</summary>
		private static T Declared<T>(T codeItem, XmlNode item) where T : DriverCodeItem
		{
			foreach (XmlNode param in item.SelectNodes("params/param"))
			{
				codeItem.DeclaredParameters.Add(DriverParameter.Declared(param));
			}
			return codeItem;
		}

		private static int ItemId(XmlNode item)
		{
			int id;
			int.TryParse(Text(item["id"]), out id);
			return id;
		}

		/// <summary>
		/// Writes the inside of devicedata: the elements loaded, then config, where the driver writes
		/// first (OnSaveConfigData), then the settings kept and the driver's items; then the connections.
		/// </summary>
		public void GetConfigData(XmlTextWriter writer)
		{
			foreach (XmlNode node in m_deviceData.DocumentElement.ChildNodes)
			{
				if (node != Config && node.Name != "connections")
				{
					node.WriteTo(writer);
				}
			}
			writer.WriteStartElement("config");
			OnSaveConfigData(writer);
			foreach (XmlNode node in Config.ChildNodes)
			{
				if (Array.IndexOf(s_itemLists, node.Name) < 0)
				{
					node.WriteTo(writer);
				}
			}
			WriteItems(writer, "commands", "command", m_commands);
			WriteItems(writer, "conditionals", "conditional", m_conditionals);
			WriteItems(writer, "events", "event", m_events);
			WriteItems(writer, "states", "state", m_states);
			writer.WriteEndElement();
			writer.WriteStartElement("connections");
			foreach (DriverConnection connection in m_connections)
			{
				connection.Write(writer);
			}
			writer.WriteEndElement();
		}

		private static readonly string[] s_itemLists = { "commands", "conditionals", "events", "states" };

		private static void WriteItems<T>(XmlWriter writer, string list, string element, DriverItemCollection<T> items) where T : DriverItem
		{
			if (items.Count == 0)
			{
				return;
			}
			writer.WriteStartElement(list);
			foreach (T item in items)
			{
				writer.WriteStartElement(element);
				writer.WriteElementString("id", item.ID.ToString());
				writer.WriteElementString("name", item.Name);
				writer.WriteElementString("description", item.RawDescription);
				DriverCodeItem codeItem = item as DriverCodeItem;
				if (codeItem != null && codeItem.DeclaredParameters.Count > 0)
				{
					writer.WriteStartElement("params");
					foreach (DriverParameter parameter in codeItem.DeclaredParameters)
					{
						parameter.WriteDeclaration(writer);
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>The config element has been loaded; read the driver's own settings from it.</summary>
		protected virtual void OnLoadConfigData(XmlNode node)
		{
		}

		/// <summary>Write the driver's own settings; the writer is inside the config element.</summary>
		protected virtual void OnSaveConfigData(XmlWriter writer)
		{
		}

		#endregion

		#region Forms and controls

		/// <summary>The form that creates or edits the driver's config; null when there is none.</summary>
		protected virtual Form OnGetWizardForm()
		{
			return null;
		}

		public bool HasForm(DriverFormType formType)
		{
			return GetType().GetMethod("OnGetWizardForm", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(DriverBase);
		}

		public Form CreateForm(DriverFormType formType)
		{
			return OnGetWizardForm();
		}

		private static string ControlProperty(DriverControlType controlType)
		{
			switch (controlType)
			{
				case DriverControlType.Controls: return "ControlControl";
				case DriverControlType.Icon: return "IconControl";
				case DriverControlType.Properties: return "PropertiesControl";
				case DriverControlType.Events: return "EventsControl";
				case DriverControlType.Commands: return "CommandsControl";
				case DriverControlType.Conditionals: return "ConditionalsControl";
				case DriverControlType.Loops: return "LoopsControl";
				case DriverControlType.Identify: return "IdentifyControl";
			}
			return null;
		}

		/// <summary>
		/// A panel is there when the driver overrides its property, or, for the programming panels,
		/// when the driver has items for the default panel.
		/// </summary>
		public virtual bool HasControl(DriverControlType controlType)
		{
			string property = ControlProperty(controlType);
			if (property == null)
			{
				return false;
			}
			if (GetType().GetProperty(property).DeclaringType != typeof(DriverBase))
			{
				return true;
			}
			switch (controlType)
			{
				case DriverControlType.Commands: return m_commands.Count > 0;
				case DriverControlType.Events: return m_events.Count > 0;
				case DriverControlType.Conditionals:
				case DriverControlType.Loops: return m_conditionals.Count > 0;
			}
			return false;
		}

		public virtual Control CreateControl(DriverControlType controlType)
		{
			string property = ControlProperty(controlType);
			return property != null ? (Control)GetType().GetProperty(property).GetValue(this, null) : null;
		}

		public virtual Control ControlControl
		{
			get { return null; }
		}

		public virtual Control IconControl
		{
			get { return null; }
		}

		public virtual Control PropertiesControl
		{
			get { return null; }
		}

		public virtual Control IdentifyControl
		{
			get { return null; }
		}

		/// <summary>By default a list of the driver's commands.</summary>
		public virtual Control CommandsControl
		{
			get { return m_commands.Count > 0 ? new DriverItemsControl(this, CodeItemType.Command) : null; }
		}

		public virtual Control ConditionalsControl
		{
			get { return m_conditionals.Count > 0 ? new DriverItemsControl(this, CodeItemType.Conditional) : null; }
		}

		public virtual Control LoopsControl
		{
			get { return m_conditionals.Count > 0 ? new DriverItemsControl(this, CodeItemType.Loop) : null; }
		}

		public virtual Control EventsControl
		{
			get { return m_events.Count > 0 ? new DriverItemsControl(this) : null; }
		}

		#endregion
	}
}
