using System;
using System.Windows.Forms;

namespace Quasario.Sysman
{
	/// <summary>
	/// The client panel of a dock: its address settings, read over UDP when the device is set and
	/// sent back by Apply, after which the dock is disconnected.
	/// </summary>
	public class MibDeviceControl : System.Windows.Forms.UserControl
	{
		#region Private Fields and Properties
		private System.Windows.Forms.RadioButton m_dhcpRadio;
		private System.Windows.Forms.RadioButton m_staticRadio;
		private System.Windows.Forms.TextBox m_ipBox;
		private System.Windows.Forms.TextBox m_netmaskBox;
		private System.Windows.Forms.TextBox m_gatewayBox;
		private System.Windows.Forms.Button m_applyButton;
		private MibHardwareDevice m_device;
		#endregion

		#region Constructors
		public MibDeviceControl()
		{
			InitializeComponent();
		}
		#endregion

		#region Designer Methods
		private void InitializeComponent()
		{
			this.m_dhcpRadio = new System.Windows.Forms.RadioButton();
			this.m_staticRadio = new System.Windows.Forms.RadioButton();
			this.m_ipBox = new System.Windows.Forms.TextBox();
			this.m_netmaskBox = new System.Windows.Forms.TextBox();
			this.m_gatewayBox = new System.Windows.Forms.TextBox();
			this.m_applyButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.m_dhcpRadio.Location = new System.Drawing.Point(24, 16);
			this.m_dhcpRadio.Size = new System.Drawing.Size(280, 24);
			this.m_dhcpRadio.Text = "Obtain an IP address automatically using DHCP";
			this.m_dhcpRadio.CheckedChanged += new System.EventHandler(this.OnAddressTypeChanged);
			this.m_staticRadio.Location = new System.Drawing.Point(24, 40);
			this.m_staticRadio.Size = new System.Drawing.Size(280, 24);
			this.m_staticRadio.Text = "Use the following IP address";
			this.m_ipBox.Location = new System.Drawing.Point(160, 72);
			this.m_netmaskBox.Location = new System.Drawing.Point(160, 96);
			this.m_gatewayBox.Location = new System.Drawing.Point(160, 120);
			this.m_applyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_applyButton.Location = new System.Drawing.Point(160, 152);
			this.m_applyButton.Text = "Apply";
			this.m_applyButton.Click += new System.EventHandler(this.OnClickApply);
			this.Controls.Add(this.m_dhcpRadio);
			this.Controls.Add(this.m_staticRadio);
			AddField("IP address:", this.m_ipBox);
			AddField("Subnet mask:", this.m_netmaskBox);
			AddField("Gateway:", this.m_gatewayBox);
			this.Controls.Add(this.m_applyButton);
			this.Name = "MibDeviceControl";
			this.Size = new System.Drawing.Size(568, 432);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Accessors
		public MibHardwareDevice Device
		{
			get { return m_device; }
			set
			{
				m_device = value;
				bool dhcp;
				string ipAddress, subnet, gateway;
				// Reads the settings at once, so value must not be null.
				m_device.GetNetworkSettings(out dhcp, out ipAddress, out subnet, out gateway);
				// Both radios are set because setting Checked in code does not uncheck the other
				// button of the group. Only the DHCP radio's CheckedChanged enables or disables
				// the address boxes.
				m_dhcpRadio.Checked = dhcp;
				m_staticRadio.Checked = !dhcp;
				m_ipBox.Text = ipAddress;
				m_netmaskBox.Text = subnet;
				m_gatewayBox.Text = gateway;
			}
		}
		#endregion

		#region Private Methods
		private void AddField(string text, TextBox box)
		{
			Label label = new Label();
			// The label takes the box's Top, so the box's Location must be set before AddField is
			// called.
			label.Location = new System.Drawing.Point(40, box.Top);
			label.Size = new System.Drawing.Size(112, 20);
			label.Text = text;
			box.Size = new System.Drawing.Size(152, 20);
			this.Controls.Add(label);
			this.Controls.Add(box);
		}

		private void OnAddressTypeChanged(object sender, System.EventArgs e)
		{
			// Only the DHCP radio is wired. Because the pair always changes together, its
			// CheckedChanged covers both.
			m_ipBox.Enabled = m_netmaskBox.Enabled = m_gatewayBox.Enabled = !m_dhcpRadio.Checked;
		}

		private void OnClickApply(object sender, System.EventArgs e)
		{
			// Sends the boxes' text as typed. When DHCP is chosen, the disabled boxes' text is
			// still passed.
			m_device.SetNetworkSettings(m_dhcpRadio.Checked, m_ipBox.Text, m_netmaskBox.Text, m_gatewayBox.Text);
		}
		#endregion
	}
}
