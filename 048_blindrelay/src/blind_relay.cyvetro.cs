/*
 * Configures a window blind that is driven by one or two relays. It holds pulse, stop and delay
 * settings, stores them as XML elements, and rebuilds the connection list to match the relay
 * count. Stored settings come in through OnLoadConfigData, which fills the backing fields through
 * their properties, and go out through OnSaveConfigData, which writes the same seven elements. The
 * Prop* properties work on the running driver instead: each getter sends a GET command through
 * DataToDriverEx and reads the reply with GetRetValueFromXml, and each setter sends a SET command
 * through DataToDriver. This class does not keep the Prop* values and the stored fields in step.
 */
namespace blind_relay
{
    using Quasario.Common;
    using Quasario.Common.Driver;
    using Quasario.Common.Driver.WizardPages;
    using System;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.XPath;

    public class Driver : ProtocolBase
    {
        /// <summary>
        /// Defaults used until OnLoadConfigData finds a matching element: two relays, pulse type 1,
        /// pulse time 1000, stop pulse 250, both delays 30, and stopping off.
        /// </summary>
        private bool m_CanStop;
        /// <summary>
        /// Only 1 and 2 change the connection layout on save; any other value leaves just the blind
        /// connection.
        /// </summary>
        private byte m_NumRelays = 2;
        private byte m_PulseType = 1;
        private short m_PulseTime = 1000;
        private short m_StopPulse = 250;
        private short m_DelayUp = 30;
        private short m_DelayDown = 30;

        /// <summary>
        /// Registers the blind connection and both relay connections, which matches the default of
        /// two relays; OnSaveConfigData later replaces this list.
        /// </summary>
        public Driver() : base("100016", "blind_relay", "blind")
        {
            base.Connections.Add(new DriverConnection((int)ProxyConnection.BLIND, "Blinds", 2, false, "BLIND"));
            base.Connections.Add(new DriverConnection((int)DualRelayConnection.RELAY_UP, "Relay up", 1, true, "RELAY"));
            base.Connections.Add(new DriverConnection((int)DualRelayConnection.RELAY_DOWN, "Relay down", 1, true, "RELAY"));
        }

        /// <summary>
        /// Builds a two-page wizard, an information page followed by the additional options page,
        /// each bound to this driver.
        /// </summary>
        protected override Form OnGetWizardForm()
        {
            VirtualDriverWizard vwiz = new VirtualDriverWizard("Relay Controlled Blind");
            vwiz.AddPage(new InfoWizardPage(this, "Information"));
            vwiz.AddPage(new AdditionalOptionsPage(this, "Additional Options"));

            return vwiz;
        }

        /// <summary>
        /// Each setting is optional: a missing element keeps the current field value, so a partial
        /// configuration only overrides what it contains.
        /// </summary>
        protected override void OnLoadConfigData(XmlNode node)
        {
            // An XPath path that starts with // searches the whole owner document, not only the
            // children of node, so the first matching element anywhere is used.
            XmlNode setting = node.SelectSingleNode("//num_relays");
            if (setting != null)
            {
                // Convert.ToByte throws FormatException for non-numeric text and OverflowException
                // outside 0 to 255, for example "300".
                this.NumRelays = Convert.ToByte(node.SelectSingleNode("//num_relays").InnerText);
            }
            setting = node.SelectSingleNode("//pulse_type");
            if (setting != null)
            {
                this.PulseType = Convert.ToByte(node.SelectSingleNode("//pulse_type").InnerText);
            }
            setting = node.SelectSingleNode("//pulse_time");
            if (setting != null)
            {
                // The Int16 range is -32768 to 32767, so text such as "40000" throws
                // OverflowException.
                this.PulseTime = Convert.ToInt16(node.SelectSingleNode("//pulse_time").InnerText);
            }
            setting = node.SelectSingleNode("//stop_pulse");
            if (setting != null)
            {
                this.StopPulse = Convert.ToInt16(node.SelectSingleNode("//stop_pulse").InnerText);
            }
            setting = node.SelectSingleNode("delay_up");
            if (setting != null)
            {
                this.DelayUp = Convert.ToInt16(node.SelectSingleNode("//delay_up").InnerText);
            }
            setting = node.SelectSingleNode("delay_down");
            if (setting != null)
            {
                this.DelayDown = Convert.ToInt16(node.SelectSingleNode("delay_down").InnerText);
            }
            setting = node.SelectSingleNode("can_stop");
            if (setting != null)
            {
                // Convert.ToBoolean accepts "True" or "true" in any letter case, which matches the
                // bool.ToString output written on save; text such as "1" throws FormatException.
                this.CanStop = Convert.ToBoolean(node.SelectSingleNode("//can_stop").InnerText);
            }
            // The base class loads its part only after these fields are set.
            base.OnLoadConfigData(node);
        }

