namespace Janus.Windows.Schedule
{
    /// <summary>
    /// Specifies the visual style.
    /// </summary>
    public enum VisualStyle
    {
        /// <summary>
        /// Default is the first member and the value of an unset VisualStyle field.
        /// </summary>
        Default,
        Standard,
        Office2003
    }
}
