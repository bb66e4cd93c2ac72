/*
 * Pairs a button's display name with the events it raises when pressed and released. All three
 * values are fixed at construction. ToString returns the name, so the object can appear directly
 * in a list and in the event descriptions that Driver builds.
 */
using System.Windows.Forms;

namespace quasario_touchscreen_c57
{
    public class ButtonSelectionInfo
    {
        private string m_ButtonName;
        private Event m_PressEvent;
        private Event m_ReleaseEvent;

        public ButtonSelectionInfo(string Name, Event InPressEvent, Event InReleaseEvent)
        {
            m_ButtonName = Name;
            m_PressEvent = InPressEvent;
            m_ReleaseEvent = InReleaseEvent;
        }
        public string Name { get { return m_ButtonName; } }
        public Event PressEvent { get { return m_PressEvent; } }
        public Event ReleaseEvent { get { return m_ReleaseEvent; } }
        
        public override string ToString()
        {
            return Name;
        }
    }
}