        /// <summary>
        /// Rebuilds the connections from NumRelays, then writes the seven settings before handing
        /// the writer to the base class.
        /// </summary>
        protected override void OnSaveConfigData(XmlWriter writer)
        {
            // Clearing first means repeated saves rebuild the list rather than add to it.
            this.Connections.Clear();
            DriverConnection blindConnection = new DriverConnection((int)ProxyConnection.BLIND, "Blinds", 2, false, "Blinds");
            blindConnection.AddClass("BLIND");
            this.Connections.Add(blindConnection);

            // Two relays give separate up and down connections; one relay gives a single relay
            // connection; any other count adds no relay connection.
            if (this.NumRelays == 2)
            {
                DriverConnection relayUpConnection = new DriverConnection((int)DualRelayConnection.RELAY_UP, "Relay up", 1, true, "Relay Up");
                relayUpConnection.AddClass("RELAY");
                this.Connections.Add(relayUpConnection);
                DriverConnection relayDownConnection = new DriverConnection((int)DualRelayConnection.RELAY_DOWN, "Relay down", 1, true, "Relay Down");
                relayDownConnection.AddClass("RELAY");
                this.Connections.Add(relayDownConnection);
            }
            else if (this.NumRelays == 1)
            {
                DriverConnection relayConnection = new DriverConnection((int)SingleRelayConnection.RELAY, "Relay", 1, true, "Relay");
                relayConnection.AddClass("RELAY");
                this.Connections.Add(relayConnection);
            }

            // RemoveConfig is called for every key before the same key is written below.
            this.RemoveConfig("num_relays");
            this.RemoveConfig("pulse_type");
            this.RemoveConfig("pulse_time");
            this.RemoveConfig("stop_pulse");
            this.RemoveConfig("delay_up");
            this.RemoveConfig("delay_down");
            this.RemoveConfig("can_stop");

            // Numbers are written as plain decimal text and the bool as "True" or "False", the
            // forms that the Convert calls in OnLoadConfigData parse back.
            writer.WriteElementString("num_relays", NumRelays.ToString());
            writer.WriteElementString("pulse_type", PulseType.ToString());
            writer.WriteElementString("pulse_time", PulseTime.ToString());
            writer.WriteElementString("stop_pulse", StopPulse.ToString());
            writer.WriteElementString("delay_up", DelayUp.ToString());
            writer.WriteElementString("delay_down", DelayDown.ToString());
            writer.WriteElementString("can_stop", CanStop.ToString());

            base.OnSaveConfigData(writer);
        }

        public override void OnDataFromDriver(string xml)
        {
        }

        /// <summary>
        /// Each read creates a new control bound to this driver, so callers get a fresh instance
        /// every time.
        /// </summary>
        public override Control PropertiesControl
        {
            get
            {
                return new PropertiesControl(this);
            }
        }

        public byte NumRelays
        {
            get
            {
                return this.m_NumRelays;
            }
            set
            {
                this.m_NumRelays = value;
            }
        }

        public byte PulseType
        {
            get
            {
                return this.m_PulseType;
            }
            set
            {
                this.m_PulseType = value;
            }
        }

        public short PulseTime
        {
            get
            {
                return this.m_PulseTime;
            }
            set
            {
                this.m_PulseTime = value;
            }
        }

        public short StopPulse
        {
            get
            {
                return this.m_StopPulse;
            }
            set
            {
                this.m_StopPulse = value;
            }
        }

        public short DelayUp
        {
            get
            {
                return this.m_DelayUp;
            }
            set
            {
                this.m_DelayUp = value;
            }
        }

        public short DelayDown
        {
            get
            {
                return this.m_DelayDown;
            }
            set
            {
                this.m_DelayDown = value;
            }
        }

        public bool CanStop
        {
            get
            {
                return this.m_CanStop;
            }
            set
            {
                this.m_CanStop = value;
            }
        }

        /// <summary>
        /// Parses a driver reply and returns the text of its first node; for "&lt;r&gt;5&lt;/r&gt;"
        /// the result is "5", and text in nested elements is joined together.
        /// </summary>
        public string GetRetValueFromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external references in the reply are not fetched while it is
            // parsed.
            doc.XmlResolver = null;
            // LoadXml throws XmlException on malformed or empty input, so a bad reply surfaces as
            // an exception from the calling getter.
            doc.LoadXml(xml);
            string sValue = "";
            XmlNode reply = doc.FirstChild;

