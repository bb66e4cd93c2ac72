namespace Quasario.Client
{
	using Ionic.Zip;
	using System.Data.SQLite;
	using System;
	using System.IO;
	using System.Collections;
	using System.Diagnostics;

	/// <summary>
	/// Class that helps cleanup the C4System class.
	/// </summary>
	public class ProjectFiles
	{
		#region SQLITE3 migration of *.c4p and *.mmdb

		/// <summary>
		/// Function for checking if the *.mmdb file needs to be updated to sqlite3.
		/// </summary>
		/// <param name="mmdbPathName">Pathname of the Member Database file.</param>
		/// <returns>Whether this file needs to be updated.</returns>
		internal static bool doesMmdbNeedToBeUpdatedToSqlite3(string mmdbPathName)
		{
			//1.  Open existing database and get the version.
			//2.  DatabaseVersions have the following values:
			//      2 is SQLite 2.*
			//      3 is SQLite 3.*

			bool rVal = true;
			// Declared outside the try so the finally block can close it even when Open or the
			// query throws.
			SQLiteConnection conn = null;
			try
			{
				conn = new SQLiteConnection("Data Source="+ mmdbPathName);
				conn.Open();
				
				// The version is read from the mmdb table of the database itself.
				SQLiteCommand cmd = new SQLiteCommand("SELECT version FROM mmdb", conn);
				object rObj = cmd.ExecuteScalar();
				int v = System.Convert.ToInt32(rObj);
				// Any value below 3 means the SQLite 2 format. For example, version 2 returns true
				// and version 3 returns false.
				if (v < 3) 
				{
					rVal = true;
				}
				else
				{
					rVal = false;
				}
			}
			catch
			{
				// Any failure to open or query the file counts as an old database, so an
				// unreadable file is sent to migration rather than skipped.
				rVal = true;
			}
			finally
			{
				if (conn != null) conn.Close();
			}
			return rVal;
		}

		/// <summary>
		/// Function for migrating the *.mmdb file to location old to new using the external sqlite3.exe.
		/// </summary>
		/// <param name="pathNameOld">Pathname of the Member Database file to be migrated.</param>
		/// <param name="pathNameNew">Pathname of the migrated Member Database file.</param>
		public static void migrateToSqlite3(string pathNameOld, string pathNameNew)
		{
			// The dump of the old file is piped into sqlite3 to rebuild it at the new path. The
			// pipe needs cmd.exe, hence "/c". Paths are quoted so spaces survive.
			string cmdLine = string.Format("sqlite.exe \"{0}\" .dump | sqlite3 \"{1}\"", pathNameOld, pathNameNew);
			string arguments = "/c " + cmdLine;
			ProcessStartInfo si = new ProcessStartInfo("cmd.exe");
			si.Arguments = arguments;
			// Both tools are looked up relative to the startup directory.
			si.WorkingDirectory = FileManager.StartupPath;
			si.WindowStyle = ProcessWindowStyle.Hidden;
			Process proc = Process.Start(si);
			// Blocks until the whole pipe has finished, so the new file is complete when this
			// returns.
			proc.WaitForExit();
		}
		#endregion

		#region ZIP_TAR_C4P

		/// <summary>
		/// Function for untarring all the tar files in a directory (migrates 3.0.x projects)
		/// </summary>
		/// <param name="directory">Directory to migrate all tar files</param>
		internal static void unTarFilesInDir(string directory)
		{
			FileManager fm = new FileManager();
			ArrayList list = fm.GetAllFilesInDirectory(directory, "*.tar", true);
			foreach (object o in list)
			{
				string fileName = Convert.ToString(o);
				// The list entries are combined with the directory, so they must be names relative
				// to it.
				fileName = Path.Combine(directory, fileName);
				ProcessStartInfo si = new ProcessStartInfo(Path.Combine(FileManager.StartupPath, "tar.exe"));
				si.Arguments = string.Format("-xf \"{0}\"", fileName);
				// Running in the archive's own directory makes the contents land beside it.
				si.WorkingDirectory = directory;
				si.WindowStyle = ProcessWindowStyle.Hidden;
				Process proc = Process.Start(si);
				proc.WaitForExit();
				if (proc.ExitCode != 0) continue;
				// The archive is deleted only after tar has exited without error, so each .tar is
				// replaced by its contents and one that fails to extract is kept.
				File.Delete(fileName);
			}
		}
		/// <summary>
		/// Function for tarring all the directories in the container (3.2.x projects being partially archived are migrated).
		/// </summary>
		/// <param name="container">Container directory.</param>
		internal static void tarDirectories(String container)
		{
			string[] searchDirs = Directory.GetDirectories(container, "*.*", SearchOption.TopDirectoryOnly);
			foreach (string path in searchDirs)
			{
				// Only the leaf name is passed and tar runs inside the container, so the archive
				// stores paths relative to the container.
				string directory = Path.GetFileName(path);
				string fileName = directory + ".tar";
				ProcessStartInfo si = new ProcessStartInfo(Path.Combine(FileManager.StartupPath, "tar.exe"));
				si.Arguments = string.Format("-cf \"{0}\" \"{1}\"", fileName, directory);
				si.WorkingDirectory = container;
				si.WindowStyle = ProcessWindowStyle.Hidden;
				Process proc = Process.Start(si);
				proc.WaitForExit();
				if (proc.ExitCode != 0) continue;
				// Each directory is removed recursively once tar has archived it without error,
				// which leaves only archives at the top level; a failed one is kept.
				Directory.Delete(path, true);
			}
		}

		/// <summary>
		/// Function for extracting the contents of a project file to the specified directory
		/// </summary>
		/// <param name="projectPathName">Full path and name of the project file</param>
		/// <param name="directory">Directory to extract project contents to</param>
		internal static void extractProjectToDirectory(string projectPathName, string directory)
		{
			using (ZipFile zip = ZipFile.Read(projectPathName))
			{
				// Every entry is checked before anything is extracted, so one escaping entry
				// aborts the call with nothing written.
				foreach (string entryName in zip.EntryFileNames)
				{
					if (!isEntryInsideDirectory(directory, entryName))
					{
						throw new IOException(string.Format("Project entry \"{0}\" lies outside the extraction directory.", entryName));
					}
				}
				// true overwrites files that already exist in the directory.
				zip.ExtractAll(directory, ExtractExistingFileAction.OverwriteSilently);
			}
		}

		private static bool isEntryInsideDirectory(string directory, string entryName)
		{
			// A null or empty directory means the current directory.
			string baseFull = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
			// The trailing separator stops a sibling from passing the prefix test. With base
			// C:\proj\, the entry ..\proj2\x resolves to C:\proj2\x, which does not start with
			// C:\proj\.
			if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseFull += Path.DirectorySeparatorChar;
			}
			string entryFull = Path.GetFullPath(Path.Combine(baseFull, entryName));
			// Case is ignored, as it is in Windows paths.
			return entryFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Function for converting a directory to a project file.
		/// </summary>
		/// <param name="directory">Directory to convert to a project file.</param>
		/// <param name="projectPathName">New pathname of the project file.</param>
		internal static void convertDirectoryToProject(string directory, string projectPathName)
		{
			// Project File Locations...
			string projectXmlFile = Path.Combine(directory, "project.xml");
			string mmdbFile = Path.Combine(directory, "mm.db");
			string imagesDirectory = Path.Combine(directory, "images");

			using (ZipFile zip = new ZipFile(projectPathName))
			{
				// An empty archive path puts the files at the root, so the entries are named
				// exactly "project.xml" and "mm.db", the name doesC4pNeedToBeSqliteUpdated looks
				// for.
				zip.AddFile(projectXmlFile, "");
				zip.AddFile(mmdbFile, "");
				// The images folder is optional; a project without one still packs.
				if (Directory.Exists(imagesDirectory))
				{
					zip.AddDirectory(imagesDirectory, "images");
				}
				zip.Save();
			}
		}
		/// <summary>
		/// Function for checking if the *.c4p file needs to be updated to sqlite3.
		/// </summary>
		/// <param name="projectPathName">Project file being checked.</param>
		/// <returns>Whether the project needs to be updated.</returns>
		internal static bool doesC4pNeedToBeSqliteUpdated(string projectPathName)
		{
			//1.  Open project and read the mm.db.
			//2.  Save mm.db to tmp file on disk.
			//3.  Open database and get the version.
			//4.  DatabaseVersions have the following values:
			//      2 is SQLite 2.*
			//      3 is SQLite 3.*

			using (ZipFile zip = new ZipFile(projectPathName))
			{
				// A project with no mm.db entry is reported as not needing the update.
				if (!zip.EntryFileNames.Contains("mm.db"))
				{
					return false;
				}
				//Get Temp File Name
				string tmpFilePath = Path.GetTempFileName();

				//Extract a specific entry to a Stream for writing.
				FileStream fs = new FileStream(tmpFilePath, FileMode.Create);
				// The database is copied to a temp file because the SQLite connection opens a file
				// path.
				zip["mm.db"].Extract(fs);
				fs.Close();
				fs = null;

				//Does mmdb need to be updated
				bool rVal = doesMmdbNeedToBeUpdatedToSqlite3(tmpFilePath);

				//Delete tmp file
				File.Delete(tmpFilePath);
				// The temp file is deleted before the result is returned.
				return rVal;
			}
		}

		#endregion
	};

}
