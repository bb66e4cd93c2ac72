/*
 * Describes a remote-control device to a host driver framework and relays traffic between them.
 * The constructor registers one ZIGBEE connection, the command list, and the press, release and
 * battery events. OnLoadConfigData then reads the button list and capability flags from the XML
 * config, so the capability properties and AvailableButtons hold config values only after it has
 * run. Incoming XML goes through OnDataFromDriver, which turns recognised elements into
 * OnPropertyChanged calls, while the Pressed and Released setters raise button events only when
 * the value changes. Outgoing requests are built as DriverCommand objects and passed to
 * DataToDriver, and each UI getter returns a new control on every access.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using System.Xml;
using System.Collections.Generic;


namespace quasario_remote_gen
{
	/// <summary>
	/// Derives from ProxyProtocolBase, which supplies the Commands, Events and Connections
	/// collections, DataToDriver and the config and capability lookups used throughout.
	/// </summary>
	public class Driver : ProxyProtocolBase
	{

        #region event handling for status update
        /// <summary>
        /// Raised by the Pressed setter with the new button name, and only when that name differs
        /// from the previous one.
        /// </summary>
        public event EventHandlerButton ButtonPressed;
        /// <summary>
        /// Raised by the Released setter under the same change-only rule as ButtonPressed.
        /// </summary>
        public event EventHandlerButton ButtonReleased;
        /// <summary>
        /// Raised by OnDataFromDriver at most twice per message, for sleeping and then
        /// button_behavior. With no subscriber, incoming messages are parsed and then dropped.
        /// </summary>
        public event EventHandlerProperty OnPropertyChanged;
        #endregion

        /// <summary>
        /// Last value set through RoomId; zero until that setter runs.
        /// </summary>
        private int m_roomid;
        private const ButtonBehavior c_DefaultButtonBehavior = ButtonBehavior.SelectMRU;

        /// <summary>
        /// Null until OnLoadConfigData runs, and rebuilt from scratch on each load.
        /// </summary>
        private List<ButtonNames> m_availableButtons;

        /// <summary>
        /// Starts as the enum's default value. It is overwritten by the button_behavior capability,
        /// by a button_behavior element from the device, or by the WatchListenButtonBehavior
        /// setter.
        /// </summary>
        ButtonBehavior m_WatchListenButtonBehavior;
        /// <summary>
        /// False unless the can_be_found capability parses to true.
        /// </summary>
        private bool m_CanBeFound;

        /// <summary>
        /// Passes a fixed GUID string and the driver name to the base; the body only fills the
        /// inherited Connections, Commands and Events collections.
        /// </summary>
        public Driver() : base("18F9571B-25EE-44d6-95E7-575257488307", "quasario_remote_gen")
        {
            // Registers the single connection under id 6001. The next line reads it back through
            // Connections[6001], so both numbers must stay the same.
            this.Connections.Add(new DriverConnection(6001, "ZIGBEE", 4, true, "ZIGBEE"));
            this.Connections[6001].Ports.Add(new ConnectionPort( 6001.ToString() , true));

            // Required Commands
            Commands.Add(new DriverCommand(1, Command.DISPLAY.ToString(), "Hit display on the NAME"));
            // Every description carries the literal token NAME where the device name goes. For
            // most buttons, the command id equals the id of the press-begins event for the same
            // button below: DISPLAY and the Display event are both 1, PLAY and Play are both 37,
            // and NUMBER_1 and key 1 are both 38. Ids 30 to 37 are listed out of order, but each
            // still matches its event id.
            Commands.Add(new DriverCommand(2, Command.ROOM_OFF.ToString(), "Turns the room off"));

            Commands.Add(new DriverCommand(3, Command.RADIO.ToString(), "Go to my radio on the NAME"));
            Commands.Add(new DriverCommand(4, Command.MUSIC.ToString(), "Go to my music on  the NAME"));
            Commands.Add(new DriverCommand(5, Command.TV.ToString(), "Go to my TV on  the NAME"));
            Commands.Add(new DriverCommand(6, Command.VIDEOS.ToString(), "Go to my videos on  the NAME"));
            // PROGRAM_A to PROGRAM_D take ids 7 to 10, the same ids as the My Pictures to My Info
            // events, which their descriptions also name.
            Commands.Add(new DriverCommand(7, Command.PROGRAM_A.ToString(), "Go to my pictures on  the NAME"));
            Commands.Add(new DriverCommand(8, Command.PROGRAM_B.ToString(), "Go to my lights on  the NAME"));
            Commands.Add(new DriverCommand(9, Command.PROGRAM_C.ToString(), "Go to my house on  the NAME"));
            Commands.Add(new DriverCommand(10, Command.PROGRAM_D.ToString(), "Go to my info on  the NAME"));
            Commands.Add(new DriverCommand(11, Command.QUASARIO.ToString(), "Go to Quasario on  the NAME"));
            Commands.Add(new DriverCommand(12, Command.PIP.ToString(), "Go to PIP on the NAME"));
            Commands.Add(new DriverCommand(13, Command.MENU.ToString(), "Go to the NAME menu"));
            Commands.Add(new DriverCommand(14, Command.MUTE.ToString(), "Go to the NAME mute"));
            // Ids 15 and 16 are skipped here; the volume start commands further down use them.
            Commands.Add(new DriverCommand(17, Command.PAGE_UP.ToString(), "Page up on the NAME"));
            Commands.Add(new DriverCommand(18, Command.PAGE_DOWN.ToString(), "Page down on the NAME"));
            Commands.Add(new DriverCommand(19, Command.GUIDE.ToString(), "Go to the NAME guide"));
            Commands.Add(new DriverCommand(20, Command.UP.ToString(), "Arrow up on the NAME"));
            Commands.Add(new DriverCommand(21, Command.DOWN.ToString(), "Arrow down on the NAME"));
            Commands.Add(new DriverCommand(22, Command.LEFT.ToString(), "Arrow left on the NAME"));
            Commands.Add(new DriverCommand(23, Command.RIGHT.ToString(), "Arrow right on the NAME"));
            Commands.Add(new DriverCommand(24, Command.ENTER.ToString(), "Hit enter on the NAME"));
            Commands.Add(new DriverCommand(25, Command.RECALL.ToString(), "Recall the previous action on the NAME"));
            Commands.Add(new DriverCommand(26, Command.INFO.ToString(), "Get info from the NAME on the current selection"));
            Commands.Add(new DriverCommand(27, Command.BACK.ToString(), "Go back on the current action on the NAME"));
            Commands.Add(new DriverCommand(28, Command.CANCEL.ToString(), "Cancel the current action on the NAME"));
            Commands.Add(new DriverCommand(29, Command.PVR.ToString(), "Go to PVR feature on the NAME"));
            Commands.Add(new DriverCommand(31, Command.SKIP_FWD.ToString(), "Skip forward the NAME"));
            Commands.Add(new DriverCommand(30, Command.SKIP_REV.ToString(), "Skip reverse the NAME"));
            Commands.Add(new DriverCommand(34, Command.SCAN_FWD.ToString(), "Scan forward the NAME"));
            Commands.Add(new DriverCommand(32, Command.SCAN_REV.ToString(), "Scan reverse the NAME"));
            Commands.Add(new DriverCommand(37, Command.PLAY.ToString(), "Play the NAME"));
            Commands.Add(new DriverCommand(35, Command.STOP.ToString(), "Stop the NAME"));
            Commands.Add(new DriverCommand(33, Command.PAUSE.ToString(), "Pause the NAME"));
            Commands.Add(new DriverCommand(36, Command.RECORD.ToString(), "Start recording the current channel on the NAME"));
            Commands.Add(new DriverCommand(38, Command.NUMBER_1.ToString(), "Enter number 1 on the NAME"));
            Commands.Add(new DriverCommand(39, Command.NUMBER_2.ToString(), "Enter number 2 on the NAME"));
            Commands.Add(new DriverCommand(40, Command.NUMBER_3.ToString(), "Enter number 3 on the NAME"));
            Commands.Add(new DriverCommand(41, Command.NUMBER_4.ToString(), "Enter number 4 on the NAME"));
            Commands.Add(new DriverCommand(42, Command.NUMBER_5.ToString(), "Enter number 5 on the NAME"));
            Commands.Add(new DriverCommand(43, Command.NUMBER_6.ToString(), "Enter number 6 on the NAME"));
            Commands.Add(new DriverCommand(44, Command.NUMBER_7.ToString(), "Enter number 7 on the NAME"));
            Commands.Add(new DriverCommand(45, Command.NUMBER_8.ToString(), "Enter number 8 on the NAME"));
            Commands.Add(new DriverCommand(46, Command.NUMBER_9.ToString(), "Enter number 9 on the NAME"));
            Commands.Add(new DriverCommand(47, Command.ASTERIK.ToString(), "Enter * on the NAME"));
            Commands.Add(new DriverCommand(48, Command.NUMBER_0.ToString(), "Enter number 0 on the NAME"));
            Commands.Add(new DriverCommand(49, Command.POUND.ToString(), "Enter # on the NAME"));
            Commands.Add(new DriverCommand(50, Command.BEEP.ToString(), "Make the NAME beep"));
            // Volume has separate start and stop commands. Start ids 15 and 16 and stop ids 64 and
            // 65 equal the volume down and up press-begins and press-ends event ids.
            Commands.Add(new DriverCommand(16, Command.START_VOL_UP.ToString(), "Push the NAME volume up button"));
            Commands.Add(new DriverCommand(15, Command.START_VOL_DOWN.ToString(), "Push the NAME volume down button"));
            Commands.Add(new DriverCommand(65, Command.STOP_VOL_UP.ToString(), "Release the NAME volume up button"));
            Commands.Add(new DriverCommand(64, Command.STOP_VOL_DOWN.ToString(), "Release the NAME volume down button"));

            // From here on, AddCommand uses the enum's integer value as the id, so these ids
            // follow the Command enum instead of being written out.
            AddCommand(Command.SELECT_LAST_WATCH, "Push the ", " Watch button");
            AddCommand(Command.SELECT_LAST_LISTEN, "Push the ", " Listen button");
            // An empty suffix gives a description that ends in NAME itself.
            AddCommand(Command.TV_OFF, "Turn the TV off using the ", "");

            AddCommand(Command.ORDER, "Push the ", " ORder button");
            AddCommand(Command.CLOSED_CAPTIONED, "Push the ", " CC button");
            AddCommand(Command.EXIT, "Push the ", " Exit button");
            AddCommand(Command.FUNCTION, "Push the ", " Function button");
            AddCommand(Command.POWER, "Push the ", " Power button");
            AddCommand(Command.CHANNEL_UP, "Push the ", " Channel Up button");
            AddCommand(Command.CHANNEL_DOWN, "Push the ", " Channel Down button");
           
            // events
            Events.Add(new DriverEvent(1, "Display", "when NAME display press begins"));
            // Press-begins events run from id 1 (Display, just above) to id 49, one per button.
            Events.Add(new DriverEvent(2, "Power", "when NAME power press begins"));
            Events.Add(new DriverEvent(3, "My Radio", "when NAME my radio begins"));
            Events.Add(new DriverEvent(4, "My Music", "when NAME my music press begins"));
            Events.Add(new DriverEvent(5, "My TV", "when NAME my TV press begins"));
            Events.Add(new DriverEvent(6, "My Videos", "when NAME my videos press begins"));
            Events.Add(new DriverEvent(7, "My Pictures", "when NAME my pictures press begins"));
            Events.Add(new DriverEvent(8, "My Lights", "when NAME my lights press begins"));
            Events.Add(new DriverEvent(9, "My House", "when NAME my house press begins"));
            Events.Add(new DriverEvent(10, "My Info", "when NAME my info press begins"));
            Events.Add(new DriverEvent(11, "Quasario", "when NAME Quasario press begins"));
            Events.Add(new DriverEvent(12, "PIP", "when NAME PIP press begins"));
            Events.Add(new DriverEvent(13, "Menu", "when NAME menu press begins"));
            Events.Add(new DriverEvent(14, "Mute", "when NAME mute press begins"));
            Events.Add(new DriverEvent(15, "Volume Down", "when NAME volume down press begins"));
            Events.Add(new DriverEvent(16, "Volume Up", "when NAME volume up press begins"));
            Events.Add(new DriverEvent(17, "Page Up", "when NAME page up press begins"));
            Events.Add(new DriverEvent(18, "Page Down", "when NAME page down press begins"));
            Events.Add(new DriverEvent(19, "Guide", "when NAME guide press begins"));
            Events.Add(new DriverEvent(20, "Arrow Up", "when NAME arrow up press begins"));
            Events.Add(new DriverEvent(21, "Arrow Down", "when NAME arrow down press begins"));
            Events.Add(new DriverEvent(22, "Arrow Left", "when NAME arrow left press begins"));
            Events.Add(new DriverEvent(23, "Arrow Right", "when NAME arrow right press begins"));
            Events.Add(new DriverEvent(24, "Select", "when NAME select press begins"));
            Events.Add(new DriverEvent(25, "Recall", "when NAME recall press begins"));
            Events.Add(new DriverEvent(26, "Info", "when NAME info press begins"));
            Events.Add(new DriverEvent(27, "Back", "when NAME back press begins"));
            Events.Add(new DriverEvent(28, "Cancel", "when NAME cancel press begins"));
            Events.Add(new DriverEvent(29, "PVR", "when NAME PVR press begins"));
            Events.Add(new DriverEvent(30, "Skip Back", "when NAME skip back press begins"));
            Events.Add(new DriverEvent(31, "Skip Forward", "when NAME skip forward press begins"));
            Events.Add(new DriverEvent(32, "Back RWD", "when NAME back RWD press begins"));
            Events.Add(new DriverEvent(33, "Pause", "when NAME pause press begins"));
            Events.Add(new DriverEvent(34, "Next FWD", "when NAME next FWD press begins"));
            Events.Add(new DriverEvent(35, "Stop", "when NAME stop press begins"));
            Events.Add(new DriverEvent(36, "Record", "when NAME record press begins"));
            Events.Add(new DriverEvent(37, "Play", "when NAME play press begins"));

            // Key events carry the phone-style letters in their display names; ids 38 to 49 cover
            // 1 to 9, *, 0 and #.
            Events.Add(new DriverEvent(38, "1", "when NAME 1 press begins"));
            Events.Add(new DriverEvent(39, "2 ABC", "when NAME 2 press begins"));
            Events.Add(new DriverEvent(40, "3 DEF", "when NAME 3 press begins"));
            Events.Add(new DriverEvent(41, "4 GHI", "when NAME 4 press begins"));
            Events.Add(new DriverEvent(42, "5 JKL", "when NAME 5 press begins"));
            Events.Add(new DriverEvent(43, "6 MNO", "when NAME 6 press begins"));
            Events.Add(new DriverEvent(44, "7 PQRS", "when NAME 7 press begins"));
            Events.Add(new DriverEvent(45, "8 TUV", "when NAME 8 press begins"));
            Events.Add(new DriverEvent(46, "9 WXYZ", "when NAME 9 press begins"));
            Events.Add(new DriverEvent(47, "*", "when NAME * press begins"));
            Events.Add(new DriverEvent(48, "0", "when NAME 0 press begins"));
            Events.Add(new DriverEvent(49, "#", "when NAME # press begins"));

            // Press-ends events repeat the same buttons in the same order, each id being its
            // press-begins id plus 49. Display 1 becomes 50, Play 37 becomes 86 and # 49 becomes
            // 98.
            Events.Add(new DriverEvent(50, "Display", "when NAME display press ends"));
            Events.Add(new DriverEvent(51, "Power", "when NAME power press ends"));
            Events.Add(new DriverEvent(52, "Radio", "when NAME my radio ends"));
            Events.Add(new DriverEvent(53, "Music", "when NAME my music press ends"));
            Events.Add(new DriverEvent(54, "TV", "when NAME my TV press ends"));
            Events.Add(new DriverEvent(55, "Videos", "when NAME my videos press ends"));
            Events.Add(new DriverEvent(56, "Pictures", "when NAME my pictures press ends"));
            Events.Add(new DriverEvent(57, "Lights", "when NAME my lights press ends"));
            Events.Add(new DriverEvent(58, "House", "when NAME my house press ends"));
            Events.Add(new DriverEvent(59, "My Info", "when NAME my info press ends"));
            Events.Add(new DriverEvent(60, "Quasario", "when NAME Quasario press ends"));
            Events.Add(new DriverEvent(61, "PIP", "when NAME PIP press ends"));
            Events.Add(new DriverEvent(62, "Menu", "when NAME menu press ends"));
            Events.Add(new DriverEvent(63, "Mute", "when NAME mute press ends"));
            
            Events.Add(new DriverEvent(64, "Volume Down", "when NAME volume down press ends"));
            Events.Add(new DriverEvent(65, "Volume Up", "when NAME volume up press ends"));
            
            Events.Add(new DriverEvent(66, "Page Up", "when NAME page up press ends"));
            Events.Add(new DriverEvent(67, "Page Down", "when NAME page down press ends"));
            Events.Add(new DriverEvent(68, "Guide", "when NAME guide press ends"));
            Events.Add(new DriverEvent(69, "Arrow Up", "when NAME arrow up press ends"));
            Events.Add(new DriverEvent(70, "Arrow Down", "when NAME arrow down press ends"));
            Events.Add(new DriverEvent(71, "Arrow Left", "when NAME arrow left press ends"));
            Events.Add(new DriverEvent(72, "Arrow Right", "when NAME arrow right press ends"));
            Events.Add(new DriverEvent(73, "Select", "when NAME select press ends"));
            Events.Add(new DriverEvent(74, "Recall", "when NAME recall press ends"));
            Events.Add(new DriverEvent(75, "Info", "when NAME info press ends"));
            Events.Add(new DriverEvent(76, "Back", "when NAME back press ends"));
            Events.Add(new DriverEvent(77, "Cancel", "when NAME cancel press ends"));
            Events.Add(new DriverEvent(78, "PVR", "when NAME PVR press ends"));
            Events.Add(new DriverEvent(79, "Skip Back", "when NAME skip back press ends"));
            Events.Add(new DriverEvent(80, "Skip Forward", "when NAME skip forward press ends"));
            Events.Add(new DriverEvent(81, "Back RWD", "when NAME back RWD press ends"));
            Events.Add(new DriverEvent(82, "Pause", "when NAME pause press ends"));
            Events.Add(new DriverEvent(83, "Next FWD", "when NAME next FWD press ends"));
            Events.Add(new DriverEvent(84, "Stop", "when NAME stop press ends"));
            Events.Add(new DriverEvent(85, "Record", "when NAME record press ends"));
            Events.Add(new DriverEvent(86, "Play", "when NAME play press ends"));
            
            Events.Add(new DriverEvent(87, "1", "when NAME 1 press ends"));
            Events.Add(new DriverEvent(88, "2 ABC", "when NAME 2 press ends"));
            Events.Add(new DriverEvent(89, "3 DEF", "when NAME 3 press ends"));
            Events.Add(new DriverEvent(90, "4 GHI", "when NAME 4 press ends"));
            Events.Add(new DriverEvent(91, "5 JKL", "when NAME 5 press ends"));
            Events.Add(new DriverEvent(92, "6 MNO", "when NAME 6 press ends"));
            Events.Add(new DriverEvent(93, "7 PQRS", "when NAME 7 press ends"));
            Events.Add(new DriverEvent(94, "8 TUV", "when NAME 8 press ends"));
            Events.Add(new DriverEvent(95, "9 WXYZ", "when NAME 9 press ends"));
            Events.Add(new DriverEvent(96, "*", "when NAME * press ends"));
            Events.Add(new DriverEvent(97, "0", "when NAME 0 press ends"));
            Events.Add(new DriverEvent(98, "#", "when NAME # press ends"));

            // Battery threshold events take ids 150 to 154. String.Format yields text such as
            // "when NAME is below 25%".
            Events.Add(new DriverEvent(150, "25% Low", String.Format("when {0} is below {1}%", "NAME", 25)));
            Events.Add(new DriverEvent(151, "20% Low", String.Format("when {0} is below {1}%", "NAME", 20)));
            Events.Add(new DriverEvent(152, "15% Low", String.Format("when {0} is below {1}%", "NAME", 15)));
            Events.Add(new DriverEvent(153, "10% Low", String.Format("when {0} is below {1}%", "NAME", 10)));
            Events.Add(new DriverEvent(154, "5% Low", String.Format("when {0} is below {1}%", "NAME", 5)));


        }

        /// <summary>
        /// Registers a command whose id is the enum's integer value and whose name is the enum's
        /// name, with NAME placed between prefix and suffix. For example, Command.POWER with "Push
        /// the " and " Power button" gives "Push the NAME Power button".
        /// </summary>
        void AddCommand(Command cmd, string prefix, string suffix)
        {
            Commands.Add(new DriverCommand((int)cmd, cmd.ToString(), prefix + "NAME" + suffix));
        }

        /// <summary>
        /// Calls the base first, then fills the button list and capability flags from the same
        /// node. A missing boolean capability becomes false and replaces the true default its field
        /// is declared with, so after a load no declared default survives.
        /// </summary>
        protected override void OnLoadConfigData(XmlNode node)
        {
            base.OnLoadConfigData(node);
            InitializeAvailableButtons(node);

            m_HasDisplay = GetCapabilityBool("has_display");
            m_CanBeFound = GetCapabilityBool("can_be_found");
            m_HasButtonBehaviorOption = GetCapabilityBool("has_button_behavior_option");
            m_CanAdjustWakeOnMotion = GetCapabilityBool("can_adjust_wake_on_motion");

            // Without this capability, the behavior keeps its current value. A value that is
            // neither a member name nor a number makes Enum.Parse throw, and the exception leaves
            // this method.
            if (HasCapability("button_behavior"))
            {
                m_WatchListenButtonBehavior = (ButtonBehavior)Enum.Parse(typeof(ButtonBehavior), 
                    GetCapability("button_behavior"));
            }            
        }

        /// <summary>
        /// Collects button names in document order from button elements that carry a name
        /// attribute, under remote_gen/buttons relative to the given node. Duplicates are kept, and
        /// names that fail to parse are dropped.
        /// </summary>
        private void InitializeAvailableButtons(XmlNode config)
        {
            m_availableButtons = new List<ButtonNames>();
            // The [@name] predicate guarantees that nameNode.Attributes["name"] below is present
            // for every selected node.
            XmlNodeList n = config.SelectNodes("remote_gen/buttons/button[@name]");
            foreach (XmlNode nameNode in n)
            {
                ButtonNames name;
                try
                {
                    string value = nameNode.Attributes["name"].InnerText;
                    // Enum.Parse is case-sensitive here, so a name that differs from a member only
                    // in letter case is skipped. A numeric string parses even when no member has
                    // that value.
                    name = (ButtonNames)Enum.Parse(typeof(ButtonNames), value);
                }
                catch
                {
                    // Invalid button names are not allowed, but
                    // if Enum.Parse fails, we'll gracefully
                    // recover by ignoring it.
                    continue;
                }
                m_availableButtons.Add(name);
            }
        }

        /// <summary>
        /// Builds a wizard with a single information page, making a new form on every call.
        /// </summary>
        override protected Form OnGetWizardForm()
        {
            VirtualDriverWizard wizard = new VirtualDriverWizard("Quasario Remote Control");
            InfoWizardPage infoPage = new InfoWizardPage(this, "Information");
            wizard.AddPage(infoPage);
            return wizard;
        }

        /// <summary>
        /// Plain room name; setting it sends nothing to the device.
        /// </summary>
        string m_room = "Default";
        /// <summary>
        /// Last values seen by the Pressed and Released setters, compared against new values to
        /// suppress repeated events.
        /// </summary>
        string m_press = "";
        string m_release = "";
        /// <summary>
        /// These three true defaults apply only until OnLoadConfigData replaces them.
        /// </summary>
        bool m_HasButtonBehaviorOption = true;
        bool m_HasDisplay = true;
        bool m_CanAdjustWakeOnMotion = true;

        /// <summary>
        /// Parses the whole message with LoadXml, which throws on malformed XML before the
        /// subscriber check. Elements are searched for anywhere in the document in a fixed order.
        /// The first match among the first seven is reported and ends the method, so a message
        /// holding both backlightlevel and batterylevel reports only the backlight level.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            XmlDocument x = new XmlDocument();
            x.LoadXml(xml);


            // Returning here also skips the button_behavior update further down, so the stored
            // behavior follows the device only while someone is subscribed.
            if (OnPropertyChanged == null) return;

            XmlNode n = x.SelectSingleNode("//backlightlevel");
            if (n != null)
            {
                // Numeric values go through int.Parse, which throws on anything but an integer:
                // "75" is reported as 75, while "75%" throws.
                OnPropertyChanged(Property.backlight_level, (int.Parse(n.InnerXml)));
                return;
            }
            n = x.SelectSingleNode("//listtimeout");
            if (n != null)
            {
                OnPropertyChanged(Property.list_timeout, int.Parse(n.InnerXml));
                return;
            }
            n = x.SelectSingleNode("//batterylevel");
            if (n != null)
            {
                OnPropertyChanged(Property.battery_level, int.Parse(n.InnerXml));
                return;
            }
            n = x.SelectSingleNode("//firmware_version");
            // The firmware version, and the MAC address after it, are passed on as the raw inner
            // XML string.
            if (n != null)
            {
                if (OnPropertyChanged != null)
                    OnPropertyChanged(Property.firmware_version, n.InnerXml);
                return;
            }
            n = x.SelectSingleNode("//mac_address");
            if (n != null)
            {
                OnPropertyChanged(Property.mac_address, n.InnerXml);
                return;
            }
            n = x.SelectSingleNode("//keybacklightlevel");
            if (n != null)
            {
                OnPropertyChanged(Property.keybacklight_level, int.Parse(n.InnerXml));
                return;
            }
            n = x.SelectSingleNode("//wake_on_motion");
            if (n != null)
            {
                // bool.Parse accepts true or false in any letter case with surrounding white
                // space, and throws on anything else, such as 1.
                OnPropertyChanged(Property.wake_on_motion, bool.Parse(n.InnerXml));
                return;
            }
            // Sleeping carries no value and does not return, so the same message can also deliver
            // a button_behavior.
            n = x.SelectSingleNode("//sleeping");
            if (n != null)
                OnPropertyChanged(Property.sleeping, null);

            n = x.SelectSingleNode("//button_behavior");
            if (n != null)
            {
                // Stores the parsed behavior before raising the event, so a subscriber reading
                // WatchListenButtonBehavior already sees the new value.
                m_WatchListenButtonBehavior = (ButtonBehavior)Enum.Parse(typeof(ButtonBehavior), n.InnerText);
                OnPropertyChanged(Property.button_behavior, m_WatchListenButtonBehavior); 
            }
        }

        /// <summary>
        /// The getter only returns the stored id. Each set stores the id and sends a DEFAULT_ROOM
        /// command carrying it as an INTEGER parameter, even when the value is unchanged.
        /// </summary>
        public int RoomId
        {
            get { return m_roomid; }
            set
            {
                m_roomid = value;

                DriverCommand command = new DriverCommand(0, "DEFAULT_ROOM", "", true);
                command.AddStaticParameter("DEFAULT_ROOM", "INTEGER", m_roomid.ToString());

                DataToDriver(command.Data);
            }
        }

        public string Room
        {
            get { return m_room; }
            set
            {
                m_room = value;
                // nothing else to do, since this is handled at the C4 level
            }
        }

        /// <summary>
        /// Raises ButtonPressed only on a change. Two presses of the same button in a row therefore
        /// yield one event, unless Pressed is set to some other value in between.
        /// </summary>
        public string Pressed
        {
            get { return m_press; }
            set
            {
                if (value != m_press)
                {
                    m_press = value;
                    if (ButtonPressed != null)
                        ButtonPressed(m_press);
                }
            }
        }

        /// <summary>
        /// Returns false when the capability is absent. A present value goes through bool.Parse, so
        /// "True" or " false " parse, while "yes" or "1" throw to the caller.
        /// </summary>
        private bool GetCapabilityBool(string name)
        {
            if (HasCapability(name))
            {
                string cap = GetCapability(name);
                bool value = bool.Parse(cap);
                return value;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Each set stores the value and sends SET_BUTTON_BEHAVIOR with the value's ToString() form
        /// as the BEHAVIOR parameter. The setter does not compare against the old value.
        /// </summary>
        public ButtonBehavior WatchListenButtonBehavior
        {
            get { return m_WatchListenButtonBehavior; }
            set 
            {
                m_WatchListenButtonBehavior = value;

                DriverCommand command = new DriverCommand(0, "SET_BUTTON_BEHAVIOR", "", true);
                command.AddStaticParameter("BEHAVIOR", "INTEGER", m_WatchListenButtonBehavior.ToString());

                DataToDriver(command.Data);
            }
        }


        /// <summary>
        /// Read-only capability flags, set from config by OnLoadConfigData.
        /// </summary>
        public bool HasButtonBehaviorOption
        {
            get { return m_HasButtonBehaviorOption; }
        }

        public bool HasDisplay
        {
            get { return m_HasDisplay; }
        }

        public bool CanBeFound
        {
            get { return m_CanBeFound; }
        }

        public bool CanAdjustWakeOnMotion
        {
            get { return m_CanAdjustWakeOnMotion; }
        }

        /// <summary>
        /// Mirrors Pressed: ButtonReleased fires only when the released name changes.
        /// </summary>
        public string Released
        {
            get { return m_release; }
            set
            {
                if (value != m_release)
                {
                    m_release = value;
                    if (ButtonReleased != null) ButtonReleased(m_release);
                }
            }
        }

        /// <summary>
        /// Sends a GET_PROPERTIES command built with the single-argument constructor; no parameters
        /// are added.
        /// </summary>
        public void GetPropertiesFromDriver()
        {
            DriverCommand command = new DriverCommand("GET_PROPERTIES");
            DataToDriver(command.Data);
        }

        /// <summary>
        /// The flag goes out as a STRING parameter named enabled, and bool.ToString gives "True" or
        /// "False".
        /// </summary>
        public void SetWakeOnMovement(bool enabled)
        {
            DriverCommand command = new DriverCommand("SET_WAKE_ON_MOTION");
            command.AddStaticParameter("enabled", "STRING", enabled.ToString());
            DataToDriver(command.Data);
        }

        /// <summary>
        /// Indexes the inherited Commands with the enum's integer value. For commands registered
        /// through AddCommand, that value equals their id.
        /// </summary>
        internal void Send(Command command)
        {
            DataToDriver(Commands[(int)command].Data);
        }


        /// <summary>
        /// Returns the list object itself, not a copy, and null before OnLoadConfigData has run.
        /// </summary>
        internal List<ButtonNames> AvailableButtons
        {
            get
            {
                return m_availableButtons;
            }
        }

        /// <summary>
        /// Each of these control getters builds a new control bound to this driver on every access.
        /// </summary>
        public override Control ControlControl
        {
            get { return new ControlControl(this); }
        }

        public override Control PropertiesControl
        {
            get { return new PropertiesControl(this); }
        }

        public override Control CommandsControl
        {
            get { return new CommandsControl(this); }
        }

        public override Control EventsControl
        {
            get { return new EventsControl(this); }
        }

        /// <summary>
        /// Builds the identify view from the config, falling back to a default image file and
        /// default text.
        /// </summary>
        public override Control IdentifyControl
        {
            get
            {
                // The file name from config is appended to the resource prefix. With the default
                // this gives "quasario_remote_gen.res.remote_250_ani.gif". Manifest resource names
                // are case-sensitive.
                string resourceManifestName = "quasario_remote_gen.res." + 
                    GetConfig("identify_image", "remote_250_ani.gif");
                // GetManifestResourceStream returns null when no resource has that exact name, and
                // Image.FromStream then fails, so a misspelled identify_image value surfaces here.
                Stream idImageStream = this.GetType().Assembly.GetManifestResourceStream(resourceManifestName);
                Image idImage = Image.FromStream(idImageStream);
                // The second argument is the fallback, as with identify_image above.
                string idText = GetConfig("identify_text", 
                    "Press the \"4\" button on the System Remote four times, or type the network address below.");
                return new IdentifyControl(idImage, idText);
            }
        }
    }
}
