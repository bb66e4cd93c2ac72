using System;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Monitoring
{
	/// <summary>
	/// The monitoring view: the project's devices in the navigator, the selected device's Control
	/// panel in the client area.
	/// </summary>
	public class MonitoringView : Quasario.Designer.Interfaces.DesignerView
	{
		private DeviceTree m_tree;
		private Panel m_clientPanel;

		public MonitoringView()
		{
			Name = "Monitoring";
		}

		public override void Initialize(int flags)
		{
			m_tree = new DeviceTree();
			m_tree.BorderStyle = BorderStyle.None;
			m_tree.ReadOnly = true;
			m_tree.SelectedItemChanged += new SelectedItemChangedEventHandler(OnSelectedItemChanged);
			// The tree builds itself only once it has a window.
			m_tree.HandleCreated += new EventHandler(OnTreeHandleCreated);
			m_clientPanel = new Panel();
			m_clientPanel.AutoScroll = true;
			NavControl = m_tree;
			ClientControl = m_clientPanel;

			System.IO.Stream s = GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Monitoring.monitoring_24.png");
			LargeImage = new Bitmap(s);
			s.Close();

			s = GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Monitoring.monitoring_16.png");
			SmallImage = new Bitmap(s);
			s.Close();
		}

		private void OnTreeHandleCreated(object sender, EventArgs e)
		{
			m_tree.HandleCreated -= new EventHandler(OnTreeHandleCreated);
			m_tree.Initialize(Quasario.Designer.Controls.ItemFilter.Devices);
		}

		/// <summary>
		/// Each selection asks the driver for a new Control panel; the last one is disposed.
		/// </summary>
		private void OnSelectedItemChanged(SystemItem item)
		{
			Cursor.Current = Cursors.WaitCursor;
			while (m_clientPanel.Controls.Count > 0)
			{
				m_clientPanel.Controls[0].Dispose();
			}

			Device device = item as Device;
			if (device != null && device.HasControlsControl)
			{
				Control control = device.ControlsControl;
				if (control != null)
				{
					m_clientPanel.Controls.Add(control);
				}
			}
			Cursor.Current = Cursors.Default;
		}
	}
}
