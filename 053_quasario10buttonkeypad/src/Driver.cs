namespace quasario_10button_keypad
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Quasario.Common.Driver;
	using Quasario.Common;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using Quasario.Designer.Interfaces;
	using System.Xml;
	using System.Xml.XPath;
	
	public enum Command
	{
		SET_BACKLIGHT,
		NOTIFY
	}

	public enum Event
	{
		/// <summary>Triggered when the bub is pressed.</summary>
		/// <parameter name="PRESS_TYPE" order="1" type="String" description="Specifies the press type.">
		///  <item value="SHORT" description="A short press." />
		/// </parameter>
		BUB_PRESSED = 1,
		/// <summary>Triggered on bub release.</summary>
		BUB_RELEASED
	}

	public enum Property
	{
		encoder_direction,
		ticks_onoff,
		backlight_level,
		sleep_level,
		sleep_timeout,
		firmware_version,
		mac_address
	}

	public delegate void EventHandlerProperty( Property prop, object val );
	internal delegate string GetPropertiesEventHandler();

	public class Driver : Quasario.Common.Driver.ProxyProtocolBase, IDriverProperties
	{
		private EventHandlerProperty m_OnPropertyChanged;
		public event EventHandlerProperty OnPropertyChanged
		{
			// Synchronized add and remove lock this instance, so concurrent subscriptions do not
			// lose a handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_OnPropertyChanged = (EventHandlerProperty) Delegate.Combine(m_OnPropertyChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_OnPropertyChanged = (EventHandlerProperty) Delegate.Remove(m_OnPropertyChanged, value);
			}
		}
	
		
		private GetPropertiesEventHandler m_OnGetProperties;
		internal event GetPropertiesEventHandler OnGetProperties
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_OnGetProperties = (GetPropertiesEventHandler) Delegate.Combine(m_OnGetProperties, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_OnGetProperties = (GetPropertiesEventHandler) Delegate.Remove(m_OnGetProperties, value);
			}
		}		
		/// <summary>
		/// The Driver constructor must pass the driver ID in the base constructor.
		/// For custom drivers you can use any arbitrary ID.
		/// </summary>
		public Driver() : base("100061", "keypad")
		{
		}

		private int m_roomid;
		private string m_room = "Default";
		/// <summary>
		/// This will be called if the driver returns any data from the driver.  Overriding this
		/// function is optional.
		/// </summary>
		/// <param name="xml">XML containing the driver response</param>
		public override void OnDataFromDriver(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			// With no property subscriber the reply is still parsed, so malformed XML throws here,
			// but no values are read. A non-numeric value in an integer field throws from
			// Convert.ToInt32 and stops the checks below it, so later properties in the same reply
			// are not reported.
			if (m_OnPropertyChanged != null) {
				// "//" matches the element at any depth, and only the first match is reported.
				XmlNode prop = doc.SelectSingleNode("//encoderdirection");
				if (prop != null) {
					m_OnPropertyChanged(Property.encoder_direction, Convert.ToInt32(prop.InnerXml));
				}
				prop = doc.SelectSingleNode("//ticksonoff");
				if (prop != null) {
					m_OnPropertyChanged(Property.ticks_onoff, Convert.ToInt32(prop.InnerXml));
				}
				prop = doc.SelectSingleNode("//backlightlevel | //backligthlevel");
				if (prop != null) {
					m_OnPropertyChanged(Property.backlight_level, Convert.ToInt32(prop.InnerXml));
				}
				prop = doc.SelectSingleNode("//sleep_level");
				if (prop != null) {
					m_OnPropertyChanged(Property.sleep_level, Convert.ToInt32(prop.InnerXml));
				}
				prop = doc.SelectSingleNode("//sleep_timeout");
				if (prop != null) {
					m_OnPropertyChanged(Property.sleep_timeout, Convert.ToInt32(prop.InnerXml));
				}
				prop = doc.SelectSingleNode("//firmware_version");
				if((null != prop) && (null != m_OnPropertyChanged))
				{
					// Firmware version and network address go to subscribers as raw strings, while
					// the fields above go as ints, so handlers must cast according to the
					// Property.
					m_OnPropertyChanged(Property.firmware_version, prop.InnerXml);
				}
				prop = doc.SelectSingleNode("//mac_address");
				if((null != prop) && (null != m_OnPropertyChanged))
				{
					m_OnPropertyChanged(Property.mac_address, prop.InnerXml);
				}
			}
		}
		
		string IDriverProperties.GetProperties()
		{
			// Stays null when no panel has subscribed. With several subscribers, only the last
			// handler's return value is kept.
			string properties = null;
			if (m_OnGetProperties != null) {
				properties = m_OnGetProperties();
			}
			return properties;
		}
		
		public void SetProperties(string properties) {
			// Null or empty input sends nothing. Malformed XML throws before any command is sent.
			if ((properties == null) || (properties.Length == 0)) {
				return;
			}
			XmlDocument configDoc = new XmlDocument();
			configDoc.LoadXml(properties);
			// Each element found sends one command, in the order below, and missing elements send
			// nothing. Element text is passed as a STRING parameter without checks.
			XmlNode encodernode = configDoc.SelectSingleNode("//encoder_dir");
			if (encodernode != null) {
				DriverCommand encoderdircommand = new DriverCommand("SET_ENCODER_DIRECTION");
				encoderdircommand.AddStaticParameter("DIRECTION", "STRING", encodernode.InnerText);
				DataToDriverEx(encoderdircommand.Data);
			}
			XmlNode ticksonoffnode = configDoc.SelectSingleNode("//ticks_onoff");
			if (ticksonoffnode != null) {
				DriverCommand ticksonoffcommand = new DriverCommand("SET_TICKS_ONOFF");
				ticksonoffcommand.AddStaticParameter("ONOFF", "STRING", ticksonoffnode.InnerText);
				DataToDriverEx(ticksonoffcommand.Data);
			}
			XmlNode backlightnode = configDoc.SelectSingleNode("//backlight_level");
			if (backlightnode != null) {
				DriverCommand backlightcommand = new DriverCommand("SET_BACKLIGHT_LEVEL");
				backlightcommand.AddStaticParameter("LEVEL", "STRING", backlightnode.InnerText);
				DataToDriverEx(backlightcommand.Data);
			}
			XmlNode sleeptimeoutnode = configDoc.SelectSingleNode("//sleep_timeout");
			if (sleeptimeoutnode != null) {
				DriverCommand sleeptimeoutcommand = new DriverCommand("SET_SLEEP_TIMEOUT");
				sleeptimeoutcommand.AddStaticParameter("TIMEOUT", "STRING", sleeptimeoutnode.InnerText);
				DataToDriverEx(sleeptimeoutcommand.Data);
			}
			XmlNode sleeplevelnode = configDoc.SelectSingleNode("//sleep_level");
			if (sleeplevelnode != null) {
				DriverCommand sleeplevelcommand = new DriverCommand("SET_SLEEP_BACKLIGHT_LEVEL");
				sleeplevelcommand.AddStaticParameter("LEVEL", "STRING", sleeplevelnode.InnerText);
				DataToDriverEx(sleeplevelcommand.Data);
			}
		}

		public int RoomId
		{
			get { return m_roomid; }
			set 
			{ 
				// The value is stored before sending, so the getter returns it even if the send
				// throws. Setting the same value sends the command again.
				m_roomid = value; 
				DriverCommand rminfocommand = new DriverCommand(0, "DEFAULT_ROOM", "", true);
				// Sent as the decimal text of the id, e.g. 42 becomes "42".
				rminfocommand.AddStaticParameter("DEFAULT_ROOM", "INTEGER", m_roomid.ToString());
				DataToDriver(rminfocommand.Data);
			}
		}

		public string Room
		{
			get { return m_room; }
			// Unlike RoomId, this only changes the local field and sends nothing to the device.
			set { m_room = value; }
		}	
		
		/// <summary>
		/// This should return an instance of the Quasario.Commands.CommandControl class.
		/// </summary>
		public override Control CommandsControl
		{
			get
			{
				// Each read builds a new panel bound to this driver.
				return new quasario_10button_keypad.CommandsControl(this);
			}
		}

		/// <summary>
		/// This should return an instance of the Quasario.Events.EventsControl class.
		/// </summary>
		public override Control EventsControl
		{
			get
			{
				return new quasario_10button_keypad.EventsControl(this);
			}
		}

		/// <summary>
		/// This should return an instance of the Quasario.Properties.PropertiesControl class.
		/// </summary>
		public override Control PropertiesControl
		{
			get
			{
				return new quasario_10button_keypad.PropertiesControl(this);
			}
		}

		/// <summary>
		/// If a driver wishes to implement a special "Identify" tab allowing the programmer
		/// to identify the physcial location of the device, they may use the IdentifyControl class
		/// as a base class to define an instance of a "Identify" tab control.
		/// 
		/// A driver implementing an identify control must also return an true for CanIdentify.
		/// </summary>
		public override Control IdentifyControl
		{
			get
			{
				// The name is the default namespace plus the folder path. If the resource is
				// absent, the stream is null and Image.FromStream throws.
				Stream stream = GetType().Assembly.GetManifestResourceStream("quasario_10button_keypad.res.identify.gif");
				Image image = Image.FromStream(stream);
				string msg = "Press the select dial on the keypad, or type the network address below.";
				return new Quasario.Common.Driver.IdentifyControl(image, msg);
			}
		}
	}
}
