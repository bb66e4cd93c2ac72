using System;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;

namespace Quasario.Designer.AccessControl
{
	/// <summary>
	/// Add / modify group dialog: the group name, its permissions per area, the groups it
	/// administers and the rooms assigned to it. AccessControlViewControl fills and reads it.
	/// </summary>
	public class GroupForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The name box, the list of groups, the room tree and the permission check boxes are
		/// public so that AccessControlViewControl can fill and read them.
		/// </summary>
		public System.Windows.Forms.TextBox name_text_box_;
		private System.Windows.Forms.Label name_label_;
		private System.Windows.Forms.GroupBox perm_group_box_;
		private System.Windows.Forms.GroupBox admin_group_box_;
		private System.Windows.Forms.GroupBox room_group_box_;
		public System.Windows.Forms.CheckedListBox groups_checked_list_box_;
		public System.Windows.Forms.TreeView room_tree_;
		private System.Windows.Forms.Button ok_button_;
		private System.Windows.Forms.Button cancel_button_;

		public CheckBox schedule_check_box_read_, schedule_check_box_write_, schedule_check_box_execute_;
		public CheckBox alarm_check_box_read_, alarm_check_box_write_, alarm_check_box_execute_;
		public CheckBox modes_check_box_read_, modes_check_box_write_, modes_check_box_execute_;
		public CheckBox security_check_box_read_, security_check_box_write_, security_check_box_execute_;
		public CheckBox media_check_box_read_, media_check_box_write_, media_check_box_execute_;
		public CheckBox comfort_check_box_read_, comfort_check_box_write_, comfort_check_box_execute_;
		public CheckBox lights_check_box_read_, lights_check_box_write_, lights_check_box_execute_;

		public GroupForm()
		{
			InitializeComponent();

			build_room_tree();
			// OK stays disabled until the name holds something other than spaces. Setting
			// name_text_box_.Text from outside raises TextChanged and re-evaluates this.
			this.ok_button_.Enabled = false;
		}

