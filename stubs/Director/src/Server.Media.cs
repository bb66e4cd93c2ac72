// Stands in for the controller (the Director), which commands other machines and can't be had here.
// Media: album, song, playlist, movie and broadcast records as the client's media info classes
// write them, each given id and device_id (a song also album_id; a playlist keeps entry links).
using System;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		private string DispatchMedia(Request r)
		{
			XmlElement media = m_project["media"];
			XmlElement m = Media(r.Int("idmedia"));
			switch (r.Name)
			{
				case "AddMediaInfo":
					return AddMedia(r.Int("iddevice"), r["type"], r["location"], r.Xml("info"), true).ToString();
				case "ModifyMediaInfo":
					if (m != null && r.Xml("info") != null)
					{
						foreach (XmlElement field in r.Xml("info").SelectNodes("*"))
						{
							if (field.Name != "id" && field.Name != "device_id" && field.Name != "album_id" && field.Name != "songs")
							{
								m_project.Replace(m, field);
							}
						}
						if (r["type"] != "SONG" && r["location"].Length > 0)
						{
							m_project.Set(m, "location", r["location"]);
						}
						// A changed song is read back by the client as its album record.
						XmlElement changed = r["type"] == "SONG" ? Media(Project.Int(m["album_id"])) : m;
						if (changed != null)
						{
							Notify("OnMediaInfoModified", "iddevice", Project.Int(changed["device_id"]), "idmedia", Project.Int(changed["id"]), "type", r["type"]);
						}
					}
					return "";
				case "RemoveMediaData":
					if (m != null)
					{
						RemoveMedia(m);
						Notify("OnMediaDataRemoved", "iddevice", r.Int("iddevice"), "idmedia", r.Int("idmedia"), "type", r["type"]);
					}
					return "";
				case "RemoveMediaByDevice":
					foreach (XmlElement record in media.SelectNodes(string.Format("*[device_id='{0}']", r.Int("iddevice"))))
					{
						if (r["type"] == "ALL" || record.GetAttribute("mtype") == r["type"])
						{
							RemoveMedia(record);
						}
					}
					Notify("OnMediaRemovedFromDevice", "iddevice", r.Int("iddevice"), "type", r["type"]);
					return "";
				case "RemoveAllPlaylists":
					foreach (XmlElement record in media.SelectNodes("*[@mtype='PLAYLIST']"))
					{
						RemoveMedia(record);
						Notify("OnMediaDataRemoved", "iddevice", Project.Int(record["device_id"]), "idmedia", Project.Int(record["id"]), "type", "PLAYLIST");
					}
					return "";
				case "AddSongToPlaylist":
				case "RemoveSongFromPlaylist":
					XmlElement playlist = Media(r.Int("idplaylist"));
					if (playlist != null)
					{
						foreach (XmlNode entry in playlist.SelectNodes(string.Format("entry[@idsong='{0}']", r.Int("idsong"))))
						{
							playlist.RemoveChild(entry);
						}
						if (r.Name == "AddSongToPlaylist")
						{
							XmlElement entry = m_project.Add(playlist, "entry", null);
							entry.SetAttribute("idsong", r.Int("idsong").ToString());
							entry.SetAttribute("sequence", r.Int("sequence").ToString());
							Notify("OnSongLinkedToAlbum", "idalbum", r.Int("idplaylist"), "idsong", r.Int("idsong"), "sequence", r.Int("sequence"));
						}
						else
						{
							Notify("OnSongRemovedFromPlaylist", "idalbum", r.Int("idplaylist"), "idsong", r.Int("idsong"));
						}
					}
					return "";
				case "GetMediaInfo":
					return m != null ? MediaOut(m).OuterXml : "";
				case "GetMediaByDevice":
					return MediaList(string.Format("*[device_id='{0}' and @mtype='{1}']", r.Int("iddevice"), r["type"].Replace("'", "")));
				case "GetMediaByType":
					return MediaList(string.Format("*[@mtype='{0}']", r["type"].Replace("'", "")));
				case "GetStoredAudio":
					XmlElement list = m_project.Element("media");
					if (r.Xml("iddevices") != null)
					{
						foreach (XmlNode id in r.Xml("iddevices").SelectNodes(".//id"))
						{
							foreach (XmlElement album in media.SelectNodes(string.Format("*[@mtype='ALBUM' and device_id='{0}']", Project.Int(id))))
							{
								list.AppendChild(MediaOut(album));
							}
						}
					}
					return list.OuterXml;
				case "GetSongsByAlbum":
					XmlElement songs = m != null ? MediaOut(m)["songs"] : null;
					return songs != null ? songs.OuterXml : "<songs/>";
				case "SongExists":
				case "GetAlbumID":
					bool song = r.Name == "SongExists";
					foreach (XmlElement record in media.SelectNodes(string.Format("*[device_id='{0}' and @mtype='{1}']", r.Int("iddevice"), song ? "SONG" : "ALBUM")))
					{
						if (Text(record, "location") == r["location"] || (!song && Text(record, "title") == r["title"] && Text(record, "artist") == r["artist"]))
						{
							return song ? "1" : record["id"].InnerText;
						}
					}
					return "0";
				case "ReloadDatabase":
					return "";
			}
			return null;
		}

		private XmlElement Media(int id)
		{
			return (XmlElement)m_project["media"].SelectSingleNode(string.Format("*[id='{0}']", id));
		}

		private static string Text(XmlElement e, string name)
		{
			return e[name] != null ? e[name].InnerText : "";
		}

		/// <summary>
		/// Adds a record; the songs an album or playlist is sent with become song records or playlist entries.
		/// For a song, device is the album's id.
		/// </summary>
		private int AddMedia(int device, string type, string location, XmlElement info, bool notify)
		{
			XmlElement m = info != null ? (XmlElement)m_project.Import(info) : m_project.Element(type.ToLower());
			int id = m_project.NextID();
			int owner = device;
			m.SetAttribute("mtype", type);
			m_project.Set(m, "id", id);
			if (type == "SONG")
			{
				owner = Media(device) != null ? Project.Int(Media(device)["device_id"]) : 0;
				m_project.Set(m, "album_id", device);
			}
			else if (location.Length > 0 && m["location"] == null)
			{
				m_project.Add(m, "location", location);
			}
			m_project.Set(m, "device_id", owner);
			m_project["media"].AppendChild(m);
			XmlElement songs = m["songs"];
			if (songs != null)
			{
				m.RemoveChild(songs);
				foreach (XmlElement s in songs.SelectNodes("song"))
				{
					if (type == "PLAYLIST")
					{
						XmlElement entry = m_project.Add(m, "entry", null);
						entry.SetAttribute("idsong", Project.Int(s["id"]).ToString());
						entry.SetAttribute("sequence", Project.Int(s["sequence"] != null ? s["sequence"] : s["track_no"]).ToString());
					}
					else
					{
						AddMedia(id, "SONG", "", s, false);
					}
				}
			}
			if (notify)
			{
				Notify("OnMediaInfoAdded", "iddevice", owner, "idmedia", id, "type", type);
			}
			return id;
		}

		private void RemoveMedia(XmlElement m)
		{
			string id = m["id"].InnerText;
			foreach (XmlNode node in m_project["media"].SelectNodes(string.Format("*[album_id='{0}'] | */entry[@idsong='{0}']", id)))
			{
				node.ParentNode.RemoveChild(node);
			}
			if (m.ParentNode != null)
			{
				m.ParentNode.RemoveChild(m);
			}
		}

		/// <summary>
		/// A record as GetMediaInfo returns it: an album with its songs, a playlist with its songs in order.
		/// </summary>
		private XmlElement MediaOut(XmlElement m)
		{
			XmlElement copy = (XmlElement)m.CloneNode(true);
			XmlElement songs = m_project.Element("songs");
			foreach (XmlElement entry in copy.SelectNodes("entry"))
			{
				copy.RemoveChild(entry);
				XmlElement song = Media(int.Parse(entry.GetAttribute("idsong")));
				if (song != null)
				{
					m_project.Set((XmlElement)songs.AppendChild(song.CloneNode(true)), "sequence", entry.GetAttribute("sequence"));
				}
			}
			foreach (XmlElement song in m_project["media"].SelectNodes(string.Format("song[album_id='{0}']", m["id"].InnerText)))
			{
				songs.AppendChild(song.CloneNode(true));
			}
			if (songs.HasChildNodes)
			{
				copy.AppendChild(songs);
			}
			return copy;
		}

		private string MediaList(string xpath)
		{
			XmlElement list = m_project.Element("media");
			foreach (XmlElement m in m_project["media"].SelectNodes(xpath))
			{
				list.AppendChild(MediaOut(m));
			}
			return list.OuterXml;
		}
	}
}
