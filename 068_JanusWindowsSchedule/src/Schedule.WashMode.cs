namespace Janus.Windows.Schedule
{
    /// <summary>
    /// Specifies the wash mode.
    /// </summary>
    public enum WashMode
    {
        /// <summary>
        /// The system is responsible to paint the schedule.
        /// </summary>
        System,
        /// <summary>
        /// An specific wash color will be used to paint the schedule.
        /// </summary>
        UseWashColor,
    }
}