		private void InitializeComponent()
		{
			this.name_label_ = new System.Windows.Forms.Label();
			this.name_text_box_ = new System.Windows.Forms.TextBox();
			this.perm_group_box_ = new System.Windows.Forms.GroupBox();
			this.admin_group_box_ = new System.Windows.Forms.GroupBox();
			this.room_group_box_ = new System.Windows.Forms.GroupBox();
			this.groups_checked_list_box_ = new System.Windows.Forms.CheckedListBox();
			this.room_tree_ = new System.Windows.Forms.TreeView();
			this.ok_button_ = new System.Windows.Forms.Button();
			this.cancel_button_ = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// name_label_
			// 
			this.name_label_.Location = new System.Drawing.Point(8, 8);
			this.name_label_.Size = new System.Drawing.Size(96, 23);
			this.name_label_.Text = "* Group Name";
			this.name_label_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// name_text_box_
			// 
			this.name_text_box_.Location = new System.Drawing.Point(112, 8);
			this.name_text_box_.MaxLength = 24;
			this.name_text_box_.Name = "name_text_box_";
			this.name_text_box_.Size = new System.Drawing.Size(232, 20);
			this.name_text_box_.TabIndex = 1;
			this.name_text_box_.TextChanged += new System.EventHandler(this.name_text_box__TextChanged);
			// 
			// perm_group_box_: one row per area, read / write / execute
			// 
			this.perm_group_box_.Location = new System.Drawing.Point(8, 40);
			this.perm_group_box_.Size = new System.Drawing.Size(336, 200);
			this.perm_group_box_.TabIndex = 2;
			this.perm_group_box_.TabStop = false;
			this.perm_group_box_.Text = "Permissions";
			string[] columns = { "Read", "Write", "Execute" };
			for (int i = 0; i < columns.Length; i++)
				add_perm_label(columns[i], 112 + i * 72, 16, 72);
			add_perm_row("Schedule", 0, out schedule_check_box_read_, out schedule_check_box_write_, out schedule_check_box_execute_);
			add_perm_row("Alarms", 1, out alarm_check_box_read_, out alarm_check_box_write_, out alarm_check_box_execute_);
			add_perm_row("Modes", 2, out modes_check_box_read_, out modes_check_box_write_, out modes_check_box_execute_);
			add_perm_row("Security", 3, out security_check_box_read_, out security_check_box_write_, out security_check_box_execute_);
			add_perm_row("Media", 4, out media_check_box_read_, out media_check_box_write_, out media_check_box_execute_);
			add_perm_row("Comfort", 5, out comfort_check_box_read_, out comfort_check_box_write_, out comfort_check_box_execute_);
			add_perm_row("Lights", 6, out lights_check_box_read_, out lights_check_box_write_, out lights_check_box_execute_);
			// 
			// groups_checked_list_box_
			// 
			this.groups_checked_list_box_.CheckOnClick = true;
			this.groups_checked_list_box_.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groups_checked_list_box_.Name = "groups_checked_list_box_";
			this.groups_checked_list_box_.Sorted = true;
			this.groups_checked_list_box_.TabIndex = 4;
			// 
			// admin_group_box_
			// 
			this.admin_group_box_.Controls.Add(this.groups_checked_list_box_);
			this.admin_group_box_.Location = new System.Drawing.Point(8, 248);
			this.admin_group_box_.Size = new System.Drawing.Size(336, 128);
			this.admin_group_box_.TabIndex = 3;
			this.admin_group_box_.TabStop = false;
			this.admin_group_box_.Text = "Administrator For";
			// 
			// room_tree_
			// 
			this.room_tree_.CheckBoxes = true;
			this.room_tree_.Dock = System.Windows.Forms.DockStyle.Fill;
			this.room_tree_.Name = "room_tree_";
			this.room_tree_.TabIndex = 6;
			// 
			// room_group_box_
			// 
			this.room_group_box_.Controls.Add(this.room_tree_);
			this.room_group_box_.Location = new System.Drawing.Point(352, 8);
			this.room_group_box_.Size = new System.Drawing.Size(248, 368);
			this.room_group_box_.TabIndex = 5;
			this.room_group_box_.TabStop = false;
			this.room_group_box_.Text = "Assigned Areas";
			// 
			// ok_button_
			// 
			this.ok_button_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ok_button_.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok_button_.Location = new System.Drawing.Point(432, 384);
			this.ok_button_.Name = "ok_button_";
			this.ok_button_.TabIndex = 7;
			this.ok_button_.Text = "Ok";
			// 
			// cancel_button_
			// 
			this.cancel_button_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancel_button_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel_button_.Location = new System.Drawing.Point(520, 384);
			this.cancel_button_.Name = "cancel_button_";
			this.cancel_button_.TabIndex = 8;
			this.cancel_button_.Text = "Cancel";
			// 
			// GroupForm
			// 
			this.AcceptButton = this.ok_button_;
			this.CancelButton = this.cancel_button_;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(608, 416);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.name_label_,
			this.name_text_box_,
			this.perm_group_box_,
			this.admin_group_box_,
			this.room_group_box_,
			this.ok_button_,
			this.cancel_button_});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GroupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Add Group";
			this.ResumeLayout(false);
		}

		private void add_perm_label(string text, int x, int y, int width)
		{
			Label label = new Label();
			label.Location = new Point(x, y);
			label.Size = new Size(width, 20);
			label.Text = text;
			label.TextAlign = ContentAlignment.MiddleLeft;
			perm_group_box_.Controls.Add(label);
		}

		private void add_perm_row(string area, int row, out CheckBox read, out CheckBox write, out CheckBox execute)
		{
			// Rows are 22 px apart from y = 38. Lights (row 6) sits at 170 and ends at 190, inside
			// the 200 px permissions box. The check boxes at x 112, 184 and 256 line up under the
			// column labels.
			int y = 38 + row * 22;
			add_perm_label(area, 16, y, 96);
			read = add_perm_check(112, y);
			write = add_perm_check(184, y);
			execute = add_perm_check(256, y);
		}

		private CheckBox add_perm_check(int x, int y)
		{
			CheckBox check = new CheckBox();
			check.Location = new Point(x, y);
			check.Size = new Size(20, 20);
			perm_group_box_.Controls.Add(check);
			return check;
		}

		// rooms are tagged with their Room, the levels above them only hold them
		void build_room_tree()
		{
			// With no system root the tree stays empty.
			if (C4System.Instance.SystemRoot == null)
				return;

			foreach (Site site in C4System.Instance.SystemRoot.Sites)
			{
				TreeNode site_node = room_tree_.Nodes.Add(site.Name);
				foreach (Building building in site.Buildings)
				{
					TreeNode building_node = site_node.Nodes.Add(building.Name);
					foreach (Floor floor in building.Floors)
					{
						TreeNode floor_node = building_node.Nodes.Add(floor.Name);
						foreach (Room room in floor.Rooms)
							floor_node.Nodes.Add(new TreeNode(room.Name) { Tag = room });
					}
				}
			}
			// All levels start expanded, so every room is visible.
			room_tree_.ExpandAll();
		}

		/// <summary>
		/// This sets one area's read, write and execute boxes from a Permission.
		/// </summary>
		public void set_perm_checks(CheckBox r, CheckBox w, CheckBox x, Permission p)
		{
			r.Checked = p.Read;
			w.Checked = p.Write;
			x.Checked = p.Execute;
		}

		private void name_text_box__TextChanged(object sender, System.EventArgs e)
		{
			// Only spaces are trimmed, so any other character counts toward a non-empty name.
			ok_button_.Enabled = name_text_box_.Text.Trim(' ').Length > 0;
		}
	}
}
