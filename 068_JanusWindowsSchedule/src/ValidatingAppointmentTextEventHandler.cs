namespace Janus.Windows.Schedule
{
    /// <summary>
    /// Represents the method that will handle the <see cref="Schedule.ValidatingAppointmentText"/> event.
    /// </summary>
    public delegate void ValidatingAppointmentTextEventHandler(object sender, ValidatingAppointmentTextEventArgs e);
}
