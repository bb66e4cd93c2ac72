/*
 * Shows a fixed two-entry list, Users and Groups, in the designer's navigation pane and passes the
 * chosen entry's text to its agent. InitializeComponent builds the header and list layout. The
 * entries and their icons are added only when the Load event fires. A selection change is
 * forwarded to the agent's FireSelectionChanged, so the agent passed to the constructor must not
 * be null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;
using Quasario.Client;

namespace Quasario.Designer.AccessControl
{
	public class AccessControlNavControl : System.Windows.Forms.UserControl
	{
		// MEMBER VARIABLES

		private AccessControlAgent agent_;

		/// <summary>
		/// Docked at the top with the caption "Selected View", while the list fills the space below
		/// it.
		/// </summary>
		private GradientPanel	header_;

		private System.Windows.Forms.ListView list_view_;
		private System.Windows.Forms.ColumnHeader column_header;
		
		//******************************************************************
	    //	Method				: AccessControlNavControl()
		//	Description			: Creates a new instance of AccessControlNavControl
		//******************************************************************
		public AccessControlNavControl(AccessControlAgent agent)
		{
			InitializeComponent();
			
			// The 'Agent' is what the node references here - we need to
			// know what agent this NavControl is refering to
			agent_ = agent;
		}

		//******************************************************************
	    //	Method				: Dispose()
		//	Description			: Release the resources of this object when
		//						  the designer is closed
		//******************************************************************
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		//******************************************************************
	    //	Method				: InitializeComponent()
		//	Description			: Position & show all the gui controls 
		//						  on the control.
		//******************************************************************
		//******************************************************************
		// BEGIN Initialize Forms Generated Stuff
		//******************************************************************
		private void InitializeComponent()
		{
			this.header_ = new GradientPanel();
			this.list_view_ = new System.Windows.Forms.ListView();
			this.column_header = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// header_
			// 
			this.header_.Dock = DockStyle.Top;
			this.header_.HasBottomBorder = true;
			this.header_.HasTopBorder = false;
			this.header_.Location = new Point(0, 0);
			this.header_.Name = "header_";
			this.header_.PanelType = GradientPanelType.Header;
			this.header_.Size = new Size(215, 23);
			this.header_.TabIndex = 11;
			this.header_.Text = "Selected View";
			// 
			// list_view_
			// 
			this.list_view_.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.list_view_.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.column_header});
			this.list_view_.Dock = System.Windows.Forms.DockStyle.Fill;
			this.list_view_.ForeColor = System.Drawing.SystemColors.WindowText;
			this.list_view_.FullRowSelect = true;
			this.list_view_.HideSelection = false;
			this.list_view_.Location = new System.Drawing.Point(0, 23);
			this.list_view_.MultiSelect = false;
			this.list_view_.Name = "list_view_";
			this.list_view_.Size = new System.Drawing.Size(215, 257);
			this.list_view_.TabIndex = 9;
			this.list_view_.View = System.Windows.Forms.View.List;
			this.list_view_.SelectedIndexChanged += new System.EventHandler(this.list_view_SelectedIndexChanged);
			// 
			// column_header
			// 
			this.column_header.Text = "";
			this.column_header.Width = 234;
			// 
			// AccessControlNavControl
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.list_view_);
			this.Controls.Add(this.header_);
			this.Name = "NavigationControl";
			this.Size = new System.Drawing.Size(215, 280);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}
		//******************************************************************
		// END Initialize Forms Generated Stuff
		//******************************************************************
		private void OnLoad(object sender, System.EventArgs e)
		{
			// Forces a pending repaint so the control is drawn before the icons are loaded.
			Update();

			Cursor.Current = Cursors.WaitCursor;

			// Clearing first and building a new image list means a repeated Load still leaves just
			// the two entries and two icons.
			list_view_.Items.Clear();
			list_view_.SmallImageList = new ImageList();
			list_view_.SmallImageList.ImageSize = new Size(16, 16);

			// Load 'Users'
			ListViewItem itemUsers = new ListViewItem("Users");
			// Images.Add returns the new image's index, so Users gets icon 0 and Groups gets icon
			// 1.
			itemUsers.ImageIndex = list_view_.SmallImageList.Images.Add(
				C4System.Instance.FileManager.LoadImage("locations_sm\\user.gif"), Color.Transparent);
			list_view_.Items.Add(itemUsers);

			// Load Groups
			ListViewItem itemGroups = new ListViewItem("Groups");
			itemGroups.ImageIndex = list_view_.SmallImageList.Images.Add(
				C4System.Instance.FileManager.LoadImage("locations_sm\\group.gif"), Color.Transparent);
			list_view_.Items.Add(itemGroups);

			Cursor.Current = Cursors.Default;
		}

		private void list_view_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndexChanged also fires when a selection is removed, leaving the count at
			// zero; since MultiSelect is off, only the one-item case is passed on, and a
			// deselection sends nothing.
			if (list_view_.SelectedItems.Count == 1)
			{
				// The text sent is exactly the label set in OnLoad, "Users" or "Groups".
				agent_.FireSelectionChanged(list_view_.SelectedItems[0].Text);
			}
		}
	}
}
