/*
 * Describes a single-relay device to the host: the constructor registers its commands,
 * conditionals, events, relay connection and the Opened and Closed states, starting in Opened.
 * Device settings (relay inversion, pulse type and length, sensor debounce) are mirrored in fields
 * whose property setters send a matching command only when the value changes and m_DoingUpdate is
 * false. OnDataFromDriver and QueryRelayStatus parse XML from the device and set m_DoingUpdate
 * while applying values, so nothing is echoed back, then call the UpdateControls subscribers. The
 * remaining overrides read configuration flags, build the setup wizard, and create new UI controls
 * bound to this driver.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace talvonor
{
    public class Driver : ProxyProtocolBase
    {
        /// <summary>
        /// Subscribers of UpdateControls, combined by its synchronized accessors. It is null when
        /// there are none, so each call site checks before invoking.
        /// </summary>
        private ControlUpdater m_updateControls;

        /// <summary>
        /// Defaults kept when the configuration lacks the matching element; m_SupportInvertRelay
        /// also decides whether PropertiesControl returns a panel.
        /// </summary>
        private bool m_SupportInvertRelay = true;
        private bool m_SupportsPulse = true;

        /// <summary>
        /// false corresponds to State.OPENED, the state set at the end of the constructor, so the
        /// flag and the state agree from the start.
        /// </summary>
        private bool m_relay;

        private bool m_bInvertRelay = false;
        private bool m_bPulseType = false;

        private const uint c_DefaultPulseLength = 500;
        private uint m_PulseLength = c_DefaultPulseLength;

        private bool m_UseContactSensorFeedback = false;

        private const uint c_DefaultSensorDebounceTime = 100;
        private bool m_SensorDebounceTimerEnabled = false;
        private uint m_SensorDebounceTime = c_DefaultSensorDebounceTime;

        /// <summary>
        /// True while device-reported values are being applied. The property setters then only
        /// store the value, so a report is not sent straight back to the device as a new command.
        /// </summary>
        private bool m_DoingUpdate;

        /// <summary>
        /// Initializes a new instance of the Driver class.
        /// </summary>
        public Driver() : base("100004","talvonor")
        {
            // Added in id order 0 to 3, so index 3 is GET_RELAY_STATE, the one command without
            // description text.
            this.Commands.Add(new DriverCommand(0, Command.OPEN.ToString(), "Open the NAME"));
            this.Commands.Add(new DriverCommand(1, Command.CLOSE.ToString(), "Close the NAME"));
            this.Commands.Add(new DriverCommand(2, Command.TOGGLE.ToString(), "Toggle the NAME"));
            this.Commands.Add(new DriverCommand(3, Command.GET_RELAY_STATE.ToString(), null));

            this.Conditionals.Add(new DriverConditional(0, Conditional.IS_OPEN.ToString(), "NAME is open"));
            this.Conditionals.Add(new DriverConditional(1, Conditional.IS_CLOSED.ToString(), "NAME is closed"));
            this.Events.Add(new DriverEvent((uint)Event.RELAY_OPENED, "Opened", "When NAME opens"));
            this.Events.Add(new DriverEvent((uint)Event.RELAY_CLOSED, "Closed", "When NAME closes"));

            this.Connections.Add(new DriverConnection((uint)ControlConnection.RELAY, "Relay", 1, true, "RELAY_LATCH"));

            this.States.Add(new DriverState((uint)State.OPENED, "Opened"));
            this.States.Add(new DriverState((uint)State.CLOSED, "Closed"));
            SetState((uint)State.OPENED);
        }

        protected override void OnLoadConfigData(XmlNode node)
        {
            // An XPath starting with // searches the whole owner document, not only below node.
            // Each element is optional, and an absent one leaves the field's default.
            XmlNode contact_feedback_node = node.SelectSingleNode("//use_contact_feedback");
            if (contact_feedback_node != null)
            {
                // Convert.ToBoolean accepts True or False in any case and throws FormatException
                // on other text; nothing here catches it.
                m_UseContactSensorFeedback = System.Convert.ToBoolean(node.SelectSingleNode("//use_contact_feedback").InnerText);
            }
            XmlNode relay_inverted_node = node.SelectSingleNode("//relay_inverted");
            if (relay_inverted_node != null)
            {
                m_SupportInvertRelay = System.Convert.ToBoolean(node.SelectSingleNode("//relay_inverted").InnerText);
            }
            XmlNode supports_pulse_node = node.SelectSingleNode("//supports_pulse");
            if (supports_pulse_node != null)
            {
                m_SupportsPulse = System.Convert.ToBoolean(node.SelectSingleNode("//supports_pulse").InnerText);
            }
            // The base class handles the same node after these flags are read.
            base.OnLoadConfigData(node);
        }

        /// <summary>
        /// This method is used to get the wizard form
        /// </summary>
        protected override Form OnGetWizardForm()
        {
            // Each call builds a new wizard titled Single Relay with five pages and hands it back
            // as a Form.
            VirtualDriverWizard wizard = new VirtualDriverWizard("Single Relay");

            wizard.AddPage(new InfoWizardPage(this, "Information"));
            wizard.AddPage(new StateWizardPage(this, "Define States"));
            wizard.AddPage(new CommandsWizardPage(this, "Define Commands Text"));
            wizard.AddPage(new ConditionalsWizardPage(this, "Define Conditionals Text"));
            wizard.AddPage(new EventsWizardPage(this, "Define Events Text"));

            return wizard;
        }

        /// <summary>
        /// Gets whether or not this driver supports using contact sensor feedback.
        /// </summary>
        public bool UseContactSensorFeedback
        {
            get { return m_UseContactSensorFeedback; }
        }

        /// <summary>
        /// Gets whether or not this driver supports pulse control relay behavior.
        /// </summary>
        public bool SupportsPulse
        {
            get { return m_SupportsPulse; }
        }

        /// <summary>
        /// Gets whether or not this driver supports having an invert relay sensor property.
        /// </summary>
        public bool SupportsInvertRelay
        {
            get { return m_SupportInvertRelay; }
        }

        /// <summary>
        /// Gets or sets the state of the relay
        /// </summary>
        public bool RelayState
        {
            get 
            {
                return m_relay;
            }

            set 
            {
                m_relay = value;

                // true maps to Closed and false to Opened. This setter sends nothing to the
                // device, so it behaves the same whether or not m_DoingUpdate is set.
                if (m_relay == true)
                {
                    SetState((uint)State.CLOSED);
                }
                else
                {
                    SetState((uint)State.OPENED);
                }
            }
        }

        /// <summary>
        /// Applies settings and state reported by the device and notifies the controls.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            // Example: <r><state>True</state><pulse_type>1</pulse_type></r> sets RelayState true
            // (state Closed) and PulseTypeProperty true, marks fUpdated, and the subscribers run
            // once after parsing.
            bool fUpdated = false;

            m_DoingUpdate = true;
            // A parse error ends the try at that element. Values applied before it stay, fUpdated
            // keeps what it had, and execution goes on to notify subscribers and clear
            // m_DoingUpdate.
            try
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                xmldoc.LoadXml(xml);

                XmlNode relay_inverted = xmldoc.SelectSingleNode("//relay_inverted");
                if (relay_inverted != null)
                {
                    // bool.Parse accepts only True or False, in any case and with surrounding
                    // whitespace; text such as 1 throws and lands in the catch.
                    InvertProperty = bool.Parse(relay_inverted.InnerXml);
                    fUpdated = true;
                }

                XmlNode pulse_type = xmldoc.SelectSingleNode("//pulse_type");
                if (pulse_type != null)
                {
                    // pulse_type is numeric: exactly 1 means true and any other text false,
                    // matching the 1 or 0 that PulseTypeProperty sends.
                    PulseTypeProperty = (pulse_type.InnerXml == "1");
                    fUpdated = true;
                }

                XmlNode pulse_length = xmldoc.SelectSingleNode("//pulse_length");
                if (pulse_length != null)
                {
                    PulseLength = uint.Parse(pulse_length.InnerXml);
                    fUpdated = true;
                }

                XmlNode state = xmldoc.SelectSingleNode("//state");
                if (state != null)
                {
                    // Goes through RelayState so the driver state moves to Closed or Opened as
                    // well.
                    RelayState = bool.Parse(state.InnerXml);
                    fUpdated = true;
                }

                XmlNode sensor_debounce = xmldoc.SelectSingleNode("//sensor_debounce");
                if (sensor_debounce != null)
                {
                    SensorDebounceTimerEnabled = bool.Parse(sensor_debounce.InnerXml);
                    fUpdated = true;
                }
            
                XmlNode sensor_debounce_length = xmldoc.SelectSingleNode("//sensor_debounce_length");
                if (sensor_debounce_length != null)
                {
                    SensorDebounceTime = uint.Parse(sensor_debounce_length.InnerXml);
                    fUpdated = true;
                }
            }
            catch(Exception e)
            {
                string err = e.Message;
            }

            // Controls are refreshed only when at least one known element was found, and only if
            // anyone has subscribed.
            if (fUpdated && (m_updateControls != null))
            {
                m_updateControls();
            }
            m_DoingUpdate = false;
        }

        public void QueryRelayStatus()
        {
            // GET_PROPERTIES is sent without using any reply. QUERY_ALL then goes through
            // DataToDriverEx, and its returned string is parsed as XML.
            DriverCommand getprops = new DriverCommand("GET_PROPERTIES");
            base.DataToDriver(getprops.Data);

            // Now Query all status variables and properties
            DriverCommand queryall = new DriverCommand(0, "QUERY_ALL", "", true);

            // The reply is loaded before m_DoingUpdate is set, so an unparsable reply throws out
            // of this method with the flag still false.
            string s = base.DataToDriverEx(queryall.Data);

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(s);

            // Applies the same settings as OnDataFromDriver except state, then notifies any
            // subscribers even if no element was found.
            m_DoingUpdate = true;
            XmlNode relay_inverted = xmldoc.SelectSingleNode("//relay_inverted");
            if (relay_inverted != null)
            {
                InvertProperty = bool.Parse(relay_inverted.InnerXml);
            }

            XmlNode pulse_type = xmldoc.SelectSingleNode("//pulse_type");
            if (pulse_type != null)
            {
                PulseTypeProperty = (pulse_type.InnerXml == "1");
            }

            XmlNode pulse_length = xmldoc.SelectSingleNode("//pulse_length");
            if (pulse_length != null)
            {
                PulseLength = uint.Parse(pulse_length.InnerXml);
            }

            XmlNode sensor_debounce = xmldoc.SelectSingleNode("//sensor_debounce");
            if (sensor_debounce != null)
            {
                SensorDebounceTimerEnabled = bool.Parse(sensor_debounce.InnerXml);
            }

            XmlNode sensor_debounce_timer = xmldoc.SelectSingleNode("//sensor_debounce_length");
            if (sensor_debounce_timer != null)
            {
                SensorDebounceTime = uint.Parse(sensor_debounce_timer.InnerXml);
            }

            if (m_updateControls != null)
            {
                m_updateControls();
            }
            m_DoingUpdate = false;
        }

        public bool InvertProperty
        {
            get
            {
                return m_bInvertRelay;
            }
            set
            {
                // Setters act only on a change, so assigning the current value sends no command.
                // Example: changing false to true sends SET_RELAY_TYPE once, with INVERT_RELAY set
                // to the text True from bool.ToString.
                if (value != m_bInvertRelay)
                {
                    m_bInvertRelay = value;
                    if (m_DoingUpdate == false)
                    {
                        DriverCommand setinvert = new DriverCommand(0, "SET_RELAY_TYPE", "", true);
                        setinvert.AddStaticParameter("INVERT_RELAY", "INTEGER", m_bInvertRelay.ToString());
                        base.DataToDriver(setinvert.Data);
                    }
                }
            }
        }

        public bool PulseTypeProperty
        {
            get
            {
                return m_bPulseType;
            }
            set
            {
                if (value != m_bPulseType)
                {
                    m_bPulseType = value;
                    if (m_DoingUpdate == false)
                    {
                        DriverCommand setpulsetype = new DriverCommand(0, "SET_PULSE_TYPE", "", true);
                        // The flag goes out as 1 or 0, the same encoding OnDataFromDriver reads
                        // back from pulse_type.
                        setpulsetype.AddStaticParameter("PULSE_TYPE", "INTEGER", m_bPulseType ? "1" : "0");
                        base.DataToDriver(setpulsetype.Data);
                    }
                }
            }
        }

        public uint PulseLength
        {
            get
            {
                return m_PulseLength;
            }
            set
            {
                if (value != m_PulseLength)
                {
                    m_PulseLength = value;
                    if (m_DoingUpdate == false)
                    {
                        DriverCommand setpulselength = new DriverCommand(0, "SET_PULSE_LENGTH", "", true);
                        // The new length is sent as decimal text; for example, 750 becomes
                        // PULSE_LENGTH 750.
                        setpulselength.AddStaticParameter("PULSE_LENGTH", "INTEGER", m_PulseLength.ToString());
                        base.DataToDriver(setpulselength.Data);
                    }
                }
            }
        }

        public bool SensorDebounceTimerEnabled
        {
            get
            {
                return m_SensorDebounceTimerEnabled;
            }
            set
            {
                if (m_SensorDebounceTimerEnabled != value)
                {
                    m_SensorDebounceTimerEnabled = value;
                    if (m_DoingUpdate == false)
                    {
                        DriverCommand setenablesensorfilter = new DriverCommand(0, "ENABLE_SENSOR_DEBOUNCE", "", true);
                        // As in InvertProperty, the flag goes out as bool.ToString text, True or
                        // False.
                        setenablesensorfilter.AddStaticParameter("DEBOUNCE_SENSOR", "INTEGER", m_SensorDebounceTimerEnabled.ToString());
                        base.DataToDriver(setenablesensorfilter.Data);
                    }
                }
            }
        }

        public uint SensorDebounceTime
        {
            get
            {
                return m_SensorDebounceTime;
            }
            set
            {
                if (value != m_SensorDebounceTime)
                {
                    m_SensorDebounceTime = value;
                    if (m_DoingUpdate == false)
                    {
                        DriverCommand setsensordebounce = new DriverCommand(0, "SET_SENSOR_DEBOUNCE_TIME", "", true);
                        // The time is sent as decimal text under DEBOUNCE_TIME, only when it
                        // differs from the stored value.
                        setsensordebounce.AddStaticParameter("DEBOUNCE_TIME", "INTEGER", m_SensorDebounceTime.ToString());
                        base.DataToDriver(setsensordebounce.Data);
                    }
                }
            }
        }

        public override System.Windows.Forms.Control ControlControl
        {
            get
            {
                // Each read of these factory properties creates a new control bound to this
                // driver; nothing is cached between reads.
                return new ControlControl(this);
            }
        }

        public override System.Windows.Forms.Control IconControl
        {
            get
            {
                return new IconControl(this);
            }
        }

        public override System.Windows.Forms.Control CommandsControl
        {
            get
            {
                return new talvonor.CommandsControl(this);
            }
        }

        public override System.Windows.Forms.Control ConditionalsControl
        {
            get
            {
                // Conditionals and loops share one control class, told apart by the CodeItemType
                // passed in.
                return new talvonor.ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Conditional);
            }
        }

        public override System.Windows.Forms.Control LoopsControl
        {
            get
            {
                return new talvonor.ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Loop);
            }
        }

        public override System.Windows.Forms.Control EventsControl
        {
            get
            {
                return new talvonor.EventsControl(this);
            }
        }

        public override System.Windows.Forms.Control PropertiesControl
        {
            get
            {
                // Null means no properties panel, which happens when the relay_inverted
                // configuration flag was false.
                if (!(this.SupportsInvertRelay))
                {
                    return null;
                }
                else
                {
                    return new talvonor.PropertiesControl(this);
                }
            }
        }

        public event ControlUpdater UpdateControls
        {
            // Synchronized on instance accessors locks on this object, so concurrent add and
            // remove cannot lose a subscriber. Combine and Remove return new delegates, leaving
            // any invocation list already read unchanged.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_updateControls = (ControlUpdater)System.Delegate.Combine(m_updateControls, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_updateControls = (ControlUpdater)System.Delegate.Remove(m_updateControls, value);
            }
        }
    }
}
