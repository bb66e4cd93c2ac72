/*
 * A dialog listing agents that are visible in the agents view, not yet loaded and allowed to be
 * added by the user. OK loads every selected agent through the item manager's LoadAgent.
 * Double-clicking a row loads just that agent and closes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Agents
{
	/// <summary>
	/// Summary description for AgentBrowser.
	/// </summary>
	public class AgentBrowser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.ListView m_list;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.ComponentModel.Container components = null;

		public AgentBrowser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Icon = Quasario.Designer.Controls.Utility.LoadApplicationIcon();

			ListViewItem item;
			C4System c4System = C4System.Instance;
			foreach(SystemAgent agent in c4System.ItemManager.Agents)
			{
				// Loaded agents are left out, so only agents not yet loaded are offered.
				if(agent.VisibleInAgentsView && agent.Loaded == false && agent.AllowUserToAdd)
				{
					item = new ListViewItem(new string[]{agent.Name});
					item.Tag = agent;
					m_list.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AgentBrowser));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_okButton.Location = new System.Drawing.Point(242, 8);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.TabIndex = 0;
			this.m_okButton.Text = "OK";
			this.m_okButton.Click += new System.EventHandler(this.OnClickOK);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_cancelButton.Location = new System.Drawing.Point(242, 40);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 1;
			this.m_cancelButton.Text = "Cancel";
			// 
			// m_list
			// 
			this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader1});
			this.m_list.FullRowSelect = true;
			this.m_list.Location = new System.Drawing.Point(8, 8);
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(226, 312);
			this.m_list.TabIndex = 2;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Agent Name";
			this.columnHeader1.Width = 180;
			// 
			// AgentBrowser
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(322, 326);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_list,
																		  this.m_cancelButton,
																		  this.m_okButton});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AgentBrowser";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Available Agents";
			this.ResumeLayout(false);

		}
		/// <summary>
		/// -1 means unsorted, so the first header click always sorts ascending.
		/// </summary>
		int m_sortColumn = -1;

		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// A new column sorts ascending; a repeat click on the same column flips the order.
			if (e.Column != m_sortColumn) 
			{
				// Set the sort column to the new column.
				m_sortColumn = e.Column;

				// Set the sort order to ascending by default.
				m_list.Sorting = SortOrder.Ascending;
			}
			else 
			{
				// Determine what the last sort order was and change it.
				if (m_list.Sorting == SortOrder.Ascending)
					m_list.Sorting = SortOrder.Descending;
				else
					m_list.Sorting = SortOrder.Ascending;
			}

			// Call the sort method to manually sort.
			m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting);

			Cursor.Current = Cursors.Default;
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			if (e.Button == MouseButtons.Left)
			{
				// Only a left double-click on a row acts; a double-click on empty space leaves the
				// dialog open.
				if (e.Clicks == 2)
				{
					ListViewItem item = m_list.GetItemAt(e.X, e.Y);

					if (item != null)
					{
						SystemAgent agent = item.Tag as SystemAgent;
						if (agent != null)
						{
							// Loaded is checked again, so an agent already loaded by now is not
							// loaded twice.
							if (agent.VisibleInAgentsView
								&& agent.Loaded == false)
								C4System.Instance.ItemManager.LoadAgent(agent);
						}

						// The dialog closes with OK even when the row's Tag is not an agent.
						DialogResult = DialogResult.OK;
						Close();
					}
				}
			}

			Cursor.Current = Cursors.Default;
		}

		private void OnClickOK(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// MultiSelect keeps its default, so several rows may be selected, and each is loaded
			// in turn.
			foreach(ListViewItem item in m_list.SelectedItems)
			{
				SystemAgent agent = item.Tag as SystemAgent;
				if (agent != null)
				{
					if (agent.VisibleInAgentsView
						&& agent.Loaded == false)
						C4System.Instance.ItemManager.LoadAgent(agent);
				}
			}

			// m_okButton's DialogResult is OK, so ShowDialog returns OK once this closes the form.
			this.Close();
			Cursor.Current = Cursors.Default;
		}
	}
}
