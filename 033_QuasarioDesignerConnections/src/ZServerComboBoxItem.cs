/*
 * Wraps a list of controller devices as one combo box entry. Its text is "None" when the list is
 * empty, "All ZigBee Servers" for several devices, or the single device's room and name.
 */
using System.Collections.Generic;
using Quasario.Client;

namespace Quasario.Designer.Connections
{
    class ZServerComboBoxItem
    {
        private List<Device> m_devices = new List<Device>();

        public ZServerComboBoxItem()
        {
        }

        public ZServerComboBoxItem(Device device)
        {
            m_devices.Add(device);
        }
        public ZServerComboBoxItem(List<Device> devices)
        {
            // Keeps the caller's list itself, not a copy, so later changes to that list show
            // through Devices.
            m_devices = devices;
        }

        public List<Device> Devices
        {
            get { return m_devices; }
        }

        public override string ToString()
        {
            if (m_devices.Count == 0)
            {
                return "None";
            }
            if (m_devices.Count > 1)
            {
                return "All ZigBee Servers";
            }
            else
            {
                return m_devices[0].Room.Name + "->" + m_devices[0].Name;
            }
        }



    }
}
