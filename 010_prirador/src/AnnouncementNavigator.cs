/*
 * Wraps one Device as an announcement navigator and converts it to and from a one-element XML
 * string. FromXml finds the device through the item manager using the id attribute. ToXml writes
 * id, room_id and an onscreen flag, so a device must be set before ToXml or ID is used.
 */
using System;
using System.Xml;
using Quasario.Client;
using Quasario.Designer.Interfaces;

namespace prirador
{
	/// <summary>
	/// Summary description for AnnouncementNavigator.
	/// </summary>
	public class AnnouncementNavigator
	{
		private Device m_device;

		public AnnouncementNavigator()
		{
			m_device = null;		
		}

		public AnnouncementNavigator(Device device)
		{
			m_device = device;
		}

		public string Name
		{
			get
			{
				if (m_device == null)
					return null;

				return m_device.Name;
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public Device Device
		{
			get
			{
				return m_device;
			}
		}

		public int ID
		{
			get
			{
				return m_device.ID;
			}
		}

		public void FromXml(XmlNode node)
		{
			int id				= Convert.ToInt32(node.Attributes["id"].Value);
			m_device			= C4System.Instance.ItemManager.DeviceFromID(id);
		}

		public string ToXml()
		{
			XmlDocument xmlDoc			= new XmlDocument();

			XmlElement xmlNavigator		= xmlDoc.CreateElement("navigator");
			xmlDoc.AppendChild(xmlNavigator);
			xmlNavigator.SetAttribute("id", m_device.ID.ToString());
			xmlNavigator.SetAttribute("room_id", m_device.Room.ID.ToString());

			bool bOnScreen = false;
			// onscreen is True only when the driver is a controller that supports video, and
			// bool.ToString writes True or False.
			if (this.m_device.Driver.IsController)
				if (((IController) this.m_device.Driver).SupportsVideo)
					bOnScreen = true;

			xmlNavigator.SetAttribute("onscreen", bOnScreen.ToString());

			return xmlDoc.OuterXml; 
		}
	}
}
