/*
 * Describes a receiver device to the designer host and keeps a cache of its per-output audio
 * state. The Driver constructor registers the fixed commands, conditionals, events and
 * connections. EnsureInputsLoaded runs lazily once the host knows the device's outputs and inputs:
 * it builds one OutputConnectionInfo per audio output, adds per-output change events, then adds
 * one input-change event per output and input pair. XML arriving from the device, either pushed
 * through OnDataFromDriver or returned by GetOutputProperties, updates the power state and is
 * passed to subscribers through the change events. The UI getters build host controls that receive
 * this driver.
 */
namespace receiver
{
    using System;
    using System.Windows.Forms;
    using System.Xml;
    using System.Collections;
    using System.Timers;
    using Quasario.Designer.Interfaces;
    using Quasario.Common;
    using Quasario.Common.Driver;

    /// <summary>
    /// Per-output record pairing an audio and a video connection with the last known tone, volume,
    /// mute and loudness settings. A new instance has no bound connection, -1 as both selected
    /// input indexes, and the default levels below.
    /// </summary>
    public class OutputConnectionInfo
    {
        /// <summary>
        /// The range constants are public for callers; the setters in this class store any value as
        /// given and do not clamp to 0..100.
        /// </summary>
        public const int LEVEL_VALUE_MAX = 100;
        public const int LEVEL_VALUE_MIN = 0;

        /// <summary>
        /// -1 marks an output whose current audio or video input selection is not yet known.
        /// </summary>
        private const int DEFAULT_CONNECTION_INDEX = -1;
        private const int DEFAULT_VOLUME_LEVEL = 70;
        private const int DEFAULT_TREBLE_LEVEL = 60;
        private const int DEFAULT_BASS_LEVEL = 65;
        private const int DEFAULT_BALANCE_VALUE = 50;
        private const bool DEFAULT_LOUDNESS_SETTING = false;
        private const bool DEFAULT_MUTE_SETTING = false;

        /// <summary>
        /// Index of the audio input currently selected for this output, or -1 until a caller sets
        /// it.
        /// </summary>
        private int m_CurrentConnection;
        private int m_CurrentVideoConnection;		
        private int m_CurrentVolumeLevel;
        private int m_CurrentTrebleLevel;
        private int m_CurrentBassLevel;
        private int m_CurrentBalanceValue;
        private bool m_CurrentLoudnessState;
        private bool m_CurrentMuteState;
        /// <summary>
        /// Connections this output is bound to. Either may stay null, and OutputName, AudioBinding
        /// and VideoBinding handle the null case.
        /// </summary>
        private DriverConnection m_AudioConnection;
        private DriverConnection m_VideoConnection;

        /// <summary>
        /// Fills every field with its default. Volume 70, treble 60, bass 65 and balance 50 all lie
        /// inside the 0..100 range, with balance at the midpoint.
        /// </summary>
        public OutputConnectionInfo()
        {
            m_CurrentConnection = DEFAULT_CONNECTION_INDEX;
            m_CurrentVideoConnection = DEFAULT_CONNECTION_INDEX;
            m_CurrentVolumeLevel = DEFAULT_VOLUME_LEVEL;
            m_CurrentTrebleLevel = DEFAULT_TREBLE_LEVEL;
            m_CurrentBassLevel = DEFAULT_BASS_LEVEL;
            m_CurrentBalanceValue = DEFAULT_BALANCE_VALUE;
            m_CurrentLoudnessState = DEFAULT_LOUDNESS_SETTING;
            m_CurrentMuteState = DEFAULT_MUTE_SETTING;
            m_AudioConnection = null;
            m_VideoConnection = null;
        }

        public int CurrentConnectionIndex
        {
            get
            {
                return m_CurrentConnection;
            }
            set
            {
                m_CurrentConnection = value;
            }
        }

        public int CurrentVideoConnectionIndex
        {
            get
            {
                return m_CurrentVideoConnection;
            }
            set
            {
                m_CurrentVideoConnection = value;
            }
        }

        /// <summary>
        /// Plain storage with no range check, so writing 150 here reads back as 150.
        /// </summary>
        public int CurrentVolumeLevel
        {
            get
            {
                return m_CurrentVolumeLevel;
            }
            set
            {
                m_CurrentVolumeLevel = value;
            }
        }

