/*
 * Two-outlet IP module driver that turns user-side property changes into DriverCommand XML sent
 * through DataToDriver or DataToDriverEx, and turns XML replies from the driver back into cached
 * fields and OnPropertyChanged notifications. GetProperties asks the driver for a GET_PROPERTIES
 * report, and the answer is parsed later in OnDataFromDriver. The shared m_UpdatingFromDriver flag
 * is set while a reply is being parsed. During that time the LED and relay setters only store the
 * reported value and do not send it back to the driver. Settings that come from a properties
 * editor as XML go through SetProperties, which sends only the elements present.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Reflection;

using Quasario;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace outlet_ip_quasario
{
    public class Driver : ProtocolBase, IDriverProperties
    {
        /// <summary>
        /// Used only by the explicit IDriverProperties.GetProperties below, which returns null when
        /// no handler is attached.
        /// </summary>
        internal event GetPropertiesEventHandler OnGetProperties;
        public event EventHandlerProperty OnPropertyChanged;

        /// <summary>
        /// Placeholder shown for firmware version and MAC address until the driver reports them.
        /// </summary>
        const string  c_UnknownProperty = "-";
        const string m_RelayStateStr_CLOSED = "STATE_CLOSED";
        const string m_RelayStateStr_OPENED = "STATE_OPENED";

        /// <summary>
        /// Device on/off is matched against the same texts the relays use: a device reported as
        /// "STATE_CLOSED" counts as ON.
        /// </summary>
        const string m_DeviceStr_OFF = "STATE_OPENED";
        const string m_DeviceStr_ON = "STATE_CLOSED";
        const string m_DeviceStr_UNLEARNED = "UNLEARNED";

        bool m_online;
        bool m_AreLoading;
        bool m_HasBeenInitialized;
        bool m_UpdatingFromDriver;
        /// <summary>
        /// These hold their enum's default value until an outlet_N_bound or device_N_settling_time
        /// element arrives.
        /// </summary>
        BindingState m_Bound1State;
        BindingState m_Bound2State;
        SettlingTime m_Settling1Time;
        SettlingTime m_Settling2Time;

        string m_CurrentFirmwareVersion = c_UnknownProperty;
        string m_CurrentMACAddress = c_UnknownProperty;
        /// <summary>
        /// The LED and relay flags start true and the devices start UNLEARNED, so the UI shows
        /// these values before the first driver report.
        /// </summary>
        bool m_LEDStateFlag = true;
        bool m_Relay1StateFlag = true;
        bool m_Relay2StateFlag = true;
        PowerState m_Device1State = PowerState.UNLEARNED;
        PowerState m_Device2State = PowerState.UNLEARNED;    

        public Driver() : base( "100059", "outlet_ip_quasario", "light" )
        { 
        }

        /// <summary>
        /// Explicit interface member, separate from the public GetProperties() further down, which
        /// sends a command to the driver instead of returning text.
        /// </summary>
        string IDriverProperties.GetProperties()
        {
            if (OnGetProperties == null)
                return null;

            return OnGetProperties();
        }

        public void SetProperties(string properties)
        {
            // Sets the needed parameters from the IP module.

            if(properties != null && properties.Length > 0)
            {
                // LoadXml throws XmlException on malformed text. Each setting below is optional,
                // is found anywhere in the tree through "//", and only its first match is used.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(properties);

                XmlNode node = xmlDoc.SelectSingleNode("//leds_enabled");
                if(node != null)
                {
                    // Convert.ToBoolean accepts "true" or "false" in any case and throws
                    // FormatException on anything else. Sending bool.ToString() then puts "True"
                    // or "False" in the parameter even though it is declared INTEGER.
                    bool mLedsEnabled = Convert.ToBoolean(node.InnerText);

                    DriverCommand dc = new DriverCommand("SET_LED_STATE");
                    dc.AddStaticParameter("LED_State","INTEGER",mLedsEnabled.ToString());
                    DataToDriver(dc.Data);						
                }

                node = xmlDoc.SelectSingleNode("//hold_ramp_rate_up_1");					
                if(node != null)
                {
                    string rateVal = node.InnerText;

                    DriverCommand dc = new DriverCommand("SET_HOLD_RAMP_RATE_UP");
                    dc.AddStaticParameter("OUTLET","STRING","1");
                    dc.AddStaticParameter("RATE","STRING",rateVal);
                    // Ramp rates go out through DataToDriverEx, unlike the LED command. The rate
                    // text is passed on unchanged, and the outlet is chosen by the static "1" or
                    // "2" parameter.
                    DataToDriverEx(dc.Data);												
                }

                node = xmlDoc.SelectSingleNode("//hold_ramp_rate_down_1");					
                if(node != null)
                {						
                    string rateVal = node.InnerText;

                    DriverCommand dc = new DriverCommand("SET_HOLD_RAMP_RATE_DOWN");
                    dc.AddStaticParameter("OUTLET","STRING","1");
                    dc.AddStaticParameter("RATE","STRING",rateVal);
                    DataToDriverEx(dc.Data);												
                }

                node = xmlDoc.SelectSingleNode("//hold_ramp_rate_up_2");					
                if(node != null)
                {
                    string rateVal = node.InnerText;

                    DriverCommand dc = new DriverCommand("SET_HOLD_RAMP_RATE_UP");
                    dc.AddStaticParameter("OUTLET","STRING","2");
                    dc.AddStaticParameter("RATE","STRING",rateVal);
                    DataToDriverEx(dc.Data);												
                }

                node = xmlDoc.SelectSingleNode("//hold_ramp_rate_down_2");					
                if(node != null)
                {
                    string rateVal = node.InnerText;

                    DriverCommand dc = new DriverCommand("SET_HOLD_RAMP_RATE_DOWN");
                    dc.AddStaticParameter("OUTLET","STRING","2");
                    dc.AddStaticParameter("RATE","STRING",rateVal);
                    DataToDriverEx(dc.Data);												
                }
            }
        }

        public void GetProperties() 
        {
            // Only requests the report. The values come back asynchronously as XML through
            // OnDataFromDriver, which updates the fields and raises OnPropertyChanged.
            DriverCommand dc = new DriverCommand("GET_PROPERTIES");
            DataToDriver(dc.Data);		
        }

        public bool Online
        {
            get { return m_online; }
            set 
            { 
                // Raises the change even when the value is unchanged, so every online_changed
                // report reaches listeners.
                m_online = value;
                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.online, m_online);
            }
        }

        public override Control ControlControl
        {
            get 
            {				
                //  set if exists
                String setLevelCapability = GetCapability("set_level");
                // The control panel is offered only when the "set_level" capability is empty or
                // equals "false" in any case. Any other value makes this getter return null.
                if (setLevelCapability == "" ||
                    setLevelCapability.ToUpper() == "FALSE")
                {
                    return new ControlControl(this);
                }

                return null; 
            }
        }

        public override Control PropertiesControl
        {
            get						
            { 			
                // A new control is built on every read, and it receives this driver so that it can
                // use the properties below.
                return new PropertiesControl(this); 
            }		
        }

        public void CheckInitialization()
        {
            if(!m_HasBeenInitialized)
            {
                // Sets the flag the first time it is called. Later calls change nothing.
                m_HasBeenInitialized = true;
            }
        }

        public override Control IdentifyControl
        {
            get 
            {
                // The resource name must match the embedded GIF's namespace-qualified manifest
                // name. A new Image is loaded on every read.
                Image image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("outlet_ip_quasario.res.outletdimmer_identify.gif")); 

                string directions = null;

                directions = "Press the button on the Outlet Module four times, or type the network address below.";
                
                return new Quasario.Common.Driver.IdentifyControl(image, directions);
            }
        }

        public bool AreLoading
        {
            set { m_AreLoading = value; }
            get { return m_AreLoading; }
        }

        public string CurrentFirmwareVersion
        {
            set { m_CurrentFirmwareVersion = value; }
            get { return m_CurrentFirmwareVersion; }
        }

        public string CurrentMACAddress
        {
            set { m_CurrentMACAddress = value; }
            get { return m_CurrentMACAddress; }
        }

        public bool LEDStateFlag
        {
            set
            {
                m_LEDStateFlag = value;

                // Send update to driver if not already doing an update from driver.
                if(!m_UpdatingFromDriver)
                {
                    DriverCommand dc = new DriverCommand("SET_LED_STATE");
                    dc.AddStaticParameter("LED_State","INTEGER",m_LEDStateFlag.ToString());
                    DataToDriver(dc.Data);						
                }
            }
            get { return m_LEDStateFlag; }
        }

        public bool Relay1Flag
        {
            set
            {
                m_Relay1StateFlag = value;
                // Send update to driver if not updating from driver.
                if(!m_UpdatingFromDriver)
                {
                    DriverCommand dc = new DriverCommand("SET_RELAY_STATE");
                    dc.AddStaticParameter("ID","INTEGER","1");
                    // true is sent as "STATE_CLOSED" and false as "STATE_OPENED". The same strings
                    // are matched when a relay state is read back in OnDataFromDriver.
                    dc.AddStaticParameter("State","INTEGER",(m_Relay1StateFlag?m_RelayStateStr_CLOSED:m_RelayStateStr_OPENED));
                    DataToDriver(dc.Data);						
                }
            }
            get { return m_Relay1StateFlag; }
        }

        public bool Relay2Flag
        {
            set
            {
                m_Relay2StateFlag = value;
                // Send update to driver if not updating from driver.
                if(!m_UpdatingFromDriver)
                {
                    DriverCommand dc = new DriverCommand("SET_RELAY_STATE");
                    dc.AddStaticParameter("ID","INTEGER","2");
                    // Same mapping as relay 1, addressed by ID "2".
                    dc.AddStaticParameter("State","INTEGER",(m_Relay2StateFlag?m_RelayStateStr_CLOSED:m_RelayStateStr_OPENED));
                    DataToDriver(dc.Data);						
                }
            }
            get { return m_Relay2StateFlag; }
        }

        public PowerState Device1State
        {
            // Device, binding and settling properties only cache values. Setting them sends
            // nothing to the driver.
            set { m_Device1State = value; }
            get { return m_Device1State; }
        }

        public PowerState Device2State
        {
            set { m_Device2State = value; }
            get { return m_Device2State; }
        }

        public BindingState Bound1State
        {
            set { m_Bound1State = value; }
            get { return m_Bound1State; }
        }

        public BindingState Bound2State
        {
            set { m_Bound2State = value; }
            get { return m_Bound2State; }
        }

        public SettlingTime Settling1Time
        {
            set { m_Settling1Time = value; }
            get { return m_Settling1Time; }
        }

        public SettlingTime Settling2Time
        {
            set { m_Settling2Time = value; }
            get { return m_Settling2Time; }
        }
        
        public override void OnDataFromDriver( string xml )
        {				

            // Read the XML from the driver and extract the state information.
            // Update the device image state to reflect this state.		

            m_UpdatingFromDriver = true;

            XmlDocument xmlDoc = new XmlDocument();
            // The flag is already set, so the setter calls below only cache the reported values.
            xmlDoc.LoadXml(xml);

            // With no listener the reply is dropped entirely and no cached field is updated. The
            // flag is cleared first so that later user changes are still sent.
            if(OnPropertyChanged == null)
            {
                m_UpdatingFromDriver = false;
                return;
            }

            // Check for error.
            XmlNode nodeError = xmlDoc.SelectSingleNode("//Error");
            if (nodeError != null)
            {
                string errorDesc = nodeError.InnerXml;
                // The error text is only shown to the user. Parsing continues, so other elements
                // in the same reply are still applied.
                MessageBox.Show(errorDesc, "Ramp Rate Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }                

            // Firmware version.
            XmlNode node = xmlDoc.SelectSingleNode("//firmware_version");
            if (node != null)
            {
                CurrentFirmwareVersion = node.InnerXml;
                // Strips double quotes, so a value reported as "\"x\"" is stored and announced as
                // x.
                CurrentFirmwareVersion = CurrentFirmwareVersion.Replace("\"","");
                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.firmware_version, CurrentFirmwareVersion);
            }				

            // MAC address.
            node = xmlDoc.SelectSingleNode("//mac_address");
            if (node != null)
            {
                CurrentMACAddress = node.InnerXml;
                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.mac_address, CurrentMACAddress);
            }

            // LED state.
            node = xmlDoc.SelectSingleNode("//led_state");
            if (node != null)
            {
                // Only the exact text "1" means on. Any other text, including "true", turns the
                // flag off.
                if (node.InnerXml == "1")
                    LEDStateFlag = true;
                else
                    LEDStateFlag = false;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.led_state, LEDStateFlag as object);
            }

            // Relay 1 state state.
            node = xmlDoc.SelectSingleNode("//relay_1_state");
            if (node != null)
            {
                // Only the exact text "STATE_CLOSED" sets the flag, so "STATE_OPENED" or anything
                // unexpected reads as open.
                if (node.InnerXml == m_RelayStateStr_CLOSED)
                    Relay1Flag = true;
                else
                    Relay1Flag = false;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.relay_1_state, Relay1Flag as object);
            }

            // Relay 2 state.
            node = xmlDoc.SelectSingleNode("//relay_2_state");
            if (node != null)
            {
                if (node.InnerXml == m_RelayStateStr_CLOSED)
                    Relay2Flag = true;
                else
                    Relay2Flag = false;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.relay_2_state, Relay2Flag as object);
            }

            // Outlet 1 bound.
            node = xmlDoc.SelectSingleNode("//outlet_1_bound");
            if(node != null)
            {
                // The comparison is exact and case-sensitive. Any text other than LIGHT, RELAY or
                // CONTACT, such as "light" or an empty element, gives BINDING_NONE.
                if (node.InnerXml == "LIGHT")
                    Bound1State = BindingState.BINDING_LIGHT;
                else if (node.InnerXml == "RELAY")
                    Bound1State = BindingState.BINDING_RELAY;
                else if (node.InnerXml == "CONTACT")
                    Bound1State = BindingState.BINDING_CONTACT;
                else
                    Bound1State = BindingState.BINDING_NONE;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.bound_1_state, Bound1State as object);
            }

            // Outlet 2 bound.
            node = xmlDoc.SelectSingleNode("//outlet_2_bound");
            if(node != null)
            {
                if (node.InnerXml == "LIGHT")
                    Bound2State = BindingState.BINDING_LIGHT;
                else if (node.InnerXml == "RELAY")
                    Bound2State = BindingState.BINDING_RELAY;
                else if (node.InnerXml == "CONTACT")
                    Bound2State = BindingState.BINDING_CONTACT;
                else
                    Bound2State = BindingState.BINDING_NONE;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.bound_2_state, Bound2State as object);
            }

            // Device 1 state.
            node = xmlDoc.SelectSingleNode("//device_1_state");
            if (node != null)
            {
                // "STATE_CLOSED" gives ON and "UNLEARNED" gives UNLEARNED. Every other text,
                // including "STATE_OPENED" and an empty element, falls through to OFF.
                if (node.InnerXml == m_DeviceStr_ON)   
                    Device1State = PowerState.ON;
                else if (node.InnerXml == m_DeviceStr_UNLEARNED)   
                    Device1State = PowerState.UNLEARNED;
                else   
                    Device1State = PowerState.OFF;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.device_1_state, Device1State as object);
            }

            // Device 2 state.
            node = xmlDoc.SelectSingleNode("//device_2_state");
            if (node != null)
            {
                if (node.InnerXml == m_DeviceStr_ON)   
                    Device2State = PowerState.ON;
                else if (node.InnerXml == m_DeviceStr_UNLEARNED)   
                    Device2State = PowerState.UNLEARNED;
                else   
                    Device2State = PowerState.OFF;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.device_2_state, Device2State as object);
            }

            // Settling 1 time.
            node = xmlDoc.SelectSingleNode("//device_1_settling_time");
            if (node != null)
            {
                // "0" gives FAST and "1" gives MEDIUM. Any other text, for example "2" or "",
                // gives SLOW. The field is written directly, and the getter then reports it.
                if (node.InnerXml == "0")
                    m_Settling1Time = SettlingTime.FAST;
                else if (node.InnerXml == "1")
                    m_Settling1Time = SettlingTime.MEDIUM;
                else
                    m_Settling1Time = SettlingTime.SLOW;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.settling_1_time, Settling1Time as object);
            }

            // Settling 2 time.
            node = xmlDoc.SelectSingleNode("//device_2_settling_time");
            if (node != null)
            {
                if (node.InnerXml == "0")
                    m_Settling2Time = SettlingTime.FAST;
                else if (node.InnerXml == "1")
                    m_Settling2Time = SettlingTime.MEDIUM;
                else
                    m_Settling2Time = SettlingTime.SLOW;

                if(OnPropertyChanged != null)
                    OnPropertyChanged(Property.settling_2_time, Settling2Time as object);
            }

            // Online status.
            node = xmlDoc.SelectSingleNode("online_changed");
            if (node != null)
            {
                // The Online setter stores the value and raises its own notification.
                // Convert.ToBoolean throws FormatException on text other than true or false.
                Online = Convert.ToBoolean(node.InnerXml);
            }

            // Cleared here because the ramp-rate values below are only forwarded to listeners and
            // never pass through a setter that could send a command.
            m_UpdatingFromDriver = false;

            // Ramp Rate Up 1.
            XmlNode rampRateUp1Node = xmlDoc.SelectSingleNode("//hold_ramp_rate_up_1");
            if(rampRateUp1Node != null)
                OnPropertyChanged(Property.hold_ramp_rate_up_1, Int32.Parse(rampRateUp1Node.InnerXml) as object);
            // Ramp Rate Down 1.
            XmlNode rampRateDown1Node = xmlDoc.SelectSingleNode("//hold_ramp_rate_down_1");
            if(rampRateDown1Node != null)
                OnPropertyChanged(Property.hold_ramp_rate_down_1, Int32.Parse(rampRateDown1Node.InnerXml) as object);

            // Ramp Rate Up 2.
            XmlNode rampRateUp2Node = xmlDoc.SelectSingleNode("//hold_ramp_rate_up_2");
            // Outlet 2's rates mirror outlet 1's and use the same Int32.Parse rules.
            if(rampRateUp2Node != null)
                OnPropertyChanged(Property.hold_ramp_rate_up_2, Int32.Parse(rampRateUp2Node.InnerXml) as object);
            // Ramp Rate Down 2.
            XmlNode rampRateDown2Node = xmlDoc.SelectSingleNode("//hold_ramp_rate_down_2");
            if(rampRateDown2Node != null)
                OnPropertyChanged(Property.hold_ramp_rate_down_2, Int32.Parse(rampRateDown2Node.InnerXml) as object);
        }		
    }
}
