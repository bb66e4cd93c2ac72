#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Quasario.Common;
using Quasario.Common.Driver;

#endregion

namespace prirador
{
	/// <summary>
	/// This control lists the announcements; the one selected is the command that executes it.
	/// </summary>
	public class CommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		private ListView m_list;
		private ColumnHeader columnHeader1;
		private readonly Agent m_agent;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;
		
		/// <summary>
		/// Called when the selected command changes.
		/// </summary>
		public event CodeItemChangedEventHandler CodeItemChanged;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="agent">An instance of the agent.</param>
		public CommandsControl( Agent agent )
		{
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			m_agent = agent;
			// Dispose removes this handler; a new delegate with the same target and method matches
			// it.
			m_agent.AnnouncementListChanged += new AnnouncementListChangedHandler( m_agent_AnnouncementListChanged );
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Stop listening for events
				m_agent.AnnouncementListChanged -= new AnnouncementListChangedHandler( m_agent_AnnouncementListChanged );

				if ( components != null ) 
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
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// m_list
			// 
			this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_list.FullRowSelect = true;
			this.m_list.HideSelection = false;
			this.m_list.Location = new System.Drawing.Point(0, 0);
			this.m_list.MultiSelect = false;
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(248, 296);
			this.m_list.TabIndex = 2;
			this.m_list.UseCompatibleStateImageBehavior = false;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Announcements";
			this.columnHeader1.Width = 245;
			// 
			// CommandsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_list);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(248, 296);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.DockChanged += new System.EventHandler(this.CommandsControl_DockChanged);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Clearing the items drops the selection, so the first entry is selected again to report a
		/// current announcement. With an empty list nothing is selected.
		/// </summary>
		private void m_agent_AnnouncementListChanged()
		{
			UpdateList();
			if ( m_list.Items.Count > 0 )
				m_list.Items[0].Selected = true;
		}
		
		public void CommandsControl_Load(object sender, EventArgs e)
		{
			// Load events from the agent
			UpdateList();
			
			// Select the first item in the list
			if ( m_list.Items.Count > 0 )
				m_list.Items[0].Selected = true;
		}
		
		/// <summary>
		/// Queries the agent for the current list of announcements.
		/// </summary>
		private void UpdateList()
		{
			// Retrieve the announcements from the agent
			List<Announcement> events = m_agent.GetAnnouncements();
			
			// Add the announcements to the list
			m_list.Items.Clear();
			foreach ( Announcement announcement in events )
			{
				ListViewItem item = new ListViewItem();
				item.Text = announcement.Name;
				// The Announcement is kept in Tag so the selection handler can recover its ID and
				// Name.
				item.Tag = announcement;
				
				m_list.Items.Add( item );
			}
		}
		
		/// <summary>
		/// Called when the selected index of this control changes.
		/// </summary>
		private void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( CodeItemChanged != null )
			{
				foreach( ListViewItem item in m_list.SelectedItems )
				{
					Announcement item_announcement = item.Tag as Announcement;
					DriverCommand command = new DriverCommand("execute_announcement");
					command.AddStaticParameter("id", item_announcement.ID);
					CodeItemChanged( CodeItemType.Command, "Execute Announcement '" + item_announcement.Name + "'", command.Data );
				}
			}
		}

		private void CommandsControl_DockChanged(object sender, EventArgs e)
		{
			// Always fill the parent
			if ( Dock != DockStyle.Fill )
			{
				// Assigning Dock raises DockChanged again, but Dock is then Fill, so the check
				// ends the recursion.
				Dock = DockStyle.Fill;
			}
		}
	}
}