        public int CurrentTrebleLevel
        {
            get
            {
                return m_CurrentTrebleLevel;
            }
            set
            {
                m_CurrentTrebleLevel = value;
            }
        }

        public int CurrentBassLevel
        {
            get
            {
                return m_CurrentBassLevel;
            }
            set
            {
                m_CurrentBassLevel = value;
            }
        }

        public int CurrentBalanceValue
        {
            get
            {
                return m_CurrentBalanceValue;
            }
            set
            {
                m_CurrentBalanceValue = value;
            }
        }

        public bool CurrentLoudnessState
        {
            get
            {
                return m_CurrentLoudnessState;
            }
            set
            {
                m_CurrentLoudnessState = value;
            }
        }

        public bool CurrentMuteState
        {
            get
            {
                return m_CurrentMuteState;
            }
            set
            {
                m_CurrentMuteState = value;
            }
        }

        public DriverConnection AudioConnection
        {
            get
            {
                return m_AudioConnection;
            }
            set
            {
                m_AudioConnection = value;
            }
        }

        public DriverConnection VideoConnection
        {
            get
            {
                return m_VideoConnection;
            }
            set
            {
                m_VideoConnection = value;
            }
        }

        #region Accessors

        /// <summary>
        /// Prefers the audio connection's name and falls back to the video connection's name. It
        /// returns null when neither connection is bound, for example on an output slot that
        /// EnsureInputsLoaded created past the end of the provider list.
        /// </summary>
        public string OutputName
        {
            get
            {
                if ( AudioConnection != null )
                    return AudioConnection.Name;
                else if ( VideoConnection != null )
                    return VideoConnection.Name;

                return null;
            }
        }

        /// <summary>
        /// Yields the bound audio connection's ID, or -1 when none is bound; -1 is the same value
        /// as Driver.INVALID_BINDING_ID.
        /// </summary>
        public int AudioBinding
        {
            get
            {
                if ( AudioConnection != null )
                    return AudioConnection.ID;

                return -1;
            }
        }

        public int VideoBinding
        {
            get
            {
                if (VideoConnection != null)
                    return VideoConnection.ID;

                return -1;
            }
        }

        #endregion

        /// <summary>
        /// Returns the same value as OutputName, so it can be null for an unbound output; lists
        /// that show this object through ToString need to allow for that.
        /// </summary>
        public override string ToString()
        {
            return this.OutputName;
        }
    }

    /// <summary>
    /// Receiver proxy for the designer. It holds the registered command, conditional, event and
    /// connection catalog, the lazily built per-output cache, the named input list and the power
    /// flag, and it raises change events when device data arrives.
    /// </summary>
    public class Driver : ProxyBase
    {
        /// <summary>
        /// Sentinel for "no binding", matching the -1 returned by OutputConnectionInfo.AudioBinding
        /// and VideoBinding.
        /// </summary>
        public const int INVALID_BINDING_ID = -1;

        /// <summary>
        /// Raised only through PowerState and the Set*Output methods below. Each of those checks
        /// the delegate for null before invoking it, so having no subscribers is allowed.
        /// </summary>
        public event EventHandlerPowerChanged PowerChanged;
        public event EventHandlerInputOutputChanged InputOutputChanged;
        public event EventHandlerVolumeOutputChanged VolumeOutputChanged;
        public event EventHandlerSurroundOutputChanged SurroundOutputChanged;

        private bool m_on = false;
        /// <summary>
        /// Inputs keyed by connection name, so they enumerate in name order. Only the first
        /// connection seen under a given name is kept.
        /// </summary>
        private SortedList m_inputs;
        /// <summary>
        /// Set to true after the first pass through the input section of EnsureInputsLoaded, even
        /// when nothing was added.
        /// </summary>
        private bool m_InputsLoaded = false;
        /// <summary>
        /// Null until EnsureInputsLoaded runs; that null is the only signal that the output cache
        /// still needs to be built.
        /// </summary>
        public OutputConnectionInfo[] OutputInfoArray;
        private int m_OutputCount;

