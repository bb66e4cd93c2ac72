/*
 * Represents a designer item tied to a driver configuration. Of its own members, only ConfigFile
 * is serialized, as the configFile attribute. Setting it looks up the matching ConfigInfo and,
 * when one is found, copies that info's name and image paths onto the item.
 */
namespace Quasario.Designer.Design
{
	using Quasario.Client;

	public class DeviceData : ItemData
	{
		[System.Xml.Serialization.XmlIgnore()] private ConfigInfo m_configInfo;
		[System.Xml.Serialization.XmlIgnore()] private string m_configFile;
		
		[System.Xml.Serialization.XmlIgnore()]
		public Quasario.Client.ConfigInfo ConfigInfo
		{
			get { return m_configInfo; }
			set { m_configInfo = value ; }
		}

		[System.Xml.Serialization.XmlAttribute("configFile")]
		public string ConfigFile
		{
			// Reading this with no resolved info returns the file name that was last set.
			get { return ConfigInfo != null ? ConfigInfo.Path : m_configFile; }
			set 
			{ 
				m_configFile = value;
				// A null lookup result leaves Name, LargeImage and SmallImage as they were.
				// ConfigFile then reads back the stored string instead of a resolved Path.
				m_configInfo = C4System.Instance.ConfigDataManager.GetConfigInfoByName(value);
				if (m_configInfo != null)
				{
					this.Name = ConfigInfo.Name;
					this.LargeImage = ConfigInfo.LargeImagePath;
					this.SmallImage = ConfigInfo.SmallImagePath;
				}  
			}
		}

		public DeviceData()
		{
		}

		private static readonly log4net.ILog log =
			log4net.LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
	}
}
