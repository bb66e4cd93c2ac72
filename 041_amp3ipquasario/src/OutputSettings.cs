namespace amp3_ip_quasario
{
	/// <summary>
	/// One equalizer band of an output: gain, frequency and Q factor, the values of a Band_N element.
	/// </summary>
	public class EQSettings
	{
		private readonly int m_BandIndex;
		private int m_Gain;
		private int m_FrequencyIndex;
		private int m_QFactorIndex;

		public EQSettings(int bandIndex)
		{
			m_BandIndex = bandIndex;
		}

		public int BandIndex
		{
			get { return m_BandIndex; }
		}
		public int Gain
		{
			get { return m_Gain; }
			set { m_Gain = value; }
		}
		public int FrequencyIndex
		{
			get { return m_FrequencyIndex; }
			set { m_FrequencyIndex = value; }
		}
		public int QFactorIndex
		{
			get { return m_QFactorIndex; }
			set { m_QFactorIndex = value; }
		}

		/// <summary>
		/// The band as SET_ALL_EQ_SETTINGS sends it: gain, frequency and Q factor in the order of the
		/// band element.
		/// </summary>
		public string SettingsValueString
		{
			get { return m_Gain + "," + m_FrequencyIndex + "," + m_QFactorIndex; }
		}

		public void ReplicateFrom(EQSettings source)
		{
			m_Gain = source.m_Gain;
			m_FrequencyIndex = source.m_FrequencyIndex;
			m_QFactorIndex = source.m_QFactorIndex;
		}
	}

	/// <summary>
	/// The bass or treble shelf of an output.
	/// </summary>
	public class BassTreb
	{
		private readonly bool m_IsTreble;
		private int m_CurrentGain;
		private int m_CurrentFrequencyIndex;

		public BassTreb(bool isTreble)
		{
			m_IsTreble = isTreble;
		}

		public bool IsTreble()
		{
			return m_IsTreble;
		}
		public int CurrentGain
		{
			get { return m_CurrentGain; }
			set { m_CurrentGain = value; }
		}
		public int CurrentFrequencyIndex
		{
			get { return m_CurrentFrequencyIndex; }
			set { m_CurrentFrequencyIndex = value; }
		}

		public void ReplicateFrom(BassTreb source)
		{
			m_CurrentGain = source.m_CurrentGain;
			m_CurrentFrequencyIndex = source.m_CurrentFrequencyIndex;
		}
	}

	/// <summary>
	/// The settings of one amplifier output (zero-based MyIndex): five equalizer bands, bass and treble,
	/// maximum volume and the name of the room bound to it.
	/// </summary>
	public class OutputSettings
	{
		public const int BandCount = 5;

		private readonly int m_MyIndex;
		private readonly EQSettings[] m_EQSettings = new EQSettings[BandCount];
		private readonly BassTreb m_Bass = new BassTreb(false);
		private readonly BassTreb m_Treble = new BassTreb(true);
		private int m_MaximumVolume = 100;
		private string m_RoomBindingName = "";

		public OutputSettings(int index)
		{
			m_MyIndex = index;
			for (int b = 0; b < BandCount; b++)
			{
				m_EQSettings[b] = new EQSettings(b);
			}
		}

		public int MyIndex
		{
			get { return m_MyIndex; }
		}
		public EQSettings GetEQSettings(int band)
		{
			return m_EQSettings[band];
		}
		public BassTreb OutputBassSettings
		{
			get { return m_Bass; }
		}
		public BassTreb OutputTrebleSettings
		{
			get { return m_Treble; }
		}
		public int MaximumVolume
		{
			get { return m_MaximumVolume; }
			set { m_MaximumVolume = value; }
		}
		public string RoomBindingName
		{
			get { return m_RoomBindingName; }
			set { m_RoomBindingName = value; }
		}

		/// <summary>Copies the sound settings; the index and the room stay this output's.</summary>
		public void ReplicateFrom(OutputSettings source)
		{
			for (int b = 0; b < BandCount; b++)
			{
				m_EQSettings[b].ReplicateFrom(source.m_EQSettings[b]);
			}
			m_Bass.ReplicateFrom(source.m_Bass);
			m_Treble.ReplicateFrom(source.m_Treble);
			m_MaximumVolume = source.m_MaximumVolume;
		}

		public override string ToString()
		{
			string name = "Output Zone " + (m_MyIndex + 1);
			return (m_RoomBindingName == "") ? name : name + " (" + m_RoomBindingName + ")";
		}
	}
}
