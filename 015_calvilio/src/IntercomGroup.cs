/*
 * Holds an intercom group's name, numeric ID and device list. The name and ID are fixed at
 * construction, while the device list can be replaced; ToString returns the name for list display.
 */
#region References

using System.Collections;

#endregion

namespace calvilio
{
	/// <summary>
	/// Summary description for IntercomGroup.
	/// </summary>
	public class IntercomGroup
	{
		private string  m_groupName;
        private int     m_groupId;
        private ArrayList m_devices;

        public IntercomGroup(
            string name,
            int id,
            ArrayList devices)
        {
            this.m_groupName = name;
            this.m_groupId = id;
            this.m_devices = devices;
        }

        public override string ToString()
        {
            return this.Text;
        }
        
        public string Text
        {
            get
            {
                return m_groupName;
            }
        }

        public int groupId
        {
            get
            {
                return m_groupId;
            }
        }

        /// <summary>
        /// The ArrayList is kept by reference, not copied, so changes the caller makes to it show
        /// through here.
        /// </summary>
        public ArrayList devices
        {
            get
            {
                return m_devices;
            }
            set
            {
                m_devices = value;
            }
        }
	}
}
