using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Collections.Generic;
using Quasario;
using System.Data.SQLite;

namespace Quasario.Client
{
	/// <summary>
	/// SQL scalar function used by the migration queries to move an image name into a two-character
	/// subfolder, e.g. "ab123.jpg" becomes "ab/ab123.jpg".
	/// </summary>
	[SQLiteFunction(Name = "AddImgPrefix", Arguments = 1, FuncType = FunctionType.Scalar)]
	class AddImgPrefix : SQLiteFunction
	{
		public override object Invoke(object[] args)
		{
			string img = Convert.ToString(args[0]);
			// Names of two characters or fewer, and a NULL argument converted to an empty string,
			// are returned unchanged.
			if (img.Length > 2)
				img = img.Substring(0, 2) + "/" + img;
			return img;
		}
	}

	[SQLiteFunction(Name = "MakeSortName", Arguments = 1, FuncType = FunctionType.Scalar)]
	class MakeSortName : SQLiteFunction
	{
		// I'm trying to mimic the behavior of C4MediaDBStore::getSortName(). It's important
		// that this function and that one produce the same SortName outputs
		// for the same title inputs.
		public override object Invoke(object[] args)
		{
			// A NULL title converts to an empty string here, so the sort name is "" rather than
			// NULL.
			string sortName = Convert.ToString(args[0]);
			sortName = sortName.ToLower();

			// check if the sort name begins with one of the article strings
			int len = sortName.Length;
			// Only a leading article followed by a space is stripped, once, after lowercasing:
			// "The Matrix" gives "matrix", while "Theory" and "A" are kept whole.
			if (len >= 2 && sortName.Substring(0, 2) == "a ")
				return sortName.Substring(2);
			else if (len >= 3 && sortName.Substring(0, 3) == "an ")
				return sortName.Substring(3);
			else if (len >= 4 && sortName.Substring(0, 4) == "the ")
				return sortName.Substring(4);
			else
				return sortName;
		}
	}

	/// <summary>
	/// Updater2to3 is a class used to update a v2 MediaDatabase (ie mm.db) file to a v3 database (still mm.db, too).
	/// </summary>
	public class Updater2to3
	{
		/// <summary>
		/// The event called when progress on the update is made
		/// </summary>
		/// <param name="percentComplete"> An integer from 0 to 100 representing the progress on the update</param>
		/// <param name="status"> A string representing what is currently happening to update the file</param>
		public delegate void UpdateProgressHandler(int percentComplete, string status);
		/// <summary>
		/// The event that gets invoked when progress on the update is made
		/// </summary>
		public event UpdateProgressHandler ProgressUpdated;

		// internal methods/members


		// Generates a filename for the updated project that does not exist yet
		internal static string getUpdatedProjectName(string projectPathName)
		{
			string name = Path.GetFileNameWithoutExtension(projectPathName);
			string dir = Path.GetDirectoryName(projectPathName);
			string unqualifiedAttempt = name + "_updated.c4p";
			string qualifiedAttempt = Path.Combine(dir, unqualifiedAttempt);
			while (File.Exists(qualifiedAttempt))
			{
				name = name + "_1";
				unqualifiedAttempt = name + "_updated.c4p";
				qualifiedAttempt = Path.Combine(dir, unqualifiedAttempt);
			}
			return qualifiedAttempt;
		}

		/// <summary>
		/// Given the path to a C4P, will create a new C4P in the new schema format.
		/// </summary>
		/// <param name="projectPathName"> The path to the schema 2 project </param>
		/// <param name="newProjectPathName"> The path you want the new schema 3 project </param>
		public void updateC4p(string projectPathName, string newProjectPathName)
		{
			// create a temporary directory to extract the c4p to ...
			string dirName = Path.GetFileName(newProjectPathName);
			// The temp folder is named after the new project file; "_1" is appended until no
			// folder of that name exists, so an earlier leftover is never reused.
			string tempPath = Path.Combine(Path.GetTempPath(), dirName);
			while (Directory.Exists(tempPath))
				tempPath += "_1";
			Directory.CreateDirectory(tempPath);

			// ... extract
			ProjectFiles.extractProjectToDirectory(projectPathName, tempPath);

			// convert the database to sqlite3, then update it
			string dbPath = Path.Combine(tempPath, "mm.db");
			string newDbPath = Path.Combine(tempPath, "mm.3.db");
			// The old file is converted into a separate file first; only then is the original
			// deleted and the new one moved into its place, because update() expects to find the
			// database at "mm.db".
			ProjectFiles.migrateToSqlite3(dbPath, newDbPath);
			File.Delete(dbPath);
			File.Move(newDbPath, dbPath);
			// A failed update is reported through UpdateErrors, which the caller shows; the
			// converted project is still packed, so it can be sent with the old one for analysis.
			if (!this.update(dbPath))
			{
				UpdateErrors.errorHappened = true;
				UpdateErrors.msg = "The media database update did not complete.";
			}

			// pack the directory into the new project, then clean up
			ProjectFiles.convertDirectoryToProject(tempPath, newProjectPathName);
			// This cleanup only runs when everything above succeeds; an exception from extraction,
			// migration or packing leaves the temp folder on disk.
			Directory.Delete(tempPath, true);
		}

