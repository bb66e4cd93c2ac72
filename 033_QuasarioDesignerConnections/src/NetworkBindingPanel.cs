/*
 * Pairs the project's IP network bindings, listed on the left, with the devices that network
 * discovery has found, shown as a tree on the right. On load the control subscribes to C4System
 * events and fills both views later through BeginInvoke. Each event handler first moves itself
 * onto the UI thread, then either rebuilds a view or patches a single row or node. Dragging a
 * discovered device onto a list row of a matching type creates a binding through BindingManager,
 * and Disconnect removes one; either way the visible change arrives back through
 * NetworkBindingChanged. SelectedBinding is the shared state behind the buttons, the drag checks,
 * identify and row navigation, and Dispose detaches the same handlers that OnLoad attached.
 */
#region Using directives

using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using Quasario;
using Quasario.Client;
using Quasario.Designer.Controls;
using ItemChangedEventHandler = Quasario.Client.ItemChangedEventHandler;

#endregion

namespace Quasario.Designer.Connections
{
	public class NetworkBindingPanel : UserControl
	{
		/// <summary>
		/// Indexes into each row's SubItems, in the same order as the strings built in
		/// BuildDeviceList and the column headers added in InitializeComponent.
		/// </summary>
		private enum Columns
		{
			COL_DEVICE,
			COL_ROOM,
			COL_TYPE,
			COL_ADDRESS_TYPE,
			COL_ADDRESS,
		}

		private System.Windows.Forms.Panel m_devicePanel;
		private System.Windows.Forms.Splitter m_splitter;
		private System.Windows.Forms.Panel m_networkPanel;
		private Quasario.Designer.Controls.GradientPanel m_networkHeader;
		private Quasario.Designer.Controls.GradientPanel m_deviceHeader;
		private System.Windows.Forms.TreeView m_networkTree;
		private Quasario.Designer.Controls.GradientPanel m_deviceSubHeader;
		private System.Windows.Forms.ListView m_deviceList;
		private System.Windows.Forms.Button m_identifyButton;
		private System.Windows.Forms.Button m_disconnectButton;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		/// <summary>
		/// Backing field for SelectedBinding; set it through the property so the Disconnect button
		/// state stays in step.
		/// </summary>
		private NetworkBinding m_selectedBinding;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ContextMenu m_contextMenu;
		private System.Windows.Forms.MenuItem m_identifyItem;
		private System.Windows.Forms.MenuItem m_disconnectItem;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ContextMenu m_treeContextMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Top-level group for device types that do not start with "c4". It stays the last
		/// top-level node because new "c4" groups are inserted at its index.
		/// </summary>
		private System.Windows.Forms.TreeNode m_otherNode;
		private System.Windows.Forms.Button m_disconnectAllButton;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Maps a discovered device's full address to its tree node, so a removal event that
		/// carries only the address can find the node. A repeated address overwrites the earlier
		/// entry.
		/// </summary>
		private Hashtable m_treeItems = new Hashtable();
		/// <summary>
		/// -1 means no column is sorted yet, so the first click on any column sorts it ascending.
		/// </summary>
		private int m_sortColumn = -1;
		
		public NetworkBindingPanel( )
		{
			InitializeComponent( );
            // The image list is created here rather than in the designer; BuildDeviceList clears
            // and refills it on every rebuild.
            m_deviceList.SmallImageList = new ImageList( );
            m_deviceList.SmallImageList.ImageSize = new Size( 16, 16 );
			// Assigns through the property so the setter disables the Disconnect button before
			// anything is selected.
			SelectedBinding = null;
		}

