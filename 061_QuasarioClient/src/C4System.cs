/*
 * Acts as the single client-side hub for one controller connection. Initialize creates the
 * controller proxy and every manager. The ConnectToController overloads connect, optionally log
 * in, authenticate the system password, map the controller's media, db and log shares, and then
 * either load a project file or read the live item tree. SaveSystem and LoadSystem move whole
 * projects to and from zip archives, optionally with the media database and cover art, and report
 * progress through events. InitializeSystemRoot rebuilds all managers through ReInitialize before
 * parsing items, so manager references must be re-read afterwards, and managers reach the UI
 * through the internal Fire methods.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using System.Xml;

using log4net;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

#endregion

namespace Quasario.Client
{
    /// <summary>
    /// Singleton reached through Instance, since the constructor is private. Initialize must run
    /// before any member that uses Controller, because m_controller stays null until then and the
    /// guarded methods throw.
    /// </summary>
    public class C4System
    {
		/// <summary>
		/// Managed mirror of the Win32 NETRESOURCE record passed to WNetAddConnection2. Being a
		/// class with sequential layout, it is marshaled by reference, as the pointer the API
		/// expects. Leaving LocalName null maps the share without assigning a drive letter.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class NetResource
		{
			public int dwScope = 0;
			public int dwType = 0;
			public int dwDisplayType = 0;
			public int dwUsage = 0;
			public string LocalName = null;
			public string RemoteName = null;
			public string Comment = null;
			public string Provider = null;
		}

		// For purposes of Command Line Settings. 
		public enum appTarget
		{
			/// <summary>
			/// Values count up from zero in declaration order, so appPro is 1 and appHE is 4.
			/// </summary>
			appUnknown = 0,
			appPro,
			appCE,
			appME,
			appHE,
			appJCI,
			appJALBERIO,
			APPTARGET_CUBE,
			APPTARGET_CUBE_CLIENT,
			drDirector,
			C4Server,
			/// <summary>
			/// Alias that shares appHE's underlying value 4, so comparing against either name gives
			/// the same result.
			/// </summary>
			ComposerHE = appHE
		}

		/// <summary>
		/// Binds to the ANSI entry point; with no CharSet on the import or the struct, strings are
		/// marshaled as ANSI. A zero return means success, and any other value is a Win32 error
		/// code.
		/// </summary>
		[DllImport("mpr.dll", EntryPoint = "WNetAddConnection2A")]
		static private extern int WNetAddConnection2(C4System.NetResource netResource, string password, string Username, int flags);

        // Private log object
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created eagerly at type load; every caller shares this one object and its manager state.
        /// </summary>
        public static readonly C4System Instance = new C4System();
        /// <summary>
        /// Substituted whenever ConnectToController is given a null or empty system password, for
        /// both authentication and share mapping.
        /// </summary>
        public const string DEFAULT_PASSWORD = "<default-system-password>";

        // Public members

        public Form OwnerWindow;
		public bool IsRemoteController;

		// Private members

		private Controller m_controller = null;
		/// <summary>
		/// Set only by SendInternalMessage with UpdatingController and cleared only by a successful
		/// private ConnectToController. It therefore stays true across a disconnect until the next
		/// connect.
		/// </summary>
		private bool m_controllerUpdating = false;
		/// <summary>
		/// Null until the first successful connection; the ControllerVersion property covers the
		/// null case.
		/// </summary>
		private ControllerVersion m_controllerVersion = null;
		private SystemRoot m_systemRoot = null;
		private ItemManager m_itemManager = null;
		private CodeItemManager m_codeItemManager = null;
		private BindingManager m_bindingManager = null;
		private VariableManager m_variableManager = null;
		private MediaManager m_mediaManager = null;
		private FileManager m_fileManager = null;
		private ConfigDataManager m_configDataManager = null;
		private DiscoveryManager m_discoveryManager = null;
		private ZigBeeManager m_zigbeeManager = null;
        private AccountServicesManager m_accountServicesManager = null;
        
        // Cache the system password locally so we can
        // use it for network share logins
        private string m_systemPassword = null;

        // System changed events
        public event SystemChangedEventHandler SystemChanged;

        // Item changed events
        public event ItemAddedEventHandler ItemAdded;
        public event ItemRemovedEventHandler ItemRemoved;
        public event ItemMovedEventHandler ItemMoved;
        /// <summary>
        /// Declared without the event keyword, so this is a plain public delegate field that
        /// outside code can assign or invoke directly, unlike the events around it.
        /// </summary>
        public ItemChangedEventHandler ItemChanged;

        // Code item events
        public event CodeItemAddedEventHandler CodeItemAdded;
        public event CodeItemRemovedEventHandler CodeItemRemoved;
        public event CodeItemMovedEventHandler CodeItemMoved;

		// Device discovery
        public event DiscoveredDeviceAddedEventHandler DiscoveredDeviceAdded;
        public event DiscoveredDeviceRemovedEventHandler DiscoveredDeviceRemoved;

        public event DeviceIdentifiedEventHandler DeviceIdentified;

		// Playlist events
		public event SongRemovedFromPlaylistEventHandler SongRemovedFromPlaylist;
		public event SongAddedToPlaylistEventHandler SongAddedToPlaylist;

        // Media events
        public event MediaDeviceChangedHandler MediaDeviceChanged;
		public event MediaAddedEventHandler MediaAdded;
		public event MediaModifiedEventHandler MediaModified;
		public event BeginMediaModifiedEventHandler BeginMediaModified;
		public event MediaRemovedEventHandler MediaRemoved;
		public event AllMediaRemovedEventHandler AllMediaRemoved;
        public event MediaScanProgressEventHandler MediaScanProgress;
        public event MediaScanStopButtonPressedHandler MediaScanStopButtonPressed;

        // State/Stat Variable events
        public event VariableAddedEventHandler VariableAdded;
        public event VariableRemovedEventHandler VariableRemoved;
        public event VariableRenamedEventHandler VariableRenamed;
        public event VariableModifiedEventHandler VariableModified;

        // Variable Group events
        public event VariableBindingAddedEventHandler VariableBindingAdded;
        public event VariableBindingRemovedEventHandler VariableBindingRemoved;
        public event VariableBindingRenamedEventHandler VariableBindingRenamed;
        public event VariableAddedToBindingEventHandler VariableAddedToBinding;
        public event VariableRemovedFromBindingEventHandler VariableRemovedFromBinding;

        // BindingChanged event
        public event BindingChangedEventHandler BindingChanged;

        // NetworkBinding events
        public event NetworkBindingChangedEventHandler NetworkBindingChanged;

        // Parse ConfigData events
        public event ParseConfigDataProgressEventHandler ParseConfigDataProgress;

        /// <summary>
        /// Raised by SendInternalMessage and by InitializeSystemRoot with AddInternalAgents.
        /// </summary>
        public event InternalMessageEventHandler InternalMessage;

		/// <summary>
		/// Receives Logging In during a login connect and the status text of OnAlive notifications.
		/// </summary>
		public event ControllerStatusChangedEventHandler ControllerStatusChanged;
        /// <summary>
        /// When nobody subscribes, ShowMessageBox shows nothing and returns OK.
        /// </summary>
        public event ShowMessageBoxEventHandler ShowModalMessageBox;
        /// <summary>
        /// Both progress events share one handler type and are raised through
        /// FireSaveProjectProgress and FireLoadProjectProgress.
        /// </summary>
        public event BackupAndRestoreProgressChangedEventHandler SaveProjectProgressChanged;
        public event BackupAndRestoreProgressChangedEventHandler LoadProjectProgressChanged;

        // Private constructor
        private C4System()
        {
        }

		// public methods
		public void Initialize()
		{
			// The controller must exist before the DeviceDiscovered subscription below, which goes
			// through the Controller property.
			m_controller = new Controller();
			m_controller.ControllerNotification += new ControllerNotificationEventHandler(OnControllerNotification);

			m_fileManager = new FileManager();
			m_configDataManager = new ConfigDataManager();
            m_accountServicesManager = new AccountServicesManager();
            m_itemManager = new ItemManager();
			m_codeItemManager = new CodeItemManager();
			m_bindingManager = new BindingManager();
			m_variableManager = new VariableManager();
            m_discoveryManager = new DiscoveryManager();
            m_mediaManager = new MediaManager();
            // Routes controller discovery notifications to the parameterless DeviceIdentified
            // event.
            this.Controller.DeviceDiscovered += new DeviceDiscoveredEventHandler(FireDeviceIdentified);
            m_zigbeeManager = new ZigBeeManager();
			// Project info definitions are loaded once here. ReInitialize keeps the same
			// FileManager, so they survive reconnects and reloads.
			m_fileManager.LoadProjectInfoDefinitions();

        }

		// private initialization 
        private void ReInitialize()
        {
			// Gives callers a placeholder root until InitializeSystemRoot replaces it with the
			// parsed one.
			m_systemRoot = new SystemRoot();
			m_systemRoot.m_name = "New Project";

			// Old managers are detached from their event sources before being replaced, so the
			// discarded instances stop reacting to notifications alongside the new ones. The
			// ZigBee manager is disposed instead.
			if (m_itemManager != null)
				m_itemManager.UnregisterEvents();
			if (m_variableManager != null)
				m_variableManager.UnregisterEvents();
			if (m_codeItemManager != null)
				m_codeItemManager.UnregisterEvents();
			if (m_discoveryManager != null)
				m_discoveryManager.UnregisterEvents();
            if (m_mediaManager != null)
                m_mediaManager.UnregisterEvents();
			if (m_bindingManager != null)
				m_bindingManager.UnregisterEvents();
			if (m_zigbeeManager != null)
				m_zigbeeManager.Dispose();

            // FileManager and ConfigDataManager are not recreated, while AccountServicesManager
            // is. Anything cached on the replaced managers is lost.
            m_itemManager = new ItemManager();
			m_codeItemManager = new CodeItemManager();
			m_bindingManager = new BindingManager();
			m_variableManager = new VariableManager();
			m_discoveryManager = new DiscoveryManager();
			m_mediaManager = new MediaManager();
            m_accountServicesManager = new AccountServicesManager();
			m_zigbeeManager = new ZigBeeManager();
		}

		/// <summary>
		/// Returns the current instance. It changes on every ReInitialize, so callers should not
		/// hold it across a reload, reconnect or disconnect; the same holds for the other manager
		/// properties.
		/// </summary>
		public ItemManager ItemManager
		{
			get
			{
				return m_itemManager;
			}
		}
		public CodeItemManager CodeItemManager
		{
			get
			{
				return m_codeItemManager;
			}
		}
		public BindingManager BindingManager
		{
			get
			{
				return m_bindingManager;
			}
		}
		public VariableManager VariableManager
		{
			get
			{
				return m_variableManager;
			}
		}
		public FileManager FileManager
		{
			get
			{
				return m_fileManager;
			}
		}

        public AccountServicesManager AccountServicesManager
        {
            get
            {
                return m_accountServicesManager;
            }
        }

		public ConfigDataManager ConfigDataManager
		{
			get
			{
				return m_configDataManager;
			}
		}
        public MediaManager MediaManager
        {
            get
            {
                return m_mediaManager;
            }
        }
		public DiscoveryManager DiscoveryManager
		{
			get
			{
				return m_discoveryManager;
			}
		}

		public ZigBeeManager ZigBeeManager
		{
			get
			{
				return m_zigbeeManager;
			}
		}

        /// <summary>
        /// Full connect with login. It opens the transport, reports Logging In through
        /// ControllerStatusChanged, logs in with name and password, then runs the shared
        /// post-connect steps. It returns false at the first step that fails, and a
        /// SecurityException from password authentication propagates.
        /// </summary>
        public bool ConnectToController(string ipAddress, int port, string filename, string name, string password, bool useSsl, string systemPassword)
        {
            bool ret = Controller.Connect(ipAddress, port, useSsl);
            if (ret)
            {
                if (ControllerStatusChanged != null)
                    ControllerStatusChanged("Logging In");
                ret = Controller.Login(name, password);
                if (ret)
                    ret = ConnectToController(ipAddress, filename, systemPassword);
            }

            return ret;
        }

        /// <summary>
        /// Connect without the user login step; otherwise the same as the overload above.
        /// </summary>
        public bool ConnectToController(string ipAddress, int port, string filename, bool useSsl, string systemPassword)
        {
            bool ret = Controller.Connect(ipAddress, port, useSsl);
            if (ret)
                ret = ConnectToController(ipAddress, filename, systemPassword);
            return ret;
        }

		/// <summary>
		/// Shared post-connect sequence. The password is cached and authenticated before anything
		/// else, the version is read before events are enabled, and the shares are mapped before
		/// the project is loaded or read.
		/// </summary>
		private bool ConnectToController(string ipAddress, string filename, string systemPassword)
        {
            // Returns false without changing anything when the transport did not connect.
            bool ret = Controller.Connected();
            if (ret)
            {
                // Save copy of system password
                m_systemPassword = string.IsNullOrEmpty(systemPassword) ? DEFAULT_PASSWORD : systemPassword;

                // Authenticate password
                string reason;
                // On rejection the controller is disconnected before the exception is thrown, so
                // the caller gets a SecurityException carrying the controller's reason and has no
                // open session.
                if (!Controller.AuthenticatePassword(m_systemPassword, out reason))
                {
                    // kick on out they messed with the password
                    Controller.Disconnect(true);
                    throw new SecurityException(reason);
                }

				m_controllerVersion = new ControllerVersion();
				// Parses the controller's version XML; IsProjectLocked compares against this
				// value.
				m_controllerVersion.FromXml(Controller.GetVersionInfo());
				// A fresh connection starts out not updating.
				m_controllerUpdating = false;

                // Turn on controller events
                Controller.EnableEvents(true);
				Controller.GetControllerDisabled();

				// Connect to the Media share
                NetResource nr = new NetResource();
				nr.RemoteName = String.Format("\\\\{0}\\media", ipAddress);
                WNetAddConnection2(nr, m_systemPassword, "root", 0);

				// Connect to the Database share
                nr = new NetResource();
				nr.RemoteName = String.Format("\\\\{0}\\db", ipAddress);
                WNetAddConnection2(nr, m_systemPassword, "root", 0);

                // Connect to the Log share
                nr = new NetResource();
                nr.RemoteName = String.Format("\\\\{0}\\log", ipAddress);
                WNetAddConnection2(nr, m_systemPassword, "root", 0);

                // A filename means restore that project onto the controller; null means adopt
                // whatever project the controller already holds.
                if (filename != null)
                {
                    LoadSystem(filename);
                }
                else
                    InitializeSystemRoot();
            }

            return ret;
        }


        /// <summary>
        /// Disconnects, then resets all managers and the root to an empty New Project before
        /// raising SystemChanged, so listeners see the cleared state.
        /// </summary>
        public void Disconnect()
        {
            Controller.Disconnect(true);

            ReInitialize();

            if ( SystemChanged != null )
                SystemChanged();
        }
		public bool IsProjectLocked()
        {
			if (Instance.ControllerVersion.CompareTo(new ControllerVersion("1.3.0.0")) < 0) return false;
			return Controller.IsProjectLocked();
        }

		public void GetControllerDisabled()
        {
			Controller.GetControllerDisabled();
        }

		/// <summary>
		/// Manual save, which shows the backup options dialog.
		/// </summary>
		public void SaveSystem(string filename)
        {
			SaveSystem(filename, false);
		}

        /// <summary>
        /// Writes a zip with project.xml and, when media is chosen, the media database and
        /// cover-art tar entries. With forceAllOptions true the dialog is skipped and both media
        /// and personal info are saved. Errors are logged and shown in a message box rather than
        /// thrown.
        /// </summary>
        public void SaveSystem(string filename, bool forceAllOptions)
        {
            if (Controller == null)
                throw new Exception("C4System is not associated with a controller.");

            try
            {
                // Both options start from forceAllOptions and are overwritten from the dialog only
                // on a manual save.
                bool saveMediaOption = forceAllOptions;
                bool savePersonalOption = forceAllOptions;

                // show options only for manual saving
                if (!forceAllOptions)
                {
                    // Show BackupOption dialog
                    BackupOptionsDialog optionsDialog = new BackupOptionsDialog();

                    // Disable Media option for Energy Controller
                    if (Controller.GetDirectorInfo().DeviceType == "EnergyController100")
                    {
                        // The media option is turned off in the dialog for this device type.
                        optionsDialog.disableMediaOption();
                    }

                    // Cancelling returns before the temp folder or the target file is created, so
                    // an existing file at filename is left untouched.
                    if (optionsDialog.ShowDialog() != DialogResult.OK)
                    {
                        optionsDialog.Dispose();
                        return;
                    }

                    saveMediaOption = optionsDialog.SaveMediaInfo;
                    savePersonalOption = optionsDialog.SavePersonalInfo;
                    optionsDialog.Dispose();
                }

                // GUID-named scratch folder under the system temp path. It holds the database copy
                // and the per-folder tar staging, and is removed once the zip is finished.
                string tempFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                Directory.CreateDirectory(tempFolder);

                // Backup master DB and album art or not..
                // For progress display
                int totalCount = 0;
                int currCount = 0;
                // Three major steps with media (project, database, cover art) and one without.
                int totalMajorSteps = saveMediaOption ? 3 : 1;
                int currMajorStep = 0;

                // File.Create truncates any existing file at filename.
                using (ZipOutputStream zipStream =
                            new ZipOutputStream(File.Create(filename)))
                {
                    // 9 is the library's highest compression level.
                    zipStream.SetLevel(9);

                    // One Crc32 is reused for every entry, which is why it is Reset before each
                    // Update.
                    Crc32 crc = new Crc32();

                    // save project
                    totalCount = 2; // open controller, read data from controller
                    currCount = 0;
                    FireSaveProjectProgress(@"Backing up project...", ++currMajorStep, totalMajorSteps, ++currCount, totalCount);
                    // IGNORE_PERSONAL_INFO is requested when personal info is not to be saved.
                    string projectXml = Controller.Upload(savePersonalOption ? UploadFlags.DEFAULT : UploadFlags.IGNORE_PERSONAL_INFO);
                    if (projectXml == null)
                    {
                        throw new Exception("Error getting project from controller.");
                    }

                    // convert the project to a bytearray (from a string) so that crc and copy to zip will work  properly
                    byte[] projectXmlBytes = new byte[Encoding.UTF8.GetByteCount(projectXml)];
                    // The buffer is sized by GetByteCount, so it holds the UTF-8 encoding exactly.
                    // The CRC and entry size are taken from these bytes.
                    Encoding.UTF8.GetBytes(projectXml, 0, projectXml.Length, projectXmlBytes, 0);

                    FireSaveProjectProgress(@"Backing up project...", currMajorStep, totalMajorSteps, ++currCount, totalCount);
                    // Size and Crc are set before PutNextEntry so the entry header carries them.
                    // LoadSystem finds this entry by the exact name project.xml.
                    ZipEntry entry = new ZipEntry("project.xml");
                    entry.DateTime = DateTime.Now;
                    entry.Size = projectXmlBytes.Length;
                    crc.Reset();
                    crc.Update(projectXmlBytes);
                    entry.Crc = crc.Value;
                    zipStream.PutNextEntry(entry);
                    zipStream.Write(projectXmlBytes, 0, projectXmlBytes.Length);

                    // save media
                    if (saveMediaOption)
                    {

                        totalCount = 0; // open directories to prepare a list
                        currCount = 0;
                        FireSaveProjectProgress(@"Preparing to backup media database...", ++currMajorStep, totalMajorSteps, currCount, totalCount);

                        // save the database
                        {
                            // A missing database only produces a message box; the save goes on to
                            // the cover art.
                            string databaseFileName = FileManager.GetMediaDatabasePath();
                            if (!File.Exists(databaseFileName))
                                ShowMessageBox("No media database found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            else
                            {
                                // The database is copied into the temp folder and the copy is what
                                // gets zipped, under the file's own name. LoadSystem only restores
                                // an entry named mm.db.
                                string tempFilename = Path.Combine(tempFolder, Path.GetFileName(databaseFileName));
                                File.Copy(databaseFileName, tempFilename, true);

                                FireSaveProjectProgress(@"Backing up media database...", currMajorStep, totalMajorSteps, currCount, totalCount);
                                if (!File.Exists(tempFilename))
                                    ShowMessageBox("No temporary media database found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                else
                                {
                                    // The whole copy is read into one array sized by fs.Length
                                    // before the entry is written, because the CRC must cover all
                                    // bytes before PutNextEntry.
                                    using (FileStream fs = File.OpenRead(tempFilename))
                                    {
                                        // Chunk 1MB at a time so progress bar can be updated.
                                        byte[] dataBytes = new byte[fs.Length];
                                        // 1 MiB chunks. Example: a 2.5 MiB copy gives
                                        // numberOfChunks 2 and remainderSize 524288, so totalCount
                                        // becomes 2*2+2 = 6, and the read pass and the write pass
                                        // each advance progress three times.
                                        int chunkSize = 1048576;

                                        int numberOfChunks = dataBytes.Length / chunkSize;
                                        int remainderSize = dataBytes.Length % chunkSize;

                                        totalCount += 2 * numberOfChunks;
                                        if (remainderSize > 0)
                                            totalCount += 2;

                                        for (int i = 0; i < numberOfChunks; ++i)
                                        {
                                            FireSaveProjectProgress(@"Backing up media database...", currMajorStep, totalMajorSteps, ++currCount, totalCount);
                                            fs.Read(dataBytes, chunkSize * i, chunkSize);
                                        }

                                        if (remainderSize > 0)
                                        {
                                            FireSaveProjectProgress(@"Backing up media database...", currMajorStep, totalMajorSteps, ++currCount, totalCount);
                                            fs.Read(dataBytes, chunkSize * numberOfChunks, remainderSize);
                                        }

                                        // The entry header gets the size and CRC of the full
                                        // array, then the same chunk pattern is written so
                                        // progress advances again.
                                        entry = new ZipEntry(Path.GetFileName(tempFilename));
                                        entry.DateTime = DateTime.Now;
                                        entry.Size = dataBytes.Length;
                                        crc.Reset();
                                        crc.Update(dataBytes);
                                        entry.Crc = crc.Value;
                                        zipStream.PutNextEntry(entry);

                                        for (int i = 0; i < numberOfChunks; ++i)
                                        {
                                            FireSaveProjectProgress(@"Backing up media database...", currMajorStep, totalMajorSteps, ++currCount, totalCount);
                                            zipStream.Write(dataBytes, chunkSize * i, chunkSize);
                                        }

                                        if (remainderSize > 0)
                                        {
                                            FireSaveProjectProgress(@"Backing up media database...", currMajorStep, totalMajorSteps, ++currCount, totalCount);
                                            zipStream.Write(dataBytes, chunkSize * numberOfChunks, remainderSize);
                                        }
                                    }

                                    // A failure to delete the temp copy is only logged.
                                    try
                                    {
                                        File.Delete(tempFilename);
                                    }
                                    catch (Exception e)
                                    {
                                        log.Warn(string.Format("Error deleting temp database: {0}", tempFilename), e);
                                    }
                                }
                            }
                        }

                        // save the album art
                        {
                            // Cover-art progress restarts here; totalCount becomes the number of
                            // files in the album-level folders, counted during the directory scan.
                            totalCount = 0; // open directories to prepare a list
                            currCount = 0;
                            FireSaveProjectProgress(@"Preparing to backup cover art...", ++currMajorStep, totalMajorSteps, currCount, totalCount);
                            ArrayList directoryArrayStats = new ArrayList(); // for albums and movies, the directory with many
                            // subsubdirectories , which is the alphabet level, need to be treated different; 
                            // only the album level will be tarred
                            ArrayList directoryArray = new ArrayList();
                            string imagePath = FileManager.GetMediaImagesPath();
                            // Top-level folders named album, movie or broadcast (case-insensitive)
                            // get one tar per immediate subfolder. Every other folder is zipped
                            // file by file right away, recursively, without progress updates.
                            foreach (string directory in Directory.GetDirectories(imagePath))
                            {
                                directoryArray.Add(directory);
                                if (string.Compare(Path.GetFileName(directory), @"album", true) == 0 ||
                                    string.Compare(Path.GetFileName(directory), @"movie", true) == 0 ||
                                    string.Compare(Path.GetFileName(directory), @"broadcast", true) == 0)
                                {
                                    ArrayList albumLevelArray = new ArrayList();
                                    foreach (string albumLevel in Directory.GetDirectories(directory))
                                    {
                                        // Only the files directly in the subfolder are taken;
                                        // deeper folders are not part of the list.
                                        string[] tempFilenames = Directory.GetFiles(albumLevel);
                                        albumLevelArray.Add(tempFilenames);
                                        totalCount += tempFilenames.Length;
                                    }
                                    directoryArrayStats.Add(albumLevelArray);
                                }
                                else
                                    ZipDirectoryContents(zipStream, crc, directory);
                            }

                            // Collects tar failures so that one message box is shown after all
                            // folders are processed.
                            bool errorBackingUp = false;

                            foreach (ArrayList dirList in directoryArrayStats)
                            {
                                foreach (string[] filenames in dirList)
                                {
                                    // A fresh GUID name per folder keeps the tar outputs apart in
                                    // the shared temp folder.
                                    string tempTarFilename = Path.Combine(tempFolder, Guid.NewGuid().ToString());
                                    string entryName = null;
                                    string tempFileFolder = null;
                                    foreach (string oneFilename in filenames)
                                    {
                                        FireSaveProjectProgress(@"Backing up cover art...", currMajorStep, totalMajorSteps, ++currCount, totalCount);

                                        // The entry name and staging folder come from the first
                                        // file only. Example: with media path C:\m and file
                                        // C:\m\images\album\A\1.jpg, stripping gives
                                        // \images\album\A\1.jpg, and the directory trimmed of
                                        // leading backslashes is images\album\A. The entry is then
                                        // images\album\A.tar and the files are staged in
                                        // tempFolder\A.
                                        if (entryName == null)
                                        {
                                            string entryDirectory = oneFilename.Replace(FileManager.GetMediaPath(), @"");
                                            entryDirectory = Path.GetDirectoryName(entryDirectory).TrimStart(new char[] { '\\' });
                                            entryName = string.Format("{0}.tar", entryDirectory);
                                            tempFileFolder = Path.Combine(tempFolder, Path.GetFileName(entryDirectory));
                                            if (tempFileFolder != null)
                                                Directory.CreateDirectory(tempFileFolder);
                                        }
                                        if (tempFileFolder != null)
                                        {
                                            string tempFilename = Path.Combine(tempFileFolder, Path.GetFileName(oneFilename));
                                            File.Copy(oneFilename, tempFilename, true);
                                        }
                                    }

                                    // An empty folder leaves tempFileFolder null, so no tar is run
                                    // and no entry is written.
                                    if (tempFileFolder != null)
                                    {

                                        // Create the tar file using cygwin
                                        ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(FileManager.StartupPath, "tar.exe"));
                                        // Both names are bare because the working directory is the
                                        // temp folder, so the archive's members start at the
                                        // folder name, such as A/1.jpg.
                                        startInfo.Arguments = string.Format("-cWf \"{0}\" \"{1}\"", Path.GetFileName(tempTarFilename), Path.GetFileName(tempFileFolder));
                                        startInfo.WorkingDirectory = tempFolder;
                                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                        
                                        string debugString = Path.Combine(FileManager.StartupPath, "tar.exe") + " " +
                                                             startInfo.Arguments + " in: " + startInfo.WorkingDirectory;

                                        // Blocks until tar finishes. A nonzero exit marks the
                                        // error, but the entry is still added below if an output
                                        // file exists.
                                        Process proc = Process.Start(startInfo);
                                        proc.WaitForExit();
                                        if (proc.ExitCode != 0)
                                        {
                                            errorBackingUp = true;
                                            log.Warn(
                                            string.Format("Error in tarring files. Command: {0} Exit code {1}",
                                                          debugString, Convert.ToString(proc.ExitCode)));
                                        }

                                        try
                                        {
                                            // Staging copies are removed whether tar succeeded or
                                            // not; a delete failure is only logged.
                                            if (tempFileFolder != null) Directory.Delete(tempFileFolder, true);
                                        }
                                        catch (Exception e)
                                        {
                                            log.Warn(string.Format("Error deleting temp images directory: {0}", tempFileFolder), e);
                                        }

                                        // The tar file is loaded whole into memory to compute its
                                        // CRC, added under entryName, then deleted.
                                        if (File.Exists(tempTarFilename) && entryName != null)
                                        {

                                            // copy the tarred file into the folder
                                            using (FileStream fs = File.OpenRead(tempTarFilename))
                                            {
                                                byte[] dataBytes = new byte[fs.Length];
                                                fs.Read(dataBytes, 0, dataBytes.Length);

                                                entry = new ZipEntry(entryName);

                                                entry.DateTime = DateTime.Now;
                                                entry.Size = dataBytes.Length;
                                                crc.Reset();
                                                crc.Update(dataBytes);
                                                entry.Crc = crc.Value;
                                                zipStream.PutNextEntry(entry);
                                                zipStream.Write(dataBytes, 0, dataBytes.Length);
                                            }

                                            try
                                            {
                                                File.Delete(tempTarFilename);
                                            }
                                            catch (Exception e)
                                            {
                                                log.Warn(string.Format("Error temp tar file: {0}", tempTarFilename), e);
                                            }
                                        }
                                    }

                                }
                            }

                            if (errorBackingUp)
                                ShowMessageBox("There was an error in backing up the cover art.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                    }

                    // Finish writes the zip central directory before the using block closes the
                    // file.
                    zipStream.Finish();
                }
                // Removes the scratch folder with anything still in it.
                Directory.Delete(tempFolder, true);
            }
            catch (Exception e)
            {
                // Any failure, including a null upload or a file error, ends the save here; the
                // file at filename keeps whatever was written before the failure.
                log.Error(@"Error saving project", e);
                ShowMessageBox(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Recursively adds every file under directory, each folder's own files before its
        /// subfolders. Entry names are the path with the media path removed and leading backslashes
        /// trimmed, so C:\m\images\genre\x.jpg becomes images\genre\x.jpg. Each file is read whole
        /// so its CRC can be set before PutNextEntry.
        /// </summary>
        private void ZipDirectoryContents(ZipOutputStream zipStream, Crc32 crc, string directory)
        {
            foreach (string filename in Directory.GetFiles(directory))
            {
                string entryName = filename.Replace(FileManager.GetMediaPath(), @"");
                entryName = entryName.TrimStart(new char[] { '\\' });

                using (FileStream fs = System.IO.File.OpenRead(filename))
                {
                    byte[] dataBytes = new byte[fs.Length];
                    fs.Read(dataBytes, 0, dataBytes.Length);

                    ZipEntry entry = new ZipEntry(entryName);

                    entry.DateTime = DateTime.Now;
                    entry.Size = dataBytes.Length;
                    crc.Reset();
                    crc.Update(dataBytes);
                    entry.Crc = crc.Value;
                    zipStream.PutNextEntry(entry);
                    zipStream.Write(dataBytes, 0, dataBytes.Length);
                }
            }

            foreach (string d in Directory.GetDirectories(directory))
            {
                ZipDirectoryContents(zipStream, crc, d);
            }
        }

		/// <summary>
		/// Clears the controller's project, then rebuilds the managers and root from the now empty
		/// item tree.
		/// </summary>
		public void NewSystem()
        {
			if (Controller == null)
				throw new Exception("C4System is not associated with a controller.");

			Controller.New();
			InitializeSystemRoot();
		}

		/// <summary>
		/// Restores a project from filename. Zip archives go through the streaming loop below, and
		/// files the zip library rejects or cannot find fall back to DeprecatedLoadProject. Errors
		/// inside the loop are logged and shown rather than thrown, while the controller guard
		/// still throws.
		/// </summary>
		public void LoadSystem(string filename)
        {
			if (Controller == null)
				throw new Exception("C4System is not associated with a controller.");

            // Set only when the archive has an mm.db entry and the user answers Yes. With no
            // ShowModalMessageBox handler, ShowMessageBox returns OK, which is not Yes, so media
            // is not restored.
            bool restoreMediaSetting = false;
            // dev note: if we happen to find a smarter way to discern Zip files from "Simple" project files,
            // then we'll change the following try-catch to an if-then-else.
            //
            // Figure out if it's a Zip file or simple, and whether it has media (mm.db)
                                           
            ZipFile zf = null;
            int baseBarStep = 0; // for progress bar: total size
            try
            {
                // Opened only to inspect the entry list. It is closed in finally, including on the
                // fallback returns, before the file is reopened as a stream.
                zf = new ZipFile(filename);
                ZipEntry entry = zf.GetEntry(@"mm.db");
                if (entry != null)
                {
                    // zf.Size less two becomes the cover-art progress total, since each tar entry
                    // later advances minorStep by one.
                    baseBarStep = (int) zf.Size-2;
                    string restorePrompt = "The project you are loading contains media information.\nWould you like to restore it?\n\nIt could take several minutes to complete.";
                    if (DialogResult.Yes == ShowMessageBox(restorePrompt, Application.ProductName,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        restoreMediaSetting = true;
                    }
                }
            }
            catch(ZipException)
            {
                // The file is not a zip, so it is read as a plain project file.
                DeprecatedLoadProject(filename);
                return;
            }
            catch (FileNotFoundException)
            {
                // A missing file also goes to the deprecated loader, which returns quietly when it
                // cannot open it.
                DeprecatedLoadProject(filename);
                return;
            }
            finally
            {
                // need to release the handle
                if (zf != null)
                    zf.Close();
            }

            // Only checked when media will be restored. Answering Yes, or having no message box
            // handler (OK is not No), converts the archive into a new file and loads that file
            // instead; No abandons the load.
            if ( restoreMediaSetting && ProjectFiles.doesC4pNeedToBeSqliteUpdated(filename))
            {
                string upgradePrompt = "The project you are loading is from a prior version.\nThe database is not compatible with this version. Consequently, \nthe data needs to be upgraded.\n\nWould you like to continue loading this file?\n\nIt could take several minutes to complete.";
                if (DialogResult.No != ShowMessageBox(upgradePrompt, Application.ProductName, 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                   string newFileName = Updater2to3.getUpdatedProjectName(filename);
                   Updater2to3 updaterInstance = new Updater2to3();
                   updaterInstance.updateC4p(filename, newFileName);
                   filename = newFileName;
                   // Conversion errors are reported, but the load still continues with the
                   // converted file.
                   if (UpdateErrors.errorHappened)
                        ShowMessageBox(@"An unexpected error happened in the processing of your" +
                            " media database.\nPlease send the before and after conversion projects " +
                            @"for analysis" + "\n\n"+ UpdateErrors.msg, "Error during conversion!", MessageBoxButtons.OK,
                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                else
                    return;
            }

            int majorStep = 0; // for progress bar
            int minorStep = 0;
            // Four major steps with media: project, database, cover art, and the database reload
            // in finally.
            int totalMajorSteps = restoreMediaSetting?4:1;
            int baseCount = 0; // for progress bar
            ArrayList restoredDirs = new ArrayList(); // for cover art

            // open using zipstream
            try
            {
                using (ZipInputStream zipInStream = new ZipInputStream(File.OpenRead(filename)))
                {
                    ZipEntry entry = null;
                    // Entries are handled in archive order; SaveSystem writes project.xml first.
                    while ((entry = zipInStream.GetNextEntry()) != null)
                    {
                        // Project
                        if (entry.Name == @"project.xml")
                        {
                            // Three minor steps: before download, after download, and after the
                            // root is rebuilt.
                            baseCount = 3;
                            minorStep = 0;

                            FireLoadProjectProgress(@"Restoring project...", ++majorStep, totalMajorSteps, ++minorStep, baseCount);

                            // have to convert the buffer to a string because ExtractFile returns xml filename
                            // containing the uncompressed text, regardless of whether the zipstream is to a file
                            // or to memory.
                            byte[] projectXmlBytes = new byte[entry.Size];
                            int projectXmlPosition = 0;
                            // Read may return fewer bytes than asked, so the loop runs until
                            // entry.Size bytes are in the buffer.
                            while (projectXmlPosition < projectXmlBytes.Length)
                            {
                                projectXmlPosition += zipInStream.Read(projectXmlBytes, projectXmlPosition, projectXmlBytes.Length - projectXmlPosition);
                            }

                            // 1 extra byte was added to the file to keep ExtraHeader from accidentally
                            // getting attached to project.xml during reads. So we'll read that byte here.
                            zipInStream.ReadByte();

                            string projectXml = Encoding.UTF8.GetString(projectXmlBytes, 0,
                                                                              projectXmlBytes.Length);

                            // Clearing before the download makes the restored project replace the
                            // current one rather than merge with it.
                            Controller.New();
                            Controller.Download(projectXml, 0);

                            FireLoadProjectProgress(@"Restoring project...", majorStep, totalMajorSteps, ++minorStep, baseCount);

                            InitializeSystemRoot();

                            FireLoadProjectProgress(@"Restoring project...", majorStep, totalMajorSteps, ++minorStep, baseCount);

                            // Without a media restore nothing later in the archive is needed, so
                            // reading stops after the project.
                            if (!restoreMediaSetting)
                                break;
                        } // project
                        else if (entry.Name == @"mm.db")
                        {
                            // When media is not being restored the entry is left unread, and
                            // GetNextEntry moves past it.
                            if (restoreMediaSetting)
                            {
                                // Database progress is measured in bytes against the entry's
                                // uncompressed size.
                                baseCount = (int)entry.Size;
                                minorStep = 0;
                                FireLoadProjectProgress(@"Restoring media database...", ++majorStep, totalMajorSteps, minorStep, baseCount);

                                string databaseFileName = FileManager.GetMediaDatabasePath();
                                // Written beside the live database with .c4 appended, not over it.
                                databaseFileName = string.Format(@"{0}.c4", databaseFileName);

                                using (FileStream fs = File.Create(databaseFileName))
                                {
                                    int totalDatabaseBytesRead = 1;
                                    byte[] dataBytes = new byte[1048576]; // 1mb buffer
                                    // Starts at 1 so the loop body runs; Read returns 0 at the end
                                    // of the current entry, which ends the loop.
                                    while (totalDatabaseBytesRead > 0)
                                    {
                                        totalDatabaseBytesRead = zipInStream.Read(dataBytes, 0, dataBytes.Length);
                                        if (totalDatabaseBytesRead > 0)
                                            fs.Write(dataBytes, 0, totalDatabaseBytesRead);

                                        minorStep += totalDatabaseBytesRead;
                                        FireLoadProjectProgress(@"Restoring media database...", majorStep, totalMajorSteps, minorStep, baseCount);
                                    }
                                }
                            }
                        } // mm.db
                        else if (entry.Name.StartsWith(@"images"))
                        {
                            if (restoreMediaSetting)
                            {
                                // The first cover-art entry switches to major step 3 and resets
                                // the counter against baseBarStep; later entries keep counting.
                                if (majorStep != 3)
                                {
                                    majorStep = 3; // fixed in stone as always 3, but could have mm.db if dir named mm
                                    baseCount = baseBarStep; // must be set here from the big mm.db baseBarStep, fixed per save earlier
                                    minorStep = 0;
                                }
                                FireLoadProjectProgress(@"Restoring cover art...", majorStep, totalMajorSteps, minorStep, baseCount);

                                // could be a tar file to extract
                                string mediaPath = FileManager.GetMediaPath();
                                string tempFilename = Path.Combine(mediaPath, entry.Name);
                                // Rejects entry names that resolve outside the media folder, such
                                // as ones containing ..\ segments; such entries are logged and
                                // skipped.
                                if (!IsPathInsideFolder(mediaPath, tempFilename))
                                {
                                    log.Warn(string.Format("Skipping archive entry outside the media folder: {0}", entry.Name));
                                    continue;
                                }
                                string dirName = Path.GetDirectoryName(tempFilename);
                                // Each target folder is created at most once per load.
                                if (!restoredDirs.Contains(dirName))
                                {
                                    restoredDirs.Add(dirName);
                                    if (!Directory.Exists(dirName))
                                    {
                                        Directory.CreateDirectory(dirName);
                                    }
                                }
                                // Only .tar entries are written out, into the media folder under
                                // the entry's own relative path, so images\album\A.tar lands at
                                // mediaPath\images\album\A.tar. Other images entries only get
                                // their folder created.
                                if (tempFilename.EndsWith(".tar", true, System.Globalization.CultureInfo.CurrentCulture))
                                {
                                    using (FileStream fs = File.Create(tempFilename))
                                    {
                                        int totalBytesRead = 1;
                                        byte[] dataBytes = new byte[1048576]; // 1mb buffer
                                        while (totalBytesRead > 0)
                                        {
                                            totalBytesRead = zipInStream.Read(dataBytes, 0, dataBytes.Length);
                                            if (totalBytesRead > 0)
                                                fs.Write(dataBytes, 0, totalBytesRead);
                                        }
                                        // One progress step per tar entry, matching the total
                                        // based on zf.Size.
                                        FireLoadProjectProgress(@"Restoring cover art...", majorStep, totalMajorSteps, ++minorStep, baseCount);
                                    }
                                }
                            }
                        } // images   
                    }   
                }  
            } 
            catch (Exception e)
            {
                    log.Error(@"Error loading project", e);
                    ShowMessageBox(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            } 
            finally  // fix for IOES-4179: close & re-open db after transferring
            {
                // Runs even after an error, so once a media restore was chosen the controller
                // always reloads its media database.
                if (restoreMediaSetting)
                {
                    baseCount = 1;
                    minorStep = 0;
                    FireLoadProjectProgress(@"Restarting Media Database...", ++majorStep, totalMajorSteps, ++minorStep, baseCount);
                    Controller.ReloadMediaDatabase(); // always close & open
                }
            } // clean up db
        }

        /// <summary>
        /// Both paths are made absolute, which resolves . and .. parts. The base gets a trailing
        /// separator so that C:\media2\x is not accepted as inside C:\media, and the comparison
        /// ignores case. An empty base means the current directory.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullBase += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Loader for plain-text project files; a missing file returns silently.
        /// </summary>
        public void DeprecatedLoadProject(string filename)
        {
            StreamReader sr;

            try
            {
                sr = File.OpenText(filename);
            }
            catch (FileNotFoundException)
            {
                return;
            }

            string buffer = sr.ReadToEnd();
            sr.Close();

            // A file starting with <project is a wrapper: only the inner XML of project/director
            // is downloaded, and media data is loaded from the same document. Any exception in
            // this branch is swallowed, and because New has already run, the controller is then
            // left with an empty project.
            if (buffer.StartsWith(@"<project"))
            {
                Controller.New();

                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(buffer);
                    XmlNode node = doc.SelectSingleNode(@"./project/director");
                    if (node != null)
                    {
                        Controller.Download(node.InnerXml, 0);
                        InitializeSystemRoot();
                        MediaManager.LoadMediaData(doc);
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // Anything else is sent to the controller unchanged as project XML.
                Controller.Download(buffer, 0);
                InitializeSystemRoot();
            }
        }
		public Controller Controller
		{
			get
			{
				return m_controller;
			}
		}
		public bool ControllerIsUpdating
		{
			get
			{
				return m_controllerUpdating;
			}
		}
		public ControllerVersion ControllerVersion
		{
			get
			{
				if (m_controllerVersion != null)
					return m_controllerVersion;
				// A very high placeholder version when nothing has been read, so version gates
				// such as IsProjectLocked treat an unknown controller as new.
				return new ControllerVersion("9999.0.0.0");
			}
		}
		public  bool Connected
		{
			get
			{
				// False before Initialize as well as when the transport is down.
				return (Controller != null && Controller.Connected());
			}
		}
        public SystemRoot SystemRoot
        {
            get
            {
				return m_systemRoot;
            }
        }
        /// <summary>
        /// Re-reads the item tree from the controller; like every caller of InitializeSystemRoot,
        /// it replaces all managers.
        /// </summary>
        public void Refresh()
        {
			if (Controller == null)
				throw new Exception("C4System is not associated with a controller.");

			InitializeSystemRoot();
        }

		public void RefreshNavigator()
		{
			if (Controller == null)
				throw new Exception("C4System is not associated with a controller.");

			Controller.PIP();
		}

		/// <summary>
		/// Central rebuild used after connect, load, new and refresh.
		/// </summary>
		internal  void InitializeSystemRoot()
		{
			if (Controller == null)
				throw new Exception("C4System is not associated with a controller.");

			try
			{
				// re-initialize
				ReInitialize();

				// Fetches all items and takes the first item under systemitems as the root. If
				// none is found, the placeholder from ReInitialize stays; if the parsed item is
				// not a SystemRoot, the as-cast leaves the root null.
				string itemsXml = Controller.GetItems(ItemFilter.ALL_ITEMS);
				XmlDocument itemsDoc = XmlConvert.CreateDocument(itemsXml);
				if (itemsDoc != null)
				{
					XmlNode systemItemNode = itemsDoc.SelectSingleNode(@"//systemitems/item");
					if (systemItemNode != null)
						m_systemRoot = ItemManager.ItemFromXml(systemItemNode, null) as SystemRoot;
				}

				if (InternalMessage != null)
					InternalMessage(@"AddInternalAgents", null);

				if (SystemChanged != null)
					SystemChanged();
			}
			catch (XmlException e)
			{
				// XML errors are traced and rethrown; any other exception passes through without
				// tracing.
				System.Diagnostics.Trace.WriteLine(e.Message);
				throw;
			}
        }

		// Used to determine the application target
		// appPro if it's Pro running. appCE if it's CE running...
		public appTarget ApplicationTarget()
		{
			appTarget target = appTarget.appUnknown;

			// Reads the AppSettings section as a name/value collection and maps its Path value; a
			// missing section gives appUnknown.
			NameValueCollection appSettings = (NameValueCollection)System.Configuration.ConfigurationManager.GetSection(@"AppSettings");

			if (appSettings != null)
			{
				target = ApplicationTarget(appSettings[@"Path"]);
			}
			return target;
		}

		public appTarget ApplicationTarget(string pathVal)
		{
			appTarget target = appTarget.appUnknown;

			// Exact, case-sensitive match on the settings file name; anything else, including
			// null, gives appUnknown. Only six targets can come out of this mapping.
			if ( pathVal == @"ComposerProSettings.Config")
				target = appTarget.appPro;
			else if ( pathVal == @"ComposerCESettings.Config")
				target = appTarget.appCE;
			else if ( pathVal == @"ComposerMESettings.Config")
				target = appTarget.appME;
			else if (pathVal == @"ComposerHESettings.Config")
				target = appTarget.appHE;
			else if (pathVal == @"ComposerJCISettings.Config")
				target = appTarget.appJCI;
			else if (pathVal == @"ComposerServerSettings.Config")
				target = appTarget.C4Server;
				

			return target;
		}

		public void SendInternalMessage(string message, object state)
		{
			// This message also flags the controller as updating; the flag is cleared only by the
			// next successful connect.
			if (message == @"UpdatingController")
				m_controllerUpdating = true;

			if (InternalMessage != null)
				InternalMessage(message, state);
		}

		/// <summary>
		/// Each HasListeners property lets managers skip building event data when nobody is
		/// subscribed. Each Fire method raises its event only if it has subscribers, so firing with
		/// none does nothing.
		/// </summary>
		internal bool ItemAddedHasListeners
		{
			get
			{
				return (ItemAdded != null);
			}
		}
		internal void FireItemAdded(SystemItem item)
		{
			if (ItemAdded != null)
				ItemAdded(item);
		}

		internal bool ItemRemovedHasListeners
		{
			get
			{
				return (ItemRemoved != null);
			}
		}
		internal void FireItemRemoved(SystemItem item)
		{
			if (ItemRemoved != null)
				ItemRemoved(item);
		}

		internal bool ItemMovedHasListeners
		{
			get
			{
				return (ItemMoved != null);
			}
		}

		internal void FireItemMoved(SystemItem item, SystemItem parent, SystemItem before)
		{
			if (ItemMoved != null)
				ItemMoved(item, parent, before);
		}

		internal bool DiscoveredDeviceAddedHasListeners
		{
			get
			{
				return (DiscoveredDeviceAdded != null);
			}
		}

		internal void FireDiscoveredDeviceAdded(DiscoveredDevice device)
		{
			if (DiscoveredDeviceAdded != null)
				DiscoveredDeviceAdded(device);
		}

		internal bool DiscoveredDeviceRemovedHasListeners
		{
			get
			{
				return (DiscoveredDeviceRemoved != null);
			}
		}

		internal void FireDiscoveredDeviceRemoved(string address)
		{
			if (DiscoveredDeviceRemoved != null)
				DiscoveredDeviceRemoved(address);
		}

        internal bool DeviceIdentifiedHasListeners
        {
            get
            {
				return (DeviceIdentified != null);
            }
        }

        /// <summary>
        /// Handler for Controller.DeviceDiscovered, wired in Initialize.
        /// </summary>
        private void FireDeviceIdentified()
        {
			if (DeviceIdentified != null)
				DeviceIdentified();
        }

		// Playlist events
		internal bool SongRemovedFromPlaylistHasListeners
		{
			get
			{
				return (SongRemovedFromPlaylist != null);
			}
		}

		internal void FireSongRemovedFromPlaylist(int albumID, int songID)
		{
			if (SongRemovedFromPlaylist != null)
				SongRemovedFromPlaylist(albumID, songID);
		}

		internal bool SongAddedToPlaylistHasListeners
		{
			get
			{
				return (SongAddedToPlaylist != null);
			}
		}

		internal void FireSongAddedToPlaylist(int albumID, SongInfo song)
		{
			if (SongAddedToPlaylist != null)
				SongAddedToPlaylist(albumID, song);
		}


        // Media events
		internal bool MediaAddedHasListeners
		{
			get
			{
				return (MediaAdded != null);
			}
		}

		internal void FireMediaAdded(int deviceID, MediaInfo media)
		{
			if (MediaAdded != null)
				MediaAdded(deviceID, media);    
		}

		internal bool MediaModifiedHasListeners
		{
			get
			{
				return (MediaModified != null);
			}
		}

		internal void FireMediaModified(int deviceID, MediaInfo media)
		{
			if (MediaModified != null)
				MediaModified(deviceID, media);
		}   
        /// <summary>
        /// Unlike its neighbours, this event has no matching HasListeners property.
        /// </summary>
        internal void FireMediaDeviceChanged(int deviceID)
        {
            if (MediaDeviceChanged != null)
                MediaDeviceChanged(deviceID);
        }
        internal bool BeginMediaModifiedHasListeners
        {
            get
            {
                return (BeginMediaModified != null);
            }
        }

        internal void FireBeginMediaModified(int deviceID, MediaInfo media)
        {
            if (BeginMediaModified != null)
                BeginMediaModified(deviceID, media);
        }

		internal bool MediaRemovedHasListeners
		{
			get
			{
				return (MediaRemoved != null);
			}
		}
		internal void FireMediaRemoved(int deviceID, int mediaID, string type)
		{
			if (MediaRemoved != null)
				MediaRemoved(deviceID, mediaID, type);
		}

        internal bool AllMediaRemovedHasListeners
        {
            get
            {
                return (AllMediaRemoved != null);
            }
        }

        internal void FireAllMediaRemoved(int deviceID, string type)
        {
            if (AllMediaRemoved != null)
                AllMediaRemoved(deviceID, type);
        }

		internal bool MediaScanProgressHasListeners
		{
			get
			{
				return (MediaScanProgress != null);
			}
		}

		internal void FireMediaScanProgress(int deviceID, int total, int current)
		{
			if (MediaScanProgress != null)
				MediaScanProgress(deviceID, total, current);
		}

        /// <summary>
        /// Public, unlike the other Fire methods, so UI code can raise the stop request itself.
        /// </summary>
        public void FireMediaScanStopButtonPressed()
        {
            if (MediaScanStopButtonPressed != null)
                MediaScanStopButtonPressed();
        }

		internal bool VariableAddedHasListeners
		{
			get
			{
				return (VariableAdded != null);
			}
		}

		internal void FireVariableAdded(Variable variable)
		{
			if (VariableAdded != null)
				VariableAdded(variable);
		}

		internal bool VariableRemovedHasListeners
		{
			get
			{
				return (VariableRemoved != null);
			}
		}

		internal void FireVariableRemoved(int deviceID, int variableID)
		{
			if (VariableRemoved != null)
				VariableRemoved(deviceID, variableID);
		}

		internal bool VariableRenamedHasListeners
		{
			get
			{
				return (VariableRenamed != null);
			}
		}

		internal void FireVariableRenamed(int deviceID, int variableID, string name)
		{
            if (VariableRenamed != null)
                VariableRenamed(deviceID, variableID, name);
        }

		internal bool VariableModifiedHasListeners
		{
			get
			{
				return (VariableModified != null);
			}
		}

		internal void FireVariableModified(int deviceID, int variableID, string value)
		{
			if (VariableModified != null)
				VariableModified(deviceID, variableID, value);
		}

		internal bool VariableBindingAddedHasListeners
		{
			get
			{
				return (VariableBindingAdded != null);
			}
		}

		internal void FireVariableBindingAdded(VariableBinding binding)
		{
			if (VariableBindingAdded != null)
				VariableBindingAdded(binding);
		}

		internal bool VariableBindingRemovedHasListeners
		{
			get
			{
				return (VariableBindingRemoved != null);
			}
		}

		internal void FireVariableBindingRemoved(int bindingID)
		{
			if (VariableBindingRemoved != null)
				VariableBindingRemoved(bindingID);
		}

		internal bool VariableBindingRenamedHasListeners
		{
			get
			{
				return (VariableBindingRenamed != null);
			}
		}

		internal void FireVariableBindingRenamed(int bindingID, string name)
		{
			if (VariableBindingRenamed != null)
				VariableBindingRenamed(bindingID, name);
		}

		internal bool VariableAddedToBindingHasListeners
		{
			get
			{
				return (VariableAddedToBinding != null);
			}
		}

		internal void FireVariableAddedToBinding(int bindingID, Variable variable)
		{
			if (VariableAddedToBinding != null)
				VariableAddedToBinding(bindingID, variable);
		}

		internal bool VariableRemovedFromBindingHasListeners
		{
			get
			{
				return (VariableRemovedFromBinding != null);
			}
		}

		internal void FireVariableRemovedFromBinding(int bindingID, int deviceID, int variableID)
		{
			if (VariableRemovedFromBinding != null)
				VariableRemovedFromBinding(bindingID, deviceID, variableID);
		}

        internal bool BindingChangedHasListeners
        {
            get
            {
                return (BindingChanged != null);
            }
        }

        internal void FireBindingChanged(Binding binding)
        {
            if (BindingChanged != null)
                BindingChanged(binding);
        }


        internal bool NetworkBindingChangedHasListeners
        {
            get
            {
                return (NetworkBindingChanged != null);
            }
        }

        internal void FireNetworkBindingChanged(NetworkBinding binding)
        {
            if (NetworkBindingChanged != null)
                NetworkBindingChanged(binding);
        }

		internal bool CodeItemAddedHasListeners
		{
			get
			{
				return (CodeItemAdded != null);
			}
		}

        internal void FireCodeItemAdded(int eventSourceID, int eventID, int parentID, int beforeID, CodeItem codeItem)
		{
			if (CodeItemAdded != null)
				CodeItemAdded(eventSourceID, eventID, parentID, beforeID, codeItem);
		}

		internal bool CodeItemRemovedHasListeners
		{
			get
			{
				return (CodeItemRemoved != null);
			}
		}

		internal void FireCodeItemRemoved(int eventSourceID, int eventID, int codeItemID)
		{
			if (CodeItemRemoved != null)
				CodeItemRemoved(eventSourceID, eventID,codeItemID);
		}

		internal bool CodeItemMovedHasListeners
		{
			get
			{
				return (CodeItemMoved != null);
			}
		}

        internal void FireCodeItemMoved(int eventSourceID, int eventID, int parentID, int beforeID, int codeItemID)
		{
			if (CodeItemMoved != null)
				CodeItemMoved(eventSourceID, eventID, parentID, beforeID, codeItemID);
		}


        internal bool ParseConfigDataProgressHasListeners
        {
            get
            {
                return (ParseConfigDataProgress != null);
            }
        }

        internal void FireParseConfigDataProgress(int current, int total)
        {
            if (ParseConfigDataProgress != null)
                ParseConfigDataProgress(current, total);
        }

        /// <summary>
        /// For save progress, stepCurrent/stepTotal is the major step and
        /// progressCurrent/progressTotal the position within it; progressTotal is 0 while a step is
        /// being prepared.
        /// </summary>
        private void FireSaveProjectProgress(string text, int stepCurrent, int stepTotal, int progressCurrent, int progressTotal)
        {
            if (SaveProjectProgressChanged != null)
                SaveProjectProgressChanged(text, stepCurrent, stepTotal, progressCurrent, progressTotal);
        }

        /// <summary>
        /// Load progress uses the same pairing; for the database step the minor values are byte
        /// counts.
        /// </summary>
        private void FireLoadProjectProgress(string text, int stepCurrent, int stepTotal, int progressCurrent, int progressTotal)
        {
            if (LoadProjectProgressChanged != null)
                LoadProjectProgressChanged(text, stepCurrent, stepTotal, progressCurrent, progressTotal);
        }
        
        /// <summary>
        /// Dispatches controller notifications by name; unknown names are ignored.
        /// </summary>
        private void OnControllerNotification(string name, string xml)
		{
			if (name == @"OnAlive")
			{
				if (ControllerStatusChanged != null)
				{
					// The status text is parsed only when someone listens to
					// ControllerStatusChanged.
					XmlDocument doc = XmlConvert.CreateDocument(xml);
					if (doc != null)
					{
						XmlNode node = doc.SelectSingleNode(@"//param[@name = 'status']");
						if (node != null)
						{
							string status = XmlConvert.ToText(node);
							ControllerStatusChanged(status);
						}
					}
				}
			}
			else if ( name == @"OnControllerDisabled")
			{
				// Warning shown when the controller reports it is disabled.
				ShowMessageBox("With the HC200 controller as your primary controller, any other controllers added to the project will not be able to function.", "Controller Warning",
					 MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
            else if (name == @"OnProjectLocked")
            {
				ShowMessageBox("The project is locked\nThe system is most likely being updated.\n\nNo modifications can be made.", "Project Locked",
					 MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Delegates to ShowModalMessageBox so the owning UI decides how to display the box. With
        /// no handler nothing is shown and OK is returned, which callers testing for Yes read as a
        /// refusal and callers testing against No read as consent.
        /// </summary>
        public DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            if (ShowModalMessageBox != null)
                return ShowModalMessageBox(text, caption, buttons, icon, defaultButton);
            else
                return DialogResult.OK;
        }
    }
}
