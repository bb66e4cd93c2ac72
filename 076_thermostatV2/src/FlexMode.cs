/*
 * Splits a comma-separated list of mode names, such as "Off,Run", into an array, starts on the
 * first name, and accepts a new current mode only if it is one of the listed names.
 */
using System;

namespace thermostatV2
{
    //====================
    // parser for string in form "Off,Run"
    internal class FlexMode
    {
        //--------------------
        private string m_ModesString;
        /// <summary>
        /// The names in input order, e.g. "Off,Run" gives { "Off", "Run" }; names are not trimmed,
        /// so "Off, Run" gives " Run".
        /// </summary>
        private string[] m_ModeArray;
        private uint m_ModeCount;
        private string m_CurrentMode;

        //--------------------
        public FlexMode(string InModesString)
        {
            m_ModesString = InModesString;
            // A null input string throws here, because Split is called on it.
            m_ModeArray = m_ModesString.Split(',');
            m_ModeCount = (uint)m_ModeArray.GetLength(0);
            if (m_ModeCount > 0)
            {
                m_CurrentMode = m_ModeArray[0];
            }
            // Split of an empty string returns one empty element, so the count is forced to zero;
            // ModeArray still holds that single empty string and CurrentMode is "".
            if ((m_ModeCount == 1) && (m_ModeArray[0] == ""))
            {
                m_ModeCount = 0;
            }
        }

        //--------------------
        public UInt32 ModeCount
        {
            get
            {
                return m_ModeCount;
            }
        }

        //--------------------
        public string[] ModeArray
        {
            get
            {
                return m_ModeArray;
            }
        }

        //--------------------
        public string CurrentMode
        {
            get
            {
                return m_CurrentMode;
            }
            set
            {
                // Exact, case-sensitive match: with "Off,Run", setting "Run" takes effect, while
                // "run" or "Idle" is ignored and the previous mode stays.
                for (int LookIndex = 0; LookIndex < m_ModeArray.GetLength(0); LookIndex++)
                {
                    string TestMode = m_ModeArray[LookIndex];
                    if (TestMode == value)
                    {
                        m_CurrentMode = value;
                        break;
                    }
                }
            }
        }

    }
}
