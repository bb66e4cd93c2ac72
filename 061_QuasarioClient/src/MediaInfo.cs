/*
 * Defines the base shape of a media item: an ID that starts at -1, a location, and abstract XML
 * read, XML write and image-path members. RhapsodyStationInfo implements it for a station whose
 * identity is its station id alone, so equality and hashing ignore the display name.
 */
namespace Quasario.Client
{
	using Quasario.Client.Media;
	
	using System;
	using System.Xml;
	using System.Xml.XPath;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Reflection;	
	using System.Windows.Forms;

	using log4net;	
	
	using TagLib;

	public abstract class MediaInfo 		
	{
		public int ID = -1;
		public string Location = "";

		protected MediaInfo()
		{
		}
				
		public abstract void FromXml(XmlNode node);
		public abstract string ToXml(bool all);
		public abstract string ImagePath { get; }
	}

	/// <summary>
	/// Represents a Rhapsody station, identified by its station id and shown by its name.
	/// </summary>
	public class RhapsodyStationInfo : MediaInfo
	{
		public String StationId = "";
		public String Name = "";

		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		public RhapsodyStationInfo()
		{
		}

		public override int GetHashCode()
		{
			// A null StationId hashes like an empty one, so hashing never throws.
			string s = StationId ?? "";
			return s.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			RhapsodyStationInfo r = obj as RhapsodyStationInfo;
			// Two stations with the same id are equal even when their names differ.
			return (r != null && r.StationId == this.StationId);
		}

		public override string ToString()
		{
			return this.Name;
		}

		public override void FromXml(XmlNode node)
		{
			this.StationId = XmlConvert.ToText(node["stationid"]);
			this.Name = XmlConvert.ToText(node["name"]);
		}

		public override string ToXml(bool all)
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter w = new XmlTextWriter(sw);
			w.WriteElementString("stationid", this.StationId);
			w.WriteElementString("name", this.Name);
			w.Flush();
			w.Close();
			// The result is two sibling elements with no enclosing root, so callers must embed it
			// inside an element of their own.
			return sw.ToString();
		}

		public override string ImagePath
		{
			get
			{					
				// Stations have no image, so callers get null.
				return null;
			}
		}
	}
}
