using System.Windows.Forms;
using Crestron;

namespace ipod
{
    /*******************************************************************
     * A list box that reports its scrolling to the UI framework
     *******************************************************************/
    public class IPortListBox : ListBox, IScrollExposed
    {
        private ScrollEventHandlerExpanded sea;

        public IPortListBox() : base()
        {
        }

        protected override void WndProc(ref Message m)
        {
            // Let the list box handle the message first, so subscribers are raised only after the
            // default scroll processing has run.
            base.WndProc(ref m);

            if ((m.Msg == HostUtility.WM_HSCROLL) || (m.Msg == HostUtility.WM_VSCROLL))
            {
                // With no subscribers, skip building the event arguments.
                if (sea != null)
                {
                    // Both horizontal and vertical messages go through this one event; the
                    // arguments are built from the raw message.
                    sea(this, ScrollUtility.GetNewScrollEventArgsExpanded(m));
                }
            }
        }
        
        /// <summary>
        /// This event is raised anytime the control receives a horizontal
        /// or vertical scroll message.
        /// The Quasario UI framework requires this event to program properly.
        /// </summary>
        public event ScrollEventHandlerExpanded ScrollExpanded
        {
            // Synchronized accessors lock on this instance, so concurrent add and remove calls
            // cannot lose a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.sea += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.sea -= value;
            }
        }

        /// <summary>
        /// The Quasario UI framework can set or retrieve this property at any
        /// time.  It is used to determine the horizontal scrollbar position
        /// of the scrollable control.
        /// </summary>
        public double ScrollBarPercentOfMaxHorizontal
        {
            get
            {
                    // Reading Handle creates the window handle if it does not exist yet, so this
                    // can run before the control is shown.
                    return ScrollUtility.GetScrollBarPercentOfMaxHorizontal(this.Handle);
            }
            set
            {
                    ScrollUtility.SetScrollBarPercentOfMaxHorizontal(this.Handle, value);
            }
        }

        /// <summary>
        /// The Quasario UI framework can set or retrieve this property at any
        /// time.  It is used to determine the vertical scrollbar position
        /// of the scrollable control.
        /// </summary>
        public double ScrollBarPercentOfMaxVertical
        {
            get
            {
                return ScrollUtility.GetScrollBarPercentOfMaxVertical(this.Handle);
            }
            set
            {
                ScrollUtility.SetScrollBarPercentOfMaxVertical(this.Handle, value);
            }
        }
    }
}
