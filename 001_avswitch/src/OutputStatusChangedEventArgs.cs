/*
 * Carries one output's state as event data: the input it is bound to, plus its volume, treble,
 * bass, balance, loudness and mute settings. Values are set only by the constructors and read
 * through get-only properties, so a receiver sees a fixed snapshot.
 */
using System;

namespace avswitch
{
    public class OutputStatusChangedEventArgs  :  EventArgs
    {
        #region Public Methods

        public OutputStatusChangedEventArgs( int outputBinding, int inputConnection, int volumeLevel, int trebleLevel, int bassLevel, int balanceValue, bool loudness, bool mute )
        {
            _outputBinding = outputBinding;
            _inputConnection = inputConnection;
            _volumeLevel = volumeLevel;
            _trebleLevel = trebleLevel;
            _bassLevel = bassLevel;
            _balanceValue = balanceValue;
            _loudness = loudness;
            _mute = mute;
        }

        /// <summary>
        /// Passes -1 for volume, treble, bass and balance and false for loudness and mute, so only
        /// the binding and input are meaningful here. A false flag from this form cannot be told
        /// apart from an explicitly passed false.
        /// </summary>
        public OutputStatusChangedEventArgs( int outputIndex, int inputConnection ) : this( outputIndex, inputConnection, -1, -1, -1, -1, false, false )
        {
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the first constructor argument, which the short constructor receives as
        /// outputIndex.
        /// </summary>
        public int OutputBinding
        {
            get
            {
                return _outputBinding;
            }
        }

        public int InputConnection
        {
            get
            {
                return _inputConnection;
            }
        }
        public int VolumeLevel
        {
            get
            {
                return _volumeLevel;
            }
        }

        public int TrebleLevel
        {
            get
            {
                return _trebleLevel;
            }
        }

        public int BassLevel
        {
            get
            {
                return _bassLevel;
            }
        }

        /// <summary>
        /// As with the other levels, -1 appears when the short constructor was used.
        /// </summary>
        public int BalanceValue
        {
            get
            {
                return _balanceValue;
            }
        }

        public bool  Loudness
        {
            get
            {
                return _loudness;
            }
        }

        public bool  Mute
        {
            get
            {
                return _mute;
            }
        }
        #endregion

        #region Private Member Variables

        /// <summary>
        /// Each field is assigned only in the full constructor, so its value never changes after
        /// construction.
        /// </summary>
        int _outputBinding;
        int _inputConnection;
        int _volumeLevel;
        int _trebleLevel;
        int _bassLevel;
        int _balanceValue;
        bool _loudness;
        bool _mute;

        #endregion

    }
}
