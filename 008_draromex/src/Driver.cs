/*
 * Proxy for a Zigbee contact, relay or motion unit that keeps the device's last reported state in
 * public fields. OnDataFromDriver parses one message in this order: the status block, then the
 * properties block, then the single network and firmware values. After each part it raises
 * PropertyChanged so listeners can read the fields again. GetStatus and GetProperties request
 * those blocks. SetProperties sends the current settings fields back in the same shape, so a
 * caller edits the fields first and then calls it.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace draromex
{
	/// <summary>
	/// A Zigbee wireless contact sensor (three contacts), relay unit (two relays, one contact) or
	/// motion sensor, with one or two temperature sensors. The unit reports a status block and a
	/// properties block; the properties are written back as one SET_PROPERTIES.
	/// </summary>
	public class Driver : ProxyProtocolBase
	{
		/// <summary>
		/// Settings of one temperature sensor, filled from a properties temperature_N element and
		/// sent back by SetProperties, with enabled written as True or False.
		/// </summary>
		public struct TemperatureStruct
		{
			public int offset;
			public int delta;
			public bool enabled;
		}

		/// <summary>
		/// Settings of one contact, filled from a properties contact_N element as integers and
		/// written back unchanged.
		/// </summary>
		public struct ContactStruct
		{
			public int hold;
			public int polarity;
		}

		public bool m_isRelay;
		public bool m_isPir;
		public bool m_online;
		public bool m_syncprops;
		public bool[] m_RelayState = new bool[2];
		public bool[] m_ContactState = new bool[3];
		/// <summary>
		/// Temperatures and battery voltage are kept as trimmed text exactly as reported, never
		/// parsed.
		/// </summary>
		public string m_Temperature0 = "";
		public string m_Temperature1 = "";
		public string m_last_checkin = "";
		public string m_BatteryVoltage = "";
		public int m_BatteryPercent;
		public int m_checkin_interval;
		public int m_linkRelays;
		public TemperatureScale m_temperature_scale;
		/// <summary>
		/// The array lengths match the element suffixes: relay_poweron_0 and _1, temperature_0 and
		/// _1, contact_0 to _2. SetProperties loops over each Length, so these sizes decide how
		/// many blocks it sends.
		/// </summary>
		public PowerOn[] m_relay_poweron = new PowerOn[2];
		public TemperatureStruct[] m_temperature = new TemperatureStruct[2];
		public ContactStruct[] m_contact = new ContactStruct[3];

		public event EventHandlerProperty PropertyChanged;

		public Driver() : base("draromex", "draromex")
		{
			// One connection per enum value from CONTACT_SENSOR_1 to CONTACT_SENSOR_3; the ID and
			// the number in the name are both that numeric value.
			for (int i = (int)ControlConnection.CONTACT_SENSOR_1; i <= (int)ControlConnection.CONTACT_SENSOR_3; i++)
				Connections.Add(new DriverConnection(i, "Contact Sensor " + i, 1, false, "CONTACT_SENSOR"));
			Events.Add(new DriverEvent((int)EventOffset.EVENT_ID_BATTERY_LOW, "Battery Low", "When NAME battery is low"));
			Events.Add(new DriverEvent((int)EventOffset.EVENT_ID_BATTERY_CRITICAL, "Battery Critical", "When NAME battery is critical"));
		}

		protected override Form OnGetWizardForm()
		{
			VirtualDriverWizard c = new VirtualDriverWizard("Wireless Contact");
			c.AddPage(new InfoWizardPage(this, "Information"));
			return c;
		}

		public override Control IconControl
		{
			get { return new IconControl(this); }
		}

		public override Control PropertiesControl
		{
			get { return new PropertiesControl(this); }
		}

		private void OnPropertyChanged(Property prop, object val)
		{
			if (PropertyChanged != null)
				PropertyChanged(prop, val);
		}

		/// <summary>
		/// Enum.Parse accepts the names False and True, or a number such as "1" for True; other
		/// text throws, and OnDataFromDriver's catch absorbs that.
		/// </summary>
		private static bool IsTrue(XmlNode node)
		{
			return (TrueFalse)Enum.Parse(typeof(TrueFalse), node.InnerXml.Trim()) == TrueFalse.True;
		}

		/// <summary>
		/// Reads &lt;status&gt; (contact_N, relay_N, temperature_N, battery_voltage, battery_percent,
		/// last_checkin, online_changed), &lt;properties&gt; (the fields SetProperties writes, and type:
		/// relay, pir or contact) and the single network/firmware values, as the shade controller does.
		/// </summary>
		public override void OnDataFromDriver(string xml)
		{
			// Any exception ends the whole message. For example, a non-numeric battery_percent
			// stops the status loop before Property.status is raised, and the properties block is
			// never read. Fields set before the failure keep their new values.
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);

				XmlNode statusNode = doc.SelectSingleNode("//status");
				if (statusNode != null)
				{
					foreach (XmlNode node in statusNode.ChildNodes)
					{
						// The last character gives the index, e.g. "contact_2" gives '2' - '0' =
						// 2. It is only used by cases whose names end in a digit.
						int index = node.Name.Length > 0 ? node.Name[node.Name.Length - 1] - '0' : -1;
						switch (node.Name)
						{
							case "contact_0": case "contact_1": case "contact_2":
								m_ContactState[index] = Convert.ToInt32(node.InnerXml) != 0;
								break;
							case "relay_0": case "relay_1":
								// A reported value of 0 means closed, as on the shade controller.
								m_RelayState[index] = Convert.ToInt32(node.InnerXml) == 0;
								break;
							case "temperature_0": m_Temperature0 = node.InnerXml.Trim(); break;
							case "temperature_1": m_Temperature1 = node.InnerXml.Trim(); break;
							case "battery_voltage": m_BatteryVoltage = node.InnerXml.Trim(); break;
							case "battery_percent": m_BatteryPercent = Int32.Parse(node.InnerXml); break;
							case "last_checkin": m_last_checkin = node.InnerXml.Trim(); break;
							case "online_changed": m_online = IsTrue(node); break;
						}
					}
					// Raised once per status block, even when none of its children matched a case.
					OnPropertyChanged(Property.status, null);
				}

				XmlNode paraNode = doc.SelectSingleNode("//properties");
				if (paraNode != null)
				{
					foreach (XmlNode node in paraNode.ChildNodes)
					{
						int index = node.Name.Length > 0 ? node.Name[node.Name.Length - 1] - '0' : -1;
						switch (node.Name)
						{
							case "type":
								// Any type other than relay or pir, such as contact, clears both
								// flags.
								m_isRelay = node.InnerXml.Trim() == "relay";
								m_isPir = node.InnerXml.Trim() == "pir";
								break;
							case "checkin_interval": m_checkin_interval = Int32.Parse(node.InnerXml); break;
							case "temperature_scale": m_temperature_scale = (TemperatureScale)Enum.Parse(typeof(TemperatureScale), node.InnerXml.Trim()); break;
							case "temperature_0": case "temperature_1":
								// A child element missing here makes the indexer return null,
								// which throws inside the try.
								m_temperature[index].offset = Int32.Parse(node["offset"].InnerXml);
								m_temperature[index].delta = Int32.Parse(node["delta"].InnerXml);
								m_temperature[index].enabled = IsTrue(node["enabled"]);
								break;
							case "contact_0": case "contact_1": case "contact_2":
								m_contact[index].hold = Int32.Parse(node["hold"].InnerXml);
								m_contact[index].polarity = Int32.Parse(node["polarity"].InnerXml);
								break;
							case "link_relays": m_linkRelays = Int32.Parse(node.InnerXml); break;
							case "relay_poweron_0": case "relay_poweron_1":
								m_relay_poweron[index] = (PowerOn)Enum.Parse(typeof(PowerOn), node.InnerXml.Trim());
								break;
							case "last_checkin": m_last_checkin = node.InnerXml.Trim(); break;
							case "online_changed": m_online = IsTrue(node); break;
							case "syncprops": m_syncprops = IsTrue(node); break;
						}
					}
					OnPropertyChanged(Property.parameters, null);
				}

				// Each element is found by the enum member's name, e.g. "//firmware_version", and
				// its inner XML is passed as the value.
				foreach (Property prop in new Property[] { Property.network_channel, Property.network_gateway, Property.firmware_version, Property.mac_address, Property.reflash })
				{
					XmlNode n = doc.SelectSingleNode("//" + prop);
					if (n != null)
						OnPropertyChanged(prop, n.InnerXml);
				}
			}
			catch (Exception e)
			{
				string s = e.Message;
			}
		}

		public void GetStatus()
		{
			DataToDriver(new DriverCommand("GET_STATUS").Data);
		}

		public void GetProperties()
		{
			DataToDriver(new DriverCommand("GET_PROPERTIES").Data);
		}

		/// <summary>Sends every setting in one &lt;properties&gt; block, the shape OnDataFromDriver reads.</summary>
		public void SetProperties()
		{
			// The block lists the elements in the order OnDataFromDriver reads them. For instance,
			// offset 2, delta 1 and enabled true produce
			// "<temperature_0><offset>2</offset><delta>1</delta><enabled>True</enabled></temperature_0>".
			string dataXML = "<properties>";
			dataXML += string.Format("<checkin_interval>{0}</checkin_interval><temperature_scale>{1}</temperature_scale>", m_checkin_interval, m_temperature_scale);
			for (int i = 0; i < m_temperature.Length; i++)
				dataXML += string.Format("<temperature_{0}><offset>{1}</offset><delta>{2}</delta><enabled>{3}</enabled></temperature_{0}>", i, m_temperature[i].offset, m_temperature[i].delta, m_temperature[i].enabled ? TrueFalse.True : TrueFalse.False);
			for (int i = 0; i < m_contact.Length; i++)
				dataXML += string.Format("<contact_{0}><hold>{1}</hold><polarity>{2}</polarity></contact_{0}>", i, m_contact[i].hold, m_contact[i].polarity);
			// Relay settings are sent only when the last properties block reported type relay.
			if (m_isRelay)
			{
				dataXML += string.Format("<link_relays>{0}</link_relays>", m_linkRelays);
				for (int i = 0; i < m_relay_poweron.Length; i++)
					dataXML += string.Format("<relay_poweron_{0}>{1}</relay_poweron_{0}>", i, m_relay_poweron[i]);
			}
			dataXML += "</properties>";

			DriverCommand c = new DriverCommand("SET_PROPERTIES");
			// The whole properties block travels as a single DATA string parameter.
			c.AddStaticParameter("DATA", "STRING", dataXML);
			DataToDriver(c.Data);
		}

		/// <summary>Closes (on) or opens a relay.</summary>
		public void SetRelay(int relay, bool on)
		{
			DriverCommand c = new DriverCommand("SET_RELAY");
			c.AddStaticParameter("RELAY", "INTEGER", relay.ToString());
			// STATE goes out as the text "True" or "False", and RELAY as the number the caller
			// gave.
			c.AddStaticParameter("STATE", "STRING", (on ? TrueFalse.True : TrueFalse.False).ToString());
			DataToDriver(c.Data);
		}
	}
}
