using System;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace fenvotor
{
	// ****************** MAIN DRIVER **********************
	public class Driver : Quasario.Common.Driver.ProxyProtocolBase
	{
		private const string c_FlagValueParamStr = "FLAG_VALUE";
		private const string c_DelayValueParamStr = "DELAY_VALUE";
		private const int c_DefaultPlaylistClearDelay = 5;
		/// <summary>
		/// Defaults hold until OnDataFromDriver receives a settings reply.
		/// </summary>
		private bool m_HasPlaylistClear = true;
		private int m_PlaylistClearDelay = c_DefaultPlaylistClearDelay;

		public static string AddRoomsToSessionString = "ADD_ROOMS_TO_SESSION";
		public static string RemoveRoomsFromSessionString = "REMOVE_ROOMS_FROM_SESSION";
		public static string DeleteRoomSessionString = "REMOVE_QUEUE";
		public static string ShuffleString = "SHUFFLE";
		public static string RepeatString = "REPEAT";

		public event EventHandlerDisplayUpdate UpdateDisplay;

		// Constructor
		public Driver()
			: base("100019", "fenvotor")
		{
		}

		public void GetSettings()
		{
			// Only asks for the settings; the fields change when OnDataFromDriver handles the
			// reply.
			DriverCommand cmd = new DriverCommand(Command.GET_SETTINGS.ToString());
			DataToDriver(cmd.Data);
		}

		public void SetPlaylistClearFlag(bool FlagValue)
		{
			DriverCommand cmd = new DriverCommand(Command.SET_PLAYLIST_CLEAR_FLAG.ToString());
			cmd.AddStaticParameter(c_FlagValueParamStr, "STRING", FlagValue.ToString());
			DataToDriver(cmd.Data);
		}

		public void SetPlaylistClearDelay(decimal DelayValue)
		{
			DriverCommand cmd = new DriverCommand(Command.SET_PLAYLIST_CLEAR_DELAY.ToString());
			// The decimal is sent as text with the current culture, so 7.5 may travel as "7,5";
			// the reply is read back with int.Parse.
			cmd.AddStaticParameter(c_DelayValueParamStr, "STRING", DelayValue.ToString());
			DataToDriver(cmd.Data);
		}

		/// <summary>
		/// Parses a settings reply and raises UpdateDisplay even when no DigitalAudioSettings
		/// element is present, so panels redraw with the values already held.
		/// </summary>
		public override void OnDataFromDriver(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode node = doc.SelectSingleNode("//" + "DigitalAudioSettings");
			if(node != null)
			{
				XmlNode childNode = node.SelectSingleNode("ClearPlayList");
				if(childNode != null)
				{
					// Boolean.Parse accepts only "True" or "False" (any case, surrounding
					// whitespace allowed); any other text throws and leaves the later delay read
					// undone.
					m_HasPlaylistClear = Boolean.Parse(childNode.InnerXml);
				}

				childNode = node.SelectSingleNode("ClearPlayListDelay");
				if(childNode != null)
				{
					// int.Parse throws on empty, non-numeric or out-of-range text; a missing
					// element keeps the previous delay.
					m_PlaylistClearDelay = int.Parse(childNode.InnerXml);
				}
			}
			//Trigger the updating of the UI sinec we got the settings back.
			if(UpdateDisplay != null)
			{
				UpdateDisplay();
			}
		}

		public bool HasPlaylistClear
		{
			get
			{
				return m_HasPlaylistClear;
			}
			set
			{
				// Changes only the local value; SetPlaylistClearFlag is what sends it to the
				// driver.
				m_HasPlaylistClear = value;
			}
		}

		public int PlaylistClearDelay
		{
			get
			{
				return m_PlaylistClearDelay;
			}
			set
			{
				m_PlaylistClearDelay = value;
			}
		}

		// Do not call this function directly, it is called when this driver is
		// inserted in the Navigator's tree.
		public override System.Windows.Forms.Control CommandsControl
		{
			get
			{
				// Each read builds a new panel bound to this driver.
				return new CommandsControl(this);
			}
		}

		// Do not call this function directly, it is called when this driver is
		// inserted in the Navigator's tree.
		public override System.Windows.Forms.Control EventsControl
		{
			get
			{
				return new EventsControl(this);
			}
		}

		// Do not call this function directly, it is called when the programmer double clicks on a IF statement in their programming list.
		public override System.Windows.Forms.Control ConditionalsControl
		{
			get
			{
				return new ConditionalsControl(this, CodeItemType.Conditional);
			}
		}

		// Do not call this function directly, it is called when the programmer double clicks on a WHILE statement in their programming list.
		public override System.Windows.Forms.Control LoopsControl
		{
			get
			{
				return new ConditionalsControl(this, CodeItemType.Loop);
			}
		}

		// Do not call this function directly, it is called when the programmer views, or changes the value of any properties in the properies tree.
		public override System.Windows.Forms.Control PropertiesControl
		{
			get
			{
				return new PropertiesControl(this);
			}
		}
	}
}
