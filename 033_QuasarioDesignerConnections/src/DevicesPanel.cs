/*
 * Hosts two tabs in one panel: a read-only device tree labelled "Control/AV" and a list of
 * networks. On Load it subscribes to the C4System SystemChanged and ItemAdded events, selects the
 * tree tab, and defers filling both views with BeginInvoke so the panel can paint first. The
 * network list is rebuilt from every device that has network control, under a fixed "IP Network"
 * row, and devices added later are appended. Tab switches and list selections tell
 * ConnectionsView.Instance which panel to show, passing the selected device's NetworkControl or
 * null. Handlers fired off the UI thread re-post themselves with BeginInvoke, and Dispose removes
 * the C4System subscriptions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections;

using Quasario.Designer.Interfaces;
using Quasario.Client;
using Quasario.Designer.Controls;
using TabControl = Quasario.Designer.Controls.TabControl;
using TabPage = Quasario.Designer.Controls.TabPage;

namespace Quasario.Designer.Connections
{
	/// <summary>
	/// Summary description for DevicesPanel.
	/// </summary>
	public class DevicesPanel : System.Windows.Forms.UserControl
	{
		#region Member Variables
		private TabControl m_tabControl;

		private TabPage m_controlTab;
		private TabPage m_networkTab;

		private DeviceTree m_tree;
		private NetworkList m_networkList;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// InitializeComponent must run first, because it creates m_tabControl, which the new tabs
		/// are then added to.
		/// </summary>
		public DevicesPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Setup tree
			m_tree = new DeviceTree();
			m_tree.BorderStyle = BorderStyle.None;
			m_tree.ReadOnly = true;
			// Tree selection is only forwarded to ConnectionsView; the panel itself keeps no
			// selection state.
			m_tree.SelectedItemChanged += new SelectedItemChangedEventHandler(OnSelectedItemChanged);			
			m_controlTab = new TabPage("Control/AV", m_tree);

			// Setup network list

			m_networkList = new NetworkList();
			m_networkList.SelectedIndexChanged += new EventHandler(OnSelectedNetworkChanged);
			m_networkTab = new TabPage( "Network", m_networkList );

			// Add tabs
			m_tabControl.Tabs.Add( m_controlTab );
			m_tabControl.Tabs.Add( m_networkTab );

			m_tabControl.SelectedTabChanged += new SelectedTabChangedEventHandler(OnTabChanged);

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// The C4System instance holds delegates that point at this control, so the
				// handlers attached in OnLoad are detached here.
				C4System.Instance.SystemChanged -= new SystemChangedEventHandler(OnSystemChanged);
				C4System.Instance.ItemAdded -= new ItemAddedEventHandler(OnItemAdded);
				if( components != null )
						components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Events
		private void OnLoad(object sender, EventArgs e)
		{
			// Connect to update events

			C4System.Instance.SystemChanged += new SystemChangedEventHandler(OnSystemChanged);
			// Subscribing in OnLoad rather than in the constructor means events only arrive once
			// the control has a handle, which BeginInvoke needs.
			C4System.Instance.ItemAdded += new ItemAddedEventHandler(OnItemAdded);

			// Set to control tab
			m_tabControl.SelectedTab = m_controlTab;
			
			// Initialize async to show the form quickly

			BeginInvoke( new MethodInvoker(PopulateLists));
		}


		#endregion
		/// <summary>
		/// Runs through BeginInvoke from OnLoad. Update() paints any pending invalidations first.
		/// The tree is then initialized, and OnSystemChanged is reused to build the network list.
		/// </summary>
		private void PopulateLists()
		{
			Update();
			Cursor.Current = Cursors.WaitCursor;

			m_tree.Initialize();

			OnSystemChanged();

			Cursor.Current = Cursors.Default;
		
		}
		#region Events

		/// <summary>
		/// Fully rebuilds the network list. The "IP Network" row is always first and selected, and
		/// it has no Tag, so the selection handlers map it to a null control.
		/// </summary>
		private void OnSystemChanged()
		{
			// Make sure control invoke contexts match
			if( InvokeRequired )
			{
				BeginInvoke(new SystemChangedEventHandler(OnSystemChanged));
				return;
			}

			// network list
			m_networkList.BeginUpdate();
			m_networkList.Items.Clear();

			// Add IP network

			ListViewItem ipNetwork = new ListViewItem( new string[]{ "IP Network" } );
			m_networkList.Items.Add( ipNetwork );
			ipNetwork.Selected = true;

			// Only devices whose HasNetworkControl is true get a row, and each row's Tag holds its
			// Device for later lookup.
			ArrayList devices = C4System.Instance.ItemManager.GetAllDevices();
			foreach( Device d in devices )
			{
				if( d.HasNetworkControl )
				{
					ListViewItem lvi = new ListViewItem( new string[]{ d.Name } );
					lvi.Tag = d;
					m_networkList.Items.Add( lvi );
				}
			}
			m_networkList.EndUpdate();

		}


		/// <summary>
		/// Appends a single row for a newly added device with network control and leaves every
		/// other row in place. Non-Device items are ignored.
		/// </summary>
		private void OnItemAdded(SystemItem item)
		{
			// Make sure control invoke contexts match
			if( InvokeRequired )
			{
				BeginInvoke(new ItemAddedEventHandler(OnItemAdded), new object[]{item});
				return;
			}

			if( item as Device != null )
			{
				Device dev = item as Device;
				if( dev.HasNetworkControl )
				{
					ListViewItem lvi = new ListViewItem( new string[]{ dev.Name } );
					lvi.Tag = dev;
					m_networkList.Items.Add( lvi );
				}
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_tabControl = new TabControl();
			this.SuspendLayout();
			// 
			// m_tabControl
			// 
			this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControl.HasTopBorder = false;
			this.m_tabControl.Location = new System.Drawing.Point(0, 0);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedTab = null;
			this.m_tabControl.Size = new System.Drawing.Size(240, 312);
			this.m_tabControl.TabIndex = 0;
			this.m_tabControl.TabType = Quasario.Designer.Controls.TabControlType.Deleteable;
			// 
			// DevicesPanel
			// 
			this.Controls.Add(this.m_tabControl);
			this.Name = "DevicesPanel";
			this.Size = new System.Drawing.Size(240, 312);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Acts only while the Network tab is showing. The first selected row's Tag decides the
		/// control: a Device gives its NetworkControl, and the IP row or an empty selection gives
		/// null.
		/// </summary>
		private void OnSelectedNetworkChanged(object sender, EventArgs e)
		{
			// Update the network panel if the network tab is open

			if( m_tabControl.SelectedTab == m_networkTab )
			{
				Control control = null;

				if( m_networkList.SelectedItems.Count > 0 )
				{
					ListViewItem item = m_networkList.SelectedItems[0];
					if( item != null )
					{
						Device device = item.Tag as Device;
						if( device != null )
						{
							control = device.NetworkControl;
						}
					}
				}

				ConnectionsView.Instance.SetActivePanel( m_networkTab.Text, control );
			}
		}


		#region Events
		/// <summary>
		/// The argument is ignored; m_tree.SelectedItem is read again instead.
		/// </summary>
		private void OnSelectedItemChanged(SystemItem item)
		{
			// Select the tree item

			ConnectionsView.Instance.SelectedItemChanged(m_tree.SelectedItem);
		}

		/// <summary>
		/// Any tab other than Network always clears the active control by passing null. The Network
		/// tab repeats the lookup from OnSelectedNetworkChanged.
		/// </summary>
		private void OnTabChanged(TabPage tab)
		{
			// Update control

			if( m_tabControl.SelectedTab == m_networkTab )
			{
				Control control = null;
				//Selected item
				if( m_networkList.SelectedItems.Count > 0 )
				{
					ListViewItem item = m_networkList.SelectedItems[0];
					if( item != null )
					{
						Device d = item.Tag as Device;
						if( d != null )
						{
							control = d.NetworkControl;
						}
					}
				}

				ConnectionsView.Instance.SetActivePanel( tab.Text, control );
				
			} 
			else 
			{
				ConnectionsView.Instance.SetActivePanel( tab.Text, null );
			}
		}
		#endregion
	}
}
