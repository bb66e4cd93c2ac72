using System.Drawing;

namespace thermostatV2.cyvetro.Properties
{
    /// <summary>
    /// The images of the cyvetro forms, embedded beside this class.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap ScheduleEntryBack
        {
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("thermostatV2.cyvetro.Properties.Resources.ScheduleEntryBack.png")); }
        }
    }
}
