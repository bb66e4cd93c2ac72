/*
 * Walks, one binding at a time, through the bindings of the NetworkBindingPanel passed in, showing
 * each device's identify control and its address. SetCurrentBinding runs on Load and after each
 * Previous/Next step. It reads the panel's SelectedBinding, updates the buttons, swaps the hosted
 * control and starts identification through BindingManager. Edits to the address are saved when
 * the box is validated, and emptying the box removes the binding. For ZigBee bindings, a combo box
 * picks ZServer-enabled controllers. The picked controllers are asked to allow joins on selection
 * and on each timer tick, and are sent a 0 when deselected or when the form closes.
 * NetworkBindingChanged events for the shown binding refresh the address box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Net;

using Quasario.Designer.Interfaces;
using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Connections
{
	/// <summary>
	/// Summary description for IdentifyForm.
	/// </summary>
	public class IdentifyForm : System.Windows.Forms.Form
	{
        private Quasario.Client.NetworkBinding m_binding = null;
		private IContainer components = null;
		private NetworkBindingPanel m_panel = null;
		private TextBox m_addressBox;
		private Button m_prevButton;
		private Button m_nextButton;
		private Button m_closeButton;
        /// <summary>
        /// Device shown before the last Previous/Next click. OnTextChanged skips removing a binding
        /// while this is the same device as the current one.
        /// </summary>
        private Quasario.Client.Device m_previousDevice;
        private Button m_disconnectButton;
        private Panel m_clientPanel;
        /// <summary>
        /// Created enabled with an interval of 240000 ms, so it renews join permission every 4
        /// minutes.
        /// </summary>
        private Timer m_identifyPingTimer;
        /// <summary>
        /// Static, so the ZigBee warning appears at most once per process, across every instance of
        /// the form.
        /// </summary>
        private static bool m_warnedAboutZigBeeMesh = false;
        private Label m_zserverLabel;
        private ComboBox m_zserverComboBox;
        /// <summary>
        /// Set in the constructor when any controller's driver is an IZServerDriver with
        /// ZServerEnabled.
        /// </summary>
        private bool m_zigBeeMeshIsUp = false;
        /// <summary>
        /// Previous combo selection, kept so that servers dropped from the selection can be told to
        /// stop allowing joins.
        /// </summary>
        private ZServerComboBoxItem m_oldItem;
		
		#region Constructor/Destructor

		public IdentifyForm(NetworkBindingPanel panel)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_panel = panel;
			// Connect to event for data changed
            C4System.Instance.NetworkBindingChanged += new NetworkBindingChangedEventHandler( OnNetworkBindingChanged );
            // The form counts the ZigBee mesh as up if at least one controller runs an enabled
            // ZServer; no server is chosen here.
            foreach (Device d in C4System.Instance.ItemManager.GetAllControllerDevices())
            {
                IZServerDriver zserverDriver = d.Driver as IZServerDriver;
                if (zserverDriver != null && zserverDriver.ZServerEnabled)
                {
                    m_zigBeeMeshIsUp = true;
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
                C4System.Instance.NetworkBindingChanged -= new NetworkBindingChangedEventHandler( OnNetworkBindingChanged );
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_addressBox = new System.Windows.Forms.TextBox();
            this.m_prevButton = new System.Windows.Forms.Button();
            this.m_nextButton = new System.Windows.Forms.Button();
            this.m_closeButton = new System.Windows.Forms.Button();
            this.m_disconnectButton = new System.Windows.Forms.Button();
            this.m_clientPanel = new System.Windows.Forms.Panel();
            this.m_identifyPingTimer = new System.Windows.Forms.Timer(this.components);
            this.m_zserverLabel = new System.Windows.Forms.Label();
            this.m_zserverComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // m_addressBox
            // 
            this.m_addressBox.Location = new System.Drawing.Point(328, 184);
            this.m_addressBox.Name = "m_addressBox";
            this.m_addressBox.Size = new System.Drawing.Size(184, 20);
            this.m_addressBox.TabIndex = 1;
            this.m_addressBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.m_addressBox.Validated += new System.EventHandler(this.OnValidating);
            // 
            // m_prevButton
            // 
            this.m_prevButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_prevButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_prevButton.Location = new System.Drawing.Point(269, 352);
            this.m_prevButton.Name = "m_prevButton";
            this.m_prevButton.Size = new System.Drawing.Size(80, 23);
            this.m_prevButton.TabIndex = 4;
            this.m_prevButton.Text = "< Previous";
            this.m_prevButton.Click += new System.EventHandler(this.OnClickPrevious);
            // 
            // m_nextButton
            // 
            this.m_nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_nextButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_nextButton.Location = new System.Drawing.Point(355, 352);
            this.m_nextButton.Name = "m_nextButton";
            this.m_nextButton.Size = new System.Drawing.Size(80, 23);
            this.m_nextButton.TabIndex = 3;
            this.m_nextButton.Text = "Next >";
            this.m_nextButton.Click += new System.EventHandler(this.OnClickNext);
            // 
            // m_closeButton
            // 
            this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_closeButton.Location = new System.Drawing.Point(441, 352);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(75, 23);
            this.m_closeButton.TabIndex = 5;
            this.m_closeButton.Text = "Close";
            // 
            // m_disconnectButton
            // 
            this.m_disconnectButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_disconnectButton.Location = new System.Drawing.Point(440, 208);
            this.m_disconnectButton.Name = "m_disconnectButton";
            this.m_disconnectButton.Size = new System.Drawing.Size(75, 23);
            this.m_disconnectButton.TabIndex = 2;
            this.m_disconnectButton.Text = "Disconnect";
            this.m_disconnectButton.Click += new System.EventHandler(this.OnClickDisconnect);
            // 
            // m_clientPanel
            // 
            this.m_clientPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_clientPanel.Location = new System.Drawing.Point(8, 8);
            this.m_clientPanel.Name = "m_clientPanel";
            this.m_clientPanel.Size = new System.Drawing.Size(508, 328);
            this.m_clientPanel.TabIndex = 6;
            // 
            // m_identifyPingTimer
            // 
            this.m_identifyPingTimer.Enabled = true;
            this.m_identifyPingTimer.Interval = 240000;
            this.m_identifyPingTimer.Tick += new System.EventHandler(this.m_identifyPingTimer_Tick);
            // 
            // m_zserverLabel
            // 
            this.m_zserverLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_zserverLabel.AutoSize = true;
            this.m_zserverLabel.Location = new System.Drawing.Point(5, 356);
            this.m_zserverLabel.Name = "m_zserverLabel";
            this.m_zserverLabel.Size = new System.Drawing.Size(77, 13);
            this.m_zserverLabel.TabIndex = 7;
            this.m_zserverLabel.Text = "Zigbee Server:";
            // 
            // m_zserverComboBox
            // 
            this.m_zserverComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_zserverComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_zserverComboBox.FormattingEnabled = true;
            this.m_zserverComboBox.Location = new System.Drawing.Point(88, 353);
            this.m_zserverComboBox.Name = "m_zserverComboBox";
            this.m_zserverComboBox.Size = new System.Drawing.Size(159, 21);
            this.m_zserverComboBox.TabIndex = 8;
            this.m_zserverComboBox.SelectedIndexChanged += new System.EventHandler(this.m_zserverComboBox_SelectedIndexChanged);
            // 
            // IdentifyForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_closeButton;
            this.ClientSize = new System.Drawing.Size(524, 384);
            this.Controls.Add(this.m_zserverComboBox);
            this.Controls.Add(this.m_zserverLabel);
            this.Controls.Add(this.m_disconnectButton);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.m_nextButton);
            this.Controls.Add(this.m_prevButton);
            this.Controls.Add(this.m_addressBox);
            this.Controls.Add(this.m_clientPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IdentifyForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Identify Device";
            this.Load += new System.EventHandler(this.OnLoad);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		#region Events

        private void OnLoad(object sender, EventArgs e)
		{
            SetCurrentBinding();
		}

		/// <summary>
		/// Method used to update the UI with new values.
		/// </summary>
        private void OnNetworkBindingChanged(NetworkBinding binding)
		{
			// Make sure control invoke contexts match
			if( InvokeRequired )
			{
                BeginInvoke(new NetworkBindingChangedEventHandler(OnNetworkBindingChanged), new object[]{binding});
				return;
			}

            if (m_binding == null)
            {
                return;
            }
            // Only an event for the same device and binding id replaces the stored binding.
            // Assigning Text raises OnTextChanged, so an empty incoming address runs its
            // remove-and-identify path.
            if (m_binding.DeviceID == binding.DeviceID && m_binding.BindingId == binding.BindingId)
            {
                m_binding = binding;
				m_addressBox.Text = m_binding.Address;
            }
        }

		#endregion

		#region Functions
		
		/// <summary>
		/// Redraw of the client panel is suspended from here until the end, so swapping controls
		/// does not flicker. A null SelectedBinding leaves the UI unchanged apart from the cursor.
		/// </summary>
		private void SetCurrentBinding()
		{
			Cursor.Current = Cursors.WaitCursor;
            ListViewAPI.SetRedraw(m_clientPanel, false);
            m_binding = m_panel.SelectedBinding;
            if (m_binding != null)
            {
                // Warns only for a ZigBee binding when no enabled ZServer was found, and only
                // once.
                if (!m_warnedAboutZigBeeMesh && !m_zigBeeMeshIsUp && m_binding.AddressType == AddressType.ZigBee)
                {
                    MessageBox.Show(this, "The ZigBee network has not been created. You will not be able to identify ZigBee devices.", "ZigBee network is unavailable", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    m_warnedAboutZigBeeMesh = true;
                }
			    int current = m_panel.IndexOf( m_binding );
				// Example with 3 bindings: at index 2, Next is disabled and Enter maps to Close;
				// at index 0, Previous is disabled.
				m_nextButton.Enabled = current < m_panel.BindingCount - 1;
				if( m_nextButton.Enabled )
				{
					AcceptButton = m_nextButton;
				} 
				else 
				{
					AcceptButton = m_closeButton;
				}
				m_prevButton.Enabled = current > 0;

                // If the binding's Device is not a Device, only the buttons and address are
                // refreshed, and identification is not started.
                Device dev = m_binding.Device as Device;
				m_addressBox.Text = m_binding.Address;

                if (dev != null)
                {
                    // Update panel titles

                    this.Text = String.Format("Identify: {0}", m_binding.Device.ToString());
                    m_addressBox.Focus();

					// Remove the existing panel

					if( m_clientPanel.Controls.Count > 0 )
					{
						// The old control is detached before it is disposed, so the panel never
						// holds a disposed child.
						Control toDelete = m_clientPanel.Controls[0];
						m_clientPanel.Controls.Clear();
						toDelete.Dispose();
					}

                    ProxyDevice proxyDevice = dev as ProxyDevice;
                    Control identifyControl = null;

                    // For a proxy device, the identify control of its protocol device is
                    // preferred; dev.IdentifyControl is the fallback.
                    if (proxyDevice != null && proxyDevice.ProtocolDevice != null && proxyDevice.ProtocolDevice.HasIdentifyControl)
                    {
                        identifyControl = proxyDevice.ProtocolDevice.IdentifyControl;
                    }
                    if (identifyControl == null)
                    {
                        identifyControl = dev.IdentifyControl;
                    }
                    if (identifyControl != null)
                    {
                        //Add the new panel
                        m_clientPanel.Controls.Add(identifyControl);
                    }

                    //add controller info for zigbee
                    if (m_binding.AddressType == AddressType.ZigBee)
                    {
                        // The list is filled only while empty, so it survives stepping between
                        // ZigBee bindings. Controllers without an enabled ZServer are removed
                        // first. Selecting index 0 raises SelectedIndexChanged, which starts
                        // joins.
                        if (m_zserverComboBox.Items.Count == 0)
                        {
                            m_zserverComboBox.Enabled = true;
                            List<Device> devices = C4System.Instance.ItemManager.GetAllControllerDevices();
                            devices.RemoveAll(delegate(Device d)
                            {
                                IZServerDriver zserverDriver = d.Driver as IZServerDriver;
                                if (zserverDriver != null && zserverDriver.ZServerEnabled)
                                {
                                    return false;
                                }
                                return true;
                            });

                            if (devices.Count > 0)
                            {
                                m_zserverComboBox.Items.Add(new ZServerComboBoxItem(devices));
                                m_zserverComboBox.SelectedIndex = 0;
                            }

                            // With two servers the list reads "All ZigBee Servers" and then each
                            // server. With one server, only the combined entry exists, and it
                            // shows that server's room and name.
                            if (devices.Count > 1)
                            {
                                foreach (Device d in devices)
                                {
                                    m_zserverComboBox.Items.Add(new ZServerComboBoxItem(d));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Clearing the list leaves SelectedItem null, so the direct call below
                        // stops joins on the servers held in m_oldItem.
                        m_zserverComboBox.Items.Clear();
                        m_zserverComboBox.Enabled = false;
                        //if I change the index to the same thing it won't fire the event
                        m_zserverComboBox_SelectedIndexChanged(null, null);
                    }
                    // Make sure identifying has started

                    C4System.Instance.BindingManager.IdentifyDevice(dev, m_binding.BindingId);
                }
            }

			ListViewAPI.SetRedraw( m_clientPanel, true );
		    m_clientPanel.Refresh();

			Cursor.Current = Cursors.Default;
		}
		#endregion

		#region Events
		private void OnClickPrevious(object sender, EventArgs e)
		{
            if (m_binding != null)
            {
                Device dev = m_binding.Device as Device;
                m_previousDevice = dev;
            }
			// The panel must advance before SetCurrentBinding reads its SelectedBinding.
			m_panel.AdvancePrevious();
			SetCurrentBinding();
		}

		private void OnClickNext(object sender, EventArgs e)
		{
            if (m_binding != null)
            {
                Device dev = m_binding.Device as Device;
                m_previousDevice = dev;
            }
			m_panel.AdvanceNext();
			SetCurrentBinding();
		}

        /// <summary>
        /// Saves only a non-empty address that differs from the stored one. ZigBee text is saved as
        /// typed. For IP bindings, parsed text takes its family; unparsable text containing a colon
        /// becomes IPv6, and anything else, such as a bare host name, becomes WiFi. Other address
        /// types are never saved.
        /// </summary>
        private void SaveBindingInfo()
        {
 			if (m_binding != null && m_addressBox.Text.Length > 0 && m_addressBox.Text != m_binding.Address)
			{
				if (m_binding.AddressType == AddressType.ZigBee)
				{
					C4System.Instance.BindingManager.AddNetworkBinding(m_binding.Device, m_binding.BindingId, AddressType.ZigBee, m_addressBox.Text);
				}
                else if (m_binding.AddressType == AddressType.IPv4 || m_binding.AddressType == AddressType.IPv6)
                {
                    IPAddress address = null;
                    try
                    {
                        address = IPAddress.Parse(m_addressBox.Text);
                    }
                    catch (FormatException)
                    {
                        address = null;
                    }
                    if (address != null)
                    {
                        C4System.Instance.BindingManager.AddNetworkBinding(m_binding.Device, m_binding.BindingId, address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? AddressType.IPv6 : AddressType.IPv4, m_addressBox.Text);
                    }
                    else if (Regex.Match(m_addressBox.Text, ":").Success)
                    {
                        //Ipv6 has a : in it
                        C4System.Instance.BindingManager.AddNetworkBinding(m_binding.Device, m_binding.BindingId, AddressType.IPv6, m_addressBox.Text);

                    }
                    else
                    {
                        C4System.Instance.BindingManager.AddNetworkBinding(m_binding.Device, m_binding.BindingId, AddressType.WiFi, m_addressBox.Text);

                    }
                }

			}
           
        }

		/// <summary>
		/// Emptying the box restarts identification. The binding is removed first unless
		/// m_previousDevice has the same ID as the current device.
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
		{
            if (m_addressBox.Text.Length == 0 && m_binding != null)
            {
                Device dev = m_binding.Device as Device;
                if (m_previousDevice == null || m_previousDevice.ID != dev.ID)
                {
                    C4System.Instance.BindingManager.RemoveNetworkBinding(m_binding.DeviceID, m_binding.BindingId );
                }
                C4System.Instance.BindingManager.IdentifyDevice(m_binding.Device, m_binding.BindingId);
            }
		}
        
		/// <summary>
		/// Wired to Validated, not Validating, so saving happens after focus has left the box.
		/// </summary>
		private void OnValidating(object sender, EventArgs e)
		{
			SaveBindingInfo();
		}

        /// <summary>
        /// m_previousDevice is nulled while the text is cleared, so OnTextChanged always removes
        /// the binding. It is then restored for Previous/Next.
        /// </summary>
        private void OnClickDisconnect(object sender, EventArgs e)
        {
            Device tempdevice = m_previousDevice;
            m_previousDevice = null;
            m_addressBox.Text = ""; 
            m_previousDevice = tempdevice;
        }

        /// <summary>
        /// Without a selected server item, identification is cancelled. Otherwise each selected
        /// server gets AllowZigBeeJoin with 0 and CancelIdentify is not called. The timer is
        /// stopped in both cases.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            ZServerComboBoxItem item = m_zserverComboBox.SelectedItem as ZServerComboBoxItem;
            if (item == null)
            {
                C4System.Instance.BindingManager.CancelIdentify();
            }
            else
            {
                foreach (Device d in item.Devices)
                {
                    C4System.Instance.BindingManager.AllowZigBeeJoin(d.ID, 0);
                }
            }
            m_identifyPingTimer.Enabled = false;
        }

        private void m_identifyPingTimer_Tick(object sender, EventArgs e)
        {
            ZServerComboBoxItem item = m_zserverComboBox.SelectedItem as ZServerComboBoxItem;
            if (item != null)
            {
                foreach (Device d in item.Devices)
                {
                    C4System.Instance.BindingManager.AllowZigBeeJoin(d.ID);
                }
            }

        }

        /// <summary>
        /// Servers in the old item but not in the new one are sent 0. Every server in the new item
        /// gets a fresh join request, including servers already joined.
        /// </summary>
        private void m_zserverComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ZServerComboBoxItem item = m_zserverComboBox.SelectedItem as ZServerComboBoxItem;
            if (m_oldItem != null)
            {
                foreach (Device d in m_oldItem.Devices)
                {
                    if (item == null || !item.Devices.Contains(d))
                    {
                        C4System.Instance.BindingManager.AllowZigBeeJoin(d.ID, 0);
                    }
                }
            }
            if (item != null)
            {
                foreach (Device d in item.Devices)
                {
                    C4System.Instance.BindingManager.AllowZigBeeJoin(d.ID);
                }
            }
            m_oldItem = item;
        }
		#endregion
	}
}
