using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;

namespace Quasario.Designer.Programming
{
	/// <summary>
	/// The code items of one event as a tree. It is rebuilt from the controller whenever a code
	/// item of that event is added, moved or removed. A code item tile dropped on it is added, a
	/// dragged node is moved, Delete removes the selected item.
	/// </summary>
	public class CodeItemsControl : System.Windows.Forms.TreeView
	{
		/// <summary>Code item IDs in tree order.</summary>
		public ArrayList m_itemlist = new ArrayList();
		/// <summary>Code item ID to its TreeNode.</summary>
		public Hashtable m_items = new Hashtable();

		private SystemItem m_eventSource;
		private int m_eventID;
		private CodeItem m_root;
		private MenuItem m_deleteMenu;
		private MenuItem m_findMenu;

		public event CodeItemModifiedEventHandler CodeItemModified;

		public CodeItemsControl()
		{
			AllowDrop = true;
			HideSelection = false;
			m_deleteMenu = new MenuItem("&Delete", new EventHandler(OnClickDelete));
			m_findMenu = new MenuItem("&Find and Replace...", new EventHandler(OnClickFind));
			ContextMenu = new ContextMenu(new MenuItem[] { m_deleteMenu, m_findMenu });
			ContextMenu.Popup += new EventHandler(OnMenuPopup);

			C4System.Instance.CodeItemAdded += new CodeItemAddedEventHandler(OnCodeItemAdded);
			C4System.Instance.CodeItemRemoved += new CodeItemRemovedEventHandler(OnCodeItemRemoved);
			C4System.Instance.CodeItemMoved += new CodeItemMovedEventHandler(OnCodeItemMoved);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				C4System.Instance.CodeItemAdded -= new CodeItemAddedEventHandler(OnCodeItemAdded);
				C4System.Instance.CodeItemRemoved -= new CodeItemRemovedEventHandler(OnCodeItemRemoved);
				C4System.Instance.CodeItemMoved -= new CodeItemMovedEventHandler(OnCodeItemMoved);
			}
			base.Dispose(disposing);
		}

		public void SetEvent(SystemItem eventSource, int eventID)
		{
			m_eventSource = eventSource;
			m_eventID = eventID;
			Rebuild();
		}

		/// <summary>
		/// Where a new code item goes: into the selected conditional or loop, else beside the
		/// selected item, else at the top level. Null while no event is shown.
		/// </summary>
		public CodeItem InsertParent
		{
			get
			{
				CodeItem item = SelectedNode != null ? SelectedNode.Tag as CodeItem : null;
				if (item == null)
					return m_root;
				if (item.Type == CodeItemType.Conditional || item.Type == CodeItemType.Loop)
					return item;
				return item.Parent;
			}
		}

		public string FullDeviceName(SystemItem item)
		{
			return item.ToString();
		}

		public string ProxyType(SystemItem item)
		{
			return item == null ? "" : string.Join(",", item.DeviceType);
		}

		private void Rebuild()
		{
			CodeItem selected = SelectedNode != null ? SelectedNode.Tag as CodeItem : null;

			BeginUpdate();
			Nodes.Clear();
			m_itemlist.Clear();
			m_items.Clear();
			m_root = null;
			if (m_eventSource != null)
				m_root = C4System.Instance.CodeItemManager.GetCodeItems(m_eventSource, m_eventID);
			if (m_root != null)
				AddNodes(Nodes, m_root);
			ExpandAll();
			EndUpdate();

			if (selected != null && m_items[selected.ID] != null)
				SelectedNode = (TreeNode)m_items[selected.ID];

			if (CodeItemModified != null)
				CodeItemModified(m_root);
		}

		private void AddNodes(TreeNodeCollection nodes, CodeItem parent)
		{
			foreach (CodeItem item in parent.CodeItems)
			{
				TreeNode node = new TreeNode(C4System.Instance.ItemManager.ReplaceText(item.DeviceID, item.Description));
				node.Tag = item;
				nodes.Add(node);
				m_itemlist.Add(item.ID);
				m_items[item.ID] = node;
				AddNodes(node.Nodes, item);
			}
		}

