/*
 * Defines templates for new system items, read from XML with XmlSerializer. ItemData carries a
 * name and the paths to a small and a large image as attributes. ItemFolder is the root "items"
 * element and nests templates, including other folders. The four empty subclasses add no data:
 * their type alone tells DesignView.AddItem which level of the hierarchy the new item belongs to.
 */
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;

using Quasario.Designer.Controls;

namespace Quasario.Designer.Design
{
	/// <summary>
	/// Summary description for ItemData.
	/// </summary>
	public class ItemData
	{
		string				m_name;
		/// <summary>
		/// Both image fields hold paths as strings, not loaded images.
		/// </summary>
		string				m_smallImagePath;
		string				m_largeImagePath;

		public ItemData()
		{
		}

		[XmlAttribute("name")]
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		[XmlAttribute("smallImage")]
		public string SmallImage
		{
			get { return m_smallImagePath; }
			set { m_smallImagePath = value; }
		}

		[XmlAttribute("largeImage")]
		public string LargeImage
		{
			get { return m_largeImagePath; }
			set { m_largeImagePath = value; }
		}
	}

	[XmlRoot("items")]
	public class ItemFolder : ItemData
	{
		ArrayList				m_children = new ArrayList();

		public ItemFolder()
		{
		}

		/// <summary>
		/// Each child element's name picks the class it is read into, so &lt;floor name="F1"/&gt;
		/// becomes a FloorData; XmlSerializer fills this get-only list in place.
		/// </summary>
		[XmlElement("proxy", typeof(ProxyData))]
		[XmlElement("device", typeof(DeviceData))]
		[XmlElement("building", typeof(BuildingData))]
		[XmlElement("room", typeof(RoomData))]
		[XmlElement("folder", typeof(ItemFolder))]
		[XmlElement("floor", typeof(FloorData))]
		[XmlElement("site", typeof(SiteData))]
		public ArrayList Children { get { return m_children; } }
	}

	public class SiteData : ItemData
	{
		public SiteData()
		{
		}
	}

	public class BuildingData : ItemData
	{
		public BuildingData()
		{
		}
	}

	public class FloorData : ItemData
	{
		public FloorData()
		{
		}
	}

	public class RoomData : ItemData
	{
		public RoomData()
		{
		}
	}
}