		/// <summary>
		/// This drops the reference without closing or disposing; each helper opens and closes the
		/// connection itself.
		/// </summary>
		internal void cleanupSqlite()
		{
			m_sqlite = null;
		}

		/// <summary>
		/// Given the path to a 2.x MediaDatabase (mm.db file), will add tables that allow for compatibility with 3.x
		/// The file is updated in place.
		/// </summary>
		/// <param name="pathNameToMmdb"> The 2.x MediaDatabase </param>
		/// <returns> Whether the update succeeded </returns>
		public bool update(string pathNameToMmdb)
		{
			// initialize
			UpdateErrors.Clear();
			// The cancel flag is reset at the start of every run, so a cancel from an earlier run
			// does not stop this one.
			m_cancelling = false;
			bool result = true;

			// connect to database
			if (ProgressUpdated != null)
				ProgressUpdated(0, "Connecting to DB...");
			m_pathNameToMmdb = pathNameToMmdb;
			string dbString = "Data Source=" + pathNameToMmdb;
			// Any connection left from a previous call is released before the new one is created.
			cleanupSqlite();
			try
			{
				m_sqlite = new SQLiteConnection(dbString);

				// migrate data for each 3.x table ...
				if (m_cancelling)
					throw new Exception("Update Cancelled");

				// create all of the 3.x tables first
				if (ProgressUpdated != null)
					ProgressUpdated(5, "Making intermediate schema...");
				// Every v3 table is created under a "vv2_" prefix first, so it can sit beside the
				// v2 tables it reads from; the final rename happens only after the v2 tables are
				// dropped.
				makeIntermediateSchema();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(10, "Converting broadcast stations...");
				// The steps below depend on their order: vv2_song is filled from vv2_album_song
				// and vv2_playlist_entry, so those tables must be filled first.
				makeBroadcast();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(15, "Converting movies...");
				makeMovie();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(20, "Converting actors...");
				makeActor();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(25, "Converting directors...");
				makeDirector();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(30, "Converting albums...");
				makeAlbum();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(35, "Converting tracks...");
				makeAlbumSong();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(40, "Converting album tracks...");
				makeSongFromAlbumSong();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(45, "Converting playlists...");
				makePlaylist();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(50, "Converting playlists...");
				makePlaylistEntry();
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(60, "Converting playlist songs...");
				makeSongFromPlaylistEntry();
				// Cancelling at this point returns false directly instead of throwing, so the
				// catch block is skipped; the finally block still releases the connection.
				if (m_cancelling)
					return false;
				if (ProgressUpdated != null)
					ProgressUpdated(65, "Converting Rhapsody tracks...");
				makeRhapsodySongFromPlaylistEntry();
				if (m_cancelling)
					return false;

				// update the 3.x schema table
				if (ProgressUpdated != null)
					ProgressUpdated(75, "Updating schema...");
				// After this point the old tables are dropped, so a cancel from here on leaves a
				// database that is neither v2 nor complete v3.
				updateSchemaVersion();

				// drop remaining 2.x-only tables
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(80, "Removing old tables...");
				// The v2 tables are dropped in a single transaction, so the final names used by
				// the rename step are free.
				dropV2Tables();

				// change all 3.x table names to their final table names
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(85, "Completing table migration...");
				migrateTablesToFinalNames();

				// vacuum to drastically improve performance in the future for the db when synchronizing
				if (m_cancelling)
					throw new Exception("Update Cancelled");
				if (ProgressUpdated != null)
					ProgressUpdated(90, "Optimizing storage space...");
				// VACUUM rewrites the whole file to reclaim the space left by the dropped tables;
				// it is the last step and has no cancel check after it.
				vacuumDeadSpace();

				if (ProgressUpdated != null)
					ProgressUpdated(100, "Media Conversion Complete.");
			}
			catch
			{
				// Every error, including a cancel, is reported only as a false return; the
				// exception itself is discarded.
				result = false;
			}
			finally
			{
				cleanupSqlite();
			}

			m_sqlite = null;
			return result;
		}

