using System.Windows.Forms;

namespace zalrilio
{
    /// <summary>
    /// ListViewItem that represents a timer object
    /// </summary>
    public class TimerListViewItem : ListViewItem
    {
        #region Data Members

        /// <summary>
        /// The Timer object
        /// </summary>
        private Timer m_timer;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="timer"></param>
        public TimerListViewItem(Timer timer)
        {
            this.Timer = timer;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Access to the Timer object
        /// </summary>
        public Timer Timer
        {
            get
            {
                // The list item text wins over the stored name, so an in-place label edit is
                // copied onto the Timer on every read. The Name of the returned object can
                // therefore change just by reading this property.
                m_timer.Name = this.Text;
                return m_timer;
            }
            set
            {
                // Text is set before the field, so a null value throws on value.Name and leaves
                // the previous timer in place.
                this.Text = value.Name;
                m_timer = value;
            }
        }

        #endregion
    }
}
