/*
 * Lists the system's rooms for the designer and reports the chosen one to the agent. The first
 * row, "All Rooms", carries a null Tag, while each other row carries its Room object in Tag, which
 * is how selection, rename and removal find rows. Room add, remove and change events are hooked on
 * Load and unhooked in Dispose, and each handler re-posts itself to the GUI thread with
 * BeginInvoke before touching the list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Designer.Controls;
using Quasario.Client;
using ItemChangedEventHandler = Quasario.Client.ItemChangedEventHandler;

namespace selnevex_custombuttons
{
	public class NavigationControl : System.Windows.Forms.UserControl
	{
		private Agent			m_agent;

		private GradientPanel	m_subHeader;
		private ListView		m_list;
		private ColumnHeader columnHeader1;
		private ImageList m_imageList;
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// m_subHeader
			// 
			this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_subHeader.HasBottomBorder = true;
			this.m_subHeader.HasTopBorder = false;
			this.m_subHeader.Location = new System.Drawing.Point(0, 0);
			this.m_subHeader.Name = "m_subHeader";
			this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.BlueDarkToLight;
			this.m_subHeader.Size = new System.Drawing.Size(232, 23);
			this.m_subHeader.TabIndex = 1;
			this.m_subHeader.Text = "Rooms";
			// 
			// m_list
			// 
			this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_list.FullRowSelect = true;
			this.m_list.HideSelection = false;
			this.m_list.Location = new System.Drawing.Point(0, 23);
			this.m_list.MultiSelect = false;
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(232, 257);
			this.m_list.SmallImageList = this.m_imageList;
			this.m_list.TabIndex = 2;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedItemChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 170;
			// 
			// m_imageList
			// 
			this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.m_imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// NavigationControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_list);
			this.Controls.Add(this.m_subHeader);
			this.Name = "NavigationControl";
			this.Size = new System.Drawing.Size(232, 280);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds no child controls and sets no agent; only the constructor taking an Agent creates
		/// the list.
		/// </summary>
		public NavigationControl()
		{
		}

		public NavigationControl(Agent agent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_agent = agent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			//if we are disposing don't keep receiving system events
			if(disposing == true)
			{
				C4System.Instance.ItemAdded -= new ItemAddedEventHandler(OnItemAdded);
				C4System.Instance.ItemRemoved -= new ItemRemovedEventHandler(OnItemRemoved);
				C4System.Instance.ItemChanged -= new ItemChangedEventHandler(OnItemChanged);

				if( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			//make sure this object gets system events
			C4System.Instance.ItemAdded += new ItemAddedEventHandler(OnItemAdded);
			C4System.Instance.ItemRemoved += new ItemRemovedEventHandler(OnItemRemoved);
			C4System.Instance.ItemChanged += new ItemChangedEventHandler(OnItemChanged);

			// Posted rather than called directly, so Load returns and the empty control can paint
			// before the rooms are read.
			this.BeginInvoke(new MethodInvoker(BuildList));
		}

		private void AddRoom(Room room)
		{
			ListViewItem item = new ListViewItem(room.Name);
			item.Tag = room;

			// Images.Add returns the new image's index, which becomes the row icon; removing a row
			// later leaves its image in the list.
			item.ImageIndex = m_list.SmallImageList.Images.Add(room.SmallImage, Color.Transparent);

			m_list.Items.Add(item);
		}

		private void BuildList()
		{
			//attempt to show the changes before the list is built
			this.Update();
			Cursor.Current = Cursors.WaitCursor;

			ListViewItem item = new ListViewItem("All Rooms");
			item.Tag = null;
			item.ImageIndex = m_list.SmallImageList.Images.Add(C4System.Instance.FileManager.LoadImage(@"locations_sm\house.gif"), Color.Transparent);
			m_list.Items.Add(item);

			// Only rooms found under SystemRoot are listed, each after the "All Rooms" row.
			foreach(Room room in C4System.Instance.ItemManager.GetRoomsInItem(C4System.Instance.SystemRoot))
			{
				AddRoom(room);
			}

			Cursor.Current = Cursors.Default;
		}

		private void OnItemAdded(SystemItem item)
		{
			//need to make sure that this is always called on the GUI thread
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new ItemAddedEventHandler(OnItemAdded), new object[]{item});
				return;
			}

			Room room = item as Room;

			if(room != null)
			{
				AddRoom(room);
			}
		}

		private void OnItemRemoved(SystemItem item)
		{
			//need to make sure that this is always called on the GUI thread
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new ItemRemovedEventHandler(OnItemRemoved), new object[]{item});
				return;
			}

			Room room = item as Room;

			if(room != null)
			{
				foreach(ListViewItem lvItem in m_list.Items)
				{
					// Rows are matched by reference, so only a row tagged with the very Room
					// instance passed by the event is found.
					if(lvItem.Tag == room)
						lvItem.Remove();
				}
			}
		}

		private void OnItemChanged(SystemItem item)
		{
			//need to make sure that this is always called on the GUI thread
			if(this.InvokeRequired)
			{
				this.BeginInvoke(new ItemChangedEventHandler(OnItemChanged), new object[]{item});
				return;
			}

			Room room = item as Room;

			if(room != null)
			{
				foreach(ListViewItem lvItem in m_list.Items)
				{
					if(lvItem.Tag == room)
					{
						// SubItems[0] is the row's own text, shown in the Name column.
						lvItem.SubItems[0].Text = room.Name;
					}
				}
			}
		}

		private void OnSelectedItemChanged(object sender, System.EventArgs e)
		{
			// -1 means nothing is selected, 0 the "All Rooms" row, otherwise the room's ID; e.g.
			// picking a room with ID 5 sends 5 to the agent.
			int roomID = -1;

			if(m_list.SelectedItems.Count > 0)
			{
				Room room = m_list.SelectedItems[0].Tag as Room;

				if(room == null)
					roomID = 0;
				else
				{
					roomID = room.ID;
				}
			}

			m_agent.SelectedRoom(roomID);
		}
	}
}
