namespace receiver
{
    /// <summary>
    /// In the order the driver adds them, from 0; a command's value is its ID.
    /// </summary>
    internal enum Command
    {
        /// <summary>
        /// Values are positions, seven per level control (set, start and stop up, start and stop
        /// down, two pulses). So SET_BASS_LEVEL is 7, SET_TREBLE_LEVEL 14 and SET_BALANCE 21.
        /// Inserting or moving a member renumbers every one after it.
        /// </summary>
        SET_VOLUME_LEVEL, START_VOL_UP, STOP_VOL_UP, START_VOL_DOWN, STOP_VOL_DOWN, PULSE_VOL_UP, PULSE_VOL_DOWN,
        SET_BASS_LEVEL, START_BASS_UP, STOP_BASS_UP, START_BASS_DOWN, STOP_BASS_DOWN, PULSE_BASS_UP, PULSE_BASS_DOWN,
        SET_TREBLE_LEVEL, START_TREBLE_UP, STOP_TREBLE_UP, START_TREBLE_DOWN, STOP_TREBLE_DOWN, PULSE_TREBLE_UP, PULSE_TREBLE_DOWN,
        SET_BALANCE, START_BALANCE_UP, STOP_BALANCE_UP, START_BALANCE_DOWN, STOP_BALANCE_DOWN, PULSE_BALANCE_UP, PULSE_BALANCE_DOWN,
        LOUDNESS_ON, LOUDNESS_OFF, LOUDNESS_TOGGLE,
        /// <summary>
        /// ON is 31 and MUTE_TOGGLE is 39.
        /// </summary>
        ON, OFF, SET_INPUT, INPUT_TOGGLE, SET_SURROUND_MODE, PULSE_SUR_UP, MUTE_ON, MUTE_OFF, MUTE_TOGGLE,
        NUMBER_0, NUMBER_1, NUMBER_2, NUMBER_3, NUMBER_4, NUMBER_5, NUMBER_6, NUMBER_7, NUMBER_8, NUMBER_9,
        DASH, STAR, POUND,
    }

    internal enum Conditional
    {
        IS_ON, IS_OFF, CURRENT_INPUT, CURRENT_OUTPUT_VOLUME_LEVEL, CURRENT_SURROUND_MODE,
        CURRENT_BASS_LEVEL, CURRENT_TREBLE_LEVEL, CURRENT_BALANCE, IS_LOUDNESS, IS_MUTE,
    }

    internal enum Event
    {
        /// <summary>
        /// These start from 1, unlike Command and Conditional.
        /// </summary>
        ON = 1,
        OFF = 2,
    }

    internal enum ConnectionId
    {
        AUDIO_INPUT = 5001,
        VIDEO_INPUT_SELECTION = 7000,
        AUDIO_INPUT_SELECTION = 7001,
        VOLUME_OUTPUT = 7002,
    }

    public delegate void EventHandlerPowerChanged();
    /// <summary>The input is the ID of the input connection; outputs count from 1.</summary>
    public delegate void EventHandlerInputOutputChanged(int input, int output);
    public delegate void EventHandlerVolumeOutputChanged(int volume, int output);
    public delegate void EventHandlerSurroundOutputChanged(int surround, int output);
}
