/*
 * Shows a hierarchy of ItemData folders, proxies and devices in a TreeView and, when built for
 * devices, lets the user edit it through a context menu. RebuildTree clears the nodes and images,
 * puts the folder bitmap at image index 0 and walks the data through BuildTree, tagging each node
 * with its ItemData. Drivers come from the Add Driver dialog or from an "AddToMyDrivers" internal
 * message, and AddDriver files each one under a folder per category. Delete and move act on the
 * TreeNodes only. Double-click or Enter on a non-folder node queues DesignView.Instance.AddItem,
 * and m_cancelExpandCollapse stops that double-click from also toggling the node.
 */
namespace Quasario.Designer.Design
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	
	using Quasario.Client;
	
	public class ItemDataTree : System.Windows.Forms.TreeView
	{
		/// <summary>
		/// Shared by every node. After RebuildTree, index 0 is the closed-folder bitmap. Each
		/// non-folder node built or added appends its own small image, so the list grows by one
		/// image per such node.
		/// </summary>
		ImageList m_images;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The menu items stay null when the tree is built without devices; OnMouseUp checks
		/// m_contextMenu before touching them.
		/// </summary>
		MenuItem	m_addDriverMenu;
		MenuItem	m_deleteMenu;
		MenuItem	m_upMenu;
		MenuItem	m_downMenu;
		MenuItem	m_restoreMenu;

		ContextMenu m_contextMenu;

		/// <summary>
		/// Set by a double-click on a non-folder node so that the next BeforeExpand or
		/// BeforeCollapse is cancelled. Both of those handlers and every mouse-down reset it.
		/// </summary>
		bool		m_cancelExpandCollapse;

		/// <summary>
		/// When devices is false, no context menu is created, and right-click does nothing. The
		/// InternalMessage subscription is made in both cases and is removed only in Dispose.
		/// </summary>
		public ItemDataTree(ItemData data, bool devices) : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The image list has to exist before RebuildTree, which clears it and adds to it.
			m_images = new ImageList();
			m_images.ImageSize = new Size(16, 16);
			this.ImageList = m_images;

			RebuildTree(data);

			C4System.Instance.InternalMessage += new InternalMessageEventHandler(OnInternalMessage);

			if (devices == true)
			{
				m_contextMenu = new ContextMenu();
	
				m_addDriverMenu = new MenuItem("Add &Driver", new EventHandler(OnClickAddDriver));
				m_deleteMenu = new MenuItem("&Delete", new EventHandler(OnClickDelete));
				m_upMenu = new MenuItem("Move &Up", new EventHandler(OnClickMoveUp));
				m_downMenu = new MenuItem("Move &Down", new EventHandler(OnClickMoveDown));
				m_restoreMenu = new MenuItem("&Restore Default List", new EventHandler(OnClickRestore));
	
				m_contextMenu.MenuItems.AddRange
					(
						new MenuItem[] 
						{
							m_addDriverMenu,
							m_deleteMenu,
							new MenuItem("-"),
							m_upMenu,
							m_downMenu,
							new MenuItem("-"),
							m_restoreMenu
						}
					);
			}
		}

		/// <summary>
		/// Replaces the whole tree. Only an ItemFolder's children become top-level nodes, so any
		/// other data leaves the tree empty. BeginUpdate and EndUpdate hold off redrawing until the
		/// rebuild is done.
		/// </summary>
		private void RebuildTree(ItemData data)
		{
			this.BeginUpdate();

			this.Nodes.Clear();

			// Clearing the images is safe here because every node that referred to them was just
			// cleared. The folder bitmap is added first so it takes index 0, which folder nodes
			// use; its white pixels become transparent.
			this.ImageList.Images.Clear();
			Stream bmpStream = this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Design.res.closefolder.bmp");
			this.ImageList.Images.Add(new Bitmap(bmpStream), Color.White);

			ItemFolder itemFolder = data as ItemFolder;
			if (itemFolder != null)
			{
				foreach (ItemData childData in itemFolder.Children)
				{
					BuildTree(childData, this.Nodes);
				}
			}

			// Nothing is selected when the data is not a folder or no child had a name, because
			// the tree is then empty.
			if (this.Nodes.Count > 0)
			{
				this.SelectedNode = this.Nodes[0];
			}

			this.EndUpdate();
		}

		/// <summary>
		/// Adds one node for data under nodes, then recurses into a ProxyData's Devices and an
		/// ItemFolder's Children. An item with a null Name is skipped together with everything
		/// below it.
		/// </summary>
		private void BuildTree(ItemData data, TreeNodeCollection nodes)
		{
			if (data.Name == null)
			{
				return;
			}

			TreeNode node = new TreeNode(data.Name);

			if (data is ItemFolder == true)
			{
				node.ImageIndex = node.SelectedImageIndex = 0;
			}
			else
			{
				// ImageList.Images.Add returns the new image's index, so each non-folder node
				// points at its own copy of its small image.
				int imageIndex = m_images.Images.Add(C4System.Instance.FileManager.LoadImage(data.SmallImage), Color.Transparent);
				node.ImageIndex = node.SelectedImageIndex = imageIndex;
			}

			node.Tag = data;
			nodes.Add(node);

			ProxyData proxyData = data as ProxyData;
			if (proxyData != null)
			{
				foreach (DeviceData deviceData in proxyData.Devices)
				{
					BuildTree(deviceData, node.Nodes);
				}
			}

			ItemFolder folder = data as ItemFolder;
			if (folder != null)
			{
				foreach (ItemData childData in folder.Children)
				{
					BuildTree(childData, node.Nodes);
				}
				// Folders are expanded only after their children are added.
				node.Expand();
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing == true)
			{
				// A fresh delegate works for removal because delegates compare equal when their
				// target and method match.
				C4System.Instance.InternalMessage -= new InternalMessageEventHandler(OnInternalMessage);

				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FullRowSelect = true;
			this.HotTracking = true;
			this.ItemHeight = 18;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnAfterLabelEdit);
			this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
		}
		#endregion

		/// <summary>
		/// Only non-folder items can be dragged. The ItemData is stored under the ItemData type as
		/// a copy, so a drop target reads it with GetData(typeof(ItemData)).
		/// </summary>
		private void OnItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			TreeNode node = e.Item as TreeNode;
			ItemData itemData = node.Tag as ItemData;
			if (itemData is ItemFolder == false)
			{
				DataObject obj = new DataObject();
				obj.SetData(typeof(ItemData), itemData);
				DoDragDrop(obj, DragDropEffects.Copy);
			}
		}

		/// <summary>
		/// Searches top-level nodes only and returns the first folder whose Name equals name, or
		/// null.
		/// </summary>
		private TreeNode FindFolderNode(string name)
		{
			TreeNode folderNode = null;

			foreach (TreeNode node in this.Nodes)
			{
				ItemFolder itemFolder = node.Tag as ItemFolder;
				if (itemFolder != null && itemFolder.Name == name)
				{
					folderNode = node;
					break;
				}
			}

			return folderNode;
		}

		/// <summary>
		/// Searches top-level nodes only and compares Tag by reference; it returns null when
		/// nothing matches.
		/// </summary>
		private TreeNode FindNodeByTag(object o)
		{
			TreeNode retNode = null;

			foreach (TreeNode node in this.Nodes)
			{
				if (node.Tag == o)
				{
					retNode = node;
					break;
				}
			}

			return retNode;
		}

		/// <summary>
		/// Reacts only to "AddToMyDrivers" with an ArrayList of ConfigInfo as its state; other
		/// messages or states are ignored. The whole batch is added inside one BeginUpdate, under a
		/// wait cursor.
		/// </summary>
		private void OnInternalMessage(string message, object state)
		{
			if (message == "AddToMyDrivers")
			{
				ArrayList infos = state as ArrayList;
				if (infos != null)
				{
					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
					this.BeginUpdate();
					foreach (ConfigInfo info in infos)
					{
						AddDriver(info);
					}
					this.EndUpdate();
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Places info in one top-level folder for each of its categories, creating any folder or
		/// node that is missing. Proxies and combos go directly in the folder; a protocol goes
		/// under its proxy's node. Existing nodes are matched by comparing ConfigFile with the
		/// info's Path, so adding the same driver twice adds nothing. Any other ConfigInfo type is
		/// ignored. For example, a protocol listing "Lights" and "Audio" ends up under its proxy in
		/// both folders, with separate data objects.
		/// </summary>
		public void AddDriver(Quasario.Client.ConfigInfo info)
		{
			ProxyConfigInfo proxyConfigInfo = null;
			ProtocolConfigInfo protocolConfigInfo = null;
			ComboConfigInfo comboConfigInfo = null;
			StringCollection categories = new StringCollection();

			// If the driver is a proxy, its easy
			if (info is ProxyConfigInfo)
			{
				proxyConfigInfo = info as ProxyConfigInfo;
				categories = proxyConfigInfo.Categories;
			}
			else if (info is ProtocolConfigInfo)
			{
				protocolConfigInfo = info as ProtocolConfigInfo;
				categories = protocolConfigInfo.Categories;


				// there can't be a protocol without a proxy, so look it up ...
				if (protocolConfigInfo.Proxies.Count > 0)
				{
					// Only the first proxy reference is used. If there is none, or GetProxy
					// returns null, proxyConfigInfo stays null, and the protocol then only creates
					// its category folders.
					ProxyRef pref = protocolConfigInfo.Proxies[0] as ProxyRef;
					proxyConfigInfo = C4System.Instance.ConfigDataManager.GetProxy(pref.ProxyName);
				}
			}
			else if (info is ComboConfigInfo)
			{
				comboConfigInfo = info as ComboConfigInfo;
				categories = comboConfigInfo.Categories;
			}
			else 
			{		
				return;
			}

			// loop through each category to add..

			foreach (string category in categories)
			{

				TreeNode folderNode = null;
				TreeNode proxyNode = null;
				TreeNode subDeviceNode = null;
				TreeNode comboDeviceNode = null;

				// look in existing folders
				foreach (TreeNode node in this.Nodes)
				{
					ItemFolder itemFolder = node.Tag as ItemFolder;
					if (itemFolder != null && itemFolder.Name == category)
					{
						folderNode = node;
						break;
					}
				}

				if (folderNode == null) 
				{
					// need to create a folder, the category doesn't exist.
					ItemFolder itemFolder = new ItemFolder();
					itemFolder.Name = category;

					// create the folder and add it to the tree
					folderNode = new TreeNode(itemFolder.Name);
					folderNode.ImageIndex = folderNode.SelectedImageIndex = 0;
					folderNode.Tag = itemFolder;
					this.Nodes.Add(folderNode);
				}

				// the folder node should exist at this point

				if (proxyConfigInfo != null)
				{
					// search for the proxy in the folder
					foreach (TreeNode node in folderNode.Nodes)
					{
						ProxyData proxyData = node.Tag as ProxyData;
						if (proxyData != null && proxyData.ConfigFile == proxyConfigInfo.Path)
						{
							proxyNode = node;
							break;
						}
					}

					// did we find the proxy?
					if (proxyNode == null)
					{
						// no, add it
						ProxyData newProxyData = new ProxyData();
						// Setting ConfigFile resolves the config and fills in Name and SmallImage,
						// so it must come before the node text and image are read.
						newProxyData.ConfigFile = proxyConfigInfo.Path;
						proxyNode = new TreeNode(newProxyData.Name);

						proxyNode.ImageIndex = proxyNode.SelectedImageIndex = m_images.Images.Add(C4System.Instance.FileManager.LoadImage(newProxyData.SmallImage), Color.Transparent);
						proxyNode.Tag = newProxyData;
						folderNode.Nodes.Add(proxyNode);
					}
				}

				// A protocol is nested under the proxy node found or created above, never directly
				// in the folder.
				if (protocolConfigInfo != null && proxyNode != null)
				{
					// search for the protocol in the proxy
					foreach (TreeNode node in proxyNode.Nodes)
					{
						DeviceData deviceData = node.Tag as DeviceData;
						if (deviceData != null && deviceData.ConfigFile == protocolConfigInfo.Path)
						{
							subDeviceNode = node;
							break;
						}
					}

					// did we find the protocol?
					if (subDeviceNode == null)
					{
						// no, add it
						DeviceData newDeviceData = new DeviceData();
						newDeviceData.ConfigFile = protocolConfigInfo.Path;
						subDeviceNode = new TreeNode(newDeviceData.Name);

						subDeviceNode.ImageIndex = subDeviceNode.SelectedImageIndex = m_images.Images.Add(C4System.Instance.FileManager.LoadImage(newDeviceData.SmallImage), Color.Transparent);
						subDeviceNode.Tag = newDeviceData;
						proxyNode.Nodes.Add(subDeviceNode);
					}
				}

				// Combo devices are matched only among the folder's direct children.
				if (comboConfigInfo != null)
				{
					// search for the combo device in the folder
					foreach (TreeNode node in folderNode.Nodes)
					{
						DeviceData deviceData = node.Tag as DeviceData;
						if (deviceData != null && deviceData.ConfigFile == comboConfigInfo.Path)
						{
							comboDeviceNode = node;
							break;
						}
					}

					// did we find the device?
					if (comboDeviceNode == null)
					{
						// no, add it
						DeviceData newDeviceData = new DeviceData();
						newDeviceData.ConfigFile = comboConfigInfo.Path;
						comboDeviceNode = new TreeNode(newDeviceData.Name);

						comboDeviceNode.ImageIndex = comboDeviceNode.SelectedImageIndex = m_images.Images.Add(C4System.Instance.FileManager.LoadImage(newDeviceData.SmallImage), Color.Transparent);
						comboDeviceNode.Tag = newDeviceData;
						folderNode.Nodes.Add(comboDeviceNode);
					}
				}

				// This runs once per category, so with several categories the node in the last one
				// ends up selected. For a proxy-only driver, both nodes are null and the selection
				// is cleared.
				this.SelectedNode = (subDeviceNode != null) ? subDeviceNode : comboDeviceNode;
			}
		}

		private void OnClickAddDriver(object sender, EventArgs e)
		{
			// The dialog is disposed whether or not OK was pressed, after its ConfigInfo has been
			// read.
			Quasario.Designer.Controls.ChooseDriverDialog dialog = new Quasario.Designer.Controls.ChooseDriverDialog(null);
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				AddDriver(dialog.ConfigInfo);
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Only folders can be renamed. LabelEdit is turned on just for this edit and is turned off
		/// again in OnAfterLabelEdit.
		/// </summary>
		private void OnClickRenameFolder(object sender, EventArgs e)
		{
			if (this.SelectedNode != null && this.SelectedNode.Tag is ItemFolder)
			{		
				this.LabelEdit = true;
				this.SelectedNode.BeginEdit();
			}
		}

		private void OnAfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// Turning LabelEdit off stops later clicks from starting edits on other nodes. The
			// edited text is copied onto the tagged item's Name.
			this.LabelEdit = false;
			ItemData itemData = e.Node.Tag as ItemData;
			if (itemData != null)
			{
				itemData.Name = e.Label;
			}
		}

		/// <summary>
		/// Asks for confirmation before removing a folder, proxy or device node. The prompt
		/// mentions contained drivers when the node has children. Nodes tagged with any other type
		/// are never removed.
		/// </summary>
		private void OnClickDelete(object sender, EventArgs e)
		{
			if (this.SelectedNode != null)
			{
				bool remove = false;
				
				if (this.SelectedNode.Tag is ItemFolder)
				{
					if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(this, 
						string.Format("Are you sure you want to remove the folder \"{0}\"\nand all the drivers it contains?\n\nRemoved drivers are still be available from the \"Search\" tab.", this.SelectedNode.Text), 
						System.Windows.Forms.Application.ProductName, 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Exclamation))
					{
						remove = true;
					}
				}
				else if (this.SelectedNode.Tag is ProxyData || this.SelectedNode.Tag is DeviceData)
				{
					if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(this, 
						string.Format("Are you sure you want to remove the driver \"{0}\"" + (this.SelectedNode.Nodes.Count > 0 ? "\nand the drivers it contains?" : "") + "\n\nRemoved drivers are still be available from the \"Search\" tab.", this.SelectedNode.Text), 
						System.Windows.Forms.Application.ProductName, 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Exclamation))
					{
						remove = true;
					}
				}

				if (remove)
				{
					this.SelectedNode.Remove();
				}
			}
		}

		
		/// <summary>
		/// Moves the node above its previous sibling within the same parent. Removing the node
		/// leaves the sibling's index unchanged, so inserting at that index swaps them. Example:
		/// the node is at 2 and the sibling at 1; after removal the sibling is still at 1, and
		/// inserting at 1 puts the node at 1 and the sibling at 2.
		/// </summary>
		private void OnClickMoveUp(object sender, EventArgs e)
		{
			if (this.SelectedNode != null)
			{
				TreeNode node = this.SelectedNode;
				TreeNode prevNode = node.PrevNode;
				TreeNode parent = node.Parent;

				if (prevNode != null)
				{
					node.Remove();

					if (parent == null)
					{
						this.Nodes.Insert(prevNode.Index, node);
					}
					else
					{
						parent.Nodes.Insert(prevNode.Index, node);
					}

					// The node is selected again because removing it dropped the selection.
					this.SelectedNode = node;
				}
			}
		}

		/// <summary>
		/// After removal, the next sibling's index drops by one, so inserting at its index plus one
		/// places the node right after it. Example: the node is at 1 and the next sibling at 2;
		/// after removal the sibling is at 1, and the node is inserted at 2.
		/// </summary>
		private void OnClickMoveDown(object sender, EventArgs e)
		{
			if (this.SelectedNode != null)
			{
				TreeNode node = this.SelectedNode;
				TreeNode nextNode = node.NextNode;
				TreeNode parent = node.Parent;

				if (nextNode != null)
				{
					node.Remove();

					if (parent == null)
					{
						this.Nodes.Insert(nextNode.Index + 1, node);
					}
					else
					{
						parent.Nodes.Insert(nextNode.Index + 1, node);
					}

					this.SelectedNode = node;
				}
			}
		}

		/// <summary>
		/// Overwrites devices.xml in the application data folder with the copy embedded in the
		/// assembly. It then deserializes that file as an ItemFolder and rebuilds the tree from it.
		/// </summary>
		private void OnClickRestore(object sender, EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// delete the file in app data and copy the default version from resources
			string filename = System.IO.Path.Combine(FileManager.AppDataPath, "devices.xml");
			// File.Delete does not throw when the file is absent, so a first restore also works.
			System.IO.File.Delete(filename);
			using (StreamReader reader = new StreamReader(this.GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Design.devices.xml")))
			{
				using (StreamWriter writer = new StreamWriter(filename))
				{
					writer.Write(reader.ReadToEnd());
				}
			}

			object tree = null;
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ItemFolder));
			using (StreamReader reader = new StreamReader(filename))
			{
				tree = serializer.Deserialize(reader);
			}

			ItemData itemData = tree as ItemData;
			if (itemData != null)
			{
				RebuildTree(itemData);
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

		}

		/// <summary>
		/// A right-click on a node selects it and enables every command. A click on empty space
		/// leaves only Add Driver enabled. Restore is never disabled. The point is in client
		/// coordinates, which is what ContextMenu.Show expects.
		/// </summary>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && m_contextMenu != null)
			{
				Point point = new Point(e.X, e.Y);

				TreeNode node = this.GetNodeAt(point);
				if (node != null)
				{
					this.SelectedNode = node;	
					m_addDriverMenu.Enabled = true;
					m_deleteMenu.Enabled = true;
					m_upMenu.Enabled = true;
					m_downMenu.Enabled = true;
				}
				else
				{
					m_addDriverMenu.Enabled = true;
					m_deleteMenu.Enabled = false;
					m_upMenu.Enabled = false;
					m_downMenu.Enabled = false;
				}

				m_contextMenu.Show(this, point);
			}
		}
		
		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			// Cancels just the one toggle caused by the double-click that set the flag. The flag
			// is cleared after every expand event.
			if (m_cancelExpandCollapse)
			{
				e.Cancel = true;
			}
			else
			{
				base.OnBeforeExpand (e);
			}
			m_cancelExpandCollapse = false;
		}

		protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
		{
			// Same single-use cancel as OnBeforeExpand.
			if (m_cancelExpandCollapse)
			{
				e.Cancel = true;
			}
			else
			{
				base.OnBeforeCollapse (e);
			}
			m_cancelExpandCollapse = false;
		}

		// auto add if user hits enter
		protected override void  OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter on a non-folder node queues AddItem through BeginInvoke, so it runs after the
			// key event completes. Enter is marked handled even on folders, so the base never sees
			// it.
			if (e.KeyChar == '\r')
			{
				if (this.SelectedNode != null)
				{
					if ((this.SelectedNode.Tag as ItemData) is ItemFolder == false)
					{
						this.BeginInvoke(new AddItemInvoker(DesignView.Instance.AddItem), new object[] {this.SelectedNode.Tag as ItemData});
					}
				}

				e.Handled = true;
				return;
			}
		
			base.OnKeyPress (e);
		}

		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Resetting the flag on every press stops a stale flag from cancelling a later,
			// ordinary expand or collapse.
			m_cancelExpandCollapse = false;
			// auto add if a double left click
			if (e.Button == MouseButtons.Left && e.Clicks == 2)
			{
				TreeNode node = this.GetNodeAt(e.X, e.Y);
				if (node != null)
				{
					this.SelectedNode = node;
					if ((node.Tag as ItemData) is ItemFolder == false)
					{
						// The flag is set only for non-folder nodes, so double-clicking a folder
						// still expands or collapses it.
						m_cancelExpandCollapse = true;
						this.BeginInvoke(new AddItemInvoker(DesignView.Instance.AddItem), new object[] {node.Tag as ItemData});
					}
				}
			}
		}


		/// <summary>
		/// Matches DesignView.Instance.AddItem so the call can be passed to BeginInvoke.
		/// </summary>
		delegate void AddItemInvoker(ItemData data);
	}
}
