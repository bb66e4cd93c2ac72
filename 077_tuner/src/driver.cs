/*
 * Implements a tuner device driver on top of ProxyBase. The constructor registers the commands,
 * conditionals and ON/OFF states, and starts in the OFF state. CheckInitialization then builds a
 * table of audio consumer inputs keyed by connection ID, picks the first one as the current input
 * and asks the device for its properties. The device's current_state replies arrive in
 * OnDataFromDriver, which updates the power state, the input's channel range and spacing, and the
 * current channel. The PowerChanged, ChannelChanged, InputChanged and IncrementChanged events are
 * raised as each value is updated. DriverConnectionInfo holds each input's band, range, step,
 * display precision and current channel.
 */
using System;
using System.Collections;
using System.Xml;
namespace tuner
{
	/// <summary>
	/// Summary description for Driver.
	/// 
	/// This is the Basic Tuner driver.  
	/// 
	/// Supporting the following tags is mandatory:
	///    has_tune_up_down
	///    has_search_up_down
	///    has_preset_up_down
	///    has_discrete_input_select
	///    has_discrete_preset
	///    preset_count
	///    has_discrete_channel_select
	///    channel_spacing
	///    min_channel
	///    max_channel
	///    decimal_places
	///    
	///    (Not used yet)
	///    has_toad_input_select
	///     
	/// Please be sure to use C4KEYWORD in your commands, conditionals, and events.
	/// </summary>
	public class Driver : Quasario.Common.Driver.ProxyBase
	{
		//Constants
        public const decimal c_FMChannelMin = 87.5M;
        /// <summary>
        /// FM limits are kept in MHz here, but the device reports FM values in hundredths, so
        /// OnDataFromDriver divides them by 100 before storing (8750 becomes 87.5).
        /// </summary>
        public const decimal c_FMChannelMax = 107.9M;
        public const decimal c_FMChannelInc = 0.2M;
        public const decimal c_FMChannelDef = 96.3M;

        public const decimal c_AMChannelMin = 520M;
        public const decimal c_AMChannelMax = 1710M;
        public const decimal c_AMChannelInc = 10M;
        public const decimal c_AMChannelDef = 1100M;

		/// <summary>
		/// XM channels are plain integers from 0 to 255 with a step of 1.
		/// </summary>
		public const decimal c_XMChannelMin = 0M;
		public const decimal c_XMChannelMax = 255M;
		public const decimal c_XMChannelInc = 1M;
		public const decimal c_XMChannelDef = 1M;

		public const decimal c_DefaultChannelMin = 1M;
		public const decimal c_DefaultChannelMax = 10000M;
		public const decimal c_DefaultChannelInc = 1M;
		public const decimal c_DefaultChannelDef = 1M;

		public const decimal c_BogusChannel = 0;

		//private data
		public Hashtable m_Inputs;
		/// <summary>
		/// These delegates back the events below; add and remove lock on this, and each delegate is
		/// invoked only after a null check.
		/// </summary>
		private EventHandlerPowerChanged m_PowerChangedEvent;
		private EventHandlerChannelChanged m_ChannelChangedEvent;
		private EventHandlerInputChanged m_InputChangedEvent;
		private EventHandlerIncrementChanged m_IncrementChangedEvent;
		/// <summary>
		/// Starts false to match the SetState(2), OFF, done in the constructor.
		/// </summary>
		private bool m_on = false;
		/// <summary>
		/// Stays null until CheckInitialization or a device reply selects an input; many properties
		/// below return 0 while it is null.
		/// </summary>
		private DriverConnectionInfo m_CurrentInputConnection = null;
		//public member functions
		
		public event EventHandlerPowerChanged PowerChanged {add{lock(this) m_PowerChangedEvent += value; }remove{lock(this) m_PowerChangedEvent -= value; }}
        public event EventHandlerChannelChanged	ChannelChanged {add{lock(this) m_ChannelChangedEvent += value; }remove{lock(this) m_ChannelChangedEvent -= value; }}
		public event EventHandlerInputChanged InputChanged {add{lock(this) m_InputChangedEvent += value; }remove{lock(this) m_InputChangedEvent -= value; }}
		public event EventHandlerIncrementChanged IncrementChanged {add{lock(this) m_IncrementChangedEvent += value; }remove{lock(this) m_IncrementChangedEvent -= value; }}

