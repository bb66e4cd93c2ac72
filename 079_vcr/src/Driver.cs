using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Collections;

using Quasario.Common;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;

namespace vcr
{

	#region DriverElements

	internal enum Variable {
		POWER_STATE = 1000,
		LAST_CHANNEL = 1001,
		CURRENT_INPUT = 1002,
	}

	internal enum ProxyConnection {
		VCR = 5001,
	}

	internal enum RoomConnection {
		AUDIO_SELECTION = 7000,
		VIDEO_SELECTION = 7001,
	}

	internal enum Event {
		ON = 1,
		OFF = 2,
		PLAY = 3,
		STOP = 4,
		PAUSE = 5,
		RECORD = 6,
		CHANNEL_CHANGED = 7,
		INPUT_CHANGED = 8,
	}

	internal enum Command {
		ON = 0,
		OFF = 1,
		PLAY = 2,
		STOP = 3,
		PAUSE = 4,
		SKIP_FWD = 5,
		SKIP_REV = 6,
		SCAN_FWD = 7,
		SCAN_REV = 8,
		EJECT = 9,
		SET_CHANNEL = 10,
		START_CH_UP = 11,
		STOP_CH_UP = 12,
		START_CH_DOWN = 13,
		STOP_CH_DOWN = 14,
		PULSE_CH_UP = 15,
		PULSE_CH_DOWN = 16,
		CANCEL = 17,
		RECORD = 18,
		MENU = 19,
		UP = 20,
		DOWN = 21,
		LEFT = 22,
		RIGHT = 23,
		ENTER = 24,
		SET_INPUT = 25,
		RECALL = 26,
		INPUT_TOGGLE = 27,
		TV_VIDEO = 28,
		NUMBER_0 = 29,
		NUMBER_1 = 30,
		NUMBER_2 = 31,
		NUMBER_3 = 32,
		NUMBER_4 = 33,
		NUMBER_5 = 34,
		NUMBER_6 = 35,
		NUMBER_7 = 36,
		NUMBER_8 = 37,
		NUMBER_9 = 38,
		GO_TO_TRACK = 39,
		HYPHEN = 40,
		STAR = 41,
		POUND = 42,
	}

	internal enum Conditional {
		IS_ON = 0,
		IS_OFF = 1,
		CURRENT_INPUT = 2,
		LAST_CHANNEL = 3,
	}

	#endregion

	public delegate void EventHandlerPowerChanged();
	public delegate void EventHandlerInputChanged(int input);
	public delegate void EventHandlerInputListChanged();
	public delegate void EventDiscreteInputChanged(bool state);
	public delegate void EventUpDownChanged(bool state);
	
	public class Driver : Quasario.Common.Driver.ProxyBase {
		public event EventHandlerPowerChanged PowerChanged;
		public event EventHandlerInputChanged InputChanged;
		public event EventHandlerInputListChanged InputListChanged;
		public event EventDiscreteInputChanged DiscreteInput;
		public event EventUpDownChanged UpDown;

		private bool m_on;
		private int m_input;
		/// <summary>
		/// Reported as the channel until a status message supplies last_channel.
		/// </summary>
		private int m_channel = 13;
		private bool m_discrete = true;
		private bool m_updown = true;

		private SortedList m_inputList = new System.Collections.SortedList();

