/*
 * Builds an in-memory catalog of driver description files (.c4i) and templates (.c4t) read from
 * two folders, answers lookups against it, and fetches driver lists and driver files from a SOAP
 * web service. The constructor parses every file through GetConfigFileInfoWithWarnings, records
 * each .c4i under its bare file name in m_nameTable, and files the visible ones into the proxy,
 * protocol, combo, assembly, category and manufacturer collections through AddInfoToLists;
 * RemoveInfoFromLists undoes that filing. Folder watchers send later creates, changes and deletes
 * down the same path. Downloaded drivers are saved to the user folder under a name from
 * GenerateFilename or GenerateUniqueFilename and parsed back with GetConfigFileInfo, so web and
 * disk drivers become the same ConfigInfo types.
 */
using Quasario.Client.DriverWebService;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Collections.Generic;

namespace Quasario.Client
{
    /// <summary>
    /// Loads .c4i drivers and .c4t templates from the default and user folders, keeps them sorted
    /// by type, assembly, category and maker, keeps them current through folder watchers, and wraps
    /// the driver web service. The Hashtables and ArrayLists are not synchronized, so the watcher
    /// events change them on the thread that built the manager (the UI thread), where they are read.
    /// </summary>
    public class ConfigDataManager
    {
        /// <summary>
        /// Static field initialisers run inside the type's static constructor, so
        /// GetCurrentMethod().DeclaringType is this class and the logger is named after it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created in the constructor for each config folder that exists. Every web method below
        /// calls the service through it.
        /// </summary>
        private Drivers                 m_webService              = null;
        /// <summary>
        /// Stays null until the first GetProxiesFromWeb call, which fills it; every later call
        /// returns that same collection.
        /// </summary>
        private StringCollection        m_webProxies              = null;
        /// <summary>
        /// These three lists hold the loaded .c4i entries by kind (combo, proxy, protocol), as
        /// chosen in GetConfigFileInfoWithWarnings. Entries in the "hidden" category and
        /// roomdevice.c4i are never placed in them.
        /// </summary>
        private ArrayList               m_comboList               = new ArrayList();
        private ArrayList               m_proxyList	              = new ArrayList();
        private ArrayList               m_protocolList            = new ArrayList();
        /// <summary>
        /// .c4t templates from both folders, in load order. They have no duplicate check and are
        /// not keyed in m_nameTable. The watchers only look at *.c4i, so this list changes only
        /// during construction.
        /// </summary>
        private ArrayList               m_templateList            = new ArrayList();
        /// <summary>
        /// Distinct manufacturer names of every entry that AddInfoToLists accepted. It only grows,
        /// because RemoveInfoFromLists leaves it alone.
        /// </summary>
        private StringCollection        m_manufacturers           = new StringCollection();
        /// <summary>
        /// Maps a bare file name (for example "foo.c4i") to its ConfigInfo for every loaded .c4i,
        /// including roomdevice.c4i and hidden entries. GetConfigInfoByName and the duplicate
        /// checks both use it, so whichever folder first supplies a name owns it.
        /// </summary>
        private Hashtable               m_nameTable               = new Hashtable();
        /// <summary>
        /// Maps a proxy name to an ArrayList of the protocol entries that list that proxy. One
        /// protocol can appear under several keys.
        /// </summary>
        private Hashtable               m_protocolTree            = new Hashtable();
        /// <summary>
        /// Maps an assembly name (the driver's control element, which may be "") to its entries.
        /// </summary>
        private Hashtable               m_assemblyTree            = new Hashtable();
        /// <summary>
        /// Maps a category name to the entries filed under it. A key stays in the table after its
        /// list becomes empty.
        /// </summary>
        private Hashtable               m_categoryTree            = new Hashtable();

        /// <summary>
        /// Holds one watcher per config folder that was found, each watching *.c4i only.
        /// </summary>
        private List<FileSystemWatcher> m_watchers                = new List<FileSystemWatcher>();
        /// <summary>
        /// The context of the thread that builds the manager (the UI thread, once a window is made
        /// there); the watcher events post their edits to it. Without one they run on the pool.
        /// </summary>
        private SynchronizationContext  m_uiContext               = SynchronizationContext.Current ?? new SynchronizationContext();

