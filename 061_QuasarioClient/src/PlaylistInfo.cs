/*
 * Holds a playlist's ID, title and songs. It can be built empty, copied from an album, filled from
 * XML, or written back to XML. Song elements are read and written by SongInfo, so the playlist
 * format depends on that class's format.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace Quasario.Client
{
	/// <summary>
	/// Summary description for PlaylistInfo.
	/// </summary>
	public class PlaylistInfo
	{
        #region Member attributes

        /// <summary>
        /// -1 marks an unknown ID, matching what XmlConvert.ToInt32 returns for a missing or
        /// unparsable id element.
        /// </summary>
        public int ID = -1;
        public string Title = "";
        internal List<SongInfo> m_songs = new List<SongInfo>();

        #endregion Member attributes

        #region Constructors

        public PlaylistInfo()
		{
		}

        /// <summary>
        /// A new list is built, but the SongInfo objects themselves are shared with the album.
        /// </summary>
        public PlaylistInfo(AlbumInfo info)
        {
            ID = info.ID;
            Title = info.Title;
            foreach (SongInfo song in info.Songs)
            {
                m_songs.Add(song);
            }
        }

        #endregion Constructors

        #region Virtual routines

        public override string ToString()
		{
			return Title;
		}

		#endregion Virtual routines

		#region Attribute routines

        public List<SongInfo> Songs
        {
            get { return m_songs; }
        }

        #endregion Attribute routines

        #region Public routines

        /// <summary>
        /// Songs are appended to any already in the list; calling this twice on one instance yields
        /// each song twice.
        /// </summary>
        public void FromXml(XmlNode node)
		{
			ID = XmlConvert.ToInt32(node["id"]);
			Title = XmlConvert.ToText(node["title"]);
			XmlNodeList nodes = node.SelectNodes("songs/song");
			if (nodes != null)
			{
                SongInfo song;
				foreach (XmlNode n in nodes)
				{
					song = new SongInfo();
					song.FromXml(n);
					m_songs.Add(song);
				}
			}
        }

		public string ToXml()
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
			xmlTextWriter.WriteStartElement("playlist");
			xmlTextWriter.WriteElementString("id", ID.ToString());
			xmlTextWriter.WriteElementString("title", Title);
            // write songs only if we have any
            if (Songs.Count > 0)
            {
                xmlTextWriter.WriteStartElement("songs");
                foreach (SongInfo info in Songs)
                {
                    // Each song's XML, including its id, is inserted unescaped inside the songs
                    // element.
                    xmlTextWriter.WriteRaw(info.ToXml(true));
                }
                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
			xmlTextWriter.Close();
			return stringWriter.ToString();
		}

		#endregion Public routines
	}
}
