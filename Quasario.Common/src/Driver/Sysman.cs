using System;
using System.Windows.Forms;

namespace Quasario.Common.Driver
{
	/// <summary>The network settings of a device's system manager.</summary>
	public class SysmanData
	{
		public string HostName;
		public string IPAddress;
		public string Netmask;
		public string Gateway;
		public string DNSIP;
		public bool DHCPOn;
		public bool WirelessNetworkEnabled;
	}

	/// <summary>Shows a device's network settings.</summary>
	public class SysmanSettings : UserControl
	{
		private Label m_text = new Label();

		public SysmanSettings()
		{
			m_text.Dock = DockStyle.Fill;
			Controls.Add(m_text);
		}

		public void InitializeSettings(SysmanData data)
		{
			// Placeholders 0 to 6 follow the argument list, so DHCP is argument 1 although IP
			// address is shown after it. Adding a line means renumbering both the placeholders and
			// the arguments.
			m_text.Text = string.Format("Host name: {0}\nDHCP: {1}\nIP address: {2}\nNetmask: {3}\nGateway: {4}\nDNS: {5}\nWireless network: {6}",
				data.HostName, data.DHCPOn ? "On" : "Off", data.IPAddress, data.Netmask, data.Gateway, data.DNSIP,
				data.WirelessNetworkEnabled ? "Enabled" : "Disabled");
		}
	}
}
