using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace avswitch
{
	/// <summary>
	/// The audio/video switch proxy. Its inputs are its consuming audio and video connections and
	/// its outputs the providing ones, audio and video paired by position; what plays on each
	/// output and the output's audio settings are kept as the device reports them. Its
	/// capabilities say which settings the switch has.
	/// </summary>
	public class Driver : ProxyBase
	{
		private List<DriverConnection> m_audioInputs = new List<DriverConnection>();
		private List<DriverConnection> m_videoInputs = new List<DriverConnection>();
		private List<AudioOutputConnection> m_audioOutputs = new List<AudioOutputConnection>();
		private List<DriverConnection> m_videoOutputs = new List<DriverConnection>();
		/// <summary>Video output binding ID to the binding ID of the video input on it.</summary>
		private Dictionary<int, int> m_videoConnections = new Dictionary<int, int>();
		private bool m_initialized;

		public event EventHandlerDisplayUpdate UpdateDisplay;

		public Driver() : base("14", "Audio Switch", "avswitch")
		{
			Connections.Add(new DriverConnection(5001, "AV Switch", 2, true, "AVSWITCH"));
		}

		public override void Initialize()
		{
			CheckInitialization();
		}

		/// <summary>
		/// Sorts the connections loaded into inputs and outputs, once, and adds the events of each
		/// input and output.
		/// </summary>
		public void CheckInitialization()
		{
			if (m_initialized)
			{
				return;
			}
			foreach (DriverConnection connection in Connections)
			{
				if (connection.Type == ConnectionType.Audio && connection.Consumer)
					m_audioInputs.Add(connection);
				else if (connection.Type == ConnectionType.Audio)
					m_audioOutputs.Add(new AudioOutputConnection(connection));
				else if (connection.Type == ConnectionType.Video)
					(connection.Consumer ? m_videoInputs : m_videoOutputs).Add(connection);
			}
			string[] inputEvents = { "starts sensing audio", "stops sensing audio", "starts sensing video", "stops sensing video" };
			for (int n = 0; n < InputCount; n++)
			{
				for (int e = 0; e < inputEvents.Length; e++)
				{
					Events.Add(new DriverEvent((int)Event.START_AUDIO_SENSE + 100 * e + n, "When " + GetInputName(n) + " on NAME " + inputEvents[e]));
				}
			}
			string[] outputEvents = { "input", "volume level", "treble level", "bass level", "balance", "loudness", "mute", "audio settings" };
			for (int n = 0; n < OutputCount; n++)
			{
				for (int e = 0; e < outputEvents.Length; e++)
				{
					Events.Add(new DriverEvent((int)Event.INPUT_OUTPUT_CHANGED + 100 * e + n, "When the " + outputEvents[e] + " of " + GetOutputName(n) + " on NAME changes"));
				}
			}
			m_initialized = true;
		}

		public bool HasBeenInitialized { get { return m_initialized; } }

		#region Inputs and outputs

		public int InputCount { get { return Math.Max(m_audioInputs.Count, m_videoInputs.Count); } }
		public int OutputCount { get { return Math.Max(m_audioOutputs.Count, m_videoOutputs.Count); } }
		public int AudioInputCount { get { return m_audioInputs.Count; } }
		public int AudioOutputCount { get { return m_audioOutputs.Count; } }
		public bool SupportsAudio { get { return m_audioInputs.Count > 0; } }
		public bool SupportsVideo { get { return m_videoInputs.Count > 0; } }

		/// <summary>Inputs and outputs are sent by their audio bindings when the switch has audio.</summary>
		public bool UseAudioBinding { get { return SupportsAudio; } }

		private static T At<T>(List<T> list, int n) where T : class
		{
			return n >= 0 && n < list.Count ? list[n] : null;
		}

		private static int ID(DriverConnection connection)
		{
			return connection != null ? connection.ID : -1;
		}

		/// <summary>The name of input n, its audio connection's or else its video one's; null past the last.</summary>
		public string GetInputName(int n)
		{
			DriverConnection connection = At(m_audioInputs, n) ?? At(m_videoInputs, n);
			return connection != null ? connection.Name : null;
		}

		public string GetOutputName(int n)
		{
			AudioOutputConnection output = At(m_audioOutputs, n);
			DriverConnection connection = output != null ? output.DriverConnection : At(m_videoOutputs, n);
			return connection != null ? connection.Name : null;
		}

		/// <summary>The binding IDs of input or output n; -1 when it has no such connection.</summary>
		public int GetInputAudioBinding(int n) { return ID(At(m_audioInputs, n)); }
		public int GetInputVideoBinding(int n) { return ID(At(m_videoInputs, n)); }
		public int GetOutputAudioBinding(int n) { return At(m_audioOutputs, n) != null ? m_audioOutputs[n].AudioBinding : -1; }
		public int GetOutputVideoBinding(int n) { return ID(At(m_videoOutputs, n)); }

		/// <summary>The input whose audio plays on output n; -1 for none.</summary>
		public int GetCurrentConnection(int n)
		{
			AudioOutputConnection output = At(m_audioOutputs, n);
			return output != null ? m_audioInputs.FindIndex(c => c.ID == output.CurrentInputID) : -1;
		}

		/// <summary>The input whose video plays on output n; -1 for none.</summary>
		public int GetCurrentVideoConnection(int n)
		{
			int input;
			return m_videoConnections.TryGetValue(GetOutputVideoBinding(n), out input) ? m_videoInputs.FindIndex(c => c.ID == input) : -1;
		}

		#endregion

		#region Audio settings of the outputs (-1 or false for an output without audio)

		public int GetCurrentVolumeLevel(int n) { return At(m_audioOutputs, n) != null ? m_audioOutputs[n].CurrentVolumeLevel : -1; }
		public int GetCurrentTrebleLevel(int n) { return At(m_audioOutputs, n) != null ? m_audioOutputs[n].CurrentTrebleLevel : -1; }
		public int GetCurrentBassLevel(int n) { return At(m_audioOutputs, n) != null ? m_audioOutputs[n].CurrentBassLevel : -1; }
		public int GetCurrentBalanceValue(int n) { return At(m_audioOutputs, n) != null ? m_audioOutputs[n].CurrentBalanceValue : -1; }
		public bool GetCurrentLoudnessState(int n) { return At(m_audioOutputs, n) != null && m_audioOutputs[n].CurrentLoudnessState; }
		public bool GetCurrentMuteState(int n) { return At(m_audioOutputs, n) != null && m_audioOutputs[n].CurrentMuteState; }

		public bool IsValidLevel(int level)
		{
			return level >= AudioOutputConnection.LEVEL_VALUE_MIN && level <= AudioOutputConnection.LEVEL_VALUE_MAX;
		}

		#endregion

		#region Capabilities

		private bool Capability(string key)
		{
			return HasCapability(key) && bool.Parse(GetCapability(key));
		}

		public bool CanSwitchSeparately { get { return Capability("can_switch_separately"); } }
		public bool HasAudioSensing { get { return Capability("has_audio_sensing"); } }
		public bool HasVideoSensing { get { return Capability("has_video_sensing"); } }
		public bool HasDiscreteVolumeControl { get { return Capability("has_discrete_volume_control"); } }
		public bool HasDiscreteTrebleControl { get { return Capability("has_discrete_treble_control"); } }
		public bool HasDiscreteBassControl { get { return Capability("has_discrete_bass_control"); } }
		public bool HasDiscreteBalanceControl { get { return Capability("has_discrete_balance_control"); } }
		public bool HasDiscreteLoudnessControl { get { return Capability("has_discrete_loudness_control"); } }
		public bool HasDiscreteMuteControl { get { return Capability("has_discrete_mute_control"); } }
		public bool HasUpDownVolumeControl { get { return Capability("has_up_down_volume_control"); } }
		public bool HasUpDownTrebleControl { get { return Capability("has_up_down_treble_control"); } }
		public bool HasUpDownBassControl { get { return Capability("has_up_down_bass_control"); } }
		public bool HasUpDownBalanceControl { get { return Capability("has_up_down_balance_control"); } }
		public bool HasToggleMuteControl { get { return Capability("has_toggle_mute_control"); } }
		public bool HasLoudnessControl { get { return HasDiscreteLoudnessControl; } }

		/// <summary>Whether the outputs have any audio setting, which the volume dialog sets.</summary>
		public bool HasLevelSettings
		{
			get
			{
				return HasDiscreteVolumeControl || HasDiscreteTrebleControl || HasDiscreteBassControl || HasDiscreteBalanceControl
					|| HasUpDownVolumeControl || HasUpDownTrebleControl || HasUpDownBassControl || HasUpDownBalanceControl
					|| HasLoudnessControl || HasDiscreteMuteControl || HasToggleMuteControl;
			}
		}

		#endregion

		/// <summary>
		/// The device reports outputs as output_status elements: output (a binding ID) and any of
		/// input and video_input (the binding ID of the input on it, 0 for none), volume_level,
		/// treble_level, bass_level, balance, loudness and mute.
		/// </summary>
		public override void OnDataFromDriver(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			XmlNodeList statuses = doc.SelectNodes("//output_status");
			foreach (XmlNode status in statuses)
			{
				int id = Int(status["output"], -1);
				AudioOutputConnection output = m_audioOutputs.Find(o => o.AudioBinding == id);
				if (output != null)
				{
					output.CurrentInputID = Int(status["input"], output.CurrentInputID);
					output.CurrentVolumeLevel = Int(status["volume_level"], output.CurrentVolumeLevel);
					output.CurrentTrebleLevel = Int(status["treble_level"], output.CurrentTrebleLevel);
					output.CurrentBassLevel = Int(status["bass_level"], output.CurrentBassLevel);
					output.CurrentBalanceValue = Int(status["balance"], output.CurrentBalanceValue);
					output.CurrentLoudnessState = status["loudness"] != null ? bool.Parse(status["loudness"].InnerText) : output.CurrentLoudnessState;
					output.CurrentMuteState = status["mute"] != null ? bool.Parse(status["mute"].InnerText) : output.CurrentMuteState;
				}
				if (status["video_input"] != null)
				{
					m_videoConnections[id] = Int(status["video_input"], 0);
				}
			}
			if (statuses.Count > 0 && UpdateDisplay != null)
			{
				UpdateDisplay();
			}
		}

		private static int Int(XmlNode node, int value)
		{
			return node != null ? Convert.ToInt32(node.InnerText) : value;
		}

		public override Control ControlControl
		{
			get { return new ControlControl(this); }
		}

		public override Control ConditionalsControl
		{
			get { return new ConditionalsControl(this, CodeItemType.Conditional); }
		}

		public override Control LoopsControl
		{
			get { return new ConditionalsControl(this, CodeItemType.Loop); }
		}

		public override Control EventsControl
		{
			get { return new EventsControl(this); }
		}
	}
}
