using System;
using System.Drawing;
using System.Windows.Forms;

namespace blind_obdanex_zigbee
{
	/// <summary>
	/// The shade controller's settings and what it reports: the motor type and position of each
	/// port, the network, firmware and MAC address, the last check-in, and the check-in interval,
	/// which Set sends to the device.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private readonly Driver m_driver;
		private Label labelPorts;
		private Label labelNetwork;
		private Label labelFirmware;
		private Label labelMac;
		private Label labelCheckin;
		private NumericUpDown numericInterval;
		private Button buttonSet;

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_driver.PropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelPorts = NewLabel("labelPorts", 8);
			this.labelNetwork = NewLabel("labelNetwork", 32);
			this.labelFirmware = NewLabel("labelFirmware", 56);
			this.labelMac = NewLabel("labelMac", 80);
			this.labelCheckin = NewLabel("labelCheckin", 104);
			Label labelInterval = NewLabel("labelInterval", 132);
			labelInterval.Text = "Check-in interval (s):";
			labelInterval.Width = 128;
			this.numericInterval = new NumericUpDown();
			this.numericInterval.Name = "numericInterval";
			this.numericInterval.Location = new Point(144, 130);
			this.numericInterval.Size = new Size(64, 20);
			this.numericInterval.Maximum = 65535;
			this.buttonSet = new Button();
			this.buttonSet.Name = "buttonSet";
			this.buttonSet.Text = "Set";
			this.buttonSet.Location = new Point(216, 128);
			this.buttonSet.Size = new Size(56, 23);
			this.buttonSet.Click += new EventHandler(this.buttonSet_Click);
			this.BackColor = Color.White;
			this.Controls.AddRange(new Control[] { labelPorts, labelNetwork, labelFirmware, labelMac, labelCheckin, labelInterval, numericInterval, buttonSet });
			this.Name = "PropertiesControl";
			this.Size = new Size(400, 168);
			this.Load += new EventHandler(this.PropertiesControl_Load);
		}

		private static Label NewLabel(string name, int y)
		{
			Label label = new Label();
			label.Name = name;
			label.Location = new Point(8, y);
			label.Size = new Size(384, 20);
			// Turned off so that an "&" in a reported value shows as is and is not taken as an
			// access key.
			label.UseMnemonic = false;
			return label;
		}

		private void PropertiesControl_Load(object sender, EventArgs e)
		{
			// Subscribed before the two requests, so their answers raise events this control
			// already handles.
			m_driver.PropertyChanged += new EventHandlerProperty(OnPropertyChanged);
			m_driver.GetStatus();
			m_driver.GetProperties();
		}

		private void OnPropertyChanged(Property prop, object val)
		{
			// Driver events can arrive on a worker thread; the call is posted to the UI thread.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandlerProperty(OnPropertyChanged), new object[] { prop, val });
				return;
			}
			switch (prop)
			{
				case Property.status:
				case Property.parameters:
					string ports = "";
					// One entry per port, lettered from A. The motor type is masked to its low
					// three bits to index motorTypeText, so a type of 9 shows entry 1.
					for (int i = 0; i < Driver.c_MaxPorts; i++)
						ports += string.Format("Port {0}: {1} {2}%  ", (char)('A' + i), m_driver.motorTypeText[m_driver.m_motorType[i] & 7], m_driver.m_motorPositionPct[i]);
					labelPorts.Text = ports;
					labelCheckin.Text = "Last check-in: " + m_driver.m_last_checkin + (m_driver.m_online ? " (online)" : " (offline)");
					// Only a parameters report sets the interval. It is clamped to 0..65535
					// because NumericUpDown.Value throws outside its range.
					if (prop == Property.parameters)
						numericInterval.Value = Math.Max(0, Math.Min(numericInterval.Maximum, m_driver.m_checkin_interval));
					break;
				case Property.network_channel: labelNetwork.Text = "Network channel: " + val; break;
				// The gateway is appended to the channel text, so it shows on that line only if
				// the channel was reported before it.
				case Property.network_gateway: labelNetwork.Text += " gateway: " + val; break;
				case Property.firmware_version: labelFirmware.Text = "Firmware: " + val; break;
				case Property.mac_address: labelMac.Text = "MAC address: " + val; break;
			}
		}

		private void buttonSet_Click(object sender, EventArgs e)
		{
			// The interval is stored on the driver first, because SetProperties sends what the
			// driver holds.
			m_driver.m_checkin_interval = (int)numericInterval.Value;
			m_driver.SetProperties();
		}
	}
}
