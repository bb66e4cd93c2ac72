/*
 * A DeviceData that also holds child devices, serialized as repeated device elements.
 */
namespace Quasario.Designer.Design
{
	public class ProxyData : DeviceData
	{
		private System.Collections.ArrayList m_children = new System.Collections.ArrayList();

		[System.Xml.Serialization.XmlElement("device", typeof(DeviceData))]
		public System.Collections.ArrayList Devices
		{
			get { return m_children; }
		}

		public ProxyData() : base()
		{
		}
	}
}
