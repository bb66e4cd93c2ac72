/*
 * Keeps the client's in-memory model of the controller's item tree (sites, buildings, floors,
 * rooms, devices and agents) and sends the user's edits to the controller. The constructor builds
 * the agent list from one internal agent plus agent assemblies found on disk, then subscribes to
 * controller notifications. Add, move, rename, re-image and remove calls go only to the
 * controller. The local tree and the ID table change later, when OnControllerNotification handles
 * the matching event and ItemFromXml turns the item's XML into objects. The add methods therefore
 * poll the ID table for up to WAIT_FOR_ITEM_TIMEOUT until that event has inserted the new item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using log4net;
using log4net.Config;
using Quasario.Designer.Interfaces;

namespace Quasario.Client
{
    /// <summary>
    /// Holds one synchronized ID-to-item table shared by the notification handler and the lookup
    /// methods. Event wiring done in the constructor stays in place until UnregisterEvents is
    /// called.
    /// </summary>
    public class ItemManager
    {
        // The resultant item is added to the system root (or system root --> driver when
        // a driver uses ADD_DEVICE with a NULL parent ID).  When this happens, we have to wait
        // for the Q to call us back and add the item to the mapping, which will happen
        // fairly quickly.
        private const int WAIT_FOR_ITEM_TIMEOUT = 10000;
        /// <summary>
        /// Fallback table from a numeric item ID to an agent assembly name. ItemFromXml uses it for
        /// SYSTEM_COMPONENT items whose XML has no devicedata/control value. It is filled once in
        /// the constructor with 15 fixed entries and never changed afterwards.
        /// </summary>
        private readonly Dictionary<int, string> m_oldAgentsById;
        /// <summary>
        /// Every agent the client knows about: internal agents inserted by AddInternalAgent and
        /// agents loaded from assemblies. GetAgentByAssemblyName searches this list when
        /// ItemFromXml meets a SYSTEM_COMPONENT item.
        /// </summary>
        private SystemAgentList m_systemAgents = new SystemAgentList();
        /// <summary>
        /// log4net logger named after the declaring type. It is only used when an item ID cannot be
        /// added to the item table.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps controller item ID (boxed int) to its SystemItem. The Synchronized wrapper makes
        /// single reads and writes thread-safe, but enumeration still needs SyncRoot to be locked,
        /// as GetAllDevices does.
        /// </summary>
        private Hashtable m_itemTable = null;
        /// <summary>
        /// Remoting application ID captured at construction. It is embedded in the item XML this
        /// client creates and compared with an item's tag when OnItemAdded handles the controller's
        /// event.
        /// </summary>
        private readonly string ApplicationID;

        internal ItemManager()
        {
            // These IDs let ItemFromXml match a SYSTEM_COMPONENT item that carries only its ID and
            // no control resource to a loaded agent by assembly name.
            m_oldAgentsById = new Dictionary<int, string>();
            m_oldAgentsById[100100] = "selnevex_scheduler";
            m_oldAgentsById[100102] = "obvevel";
            m_oldAgentsById[100104] = "selnevex_wakeup";
            m_oldAgentsById[100109] = "selnevex_eventlogger";
            m_oldAgentsById[100110] = "landalia";
            m_oldAgentsById[100111] = "selnevex_custombuttons";
            m_oldAgentsById[100112] = "talvavio";
            m_oldAgentsById[100113] = "zendatro";
            m_oldAgentsById[100114] = "fenbenex";
            m_oldAgentsById[100115] = "galroto";
            m_oldAgentsById[100116] = "garvador";
            m_oldAgentsById[100117] = "solvino";
            m_oldAgentsById[100118] = "prirador";
            m_oldAgentsById[100119] = "selnevex_rhapsody";
            m_oldAgentsById[100120] = "zalrilio";

            // Created before any agent is added, because AddInternalAgent below writes into it.
            m_itemTable = Hashtable.Synchronized(new Hashtable());
            ApplicationID = System.Runtime.Remoting.RemotingConfiguration.ApplicationId;

            // Add internal agents.
            DelayAgent delayAgent = new DelayAgent();
            // Internal agents are registered under a fixed device ID right away. They never go
            // through LoadAgent, so they never wait for a controller callback.
            AddInternalAgent(delayAgent, delayAgent.DeviceID);

            // Make sure we have a directory.
            if (Directory.Exists(FileManager.SystemAgentsLocation))
            {
                // Get *.c4a.dll assemblies in the directory.
                string[] files = Directory.GetFiles(FileManager.SystemAgentsLocation, "*.c4a.dll");
                // Each file is handled on its own, so a file that fails to load or has no matching
                // class does not stop the files after it.
                if (files != null)
                {
                    // Iterate through them...
                    foreach (string file in files)
                    {
                        // Exceptions from loading or instantiating one assembly are written to
                        // Trace and skipped. The agent list then simply lacks that agent.
                        try
                        {
                            // Load assembly.
                            Assembly assembly = Assembly.LoadFrom(file);
                            // The class name is the file name with both extensions removed plus
                            // ".Agent": "Sample.c4a.dll" becomes "Sample.c4a", then "Sample",
                            // giving "Sample.Agent". CreateInstance returns null when no such type
                            // exists, and a type that does not implement IAgent is dropped by the
                            // "as" cast. In both cases the file is ignored.
                            if (assembly != null)
                            {
                                // Create an instance of loaded class.
                                string className = string.Format("{0}.Agent", Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(file)));
                                IAgent agentInstance = assembly.CreateInstance(className) as IAgent;
                                if (agentInstance != null)
                                {

                                    // Create a system agent.
                                    if (C4System.Instance.ApplicationTarget() == C4System.appTarget.appJCI)
                                    {
                                        // For the appJCI target only agents whose Name exactly
                                        // matches one of the seven listed names are kept. Every
                                        // other target keeps every loaded agent. The internal
                                        // delay agent added above is kept either way.
                                        SystemAgent agent = new SystemAgent(agentInstance);
                                        string[] agentNames = new string[] { "Alarms", "Lighting Scenes", "Media Scenes", "Modes",
                                                                             "System Administration", "Update Manager", "Remote Access"};
                                        if (IsAgentName(agent, agentNames) == true)
                                        {
                                            // Add to the agents collection.
                                            m_systemAgents.Add(agent);
                                        }
                                    }
                                    else
                                        m_systemAgents.Add(new SystemAgent(agentInstance));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the exception message is traced, not the file name.
                            Trace.WriteLine(ex.Message);
                        }
                    }
                }
            }
            // Register events...
            C4System.Controller.ControllerNotification += new ControllerNotificationEventHandler(OnControllerNotification);
        }

        #region Member Functions

        /// <summary>
        /// Builds a new delegate from the same method, which compares equal to the one added in the
        /// constructor, so the subscription is removed. Without this call the controller keeps
        /// calling this instance.
        /// </summary>
        internal void UnregisterEvents()
        {
            C4System.Controller.ControllerNotification -= new ControllerNotificationEventHandler(OnControllerNotification);
        }

        /// <summary>
        /// Shortcut to the singleton. Calls written as C4System.Controller in this class read the
        /// controller from C4System.Instance.
        /// </summary>
        private C4System C4System
        {
            get
            {
                return C4System.Instance;
            }
        }

        /// <summary>
        /// Internal agents are marked Internal so that LoadAgent and RemoveItem skip them. They get
        /// their ID and InitializeAgent call here, because no controller notification will ever do
        /// it for them. They are mapped under deviceID in the item table and inserted into the
        /// agent list with a position argument of 0.
        /// </summary>
        public void AddInternalAgent(IAgent agent, int deviceID)
        {
            // Create an agent object.
            SystemAgent newAgent = new SystemAgent(agent);
            newAgent.Internal = true;
            // The ID has to be set before InitializeAgent runs, which is why this order is kept.
            newAgent.SetID(deviceID);

            // now the agent exists and has a known ID, so call what InitializeAgent()
            // would have called.
            newAgent.InitializeAgent();

            // Now, map the Controller ID to device agent.
            m_itemTable[deviceID] = newAgent;
            m_systemAgents.Insert(newAgent, 0);
        }

        /// <summary>
        /// Case-sensitive exact match against each name. A null agent or an empty name array gives
        /// false.
        /// </summary>
        private bool IsAgentName(SystemAgent agent, string[] agentNames)
        {
            bool isAgentName = false;
            if (agent != null)
            {
                foreach (string agentName in agentNames)
                {
                    if (agentName == agent.Name)
                    {
                        isAgentName = true;
                        break;
                    }
                }
            }
            return isAgentName;
        }

        /// <summary>
        /// Linear search returning the first agent whose Agent.Assembly string equals the argument,
        /// or null. ItemFromXml uses it to match a SYSTEM_COMPONENT item to an already loaded
        /// agent.
        /// </summary>
        internal SystemAgent GetAgentByAssemblyName(string assembly)
        {
            SystemAgent agent = null;
            foreach (SystemAgent candidate in Agents)
            {
                if (candidate.Agent.Assembly == assembly) 
                {
                    agent = candidate;
                    break;
                }
            }
            return agent;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the live list, not a copy, so callers see agents added later.
        /// </summary>
        public SystemAgentList Agents
        {
            get
            {
                return m_systemAgents;
            }
        }

        #endregion

        #region Item Creation

        /// <summary>
        /// Convenience overload that always adds the item to the ID table. The recursion for
        /// sub-items uses this overload.
        /// </summary>
        internal SystemItem ItemFromXml(XmlNode node, SystemItem parent)
        {
            return ItemFromXml(node, parent, true);
        }

        /// <summary>
        /// Builds one SystemItem from an &lt;item&gt; node, links it to parent, optionally records
        /// it in the ID table, then recurses over ./subitems/item. Recursive children always use
        /// addID true, even when the top call passes false, as OnItemAdded does. A type not handled
        /// by the switch, or an agent that cannot be matched, gives null. In that case nothing is
        /// linked or stored and the sub-items are not visited.
        /// </summary>
        internal SystemItem ItemFromXml(XmlNode node, SystemItem parent, bool addID)
        {
            // Get item from xml <item><id><type> (or <row>).
            SystemItem item = null;

            // The node's <type> child chooses the object class. Its <id> is read later by
            // item.FromXml, except for agents.
            ItemType type = (ItemType)XmlConvert.ToInt32(node["type"]);
            switch (type)
            {
                case ItemType.ROOT:
                    item = new SystemRoot();
                    break;
                case ItemType.SITE:
                    item = new Site();
                    break;
                case ItemType.BUILDING:
                    item = new Building();
                    break;
                case ItemType.FLOOR:
                    item = new Floor();
                    break;
                case ItemType.ROOM_DEVICE:
                {
                    item = new Room();
                }
                break;
                case ItemType.PROXY_DEVICE:
                {
                    item = new ProxyDevice();
                    break;
                }
                case ItemType.DEVICE:
                {
                    item = new ProtocolDevice();
                    break;
                }
                // Agents are not created here. An existing SystemAgent from m_systemAgents is
                // reused and given the controller's ID. So one agent object is what the ID table
                // and the tree refer to.
                case ItemType.SYSTEM_COMPONENT:
                {
                    // Backwards compatibility hack.
                    string controlResource = XmlConvert.ToText(node.SelectSingleNode("./devicedata/control"));
                    // Older item XML has no control resource. In that case the numeric item ID is
                    // looked up in m_oldAgentsById, and controlResource stays null if the ID is
                    // not listed.
                    if (string.IsNullOrEmpty(controlResource))
                    {
                        int id = XmlConvert.ToInt32(node["id"]);
                        m_oldAgentsById.TryGetValue(id, out controlResource);
                    }
                    // With no resource name, or no loaded agent with that assembly name, item
                    // stays null and the method returns null without touching the table.
                    if (!string.IsNullOrEmpty(controlResource))
                    {
                        item = GetAgentByAssemblyName(controlResource);
                        if (item != null)
                        {
                            int deviceId = XmlConvert.ToInt32(node["id"]);
                            // The ID is set before InitializeAgent, the same order
                            // AddInternalAgent uses.
                            item.SetID(deviceId);
                            (item as SystemAgent).InitializeAgent();
                        }
                    }
                    break;
                }
            }

            // Item?
            // Note: system agents are special non-device cases.
            if ((item != null) && (type != ItemType.SYSTEM_COMPONENT))
            {
                // Sets the type and ID.
                item.FromXml(node);
                // With a null parent the item is left unlinked, as for the root. It can still
                // enter the ID table and gain children below.
                if (parent != null)
                {
                    // Set parent, add to parent children list.
                    if (item is Device)
                    {
                        // Shims and proxies use logic args to talk to the agent in the Room.
                        // When we receive messages for the uninhibited proxies (shims?), we use
                        // the driverType to distinguish between the different types of messages.
                        if (item is ProxyDevice) 
                        {
                            // A proxy whose parent is a ProtocolDevice ends up in two child lists,
                            // the protocol device's and the room's. Its Parent is the room, and
                            // SetProtocol records the owning driver. MoveItem, RemoveItem and the
                            // notification handlers later use that ProtocolDevice link.
                            if (parent is ProtocolDevice) 
                            {
                                // Shim --> set the parent to the Room the ProtocolDevice is in parent.
                                parent.Children.Add(item);
                                parent.Parent.Children.Add(item);
                                item.SetParent(parent.Parent);
                                ((ProxyDevice)item).SetProtocol((parent as ProtocolDevice));
                            }
                            else
                            {
                                item.SetParent(parent);
                                parent.Children.Add(item);
                            }
                        }
                        // Protocol + ?
                        else if (item is ProtocolDevice)
                        {
                            // A ProtocolDevice knows its parent but is not added to the parent's
                            // Children. Any other Device subtype gets no parent link in this
                            // branch.
                            item.SetParent(parent);
                        }
                    }
                    else
                    {
                        // SetParent
                        item.SetParent(parent);
                        parent.Children.Add(item);
                    }
                }
            }

            // If this is an item, store in dictionary by ID.
            if (item != null)
            {
                // Hashtable.Add throws on a duplicate ID. The error is logged and swallowed, so
                // the older object stays mapped and the children below are still processed.
                if (addID)
                {
                    try
                    {
                        m_itemTable.Add(item.ID, item);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Error adding device/item to item map", ex);
                    }
                }

                // Process Sub-items.  Always do this to ensure that the entire subitem tree
                // gets into each item's children list.
                // Add Subitems.
                XmlNodeList items = node.SelectNodes("./subitems/item");
                // An empty or missing subitems element yields no nodes, so leaf items simply stop
                // the recursion.
                foreach (XmlNode childNode in items)
                {
                    ItemFromXml(childNode, item);
                }
            }

            // Return item.
            return item;
        }

        /// <summary>
        /// Asks the controller to create the agent's item under the system root, then waits up to
        /// WAIT_FOR_ITEM_TIMEOUT for OnItemAdded to map the new ID. There is no return value, so a
        /// timeout looks the same to the caller as success. Internal agents return at once, and a
        /// zero ID from AddItem skips the wait.
        /// </summary>
        public void LoadAgent(SystemAgent agent)
        {
            if (agent.Internal)
                return;

            // Add item.
            string xmlData = string.Format("<item>{0}</item>", agent.ConfigData);
            // The agent's ConfigData is wrapped in an <item> element and sent as the item data.
            // The type is SYSTEM_COMPONENT, so ItemFromXml will reuse this agent object when the
            // controller reports the item.
            int newID = C4System.Controller.AddItem(C4System.SystemRoot.ID, agent.Name, ItemType.SYSTEM_COMPONENT, xmlData);
            if (newID != 0)
            {
                // Wait for item.
                SystemItem item = null;
                DateTime timeout = DateTime.Now;
                // The deadline is the start time plus 10000 ms. The loop checks every 100 ms, so
                // it runs about 100 times at most.
                while (DateTime.Now < timeout.AddMilliseconds(WAIT_FOR_ITEM_TIMEOUT))
                {
                    item = ItemFromID(newID);
                    if (item != null)
                        return;

                    Thread.Sleep(100);
                    // DoEvents processes pending window messages between polls, so the UI thread
                    // keeps handling messages while this call blocks.
                    Application.DoEvents();
                }
            }
        }

        // Proxy refs contain overriden information pertaining to a specific proxy in the context of Driver
        // interactions.  If a driver instance has one or more proxyRefs, they will get inserted into the
        // combos and proxies of each instance.
        private Device AddDevice(SystemItem parent, ConfigInfo configInfo, ProxyRef proxyRef)
        {
            // Creates a driver or proxy item from configInfo, plus one proxy item per ProxyRef
            // when configInfo is a ProtocolConfigInfo. It then waits for each new ID to show up as
            // a Device. The first Device that appears is returned. If the first ID times out, the
            // next one found is returned instead. It returns null when the device XML is null or
            // nothing appears. The proxyRef argument only affects the top item's name.
            Device device = null;
            Device driverDevice = null;

            // The proxy or combo name is made unique against the parent's current children. A
            // driver name is used as given.
            string newName = FindNewDeviceName(parent, configInfo, proxyRef, null);
            string xml = SystemItem.GetDeviceXml(configInfo, ApplicationID);
            // With no device XML nothing is sent to the controller and null is returned.
            if (xml != null)
            {
                // Potentially add agents corresponding to automagic rules for drivers
                AutoMagicManager.CheckDriverDependencies(parent, configInfo.Name, xml);

                // Create an item for the driver.
                DriverItemData data = new DriverItemData(newName,
                                   (configInfo is ProtocolConfigInfo) ? ItemType.DEVICE : ItemType.PROXY_DEVICE,
                                   string.Format("<item>{0}</item>", xml));

                // Pending proxy items for this request. FindNewDeviceName also checks names
                // against this list, so two proxies in one batch cannot both become, for example,
                // "Speaker".
                List<DriverItemData> proxyItems = new List<DriverItemData>();

                if (configInfo is ProtocolConfigInfo)
                {
                    // It is a ProtocolDevice, ie it has proxies
                    // We will create the proxies then send the entire list to the Q
                    ProtocolConfigInfo driverConfigInfo = configInfo as ProtocolConfigInfo;

                    // Since only one ProtocolDevice can have a particular set of proxies,
                    // we don't need to worry about including proxyRefs when searching for
                    // the name maximum suffix
                    foreach (ProxyRef pRef in driverConfigInfo.Proxies)
                    {
                        // configdata manager gets proxy
                        ProxyConfigInfo proxyConfigInfo =
                                C4System.Instance.ConfigDataManager.GetProxy(pRef.ProxyName);

                        // A proxy name that ConfigDataManager does not know is skipped, and the
                        // driver is added without that proxy.
                        if (proxyConfigInfo != null)
                        {
                            // stow away standard proxy image paths
                            string smallPath = proxyConfigInfo.SmallImagePath;
                            string largePath = proxyConfigInfo.LargeImagePath;

                            // Set the image to item-specific path if defined, otherwise keep the driver-
                            // specific path which is currently stored in proxyConfigInfo.
                            proxyConfigInfo.SmallImagePath = SetImagePath(pRef.SmImagePath, smallPath);
                            // The per-reference image paths are written into the ProxyConfigInfo
                            // only while GetDeviceXml reads them. The two assignments below
                            // restore the original values.
                            proxyConfigInfo.LargeImagePath = SetImagePath(pRef.LgImagePath, largePath);

                            string proxyName = FindNewDeviceName(parent, proxyConfigInfo, pRef, proxyItems);
                            string proxyXml = SystemItem.GetDeviceXml(proxyConfigInfo, ApplicationID);
                            if (proxyXml != null)
                            {
                                proxyItems.Add(new DriverItemData(proxyName, ItemType.PROXY_DEVICE,
                                                                  string.Format("<item>{0}</item>", proxyXml)));
                            }

                            // Restore item image overrides if there were any.
                            proxyConfigInfo.SmallImagePath = smallPath;
                            // Restoring here leaves the ProxyConfigInfo returned by
                            // ConfigDataManager with its original paths, so the next driver
                            // referencing the same proxy starts from the defaults.
                            proxyConfigInfo.LargeImagePath = largePath;
                        }
                    }
                }

                // Add device to controller.
                List<int> ids = new List<int>();
                // With proxies, the driver and its proxies go to the controller in one AddItems
                // call. Otherwise a single AddItem is made, and only a positive ID is kept.
                if (proxyItems.Count > 0)
                {
                    ids = C4System.Instance.Controller.AddItems(parent.ID, data, proxyItems);
                }
                else
                {
                    int newDeviceId = C4System.Instance.Controller.AddItem(parent.ID, data.Name, data.Type, data.Data);
                    if (newDeviceId > 0)
                    {
                        ids.Add(newDeviceId);
                    }
                }

                // Wait for item.
                foreach ( int id in ids )
                {
                    // Each ID gets its own 10 s polling window, so a batch of N items can block
                    // for up to N times WAIT_FOR_ITEM_TIMEOUT.
                    DateTime start = DateTime.Now;
                    while ( DateTime.Now < start.AddMilliseconds( WAIT_FOR_ITEM_TIMEOUT ) )
                    {
                        device = DeviceFromID( id );
                        if ( device != null )
                        {
                            // Once driverDevice is set, later devices only end the wait and are
                            // reported. They are not returned.
                            if ( driverDevice != null )
                                break;

                            driverDevice = device;
                            break;
                        }

                        Thread.Sleep( 100 );
                        Application.DoEvents();
                    }

                    // A device that timed out leaves device null here and is not reported to
                    // AutoMagicManager.
                    if ( device != null )
                    {
                        AutoMagicManager.OnDeviceAdded( device );
                    }
                }
            }

            // Return driver...
            return driverDevice;
        }

        /// <summary>
        /// An override path wins when non-empty. Null or "" falls back to the default.
        /// </summary>
        private string SetImagePath(string imagePath, string defImagePath)
        {
            return string.IsNullOrEmpty(imagePath) ? defImagePath : imagePath;
        }

        /// <summary>
        /// Returns the base name (ProxyRef.DisplayName when set, else configInfo.Name). For proxy
        /// and combo configs, " N" is appended with N starting at 2 until the name matches neither
        /// a child of parent nor a pending proxy item. Example: base "TV" with children "TV" and
        /// "TV 2": "TV" collides and becomes "TV 2", which collides and becomes "TV 3", which is
        /// free. Matching is case-sensitive, and parent must not be null.
        /// </summary>
        private string FindNewDeviceName(SystemItem parent, ConfigInfo configInfo, ProxyRef proxyRef, List<DriverItemData> proxyItems)
        {
            // device name = Driver | Proxy | Combo Name
            string newName = (proxyRef != null) && (proxyRef.DisplayName.Length > 0) ? proxyRef.DisplayName : configInfo.Name;

            if ((configInfo is ProxyConfigInfo) || (configInfo is ComboConfigInfo))
            {
                // Ensure unique proxy name...
                SystemItem item = parent;
                int index = 2;
                // With no children and no pending proxy items there is nothing to collide with, so the loop is skipped.
                bool collision = (item.Children.Count > 0) || ((proxyItems != null) && (proxyItems.Count > 0));
                string newNameStart = newName;
                // Each rename restarts the scan from the first child, so a new candidate is
                // checked against every name again. Index only grows, so every candidate differs
                // from the earlier ones.
                while (collision)
                {
                    collision = false;
                    foreach (SystemItem child in item.Children)
                    {
                        if (child.Name == newName)
                        {
                            // The suffix always builds on newNameStart, not on the last candidate,
                            // giving "TV 3" rather than "TV 2 3".
                            newName = String.Format("{0} {1}", newNameStart, index);
                            index++;
                            collision = true;
                            break;
                        }
                    }

                    if (proxyItems != null)
                    {
                        foreach (DriverItemData data in proxyItems)
                        {
                            if (data.Name == newName)
                            {
                                newName = String.Format("{0} {1}", newNameStart, index);
                                index++;
                                collision = true;
                                break;
                            }
                        }
                    }

                }
            }

            return newName;
        }

        #endregion

        #region Public

        /// <summary>
        /// Public entry with no proxy reference. The room becomes the parent passed to the private
        /// AddDevice.
        /// </summary>
        public Device AddDevice(Room room, ConfigInfo configInfo)
        {
            return AddDevice(room, configInfo, null);
        }

        /// <summary>
        /// Shared by AddSite, AddBuilding, AddFloor and AddRoom. It makes the name unique among
        /// parent's children using the same " 2", " 3" suffix rule as FindNewDeviceName, creates
        /// the item through the controller and polls until OnItemAdded maps it. It returns null if
        /// the controller returns 0 or nothing appears within WAIT_FOR_ITEM_TIMEOUT.
        /// </summary>
        private SystemItem AddLocation(SystemItem parent, ItemType type, string name, string largeIcon, string smallIcon)
        {
            SystemItem item = null;
            string newName = name;

            // Ensure unique location name...
            int index = 2;
            // An empty parent skips the loop, and the requested name is used unchanged.
            bool collision = (parent.Children.Count > 0);
            while (collision)
            {
                collision = false;
                foreach (SystemItem child in parent.Children)
                {
                    if (child.Name == newName)
                    {
                        newName = String.Format("{0} {1}", name, index);
                        index++;
                        collision = true;
                        break;
                    }
                }
            }

            // Create the item...
            string data = String.Format("<item>{0}</item>", SystemItem.GetItemXml(type, name, largeIcon, smallIcon, ApplicationID));

            // Add item...
            int id = C4System.Instance.Controller.AddItem(parent.ID, newName, type, data);
            // A zero ID skips the wait, and null is returned.
            if (id != 0)
            {
                // Wait for item...
                DateTime start = DateTime.Now;
                // Same 100 ms polling as LoadAgent. DoEvents keeps window messages flowing while
                // the call blocks.
                while (DateTime.Now < start.AddMilliseconds(WAIT_FOR_ITEM_TIMEOUT) )
                {
                    item = ItemFromID(id);
                    if (item != null)
                        break;

                    Thread.Sleep(100);
                    Application.DoEvents();
                }
            }

            // Return location
            return item;
        }

        /// <summary>
        /// The result is cast with "as", so an item of another type comes back as null, as does a
        /// timeout.
        /// </summary>
        public Site AddSite(string name, string largeIcon, string smallIcon)
        {
            return AddLocation(C4System.SystemRoot, ItemType.SITE, name, largeIcon, smallIcon) as Site;
        }

        /// <summary>
        /// Creates a default site under the system root. The name and icons depend on the
        /// application target.
        /// </summary>
        public Site AddSite()
        {
            Site site = null;
            if (C4System.Instance.ApplicationTarget() == C4System.appTarget.appJCI)
            {
                site = AddSite("Building", @"locations_lg\building.gif", @"locations_sm\building.gif");
            }
            else
            {
                site = AddSite("Home", @"locations_lg\site3.gif", @"locations_sm\site3.gif");
            }
            return site;
        }

        public Building AddBuilding(Site site, string name, string largeIcon, string smallIcon)
        {
            return AddLocation(site, ItemType.BUILDING, name, largeIcon, smallIcon) as Building;
        }

        /// <summary>
        /// Default building under site. The name and icons depend on the application target, the
        /// same way AddSite works.
        /// </summary>
        public Building AddBuilding(Site site)
        {
            Building building = null;
            if (C4System.Instance.ApplicationTarget() == C4System.appTarget.appJCI)
            {
                building = AddBuilding(site, "Company", @"locations_lg\site3.gif", @"locations_sm\site3.gif");
            }
            else
            {
                building = AddBuilding(site, "House", @"locations_lg\house.gif", @"locations_sm\house.gif");
            }
            return building;
        }

        public Floor AddFloor(Building building, string name, string largeIcon, string smallIcon)
        {
            return AddLocation(building, ItemType.FLOOR, name, largeIcon, smallIcon) as Floor;
        }

        /// <summary>
        /// Default floor named "Main". The unique-name rule turns it into "Main 2" if the building
        /// already has a "Main".
        /// </summary>
        public Floor AddFloor(Building building)
        {
            return AddFloor(building, "Main", @"locations_lg\main_first_floor.gif", @"locations_sm\main_first_floor.gif");
        }

        public Room AddRoom(Floor floor, string name, string largeIcon, string smallIcon)
        {
            return AddLocation(floor, ItemType.ROOM_DEVICE, name, largeIcon, smallIcon) as Room;
        }

        /// <summary>
        /// Default room named "Room", made unique among the floor's rooms the same way.
        /// </summary>
        public Room AddRoom(Floor floor)
        {
            return AddRoom(floor, "Room", @"locations_lg\room.gif", @"locations_sm\room.gif");
        }

        /// <summary>
        /// Asks the controller to move item under parent before beforeItem. Nothing local changes
        /// here: the tree is updated when OnItemMoved arrives. A proxy that belongs to a driver is
        /// positioned and moved through its ProtocolDevice, so a driver moves together with its
        /// proxies.
        /// </summary>
        public void MoveItem(SystemItem item, SystemItem parent, SystemItem beforeItem)
        {
            // Find location.
            // Drop before root, use null for before parent (end of list).
            int beforeID = 0;
            // A null beforeItem leaves beforeID at 0, which places the item at the end of the
            // list.
            if (beforeItem != null)
            {
                beforeID = beforeItem.ID;
                // Positioning before a proxy that has a driver means positioning before that
                // driver, because proxies are placed through their ProtocolDevice.
                if (beforeItem is ProxyDevice)
                {
                    ProxyDevice proxyDevice = beforeItem as ProxyDevice;
                    if (proxyDevice.ProtocolDevice != null)
                    {
                        beforeID = proxyDevice.ProtocolDevice.ID;
                    }
                }
            }

            // Agents cannot be moved right now...
            if (item is SystemAgent)
                return;

            // Move item.
            if (item is ProxyDevice)
            {
                // Moving any proxy of a driver moves the whole driver. Only a stand-alone proxy is
                // moved by its own ID.
                ProxyDevice proxyDevice = item as ProxyDevice;
                if (proxyDevice.ProtocolDevice != null)
                {
                    C4System.Instance.Controller.MoveItem(proxyDevice.ProtocolDevice.ID, parent.ID, beforeID);
                }
                else
                {
                    C4System.Instance.Controller.MoveItem(proxyDevice.ID, parent.ID, beforeID);
                }
            }
            else
            {
                C4System.Instance.Controller.MoveItem(item.ID, parent.ID, beforeID);
            }
        }

        /// <summary>
        /// Sends the removal to the controller. The local tree and table are cleaned up only when
        /// OnItemRemoved arrives. Removing a proxy that has a driver removes the driver's item.
        /// Internal agents have no controller item, so removing them does nothing.
        /// </summary>
        public void RemoveItem(SystemItem item)
        {
            if (item is ProxyDevice)
            {
                ProxyDevice proxyDevice = item as ProxyDevice;
                if (proxyDevice.ProtocolDevice != null)
                {
                    C4System.Controller.RemoveItem(proxyDevice.ProtocolDevice.ID);
                }
                else
                {
                    C4System.Controller.RemoveItem(item.ID);
                }
            }
            else if (item is SystemAgent)
            {
                SystemAgent agent = item as SystemAgent;
                if (!agent.Internal)
                {
                    C4System.Controller.RemoveItem(item.ID);
                }
            }
            else
            {
                C4System.Controller.RemoveItem(item.ID);
            }
        }

        /// <summary>
        /// Skips the controller call when the name is unchanged. item.Name changes locally only
        /// when OnItemNameChanged comes back.
        /// </summary>
        public void RenameItem(SystemItem item, string name)
        {
            if (name != item.Name)
                C4System.Controller.EditItemName(item.ID, name);
        }

        /// <summary>
        /// Sends the full itemdata block with the new small image and the item's current large
        /// image. Devices also keep their config_data_file. The resulting XML looks like
        /// &lt;item&gt;&lt;itemdata&gt;&lt;large_image&gt;…&lt;/large_image&gt;&lt;small_image&gt;path&lt;/small_image&gt;…&lt;/itemdata&gt;&lt;/item&gt;.
        /// Local paths are refreshed later from the controller's copy in OnItemDataChanged.
        /// </summary>
        public void ChangeItemSmallImage(SystemItem item, string path)
        {
            // Create item data...
            StringWriter writer = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);
            xmlWriter.WriteStartElement("item");
            xmlWriter.WriteStartElement("itemdata");
            xmlWriter.WriteElementString("large_image", item.LargeImagePath);
            xmlWriter.WriteElementString("small_image", path);
            // Only Device items have a config data file. For other items the element is left out.
            if (item is Device)
            {
                xmlWriter.WriteElementString("config_data_file", ((Device)item).ConfigDataFile);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.Close();

            // Set new data...
            C4System.Controller.EditItemData(item.ID, writer.ToString());
        }

        /// <summary>
        /// Mirror of ChangeItemSmallImage: the new large image is sent and the current small image
        /// is kept.
        /// </summary>
        public void ChangeItemLargeImage(SystemItem item, string path)
        {
            // Create item data...
            StringWriter writer = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);
            xmlWriter.WriteStartElement("item");
            xmlWriter.WriteStartElement("itemdata");
            xmlWriter.WriteElementString("large_image", path);
            xmlWriter.WriteElementString("small_image", item.SmallImagePath);
            if (item is Device)
            {
                xmlWriter.WriteElementString("config_data_file", ((Device)item).ConfigDataFile);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.Close();

            // Set new data...
            C4System.Controller.EditItemData(item.ID, writer.ToString());
        }

        /// <summary>
        /// Changes the local SystemRoot first, because StoreProjectProperties serializes the root
        /// as it stands. Nothing is sent when both values already match.
        /// </summary>
        public void UpdateProjectProperties(string latitude, string longitude)
        {
            // Only set if required...
            if ((latitude != C4System.Instance.SystemRoot.Latitude) ||
                (longitude != C4System.Instance.SystemRoot.Longitude))
            {
                C4System.Instance.SystemRoot.Latitude = latitude;
                C4System.Instance.SystemRoot.Longitude = longitude;

                StoreProjectProperties();
            }
        }

        /// <summary>
        /// Same as the two-argument version, but PushSettings is also compared. One
        /// StoreProjectProperties call is made if any of the three values changed, and none if all
        /// match.
        /// </summary>
        public void UpdateProjectProperties(string latitude, string longitude, bool PushSettings)
        {
            // Only set if required...
            bool bChanged = false;
            if ((C4System.Instance.SystemRoot.Latitude != latitude) ||
                (C4System.Instance.SystemRoot.Longitude != longitude))
            {
                C4System.Instance.SystemRoot.Latitude = latitude;
                C4System.Instance.SystemRoot.Longitude = longitude;
                bChanged = true;
            }
            if (C4System.Instance.SystemRoot.PushSettings != PushSettings)
            {
                C4System.Instance.SystemRoot.PushSettings = PushSettings;
                bChanged = true;
            }
            if ( bChanged )
            {
                StoreProjectProperties();
            }
        }

        /// <summary>
        /// Updates the current main item with project properties given the updated
        /// values.
        /// </summary>
        public void StoreProjectProperties()
        {
            // Create item data.
            StringWriter writer = new StringWriter();
            // The whole system root serializes itself, so every project property goes to the
            // controller, not only the ones just changed.
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);
            C4System.Instance.SystemRoot.ToXml(xmlWriter);
            xmlWriter.Close();

            C4System.Controller.EditItemData(C4System.Instance.SystemRoot.ID, writer.ToString());
        }

        /// <summary>
        /// Replaces any NAME in text with the name of the item identified.
        /// </summary>
        /// <param name="deviceID">ID of device</param>
        /// <param name="text">Text to replace device name</param>
        /// <returns>The new text with NAME replaced.</returns>
        public string ReplaceText(int deviceID, string text)
        {
            // ID 0, an unknown ID, or an ID of a non-SystemItem leaves the text unchanged.
            // Otherwise every case-sensitive "NAME" is replaced with item.ToString(). For a driver
            // with proxies, the first proxy is used instead, so the text names the proxy rather
            // than the driver.
            if (deviceID != 0)
            {
                // Try to find device
                SystemItem item = ItemFromID(deviceID);
                if (item != null) 
                {
                    ProtocolDevice driver = item as ProtocolDevice;
                    if (driver != null)
                    {
                        if(driver.Proxies.Count > 0)
                            item = driver.Proxies[0];
                    }

                    // Replace and return.
                    return text.Replace("NAME", item.ToString());
                }
            }

            // Invalid ID or item not found, return text.
            return text;
        }

        /// <summary>
        /// Returns the table's Values collection itself rather than a copy, so it changes as items
        /// are added and removed.
        /// </summary>
        public ICollection GetAllItems()
        {
            return m_itemTable.Values;
        }

        /// <summary>
        /// Copies every Device in the table into a new list while holding SyncRoot. Enumerating a
        /// synchronized Hashtable is not protected by the wrapper, so this lock keeps
        /// notification-thread writes out during the copy. Order follows the hash table and is not
        /// meaningful.
        /// </summary>
        public ArrayList GetAllDevices()
        {
            ArrayList list = new ArrayList();
            lock (m_itemTable.SyncRoot)
            {
                IDictionaryEnumerator enumItems = m_itemTable.GetEnumerator();
                while (enumItems.MoveNext())
                {
                    if (enumItems.Value is Device)
                    {
                        list.Add((Device)enumItems.Value);
                    }
                }
            }

            // Return list.
            return list;
        }
        
        /// <summary>
        /// Keeps only devices that have a driver and whose driver reports IsController.
        /// </summary>
        public List<Device> GetAllControllerDevices()
        {
            List<Device> devices = new List<Device>();
            foreach (Device dev in GetAllDevices())
            {
                if (dev.Driver != null && dev.Driver.IsController)
                    devices.Add(dev);
            }
            return devices;
        }


        /// <summary>
        /// Searches all rooms, because a null room matches every device.
        /// </summary>
        public ArrayList GetDevicesOfType( params string[] types )
        {
            return GetDevicesOfTypeInRoom(null, types);
        }

        /// <summary>
        /// Returns only ProxyDevice entries whose config file, or whose driver's config file,
        /// equals type plus ".c4i". For example, type "tv" matches "tv.c4i". A null room means
        /// every room. Insert(0, …) puts each match in front, so the list runs in reverse table
        /// order.
        /// </summary>
        public ArrayList GetDevicesOfTypeInRoom(Room room, string[] types)
        {
            ArrayList list = new ArrayList();

            // Get devices.
            ArrayList devices = GetAllDevices();
            foreach (Device device in devices)
            {
                // Check room.
                if (device.Room == room || room == null)
                {
                    // A match on the proxy's own file does not end this loop, while a match
                    // through its driver does.
                    foreach ( string type in types )
                    {
                        ProxyDevice proxyDevice = device as ProxyDevice;
                        if (proxyDevice != null)
                        {
                            if (device.ConfigDataFile == String.Format("{0}.c4i", type))
                                list.Insert(0, proxyDevice);
                            else if (proxyDevice.ProtocolDevice != null
                                      && proxyDevice.ProtocolDevice.ConfigDataFile == String.Format("{0}.c4i", type))
                            {
                                list.Insert(0, proxyDevice);
                                break;
                            }
                        }
                    }
                }
            }

            // Return list.
            return list;
        }

        /// <summary>
        /// Searches all rooms, because a null room matches every device.
        /// </summary>
        public ArrayList GetDevicesFromCategory(string category)
        {
            return GetDevicesFromCategoryInRoom(null, category);
        }

        /// <summary>
        /// Looks up the config infos in category and returns ProxyDevice entries whose own or
        /// driver's AssemblyName matches one of them, each added at most once. An unknown category
        /// (null list) gives an empty list.
        /// </summary>
        public ArrayList GetDevicesFromCategoryInRoom(Room room, string category)
        {
            ArrayList list = new ArrayList();

            // Get config info for category...
            ArrayList configInfoList = C4System.Instance.ConfigDataManager.GetConfigInfoByCategory(category);
            if (configInfoList != null)
            {
                // Get devices...
                ArrayList devices = GetAllDevices();
                foreach (Device device in devices)
                {
                    // Check room...
                    if (device.Room == room || room == null)
                    {
                        // Find config info in category.
                        foreach (ConfigInfo configInfo in configInfoList)
                        {
                            ProxyDevice proxyDevice = device as ProxyDevice;
                            if (proxyDevice != null)
                            {
                                // The proxy's own assembly is checked first, then its driver's.
                                // Either match adds the proxy and moves on to the next device.
                                if (device.AssemblyName == configInfo.AssemblyName)
                                {
                                    list.Insert(0, proxyDevice);
                                    break;
                                }
                                else if ((proxyDevice.ProtocolDevice != null) && (proxyDevice.ProtocolDevice.AssemblyName == configInfo.AssemblyName))
                                {
                                    list.Insert(0, proxyDevice);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Return list.
            return list;
        }

        /// <summary>
        /// The Hashtable indexer gives null for an unknown ID, and "as" gives null for the wrong
        /// type. These typed lookups therefore never throw for a missing or mismatched item.
        /// </summary>
        public SystemItem ItemFromID(int ID)
        {
            return m_itemTable[ID] as SystemItem;
        }

        /// <summary>
        /// The add methods poll with this lookup until OnItemAdded has mapped the new ID.
        /// </summary>
        public Device DeviceFromID(int ID)
        {
            return m_itemTable[ID] as Device;
        }

        public SystemAgent AgentFromID(int ID)
        {
            return m_itemTable[ID] as SystemAgent;
        }

        public Room RoomFromID(int ID)
        {
            return m_itemTable[ID] as Room;
        }

        public Floor FloorFromID(int ID)
        {
            return m_itemTable[ID] as Floor;
        }

        public Building BuildingFromID(int ID)
        {
            return m_itemTable[ID] as Building;
        }

        public Site SiteFromID(int ID)
        {
            return m_itemTable[ID] as Site;
        }

        /// <summary>
        /// Gathers the rooms under item, then every entry of each room's Devices collection. The
        /// foreach casts each entry to ProxyDevice.
        /// </summary>
        public ArrayList GetDevicesInItem(SystemItem item)
        {
            ArrayList deviceList = new ArrayList();

            ArrayList roomList = GetRoomsInItem(item);
            foreach (Room room in roomList)
            {
                foreach (ProxyDevice device in room.Devices)
                {
                    deviceList.Add(device);
                }
            }

            return deviceList;
        }

        /// <summary>
        /// Walks down the location hierarchy from any level and collects rooms in tree order. A
        /// Room returns itself. Any other item type returns an empty list.
        /// </summary>
        public ArrayList GetRoomsInItem(SystemItem item)
        {
            ArrayList list = new ArrayList();

            if (item is SystemRoot)
            {
                GetRoomsInSytemRoot((SystemRoot)item, list);
            }
            else if (item is Site)
            {
                GetRoomsInSite((Site)item, list);
            }
            else if (item is Building)
            {
                GetRoomsInBuilding((Building)item, list);
            }
            else if (item is Floor)
            {
                GetRoomsInFloor((Floor)item, list);
            }
            else if (item is Room)
            {
                list.Add((Room)item);
            }

            // Return list.
            return list;
        }

        /// <summary>
        /// These helpers append into the caller's list instead of returning new lists, so one
        /// ArrayList collects the whole walk.
        /// </summary>
        internal void GetRoomsInSytemRoot(SystemRoot item, ArrayList list)
        {
            foreach (Site site in item.Sites)
            {
                GetRoomsInSite(site, list);
            }
        }

        internal void GetRoomsInSite(Site item, ArrayList list)
        {
            foreach (Building building in item.Buildings)
            {
                GetRoomsInBuilding(building, list);
            }
        }

        internal void GetRoomsInBuilding(Building item, ArrayList list)
        {
            foreach (Floor floor in item.Floors)
            {
                GetRoomsInFloor(floor, list);
            }
        }

        internal void GetRoomsInFloor(Floor item, ArrayList list)
        {
            foreach (Room room in item.Rooms)
            {
                list.Add(room);
            }
        }

        /// <summary>
        /// Builds a lookup keyed by both IP address and lower-cased UUID. Both keys point to the
        /// same item, so callers can find it either way. Devices with ID -1 or not in the table are
        /// skipped. Empty IP or UUID values add no key. A later device with the same key overwrites
        /// an earlier one.
        /// </summary>
        public Hashtable GetUUIDToDeviceMap()
        {
            Hashtable hashtable = new Hashtable();

            // Get xml...
            string xml = C4System.Controller.GetUUIDToDeviceMap();
            XmlDocument doc = XmlConvert.CreateDocument(xml);
            if (doc != null)
            {
                // "//device" finds device elements at any depth of the controller's reply.
                XmlNodeList list = doc.SelectNodes("//device");
                foreach (XmlNode node in list)
                {
                    // Get Item...
                    int deviceID = XmlConvert.ToInt32(node.Attributes["id"]);
                    string ipAddress = XmlConvert.ToText(node.Attributes["ip"]);
                    string uuid = XmlConvert.ToText(node.Attributes["uuid"]);
                    if (deviceID != -1)
                    {
                        SystemItem item = ItemFromID(deviceID);
                        if (item != null)
                        {
                            if (ipAddress != "")
                                hashtable[ipAddress] = item;

                            // UUIDs are lower-cased so that lookups by callers using lower case
                            // match regardless of the case the controller sent.
                            if (uuid != "")
                                hashtable[uuid.ToLower()] = item;
                        }
                    }
                }
            }

            return hashtable;
        }

        #endregion

        #region Message Handlers

        // Message from controller to agent/driver.
        private void DataToUI(int deviceID, string data)
        {
            // Routes driver data by ID in a fixed order: a device with a driver, else an agent,
            // else a room with a driver. Data for an ID matching none of these is dropped.
            Device device = DeviceFromID(deviceID);
            if (device != null && device.Driver != null)
            {
                // A driver's answer can change the media it holds (the HC-1000's hard drive): the media views are told.
                MediaTypes mediaTypes = device.MediaTypes;
                device.Driver.OnDataToUI(data);
                if (device.MediaTypes != mediaTypes)
                    C4System.Instance.FireMediaDeviceChanged(deviceID);
            }
            else
            {
                // A Device without a driver also reaches this branch. AgentFromID returns null for
                // it, so the lookup moves on to rooms.
                SystemAgent agent = AgentFromID(deviceID);
                if (agent != null)
                {
                    agent.Agent.OnDataFromDriver(data);
                }
                else
                {
                    // Rooms are checked last and only receive data when they have their own
                    // driver.
                    Room room = RoomFromID(deviceID);
                    if (room != null && room.Driver != null)
                    {
                        room.Driver.OnDataToUI(data);
                    }
                }
            }
        }

        /// <summary>
        /// Single entry point for controller events. It dispatches on the event name, parses the
        /// XML parameters and updates the local tree and ID table before firing C4System events.
        /// Names not handled here are ignored. This handler is what ends the polling loops in
        /// LoadAgent, AddDevice and AddLocation.
        /// </summary>
        private void OnControllerNotification(string name, string xml)
        {
            if (name == "OnDataToUI")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    // Get device and data...
                    XmlNode idNode = doc.SelectSingleNode("//param[@name = 'iddevice']");
                    XmlNode dataNode = doc.SelectSingleNode("//param[@name = 'data']");
                    if (idNode != null && dataNode != null)
                    {
                        // Convert.ToInt32 on the text throws FormatException if the ID is not
                        // numeric.
                        int deviceID = Convert.ToInt32(idNode.InnerText);

                        // Determine if data is really XML.
                        string typeAttribute = XmlConvert.ToText(dataNode.Attributes["type"]);
                        string data = "";

                        // type="xml" keeps the child markup via InnerXml. Otherwise only the text
                        // content is passed on.
                        if (typeAttribute == "xml")
                        {
                            data = dataNode.InnerXml;
                        }
                        else
                        {
                            data = dataNode.InnerText;
                        }

                        DataToUI(deviceID, data);
                    }
                }
            }
            else if (name == "OnItemMoved")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    // An ID missing from the table makes the lookups below return null. A null
                    // beforeItem then means the end of the list.
                    int itemID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iditem']"));
                    int newParentID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idnewparent']"));
                    int beforeItemID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idbeforeitem']"));

                    SystemItem item = ItemFromID(itemID);
                    SystemItem newParent = ItemFromID(newParentID);
                    SystemItem beforeItem = ItemFromID(beforeItemID);

                    // A driver is never in a Children list, so it cannot serve as a position. Its
                    // first proxy is used instead.
                    ProtocolDevice protocolDevice = beforeItem as ProtocolDevice;
                    if (protocolDevice != null)
                    {
                        // use first proxy for positioning after (logic should be smarter).
                        if (protocolDevice.Proxies.Count > 0)
                            beforeItem = (SystemItem)protocolDevice.Proxies[0];
                    }

                    // The item leaves its old parent's list before SetParent, so item.Parent still
                    // points at the old parent when Remove runs.
                    if (item != null && newParent != null)
                    {
                        // Update device...
                        item.Parent.Children.Remove(item);
                        item.SetParent(newParent);
                        if (!(item is ProtocolDevice)) // looking at you DynamicShim!
                        {
                            // A ProtocolDevice is not added here because drivers are kept out of
                            // Children lists, matching ItemFromXml. Only its proxies are placed
                            // below.
                            newParent.Children.Add(item, beforeItem);
                            C4System.FireItemMoved(item, newParent, beforeItem);
                        }

                        // Update?
                        if (item is ProtocolDevice)
                        {
                            // Each proxy of a moved driver is moved to the driver's new parent
                            // before beforeItem. Its event carries the proxy's old parent, while
                            // the non-driver case above passes newParent.
                            foreach (Device device in ((ProtocolDevice)item).Proxies)
                            {
                                SystemItem oldParent = device.Parent;
                                device.Parent.Children.Remove(device);
                                device.SetParent(newParent);
                                newParent.Children.Add(device, beforeItem);
                                C4System.FireItemMoved(device, oldParent, beforeItem);
                            }
                        }
                    }
                }
            }
            else if (name == "OnItemRemoved")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    XmlNode node = doc.SelectSingleNode("//param[@name='iditem']");
                    if (node != null)
                    {
                        int itemID = XmlConvert.ToInt32(node);
                        if (itemID != -1)
                        {
                            SystemItem item = ItemFromID(itemID);
                            if (item != null)
                            {
                                // The mapping is dropped before the event fires, so handlers
                                // calling ItemFromID for this ID get null. Only this item is
                                // removed; items below it are not touched here.
                                m_itemTable.Remove(item.ID);

                                // A root-level item has no parent, so there is no child list to
                                // detach it from.
                                if (item.Parent != null)
                                {
                                    item.Parent.Children.Remove(item);
                                }

                                // Agent.
                                if (item is SystemAgent)
                                    item.SetID(-1);

                                // Fire.
                                C4System.FireItemRemoved(item);
                            }
                        }
                    }
                }
            }
            else if (name == "OnItemNameChanged")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    int itemID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iditem']"));
                    string newName = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='name']"));
                    SystemItem item = ItemFromID(itemID);
                    if (item != null)
                    {
                        // The field is set directly instead of calling RenameItem, which would
                        // send the change back to the controller.
                        item.m_name = newName;

                        // Drivers
                        if (item is Device)
                        {
                            Device device = item as Device;
                            if (device.Driver != null)
                                device.Driver.Name = newName;
                        }

                        // Notify.
                        if (C4System.ItemChanged != null)
                        {
                            C4System.ItemChanged(item);
                        }
                    }
                }
            }
            else if (name == "OnItemDataChanged")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    int itemID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iditem']"));
                    SystemItem item = ItemFromID(itemID);
                    // The event carries only the item ID. The current data is fetched from the
                    // controller and the image paths are re-read from it.
                    if (item != null)
                    {
                        // Get item xml to set offscreen values like small/large image.
                        string itemXml = C4System.Controller.GetItem(item.ID);
                        XmlDocument itemDoc = XmlConvert.CreateDocument(itemXml);
                        if (itemDoc != null)
                        {
                            // The cached image object is cleared whenever its path is replaced, so
                            // the old picture is not kept alongside the new path.
                            item.m_smallImagePath = XmlConvert.ToText(itemDoc.SelectSingleNode("//item/itemdata/small_image"));
                            item.m_smallImage = null;

                            item.m_largeImagePath = XmlConvert.ToText(itemDoc.SelectSingleNode("//item/itemdata/large_image"));
                            item.m_largeImage = null;

                            // For the root, latitude, longitude and the other project fields are
                            // refreshed too, so UpdateProjectProperties compares against the
                            // controller's latest values.
                            if (item is SystemRoot)
                            {
                                C4System.Instance.SystemRoot.Latitude = XmlConvert.ToText(itemDoc.SelectSingleNode("//item/itemdata/latitude"));
                                C4System.Instance.SystemRoot.Longitude = XmlConvert.ToText(itemDoc.SelectSingleNode("//item/itemdata/longitude"));
                                C4System.Instance.SystemRoot.PopulateProjectInfo(itemDoc.SelectSingleNode("//item/itemdata"));
                            }

                            // Fire it off...
                            if (C4System.ItemChanged != null)
                            {
                                C4System.ItemChanged(item);
                            }

                        }
                    }
                }
            }
            else if (name == "OnItemAdded")
            {
                // Lock item manager!
                lock (this)
                {
                    // lock(this) makes concurrent OnItemAdded events build and map items one at a
                    // time, so the check-then-add on the table below does not race with itself.
                    XmlDocument doc = XmlConvert.CreateDocument(xml);
                    if (doc != null)
                    {
                        // Get Controller Device ID...
                        int newItemID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iditem']"));
                        int itemParentID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idparent']"));
                        ItemType type = (ItemType)XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='itemtype']"));

                        // Get item XML...
                        string itemXml = C4System.Controller.GetItem(newItemID);

                        XmlDocument newDoc = XmlConvert.CreateDocument(itemXml);
                        if (newDoc != null)
                        {
                            SystemItem parent = ItemFromID(itemParentID);
                            // addID is false so the table check below decides whether to add the
                            // top item. This avoids the logged duplicate error when the item is
                            // already mapped. Sub-items are still added by ItemFromXml itself.
                            SystemItem item = ItemFromXml(newDoc["item"], parent, false);
                            if (item != null)
                            {
                                string tag = XmlConvert.ToText(newDoc["item"]["itemdata"]["tag"]);
                                bool isMyApplication = (tag == ApplicationID);

                                // Note: devices should already exist in the map, type == proxy and application, can't be both.
                                if (ItemFromID(item.ID) == null)
                                {
                                    // Once this add happens, the polling loops in LoadAgent,
                                    // AddDevice and AddLocation find the new ID and stop waiting.
                                    m_itemTable.Add(item.ID, item);
                                }

                                // Notify.
                                C4System.FireItemAdded(item);
                            }
                        }
                    }
                }
            }
		}

        #endregion

	}
}
