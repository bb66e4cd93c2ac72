using System;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Sysman
{
	/// <summary>
	/// The Status tab: the device's type, clock, time zone and servers above its firmware list.
	/// </summary>
	public class StatusPanel : DeviceListPanel
	{
		private FirmwarePanel m_firmwarePanel = new FirmwarePanel();

		public StatusPanel()
		{
			this.m_list.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_list.Height = 120;
			this.m_firmwarePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Controls.Add(this.m_firmwarePanel);
			this.m_firmwarePanel.BringToFront();
		}

		protected override void Fill(SysManager sysman)
		{
			// The firmware list goes first: reading the packages tells the device type.
			m_firmwarePanel.Device = Device;
			AddItem("Device type", sysman.DeviceType.ToString());
			AddItem("Date", sysman.Date.ToShortDateString());
			AddItem("Time", sysman.Time.ToLongTimeString());
			AddItem("Time zone", sysman.Timezone);
			foreach (SysManager.Server server in sysman.Servers)
			{
				AddItem(server.Name, server.State);
			}
		}
	}
}
