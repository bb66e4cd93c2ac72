/*
 * Proxies a satellite tuner for the host: it registers commands, conditionals and two states (1
 * ON, 2 OFF), caches what the device reports and raises events for listeners. OnDataFromDriver is
 * the inbound path. It unescapes the message, parses a current_state root, and sends each known
 * child to a property or cached field and its event. Capability getters read the base class's
 * capability strings and turn absent ones into false or 0. Each UI property builds a new control
 * bound to this driver, and CheckInitialization sends a one-time GET_PROPERTIES request.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;


namespace tunerXM
{
	/// <summary>
	/// Summary description for Driver.
	/// </summary>
	public class Driver : ProxyBase
	{
		public const decimal c_XMChannelMin = 0;
		public const decimal c_XMChannelMax = 255;
		public const decimal c_XMChannelInc = 1;
		public const decimal c_XMChannelDef = 1;

		/// <summary>
		/// This is cleared on the first CheckInitialization.
		/// </summary>
		public System.Collections.Hashtable m_Inputs;
		
		public event EventHandlerPowerChanged PowerChanged;
		public event EventHandlerSDARSidChanged SDARSidChanged;
		public event EventHandlerSignalStrengthChanged SignalStrengthChanged;
		public event EventHandlerCurrentStationChanged CurrentStationChanged;
		public event EventHandlerAvailableStationsChanged AvailableStationsChanged;
		public event EventHandlerCurrentSongInfoChanged CurrentSongInfoChanged;

		private bool m_on = false;
		private decimal m_CurrentChannel = 1;
		string m_SDARS_id = "";
		PowerControlMethods m_powerControlMethods;
		ArrayList m_channelData = new ArrayList();
		int m_SignalStrengthIndex;
		bool m_HasBeenInitialized = false;

		SongInfo m_currentSongInfo;

		public Driver() : base("29", "TunerXM", "tunerXM")
		{
			
			Commands.Add(new DriverCommand(Command.XM_SELECT_CHANNEL.ToString(), "Set Station on NAME to"));
			Commands.Add(new DriverCommand(Command.ENABLE_TRAPS.ToString(), ""));
			Commands.Add(new DriverCommand(Command.DISABLE_TRAPS.ToString(), ""));

			Conditionals.Add(new DriverConditional(Conditional.IS_ON.ToString(), "NAME is on"));
			Conditionals.Add(new DriverConditional(Conditional.IS_OFF.ToString(), "NAME is off"));

			this.States.Add(new DriverState(1, "ON"));
			this.States.Add(new DriverState(2, "OFF"));

			m_Inputs = new Hashtable();

			// The state index mirrors m_on, so a new driver starts in state 2 (OFF).
			SetState(m_on ? 1 : 2);
		}

		public bool HasBeenInitialized
		{
			get
			{
				return m_HasBeenInitialized;
			}
		}

		public void CheckInitialization()
		{
			if (!HasBeenInitialized)
			{
				m_Inputs.Clear();
				ArrayList inputList = GetInputs(ConnectionType.AudioVideo);
				inputList.AddRange(GetInputs(ConnectionType.Audio));
				DriverCommand command = new DriverCommand(0, "GET_PROPERTIES", "Get Properties", true);
				DataToDriver(command.Data);
				// The flag is set only after DataToDriver returns, so if sending throws, the next
				// call tries again.
				m_HasBeenInitialized = true;
			}
		}

		public bool PowerState
		{
			get
			{
				return m_on;
			}
			set
			{
				// The event fires only on a real change, so repeated reports of the same power
				// state do not repaint listeners.
				if (value != m_on)
				{
					m_on = value;
					SetState(m_on ? 1 : 2);
					if (PowerChanged != null)
					{
						PowerChanged();
					}
				}
			}
		}

		public PowerControlMethods GetPowerControlMethods()
		{
			return m_powerControlMethods;
		}

		public decimal CurrentChannel
		{
			get
			{
				return m_CurrentChannel;
			}
			set
			{
				// Unlike PowerState, every set raises the event, even if the value is unchanged; a
				// channel of 25 is passed as "25".
				m_CurrentChannel = value;
				if (CurrentStationChanged != null)
				{
					CurrentStationChanged(m_CurrentChannel.ToString());
				}
			}
		}
		public bool CanTuneUpDown
		{
			get
			{
				return GetBoolCap("has_tune_up_down");
			}
		}
		public bool CanSearchUpDown
		{
			get
			{
				return GetBoolCap("has_search_up_down");
			}
		}
		public int PresetCount
		{
			get
			{
				return GetIntCap("preset_count");
			}
		}
		public bool CanSelectPreset
		{
			get
			{
				// A missing preset_count counts as 0, so the discrete-preset flag alone is not
				// enough.
				return GetBoolCap("has_discrete_preset") && PresetCount>0;
			}
		}
		public bool CanPresetUpDown
		{
			get
			{
				return GetBoolCap("has_preset_up_down");
			}
		}
		public bool DiscreteInputSelect
		{
			get
			{
				return GetBoolCap("has_discrete_input_select");
			}
		}
		public bool ToadInputSelect
		{
			get
			{
				return GetBoolCap("has_toad_input_select");
			}
		}
		public bool DiscreteChannelSelect
		{
			get
			{
				return GetBoolCap("has_discrete_channel_select");
			}
		}
		private bool GetBoolCap(string CapName)
		{
			if (!HasCapability(CapName))
			{
				return false;
			}
			else
			{
				// bool.Parse accepts only "true" or "false" in any case; any other text throws
				// FormatException to the caller.
				return bool.Parse(GetCapability(CapName));
			}
		}
		private int GetIntCap(string CapName)
		{
			if (!HasCapability(CapName))
			{
				return 0;
			}
			else
			{
				// Capability text that is not a whole number makes int.Parse throw.
				return int.Parse(GetCapability(CapName));
			}
		}

		private string UnescapeXmlString(string valueData)
		{
			if(valueData == null)
				return "";
			valueData = System.Text.RegularExpressions.Regex.Replace(valueData, @"&apos;", @"'");
			valueData = System.Text.RegularExpressions.Regex.Replace(valueData, @"&quot;", "\"");
			valueData = System.Text.RegularExpressions.Regex.Replace(valueData, @"&gt;", ">");
			valueData = System.Text.RegularExpressions.Regex.Replace(valueData, @"&lt;", "<");
			// &amp; is replaced last, so "&amp;lt;" becomes "&lt;" and not "<"; a null input gives
			// "".
			valueData = System.Text.RegularExpressions.Regex.Replace(valueData, @"&amp;", "&");
			return valueData;
		}

		public override void OnDataFromDriver(string xml)
		{
			try
			{
				xml = UnescapeXmlString(xml);

				XmlDocument dom = new XmlDocument();
				dom.LoadXml(xml);
				// The path is relative to the document, so it matches only when the root element
				// is current_state; other messages are ignored.
				XmlNode currentState = dom.SelectSingleNode("current_state");
				if (currentState != null)
				{
					XmlNode p = currentState.SelectSingleNode("power_state");
					XmlNode l = currentState.SelectSingleNode("last_channel");
					XmlNode SDARSId = currentState.SelectSingleNode("SDARSId");
					XmlNode ss = currentState.SelectSingleNode("signal_strength");
					XmlNode channels = currentState.SelectSingleNode("xmchannels");
					XmlNode xm_song_info = currentState.SelectSingleNode("xm_song_info");
					XmlNode pcm = currentState.SelectSingleNode("power_control_method");

					
					if (p != null)
					{
						// bool.Parse requires "true" or "false" here, and setting PowerState also
						// updates the ON/OFF state.
						PowerState = bool.Parse(p.InnerXml);
					}
					if (l != null)
					{
						decimal c = decimal.Parse(l.InnerXml);
						CurrentChannel = c;
					}
					// The id is stored only while someone is subscribed; with no subscriber
					// SDARS_id keeps its old value.
					if (SDARSId != null && SDARSidChanged != null)
					{
						SDARS_id = SDARSId.InnerXml;
						SDARSidChanged(SDARS_id);
					}
					if (ss != null)
					{
						// The index is kept for SignalStrengthString, which names 0 to 3.
						m_SignalStrengthIndex = int.Parse(ss.InnerXml);
						if(SignalStrengthChanged != null)
						{
							SignalStrengthChanged(m_SignalStrengthIndex);
						}
					}
					if(channels != null)
					{
						// Every channels group of the report makes up the list, which is
						// announced once.
						m_channelData.Clear();
						// Only child elements named "channels" contribute, and every child of
						// those becomes one ChannelData.
						foreach(XmlNode n in channels.ChildNodes)
						{
							if(n.Name == "channels")
							{
								foreach(XmlNode channelNode in n.ChildNodes)
								{
									ChannelData channel = new ChannelData(channelNode);
									if(channel != null)
									{
										m_channelData.Add(channel);
									}
								}
							}
						}
						if(AvailableStationsChanged != null)
						{
							AvailableStationsChanged(m_channelData);
						}
					}
					
					if(xm_song_info != null)
					{
						foreach(XmlNode sNode in xm_song_info.ChildNodes)
						{
							// Each child replaces the cached song and raises the event, so after
							// the loop the cache holds the last child.
							m_currentSongInfo = new SongInfo(sNode);
							if(CurrentSongInfoChanged != null)
							{
								CurrentSongInfoChanged(m_currentSongInfo);
							}
						}
					}

					if (pcm != null)
					{
						// The number is cast straight to the enum.
						m_powerControlMethods = (PowerControlMethods) int.Parse(pcm.InnerXml);
					}
				}
			}
			catch(Exception e)
			{
				// Any parse error stops the rest of this report, while values set earlier in it
				// keep their new state.
				string msg = e.Message;
			}
		}

		public override Control ControlControl
		{
			get
			{
				// Every read creates a new control, which the caller then owns.
				return new ControlControl(this);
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
				return new ConditionalsControl(this, CodeItemType.Conditional);
			}
		}
		public override Control LoopsControl
		{
			get
			{
				return new ConditionalsControl(this, CodeItemType.Loop);
			}
		}
		public override Control IconControl
		{
			get
			{
				return new IconControl(this);
			}
		}
		public override Control EventsControl
		{
			get
			{
				return new EventsControl(this);
			}
		}

		public string SDARS_id
		{
			get
			{
				return m_SDARS_id;
			}
			set
			{
				m_SDARS_id = value;
			}
		}

		public string SignalStrengthString
		{
			get
			{
				string ss = "";
				// Any index outside 0 to 3 yields an empty string.
				switch(m_SignalStrengthIndex)
				{
					case 0:
					{
						ss = "None";
						break;
					}
					case 1:
					{
						ss = "Weak";
						break;
					}
					case 2:
					{
						ss = "Fair";
						break;
					}
					case 3:
					{
						ss = "Good";
						break;
					}
				}
				return ss;
			}
		}

		public ArrayList GetStations()
		{
			// This returns the live list, which the next xmchannels report clears and refills in
			// place.
			return m_channelData;
		}

		public SongInfo GetCurrentSongInfo()
		{
			// This is null until the first xm_song_info report arrives.
			return m_currentSongInfo;
		}

		public override Control PropertiesControl
		{
			get { return new PropertiesControl(this); }
		}
	}

	public class CategoryList
	{
		private string m_Name;
		public CategoryList(string Name)
		{
			m_Name = Name;
		}
		public override string ToString()
		{
			// ToString returns the name given to the constructor.
			return m_Name;
		}

	}
	public class SongInfo
	{
		public string artist;
		public string title;
		public string category;
		public string name;
		public string channel;

		/// <summary>
		/// Each missing child element leaves its field null.
		/// </summary>
		public SongInfo(XmlNode channelNode)
		{
			XmlNode n = channelNode.SelectSingleNode("artist");
			if(n != null)
			{
				artist = n.InnerText;
			}
			n = channelNode.SelectSingleNode("title");
			if(n != null)
			{
				title = n.InnerText;
			}
			n = channelNode.SelectSingleNode("category");
			if(n != null)
			{
				category = n.InnerText;
			}
			n = channelNode.SelectSingleNode("name");
			if(n != null)
			{
				name = n.InnerText;
			}
			n = channelNode.SelectSingleNode("channel");
			if(n != null)
			{
				channel = n.InnerText;
			}
		}
	}

	public class ChannelData
	{
		public string channel;
		public string category;
		public string name;

		public ChannelData(XmlNode channelNode)
		{
			// All three children are required; if one is missing, SelectSingleNode returns null
			// and reading InnerText throws, which ends OnDataFromDriver's handling of the report.
			channel = channelNode.SelectSingleNode("channel").InnerText;
			category = channelNode.SelectSingleNode("category").InnerText;
			name = channelNode.SelectSingleNode("name").InnerText;
		}
	}
}
