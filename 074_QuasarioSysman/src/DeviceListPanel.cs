using System;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Sysman
{
	/// <summary>
	/// A name and value list filled from the device's Sysman each time the device is set; the
	/// Status and Network tabs fill it.
	/// </summary>
	public class DeviceListPanel : System.Windows.Forms.UserControl
	{
		protected System.Windows.Forms.ListView m_list;
		private HardwareDevice m_device;

		public DeviceListPanel()
		{
			this.m_list = new System.Windows.Forms.ListView();
			this.m_list.Columns.Add("Name", 150, HorizontalAlignment.Left);
			this.m_list.Columns.Add("Value", 285, HorizontalAlignment.Left);
			this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_list.FullRowSelect = true;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.Controls.Add(this.m_list);
			this.Size = new System.Drawing.Size(576, 456);
		}

		public HardwareDevice Device
		{
			get { return m_device; }
			set 
			{
				m_device = value;
				RefreshData();
			}
		}

		/// <summary>
		/// Always empties the list first, so a null device or a device without a Sysman leaves it
		/// empty rather than showing the last device's values.
		/// </summary>
		public void RefreshData()
		{
			Cursor.Current = Cursors.WaitCursor;
			m_list.BeginUpdate();
			m_list.Items.Clear();
			if ((Device != null) && (Device.Sysman != null))
			{
				Fill(Device.Sysman);
			}
			m_list.EndUpdate();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Overrides add rows through AddItem only. The list has already been cleared and is inside
		/// BeginUpdate, so the rows are drawn once when EndUpdate runs.
		/// </summary>
		protected virtual void Fill(SysManager sysman)
		{
		}

		protected void AddItem(string name, string value)
		{
			m_list.Items.Add(new ListViewItem(new string[] { name, value }));
		}
	}
}
