/*
 * Shows the agent's announcements in a single-column, single-select list with New and Delete
 * buttons, and reports the current selection back to the agent. The list is rebuilt from
 * GetAnnouncements on load, after each add or remove, and whenever the agent raises
 * AnnouncementListChanged. Each item carries its Announcement in Tag. During a rebuild m_updating
 * makes the selection handler ignore changes. The code then selects an item explicitly, which runs
 * the handler to set the Delete button and call FireSelectedAnnouncementChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quasario;

namespace prirador
{
	public class NavigationControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private Quasario.Designer.Controls.GradientPanel gradientPanel1;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.ListView m_list;

		private readonly Agent m_agent;
		/// <summary>
		/// True only while UpdateList clears and refills the list, so selection changes caused by
		/// the rebuild are not passed to the agent.
		/// </summary>
		private bool m_updating = false;

		public NavigationControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Dispose removes both subscriptions, and checks for a null agent because the
		/// parameterless constructor leaves m_agent unset.
		/// </summary>
		public NavigationControl(Agent agent)
			: this()
		{
			this.m_agent = agent;
			m_agent.AnnouncementListChanged += new AnnouncementListChangedHandler(m_agent_AnnouncementListChanged);
			m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_agent != null)
				m_agent.AnnouncementListChanged -= new AnnouncementListChangedHandler(m_agent_AnnouncementListChanged);
			m_list.SelectedIndexChanged -= new System.EventHandler(this.m_list_SelectedIndexChanged);
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonNew = new System.Windows.Forms.Button();
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonNew
			// 
			this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonNew.Location = new System.Drawing.Point(158, 2);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(48, 19);
			this.buttonNew.TabIndex = 0;
			this.buttonNew.Text = "New...";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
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
			this.m_list.Size = new System.Drawing.Size(256, 233);
			this.m_list.TabIndex = 1;
			this.m_list.UseCompatibleStateImageBehavior = false;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 234;
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.Controls.Add(this.buttonDelete);
			this.gradientPanel1.Controls.Add(this.buttonNew);
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gradientPanel1.HasBottomBorder = true;
			this.gradientPanel1.HasTopBorder = false;
			this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.Light;
			this.gradientPanel1.Size = new System.Drawing.Size(256, 23);
			this.gradientPanel1.TabIndex = 2;
			this.gradientPanel1.Text = "Announcements";
			// 
			// buttonDelete
			// 
			this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDelete.Enabled = false;
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonDelete.Location = new System.Drawing.Point(208, 2);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(48, 19);
			this.buttonDelete.TabIndex = 1;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// NavigationControl
			// 
			this.Controls.Add(this.m_list);
			this.Controls.Add(this.gradientPanel1);
			this.Name = "NavigationControl";
			this.Size = new System.Drawing.Size(256, 256);
			this.Load += new System.EventHandler(this.NavigationControl_Load);
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		
		private void m_agent_AnnouncementListChanged()
		{
			// A rebuild loses the selection, so the first item is selected again, which runs the
			// selection handler once m_updating is false.
			UpdateList();
			if (m_list.Items.Count > 0)
				m_list.Items[0].Selected = true;
		}

		public void NavigationControl_Load(Object sender, System.EventArgs e)
		{
			// A control built with the parameterless constructor has no agent and stays empty.
			if (m_agent == null)
				return;
			UpdateList();
			if (m_list.Items.Count > 0)
				m_list.Items[0].Selected = true;
		}


		private void UpdateList()
		{
			m_updating = true;
			List<Announcement> annList = m_agent.GetAnnouncements();
			m_list.Items.Clear();
			// Items keep the order in which GetAnnouncements returns them.
			foreach (Announcement ann in annList)
			{
				ListViewItem item = new ListViewItem();
				item.Text = ann.Name;
				item.Tag = ann;
				m_list.Items.Add(item);
			}
			m_updating = false;
		}

		public void buttonNew_Click(Object sender, System.EventArgs e)
		{
			NewAnnouncementForm f = new NewAnnouncementForm(m_agent);
			bool bValid;
			// The same form is shown again while bValid is true, which here means the entered name
			// matched an existing item.
			do
			{
				DialogResult result = f.ShowDialog();
				bValid = false;
				if (result == DialogResult.OK)
				{
					if(m_list.Items.Count > 0)
					{
						foreach(ListViewItem item in m_list.Items)
						{
							// This is an ordinal, case-sensitive match, so "News" passes when
							// "news" exists.
							if(item.Text == f.AnnouncementName)
							{
								MessageBox.Show("Announcement '" + f.AnnouncementName + "'already exists!","Duplicate Announcement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								bValid = true;
								break;
							}
						}
					}

					if(! bValid)
					{
						Announcement newAnnouncement = new Announcement(f.AnnouncementName);
                        string errorMessage;
						int ret = m_agent.AddAnnouncement(newAnnouncement, out errorMessage);

						// A nonzero return counts as success: the list is rebuilt and its last
						// item is selected and scrolled into view.
						if (ret != 0)
						{
							UpdateList();
							if(m_list.Items.Count > 0)
							{
								m_list.Items[m_list.Items.Count-1].Selected = true;
								m_list.Items[m_list.Items.Count-1].EnsureVisible();
							}
						}
						else
						{
							MessageBox.Show(this, "Unabled to add the announcement. " + errorMessage, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
				}
			} while(bValid == true);
			f.Dispose();
		}

		private void buttonDelete_Click(Object sender, System.EventArgs e)
		{
			// Delete is enabled only while an item is selected, so index 0 is present here.
			Announcement annouc = (Announcement)m_list.SelectedItems[0].Tag;

			string msg;
			msg = "Delete the Announcement: '" + annouc.Name + "'?";
			DialogResult result = MessageBox.Show(this, msg, "Delete Announcement?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				// The index is read before the rebuild so a neighbour can be chosen afterwards.
				int sel = m_list.SelectedIndices[0];
                string errorMessage;
				if (!m_agent.RemoveAnnouncement(annouc.ID, out errorMessage))
				{
					MessageBox.Show(this, "Unabled to delete the announcement. " + errorMessage, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				UpdateList();
				if (m_list.Items.Count > 0)
				{
					// Deleting index 2 of three selects index 1. Deleting index 0 keeps index 0,
					// which is now the former second item.
					if(sel > 0)
						sel--;
					m_list.Items[sel].Selected = true;
					m_list.Items[sel].EnsureVisible();
				}
			}
		}

		private void m_list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_updating)
				return;

			buttonDelete.Enabled = (m_list.SelectedItems.Count > 0);
			// When nothing is selected, the agent is told null.
			if(m_list.SelectedItems.Count > 0)
			{
				buttonDelete.Enabled = true;
				m_agent.FireSelectedAnnouncementChanged((Announcement)m_list.SelectedItems[0].Tag);
			}
			else 
			{
				buttonDelete.Enabled = false;
				m_agent.FireSelectedAnnouncementChanged(null);
			}		
		}
	}
}
