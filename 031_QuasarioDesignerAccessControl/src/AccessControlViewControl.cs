/*
 * A Windows Forms panel that shows either the users or the groups kept by AccessControlManager in
 * one six-column list, and lets the operator add, modify or remove them through UserForm and
 * GroupForm dialogs. The agent's selection event picks which of the two views is shown. refresh
 * rebuilds everything in a fixed order: buttons, rows, column headers, then the user, group and
 * room hashtables that turn stored ids into names. The same tables fill the dialogs, and every
 * add, modify or remove ends in refresh, so the list is always rebuilt from the manager rather
 * than edited in place.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Quasario.Designer.Controls;
using Quasario.Client;

namespace Quasario.Designer.AccessControl
{
	public class AccessControlViewControl : UserControl
	{
		private AccessControlAgent agent_;
		private Quasario.Designer.Controls.GradientPanel	header_;
		private Quasario.Designer.Controls.GradientPanel	sub_header_;
		private System.Windows.Forms.Button		add_button_;
		private System.Windows.Forms.Button		rem_button_;
		private System.Windows.Forms.Button		mod_button_;
		private ListView			list_view_;
		private ColumnHeader column_header_1_;
		private ColumnHeader column_header_2_;
		private ColumnHeader column_header_3_;
		private ColumnHeader column_header_4_;
		private ColumnHeader column_header_5_;
		private ColumnHeader column_header_6_;
		/// <summary>
		/// Column of the last header click; -1 means none yet, so the first click on any column
		/// sorts it ascending.
		/// </summary>
		private int				m_sortColumn = -1;
		/// <summary>
		/// False shows groups and true shows users; only OnNavSelectionChanged changes it.
		/// </summary>
		private bool			user_view_ = false;
		private bool			loaded_ = false;

		/// <summary>
		/// users_ and groups_ are looked up by uint id in refresh and the dialogs; groups_ also
		/// supplies the choices in both forms.
		/// </summary>
		private Hashtable		users_;
		private Hashtable		groups_;
		private Hashtable		rooms_;
		
		// Required designer variable.
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Subscribes to the agent so a navigation change switches between the user and group
		/// views; Dispose removes the same handler.
		/// </summary>
		public AccessControlViewControl(AccessControlAgent agent)
		{
			InitializeComponent();
			agent_ = agent;
			agent_.SelectedItemChanged += new NavSelectionChangedHandler(OnNavSelectionChanged);
			users_  = new Hashtable();
			groups_ = new Hashtable();
			rooms_  = new Hashtable();
		}

		private void InitializeComponent()
		{
			this.header_ = new Quasario.Designer.Controls.GradientPanel();
			this.sub_header_ = new Quasario.Designer.Controls.GradientPanel();
			this.mod_button_ = new System.Windows.Forms.Button();
			this.rem_button_ = new System.Windows.Forms.Button();
			this.add_button_ = new System.Windows.Forms.Button();
			this.list_view_ = new System.Windows.Forms.ListView();
			this.column_header_1_ = new System.Windows.Forms.ColumnHeader();
			this.column_header_2_ = new System.Windows.Forms.ColumnHeader();
			this.column_header_3_ = new System.Windows.Forms.ColumnHeader();
			this.column_header_4_ = new System.Windows.Forms.ColumnHeader();
			this.column_header_5_ = new System.Windows.Forms.ColumnHeader();
			this.column_header_6_ = new System.Windows.Forms.ColumnHeader();
			this.sub_header_.SuspendLayout();
			this.SuspendLayout();
			// 
			// header_
			// 
			this.header_.AutoScroll = true;
			this.header_.Dock = System.Windows.Forms.DockStyle.Top;
			this.header_.HasBottomBorder = true;
			this.header_.HasTopBorder = false;
			this.header_.Location = new System.Drawing.Point(0, 0);
			this.header_.Name = "header_";
			this.header_.PanelType = Quasario.Designer.Controls.GradientPanelType.NotSet;
			this.header_.Size = new System.Drawing.Size(824, 23);
			this.header_.TabIndex = 18;
			this.header_.Text = "Security Administration";
			// 
			// sub_header_
			// 
			this.sub_header_.Controls.Add(this.mod_button_);
			this.sub_header_.Controls.Add(this.rem_button_);
			this.sub_header_.Controls.Add(this.add_button_);
			this.sub_header_.Dock = System.Windows.Forms.DockStyle.Top;
			this.sub_header_.HasBottomBorder = true;
			this.sub_header_.HasTopBorder = false;
			this.sub_header_.Location = new System.Drawing.Point(0, 23);
			this.sub_header_.Name = "sub_header_";
			this.sub_header_.PanelType = Quasario.Designer.Controls.GradientPanelType.NotSet;
			this.sub_header_.Size = new System.Drawing.Size(824, 23);
			this.sub_header_.TabIndex = 20;
			// 
			// mod_button_
			// 
			this.mod_button_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.mod_button_.BackColor = System.Drawing.Color.White;
			this.mod_button_.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.mod_button_.Location = new System.Drawing.Point(343, 1);
			this.mod_button_.Name = "mod_button_";
			this.mod_button_.Size = new System.Drawing.Size(75, 21);
			this.mod_button_.TabIndex = 7;
			this.mod_button_.Text = "Modify";
			this.mod_button_.Click += new System.EventHandler(this.mod_button__Click);
			// 
			// rem_button_
			// 
			this.rem_button_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.rem_button_.BackColor = System.Drawing.Color.White;
			this.rem_button_.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rem_button_.Location = new System.Drawing.Point(453, 1);
			this.rem_button_.Name = "rem_button_";
			this.rem_button_.Size = new System.Drawing.Size(75, 21);
			this.rem_button_.TabIndex = 6;
			this.rem_button_.Text = "Remove";
			this.rem_button_.Click += new System.EventHandler(this.rem_button__Click);
			// 
			// add_button_
			// 
			this.add_button_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
			this.add_button_.BackColor = System.Drawing.Color.White;
			this.add_button_.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.add_button_.Location = new System.Drawing.Point(226, 1);
			this.add_button_.Name = "add_button_";
			this.add_button_.Size = new System.Drawing.Size(75, 21);
			this.add_button_.TabIndex = 5;
			this.add_button_.Text = "Add";
			this.add_button_.Click += new System.EventHandler(this.add_button__Click);
			// 
			// list_view_
			// 
			this.list_view_.AllowColumnReorder = true;
			this.list_view_.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.list_view_.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.column_header_1_,
																						 this.column_header_2_,
																						 this.column_header_3_,
																						 this.column_header_4_,
																						 this.column_header_5_,
																						 this.column_header_6_});
			this.list_view_.Dock = System.Windows.Forms.DockStyle.Fill;
			this.list_view_.ForeColor = System.Drawing.SystemColors.WindowText;
			this.list_view_.FullRowSelect = true;
			this.list_view_.HideSelection = false;
			this.list_view_.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.list_view_.Location = new System.Drawing.Point(0, 46);
			this.list_view_.Name = "list_view_";
			this.list_view_.Size = new System.Drawing.Size(824, 378);
			this.list_view_.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.list_view_.TabIndex = 21;
			this.list_view_.View = System.Windows.Forms.View.Details;
			this.list_view_.DoubleClick += new System.EventHandler(this.list_view__DoubleClick);
			this.list_view_.SelectedIndexChanged += new System.EventHandler(this.list_view__SelectedIndexChanged);
			this.list_view_.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClick);
			// 
			// column_header_1_
			// 
			this.column_header_1_.Width = 128;
			// 
			// column_header_2_
			// 
			this.column_header_2_.Width = 104;
			// 
			// column_header_3_
			// 
			this.column_header_3_.Width = 142;
			// 
			// column_header_4_
			// 
			this.column_header_4_.Width = 134;
			// 
			// column_header_5_
			// 
			this.column_header_5_.Width = 138;
			// 
			// column_header_6_
			// 
			this.column_header_6_.Width = 81;
			// 
			// AccessControlViewControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.list_view_);
			this.Controls.Add(this.sub_header_);
			this.Controls.Add(this.header_);
			this.Name = "AccessControlViewControl";
			this.Size = new System.Drawing.Size(824, 424);
			this.Load += new System.EventHandler(this.ViewControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ViewControl_Paint);
			this.sub_header_.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// A new delegate for the same method and target compares equal, so this removes
				// the handler added in the constructor.
				agent_.SelectedItemChanged -= new NavSelectionChangedHandler(OnNavSelectionChanged);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// A click on a new column sorts it ascending, and a repeat click on the same column flips
		/// the order. For example, clicking column 2 twice gives ascending, then descending.
		/// </summary>
		void ColumnClick(Object o, ColumnClickEventArgs e)
		{
			// Determine whether the column is the same as the last column
			if (e.Column != m_sortColumn)
			{
				// Set the sort column to the new column
				m_sortColumn = e.Column;

				list_view_.Sorting = SortOrder.Ascending;
			}
			else
			{
				// Sorting is updated before the comparer is built, so the comparer receives the
				// new order.
				list_view_.Sorting = (list_view_.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			}

			// Set the ListViewItemSorter property to a new ListViewItemComparer
			// object. Setting this property immediately sorts the 
			// ListView using the ListViewItemComparer object.
			list_view_.ListViewItemSorter = new ListViewItemComparer(e.Column,  list_view_.Sorting);
		}

		/// <summary>
		/// refresh calls this first and turns Add back on afterwards; Modify and Remove return only
		/// when list_view__SelectedIndexChanged sees a selection.
		/// </summary>
		void disable_buttons()
		{
			add_button_.Enabled = false;
			mod_button_.Enabled = false;
			rem_button_.Enabled = false;
		}

		private void ViewControl_Load(object sender, System.EventArgs e)
		{
			refresh();	
		}

		private void ViewControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paint fires on every repaint, so the list is only built here if it has not been
			// built yet. Later repaints keep the current list and selection.
			if (!loaded_)
				refresh();
		}

		void build_rooms()
		{
			// On this path rooms_ is not cleared, so any rooms from an earlier build stay in use.
			if (C4System.Instance.SystemRoot == null)
			{
				MessageBox.Show("Cannot obtain room information."); return;
			}

			rooms_.Clear();

			// iterate through the rooms adding ids to the hashtable
			foreach (Site site in C4System.Instance.SystemRoot.Sites)
			{
				foreach (Building building in site.Buildings)
				{
					foreach (Floor floor in building.Floors)
					{
						foreach (Room room in floor.Rooms)
						{
							// The key is cast to uint because refresh looks rooms up with uint
							// ids, and a boxed int key would not equal a boxed uint. Hashtable.Add
							// throws on a repeated key, so each room ID must appear only once in
							// the whole tree.
							rooms_.Add((uint)room.ID, room);
						}
					}
				}
			}
		}

 		void build_hash_tables()
		{
			// Both tables are replaced by the manager's results. A null result is replaced by an
			// empty table, because refresh still iterates it.
			users_  = AccessControlManager.GetUsers();
			// A failure here returns before groups and rooms are fetched, so those tables keep
			// their previous contents.
			if (users_ == null)
			{
				users_ = new Hashtable();
				MessageBox.Show("Unable to retrieve user list"); return;
			}
			groups_ = AccessControlManager.GetGroups();
			if (groups_ == null)
			{
				groups_ = new Hashtable();
				MessageBox.Show("Unable to retrieve group list"); return;
			}

			build_rooms();
		}

		/// <summary>
		/// Group rows have only three cells, so the last three headers are blanked in the group
		/// view.
		/// </summary>
		void set_headers()
		{
			if (user_view_)
			{
				sub_header_.Text = "Users";
				column_header_1_.Text = "Fullname";
				column_header_2_.Text = "Login Name";
				column_header_3_.Text = "Email";
				column_header_4_.Text = "Phone";
				column_header_5_.Text = "Group Membership";
				column_header_6_.Text = "Superuser";
			}
			else
			{
				sub_header_.Text = "Groups";
				column_header_1_.Text = "Name";
				column_header_2_.Text = "Assigned Areas";
				column_header_3_.Text = "Administrator For";
				column_header_4_.Text = "";
				column_header_5_.Text = "";
				column_header_6_.Text = "";
			}
		}

		void refresh()
		{
			// This is set before any work, because a MessageBox shown during the rebuild can
			// trigger Paint, which would otherwise start a second refresh.
			loaded_ = true;
			list_view_.SuspendLayout();
			sub_header_.SuspendLayout();

			// The old rows and their tags go away, so any buttons that relied on a selection are
			// turned off first.
			disable_buttons();
			list_view_.Items.Clear();
			set_headers();
			build_hash_tables();

			if (user_view_)
			{
				foreach (User user in users_.Values)
				{
					ListViewItem item = new ListViewItem(user.Fullname);
					item.Tag = user;
					item.SubItems.Add(user.Login);
					item.SubItems.Add(user.Email);
					item.SubItems.Add(user.Phone);
					string membership = "unassigned";
					if (user.Superuser)
					{
						// if superuser add group membership automatically per updated UI Spec
						membership = "All";
					}
					else
					{
						// first marks whether the default text has been replaced. The first id
						// clears "unassigned", and every name gets ", " appended, which TrimEnd
						// removes at the end. For example, ids 3 and 7 where only group 3 is known
						// would give "Name3, GID: 7". With no ids, the text stays "unassigned".
						bool first = false;
						foreach (uint gid in user.group_ids_)
						{
							if (!first)
							{
								membership = "";
								first = true;
							}
							// An id with no matching group is still listed as "GID: n", so missing
							// groups stay visible.
							Group group = groups_[gid] as Group;
							if (group != null)
								membership += group.Name + ", ";
							else
								membership += "GID: " + gid + ", ";
						}
						membership = membership.TrimEnd(',', ' ');
					}
					
					item.SubItems.Add(membership);
					item.SubItems.Add(user.Superuser ? "yes" : "no");

					list_view_.Items.Add(item);
				}
			}
			else
			{
				foreach (Group group in groups_.Values)
				{
					ListViewItem item = new ListViewItem(group.Name);
					item.Tag = group;

					// The rooms and admin columns use the same first-flag and TrimEnd pattern as
					// group membership, with "no rooms" and "none" as their defaults.
					string rooms = "no rooms";
					bool first = false;
					foreach (uint rid in group.room_ids_)
					{
						if (!first)
						{
							rooms = "";
							first = true;
						}
						Room room = rooms_[rid] as Room;
						if (room != null)
							rooms += room.Name + ", ";
						else
							rooms += "RID: " + rid + ", ";
					}
					rooms = rooms.TrimEnd(',', ' ');
					item.SubItems.Add(rooms);

					string admins = "none";
					first = false; 
					foreach (uint gid in group.admin_gids_)
					{
						if (!first)
						{
							admins = "";
							first = true;
						}
						 Group admin = groups_[gid] as Group;
						if (admin != null)
							admins += admin.Name + ", ";
						else
							admins += "GID: " + gid + ", ";
					}
					admins = admins.TrimEnd(',', ' ');
					item.SubItems.Add(admins);

					list_view_.Items.Add(item);
				}
			}
			// Add needs no selection, so it is the only button re-enabled here.
			add_button_.Enabled = true;

			sub_header_.ResumeLayout(false);
			list_view_.ResumeLayout(false);
		}

		public void OnNavSelectionChanged(object item)
		{
			// Only the exact text "Users" selects the user view; any other item shows groups.
			if (item.ToString() == "Users")
				user_view_ = true;
			else
				user_view_ = false;

			refresh();
		}

	    private void list_view__SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// One selected item allows both Modify and Remove. Several allow only Remove, because
			// the dialogs edit one item. None disables both.
			if (list_view_.SelectedItems.Count == 1)
			{
				mod_button_.Enabled = true;
				rem_button_.Enabled = true;
			}
			else if (list_view_.SelectedItems.Count > 1)
			{
				mod_button_.Enabled = false;
				rem_button_.Enabled = true;
			}
			else
			{
				mod_button_.Enabled = false;
				rem_button_.Enabled = false;
			}
		}

		private void list_view__DoubleClick(object sender, System.EventArgs e)
		{
			// Double-click goes through the Modify handler, including its single-selection check
			// and the refresh that follows.
			mod_button__Click(sender,e);
		}

		/// <summary>
		/// Walks the tree depth-first and adds every checked node whose tag is a Room to the group.
		/// Nodes with other tags are not added, but their children are still visited.
		/// </summary>
		void do_room_tree(Group grp, TreeNode node)
		{
			foreach (TreeNode child_node in node.Nodes)
			{
				Room room = child_node.Tag as Room;
				if (room != null && child_node.Checked)
					AccessControlManager.AddRoomToGroup(grp, room);
				do_room_tree(grp, child_node);
			}
		}

		/// <summary>
		/// Checks every node at any depth whose Room has this ID, so a room placed under several
		/// nodes gets all of them checked.
		/// </summary>
		void check_room_tree(uint id, TreeNode node)
		{
			foreach (TreeNode child_node in node.Nodes)
			{
				Room room = child_node.Tag as Room;
				if (room != null && room.ID == (int) id)
				{
					child_node.Checked = true;
				}
				check_room_tree(id, child_node);
			}
		}

		void show_user_form(bool modify)
		{
			UserForm form = new UserForm();

			foreach (Group group in groups_.Values)
				form.groups_checked_list_box_.Items.Add(group);

			uint user_id = 0;
			if (modify)
			{
				form.Text = "Modify User";
				foreach (ListViewItem item in list_view_.SelectedItems)
				{
					User user = item.Tag as User;
					user_id = user.Id;
					if (user != null)
					{
						form.fullname_text_box_.Text = user.Fullname;
						form.login_text_box_.Text = user.Login;
						form.email_text_box_.Text = user.Email;
						form.phone_text_box_.Text = user.Phone;
						form.password_text_box_.Text = user.Password;
						form.verify_text_box_.Text = user.Password; 
						form.superuser_check_box_.Checked = user.Superuser;
						// A superuser with at least one group id gets every group checked; a
						// superuser with no group ids gets none checked.
						foreach (uint group_id in user.group_ids_)
						{
							for (int i=0; i < form.groups_checked_list_box_.Items.Count; i++)
							{
								Group group = form.groups_checked_list_box_.Items[i] as Group;
								if ((group != null && group.Id == group_id) || user.Superuser)
									form.groups_checked_list_box_.SetItemChecked(i, true);
							}
						}
					}
				}
			}

			// The check uses the login text already in the form. In modify mode that is the
			// selected user's login, and if the controller is not virtual the dialog is never
			// shown.
			if (C4System.Instance.Controller.isUserLoggedIn(form.login_text_box_.Text) && !C4System.Instance.Controller.isVirtual())
			{
				MessageBox.Show("Cannot change this user, since you are currently logged in.");
			}
			else if (form.ShowDialog() == DialogResult.OK)
			{
				// A fresh User is built from the form. In modify mode it carries the selected id,
				// so the manager updates that record.
				User user = new User();

				user.Login		= form.login_text_box_.Text;
				user.Email		= form.email_text_box_.Text;
				user.Fullname	= form.fullname_text_box_.Text;
				user.Password	= form.password_text_box_.Text;
				user.Phone		= form.phone_text_box_.Text;
				user.Superuser	= form.superuser_check_box_.Checked;

				if (modify)
				{
					user.Id = user_id;
					AccessControlManager.ModUser(user);
				}
				else
					AccessControlManager.AddUser(user);

				// Id is a uint, so this is true only when it is zero after the add or modify call,
				// which the code treats as a failed save.
				if (user.Id <= 0)
				{
					MessageBox.Show("User not added. User login must be unique."); return;
				}

				// Group links are cleared only for non-superusers. For a superuser, the checked
				// groups are added on top of the existing ones.
				if (modify && !user.Superuser)
					AccessControlManager.ClearGroupsFromUser(user);

				foreach (Group group in form.groups_checked_list_box_.CheckedItems)
					AccessControlManager.AddGroupToUser(user, group);				
			}

			form.Dispose();
		}

		/// <summary>
		/// In modify mode, existing permissions are updated in place; for a new group they are
		/// added.
		/// </summary>
		void perm_to_group(Group grp, Permission perm, bool modify)
		{
			if (modify)
				AccessControlManager.ModPermOnGroup(grp, perm);
			else
				AccessControlManager.AddPermToGroup(grp, perm);
		}

		void show_group_form(bool modify)
		{
			GroupForm form = new GroupForm();

			uint group_id = 0;

			if (modify)
			{
				form.Text = "Modify Group";
				foreach (ListViewItem item in list_view_.SelectedItems)
				{
					Group group = item.Tag as Group;
					if (group != null)
					{
						group_id = group.Id;
						form.name_text_box_.Text = group.Name;
						// Permissions are looked up by area name. An area with no entry leaves its
						// three boxes as the form built them.
						Permission p = group.permissions_["schedule"] as Permission;
						if (p != null) form.set_perm_checks(form.schedule_check_box_read_,form.schedule_check_box_write_,form.schedule_check_box_execute_, p);
						p = group.permissions_["alarms"] as Permission;
						if (p != null) form.set_perm_checks(form.alarm_check_box_read_,form.alarm_check_box_write_,form.alarm_check_box_execute_, p);
						p = group.permissions_["modes"] as Permission;
						if (p != null) form.set_perm_checks(form.modes_check_box_read_,form.modes_check_box_write_,form.modes_check_box_execute_, p);
						p = group.permissions_["security"] as Permission;
						if (p != null) form.set_perm_checks(form.security_check_box_read_,form.security_check_box_write_,form.security_check_box_execute_, p);
						p = group.permissions_["media"] as Permission;
						if (p != null) form.set_perm_checks(form.media_check_box_read_,form.media_check_box_write_,form.media_check_box_execute_, p);
						p = group.permissions_["comfort"] as Permission;
						if (p != null) form.set_perm_checks(form.comfort_check_box_read_,form.comfort_check_box_write_,form.comfort_check_box_execute_, p);
						p = group.permissions_["lights"] as Permission;
						if (p != null) form.set_perm_checks(form.lights_check_box_read_,form.lights_check_box_write_,form.lights_check_box_execute_, p);

						// The group being edited is left out of its own admin choices.
						foreach (Group grp in groups_.Values)
							if (group_id != grp.Id)  // we only show other groups here
								form.groups_checked_list_box_.Items.Add(grp);

						foreach (uint gid in group.admin_gids_)
						{
							for (int i=0; i < form.groups_checked_list_box_.Items.Count; i++)
							{
								Group grp = form.groups_checked_list_box_.Items[i] as Group;
								if (grp != null)
								{
									if (grp.Id == gid)
										form.groups_checked_list_box_.SetItemChecked(i, true);
								}
							}
						}
					}

					// do tree for rooms
					foreach (uint rid in group.room_ids_)
					{
						foreach (TreeNode node in form.room_tree_.Nodes)
						{
							check_room_tree(rid, node);
						}
					}
				}
			}
			else
			{
				foreach (Group group in groups_.Values)
					form.groups_checked_list_box_.Items.Add(group);
			}

			if (form.ShowDialog() == DialogResult.OK)
			{
				Group group = new Group();
				group.Name = form.name_text_box_.Text;

				if (modify)
				{
					group.Id = group_id;
					AccessControlManager.ModGroup(group);
				}
				else
					AccessControlManager.AddGroup(group);

				// As in show_user_form, an Id of zero is treated as a failed save, and the
				// permissions below are never written.
				if (group.Id <= 0)
				{
					MessageBox.Show("Group not added. Group name must be unique."); return;
				}

				// check state of any check box,
				// if true add in a usage permission
				bool checkbox = false;
				// The "info" permission gets read, write and execute all set to one value: true
				// when at least one admin group is checked, otherwise all false.
				if (form.groups_checked_list_box_.CheckedItems.Count > 0)
					checkbox = true;
				perm_to_group(group, new Permission("info", "c4.info.users", checkbox, checkbox, checkbox), modify);
				perm_to_group(group, new Permission("security", "c4.security", form.security_check_box_read_.Checked, form.security_check_box_write_.Checked, form.security_check_box_execute_.Checked), modify);
				perm_to_group(group, new Permission("alarms", "c4.alarms", form.alarm_check_box_read_.Checked, form.alarm_check_box_write_.Checked, form.alarm_check_box_execute_.Checked), modify);
				perm_to_group(group, new Permission("modes", "c4.modes", form.modes_check_box_read_.Checked, form.modes_check_box_write_.Checked, form.modes_check_box_execute_.Checked), modify);
				perm_to_group(group, new Permission("schedule", "c4.schedule", form.schedule_check_box_read_.Checked, form.schedule_check_box_write_.Checked, form.schedule_check_box_execute_.Checked), modify);
				perm_to_group(group, new Permission("media", "c4.media", form.media_check_box_read_.Checked, form.media_check_box_write_.Checked, form.media_check_box_execute_.Checked), modify);
				perm_to_group(group, new Permission("comfort", "c4.comfort", form.comfort_check_box_read_.Checked, form.comfort_check_box_write_.Checked, form.comfort_check_box_execute_.Checked), modify);
				perm_to_group(group, new Permission("lights", "c4.lights", form.lights_check_box_read_.Checked, form.lights_check_box_write_.Checked, form.lights_check_box_execute_.Checked), modify);

				// Rooms and admin groups are cleared and then rebuilt from the dialog, so anything
				// left unchecked is removed; permissions are not cleared, only updated.
				if (modify)
				{ // clear before adding
					AccessControlManager.ClearRoomsFromGroup(group);
					AccessControlManager.ClearAdminsFromGroup(group);
				}

				foreach (Group grp in form.groups_checked_list_box_.CheckedItems)
					AccessControlManager.AddAdminToGroup(group, grp);

				foreach (TreeNode node in form.room_tree_.Nodes)
				{
					do_room_tree(group, node);
				}

				form.Dispose();
			}
		}

		/// <summary>
		/// refresh runs whether the dialog was confirmed or cancelled.
		/// </summary>
		private void add_button__Click(object sender, System.EventArgs e)
		{
			if (user_view_)
			{
				show_user_form(false);
			}
			else
			{
				show_group_form(false);
			}
			
			refresh();
		}

		private void mod_button__Click(object sender, System.EventArgs e)
		{
			// Anything other than exactly one selected item is rejected, since each dialog edits a
			// single user or group.
			if (list_view_.SelectedItems.Count != 1)
			{
				MessageBox.Show("More than one item was selected in the list !!!");
				return;
			}

			if (user_view_)
			{
				show_user_form(true);
			}
			else
			{
				show_group_form(true);
			}
			
			refresh();
		}

		private void rem_button__Click(object sender, System.EventArgs e)
		{
			// Taken before the prompt, so the items removed are the ones it names.
			ListViewItem[] selected = new ListViewItem[list_view_.SelectedItems.Count];
			list_view_.SelectedItems.CopyTo(selected, 0);
			if (user_view_)
			{
				// The prompt lists the login of each selected user, separated by spaces, after
				// "Really delete".
				string temp_string = "";
				foreach (ListViewItem item in list_view_.SelectedItems)
				{
					User user = item.Tag as User;
					temp_string += " " + user.Login;
				}

				DialogResult result = MessageBox.Show("Really delete" + temp_string + "?", "Remove Users", MessageBoxButtons.OKCancel);
				
				// Cancelling returns without a refresh, so the list and selection stay as they
				// were.
				if (result != DialogResult.OK) 
					return;

				foreach (ListViewItem item in selected)
				{
					User user = item.Tag as User;
					if (user != null)
						AccessControlManager.RemUser(user);
				}
			}
			else
			{
				string temp_string = "";
				foreach (ListViewItem item in list_view_.SelectedItems)
				{
					Group group = item.Tag as Group;
					temp_string += " " + group.Name;
				}

				// Groups follow the same pattern as users, with the prompt built from group names.
				DialogResult result = MessageBox.Show("Really delete" + temp_string + "?", "Remove Groups", MessageBoxButtons.OKCancel);
				
				if (result != DialogResult.OK) 
					return;

				foreach (ListViewItem item in selected)
				{
					Group group = item.Tag as Group;
					if (group != null)
						AccessControlManager.RemGroup(group);
				}
			}

			refresh();
		}
	}
}