		public Driver() : base("28", "VCR", "vcr") {
			#region Commands

			// Each command's name is the enum member's ToString(), so renaming a member renames
			// the command. Its id is the member's numeric value.
			Commands.Add(new DriverCommand((int) Command.ON, Command.ON.ToString(), "Turn on the NAME"));
			Commands.Add(new DriverCommand((int) Command.OFF, Command.OFF.ToString(), "Turn off the NAME"));

			Commands.Add(new DriverCommand((int) Command.PLAY, Command.PLAY.ToString(), "Start playing on the NAME"));
			Commands.Add(new DriverCommand((int) Command.STOP, Command.STOP.ToString(), "Stop the NAME"));
			Commands.Add(new DriverCommand((int) Command.PAUSE, Command.PAUSE.ToString(), "Pause the NAME"));
			Commands.Add(new DriverCommand((int) Command.SKIP_FWD, Command.SKIP_FWD.ToString(), "Skip forward on the NAME"));
			Commands.Add(new DriverCommand((int) Command.SKIP_REV, Command.SKIP_REV.ToString(), "Skip reverse on the NAME"));

			Commands.Add(new DriverCommand((int) Command.START_CH_DOWN, Command.START_CH_DOWN.ToString(), "Start Channel Down on the NAME"));
			Commands.Add(new DriverCommand((int) Command.START_CH_UP, Command.START_CH_UP.ToString(), "Start Channal Up on the NAME"));
			Commands.Add(new DriverCommand((int) Command.STOP_CH_DOWN, Command.STOP_CH_DOWN.ToString(), "Stop Channel Down on the NAME"));
			Commands.Add(new DriverCommand((int) Command.STOP_CH_UP, Command.STOP_CH_UP.ToString(), "Stop Channel Up on the  NAME"));
			Commands.Add(new DriverCommand((int) Command.SCAN_FWD, Command.SCAN_FWD.ToString(), "Scan forward on the NAME"));
			Commands.Add(new DriverCommand((int) Command.SCAN_REV, Command.SCAN_REV.ToString(), "Scan reverse on the NAME"));
			
			Commands.Add(new DriverCommand((int) Command.NUMBER_0, Command.NUMBER_0.ToString(), "Enter '0' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_1, Command.NUMBER_1.ToString(), "Enter '1' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_2, Command.NUMBER_2.ToString(), "Enter '2' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_3, Command.NUMBER_3.ToString(), "Enter '3' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_4, Command.NUMBER_4.ToString(), "Enter '4' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_5, Command.NUMBER_5.ToString(), "Enter '5' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_6, Command.NUMBER_6.ToString(), "Enter '6' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_7, Command.NUMBER_7.ToString(), "Enter '7' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_8, Command.NUMBER_8.ToString(), "Enter '8' on the NAME"));
			Commands.Add(new DriverCommand((int) Command.NUMBER_9, Command.NUMBER_9.ToString(), "Enter '9' on the NAME"));
			
			Commands.Add(new DriverCommand((int) Command.HYPHEN, Command.HYPHEN.ToString(), "Enter '-' dash on the NAME"));
			Commands.Add(new DriverCommand((int) Command.STAR, Command.STAR.ToString(), "Enter '*' star on the NAME"));
			Commands.Add(new DriverCommand((int) Command.POUND, Command.POUND.ToString(), "Enter '#' pound on the NAME"));

			Commands.Add(new DriverCommand((int) Command.MENU, Command.MENU.ToString(), "Display menu on the NAME"));
			Commands.Add(new DriverCommand((int) Command.ENTER, Command.ENTER.ToString(), "Push enter on the NAME"));
			Commands.Add(new DriverCommand((int) Command.UP, Command.UP.ToString(), "Push up on the NAME"));
			Commands.Add(new DriverCommand((int) Command.DOWN, Command.DOWN.ToString(), "Push down on the NAME"));
			Commands.Add(new DriverCommand((int) Command.LEFT, Command.LEFT.ToString(), "Push left on the NAME"));
			Commands.Add(new DriverCommand((int) Command.RIGHT, Command.RIGHT.ToString(), "Push right on the NAME"));

			Commands.Add(new DriverCommand((int) Command.TV_VIDEO, Command.TV_VIDEO.ToString(), "TV Video on the NAME"));

			Commands.Add(new DriverCommand((int) Command.EJECT, Command.EJECT.ToString(), "Eject on the NAME"));
			Commands.Add(new DriverCommand((int) Command.RECORD, Command.RECORD.ToString(), "Start to record on the NAME"));
			Commands.Add(new DriverCommand((int) Command.INPUT_TOGGLE, Command.INPUT_TOGGLE.ToString(), "Pulse input on the NAME"));

			Commands.Add(new DriverCommand((int) Command.PULSE_CH_UP, Command.PULSE_CH_UP.ToString(), "Pulse channel up on the NAME"));
			Commands.Add(new DriverCommand((int) Command.PULSE_CH_DOWN, Command.PULSE_CH_DOWN.ToString(), "Pulse channel down on the NAME"));

			Commands.Add(new DriverCommand((int) Command.SET_CHANNEL, Command.SET_CHANNEL.ToString(), "Set channel to INTEGERon the NAME"));
			Commands.Add(new DriverCommand((int) Command.SET_INPUT, Command.SET_INPUT.ToString(), "Set the input to INTEGER on the NAME"));

			Commands.Add(new DriverCommand((int) Command.RECALL, Command.RECALL.ToString(), "Recall the settings on the NAME"));
			Commands.Add(new DriverCommand((int) Command.CANCEL, Command.CANCEL.ToString(), "Cancel on the NAME"));

			#endregion

			#region Conditionals

			// Conditional names also come from the enum member names.
			Conditionals.Add(new DriverConditional((int) Conditional.IS_ON, Conditional.IS_ON.ToString(), "NAME is on"));
			Conditionals.Add(new DriverConditional((int) Conditional.IS_OFF, Conditional.IS_OFF.ToString(), "NAME is off"));
			Conditionals.Add(new DriverConditional((int) Conditional.LAST_CHANNEL, Conditional.LAST_CHANNEL.ToString(), "Current channel is LOGIC the channel INTEGER on the NAME"));
			Conditionals.Add(new DriverConditional((int) Conditional.CURRENT_INPUT, Conditional.CURRENT_INPUT.ToString(), "Current input is INTEGER on the NAME"));

			// The value each item's INTEGER stands for: the input's connection ID, the channel or the level.
			foreach (IEnumerable items in new IEnumerable[] { Commands, Conditionals })
			{
				foreach (DriverCodeItem item in items)
				{
					if (item.RawDescription.Contains("INTEGER"))
						item.DeclareParameter(item.Name.Contains("INPUT") ? "INPUT" : item.Name.Contains("CHANNEL") ? "CHANNEL" : "LEVEL", "INTEGER");
				}
			}

			#endregion

			#region Events

			// Event names are literal strings here, so renaming an Event member changes only the
			// id's label in code.
			Events.Add(new Quasario.Common.Driver.DriverEvent((int) Event.ON, "On", "When NAME turns on"));
			Events.Add(new Quasario.Common.Driver.DriverEvent((int) Event.OFF, "Off", "When NAME turns off"));
			Events.Add(new Quasario.Common.Driver.DriverEvent((int) Event.PLAY, "Play", "When NAME plays"));
			Events.Add(new Quasario.Common.Driver.DriverEvent((int) Event.STOP, "Stop", "When NAME stops"));
			Events.Add(new Quasario.Common.Driver.DriverEvent((int) Event.PAUSE, "Pause", "When NAME pauses"));
			Events.Add(new Quasario.Common.Driver.DriverEvent((int) Event.CHANNEL_CHANGED, "Channel Changed", "When the channel changes on the NAME"));
			Events.Add(new Quasario.Common.Driver.DriverEvent((int) Event.INPUT_CHANGED, "Input Changed", "When the input changes on the NAME"));
			Events.Add(new Quasario.Common.Driver.DriverEvent((int) Event.RECORD, "Record", "When records on the NAME"));

			#endregion

			#region Connections

			Connections.Add(new Quasario.Common.Driver.DriverConnection((int) ProxyConnection.VCR, "VCR", 2, true, "VCR"));

			Connections.Add(new Quasario.Common.Driver.DriverConnection((int) RoomConnection.AUDIO_SELECTION, "Audio Only Input Selection", 7, false, "AUDIO_SELECTION"));

			Connections.Add(new Quasario.Common.Driver.DriverConnection((int) RoomConnection.VIDEO_SELECTION, "Video Only Input Selection", 7, false, "VIDEO_SELECTION"));

			#endregion
		}

