/*
 * Shows the project's loaded, visible agents in a list. For the selected agent, it puts one of the
 * agent's controls in the lower panel and passes the other to AgentsView's client pane. The list
 * follows the C4System singleton through its SystemChanged, ItemAdded and ItemRemoved events,
 * which may arrive off the UI thread and are re-posted with BeginInvoke. Every selection change
 * goes through the SelectedAgent setter, which sets the Remove button and refills both panes. Add
 * opens AgentBrowser; Remove asks the item manager to drop the agent and leaves the list row to
 * OnSystemItemRemoved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Controls;
using Quasario.Designer.Variables;
using Quasario.Designer.AccessControl;

namespace Quasario.Designer.Agents
{
	/// <summary>
	/// Summary description for AgentsPanel.
	/// </summary>
	public class AgentsPanel : System.Windows.Forms.UserControl
	{
		private Quasario.Designer.Controls.GradientPanel subHeaderPanel1;
		private System.Windows.Forms.ListView m_agentList;
		private System.Windows.Forms.Panel m_clientPanel;
		private System.Windows.Forms.Splitter m_splitter;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_addButton;
		private System.Windows.Forms.Button m_removeButton;
		private System.Windows.Forms.ToolTip m_tooltip;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		/// <summary>
		/// Backing field for SelectedAgent; always assign through the property so the Remove button
		/// and both panes stay in step.
		/// </summary>
		private Quasario.Client.SystemAgent m_selectedAgent;

		/// <summary>
		/// Controls are added in reverse of their visual order because WinForms docks the
		/// last-added control first. The header therefore sits on top, then the list and the
		/// splitter, and the client panel fills what remains.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.subHeaderPanel1 = new Quasario.Designer.Controls.GradientPanel();
			this.m_removeButton = new System.Windows.Forms.Button();
			this.m_addButton = new System.Windows.Forms.Button();
			this.m_agentList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_clientPanel = new System.Windows.Forms.Panel();
			this.m_tooltip = new System.Windows.Forms.ToolTip(this.components);
			this.subHeaderPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// subHeaderPanel1
			// 
			this.subHeaderPanel1.Controls.Add(this.m_removeButton);
			this.subHeaderPanel1.Controls.Add(this.m_addButton);
			this.subHeaderPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.subHeaderPanel1.HasBottomBorder = true;
			this.subHeaderPanel1.HasTopBorder = false;
			this.subHeaderPanel1.Location = new System.Drawing.Point(0, 0);
			this.subHeaderPanel1.Name = "subHeaderPanel1";
			this.subHeaderPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.Normal;
			this.subHeaderPanel1.Size = new System.Drawing.Size(264, 23);
			this.subHeaderPanel1.TabIndex = 0;
			this.subHeaderPanel1.Text = "Agents";
			// 
			// m_removeButton
			// 
			this.m_removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_removeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_removeButton.Location = new System.Drawing.Point(200, 1);
			this.m_removeButton.Name = "m_removeButton";
			this.m_removeButton.Size = new System.Drawing.Size(56, 21);
			this.m_removeButton.TabIndex = 1;
			this.m_removeButton.Text = "Remove";
			this.m_tooltip.SetToolTip(this.m_removeButton, "Remove the selected Agent");
			this.m_removeButton.Click += new System.EventHandler(this.OnClickRemove);
			// 
			// m_addButton
			// 
			this.m_addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_addButton.Location = new System.Drawing.Point(144, 1);
			this.m_addButton.Name = "m_addButton";
			this.m_addButton.Size = new System.Drawing.Size(48, 21);
			this.m_addButton.TabIndex = 0;
			this.m_addButton.Text = "Add...";
			this.m_tooltip.SetToolTip(this.m_addButton, "Add Agent(s) to the Project");
			this.m_addButton.Click += new System.EventHandler(this.OnClickAdd);
			// 
			// m_agentList
			// 
			this.m_agentList.BackColor = System.Drawing.SystemColors.Window;
			this.m_agentList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_agentList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader1});
			this.m_agentList.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_agentList.FullRowSelect = true;
			this.m_agentList.HideSelection = false;
			this.m_agentList.Location = new System.Drawing.Point(0, 23);
			this.m_agentList.MultiSelect = false;
			this.m_agentList.Name = "m_agentList";
			this.m_agentList.Size = new System.Drawing.Size(264, 120);
			this.m_agentList.TabIndex = 1;
			this.m_agentList.View = System.Windows.Forms.View.Details;
			this.m_agentList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
			this.m_agentList.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 174;
			// 
			// m_splitter
			// 
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_splitter.Location = new System.Drawing.Point(0, 143);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(264, 6);
			this.m_splitter.TabIndex = 2;
			this.m_splitter.TabStop = false;
			this.m_splitter.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintSplitter);
			// 
			// m_clientPanel
			// 
			this.m_clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_clientPanel.Location = new System.Drawing.Point(0, 149);
			this.m_clientPanel.Name = "m_clientPanel";
			this.m_clientPanel.Size = new System.Drawing.Size(264, 107);
			this.m_clientPanel.TabIndex = 3;
			// 
			// AgentsPanel
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_clientPanel,
																		  this.m_splitter,
																		  this.m_agentList,
																		  this.subHeaderPanel1});
			this.Name = "AgentsPanel";
			this.Size = new System.Drawing.Size(264, 256);
			this.Load += new System.EventHandler(this.OnLoad);
			this.subHeaderPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// -1 means no column has been sorted yet, so the first header click always takes the
		/// new-column branch and sorts ascending.
		/// </summary>
		int m_sortColumn = -1;

		public AgentsPanel()
		{
			InitializeComponent();

			C4System c4System = C4System.Instance;

			// C4System is a singleton that outlives this panel, so each handler added here is
			// removed again in Dispose; otherwise the singleton would keep calling a disposed
			// control.
			c4System.SystemChanged += new SystemChangedEventHandler(OnSystemChanged);
			c4System.ItemAdded     += new ItemAddedEventHandler(OnSystemItemAdded);
			c4System.ItemRemoved   += new ItemRemovedEventHandler(OnSystemItemRemoved);
			c4System.InternalMessage += new InternalMessageEventHandler(OnInternalMessage);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				C4System c4System = C4System.Instance;
				// A fresh delegate removes the earlier subscription because delegates compare
				// equal by target and method.
				c4System.SystemChanged -= new SystemChangedEventHandler(OnSystemChanged);
				c4System.ItemAdded     -= new ItemAddedEventHandler(OnSystemItemAdded);
				c4System.ItemRemoved   -= new ItemRemovedEventHandler(OnSystemItemRemoved);
				c4System.InternalMessage -= new InternalMessageEventHandler(OnInternalMessage);

				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void OnInternalMessage(string message, object state)
		{
			// Adds the variable agent unless AgentsView was initialized with HideVariables, then
			// adds the access control agent only for a C4Server target.
			if (message == "AddInternalAgents")
			{
				if ((AgentsView.Instance.InitFlags&AgentsView.InitializeFlags.HideVariables) != AgentsView.InitializeFlags.HideVariables)
					C4System.Instance.ItemManager.AddInternalAgent(new VariableAgent(), VariableManager.VariableAgentID);

				// Only add the Access Control agent for Server projects
				C4System.appTarget appTarget = C4System.Instance.ApplicationTarget();
				if (appTarget != C4System.appTarget.C4Server)
				{
					return;
				}
				C4System.Instance.ItemManager.AddInternalAgent(new AccessControlAgent(), AccessControlAgent.AccessControlAgentID);
			}
		}

		private void AddAgent(SystemAgent agent)
		{
			// A row is added only when every check passes: it is not the variable agent while
			// HideVariables is set, it is visible in this view, it is loaded, and no row already
			// holds an agent with the same ID. For example, a second ItemAdded for an agent whose
			// ID is already listed leaves the list unchanged.
			bool okToAdd = true;

			if ((agent.ID == VariableManager.VariableAgentID)
				&& (AgentsView.Instance.InitFlags&AgentsView.InitializeFlags.HideVariables) == AgentsView.InitializeFlags.HideVariables)
				okToAdd = false;

			if (agent.VisibleInAgentsView && agent.Loaded)
			{
				if (okToAdd)
				{
					foreach(ListViewItem li in m_agentList.Items)
					{
						SystemAgent x = li.Tag as SystemAgent;
						if (x != null && x.ID == agent.ID)
						{
							okToAdd = false;
							break;
						}
					}
					if (okToAdd)
					{
						ListViewItem item = new ListViewItem(agent.Name);
						item.Tag = agent;
						m_agentList.Items.Add(item);
					}
				}
			}
		}

		private void OnSystemChanged()
		{
			// The event may be raised on a worker thread. BeginInvoke re-posts the call to the UI
			// thread without blocking the sender, and the return keeps this off-thread pass from
			// touching controls.
			if(InvokeRequired)
			{
				BeginInvoke(new Quasario.Client.SystemChangedEventHandler(OnSystemChanged));
				return;
			}

			// Clearing the selection first empties both panes and disables Remove before the rows
			// are discarded and rebuilt.
			SelectedAgent = null;
			BuildAgentList();
		}

		private void OnSystemItemAdded(SystemItem item)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new ItemAddedEventHandler(OnSystemItemAdded), new object[] { item });
				return;
			}

			SystemAgent agent = item as SystemAgent;
			if(agent != null)
			{
				AddAgent(agent);
			}
		}

		private void OnSystemItemRemoved(SystemItem item)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new ItemRemovedEventHandler(OnSystemItemRemoved), new object [] { item } );
				return;
			}

			SystemAgent agent = item as SystemAgent;
			if(agent != null)
			{
				foreach(ListViewItem listItem in m_agentList.Items)
				{
					// Rows are matched by reference to the removed object, not by ID.
					if(listItem.Tag == agent)
					{
						// A selected row is deselected and the selection cleared before removal,
						// so the removed agent's controls leave both panes.
						if(listItem.Selected)
						{
							listItem.Selected = false;
							SelectedAgent = null;
						}

						listItem.Remove();
						break;
					}
				}
			}
		}

		private SystemAgent SelectedAgent
		{
			get { return m_selectedAgent; }

			set
			{
				m_selectedAgent = value;

				// Enable / Disable remove button 
				if(m_selectedAgent == null)
					m_removeButton.Enabled = false;
				else
					m_removeButton.Enabled = !m_selectedAgent.Internal;

				ShowAgentControls(m_selectedAgent);
			}
		}

		/// <summary>
		/// The agent's navigation control goes in this panel and its view (Properties) goes in
		/// AgentsView's client pane. Both panes are emptied first, even when agent is null or not
		/// loaded.
		/// </summary>
		private void ShowAgentControls(SystemAgent agent)
		{
			// Each old control is detached and disposed; the Clear below then finds nothing left.
			while(m_clientPanel.Controls.Count > 0)
			{
				Control control = m_clientPanel.Controls[0];
				m_clientPanel.Controls.Remove(control);
				control.Dispose();
			}

			m_clientPanel.Controls.Clear();

			AgentsView.Instance.SetView(null);

			if (agent == null)
				return;

			if(agent.Loaded)
			{
				// Either control may be null, and that pane then stays empty.
				Control client     = agent.CreateControl(DriverControlType.Navigation);
				Control navigation = agent.CreateControl(DriverControlType.Properties);

				if(client != null)
				{
					client.Dock = DockStyle.Fill;
					m_clientPanel.Controls.Add(client);
				}

				if(navigation != null)
				{
					navigation.Dock = DockStyle.Fill;
					AgentsView.Instance.SetView(navigation);
				}
			}
		}

		private void BuildAgentList()
		{
			// Rebuilds from scratch; AddAgent's filters decide which of the item manager's agents
			// appear.
			m_agentList.Items.Clear();

			foreach(SystemAgent agent in C4System.Instance.ItemManager.Agents)
				AddAgent(agent);
		}

		private void OnPaintSplitter(object sender, PaintEventArgs e)
		{
			Color clrBorderCenter = Scheme.BorderColor;
			// Left and right widths are 0, so only a 1-pixel top line and a 1-pixel bottom line in
			// the scheme's border colour are drawn.
			ControlPaint.DrawBorder( e.Graphics, m_splitter.ClientRectangle, clrBorderCenter, 0,ButtonBorderStyle.Solid, clrBorderCenter, 1, ButtonBorderStyle.Solid, clrBorderCenter, 0,ButtonBorderStyle.Solid, clrBorderCenter, 1, ButtonBorderStyle.Solid);
		}

		private void OnSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reset first: deselecting also raises this event, and with nothing selected the agent
			// stays null, so both panes empty.
			SelectedAgent = null;

			if( m_agentList.SelectedItems.Count > 0 )
			{
				ListViewItem item = m_agentList.SelectedItems[0];
				if(item != null)
				{
					SystemAgent agent = item.Tag as SystemAgent;
					if(agent != null)
					{
						SelectedAgent = agent;
					}
				}
			}
		}

		private void OnClickAdd(object sender, System.EventArgs e)
		{
			AgentBrowser browser = new AgentBrowser();
			browser.ShowDialog(this);
		}

		private void OnClickRemove(object sender, System.EventArgs e)
		{
			// Repeats the Internal check behind the Remove button and adds the Loaded and
			// AllowUserToDelete checks. The list row is not touched here; OnSystemItemRemoved
			// removes it on ItemRemoved.
			if( SelectedAgent != null && SelectedAgent.Loaded && !SelectedAgent.Internal && SelectedAgent.AllowUserToDelete )
			{
				if(DialogResult.Yes == MessageBox.Show(this, string.Format("Are you sure you want to remove the \"{0}\" agent from your project?\nProgramming associated with this agent will no longer be functional.", SelectedAgent.Name), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) )
                     C4System.Instance.ItemManager.RemoveItem(SelectedAgent);
			}
		}

		#region Sorting Routines
		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// Example: the first click on column 0 sets m_sortColumn to 0 and sorts ascending; a
			// second click gives descending, a third ascending again.
			if (e.Column != m_sortColumn) 
			{
				// Set the sort column to the new column.
				m_sortColumn = e.Column;

				// Set the sort order to ascending by default.
				m_agentList.Sorting = SortOrder.Ascending;
			}
			else 
			{
				// Determine what the last sort order was and change it.
				if( m_agentList.Sorting == SortOrder.Ascending)
					m_agentList.Sorting = SortOrder.Descending;
				else
					m_agentList.Sorting = SortOrder.Ascending;
			}

			// Call the sort method to manually sort.
			m_agentList.ListViewItemSorter = new ListViewItemComparer(e.Column, m_agentList.Sorting);

			Cursor.Current = Cursors.Default;
		}

		#endregion
	}
}
