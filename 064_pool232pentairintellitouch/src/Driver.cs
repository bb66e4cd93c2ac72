/*
 * Links a serial pool controller to the host driver framework. The Driver class declares a pool
 * connection and a serial connection, turns XML messages coming from the driver side into typed
 * events, and sends commands back through DataToDriver. OnDataFromDriver looks for celsius,
 * datain, recverror, text and serialdebug elements and raises OnEvent for each one it finds, while
 * also updating the stored scale, debug text and debug flag. PropertiesControl subscribes to
 * OnEvent and reads these public fields, so they are the state the two classes share.
 */
#region Using directives

using System;
using System.Xml;
using System.Diagnostics;

using Quasario.Common;
using Quasario.Common.Driver;

#endregion

namespace pool_232_pentair_intellitouch
{
	#region Enums
	enum ControlConnection
	{
		RS_232 = 1
	}

	enum ProxyConnection
	{
        POOL=5001		
	}
	public enum Event
	{
		DebugText,
        RecvError,
		SerialDebug,
        Display,
        ScaleChanged
    }
	#endregion

	#region Driver Object
	/// <summary>
	/// Handlers receive the event kind and the inner XML text of the element that triggered it.
	/// </summary>
	public delegate void EventHandlerEvent(Event e, string val);

	public class Driver : ProtocolBase
	{
		#region local variables
		public event  EventHandlerEvent OnEvent;	
		
		public string m_propDebugText = "";

        public string m_Scale = "F";
        public bool m_HasSpa = true;
        public bool m_HasPool = true;
        public bool m_HasAir = true;
        public bool m_HasSolar = true;

		private bool m_propDebugOn	= false;

		private int m_propSelectedPartition;
        

        public string m_decodedtext;
		#endregion

		#region Constructor
		public Driver() : base("id_pool_232_pentair_intellitouch", "pool_232_pentair_intellitouch", "pool")
		{
            // The pool connection is registered as an existing one and the serial link as
            // optional; the numeric ids come from the two enums above.
            Connections.Add(new DriverConnection((int)ProxyConnection.POOL, "Pool", (int)DriverConnection.ConnectionTypes.EXISTING, false, "POOL"));
			Connections.Add(new DriverConnection((int)ControlConnection.RS_232, "Serial 232", (int)DriverConnection.ConnectionTypes.OPTIONAL, true, "RS_232"));
		}
		#endregion

		#region Driver Properties
		//Partition Number
		public int SelectedPartition 
		{
			get { return m_propSelectedPartition; }
			set {m_propSelectedPartition = value; }
		}
		//Debug Status
		public bool DebugOn
		{
			get{return m_propDebugOn;}
			set{m_propDebugOn = value;}
		}
        //Temperature Scale (F or C)
        public string Scale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }
		//Debug Text
		public string DebugText
		{
			get {return m_propDebugText;}
			set
			{
				m_propDebugText = value;
				// Setting DebugText raises a DebugText event, so the assignment in
				// OnDataFromDriver is what notifies listeners of new serial data.
				if (OnEvent != null) this.OnEvent(Event.DebugText, m_propDebugText);
			}
		}

		#endregion

		#region Overrides
		protected override System.Windows.Forms.Form OnGetWizardForm()
		{
			Quasario.Common.Driver.WizardPages.VirtualDriverWizard vp = new Quasario.Common.Driver.WizardPages.VirtualDriverWizard("Serial Controlled Pool Controller");
			vp.AddPage(new Quasario.Common.Driver.WizardPages.InfoWizardPage(this, "Information"));
			return vp;
		}
		

		public override void OnDataFromDriver(string xml)
		{
			XmlDocument doc = new XmlDocument();
			// LoadXml throws on malformed XML before any event fires. Each element below is
			// checked on its own, so one message can raise several events, in the order celsius,
			// datain, recverror, text, serialdebug; the // path takes the first match at any
			// depth.
			doc.LoadXml(xml);

            //get scale change event when user toggles between C and F on the control panel
            XmlNode temp = doc.SelectSingleNode("//celsius");
            if (temp != null)
            {
                // Scale takes the node text as it stands, e.g. "C" from <celsius>C</celsius>.
                Scale = temp.InnerXml;
                if (this.OnEvent != null)
                {
                    this.OnEvent(Event.ScaleChanged, temp.InnerXml);
                }
            }

            //get debug text
            temp = doc.SelectSingleNode("//datain");
			if (temp != null)
			{
				DebugText = temp.InnerXml;
			}

            temp = doc.SelectSingleNode("//recverror");
            if (temp != null)
            {
                if (this.OnEvent != null)
                {
                    this.OnEvent(Event.RecvError, temp.InnerXml);
                }
            }

            temp = doc.SelectSingleNode("//text");
            if (temp != null)
            {
                if (this.OnEvent != null)
                {
                    this.OnEvent(Event.Display, temp.InnerXml);
                }
            }
            
			temp = doc.SelectSingleNode("//serialdebug");
			if (temp != null)
			{
				// The stored DebugOn flag is only updated when a handler is attached, and it
				// becomes true only for the exact text "1".
				if (this.OnEvent != null)
				{
					this.m_propDebugOn = (temp.InnerXml == "1");
					this.OnEvent(Event.SerialDebug, temp.InnerXml);
				}
			}

		}

		public override System.Windows.Forms.Control PropertiesControl
		{
			get	
			{					
				// Each read builds a new panel bound to this driver.
				return new PropertiesControl(this);
			}
		}

		public void GetProperties()
		{
			// Sends a GET_PROPERTIES command to the driver side; PropertiesControl calls this on
			// load after subscribing to OnEvent.
			DriverCommand dc = new DriverCommand("GET_PROPERTIES");
			DataToDriver(dc.Data);
		}

		#endregion
	}
	#endregion
}