		#region EventHandlers

		#region PowerChanged

		public bool PowerState {
			get { return m_on; }
			set {
				// PowerChanged carries no argument, so handlers must read PowerState. It fires
				// only when the value actually flips.
				if (value != m_on) {
					m_on = value;

					if (PowerChanged != null) {
						PowerChanged();
					}
				}
			}
		}

		#endregion

		#region InputChanged

		public bool DiscreteState {
			get { return m_discrete; }
			set {
				// No event is raised here. DiscreteInput listeners are not told of this change.
				if (value != m_discrete) {
					m_discrete = value;
				}
			}
		}

		public bool UpDownState {
			get { return m_updown; }
			set {
				// No event is raised here. UpDown listeners are not told of this change.
				if (value != m_updown) {
					m_updown = value;
				}
			}
		}

		public int CurrentInput {
			get { return m_input; }
			set {
				// Negative inputs are ignored. InputChanged fires only on a real change, so
				// reporting the same input twice raises it once.
				if (value != m_input && 0 <= value) {
					m_input = value;
					if (InputChanged != null) {
						InputChanged(m_input);
					}
				}
			}
		}

		/// <summary>
		/// Returns the live list rather than a copy, so callers see later status updates and can
		/// alter it.
		/// </summary>
		public SortedList Inputs {
			get { return m_inputList; }
		}