		/// <summary>
		/// Controller notifications come from another thread; only those of the shown event
		/// rebuild the tree.
		/// </summary>
		private void OnCodeItemsChanged(int eventSourceID, int eventID)
		{
			if (m_eventSource != null && eventSourceID == m_eventSource.ID && eventID == m_eventID && IsHandleCreated)
				BeginInvoke(new MethodInvoker(Rebuild));
		}

		private void OnCodeItemAdded(int eventSourceID, int eventID, int parentID, int beforeID, CodeItem codeItem)
		{
			OnCodeItemsChanged(eventSourceID, eventID);
		}

		private void OnCodeItemRemoved(int eventSourceID, int eventID, int codeItemID)
		{
			OnCodeItemsChanged(eventSourceID, eventID);
		}

		private void OnCodeItemMoved(int eventSourceID, int eventID, int parentID, int beforeID, int codeItemID)
		{
			OnCodeItemsChanged(eventSourceID, eventID);
		}

		private void OnMenuPopup(object sender, EventArgs e)
		{
			m_deleteMenu.Enabled = SelectedNode != null;
			m_findMenu.Enabled = m_itemlist.Count > 0;
		}

		private void OnClickDelete(object sender, EventArgs e)
		{
			CodeItem item = SelectedNode != null ? SelectedNode.Tag as CodeItem : null;
			if (item != null)
				C4System.Instance.CodeItemManager.RemoveCodeItem(item);
		}

		/// <summary>
		/// Offers the devices the event's code uses, to be replaced by any device of the project.
		/// </summary>
		private void OnClickFind(object sender, EventArgs e)
		{
			Hashtable search = new Hashtable();
			Hashtable replace = new Hashtable();
			foreach (TreeNode node in m_items.Values)
			{
				CodeItem item = (CodeItem)node.Tag;
				SystemItem device = item.DeviceID < 100000 ? C4System.Instance.ItemManager.ItemFromID(item.DeviceID) : null;
				if (device != null)
					search[FullDeviceName(device)] = device;
			}
			foreach (SystemItem device in C4System.Instance.ItemManager.GetAllDevices())
				replace[FullDeviceName(device)] = device;

			CodeSearchReplace form = new CodeSearchReplace(this, search, replace);
			form.ShowDialog(this);
			form.Dispose();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				OnClickDelete(this, e);
			base.OnKeyDown(e);
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			DoDragDrop(e.Item, DragDropEffects.Move);
			base.OnItemDrag(e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			if (m_root != null && e.Data.GetDataPresent(typeof(CodeItemData)))
				e.Effect = DragDropEffects.Copy;
			else if (m_root != null && e.Data.GetDataPresent(typeof(TreeNode)))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
			base.OnDragOver(e);
		}

		/// <summary>
		/// Dropped on a conditional or loop: its last child. On another item: just before it.
		/// Elsewhere: the last top-level item.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			if (m_root == null)
				return;

			TreeNode target = GetNodeAt(PointToClient(new Point(e.X, e.Y)));
			CodeItem targetItem = target != null ? target.Tag as CodeItem : null;
			CodeItem parent = m_root;
			CodeItem before = null;
			if (targetItem != null && (targetItem.Type == CodeItemType.Conditional || targetItem.Type == CodeItemType.Loop))
				parent = targetItem;
			else if (targetItem != null)
			{
				parent = targetItem.Parent;
				before = targetItem;
			}

			CodeItemData data = e.Data.GetData(typeof(CodeItemData)) as CodeItemData;
			TreeNode dragged = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			if (data != null)
				C4System.Instance.CodeItemManager.AddCodeItem(parent, before, data.Type, data.DeviceID, data.Description, data.XmlData);
			else if (dragged != null)
			{
				// not onto itself or into its own children
				for (TreeNode node = target; node != null; node = node.Parent)
					if (node == dragged)
						return;
				C4System.Instance.CodeItemManager.MoveCodeItem((CodeItem)dragged.Tag, parent, before);
			}
		}
	}
}
