/*
 * Drives a dimmable light. User-side property setters and requests become DriverCommand data
 * passed to DataToDriver. Device replies come in as XML through OnDataFromDriver, which writes
 * them back into the same properties and raises OnEvent. The m_UpdatingFromDevice flag is the
 * shared switch that tells each setter whether it is echoing device state as an event or sending a
 * new command. Going online triggers a full property request, and the rest of the class supplies
 * the designer with command names, descriptions, property XML and UI controls.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;
using log4net;

namespace light
{
	/// <summary>
	/// This is the class that will actually talk to the outside world through the communication port.
	/// You should place any device communication or protocol implemented here.
	/// </summary>
	public class Driver : DriverBase, IDriverProperties
	{
		/// <summary>
		/// Logger keyed to the declaring type; only the catch block in OnDataFromDriver writes to
		/// it.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Inclusive 0..100 range checked by the PresetLevel, LastLightLevel, MaxOnLevel,
        /// MinOnLevel and StartOnLevel setters; values outside it are silently dropped.
        /// </summary>
        public const int c_LightMaxLevel = 100;
        public const int c_LightMinLevel = 0;

		/// <summary>
		/// Raised with an event kind and an integer value; setters invoke it without a null check.
		/// </summary>
		public event EventHandlerEvent OnEvent;
		/// <summary>
		/// The only source for IDriverProperties.GetProperties; when nothing is subscribed that
		/// method returns null.
		/// </summary>
		internal event GetPropertiesEventHandler OnGetProperties;


        public Driver()
            : base("10", "Light", "light")
		{
			// Subscribing a no-op handler keeps OnEvent non-null, so the unguarded OnEvent(...)
			// calls in the setters cannot throw a NullReferenceException.
			OnEvent += new EventHandlerEvent(this.EventHandlerDummy);
		}

        ~Driver()
		{
        	// A new delegate with the same target and method compares equal, so this removes the
        	// handler added in the constructor.
        	OnEvent -= new EventHandlerEvent(this.EventHandlerDummy);
		}

		private void EventHandlerDummy(Event e, int val)
		{
		}

		private bool m_Online = false;
		public bool Online
		{
			get
			{
				return m_Online;
			}
			set
			{
				// Acts only on a change: false to true first sends GET_PROPERTIES and then raises
				// Event.Online with 1, true to false raises it with 0, and setting the current
				// value again does nothing.
				if (m_Online != value)
				{
					m_Online = value;
					if (m_Online)
					{
						GetProperties();
					}
					OnEvent(Event.Online, m_Online ? 1 : 0);
				}
			}
		}
        /// <summary>
        /// Last click ramp rates accepted from the device; OnDataFromDriver restores these when a
        /// reply disagrees with the requested value.
        /// </summary>
        private int m_currentClickRampRateUp;
        private int m_currentClickRampRateDown;
        private int m_propClickRampRateUp;//Driver Properties
        public int ClickRampRateUp
        {
            get { return m_propClickRampRateUp; }
            set
            {
                // Stored before branching and with no range check; outside a device update this
                // sends SET_CLICK_RAMP_RATE_UP, otherwise it only raises the event so a device
                // reply is not sent back as a command.
                m_propClickRampRateUp = value;
                if (m_UpdatingFromDevice)
                    this.OnEvent(Event.ClickRampRateUp, m_propClickRampRateUp);
                else
                {
                    DriverCommand cmd = new DriverCommand("SET_CLICK_RAMP_RATE_UP");
                    cmd.AddStaticParameter("RATE", m_propClickRampRateUp);
                    DataToDriver(cmd.Data);
                }
            }
        }

        private int m_propClickRampRateDown;
        public int ClickRampRateDown
        {
            get { return m_propClickRampRateDown; }
            set
            {
                m_propClickRampRateDown = value;
                if (m_UpdatingFromDevice)
                    this.OnEvent(Event.ClickRampRateDown, m_propClickRampRateDown);
                else
                {
                    DriverCommand cmd = new DriverCommand("SET_CLICK_RAMP_RATE_DOWN");
                    // Reads the getter, which returns the value just stored one line earlier.
                    cmd.AddStaticParameter("RATE", ClickRampRateDown);
                    DataToDriver(cmd.Data);
                }
            }
        }

        private int m_propPresetLevel;
        public int PresetLevel
        {
            get { return m_propPresetLevel; }
            set
            {
                // A value such as 150 leaves the old level in place, with no event and no command.
                if ((c_LightMinLevel <= value) && (value <= c_LightMaxLevel))
                {
                    m_propPresetLevel = value;
                    if (m_UpdatingFromDevice)
                        this.OnEvent(Event.PresetLevel, m_propPresetLevel);
                    else
                    {
                        DriverCommand cmd = new DriverCommand("SET_PRESET_LEVEL");
                        cmd.AddStaticParameter("LEVEL", m_propPresetLevel);
                        DataToDriver(cmd.Data);
                    }
                }
            }
        }

        private int m_lastLightLevel;
        public int LastLightLevel
        {
            get { return m_lastLightLevel; }
            set
            {
                if ((c_LightMinLevel <= value) && (value <= c_LightMaxLevel))
                {
                    m_lastLightLevel = value;
                    // Raises LEVEL_CHANGED whether or not a device update is running, and never
                    // sends a command.
                    OnEvent(Event.LEVEL_CHANGED, m_lastLightLevel);
                }
            }
        }

        /// <summary>
        /// MaxOnLevel, MinOnLevel, StartOnLevel and StartOnRate are only stored, with no event or
        /// command; MaxOnLevel defaults to 100 and the others to 0.
        /// </summary>
        private int m_maxOnLevel = 100;
        public int MaxOnLevel
        {
            get { return m_maxOnLevel; }
            set
            {
                if ((c_LightMinLevel <= value) && (value <= c_LightMaxLevel))
                {
                    m_maxOnLevel = value;
                }
            }
        }

        private int m_minOnLevel;
        public int MinOnLevel
        {
            get { return m_minOnLevel; }
            set
            {
                if ((c_LightMinLevel <= value) && (value <= c_LightMaxLevel))
                {
                    m_minOnLevel = value;
                }
            }
        }

        private int m_startOnLevel;
        public int StartOnLevel
        {
            get { return m_startOnLevel; }
            set
            {
                if ((c_LightMinLevel <= value) && (value <= c_LightMaxLevel))
                {
                    m_startOnLevel = value;
                }
            }
        }
        
        private int m_startOnRate;
        public int StartOnRate
        {
            get { return m_startOnRate; }
            set
            {
                // Unlike the level properties, no range check is applied here.
                m_startOnRate = value;
            }
        }

        /// <summary>
        /// True only while OnDataFromDriver runs; setters read it to choose between raising an
        /// event and sending a command.
        /// </summary>
        private bool m_UpdatingFromDevice = false;

	    string IDriverProperties.GetProperties()
	    {
		    if (OnGetProperties != null)
		    {
			    return OnGetProperties();
		    }
		
		    return null;
	    }

	    /// <summary>
	    /// Sets the properties based on the property XML received.
	    /// XmlDoc must match the schema in DriverData.DriversXSD.properties
	    /// </summary>
	    public void SetProperties(String properties)
	    {
		    // Null or empty input returns without sending anything.
		    if (properties == null || properties.Length == 0)
			    return;
		
		    XmlDocument doc = new XmlDocument();
		    // With no resolver, external DTDs and entities named in the XML are not fetched.
		    doc.XmlResolver = null;
		    doc.LoadXml(properties);

            XmlNode propNode;

            // Each element is found anywhere in the document (first match only), and its raw text
            // goes out typed as INTEGER without being parsed here, through DataToDriverEx rather
            // than DataToDriver. Local fields change only when the device replies, and missing
            // elements are skipped.
            propNode = doc.SelectSingleNode("//click_ramp_rate_up");
            if (propNode != null)
            {
                String pValue = propNode.InnerText;
                DriverCommand cmd = new DriverCommand("SET_CLICK_RAMP_RATE_UP");
                cmd.AddStaticParameter("RATE", "INTEGER", pValue);
                DataToDriverEx(cmd.Data);
            }

            propNode = doc.SelectSingleNode("//click_ramp_rate_down");
            if (propNode != null)
            {
                String pValue = propNode.InnerText;
                DriverCommand cmd = new DriverCommand("SET_CLICK_RAMP_RATE_DOWN");
                cmd.AddStaticParameter("RATE", "INTEGER", pValue);
                DataToDriverEx(cmd.Data);
            }

            propNode = doc.SelectSingleNode("//preset_level");
            if (propNode != null)
            {
                String pValue = propNode.InnerText;
                DriverCommand cmd = new DriverCommand("SET_PRESET_LEVEL");
                cmd.AddStaticParameter("LEVEL", "INTEGER", pValue);
                DataToDriverEx(cmd.Data);
            }
	    }

	    /// <summary>
	    /// Tell the calling application the name of what this Behavioral Class command is.
	    /// 
	    /// In general this is the same as the name parameter in the DriversXSD.commands.command file
	    /// </summary>
	    public string BC_CommandToName(Command command)
	    {
		    // Maps each supported command to its enum-style name; any command not listed yields an
		    // empty string.
		    switch (command)
		    {
			    case Command.ON:
				    return "ON";
			    case Command.OFF:
				    return "OFF";
			    case Command.SET_LEVEL:
				    return "SET_LEVEL";
			    case Command.RAMP_TO_LEVEL:
				    return "RAMP_TO_LEVEL";

                case Command.TOGGLE:
                    return "TOGGLE";
                case Command.SET_ALL_LED:
                    return "SET_ALL_LED";
                case Command.SET_TOP_LED_ON:
                    return "SET_TOP_LED_ON";
                case Command.SET_TOP_LED_OFF:
                    return "SET_TOP_LED_OFF";
                case Command.SET_BOTTOM_LED_OFF:
                    return "SET_BOTTOM_LED_OFF";
                case Command.SET_BOTTOM_LED_ON:
                    return "SET_BOTTOM_LED_ON";
                case Command.PUSH_TOP_BUTTON:
                    return "PUSH_TOP_BUTTON";
                case Command.RELEASE_TOP_BUTTON:
                    return "RELEASE_TOP_BUTTON";
                case Command.CLICK_TOP_BUTTON:
                    return "CLICK_TOP_BUTTON";
                case Command.PUSH_BOTTOM_BUTTON:
                    return "PUSH_BOTTOM_BUTTON";
                case Command.RELEASE_BOTTOM_BUTTON:
                    return "RELEASE_BOTTOM_BUTTON";
                case Command.CLICK_BOTTOM_BUTTON:
                    return "CLICK_BOTTOM_BUTTON";
                case Command.PUSH_TOGGLE_BUTTON:
                    return "PUSH_TOGGLE_BUTTON";
                case Command.RELEASE_TOGGLE_BUTTON:
                    return "RELEASE_TOGGLE_BUTTON";
                case Command.CLICK_TOGGLE_BUTTON:
                    return "CLICK_TOGGLE_BUTTON";
		    }
		    return "";
	    }

	    /// <summary>
	    /// Tell the calling application the description of what this Behavioral Class command does.
	    /// 
	    /// In general this is the same as the description parameter in the DriversXSD.commands.command file
	    /// </summary>
	    public string BC_CommandToDescription(Command command)
	    {
		    // "NAME" is placeholder text in every description; commands marked UNSUPPORTED still
		    // have names above, and unlisted commands yield an empty string.
		    switch (command)
		    {
			    case Command.ON:
				    return "Turn on the NAME";
			    case Command.OFF:
				    return "Turn off the NAME";
			    case Command.SET_LEVEL:
				    return "UNSUPPORTED";
			    case Command.RAMP_TO_LEVEL:
				    return "UNSUPPORTED";
                case Command.TOGGLE:
                    return "Toggle the NAME";
                case Command.SET_ALL_LED:
                    return "UNSUPPORTED";
                case Command.SET_TOP_LED_ON:
                    return "UNSUPPORTED";
                case Command.SET_TOP_LED_OFF:
                    return "UNSUPPORTED";
                case Command.SET_BOTTOM_LED_OFF:
                    return "UNSUPPORTED";
                case Command.SET_BOTTOM_LED_ON:
                    return "UNSUPPORTED";
                case Command.PUSH_TOP_BUTTON:
                    return "Press the top button on the NAME";
                case Command.RELEASE_TOP_BUTTON:
                    return "Release the top button on the NAME";
                case Command.CLICK_TOP_BUTTON:
                    return "Click the top button on the NAME";
                case Command.PUSH_BOTTOM_BUTTON:
                    return "Press the bottom button on the NAME";
                case Command.RELEASE_BOTTOM_BUTTON:
                    return "Release the bottom button on the NAME";
                case Command.CLICK_BOTTOM_BUTTON:
                    return "Click the bottom button on the NAME";
                case Command.PUSH_TOGGLE_BUTTON:
                    return "Push the toggle button on the NAME";
                case Command.RELEASE_TOGGLE_BUTTON:
                    return "Release the toggle button on the NAME";
                case Command.CLICK_TOGGLE_BUTTON:
                    return "Click the toggle button on the NAME";
		    }
		    return "";
	    }

        public override void OnDataFromDriver(String xml)
        {
            // Set before parsing and cleared after the try/catch, so it is reset even when parsing
            // fails.
            m_UpdatingFromDevice = true;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode node;

                // An Error element shows a modal box, but the remaining elements are still
                // processed.
                node = doc.SelectSingleNode("//Error");
                if (node != null)
                {
                    String error = node.InnerXml;
                    MessageBox.Show(error, "Ramp Rate Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                string errMessage = "The click ramp rate must be less than or equal to the hold ramp rate";

                node = doc.SelectSingleNode("//click_ramp_rate_up");
                if (node != null)
                {
                    // A stored 0 is taken as uninitialized, and the reported rate is accepted.
                    // Otherwise the reply must match the requested rate. Example: current 5, user
                    // sets 8, so 8 is stored and the command is sent; a reply of 5 differs from 8,
                    // so the message is shown and 5 is reapplied. A reply of 8 is accepted, and
                    // the current rate becomes 8.
                    if (m_propClickRampRateUp == 0)// if the thumb is at 0 then it has not had its value initialized yet
                    {
                        ClickRampRateUp = int.Parse(node.InnerXml);
                        m_currentClickRampRateUp = ClickRampRateUp;
                    }
                    else
                    {
                        if (int.Parse(node.InnerXml) != m_propClickRampRateUp)
                        {
                            MessageBox.Show(errMessage, "Parameter Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Runs with the flag set, so this only raises the event; no command
                            // goes back to the device.
                            ClickRampRateUp = m_currentClickRampRateUp;
                        }
                        else
                        {
                            ClickRampRateUp = int.Parse(node.InnerXml);
                            m_currentClickRampRateUp = ClickRampRateUp;
                        }
                    }
                }

                node = doc.SelectSingleNode("//click_ramp_rate_down");
                if (node != null)
                {

                    // Same acceptance rule as the up rate, using its own stored and current
                    // fields.
                    if (m_propClickRampRateDown == 0)// if the thumb is at 0 then it has not had its value initialized yet
                    {
                        ClickRampRateDown = int.Parse(node.InnerXml);
                        m_currentClickRampRateDown = ClickRampRateDown;
                    }
                    else
                    {
                        if (int.Parse(node.InnerXml) != m_propClickRampRateDown)
                        {
                            MessageBox.Show(errMessage, "Parameter Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ClickRampRateDown = m_currentClickRampRateDown;
                        }
                        else
                        {
                            ClickRampRateDown = int.Parse(node.InnerXml);
                            m_currentClickRampRateDown = ClickRampRateDown;
                        }
                    }
                }

                node = doc.SelectSingleNode("//preset_level");
                if (node != null)
                {
                    // Out-of-range levels are ignored by the setter; in-range ones raise
                    // Event.PresetLevel.
                    PresetLevel = int.Parse(node.InnerXml);
                }

                node = doc.SelectSingleNode("//online");
                if (node != null)
                {
                    // Convert.ToBoolean accepts "true" or "false" in any case; other text throws,
                    // and the catch then skips every element after this one.
                    Online = Convert.ToBoolean(node.InnerXml);
                }

                node = doc.SelectSingleNode("//light_level");
                if (node != null)
                {
                    LastLightLevel = int.Parse(node.InnerXml);
                }

                // Both elements feed LastLightLevel; when both are present, light_level_init is
                // applied last and wins, and LEVEL_CHANGED is raised twice.
                node = doc.SelectSingleNode("//light_level_init");
                if (node != null)
                {
                    LastLightLevel = int.Parse(node.InnerXml);
                }

                node = doc.SelectSingleNode("//max_on_level");
                if (node != null)
                {
                    // These four values are only stored; nothing is raised or sent.
                    MaxOnLevel = int.Parse(node.InnerXml);
                }

                node = doc.SelectSingleNode("//min_on_level");
                if (node != null)
                {
                    MinOnLevel = int.Parse(node.InnerXml);
                }

                node = doc.SelectSingleNode("//start_on_level");
                if (node != null)
                {
                    StartOnLevel = int.Parse(node.InnerXml);
                }

                node = doc.SelectSingleNode("//start_on_rate");
                if (node != null)
                {
                    StartOnRate = int.Parse(node.InnerXml);
                }
            }
            catch (Exception e)
            {
                // Malformed XML or non-numeric text ends the parse here. Elements applied before
                // the failure stay applied, and later ones are skipped.
                log.Error("Error parsing xml from driver ", e);
            }
            m_UpdatingFromDevice = false;
        }
	    /// <summary>
	    /// Get all properties of the device.
	    /// </summary>
	    public void GetProperties()
	    {
        	// The answer arrives later through OnDataFromDriver; the Online setter calls this on
        	// the false-to-true change.
        	DriverCommand cmd = new DriverCommand("GET_PROPERTIES");
			DataToDriver(cmd.Data);
	    }
		
	    /// <summary>
	    /// Get the connected state of the device.
	    /// </summary> 
		public void GetConnectedState()
		{
			// Sends the request only; any reply is handled by OnDataFromDriver.
			DriverCommand cmd = new DriverCommand("GET_CONNECTED_STATE");
			DataToDriver(cmd.Data);
		}

		/// <summary>
	    /// Get the light level of the device.
	    /// </summary>
		public void GetLightLevel()
		{
			// Sends the request only; a light_level reply updates LastLightLevel in
			// OnDataFromDriver.
			DriverCommand cmd = new DriverCommand("GET_LIGHT_LEVEL");
			DataToDriver(cmd.Data);
		}
		
		/// <summary>
		/// This function returns a Control that can be used for "Control" display.
		/// DONT override if "Control" is not needed.
		/// </summary>
		/// <returns></returns>
		public override Control ControlControl
		{
			get
			{
				// Each read builds a new control bound to this driver.
				return new ControlControl(this);
			}
		}

		/// <summary>
		/// This function returns a Control that can be used to configure the member variables of this instance
		/// DONT override if "Properties" are not needed.
		/// </summary>
		/// <returns></returns>
		public override Control PropertiesControl
		{
			get
			{
				// Returns null only when the capability exists and parses as true; Boolean.Parse
				// throws if its text is neither "true" nor "false".
				if(HasCapability("hide_proxy_properties") && Boolean.Parse(GetCapability("hide_proxy_properties")) == true)
					return null;
				else
					return new PropertiesControl(this);
			}
		}

		public override Control IconControl
		{
			get
			{
				return new IconControl(this);
			}
		}

		public override Control CommandsControl
		{
			get
			{
				return new CommandsControl(this);
			}
		}

		public override Control ConditionalsControl
		{
			get
			{
                // The same control class serves conditionals and loops, and CodeItemType selects
                // which one it edits.
                return new ConditionalsControl(this, CodeItemType.CONDITIONAL);
			}
		}

		public override Control LoopsControl
		{
			get
			{
                // Shares ConditionalsControl with the conditionals view, differing only in the
                // LOOP item type.
                return new ConditionalsControl(this, CodeItemType.LOOP);
			}
		}

		public override Control EventsControl
		{
			get
			{
				// Like the other controls, a fresh instance is created on every read.
				return new EventsControl(this);
			}
		}
	}
}
