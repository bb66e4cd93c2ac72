/*
 * Shows one hardware device in a two-tab view, Network and Status, with each tab hosting a panel
 * bound to that device. The constructor must run InitializeComponent first, because the tab pages
 * it uses are created there; it then attaches the panels and hands each one the device.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Sysman
{
	public class DeviceControl : System.Windows.Forms.UserControl
	{
		#region Private Fields and Properties
		private Quasario.Designer.Controls.TabControl m_tabControl;
		private Quasario.Designer.Controls.TabPage m_statusTab;
		private Quasario.Designer.Controls.TabPage m_networkTab;
		private System.ComponentModel.Container components = null;
		private HardwareDevice m_device;
		/// <summary>
		/// Panels are created with the control and never replaced; the constructor attaches them,
		/// since the designer leaves each tab's control null.
		/// </summary>
		private StatusPanel m_statusPanel = new StatusPanel();
		private NetworkPanel m_networkPanel = new NetworkPanel();
		#endregion

		#region Constructors
		public DeviceControl(HardwareDevice device)
		{
			InitializeComponent();
			m_device = device;
			m_statusTab.Control = m_statusPanel;
			m_networkTab.Control = m_networkPanel;
			m_statusPanel.Device = device;
			m_networkPanel.Device = device;
		}
		#endregion

		#region Dispose Methods
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer Methods
		private void InitializeComponent()
		{
			this.m_tabControl = new Quasario.Designer.Controls.TabControl();
			this.m_networkTab = new Quasario.Designer.Controls.TabPage();
			this.m_statusTab = new Quasario.Designer.Controls.TabPage();
			this.SuspendLayout();
			// 
			// m_tabControl
			// 
			this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControl.HasTopBorder = false;
			this.m_tabControl.Location = new System.Drawing.Point(0, 0);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedTab = null;
			this.m_tabControl.Size = new System.Drawing.Size(568, 432);
			this.m_tabControl.TabIndex = 0;
			this.m_tabControl.TabType = Quasario.Designer.Controls.TabControlType.TwoTab;
			this.m_tabControl.Tabs.AddRange(new Quasario.Designer.Controls.TabPage[] {
																						 this.m_networkTab,
																						 this.m_statusTab});
			// 
			// m_networkTab
			// 
			this.m_networkTab.Control = null;
			this.m_networkTab.Text = "Network";
			this.m_networkTab.Visible = true;
			// 
			// m_statusTab
			// 
			this.m_statusTab.Control = null;
			this.m_statusTab.Text = "Status";
			this.m_statusTab.Visible = true;
			// 
			// DeviceControl
			// 
			this.Controls.Add(this.m_tabControl);
			this.Name = "DeviceControl";
			this.Size = new System.Drawing.Size(568, 432);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