		#region Component Designer generated code
		/// <summary>
		/// Both border panels share OnPaintBorder, and the list's context menu reuses the button
		/// handlers for Identify and Disconnect.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_devicePanel = new System.Windows.Forms.Panel();
			this.m_deviceList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.m_deviceSubHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_disconnectButton = new System.Windows.Forms.Button();
			this.m_identifyButton = new System.Windows.Forms.Button();
			this.m_deviceHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_networkPanel = new System.Windows.Forms.Panel();
			this.m_networkTree = new System.Windows.Forms.TreeView();
			this.m_treeContextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.m_networkHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.m_identifyItem = new System.Windows.Forms.MenuItem();
			this.m_disconnectItem = new System.Windows.Forms.MenuItem();
			this.m_disconnectAllButton = new System.Windows.Forms.Button();
			this.m_devicePanel.SuspendLayout();
			this.m_deviceSubHeader.SuspendLayout();
			this.m_networkPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_devicePanel
			// 
			this.m_devicePanel.Controls.Add(this.m_deviceList);
			this.m_devicePanel.Controls.Add(this.m_deviceSubHeader);
			this.m_devicePanel.Controls.Add(this.m_deviceHeader);
			this.m_devicePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_devicePanel.Location = new System.Drawing.Point(0, 0);
			this.m_devicePanel.Name = "m_devicePanel";
			this.m_devicePanel.Padding = new System.Windows.Forms.Padding(1);
			this.m_devicePanel.Size = new System.Drawing.Size(460, 488);
			this.m_devicePanel.TabIndex = 0;
			this.m_devicePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintBorder);
			// 
			// m_deviceList
			// 
			this.m_deviceList.AllowDrop = true;
			this.m_deviceList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_deviceList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader4,
				this.columnHeader2,
				this.columnHeader5,
				this.columnHeader3});
			this.m_deviceList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_deviceList.FullRowSelect = true;
			this.m_deviceList.HideSelection = false;
			this.m_deviceList.Location = new System.Drawing.Point(1, 47);
			this.m_deviceList.MultiSelect = false;
			this.m_deviceList.Name = "m_deviceList";
			this.m_deviceList.Size = new System.Drawing.Size(458, 440);
			this.m_deviceList.TabIndex = 2;
			this.m_deviceList.UseCompatibleStateImageBehavior = false;
			this.m_deviceList.View = System.Windows.Forms.View.Details;
			this.m_deviceList.SelectedIndexChanged += new System.EventHandler(this.OnDeviceListSelectedIndexChanged);
			this.m_deviceList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpList);
			this.m_deviceList.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDropList);
			this.m_deviceList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
			this.m_deviceList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDownList);
			this.m_deviceList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownList);
			this.m_deviceList.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOverList);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Device";
			this.columnHeader1.Width = 135;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Room";
			this.columnHeader4.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Type";
			this.columnHeader2.Width = 118;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Address Type";
			this.columnHeader5.Width = 82;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Address";
			this.columnHeader3.Width = 232;
			// 
			// m_deviceSubHeader
			// 
			this.m_deviceSubHeader.Controls.Add(this.m_disconnectAllButton);
			this.m_deviceSubHeader.Controls.Add(this.m_disconnectButton);
			this.m_deviceSubHeader.Controls.Add(this.m_identifyButton);
			this.m_deviceSubHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_deviceSubHeader.HasBottomBorder = true;
			this.m_deviceSubHeader.HasTopBorder = false;
			this.m_deviceSubHeader.Location = new System.Drawing.Point(1, 24);
			this.m_deviceSubHeader.Name = "m_deviceSubHeader";
			this.m_deviceSubHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.SubHeader;
			this.m_deviceSubHeader.Size = new System.Drawing.Size(458, 23);
			this.m_deviceSubHeader.TabIndex = 1;
			// 
			// m_disconnectButton
			// 
			this.m_disconnectButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_disconnectButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_disconnectButton.Location = new System.Drawing.Point(80, 2);
			this.m_disconnectButton.Name = "m_disconnectButton";
			this.m_disconnectButton.Size = new System.Drawing.Size(75, 19);
			this.m_disconnectButton.TabIndex = 3;
			this.m_disconnectButton.Text = "Disconnect";
			this.m_disconnectButton.UseVisualStyleBackColor = false;
			this.m_disconnectButton.Click += new System.EventHandler(this.OnClickDisconnect);
			// 
			// m_identifyButton
			// 
			this.m_identifyButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_identifyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_identifyButton.Location = new System.Drawing.Point(0, 2);
			this.m_identifyButton.Name = "m_identifyButton";
			this.m_identifyButton.Size = new System.Drawing.Size(75, 19);
			this.m_identifyButton.TabIndex = 2;
			this.m_identifyButton.Text = "Identify";
			this.m_identifyButton.UseVisualStyleBackColor = false;
			this.m_identifyButton.Click += new System.EventHandler(this.OnClickIdentify);
			// 
			// m_deviceHeader
			// 
			this.m_deviceHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_deviceHeader.HasBottomBorder = true;
			this.m_deviceHeader.HasTopBorder = false;
			this.m_deviceHeader.Location = new System.Drawing.Point(1, 1);
			this.m_deviceHeader.Name = "m_deviceHeader";
			this.m_deviceHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
			this.m_deviceHeader.Size = new System.Drawing.Size(458, 23);
			this.m_deviceHeader.TabIndex = 0;
			this.m_deviceHeader.Text = "IP Network Connections";
			// 
			// m_splitter
			// 
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_splitter.Location = new System.Drawing.Point(460, 0);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(4, 488);
			this.m_splitter.TabIndex = 1;
			this.m_splitter.TabStop = false;
			// 
			// m_networkPanel
			// 
			this.m_networkPanel.Controls.Add(this.m_networkTree);
			this.m_networkPanel.Controls.Add(this.m_networkHeader);
			this.m_networkPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_networkPanel.Location = new System.Drawing.Point(464, 0);
			this.m_networkPanel.Name = "m_networkPanel";
			this.m_networkPanel.Padding = new System.Windows.Forms.Padding(1);
			this.m_networkPanel.Size = new System.Drawing.Size(240, 488);
			this.m_networkPanel.TabIndex = 2;
			this.m_networkPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintBorder);
			// 
			// m_networkTree
			// 
			this.m_networkTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_networkTree.ContextMenu = this.m_treeContextMenu;
			this.m_networkTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_networkTree.Location = new System.Drawing.Point(1, 24);
			this.m_networkTree.Name = "m_networkTree";
			this.m_networkTree.Size = new System.Drawing.Size(238, 463);
			this.m_networkTree.TabIndex = 1;
			this.m_networkTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDragTree);
			// 
			// m_treeContextMenu
			// 
			this.m_treeContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItem1,
				this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "&Expand All";
			this.menuItem1.Click += new System.EventHandler(this.OnClickExpandAll);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "&Collapse All";
			this.menuItem2.Click += new System.EventHandler(this.OnClickCollapseAll);
			// 
			// m_networkHeader
			// 
			this.m_networkHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_networkHeader.HasBottomBorder = true;
			this.m_networkHeader.HasTopBorder = false;
			this.m_networkHeader.Location = new System.Drawing.Point(1, 1);
			this.m_networkHeader.Name = "m_networkHeader";
			this.m_networkHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
			this.m_networkHeader.Size = new System.Drawing.Size(238, 23);
			this.m_networkHeader.TabIndex = 0;
			this.m_networkHeader.Text = "Available Devices";
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.m_identifyItem,
				this.m_disconnectItem});
			// 
			// m_identifyItem
			// 
			this.m_identifyItem.Index = 0;
			this.m_identifyItem.Text = "&Identify";
			this.m_identifyItem.Click += new System.EventHandler(this.OnClickIdentify);
			// 
			// m_disconnectItem
			// 
			this.m_disconnectItem.Index = 1;
			this.m_disconnectItem.Text = "&Disconnect";
			this.m_disconnectItem.Click += new System.EventHandler(this.OnClickDisconnect);
			// 
			// m_disconnectAllButton
			// 
			this.m_disconnectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_disconnectAllButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_disconnectAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_disconnectAllButton.Location = new System.Drawing.Point(364, 2);
			this.m_disconnectAllButton.Name = "m_disconnectAllButton";
			this.m_disconnectAllButton.Size = new System.Drawing.Size(89, 19);
			this.m_disconnectAllButton.TabIndex = 4;
			this.m_disconnectAllButton.Text = "Disconnect All";
			this.m_disconnectAllButton.UseVisualStyleBackColor = false;
			this.m_disconnectAllButton.Click += new System.EventHandler(this.OnClickDisconnectAll);
			// 
			// NetworkBindingPanel
			// 
			this.Controls.Add(this.m_devicePanel);
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_networkPanel);
			this.Name = "NetworkBindingPanel";
			this.Size = new System.Drawing.Size(704, 488);
			this.Load += new System.EventHandler(this.OnLoad);
			this.m_devicePanel.ResumeLayout(false);
			this.m_deviceSubHeader.ResumeLayout(false);
			this.m_networkPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		#region Event Handlers
		private void OnLoad( object sender, EventArgs e )
		{
			C4System.Instance.DiscoveredDeviceAdded +=new DiscoveredDeviceAddedEventHandler( OnDiscoveredDeviceAdded );
			C4System.Instance.DiscoveredDeviceRemoved +=new DiscoveredDeviceRemovedEventHandler( OnDiscoveredDeviceRemoved );
			C4System.Instance.NetworkBindingChanged += new NetworkBindingChangedEventHandler( OnNetworkBindingChanged );
			C4System.Instance.SystemChanged += new SystemChangedEventHandler( OnSystemChanged );
			C4System.Instance.ItemAdded += new ItemAddedEventHandler( OnItemAdded );
			C4System.Instance.ItemRemoved += new ItemRemovedEventHandler( OnItemRemoved );
			C4System.Instance.ItemChanged += new ItemChangedEventHandler( OnItemChanged );
            C4System.Instance.ItemMoved += new ItemMovedEventHandler(OnItemMoved);

            // Population is posted to the message queue, so it runs after Load returns and the
            // empty panel can paint first.
            BeginInvoke(new MethodInvoker(PopulateLists));
		}

        private void PopulateLists()
        {
            // Paints any pending invalidations now, before the rebuild blocks the UI thread.
            this.Update();
            Cursor.Current = Cursors.WaitCursor;
            BuildNetworkTree();
            BuildDeviceList();
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Removing a new delegate instance detaches the matching one added in OnLoad, because
        /// delegates compare by target and method. Without this, the C4System singleton would keep
        /// this disposed panel referenced and keep calling its handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                C4System.Instance.DiscoveredDeviceAdded -= new DiscoveredDeviceAddedEventHandler(OnDiscoveredDeviceAdded);
                C4System.Instance.DiscoveredDeviceRemoved -= new DiscoveredDeviceRemovedEventHandler(OnDiscoveredDeviceRemoved);
                C4System.Instance.NetworkBindingChanged -= new NetworkBindingChangedEventHandler(OnNetworkBindingChanged);
                C4System.Instance.SystemChanged -= new SystemChangedEventHandler(OnSystemChanged);
                C4System.Instance.ItemAdded -= new ItemAddedEventHandler(OnItemAdded);
                C4System.Instance.ItemRemoved -= new ItemRemovedEventHandler(OnItemRemoved);
                C4System.Instance.ItemChanged -= new ItemChangedEventHandler(OnItemChanged);
                C4System.Instance.ItemMoved -= new ItemMovedEventHandler(OnItemMoved);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Draws a one-pixel solid border in the scheme colour around a panel; the panels'
		/// Padding(1) keeps their child controls inside that border.
		/// </summary>
		void OnPaintBorder( object sender, PaintEventArgs e )
		{
			Panel panel = sender as Panel;
			if ( panel != null)
			{
				Color c = Scheme.BorderColor;
				ControlPaint.DrawBorder( e.Graphics, panel.ClientRectangle, c, 1, ButtonBorderStyle.Solid, c, 1, ButtonBorderStyle.Solid, c, 1, ButtonBorderStyle.Solid, c, 1, ButtonBorderStyle.Solid );
			}
		}
		#endregion

        internal NetworkBinding SelectedBinding
        {
            get { return m_selectedBinding; }
            // Enables Disconnect only for a binding with a non-empty address; null, a null address
            // or "" all leave it disabled. The setter does not change which list row is selected.
            set
            {
                m_selectedBinding = value;
                m_disconnectButton.Enabled = false;
                if ( m_selectedBinding != null && m_selectedBinding.Address != null )
                {
                	if (m_selectedBinding.Address == "")
                	{
                		return;
                	}
                	m_disconnectButton.Enabled = true;
                }
            }
        }
		#region BuildDeviceList members
		/// <summary>
		/// Reloads every IP binding into the list. A call from another thread reposts itself to the
		/// UI thread and returns.
		/// </summary>
		private void BuildDeviceList()
		{
			if (InvokeRequired)
			{
                BeginInvoke(new MethodInvoker(BuildDeviceList), null);
				return;
			}
			
			// Redraw is switched off around the rebuild and back on at the end, so the list does
			// not repaint for each added row.
			ListViewAPI.SetRedraw(m_deviceList, false);
			ArrayList bindings = C4System.Instance.BindingManager.GetNetworkBindings( AddressType.IP );
			m_deviceList.Items.Clear();
            m_deviceList.SmallImageList.Images.Clear();
			
			foreach (NetworkBinding binding in bindings)
			{
				// Bindings without a device get no row. For example, three bindings with one
				// deviceless give two rows with images 0 and 1, yet Disconnect All is still
				// enabled because it tests the binding count, 3.
				if (binding.Device != null)
				{
					string type = "";
					if (binding.Device.DeviceType != null && binding.Device.DeviceType.Length > 0)
					{
						// Only the first entry of the DeviceType array is shown; the drag checks
						// use the same entry.
						type = binding.Device.DeviceType[0];
					}

                    // The order of these strings must match the Columns enum; the Room column
                    // comes from the device's parent.
                    ListViewItem item = new ListViewItem(new string[] { binding.Device.Name, binding.Device.Parent.Name, type, binding.AddressType.ToString(), binding.Address });
					item.Tag = binding;
                    // One image is added per row, so each row's image index is its position at the
                    // time it was added.
                    int index = m_deviceList.SmallImageList.Images.Add(binding.Device.SmallImage, Color.Transparent);
                    item.ImageIndex = index;
                    m_deviceList.Items.Add(item);
				}
			}
          
            m_disconnectAllButton.Enabled = bindings.Count > 0;

            ListViewAPI.SetRedraw(m_deviceList, true);
			return;
		}
		#endregion

		#region BuildNetworkTree members
        /// <summary>
        /// Rebuilds the discovery tree from scratch. "others" is added first so AddDiscoveredDevice
        /// can place "c4" groups in front of it.
        /// </summary>
        private void BuildNetworkTree ()
        {
			Cursor.Current = Cursors.WaitCursor;
			
			m_networkTree.BeginUpdate();
			m_networkTree.Nodes.Clear();
			
			m_otherNode = new TreeNode("others");
			m_networkTree.Nodes.Add(m_otherNode);
			
			
			ArrayList devices = C4System.Instance.DiscoveryManager.GetDiscoveredDevices( );
            foreach ( DiscoveredDevice device in devices )
            {
                AddDiscoveredDevice( device );
            }

            // Everything is expanded except "others", which stays collapsed; the tree then scrolls
            // to its first node.
            m_networkTree.ExpandAll();
			m_otherNode.Collapse();
            m_networkTree.EndUpdate();
			
			m_networkTree.Nodes[0].EnsureVisible();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds one discovered device under a group node whose Tag holds the exact device-type
        /// string, creating the group if needed. Devices with Advanced addresses are skipped
        /// entirely.
        /// </summary>
        private void AddDiscoveredDevice( DiscoveredDevice device )
        {
        	// advanced address, don't show it
        	if (device.AddressType == AddressType.Advanced)
        	{
        		return;
        	}
			
			// The check is case-sensitive, so only types beginning with lowercase "c4" get their
			// own top-level group.
			bool isOther = !device.DeviceType.StartsWith("c4");
			
			TreeNode parent = null;
			
			foreach (TreeNode node in (isOther ? m_otherNode.Nodes : m_networkTree.Nodes))
			{
				if (device.DeviceType == node.Tag as string)
				{
					parent = node;
					break;
				}
			}
            if (parent == null)
            {
                parent = new TreeNode(device.DeviceType);
                parent.Tag = device.DeviceType;

                if (isOther) { m_otherNode.Nodes.Add(parent); }
            	else { m_networkTree.Nodes.Insert(m_otherNode.Index, parent); }
            
                m_networkTree.Nodes[0].EnsureVisible();

            }
            TreeNode deviceNode = new TreeNode( device.Address );
            // The displayed text drops every occurrence of "<type>-" from the address. For type
            // "t" and address "t-01", the node shows "01".
            deviceNode.Text = device.Address.Replace(string.Format("{0}-", device.DeviceType), "");
            deviceNode.Tag = device;
            parent.Nodes.Add( deviceNode );
            // Keyed by the full address, not by the shortened display text.
            m_treeItems[device.Address] = deviceNode;
        }
        #endregion

		#region Changed Events
        /// <summary>
        /// Adds a single node instead of rebuilding, reposting itself with the same argument when
        /// raised off the UI thread.
        /// </summary>
        void OnDiscoveredDeviceAdded(DiscoveredDevice device)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new DiscoveredDeviceAddedEventHandler(OnDiscoveredDeviceAdded), new object[1] { device });
                return;
            }

            AddDiscoveredDevice(device);
        }

        /// <summary>
        /// An address that is not in the map is ignored. The device node is removed, but its group
        /// node stays in the tree even when it becomes empty.
        /// </summary>
        void OnDiscoveredDeviceRemoved(string address)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new DiscoveredDeviceRemovedEventHandler(OnDiscoveredDeviceRemoved), new object[1] { address });
                return;
            }

            TreeNode node = m_treeItems[address] as TreeNode;
            if (node != null)
            {
            	m_treeItems.Remove(address);
                node.Remove();
            }
        }
		
		private void OnSystemChanged()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SystemChangedEventHandler(OnSystemChanged));
                return;
            }
			
            BuildDeviceList();
            BuildNetworkTree();
        }

        /// <summary>
        /// Finds rows by the DeviceID and BindingId pair, not by reference. It updates the two
        /// address columns and replaces the row's Tag with the new object, so later actions use the
        /// new binding.
        /// </summary>
        private void OnNetworkBindingChanged( NetworkBinding binding )
        {
            if ( InvokeRequired )
            {
                BeginInvoke( new NetworkBindingChangedEventHandler( OnNetworkBindingChanged ), new object[1] { binding } );
                return;
            }
            foreach ( ListViewItem item in m_deviceList.Items )
            {
                NetworkBinding b = item.Tag  as NetworkBinding;
                if ( b.DeviceID == binding.DeviceID && b.BindingId == binding.BindingId )
                {
                    // An empty address shows as a blank cell; both branches set the address type
                    // the same way.
                    if (binding.Address.Length == 0)
                    {
                        item.SubItems[(int)Columns.COL_ADDRESS_TYPE].Text = binding.AddressType.ToString();
                        item.SubItems[(int)Columns.COL_ADDRESS].Text = "";
                    }
                    else
                    {
                    	item.SubItems[(int)Columns.COL_ADDRESS_TYPE].Text = binding.AddressType.ToString();
                        item.SubItems[(int)Columns.COL_ADDRESS].Text = binding.Address;
                    }
                    item.Tag = binding;
                }
            }
            // Reassigning the selection keeps SelectedBinding the same object as the row Tag,
            // which IndexOf compares by reference. It also reruns the setter, so when a disconnect
            // empties the address, the Disconnect button becomes disabled.
            if ( SelectedBinding != null && SelectedBinding.DeviceID == binding.DeviceID && SelectedBinding.BindingId == binding.BindingId )
            {
                SelectedBinding = binding;
            }
        }

        void OnItemChanged(SystemItem item)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ItemChangedEventHandler(OnItemChanged), new object[1] { item });
                return;
            }

            // A device or room change can alter the Device and Room columns, so the list is
            // rebuilt; the tree is left alone.
            if (item is ProxyDevice || item is Room)
            {
                BuildDeviceList();
            }
        }

        void OnItemMoved(SystemItem item, SystemItem oldParent, SystemItem before)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ItemMovedEventHandler(OnItemMoved), new object[3] { item, oldParent, before });
                return;
            }

            // A device move can change its room, which the list shows.
            if (item is ProxyDevice)
            {
                BuildDeviceList();
            }
        }

        void OnItemAdded(SystemItem item)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ItemAddedEventHandler(OnItemAdded), new object[1] { item });
                return;
            }

            if (item is ProxyDevice)
            {
                BuildDeviceList();
            }
        }

        void OnItemRemoved(SystemItem item)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ItemRemovedEventHandler(OnItemRemoved), new object[1] { item });
                return;
            }

            if (item is ProxyDevice)
            {
                BuildDeviceList();
            }
        }
		#endregion

        #region Identify Binding Event Handlers
        void OnClickIdentify(object sender, EventArgs e)
        {
            if ( SelectedBinding != null )
            {
                Identify();
            }
        }
        
		/// <summary>
		/// Identification is refused while the controller is emulated. The dialog is disposed
		/// explicitly because a form shown with ShowDialog is not disposed when it closes.
		/// </summary>
		void Identify()
        {
			if ( C4System.Instance.Controller.Emulated == false )
			{
				IdentifyForm identifyForm = new IdentifyForm( this );
				identifyForm.ShowDialog( this );
				identifyForm.Dispose();
			}
			else
			{
				MessageBox.Show("You are not allowed to identify network devices while running Virtual Director");
			}			
		}
        #endregion

        #region Disconnect Binding Event Handlers
        void OnClickDisconnect( object sender, EventArgs e )
        {
            Disconnect( );
        }

        /// <summary>
        /// Confirmation defaults to No. It calls RemoveNetworkBinding for every row that has a
        /// binding, including rows whose address is already empty. The list itself is not edited
        /// here; row text updates come through OnNetworkBindingChanged.
        /// </summary>
        void DisconnectAll()
        {
            if (DialogResult.Yes ==
                MessageBox.Show(this, "This will remove connections from all devices in your project, including your controller.\n\nAre you sure you want to disconnect all devices?",
                                Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
            {
                foreach (ListViewItem item in m_deviceList.Items)
                {
                    NetworkBinding binding = item.Tag as NetworkBinding;
                    if (binding != null)
                    {
                    	
                        C4System.Instance.BindingManager.RemoveNetworkBinding(binding.DeviceID, binding.BindingId);
                    }
                }
            }
        }
        
        void OnClickDisconnectAll(object sender, System.EventArgs e)
		{
			DisconnectAll();
		}

        /// <summary>
        /// Removes only the selected binding after a prompt that defaults to No.
        /// </summary>
        void Disconnect()
        {
            if ( SelectedBinding != null && DialogResult.Yes ==
                MessageBox.Show( this, string.Format( "Are you sure you want to disconnect {0}?", SelectedBinding.Device.Name ),
                Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2 ) )
            {
                C4System.Instance.BindingManager.RemoveNetworkBinding(SelectedBinding.DeviceID, SelectedBinding.BindingId);
            }
        }
		#endregion

		#region Device Binding Event Handlers
        void OnDeviceListSelectedIndexChanged( object sender, EventArgs e )
        {
            // Cleared first so that having no selected row, or a row without a binding, leaves
            // SelectedBinding null; MultiSelect is off, so at most one row is selected.
            SelectedBinding = null;
            if ( m_deviceList.SelectedItems.Count > 0 )
            {
                ListViewItem item = m_deviceList.SelectedItems[ 0 ];
                if ( item != null )
                {
                    NetworkBinding binding = item.Tag as NetworkBinding;
                    if ( binding != null )
                    {
                        SelectedBinding = binding;
                    }
                }
            }
        }

		/// <summary>
		/// The target is SelectedBinding, which OnDragOverList sets by selecting the row under the
		/// pointer. The discovered type must start with the device's first type, ignoring case: for
		/// example "abc-x" matches a first type of "ABC". The row text changes only when the
		/// resulting binding event arrives.
		/// </summary>
		void OnDragDropList( object sender, DragEventArgs e )
        {
            DiscoveredDevice device = e.Data.GetData( typeof( DiscoveredDevice ) ) as DiscoveredDevice;
            
            if ( SelectedBinding != null && device != null && SelectedBinding.Device.DeviceType != null && SelectedBinding.Device.DeviceType.Length > 0 && device.DeviceType.ToLower().StartsWith( SelectedBinding.Device.DeviceType[0].ToLower() ) )
            {
                C4System.Instance.BindingManager.AddNetworkBinding( SelectedBinding.Device, SelectedBinding.BindingId, device.AddressType, device.Address );
            }
        }

        void OnDragOverList( object sender, DragEventArgs e )
        {
            // Selecting the row under the pointer fires SelectedIndexChanged, which updates
            // SelectedBinding before the compatibility check below.
            Point cp = m_deviceList.PointToClient( new Point( e.X, e.Y ) );
            ListViewItem item = m_deviceList.GetItemAt( cp.X, cp.Y );
            if ( item != null )
            {
                item.Selected = true;
            }
            DiscoveredDevice device = e.Data.GetData( typeof( DiscoveredDevice ) ) as DiscoveredDevice;
            // Copy is allowed only under the same type-prefix rule that OnDragDropList applies;
            // otherwise the drop is refused.
            if ( SelectedBinding != null && device != null )
            {
                if ( SelectedBinding.Device.DeviceType != null && SelectedBinding.Device.DeviceType.Length > 0 && device.DeviceType.ToLower().StartsWith( SelectedBinding.Device.DeviceType[0].ToLower() ) )
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion

        #region Network Binding Event Handlers
        /// <summary>
        /// Only device nodes start a drag, because group nodes carry string Tags. The data is
        /// stored under the DiscoveredDevice type, which is the key the list reads back.
        /// </summary>
        void OnItemDragTree( object sender, ItemDragEventArgs e )
        {
            TreeNode node = e.Item as TreeNode;
            DiscoveredDevice device = node.Tag as DiscoveredDevice;
           
            if ( device != null )
            {
                DataObject data = new DataObject( );
                data.SetData( typeof( DiscoveredDevice ), device );
                DoDragDrop( data, DragDropEffects.Copy );
            }
        }

        void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Clicking a new column sorts it ascending, and clicking the same column again flips
            // the order: Room, then Room again, gives ascending then descending.
            if (e.Column != m_sortColumn)
            {
                m_sortColumn = e.Column;
                m_deviceList.Sorting = SortOrder.Ascending;
            }
            else
            {
                if (m_deviceList.Sorting == SortOrder.Ascending)
                {
                    m_deviceList.Sorting = SortOrder.Descending;
                }
                else
                {
                    m_deviceList.Sorting = SortOrder.Ascending;
                }
            }

            // Assigning a new comparer makes the ListView re-sort immediately using the chosen
            // column and order.
            m_deviceList.ListViewItemSorter = new ListViewItemComparer(e.Column, m_deviceList.Sorting);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Compares Tags by reference, so it finds a binding only while the row still holds that
        /// same object; it returns -1 when none matches.
        /// </summary>
        internal int IndexOf(NetworkBinding binding)
        {
            foreach ( ListViewItem item in m_deviceList.Items )
            {
                if ( item.Tag == binding )
                {
                    return item.Index;
                }
            }
            return -1;
        }

        internal int BindingCount
        {
            get { return m_deviceList.Items.Count; }
        }

        internal void AdvanceNext()
        {
            if ( SelectedBinding != null )
            {
                int i = IndexOf( SelectedBinding );
                // Stops at the last row: with 5 rows and the selection at index 4, nothing
                // changes. Setting Selected fires SelectedIndexChanged, which moves
                // SelectedBinding along with it.
                if ( i >= 0 && i < BindingCount - 1 )
                {
                    ListViewItem item = m_deviceList.Items[ i + 1 ];
                    if ( item != null )
                    {
                        item.Selected = true;
                        item.EnsureVisible( );
                    }
                }
            }
        }

        internal void AdvancePrevious()
        {
            if ( SelectedBinding != null )
            {
                int i = IndexOf( SelectedBinding );
                // Stops at the first row (index 0); the selection and SelectedBinding follow the
                // same way as in AdvanceNext.
                if ( i > 0 && i < BindingCount )
                {
                    ListViewItem item = m_deviceList.Items[ i - 1 ];
                    if ( item != null )
                    {
                        item.Selected = true;
                        item.EnsureVisible( );
                    }
                }
            }
        }
        
        #endregion

		#region Mouse Event Handlers
		void OnMouseDownList( object sender, MouseEventArgs e )
		{
			// A left double-click on a row identifies it; a double-click on empty space does
			// nothing.
			if ( e.Button == MouseButtons.Left && e.Clicks == 2 )
			{
				ListViewItem item = m_deviceList.GetItemAt( e.X, e.Y );
				if ( item != null )
				{
					Identify( );
				}
			}
		}

		void OnMouseUpList( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Right )
			{
				ListViewItem item = m_deviceList.GetItemAt( e.X, e.Y );
				if ( item != null )
				{
				    // The clicked row is selected first. Disconnect is enabled only when its
				    // address is non-empty, and Identify is re-enabled whenever the row has a
				    // binding.
				    m_disconnectItem.Enabled = false;
					item.Selected = true;
					NetworkBinding binding = item.Tag as NetworkBinding;
					if ( binding != null )
					{
						 m_disconnectItem.Enabled = binding.Address.Length > 0;
						m_identifyItem.Enabled = true;
					}
					m_contextMenu.Show( m_deviceList, new Point ( e.X, e.Y ) );
				}
			}
		}
		#endregion

		#region Key Event Handlers
		
		void OnKeyDownList(object sender, KeyEventArgs e)
		{
			// Delete disconnects and Return identifies, but both only when a binding is selected.
			if ( e.KeyCode == Keys.Delete && SelectedBinding != null )
			{
				Disconnect();
			}
			if ( e.KeyCode == Keys.Return && SelectedBinding != null )
			{
				Identify( );
			}
		}
		#endregion

        #region ContextMenu Event Handlers

        void OnClickExpandAll( object sender, EventArgs e )
        {
			// BeginUpdate and EndUpdate stop the tree from repainting after each node expands;
			// collapsing below works the same way.
			m_networkTree.BeginUpdate( );
            m_networkTree.ExpandAll( );
			m_networkTree.EndUpdate( );
        }

        void OnClickCollapseAll( object sender, EventArgs e )
        {
            m_networkTree.BeginUpdate( );
            m_networkTree.CollapseAll( );
			m_networkTree.EndUpdate( );
        }
        #endregion

    }
}
