/*
 * Drives a two-port, four-relay shade controller reached over one TCP/IP connection that the
 * constructor registers with the base class. Outgoing requests (GetProperties, SetProperties,
 * GetStatus, ShadeCommand) are built as DriverCommand objects and passed to base.DataToDriver.
 * Incoming XML arrives in OnDataFromDriver, which copies status and property values into the
 * public arrays and fields and then raises PropertyChanged. The Control properties each construct
 * a new control with this driver instance. The arrays are sized by c_MaxPorts and c_MaxRelays, and
 * the parser's cases cover exactly port_0..port_1 and relay_0..relay_3 to match those sizes.
 */
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace blind_obdanex_zigbee
{
    public class Driver : Quasario.Common.Driver.ProxyProtocolBase
    {
        /// <summary>
        /// Sizes every per-motor array; the XML parser has cases only for port_0 and port_1, so
        /// raising this also needs new case labels in both switch blocks.
        /// </summary>
        public const int c_MaxPorts = 2;
        public const int c_MaxRelays = 4;

        public bool m_online;
        public bool m_syncprops;
        public int m_checkin_interval;
        public string m_last_checkin;

        public event EventHandlerProperty PropertyChanged;

        public int c_MaxMidpoints = 5;
        public int[] m_motorState = new int[c_MaxPorts];
        public int[] m_motorType = new int[c_MaxPorts];
        public int[] m_motorPositionAbs = new int[c_MaxPorts];
        public int[] m_motorPositionPct = new int[c_MaxPorts];
        public int[] m_motorSignalMode = new int[c_MaxPorts];
        /// <summary>
        /// An entry becomes true only when the device reports the value 0 for that relay.
        /// </summary>
        public bool[] m_RelayState = new bool[c_MaxRelays];
        public bool m_ledEnabled = true;

        /// <summary>
        /// Both tables are indexed by a motor type value such as m_motorType[port]; with eight
        /// entries they cover types 0 to 7, for example type 2 gives "WhisperTrac" with 5
        /// midpoints.
        /// </summary>
        public string[] motorTypeText = { "Unknown", "IQ/Motor", "WhisperTrac", "ILT", "Unknown", "Unknown", "Unknown", "Unknown" };
        public int[] motorNumMidpoints = { 0, 3, 5, 1, 0, 0, 0, 0 };

        public Driver() : base("shadecontroller","blind_obdanex_zigbee")
        {
            // One connection with one port is created and then added to base.Connections.
            Quasario.Common.Driver.DriverConnection c = new Quasario.Common.Driver.DriverConnection(6001, "TCP/IP", 4, true, "TCPIP");
            c.Ports.Add(new Quasario.Common.Driver.ConnectionPort("5100", true, "\r\n", "256"));

            base.Connections.Add(c);
            
            // make everything showing null to start
            for (int i = 0; i < c_MaxRelays; i++) { m_RelayState[i] = false; }
            // Clears the motor arrays so nothing shows a stale value before the first status
            // message arrives.
            for (int j = 0; j < c_MaxPorts; j++) { 
                m_motorType[j] = 0; m_motorState[j] = 0; 
                m_motorPositionPct[j] = 0; m_motorPositionAbs[j] = 0;
            }
            m_online = false;
        }

        protected override Form OnGetWizardForm()
        {
            VirtualDriverWizard c = new VirtualDriverWizard("Wireless Contact");
            c.AddPage(new Quasario.Common.Driver.WizardPages.InfoWizardPage(this, "Information"));
            return c;
        }

        protected override void OnLoadConfigData(XmlNode node)
        {
        }

        public override Control IconControl
        {
            get { return new IconControl(this); }
        }

        public override Control EventsControl
        {
            get { return new EventsControl(this); }
        }

        public override Control PropertiesControl
        {
            get { return new PropertiesControl(this); }
        }

        public override Control CommandsControl
        {
            get { return new CommandsControl(this); }
        }

        public override Control IdentifyControl
        {
            get
            {
                String info = null;
                // The resource name must match the embedded file's manifest name exactly; if it is
                // absent the stream is null and Image.FromStream throws.
                Image image = Image.FromStream(base.GetType().Assembly.GetManifestResourceStream("blind_obdanex_zigbee.res.obdanex_ani.gif"));
                info = "Press the button on the Obdanex Wireless Motor Controller four times, or type the network address below.";
                return new Quasario.Common.Driver.IdentifyControl(image, info);
            }
        }



        /// <summary>
        /// The event fires only when something is subscribed. For the status and parameters
        /// notifications val is null, so listeners read the driver's fields directly.
        /// </summary>
        public void OnPropertyOrStatusChanged(Property prop, Object val)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(prop, val);
        }

        /// <summary>
        /// Handles a status section, a properties section and five standalone nodes independently,
        /// so one message may carry any mix of them. Each section raises its notification only
        /// after all of its children parse.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            try
            {
                XmlDataDocument doc = new XmlDataDocument();
                doc.LoadXml(xml);

                XmlNode statusNode = doc.SelectSingleNode("//status");
                if (statusNode != null)
                {
                    for (XmlNode node = statusNode.FirstChild; node != null; node = node.NextSibling)
                    {
                        switch (node.Name)
                        {
                            case "port_0":
                            case "port_1":
                                // Takes the single digit after "port_", so "port_1" gives index 1.
                                int portIndex = Int32.Parse(node.Name.Substring(5, 1));
                                // The state child is required; if it is missing the null access
                                // throws, and the catch at the end abandons the rest of the
                                // message.
                                m_motorState[portIndex] = Int32.Parse(node["state"].InnerXml);
                                if (node["pos_pct"] != null)
                                    m_motorPositionPct[portIndex] = Int32.Parse(node["pos_pct"].InnerXml);
                                if (node["pos_abs"] != null)
                                    m_motorPositionAbs[portIndex] = Int32.Parse(node["pos_abs"].InnerXml);
                                break;

                            case "relay_0":
                            case "relay_1":
                            case "relay_2":
                            case "relay_3":
                                // Takes the digit after "relay_", so "relay_3" gives 3; the range
                                // check keeps the index inside m_RelayState.
                                int relayIndex = Int32.Parse(node.Name.Substring(6, 1));
                                int action = Convert.ToInt32(node.InnerXml);
                                if (relayIndex < 0 || relayIndex >= Driver.c_MaxRelays)
                                    continue;
                                // For example "<relay_2>0</relay_2>" sets m_RelayState[2] to true,
                                // and any other number sets it false.
                                bool newRelayState = (action == 0);
                                // When the state is unchanged, continue moves on to the next
                                // sibling node; after the switch there is nothing left to skip, so
                                // this has the same effect as break.
                                if (newRelayState == m_RelayState[relayIndex])
                                    continue;
                                m_RelayState[relayIndex] = newRelayState;
                                break;

                            case "last_checkin":
                                m_last_checkin = node.InnerXml.Trim();
                                break;
                            case "online_changed":
                                // Enum.Parse matches the enum member name with case sensitivity;
                                // text that names no member throws and ends parsing of this
                                // message.
                                m_online = ((TrueFalse)Enum.Parse(typeof(TrueFalse), node.InnerXml.Trim())) == TrueFalse.True;
                                break;
                        }                        
                    }

                    // Raised once per message rather than once per child, so a listener refreshes
                    // all motors and relays together.
                    OnPropertyOrStatusChanged(Property.status, null);
                }

                XmlNode paraNode = doc.SelectSingleNode("//properties");
                if (paraNode != null)
                {
                    for (XmlNode node = paraNode.FirstChild; node != null; node = node.NextSibling)
                    {
                        switch (node.Name)
                        {
                            case "port_0":
                            case "port_1":
                                int portIndex = Int32.Parse(node.Name.Substring(5, 1));
                                // The motortype child is required in the same way as state above,
                                // while signal_mode is optional.
                                m_motorType[portIndex] = Int32.Parse(node["motortype"].InnerXml);
                                if (node["signal_mode"] != null)
                                    m_motorSignalMode[portIndex] = Int32.Parse(node["signal_mode"].InnerXml);
                                break;

                            case "checkin_interval":
                                m_checkin_interval = Int32.Parse(node.InnerXml);
                                break;
                            case "last_checkin":
                                m_last_checkin = node.InnerXml.Trim();
                                break;
                            case "online_changed":
                                m_online = ((TrueFalse)Enum.Parse(typeof(TrueFalse), node.InnerXml.Trim())) == TrueFalse.True;
                                break;
                            case "led_enabled":
                                m_ledEnabled = ((TrueFalse)Enum.Parse(typeof(TrueFalse), node.InnerXml.Trim())) == TrueFalse.True;
                                break;
                            case "syncprops":
                                m_syncprops = ((TrueFalse)Enum.Parse(typeof(TrueFalse), node.InnerXml.Trim())) == TrueFalse.True;
                                break;
                        }
                    }

                    OnPropertyOrStatusChanged(Property.parameters, null);
                }

                // These values are not stored on the driver; each one is forwarded to listeners as
                // the node's raw inner text.
                XmlNode n;

                n = doc.SelectSingleNode("//network_channel");
                if (n != null)
                    OnPropertyOrStatusChanged(Property.network_channel, n.InnerXml);

                n = doc.SelectSingleNode("//network_gateway");
                if (n != null)
                    OnPropertyOrStatusChanged(Property.network_gateway, n.InnerXml);

                n = doc.SelectSingleNode("//firmware_version");
                if (n != null)
                    OnPropertyOrStatusChanged(Property.firmware_version, n.InnerXml);

                n = doc.SelectSingleNode("//mac_address");
                if (n != null)
                    OnPropertyOrStatusChanged(Property.mac_address, n.InnerXml);

                n = doc.SelectSingleNode("//reflash");
                if (n != null)
                    OnPropertyOrStatusChanged(Property.reflash, n.InnerXml);
            }
            catch (Exception e)
            {
                // Any failure stops processing of the message at that point; fields already
                // assigned and notifications already raised are not rolled back.
                string s = e.Message;
            }
        }

        /// <summary>
        /// Sends a GET_PROPERTIES command with no parameters and returns without reading any reply.
        /// </summary>
        public void GetProperties()
        {
            DriverCommand c = new DriverCommand("GET_PROPERTIES");
            base.DataToDriver(c.Data);
        }

        /// <summary>
        /// Only m_checkin_interval is sent, so callers set it first. With 60 the DATA parameter is
        /// "&lt;properties&gt;&lt;checkin_interval&gt;60&lt;/checkin_interval&gt;&lt;/properties&gt;".
        /// </summary>
        public void SetProperties()
        {
            string dataXML = "<properties>";
            dataXML += string.Format(@"<checkin_interval>{0}</checkin_interval>", m_checkin_interval);
            dataXML += "</properties>";

            DriverCommand c = new DriverCommand("SET_PROPERTIES");
            c.AddStaticParameter("DATA", "STRING", dataXML.ToString());
            base.DataToDriver(c.Data);
        }

        /// <summary>
        /// Sends a GET_STATUS command with no parameters and returns without reading any reply.
        /// </summary>
        public void GetStatus()
        {
            DriverCommand c = new DriverCommand("GET_STATUS");
            base.DataToDriver(c.Data);
        }

        /// <summary>
        /// presetNum is sent as PRESET for PRESET and PROGRAM_PRESET, as MODE for SIGNAL_MODE, and
        /// is omitted for any other command. For example, ShadeCommand(1, "SIGNAL_MODE", 2) sends
        /// PORT 1, COMMAND SIGNAL_MODE and MODE 2.
        /// </summary>
        public void ShadeCommand(int portNum, string cmd, int presetNum)
        {
            DriverCommand c = new DriverCommand("SHADE_COMMAND");
            c.AddStaticParameter("PORT", "INTEGER", portNum.ToString());
            c.AddStaticParameter("COMMAND", "STRING", cmd);
            if ((cmd == "PRESET") || (cmd == "PROGRAM_PRESET"))
                c.AddStaticParameter("PRESET", "INTEGER", presetNum.ToString());
            if (cmd == "SIGNAL_MODE")
                c.AddStaticParameter("MODE", "INTEGER", presetNum.ToString());
            base.DataToDriver(c.Data);
        }

        public struct ContactStruct
        {
            public int hold;
            public int polarity;
        }
    }
}
