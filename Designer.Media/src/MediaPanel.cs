using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Media
{
	/// <summary>
	/// One kind of the selected device's media, in the browse form's media lists, with the
	/// device's media list import and export. The browse form is never shown: its callbacks hand
	/// the lists this device's media.
	/// </summary>
	public class MediaPanel : UserControl
	{
		private Panel m_topPanel;
		private Label m_deviceLabel;
		private ComboBox m_kindCombo;
		private Button m_importButton;
		private Button m_exportButton;
		private Panel m_listPanel;
		private BrowseMediaForm m_browseForm;
		private Device m_device;

		public MediaPanel()
		{
			m_deviceLabel = new Label();
			m_deviceLabel.Location = new Point(8, 8);
			m_deviceLabel.Size = new Size(200, 20);

			m_kindCombo = new ComboBox();
			m_kindCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			m_kindCombo.Location = new Point(216, 6);
			m_kindCombo.Width = 130;
			m_kindCombo.Items.AddRange(new object[] { "Albums", "Movies", "Broadcast Audio", "Broadcast Video" });
			m_kindCombo.SelectedIndex = 0;
			m_kindCombo.SelectedIndexChanged += new EventHandler(OnKindChanged);

			m_importButton = new Button();
			m_importButton.Location = new Point(356, 5);
			m_importButton.Text = "&Import...";
			m_importButton.Click += new EventHandler(OnClickImport);

			m_exportButton = new Button();
			m_exportButton.Location = new Point(436, 5);
			m_exportButton.Text = "E&xport...";
			m_exportButton.Click += new EventHandler(OnClickExport);

			m_topPanel = new Panel();
			m_topPanel.Dock = DockStyle.Top;
			m_topPanel.Height = 34;
			m_topPanel.Controls.AddRange(new Control[] { m_deviceLabel, m_kindCombo, m_importButton, m_exportButton });

			m_listPanel = new Panel();
			m_listPanel.Dock = DockStyle.Fill;

			// The list panel is added before the top panel, so the top panel is docked first and
			// the fill panel takes only the space left below it.
			Controls.Add(m_listPanel);
			Controls.Add(m_topPanel);

			// The form is never shown; it only holds the callbacks the media views call, and it is
			// disposed with this panel.
			m_browseForm = new BrowseMediaForm(false);
			m_browseForm.GetAlbumsCallback += new GetMediaCallback(OnGetAlbums);
			m_browseForm.GetMoviesCallback += new GetMediaCallback(OnGetMovies);
			m_browseForm.GetBroadcastAudioCallback += new GetMediaCallback(OnGetBroadcastAudio);
			m_browseForm.GetBroadcastVideoCallback += new GetMediaCallback(OnGetBroadcastVideo);

			ShowMedia();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_browseForm.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The device whose media is shown; null shows none.
		/// </summary>
		public Device Device
		{
			set
			{
				m_device = value;
				ShowMedia();
			}
		}

		/// <summary>
		/// A media list fills itself once, so every device or kind gets a new one.
		/// </summary>
		private void ShowMedia()
		{
			// Disposing a control removes it from the panel, so the first control changes each
			// pass until none is left.
			while (m_listPanel.Controls.Count > 0)
			{
				m_listPanel.Controls[0].Dispose();
			}

			bool hasDevice = (m_device != null);
			// Without a device no view is made and the kind, import and export controls are
			// disabled. The callbacks and click handlers read m_device.ID or m_device only while a
			// device is set.
			m_kindCombo.Enabled = m_importButton.Enabled = m_exportButton.Enabled = hasDevice;
			m_deviceLabel.Text = hasDevice ? m_device.Name : "Select a media device.";
			if (!hasDevice)
				return;

			Control list;
			// The index follows the item order set above; index 3, or anything else, shows
			// broadcast video.
			switch (m_kindCombo.SelectedIndex)
			{
				case 0:
					list = new AlbumView(m_browseForm);
					break;
				case 1:
					list = new MovieView(m_browseForm);
					break;
				case 2:
					// This kind string must match the one OnGetBroadcastAudio passes to the media
					// manager.
					list = new BroadcastView(m_browseForm, "BROADCAST_AUDIO");
					break;
				default:
					list = new BroadcastView(m_browseForm, "BROADCAST_VIDEO");
					break;
			}
			list.Dock = DockStyle.Fill;
			m_listPanel.Controls.Add(list);
		}

		private void OnKindChanged(object sender, EventArgs e)
		{
			ShowMedia();
		}

		private void OnGetAlbums(ref ArrayList list)
		{
			// The callback replaces the caller's list through ref.
			list = C4System.Instance.MediaManager.GetAlbumMediaByDevice(m_device.ID);
		}

		private void OnGetMovies(ref ArrayList list)
		{
			list = C4System.Instance.MediaManager.GetMovieMediaByDevice(m_device.ID);
		}

		private void OnGetBroadcastAudio(ref ArrayList list)
		{
			list = C4System.Instance.MediaManager.GetBroadcastMediaByDevice(m_device.ID, "BROADCAST_AUDIO");
		}

		private void OnGetBroadcastVideo(ref ArrayList list)
		{
			list = C4System.Instance.MediaManager.GetBroadcastMediaByDevice(m_device.ID, "BROADCAST_VIDEO");
		}

		private void OnClickImport(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "XML Files(*.xml)|*.xml";
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				DialogResult result = MessageBox.Show(this, String.Format("Remove the media {0} has now before the import?", m_device.Name),
					Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				// Yes removes the existing media first, No keeps it, and Cancel skips the import.
				if (result != DialogResult.Cancel)
				{
					Cursor.Current = Cursors.WaitCursor;
					C4System.Instance.MediaManager.ImportDeviceMedia(dlg.FileName, m_device, result == DialogResult.Yes);
					Cursor.Current = Cursors.Default;
					// The list is rebuilt so the imported media is shown.
					ShowMedia();
				}
			}
			dlg.Dispose();
		}

		private void OnClickExport(object sender, EventArgs e)
		{
			C4System.Instance.MediaManager.ExportDeviceMedia(m_device);
		}
	}
}
