/*
 * Parses a director info XML string into a device type, taken from the first name element anywhere
 * in the document, and a uuid taken from the first uuid element. Null or empty input, or missing
 * elements, leave empty strings. Malformed XML makes CreateDocument throw.
 */
using System.Xml;
using Quasario;
using Quasario.Client;

namespace Quasario.Client
{
	/// <summary>
	/// Summary description for DirectorInfo.
	/// </summary>
	public class DirectorInfo
	{
		public string DeviceType
		{
			get { return m_deviceType; }
		}

		public string Uuid
		{
			get { return m_uuid; }
		}

		#region Member attributes

		private string m_deviceType = "";
		private string m_uuid = "";

		#endregion Member attributes

		#region Constructors
		public DirectorInfo(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				XmlNode info_name = doc.SelectSingleNode("//name");
				if (info_name != null)
				{
					m_deviceType = info_name.InnerText;
				}

				XmlNode uuid = doc.SelectSingleNode("//uuid");
				if (uuid != null)
				{
					m_uuid = uuid.InnerText;
				}
			}
		}
		#endregion Constructors
	}
}
