/*
 * Keeps one named group of devices in a visible list and a hidden list, and sends their order to
 * the driver. SetDeviceOrder writes both lists into a devicedata XML document. It passes that
 * document as the DEVICE_DATA_XML parameter of the group's own set-order command, through the
 * owning Driver's DataToDriver.
 */
using System.Collections;
using System.Xml ;

using Quasario.Common.Driver;

namespace roomdevice
{
	class DeviceGroupList {
		private Driver m_Driver;
		private string m_Name;
		private string m_SetOrderCommand ;
		private bool m_IsLocked;
		private ArrayList m_VisibleList;
		private ArrayList m_HiddenList;

		public DeviceGroupList(Driver driver, string Name, string SetOrderCommand) {
			m_Driver = driver;
			m_Name = Name;
			m_SetOrderCommand = SetOrderCommand ;
			m_IsLocked = false;
			m_VisibleList = new ArrayList();
			m_HiddenList = new ArrayList();
		}

		public override string ToString() {
			return m_Name;
		}
		
		public bool IsLocked { get { return m_IsLocked; } set { m_IsLocked = value; } }
		public string SetOrderCommand { get { return m_SetOrderCommand; } }
		public bool HasVisibleItems { get { return m_VisibleList.Count>0 ; } }
		public bool HasHiddenItems { get { return m_HiddenList.Count > 0; } }
		public bool HasItems { get { return HasVisibleItems || HasHiddenItems ; } }

		public void SetDeviceOrder() {

			DriverCommand cmd = null ;
			cmd = new DriverCommand(SetOrderCommand);

			// build the list
			System.IO.StringWriter sw = new System.IO.StringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);

			writer.WriteStartElement("devicedata");

			// Numbering starts at 1 and runs on across both lists, so hidden devices come after
			// visible ones. For example, two visible devices and one hidden device get orders 1
			// and 2 with hidden 0, then order 3 with hidden 1. The foreach casts each element to
			// Device, so an element of any other type throws InvalidCastException.
			int order = 1 ;
			foreach( Quasario.Client.Device device in m_VisibleList ) {
				writer.WriteStartElement("device");
				writer.WriteElementString("deviceid", device.ID.ToString() );
				writer.WriteElementString("order", order.ToString() );
				writer.WriteElementString("hidden", "0");
				writer.WriteEndElement();
				order++;
			}
			foreach (Quasario.Client.Device device in m_HiddenList) {
				writer.WriteStartElement("device");
				writer.WriteElementString("deviceid", device.ID.ToString() );
				writer.WriteElementString("order", order.ToString() );
				writer.WriteElementString("hidden", "1");
				writer.WriteEndElement();
				order++;
			}

			writer.WriteEndElement() ;
			writer.Close() ;

			if( cmd != null )
			{
				// The text is read only after Close has flushed the writer, so the string holds
				// the complete devicedata document.
				cmd.AddStaticParameter("DEVICE_DATA_XML", "XML", sw.ToString() );
				m_Driver.DataToDriver( cmd.Data ) ;
		   }
		}
	}
}
