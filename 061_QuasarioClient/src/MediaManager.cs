/*
 * Connects the client to the controller's media database. Getters fetch movies, albums, songs,
 * playlists and broadcasts as XML and parse each matching element into an info object. Add, edit
 * and remove calls send each info object's ToXml output back with a media type string. Other
 * helpers map file paths between the controller's share and local Windows paths, send disc TOC
 * lookups over a raw TCP request, export and import one device's media as an XML file, and read
 * zip coordinates from an embedded text resource that the static constructor loads once. The
 * instance constructor subscribes OnControllerNotification to controller notifications, which
 * turns media change messages into C4System events, and UnregisterEvents must be called to detach
 * it. Some song removals also call that handler directly so listeners refetch the album.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using log4net;
using System.Configuration;

namespace Quasario.Client
{
    public class MediaManager
	{
        /// <summary>
        /// Carries the device ID and item list from BulkAddBroadcastMedia into the thread-pool
        /// callback, because a WaitCallback receives a single object argument.
        /// </summary>
        private class BulkAddState
        {
            public int DeviceID;
            public ArrayList Items;
        }

		/// <summary>
		/// Shorthand for the shared C4System.Instance; every use goes through the singleton again
		/// rather than holding a reference.
		/// </summary>
		private C4System C4System 
        {
            get { return C4System.Instance; }
        }

        /// <summary>
        /// Backing field for AllowMediaLookup, true until a caller sets it.
        /// </summary>
        bool m_allowMediaLookup = true;
        /// <summary>
        /// Read once in the constructor from the NoWebServiceDuringScan key of the Web
        /// configuration section. It stays false when the section or the key is missing, because
        /// Convert.ToBoolean of a null string gives false. Text other than a boolean makes the
        /// constructor throw.
        /// </summary>
        private bool m_dontUseMediaLookupDuringScan;

        /// <summary>
        /// The handler is attached before configuration is read, and it stays attached until
        /// UnregisterEvents removes it. Until then the controller's event keeps a reference to this
        /// instance.
        /// </summary>
        internal MediaManager() 
        {
            C4System.Controller.ControllerNotification +=new ControllerNotificationEventHandler(OnControllerNotification);
            NameValueCollection settings = (NameValueCollection)ConfigurationManager.GetSection("Web");
            if( settings != null )
            {
                m_dontUseMediaLookupDuringScan = Convert.ToBoolean(settings["NoWebServiceDuringScan"]);
            }
        }

        /// <summary>
        /// Removing a newly created delegate works because delegate equality compares target and
        /// method, so this detaches the exact handler added in the constructor.
        /// </summary>
        internal void UnregisterEvents()
        {
            C4System.Controller.ControllerNotification -= new ControllerNotificationEventHandler(OnControllerNotification);
        }

        /// <summary>
        /// Every read constructs a new WebService object; nothing is cached or shared between
        /// reads.
        /// </summary>
        public Quasario.Client.WebService Webservice
        {
            get
            {
                Quasario.Client.WebService ws = new Quasario.Client.WebService();
                return ws;
            }
        }

        public bool AllowMediaLookup
        {
            get { return m_allowMediaLookup;  }
            set { m_allowMediaLookup = value; }
        }

        /// <summary>
        /// One logger for the whole class, named after MediaManager through reflection on the
        /// running static initializer.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Whole text of the embedded zip table, loaded once for all instances. GetLatLongFromZip
        /// searches it with a multiline regex.
        /// </summary>
        private static readonly string s_zipInfo;
        
        /// <summary>
        /// Runs before the class is first used. If the resource name is not found,
        /// GetManifestResourceStream returns null and the StreamReader constructor throws. Any
        /// later use of MediaManager then fails with a TypeInitializationException.
        /// </summary>
        static MediaManager()
        {
            System.IO.Stream stream = typeof(MediaManager).Assembly.GetManifestResourceStream("Quasario.Client.Media.Zipcodes.txt");
            
            using (StreamReader reader = new StreamReader(stream))
            {
                s_zipInfo = reader.ReadToEnd();
                reader.Close();
            }
         }
        
        /// <summary>
        /// Finds the first line that starts with the zip, then whitespace, then two runs of
        /// non-space characters taken as latitude and then longitude. For example, the line "12345
        /// 40.1  -75.2" gives "40.1" and "-75.2". The \s+ after the zip stops "123" from matching a
        /// line that starts "12345". When no line matches, the groups' values are empty, so both
        /// outputs stay "" and nothing throws.
        /// </summary>
        public void GetLatLongFromZip(string zip, out string latitude, out string longitude)
        {
            latitude = "";
            longitude = "";

            string rstr = string.Format(@"^{0}\s+(?<lat>[\S+\.\S+]+)\s+(?<long>[\S+\.\S+]+)", zip);
            Match ma = Regex.Match(s_zipInfo, rstr, RegexOptions.Multiline);
            
            if (ma.Groups["long"] != null)
            {
                longitude = ma.Groups["long"].Value;
            }
            
            if (ma.Groups["lat"] != null)
            {
                latitude = ma.Groups["lat"].Value;
            }
        }

        /// <summary>
        /// The controller resolves the album ID from the device, the encoded directory, and the
        /// plain album and artist names.
        /// </summary>
        public int GetAlbumID(int deviceID, string relativeDirPath, string albumName, string artistName)
        {
            // iso8859-1 is needed to properly convert MAC chars
            System.Text.Encoding encoder = System.Text.Encoding.GetEncoding("iso8859-1");
            // Backslashes become forward slashes before encoding, so "Rock\Live" is sent as the
            // Base64 of the ISO-8859-1 bytes of "Rock/Live".
            relativeDirPath = relativeDirPath.Replace("\\", "/");
            return C4System.Controller.GetAlbumID(deviceID, Convert.ToBase64String(encoder.GetBytes(relativeDirPath)), albumName, artistName);
        }

        #region music file methods
        /// <summary>
        /// Returns null when the device has no media path. GetNormalizeAudioPath passes that null
        /// through, so the removal methods check for null before touching the file system.
        /// </summary>
        public string GetAbsoluteAudioPath(Device device, string file)
        {
            string mediaPath = device.MediaPath;
            if (mediaPath != null)
            {
                return GetAbsoluteAudioPath(mediaPath, file);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Joins mediaPath and file, then puts \\&lt;controller IP&gt; in front, giving a UNC path
        /// on the controller such as \\&lt;ip&gt;\media\audio\a.mp3 for "media\audio" and "a.mp3".
        /// Path.Combine returns its second argument alone when that argument is rooted. A leading
        /// slash in file therefore drops mediaPath, and a rooted join result drops the share
        /// prefix.
        /// </summary>
        public string GetAbsoluteAudioPath(string mediaPath, string file)
        {
            string relPath = System.IO.Path.Combine(mediaPath, file);
            relPath = System.IO.Path.Combine(
                String.Format(@"\\{0}", C4System.Instance.Controller.IPAddress),
                relPath);
            return relPath;
        }

        /// <summary>
        /// Turns forward slashes into backslashes so paths built from controller-style segments
        /// work with File and Directory calls. Null passes through unchanged. The loop ends once no
        /// slash remains, which is after the first Replace because Regex.Replace replaces every
        /// match.
        /// </summary>
        public string GetNormalizeAudioPath(string inPath)
        {
            if (inPath == null)
            {
                return null;
            }
            string outPath = inPath;
            while (Regex.IsMatch(outPath, @"/"))
            {
                outPath = Regex.Replace(outPath, @"/", @"\");
            }
            return outPath;
        }

        /// <summary>
        /// Removes everything in file up to and including the character after the first occurrence
        /// of mediaPath, with slashes trimmed off mediaPath's ends. Example: file
        /// "/mnt/music/Rock/a.mp3" with mediaPath "/music/" gives dir "music" at index 5, start 11,
        /// result "Rock/a.mp3". If dir is not found, IndexOf gives -1 and the first dir.Length
        /// characters are removed. A start past the end of file makes Remove throw.
        /// </summary>
        public string GetRelativeAudioPath(string file, string mediaPath)
        {
            string dir = mediaPath;
            dir = dir.Trim(new char[] { '\\' });
            dir = dir.Trim(new char[] { '/' });

            int start = file.IndexOf(dir);
            start = start + dir.Length + 1; /* drop leading '/' */

            string rel = file.Remove(0, start); /* rm base path */
            
            return rel;
        }
        /// <summary>
        /// Processes a media path just before sending it to Composer
        /// that would be stored in the project file.
        /// </summary>
        public string StripMediaPathFromAudio(string file, int ownerID)
        {
            // Network paths with a usb segment return null. This test must come before the general
            // /media/net/ test below, which would also match them. The lazy .+? can span several
            // segments, so a usb segment anywhere after /media/net/ matches.
            if (Regex.IsMatch(file, @"^/media/net/.+?/usb/"))
            {
                return null;
            }
            if (Regex.IsMatch(file, @"^/media/net/.+?/"))
            {
                // since path starts with media/net our local protype must be a media controller or music/video
                Device device = C4System.Instance.ItemManager.DeviceFromID(ownerID);
                // Without a known owning device, the fallback at the end of this branch strips
                // only /media/net/<host>/.
                if (device != null)
                {
                    // For a media controller, audio-share paths lose everything through the audio
                    // segment: "/media/net/h/audio/Rock/a.mp3" becomes "Rock/a.mp3". Any other
                    // share keeps its remainder under "_c4moved/": "/media/net/h/video/x" becomes
                    // "_c4moved/video/x".
                    if (device.ConfigDataFile == "quasario_mediacontroller.c4i")
                    {
                        // This test looks for an "audio" segment after the host segment. The
                        // replacement below removes "/media/net/<host>/audio/".
                        if (Regex.IsMatch(file, @"^/media/net/.+?/audio/"))
                        {
                            return Regex.Replace(file, @"^/media/net/.+?/audio/", "");
                        }

                        // They will migrate this stuff back for us....
                        return Regex.Replace(file, @"^/media/net/.+?/", "_c4moved/");
                    }
                    else if (device.ConfigDataFile == "quasario_network_mediastorage.c4i")
                    {
                        string result = file;
                        string xml;

                        // For network storage, the device is asked for the directory under its
                        // mount. Both the host segment and that directory are removed. Example:
                        // reply text "music\rock" becomes "music/rock", so the pattern is
                        // ^/media/net/.+?/music/rock/ and "/media/net/nas/music/rock/a.mp3"
                        // becomes "a.mp3".
                        xml = C4System.Instance.Controller.SendToDeviceEx(ownerID, "GET_DIRECTORIES_UNDER_MOUNT");
                        XmlDocument doc = XmlConvert.CreateDocument(xml);
                        if (doc != null)
                        {
                            string path = XmlConvert.ToText(doc.SelectSingleNode("//xml"));
                            // A null reply text leaves result as the unchanged file. When the
                            // reply XML cannot be parsed at all, the else branch below still
                            // strips the host segment.
                            if (path != null)
                            {
                                path = path.Replace("\\", @"/");
                                // The trailing slash is added only for a non-empty directory. With
                                // an empty directory the pattern is ^/media/net/.+?/, the same as
                                // the host-only strip.
                                string pathPattern = String.Format(@"^/media/net/.+?/{0}{1}", path, path == "" ? "" : @"/");
                                result = Regex.Replace(file, pathPattern, "");
                            }
                        }
                        else
                        {
                            result = Regex.Replace(file, @"^/media/net/.+?/", "");
                        }

                        return result;
                    }
                    else
                    {
                        // Devices with any other config file also lose only /media/net/<host>/.
                        return Regex.Replace(file, @"^/media/net/.+?/", "");
                    }
                }
                else
                {
                    return Regex.Replace(file, @"^/media/net/.+?/", "");
                }
            }
            // Local USB paths lose /media/usb/<volume>/. The lazy match stops at the first slash
            // after the volume, so "/media/usb/stick/Rock/a.mp3" becomes "Rock/a.mp3".
            if (Regex.IsMatch(file, @"^/media/usb/.+?/"))
            {
                return Regex.Replace(file, @"^/media/usb/.+?/", "");
            }
            // Built-in audio paths lose /media/audio/. A path matching none of the prefixes is
            // returned as given.
            if (Regex.IsMatch(file, @"^/media/audio/"))
            {
                return Regex.Replace(file, @"^/media/audio/", "");
            }
            return file;
        }
        #endregion // music file methods
        #region Digital Scan Methods
        /// <summary>
        /// The schedule and scan calls below forward straight to the controller and keep no state
        /// here. StartDigitalScan passes the caller's flags through as given.
        /// </summary>
        public MediaDigitalScanSchedule GetDigitalScanSchedule()
        {
            return C4System.Controller.SendGetScanSchedule();
        }
        public void SetDigitalScanSchedule(MediaDigitalScanSchedule schedule)
        {
            C4System.Controller.SendSetScanSchedule(schedule);
        }
        public void StartDigitalScan(List<int> deviceIds, List<string> audioExts, List<string> videoExts, bool useLookup, bool removeStaleMedia, bool syncFromTags)
        {
            C4System.Controller.StartDigitalScan(deviceIds, audioExts, videoExts, useLookup, removeStaleMedia, syncFromTags);
        }
        public void StopDigitalScan()
        {
            C4System.Controller.StopDigitalScan();
        }
        #endregion // Digital Scan Methods

        #region Disc Changer Methods
        /// <summary>
        /// An empty slot list does nothing and raises no event. Otherwise identification starts,
        /// and FireMediaScanProgress is raised with the slot count and 0.
        /// </summary>
        public void ScanDiscChanger(Device device, ArrayList slots)
        {
            if (slots.Count > 0)
            {
                device.IdentifyMedia(slots);
                C4System.FireMediaScanProgress(device.ID, slots.Count, 0);
            }
        }

        /// <summary>
        /// Stops identification and raises FireMediaScanProgress with both counts zero.
        /// </summary>
        public void StopScanningDiscChanger(Device device)
        {
            device.StopIdentifyMedia();
            C4System.FireMediaScanProgress(device.ID, 0, 0);
        }
        #endregion // Disc Changer Methods

        #region Get methods

        public ArrayList GetAlbumMediaByDevice(int deviceID)
        {
            return GetAlbumMediaByDevice(deviceID, false);
        }
        public ArrayList GetAlbumMediaByDevice(int deviceID, bool brief)
        {
            ArrayList resultList = null;
            try
            {
                string xml = null;
                if (brief)
                {
                    if (C4System.ControllerVersion.Version == "1.0.202.18")
                        xml = C4System.Controller.GetMediaByDevice(deviceID, "ALBUM");
                    else
                        xml = C4System.Controller.GetStoredAudio(String.Format("<sources><source><id>{0}</id></source></sources>", deviceID), "ALBUM_WITH_TRACKS");
                }
                else
                {
                    xml = C4System.Controller.GetMediaByDevice(deviceID, "ALBUM");
                }
                // Wraps the typed list in an ArrayList. An unparsable reply gives an empty list,
                // not null.
                resultList = new ArrayList(ParseAlbums(xml));
            }
            catch (Exception e)
            {
                throw e;
            }
            return resultList;
        }

        /// <summary>
        /// All albums across every device, in one controller call.
        /// </summary>
        public List<AlbumInfo> GetAllAlbums()
        {
            string xml = C4System.Controller.GetMediaByType("ALBUM");
            List<AlbumInfo> albumList = ParseAlbums(xml);

            return albumList;
        }
        /// <summary>
        /// Shared by the album getters. Each album element at any depth (XPath //album) becomes one
        /// AlbumInfo, in document order. A reply that does not parse gives an empty list. This
        /// XmlConvert supplies CreateDocument and ToText, which System.Xml.XmlConvert does not
        /// have.
        /// </summary>
        internal static List<AlbumInfo> ParseAlbums(string mediaXml)
        {
            List<AlbumInfo> albumList = new List<AlbumInfo>();

            XmlDocument doc = XmlConvert.CreateDocument(mediaXml);
            if (doc != null)
            {
                foreach (XmlNode node in doc.SelectNodes("//album"))
                {
                    AlbumInfo album = new AlbumInfo();
                    album.FromXml(node);
                    albumList.Add(album);
                }
            }
            return albumList;
        }

        /// <summary>
        /// Returns null when the reply does not parse. doc["album"] is the document element only if
        /// that element is named album; otherwise FromXml receives null.
        /// </summary>
        public AlbumInfo GetAlbumMediaInfo(int albumID)
        {
            AlbumInfo albumInfo = null;
            try
            {
                string result = C4System.Controller.GetMediaInfo(albumID, "ALBUM");
                XmlDocument doc = XmlConvert.CreateDocument(result);
                if (doc != null)
                {
                    albumInfo = new AlbumInfo();
                    albumInfo.FromXml(doc["album"]);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return albumInfo;
        }

        /// <summary>
        /// Same shape as GetAlbumMediaInfo, reading the playlist element.
        /// </summary>
        public PlaylistInfo GetPlaylistMediaInfo(int playlistID)
        {
            PlaylistInfo playlistInfo = null;
            try
            {
                string result = C4System.Controller.GetMediaInfo(playlistID, "PLAYLIST");
                XmlDocument doc = XmlConvert.CreateDocument(result);
                if (doc != null)
                {
                    playlistInfo = new PlaylistInfo();
                    playlistInfo.FromXml(doc["playlist"]);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return playlistInfo;
        }

        /// <summary>
        /// Lists playlists once, then asks the controller again for each playlist by ID. The cost
        /// is one call plus one per playlist. An entry whose detail reply does not parse is added
        /// as null.
        /// </summary>
        public List<PlaylistInfo> GetAllPlaylistsWithDetails()
        {
            List<PlaylistInfo> playlists = new List<PlaylistInfo>();
            try
            {
                string xml = C4System.Controller.GetMediaByType("PLAYLIST");
                List<PlaylistInfo> playlistInfo = ParsePlaylists(xml);

                if (playlistInfo.Count > 0)
                {
                    foreach(PlaylistInfo p in playlistInfo)
                    {
                        PlaylistInfo info = GetPlaylistMediaInfo(p.ID);
                        playlists.Add(info);
                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            return playlists;
        }

        /// <summary>
        /// Summary list only, from a single controller call; GetAllPlaylistsWithDetails refetches
        /// each entry.
        /// </summary>
        public List<PlaylistInfo> GetAllPlaylists()
        {
            List<PlaylistInfo> playlists = null;
            try
            {
                string result = C4System.Controller.GetMediaByType("PLAYLIST");
                playlists = ParsePlaylists(result);
            }
            catch (Exception e)
            {
                throw e;
            }
            return playlists;
        }
        /// <summary>
        /// Same pattern as ParseAlbums, for playlist elements.
        /// </summary>
        internal static List<PlaylistInfo> ParsePlaylists(string mediaXml)
        {
            List<PlaylistInfo> playlistList = new List<PlaylistInfo>();

            XmlDocument doc = XmlConvert.CreateDocument(mediaXml);
            if (doc != null)
            {
                foreach (XmlNode node in doc.SelectNodes("//playlist"))
                {
                    PlaylistInfo playlistInfo = new PlaylistInfo();
                    playlistInfo.FromXml(node);
                    playlistList.Add(playlistInfo);
                }
            }
            return playlistList;
        }
        /// <summary>
        /// Each song element in the album's reply becomes a SongInfo. The list is empty, not null,
        /// when the reply does not parse, but a controller exception propagates.
        /// </summary>
        public ArrayList GetSongsByAlbum(int albumID)
        {
            ArrayList songList = null;
            try
            {
                string xml = C4System.Controller.GetSongsByAlbum(albumID);
                songList = new ArrayList();
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//song"))
                    {
                        SongInfo song = new SongInfo();
                        song.FromXml(node);
                        songList.Add(song);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return songList;
        }

        public List<MovieInfo> GetAllMovies()
        {
            string xml = C4System.Controller.GetMediaByType("MOVIE");
            List<MovieInfo> movieList = ParseMovies(xml);

            return movieList;
        }

        /// <summary>
        /// Device-filtered movies as an ArrayList. GetAllMediaByDevice relies on this being
        /// non-null unless an exception is thrown.
        /// </summary>
        public ArrayList GetMovieMediaByDevice(int deviceID)
        {
            ArrayList resultList = null;
            try
            {
                string xml = C4System.Controller.GetMediaByDevice(deviceID, "MOVIE");
                resultList = new ArrayList(ParseMovies(xml));
            }
            catch (Exception e)
            {
                throw e;
            }
            return resultList;
        }

        /// <summary>
        /// Same pattern as ParseAlbums, for movie elements.
        /// </summary>
        internal static List<MovieInfo> ParseMovies(string mediaXml)
        {
            List<MovieInfo> movieList = new List<MovieInfo>();

            XmlDocument doc = XmlConvert.CreateDocument(mediaXml);
            if (doc != null)
            {
                foreach (XmlNode node in doc.SelectNodes("//movie"))
                {
                    MovieInfo movie = new MovieInfo();
                    movie.FromXml(node);
                    movieList.Add(movie);
                }
            }
            return movieList;
        }

        /// <summary>
        /// type is passed through as the controller's media type string, such as BROADCAST_AUDIO or
        /// BROADCAST_VIDEO.
        /// </summary>
        public List<BroadcastInfo> GetAllBroadcasts(string type)
        {
            string xml = C4System.Controller.GetMediaByType(type);
            List<BroadcastInfo> broadcastList = ParseBroadcasts(xml);

            return broadcastList;
        }

        public ArrayList GetBroadcastMediaByDevice(int deviceID, string type)
        {
            ArrayList resultList = null;
            try
            {
                string xml = C4System.Controller.GetMediaByDevice(deviceID, type);
                resultList = new ArrayList(ParseBroadcasts(xml));

            }
            catch (Exception e)
            {
                throw e;
            }
            return resultList;
        }

        /// <summary>
        /// Same pattern as ParseAlbums, for broadcast elements.
        /// </summary>
        internal static List<BroadcastInfo> ParseBroadcasts(string mediaXml)
        {
            List<BroadcastInfo> broadcastList = new List<BroadcastInfo>();

            XmlDocument doc = XmlConvert.CreateDocument(mediaXml);
            if (doc != null)
            {
                foreach (XmlNode node in doc.SelectNodes("//broadcast"))
                {
                    BroadcastInfo broadcast = new BroadcastInfo();
                    broadcast.FromXml(node);
                    broadcastList.Add(broadcast);
                }
            }
            return broadcastList;
        }

        /// <summary>
        /// Makes two controller calls, video then audio, appending both into one list, so video
        /// services come first. If the audio reply does not parse, the video entries are still
        /// returned.
        /// </summary>
        public ArrayList GetBroadcastMediaByDevice(int deviceID)
        {
            ArrayList resultList = null;
            try
            {
                // Retrieve all video services
                string xml = C4System.Controller.GetMediaByDevice(deviceID, "BROADCAST_VIDEO");

                resultList = new ArrayList();

                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//broadcast"))
                    {
                        BroadcastInfo broadcast = new BroadcastInfo();
                        broadcast.FromXml(node);
                        resultList.Add(broadcast);
                    }
                }
   
                // Retrieve all audio services
                xml = C4System.Controller.GetMediaByDevice(deviceID, "BROADCAST_AUDIO");

                doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    if (resultList == null)
                    {
                        resultList = new ArrayList();
                    }

                    foreach (XmlNode node in doc.SelectNodes("//broadcast"))
                    {
                        BroadcastInfo broadcast = new BroadcastInfo();
                        broadcast.FromXml(node);
                        resultList.Add(broadcast);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return resultList;
        }
        #endregion // Get methods

        #region Add/Edit methods

        /// <summary>
        /// An empty Location sends nothing and returns 0, so 0 means nothing was added. A null
        /// Location throws, and that is logged and rethrown.
        /// </summary>
        public int AddMovieMedia(int deviceID, MovieInfo info)
        {
            int mediaID = 0;
            try
            {
                if (info.Location.Length > 0)
                {
                    // Controller writes serialize with ToXml(false); GetAllMediaByDevice uses
                    // ToXml(true) for export.
                    string xml = info.ToXml(false);

                    mediaID = C4System.Controller.AddMediaInfo(deviceID, "MOVIE", info.Location, xml);
                }
            }
            catch (Exception e)
            {
                log.Error("Error adding movie media", e);
                throw e;
            }
            return mediaID;
        }

        /// <summary>
        /// FireBeginMediaModified is raised before the controller call, so listeners hear about the
        /// edit even if the call then fails.
        /// </summary>
        public void EditMovieMedia(int deviceID, MovieInfo info)
        {
            try
            {
                C4System.Instance.FireBeginMediaModified(deviceID, info);
                int id = info.ID;
                string xml = info.ToXml(false);
                C4System.Controller.ModifyMediaInfo(deviceID, id, "MOVIE", info.Location, xml);
            }
            catch (Exception e)
            {
                log.Error("Error editing movie media", e);
                throw e;
            }
        }

        /// <summary>
        /// Unlike movies and broadcasts, an album is sent even with an empty Location.
        /// </summary>
        public int AddAlbumMedia(int deviceID, AlbumInfo info)
        {
            int mediaID = 0;
            try
            {
                string xml = info.ToXml(false);

                mediaID = C4System.Controller.AddMediaInfo(deviceID, "ALBUM", info.Location, xml);
            }
            catch (Exception e)
            {
                log.Error("Error adding album media", e);
                throw e;
            }
            return mediaID;
        }

        /// <summary>
        /// Stores an AlbumInfo as a PLAYLIST record at its Location and leaves info.PlayList set to
        /// true afterwards.
        /// </summary>
        public int AddPlaylistMedia(int deviceID, AlbumInfo info)
        {
            int mediaID = 0;
            try
            {
                string xml = info.ToXml(false);
                info.PlayList = true;
                mediaID = C4System.Controller.AddMediaInfo(deviceID, "PLAYLIST", info.Location, xml);
            }
            catch (Exception e)
            {
                log.Error("Error adding playlist media", e);
                throw e;
            }
            return mediaID;
        }

        /// <summary>
        /// The PlaylistInfo overload sends an empty location, and its ToXml takes no flag.
        /// LoadMediaByDevice uses it when re-adding exported playlists.
        /// </summary>
        public int AddPlaylistMedia(int deviceID, PlaylistInfo info)
        {
            int mediaID = 0;
            try
            {
                string xml = info.ToXml();
                mediaID = C4System.Controller.AddMediaInfo(deviceID, "PLAYLIST", "", xml);
            }
            catch (Exception e)
            {
                log.Error("Error adding playlist media", e);
                throw e;
            }
            return mediaID;
        }

        /// <summary>
        /// Sends only a new title wrapped in an album element, for example
        /// &lt;album&gt;&lt;title&gt;Mix&lt;/title&gt;&lt;/album&gt;, as a PLAYLIST modification.
        /// XmlTextWriter escapes markup characters in name, and no XML declaration is written
        /// because WriteStartDocument is never called.
        /// </summary>
        public void RenamePlaylist(int deviceID, PlaylistInfo info, string name)
        {
            try
            {
                StringWriter sw = new StringWriter();
                XmlTextWriter w = new XmlTextWriter(sw);
                w.WriteStartElement("album");
                w.WriteElementString("title", name);
                w.WriteEndElement();
                w.Close();

                string xml = sw.ToString();
                C4System.Controller.ModifyMediaInfo(deviceID, info.ID, "PLAYLIST", "", xml);
            }
            catch (Exception e)
            {
                log.Error("Error renaming playlist", e);
                throw e;
            }
        }


        /// <summary>
        /// Same flow as EditMovieMedia: begin event first, then the ALBUM modification.
        /// </summary>
        public void EditAlbumMedia(int deviceID, AlbumInfo info)
        {
            try
            {
                C4System.Instance.FireBeginMediaModified(deviceID, info);
                int id = info.ID;
                string xml = info.ToXml(false);
                C4System.Controller.ModifyMediaInfo(deviceID, id, "ALBUM", info.Location, xml);
            }
            catch (Exception e)
            {
                log.Error("Error editing album media", e);
                throw e;
            }
        }

        /// <summary>
        /// Unlike the album and movie edits, no begin-modified event is raised before the PLAYLIST
        /// modification.
        /// </summary>
        public void EditPlaylistMedia(int deviceID, AlbumInfo info)
        {
            try
            {
                int id = info.ID;
                string xml = info.ToXml(false);
                C4System.Controller.ModifyMediaInfo(deviceID, id, "PLAYLIST", info.Location, xml);
            }
            catch (Exception e)
            {
                log.Error("Error editing album media", e);
                throw e;
            }
        }

        /// <summary>
        /// Acts only when info has exactly one song. With a known album ID (not -1), that song is
        /// added under the album, using its Track as the location, and the result stays true. With
        /// ID -1 the whole album is added instead, and the result is true when the returned ID is 0
        /// or more. Null info, or any other song count, returns true without calling the
        /// controller.
        /// </summary>
        public bool AddSongMedia(int deviceID, AlbumInfo info)
        {
            bool result = true;
            if (info != null)
            {
                if (info.Songs.Count == 1)
                {
                    if (info.ID != -1)
                    {
                        string xml = ((SongInfo)info.Songs[0]).ToXml(false);
                        C4System.Controller.AddMediaInfo(info.ID, "SONG", ((SongInfo)info.Songs[0]).Track, xml);
                    }
                    else
                    {
                        int albumID = AddAlbumMedia(deviceID, info);
                        result = albumID >= 0;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The song record is keyed under album.ID, with the song's Track as its location.
        /// </summary>
        public void AddSongToAlbum(AlbumInfo album, SongInfo info)
        {
            C4System.Controller.AddMediaInfo(album.ID, "SONG", info.Track, info.ToXml(false));
        }

        public void AddSongToPlayList(PlaylistInfo playlist, SongInfo info, int sequence)
        {
            // Songs without a positive ID are skipped, so a song must already be stored before it
            // can join a playlist. sequence is passed through as given.
            if (info.ID > 0)
            {
                C4System.Controller.AddSongToPlaylist(playlist.ID, info.ID, sequence);
            }
        }

        /// <summary>
        /// Null info does nothing. The begin-modified event here gets album.ID as its first
        /// argument, where the other edits pass a device ID.
        /// </summary>
        public void EditSongMedia(AlbumInfo album, SongInfo info)
        {
            if (info != null)
            {
                C4System.Instance.FireBeginMediaModified(album.ID, info);
                int id = info.ID;
                string xml = info.ToXml(false);
                C4System.Controller.ModifyMediaInfo(album.ID, id, "SONG", info.Track, xml);
            }
        }

        /// <summary>
        /// AudioOnly selects BROADCAST_AUDIO or BROADCAST_VIDEO. An empty Location sends nothing
        /// and returns 0.
        /// </summary>
        public int AddBroadcastMedia(int deviceID, BroadcastInfo info)
        {
            int mediaID = 0;
            try
            {
                if (info.Location.Length > 0)
                {
                    string xml = info.ToXml(false);

                    mediaID = C4System.Controller.AddMediaInfo(deviceID, info.AudioOnly ? "BROADCAST_AUDIO" : "BROADCAST_VIDEO", info.Location, xml);
                }
            }
            catch (Exception e)
            {
                log.Error("Error adding broadcast media", e);
                throw e;
            }
            return mediaID;
        }
        /// <summary>
        /// Additions run on a thread-pool thread, and this method returns at once. No completion is
        /// reported. A failed item is logged by the add and does not stop the remaining items.
        /// The caller must not change items while the work runs.
        /// </summary>
        public void BulkAddBroadcastMedia(int deviceID, ArrayList items)
        {
            BulkAddState state = new BulkAddState();
            state.DeviceID = deviceID;
            state.Items = items;
            ThreadPool.QueueUserWorkItem(new WaitCallback(BulkAddBroadcastCallback), state);
        }
        /// <summary>
        /// Runs on a pool thread. Exceptions must not escape here, because an unhandled exception
        /// on a thread-pool thread ends the process. Every item must be a BroadcastInfo, because
        /// the foreach cast happens outside the try. Items with an empty Location are skipped by
        /// AddBroadcastMedia.
        /// </summary>
        private void BulkAddBroadcastCallback(object state)
        {
            int deviceID = ((BulkAddState)state).DeviceID;
            ArrayList items = ((BulkAddState)state).Items;

            foreach (BroadcastInfo info in items)
            {
                try
                {
                    AddBroadcastMedia(deviceID, info);
                }
                catch (Exception)
                {
                    // Already logged by AddBroadcastMedia.
                }
            }
        }

        /// <summary>
        /// Same flow as EditMovieMedia, with the type string chosen from AudioOnly as in
        /// AddBroadcastMedia.
        /// </summary>
        public void EditBroadcastMedia(int deviceID, BroadcastInfo info)
        {
            try
            {
                C4System.Instance.FireBeginMediaModified(deviceID, info);
                string xml = info.ToXml(false);
                int id = info.ID;
                C4System.Controller.ModifyMediaInfo(deviceID, id, info.AudioOnly ? "BROADCAST_AUDIO" : "BROADCAST_VIDEO", info.Location, xml);

            }
            catch (Exception e)
            {
                log.Error("Error editing broadcast media", e);
                throw e;
            }
        }

        #endregion // Add/Edit methods

        #region Remove methods

        /// <summary>
        /// Removes by the info's ID, logging device, type and ID before rethrowing.
        /// </summary>
        public void RemoveMovieInfo(int deviceID, MovieInfo info)
        {
            try
            {
                C4System.Instance.Controller.RemoveMediaData(deviceID, "MOVIE", info.ID);
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error removing media for device: {0} type: {1} mediaID: {2}.",
                    deviceID, "MOVIE", info.ID), e);
                throw e;
            }
        }

        public void RemoveAlbumInfo(int deviceID, AlbumInfo info)
        {
            RemoveAlbumInfo(deviceID, info, false);
        }
        /// <summary>
        /// The album record is removed first, and files are touched only if that call succeeds.
        /// With deleteFiles, each song's path becomes a UNC path on the controller with
        /// backslashes. A file that fails to delete shows a message box, and the loop moves on to
        /// the next song. An unknown device skips file deletion without any message.
        /// </summary>
        public void RemoveAlbumInfo(int deviceID, AlbumInfo info, bool deleteFiles)
        {
            try
            {
                C4System.Instance.Controller.RemoveMediaData(deviceID, "ALBUM", info.ID);
                if (deleteFiles)
                {
                    Device device = C4System.Instance.ItemManager.DeviceFromID(deviceID);
                    if (device != null)
                    {
                        foreach (SongInfo song in info.Songs)
                        {
                            String delPath = C4System.Instance.MediaManager.GetAbsoluteAudioPath(device, song.Location);
                            delPath = C4System.Instance.MediaManager.GetNormalizeAudioPath(delPath);
                            if (delPath != null)
                            {
                                if (File.Exists(delPath))
                                {
                                    try
                                    {
                                        File.Delete(delPath);
                                    }
                                    catch( Exception ex )
                                    {
                                        // Shown once per failing file, so several failures produce
                                        // several boxes.
                                        C4System.ShowMessageBox(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    }
                                }
                                string dir = Path.GetDirectoryName(delPath);
                                // The check looks only for .mp3 files and subfolders.
                                // Directory.Delete with recursive true then also removes any other
                                // files left in the folder.
                                if (Directory.Exists(dir) && Directory.GetFiles(dir, "*.mp3").Length == 0 && Directory.GetDirectories(dir).Length == 0)
                                {
                                    // Remove empty directories
                                    try
                                    {
                                        Directory.Delete(dir, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error(String.Format("Error removing directory: {0}", dir), ex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error removing media for device: {0} type: {1} mediaID: {2}.",
                    deviceID, "ALBUM", info.ID), e);
                throw e;
            }
        }

        /// <summary>
        /// Same flow as RemoveMovieInfo for a PLAYLIST record.
        /// </summary>
        public void RemovePlaylistInfo(int deviceID, PlaylistInfo info)
        {
            try
            {
                C4System.Instance.Controller.RemoveMediaData(deviceID, "PLAYLIST", info.ID);
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error removing media for device: {0} type: {1} mediaID: {2}.",
                    deviceID, "PLAYLIST", info.ID), e);
                throw e;
            }
        }

        /// <summary>
        /// Calls the controller's RemoveSongFromAlbum with the playlist's ID. Unlike the other
        /// removals, a failure here is only logged and not rethrown.
        /// </summary>
        public void RemoveSongFromPlaylist(PlaylistInfo albumInfo, SongInfo songInfo)
        {
            try
            {
                C4System.Instance.Controller.RemoveSongFromAlbum(albumInfo.ID, songInfo.ID);
            }
            catch (Exception e)
            {
                log.Error("Error removing song from playlist", e);
            }
        }

        /// <summary>
        /// Removes one song record, optionally deleting its file and emptied folder as
        /// RemoveAlbumInfo does. It then passes a built OnMediaInfoModified message for the album
        /// to this class's own handler, which refetches the album and raises FireMediaModified.
        /// </summary>
        public void RemoveSongFromAlbum(int deviceID, AlbumInfo album, SongInfo info, bool deleteFiles)
        {
            try
            {
                C4System.Instance.Controller.RemoveMediaData(deviceID, "SONG", info.ID);
                if (deleteFiles)
                {
                    Device device = C4System.Instance.ItemManager.DeviceFromID(deviceID);
                    if (device != null)
                    {
                        String delPath = C4System.Instance.MediaManager.GetAbsoluteAudioPath(device, info.Location);
                        delPath = C4System.Instance.MediaManager.GetNormalizeAudioPath(delPath);
                        if (delPath != null)
                        {
                            if (File.Exists(delPath))
                            {
                                try
                                {
                                    File.Delete(delPath);
                                }
                                catch (Exception ex)
                                {
                                    C4System.ShowMessageBox(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                            }
                            string dir = Path.GetDirectoryName(delPath);
                            if (Directory.Exists(dir) && Directory.GetFiles(dir, "*.mp3").Length == 0 && Directory.GetDirectories(dir).Length == 0)
                            {
                                // Remove empty directories
                                try
                                {
                                    Directory.Delete(dir, true);
                                }
                                catch (Exception ex)
                                {
                                    log.Error(String.Format("Error removing directory: {0}", dir), ex);
                                }
                            }
                        }
                    }
                }
                // The param names iddevice, idmedia and type must match what
                // OnControllerNotification reads. For example, device 12 and album 40 make the
                // handler fetch album 40 as ALBUM and raise MediaModified for device 12.
                OnControllerNotification("OnMediaInfoModified", 
                    String.Format("<c4soap name=\"OnMediaInfoModified\">" +
                    "<param name=\"iddevice\" type=\"Number\">{0}</param>" +
                    "<param name=\"idmedia\" type=\"Number\">{1}</param>" +
                    "<param name=\"type\" type=\"string\">ALBUM</param>" +
                    "</c4soap>", deviceID, album.ID));
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error removing media for device: {0} type: {1} mediaID: {2}.",
                    deviceID, "SONG", info.ID), e);
                throw e;
            }
        }

        /// <summary>
        /// Makes one removal call per song, then sends a single album notification at the end. A
        /// controller failure on any song stops the loop and skips the notification. File and
        /// folder errors show a message and are logged, but the loop continues. The emptied-folder
        /// check shares the file delete's try, so a failed delete skips it. The device is looked up
        /// again for every song.
        /// </summary>
        public void RemoveSongsFromAlbum(int deviceID, AlbumInfo album, ArrayList songs, bool deleteFiles)
        {
            try
            {
                foreach (SongInfo individualSong in songs)
                {
                    C4System.Instance.Controller.RemoveMediaData(deviceID, "SONG", individualSong.ID);
                    if (deleteFiles)
                    {
                        Device device = C4System.Instance.ItemManager.DeviceFromID(deviceID);
                        if (device != null)
                        {
                            String delPath = C4System.Instance.MediaManager.GetAbsoluteAudioPath(device, individualSong.Location);
                            delPath = C4System.Instance.MediaManager.GetNormalizeAudioPath(delPath);
                            if (delPath != null)
                            {
                                try
                                {
                                    File.Delete(delPath);
                                    string dir = Path.GetDirectoryName(delPath);

                                    if (Directory.GetFiles(dir, "*.mp3").Length == 0 && Directory.GetDirectories(dir).Length == 0)
                                    {
                                        Directory.Delete(dir, true);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    C4System.ShowMessageBox(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    log.Error(String.Format("Error removing file/directory: {0}", delPath), ex);
                                }

                            }
                        }

                    }
                }
                OnControllerNotification("OnMediaInfoModified",
                    String.Format("<c4soap name=\"OnMediaInfoModified\">" +
                    "<param name=\"iddevice\" type=\"Number\">{0}</param>" +
                        "<param name=\"idmedia\" type=\"Number\">{1}</param>" +
                    "<param name=\"type\" type=\"string\">ALBUM</param>" +
                    "</c4soap>", deviceID, album.ID));
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error removing media for device: {0} type: {1}.",
                    deviceID, "SONG"), e);
                throw e;
            }
        }



        /// <summary>
        /// The type string comes from AudioOnly, as in AddBroadcastMedia, and the same expression
        /// appears in the log message.
        /// </summary>
        public void RemoveBroadcastInfo(int deviceID, BroadcastInfo info)
        {
            try
            {
                C4System.Instance.Controller.RemoveMediaData(deviceID, info.AudioOnly ? "BROADCAST_AUDIO" : "BROADCAST_VIDEO", info.ID);
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error removing media for device: {0} type: {1} mediaID: {2}.",
                    deviceID, info.AudioOnly ? "BROADCAST_AUDIO" : "BROADCAST_VIDEO", info.ID), e);
                throw e;
            }
        }

        /// <summary>
        /// The type ALL asks the controller to drop every media record for the device.
        /// ImportDeviceMedia calls this first when removeOld is set.
        /// </summary>
        public void RemoveMediaByDevice(int idDevice)
        {
            try
            {
                C4System.Instance.Controller.RemoveMediaByDevice(idDevice, "ALL");
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error removing media for device: {0}",
                    idDevice), e);
                throw e;
            }
        }

        /// <summary>
        /// Clears playlists for every device in one controller call; failures are logged and
        /// rethrown.
        /// </summary>
        public void RemoveAllPlaylists()
        {
            try
            {
                C4System.Instance.Controller.RemoveAllPlaylists();
            }
            catch (Exception e)
            {
                log.Error("Error removing all playlists.", e);
                throw e;
            }
        }
        #endregion // Remove methods

        #region AMG Lookup methods
        /// <summary>
        /// Opens a TCP connection to port 6500 on the controller's address and writes the request
        /// as UTF-8. It then reads up to 1024 bytes at a time until the peer closes the stream or
        /// an IOException occurs, appending each chunk's decoded text. Any failure in connecting or
        /// writing returns the text ERROR, which FindCDByToc and FindDVDByToc test for.
        /// </summary>
        private string DoTocLookup(string toc)
        {
            string resultXml = "ERROR";
            try
            {
                TcpClient client = new TcpClient(C4System.Instance.Controller.IPAddress, 6500);
                if (client != null)
                {
                    NetworkStream stream = client.GetStream();
                    if (stream != null)
                    {
                        byte[] outbuf = System.Text.Encoding.UTF8.GetBytes(toc);
                        stream.Write(outbuf, 0, outbuf.Length);

                        byte[] buffer = new byte[1024];
                        StringBuilder sb = new StringBuilder(1024);
                        bool reading = true;
                        while (reading)
                        {
                            try
                            {
                                // Read blocks until data arrives, so the reply counts as complete
                                // only when the controller closes the connection and Read returns
                                // 0.
                                int n = stream.Read(buffer, 0, buffer.Length);
                                if (n > 0)
                                {
                                    sb.Append(System.Text.Encoding.UTF8.GetString(buffer, 0, n));
                                }
                                else
                                {
                                    reading = false;
                                }
                            }
                            catch (IOException e)
                            {
                                string foo = e.Message;
                                reading = false;
                            }
                        }
                        resultXml = sb.ToString();
                    }
                }
            }
            catch (Exception exc)
            {
                resultXml = "ERROR";
                log.Error("Error doing TOC lookup", exc);
            }
            return resultXml;
        }

        /// <summary>
        /// Sends "CDX" + toc + a newline. A reply containing &lt;notFound /&gt; or equal to ERROR
        /// sets the title to Unknown CD. Otherwise the first album element fills the object through
        /// FromAMGXml; if none exists, FromAMGXml receives null. The method always returns an
        /// AlbumInfo, with the title Error when an exception occurs.
        /// </summary>
        public AlbumInfo FindCDByToc(string toc)
        {
            AlbumInfo album = new AlbumInfo();
            try
            {
                string str = String.Format("CDX{0}\n", toc);

                string resultXml = DoTocLookup(str);
                if (resultXml.IndexOf("<notFound />") >= 0 || resultXml == "ERROR")
                {
                    log.Warn(String.Format("Unknown CD TOC: {0}", toc));
                    album.Title = "Unknown CD";
                }
                else
                {
                    XmlDocument doc = XmlConvert.CreateDocument(resultXml);
                    if (doc != null)
                    {
                        album.FromAMGXml(doc.SelectSingleNode("//album"));
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Error finding CD by TOC", e);
                album.Title = "Error";
            }
            return album;
        }

        /// <summary>
        /// Same flow as FindCDByToc with a "DVX" prefix, reading the first dvd element, and with
        /// the titles Unknown DVD and Error.
        /// </summary>
        public MovieInfo FindDVDByToc(string toc)
        {
            MovieInfo dvd = new MovieInfo();
            try
            {
                string str = String.Format("DVX{0}\n", toc);
                string resultXml = DoTocLookup(str);
                if (resultXml.IndexOf("<notFound />") >= 0 || resultXml == "ERROR")
                {
                    log.Warn(String.Format("Unknown DVD TOC: {0}", toc));
                    dvd.Title = "Unknown DVD";
                }
                else
                {
                    XmlDocument doc = XmlConvert.CreateDocument(resultXml);
                    if (doc != null)
                    {
                        dvd.FromAMGXml(doc.SelectSingleNode("//dvd"));
                    }
                }
            }
        	catch(Exception e)
        	{
                log.Error("Error finding DVD by TOC", e);
                dvd.Title = "Error";
        	}
            return dvd;
        }
        #endregion // AMG Lookup methods

        #region Import/Export methods

        /// <summary>
        /// Gathers the device's movies, broadcasts and albums, plus all playlists, which are not
        /// filtered by device. They are written as
        /// &lt;media&gt;&lt;version&gt;2&lt;/version&gt;&lt;broadcasts/&gt;&lt;movies/&gt;&lt;albums/&gt;&lt;playlists/&gt;&lt;/media&gt;,
        /// each section holding its items. Each getter returns a list or throws, so the result is
        /// not null whenever this returns normally, even for a device with no media.
        /// </summary>
        internal string GetAllMediaByDevice(Device device)
        {
            string mediaXml = null;

            ArrayList movies = GetMovieMediaByDevice(device.ID);
            ArrayList broadcasts = GetBroadcastMediaByDevice(device.ID);
            ArrayList albums = GetAlbumMediaByDevice(device.ID);
            List<PlaylistInfo> playlists = GetAllPlaylistsWithDetails();

            if (movies != null || broadcasts != null || albums != null)
            {
                // The wait cursor is set after the controller queries above, so it shows only
                // while the XML is written.
                Cursor.Current = Cursors.WaitCursor;

                StringWriter sw = new StringWriter();
                XmlTextWriter writer = new XmlTextWriter(sw);
                writer.Formatting = System.Xml.Formatting.Indented;
                writer.WriteStartElement("media");
                writer.WriteStartElement("version");
                writer.WriteString("2");
                writer.WriteEndElement(); // version 

                if (broadcasts != null)
                {
                    writer.WriteStartElement("broadcasts");
                    foreach (BroadcastInfo info in broadcasts)
                    {
                        // Item XML is inserted raw and not re-indented, so each ToXml(true) result
                        // must already be well-formed.
                        writer.WriteRaw(info.ToXml(true));
                    }
                    writer.WriteEndElement(); // broadcasts
                }

                if (movies != null)
                {
                    writer.WriteStartElement("movies");
                    foreach (MovieInfo info in movies)
                    {
                        writer.WriteRaw(info.ToXml(true));
                    }
                    writer.WriteEndElement(); // movies
                }

                if (albums != null)
                {
                    writer.WriteStartElement("albums");
                    foreach (AlbumInfo info in albums)
                    {
                        writer.WriteRaw(info.ToXml(true));
                    }
                    writer.WriteEndElement(); // albums
                }

                if (playlists != null)
                {
                    writer.WriteStartElement("playlists");
                    foreach (PlaylistInfo info in playlists)
                    {
                        writer.WriteRaw(info.ToXml());
                    }
                    writer.WriteEndElement(); // playlists
                }

                // Close "media" element
                writer.WriteEndElement();
                writer.Close();

                mediaXml = sw.ToString();

                Cursor.Current = Cursors.Default;
            }
            return mediaXml;
        }

        /// <summary>
        /// The XML is built before the save dialog opens, so cancelling discards finished work.
        /// Errors are logged and shown in a message box, not rethrown.
        /// </summary>
        public void ExportDeviceMedia(Device device)
        {
            try
            {
                string mediaXml = GetAllMediaByDevice(device);
                if (mediaXml != null)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.Filter = "XML Files(*.xml)|*.xml";
                    // OwnerWindow is passed as the owner, so the dialog is modal to that window.
                    if (DialogResult.OK == dlg.ShowDialog(C4System.OwnerWindow))
                    {
                        using (StreamWriter writer = File.CreateText(dlg.FileName))
                        {
                            writer.Write(mediaXml);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Error exporting device media", e);
                C4System.ShowMessageBox(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

        }

        /// <summary>
        /// From the document node, ./project/device_media means a device_media child of a root
        /// element named project. The user is asked first; on Yes, LoadMediaForm receives that node
        /// and does the restore.
        /// </summary>
        internal void LoadMediaData(XmlDocument xmlDoc)
        {
            XmlNode mediaNode = xmlDoc.SelectSingleNode("./project/device_media");

            if (mediaNode != null)
            {
                string msg = "The project you are loading contains media information.\nWould you like to restore it?\n\nIt could take several minutes to complete.";
                if (DialogResult.Yes == C4System.ShowMessageBox(msg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    LoadMediaForm f = new LoadMediaForm();
                    f.MediaNode = mediaNode;
                    // ShowDialog blocks until the form closes. A form shown modally is not
                    // disposed on close, hence the explicit Dispose.
                    f.ShowDialog();
                    f.Dispose();
                }
            }
        }

        /// <summary>
        /// Parses the exported node with ExportedMedia.parse, then re-adds movies, broadcasts,
        /// albums and playlists in that order, one controller call per item. Returned IDs are
        /// ignored, and a failing add propagates, stopping the remaining items.
        /// </summary>
        private void LoadMediaByDevice(int deviceID, XmlNode node)
        {
            ExportedMedia thisExportMedia = ExportedMedia.parse(deviceID, node);
            
            foreach (MovieInfo info in thisExportMedia.movies)
            {
                AddMovieMedia(deviceID, info);
            }

            foreach (BroadcastInfo info in thisExportMedia.broadcasts)
            {
                AddBroadcastMedia(deviceID, info);
            }

            foreach (AlbumInfo info in thisExportMedia.albums)
            {
                AddAlbumMedia(deviceID, info);
            }
            
            foreach (PlaylistInfo info in thisExportMedia.playlists)
            {
               AddPlaylistMedia(deviceID, info);
            }
        }

        /// <summary>
        /// With removeOld, the device's media is removed before the file is read, so that removal
        /// stands even if loading then fails. Any exception, including one from the removal, shows
        /// the same invalid-XML message and is not rethrown.
        /// </summary>
        public void ImportDeviceMedia(string fileName, Device device, bool removeOld)
        {
            StreamReader reader = null;
            try
            {
                if (removeOld)
                {
                    RemoveMediaByDevice(device.ID);
                }

                XmlDocument doc = new XmlDocument();
                // A null resolver keeps Load from resolving external resources such as a DTD or
                // external entities.
                doc.XmlResolver = null;
                reader = new StreamReader(fileName);
                doc.Load(reader);
                reader.Close();
                // Takes the first media element at any depth, which is the root in files written
                // by ExportDeviceMedia.
                XmlNode node = doc.SelectSingleNode("//media");
                if (node != null)
                {
                    LoadMediaByDevice(device.ID, node);
                }
                else
                {
                    String msg = String.Format("The file {0} is not in the correct media list format", fileName);
                    MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception )
            {
                String msg = String.Format("The file {0} is not a valid media list.\n\nLikely not valid XML.", fileName);
                MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
        #endregion // Import/Export methods
        #region C4SOAP callback
        /// <summary>
        /// Dispatches controller notifications by name and ignores unknown names. Each branch
        /// parses the c4soap XML and reads param elements by their name attribute. Add and modify
        /// notifications fetch the full record from the controller before raising the matching
        /// C4System event, and IDs equal to -1 are skipped in those branches.
        /// </summary>
        private void OnControllerNotification(string name, string xml)
        {
            if (name == "OnSongLinkedToAlbum")
            {
                 XmlDocument doc = XmlConvert.CreateDocument(xml);
                 if (doc != null)
                 {
                     // The song is fetched, and its Track is overwritten with the notification's
                     // sequence before SongAddedToPlaylist is raised, so listeners get the
                     // playlist position: sequence 3 sets Track to "3".
                     int albumID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idalbum']"));
                     int songID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idsong']"));
                     int sequence = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='sequence']"));
                     if (songID != -1 && albumID != -1)
                     {
                         string songXml = C4System.Controller.GetMediaInfo(songID, "SONG");
                         XmlDocument sdoc = XmlConvert.CreateDocument(songXml);
                         if (sdoc != null)
                         {
                             SongInfo song = new SongInfo();
                             song.FromXml(sdoc.SelectSingleNode("//song"));
                             song.Track = sequence.ToString();
                             C4System.Instance.FireSongAddedToPlaylist(albumID, song);
                         }
                     }
                 }
            }
            else if (name == "OnMediaInfoAdded")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    // type chooses which element of the reply is parsed: album, playlist (into an
                    // AlbumInfo flagged PlayList), movie or broadcast. SONG leaves info null and
                    // instead refetches the song's parent album, raising MediaModified for it.
                    // Other types raise nothing.
                    int mediaID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idmedia']"));
                    int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
                    string type = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='type']"));
                    if (mediaID != -1 && deviceID != -1 && type.Length > 0)
                    {
                        string mediaXml = C4System.Controller.GetMediaInfo(mediaID, type);
                        XmlDocument mdoc = XmlConvert.CreateDocument(mediaXml);
                        if (mdoc != null)
                        {
                            MediaInfo info = null;
                            if (type == "ALBUM")
                            {
                                info = new AlbumInfo();
                                info.FromXml(mdoc["album"]);
                            }
                            else if (type == "PLAYLIST")
                            {
                                AlbumInfo playlistInfo = new AlbumInfo();
                                playlistInfo.PlayList = true;
                                playlistInfo.FromXml(mdoc["playlist"]);
                                info = playlistInfo;
                            }
                            else if (type == "SONG")
                            {
                                // Get the parent album.
                                XmlNode albumIdNode = mdoc.SelectSingleNode("song/album_id");
                                XmlNode deviceIdNode = mdoc.SelectSingleNode("song/device_id");
                                if (albumIdNode != null && deviceIdNode != null)
                                {
                                    int albumID = 0;
                                    int songDeviceID = 0;
                                    // Both IDs must parse as integers, or no event is raised.
                                    if (int.TryParse(albumIdNode.InnerText, out albumID) && int.TryParse(deviceIdNode.InnerText, out songDeviceID))
                                    {
                                        string albumXml = C4System.Controller.GetMediaInfo(albumID, "ALBUM");
                                        XmlDocument adoc = XmlConvert.CreateDocument(albumXml);
                                        if (adoc != null)
                                        {
                                            AlbumInfo albumInfo = new AlbumInfo();
                                            albumInfo.FromXml(adoc["album"]);
                                            // Raised for the parent album, not the song, using the
                                            // device ID stored in the song record rather than the
                                            // notification's.
                                            C4System.Instance.FireMediaModified(songDeviceID, albumInfo);
                                        }
                                    }
                                }
                            }
                            else if (type == "MOVIE")
                            {
                                info = new MovieInfo();
                                info.FromXml(mdoc["movie"]);
                            }
                            else if (type == "BROADCAST_AUDIO" || type == "BROADCAST_VIDEO")
                            {
                                info = new BroadcastInfo();
                                info.FromXml(mdoc["broadcast"]);
                            }

                            if (info != null)
                            {
                                // Only ALBUM, PLAYLIST, MOVIE and the two broadcast types reach
                                // this point with info set.
                                C4System.Instance.FireMediaAdded(deviceID, info);
                            }
                        }
                    }
                }
            }
            else if (name == "OnMediaDeviceChanged")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
                    C4System.Instance.FireMediaDeviceChanged(deviceID);
                }
            }
            else if (name == "OnMediaInfoModified")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    int mediaID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idmedia']"));
                    int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
                    string type = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='type']"));
                    // Fetches the record the same way as the added case, but PLAYLIST and SONG
                    // both read the album element into an AlbumInfo. MediaModified is raised for
                    // every parsed reply, with info null when type matched no branch, so listeners
                    // must accept null.
                    if (mediaID != -1 && deviceID != -1 && type.Length > 0)
                    {
                        string mediaXml = C4System.Controller.GetMediaInfo(mediaID, type);
                        XmlDocument mdoc = XmlConvert.CreateDocument(mediaXml);
                        if (mdoc != null)
                        {
                            MediaInfo info = null;
                            if (type == "ALBUM")
                            {
                                info = new AlbumInfo();
                                info.FromXml(mdoc["album"]);
                            }
                            else if (type == "PLAYLIST")
                            {
                                AlbumInfo playlistInfo = new AlbumInfo();
                                playlistInfo.PlayList = true;
                                playlistInfo.FromXml(mdoc["album"]);
                                info = playlistInfo;
                            }
                            else if (type == "SONG")
                            {
                                AlbumInfo songInfo = new AlbumInfo();
                                songInfo.FromXml(mdoc["album"]);
                                info = songInfo;
                            }
                            else if (type == "MOVIE")
                            {
                                info = new MovieInfo();
                                info.FromXml(mdoc["movie"]);
                            }
                            else if (type == "BROADCAST_AUDIO" || type == "BROADCAST_VIDEO")
                            {
                                info = new BroadcastInfo();
                                info.FromXml(mdoc["broadcast"]);
                            }

                            C4System.Instance.FireMediaModified(deviceID, info);
                        }
                    }
                }
            }
            else if (name == "OnMediaDataRemoved")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    // Passes the IDs and type straight on, with no -1 check and no controller
                    // fetch.
                    int mediaID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idmedia']"));
                    int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
                    string type = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='type']"));
                    C4System.Instance.FireMediaRemoved(deviceID, mediaID, type);
                }
            }
            else if (name == "OnMediaRemovedFromDevice")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
                    string type = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='type']"));
                    // AllMediaRemoved is raised only when the device ID still names a known system
                    // item.
                    SystemItem item = C4System.Instance.ItemManager.ItemFromID(deviceID);
                    if (item != null)
                    {
                        C4System.Instance.FireAllMediaRemoved(deviceID, type);
                    }
                }
            }
            else if( name == "OnSongRemovedFromPlaylist" )
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    // Album and song IDs are forwarded without any -1 check.
                    int albumID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idalbum']"));
                    int songID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idsong']"));
                    C4System.Instance.FireSongRemovedFromPlaylist(albumID, songID);
                }
            }
        }
		#endregion C4SOAP callback
    }
}
