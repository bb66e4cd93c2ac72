/*
 * Models a satellite receiver as a proxy. The constructor fills the ProxyBase collections with the
 * commands, conditionals, events and connections the receiver offers. Power and last-channel state
 * come from XML passed to OnDataFromDriver. The state is stored through the PowerState and
 * LastChannel setters, which raise PowerChanged or ChannelChanged only when the stored value
 * actually changes. Capability flags are read as strings through GetCapability, and the
 * designer-facing control properties build a new WinForms control on every read.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel;
using System.Timers;

using Quasario.Common;
using Quasario.Common.Driver;

namespace satellite
{
    public class Driver : ProxyBase
    {
        /// <summary>
        /// Starts at 0 and is never set negative, so a first report of channel 0 raises no
        /// ChannelChanged.
        /// </summary>
        private Int32 m_lastChannel = 0;
        /// <summary>
        /// Starts false, so a first report that the receiver is off raises no PowerChanged.
        /// </summary>
        private Boolean m_on = false;

        /// <summary>
        /// Raised with no arguments, so handlers must read PowerState to learn the new state.
        /// </summary>
        public event EventHandlerPowerChanged PowerChanged;
        /// <summary>
        /// Raised with the newly stored channel number as its argument.
        /// </summary>
        public event EventHandlerChannelChanged ChannelChanged;

        public Driver() : base("19", "Satellite", "satellite")
        {
			//
			// Commands supported by this proxy
			//
            this.Commands.Add(new DriverCommand(0, Command.ON.ToString(), "Turn on the NAME"));
			// Command ids run contiguously from 0 to 43 in the order they are added here.
			this.Commands.Add(new DriverCommand(1, Command.OFF.ToString(), "Turn off the NAME"));
			this.Commands.Add(new DriverCommand(2, Command.PLAY.ToString(), "Start playing on the NAME"));
            this.Commands.Add(new DriverCommand(3, Command.STOP.ToString(), "Stop the NAME"));
			this.Commands.Add(new DriverCommand(4, Command.PAUSE.ToString(), "Pause the NAME"));
			this.Commands.Add(new DriverCommand(5, Command.SKIP_FWD.ToString(), "Skip forward on the NAME"));
        	this.Commands.Add(new DriverCommand(6, Command.SKIP_REV.ToString(), "Skip reverse on the NAME"));
            this.Commands.Add(new DriverCommand(7, Command.SCAN_FWD.ToString(), "Scan forward on the NAME"));
        	this.Commands.Add(new DriverCommand(8, Command.SCAN_REV.ToString(), "Scan reverse on the NAME"));

        	this.Commands.Add(new DriverCommand(9, Command.MENU.ToString(), "Display menu on the NAME"));
        	this.Commands.Add(new DriverCommand(10, Command.UP.ToString(), "Push up on the NAME"));
        	this.Commands.Add(new DriverCommand(11, Command.DOWN.ToString(), "Push down on the NAME"));
        	this.Commands.Add(new DriverCommand(12, Command.LEFT.ToString(), "Push left on the NAME"));
        	this.Commands.Add(new DriverCommand(13, Command.RIGHT.ToString(), "Push right on the NAME"));
        	this.Commands.Add(new DriverCommand(14, Command.ENTER.ToString(), "Push enter on the NAME"));

        	// SET_CHANNEL is the only command here given a fourth argument of true; its CHANNEL
        	// parameter is declared further down, once the command is in the collection.
        	this.Commands.Add(new DriverCommand(15, Command.SET_CHANNEL.ToString(), "Go to channel INTEGER on the NAME", true));
            // The START and STOP commands come in pairs described as push-and-hold and release,
            // while the PULSE commands are single presses.
            this.Commands.Add(new DriverCommand(16, Command.START_CH_UP.ToString(), "Push and hold channel up on the NAME"));
            this.Commands.Add(new DriverCommand(17, Command.STOP_CH_UP.ToString(), "Release channel up on the NAME"));
            this.Commands.Add(new DriverCommand(18, Command.START_CH_DOWN.ToString(), "Push and hold channel down on the NAME"));
            this.Commands.Add(new DriverCommand(19, Command.STOP_CH_DOWN.ToString(), "Release channel down on the NAME"));
            this.Commands.Add(new DriverCommand(20, Command.PULSE_CH_UP.ToString(), "Push channel up on the NAME"));
            this.Commands.Add(new DriverCommand(21, Command.PULSE_CH_DOWN.ToString(), "Push the channel down on the NAME"));

            this.Commands.Add(new DriverCommand(22, Command.RECORD.ToString(), "Start recording on the NAME"));
            this.Commands.Add(new DriverCommand(23, Command.PAGE_UP.ToString(), "Page up on the NAME"));
            this.Commands.Add(new DriverCommand(24, Command.PAGE_DOWN.ToString(), "Page down on the NAME"));
            this.Commands.Add(new DriverCommand(25, Command.TV_VIDEO.ToString(), "Toggle TV/Video on the NAME"));
            this.Commands.Add(new DriverCommand(26, Command.INFO.ToString(), "Display info on the NAME"));
            this.Commands.Add(new DriverCommand(27, Command.CANCEL.ToString(), "Cancel the current action on the NAME"));
            this.Commands.Add(new DriverCommand(28, Command.RECALL.ToString(), "Recall the previous action on the NAME"));
            this.Commands.Add(new DriverCommand(29, Command.PVR.ToString(), "Select PVR on the NAME"));
            this.Commands.Add(new DriverCommand(30, Command.GUIDE.ToString(), "Display guide on the NAME"));
            this.Commands.Add(new DriverCommand(31, Command.NUMBER_0.ToString(), "Enter '0' on the NAME"));
            this.Commands.Add(new DriverCommand(32, Command.NUMBER_1.ToString(), "Enter '1' on the NAME"));
            this.Commands.Add(new DriverCommand(33, Command.NUMBER_2.ToString(), "Enter '2' on the NAME"));
            this.Commands.Add(new DriverCommand(34, Command.NUMBER_3.ToString(), "Enter '3' on the NAME"));
            this.Commands.Add(new DriverCommand(35, Command.NUMBER_4.ToString(), "Enter '4' on the NAME"));
            this.Commands.Add(new DriverCommand(36, Command.NUMBER_5.ToString(), "Enter '5' on the NAME"));
            this.Commands.Add(new DriverCommand(37, Command.NUMBER_6.ToString(), "Enter '6' on the NAME"));
            this.Commands.Add(new DriverCommand(38, Command.NUMBER_7.ToString(), "Enter '7' on the NAME"));
            this.Commands.Add(new DriverCommand(39, Command.NUMBER_8.ToString(), "Enter '8' on the NAME"));
            this.Commands.Add(new DriverCommand(40, Command.NUMBER_9.ToString(), "Enter '9' on the NAME"));
            this.Commands.Add(new DriverCommand(41, Command.HYPHEN.ToString(), "Enter '-' on the NAME"));
            this.Commands.Add(new DriverCommand(42, Command.STAR.ToString(), "Enter '*' on the NAME"));
            this.Commands.Add(new DriverCommand(43, Command.POUND.ToString(), "Enter '#' on the NAME"));

            //
            // Conditionals supported by this proxy
            //
            this.Conditionals.Add(new DriverConditional(0, Conditional.IS_ON.ToString(), "NAME is on"));
			this.Conditionals.Add(new DriverConditional(1, Conditional.IS_OFF.ToString(), "NAME is off"));            
			this.Conditionals.Add(new DriverConditional(2, Conditional.LAST_CHANNEL.ToString(), "last channel is LOGIC INTEGER on the NAME"));
			// These lookups index the collections by the enum name, so they must come after the
			// Add calls that create those entries. The command and the conditional both accept
			// channels 0 to 9999.
			this.Commands[Command.SET_CHANNEL.ToString()].DeclareParameter("CHANNEL", 0, 9999);
			this.Conditionals[Conditional.LAST_CHANNEL.ToString()].DeclareParameter("CHANNEL", 0, 9999);
	        
			//
			// Events raised by this proxy
			//
            this.Events.Add(new DriverEvent(1, "On", "When NAME turns on"));
			this.Events.Add(new DriverEvent(2, "Off", "When NAME turns off"));
            this.Events.Add(new DriverEvent(7, "Channel Changed", "When the channel changes on the NAME"));

            // Connections
            this.Connections.Add(new DriverConnection(5001, "Satelitte Receiver", (uint)Quasario.Common.ConnectionType.Proxy, true, "SATELLITE"));
            this.Connections.Add(new DriverConnection(7000, "Video Only Input Selection", (uint)DriverConnection.ConnectionType.eHDMIAnalogVideo, false, "VIDEO_SELECTION"));
            this.Connections.Add(new DriverConnection(7001, "Audio Only Input Selection", (uint)DriverConnection.ConnectionType.eHDMIAnalogVideo, false, "AUDIO_SELECTION"));
            this.Connections.Add(new DriverConnection(7002, "Audio Only Volume", (uint)DriverConnection.ConnectionType.eHDMIAnalogVideo, false, "AUDIO_VOLUME"));
        }

        #region PowerState
        public Boolean PowerState
        {
            get 
            { 
                return this.m_on; 
            }
            set 
            {
                // Identical repeated reports are dropped here, so subscribers see only real
                // transitions.
                if (value != this.m_on)
                {
                    this.m_on = value;
                    // No handler may be attached, so the event is invoked only when it is
                    // non-null.
                    if (this.PowerChanged != null)
                    {
                        this.PowerChanged();
                    }
                }
            }
        }
        #endregion


        #region LastChannel
        public Int32 LastChannel
        {
            get 
            { 
                return this.m_lastChannel; 
            }
            set 
            {
                // Unchanged and negative values are ignored without error. For example, with 12
                // stored, setting 12 or -1 leaves 12 and raises nothing, while setting 15 stores
                // 15 and raises ChannelChanged(15). The 0 to 9999 range declared for commands is
                // not enforced here.
                if (value != this.m_lastChannel && value >= 0)
                {
                    this.m_lastChannel = value;
                    if (this.ChannelChanged != null)
                    {
                        this.ChannelChanged(this.m_lastChannel);
                    }
                }
            }
        }
        #endregion
               
        #region Capabilities
        public Boolean CanDiscreteChannelSelect
        {
            get
            {
                // A null result means the capability is not declared, and it is reported as false.
                string support = GetCapability("has_discrete_channel_select");

                if (support == null)
                {
                    return false;
                }

                // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
                // throws FormatException, which is not caught here and reaches the caller.
                return System.Convert.ToBoolean(support);
            }
        }

        public Boolean CanChannelUpDown
        {
            get
            {
                string support = GetCapability("has_channel_up_down");

                if (support == null)
                {
                    return false;
                }

                // Same rule as above: null gives false, and text other than true or false throws.
                return System.Convert.ToBoolean(support);
            }
        }

        public Boolean CanDVR
        {
            get
            {
                string support = GetCapability("can_be_dvr");

                if (support == null)
                {
                    return false;
                }

                // Same rule as above: null gives false, and text other than true or false throws.
                return System.Convert.ToBoolean(support);
            }
        }
        #endregion


        #region OnDataFromDriver
        /// <summary>
        /// Handles one XML message from the driver. It updates power first, then channel, through
        /// the setters so that the change events fire.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);

                // The //powerstate path matches the element at any depth. SelectSingleNode keeps
                // only the first match, and a missing element leaves power unchanged.
                XmlNode xmlPowerState = xmlDoc.SelectSingleNode("//powerstate");
                if (xmlPowerState != null)
                {
                    // Boolean.Parse accepts true or false in any case, with surrounding
                    // whitespace. Anything else throws, and because the channel step sits in the
                    // same try, that step is then skipped for this message.
                    this.PowerState = Boolean.Parse(xmlPowerState.InnerXml);
                }

                XmlNode xmlLastChannel = xmlDoc.SelectSingleNode("//last_channel");
                if (xmlLastChannel != null)
                {
                    // A value such as "42" stores 42 and raises ChannelChanged. Text like "-3"
                    // parses but the setter discards it, while non-numeric text throws into the
                    // catch below.
                    this.LastChannel = Convert.ToInt32(xmlLastChannel.InnerXml);
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading or parsing ends handling of this message without
                // reaching the caller. Updates already made before the failure, such as a power
                // change, are kept.
                string error = ex.Message;
            }
        }
        #endregion


        #region ControlControl
        public override System.Windows.Forms.Control ControlControl
        {
            get
            {
                // A fresh control bound to this driver is built on every read, so callers should
                // keep the instance they get rather than read the property repeatedly.
                return new ControlControl(this);
            }
        }
        #endregion


        #region IconControl
        public override System.Windows.Forms.Control IconControl
        {
            get
            {
                // Also built new on each read.
                return new IconControl(this);
            }
        }
        #endregion


        #region CommandsControl
        public override System.Windows.Forms.Control CommandsControl
        {
            get
            {
                // Also built new on each read.
                return new CommandsControl(this);
            }
        }
        #endregion


        #region ConditionalsControl
        public override System.Windows.Forms.Control ConditionalsControl
        {
            get
            {
                // ConditionalsControl is shared with LoopsControl; this property passes
                // CodeItemType.If.
                return new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.If);
            }
        }
        #endregion


        #region LoopsControl
        public override System.Windows.Forms.Control LoopsControl
        {
            get
            {
                // Uses the same control and the same conditionals as above, but passes
                // CodeItemType.Loop.
                return new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Loop);
            }
        }
        #endregion
        

        #region EventsControl
        public override System.Windows.Forms.Control EventsControl
        {
            get
            {
                // Also built new on each read and bound to this driver.
                return new EventsControl(this);
            }
        }
        #endregion
    }
}