        #region Constructor
        /// <summary>
        /// Runs on the creating thread and blocks it. Both folders are parsed in full, and a
        /// warning box may be shown, before the constructor returns.
        /// </summary>
        internal ConfigDataManager()
        {
            // Shared by both folders and set by every parse warning, duplicate or unreadable file,
            // so a single message box at the end covers both folders.
            bool hadProblemsLoading = false;

            //
            // Set up list of data path locations. The first directory we parse will be
            // the default config data location, the second directory will be the user 
            // config data location. We will check the default directory first and then
            // send parse to call again with the second directory existing.
            //
            List<string> configDataLocations = new List<string>();
            // The order matters. A file name found in the default folder is registered first, and
            // a user-folder file with the same name is then refused as a duplicate.
            configDataLocations.Add(FileManager.ConfigDataLocation);               // default location
            configDataLocations.Add(FileManager.UserConfigDataLocation);           // user location

            // Each folder gets its own try block, so a missing default folder does not stop the
            // user folder from loading.
            foreach ( string configDataLocation in configDataLocations )
            {
                try
                {
                    // Throws DirectoryNotFoundException when the folder is missing. That skips the
                    // whole body for this folder, including its watcher and web service setup.
                    string[] c4is = Directory.GetFiles(configDataLocation, "*.c4i");
                    string[] c4ts = Directory.GetFiles(configDataLocation, "*.c4t");

                    // Progress is counted per folder. With 3 .c4i and 2 .c4t files the events go
                    // from 1/5 to 5/5, and the second folder starts again at 1.
                    int totalFiles = c4is.Length + c4ts.Length;
                    int currentFile = 1;

                    if (c4is != null)
                    {
                        foreach (string c4i in c4is)
                        {
                            C4System.Instance.FireParseConfigDataProgress(currentFile++, totalFiles);

                            // Returns null only when the file could not be read. A version warning
                            // just sets the flag, and the entry is still returned.
                            ConfigInfo info = GetConfigFileInfoWithWarnings(c4i, ref hadProblemsLoading);

                            if (info != null)
                            {
                                // The bare name is the key, so the same name in both folders
                                // counts as one driver.
                                string filename = Path.GetFileName(c4i);

                                if (!m_nameTable.ContainsKey(filename))
                                {
                                    //
                                    // Add the config info to the hashtable, we key it off the 
                                    // filename only to make it easier to remove and if someone
                                    // tries to reference it from the data model.
                                    //
                                    m_nameTable.Add(filename, info);

                                    //
                                    // Do not add roomdevice.c4i to the lists of drivers, we dont 
                                    // want it to show up in the different views.
                                    //
                                    if (filename != "roomdevice.c4i")
                                    {
                                        //
                                        // Add config info to lists
                                        //
                                        AddInfoToLists(info);
                                    }
                                }
                                else
                                {
                                    // The name is already taken, normally by the default folder's
                                    // copy. The warning names both paths, and this file is left
                                    // out entirely.
                                    ConfigInfo existing = (ConfigInfo)m_nameTable[filename];

                                    log.Warn(string.Format("File \"{0}\" cannot be loaded because file \"{1}\" has already been loaded.", c4i, existing.Path));
                                    hadProblemsLoading = true;
                                }
                            }
                            else
                            {
                                // Any exception during parsing ends up here as an unreadable file;
                                // the parse error itself was already logged by the parser.
                                log.Warn(string.Format("Unable to open {0}", c4i));
                                hadProblemsLoading = true;
                            }
                        }
                    }
                    if (c4ts != null)
                    {
                        foreach (string c4t in c4ts)
                        {
                            C4System.Instance.FireParseConfigDataProgress(currentFile++, totalFiles);
                            ConfigInfo info = GetConfigFileInfoWithWarnings(c4t, ref hadProblemsLoading);
                            if (info != null)
                            {
                                // Templates go straight into the list. They are not sorted by type
                                // and their names are not checked.
                                m_templateList.Add(info);
                            }
                            else
                            {
                                log.Warn(string.Format("Unable to open {0}", c4t));
                                hadProblemsLoading = true;
                            }
                        }
                    }

                    // The watcher is hooked up only after the folder has been parsed. Changed,
                    // Created and Deleted all go to one handler, which branches on ChangeType.
                    // Renamed is not subscribed.
                    FileSystemWatcher watcher = new FileSystemWatcher(configDataLocation, "*.c4i");
                    watcher.Changed += new FileSystemEventHandler(OnFileSystemChanged);
                    watcher.Deleted += new FileSystemEventHandler(OnFileSystemChanged);
                    watcher.Created += new FileSystemEventHandler(OnFileSystemChanged);
                    watcher.EnableRaisingEvents = true;
                    m_watchers.Add(watcher);

                    //
                    // Create the web service object
                    m_webService = new Drivers();

                    //
                    // Get the section from the config file
                    //
                    NameValueCollection section = (NameValueCollection)System.Configuration.ConfigurationManager.GetSection("Web");

                    //
                    // Set the url if we did find it in the config file
                    //
                    if (section != null)
                    {
                        // Without a "Web" section the service keeps the Url it was created with.
                        m_webService.Url = section["DriverServiceURL"];
                    }
                }
                catch ( System.IO.DirectoryNotFoundException )
                {
                    // don't care, keep searching
                }
            }

            if ( hadProblemsLoading )
            {
                // Shown at most once per manager, after both folders have been read.
                MessageBox.Show("Some C4i drivers were unable to be loaded. See the log for details.\nThe log is located at: " + FileManager.LogFilePath + "\\Composer.log", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion
        #region FileSystem Events
        /// <summary>
        /// Runs on a thread-pool thread raised by the FileSystemWatcher, not the UI thread, and
        /// posts its edits of the tables the constructor and the list properties share to the UI
        /// thread, one at a time, so a list the UI reads is not changed under it and two events for
        /// one new file add it once. A delete drops the entry by file name only, so it also drops an
        /// entry that was loaded from the other folder under the same name. A change or create is
        /// only added when that file name is not known yet; an already loaded name keeps its older
        /// parsed data.
        /// </summary>
        private void OnFileSystemChanged(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Deleted)
            {
                // The deleted file can no longer be read, so the entry is found again through its
                // bare file name inside the posted delegate. The lookup and the removal therefore
                // happen together on the UI thread.
                m_uiContext.Post(delegate
                {
                    ConfigInfo info = m_nameTable[Path.GetFileName(e.FullPath)] as ConfigInfo;
                    if (info != null)
                    {
                        m_nameTable.Remove(Path.GetFileName(e.FullPath));
                        RemoveInfoFromLists(info);
                        // Sent only when an entry was actually removed. A delete of an unknown
                        // name does nothing.
                        C4System.Instance.SendInternalMessage("DriversChanged", info);
                    }
                }, null);
            }
            else if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Created)
            {
                // Try to open the file until you can, so we know that the file writing process has finished
                // before we parse.
                while (true)
                {
                    // The loop retries every 100 ms until the file can be opened with
                    // FileShare.None, which succeeds only once no other handle holds it. It runs
                    // on the watcher thread, so the UI is not blocked while it waits.
                    FileStream stream = null;
                    try
                    {
                        stream = new FileStream(e.FullPath, FileMode.Open, FileAccess.Read, FileShare.None);
                        break;
                    }
                    catch (Exception)
                    {
                        // Sleep to allow the OS to give the operation all available resources
                        System.Threading.Thread.Sleep(100);
                    }
                    finally
                    {
                        // Runs on both paths, after break and after a failed open, so each
                        // successful probe handle is closed before parsing.
                        if (stream != null)
                        {
                            stream.Close();
                        }
                    }
                }
                // Parsing happens here on the watcher thread; only the table update is posted. An
                // unreadable file returns null, and then nothing is posted.
                ConfigInfo info = GetConfigFileInfo(e.FullPath);
                if (info != null)
                {
                    m_uiContext.Post(delegate
                    {
                        // Checked on the UI thread at the time the delegate runs, so two queued
                        // events for one new file add it only once.
                        ConfigInfo existing = m_nameTable[Path.GetFileName(e.FullPath)] as ConfigInfo;
                        if (existing == null)
                        {
                            m_nameTable.Add(Path.GetFileName(e.FullPath), info);
                            AddInfoToLists(info);
                            // The driver lists on screen (Items > Search) list it at once.
                            C4System.Instance.SendInternalMessage("DriversChanged", info);
                        }
                    }, null);
                }
            }
        }
        #endregion
        #region General Public Methods
        /// <summary>
        /// Accepts a path or a bare name, with or without the .c4i extension: "C:\x\tuner" and
        /// "tuner" both look up "tuner.c4i". Returns null when nothing was loaded under that name.
        /// Hidden and roomdevice entries are found as well.
        /// </summary>
        public ConfigInfo GetConfigInfoByName(string filename)
        {
            ConfigInfo info;
            string name = Path.GetFileName(filename);

            if( Path.GetExtension(name) != ".c4i" )
            {
               name = String.Format("{0}.c4i", name);
            }

            // The lookup runs against m_nameTable as it stands now, so a driver removed by the
            // watcher is no longer found.
            info = m_nameTable[name] as ConfigInfo;

            return info;
        }

		/// <summary>
		/// Returns a path in the user folder that no file uses at the moment of the check,
		/// numbering from (1). Example: if "a_b_c.c4i" exists, the next candidate is
		/// "a_b_c(1).c4i"; if that also exists, (1) becomes (2), then (3), and so on. The existence
		/// check and any later write are separate steps.
		/// </summary>
		public string GenerateUniqueFilename(string proxy, string manufacturer, string model, bool userGenerated)
        {
            string file = GenerateFilename(proxy, manufacturer, model, userGenerated);

            // Starts at 2 because the first numbered candidate, (1), is produced by the
            // replacement just below.
            int counter = 2;
            if(File.Exists(file))
            {
                // This produces the first numbered form. Later passes rewrite the number in place
                // instead of appending another one.
                file = Regex.Replace(file, "\\.c4i", "(1).c4i");
            }

            while(File.Exists(file))
            {
                // counter++ yields 2 on the first pass, then 3, and the loop stops at the first
                // number with no file.
                file = Regex.Replace(file, "\\(\\d+\\)\\.c4i", "(" + counter++ + ").c4i");
            }

            return file;
        }

		/// <summary>
		/// Builds "proxy_manufacturer_model.c4i". Each run of the listed punctuation characters
		/// becomes a single underscore, and double quotes are dropped. For example, ("ir", "A/B",
		/// "M:1") gives "ir_A_B_M_1.c4i", and "A&amp;&amp;B" becomes "A_B". Spaces, dots, hyphens
		/// and parentheses pass through unchanged.
		/// </summary>
		public string GenerateFilename(string proxy, string manufacturer, string model, bool userGenerated)
        {
			string file = string.Format("{0}_{1}_{2}.c4i", proxy, manufacturer, model);
			file = Regex.Replace(file, "[\\,\\!\\@\\#\\$\\%\\^\\&\\*\\+\\=\\{\\}\\|\\[\\]\\\\\\:\\;\\'\\<\\>\\?\\/]+", "_");
            file = file.Replace("\"", "");

            // The result is always a path in the user config folder.
            file = Path.Combine(FileManager.UserConfigDataLocation, file);

			return file;
        }
        #endregion
		#region Properties
		/// <summary>
		/// These properties return the live lists, not copies. Callers see later watcher changes,
		/// and any change a caller makes alters the manager's own state.
		/// </summary>
		public ArrayList Proxies
        {
            get { return m_proxyList; }
        }

        public ArrayList Protocols
        {
            get { return m_protocolList; }
        }

        public ArrayList Combos
        {
            get { return m_comboList; }
        }

        public ArrayList Templates
        {
            get { return m_templateList; }
        }

        public StringCollection Manufacturers
        {
            get { return m_manufacturers; }
        }
        #endregion
		#region Config2 Api
        /// <summary>
        /// A linear search by file name without extension, compared case-sensitively: a proxy
        /// loaded from "ir.c4i" matches "ir". Returns null when nothing matches. Hidden proxies are
        /// not in the list, so they are never found here.
        /// </summary>
        public ProxyConfigInfo GetProxy(string proxyName)
        {
            foreach(ProxyConfigInfo proxy in m_proxyList)
            {
               if( Path.GetFileNameWithoutExtension(proxy.Path) == proxyName )
                  return proxy;
            }
            return null;
        }
        /// <summary>
        /// Returns the shared list from the protocol tree, or null when no loaded protocol names
        /// that proxy. The key is the proxy name exactly as written in the protocol file.
        /// </summary>
        public  ArrayList  GetProtocolsByProxy(string proxyName)
        {
            return m_protocolTree[proxyName] as ArrayList;
        }
        /// <summary>
        /// Same contract for the assembly tree. Files without a control element are filed under "".
        /// </summary>
        public ArrayList GetConfigInfoByAssembly(string assemblyName)
        {
            return m_assemblyTree[assemblyName] as ArrayList;
        }

        /// <summary>
        /// Parsing always gives an entry at least one category, so every visible entry can be
        /// reached through some category here.
        /// </summary>
        public ArrayList GetConfigInfoByCategory(string category)
        {
            return m_categoryTree[category] as ArrayList;
        }

		
        #endregion
        #region Private Methods
        /// <summary>
        /// Mirrors AddInfoToLists but leaves empty lists and manufacturer names in place.
        /// ArrayList.Remove does nothing when no item equals the argument, so an entry that was
        /// skipped as hidden passes through harmlessly. The argument should be the instance held in
        /// m_nameTable.
        /// </summary>
        private void RemoveInfoFromLists(ConfigInfo info)
        {
            //
            // Remove from our proxy & protocol list
            //
            if (info is ProxyConfigInfo)
            {
                m_proxyList.Remove(info);
            }
            else if (info is ProtocolConfigInfo)
            {
                m_protocolList.Remove(info);

                ProtocolConfigInfo protocol = (info as ProtocolConfigInfo);

                // Walks the protocol's own proxy list to find each tree key it was filed under.
                foreach (ProxyRef proxy in protocol.Proxies)
                {
                    ArrayList protocols = m_protocolTree[proxy.ProxyName] as ArrayList;
                    if (protocols != null)
                    {
                        protocols.Remove(protocol);
                    }
                }
            }
            else if (info is ComboConfigInfo)
            {
                m_comboList.Remove(info);
            }

            //
            // Remove from assembly tree
            //
            ArrayList assemblyList = m_assemblyTree[info.AssemblyName] as ArrayList;
            if (assemblyList != null)
            {
                assemblyList.Remove(info);
            }


            //
            // Remove from category tree
            //
            foreach (string category in info.Categories)
            {
                // A category that was never created returns null and is skipped.
                ArrayList categoryList = m_categoryTree[category] as ArrayList;
                if (categoryList != null)
                {
                    categoryList.Remove(info);
                }
            }
        }

        /// <summary>
        /// Entries in the "hidden" category stop here and remain only in m_nameTable. Otherwise the
        /// one instance is added to its kind list, to the assembly and category trees, and, for
        /// protocols, under each proxy it names. RemoveInfoFromLists can then find it in all of
        /// them.
        /// </summary>
        private void AddInfoToLists(ConfigInfo info)
        {
            // StringCollection.Contains is case-sensitive, so only the exact category "hidden"
            // hides an entry.
            if (info.Categories.Contains("hidden"))
                return;
            //
            // Significant effort has been taken to share references to the different objects
            // below to minimize the number of object instances created with this class. This
            // in turn will reduce the overall memory consumption of Composer.
            //

            //
            // Save the info object if its a proxy, we will save it under the
            // proxy list.
            //
            if (info is ProxyConfigInfo)
            {
                m_proxyList.Add(info);
            }
            //
            // Save the protocol object if its a protocol, we will list it in
            // the protocol list as well as build a tree based off the proxies
            // this protocol uses.
            //
            else if (info is ProtocolConfigInfo)
            {
                // A protocol appears both in the flat list and under each of its proxies in the
                // tree.
                m_protocolList.Add(info);

                ProtocolConfigInfo protocol = (info as ProtocolConfigInfo);

                //
                // Add the different proxies to the protocol tree
                //
                foreach (ProxyRef proxy in protocol.Proxies)
                {
                    //
                    // Add a new node for the proxy
                    //
                    if (!m_protocolTree.ContainsKey(proxy.ProxyName))
                    {
                        // New keys come from the protocol file, so the tree can hold proxy names
                        // that no loaded proxy driver has.
                        m_protocolTree.Add(proxy.ProxyName, new ArrayList());
                    }

                    ArrayList protocols = m_protocolTree[proxy.ProxyName] as ArrayList;

                    if (protocols != null)
                    {
                        // Keeps a protocol that lists the same proxy twice from being filed twice
                        // under that proxy.
                        if (!protocols.Contains(protocol))
                        {
                            protocols.Add(protocol);
                        }
                    }
                }
            }
            //
            // Save the combo object if its a combo, it gets added to the combo list
            //
            else if (info is ComboConfigInfo)
            {
                m_comboList.Add(info);
            }

            //
            // Add a new node for the assembly
            //
            if (!m_assemblyTree.ContainsKey(info.AssemblyName))
            {
                // AssemblyName comes from the control element and defaults to "", so the key is
                // never missing for parsed entries.
                m_assemblyTree.Add(info.AssemblyName, new ArrayList());
            }

            // The manufacturer is never empty here, because parsing substitutes "Unknown".
            if (!m_manufacturers.Contains(info.Manfacturer))
            {
                m_manufacturers.Add(info.Manfacturer);
            }

            //
            // Save the object into the assembly tree
            //
            ArrayList assemblyList = m_assemblyTree[info.AssemblyName] as ArrayList;
            if (assemblyList != null)
            {
                // No duplicate check here. Duplicates are kept out by the callers, which check
                // m_nameTable before calling.
                assemblyList.Add(info);
            }
            //
            // Save the object into any category that it belongs to
            //
            foreach (string category in info.Categories)
            {
                // Category lists are created on first use, keyed by the category text exactly as
                // it appears in the file.
                if (!m_categoryTree.ContainsKey(category))
                {
                    m_categoryTree.Add(category, new ArrayList());
                }
                ArrayList categoryList = m_categoryTree[category] as ArrayList;
                if (categoryList != null)
                {
                    categoryList.Add(info);
                }
            }
        }
        
        /// <summary>
        /// Parses without reporting the warning flag to the caller. The watcher, updates and
        /// downloads use it, and for them version warnings are only logged.
        /// </summary>
        private ConfigInfo GetConfigFileInfo(string file)
        {
            bool hadProblemsLoading = false;
            return GetConfigFileInfoWithWarnings(file, ref hadProblemsLoading);
        }

        /// <summary>
        /// Streams the file once and looks only at children of the root element (Depth 1). Nested
        /// content is read only under config/rfs, proxies and composer_categories, and unknown
        /// elements are ignored. An exception while reading is logged and leaves the result null.
        /// </summary>
        private ConfigInfo GetConfigFileInfoWithWarnings(string file, ref bool hadProblemsLoading)
        {
            ConfigInfo info = null;
            XmlTextReader xml = null;

            try
            {
                string name = "";
                int version = 0;
                ArrayList proxies = new ArrayList();
                bool combo = false;
                StringCollection rfs = new StringCollection();
                string manufacturer = "";
                string model = "";
                string creator = "";
                string created = "";
                string modified = "";
                StringCollection categories = new StringCollection();
                string control = "";
                string image = "";
                string smimage = "";
                string confidence = "";
                string controllability = "";
                string documentation = "";
                string bCertified = "";

                xml = new XmlTextReader(file);
                // With a null resolver, external DTDs and entities are not fetched while reading.
                xml.XmlResolver = null;
                
                while (xml.Read())
                {
                    // Depth 1 means direct children of the root, whatever the root element is
                    // named.
                    if (xml.NodeType == XmlNodeType.Element && xml.Depth == 1)
                    {
                        // An empty <config/> has no end tag, so the inner loop would read on
                        // through the rest of the document; IsEmptyElement prevents that.
                        if (xml.Name == "config" && !xml.IsEmptyElement)
                        {
                            while (xml.Read())
                            {
                                if (xml.NodeType == XmlNodeType.Element)
                                {
                                    if (xml.Name == "rfs")
                                    {
                                        while (xml.Read())
                                        {
                                            if (xml.NodeType == XmlNodeType.Element)
                                            {
                                                if (xml.Name == "rf")
                                                {
                                                    // ReadString returns the element's text content.
                                                    // Empty rf elements are skipped.
                                                    string r = xml.ReadString();
                                                    if (r.Length > 0)
                                                    {
                                                        rfs.Add(r);
                                                    }
                                                }
                                            }
                                            else if (xml.NodeType == XmlNodeType.EndElement && xml.Name == "rfs")
                                            {
                                                // Each inner loop stops at its own end tag, handing
                                                // the reader back to the outer loop at the right
                                                // level.
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (xml.NodeType == XmlNodeType.EndElement && xml.Name == "config")
                                {
                                    break;
                                }
                            }
                        }
                        else if (xml.Name == "proxies")
                        {
                            // The element list form, which holds several proxies, each with
                            // optional attributes.
                            while (xml.Read())
                            {
                                if (xml.NodeType == XmlNodeType.Element)
                                {
                                    if (xml.Name == "proxy")
                                    {
                                        ProxyRef proxyRef = new ProxyRef();

                                        if (xml.HasAttributes)
                                        {
                                            // MoveToNextAttribute visits each attribute in turn.
                                            // proxybindingid goes through Convert.ToInt32, so a
                                            // non-numeric value throws and the whole file fails to
                                            // parse.
                                            while (xml.MoveToNextAttribute())
                                            {
                                                if (xml.Name == "proxybindingid")
                                                {
                                                    proxyRef.BindingID = Convert.ToInt32(xml.Value);
                                                }
                                                else if (xml.Name == "name")
                                                {
                                                    proxyRef.DisplayName = xml.Value;
                                                }
                                                else if (xml.Name == "smimagepath")
                                                {
                                                    proxyRef.SmImagePath = xml.Value;
                                                }
                                                else if (xml.Name == "lgimagepath")
                                                {
                                                    proxyRef.LgImagePath = xml.Value;
                                                }
                                            }
                                        }

                                        // Moves from the element, or its last attribute, to the
                                        // next node, which is expected to be the text holding the
                                        // proxy name. For example, <proxy name="TV">tuner</proxy>
                                        // gives ProxyName "tuner" and DisplayName "TV".
                                        xml.Read();
                                        proxyRef.ProxyName = xml.Value;

                                        proxies.Add(proxyRef);
                                    }
                                }
                                else if (xml.NodeType == XmlNodeType.EndElement && xml.Name == "proxies")
                                {
                                    break;
                                }
                            }
                        }
                        else if (xml.Name == "proxy")
                        {
                            // The single-proxy form directly under the root. An empty one is
                            // ignored, which can leave the file with no proxies at all.
                            ProxyRef proxyRef = new ProxyRef();
                            proxyRef.ProxyName = xml.ReadString();
                            if (proxyRef.ProxyName.Length > 0)
                            {
                                proxies.Add(proxyRef);
                            }
                        }
                        else if (xml.Name == "combo")
                        {
                            // Case-insensitive, so "True" and "TRUE" also mark a combo.
                            combo = (xml.ReadString().ToLower() == "true");
                        }
                        else if (xml.Name == "name")
                        {
                            name = xml.ReadString();
                        }
                        else if (xml.Name == "version")
                        {
                            string v = xml.ReadString();
                            // Worked values: "12" gives 12, and a missing or empty tag leaves 0.
                            // "1.2" fails TryParse, which sets version to 0; a warning is flagged
                            // and the driver still loads. UpdateConfigInfo compares these numbers.
                            if (!string.IsNullOrEmpty(v) && !int.TryParse(v, out version))
                            {
                                hadProblemsLoading = true;
                                log.Warn("The file '" + file + "' has an improperly formated version tag. The driver will still be loaded but there may be problems with updating this driver until the problem is fixed.");
                            }
                        }
                        else if (xml.Name == "manufacturer")
                        {
                            manufacturer = xml.ReadString();
                        }
                        else if (xml.Name == "model")
                        {
                            model = xml.ReadString();
                        }
                        else if (xml.Name == "creator")
                        {
                            creator = xml.ReadString();
                        }
                        else if (xml.Name == "created")
                        {
                            created = xml.ReadString();
                        }
                        else if (xml.Name == "modified")
                        {
                            modified = xml.ReadString();
                        }
                        else if (xml.Name == "confidence")
                        {
                            confidence = xml.ReadString();
                        }
                        else if (xml.Name == "completeness")
                        {
                            // Both this element and confidence fill the same field; when a file
                            // has both, the later one wins.
                            confidence = xml.ReadString();
                        }
                        else if (xml.Name == "controllability")
                        {
                            controllability = xml.ReadString();
                        }
                        else if (xml.Name == "driverdocumentation")
                        {
                            // ReadOuterXml keeps the element together with its markup;
                            // ParseConfigDataDocumentation can later turn that into text.
                            documentation = xml.ReadOuterXml();
                        }
                        else if (xml.Name == "certified")
                        {
                            bCertified = xml.ReadString();
                        }
                        else if (xml.Name == "composer_categories")
                        {
                            // Collects category names until the matching end tag. Empty category
                            // elements are dropped.
                            while (xml.Read())
                            {
                                if (xml.NodeType == XmlNodeType.Element)
                                {
                                    if (xml.Name == "category")
                                    {
                                        string cat = xml.ReadString();
                                        if (cat.Length > 0)
                                        {
                                            categories.Add(cat);
                                        }
                                    }
                                }
                                else if (xml.NodeType == XmlNodeType.EndElement && xml.Name == "composer_categories")
                                {
                                    break;
                                }
                            }
                        }
                        else if (xml.Name == "control")
                        {
                            control = xml.ReadString();
                        }
                        else if (xml.Name == "small")
                        {
                            smimage = xml.ReadString();
                        }
                        else if (xml.Name == "large")
                        {
                            image = xml.ReadString();
                        }
                    }
                }

                //
                // Based on the data we got create the correct object
                //
                if (proxies.Count > 0)
                {
                    if (proxies.Count == 1)
                    {
                        //
                        // If its flagged as a combo or the proxy has the same name as the file
                        // then it is a combo driver.
                        //
                        if (combo || ((ProxyRef)proxies[0]).ProxyName == Path.GetFileNameWithoutExtension(file))
                        {
                            // The combo entry does not keep the proxy list.
                            info = new ComboConfigInfo();
                        }
                        else
                        {
                            ProtocolConfigInfo protocol = new ProtocolConfigInfo();
                            protocol.Proxies = proxies;
                            info = protocol;
                        }
                    }
                    else
                    {
                        ProtocolConfigInfo protocol = new ProtocolConfigInfo();
                        protocol.Proxies = proxies;
                        info = protocol;
                    }
                }
                else
                {
                    // A file that names no proxy is treated as a proxy driver itself.
                    info = new ProxyConfigInfo();
                }

                //
                // Setup the object
                //
                info.RFNetworks = rfs;
                // Path keeps the full path that was passed in; lookups by name go through
                // m_nameTable instead.
                info.Path = file;
                // Missing manufacturer and model both become "Unknown". Without a name element,
                // the name is built from them: an empty manufacturer with model "X" gives "Unknown
                // X".
                info.Manfacturer = manufacturer.Length > 0 ? manufacturer : "Unknown";
                info.Model = model.Length > 0 ? model : "Unknown";
                info.Name = name.Length > 0 ? name : string.Format("{0} {1}", info.Manfacturer, info.Model);
                info.Version = version;
                info.SmallImagePath = smimage;
                info.LargeImagePath = image;
                // Empty when the file has no control element.
                info.AssemblyName = control;
                info.Creator = creator.Length > 0 ? creator : "Unknown";
                info.CreatedDate = created.Length > 0 ? created : "Unknown";
                info.ModifiedDate = modified.Length > 0 ? modified : "Unknown";
                info.Confidence = confidence;
                info.Controllability = controllability;
                info.Documentation = documentation;
                info.IsCertified = bCertified;

                //
                // If we dont have a category, add a category based off the name. Note that
                // proxy and protocol drivers do not have a default category.
                //
                if (categories.Count == 0)
                {
                    if (info.AssemblyName == "av_gen")
                    {
                        categories.Add("Audio/Video");
                    }
                    else
                    {
                        categories.Add("Other");
                    }
                }
                info.Categories = categories;
            }
            catch (Exception e)
            {
                // The error is only logged. Callers see null, and the constructor counts that as a
                // problem file.
                log.Error(string.Format("Error opening {0}", file), e);
            }
            finally
            {
                if (xml != null)
                {
                    xml.Close();
                }
            }

            return info;
        }
        #endregion
        #region Update Drivers
        /// <summary>
        /// Installs a driver file into the user folder under its own file name. It returns false
        /// without copying only when both files parse, the installed copy has a higher Version, and
        /// forceOverwrite is false. For example, installed 5 and incoming 3 gives false, while
        /// installed 3 and incoming 3 is overwritten.
        /// </summary>
        public bool UpdateConfigInfo(string fileName, bool forceOverwrite)
        {
            FileInfo localFile = new FileInfo(fileName);
            ConfigInfo info = GetConfigFileInfo(fileName);
            // The target is always the user folder, under the incoming file's own name.
            FileInfo existingFile = new FileInfo(Path.Combine(FileManager.UserConfigDataLocation, localFile.Name));

            //
            // Check to see if the user already has a local file, if they do we need to ask
            // to overwrite
            //
            if (existingFile.Exists)
            {
                ConfigInfo existingInfo = GetConfigFileInfo(existingFile.FullName);

                // If either file fails to parse, the version guard is skipped and the copy goes
                // ahead.
                if (existingInfo != null && info != null && existingInfo.Version > info.Version && forceOverwrite == false)
                {
                    return false;
                }
            }

            // When fileName already is the user-folder file, nothing is copied, but the project
            // update and refresh still run.
            if (localFile.FullName != existingFile.FullName)
            {
                // Passing true replaces an existing file. The watcher then sees a change to a name
                // already loaded, and m_nameTable keeps its earlier parsed entry.
                localFile.CopyTo(existingFile.FullName, true);
            }

            C4System.Instance.Controller.UpdateProjectC4i(localFile);
            C4System.Instance.Refresh();

            return true;
        }
        #endregion
        #region Driver Search
        /// <summary>
        /// Stops a request started by one of the Async methods below; any other IAsyncResult type
        /// is ignored. An abort normally surfaces in the callback as a WebException with status
        /// RequestCanceled, which the callbacks pass over without a message.
        /// </summary>
        public void Abort(IAsyncResult asyncResult)
        {
            var webRequest = asyncResult as System.Web.Services.Protocols.WebClientAsyncResult;
            if (webRequest != null)
            {
                webRequest.Abort();
            }
        }

        /// <summary>
        /// Calls the service at most once per manager. The collection is assigned before the call,
        /// so when the call fails the empty collection stays cached and later calls return it
        /// without retrying. Errors are shown in a message box rather than thrown.
        /// </summary>
        public StringCollection GetProxiesFromWeb()
        {
            //
            // We should only call the web service once in the lifetime of Composer,
            // since the data isnt likely to change often.
            //
            if (m_webProxies == null)
            {
                m_webProxies = new StringCollection();

                try
                {
                    // Error handling shared by the web methods below: SOAP faults are logged and
                    // shown, a connect failure gets a fixed message, and a cancelled request is
                    // silent. Other web errors are shown but not logged, and anything else is
                    // logged and shown. The caller gets whatever was collected so far rather than
                    // an exception.
                    ProxyResult result = m_webService.GetProxies();
                    if (result != null)
                    {
                        // Add each result to our proxy list
                        foreach (string proxy in result.Proxies)
                        {
                            m_webProxies.Add(proxy);
                        }
                    }
                }
                catch (System.Web.Services.Protocols.SoapException e)
                {
                    log.Error("Error making web service call", e);
                    C4System.Instance.ShowMessageBox(string.Format("The driver web service experienced the following error:\n{0}", e.Message), "Driver Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (WebException web)
                {
                    if (web.Status == WebExceptionStatus.ConnectFailure)
                    {
                        C4System.Instance.ShowMessageBox("Unable to connect to the drivers web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if(web.Status != WebExceptionStatus.RequestCanceled)
                    {
                        C4System.Instance.ShowMessageBox(string.Format("The following error occured while trying to connect to driver web service:\n{0}", web.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);    
                    }
                }
                catch (Exception e)
                {
                    log.Error("Error making get GetProxies() web service call: ", e);
                    C4System.Instance.ShowMessageBox(string.Format("An error occured while calling the driver web service.\nView the {0} log for details.", Application.ProductName), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return m_webProxies;
        }

        /// <summary>
        /// No caching here: each call queries the service and returns a new collection. It is empty
        /// on error or when the result has no Manufacturers.
        /// </summary>
        public StringCollection GetManufacturersFromWeb(string proxy)
        {
            StringCollection m_webManufacturerss = new StringCollection();

            try
            {
                ManufacturerResult result = m_webService.GetManufacturersByProxy(proxy);
                if (result != null && result.Manufacturers != null)
                {
                    // Add each result to our list
                    foreach (string mfg in result.Manufacturers)
                    {
                        m_webManufacturerss.Add(mfg);
                    }
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(string.Format("The driver web service experienced the following error:\n{0}", e.Message), "Driver Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (WebException web)
            {
                if (web.Status == WebExceptionStatus.ConnectFailure)
                {
                    C4System.Instance.ShowMessageBox("Unable to connect to the drivers web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(web.Status != WebExceptionStatus.RequestCanceled)
                {
                    C4System.Instance.ShowMessageBox(string.Format("The following error occured while trying to connect to driver web service:\n{0}", web.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception e)
            {
                log.Error("Error making get GetManufacturers() web service call: ", e);
                C4System.Instance.ShowMessageBox(string.Format("An error occured while calling the driver web service.\nView the {0} log for details.", Application.ProductName), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return m_webManufacturerss;
        }

        /// <summary>
        /// A synchronous paged search; startRecord and maxRecords are passed to the service
        /// unchanged. Each Device becomes a DriverSearchResult: Completeness is stored as
        /// Confidence, DriverStatus as IsCertified, and Name is "manufacturer model". Returns an
        /// empty list on any error.
        /// </summary>
        public ArrayList GetDevicesListFromWeb(string proxy, string manufacturer, string model, int startRecord, int maxRecords)
        {
            ArrayList list = new ArrayList();

            try
            {
                DeviceListResult result = m_webService.GetDevicesList(proxy, manufacturer, model, startRecord, maxRecords);
                if (result != null)
                {
                    foreach (DriverWebService.Device device in result.Devices)
                    {
                        DriverSearchResult searchResult = new DriverSearchResult();
                        searchResult.Filename = device.Filename;
                        searchResult.Proxy = device.Proxy;
                        searchResult.Model = device.Model;
                        searchResult.Manfacturer = device.Manufacturer;
                        searchResult.Name = string.Format("{0} {1}", searchResult.Manfacturer, searchResult.Model);
                        searchResult.Creator = device.Creator;
                        searchResult.CreatedDate = device.CreatedDate;
                        searchResult.ModifiedDate = device.ModifiedDate;
                        searchResult.Confidence = device.Completeness;
                        searchResult.Controllability = device.Controllability;
                        searchResult.Documentation = device.Documentation;
                        searchResult.IsCertified = device.DriverStatus;

                        list.Add(searchResult);
                    }
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(string.Format("The driver web service experienced the following error:\n{0}", e.Message), "Driver Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (WebException web)
            {
                if (web.Status == WebExceptionStatus.ConnectFailure)
                {
                    C4System.Instance.ShowMessageBox("Unable to connect to the drivers web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(web.Status != WebExceptionStatus.RequestCanceled)
                {
                    C4System.Instance.ShowMessageBox(string.Format("The following error occured while trying to connect to driver web service:\n{0}", web.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception e)
            {
                log.Error("Error making get GetManufacturers() web service call: ", e);
                C4System.Instance.ShowMessageBox(string.Format("An error occured while calling the driver web service.\nView the {0} log for details.", Application.ProductName), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return list;
        }

        /// <summary>
        /// Fetches one driver's XML by file name and returns a ConfigInfo for it. If a driver
        /// already loaded under the name GenerateFilename produces has the same modified text as
        /// the download, that loaded entry is returned. Otherwise the download is saved to a fresh
        /// unique file in the user folder and parsed back. Returns null when proxy, model or
        /// manufacturer is missing, and on XML errors (only logged) or service errors.
        /// </summary>
        public ConfigInfo GetDeviceDataFromWeb(string file)
        {
            ConfigInfo result = null;

            try
            {
                DeviceDataResult data = m_webService.GetDeviceData(file);

                try
                {
                    if (data != null)
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        // The inner try catches only XmlException, so bad XML is logged without a
                        // message box; other exceptions reach the outer handlers.
                        xmlDoc.LoadXml(data.DeviceData);

                        // "//devicedata" selects the first devicedata element at any depth in the
                        // document.
                        XmlNode xmlNode = xmlDoc.SelectSingleNode("//devicedata");
                        if (xmlNode != null)
                        {
                            // A proxies list takes precedence over a direct proxy element; from a
                            // list, only its first proxy is used for the file name.
                            XmlNode proxies = xmlNode["proxies"];
                            string proxy = "";

                            if (proxies != null)
                            {
                                proxy = XmlConvert.ToText(proxies["proxy"]);
                            }
                            else
                            {
                                proxy = XmlConvert.ToText(xmlNode["proxy"]);
                            }

                            string model = XmlConvert.ToText(xmlNode["model"]);
                            string manufacturer = XmlConvert.ToText(xmlNode["manufacturer"]);
                            string modified = XmlConvert.ToText(xmlNode["modified"]);

                            // All three values are needed to build the expected local file name;
                            // without them the method returns null.
                            if (proxy.Length > 0 && model.Length > 0 && manufacturer.Length > 0)
                            {
                                string c4iFile = GenerateFilename(proxy, manufacturer, model, false);

                                // Looks the driver up by the name it would have on disk, so a
                                // loaded driver from either folder with that name counts.
                                ConfigInfo configInfo = GetConfigInfoByName(Path.GetFileName(c4iFile));

                                //
                                // If we dont find a local file, write the web file to disk. If we do
                                // find a local file, but its less recent, write out the web file.
                                //
                                if ((configInfo != null && (configInfo.ModifiedDate == modified)))
                                {
                                    result = configInfo;
                                }

                                // Reached whenever no loaded entry matched, both when none exists
                                // and when the modified values differ.
                                if ((configInfo == null && result == null) || (configInfo != null && result == null))
                                {
                                    // A unique name is used, so an existing file is never
                                    // overwritten. For example, if "ir_A_M.c4i" exists,
                                    // "ir_A_M(1).c4i" is written, and the user-folder watcher can
                                    // add that new name to the tables.
                                    string uniqueFile = GenerateUniqueFilename(proxy, manufacturer, model, false);

                                    // Writes the whole downloaded document, not only the
                                    // devicedata element, using the system's default encoding.
                                    XmlTextWriter textWriter = new XmlTextWriter(uniqueFile, Encoding.Default);
                                    xmlDoc.WriteTo(textWriter);
                                    textWriter.Close();

                                    // Now because the Web File and local file were different, lets reload the local one
                                    configInfo = GetConfigFileInfo(uniqueFile);
                                    // If the written file cannot be parsed, the result stays null
                                    // even though the file was written.
                                    if (configInfo != null)
                                    {
                                        result = configInfo;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (XmlException e)
                {
                    log.Error("Error parsing/generating c4i from web service", e);
                }
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(string.Format("The driver web service experienced the following error:\n{0}", e.Message), "Driver Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (WebException web)
            {
                if (web.Status == WebExceptionStatus.ConnectFailure)
                {
                    C4System.Instance.ShowMessageBox("Unable to connect to the drivers web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(web.Status != WebExceptionStatus.RequestCanceled)
                {
                    C4System.Instance.ShowMessageBox(string.Format("The following error occured while trying to connect to driver web service:\n{0}", web.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception e)
            {
                log.Error("Error making get GetManufacturers() web service call: ", e);
                C4System.Instance.ShowMessageBox(string.Format("An error occured while calling the driver web service.\nView the {0} log for details.", Application.ProductName), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return result;
        }
        #endregion
        #region Driver Search Async
        /// <summary>
        /// Starts the device search without blocking. The caller's delegate is passed as the async
        /// state and reaches GetDevicesListCallback. Returns null if the request could not be
        /// started, after reporting the error; otherwise the handle can be passed to Abort.
        /// </summary>
        public IAsyncResult GetDevicesListFromWebAsync(string proxy, string manufacturer, string model, int startRecord, int maxRecords, DriverAsyncCallback callback)
        {
            IAsyncResult request = null;
            try
            {
                request = m_webService.BeginGetDevicesList(proxy, manufacturer, model, startRecord, maxRecords, new AsyncCallback(GetDevicesListCallback), callback);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(string.Format("The driver web service experienced the following error:\n{0}", e.Message), "Driver Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                log.Error("Error making get BeginGetDevicesList() web service call: ", e);
                C4System.Instance.ShowMessageBox(string.Format("An error occured while calling the driver web service.\nVView the {0} log for details.", Application.ProductName), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return request;
        }

        /// <summary>
        /// The callback is only called on success and when one was given; errors are logged and
        /// shown here rather than raised on the callback thread.
        /// </summary>
        private void GetDevicesListCallback(IAsyncResult Result)
        {
            try
            {
                // The callback is read from AsyncState before EndGetDevicesList, which rethrows
                // any error the request hit.
                DriverAsyncCallback callback = Result.AsyncState as DriverAsyncCallback;
                DeviceListResult result = m_webService.EndGetDevicesList(Result);

                // When no callback was given, the response is ended and then dropped.
                if (result != null && callback != null)
                {
                    ArrayList list = new ArrayList();

                    foreach (DriverWebService.Device device in result.Devices)
                    {
                        DriverSearchResult searchResult = new DriverSearchResult();
                        searchResult.Filename = device.Filename;
                        searchResult.Proxy = device.Proxy;
                        searchResult.Model = device.Model;
                        searchResult.Manfacturer = device.Manufacturer;
                        searchResult.Name = string.Format("{0} {1}", searchResult.Manfacturer, searchResult.Model);
                        searchResult.Creator = device.Creator;
                        searchResult.CreatedDate = device.CreatedDate;
                        searchResult.ModifiedDate = device.ModifiedDate;
                        searchResult.Confidence = device.Completeness;
                        searchResult.Controllability = device.Controllability;
                        searchResult.Documentation = device.Documentation;
                        searchResult.IsCertified = device.DriverStatus;

                        list.Add(searchResult);
                    }

                    // Invoked on the thread that completed the request, not posted to the UI
                    // thread, so the callback must marshal any UI work itself.
                    callback(list);
                }
            }
            catch (WebException web)
            {
                if (web.Status == WebExceptionStatus.ConnectFailure)
                {
                    C4System.Instance.ShowMessageBox("Unable to connect to the drivers web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(web.Status != WebExceptionStatus.RequestCanceled)
                {
                    C4System.Instance.ShowMessageBox(string.Format("The following error occured while trying to connect to driver web service:\n{0}", web.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception e)
            {
                log.Error("Error making EndGetDevicesList() web service call: ", e);
                C4System.Instance.ShowMessageBox(string.Format("An error occured while calling the driver web service.\nView the {0} log for details.", Application.ProductName), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The async form of GetDeviceDataFromWeb, with the same start-up error handling and Abort
        /// support as GetDevicesListFromWebAsync.
        /// </summary>
        public IAsyncResult GetDeviceDataFromWebAsync(string filename, DeviceDataAsyncCallback callback)
        {
            IAsyncResult request = null;
            try
            {
                request = m_webService.BeginGetDeviceData(filename, new AsyncCallback(GetDeviceDataCallback), callback);
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                log.Error("Error making web service call", e);
                C4System.Instance.ShowMessageBox(string.Format("The driver web service experienced the following error:\n{0}", e.Message), "Driver Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                log.Error("Error making get BeginGetDeviceData() web service call: ", e);
                C4System.Instance.ShowMessageBox(string.Format("An error occured while calling the driver web service.\nView the {0} log for details.", Application.ProductName), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return request;
        }

        /// <summary>
        /// Follows the same matching and saving rules as GetDeviceDataFromWeb, except that the file
        /// is written indented and the result goes to the callback instead of being returned. The
        /// callback is not called when the data is missing, incomplete or unparsable, or when the
        /// request fails. This runs on the completing thread and reads m_nameTable there.
        /// </summary>
        private void GetDeviceDataCallback(IAsyncResult Result)
        {
            try
            {
                DeviceDataAsyncCallback callback = Result.AsyncState as DeviceDataAsyncCallback;
                DeviceDataResult data = m_webService.EndGetDeviceData(Result);

                // Without a callback the response is ended but not parsed or saved.
                if (callback != null)
                {
                    try
                    {
                        if (data != null)
                        {
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.XmlResolver = null;
                            xmlDoc.LoadXml(data.DeviceData);

                            XmlNode xmlNode = xmlDoc.SelectSingleNode("//devicedata");
                            if (xmlNode != null)
                            {
                                XmlNode proxies = xmlNode["proxies"];
                                string proxy = "";

                                if (proxies != null)
                                {
                                    proxy = XmlConvert.ToText(proxies["proxy"]);
                                }
                                else
                                {
                                    proxy = XmlConvert.ToText(xmlNode["proxy"]);
                                }

                                string model = XmlConvert.ToText(xmlNode["model"]);
                                string manufacturer = XmlConvert.ToText(xmlNode["manufacturer"]);
                                string modified = XmlConvert.ToText(xmlNode["modified"]);

                                if (proxy.Length > 0 && model.Length > 0 && manufacturer.Length > 0)
                                {
                                    string c4iFile = GenerateFilename(proxy, manufacturer, model, false);

                                    ConfigInfo configInfo = GetConfigInfoByName(Path.GetFileName(c4iFile));

                                    //
                                    // If we dont find a local file, write the web file to disk. If we do
                                    // find a local file, but its less recent, write out the web file.
                                    //
                                    if ((configInfo != null && (configInfo.ModifiedDate == modified)))
                                    {
                                        // The loaded entry is reused and no file is written.
                                        callback(configInfo);
                                        return;
                                    }

                                    // The name is recomputed as a unique path, so the file saved
                                    // here never replaces the loaded driver's file.
                                    c4iFile = GenerateUniqueFilename(proxy, manufacturer, model, false);

                                    XmlTextWriter textWriter = new XmlTextWriter(c4iFile, Encoding.Default);
                                    textWriter.Formatting = Formatting.Indented;
                                    xmlDoc.WriteTo(textWriter);
                                    textWriter.Close();

                                    // Now because the Web File and local file were different, lets reload the local one
                                    configInfo = GetConfigFileInfo(c4iFile);
                                    if (configInfo != null)
                                    {
                                        callback(configInfo);
                                    }
                                }
                            }
                        }
                    }
                    catch (XmlException e)
                    {
                        // XML problems are only logged. Other exceptions reach the outer catch,
                        // which shows a message.
                        log.Error("Error parsing/generating c4i from web service", e);
                    }
                }
            }
            catch (WebException web)
            {
                if (web.Status == WebExceptionStatus.ConnectFailure)
                {
                    C4System.Instance.ShowMessageBox("Unable to connect to the drivers web service.\nCheck your internet connection and try again.", "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if(web.Status != WebExceptionStatus.RequestCanceled)
                {
                    C4System.Instance.ShowMessageBox(string.Format("The following error occured while trying to connect to driver web service:\n{0}", web.Message), "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception e)
            {
                C4System.Instance.ShowMessageBox("Unable to parse the downloaded driver. Reason:\n" + e.Message, "Web Service", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Unable to parse the downloaded driver.", e);
            }
        }
        #endregion

        #region Yoda Driver Documentation generation

        /// <summary>
        /// Turns driver documentation XML into plain text. Each category element at any depth
        /// becomes the text XmlConvert.ToText gives for its description attribute, then a colon and
        /// newline, then its inner text and a blank line. A document with no category element gives
        /// an empty string.
        /// </summary>
        public string ParseConfigDataDocumentation(string xml)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                XmlDocument xmlDoc = XmlConvert.CreateDocument(xml);
                // When no document can be made from the input, the input itself is returned, so
                // plain-text documentation passes through unchanged.
                if (xmlDoc != null)
                {
                    foreach (XmlNode node in xmlDoc.SelectNodes("//category"))
                    {
                        string name = XmlConvert.ToText(node.Attributes["description"]);
                        string description = node.InnerText;
                        sb.AppendFormat("{0}:\n{1}\n\n",
                            name,
                            description);
                    }
                }
                else
                {
                    sb.Append(xml);
                }
            }
            catch( Exception )
            {
                // An exception from parsing also falls back to returning the raw input text.
                sb.Append(xml);
            }
            return sb.ToString();
        }
        #endregion
    }
}
