/*
 * Holds one chosen media item and turns it to and from a small XML string kept in Variable. The
 * internal constructor writes a media element with type, id, name, image and metadata children,
 * and FromXml reads those same element names back, so the two must stay in step. The image is
 * loaded only when first asked for.
 */
using System.Drawing;
using System.IO;
using System.Xml;
using Quasario.Designer.Controls;
using Quasario.Client;
using System;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// Contains all of the information on a media choice
	/// </summary>
	public class MediaInfo
	{
		public int MediaID;
		public string MediaType;
		public string Name;
		public string MetaData;
		private Image m_image;
		public string Variable;
		private string m_path = "";

		internal MediaInfo(int id, string type, string name, string path, string metaData)
		{
			MediaID = id;
			MediaType = type;
			Name = name;
			MetaData = metaData;
			// A null path becomes empty, so the Image getter's length check skips loading.
			m_path = (path == null) ? "" : path;

			StringWriter sw = new StringWriter();
			XmlTextWriter xw = new XmlTextWriter(sw);
			xw.WriteStartElement("media");
			xw.WriteElementString("type", type);
			xw.WriteElementString("id", id.ToString());
			xw.WriteElementString("name", name);
			xw.WriteElementString("image", path);
			xw.WriteElementString("metadata", metaData);
			xw.WriteEndElement();
			xw.Close();

			Variable = sw.ToString();
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public MediaInfo()
		{
		}

		/// <summary>
		/// String representation of the MediaInfo
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Recreates the variable information from the passed in xml.
		/// </summary>
		/// <param name="xml"></param>
		public void FromXml(String xml)
		{
			try
			{
				// Variable keeps the raw input even if the parsing below fails.
				Variable = xml;

				XmlDocument xmlDoc = Quasario.Client.XmlConvert.CreateDocument(xml);
				if (xmlDoc != null)
				{
					XmlNode root = xmlDoc["media"];
					// Each child element is optional; a missing one leaves that field's current
					// value.
					if(root["id"] != null)
					{
						MediaID = Convert.ToInt32(root["id"].InnerText);
					}
					if(root["type"] != null)
					{
						MediaType = root["type"].InnerText;
					}
					if(root["name"] != null)
					{
						Name = root["name"].InnerText;
					}
					if(root["image"] != null)
					{
						m_path = root["image"].InnerText;
					}
					if(root["metadata"] != null)
					{
						MetaData = root["metadata"].InnerText;
					}
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Gets the Image for this media
		/// </summary>
		public Image Image
		{
			get 
			{
				// The loaded image is cached; a null result is retried next time. For
				// "images/a.png" the call gets "images" and "a.png".
				if (m_image == null && m_path.Length > 0)
				{
                    m_image = C4System.Instance.FileManager.LoadImageOnController(Path.GetDirectoryName(m_path), Path.GetFileName(m_path));
				}
				return m_image;
			}
		}
	}
}
