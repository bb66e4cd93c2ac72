/*
 * Translates between property settings written as XML and commands for a light device driver, and
 * turns the driver's XML replies into typed property-change notifications. Settings come in
 * through SetProperties, which sends one DriverCommand per recognised element through
 * DataToDriverEx. GetProperties requests the current values with a GET_PROPERTIES command through
 * DataToDriver. Replies arrive in OnDataFromDriver, which parses them, converts colours, flags and
 * integers, and raises OnPropertyChanged for each element it finds. Online holds the connection
 * state and reports changes through the same event, and the class also supplies the wizard,
 * properties and identify controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Xml;
using System.Diagnostics;

using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

using log4net;


namespace light_ip_quasario
{
public class Driver:	ProtocolBase,
					IDriverProperties
{
	/// <summary>
	/// Raised with a Property key and a value whose type depends on the key: a three-byte array for
	/// colours, bool for flags, int for levels and rates, and string for the MAC address and
	/// firmware version.
	/// </summary>
	public event EventHandlerProperty OnPropertyChanged;	
	/// <summary>
	/// Supplies the settings string returned by the interface GetProperties; if several handlers
	/// are attached, the last one's return value is used.
	/// </summary>
	internal event GetPropertiesEventHandler OnGetProperties;

	/// <summary>
	/// Backing field for Online, updated from incoming online_changed elements.
	/// </summary>
	private bool m_online;
	/// <summary>
	/// Logger named after the declaring type, found through reflection so the line needs no type
	/// name.
	/// </summary>
	private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

	
	
	public Driver() : base("100014", "light_ip_quasario", "light")
	{
		
	}

	/// <summary>
	/// Returns null when nothing is subscribed to OnGetProperties, so callers must handle a missing
	/// result.
	/// </summary>
	string IDriverProperties.GetProperties()
	{
		if(OnGetProperties != null)
			return OnGetProperties();
		else
			return null;
	}

	/// <summary>
	/// Each recognised element becomes its own command, sent in the fixed order below. Element text
	/// is passed on unchecked, and missing elements are skipped. Malformed XML makes LoadXml throw,
	/// and nothing here catches it.
	/// </summary>
	public void SetProperties(string properties)
	{
		// Null or empty input sends nothing.
		if(properties != null && properties.Length > 0)
		{
			XmlDocument xmldoc = new XmlDocument();
			// Clearing the resolver stops the parser from fetching external DTDs or entities.
			xmldoc.XmlResolver = null;
			xmldoc.LoadXml(properties);

			// The "//" path matches the first element of that name anywhere in the document, so
			// nesting does not matter and later duplicates are ignored.
			XmlNode node = xmldoc.SelectSingleNode("//top_led_on");
			if(node != null)
			{
				string top_led_on = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_TOP_LED_ON");		
				dc.AddStaticParameter("RGB", "STRING", top_led_on);
				DataToDriverEx(dc.Data);	
			}

			node = xmldoc.SelectSingleNode("//top_led_off");
			if(node != null)
			{
				string top_led_off = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_TOP_LED_OFF");		
				dc.AddStaticParameter("RGB", "STRING", top_led_off);
				DataToDriverEx(dc.Data);	
			}
			node = xmldoc.SelectSingleNode("//bottom_led_on");
			if(node != null)
			{
				string bottom_led_on = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_BOTTOM_LED_ON");		
				dc.AddStaticParameter("RGB", "STRING", bottom_led_on);
				DataToDriverEx(dc.Data);	
			}
			node = xmldoc.SelectSingleNode("//bottom_led_off");
			if(node != null)
			{
				string bottom_led_off = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_BOTTOM_LED_OFF");		
				dc.AddStaticParameter("RGB", "STRING", bottom_led_off);
				DataToDriverEx(dc.Data);	
			}
			node = xmldoc.SelectSingleNode("//top_led_link");
			if(node != null)
			{
				string top_led_link = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_TOP_LED_LINK");		
				// Link and attachment flags go out as BOOL parameters and the ramp rates below as
				// INTEGER, but the values are still the raw element text.
				dc.AddStaticParameter("LINK", "BOOL", top_led_link);
				DataToDriverEx(dc.Data);	
			}
			node = xmldoc.SelectSingleNode("//bottom_led_link");
			if(node != null)
			{
				string bottom_led_link = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_BOTTOM_LED_LINK");		
				dc.AddStaticParameter("LINK", "BOOL", bottom_led_link);
				DataToDriverEx(dc.Data);	
			}
			node = xmldoc.SelectSingleNode("//buttons_attached");
			if(node != null)
			{
				string buttons_attached = node.InnerText;
				// The element name is plural but the command name is singular; keep both spellings
				// when editing.
				DriverCommand dc = new DriverCommand("SET_BUTTON_ATTACHED");		
				dc.AddStaticParameter("ATTACHED", "BOOL", buttons_attached);
				DataToDriverEx(dc.Data);	
			}
			
			node = xmldoc.SelectSingleNode("//led_attached");
			if(node != null)
			{
				string led_attached = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_LED_ATTACHED");		
				dc.AddStaticParameter("ATTACHED", "BOOL", led_attached);
				DataToDriverEx(dc.Data);	
			}
			node = xmldoc.SelectSingleNode("//hold_ramp_rate_up");
			if(node != null)
			{
				string hold_ramp_rate_up = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_HOLD_RAMP_RATE_UP");		
				dc.AddStaticParameter("RATE", "INTEGER", hold_ramp_rate_up);
				DataToDriverEx(dc.Data);	
			}
			node = xmldoc.SelectSingleNode("//hold_ramp_rate_down");
			if(node != null)
			{
				string hold_ramp_rate_down = node.InnerText;
				DriverCommand dc = new DriverCommand("SET_HOLD_RAMP_RATE_DOWN");		
				dc.AddStaticParameter("RATE", "INTEGER", hold_ramp_rate_down);
				DataToDriverEx(dc.Data);	
			}
		}
	}

  /// <summary>
  /// Unlike SetProperties, this sends through DataToDriver rather than DataToDriverEx.
  /// </summary>
  public void GetProperties()
  {
    DriverCommand dc = new DriverCommand("GET_PROPERTIES");
    DataToDriver(dc.Data);
  }

	public bool Online
	{
		get { return m_online; }
		set
		{
			// The event fires on every assignment, even when the value is unchanged.
			m_online = value;
			if (OnPropertyChanged != null)
				OnPropertyChanged (Property.online, m_online);
		}
	}

	/// <summary>
	/// Parses a six-hex-digit colour into red, green and blue bytes; for example "FF8000" gives
	/// {255, 128, 0}. Strings shorter than six characters return without an event, and characters
	/// after the sixth are ignored. A null value throws, and non-hex digits make Convert.ToByte
	/// throw a FormatException.
	/// </summary>
	public void SetRGBProperty(Property prop, string val)
	{
		byte [] lightColor = new byte[3];
		
		if(val.Length < 6)
			return;
		
		lightColor[0] = Convert.ToByte(val.Substring(0,2), 16);
		lightColor[1] = Convert.ToByte(val.Substring(2,2), 16);
		lightColor[2] = Convert.ToByte(val.Substring(4,2), 16);
		if (OnPropertyChanged != null)
			OnPropertyChanged (prop, lightColor);
	}
	/// <summary>
	/// Elements are handled one by one in a fixed order. Any exception from a bad number, boolean
	/// or colour jumps to the catch, so elements after the failing one are not reported.
	/// </summary>
	public override void OnDataFromDriver(string xml)
	{
		try
		{
		
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			xmldoc.LoadXml(xml);
			
			
			// Nothing is parsed when no handler is attached, including online_changed, so Online
			// is only updated while someone listens.
			if(OnPropertyChanged != null)
			{
				XmlNode node = xmldoc.SelectSingleNode("//Error");
				
				if(node != null)
				{
					// The error text appears in a modal box that blocks this call until it is
					// dismissed. Processing then continues with the other elements.
					string error = node.InnerXml;
					MessageBox.Show(error, "Parameter Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}

				node = xmldoc.SelectSingleNode("//top_led_on");
				if(node != null)
				{
					SetRGBProperty(Property.top_led_on, node.InnerXml);
				}

				node = xmldoc.SelectSingleNode("//top_led_off");
				if(node != null)
				{
					SetRGBProperty(Property.top_led_off, node.InnerXml);
				}

				node = xmldoc.SelectSingleNode("//bottom_led_on");
				if(node != null)
				{
					SetRGBProperty(Property.bottom_led_on, node.InnerXml);
				}

				node = xmldoc.SelectSingleNode("//bottom_led_off");
				if(node != null)
				{
					SetRGBProperty(Property.bottom_led_off, node.InnerXml);
				}
			
				node = xmldoc.SelectSingleNode("//top_led_link");
				if (node != null && OnPropertyChanged != null)
				{
					// Only the exact text "0" means false; "1", "false" or any other text gives
					// true.
					if(node.InnerXml == "0")
						OnPropertyChanged (Property.top_led_link, false);
					else
						OnPropertyChanged (Property.top_led_link, true);
				}

				node = xmldoc.SelectSingleNode("//bottom_led_link");
				if (node != null && OnPropertyChanged != null)
				{
					if(node.InnerXml == "0")
						OnPropertyChanged (Property.bottom_led_link, false);
					else
						OnPropertyChanged (Property.bottom_led_link, true);
				}

				node = xmldoc.SelectSingleNode("//buttons_attached");
				if (node != null && OnPropertyChanged != null)
				{
					if(node.InnerXml == "0")
						OnPropertyChanged (Property.button_attached, false);
					else
						OnPropertyChanged (Property.button_attached, true);
				}

				node = xmldoc.SelectSingleNode("//led_attached");
				if (node != null && OnPropertyChanged != null)
				{
					if(node.InnerXml == "0")
						OnPropertyChanged (Property.led_attached, false);
					else
						OnPropertyChanged (Property.led_attached, true);
				}

				// Int32.Parse throws on non-numeric text, which ends processing of the reply.
				node = xmldoc.SelectSingleNode("//hold_ramp_rate_up");
				if (node != null && OnPropertyChanged != null)
				{
					OnPropertyChanged (Property.hold_ramp_rate_up, Int32.Parse(node.InnerXml));
				}
				node = xmldoc.SelectSingleNode("//hold_ramp_rate_down");
				if (node != null && OnPropertyChanged != null)
				{
					OnPropertyChanged (Property.hold_ramp_rate_down, Int32.Parse(node.InnerXml));
				}
				
				node = xmldoc.SelectSingleNode("//IsLoadProfileCapable");
				if (node != null && OnPropertyChanged != null)
				{
					// A set_level capability of "False" hides the load profile whatever the
					// element says. Otherwise bool.Parse accepts only true or false, ignoring
					// case.
					if(HasCapability("set_level") && GetCapability("set_level") == "False")
						OnPropertyChanged(Property.show_load_profile, false);
					else
						OnPropertyChanged (Property.show_load_profile, bool.Parse(node.InnerXml));
				}
				node = xmldoc.SelectSingleNode("//max_on_level");
				if (node != null && OnPropertyChanged != null)
				{
					OnPropertyChanged (Property.max_level, Int32.Parse(node.InnerXml));
				}
				
				node = xmldoc.SelectSingleNode("//min_on_level");
				if (node != null && OnPropertyChanged != null)
				{
					OnPropertyChanged (Property.min_level, Int32.Parse(node.InnerXml));
				}
				
				node = xmldoc.SelectSingleNode("//start_on_level");
				if (node != null && OnPropertyChanged != null)
				{
					OnPropertyChanged (Property.start_level, Int32.Parse(node.InnerXml));
				}
				
				node = xmldoc.SelectSingleNode("//start_on_rate");
				if (node != null && OnPropertyChanged != null)
				{
					OnPropertyChanged (Property.start_rate, Int32.Parse(node.InnerXml));
				}
				
				// Assigning through the property rather than the field makes the setter raise the
				// online event. Convert.ToBoolean accepts "True" or "False" text, not "1" or "0".
				node = xmldoc.SelectSingleNode("//online_changed");
				if (node != null)
				{
					Online = Convert.ToBoolean(node.InnerXml);
				}
				
				// The MAC address and firmware version are passed on as raw strings without
				// conversion.
				XmlNode macNode = xmldoc.SelectSingleNode("//mac_address");
				if (macNode != null)
				{	
          OnPropertyChanged (Property.mac_address, macNode.InnerXml);
				}
				
				XmlNode fwNode = xmldoc.SelectSingleNode("//firmware_version");
				if (fwNode != null)
				{	
					OnPropertyChanged (Property.firmware_version, fwNode.InnerXml);
				}
				
			}
		}
		catch(Exception ex)
		{
			// Parse and conversion failures are only logged; no event reports them.
			log.Error ("Error parsing xml from driver ", ex);
		}
	}

	

	/// <summary>
	/// Pages appear in the order they are added.
	/// </summary>
	override protected Form OnGetWizardForm()
  {
    VirtualDriverWizard wiz = new VirtualDriverWizard("IP Controlled Light");
    wiz.AddPage(new InfoWizardPage(this, "Information"));
    wiz.AddPage(new ModelPage(this, "Model Options"));

    return wiz;

	}
	

	/// <summary>
	/// Each read builds a new control bound to this driver.
	/// </summary>
	override public Control PropertiesControl
	{
		get
		{
			return new PropertiesControl(this );
		}
	}

	override public Control IdentifyControl
	{
		get
		{
			// The image is loaded from an embedded resource on each read, so the name must match
			// the embedded file exactly.
			Image img = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("light_ip_quasario.res.dimmer.gif"));
			string inst = null;
			
			// Any value other than the exact text "True" selects the switch wording.
			if (GetCapability("set_level") == "True")
				inst = "Press the top button on the Dimmer four times, or type the network address below.\n\n(Note: When LEDs are flashing green to indicate mini app mode, identify by holding the bottom button for 4 seconds, or until LEDs begin flashing yellow.)"; 
			else
				inst = "Press the top button on the Switch four times, or type the network address below.\n\n(Note: When LEDs are flashing green to indicate mini app mode, identify by holding the bottom button for 4 seconds, or until LEDs begin flashing yellow.)"; 
			
			return new IdentifyControl(img, inst);
		}
	}
}
}
