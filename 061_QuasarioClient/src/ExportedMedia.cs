using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Quasario;

namespace Quasario.Client
{
	/// <summary>
	/// Media read from an exported list, sorted into movies, broadcasts, albums and playlists.
	/// </summary>
	public class ExportedMedia
	{
		public List<MovieInfo> movies = new List<MovieInfo>();
		public List<BroadcastInfo> broadcasts = new List<BroadcastInfo>();
		public List<AlbumInfo> albums = new List<AlbumInfo>();
		public List<PlaylistInfo> playlists = new List<PlaylistInfo>();

		public static ExportedMedia parse(int deviceID, XmlNode node)
		{
			// The "version" child element selects the format; version 1 and any unknown version
			// are parsed as version 1.
			int version = XmlConvert.ToInt32(node["version"]);

			switch (version)
			{
			case 2:
				return ParseV2(node);
			case 1:
			default:
				return ParseV1(deviceID, node);
			}
		}

		private static ExportedMedia ParseV1(int deviceID, XmlNode node)
		{
			ExportedMedia media;
			media = new ExportedMedia();
			if (node != null)
			{
				foreach (XmlNode sub in node.SelectNodes("./movies/movie"))
				{
					MovieInfo movie;
					movie = new MovieInfo();
					movie.FromXml(sub);
					media.movies.Add(movie);
				}
				foreach (XmlNode sub in node.SelectNodes("./albums/album"))
				{
					AlbumInfo album;
					album = new AlbumInfo();
					album.FromXml(sub);
					
					// strip all the NowPlaying: entries that point to stuff still on another device
					for (int n = 0; n < album.Songs.Count; n++)
					{
						SongInfo song = album.Songs[n] as SongInfo;
						
						// A null result means the song points to media on another device, so the
						// song is removed and the index stepped back, so the next song, now at
						// this index, is not skipped.
						string loc = C4System.Instance.MediaManager.StripMediaPathFromAudio(song.Location, deviceID);
						if (loc == null)
						{	// stripped to nothing, remove
							album.Songs.RemoveAt(n);
							n--;
						}
						else
						{
							song.Location = loc;
						
							// unencode the url from base64 as we store unB64'd urls in the mmdb db and base64 at runtime
							try
							{
								// Locations that are not valid Base64 throw here and are left as
								// they were after stripping.
								byte[] decodedBytes = Convert.FromBase64String(song.Location);
								Encoding enc = Encoding.GetEncoding("utf-8");
								song.Location = enc.GetString(decodedBytes, 0, decodedBytes.Length);
							}
							catch (Exception)
							{
								// oh well, whatever we got is what we'll use. This should be a regular URL
							}
						}
					}

					// don't add if there's no songs left (this could happen with "NowPlaying:" entries
					// that point to music on other devices)
					if (album.Songs.Count > 0)
					{
						media.albums.Add(album);
					}
				}
				// In version 1, playlists are stored as album nodes under "playlists" and are
				// wrapped in PlaylistInfo.
				foreach (XmlNode sub in node.SelectNodes("./playlists/album"))
				{
					AlbumInfo album;
					album = new AlbumInfo();
					album.FromXml(sub);
					
					// strip all the NowPlaying: entries that point to stuff still on another device
					for (int n = 0; n < album.Songs.Count; n++)
					{
						SongInfo song = album.Songs[n] as SongInfo;
						
						string songLoc = C4System.Instance.MediaManager.StripMediaPathFromAudio(song.Location, deviceID);
						if (songLoc == null)
						{	
							// stripped to nothing, remove
							album.Songs.RemoveAt(n);
							n--;
						}
						else
						{
							song.Location = songLoc;
						}
					}

					// note that we also add playlists that are now empty, so this is different from the album handling
					media.playlists.Add(new PlaylistInfo(album));
				}
				foreach (XmlNode sub in node.SelectNodes("./broadcasts/broadcast"))
				{
					BroadcastInfo broadcast;
					broadcast = new BroadcastInfo();
					broadcast.FromXml(sub);
					media.broadcasts.Add(broadcast);
				}
			}
			return media;
		}

		private static ExportedMedia ParseV2(XmlNode node)
		{
			ExportedMedia media;
			media = new ExportedMedia();
			if (node != null)
			{
				foreach (XmlNode sub in node.SelectNodes("./movies/movie"))
				{
					MovieInfo movie;
					movie = new MovieInfo();
					movie.FromXml(sub);
					media.movies.Add(movie);
				}
				foreach (XmlNode sub in node.SelectNodes("./albums/album"))
				{
					AlbumInfo album;
					album = new AlbumInfo();
					album.FromXml(sub);
					
					// Who cares about NowPlaying stuff here, right?
					for (int n = 0; n < album.Songs.Count; n++)
					{
						SongInfo song = album.Songs[n] as SongInfo;
						
						string loc = song.Location;
						// Version 2 locations are used unchanged; only songs without any location
						// are removed.
						if (loc == null)
						{	// stripped to nothing, remove
							album.Songs.RemoveAt(n);
							n--;
						}
						else
						{
							song.Location = loc;
						}
					}

					// don't add if there's no songs left (this could happen with "NowPlaying:" entries
					// that point to music on other devices)
					if (album.Songs.Count > 0)
					{
						// Albums with no songs left are not kept.
						media.albums.Add(album);
					}
				}
				foreach (XmlNode playlistNode in node.SelectNodes("./playlists/playlist"))
				{
					PlaylistInfo playlist = new PlaylistInfo();
					playlist.FromXml(playlistNode);
					
					// Who cares about NowPlaying stuff here, right?
					for (int n = 0; n < playlist.Songs.Count; n++)
					{
						SongInfo song = playlist.Songs[n] as SongInfo;
						
						string loc = song.Location;
						if (loc == null)
						{	// stripped to nothing, remove
							playlist.Songs.RemoveAt(n);
							n--;
						}
						else
						{
							song.Location = loc;
						}
					}

					// Unlike albums, a playlist is kept even when all of its songs were removed.
					media.playlists.Add(playlist);
				}
				foreach (XmlNode sub in node.SelectNodes("./broadcasts/broadcast"))
				{
					BroadcastInfo broadcast;
					broadcast = new BroadcastInfo();
					broadcast.FromXml(sub);
					media.broadcasts.Add(broadcast);
				}
			}
			return media;
		}
	}
}
