/*
 * A TreeView that mirrors the C4System item hierarchy (root, sites, buildings, floors, rooms,
 * devices, with loaded agents as extra top-level nodes) and keeps it in step with system events.
 * Initialize stores the item filter, device-type list and add callback, subscribes to C4System
 * events and calls BuildTree. BuildTree rebuilds every node and refills m_items, the item-to-node
 * map that the event handlers use to find the node they must change. Handlers called off the UI
 * thread re-post themselves with BeginInvoke, or with Invoke for added items. Variables load
 * lazily: a "getvariables" placeholder child is swapped for real variable nodes in OnBeforeExpand.
 * Label edits, the double-click device panel and the context menu are gated by flags that the
 * mouse, key and menu handlers set and clear.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;
using ItemChangedEventHandler = Quasario.Client.ItemChangedEventHandler;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// A node's Tag holds a SystemItem or a Variable. Room Variables headers have a null Tag, and
	/// "getvariables" placeholder nodes are created from plain text, so their Tag is never set.
	/// </summary>
	public class DeviceTree : TreeView
	{
        /// <summary>
        /// Backing delegate for SelectedItemChanged. OnAfterSelect invokes it with the selected
        /// item, or with null when the selected node holds neither an item nor a variable.
        /// </summary>
        private SelectedItemChangedEventHandler m_selectedItemChangedEvent;
        public event SelectedItemChangedEventHandler SelectedItemChanged
        {
            add { m_selectedItemChangedEvent += value; }
            remove { m_selectedItemChangedEvent -= value; }
        }

        /// <summary>
        /// Backing delegate for SelectedVariableChanged. OnAfterSelect invokes it only when the
        /// selected node's Tag is a Variable.
        /// </summary>
        private SelectedVariableChangedEventHandler m_selectedVariableChangedEvent;
        public event SelectedVariableChangedEventHandler SelectedVariableChanged
        {
            add { m_selectedVariableChangedEvent += value; }
            remove { m_selectedVariableChangedEvent -= value; }
        }

        /// <summary>
        /// Each MakeNode and OnItemChanged call appends one image here. Only BuildTree clears the
        /// list, and it clears it together with the nodes that refer to it.
        /// </summary>
        private System.Windows.Forms.ImageList m_imageList;
        /// <summary>
        /// The node currently drawn in highlight colours through the DropTarget property.
        /// </summary>
        private TreeNode m_dropTarget = null;
        /// <summary>
        /// ConfigDataFile values a device must match to be shown; null turns type filtering off.
        /// </summary>
        private string[] m_typesFilter = null;
        /// <summary>
        /// When true, OnItemAdded opens label editing on the node it has just created.
        /// </summary>
        public bool AutoEdit = false;

        private System.Windows.Forms.ContextMenu m_contextMenu = null;
        private System.Windows.Forms.MenuItem m_renameMenu;
        private System.Windows.Forms.MenuItem m_deleteMenu = null;
        private System.Windows.Forms.MenuItem m_editDriverMenu = null;
        private System.Windows.Forms.MenuItem m_exportDriverMenu = null;
		private System.Windows.Forms.MenuItem m_collapseRoomsMenu = null;
        private System.Windows.Forms.MenuItem m_updateDriverMenu = null;
        private ToolTip m_tooltip;
        private System.ComponentModel.IContainer components;

        private TreeNode m_rootNode;
        /// <summary>
        /// Maps each SystemItem to its TreeNode. MakeNode writes entries, BuildTree clears them,
        /// and OnItemRemoved removes the entry for the removed item only.
        /// </summary>
        private Hashtable m_items = new Hashtable();
        /// <summary>
        /// Flag set tested bitwise; it decides which levels BuildTree and OnItemAdded create and
        /// whether the variable events are subscribed.
        /// </summary>
        private ItemFilter m_filter = ItemFilter.All;
        /// <summary>
        /// Lets OnMouseMove update the tooltip only when the pointer moves onto a different node
        /// (or off all nodes).
        /// </summary>
        private TreeNode m_lastHoverNode;
        private bool m_readOnly;
        /// <summary>
        /// Static, so one setting applies to every DeviceTree through the ReadOnly getter.
        /// </summary>
        private static bool m_allReadOnly;

		public DeviceTree()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The image list is assigned before any node exists, so the indices MakeNode gets from
			// Images.Add line up with this control's ImageList.
			m_imageList = new ImageList();
			m_imageList.ImageSize = new Size(16, 16);
			ImageList = m_imageList;

            // Context menu
            m_contextMenu = new ContextMenu();
            m_renameMenu = new MenuItem("Re&name", new EventHandler(OnClickRename));
            m_deleteMenu = new MenuItem("&Delete", new EventHandler(OnClickDelete));
            m_editDriverMenu = new MenuItem("&Edit Driver...", new EventHandler(OnClickEditDriver));
            m_exportDriverMenu = new MenuItem("E&xport Driver...", new EventHandler(OnClickExportDriver));
			m_collapseRoomsMenu = new MenuItem("&Collapse Rooms", new EventHandler(OnClickCollapseRooms));
			m_updateDriverMenu = new MenuItem("&Update Driver...", new EventHandler(OnClickUpdateDriver));
			// The menu ends up ordered Rename, Collapse Rooms, Edit Driver, Export Driver, Update
			// Driver, separator, Delete. It is never assigned to ContextMenu; OnMouseUp shows it
			// by hand.
			m_contextMenu.MenuItems.AddRange(new MenuItem[2] {
															 m_renameMenu,
															 m_collapseRoomsMenu
														 });
            m_contextMenu.MenuItems.AddRange(new MenuItem[5] {
                                                                           m_editDriverMenu,
                                                                           m_exportDriverMenu,
                                                                           m_updateDriverMenu,
                                                                           new MenuItem("-"),
                                                                           m_deleteMenu
                                                                           });
		}

        /// <summary>
        /// Convenience overload that shows devices only, with no type list and no callback.
        /// </summary>
        public void Initialize()
        {
            Initialize(ItemFilter.Devices);
        }

        public void Initialize(ItemFilter filter)
        {
            Initialize(filter, null);
        }

        public void Initialize(ItemFilter filter, string[] typesFilter)
        {
            Initialize(filter, typesFilter, null);
        }

        private AddItemCallback m_addItemCallback = null;
        /// <summary>
        /// Full setup. The filter is stored before subscribing because Dispose tests the same
        /// m_filter to decide which variable handlers to remove.
        /// </summary>
        public void Initialize(ItemFilter filter, string[] typesFilter, AddItemCallback callback)
        {
            m_filter = filter;
            m_typesFilter = typesFilter;
            m_addItemCallback = callback;

            C4System.Instance.SystemChanged += new SystemChangedEventHandler(OnSystemChanged);
            C4System.Instance.ItemAdded += new ItemAddedEventHandler(OnItemAdded);
            C4System.Instance.ItemRemoved += new ItemRemovedEventHandler(OnItemRemoved);
            C4System.Instance.ItemMoved += new ItemMovedEventHandler(OnItemMoved);
            C4System.Instance.ItemChanged += new ItemChangedEventHandler(OnItemChanged);

            // Variable events are wanted only when variable nodes can exist, that is, when the
            // Variables flag is set.
            if ((m_filter & ItemFilter.Variables) == ItemFilter.Variables)
            {
                Quasario.Client.C4System.Instance.VariableAdded += new Quasario.Client.VariableAddedEventHandler(OnVariableAdded);
                Quasario.Client.C4System.Instance.VariableRemoved += new Quasario.Client.VariableRemovedEventHandler(OnVariableRemoved);
                Quasario.Client.C4System.Instance.VariableRenamed += new Quasario.Client.VariableRenamedEventHandler(OnVariableRenamed);
            }

            // BuildTree does nothing until the handle exists and SystemRoot is set; a later
            // SystemChanged event rebuilds the tree.
            BuildTree();
        }

        public static bool AllReadOnly
        {
            get { return m_allReadOnly; }
            set { m_allReadOnly = value; }
        }

        [DefaultValue(false)]
        [Description("Prevents rename or deletion of items in the Device Tree.")]
        public bool ReadOnly
        {
            // True when either this instance's flag or the shared AllReadOnly flag is set.
            get { return m_readOnly || m_allReadOnly; }
            set { m_readOnly = value; }
        }

        /// <summary>
        /// Ticks the node of each listed item when check boxes are shown. Null entries and items
        /// with no node are skipped, and no box is ever unticked. The list's elements must be
        /// SystemItem, or the foreach cast throws.
        /// </summary>
        public void CheckItems(System.Collections.ArrayList items)
        {
            if (CheckBoxes == true)
            {
                foreach (SystemItem item in items)
                {
                    if (item != null)
                    {
                        // Locate the node that corresponds to this item
                        TreeNode node = m_items[item] as TreeNode;
                        if (node != null)
                            node.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// A new delegate built from the same target and method compares equal to the one added in
        /// Initialize, so each -= removes the earlier subscription.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                C4System.Instance.SystemChanged -= new SystemChangedEventHandler(OnSystemChanged);
                C4System.Instance.ItemAdded -= new ItemAddedEventHandler(OnItemAdded);
                C4System.Instance.ItemRemoved -= new ItemRemovedEventHandler(OnItemRemoved);
                C4System.Instance.ItemMoved -= new ItemMovedEventHandler(OnItemMoved);
                C4System.Instance.ItemChanged -= new ItemChangedEventHandler(OnItemChanged);

                if ((m_filter & ItemFilter.Variables) == ItemFilter.Variables)
                {
                    C4System.Instance.VariableAdded -= new VariableAddedEventHandler(OnVariableAdded);
                    C4System.Instance.VariableRemoved -= new VariableRemovedEventHandler(OnVariableRemoved);
                    C4System.Instance.VariableRenamed -= new VariableRenamedEventHandler(OnVariableRenamed);
                }

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
	
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.AllowDrop = true;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FullRowSelect = true;
            this.HideSelection = false;
            this.HotTracking = true;
            this.ItemHeight = 18;
            this.LabelEdit = true;
            this.Location = new System.Drawing.Point(0, 18);
            this.ShowRootLines = false;
            this.Size = new System.Drawing.Size(208, 272);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(OnKeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(OnMouseUp);
            this.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(OnAfterSelect);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(OnMouseMove);
        }
		#endregion

        /// <summary>
        /// When called from a worker thread while the handle is live, the call is re-posted to the
        /// UI thread. Otherwise BuildTree runs directly; with no handle it returns at once.
        /// </summary>
        private void OnSystemChanged()
        {
            if (IsHandleCreated == true && InvokeRequired == true && Disposing == false && IsDisposed == false)
            {
                BeginInvoke(new SystemChangedEventHandler(OnSystemChanged));
            }
            else
            {
                BuildTree();
            }
        }

        public TreeNode DropTarget
        {
            get { return m_dropTarget; }
            // The previous node gets the normal window colours back before the new one is
            // highlighted. Assigning null only clears the old highlight.
            set
            {
                if (m_dropTarget != value)
                {
                    if (m_dropTarget != null)
                    {
                        m_dropTarget.BackColor = SystemColors.Window;
                        m_dropTarget.ForeColor = SystemColors.WindowText;
                    }

                    m_dropTarget = value;

                    if (m_dropTarget != null)
                    {
                        m_dropTarget.BackColor = SystemColors.Highlight;
                        m_dropTarget.ForeColor = SystemColors.HighlightText;
                    }
                }
            }
        }

        public SystemItem SelectedItem
        {
            // Null when nothing is selected or the selected node is a header, a placeholder or a
            // variable.
            get
            {
                if (this.SelectedNode != null)
                {
                    return this.SelectedNode.Tag as SystemItem;
                }

                return null;
            }
        }
        /// <summary>
        /// Null unless the selected node was made for a Variable by OnBeforeExpand or
        /// OnVariableAdded.
        /// </summary>
        public Variable SelectedVariable
        {
            get
            {
                if (this.SelectedNode != null)
                {
                    return this.SelectedNode.Tag as Variable;
                }

                return null;
            }
        }

        /// <summary>
        /// Creates a node for an item, gives it a fresh image and registers it in m_items; the
        /// caller adds it to a parent. With the Variables filter, rooms get a Room Variables header
        /// holding a placeholder, and devices and agents get the placeholder directly.
        /// OnBeforeExpand later replaces the placeholder.
        /// </summary>
        private TreeNode MakeNode(SystemItem item)
        {
            TreeNode node = new TreeNode(item.Name);
            node.Tag = item;
            int imageIndex = m_imageList.Images.Add(item.SmallImage, Color.Transparent);
            node.ImageIndex = node.SelectedImageIndex = imageIndex;
            // Making a node twice for the same item overwrites the entry, so m_items always points
            // at the newest node.
            m_items[item] = node;

            if ((m_filter & ItemFilter.Variables) == ItemFilter.Variables)
            {
                if (item is Room)
                {
                    TreeNode varHeader = new TreeNode("Room Variables");
                    varHeader.Tag = null;
                    node.Nodes.Add(varHeader);

                    // Lazy load until needed
                    varHeader.Nodes.Add("getvariables");
                }
                else if (item is Device)
                {
                    // Lazy load until needed
                    node.Nodes.Add("getvariables");
                }
                else if (item is SystemAgent)
                {
                    // Lazy load until needed
                    node.Nodes.Add("getvariables");
                }
            }

            return node;
        }

        /// <summary>
        /// Throws away every node, image and map entry and rebuilds from SystemRoot. Handlers that
        /// run later rely on the m_items map this method leaves behind.
        /// </summary>
        public void BuildTree()
        {
            // Nothing to show without a root, and nodes cannot be built safely without a live
            // handle.
            if (C4System.Instance.SystemRoot == null || this.IsHandleCreated == false || this.Disposing || this.IsDisposed)
                return;

            PerformLayout();

            // Redrawing is suspended until EndUpdate at the end, so the tree is not repainted once
            // per node.
            BeginUpdate();
            Nodes.Clear();
            m_imageList.Images.Clear();
            m_items.Clear();

            Site site;
            TreeNode siteNode;
            Building building;
            TreeNode buildingNode;
            Floor floor;
            TreeNode floorNode;
            Room r;
            TreeNode roomNode;

            m_rootNode = MakeNode(C4System.Instance.SystemRoot);
            foreach (Site site_loopVariable in C4System.Instance.SystemRoot.Sites)
            {
                site = site_loopVariable;
                siteNode = m_rootNode;
                siteNode = MakeNode(site);
                m_rootNode.Nodes.Add(siteNode);

                foreach (Building building_loopVariable in site.Buildings)
                {
                    building = building_loopVariable;
                    buildingNode = siteNode;
                    buildingNode = MakeNode(building);
                    siteNode.Nodes.Add(buildingNode);

                    foreach (Floor floor_loopVariable in building.Floors)
                    {
                        floor = floor_loopVariable;
                        floorNode = buildingNode;
                        floorNode = MakeNode(floor);
                        buildingNode.Nodes.Add(floorNode);

                        // Rooms need the Rooms flag. Devices are listed only inside the room loop,
                        // so they need both the Rooms and the Devices flags.
                        if ((m_filter & ItemFilter.Rooms) == ItemFilter.Rooms)
                        {
                            foreach (Room room_loopVariable in floor.Rooms)
                            {
                                r = room_loopVariable;
                                // If the callback rejects the room, roomNode stays as floorNode.
                                // The room's devices are then still filtered and added, but
                                // directly under the floor node, and the Expand below applies to
                                // the floor.
                                roomNode = floorNode;

                                if (OnAddedCallback(r) == true)
                                {
                                    roomNode = MakeNode(r);
                                    floorNode.Nodes.Add(roomNode);
                                }

                                if ((m_filter & ItemFilter.Devices) == ItemFilter.Devices)
                                {
                                    foreach (Device d in r.Devices)
                                    {
                                        bool add = false;
                                        // A device is accepted when its ConfigDataFile equals any
                                        // entry in the list. A ProxyDevice is also accepted when
                                        // its protocol device matches. Example: with the list
                                        // {"a.c4i"}, a proxy whose own file is "b.c4i" but whose
                                        // protocol device uses "a.c4i" ends with add == true.
                                        if (m_typesFilter != null)
                                        {
                                            foreach (string type in m_typesFilter)
                                            {
                                                if (d.ConfigDataFile == type)
                                                    add = true;
                                            }

                                            if (d is ProxyDevice)
                                            {
                                                ProtocolDevice protdevice = ((ProxyDevice)d).ProtocolDevice;
                                                if (protdevice != null)
                                                {
                                                    foreach (string type in m_typesFilter)
                                                    {
                                                        if (((Device)protdevice).ConfigDataFile == type)
                                                            add = true;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                            add = true;

                                        // The callback is consulted only for devices that passed
                                        // the type filter.
                                        if (add == true && OnAddedCallback(d) == true)
                                        {
                                            TreeNode deviceNode = MakeNode(d);
                                            roomNode.Nodes.Add(deviceNode);
                                        }
                                    }
                                }

                                roomNode.Expand();
                            }
                        }
                        floorNode.Expand();
                    }
                    buildingNode.Expand();
                }
                siteNode.Expand();
            }
            m_rootNode.Expand();
            // The root is added to the control only after its whole subtree has been built.
            Nodes.Add(m_rootNode);

            // Only loaded agents that the callback accepts are shown, as top-level siblings of the
            // root node.
            if ((m_filter & ItemFilter.Agents) == ItemFilter.Agents)
            {
                // Add in agents
                foreach (SystemAgent agent in C4System.Instance.ItemManager.Agents)
                {
                    if (agent.Loaded == true && OnAddedCallback(agent) == true)
                    {
                        TreeNode agentNode = MakeNode(agent);
                        Nodes.Add(agentNode);
                    }
                }
            }

            if (this.IsHandleCreated == false || this.Disposing || this.IsDisposed)
                return;

            // Selecting the root raises AfterSelect, so SelectedItemChanged fires with SystemRoot
            // after each rebuild.
            SelectedNode = m_rootNode;

            if (SelectedNode != null)
                SelectedNode.EnsureVisible();

            this.EndUpdate();
        }

        /// <summary>
        /// Refreshes the text and image of an item's node. Items with no node are ignored.
        /// </summary>
        private void OnItemChanged(SystemItem item)
        {
            if (this.IsHandleCreated == true && this.InvokeRequired == true && Disposing == false && IsDisposed == false)
            {
                this.BeginInvoke(new ItemChangedEventHandler(OnItemChanged), new object[] { item });
            }
            else
            {
                TreeNode node = m_items[item] as TreeNode;
                if (node != null)
                {
                    // EndEdit(true) cancels any label edit in progress on this node, so the typed
                    // text cannot overwrite the new name.
                    if (node.IsEditing == true)
                        node.EndEdit(true);

                    node.Text = item.Name;

                    int imageIndex = m_imageList.Images.Add(item.SmallImage, Color.Transparent);
                    node.ImageIndex = node.SelectedImageIndex = imageIndex;
                }
            }
        }

        private void OnItemAdded(SystemItem item)
        {
            TreeNode node = null;
            // Invoke waits for the UI thread. In this branch node stays null, so the AutoEdit
            // block below does nothing, and editing starts only inside the re-posted call.
            if (this.IsHandleCreated == true && this.InvokeRequired == true && Disposing == false && IsDisposed == false)
            {
                this.Invoke(new ItemAddedEventHandler(OnItemAdded), new object[] { item });
            }
            else
            {
                // Agents become top-level nodes only with the Agents filter and only once loaded;
                // agents that fail either test are not shown.
                if (item is SystemAgent)
                {
                    if ((m_filter & ItemFilter.Agents) == ItemFilter.Agents)
                    {
                        SystemAgent agent = item as SystemAgent;
                        if (agent.Loaded)
                        {
                            // Add agents
                            node = MakeNode(item);
                            Nodes.Add(node);
                        }
                    }
                }
                else if (item is ProtocolDevice)
                {
                    // Nothing, here. Devices added to the device tree are ProxyDevices.
                }
                else if (item is ProxyDevice && ((m_typesFilter != null && Array.IndexOf(m_typesFilter, ((Device)item).ConfigDataFile) < 0
                    && (((ProxyDevice)item).ProtocolDevice == null || Array.IndexOf(m_typesFilter, ((Device)((ProxyDevice)item).ProtocolDevice).ConfigDataFile) < 0))
                    || OnAddedCallback(item) == false))
                {
                    // Nor a device that BuildTree leaves out: of none of the types, or rejected by the callback.
                }
                else if ((item is ProxyDevice && (m_filter & ItemFilter.Devices) == ItemFilter.Devices) || !(item is ProxyDevice))
                {
                    node = MakeNode(item);
                    TreeNode parentNode = m_items[item.Parent] as TreeNode;
                    parentNode.Nodes.Add(node);
                    parentNode.Expand();
                }
            }

            if (node != null && AutoEdit == true)
            {
                m_allowEdit = true;
                node.BeginEdit();
            }
        }

        /// <summary>
        /// Gate for label editing. F2, the Rename menu and AutoEdit set it, and every mouse press
        /// clears it, so clicking an already selected node does not start an edit.
        /// </summary>
        private bool m_allowEdit = false;

        /// <summary>
        /// Cancels every edit the code has not explicitly allowed; with LabelEdit on, the TreeView
        /// would otherwise start one when a selected node is clicked.
        /// </summary>
        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            e.CancelEdit = !m_allowEdit;
            base.OnBeforeLabelEdit (e);
        }

        /// <summary>
        /// Lets the owner veto individual items during BuildTree, and devices added later. With no
        /// callback, every item is accepted.
        /// </summary>
        protected virtual bool OnAddedCallback(SystemItem item) 
        {
            if (m_addItemCallback == null)
            {
                return true;
            }
            else
            {
                return m_addItemCallback(item);
            }
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            // Only a non-blank label is passed on, trimmed, to RenameItem. A null label (edit
            // cancelled or unchanged) or an all-whitespace one cancels the edit, and the node
            // keeps its old text.
            if (e.Label != null && e.Label.Trim().Length > 0)
            {
                SystemItem item = e.Node.Tag as SystemItem;
                if (item != null)
                    C4System.Instance.ItemManager.RenameItem(item, e.Label.Trim()); 
            }
            else
            {
                e.CancelEdit = true;
            }

            base.OnAfterLabelEdit(e);
        }

        /// <summary>
        /// Node.Remove takes the whole subtree with it. Only the removed item's own m_items entry
        /// is deleted.
        /// </summary>
        private void OnItemRemoved(SystemItem item)
        {
            if (this.IsHandleCreated == true && this.InvokeRequired == true && Disposing == false && IsDisposed == false)
            {
                this.BeginInvoke(new ItemRemovedEventHandler(OnItemRemoved), new object[] { item });
            }
            else
            {
                TreeNode node = m_items[item] as TreeNode;
                if (node != null)
                {
                    node.Remove();
                    m_items.Remove(item);
                }
            }
        }

        /// <summary>
        /// By the time this runs, item.Parent is already the new parent. The node is moved under
        /// it, before the node of 'before' if one was given, otherwise at the end. Nothing happens
        /// if the item or its new parent has no node.
        /// </summary>
        private void OnItemMoved(SystemItem item, SystemItem oldParent, SystemItem before)
        {
            if (this.IsHandleCreated == true && this.InvokeRequired == true && Disposing == false && IsDisposed == false)
            {
                this.BeginInvoke(new ItemMovedEventHandler(OnItemMoved), new object[] { item, oldParent, before });
            }
            else
            {
                TreeNode nodeRemove = m_items[item] as TreeNode;
                TreeNode nodeInsert = m_items[item.Parent] as TreeNode;
                TreeNode nodeBefore = null;
                if (before != null)
                {
                    nodeBefore = m_items[before] as TreeNode;
                }

                if (nodeRemove != null && nodeInsert != null)
                {
                    // The node is removed before nodeBefore.Index is read, so the index reflects
                    // the list without it. Example: with children A, B, C, moving A before C
                    // removes A, C is then at index 1, and inserting at 1 gives B, A, C.
                    nodeRemove.Remove();
                    if (nodeBefore != null)
                        nodeInsert.Nodes.Insert(nodeBefore.Index, nodeRemove);
                    else
                        nodeInsert.Nodes.Add(nodeRemove);

                    nodeInsert.Expand();
                }
                
            }
        }

        /// <summary>
        /// Adds a node for a new variable under its owner's variable parent, found through
        /// DeviceID.
        /// </summary>
        private void OnVariableAdded(Variable variable)
        {
            if (this.IsHandleCreated == true && this.InvokeRequired == true && Disposing == false && IsDisposed == false)
            {
                this.BeginInvoke(new VariableAddedEventHandler(OnVariableAdded), new object[] { variable });
            }
            else
            {
                SystemItem item = C4System.Instance.ItemManager.ItemFromID(variable.DeviceID);
                if (item != null)
                {
                    TreeNode node = VariableParentNode(item);
                    if (node != null)
                    {
                        bool add = true;
                        // While the placeholder is still present the variables have not been
                        // loaded; expanding will fetch all of them, including this one, so adding
                        // it now would show it twice.
                        if (node.FirstNode != null && node.FirstNode.Text == "getvariables")
                            add = false;

                        if (add == true)
                        {
                            TreeNode varnode = new TreeNode(variable.Name);
                            varnode.Tag = variable;
                            node.Nodes.Add(varnode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the node that holds the item's variables: the Room Variables header for rooms,
        /// otherwise the item's own node.
        /// </summary>
        private TreeNode VariableParentNode(SystemItem item)
        {
            // Null when the item has no node. A room without its header (Variables filter off)
            // falls back to the room's own node.
            TreeNode node = m_items[item] as TreeNode;
            if (node != null && item is Room)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Tag == null && child.Text == "Room Variables")
                        return child;
                }
            }
            return node;
        }

        /// <summary>
        /// Removes the first child of the owner's variable parent whose Variable has this ID.
        /// Headers and placeholders are skipped because their Tag is not a Variable.
        /// </summary>
        private void OnVariableRemoved(int deviceID, int variableID)
        {
            if (this.IsHandleCreated == true && this.InvokeRequired == true && Disposing == false && IsDisposed == false)
            {
                this.BeginInvoke(new VariableRemovedEventHandler(OnVariableRemoved), new object[] { deviceID, variableID });
            }
            else
            {
                SystemItem item = C4System.Instance.ItemManager.ItemFromID(deviceID);
                if (item != null)
                {
                    TreeNode node = VariableParentNode(item);
                    if (node != null)
                    {
                        foreach (TreeNode varnode in node.Nodes)
                        {
                            Variable variable = varnode.Tag as Variable;
                            if (variable != null)
                            {
                                if (variable.VariableID == variableID)
                                {
                                    varnode.Remove();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames the first child of the owner's variable parent whose Variable has this ID; other
        /// children are left alone.
        /// </summary>
        private void OnVariableRenamed(int deviceID, int variableID, string name)
        {
            if (this.IsHandleCreated == true && this.InvokeRequired == true && Disposing == false && IsDisposed == false)
            {
                this.BeginInvoke(new VariableRenamedEventHandler(OnVariableRenamed), new object[] { deviceID, variableID, name });
            }
            else
            {
                SystemItem item = C4System.Instance.ItemManager.ItemFromID(deviceID);
                if (item != null)
                {
                    TreeNode node = VariableParentNode(item);
                    if (node != null)
                    {
                        foreach (TreeNode varnode in node.Nodes)
                        {
                            Variable variable = varnode.Tag as Variable;
                            if (variable != null)
                            {
                                if (variable.VariableID == variableID)
                                {
                                    varnode.Text = name;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, wording the prompt differently for devices (no sub-items) and
        /// other items. The root is refused only after the user says Yes. This method never changes
        /// the tree itself.
        /// </summary>
        private void DeleteItem(SystemItem item)
        {
            if (ReadOnly == false)
            {
                string message = string.Format("Are you sure you want to delete the item '{0}'{1}", item.Name,
                        item is Device ? "?" : " and any of its sub-items?");
                if (DialogResult.Yes == MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    if (item is SystemRoot)
                    {
                        MessageBox.Show(this, "The project item cannot be deleted.", 
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        C4System.Instance.ItemManager.RemoveItem(item);
                }
            }
        }

        /// <summary>
        /// Every key in this handler is ignored while the tree is read-only.
        /// </summary>
        private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (ReadOnly == true)
                return;

            switch (e.KeyCode)
            {
                // Delete acts only on nodes holding a SystemItem, never on variables or headers.
                case Keys.Delete:
                    if (this.SelectedNode != null)
                    {
                        SystemItem item = this.SelectedNode.Tag as SystemItem;
                        if (item != null)
                            DeleteItem(item);
                    }
                    break;

                // F2 sets m_allowEdit first, because OnBeforeLabelEdit cancels every edit that is
                // not allowed.
                case Keys.F2:
                    if (this.SelectedNode != null)
                    {
                        SystemItem item = this.SelectedNode.Tag as SystemItem;
                        if (item != null)
                        {
                            m_allowEdit = true;
                            SelectedNode.BeginEdit();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Raises exactly one event per selection: the item event, the variable event, or the item
        /// event with null for headers and placeholders.
        /// </summary>
        private void OnAfterSelect(object sender,  System.Windows.Forms.TreeViewEventArgs e) 
        {
            if (InvokeRequired == true)
            {
                this.BeginInvoke( new TreeViewEventHandler(OnAfterSelect), new object[] { sender, e } );
            }
            else
            {
                if (this.SelectedItem != null) 
                {
                    if (m_selectedItemChangedEvent != null)
                        m_selectedItemChangedEvent(this.SelectedItem);
                }
                else if (this.SelectedVariable != null)
                {
                    if (m_selectedVariableChangedEvent != null)
                        m_selectedVariableChangedEvent(this.SelectedVariable);
                }
                else
                {
                    if (m_selectedItemChangedEvent != null)
                        m_selectedItemChangedEvent(null);
                }
            }
        }

        /// <summary>
        /// Lets ShowControlControl be posted through BeginInvoke.
        /// </summary>
        private delegate void ShowControlControlInvoker(Device device);

        /// <summary>
        /// Shows a device's control panel in a modal tool window sized to the panel, adding 12
        /// pixels to the height, and disposes the window when it closes. Nothing opens if neither
        /// the protocol device nor the device has a panel.
        /// </summary>
        private void ShowControlControl(Device device)
        {
            if (device != null)
            {
                // A protocol driver's own panel (the outlet module's relays and LED) comes before its proxy's.
                ProxyDevice proxy = device as ProxyDevice;
                Control control = proxy != null && proxy.ProtocolDevice != null ? proxy.ProtocolDevice.ControlsControl : null;
                if (control == null)
                    control = device.ControlsControl;
                if (control != null)
                {
                    Form form = new Form();
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    form.MaximizeBox = false;
                    form.MinimizeBox = false;
                    form.ShowInTaskbar = false;
                    form.Width = control.Width;
                    form.Height = control.Height + 12;
                    form.Text = device.Name;

                    control.Dock = DockStyle.Fill;
                    form.Controls.Add(control);

                    form.ShowDialog(this);
                    form.Dispose();
                }
            }
        }

		/// <summary>
		/// Enter opens the selected ProxyDevice's panel. The call is posted so the key event
		/// finishes first. Enter is marked handled even when nothing opens, and the base handler
		/// never sees it.
		/// </summary>
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e) 
		{
            if (e.KeyChar == '\r') // Enter key
            {

                if (this.SelectedNode != null)
                {
                    ProxyDevice device = this.SelectedItem as ProxyDevice;
                    if (device != null)
                    {
                        ShowControlControlInvoker invoker = new ShowControlControlInvoker(ShowControlControl);
                        BeginInvoke(invoker, new object[] { device });
                    }
                }
                e.Handled = true;
            }
			else
			{
				base.OnKeyPress (e);
			}
		}

        /// <summary>
        /// Set by a double-click on a ProxyDevice node so that the expand or collapse the TreeView
        /// performs on a double-click is cancelled. OnBeforeExpand and OnBeforeCollapse clear it
        /// after one use.
        /// </summary>
        private bool m_cancelExpandCollapse = false;

        /// <summary>
        /// Both flags are reset on every press, so a stale double-click or edit permission never
        /// carries over to a later click.
        /// </summary>
        private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_cancelExpandCollapse = false;
            m_allowEdit = false;

            if (e.Button == MouseButtons.Left)
            {
                if (e.Clicks == 2)
                {
                    TreeNode node = GetNodeAt(e.X, e.Y);
                    if (node != null)
                    {
                        // The device is the node under the mouse; its window opens when the button
                        // is released. A modal window opened while the button is down keeps that
                        // release from the tree, which then takes its next single click for a
                        // second double-click on the node still selected.
                        m_doubleClickedDevice = node.Tag as ProxyDevice;
                        m_cancelExpandCollapse = m_doubleClickedDevice != null;
                    }
                }
            }
        }

        /// <summary>
        /// The device double-clicked in OnMouseDown. OnMouseUp consumes it and clears it again.
        /// </summary>
        private ProxyDevice m_doubleClickedDevice;

        private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_doubleClickedDevice != null)
            {
                // The panel is posted rather than shown directly, so this MouseUp handler returns
                // before the modal window opens.
                BeginInvoke(new ShowControlControlInvoker(ShowControlControl), new object[] { m_doubleClickedDevice });
                m_doubleClickedDevice = null;
            }
            // The menu appears only for device and location nodes. The node is selected first
            // because every menu handler works on SelectedNode.
            if (e.Button == MouseButtons.Right && m_contextMenu != null)
            {
                Point point = new Point(e.X, e.Y);
                TreeNode node = GetNodeAt(point);
                if (node != null)
                {
                    // Filter here
                    if (node.Tag is Device || node.Tag is LocationItem)
                    {
                        this.SelectedNode = node;

                        // Driver edit and export need config data that can be edited, taken from
                        // the protocol device when the proxy has one. Non-proxy devices and
                        // locations never qualify. Collapse Rooms stays enabled in all cases.
                        bool canEditDriver = false;
                        if (SelectedNode.Tag is ProxyDevice)
                        {
                            ProxyDevice device = SelectedNode.Tag as ProxyDevice;
                            if (device.ProtocolDevice != null)
                                canEditDriver = device.ProtocolDevice.CanEditConfigData;
                            else
                                canEditDriver = device.CanEditConfigData;
                        }

                        m_editDriverMenu.Enabled = canEditDriver && ReadOnly == false;
                        m_exportDriverMenu.Enabled = canEditDriver && ReadOnly == false;
                        m_updateDriverMenu.Enabled = ReadOnly == false;
                        m_renameMenu.Enabled = ReadOnly == false;
                        m_deleteMenu.Enabled = ReadOnly == false;

                        m_contextMenu.Show(this, point);
                    }
                }
            }
        }

        /// <summary>
        /// The checks are repeated here because the handlers act on whatever node is selected when
        /// the menu item is clicked.
        /// </summary>
        private void OnClickRename(object sender, System.EventArgs e)
        {
            if (SelectedNode != null && ReadOnly == false && SelectedNode.Tag is SystemItem)
            {
                m_allowEdit = true;
                SelectedNode.BeginEdit();
            }
        }

        private void OnClickDelete(object sender, System.EventArgs e)
        {
            if (SelectedNode != null && ReadOnly == false && SelectedNode.Tag is SystemItem)
            {
                DeleteItem((SystemItem)SelectedNode.Tag);
            }
        }

        /// <summary>
        /// Edits the protocol device's config data when the proxy has a protocol device, otherwise
        /// the proxy's own.
        /// </summary>
        private void OnClickEditDriver(object sender, System.EventArgs e)
        {
            if (SelectedNode != null && ReadOnly == false && SelectedNode.Tag is ProxyDevice)
            {
                ProxyDevice device = SelectedNode.Tag as ProxyDevice;
                if (device.ProtocolDevice != null)
                {
                    device.ProtocolDevice.EditConfigData();
                }
                else
                {
                    device.EditConfigData();
                }
            }
        }

        /// <summary>
        /// Exports the config data of the protocol device, or of the proxy when it has none. The
        /// dialog starts with that device's manufacturer and model, and is disposed whether or not
        /// the export runs.
        /// </summary>
        private void OnClickExportDriver(object sender, System.EventArgs e)
        {
            if (SelectedNode != null && ReadOnly == false && SelectedNode.Tag is ProxyDevice)
            {
                ProxyDevice device = SelectedNode.Tag as ProxyDevice;
                Device protocolDevice = null;
                if (device.ProtocolDevice != null)
                {
                    protocolDevice = (Device)device.ProtocolDevice;
                }
                else
                {
                    protocolDevice = (Device)device;
                }

                ExportDriverForm exportDriverForm = new ExportDriverForm();
                exportDriverForm.Manufacturer = protocolDevice.Manufacturer;
                exportDriverForm.Model = protocolDevice.Model;
                if (exportDriverForm.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    protocolDevice.ExportConfigData(exportDriverForm.Manufacturer, exportDriverForm.Model, exportDriverForm.Creator);
                    Cursor.Current = Cursors.Default;
                }
                exportDriverForm.Dispose();
            }
        }

        /// <summary>
        /// The tooltip changes only when the pointer reaches a different node. Device nodes show
        /// "Manufacturer Model", taken from the protocol device when the proxy has one; every other
        /// node, or empty space, clears the tooltip.
        /// </summary>
        private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeNode node = GetNodeAt(e.X, e.Y);
            if (m_lastHoverNode != node)
            {
                m_lastHoverNode = node;
                if (node != null)
                {
                    Device device = node.Tag as Device;
                    if (device != null)
                    {
                        string text = "";
                        if (device is ProxyDevice)
                        {
                            ProtocolDevice protocolDevice = ((ProxyDevice)device).ProtocolDevice;
                            if (protocolDevice != null)
                            {
                                text = string.Format("{0} {1}", 
                                    ((Device)protocolDevice).Manufacturer, 
                                    ((Device)protocolDevice).Model);
                            }
                            else
                            {
                                text = string.Format("{0} {1}", 
                                    device.Manufacturer, 
                                    device.Model);
                            }
                        }
                        else
                        {
                            text = string.Format("{0} {1}", 
                                device.Manufacturer, 
                                device.Model);
                        }
                        m_tooltip.SetToolTip(this, text);
                    }
                    else
                    {
                        m_tooltip.SetToolTip(this, "");
                    }
                }
                else
                {
                    m_tooltip.SetToolTip(this, "");
                }
            }
        }

        /// <summary>
        /// Blocks only the first collapse after a device double-click; the flag is cleared whether
        /// or not it fired.
        /// </summary>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e) 
        {
            if (m_cancelExpandCollapse == true)
                e.Cancel = true;
            else
                base.OnBeforeCollapse (e);

            m_cancelExpandCollapse = false;
        }

        /// <summary>
        /// A node whose only child is the placeholder gets its variables now. The placeholder is
        /// removed first, so later expansions skip this block. For a Room Variables header, the
        /// variables belong to the room on the parent node.
        /// </summary>
        protected override void OnBeforeExpand (TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count == 1)
            {
                TreeNode dummy = e.Node.Nodes[0];
                if (dummy.Text == "getvariables")
                {
                    // Get children
                    Cursor.Current = Cursors.WaitCursor;
                    dummy.Remove();
                    SystemItem item = null;
                    if (e.Node.Text == "Room Variables")
                        item = e.Node.Parent.Tag as SystemItem;
                    else
                        item = e.Node.Tag as SystemItem;

                    if (item != null)
                    {
                        ArrayList variables = C4System.Instance.VariableManager.GetVariablesByDevice(item);
                        foreach (Variable variable in variables)
                        {
                            TreeNode varnode = new TreeNode(variable.Name);
                            varnode.Tag = variable;
                            e.Node.Nodes.Add(varnode);
                        }
                    }
                    Cursor.Current = Cursors.Default;
                }
            }	

            // The variables are loaded before this check, so they are added even when a device
            // double-click cancels the expansion.
            if (m_cancelExpandCollapse == true)
                e.Cancel = true;
            else
                base.OnBeforeExpand(e);

            m_cancelExpandCollapse = false;
        }

        /// <summary>
        /// Walks down from m_rootNode only, so top-level agent nodes are left as they are.
        /// Redrawing is suspended during the walk, and the selected node is scrolled back into view
        /// afterwards.
        /// </summary>
        private void OnClickCollapseRooms(object sender, System.EventArgs e) 
        {
            if (m_rootNode != null) 
            {
                BeginUpdate(); 
                CollapseRoomsUnderNode(m_rootNode);
                if (SelectedNode != null) 
                {
                    SelectedNode.EnsureVisible();
                }
                EndUpdate(); 
            }
        }

        /// <summary>
        /// Installs a .c4i driver file. A normal update is tried first; when it returns false the
        /// user is asked to overwrite, with No as the default button, and a Yes repeats the update
        /// with the force flag. Only IOException is caught and reported; other exceptions reach the
        /// caller.
        /// </summary>
        private void OnClickUpdateDriver(object sender, System.EventArgs e)
        {
			OpenFileDialog openFile = new OpenFileDialog();
			openFile.Title = "Select c4i file to add...";
			openFile.Filter = openFile.Filter = "c4i file(*.c4i)|*.c4i";
			openFile.CheckFileExists = true;
			openFile.CheckPathExists = true;
			if (openFile.ShowDialog(this) == DialogResult.OK)
            {
				string filename = openFile.FileName;
				try
				{
					// Copy if newer
					bool ret = C4System.Instance.ConfigDataManager.UpdateConfigInfo(filename, false);
					if (!ret)
					{
						// Ask to overwrite
						DialogResult result = MessageBox.Show(this, "This file is older than the current installed driver.\n\n" + 
							"Are you sure you want to overwrite the existing driver?",
							"Overwrite existing driver?",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button2);
						if (result == DialogResult.Yes)
						{
							// Force copy
							C4System.Instance.ConfigDataManager.UpdateConfigInfo(filename, true);
						}
					}
				}
				catch (System.IO.IOException ex)
				{
					MessageBox.Show(this, "Unable to copy new driver. Error was:\n" + ex.Message,
						"Error writing driver.",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
            }
        }

        /// <summary>
        /// Expands every node that is not a room and collapses each room it reaches. The recursion
        /// stops at rooms, so nodes below a room keep their own expanded state.
        /// </summary>
        private void CollapseRoomsUnderNode(TreeNode node)
        {
            if (node == null) 
                return;

            Room room = node.Tag as Room;

            if (room != null) 
            {
                node.Collapse();

            }
            else
            {
                node.Expand();
                foreach (TreeNode tn in node.Nodes) 
                {
                    CollapseRoomsUnderNode(tn);
                }
            }
        }
    }

    /// <summary>
    /// Return false to leave an item out of the tree; OnAddedCallback calls this when one is
    /// supplied.
    /// </summary>
    public delegate bool AddItemCallback(SystemItem item);
}
