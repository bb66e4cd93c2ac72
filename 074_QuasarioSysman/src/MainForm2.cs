using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Sysman {
	/// <summary>
	/// The main application form.
	/// </summary>
	public class MainForm2 : Form {

		#region Member Variables

		// members created from VS designer
		private Quasario.Designer.Controls.DoubleBufferedPanel m_outputPanel;
		private Quasario.Designer.Controls.DoubleBufferedPanel m_leftPanel;
		private Quasario.Designer.Controls.DoubleBufferedPanel m_rightPanel;
		private Quasario.Designer.Controls.GradientPanel m_leftHeader;
		private Quasario.Designer.Controls.GradientPanel m_clientHeader;
		private Quasario.Designer.Controls.GradientPanel m_outputHeader;
		private System.Windows.Forms.ListView m_deviceList;
		private System.Windows.Forms.ColumnHeader m_nameColumn;
		private System.Windows.Forms.ColumnHeader m_addressColumn;
		private System.Windows.Forms.ColumnHeader m_statusColumn;
		private Quasario.Designer.Controls.GradientPanel m_leftSubHeader;
		private System.Windows.Forms.Button m_refreshButton;
		private System.Windows.Forms.Button m_addButton;
		private System.Windows.Forms.Panel m_borderPanel;
		private System.Windows.Forms.Splitter m_vertSplitter;
		private System.Windows.Forms.Splitter m_horizSplitter;
		private RichScrollBox m_outputBox;
		private System.ComponentModel.IContainer components;
		private Panel m_clientPanel;
		private GradientPanel m_disconnectHeader;
		private Button m_connectButton;
		private System.Windows.Forms.StatusBar m_statusBar;
		private Button m_disconnectButton;

		// object variables

		/// <summary>
		/// This is the sysman server type for SSDP.
		/// </summary>
		private static readonly String SysmanST = "c4:sysman";
		/// <summary>
		/// This is the ipodktt server type for SSDP.
		/// </summary>
		private static readonly String IpodST = "c4:ipdktt-e-b";
		/// <summary>
		/// This timer repeats the SSDP search while a device is rebooting.
		/// </summary>
		private Timer m_ssdpTimer;
		/// <summary>
		/// This is the current device loaded into the client panel.
		/// </summary>
		private HardwareDevice m_currentDevice;
		/// <summary>
		/// This is the current sort column for the client device list.
		/// </summary>
		private int m_sortColumn = -1;
		/// <summary>
		/// This is true when the last ConnectToDevice call could not connect.
		/// </summary>
		private bool m_connectFailed;

		#endregion

		#region Construction and Finalization

		/// <summary>
		/// Constructor.
		/// </summary>
		public MainForm2() {
			InitializeComponent();
			Icon = Quasario.Designer.Controls.Utility.LoadApplicationIcon();

			// register for SSDP events
			SSDP.NewDevice += new NewDeviceEventHandler(this.OnNewDevice);
			HardwareDevice.OutputChanged += new OutputChangedEventHandler(OnDeviceOutputChanged);

			RefreshDeviceList();
		}

		/// <summary>
		///  Disposes of any resources held by this object.
		/// </summary>
		/// <param name="disposing">
		/// true if unmanaged and managed resources should be disposed, otherwise false to only 
		/// dispose unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				SSDP.NewDevice -= new NewDeviceEventHandler(this.OnNewDevice);
				HardwareDevice.OutputChanged -= new OutputChangedEventHandler(OnDeviceOutputChanged);
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			Divelements.WizardFramework.Wizard.ActivateProduct(@"YOUR-WIZARDFRAMEWORK-LICENSE-KEY");
			Application.Run(new MainForm2());
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Initialize the form components from the visual designer.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.m_leftPanel = new Quasario.Designer.Controls.DoubleBufferedPanel();
			this.m_deviceList = new System.Windows.Forms.ListView();
			this.m_nameColumn = new System.Windows.Forms.ColumnHeader();
			this.m_addressColumn = new System.Windows.Forms.ColumnHeader();
			this.m_statusColumn = new System.Windows.Forms.ColumnHeader();
			this.m_leftSubHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_disconnectButton = new System.Windows.Forms.Button();
			this.m_addButton = new System.Windows.Forms.Button();
			this.m_refreshButton = new System.Windows.Forms.Button();
			this.m_connectButton = new System.Windows.Forms.Button();
			this.m_leftHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_outputPanel = new Quasario.Designer.Controls.DoubleBufferedPanel();
			this.m_outputBox = new RichScrollBox();
			this.m_outputHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_rightPanel = new Quasario.Designer.Controls.DoubleBufferedPanel();
			this.m_clientPanel = new System.Windows.Forms.Panel();
			this.m_disconnectHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_clientHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_borderPanel = new System.Windows.Forms.Panel();
			this.m_horizSplitter = new System.Windows.Forms.Splitter();
			this.m_vertSplitter = new System.Windows.Forms.Splitter();
			this.m_ssdpTimer = new Timer(this.components);
			this.m_leftPanel.SuspendLayout();
			this.m_leftSubHeader.SuspendLayout();
			this.m_outputPanel.SuspendLayout();
			this.m_rightPanel.SuspendLayout();
			this.m_clientPanel.SuspendLayout();
			this.m_borderPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_statusBar
			// 
			this.m_statusBar.Location = new System.Drawing.Point(0, 712);
			this.m_statusBar.Name = "m_statusBar";
			this.m_statusBar.Size = new System.Drawing.Size(1016, 22);
			this.m_statusBar.TabIndex = 0;
			// 
			// m_leftPanel
			// 
			this.m_leftPanel.Controls.Add(this.m_deviceList);
			this.m_leftPanel.Controls.Add(this.m_leftSubHeader);
			this.m_leftPanel.Controls.Add(this.m_leftHeader);
			this.m_leftPanel.Dock = DockStyle.Left;
			this.m_leftPanel.Location = new System.Drawing.Point(4, 4);
			this.m_leftPanel.Name = "m_leftPanel";
			this.m_leftPanel.Padding = new Padding(1);
			this.m_leftPanel.Size = new System.Drawing.Size(390, 704);
			this.m_leftPanel.TabIndex = 1;
			this.m_leftPanel.Paint += new PaintEventHandler(OnPaintPanelBorder);
			// 
			// m_deviceList
			// 
			this.m_deviceList.BorderStyle = BorderStyle.None;
			this.m_deviceList.Columns.AddRange(new ColumnHeader[] {
            this.m_nameColumn,
            this.m_addressColumn,
            this.m_statusColumn});
			this.m_deviceList.Dock = DockStyle.Fill;
			this.m_deviceList.FullRowSelect = true;
			this.m_deviceList.HideSelection = false;
			this.m_deviceList.Location = new System.Drawing.Point(1, 47);
			this.m_deviceList.MultiSelect = false;
			this.m_deviceList.Name = "m_deviceList";
			this.m_deviceList.Size = new System.Drawing.Size(388, 656);
			this.m_deviceList.TabIndex = 4;
			this.m_deviceList.UseCompatibleStateImageBehavior = false;
			this.m_deviceList.View = System.Windows.Forms.View.Details;
			this.m_deviceList.ItemActivate += new EventHandler(m_deviceList_ItemActivate);
			this.m_deviceList.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
			this.m_deviceList.ColumnClick += new ColumnClickEventHandler(this.OnColumnClickDeviceList);
			// 
			// m_nameColumn
			// 
			this.m_nameColumn.Text = "Name";
			this.m_nameColumn.Width = 165;
			// 
			// m_addressColumn
			// 
			this.m_addressColumn.Text = "Address";
			this.m_addressColumn.Width = 100;
			// 
			// m_statusColumn
			// 
			this.m_statusColumn.Text = "Status";
			this.m_statusColumn.Width = 100;
			// 
			// m_leftSubHeader
			// 
			this.m_leftSubHeader.Controls.Add(this.m_disconnectButton);
			this.m_leftSubHeader.Controls.Add(this.m_addButton);
			this.m_leftSubHeader.Controls.Add(this.m_refreshButton);
			this.m_leftSubHeader.Controls.Add(this.m_connectButton);
			this.m_leftSubHeader.Dock = DockStyle.Top;
			this.m_leftSubHeader.HasBottomBorder = true;
			this.m_leftSubHeader.HasTopBorder = false;
			this.m_leftSubHeader.Location = new System.Drawing.Point(1, 24);
			this.m_leftSubHeader.Name = "m_leftSubHeader";
			this.m_leftSubHeader.PanelType = GradientPanelType.HorizontalMirrored;
			this.m_leftSubHeader.Size = new System.Drawing.Size(388, 23);
			this.m_leftSubHeader.TabIndex = 5;
			// 
			// m_disconnectButton
			// 
			this.m_disconnectButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_disconnectButton.FlatStyle = FlatStyle.System;
			this.m_disconnectButton.Location = new System.Drawing.Point(320, 2);
			this.m_disconnectButton.Name = "m_disconnectButton";
			this.m_disconnectButton.Size = new System.Drawing.Size(64, 19);
			this.m_disconnectButton.TabIndex = 2;
			this.m_disconnectButton.Text = "Disconnect";
			this.m_disconnectButton.Click += new EventHandler(OnClickDisconnect);
			// 
			// m_addButton
			// 
			this.m_addButton.FlatStyle = FlatStyle.System;
			this.m_addButton.Location = new System.Drawing.Point(64, 2);
			this.m_addButton.Name = "m_addButton";
			this.m_addButton.Size = new System.Drawing.Size(56, 19);
			this.m_addButton.TabIndex = 1;
			this.m_addButton.Text = "Add...";
			this.m_addButton.Click += new System.EventHandler(this.OnClickAdd);
			// 
			// m_refreshButton
			// 
			this.m_refreshButton.FlatStyle = FlatStyle.System;
			this.m_refreshButton.Location = new System.Drawing.Point(4, 2);
			this.m_refreshButton.Name = "m_refreshButton";
			this.m_refreshButton.Size = new System.Drawing.Size(56, 19);
			this.m_refreshButton.TabIndex = 0;
			this.m_refreshButton.Text = "Refresh";
			this.m_refreshButton.Click += new System.EventHandler(this.OnClickRefresh);
			// 
			// m_connectButton
			// 
			this.m_connectButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.m_connectButton.FlatStyle = FlatStyle.System;
			this.m_connectButton.Location = new System.Drawing.Point(252, 2);
			this.m_connectButton.Name = "m_connectButton";
			this.m_connectButton.Size = new System.Drawing.Size(64, 19);
			this.m_connectButton.TabIndex = 1;
			this.m_connectButton.Text = "Connect";
			this.m_connectButton.Click += new EventHandler(OnClickConnect);
			// 
			// m_leftHeader
			// 
			this.m_leftHeader.Dock = DockStyle.Top;
			this.m_leftHeader.HasBottomBorder = true;
			this.m_leftHeader.HasTopBorder = false;
			this.m_leftHeader.Location = new System.Drawing.Point(1, 1);
			this.m_leftHeader.Name = "m_leftHeader";
			this.m_leftHeader.PanelType = GradientPanelType.Horizontal;
			this.m_leftHeader.Size = new System.Drawing.Size(388, 23);
			this.m_leftHeader.TabIndex = 0;
			this.m_leftHeader.Text = "Devices";
			// 
			// m_outputPanel
			// 
			this.m_outputPanel.Controls.Add(this.m_outputBox);
			this.m_outputPanel.Controls.Add(this.m_outputHeader);
			this.m_outputPanel.Dock = DockStyle.Bottom;
			this.m_outputPanel.Location = new System.Drawing.Point(397, 488);
			this.m_outputPanel.Name = "m_outputPanel";
			this.m_outputPanel.Padding = new Padding(1);
			this.m_outputPanel.Size = new System.Drawing.Size(615, 220);
			this.m_outputPanel.TabIndex = 3;
			this.m_outputPanel.Paint += new PaintEventHandler(OnPaintPanelBorder);
			// 
			// m_outputBox
			// 
			this.m_outputBox.BorderStyle = BorderStyle.None;
			this.m_outputBox.Dock = DockStyle.Fill;
			this.m_outputBox.Location = new System.Drawing.Point(1, 24);
			this.m_outputBox.Multiline = true;
			this.m_outputBox.Name = "m_outputBox";
			this.m_outputBox.ReadOnly = true;
			this.m_outputBox.ScrollBars = RichTextBoxScrollBars.Both;
			this.m_outputBox.Size = new System.Drawing.Size(613, 195);
			this.m_outputBox.TabIndex = 2;
			// 
			// m_outputHeader
			// 
			this.m_outputHeader.Dock = DockStyle.Top;
			this.m_outputHeader.HasBottomBorder = true;
			this.m_outputHeader.HasTopBorder = false;
			this.m_outputHeader.Location = new System.Drawing.Point(1, 1);
			this.m_outputHeader.Name = "m_outputHeader";
			this.m_outputHeader.PanelType = GradientPanelType.HorizontalMirrored;
			this.m_outputHeader.Size = new System.Drawing.Size(613, 23);
			this.m_outputHeader.TabIndex = 1;
			this.m_outputHeader.Text = "Output";
			// 
			// m_rightPanel
			// 
			this.m_rightPanel.Controls.Add(this.m_clientPanel);
			this.m_rightPanel.Controls.Add(this.m_clientHeader);
			this.m_rightPanel.Dock = DockStyle.Fill;
			this.m_rightPanel.Location = new System.Drawing.Point(397, 4);
			this.m_rightPanel.Name = "m_rightPanel";
			this.m_rightPanel.Padding = new Padding(1);
			this.m_rightPanel.Size = new System.Drawing.Size(615, 481);
			this.m_rightPanel.TabIndex = 5;
			this.m_rightPanel.Paint += new PaintEventHandler(OnPaintPanelBorder);
			// 
			// m_clientPanel
			// 
			this.m_clientPanel.Controls.Add(this.m_disconnectHeader);
			this.m_clientPanel.Dock = DockStyle.Fill;
			this.m_clientPanel.Location = new System.Drawing.Point(1, 24);
			this.m_clientPanel.Name = "m_clientPanel";
			this.m_clientPanel.Size = new System.Drawing.Size(613, 456);
			this.m_clientPanel.TabIndex = 3;
			// 
			// m_disconnectHeader
			// 
			this.m_disconnectHeader.Dock = DockStyle.Top;
			this.m_disconnectHeader.HasBottomBorder = true;
			this.m_disconnectHeader.HasTopBorder = false;
			this.m_disconnectHeader.Location = new System.Drawing.Point(0, 0);
			this.m_disconnectHeader.Name = "m_disconnectHeader";
			this.m_disconnectHeader.PanelType = GradientPanelType.HorizontalMirrored;
			this.m_disconnectHeader.Size = new System.Drawing.Size(613, 23);
			this.m_disconnectHeader.TabIndex = 0;
			this.m_disconnectHeader.Text = "Disconnected";
			// 
			// m_clientHeader
			// 
			this.m_clientHeader.Dock = DockStyle.Top;
			this.m_clientHeader.HasBottomBorder = true;
			this.m_clientHeader.HasTopBorder = false;
			this.m_clientHeader.Location = new System.Drawing.Point(1, 1);
			this.m_clientHeader.Name = "m_clientHeader";
			this.m_clientHeader.PanelType = GradientPanelType.Horizontal;
			this.m_clientHeader.Size = new System.Drawing.Size(613, 23);
			this.m_clientHeader.TabIndex = 1;
			this.m_clientHeader.Text = "Device Name";
			// 
			// m_borderPanel
			// 
			this.m_borderPanel.Controls.Add(this.m_rightPanel);
			this.m_borderPanel.Controls.Add(this.m_horizSplitter);
			this.m_borderPanel.Controls.Add(this.m_outputPanel);
			this.m_borderPanel.Controls.Add(this.m_vertSplitter);
			this.m_borderPanel.Controls.Add(this.m_leftPanel);
			this.m_borderPanel.Dock = DockStyle.Fill;
			this.m_borderPanel.Location = new System.Drawing.Point(0, 0);
			this.m_borderPanel.Name = "m_borderPanel";
			this.m_borderPanel.Padding = new Padding(4, 4, 4, 4);
			this.m_borderPanel.Size = new System.Drawing.Size(1016, 712);
			this.m_borderPanel.TabIndex = 6;
			// 
			// m_horizSplitter
			// 
			this.m_horizSplitter.Dock = DockStyle.Bottom;
			this.m_horizSplitter.Location = new System.Drawing.Point(397, 485);
			this.m_horizSplitter.Name = "m_horizSplitter";
			this.m_horizSplitter.Size = new System.Drawing.Size(615, 3);
			this.m_horizSplitter.TabIndex = 5;
			this.m_horizSplitter.TabStop = false;
			// 
			// m_vertSplitter
			// 
			this.m_vertSplitter.Location = new System.Drawing.Point(394, 4);
			this.m_vertSplitter.MinSize = 300;
			this.m_vertSplitter.Name = "m_vertSplitter";
			this.m_vertSplitter.Size = new System.Drawing.Size(3, 704);
			this.m_vertSplitter.TabIndex = 3;
			this.m_vertSplitter.TabStop = false;
			// 
			// m_ssdpTimer
			// 
			this.m_ssdpTimer.Interval = 60000;
			this.m_ssdpTimer.Tick += new System.EventHandler(this.OnSSDPTimer);
			// 
			// MainForm2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1016, 734);
			this.Controls.Add(this.m_borderPanel);
			this.Controls.Add(this.m_statusBar);
			this.Name = "MainForm2";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "System Manager";
			this.Closing += new CancelEventHandler(OnClosing);
			this.m_leftPanel.ResumeLayout(false);
			this.m_leftSubHeader.ResumeLayout(false);
			this.m_outputPanel.ResumeLayout(false);
			this.m_outputPanel.PerformLayout();
			this.m_rightPanel.ResumeLayout(false);
			this.m_clientPanel.ResumeLayout(false);
			this.m_borderPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// This draws the full border around a panel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPaintPanelBorder(object sender, PaintEventArgs e) {
			Color borderColor = Scheme.BorderColor;
			Control control = sender as Control;
			ControlPaint.DrawBorder(	e.Graphics,
										control.ClientRectangle,
										borderColor,
										1, ButtonBorderStyle.Solid,
										borderColor,
										1, ButtonBorderStyle.Solid,
										borderColor,
										1, ButtonBorderStyle.Solid,
										borderColor,
										1, ButtonBorderStyle.Solid);
		}

		/// <summary>
		/// This refreshes the list of devices and the controller if one is loaded.
		/// </summary>
		private void RefreshDeviceList() {
			int i;

			// walk the device list and remove all items that are disconnected
			for (i = 0; i < m_deviceList.Items.Count; i++) {
				// Items whose Tag is not a HardwareDevice count as disconnected and are removed
				// too. Their state handler is detached so a dropped device no longer writes status
				// into an item that is gone.
				HardwareDevice device = m_deviceList.Items[i].Tag as HardwareDevice;
				bool bIsDisconnected = true;
				if (device != null) {
					if (device.DeviceState != DeviceState.Disconnected) {
						bIsDisconnected = false;
					} else {
						device.DeviceStateChanged -= new DeviceStateChangedEventHandler(this.OnDeviceStateChanged);
					}
				}
				if (bIsDisconnected) {
					m_deviceList.Items[i].Remove();
					// Removing an item shifts the ones after it down by one, so the index steps
					// back to revisit the same slot; without this every item that follows a
					// removed one would be skipped.
					i--;
				}
			}

			// if there are no longer any controllers in the list then 
			// clear out the controller panel as well
			if (m_deviceList.SelectedItems.Count == 0) {
				// An empty selection, whether because the selected device was removed or because
				// nothing was ever selected, resets the client panel, output box and both buttons
				// to the "No Device Selected" state.
				LoadDevice(null);
			}

			// Discovery replies arrive through OnNewDevice on another thread, so devices reappear
			// in the list some time after this returns, not during it.
			SSDP.Search(SysmanST);
			SSDP.Search(IpodST);
		}

		/// <summary>
		/// Clicklistener for the device refresh button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClickRefresh(object sender, EventArgs e) {
			RefreshDeviceList();
		}

		/// <summary>
		/// Clicklistener for the device add button.  This will
		/// pop the add device dialog and prompt the user to enter an ip
		/// address of a device to query then add to the device list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClickAdd(object sender, EventArgs e) {
			AddControllerForm form = new AddControllerForm();
			if (form.ShowDialog(this) == DialogResult.OK) {
				if (form.Type == AddControllerForm.ConnectionType.TCP) {
					this.AddDevice(form.UUID, form.Address, true);
				} else {
					this.AddMibDevice(form.UUID, form.Address, true);
				}
			}
			form.Dispose();
		}

		/// <summary>
		/// This is the SSDP discovery listener.  Since SSDP runs in a different
		/// thread we must check if the calling thread is the same as this form's
		/// thread.  If it's not then package the arguments up and call this method
		/// again as the proper thread using BeginInvoke.
		/// </summary>
		/// <param name="uuid"></param>
		/// <param name="ipAddress"></param>
		/// <param name="searchTarget"></param>
		/// <param name="devName"></param>
		private void OnNewDevice(string uuid, string ipAddress, string searchTarget, string devName) {
			string name;
			// SSDP raises this event off the UI thread; the arguments are queued to the form's
			// thread with BeginInvoke so the list is only touched there. BeginInvoke does not
			// wait, so the SSDP thread is never blocked by the UI.
			if (this.InvokeRequired) {
				NewDeviceEventHandler del = new NewDeviceEventHandler(OnNewDevice);
				object [] parms = new object[4];
				parms[0] = uuid;
				parms[1] = ipAddress;
				parms[2] = searchTarget;
				parms[3] = devName;
				this.BeginInvoke(del, parms);
			} else {
				// The sysman test is made against the uuid, the ipodktt test against the search
				// target. A uuid that starts with the sysman type is therefore always added as a
				// plain device, whatever its search target.
				if (uuid.StartsWith(SysmanST)) {
					if (String.IsNullOrEmpty(devName)) {
						// Without a reported name, the type prefix and one separator character are
						// dropped from the uuid. For example, "c4:sysman" has 9 characters, so the
						// first 10 characters of the uuid are removed.
						name = uuid.Remove(0, SysmanST.Length + 1);
					} else {
						name = devName;
					}

					// The display name is passed as the uuid, so list matching and the client
					// header both use this name rather than the raw uuid.
					AddDevice(name, ipAddress, false);
				}
				else if(searchTarget.StartsWith(IpodST))
				{
					AddMibDevice(uuid, ipAddress, false);
				}
			}
		}

		/// <summary>
		/// This method adds a ListViewItem containing a reference to the given
		/// HardwareDevice to the device list.  If the device already exists in the
		/// list it is not added again.  If the option select argument is true then
		/// the newly added device is selected after added to list.
		/// </summary>
		/// <param name="uuid"></param>
		/// <param name="ipAddress"></param>
		/// <param name="select"></param>
		private HardwareDevice AddDevice(string uuid, string ipAddress, bool select) {
			HardwareDevice device = null;
			foreach (ListViewItem item in m_deviceList.Items) {
				HardwareDevice d = item.Tag as HardwareDevice;
				// Devices are matched by UUID alone, so a repeat discovery or a manual add of a
				// known device only updates the existing entry. Every later SSDP reply for an
				// already listed device lands here as well.
				if (null != d && d.UUID == uuid) {
					device = d;
					// A rebooting device that answers discovery again is taken to be back up. Its
					// address may have changed, so the address and the Address column are
					// refreshed before reconnecting; once reconnected it is marked complete and validated.
					if (device.DeviceState == DeviceState.Rebooting) {
						device.Address = ipAddress;
						item.SubItems[1].Text = ipAddress;
						ConnectToDevice(device);
						if (!m_connectFailed) {
							device.SetDeviceState(DeviceState.UpdateCompleted);
							device.ValidateAndRepair();
						}
					}
					break;
				}
			}

			if (device == null) {
				device = new HardwareDevice(uuid, ipAddress);
				device.DeviceStateChanged += new DeviceStateChangedEventHandler(this.OnDeviceStateChanged);
				ListViewItem item = new ListViewItem(new string[] { device.UUID, device.Address, "" });
				item.Tag = device;
				m_deviceList.Items.Add(item);
				if (select) {
					m_deviceList.Focus();
					item.EnsureVisible();
					item.Selected = true;
				}
			}

			return device;
		}

		/// <summary>
		/// This method adds a ListViewItem containing a reference to the given
		/// MibHardwareDevice to the device list.  If the device already exists in the
		/// list it is not added again.  If the option select argument is true then
		/// the newly added device is selected after added to list.
		/// </summary>
		/// <param name="uuid"></param>
		/// <param name="ipAddress"></param>
		/// <param name="select"></param>
		private HardwareDevice AddMibDevice(string uuid, string ipAddress, bool select) {
			MibHardwareDevice device = null;
			foreach (ListViewItem item in m_deviceList.Items) {
				// Only MIB devices match here. A plain HardwareDevice with the same UUID is not
				// found, and a second entry is created for it.
				MibHardwareDevice d = item.Tag as MibHardwareDevice;
				if (null != d && d.UUID == uuid) {
					device = d;
					if (device.DeviceState == DeviceState.Rebooting) {
						device.Address = ipAddress;
						item.SubItems[1].Text = ipAddress;
						ConnectToDevice(device);
						if (!m_connectFailed) {
							device.SetDeviceState(DeviceState.UpdateCompleted);
							device.ValidateAndRepair();
						}
					}
					break;
				}
			}

			if (device == null) {
				device = new MibHardwareDevice(uuid, ipAddress);
				device.DeviceStateChanged += new DeviceStateChangedEventHandler(this.OnDeviceStateChanged);
				ListViewItem item = new ListViewItem(new string[] { device.UUID, device.Address, "" });
				item.Tag = device;
				m_deviceList.Items.Add(item);
				if (select) {
					m_deviceList.Focus();
					item.EnsureVisible();
					item.Selected = true;
				}
			}

			return device;
		}

		/// <summary>
		/// This method adds the control for the device to the client panel
		/// and updates the header and the connect buttons for its state.
		/// </summary>
		/// <param name="device"></param>
		private void LoadDevice(HardwareDevice device) {
			Cursor.Current = Cursors.WaitCursor;
			// At most one device or reboot control is shown at a time, so the first one found is
			// removed. The loop breaks at once because the collection it walks has just been
			// changed.
			foreach (Control control in m_clientPanel.Controls) {
				if (control is MibDeviceControl || control is DeviceControl || control is RebootPanel) {					
					m_clientPanel.Controls.Remove(control);
					break;
				}
			}

			if (device != null) {
				m_clientHeader.Text = device.UUID;				
				m_outputBox.Text = device.Output;
				// A rebooting device gets a placeholder panel and only Disconnect enabled, because
				// it cannot be connected until discovery sees it again.
				if (device.DeviceState == DeviceState.Rebooting) {
					m_disconnectHeader.Visible = false;
					m_connectButton.Enabled = false;
					m_disconnectButton.Enabled = true;
					RebootPanel panel = new RebootPanel();
					panel.Dock = DockStyle.Fill;
					m_clientPanel.Controls.Add(panel);
				}
				else if ((!(device is MibHardwareDevice) && device.Sysman == null) || ((device is MibHardwareDevice) && device.DeviceState == DeviceState.Disconnected)){
					m_disconnectHeader.Visible = true;
					m_connectButton.Enabled = true;
					m_disconnectButton.Enabled = false;
				} else {
					m_disconnectHeader.Visible = false;
					m_connectButton.Enabled = false;
					m_disconnectButton.Enabled = true;

					// The device's own control is reused across selections and is re-docked each
					// time it is added back to the panel.
					if (device.DeviceControl != null) {			
						device.DeviceControl.Dock = DockStyle.Fill;
						m_clientPanel.Controls.Add(device.DeviceControl);
					} else {
						MibHardwareDevice d = device as MibHardwareDevice;

						if (d != null && d.MibDeviceControl != null) {
							d.MibDeviceControl.Dock = DockStyle.Fill;
							m_clientPanel.Controls.Add(d.MibDeviceControl);
						}
					}
				}				
			} else {
				m_clientHeader.Text = "No Device Selected";
				m_outputBox.Text = "";
				m_disconnectHeader.Visible = true;
				m_connectButton.Enabled = false;
				m_disconnectButton.Enabled = false;
			}
			Cursor.Current = Cursors.Default;
			return;
		}

		/// <summary>
		/// This method is fired when an item in the device list is selected.  It
		/// loads the devices control into the client panel.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSelectedIndexChanged(object sender, EventArgs e) {
			// Update forces any pending repaint of the list before the slower device load runs.
			m_deviceList.Update();

			if (m_deviceList.SelectedItems.Count > 0) {
				HardwareDevice device = m_deviceList.SelectedItems[0].Tag as HardwareDevice;
				if (device != null) {					
					m_currentDevice = device;
					LoadDevice(m_currentDevice);
				}
			}
		}

		/// <summary>
		/// This method updates the client panel if the given device is the
		/// current device.  It has to check if the calling thread is the same 
		/// as the form's thread before updating the client panel.
		/// </summary>
		/// <param name="device"></param>
		private void OnDeviceStateChanged(HardwareDevice device, DeviceState state) {
			if (this.InvokeRequired) {
				DeviceStateChangedEventHandler del = new DeviceStateChangedEventHandler(OnDeviceStateChanged);
				object [] parms = new object[2];
				parms[0] = device;
				parms[1] = state;
				this.BeginInvoke(del, parms);
			} else {
				foreach (ListViewItem item in m_deviceList.Items) {
					HardwareDevice d = item.Tag as HardwareDevice;
					if (d == device) {
						String status = "";
						bool bIsSelected = false;
						// The status column is always refreshed, but the client panel is reloaded
						// only when this device is the single selected one and the new state
						// changes what the panel shows.
						if (m_deviceList.SelectedItems.Count == 1 && m_deviceList.SelectedItems[0] == item) {
							bIsSelected = true;
						}

						switch (state) {
							case DeviceState.Disconnected:
								status = "";
								if (bIsSelected) LoadDevice(device);
								break;
							case DeviceState.Connected:
								status = "Connected";
								if (bIsSelected) LoadDevice(device);
								break;
							case DeviceState.Updating:
								status = "Updating...";
								break;
							case DeviceState.Validating:
								status = "Validating...";
								break;
							case DeviceState.Rebooting:
								status = "Rebooting...";
								if (bIsSelected) LoadDevice(device);
								// Starts the 60 second rediscovery loop; OnSSDPTimer turns it off
								// again once no listed device is rebooting.
								m_ssdpTimer.Enabled = true;
								break;
							case DeviceState.UpdateCompleted:
								status = "Update Complete";
								break;
						}
						item.SubItems[2].Text = status;
						break;
					}
				}
			}
		}

		private void OnSSDPTimer(object sender, EventArgs e) {
			bool bSSDP = false;
			foreach (ListViewItem item in m_deviceList.Items) {
				HardwareDevice d = item.Tag as HardwareDevice;
				// This dereferences every Tag without a null check, so each list item must carry a
				// HardwareDevice. Only the sysman type is searched for here, so a rebooting
				// ipodktt device is only seen again on a manual refresh.
				if (d.DeviceState == DeviceState.Rebooting) {
					bSSDP = true;
					break;
				}
			}

			if (bSSDP) {
				SSDP.Search(SysmanST);
			} else {
				m_ssdpTimer.Enabled = false;
			}
		}

		/// <summary>
		/// This method connects the given device if it is not already connected.
		/// </summary>
		/// <param name="device"></param>
		private void ConnectToDevice(HardwareDevice device) {
			Cursor.Current = Cursors.WaitCursor;
			// A device that already has a Sysman session is left alone. The same guard applies to
			// MIB devices.
			m_connectFailed = false;
			if (device != null && device.Sysman == null) {
				if (!device.Connect()) {
					m_connectFailed = true;
					MessageBox.Show(this, String.Format("Error connecting to device at {0}", device.Address), "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// This is the ClickListener for the device connect button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClickConnect(object sender, EventArgs e) {
			// Repaints the button before the blocking connect call so the click shows at once.
			m_connectButton.Update();
			ConnectToDevice(m_currentDevice);
			if (!m_connectFailed) m_currentDevice.ValidateAndRepair();
		}

		private void OnClickDisconnect(object sender, EventArgs e) {
			if (m_currentDevice != null) {
				// Updating and Validating need confirmation because cutting them off may leave the
				// device invalid; any other state disconnects at once.
				if (m_currentDevice.DeviceState == DeviceState.Updating || m_currentDevice.DeviceState == DeviceState.Validating) {
					if (DialogResult.Yes == MessageBox.Show(this, "The device is updating.  Disconnecting may leave the device in an invalid state.\nAre you sure you want to disconnect?", "Warning: update in progress", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)) {
						m_currentDevice.Disconnect();
					}
				} else {
					m_currentDevice.Disconnect();
				}
			}
		}

		/// <summary>
		/// Double-clicking any item in the connected listing will connect the corresponding device
		/// it if is not already connected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_deviceList_ItemActivate(object sender, EventArgs e) {
			// Activation acts on m_currentDevice, which SelectedIndexChanged has already set to
			// the activated item, since the list allows only a single selection.
			if (null != m_currentDevice  && m_currentDevice.DeviceState == DeviceState.Disconnected) {
				OnClickConnect(sender, e);
			}
		}

		/// <summary>
		/// This method is fired when a header column is clicked in the device
		/// list.  It sorts the device list by the column clicked.  If it has the
		/// same column index as a previous call it will sort the column to the
		/// opposite state, ascending to descending, or descending to ascending.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnColumnClickDeviceList(object sender, ColumnClickEventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			// A new column always starts ascending; clicking the same column again flips the
			// order.
			if (e.Column != m_sortColumn) {
				m_sortColumn = e.Column;
				m_deviceList.Sorting = SortOrder.Ascending;
			} else {
				if (m_deviceList.Sorting == SortOrder.Ascending)
					m_deviceList.Sorting = SortOrder.Descending;
				else
					m_deviceList.Sorting = SortOrder.Ascending;
			}
			// Assigning a new sorter makes the list re-sort right away with the chosen column and
			// order.
			m_deviceList.ListViewItemSorter = new ListViewItemComparer(e.Column, m_deviceList.Sorting);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// This method is called when a device's SendOutput method is called.
		/// If the device that creates the call is the currently selected device
		/// in the list then the output box is updated.  We must check to make,
		/// sure this method is called from the form's thread as well using 
		/// BeginInvoke if it is not.
		/// </summary>
		/// <param name="device"></param>
		/// <param name="output"></param>
		private void OnDeviceOutputChanged(HardwareDevice device, string output) {
			// Output from devices that are not selected is ignored here; LoadDevice shows a
			// device's stored Output in full when it is selected.
			if (device == m_currentDevice) {
				if (this.InvokeRequired) {
					OutputChangedEventHandler del = new OutputChangedEventHandler(OnDeviceOutputChanged);
					object [] parms = new object[2];
					parms[0] = device;
					parms[1] = output;
					this.BeginInvoke(del, parms);
				} else {
					m_outputBox.AppendText(output);
				}
			}
		}

		/// <summary>
		/// This is the Closing event listener that fires when the main application
		/// form is about to exit.  If any devices are currently upgrading the user
		/// is prompted to make sure they wish to exit mid-update.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e) {
			bool bCancelled = false;

			// Any one device that is updating or validating is enough to prompt. The loop does not
			// stop early, but the outcome is the same.
			foreach (ListViewItem item in m_deviceList.Items) {
				HardwareDevice device = item.Tag as HardwareDevice;
				if (device != null) {
					if (device.DeviceState == DeviceState.Updating || device.DeviceState == DeviceState.Validating) {
						bCancelled = true;
					}
				}
			}

			if (bCancelled) {
				DialogResult result = MessageBox.Show(this, "One or more updates are currently executing. Exiting now may leave the system in an invalid state.\nAre you sure you want to exit?", "Warning: update in progress", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				// Closing the box without choosing Yes also cancels the exit.
				if (result != DialogResult.Yes) {
					e.Cancel = true;
				}
			}
		}

		#endregion
	}
}