		public int ChannelState {
			get { return m_channel; }
			// Takes any value, including negatives, and raises no event.
			set { m_channel = value; }
		}

		#endregion

		#endregion

		/// <summary>
		/// Malformed XML throws from LoadXml to the caller, since it sits outside the try. Inside
		/// the try, any failure stops the remaining steps and is swallowed. For example, a bad
		/// powerstate value also leaves the inputs, input and channel unread.
		/// </summary>
		public override void OnDataFromDriver(string xml) {
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			try {
				XmlNode powerStateElement = doc.SelectSingleNode("//powerstate");
				if (powerStateElement != null) {
					this.PowerState = System.Boolean.Parse(powerStateElement.InnerXml);
				}

			   XmlNode inputElement = doc.SelectSingleNode("//avinputs");
			   if (inputElement != null) {
				   foreach (XmlNode node in inputElement.ChildNodes) {
					   // Keyed by input name, with the index kept as its text. Entries are added
					   // or overwritten but never removed, so inputs missing from a later report
					   // stay listed. A child without a name or index element throws and ends the
					   // update.
					   m_inputList[node["name"].InnerXml] = node["index"].InnerXml;
				   }
				   // Raised whenever avinputs is present, even if no entry changed.
				   if (InputListChanged != null) {
					   InputListChanged();
				   }
			   }

				XmlNode currentInput = doc.SelectSingleNode("//current_input");
				if (currentInput != null) {
					// Convert.ToInt32 throws on non-numeric text, which skips the channel update
					// below. Negative values are dropped by the CurrentInput setter.
					this.CurrentInput = System.Convert.ToInt32(currentInput.InnerXml);
				}

				XmlNode currentChannel = doc.SelectSingleNode("//last_channel");
				if (currentChannel != null) {
					// Stored without a range check and without raising any event.
					this.ChannelState = System.Convert.ToInt32(currentChannel.InnerXml);
				}
			} catch (Exception) {
			}
		}

		#region DiscreteChanged & UpDownChanged

		private void CallDiscreteChannel(bool state) {
			state = false;
			DiscreteInput(state);
		}

		private void CallChannelUpDown(bool state) {
			state = false;
			UpDown(state);
		}

		public bool DiscreteChannelSelect {
			get { 
				// False when the capability is absent. A present value other than "true" or
				// "false" (in any case) makes bool.Parse throw.
				return this.HasCapability("has_discrete_channel_select") && bool.Parse(this.GetCapability("has_discrete_channel_select")); 
			}
		}

		public bool ChannelUpDown {
			get { 
				// False when the capability is absent. A present value other than "true" or
				// "false" (in any case) makes bool.Parse throw.
				return this.HasCapability("has_channel_up_down") && bool.Parse(this.GetCapability("has_channel_up_down")); 
			}
		}

		public bool DiscreteInputSelect {
			get { 
				// False when the capability is absent. A present value other than "true" or
				// "false" (in any case) makes bool.Parse throw.
				return this.HasCapability("has_discrete_input_select") && bool.Parse(this.GetCapability("has_discrete_input_select")); 
			}
		}

		#endregion

		#region Designer ControlControls

		public override Control ControlControl {
			get {
				// Each read builds a new panel bound to this driver. Callers should keep the
				// instance rather than re-reading the property.
				return new ControlControl(this);
			}
		}

		public override Control IconControl {
			get {
				return new IconControl(this);
			}
		}

		public override Control CommandsControl {
			get {
				return new CommandsControl(this);
			}
		}

		public override Control ConditionalsControl {
			get {
				// Conditionals and Loops share one panel class, told apart only by CodeItemType.
				return new ConditionalsControl(this, CodeItemType.Conditional);
			}
		}

		public override Control LoopsControl {
			get {
				return new ConditionalsControl(this, CodeItemType.Loop);
			}
		}

		public override Control EventsControl {
			get {
				return new EventsControl(this);
			}
		}

		#endregion
	}
}
