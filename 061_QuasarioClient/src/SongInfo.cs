/*
 * Holds one song's details as media info and converts them to and from XML. Equality and hashing
 * use only track, name, album title, artist and genre, so two songs with different IDs, types or
 * locations still compare equal. FromXml accepts either sequence or track_no for the track number.
 * ToXml writes name, artist, track_no, type and location, and the ID only when asked.
 */
using System;
using System.Xml;
using System.IO;
using Quasario;
using Quasario.Client;


namespace Quasario.Client
{
	/// <summary>
	/// Summary description for SongInfo.
	/// </summary>
	public class SongInfo: MediaInfo
	{
		#region Enums

		public enum AudioTypes
		{
			SONG = 0,
			RHAPSODY_SONG = 1
		}

		#endregion Enums
		
		#region Member attributes

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public AudioTypes Type = AudioTypes.SONG;
		public string Track = "";
		public string Name = "";
		public string AlbumTitle = "";
		public string Artist = "";
		public string Genre = "";
		
		#endregion
		#region Public overrides

		/// <summary>
		/// The hash of the joined fields is consistent with Equals. Different fields can still join
		/// to the same text, such as Track "1" with Name "23" against Track "12" with Name "3",
		/// which only shares a hash while Equals still tells them apart.
		/// </summary>
		public override int GetHashCode()
		{
			string s = Track + Name + AlbumTitle + Artist + Genre;
			return s.GetHashCode();
		}

		#endregion
		#region Constructors

		public SongInfo()
		{
		}

		/// <summary>
		/// Only the sequence and name come from the web service track; other fields stay empty.
		/// </summary>
		public SongInfo(global::Quasario.Client.MediaWebService.Track track)
		{
			Track = track.Sequence;
			Name = track.Name;
		}

		#endregion

		#region Public routines

		public override bool Equals(object obj)
		{
			SongInfo song = obj as SongInfo;
			if (song == null)
			{
				return false;
			}
			return Track == song.Track && Name == song.Name && AlbumTitle == song.AlbumTitle && Artist == song.Artist && Genre == song.Genre;
		}

		public override string ToString()
		{
			return Name;
		}
		/// <summary>
		/// The track number is supplied by the caller rather than read from the node, and the
		/// location is cleared.
		/// </summary>
		public void FromAMGXml(XmlNode node, int track)
		{
			Name = XmlConvert.ToText(node["title"]);
			Track = track.ToString();
			Location = "";
		}

		public override void FromXml(XmlNode node)
		{
			ID = XmlConvert.ToInt32(node["id"]);
			Name = XmlConvert.ToText(node["name"]);
			AlbumTitle = XmlConvert.ToText(node["title"]);
			Artist = XmlConvert.ToText(node["artist"]);
			Genre = XmlConvert.ToText(node["genre"]);
			Track = XmlConvert.ToText(node["sequence"]);
			// Enum.Parse accepts a member name or its number, so "SONG" or "0" gives SONG and "1"
			// gives RHAPSODY_SONG; other text throws ArgumentException, which is not caught.
			if (node["type"] != null)
				this.Type = (AudioTypes) Enum.Parse(typeof (AudioTypes), node["type"].InnerText);

			// when updating the playlist we use track_no instead of
			// sequence, check both to be safe
			if (Track.Length == 0)
			{
				// Missing elements read as empty strings through XmlConvert.ToText, which is what
				// makes this fallback test work.
				Track = XmlConvert.ToText(node["track_no"]);
			}

			if (node["location"] != null)
			{
				try
				{
					Location = node["location"].InnerText;
				}
				catch(Exception ex)
				{
					log.Error("Error un-encoding song location",ex);
				}
			}
			else
			{
				Location = "";
			}
		}

		/// <summary>
		/// Album title and genre are not written, so after a round trip through ToXml and FromXml
		/// those fields are empty. A location element is written even when empty.
		/// </summary>
		public override string ToXml(bool all)
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			xmlTextWriter.WriteStartElement("song");
			xmlTextWriter.WriteElementString("name", Name);
			xmlTextWriter.WriteElementString("artist", Artist);
			xmlTextWriter.WriteElementString("track_no", Track);
			xmlTextWriter.WriteElementString("type", Type.ToString());
			if (all)
			{
				xmlTextWriter.WriteElementString("id", ID.ToString());
			}

			if(Location.Length > 0)
			{
				try
				{
					xmlTextWriter.WriteElementString("location",Location);
				}
				catch(Exception ex)
				{
					log.Error("Error encoding song location",ex); 
				}
			}
			else
			{
				xmlTextWriter.WriteElementString("location",Location);
			}

			xmlTextWriter.WriteEndElement();
			xmlTextWriter.Close();

			return stringWriter.ToString();
		}

		public override string ImagePath
		{
			get { return null; }
		}

		#endregion
	}
}
