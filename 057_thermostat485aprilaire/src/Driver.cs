/*
 * Parses XML messages from the connected driver, raising events for receive errors, incoming data
 * and serial-debug state, and caching the thermostat count and temperature scale. OnDataFromDriver
 * stores a new count or scale only when the reported value differs from the cached one, then
 * notifies listeners through OnNumStatsChanged or OnScaleChanged. GetProperties replays the cached
 * values to listeners. When either value is still unset, it sends a CURRENT_SETTINGS command so
 * that a later reply fills it in.
 */
using System.Xml;
using System.Windows.Forms;

using Quasario.Common.Driver;



namespace thermostat_485_aprilaire
{
	public class Driver : ProtocolBase
	{
		public event EventHandlerEvent OnEvent;
		
		public string DebugText
		{
			get { return m_propDebugText; }
			set 
			{
				m_propDebugText = value;
				if(OnEvent != null)
					OnEvent(Event.DebugText, m_propDebugText);
			}
		}
		//The delegates for events.
		public event NumStatsChangedHandler NumStatsChanged;
		public event ScaleChangedHandler ScaleChanged;

        //Declare driver variables
		public string m_propDebugText = "";
		private bool m_propDebugOn;
		public string m_decodedtext;
		
		/// <summary>
		/// Zero means no count has been received yet, and GetProperties then requests the current
		/// settings.
		/// </summary>
		private int m_numstats;
		/// <summary>
		/// "U" marks the scale as not yet reported; GetProperties treats it as unset.
		/// </summary>
		private string m_scale = "U";
		public Driver()
			: base("100044", "thermostat_485_aprilaire", "thermostat")
		{
			Connections.Add (new DriverConnection (5001, "THERMOSTAT", 2, false, "THERMOSTAT_PROXY"));
			Connections.Add (new DriverConnection (1, "Serial 485", 1, true, "RS_232"));
		}
		
		protected override System.Windows.Forms.Form OnGetWizardForm()
		{
			return null;
		}

		public override void OnDataFromDriver (string xml)
		{
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.LoadXml (xml);
			
			XmlNode node = xmlDoc.SelectSingleNode("//recverror");
			if(node != null){
				if(OnEvent != null)
					OnEvent (Event.RecvError, node.InnerXml);
			}
			
			node = xmlDoc.SelectSingleNode("//datain");
			if (node != null)
			{
				DebugText = node.InnerXml;
				m_propDebugText = node.InnerXml;
				if(OnEvent != null)
					OnEvent(Event.DebugText, m_propDebugText);
			}
			
			node = xmlDoc.SelectSingleNode("//serialdebug");
			if(node != null){
				if(OnEvent != null)
				{
					m_propDebugOn = (node.InnerXml == "1");
					OnEvent (Event.SerialDebug, node.InnerXml);
				}
			}
			
            node = xmlDoc.SelectSingleNode("//numstats");
            if (node != null)
            {
				// int.Parse throws on non-numeric content, so a malformed numstats element stops
				// the handler before the scale element is read.
				int tempnum = int.Parse(node.InnerXml);
				if (tempnum != m_numstats) 
				{
					m_numstats = tempnum;
        			OnNumStatsChanged();	
				}
            }

            node = xmlDoc.SelectSingleNode("//scale");
            if (node != null)
            {
				string tempscale = node.InnerXml;
				// Raises ScaleChanged only on a real change; for example, receiving "F" twice in a
				// row fires the event once.
				if (tempscale != m_scale) 
				{
        			m_scale = tempscale;
					OnScaleChanged();
				}
            }
			
        }

		protected void OnNumStatsChanged()
		{
			if (NumStatsChanged != null)
				NumStatsChanged(m_numstats);
		}

		protected void OnScaleChanged()
		{
			if (ScaleChanged != null)
				ScaleChanged(m_scale);
		}

		//Get thermostat device configuration
        public void GetProperties()
        {
			bool needcurrent = false;
            if (m_numstats > 0) //don't change numstats if it is already set
            {
				if (NumStatsChanged != null)
					NumStatsChanged(m_numstats); //m_numstats will be set in onDataFromDriver
            }
			else
				needcurrent = true;
			
			if (m_scale != "U")
            {
				if (ScaleChanged != null)
					ScaleChanged(m_scale); //m_scale will be set in onDataFromDriver
            }
			else
				needcurrent = true;
			
			// One request covers both missing values, and its reply reaches OnDataFromDriver,
			// which raises the change events.
			if(needcurrent)
			{
				DriverCommand comm = new DriverCommand(0, "CURRENT_SETTINGS", "", false);
            	DataToDriver(comm.Data); //get scale and numstats changes from here.
			}      
        }

        public override Control PropertiesControl
        {
            // Each read of this property builds a new control bound to this driver.
            get { return new PropertiesControl(this); }
        }
		
	}
}
