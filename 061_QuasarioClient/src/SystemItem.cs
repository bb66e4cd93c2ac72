/*
 * Base types for the items of the project tree, each carrying an id, name, image paths, a parent
 * and a child list, loaded from item XML. Images are loaded lazily through the file manager and
 * cached on first access. Static helpers build the "itemdata" XML for new items and append the raw
 * contents of a driver's config data file after it. SystemRoot is the project root, which adds
 * location fields, push and SSL flags and project information, and holds its children as a
 * SiteList.
 */
namespace Quasario.Client
{	
	using System;
	using System.Xml;
	using System.Drawing;	
	using System.IO;	

	// Defines all the various types of items that can occur in the systemItemList
	public abstract class SystemItem
	{		
		//
		// Data
		//		
		internal string m_name;
		/// <summary>
		/// Image paths come from the item's "itemdata" node; they stay null when that node is
		/// absent.
		/// </summary>
		internal string m_largeImagePath;
		internal string m_smallImagePath;
		/// <summary>
		/// Caches filled on first access to LargeImage and SmallImage.
		/// </summary>
		internal System.Drawing.Image m_largeImage;
		internal System.Drawing.Image m_smallImage;

		protected SystemItem m_parent = null;
		internal SystemItemList m_children = null;
		/// <summary>
		/// Stays -1 until FromXml or SetID assigns an id.
		/// </summary>
		private int m_id = -1;


		//
		// Construction
		//		
		protected SystemItem()
		{
		}


		//
		// SystemItem protected methods
		//				
		internal virtual void FromXml(XmlNode node)
		{
			// the id is in the main node
			m_id = XmlConvert.ToInt32(node["id"]);
			m_name = XmlConvert.ToText(node["name"]);
			XmlNode itemDataNode = node["itemdata"];
			if (itemDataNode != null)
			{
				m_largeImagePath = XmlConvert.ToText(itemDataNode["large_image"]);
				m_smallImagePath = XmlConvert.ToText(itemDataNode["small_image"]);
			}
		}

		/// <summary>
		/// Only ROOM_DEVICE items get driver data, taken from the "roomdevice" config. The result
		/// is an "itemdata" element optionally followed by the config file's raw text, so it is an
		/// XML fragment with sibling nodes rather than one element.
		/// </summary>
		internal static string GetItemXml(ItemType type, string name, 
										  string largeImage, string smallImage,
										  string appID)
		{
			ConfigInfo driver = null;
			// if we are adding a room device, pull in the configdata
			if (type == ItemType.ROOM_DEVICE)
			{
				driver = C4System.Instance.ConfigDataManager.GetConfigInfoByName("roomdevice");
			}			

			StringWriter sw = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(sw);			
			// write out the driver data
			w.WriteStartElement("itemdata");			
			w.WriteElementString("large_image", largeImage);
			w.WriteElementString("small_image", smallImage);

			if (driver != null)
			{
				// Only the file name is stored, so a path of "drivers\roomdevice.c4i" is written
				// as "roomdevice.c4i".
				w.WriteElementString("config_data_file", Path.GetFileName(driver.Path));
			}
			
			w.WriteElementString("tag", appID);			
			w.WriteEndElement();			

			if (driver != null)
			{
				driver = C4System.Instance.ConfigDataManager.GetConfigInfoByName("roomdevice");
				// The config file is read in full; a missing or unreadable file throws out of this
				// method.
				StreamReader reader = new StreamReader(driver.Path);
				String configData = reader.ReadToEnd();
				reader.Close();
				if (configData != null)
					w.WriteRaw(configData);
			}
			
			w.Close();

			return sw.ToString();
		}

		/// <summary>
		/// Returns null when the driver's config file does not exist; otherwise the same fragment
		/// layout as GetItemXml, using the driver's own image paths.
		/// </summary>
		internal static string GetDeviceXml(ConfigInfo info, string appID)
		{
			if (File.Exists(info.Path))
			{
				StringWriter sw = new StringWriter();
				XmlTextWriter w = new XmlTextWriter(sw);
			
				// write out the driver data
				w.WriteStartElement("itemdata");			
				w.WriteElementString("large_image", info.LargeImagePath);
				w.WriteElementString("small_image", info.SmallImagePath);
				w.WriteElementString("config_data_file", Path.GetFileName(info.Path));
				w.WriteElementString("tag", appID);			
				w.WriteEndElement();			
			
				// read the driver data file and write it out
				StreamReader reader = new StreamReader(info.Path);
				String configData = reader.ReadToEnd();
				reader.Close();
				// WriteRaw copies the file text unescaped, so its markup becomes sibling nodes
				// after "itemdata".
				w.WriteRaw(configData);
			
				w.Close();

				return sw.ToString();
			}
			return null;
		}


		//
		// Properties
		//
		public virtual string[] DeviceType
		{
			// The base class reports no device type; subclasses may override.
			get { return null; }
		}

		public int ID
		{
			get { return m_id; }
		}

		// Used to override the DataGridViewTextBoxCell when formatting the device value.
		public override string ToString()
		{
			return Name;
		}

		internal virtual void SetID(int id)
		{
			m_id = id;
		}

