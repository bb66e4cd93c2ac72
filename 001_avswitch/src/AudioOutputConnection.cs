/*
 * Holds one audio output's settings, namely its selected input, volume, treble, bass, balance,
 * loudness and mute, together with the driver connection that represents the output port. Each
 * setting starts at a fixed default and is read and written through plain properties that store
 * values exactly as given. OutputName and AudioBinding read the name and ID from the connection
 * and fall back to null and -1 when none is attached.
 */
using Quasario.Common;
using Quasario.Common.Driver;

namespace avswitch
	{
		public class AudioOutputConnection
			{
	#region Enums/Constants
				/// <summary>
				/// Bounds of the level scale; the setters below do not clamp values to them.
				/// </summary>
				public const int LEVEL_VALUE_MAX = 100;
				public const int LEVEL_VALUE_MIN = 0;
	#endregion

	#region Constants
				private const int DEFAULT_INPUT_ID = 0;                        // This is the physical number on the switch for the input on this output port
				private const int DEFAULT_VOLUME_LEVEL = 70;						
				private const int DEFAULT_TREBLE_LEVEL = 60;
				private const int DEFAULT_BASS_LEVEL = 65;
				/// <summary>
				/// 50 is the midpoint of the 0 to 100 scale, so the balance starts centred.
				/// </summary>
				private const int DEFAULT_BALANCE_VALUE = 50;
				private const bool DEFAULT_LOUDNESS_SETTING = false;
				private const bool DEFAULT_MUTE_SETTING = false;						

	#endregion

				#region Members

				// Connection side members
				private int m_CurrentInputId;
				private int m_CurrentVolumeLevel;
				private int m_CurrentTrebleLevel;
				private int m_CurrentBassLevel;
				private int m_CurrentBalanceValue;
				private bool m_CurrentLoudnessState;
				private bool m_CurrentMuteState;
				/// <summary>
				/// Stays null until a connection is passed to the constructor or set through the
				/// property.
				/// </summary>
				private DriverConnection _connection;

	#endregion

	#region Constructor

				public AudioOutputConnection()
					{
						m_CurrentInputId = DEFAULT_INPUT_ID;
						m_CurrentVolumeLevel = DEFAULT_VOLUME_LEVEL;
						m_CurrentTrebleLevel = DEFAULT_TREBLE_LEVEL;
						m_CurrentBassLevel = DEFAULT_BASS_LEVEL;
						m_CurrentBalanceValue = DEFAULT_BALANCE_VALUE;
						m_CurrentLoudnessState = DEFAULT_LOUDNESS_SETTING;
						m_CurrentMuteState = DEFAULT_MUTE_SETTING;
						_connection = null;
					}

				/// <summary>
				/// Chains to the parameterless constructor so every default is set before the
				/// connection is attached.
				/// </summary>
				public AudioOutputConnection(DriverConnection connection) : this()
				{
					_connection = connection;
				}
	#endregion

	#region Properties

				public int CurrentInputID
					{
						get { return( m_CurrentInputId ); }
						set { m_CurrentInputId = value; }
					}

				public int CurrentVolumeLevel
					{
						get { return( m_CurrentVolumeLevel ); }
						// Stored unchecked, so values outside LEVEL_VALUE_MIN to LEVEL_VALUE_MAX
						// pass through.
						set { m_CurrentVolumeLevel = value; }
					}

				public int CurrentTrebleLevel
					{
						get { return( m_CurrentTrebleLevel ); }
						set { m_CurrentTrebleLevel = value; }
					}

				public int CurrentBassLevel
					{
						get { return( m_CurrentBassLevel ); }
						set { m_CurrentBassLevel = value; }
					}

				public int CurrentBalanceValue
					{
						get { return( m_CurrentBalanceValue ); }
						set { m_CurrentBalanceValue = value; }
					}

				public bool CurrentLoudnessState
					{
						get { return( m_CurrentLoudnessState ); }
						set { m_CurrentLoudnessState = value; }
					}

				public bool CurrentMuteState
					{
						get { return( m_CurrentMuteState ); }
						set { m_CurrentMuteState = value; }
					}

				public DriverConnection DriverConnection
				{
					get { return _connection; }
					set { _connection = value; }
				}

				public string OutputName
				{
					get { return DriverConnection==null? null : DriverConnection.Name; }
				}

				public int AudioBinding
				{
					// -1 marks an output with no connection bound, since no connection means no ID
					// to report.
					get { return DriverConnection==null? -1 : DriverConnection.ID; }
				}

	#endregion

		}		// End of class 'AudioOutputConnection'
	}		// End of Namespace 'avswitch'
