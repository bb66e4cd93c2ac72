/*
 * Lists the rooms within a chosen item as a stack of room controls, each headed with its path from
 * that item. Setting SystemItem rebuilds the list when the effective item changes, with a device
 * standing for its room. The tab follows C4System's item events: an added room below the item is
 * appended, and a moved room whose old or new place lies under the item triggers a full rebuild.
 * The add and move handlers hop to the UI thread first.
 */
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Design
{
	/// <summary>
	/// Summary description for DeviceListTab.
	/// </summary>
	public class DeviceListTab : UserControl
	{
		SystemItem			m_systemItem = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DeviceListTab()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			C4System.Instance.ItemAdded += new ItemAddedEventHandler(OnItemAdded);
			C4System.Instance.ItemRemoved += new ItemRemovedEventHandler(OnItemRemoved);
			C4System.Instance.ItemMoved += new ItemMovedEventHandler(OnItemMoved);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				C4System.Instance.ItemAdded -= new ItemAddedEventHandler(OnItemAdded);
				C4System.Instance.ItemRemoved -= new ItemRemovedEventHandler(OnItemRemoved);
				C4System.Instance.ItemMoved -= new ItemMovedEventHandler(OnItemMoved);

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
			this.AutoScroll = true;
			this.Name = "DeviceListTab";
			this.Size = new System.Drawing.Size(192, 152);
		}
		#endregion

		/// <summary>
		/// A device maps to its room, so selecting devices in the same room does not rebuild;
		/// setting the same item again does nothing.
		/// </summary>
		public SystemItem SystemItem
		{
			get
			{
				return m_systemItem;
			}
			set
			{
				SystemItem item = value;
				if (item is Device)
				{
					item = (item as Device).Room;
				}

				if (m_systemItem != item)
				{
					m_systemItem = item;
					RebuildList();
				}
			}
		}

		private void RebuildList()
		{
			Cursor.Current = Cursors.WaitCursor;
			
			this.SuspendLayout();

			// Removes every child, but only RoomControls are disposed.
			while (this.Controls.Count > 0)
			{
				Control control = this.Controls[0];
				this.Controls.Remove(control);
				if (control is RoomControl)
				{
					control.Dispose();
				}
			}

			ArrayList rooms = C4System.Instance.ItemManager.GetRoomsInItem(m_systemItem);
			// Dock Top places each later-added control above the earlier ones, so adding in
			// reverse leaves rooms[0] at the top.
			for (int i = rooms.Count - 1; i >= 0; i--)
			{
				Room room = (rooms[i]) as Room;
				AddRoom(room);
			}

			this.ResumeLayout();
			this.PerformLayout();

			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// The header walks up from the room to m_systemItem, putting each name behind a " &gt; ".
		/// With building B selected and room R on floor F, it reads "B &gt; F &gt; R". If the room
		/// is m_systemItem itself, the header is just its name, so m_systemItem must be the room or
		/// one of its ancestors.
		/// </summary>
		private void AddRoom(Room room)
		{
			RoomControl control = new RoomControl(room);
			control.Dock = DockStyle.Top;

			SystemItem t = room;
			StringBuilder text = new StringBuilder();
			while (t != m_systemItem)
			{
				text.Insert(0, t.Name);
				text.Insert(0, " > ");
				t = t.Parent;
			}

			text.Insert(0, m_systemItem.Name);

			control.HeaderText = text.ToString();

			this.Controls.Add(control);
		}

		/// <summary>
		/// Only rooms strictly below m_systemItem are added: the walk starts at the room's parent
		/// and stops at the root, so a null m_systemItem matches nothing. A new room docks above
		/// the existing ones.
		/// </summary>
		private void OnItemAdded(SystemItem item)
		{
			if (this.InvokeRequired)
			{
				ItemAddedEventHandler d = new ItemAddedEventHandler(OnItemAdded);
				this.BeginInvoke(d, new object[] { item });
			}
			else
			{
				Room room = item as Room;
				if (room != null)
				{
					SystemItem t = room;
					while (t.Parent != null)
					{
						if (t.Parent == m_systemItem)
						{
							AddRoom(room);
							break;
						}

						t = t.Parent;
					}
				}
			}
		}

		private void OnItemRemoved(SystemItem item)
		{
		}

		/// <summary>
		/// Rebuilds when m_systemItem is the old parent or one of its ancestors, or is the moved
		/// room or one of its new ancestors, which covers rooms both leaving and entering the list.
		/// </summary>
		private void OnItemMoved(SystemItem item, SystemItem oldParent, SystemItem before)
		{
			if (this.InvokeRequired)
			{
				ItemMovedEventHandler d = new ItemMovedEventHandler(OnItemMoved);
				this.BeginInvoke(d, new object[] { item, oldParent, before });
			}
			else
			{
				if (item is Room)
				{
					bool found = false; 
					SystemItem t = oldParent;
					while (t != null)
					{
						if (t == m_systemItem)
						{
							found = true; 
							break;
						}

						t = t.Parent;
					}

					if (found == false)
					{
						t = item;
						while (t != null)
						{
							if (t == m_systemItem)
							{
								found = true; 
								break;
							}

							t = t.Parent;
						}
					}

					if (found == true)
					{
						RebuildList();
					}
				}
			}
		}
	}
}
