/*
 * Builds a device record from controller XML, either from the attributes of a physicaldevice
 * element or from the param elements of a notification. It also derives a config-file name from
 * the device type string. DiscoveryManager caches these records keyed by the Address value.
 */
namespace Quasario.Client 
{
	using System.Xml;

	//! DiscoveredDevice
	/*! Class that holds information about a discovered device with the system */
	public class DiscoveredDevice
	{
		private string m_address;
		private string m_deviceType;
		private AddressType m_addressType;
		private string m_configFile;

		internal void FromXml(XmlNode node)
		{
			// Address holds the uuid attribute, while the separate IPAddress field holds the
			// address attribute.
			m_address = XmlConvert.ToText(node.Attributes["uuid"]);
			m_addressType = (AddressType)XmlConvert.ToInt32(node.Attributes["addresstype"]);
			m_deviceType = XmlConvert.ToText(node.Attributes["devicetype"]);
			IPAddress = XmlConvert.ToText(node.Attributes["address"]);
			
			// The lazy group takes the text between the prefix and the next colon, so "c4:abc:1"
			// gives "abc"; when nothing matches, Groups[1].Value is an empty string, so ConfigFile
			// becomes empty.
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(m_deviceType, "c4:(.+?):");

			// For the Jalberio target, this match replaces the c4 one.
			if (C4System.Instance.ApplicationTarget() == C4System.appTarget.appJALBERIO)
				m = System.Text.RegularExpressions.Regex.Match(m_deviceType, "jalberio:(.+?):");

			m_configFile = m.Groups[1].Value;
		}
		internal void FromXmlAttributes(XmlNode node)
		{
			// Each path starts with //, so it searches the whole document that node belongs to,
			// not only its children, and takes the first matching param.
			m_address = XmlConvert.ToText(node.SelectSingleNode("//param[@name='uuid']"));
			m_addressType = (AddressType)XmlConvert.ToInt32(node.SelectSingleNode("//param[@name='addresstype']"));
			m_deviceType = XmlConvert.ToText(node.SelectSingleNode("//param[@name='devicetype']"));
			IPAddress = XmlConvert.ToText(node.SelectSingleNode("//param[@name='address']"));

			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(m_deviceType, "c4:(.+?):");

			if (C4System.Instance.ApplicationTarget() == C4System.appTarget.appJALBERIO)
				m = System.Text.RegularExpressions.Regex.Match(m_deviceType, "jalberio:(.+?):");

			m_configFile = m.Groups[1].Value;
		}

		public string Address
		{
			get { return m_address;	}
		}
		public AddressType AddressType
		{
			get { return m_addressType;	}
		}
		public string DeviceType
		{
			get { return m_deviceType; }
		}
		public string ConfigFile
		{
			get { return m_configFile; }
		}
		internal string IPAddress = "";
	}
}
