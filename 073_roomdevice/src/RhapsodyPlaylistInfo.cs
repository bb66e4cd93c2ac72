using System;
using System.IO;
using System.Xml;

using Quasario.Client;

namespace roomdevice
{
	/// <summary>
	/// One of the user's Rhapsody playlists, read from a Playlist element of the driver's reply
	/// and shown by its name.
	/// </summary>
	public class RhapsodyPlaylistInfo : MediaInfo
	{
		public String Name = "";

		public RhapsodyPlaylistInfo()
		{
		}

		public override string ToString()
		{
			return this.Name;
		}

		public override void FromXml(XmlNode node)
		{
			this.ID = Quasario.Client.XmlConvert.ToInt32(node["id"]);
			this.Name = Quasario.Client.XmlConvert.ToText(node["name"]);
		}

		public override string ToXml(bool all)
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(sw);
			w.WriteStartElement("Playlist");
			w.WriteElementString("id", this.ID.ToString());
			w.WriteElementString("name", this.Name);
			w.WriteEndElement();
			w.Close();
			return sw.ToString();
		}

		public override string ImagePath
		{
			get
			{
				// Playlists have no image.
				return null;
			}
		}
	}
}