		/// <summary>
		/// Cancels updating the given mmdb. Will result in the user being asked if they'd like to solely upgrade their device to the newest version.
		/// </summary>
		public void CancelUpdate()
		{
			m_cancelling = true;
		}



		// ---------- private items below this comment --------------------------------
		void executeNonQuery(string sql)
		{
			// Every statement opens and closes the connection around itself, so no step depends on
			// connection state left by another.
			try
			{
				m_sqlite.Open();
				// One call may hold several semicolon-separated statements, as in the schema, drop
				// and rename scripts.
				SQLiteCommand c = new SQLiteCommand(sql, m_sqlite);
				c.ExecuteNonQuery();
			}
			finally
			{
				if (m_sqlite != null)
					m_sqlite.Close();
			}
		}

		void makeIntermediateSchema()
		{
			// First things first, set up the database tables used in 3.0 ...
			string createSql =
					@"CREATE TABLE vv2_broadcast (
  id INTEGER  NOT NULL PRIMARY KEY,
  device_id INTEGER  NOT NULL,
  name VARCHAR(4)  NULL,
  audio_only BOOLEAN  NOT NULL,
  location VARCHAR(10)  NULL,
  genre VARCHAR(20)  NULL,
  description VARCHAR(30) NULL,
  img VARCHAR(40)
); 

CREATE TABLE vv2_actor (
  movie_id INTEGER NOT NULL,
  device_id INTEGER NOT NULL,
  name VARCHAR(35)  NULL 
);

CREATE TABLE vv2_director (
  movie_id INTEGER NOT NULL,
  device_id INTEGER NOT NULL,
  name VARCHAR(35)  NULL  
); 


CREATE TABLE vv2_movie (
  id INTEGER  NOT NULL PRIMARY KEY,
  device_id INTEGER NOT NULL,
  title VARCHAR(35)  NULL,
  sort_name VARCHAR(35)  NULL,
  location VARCHAR(80) NULL,
  description VARCHAR(50) NULL,
  genre VARCHAR(20) NULL COLLATE NOCASE,
  rating VARCHAR(5) NULL COLLATE NOCASE,
  release_company VARCHAR(15) NULL,
  release_date VARCHAR(10),
  length VARCHAR(8) NULL,
  aspect_ratio VARCHAR(10) NULL,
  img VARCHAR(40)
); 

CREATE TABLE vv2_song (
  id INTEGER  NOT NULL PRIMARY KEY,
  device_id INTEGER NOT NULL,
  song_type INTEGER NOT NULL
);

CREATE TABLE vv2_album_song (
  song_id INTEGER  NOT NULL PRIMARY KEY,
  device_id INTEGER NOT NULL,
  album_id INTEGER NOT NULL,
  artist VARCHAR(35)  NULL COLLATE NOCASE,
  name VARCHAR(35)  NULL,
  sort_name VARCHAR(35)  NULL,
  location VARCHAR(120) NULL,
  track_no INTEGER NOT NULL,
  modify_time INTEGER
);

CREATE TABLE vv2_album (
  id INTEGER  NOT NULL PRIMARY KEY,
  device_id INTEGER NOT NULL,
  title VARCHAR(35) NULL , 
  sort_name VARCHAR(35) NULL , 
  artist VARCHAR(35)  NULL COLLATE NOCASE,
  location VARCHAR(40) NULL,
  description VARCHAR(50) NULL,
  genre VARCHAR(20) NULL COLLATE NOCASE,
  record_label VARCHAR(15) NULL,
  release_date VARCHAR(10),
  img VARCHAR(40)
);

CREATE TABLE vv2_playlist (
  id INTEGER  NOT NULL PRIMARY KEY,
  name VARCHAR(20)  NULL COLLATE NOCASE
);

CREATE TABLE vv2_playlist_entry (
  playlist_id INTEGER NOT NULL,
  song_id INTEGER NOT NULL,
  sequence INTEGER NOT NULL
);

CREATE TABLE vv2_rhapsody_song (
  song_id INTEGER NOT NULL PRIMARY KEY,
  rhapsody_id VARCHAR(20) NULL
); ";

			// Running this on a database that already has the vv2_ tables fails, because the
			// CREATE statements have no IF NOT EXISTS.
			executeNonQuery(createSql);
		}

