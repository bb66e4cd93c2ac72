/*
 * Provides the driver for a 16-channel amplifier on top of ProtocolBase: it supplies the setup
 * wizard, the identify control and the properties control, and turns XML status from the driver
 * into cached properties. OnDataFromDriver parses each XML message, updates the inputs-locked
 * state and two firmware version strings, and raises OnPropertyChanged once if any of them was
 * present. While that parse runs, m_UpdatingFromDriver is true, so listeners can tell
 * driver-originated changes from user edits. QueryAllOutputStatus sends a status query through
 * DataToDriver.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace amp16_ip_quasario
{
	internal enum ProxyConnection
	{
		AVSWITCH	= 5001,
	}
	public enum Property
	{
		input_locked_state
	}
	public delegate void EventHandlerProperty( Property prop, object val);
	public class Driver : ProtocolBase
	{
		/// <summary>
		/// Backing delegate for OnPropertyChanged; it is null while nobody is subscribed, so it is
		/// checked before raising.
		/// </summary>
		private EventHandlerProperty OnEventProperty;
		private bool m_InputsLocked;
		private bool m_UpdatingFromDriver;
		public event EventHandlerProperty OnPropertyChanged
		{
			// Synchronized locks the instance, so concurrent add and remove calls cannot lose a
			// handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { OnEventProperty += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { OnEventProperty -= value;}
		}
		public Driver() : base("Amp16Driver", "amp16_ip_quasario", "avswitch")
		{
			m_InputsLocked = false;
		}
		protected override Form OnGetWizardForm()
		{
			VirtualDriverWizard wiz = new VirtualDriverWizard("IP Controlled 16 Channel Amplifier");
			wiz.AddPage(new InfoWizardPage(this,"Information"));
			return wiz;
		}

		public override Control IdentifyControl
		{
			get
			{
				// The image is read from an embedded resource, and a new control is built on every
				// read of this property.
				Image ani = Image.FromStream( GetType().Assembly.GetManifestResourceStream("amp16_ip_quasario.res.amp_identifyAni.gif"));
				String str = "Press the select dial on the Amplifier, or type the network address below.";
				return new IdentifyControl(ani, str);
			}
		}
		public override Control PropertiesControl
		{
			get { return new PropertiesControl(this);}
		}
		public override void OnDataFromDriver(String xml)
		{
			// Stays true until the event below has been raised, so handlers running synchronously
			// see the change as coming from the driver.
			m_UpdatingFromDriver = true;
	
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the incoming XML are not
			// fetched.
			doc.XmlResolver = null;
			
			doc.LoadXml(xml);

			XmlNode currentStates;
			// The // query searches the whole document and returns only the first match.
			currentStates = doc.SelectSingleNode("//inputs_locked_state");
			bool SendUpdate = false;
			if ( currentStates != null )
			{
				// Boolean.Parse is case-insensitive: "true" or "False" parse, while "1" throws a
				// FormatException.
				InputsAreLocked = Boolean.Parse(currentStates.InnerXml);
				SendUpdate = true;
			}
			currentStates = doc.SelectSingleNode("//aux_firmware_version");
			if ( currentStates != null )
			{
				ZigbeeFirmwareVersion = currentStates.InnerText;
				SendUpdate = true;
			}
			currentStates = doc.SelectSingleNode("//firmware_version");
			if ( currentStates != null )
			{
				DeviceFirmwareVersion = currentStates.InnerText;
				SendUpdate = true;
			}
			// All three fields share one event tagged input_locked_state, so handlers read the
			// firmware values from the properties. A message holding only firmware_version still
			// raises it, carrying the current lock value.
			if (SendUpdate && OnEventProperty != null)
				OnEventProperty(Property.input_locked_state, InputsAreLocked);
			m_UpdatingFromDriver = false;
		}

		public bool UpdatingFromDriver
		{
			get
			{
				return m_UpdatingFromDriver;
			}
		}
		public bool InputsAreLocked 
		{ 
			get {return m_InputsLocked;}
			set {m_InputsLocked =value;}
		}
		/// <summary>
		/// Shown until a reply supplies a version.
		/// </summary>
		private string m_DeviceFirmwareVersion = "--";
		public string DeviceFirmwareVersion 
		{ 
			get {return m_DeviceFirmwareVersion;}
			set { m_DeviceFirmwareVersion =value; }
		}
		private string m_ZigbeeFirmwareVersion = "--";
		public string ZigbeeFirmwareVersion 
		{ 			
			get {return m_ZigbeeFirmwareVersion;}
			set {m_ZigbeeFirmwareVersion =value;}
		}

		public void QueryAllOutputStatus()
		{
			DriverCommand command = new DriverCommand("QUERY_ALL_OUTPUT_STATUS");
			DataToDriver(command.Data);
		}
	}
}
