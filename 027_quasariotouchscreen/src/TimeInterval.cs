namespace quasario_touchscreen
{
    /// <summary>
    /// Summary description for TimeInterval.
    /// </summary>
    public class TimeInterval
    {
        /// <summary>
        /// Pairs a display label with a length in seconds. ToString returns the label, so list
        /// controls show it while Interval supplies the value.
        /// </summary>
        private string m_IntervalString;
        private string m_IntervalSeconds;

        /// <summary>
        /// seconds
        /// </summary>
        public string Interval
        {
            get
            {
                return m_IntervalSeconds;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TimeInterval(string IntervalString, string seconds)
        {
            m_IntervalString = IntervalString;
            m_IntervalSeconds = seconds;
        }

        /// <summary>
        /// Return the time interval
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return m_IntervalString;
        }
    }
}