		void makeBroadcast()
		{
			// broadcast has no remarks or icon server and there are two classifications of it
			String insertSql = @"INSERT INTO vv2_broadcast " +
			@"SELECT media.id id, media.device_id device_id, XmlUnEscapeString(media.title) name, '{0}' audio_only, media.location location, XmlUnEscapeString(info.text) genre, XmlUnEscapeString(notes.text) description, AddImgPrefix(media.img) img FROM media " +
			@"LEFT JOIN info ON media.id=info.id AND info.type='genre' " +
			@"LEFT JOIN notes ON media.id=notes.id AND notes.type='description' " +
			@"WHERE media.type='{1}'";

			// The same join runs twice: '{0}' fills the audio_only column ("N" or "Y") and '{1}'
			// picks which v2 media type is copied.
			String bCastJoin = String.Format(insertSql, "N", "BROADCAST_VIDEO");
			executeNonQuery(bCastJoin);

			bCastJoin = String.Format(insertSql, "Y", "BROADCAST_AUDIO");
			executeNonQuery(bCastJoin);
		}

		private void makeMovie()
		{
			// movie does not have: parent rating, custom field, playcount, last play time, plugin, creation time, modification time
			String insertMovieSql = @"INSERT INTO vv2_movie " +
			@"SELECT media.id id, media.device_id device_id, XmlUnEscapeString(media.title) title, MakeSortName(XmlUnEscapeString(media.title)) sort_name, XmlUnEscapeString(media.location) location, XmlUnEscapeString(notes.text) description, XmlUnEscapeString(genre.text) genre, XmlUnEscapeString(rating.text) rating, XmlUnEscapeString(company.text) company, rdate.text rdate, len.text len, ratio.text ratio, AddImgPrefix(media.img) img FROM media " +
			@"LEFT JOIN notes ON media.id=notes.id AND notes.type='description' " +
			@"LEFT JOIN info genre ON media.id=genre.id AND genre.type='genre' " +
			@"LEFT JOIN info rating ON media.id=rating.id AND rating.type='rating' " +
			@"LEFT JOIN party company ON media.id=company.id AND company.type='release_company' " +
			@"LEFT JOIN info rdate ON media.id=rdate.id AND rdate.type='release_date' " +
			@"LEFT JOIN info len ON media.id=len.id AND len.type='length' " +
			@"LEFT JOIN info ratio ON media.id=ratio.id AND ratio.type='aspect_ratio' " +
			@"WHERE media.type='MOVIE' " +
			@"GROUP BY media.id";
			// GROUP BY media.id keeps one row per movie even when a side table holds several
			// matching rows, since id is the primary key of vv2_movie.
			executeNonQuery(insertMovieSql);
		}

		private void makeActor()
		{
			String insertActorSql = @"INSERT INTO vv2_actor " + 
			@"SELECT media.id, media.device_id, XmlUnEscapeString(party.text) FROM media " + 
			@"JOIN party ON media.id=party.id AND party.type='cast' AND LENGTH(party.text) > 0 AND party.seq < 10 " + 
			@"WHERE media.type='MOVIE'";
			executeNonQuery(insertActorSql);
		}

		private void makeDirector()
		{
			String insertDirSql = @"INSERT INTO vv2_director " + 
			@"SELECT media.id, media.device_id, XmlUnEscapeString(party.text) FROM media " + 
			@"JOIN party ON media.id=party.id AND party.type='directors' AND LENGTH(party.text) > 0 " + 
			@"WHERE media.type='MOVIE'";
			executeNonQuery(insertDirSql);
		}

		private void makeAlbum()
		{
			// The artist subquery returns one value; if several artist rows exist, SQLite picks
			// one of them.
			String insertAlbumSql = @"INSERT INTO vv2_album " +
			@"SELECT media.id, media.device_id, XmlUnEscapeString(media.title), MakeSortName(XmlUnEscapeString(media.title)) sort_name, " +
			@"(SELECT XmlUnEscapeString(party.text) FROM party WHERE party.id=media.id AND party.type='artist') artist, " +
			@" XmlUnEscapeString(media.location), XmlUnEscapeString(notes.text) description, XmlUnEscapeString(genre.text) genre, XmlUnEscapeString(label.text), rdate.text rdate, AddImgPrefix(media.img) FROM media " +
			@"LEFT JOIN notes ON media.id=notes.id AND notes.type='description' " +
			@"LEFT JOIN info genre ON media.id=genre.id AND genre.type='genre' " +
			@"LEFT JOIN party label ON media.id=label.id AND label.type='record_label' " +
			@"LEFT JOIN info rdate ON media.id=rdate.id AND rdate.type='release_date' " +
			@"WHERE media.type='ALBUM' " +
			@"GROUP BY media.id";
			executeNonQuery(insertAlbumSql);
		}

