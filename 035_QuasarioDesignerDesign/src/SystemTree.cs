/*
 * Hosts a device tree under a "System" header and lets items be dragged onto it to create or move
 * entries in the system hierarchy. OnDragOver runs while dragging. It scrolls the tree, records
 * the node under the cursor in the tree's DropTarget and picks a Copy or Move effect. OnDragDrop
 * later reads that same DropTarget to add new items through DesignView or move existing ones
 * through the item manager, then clears it. Drags that start inside the tree carry the dragged
 * SystemItem, and tree selection changes are passed on to this control's own SelectedItemChanged
 * subscribers.
 */
namespace Quasario.Designer.Design
{
	using Quasario.Client;
	using Quasario.Designer.Interfaces;
	using Quasario.Designer.Controls;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// System tree
	/// </summary>
	public class SystemTree : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing delegate for SelectedItemChanged; the Synchronized accessors lock on this
		/// instance while handlers are added or removed.
		/// </summary>
		private SelectedItemChangedEventHandler SelectedItemChangedEvent;

		public event SelectedItemChangedEventHandler SelectedItemChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				SelectedItemChangedEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				SelectedItemChangedEvent -= value;
			}
		}

		private Quasario.Designer.Controls.DeviceTree m_tree;
		private Quasario.Designer.Controls.GradientPanel m_subHeader;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.m_tree = new Quasario.Designer.Controls.DeviceTree();
			this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
			this.SuspendLayout();
			// 
			// m_tree
			// 
			this.m_tree.AllowDrop = true;
			this.m_tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tree.DropTarget = null;
			this.m_tree.FullRowSelect = true;
			this.m_tree.HideSelection = false;
			this.m_tree.HotTracking = true;
			this.m_tree.ItemHeight = 18;
			this.m_tree.Location = new System.Drawing.Point(0, 23);
			this.m_tree.Name = "m_tree";
			this.m_tree.ShowRootLines = false;
			this.m_tree.Size = new System.Drawing.Size(208, 289);
			this.m_tree.TabIndex = 0;
			this.m_tree.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
			this.m_tree.SelectedItemChanged += new Quasario.Designer.Controls.SelectedItemChangedEventHandler(this.OnSelectedItemChanged);
			this.m_tree.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.m_tree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
			this.m_tree.DragLeave += new System.EventHandler(this.OnDragLeave);
			// 
			// m_subHeader
			// 
			this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_subHeader.HasBottomBorder = true;
			this.m_subHeader.HasTopBorder = false;
			this.m_subHeader.Location = new System.Drawing.Point(0, 0);
			this.m_subHeader.Name = "m_subHeader";
			this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.Medium;
			this.m_subHeader.Size = new System.Drawing.Size(208, 23);
			this.m_subHeader.TabIndex = 1;
			this.m_subHeader.Text = "System";
			// 
			// SystemTree
			// 
			this.Controls.Add(this.m_tree);
			this.Controls.Add(this.m_subHeader);
			this.Name = "SystemTree";
			this.Size = new System.Drawing.Size(208, 312);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion

		/// <include file='Docs/Designer.Design.SystemTree.xml' path='docs/doc[@for="SystemTree.SystemTree"]/*'/>
		public SystemTree()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Double-buffered user painting with redraw on resize avoids flicker when the control
			// is resized.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);
		}
		#region Event Handlers
		/// <summary>
		/// AutoEdit is set before Initialize, so it is already in effect while the tree is built.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e) 
		{
			m_tree.AutoEdit = true;
			m_tree.Initialize();
		}
	
		private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Uses the node remembered by the last OnDragOver rather than hit-testing the drop
			// point again.
			TreeNode node = m_tree.DropTarget;
			if (node != null)
			{
				SystemItem dropItem = node.Tag as SystemItem;
				if (dropItem != null)
				{
					ItemData data = e.Data.GetData(typeof(ItemData)) as ItemData;
					// Each payload type is checked on its own, so one data object carrying several
					// types triggers each matching action.
					if (data != null)
					{
						DesignView.Instance.AddItem(dropItem, data);
					}
					ConfigInfo info = e.Data.GetData(typeof(ConfigInfo)) as ConfigInfo;
					if (info != null)
					{
						// A configuration file is added as a new DeviceData that points at the
						// file's path.
						DeviceData deviceData = new DeviceData();
						deviceData.ConfigFile = info.Path;
						DesignView.Instance.AddItem(dropItem, deviceData);
					}
					SystemItem item = e.Data.GetData(typeof(SystemItem)) as SystemItem;
					if (item != null)
					{
						// Same type means a sibling, so the item goes under the target's parent
						// with the target passed as the reference item; otherwise the target
						// becomes the new parent.
						if (dropItem.GetType() == item.GetType())
							C4System.Instance.ItemManager.MoveItem(item, dropItem.Parent, dropItem);
						else
							C4System.Instance.ItemManager.MoveItem(item, dropItem, null);
					}
				}
			}
			// Cleared in every case so a stale target does not survive into the next drag.
			m_tree.DropTarget = null;
		}

		private void OnDragLeave(object sender, System.EventArgs e)
		{
			m_tree.DropTarget = null;
		}

		private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Point point = m_tree.PointToClient(new Point(e.X, e.Y));
			// Distance from the cursor to the tree's bottom edge. With height 289 and Y 250 it is
			// 39, which is below 144, so the lower half scrolls the next visible node into view.
			int hoverHeight = m_tree.Height - point.Y;
			if (hoverHeight < m_tree.Height / 2 && m_tree.Height - point.Y > 0)
			{
				TreeNode hoverNode = m_tree.GetNodeAt(point.X, point.Y);
				if (hoverNode != null && hoverNode.NextVisibleNode != null)
					hoverNode.NextVisibleNode.EnsureVisible();
			}
			// The upper half, with Y above 0, scrolls the previous visible node into view instead.
			if (hoverHeight > m_tree.Height / 2 && m_tree.Height - point.Y < m_tree.Height)
			{
				TreeNode hoverNode = m_tree.GetNodeAt(point.X, point.Y);
				if (hoverNode != null && hoverNode.PrevVisibleNode != null)
					hoverNode.PrevVisibleNode.EnsureVisible();
			}
			e.Effect = DragDropEffects.None;
			// Defaults to None so a drop is refused unless a rule below allows it.
			TreeNode node = m_tree.GetNodeAt(m_tree.PointToClient(new System.Drawing.Point(e.X, e.Y)));
			m_tree.DropTarget = node;
			if (node == null)
				return;
			ItemData data = e.Data.GetData(typeof(ItemData)) as ItemData;
			ConfigInfo config = e.Data.GetData(typeof(ConfigInfo)) as ConfigInfo;
			// New items may only go one or more levels down: the root accepts anything, and each
			// lower level accepts only the kinds below it. A ConfigInfo without ItemData gets Copy
			// only over the root.
			if (data != null || config != null)
			{
				SystemItem newDestItem = node.Tag as SystemItem;
				if (newDestItem is SystemRoot)
				{
					e.Effect = DragDropEffects.Copy;
				}
				else if (newDestItem is Site)
				{
					if (data is BuildingData || data is FloorData || data is RoomData || data is DeviceData)
						e.Effect = DragDropEffects.Copy;
				}
				else if (newDestItem is Building)
				{
					if (data is FloorData || data is RoomData || data is DeviceData)
						e.Effect = DragDropEffects.Copy;
				}
				else if (newDestItem is Floor)
				{
					if (data is RoomData || data is DeviceData)
						e.Effect = DragDropEffects.Copy;
				}
				else if (newDestItem is Room)
				{
					if (data is DeviceData)
						e.Effect = DragDropEffects.Copy;
				}
			}

			SystemItem srcItem = e.Data.GetData(typeof(SystemItem)) as SystemItem;
			if (srcItem != null)
			{
				SystemItem destItem = node.Tag as SystemItem;
				// Dropping an item on its current parent is refused.
				if (srcItem.Parent == destItem)	// already under this item
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				if (destItem is SystemRoot && srcItem is Site)
				{
					e.Effect = DragDropEffects.Move;
					return;
				}
				else if (destItem is Site && srcItem is Building)
				{
					e.Effect = DragDropEffects.Move;
					return;
				}
				else if (destItem is Building && srcItem is Floor)
				{
					e.Effect = DragDropEffects.Move;
					return;
				}
				else if (destItem is Floor && srcItem is Room)
				{
					e.Effect = DragDropEffects.Move;
					return;
				}
				else if (destItem is Room && srcItem is Device)
				{
					e.Effect = DragDropEffects.Move;
					return;
				}
				// Same-type targets allow Move as a reorder among siblings, which matches the
				// parent-and-reference call in OnDragDrop.
				if (srcItem.GetType() == destItem.GetType())
				{
					e.Effect = DragDropEffects.Move;
				}
			}
		}

		/// <summary>
		/// Passes the tree's selection on unchanged; nothing is raised when there are no
		/// subscribers.
		/// </summary>
		private void OnSelectedItemChanged(SystemItem item)
		{
			if (SelectedItemChangedEvent != null)
				SelectedItemChangedEvent(item);
		}

		private void OnItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			TreeNode node = e.Item as TreeNode;
			SystemItem item = node.Tag as SystemItem;
			DataObject data = new DataObject();
			// Stored under the SystemItem type key, which is the key OnDragOver and OnDragDrop
			// query.
			data.SetData(typeof(SystemItem), item);
			DoDragDrop(data, DragDropEffects.Move);
		}
		#endregion
	}
}
