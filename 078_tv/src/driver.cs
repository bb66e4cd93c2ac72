/*
 * Describes a television to the surrounding driver framework and keeps its last reported state.
 * The constructor lists the commands, conditionals, events, connections and power states the
 * device offers. OnDataFromDriver parses XML status pushed from the driver and routes each value
 * through a property setter, which updates the cached field and raises the matching .NET event.
 * The default input is kept in the driver: it is fetched lazily with a GET_DEFAULT_INPUT request,
 * changed with SET_DEFAULT_INPUT and cleared with binding ID 0. Capability flags are read on
 * demand, and each editor panel is a fresh control built around this instance.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace tv
{
	/// <summary>
	/// The cached state (power, input, channel, volume) changes only through the property setters,
	/// so every change made by OnDataFromDriver passes through their change checks and event
	/// raising.
	/// </summary>
	public class Driver : ProxyBase
	{
		/// <summary>
		/// Stays 0 until a current_input value of 0 or more arrives, because the CurrentInput
		/// setter ignores negative values.
		/// </summary>
		private int m_input;
		/// <summary>
		/// Kept as a string so channel text such as "5-1" passes through unparsed; it is compared
		/// by string equality when deciding whether ChannelChanged fires.
		/// </summary>
		private string m_channelStr = "1";
		private int m_volume = 90;
		private bool m_on;
		/// <summary>
		/// A connection with ID 0 acts as "no default input". DefaultInput checks for that ID, and
		/// ClearDefaultInput restores it.
		/// </summary>
		private DriverConnection m_defaultInput;

		public Driver( ) : base( "11", "Television", "tv" ) 
		{
			// This placeholder is not taken from GetInputs, so DefaultInput goes to the driver the
			// first time it is read.
			m_defaultInput = new DriverConnection( 0, "not valid", ConnectionType.Input, false );

			// Each command gets an explicit numeric ID as well as its enum name. The ID, not its
			// position in the list, identifies the command, and the text uses NAME and INTEGER as
			// placeholders.
			Commands.Add( new DriverCommand( 0, Command.ON.ToString( ), 
				"Turn on the NAME" ) );
			Commands.Add( new DriverCommand( 1, Command.OFF.ToString( ), 
				"Turn off the NAME" ) );
			Commands.Add( new DriverCommand( 2, Command.MENU.ToString( ), 
				"Push the menu on the NAME" ) );
			Commands.Add( new DriverCommand( 3, Command.UP.ToString( ), 
				"Push the up on the NAME" ) );
			Commands.Add( new DriverCommand( 4, Command.DOWN.ToString( ), 
				"Push the down on the NAME" ) );
			Commands.Add( new DriverCommand( 5, Command.LEFT.ToString( ), 
				"Push the left on the NAME" ) );
			Commands.Add( new DriverCommand( 6, Command.RIGHT.ToString( ), 
				"Push the right on the NAME" ) );
			Commands.Add( new DriverCommand( 7, Command.ENTER.ToString( ), 
				"Push the enter on the NAME" ) );
			// The trailing true appears only on the commands whose description contains INTEGER,
			// the ones that take a value.
			Commands.Add( new DriverCommand( 8, Command.SET_VOLUME_LEVEL.ToString( ), 
				"Set volume level to INTEGER on the NAME", true ) );
			Commands.Add( new DriverCommand( 9, Command.START_VOL_UP.ToString( ), 
				"Start the volume up on the NAME" ) );
			Commands.Add( new DriverCommand( 10, Command.STOP_VOL_UP.ToString( ), 
				"Stop the volume up on the NAME" ) );
			Commands.Add( new DriverCommand( 11, Command.START_VOL_DOWN.ToString( ), 
				"Start the volume down on the NAME" ) );
			Commands.Add( new DriverCommand( 12, Command.STOP_VOL_DOWN.ToString( ), 
				"Stop the volume down on the NAME" ) );
			Commands.Add( new DriverCommand( 13, Command.PULSE_VOL_UP.ToString( ), 
				"Pulse the volume up on the NAME" ) );
			Commands.Add( new DriverCommand( 14, Command.PULSE_VOL_DOWN.ToString( ), 
				"Pulse the volume down on the NAME" ) );
			Commands.Add( new DriverCommand( 15, Command.SET_INPUT.ToString( ), 
				"Set input to INTEGER on the NAME", true ) );
			Commands.Add( new DriverCommand( 16, Command.INPUT_TOGGLE.ToString( ), 
				"Pulse the input on the NAME" ) );
			Commands.Add( new DriverCommand( 17, Command.MUTE_ON.ToString( ), 
				"Turn mute on the NAME" ) );
			Commands.Add( new DriverCommand( 18, Command.MUTE_OFF.ToString( ), 
				"Turn mute off the NAME" ) );
			Commands.Add( new DriverCommand( 19, Command.MUTE_TOGGLE.ToString( ), 
				"Turn mute toggle on the NAME" ) );
			Commands.Add( new DriverCommand( 20, Command.SET_CHANNEL.ToString( ), 
				"Set channel to INTEGER on the NAME", true ) );
			Commands.Add( new DriverCommand( 21, Command.START_CH_UP.ToString( ), 
				"Start the channel up on the NAME" ) );
			Commands.Add( new DriverCommand( 22, Command.STOP_CH_UP.ToString( ), 
				"Stop the channel up on the NAME" ) );
			Commands.Add( new DriverCommand( 23, Command.START_CH_DOWN.ToString( ), 
				"Start the channel down on the NAME" ) );
			Commands.Add( new DriverCommand( 24, Command.STOP_CH_DOWN.ToString( ), 
				"Stop the channel down on the NAME" ) );
			Commands.Add( new DriverCommand( 25, Command.PULSE_CH_UP.ToString( ), 
				"Pulse the channel up on the NAME" ) );
			Commands.Add( new DriverCommand( 26, Command.PULSE_CH_DOWN.ToString( ), 
				"Pulse the channel down on the NAME" ) );
			Commands.Add( new DriverCommand( 27, Command.TV_VIDEO.ToString( ), 
				"Push the video on the NAME" ) );
			Commands.Add( new DriverCommand( 28, Command.INFO.ToString( ), 
				"Push the info on the NAME" ) );
			Commands.Add( new DriverCommand( 29, Command.CANCEL.ToString( ), 
				"Push the cancel on the NAME" ) ); 
			Commands.Add( new DriverCommand( 30, Command.RECALL.ToString( ), 
				"Push the recall on the NAME" ) );
			Commands.Add( new DriverCommand( 31, Command.NUMBER_0.ToString( ), 
				"Enter '0' on the NAME" ) );
			Commands.Add( new DriverCommand( 32, Command.NUMBER_1.ToString( ), 
				"Enter '1' on the NAME" ) );
			Commands.Add( new DriverCommand( 33, Command.NUMBER_2.ToString( ), 
				"Enter '2' on the NAME" ) );
			Commands.Add( new DriverCommand( 34, Command.NUMBER_3.ToString( ), 
				"Enter '3' on the NAME" ) );
			Commands.Add( new DriverCommand( 35, Command.NUMBER_4.ToString( ), 
				"Enter '4' on the NAME" ) );
			Commands.Add( new DriverCommand( 36, Command.NUMBER_5.ToString( ), 
				"Enter '5' on the NAME" ) );
			Commands.Add( new DriverCommand( 37, Command.NUMBER_6.ToString( ), 
				"Enter '6' on the NAME" ) );
			Commands.Add( new DriverCommand( 38, Command.NUMBER_7.ToString( ), 
				"Enter '7' on the NAME" ) );
			Commands.Add( new DriverCommand( 39, Command.NUMBER_8.ToString( ), 
				"Enter '8' on the NAME" ) );
			Commands.Add( new DriverCommand( 40, Command.NUMBER_9.ToString( ), 
				"Enter '9' on the NAME" ) );
			Commands.Add( new DriverCommand( 41, Command.SET_BASS_LEVEL.ToString( ), 
				"Set bass level to INTEGER on the NAME", true ) );
			Commands.Add( new DriverCommand( 42, Command.START_BASS_UP.ToString( ), 
				"Start the bass up on the NAME" ) );
			Commands.Add( new DriverCommand( 43, Command.STOP_BASS_UP.ToString( ), 
				"Stop the bass up on the NAME" ) );
			// IDs are not in list order here: 44 is added after 45 and 46. The same holds for 51
			// after 52 and 53, and 58 after 59 and 60, so anything that needs an ID must read it
			// rather than count positions.
			Commands.Add( new DriverCommand( 45, Command.START_BASS_DOWN.ToString( ), 
				"Start the bass down on the NAME" ) );
			Commands.Add( new DriverCommand( 46, Command.STOP_BASS_DOWN.ToString( ), 
				"Stop the bass down on the NAME" ) );
			Commands.Add( new DriverCommand( 44, Command.PULSE_BASS_UP.ToString( ), 
				"Pulse the bass up on the NAME" ) );
			Commands.Add( new DriverCommand( 47, Command.PULSE_BASS_DOWN.ToString( ), 
				"Pulse the bass down on the NAME" ) );
			Commands.Add( new DriverCommand( 48, Command.SET_TREBLE_LEVEL.ToString( ), 
				"Set treble level to INTEGER on the NAME", true ) );
			Commands.Add( new DriverCommand( 49, Command.START_TREBLE_UP.ToString( ), 
				"Start the treble up on the NAME" ) );
			Commands.Add( new DriverCommand( 50, Command.STOP_TREBLE_UP.ToString( ), 
				"Stop the treble up on the NAME" ) );
			Commands.Add( new DriverCommand( 52, Command.START_TREBLE_DOWN.ToString( ), 
				"Start the treble down on the NAME" ) );
			Commands.Add( new DriverCommand( 53, Command.STOP_TREBLE_DOWN.ToString( ), 
				"Stop the treble down on the NAME" ) );
			Commands.Add( new DriverCommand( 51, Command.PULSE_TREBLE_UP.ToString( ), 
				"Pulse the treble up on the NAME" ) );
			Commands.Add( new DriverCommand( 54, Command.PULSE_TREBLE_DOWN.ToString( ), 
				"Pulse the treble down on the NAME" ) );
			Commands.Add( new DriverCommand( 55, Command.SET_BALANCE.ToString( ), 
				"Set balance to INTEGER on the NAME", true ) );
			Commands.Add( new DriverCommand( 56, Command.START_BALANCE_UP.ToString( ), 
				"Start the balance up on the NAME" ) );
			Commands.Add( new DriverCommand( 57, Command.STOP_BALANCE_UP.ToString( ), 
				"Stop the balance up on the NAME" ) );
			Commands.Add( new DriverCommand( 59, Command.START_BALANCE_DOWN.ToString( ), 
				"Start the balance down on the NAME" ) );
			Commands.Add( new DriverCommand( 60, Command.STOP_BALANCE_DOWN.ToString( ), 
				"Stop the balance down on the NAME" ) );
			Commands.Add( new DriverCommand( 58, Command.PULSE_BALANCE_UP.ToString( ), 
				"Pulse the balance up on the NAME" ) );
			Commands.Add( new DriverCommand( 61, Command.PULSE_BALANCE_DOWN.ToString( ), 
				"Pulse the balance down on the NAME" ) );
			Commands.Add( new DriverCommand( 62, Command.LOUDNESS_ON.ToString( ), 
				"Turn loudness on the NAME" ) );
			Commands.Add( new DriverCommand( 63, Command.LOUDNESS_OFF.ToString( ), 
				"Turn loudness off the NAME" ) );
			Commands.Add( new DriverCommand( 64, Command.LOUDNESS_TOGGLE.ToString( ), 
				"Turn loudness toggle on the NAME" ) );
			Commands.Add( new DriverCommand( 65, Command.HYPHEN.ToString( ), 
				"Push the hyphen on the NAME" ) );
			Commands.Add( new DriverCommand( 66, Command.STAR.ToString( ), 
				"Push the star on the NAME" ) );
			Commands.Add( new DriverCommand( 67, Command.POUND.ToString( ), 
				"Push the pound on the NAME" ) );

			// Conditionals number from 0 like the commands, but in a separate ID space. LOGIC in a
			// description marks a comparison slot next to the INTEGER value.
			Conditionals.Add( new DriverConditional( 0, Conditional.IS_ON.ToString( ), 
				"the NAME is on" ) );
			Conditionals.Add( new DriverConditional( 1, Conditional.IS_OFF.ToString( ), 
				"the NAME is off" ) );
			Conditionals.Add( new DriverConditional( 2, Conditional.LAST_CHANNEL.ToString( ), 
				"the last channel is LOGIC INTEGER on the NAME" ) );
			Conditionals.Add( new DriverConditional( 3, Conditional.CURRENT_VOLUME_LEVEL.ToString( ), 
				"the current volume level is LOGIC INTEGER on the NAME" ) );
			Conditionals.Add( new DriverConditional( 4, Conditional.CURRENT_INPUT.ToString( ), 
				"the current input is INTEGER on the NAME" ) );
			Conditionals.Add( new DriverConditional( 5, Conditional.CURRENT_BASS_LEVEL.ToString( ), 
				"the current bass level is LOGIC INTEGER on the NAME" ) );
			Conditionals.Add( new DriverConditional( 6, Conditional.CURRENT_TREBLE_LEVEL.ToString( ), 
				"the current treble level is LOGIC INTEGER on the NAME" ) );
			Conditionals.Add( new DriverConditional( 7, Conditional.CURRENT_BALANCE.ToString( ), 
				"the current balance is LOGIC INTEGER on the NAME" ) );
			Conditionals.Add( new DriverConditional( 8, Conditional.IS_LOUDNESS.ToString( ), 
				"the current loudness is INTEGER on the NAME" ) );
			Conditionals.Add( new DriverConditional( 9, Conditional.IS_MUTE.ToString( ), 
				"the current mute is INTEGER on the NAME" ) );
			// IS_MUTE_OFF has the same description text as IS_MUTE, so the two appear identical
			// wherever only the description is shown.
			Conditionals.Add( new DriverConditional( 10, Conditional.IS_MUTE_OFF.ToString( ), 
				"the current mute is INTEGER on the NAME" ) );

			// The value each item's INTEGER stands for: the input's connection ID, the channel or the level.
			foreach (IEnumerable items in new IEnumerable[] { Commands, Conditionals })
			{
				// Commands and Conditionals are walked by one loop through a shared IEnumerable
				// array, so both lists get the same parameter rule.
				foreach (DriverCodeItem item in items)
				{
					// The name checks run in order, INPUT first, then CHANNEL, otherwise LEVEL. A
					// name containing both INPUT and CHANNEL is therefore declared INPUT, and
					// items without INTEGER in their raw description get no parameter.
					if (item.RawDescription.Contains("INTEGER"))
						item.DeclareParameter(item.Name.Contains("INPUT") ? "INPUT" : item.Name.Contains("CHANNEL") ? "CHANNEL" : "LEVEL", "INTEGER");
				}
			}

			// Event IDs are not sequential (1, 2, 7, 8, 5, 9–13, 100), so each event is identified
			// only by the number given here.
			Events.Add( new DriverEvent( 1, "On", "When NAME turns on" ) );
			Events.Add( new DriverEvent( 2, "Off", "When NAME turns off" ) );
			Events.Add( new DriverEvent( 7, "Channel Changed", "When NAME channel changes" ) );
			Events.Add( new DriverEvent( 8, "Input Changed", "When NAME input changes" ) );
			Events.Add( new DriverEvent( 5, "Volume Level Changed", "When NAME volume changes" ) );
			Events.Add( new DriverEvent( 9, "Bass Level Changed", "When NAME bass changes" ) );
			Events.Add( new DriverEvent( 10, "Treble Level Changed", "When NAME treble changes" ) );
			Events.Add( new DriverEvent( 11, "Balance Level Changed", "When NAME balance changes" ) );
			Events.Add( new DriverEvent( 12, "Loudness Changed", "When NAME loudness changes" ) );
			Events.Add( new DriverEvent( 100, "Audio Parameter Changed", "When NAME audio parameter changes" ) );
			Events.Add( new DriverEvent( 13, "Mute Changed", "When NAME mute changes" ) );

			// The single connection marked true is the one named "TV". The three in the 7000 range
			// share the same numeric argument, 7, and are marked false.
			Connections.Add( new DriverConnection( 5001, "TV", 2, true, "TV" ) );

			Connections.Add( new DriverConnection(7000, "Video Only Input Selection", 7, false, "VIDEO_SELECTION"));
			Connections.Add( new DriverConnection(7001, "Audio Only Input Selection", 7, false, "AUDIO_SELECTION"));
			Connections.Add( new DriverConnection(7002, "Audio Only Volume", 7, false, "AUDIO_VOLUME"));

			States.Add( new DriverState( 1, "ON" ) );
			States.Add( new DriverState( 2, "OFF" ) );

			// This sets state 2 to match m_on, which starts false. PowerState only calls SetState
			// when the value changes, so a first report of false leaves the state at 2.
			SetState( 2 );
		}

        /// <summary>
        /// These are raised by the property setters, after the backing field is updated. A handler
        /// that reads the property therefore sees the new value.
        /// </summary>
        public event EventHandlerPowerChanged PowerChanged;
        public event EventHandlerInputChanged InputChanged;
        public event EventHandlerChannelChanged ChannelChanged;
        /// <summary>
        /// Raised only by the VolumeState setter, with Event.VOLUME_LEVEL_CHANGED and the new
        /// level.
        /// </summary>
        public event EventHandlerVolume OnEvent;

		/// <summary>
		/// Makes one request to the driver and replaces m_defaultInput only if the reply names a
		/// binding ID that matches one of the current input connections. In every other case the
		/// placeholder stays, so DefaultInput reports "Not Set".
		/// </summary>
		private void GetDefaultInput( )
		{
            int id = -1;

			try
			{
				DriverCommand command = new DriverCommand( "GET_DEFAULT_INPUT", "" );
				// A null or empty reply means the driver has no answer, and the method returns
				// before any XML parsing.
				string result = DataToDriverEx( command.Data );
				if( result == null || result == String.Empty )
				{
					return;
				}
			
				XmlDocument xml = new XmlDocument( );
				xml.LoadXml( result );

				// The "//" search finds the first defaultinput element anywhere in the reply, at
				// any depth.
				XmlNode node = xml.SelectSingleNode( "//defaultinput" );
				if( node == null )
				{
					return;
				}

                // A missing idbinding attribute makes the Attributes lookup return null, so
                // reading Value throws; so does a non-numeric value in XmlConvert. Both end in the
                // catch below.
                id = XmlConvert.ToInt32(node.Attributes["idbinding"].Value);
                if (id == -1)
                {
                    return;
                }
            }
			catch( Exception )
			{
				// Malformed XML or a bad attribute is treated the same as no default input, and
				// the exception is not passed on.
				return;
			}

			// The lookup runs outside the try, so an exception from GetInputs reaches the caller.
			// The loop returns at the first matching ID.
			ArrayList inputs = GetInputs( ConnectionType.Input );
			foreach( DriverConnection input in inputs )
			{
				if( input.ID == id )
				{
					m_defaultInput = input;
                    return;
				}
			}
		}

		/// <summary>
		/// The getter may cost a driver round trip: each read made while the ID is still 0 calls
		/// GetDefaultInput again.
		/// </summary>
		public string DefaultInput
		{
			get
			{
				if( m_defaultInput.ID == 0 )
				{
					GetDefaultInput( );
				}

				// Checked a second time because GetDefaultInput may leave the placeholder in
				// place. "Not Set" is returned in its place, and "not valid" is never shown.
				if( m_defaultInput.ID == 0 )
				{
					return "Not Set";
				}

				return m_defaultInput.Name;
			}
			set
			{
				// Setting the current name again sends nothing to the driver.
				if( value == m_defaultInput.Name )
				{
					return;
				}

				// When neither capability is true, the assignment is ignored: no state changes and
				// no command is sent.
				if( DiscreteInputSelect || ToadInputSelect )
				{
					ArrayList inputs = GetInputs( ConnectionType.Input );
					// The loop does not stop at the first match. If several inputs share the name,
					// SET_DEFAULT_INPUT is sent for each one and the last one is kept. A name that
					// matches nothing changes nothing.
					foreach( DriverConnection input in inputs )
					{
						if( input.Name == value )
						{
							m_defaultInput = input;
							SetDefaultInput( input.ID );
						}
					}
				}
			}
		}

		/// <summary>
		/// Resets the local placeholder first and then tells the driver binding 0. The next
		/// DefaultInput read will query again and will probably get "Not Set".
		/// </summary>
		public void ClearDefaultInput( )
		{
			m_defaultInput = new DriverConnection( 0, "not valid", ConnectionType.Input, false );
			SetDefaultInput( 0 );
		}

		/// <summary>
		/// Sends the binding ID as the static BINDING_ID parameter. The driver's reply is not read.
		/// </summary>
		private void SetDefaultInput( int bindingId )
		{
			DriverCommand command = new DriverCommand( "SET_DEFAULT_INPUT", "" );
			command.AddStaticParameter( "BINDING_ID", bindingId );
			DataToDriverEx( command.Data );
		}

		// ask what the channel is.
		public string ChannelState
		{
			get
			{
				return m_channelStr;
			}
			set
			{
				// Example: moving from "12" to "12" raises nothing, while moving from "12" to "13"
				// stores the new value and raises ChannelChanged("13").
				if( m_channelStr != value )
				{
					m_channelStr = value;

					if( ChannelChanged != null )
						ChannelChanged( m_channelStr );
				}
			}
		}

		// ask what the volume is.
		public int VolumeState
		{
			get
			{
				return m_volume;
			}
			// Unlike the other setters, this one has no change check: every assignment, including
			// an unchanged level, raises OnEvent.
			set
			{
				m_volume = value;
				if( OnEvent != null )
				    OnEvent( Event.VOLUME_LEVEL_CHANGED, m_volume );
			}
		}

		// ask what the CurrentInput number is.
		public int CurrentInput
		{
			get
			{
				return m_input;
			}
			set
			{
				// A value that is negative or unchanged is dropped with no event. Example: from 3,
				// setting -1 or 3 does nothing, and setting 4 raises InputChanged(4).
				if( m_input != value && value >= 0 )
				{
					m_input = value;

					if( InputChanged != null )
						InputChanged( m_input );
				}
			}
		}

		/// <summary>
		/// Every capability property follows the same pattern, and HasCapability short-circuits the
		/// parse. A capability present with a value other than "true" or "false" (bool.Parse
		/// ignores case) throws FormatException to the caller.
		/// </summary>
		public bool DiscreteVolume
		{
			get
			{
                return (HasCapability("has_discrete_volume_control") && bool.Parse(GetCapability("has_discrete_volume_control")));
            }
        }

        public bool UpDownVolume
        {
            get
            {
                return (HasCapability("has_up_down_volume_control") && bool.Parse(GetCapability("has_up_down_volume_control")));
            }
        }

        public bool DiscreteInputSelect
        {
            get
            {
                return (HasCapability("has_discrete_input_select") && bool.Parse(GetCapability("has_discrete_input_select")));
            }
        }

        public bool ToadInputSelect
        {
            get
            {
                return (HasCapability("has_toad_input_select") && bool.Parse(GetCapability("has_toad_input_select")));
            }
        }

        public bool DiscreteChannelSelect
        {
            get
            {
                return (HasCapability("has_discrete_channel_select") && bool.Parse(GetCapability("has_discrete_channel_select")));
            }
        }

        public bool ChannelUpDown
        {
            get
            {
                return (HasCapability("has_channel_up_down") && bool.Parse(GetCapability("has_channel_up_down")));
            }
        }

        public bool DiscreteBass
		{
			get
			{
                return (HasCapability("has_discrete_bass_control") && bool.Parse(GetCapability("has_discrete_bass_control")));
			}
        }

        public bool BassUpDown
		{
			get
			{
                return (HasCapability("has_up_down_bass_control") && bool.Parse(GetCapability("has_up_down_bass_control")));
			}
        }

        public bool DiscreteTreble
        {
            get
            {
                return (HasCapability("has_discrete_treble_control") && bool.Parse(GetCapability("has_discrete_treble_control")));
			}
		}

        public bool TrebleUpDown
		{
			get
			{
                return (HasCapability("has_up_down_treble_control") && bool.Parse(GetCapability("has_up_down_treble_control")));
			}
		}

        public bool DiscreteBalance
		{
			get
			{
                return (HasCapability("has_discrete_balance_control") && bool.Parse(GetCapability("has_discrete_balance_control")));
			}
		}

        public bool BalanceUpDown
		{
			get
			{
                return (HasCapability("has_up_down_balance_control") && bool.Parse(GetCapability("has_up_down_balance_control")));
			}
		}

        public bool DiscreteLoudness
		{
			get
			{
                return (HasCapability("has_discrete_loudness_control") && bool.Parse(GetCapability("has_discrete_loudness_control")));
            }
        }

        public bool ToggleLoudness
        {
			get
			{
                return (HasCapability("has_toggle_loudness_control") && bool.Parse(GetCapability("has_toggle_loudness_control")));
			}
		}

        public bool DiscreteMute
		{
			get
			{
                return (HasCapability("has_discrete_mute_control") && bool.Parse(GetCapability("has_discrete_mute_control")));
            }
        }

        public bool ToggleMute
        {
			get
			{
                return (HasCapability("has_toggle_mute_control") && bool.Parse(GetCapability("has_toggle_mute_control")));
            }
        }

        public bool HasAudio
        {
			get
			{
                return (HasCapability("has_audio") && bool.Parse(GetCapability("has_audio")));
            }
        }

		/// <summary>
		/// The framework state follows power: true maps to state 1 ("ON") and false to state 2
		/// ("OFF"). SetState is called before PowerChanged, so handlers see the new state.
		/// </summary>
		public bool PowerState
		{
			get
			{
				return m_on;
			}
			set
			{
				if( m_on != value )
				{
					m_on = value;
					if( m_on )
						SetState( 1 );
					else
						SetState( 2 );

					if( PowerChanged != null )
						PowerChanged( );
				}
			}
		}

		/// <summary>
		/// Each status element is optional and is applied in a fixed order: power, input, volume,
		/// channel. A failure part way through stops the remaining steps, but the values already
		/// set and the events already raised stay.
		/// </summary>
		public override void OnDataFromDriver( string xml )
		{
			try
			{
				XmlDocument doc = new XmlDocument( );
				doc.LoadXml( xml );

				// The powerstate text must be "true" or "false" (any case). Anything else throws
				// and skips the input, volume and channel steps.
				XmlNode node = doc.SelectSingleNode( "//powerstate" );
				if( node != null )
				{
					PowerState = bool.Parse( node.InnerXml );
				}
				
				node = doc.SelectSingleNode( "//current_input" );
				if( node != null )
				{
					// Convert.ToInt32 accepts a negative number such as "-1", but the CurrentInput
					// setter then ignores it.
					CurrentInput = Convert.ToInt32( node.InnerXml );
				}

				node = doc.SelectSingleNode( "//volume_level" );
				if( node != null )
				{
					// Every volume_level element raises OnEvent, even when the level is unchanged,
					// because VolumeState has no change check.
					VolumeState = Convert.ToInt32 ( node.InnerXml );
				}

				node = doc.SelectSingleNode( "//last_channel_string" );
				if( node != null )
				{
					// InnerXml is used as it stands, without trimming, so surrounding whitespace
					// makes the string differ and raises ChannelChanged.
					ChannelState = node.InnerXml;
				}
			}
			catch( Exception ex )
			{
				// Parse and conversion errors are caught here and not rethrown, so a bad status
				// message never reaches the caller.
				string message = ex.Message;
			}
		}

		/// <summary>
		/// Each read builds a new control, so callers should keep the instance they get rather than
		/// reading the property again.
		/// </summary>
		public override Control ControlControl
		{
			get
			{
				return new tv.ControlControl( this );
			}
		}

		public override Control IconControl
		{
			get
			{
				return new tv.IconControl( this );
			}
		}

		public override Control CommandsControl
		{
			get
			{
				return new tv.CommandsControl( this );
			}
		}

		public override Control ConditionalsControl
		{
			get
			{
				return new tv.ConditionalsControl( this, CodeItemType.Condtional );
			}
		}

		public override Control PropertiesControl
		{
			get
			{
				return new tv.PropertiesControl( this );
			}
		}

		public override Control LoopsControl
		{
			get
			{
				// Loops reuse the conditionals control, and only the CodeItemType argument differs
				// from ConditionalsControl.
				return new tv.ConditionalsControl( this, CodeItemType.Loop );
			}
		}

		public override Control EventsControl
		{
			get
			{
				return new tv.EventsControl( this );
			}
		}
	}
}