		private void makeAlbumSong()
		{
			String albumSongInsert = 
			@"INSERT INTO vv2_album_song " +
			@"SELECT media.id,  media.device_id,  alb.id,  " +
			@"(SELECT XmlUnEscapeString(party.text) FROM party WHERE party.id=alb.id AND party.type='artist') artist, " +
			@"XmlUnEscapeString(media.title),  " +
			@"MakeSortName(XmlUnEscapeString(media.title)) sort_name,  " +
			@"Base64Decode(media.location),  media_child.seq, '' " +
			@"FROM media  " +
			@"JOIN media alb ON media.family=alb.id  " +
			@"JOIN media_child ON media.id=media_child.child_id AND media_child.id=alb.id  " +
			@"WHERE media.type='SONG' " +
			@"GROUP BY media.id";
			executeNonQuery(albumSongInsert);
		}

		private void makeSongFromAlbumSong()
		{
			// Every album track becomes a song of type 0 with the same id.
			String songInsert = @"INSERT INTO vv2_song SELECT song_id, device_id, 0 FROM vv2_album_song";
			executeNonQuery(songInsert);
		}

		private void makePlaylist()
		{
			// create playlist without remarks or icon server
			String playlistInsert = @"INSERT INTO vv2_playlist SELECT id, XmlUnEscapeString(title) FROM media WHERE type='PLAYLIST'";
			executeNonQuery(playlistInsert);
		}

		private void makePlaylistEntry()
		{	
			String playlistEntryInsert = 
			@"INSERT INTO vv2_playlist_entry SELECT ply.id, songs.child_id, songs.seq " + 
			@"FROM media ply  " + 
			@"JOIN media_child songs ON songs.id=ply.id " + 
			@"JOIN media entry ON songs.child_id=entry.id  " + 
			@"WHERE ply.type='PLAYLIST'";
			executeNonQuery(playlistEntryInsert);
		}

		private void makeSongFromPlaylistEntry()
		{
			// make songs for the rhapsody entries of playlists
			String songInsert = 
			@"INSERT INTO vv2_song SELECT DISTINCT song_id, 0, 1 FROM vv2_playlist_entry JOIN media ON song_id=media.id AND media.type='RHAPSODY_SONG'";
			executeNonQuery(songInsert);
		}

		private void makeRhapsodySongFromPlaylistEntry()
		{
			String songInsert = 
			@"INSERT INTO vv2_rhapsody_song SELECT DISTINCT song_id, media.title FROM vv2_playlist_entry JOIN media ON media.id=vv2_playlist_entry.song_id AND media.type='RHAPSODY_SONG'";
			executeNonQuery(songInsert);
		}

		void updateSchemaVersion()
		{
			// The row with key 1 is written with version 3 and the current time, replacing any
			// earlier version row.
			String query = @"INSERT OR REPLACE INTO mmdb VALUES(1, 3, DATETIME('now'))";
			executeNonQuery(query);
		}

		void dropV2Tables()
		{
			String drop = 
			@"BEGIN TRANSACTION;" +
			@"DROP TABLE IF EXISTS album;" +
			@"DROP TABLE IF EXISTS info;" +
			@"DROP TABLE IF EXISTS media;" +
			@"DROP TABLE IF EXISTS media_child;" +
			@"DROP TABLE IF EXISTS media_summary;" +
			@"DROP TABLE IF EXISTS notes;" +
			@"DROP TABLE IF EXISTS party;" +
			@"DROP TABLE IF EXISTS party_artist;" +
			@"DROP TABLE IF EXISTS toc;" + 
			@"END TRANSACTION;";
			executeNonQuery(drop);
		}

		void migrateTablesToFinalNames()
		{
			List<string> tableNames = new List<string>();
			tableNames.Add("actor");
			tableNames.Add("album");
			tableNames.Add("album_song");
			tableNames.Add("broadcast");
			tableNames.Add("director");
			tableNames.Add("movie");
			tableNames.Add("playlist");
			tableNames.Add("playlist_entry");
			tableNames.Add("rhapsody_song");
			tableNames.Add("song");

			String rename = "BEGIN TRANSACTION;";
			foreach (string table in tableNames)
				rename = rename + String.Format("ALTER TABLE vv2_{0} RENAME TO {0};", table);
			rename = rename + "END TRANSACTION;";
			executeNonQuery(rename);
		}

		void vacuumDeadSpace()
		{
			String vac = @"VACUUM";
			executeNonQuery(vac);
		}

		private string m_pathNameToMmdb;
		private bool m_cancelling;
		private SQLiteConnection m_sqlite;
	}
}