            if (reply != null)
            {
                sValue = reply.InnerText;
            }

            return sValue;
        }

        /// <summary>
        /// The getter waits for the driver's reply through DataToDriverEx; the setter sends the
        /// value as given through DataToDriver and reads no reply.
        /// </summary>
        public string PropNumRelays
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_NUM_RELAYS", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);
                return sValue;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_NUM_RELAYS", "", true);
                dc.AddStaticParameter("NUM_RELAYS", "INTEGER", value);
                DataToDriver(dc.Data);
            }
        }

        /// <summary>
        /// Only a reply of exactly "1" maps to true; "0", an empty reply or "true" all read as
        /// false.
        /// </summary>
        public bool PropPulseTypeDual
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_PULSE_TYPE_DUAL", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);

                if (sValue == "1")
                {
                    return true;
                }

                return false;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_PULSE_TYPE_DUAL", "", true);
                // The bool is sent as "1" or "0", the same form the getter checks for.
                dc.AddStaticParameter("PULSE_TYPE_DUAL", "INTEGER", value ? "1" : "0");
                DataToDriver(dc.Data);
            }
        }

        /// <summary>
        /// The reply string is returned unchanged and the setter sends its string as given; no
        /// numeric check happens here even though the parameter is typed INTEGER.
        /// </summary>
        public string PropPulseLengthDual
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_PULSE_LENGTH_DUAL", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);

                return sValue;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_PULSE_LENGTH_DUAL", "", true);
                dc.AddStaticParameter("PULSE_LENGTH_DUAL", "INTEGER", value);
                DataToDriver(dc.Data);
            }
        }
        /// <summary>
        /// Works like the dual pulse type, using the SINGLE command names and the same "1" or "0"
        /// mapping.
        /// </summary>
        public bool PropPulseTypeSingle
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_PULSE_TYPE_SINGLE", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);

                if (sValue == "1")
                {
                    return true;
                }

                return false;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_PULSE_TYPE_SINGLE", "", true);
                dc.AddStaticParameter("PULSE_TYPE_SINGLE", "INTEGER", value ? "1" : "0");
                DataToDriver(dc.Data);
            }
        }
        /// <summary>
        /// Passes strings through unchanged, like the dual pulse length, but uses the SINGLE
        /// command names.
        /// </summary>
        public string PropPulseLengthSingle
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_PULSE_LENGTH_SINGLE", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);

                return sValue;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_PULSE_LENGTH_SINGLE", "", true);
                dc.AddStaticParameter("PULSE_LENGTH_SINGLE", "INTEGER", value);
                DataToDriver(dc.Data);
            }
        }
        /// <summary>
        /// Reads and writes the stop pulse on the driver; this does not touch StopPulse or the
        /// stored stop_pulse element.
        /// </summary>
        public string PropStopPulseTime
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_STOP_PULSE", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);

                return sValue;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_STOP_PULSE", "", true);
                dc.AddStaticParameter("STOP_PULSE", "INTEGER", value);
                DataToDriver(dc.Data);
            }
        }
        /// <summary>
        /// The driver commands use UP_DELAY, while the stored setting uses the element name
        /// delay_up; the two are handled separately.
        /// </summary>
        public string PropDelayUp
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_UP_DELAY", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);

                return sValue;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_UP_DELAY", "", true);
                dc.AddStaticParameter("UP_DELAY", "INTEGER", value);
                DataToDriver(dc.Data);
            }
        }
        /// <summary>
        /// Mirrors PropDelayUp with the DOWN_DELAY commands.
        /// </summary>
        public string PropDelayDown
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_DOWN_DELAY", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);

                return sValue;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_DOWN_DELAY", "", true);
                dc.AddStaticParameter("DOWN_DELAY", "INTEGER", value);
                DataToDriver(dc.Data);
            }
        }
        /// <summary>
        /// Unlike the pulse type flags, this compares with lowercase "true", so replies of "True"
        /// or "1" read as false; the setter sends "true" or "false" even though the parameter is
        /// typed INTEGER.
        /// </summary>
        public bool PropCanStop
        {
            get
            {
                DriverCommand dc = new DriverCommand(0, "GET_CAN_STOP", "", true);
                string xml = DataToDriverEx(dc.Data);
                string sValue = GetRetValueFromXml(xml);

                if (sValue == "true")
                {
                    return true;
                }

                return false;
            }
            set
            {
                DriverCommand dc = new DriverCommand(0, "SET_CAN_STOP", "", true);
                dc.AddStaticParameter("CAN_STOP", "INTEGER", value ? "true" : "false");
                DataToDriver(dc.Data);
            }
        }
    }
}
