using System;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Sysman
{
	/// <summary>
	/// The Network tab: the device's configured name, interface and name servers, and the button
	/// that runs the network wizard. Finishing the wizard saves the settings and reboots the device.
	/// </summary>
	public class NetworkPanel : DeviceListPanel
	{
		private System.Windows.Forms.Panel m_buttonPanel = new System.Windows.Forms.Panel();
		private System.Windows.Forms.Button m_configureButton = new System.Windows.Forms.Button();

		public NetworkPanel()
		{
			this.m_configureButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_configureButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_configureButton.Location = new System.Drawing.Point(448, 8);
			this.m_configureButton.Size = new System.Drawing.Size(112, 23);
			this.m_configureButton.Text = "Change Settings...";
			this.m_configureButton.Click += new System.EventHandler(this.OnClickConfigure);
			// Sized before the button goes in, so the button's right anchor keeps it inside.
			this.m_buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_buttonPanel.Size = new System.Drawing.Size(576, 40);
			this.m_buttonPanel.Controls.Add(this.m_configureButton);
			this.Controls.Add(this.m_buttonPanel);
		}

		/// <summary>
		/// Lists the interface the wizard would configure: wireless when it is enabled, otherwise
		/// ethernet.
		/// </summary>
		protected override void Fill(SysManager sysman)
		{
			SysManager.Interface wifi = sysman.Wireless;
			SysManager.Interface iface = wifi.Enabled ? wifi : sysman.Ethernet;
			AddItem("Device name", sysman.Hostname);
			AddItem("Network interface", wifi.Enabled ? "Wireless" : "Ethernet");
			AddItem("Address type", iface.Type);
			AddItem("IP address", iface.Address);
			AddItem("Subnet mask", iface.Netmask);
			AddItem("Gateway", iface.Gateway);
			AddItem("MAC address", iface.MAC);
			AddItem("DNS type", sysman.NameserverType);
			AddItem("DNS server 1", sysman.Nameserver1);
			AddItem("DNS server 2", sysman.Nameserver2);
			AddItem("DNS server 3", sysman.Nameserver3);
			if (wifi.Enabled)
			{
				AddItem("SSID", sysman.AP.SSID);
			}
		}

		private void OnClickConfigure(object sender, System.EventArgs e)
		{
			if ((Device != null) && (Device.Sysman != null))
			{
				NetworkWizard wizard = new NetworkWizard();
				wizard.Sysman = Device.Sysman;
				if (wizard.ShowDialog(this) == DialogResult.OK)
				{
					Device.RebootAfterNetworkConfig();
				}
				wizard.Dispose();
			}
		}
	}
}