		internal void SetParent(SystemItem parent)
		{ 
			m_parent = parent;
		}

		public SystemItem Parent { get { return m_parent; } }

		public SystemItemList Children { get { return m_children; } }

		public string Name { get {return m_name;} }
		
		public string LargeImagePath { get { return m_largeImagePath; } }		

		/// <summary>
		/// Loaded on first read and cached; if LoadImage returns null, the load is tried again on
		/// the next read.
		/// </summary>
		public Image LargeImage
		{
			get 
			{ 
				if (m_largeImage == null)
				{
					m_largeImage = C4System.Instance.FileManager.LoadImage(m_largeImagePath);
				}				
				return m_largeImage; 
			}
		}
		
		public string SmallImagePath { get { return m_smallImagePath; } }
		
		public Image SmallImage
		{
			get 
			{
				if (m_smallImage == null)
				{
					m_smallImage = C4System.Instance.FileManager.LoadImage(m_smallImagePath);
				}				
				return m_smallImage; 
			}
		}
	}
	
	public abstract class LocationItem : SystemItem
	{																												
		protected LocationItem()
		{
		}	
	}									
	
	public class SystemRoot : LocationItem
	{		
		
		private bool m_PushSettings = false;
		private bool m_sslOnly = false;
		private string m_zip = "";
		private string m_latitude = "";
		private string m_longitude = "";
		private ProjectInfo m_projectInfo = new ProjectInfo();


		/// <summary>
		/// The root's children are always a SiteList, which the Sites property relies on.
		/// </summary>
		internal SystemRoot()
		{
			m_children = new SiteList();
		}

		/// <summary>
		/// The base reads id, name and image paths first. Without an "itemdata" node the location
		/// fields, flags and project information keep their current values.
		/// </summary>
		internal override void FromXml(XmlNode node)
		{
			base.FromXml (node);
			XmlNode itemDataNode = node["itemdata"];
			if (itemDataNode != null)
			{
				m_zip = XmlConvert.ToText(itemDataNode["zipcode"]);
				m_latitude = XmlConvert.ToText(itemDataNode["latitude"]);
				m_longitude = XmlConvert.ToText(itemDataNode["longitude"]);
				m_PushSettings = XmlConvert.ToBoolean(itemDataNode["push_settings"]);
				m_sslOnly = XmlConvert.ToBoolean(itemDataNode["sslonly"]);
				PopulateProjectInfo(itemDataNode);
			}			
			// An empty project name is replaced with "New Project".
			if (m_name.Length == 0)
			{
				m_name = "New Project";
			}
		}

		/// <summary>
		/// Writes an "item" element holding "itemdata"; the image paths come from the root
		/// registered on C4System.Instance, and project information is nested inside "itemdata",
		/// where PopulateProjectInfo looks for it.
		/// </summary>
		internal void ToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("item");			
			// write the icon node
			writer.WriteStartElement("itemdata");
			writer.WriteElementString("large_image", C4System.Instance.SystemRoot.LargeImagePath);
			writer.WriteElementString("small_image", C4System.Instance.SystemRoot.SmallImagePath);
			// write the location node
		
			writer.WriteElementString("zipcode", m_zip);
			writer.WriteElementString("latitude", m_latitude);
			writer.WriteElementString("longitude", m_longitude);
			// Booleans are written with bool.ToString, as "True" or "False".
			writer.WriteElementString("push_settings", m_PushSettings.ToString());
			writer.WriteElementString("sslonly", m_sslOnly.ToString());
			m_projectInfo.ToXml(writer);
			writer.WriteEndElement();
			writer.WriteEndElement();

		}


		public string ZipCode
		{
			get { return m_zip; }
			internal set { m_zip = value; }
		}
		
		public string Latitude 
		{
			get { return m_latitude; }
			internal set { m_latitude = value; }
		}
		public string Longitude 
		{
			get { return m_longitude; }
			internal set { m_longitude = value; }
		}
		
		public bool PushSettings 
		{ 
			get 
			{
				return m_PushSettings ; 
			} 
			internal set 
			{ 
				m_PushSettings = value; 
			} 
		} 
		
		public bool SslOnly 
		{ 
			get 
			{
				return m_sslOnly ; 
			} 
			internal set 
			{ 
				m_sslOnly = value; 
			} 
		} 

		public ProjectInfo ProjectInfo { get { return m_projectInfo; } }

		/// <summary>
		/// Looks only for a direct "project_info" child; when there is none the project information
		/// is reset to an empty set.
		/// </summary>
		public void PopulateProjectInfo(XmlNode node)
		{
			node = node.SelectSingleNode("project_info");
			if (node != null)
			{
				m_projectInfo = new ProjectInfo(node);
			}
			else
			{
				m_projectInfo = new ProjectInfo();
			}
		}

		/// <summary>
		/// A deep copy is stored so later edits by the caller do not change it, and the item
		/// manager is then asked to store the project properties.
		/// </summary>
		public void StoreProjectInfo(ProjectInfo projectInfo)
		{
			m_projectInfo = new ProjectInfo(projectInfo);
			C4System.Instance.ItemManager.StoreProjectProperties();
		}

		public SiteList Sites
		{
			get { return  m_children as SiteList; }
		}		

	}
}
