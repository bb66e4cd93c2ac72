using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using log4net;

namespace Quasario.Client
{
	/// <summary>
	/// An album, or a playlist when PlayList is set, with its songs. Filled from controller XML,
	/// from the media web service, or from the all music guide's XML. Its cover art is loaded
	/// lazily from the controller by image name.
	/// </summary>
	public class AlbumInfo : MediaInfo
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public string Title = "";
		public string Artist = "";
		public string Genre = "";
		public string Description = "";
		public string ReleaseDate = "";
		public bool PlayList = false;
		public ArrayList Songs = new ArrayList();

		internal Client.MediaWebService.Album WebServiceAlbum;

		private string m_imageName = "";
		private Image m_image = null;

		public AlbumInfo()
		{
		}

		public AlbumInfo(Client.MediaWebService.Album album)
		{
			WebServiceAlbum = album;
			Title = album.Title;
			Artist = album.Artist;
			Genre = album.Genre;
			if (!String.IsNullOrEmpty(album.CoverArt))
			{
				m_image = XmlConvert.ToImage(album.CoverArt);
			}
		}

		public override string ToString()
		{
			return Title;
		}

		/// <summary>
		/// Adds the review, release date and tracks of the album's details; the search's cover art
		/// is kept when there is one.
		/// </summary>
		internal void AddDetails(Client.MediaWebService.AlbumDetailsResult details)
		{
			if (details != null)
			{
				Description = details.Review;
				ReleaseDate = details.ReleaseDate;
				if (String.IsNullOrEmpty(Artist))
					Artist = details.Artist;
				if (details.Tracks != null)
				{
					Songs.Clear();
					foreach (Client.MediaWebService.Track track in details.Tracks)
					{
						SongInfo song = new SongInfo(track);
						song.Artist = Artist;
						song.AlbumTitle = Title;
						Songs.Add(song);
					}
				}
				if (m_image == null && !String.IsNullOrEmpty(details.CoverArt))
				{
					m_image = XmlConvert.ToImage(details.CoverArt);
				}
			}
		}

		/// <summary>
		/// Parses one album record of the TOC lookup (the all music guide's XML): title, artist,
		/// genre, year, the tracks in order and the cover image URL.
		/// </summary>
		public void FromAMGXml(XmlNode node)
		{
			try
			{
				Title = XmlConvert.ToText(node["title"]);
				Artist = XmlConvert.ToText(node["artist"]);
				Genre = XmlConvert.ToText(node["genre"]);
				ReleaseDate = XmlConvert.ToText(node["year"]);
				int track = 0;
				foreach (XmlNode trackNode in node.SelectNodes("./tracks/track"))
				{
					SongInfo song = new SongInfo();
					song.FromAMGXml(trackNode, ++track);
					song.Artist = Artist;
					song.AlbumTitle = Title;
					Songs.Add(song);
				}

				string imageURL = XmlConvert.ToText(node["imageURL"]);
				if (imageURL.Length > 0)
				{
					using (Stream imageStream = new WebClient().OpenRead(imageURL))
					using (Image loaded = Image.FromStream(imageStream))
					{
						Image = new Bitmap(loaded);
					}
				}
			}
			catch (Exception msgException)
			{
				log.Error(String.Format("Error parsing amg xml: {0}", node.OuterXml), msgException);
			}
		}

		public override void FromXml(XmlNode node)
		{
			ID = XmlConvert.ToInt32(node["id"]);
			Title = XmlConvert.ToText(node["title"]);
			Artist = XmlConvert.ToText(node["artist"]);
			Genre = XmlConvert.ToText(node["genre"]);
			Description = XmlConvert.ToText(node["description"]);
			ReleaseDate = XmlConvert.ToText(node["release_date"]);
			m_imageName = XmlConvert.ToText(node["img"]);
			m_image = XmlConvert.ToImage(node["cover_art"]);
			Location = XmlConvert.ToText(node["location"]);
			Songs.Clear();
			foreach (XmlNode songNode in node.SelectNodes("songs/song"))
			{
				SongInfo song = new SongInfo();
				song.FromXml(songNode);
				Songs.Add(song);
			}
		}

		/// <summary>
		/// A playlist is written as a playlist element. Location and image name are written only
		/// when all is true.
		/// </summary>
		public override string ToXml(bool all)
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

			xmlWriter.WriteStartElement(PlayList ? "playlist" : "album");
			xmlWriter.WriteElementString("title", Title);
			xmlWriter.WriteElementString("artist", Artist);
			xmlWriter.WriteElementString("genre", Genre);
			xmlWriter.WriteElementString("description", Description);
			xmlWriter.WriteElementString("release_date", ReleaseDate);
			xmlWriter.WriteElementString("cover_art", XmlConvert.ToBase64(Image));
			if (all)
			{
				xmlWriter.WriteElementString("location", Location);
				xmlWriter.WriteElementString("img", m_imageName);
			}
			xmlWriter.WriteStartElement("songs");
			foreach (SongInfo song in Songs)
			{
				xmlWriter.WriteRaw(song.ToXml(all));
			}
			xmlWriter.WriteEndElement();

			xmlWriter.WriteEndElement();
			xmlWriter.Close();

			return stringWriter.ToString();
		}

		public override string ImagePath
		{
			get
			{
				string path = null;
				if (m_imageName.Length > 0)
				{
					path = Path.Combine("album", string.Format("{0}.jpg", m_imageName));
				}
				return path;
			}
		}

		public Image Image
		{
			get
			{
				if (m_image == null && m_imageName.Length > 0)
				{
					m_image = C4System.Instance.FileManager.LoadImageOnController("album", string.Format("{0}.jpg", m_imageName));
				}
				return m_image;
			}
			set
			{
				m_imageName = "";
				m_image = value;
			}
		}
	}

	/// <summary>
	/// An album found by a web-service search.
	/// </summary>
	public class AMGAlbumInfo : AlbumInfo
	{
		public AMGAlbumInfo(Client.MediaWebService.Album album) : base(album)
		{
		}
	}
}