		/// <summary>
		/// Construct the Driver
		/// </summary>
		public Driver():base("23", "Tuner", "tuner")
		{
			// Add the commands needed for this device
			//
			Commands.Add (new Quasario.Common.Driver.DriverCommand(Command.SET_INPUT.ToString() , "Set input to INTEGER on the NAME") );
			Commands.Add (new Quasario.Common.Driver.DriverCommand(Command.INPUT_TOGGLE.ToString() , "Toggles input on the NAME") );
			Commands.Add (new Quasario.Common.Driver.DriverCommand(Command.SET_CHANNEL.ToString() , "Set channel to INTEGER on the NAME") );

			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.START_CH_UP.ToString(),"Start channel up on the NAME"));
			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.PULSE_CH_UP.ToString(),"Pulse channel up on the NAME"));
			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.STOP_CH_UP.ToString(),"Stop channel up on the NAME"));
			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.START_CH_DOWN.ToString(),"Start channel down on the NAME"));
			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.STOP_CH_DOWN.ToString(),"Stop channel down on the NAME"));
			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.PULSE_CH_DOWN.ToString(),"Pulse channel down on the NAME"));

			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.SCAN_FWD.ToString(),"Search up on the NAME"));
			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.SCAN_REV.ToString(),"Search down on the NAME"));

			Commands.Add( new Quasario.Common.Driver.DriverCommand(Command.PRESET_UP.ToString(),"Set preset up one on the NAME"));
			Commands.Add (new Quasario.Common.Driver.DriverCommand(Command.PRESET_DOWN.ToString(),"Set preset down one on the NAME"));
			// The CommandsControl also offers these; its preset text fills in the preset number.
			Commands.Add (new Quasario.Common.Driver.DriverCommand(Command.SET_PRESET.ToString(),"Set preset to {0} on the NAME"));
			Commands.Add (new Quasario.Common.Driver.DriverCommand(Command.ON.ToString(),"Turn on the NAME"));
			Commands.Add (new Quasario.Common.Driver.DriverCommand(Command.OFF.ToString(),"Turn off the NAME"));
			// The loop relies on NUMBER_0 to NUMBER_9 being consecutive enum values; Digit -
			// NUMBER_0 gives the digit, e.g. NUMBER_7 - NUMBER_0 = 7.
			for(Command Digit = Command.NUMBER_0; Digit <= Command.NUMBER_9; Digit++)
			{
				Commands.Add (new Quasario.Common.Driver.DriverCommand(Digit.ToString(),"Enter '" + (Digit - Command.NUMBER_0) + "' on the NAME"));
			}


			#region Add the Conditionals accessable for this device
			Conditionals.Add (new Quasario.Common.Driver.DriverConditional(Conditional.IS_ON.ToString(), "NAME is on") );
			Conditionals.Add (new Quasario.Common.Driver.DriverConditional(Conditional.IS_OFF.ToString(), "NAME is off") );
			#endregion
			//Report all of the states for this device
			States.Add (new Quasario.Common.Driver.DriverState(1, "ON"));
			States.Add (new Quasario.Common.Driver.DriverState(2, "OFF"));


			// Create a hashtable to hold tuner objects
			m_Inputs = new Hashtable();
			SetState(2);

		}

		public void CheckInitialization()
		{
			// The table is cleared first, so calling this again rebuilds it from the current
			// connections.
			m_Inputs.Clear();
			DriverConnectionInfo FirstInput=null;
			System.Collections.ArrayList Connections = GetInputs(Quasario.Common.ConnectionType.COAX);
			// COAX connections come before Other ones, so a qualifying COAX input becomes the
			// default input.
			Connections.AddRange(GetInputs(Quasario.Common.ConnectionType.Other) );
			foreach(Quasario.Common.Driver.DriverConnection Connection in Connections)
			{
				// The ContainsKey check drops a connection whose ID was already added, keeping the
				// first one seen.
				if(Connection.IsAudio() && Connection.Consumer && !m_Inputs.ContainsKey(Connection.ID))
				{
					DriverConnectionInfo NewConnection = new DriverConnectionInfo(Connection);
					m_Inputs[Connection.ID] = NewConnection;
					if(FirstInput == null)
					{
						FirstInput = NewConnection;
					}
				}
			}
			// With no qualifying inputs, the current input is left unchanged, which is null on a
			// first call.
			if(m_Inputs.Count > 0)
			{
				// Passing false selects the input locally without sending SET_INPUT, though
				// InputChanged still fires if it differs.
				SetCurrentInput(FirstInput, false);
			}

			// The reply to this request comes back through OnDataFromDriver as a current_state
			// message.
			Quasario.Common.Driver.DriverCommand Command = new Quasario.Common.Driver.DriverCommand(0, "GET_PROPERTIES", "Get Properties", true);
			DataToDriver(Command.Data);
		}

		private void SendCurrentInput()
		{
			// Requires CurrentInput to be non-null, since its ID becomes the INPUT parameter of
			// the SET_INPUT command registered in the constructor.
			Quasario.Common.Driver.DriverCommand SetInputCommand = Commands[Command.SET_INPUT.ToString()];
			if(SetInputCommand != null)
			{
				SetInputCommand.AddStaticParameter("INPUT", "INT", CurrentInput.ID.ToString());
				DataToDriver(SetInputCommand.Data);
			}
		}

		#region Public Properties
		public BandTypes CurrentBandType
		{
			get
			{
				BandTypes Ret = BandTypes.BAND_UNKNOWN;
				// The band is reported only when the device declares has_discrete_input_select;
				// otherwise it stays unknown even for an FM input, which also turns off the FM
				// channel scaling in OnDataFromDriver.
				if(DiscreteInputSelect && m_CurrentInputConnection != null)
				{
					if(m_CurrentInputConnection.IsAM)
					{
						Ret = BandTypes.BAND_AM;
					}
					else if(m_CurrentInputConnection.IsFM)
					{
						Ret = BandTypes.BAND_FM;
					}
					else if(m_CurrentInputConnection.IsXM)
					{
						Ret = BandTypes.BAND_XM;
					}
				}
				return(Ret);
			}
		}

		public bool PowerState
		{
			get
			{
				return(m_on);
			}
			set
			{
				// Setting the same value again neither calls SetState nor raises PowerChanged.
				if(value!=m_on) 
				{
					m_on = value;
					SetState(m_on?1:2);
					if(m_PowerChangedEvent != null)
					{
						m_PowerChangedEvent();
					}
				}
			}
		}


		public decimal CurrentChannel
		{
			get
			{
				if(null == CurrentInput)
				{
					return(0);
				}
				return(CurrentInput.CurrentChannel);
			}
			set
			{
				// ChannelChanged is raised whenever an input exists, even if the input ignored the
				// value for being out of range.
				if(null != CurrentInput)
				{
					CurrentInput.CurrentChannel = value;
					if(m_ChannelChangedEvent != null)
					{
						m_ChannelChangedEvent();
					}
				}
			}
		}

		public decimal ChannelMax
		{
			get
			{
				if(null == CurrentInput)
				{
					return(0);
				}
				return(CurrentInput.ChannelMax);
			}
		}

		public decimal ChannelMin
		{
			get
			{
				if(null == CurrentInput)
				{
					return(0);
				}
				return(CurrentInput.ChannelMin);
			}
		}

		public decimal Increment
		{
			get
			{
				if(null != CurrentInput)
				{
					return(CurrentInput.ChannelInc);
				}
				return(0);
			}
			set
			{
				// IncrementChanged is raised on every set while an input exists, even when the
				// value is unchanged.
				if(null != CurrentInput)
				{
					CurrentInput.ChannelInc = value;
					if(m_IncrementChangedEvent != null)
					{
						m_IncrementChangedEvent();
					}
				}
			}
		}

		public void SetCurrentInput(
			DriverConnectionInfo NewInput
			,bool TellDriver)
		{
			// This is a reference comparison; passing the current object does nothing. When
			// TellDriver is true, SET_INPUT is sent before InputChanged is raised.
			if( m_CurrentInputConnection != NewInput)
			{
				m_CurrentInputConnection = NewInput;
				if(TellDriver)
				{
					SendCurrentInput();
				}
				if(m_InputChangedEvent != null)
				{
					m_InputChangedEvent();
				}
			}
		}

		public DriverConnectionInfo CurrentInput
		{
			get
			{
				return(m_CurrentInputConnection);
			}
		}

		//Capabilities access properties
		public bool CanTuneUpDown
		{
			get
			{
				return(GetBoolCap("has_tune_up_down"));
			}
		}

		public bool CanSearchUpDown
		{
			get
			{
				return(GetBoolCap("has_search_up_down"));
			}
		}

		public int PresetCount
		{
			get
			{
				return(GetIntCap("preset_count"));
			}
		}

		public bool CanSelectPreset
		{
			get
			{
				// A preset can be chosen only if the flag is set and at least one preset is
				// declared.
				return(GetBoolCap("has_discrete_preset") && PresetCount > 0);
			}
		}

		public bool CanPresetUpDown
		{
			get
			{
				return(GetBoolCap("has_preset_up_down"));
			}
		}

		public bool DiscreteInputSelect
		{
			get
			{
				return(GetBoolCap("has_discrete_input_select"));
			}
		}

		public bool ToadInputSelect
		{
			get
			{
				return(GetBoolCap("has_toad_input_select"));
			}
		}

		public bool DiscreteChannelSelect
		{
			get
			{
				return(GetBoolCap("has_discrete_channel_select"));
			}
		}

		private bool GetBoolCap(string CapName)
		{
			// A missing capability reads as false; a present one must parse as a boolean such as
			// "true", or Boolean.Parse throws.
			if(!HasCapability(CapName))
			{
				return(false);
			}
			return(Boolean.Parse(GetCapability(CapName)));
		}

		private int GetIntCap(string CapName)
		{
			// A missing capability reads as 0; text that is not an integer makes Int32.Parse
			// throw.
			if(!HasCapability(CapName))
			{
				return(0);
			}
			return(Int32.Parse(GetCapability(CapName)));
		}

		#endregion

		#region Networking 
		// The ProxyBase.dll will call this function whenever it receives data that belongs to this driver.
		public override void  OnDataFromDriver(string xml)
		{
			// This takes the same lock as event add and remove, so handlers cannot be added or
			// removed while a message is processed and events are raised.
			lock(this)
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					// With no resolver, external DTDs and entities in incoming XML are not
					// fetched.
					doc.XmlResolver = null;
					doc.LoadXml(xml);
				
					// Only a root element named current_state matches; other messages are ignored.
					XmlNode StateList = doc.SelectSingleNode("current_state");
					if(null != StateList)
					{
						XmlNode PowerStateNode = StateList.SelectSingleNode("power_state");
						XmlNode CurInputNode = StateList.SelectSingleNode("current_input");
						XmlNode CurMinChanNode = StateList.SelectSingleNode("min_channel");
						XmlNode CurMaxChanNode = StateList.SelectSingleNode("max_channel");
						XmlNode CurChanSpacingNode = StateList.SelectSingleNode("channel_spacing");
						XmlNode CurChanNode = StateList.SelectSingleNode("last_channel");

						if(null != PowerStateNode)
						{
							PowerState = bool.Parse(PowerStateNode.InnerXml);
						}
						if(null != CurInputNode)
						{
							// An input ID that is not in the table yields null, and the min, max
							// and spacing values in that message are then skipped.
							DriverConnectionInfo Con = m_Inputs[Int32.Parse(CurInputNode.InnerXml)] as DriverConnectionInfo;
							if(null != Con)
							{
								if(null != CurMinChanNode)
								{
									// For FM the value is in hundredths of a MHz, e.g. 8750 / 100
									// = 87.5.
									decimal Chan = Decimal.Parse(CurMinChanNode.InnerXml);
									if(Con.IsFM)
									{
										Chan /= 100;
									}
									Con.ChannelMin = Chan;
								}
								if(null != CurMaxChanNode)
								{
									decimal Chan = Decimal.Parse(CurMaxChanNode.InnerXml);
									if(Con.IsFM)
									{
										Chan /= 100;
									}
									Con.ChannelMax = Chan;
								}
								if(null != CurChanSpacingNode)
								{
									decimal Inc = Decimal.Parse(CurChanSpacingNode.InnerXml);
									if(Con.IsFM)
									{
										Inc /= 100;
									}
									Con.ChannelInc = Inc;
									// Display precision follows the spacing: 10 gives 0 places, FM
									// 20/100 = 0.2 gives 1, and 0.05 gives 2.
									if(Inc >= 1.0M)
									{
										Con.DecimalPlaces = 0;
									}
									else if(Inc >= 0.1M)
									{
										Con.DecimalPlaces = 1;
									}
									else
									{
										Con.DecimalPlaces = 2;
									}
								}
								// The limits are stored before the switch, so InputChanged
								// handlers see the new range.
								SetCurrentInput(Con,false);
								if(null != CurChanSpacingNode)
								{
									// This runs after SetCurrentInput so the setter applies to
									// Con, now current, and raises IncrementChanged.
									Increment = Con.ChannelInc;
								}
							}
						}
						// last_channel applies to whatever input is current, even when
						// current_input was missing or unknown.
						if(null != CurChanNode)
						{
							decimal Chan = Decimal.Parse(CurChanNode.InnerXml);
							if(CurrentBandType == BandTypes.BAND_FM)
							{
								// For FM, values over 5000 are read as hundredths (10110 becomes
								// 101.1) and others as tenths (1011 becomes 101.1).
								if(Chan > 5000.0M)
								{
									Chan /= 100;
								}
								else
								{
									Chan /= 10;
								}
							}
							// A value outside the current input's range is not stored, but
							// ChannelChanged is still raised.
							CurrentChannel = Chan;
						}
					}
				}
				catch(Exception e)
				{
					// Any XML or parse error ends the message; values applied earlier in it, such
					// as the power state, are kept.
					string s = e.Message;
				}
			}
		}
		#endregion
		#region UI control return properties
		public override System.Windows.Forms.Control ControlControl
		{
			// Each read creates a new control bound to this driver.
			get { return new ControlControl(this); }
		}
		public override System.Windows.Forms.Control CommandsControl
		{
			get { return new CommandsControl(this); }
		}
		public override System.Windows.Forms.Control ConditionalsControl
		{
			get { return new ConditionalsControl(this,Quasario.Designer.Interfaces.CodeItemType.Conditional); }
		}
		public override System.Windows.Forms.Control LoopsControl
		{
			// Loops reuse the conditionals control, set to the Loop item type.
			get { return new ConditionalsControl(this,Quasario.Designer.Interfaces.CodeItemType.Loop); }
		}
		public override System.Windows.Forms.Control IconControl
		{
			get { return new IconControl(this); }
		}
		public override System.Windows.Forms.Control EventsControl
		{
			get { return new EventsControl(this); }
		}
		#endregion
	}
	/// <summary>
	/// Holds one input's tuning state; only DriverConnectionInfo's CurrentChannel setter checks
	/// values, and the other setters store whatever they are given.
	/// </summary>
	public class DriverConnectionInfo
	{
		private string m_Name;
		private bool m_IsRF;
		private BandTypes m_BandType;
		private int m_ID;
		private decimal m_CurrentChannel;
		private decimal m_ChannelMax;
		private decimal m_ChannelMin;
		private decimal m_ChannelInc;
		private int m_DecimalPlaces;
		
		/// <summary>
		/// Gives an RF input with an empty name, ID 0, an unknown band, and a range, step and
		/// channel of zero.
		/// </summary>
		public DriverConnectionInfo():this("", true, 0)
		{
		}

		public DriverConnectionInfo(
			string Name
			,bool IsRF
			,int ID)
		{
			m_Name = Name;
			m_IsRF = IsRF;
			m_ID = ID;
			m_BandType = BandTypes.BAND_UNKNOWN;
		}

		public DriverConnectionInfo(Quasario.Common.Driver.DriverConnection RefConnection):this(
			RefConnection.ToString()
			,RefConnection.IsRf()
			,RefConnection.ID)
		{
			// AM is checked before FM and XM; a connection with none of these classes keeps an
			// unknown band with every limit at 0.
			if(RefConnection.HasClass("RF_AM"))
			{
				m_BandType = BandTypes.BAND_AM;
				m_ChannelMax = Driver.c_AMChannelMax;
				m_ChannelMin = Driver.c_AMChannelMin;
				m_ChannelInc = Driver.c_AMChannelInc;
				m_DecimalPlaces = 0;
				// The channel is set through the property after the limits, because with both
				// limits still at 0 the range check would reject 1100.
				CurrentChannel = Driver.c_AMChannelDef;
			}
			else if(RefConnection.HasClass("RF_FM"))
			{
				m_BandType = BandTypes.BAND_FM;
				m_ChannelMax = Driver.c_FMChannelMax;
				m_ChannelMin = Driver.c_FMChannelMin;
				m_ChannelInc = Driver.c_FMChannelInc;
				m_DecimalPlaces = 1;
				CurrentChannel = Driver.c_FMChannelDef;
			}
			else if(RefConnection.HasClass("RF_XM"))
			{
				m_BandType = BandTypes.BAND_XM;
				m_ChannelMax = Driver.c_XMChannelMax;
				m_ChannelMin = Driver.c_XMChannelMin;
				m_ChannelInc = Driver.c_XMChannelInc;
				m_DecimalPlaces = 0;
				CurrentChannel = Driver.c_XMChannelDef;
			}
		}

		public decimal CurrentChannel
		{
			get 
			{
				return(m_CurrentChannel);
			}
			set 
			{
				// Bounds are inclusive, and a value outside them is silently dropped, leaving the
				// old channel.
				if(value >= ChannelMin && value <= ChannelMax)
				{
					m_CurrentChannel = value;
				}
			}
		}

		public decimal ChannelMax
		{
			get
			{
				return(m_ChannelMax);
			}
			set
			{
				// Changing a limit does not recheck the stored current channel.
				m_ChannelMax = value;
			}
		}

		public decimal ChannelMin
		{
			get
			{
				return(m_ChannelMin);
			}
			set
			{
				m_ChannelMin = value;
			}
		}

		public decimal ChannelInc
		{
			get
			{
				return(m_ChannelInc);
			}
			set
			{
				m_ChannelInc = value;
			}
		}

		public int DecimalPlaces
		{
			get
			{
				return(m_DecimalPlaces);
			}
			set
			{
				m_DecimalPlaces = value;
			}
		}

		public bool IsAM
		{
			get
			{
				return(m_BandType == BandTypes.BAND_AM);
			}
		}

		public bool IsFM
		{
			get
			{
				return(m_BandType == BandTypes.BAND_FM);
			}
		}

		public bool IsXM
		{
			get
			{
				return(m_BandType == BandTypes.BAND_XM);
			}
		}

		public bool IsRF
		{
			get
			{
				return(m_IsRF);
			}
		}

		public int ID
		{
			get
			{
				return(m_ID);
			}
		}

		public override string ToString()
		{
			// Returns the connection text captured when the object was built.
			return(m_Name);
		}
	}
}
