namespace Janus.Windows.Schedule
{
    /// <summary>
    /// Specifies the visibility of the Vertical scroll bar.
    /// </summary>
    public enum VerticalScrollBar
    {
        /// <summary>
        /// Automatic is the first member, so it is the default value of an unset VerticalScrollBar
        /// field.
        /// </summary>
        Automatic,
        Always,
        Never,
    }
}
