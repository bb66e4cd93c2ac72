/*
 * Device whose child items are kept as a DeviceList, exposed as Proxies.
 */
namespace Quasario.Client
{
    public class ProtocolDevice : Device
    {
		internal ProtocolDevice()
		{
			m_children = new DeviceList();
		}

		public DeviceList Proxies
		{
			get { return m_children as DeviceList; }
		}
    }
}