        /// <summary>
        /// Fills the catalog the designer presents. Enum casts supply the numeric IDs, the enum
        /// names supply the keys, and in the descriptions NAME, INTEGER and LOGIC are placeholders
        /// for the device name, a number and a comparison.
        /// </summary>
        public Driver()
            : base("12", "Receiver", "receiver")
        {
            m_inputs = new SortedList();
            m_inputs.Clear();

            // The volume, bass, treble and balance groups each follow the same pattern: one
            // set-to-value command, start/stop pairs for continuous up and down, and single-step
            // pulse commands.
            this.Commands.Add(new DriverCommand((int)Command.SET_VOLUME_LEVEL, Command.SET_VOLUME_LEVEL.ToString(), "Set the volume to INTEGER on the NAME", true));
            this.Commands.Add(new DriverCommand((int)Command.START_VOL_UP, Command.START_VOL_UP.ToString(), "Start the volume up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STOP_VOL_UP, Command.STOP_VOL_UP.ToString(), "Stop the volume up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.START_VOL_DOWN, Command.START_VOL_DOWN.ToString(), "Start the volume down on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STOP_VOL_DOWN, Command.STOP_VOL_DOWN.ToString(), "Stop the volume down on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_VOL_UP, Command.PULSE_VOL_UP.ToString(), "Pulse the volume up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_VOL_DOWN, Command.PULSE_VOL_DOWN.ToString(), "Pulse the volume down on the NAME"));

            this.Commands.Add(new DriverCommand((int)Command.SET_BASS_LEVEL, Command.SET_BASS_LEVEL.ToString(), "Set bass to INTEGER on the NAME", true));
            this.Commands.Add(new DriverCommand((int)Command.START_BASS_UP, Command.START_BASS_UP.ToString(), "Start the bass up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STOP_BASS_UP, Command.STOP_BASS_UP.ToString(), "Stop the bass up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.START_BASS_DOWN, Command.START_BASS_DOWN.ToString(), "Start the bass down on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STOP_BASS_DOWN, Command.STOP_BASS_DOWN.ToString(), "Stop the bass down on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_BASS_UP, Command.PULSE_BASS_UP.ToString(), "Pulse the bass up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_BASS_DOWN, Command.PULSE_BASS_DOWN.ToString(), "Pulse the bass down on the NAME"));

            this.Commands.Add(new DriverCommand((int)Command.SET_TREBLE_LEVEL, Command.SET_TREBLE_LEVEL.ToString(), "Set treble to INTEGER on the NAME", true));
            this.Commands.Add(new DriverCommand((int)Command.START_TREBLE_UP, Command.START_TREBLE_UP.ToString(), "Start the treble up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STOP_TREBLE_UP, Command.STOP_TREBLE_UP.ToString(), "Stop the treble up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.START_TREBLE_DOWN, Command.START_TREBLE_DOWN.ToString(), "Start the treble down on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STOP_TREBLE_DOWN, Command.STOP_TREBLE_DOWN.ToString(), "Stop the treble down on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_TREBLE_UP, Command.PULSE_TREBLE_UP.ToString(), "Pulse the treble up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_TREBLE_DOWN, Command.PULSE_TREBLE_DOWN.ToString(), "Pulse the treble down on the NAME"));

            this.Commands.Add(new DriverCommand((int)Command.SET_BALANCE, Command.SET_BALANCE.ToString(), "Set balance to INTEGER on the NAME", true));
            this.Commands.Add(new DriverCommand((int)Command.START_BALANCE_UP, Command.START_BALANCE_UP.ToString(), "Start the balance up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STOP_BALANCE_UP, Command.STOP_BALANCE_UP.ToString(), "Stop the balance up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.START_BALANCE_DOWN, Command.START_BALANCE_DOWN.ToString(), "Start the balance down on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STOP_BALANCE_DOWN, Command.STOP_BALANCE_DOWN.ToString(), "Stop the balance down on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_BALANCE_UP, Command.PULSE_BALANCE_UP.ToString(), "Pulse the balance up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_BALANCE_DOWN, Command.PULSE_BALANCE_DOWN.ToString(), "Pulse the balance down on the NAME"));

            this.Commands.Add(new DriverCommand((int)Command.LOUDNESS_ON, Command.LOUDNESS_ON.ToString(), "Set loudness ON on the NAME", true));
            this.Commands.Add(new DriverCommand((int)Command.LOUDNESS_OFF, Command.LOUDNESS_OFF.ToString(), "Set loudness OFF on the NAME", true));
            this.Commands.Add(new DriverCommand((int)Command.LOUDNESS_TOGGLE, Command.LOUDNESS_TOGGLE.ToString(), "Toggle loudness on the NAME"));
			
            this.Commands.Add(new DriverCommand((int)Command.ON, Command.ON.ToString(), "Turn On the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.OFF, Command.OFF.ToString(), "Turn Off the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.SET_INPUT, Command.SET_INPUT.ToString(), "Set Input to INTEGER on the NAME", true));
            this.Commands.Add(new DriverCommand((int)Command.INPUT_TOGGLE, Command.INPUT_TOGGLE.ToString(), "Pulse the NAME input"));
            this.Commands.Add(new DriverCommand((int)Command.SET_SURROUND_MODE, Command.SET_SURROUND_MODE.ToString(), "Set surround sound mode to INTEGER on the NAME", true));
            this.Commands.Add(new DriverCommand((int)Command.PULSE_SUR_UP, Command.PULSE_SUR_UP.ToString(), "Pulse the surround sound mode up on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.MUTE_ON, Command.MUTE_ON.ToString(), "Push the Mute On on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.MUTE_OFF, Command.MUTE_OFF.ToString(), "Push the Mute Off on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.MUTE_TOGGLE, Command.MUTE_TOGGLE.ToString(), "Push the Mute Toggle on the NAME"));

            this.Commands.Add(new DriverCommand((int)Command.NUMBER_0, Command.NUMBER_0.ToString(), "Enter '0' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_1, Command.NUMBER_1.ToString(), "Enter '1' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_2, Command.NUMBER_2.ToString(), "Enter '2' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_3, Command.NUMBER_3.ToString(), "Enter '3' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_4, Command.NUMBER_4.ToString(), "Enter '4' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_5, Command.NUMBER_5.ToString(), "Enter '5' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_6, Command.NUMBER_6.ToString(), "Enter '6' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_7, Command.NUMBER_7.ToString(), "Enter '7' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_8, Command.NUMBER_8.ToString(), "Enter '8' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.NUMBER_9, Command.NUMBER_9.ToString(), "Enter '9' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.DASH, Command.DASH.ToString(), "Enter '-' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.STAR, Command.STAR.ToString(), "Enter '*' on the NAME"));
            this.Commands.Add(new DriverCommand((int)Command.POUND, Command.POUND.ToString(), "Enter '#' on the NAME"));

            // The level conditionals take a LOGIC comparison against an integer. Input and
            // surround are compared to an exact INTEGER, and loudness and mute are tested against
            // an INTEGER value.
            this.Conditionals.Add(new DriverConditional((int)Conditional.IS_ON, Conditional.IS_ON.ToString(), "the NAME is On"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.IS_OFF, Conditional.IS_OFF.ToString(), "the NAME is Off"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.CURRENT_INPUT, Conditional.CURRENT_INPUT.ToString(), "the current input on NAME is INTEGER"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.CURRENT_OUTPUT_VOLUME_LEVEL, Conditional.CURRENT_OUTPUT_VOLUME_LEVEL.ToString(), "the current output volume on NAME is LOGIC INTEGER"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.CURRENT_SURROUND_MODE, Conditional.CURRENT_SURROUND_MODE.ToString(), "the current surround on NAME is INTEGER"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.CURRENT_BASS_LEVEL, Conditional.CURRENT_BASS_LEVEL.ToString(), "the current bass on NAME is LOGIC INTEGER"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.CURRENT_TREBLE_LEVEL, Conditional.CURRENT_TREBLE_LEVEL.ToString(), "the current treble on NAME is LOGIC INTEGER"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.CURRENT_BALANCE, Conditional.CURRENT_BALANCE.ToString(), "the current balance on NAME is LOGIC INTEGER"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.IS_LOUDNESS, Conditional.IS_LOUDNESS.ToString(), "the current loudness is INTEGER on the NAME"));
            this.Conditionals.Add(new DriverConditional((int)Conditional.IS_MUTE, Conditional.IS_MUTE.ToString(), "the current mute is INTEGER on the NAME"));

            // Only the power events are fixed here. The volume, mute, surround and input-change
            // events depend on the actual outputs and inputs, so EnsureInputsLoaded adds them
            // later.
            this.Events.Add(new DriverEvent((int)Event.ON, "On", "When NAME turns On"));
            this.Events.Add(new DriverEvent((int)Event.OFF, "Off", "When NAME turns Off"));

            // Four connections are declared: the main audio/video connection and three
            // input-selection connections for video-only, audio-only and audio volume routing.
            this.Connections.Add(new DriverConnection((int)ConnectionId.AUDIO_INPUT, "Receiver", (int)ConnectionType.AUDIO_VIDEO, true, "RECEIVER"));
            this.Connections.Add(new DriverConnection((int)ConnectionId.VIDEO_INPUT_SELECTION, "Video Only Input Selection", (int)ConnectionType.INPUT_SELECTION, false, "VIDEO_SELECTION"));
            this.Connections.Add(new DriverConnection((int)ConnectionId.AUDIO_INPUT_SELECTION, "Audio Only Input Selection", (int)ConnectionType.INPUT_SELECTION, false, "AUDIO_SELECTION"));
            this.Connections.Add(new DriverConnection((int)ConnectionId.VOLUME_OUTPUT, "Audio Only Volume", (int)ConnectionType.INPUT_SELECTION, false, "AUDIO_VOLUME"));
            // Leaves the output cache unbuilt, so the first EnsureInputsLoaded call builds it from
            // the outputs known at that time.
            this.OutputInfoArray = null;
        }

        /// <summary>
        /// Idempotent lazy setup with two independent parts. The output cache is built while
        /// OutputInfoArray is null, and the input list is built while m_InputsLoaded is false. Call
        /// it before reading OutputInfoArray or calling GetOutputName, because both assume the
        /// array exists.
        /// </summary>
        public void EnsureInputsLoaded()
        {
            if (OutputInfoArray == null)
            {
                // Sorting by connection ID keeps array slot order stable across runs regardless of
                // the order the base returns outputs in.
                ArrayList audioProviders = base.GetOutputs(ConnectionType.AUDIO);
                audioProviders.Sort(new DriverConnectionIDComparer());
                // The slot count comes from the audio_provider_count capability, not from the
                // number of providers found. With a count of 3 and 2 providers, slot 2 is created
                // but left without a connection.
                this.m_OutputCount = this.AudioOutputCount;
                this.OutputInfoArray = new OutputConnectionInfo[this.OutputCount];

                for (int dwIndex = 0; dwIndex < this.OutputCount; dwIndex++)
                {
                    OutputInfoArray[dwIndex] = new OutputConnectionInfo();

                    // Slots past the end of the provider list keep their defaults and get no
                    // per-output events.
                    if (dwIndex < audioProviders.Count)
                    {
                        OutputInfoArray[dwIndex].AudioConnection = audioProviders[dwIndex] as DriverConnection;

                        int eventId;
                        // For an audio connection with ID 2003, uniqueNumber is 3, which gives
                        // volume event 603, mute event 1103 and surround event 503.
                        int uniqueNumber = OutputInfoArray[dwIndex].AudioConnection.ID % 1000;

                        eventId = 600 + uniqueNumber;
                        // The Contains check stops a second registration of the same ID when two
                        // outputs share an ID modulo 1000.
                        if (Events.Contains(eventId) == false)
                            Events.Add(new DriverEvent(eventId,
                                "VOLUME_LEVEL_CHANGED",
                                "When volume level changes on " + OutputInfoArray[dwIndex].AudioConnection.ToString()));

                        eventId = 1100 + uniqueNumber;
                        if (Events.Contains(eventId) == false)
                            Events.Add(new DriverEvent(eventId,
                                "MUTE_CHANGED",
                                "When mute state changes on " + OutputInfoArray[dwIndex].AudioConnection.ToString()));

                        eventId = 500 + uniqueNumber;
                        if (Events.Contains(eventId) == false)
                            Events.Add(new DriverEvent(eventId,
                                "SURROUND_MODE_CHANGED",
                                "When surround mode changes on " + OutputInfoArray[dwIndex].AudioConnection.ToString()));
                    }
                }
            }

            // This part runs once even if the capability is false, because the flag is set
            // afterwards either way. A capability that turns true later does not cause a reload.
            if (!m_InputsLoaded)
            {
                // Named inputs and input-change events exist only for devices that report discrete
                // input selection.
                if (CanDiscreteInputSelect)
                {
                    ArrayList audioProviders = base.GetInputs(ConnectionType.AUDIO);
                    // Audio and video inputs go into one list, so a video input whose name matches
                    // an audio input is skipped by the name check below.
                    audioProviders.AddRange(base.GetInputs(ConnectionType.VIDEO));

                    foreach (DriverConnection inputConnection in audioProviders)
                    {
                        // Events are added only when an input name is first seen, so a duplicate
                        // name adds neither an entry nor events.
                        if (!m_inputs.ContainsKey(inputConnection.Name))
			            {
        			        m_inputs[inputConnection.Name] = inputConnection;

					        // Relies on OutputInfoArray from the first part. Slots without an
					        // audio connection get no input-change event.
					        foreach (OutputConnectionInfo connectionInfo in OutputInfoArray)
					        {
						        if (connectionInfo.AudioConnection != null)
						        {
							        // use id modulo 1000 so that new connections use same baseline as regular receiver connections
                                    // eventid = (1500 + ((output id) * 100) + (input id))
							        int outputID = connectionInfo.AudioConnection.ID % 1000;
                                    int inputID = inputConnection.ID % 1000;
                                    // Output ID 2003 and input ID 1012 give 3 and 12, so the event
                                    // ID is 1500 + 300 + 12 = 1812.
                                    int eventID = 1500 + (outputID * 100) + inputID;
							        Events.Add(new DriverEvent(eventID, "Input Changed",
								        "When input on " + connectionInfo.AudioConnection + " changes to " + inputConnection.Name));
						        }
					   	    }
				        }
                    }
                }
				// Set here, outside the capability check, so later calls skip input loading
				// entirely.
				m_InputsLoaded = true;
            }
		}

        #region accessors
        /// <summary>
        /// Reads the count from the capability on every access. A missing capability counts as 0,
        /// and a value that is not a number makes Convert.ToInt32 throw a FormatException.
        /// </summary>
        public int AudioOutputCount
        {
            get
            {
                string sNum = (string)base.GetCapability("audio_provider_count");
                return ((sNum == null) ? (0) : (Convert.ToInt32(sNum)));
            }
        }

        /// <summary>
        /// Returns an empty string for an index at or past OutputCount. Otherwise it returns the
        /// slot's OutputName, which is null for a slot without a bound connection.
        /// </summary>
        public string GetOutputName(int OutputIndex)
        {
            if (OutputIndex >= OutputCount)
                return "";

            return OutputInfoArray[OutputIndex].OutputName;
        }

        /// <summary>
        /// Cached copy of AudioOutputCount taken when the output cache was built. Writing it does
        /// not resize OutputInfoArray.
        /// </summary>
        public int OutputCount
        {
            get
            {
                return m_OutputCount;
            }
            set
            {
                m_OutputCount = value;
            }
        }

        /// <summary>
        /// True as soon as any named input was recorded by EnsureInputsLoaded, so it stays false
        /// until that method has run on a device with discrete input selection.
        /// </summary>
        public bool HasMultipleInputs
        {
            get
            {
                return (m_inputs.Count > 0 ? true : false);
            }
        }

        /// <summary>
        /// Exposes the live list itself, so changes made by callers affect this driver's state.
        /// </summary>
        public SortedList Inputs
        {
            get
            {
                return m_inputs;
            }
        }

        /// <summary>
        /// Setting the value raises PowerChanged only when it differs from the current state, so
        /// repeated reports of the same state notify nobody.
        /// </summary>
        public bool PowerState
        {
            get
            {
                return m_on;
            }
            set
            {
                if (value != m_on)
                {
                    m_on = value;
                    if (PowerChanged != null)
                        PowerChanged();
                }
            }
        }

        /// <summary>
        /// Negative input or output values are dropped without notice. Valid pairs are passed
        /// straight to subscribers without being checked against the known inputs or outputs.
        /// </summary>
        public void SetInputOutput(int input, int output)
        {
            if (input >= 0 && output >= 0)
            {
                if (InputOutputChanged != null)
                    InputOutputChanged(input, output);
            }
        }

        /// <summary>
        /// Same filter as SetInputOutput. The volume is forwarded as given and not checked against
        /// the 0..100 range constants.
        /// </summary>
        public void SetVolumeOutput(int volume, int output)
        {
            if (volume >= 0 && output >= 0)
            {
                if (VolumeOutputChanged != null)
                    VolumeOutputChanged(volume , output );
            }
        }

        /// <summary>
        /// Forwards a non-negative surround mode with its output to subscribers, and drops the pair
        /// if either value is negative.
        /// </summary>
        public void SetSurroundOutput(int surround, int output)
        {
            if (surround >= 0 && output >= 0)
            {
                if (SurroundOutputChanged != null)
                    SurroundOutputChanged(surround, output);
            }
        }
        /// <summary>
        /// Queries the device for the output's current state and applies the reply: power through
        /// PowerState, and input through SetInputOutput for this output. A negative output sends
        /// nothing. Unlike OnDataFromDriver, there is no catch here, so malformed XML or an
        /// unparsable power value throws to the caller.
        /// </summary>
        public void GetOutputProperties(int output)
        {
            if (output >= 0)
            {
                // First just call to hardware to get current properties
                DriverCommand command = new DriverCommand("GET_PROPERTIES");
                command.AddStaticParameter("OUTPUT", "VT_INT", output.ToString());
                string reply = this.DataToDriverEx(command.Data);

                // An empty or missing reply is treated as "no properties available", and the
                // cached state is left untouched.
                if (!string.IsNullOrEmpty(reply))
                {
                    // Take a look at the reply and update our object properties so that stuff like Programmer 
                    // Reset works, unless we're using an older firmware that can't tell us properties
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, the parser does not fetch external DTDs or entities named
                    // in the reply.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(reply);

                    // The // path matches the first powerstate element anywhere in the reply.
                    // Boolean.Parse accepts true or false in any letter case and throws on other
                    // text.
                    XmlNode powerNode = xmlDoc.SelectSingleNode("//powerstate");
                    if (powerNode != null)
                        PowerState = Boolean.Parse(powerNode.InnerText);

                    // A missing input element leaves the subscribers unnotified. A non-numeric
                    // value makes Convert.ToInt32 throw.
                    XmlNode inputNode = xmlDoc.SelectSingleNode("//input");
                    if ( inputNode != null )
                        SetInputOutput(Convert.ToInt32( inputNode.InnerText), output);
                }
            }
        }
        #endregion

        #region capabilities
        /// <summary>
        /// Every capability flag below follows the same rule: false when the capability is absent,
        /// otherwise the parsed value. Boolean.Parse throws a FormatException if the stored text is
        /// not true or false.
        /// </summary>
        public bool CanDiscreteVol
        {
            get
            {
                return (HasCapability("has_discrete_volume_control") &&
                    Boolean.Parse(base.GetCapability("has_discrete_volume_control"))) ;
            }
        }

        public bool CanUpDown
        {
            get
            {
                return (HasCapability("has_up_down_volume_control") &&
                    Boolean.Parse(base.GetCapability("has_up_down_volume_control"))) ;
            }
        }

        public bool CanDiscreteInputSelect
        {
            get
            {
                return (HasCapability("has_discrete_input_select") &&
                    Boolean.Parse(base.GetCapability("has_discrete_input_select"))) ;
            }
        }

        public bool CanToadInputSelect
        {
            get
            {
                return (HasCapability("has_toad_input_select") &&
                    Boolean.Parse(base.GetCapability("has_toad_input_select"))) ;
            }
        }

        public bool CanDiscreteBassControl
        {
            get
            {
                return (HasCapability("has_discrete_bass_control") &&
                    Boolean.Parse(base.GetCapability("has_discrete_bass_control"))) ;
            }
        }

        public bool CanUpDownBassControl
        {
            get
            {
                return (HasCapability("has_up_down_bass_control") &&
                    Boolean.Parse(base.GetCapability("has_up_down_bass_control"))) ;
            }
        }

        public bool CanDiscreteTrebleControl
        {
            get
            {
                return (HasCapability("has_discrete_treble_control") &&
                    Boolean.Parse(base.GetCapability("has_discrete_treble_control"))) ;
            }
        }

        public bool CanUpDownTrebleControl
        {
            get
            {
                return (HasCapability("has_up_down_treble_control") &&
                    Boolean.Parse(base.GetCapability("has_up_down_treble_control"))) ;
            }
        }


        public bool CanDiscreteBalanceControl
        {
            get
            {
                return (HasCapability("has_discrete_balance_control") &&
                    Boolean.Parse(base.GetCapability("has_discrete_balance_control"))) ;
            }
        }

        public bool CanUpDownBalanceControl
        {
            get
            {
                return (HasCapability("has_up_down_balance_control") &&
                    Boolean.Parse(base.GetCapability("has_up_down_balance_control"))) ;
            }
        }

        public bool CanDiscreteLoudnessControl
        {
            get
            {
                return (HasCapability("has_discrete_loudness_control") &&
                    Boolean.Parse(base.GetCapability("has_discrete_loudness_control"))) ;
            }
        }

        public bool CanToggleLoudnessControl
        {
            get
            {
                return (HasCapability("has_toggle_loudness_control") &&
                    Boolean.Parse(base.GetCapability("has_toggle_loudness_control"))) ;
            }
        }

        public bool CanDiscreteMuteControl
        {
            get
            {
                return (HasCapability("has_discrete_mute_control") &&
                    Boolean.Parse(base.GetCapability("has_discrete_mute_control"))) ;
            }
        }

        public bool CanToggleMuteControl
        {
            get
            {
                return (HasCapability("has_toggle_mute_control") &&
                    Boolean.Parse(base.GetCapability("has_toggle_mute_control"))) ;
            }
        }

        public bool CanDiscreteSurroundSelect
        {
            get
            {
                return (HasCapability("has_discrete_surround_mode_select") &&
                    Boolean.Parse(base.GetCapability("has_discrete_surround_mode_select"))) ;
            }
        }

        public bool CanToadSurroundSelect
        {
            get
            {
                return (HasCapability("has_toad_surround_mode_select") &&
                    Boolean.Parse(base.GetCapability("has_toad_surround_mode_select"))) ;
            }
        }
        #endregion

        /// <summary>
        /// Handles unsolicited XML from the device. Each recognized element is applied in a fixed
        /// order: power, then input, volume and surround change notifications.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            // Any parse or conversion failure is swallowed, and the elements after the failing one
            // are not applied. Changes already made stay in place, so a bad volume value still
            // leaves an earlier power update applied.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);

                // Pushed messages carry no output number, so every input, volume and surround
                // change from here is reported against output 1.
                int dwOutput = 1;

                // InnerXml is used here, while GetOutputProperties uses InnerText. For an element
                // that holds plain text, both give the same string.
                XmlNode powerNode = xmlDoc.SelectSingleNode("//powerstate");
                if (powerNode != null)
                    PowerState = Boolean.Parse(powerNode.InnerXml);

                // The value is read from an input child of input_changed; an input_changed element
                // without that child is ignored.
                XmlNode inputNode = xmlDoc.SelectSingleNode("//input_changed");
                if (inputNode != null)
                {
                    XmlNode gotInputVal = inputNode.SelectSingleNode("input");
                    if (gotInputVal != null)
                        SetInputOutput(Convert.ToInt32(gotInputVal.InnerXml), dwOutput);
                }

                XmlNode volNode = xmlDoc.SelectSingleNode("//volume_changed");
                if ( volNode != null )
                {
                    XmlNode gotVolumeVal = volNode.SelectSingleNode("volume");
                    if ( gotVolumeVal != null )
                        SetVolumeOutput(Convert.ToInt32( gotVolumeVal.InnerXml ), dwOutput );
                }

                XmlNode surroundNode = xmlDoc.SelectSingleNode("//surround_changed");
                if (surroundNode != null)
                {
                    XmlNode gotSurroundVal = surroundNode.SelectSingleNode("surround");
                    if (gotSurroundVal != null)
                        SetSurroundOutput(Convert.ToInt32(gotSurroundVal.InnerXml), dwOutput);
                }
            }
            catch (Exception)
            {
            }
        }

        #region UI
        /// <summary>
        /// Each UI getter creates a new control bound to this driver on every access, so callers
        /// get separate instances and must keep the ones they use.
        /// </summary>
        public override System.Windows.Forms.Control ControlControl
        {
            get
            {
                return new ControlControl(this);
            }
        }

        public override System.Windows.Forms.Control IconControl
        {
            get
            {
                return new IconControl(this);
            }
        }

        public override System.Windows.Forms.Control CommandsControl
        {
            get
            {
                return new CommandsControl(this);
            }
        }

        public override System.Windows.Forms.Control ConditionalsControl
        {
            get
            {
                // The same control class serves both conditionals and loops, and the CodeItemType
                // argument selects which one it shows.
                return new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Conditional);
            }
        }

        public override System.Windows.Forms.Control LoopsControl
        {
            get
            {
                return new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Loop);
            }
        }

        public override System.Windows.Forms.Control EventsControl
        {
            get
            {
                return new EventsControl(this);
            }
        }

        #endregion
    }
}
