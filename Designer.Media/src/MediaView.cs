using System;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;

namespace Quasario.Designer.Media
{
	/// <summary>
	/// The media view: the project's media devices in the navigator, the selected device's media
	/// in the client area.
	/// </summary>
	public class MediaView : Quasario.Designer.Interfaces.DesignerView
	{
		private DeviceTree m_tree;
		private MediaPanel m_mediaPanel;

		public MediaView()
		{
			Name = "Media";
		}

		public override void Initialize(int flags)
		{
			m_tree = new DeviceTree();
			m_tree.BorderStyle = BorderStyle.None;
			m_tree.ReadOnly = true;
			m_tree.SelectedItemChanged += new SelectedItemChangedEventHandler(OnSelectedItemChanged);
			// The tree builds itself only once it has a window.
			m_tree.HandleCreated += new EventHandler(OnTreeHandleCreated);
			m_mediaPanel = new MediaPanel();
			NavControl = m_tree;
			ClientControl = m_mediaPanel;

			System.IO.Stream s = GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Media.media_24.png");
			LargeImage = new Bitmap(s);
			s.Close();

			s = GetType().Assembly.GetManifestResourceStream("Quasario.Designer.Media.media_16.png");
			SmallImage = new Bitmap(s);
			s.Close();
		}

		private void OnTreeHandleCreated(object sender, EventArgs e)
		{
			m_tree.HandleCreated -= new EventHandler(OnTreeHandleCreated);
			m_tree.Initialize(Quasario.Designer.Controls.ItemFilter.Devices, null, new AddItemCallback(HasMedia));
			C4System.Instance.MediaDeviceChanged += new MediaDeviceChangedHandler(OnMediaDeviceChanged);
		}

		/// <summary>
		/// A driver's answer (042's hard drive) can come after the tree is built: the tree is built again by what the
		/// drivers hold then.
		/// </summary>
		private void OnMediaDeviceChanged(int deviceID)
		{
			if (m_tree.IsHandleCreated && !m_tree.IsDisposed)
				m_tree.BeginInvoke(new MethodInvoker(m_tree.BuildTree));
		}

		/// <summary>
		/// Locations are kept; a device is kept when its driver holds, stores, identifies or
		/// receives media.
		/// </summary>
		private static bool HasMedia(SystemItem item)
		{
			Device device = item as Device;
			return device == null || device.MediaCount > 0 || device.MediaTypes > MediaTypes.None
				|| device.CanIdentifyMedia || device.MediaPath != null || device.BroadcastSearchType.Length > 0;
		}

		private void OnSelectedItemChanged(SystemItem item)
		{
			Cursor.Current = Cursors.WaitCursor;
			m_mediaPanel.Device = item as Device;
			Cursor.Current = Cursors.Default;
		}
	}
}
