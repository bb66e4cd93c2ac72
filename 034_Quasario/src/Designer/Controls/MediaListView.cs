using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Interfaces.IDE;
using Quasario.Client;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// Lists one kind of media in columns and reports the picked one to the BrowseMediaForm. The
	/// list is filled once, the first time the view is shown.
	/// </summary>
	public abstract class MediaListView : UserControl
	{
		private ListView m_list;
		/// <summary>
		/// This ensures the list is filled only once, whether LoadMedia runs from OnLoad or is
		/// called directly.
		/// </summary>
		private bool m_loaded = false;
		private int m_sortColumn = -1;
		internal event SelectedMediaChangedEventHandler SelectedMediaChanged;
		protected BrowseMediaForm m_form;

		protected MediaListView(BrowseMediaForm form, string[] columns)
		{
			m_form = form;
			m_list = new ListView();
			m_list.Dock = DockStyle.Fill;
			m_list.FullRowSelect = true;
			m_list.HideSelection = false;
			m_list.MultiSelect = false;
			m_list.View = View.Details;
			foreach (string column in columns)
				m_list.Columns.Add(column, 160);
			m_list.SelectedIndexChanged += new EventHandler(OnSelectedMediaChanged);
			m_list.ColumnClick += new ColumnClickEventHandler(OnColumnClick);
			Controls.Add(m_list);
			Size = new Size(488, 248);
		}

		/// <summary>
		/// The media to list, or null when the source does not answer.
		/// </summary>
		protected abstract ICollection GetMedia();

		protected virtual string[] GetColumnTexts(object media)
		{
			return new string[] { media.ToString() };
		}

		protected abstract MediaInfo GetMediaInfo(object media);

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The load is queued, so OnLoad returns and the control can appear before the possibly
			// slow fetch runs.
			BeginInvoke(new MethodInvoker(LoadMedia));
		}

		public void LoadMedia()
		{
			if (m_loaded)
				return;
			// This is set before fetching, so a failed fetch is not retried; the list stays empty.
			m_loaded = true;
			Cursor.Current = Cursors.WaitCursor;
			ListViewAPI.SetRedraw(m_list, false);
			ICollection list = GetMedia();
			if (list != null)
			{
				foreach (object media in list)
				{
					ListViewItem item = new ListViewItem(GetColumnTexts(media));
					item.Tag = media;
					m_list.Items.Add(item);
				}
			}
			else
			{
				MessageBox.Show(this, "Media Manager is not responding.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Redraw is turned back on in both branches, including after the error message.
			ListViewAPI.SetRedraw(m_list, true);
			Cursor.Current = Cursors.Default;
		}

		private void OnSelectedMediaChanged(object sender, EventArgs e)
		{
			// Only a single selection is reported. Clearing the selection raises nothing.
			if (m_list.SelectedItems.Count == 1 && SelectedMediaChanged != null)
				SelectedMediaChanged(GetMediaInfo(m_list.SelectedItems[0].Tag));
		}

		/// <summary>
		/// A new column sorts ascending; the same column again flips the order.
		/// </summary>
		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column != m_sortColumn)
			{
				m_sortColumn = e.Column;
				m_list.Sorting = SortOrder.Ascending;
			}
			else
			{
				m_list.Sorting = (m_list.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			}
			// Sorting is set before the sorter is built, so the comparer gets the new direction.
			m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting, SortType.Alpha);
		}
	}

	public class AlbumView : MediaListView
	{
		public AlbumView(BrowseMediaForm form) : base(form, new string[] { "Title", "Artist", "Genre" })
		{
		}

		protected override ICollection GetMedia()
		{
			ArrayList list = null;
			// The form's callback is tried first. If it does not supply the albums, they come from
			// the MediaManager. A null from there reaches LoadMedia as null and shows the
			// not-responding message.
			if (!m_form.FireAlbumsCallback(ref list))
			{
				List<AlbumInfo> albums = C4System.Instance.MediaManager.GetAllAlbums();
				if (albums != null)
					list = new ArrayList(albums);
			}
			return list;
		}

		protected override string[] GetColumnTexts(object media)
		{
			AlbumInfo album = (AlbumInfo)media;
			return new string[] { album.Title, album.Artist, album.Genre };
		}

		protected override MediaInfo GetMediaInfo(object media)
		{
			AlbumInfo album = (AlbumInfo)media;
			// The type tag is "ALBUM", with empty MetaData.
			return new MediaInfo(album.ID, "ALBUM", album.ToString(), album.ImagePath, "");
		}
	}

	public class PlayListView : MediaListView
	{
		public PlayListView(BrowseMediaForm form) : base(form, new string[] { "Title", "Songs" })
		{
		}

		protected override ICollection GetMedia()
		{
			List<PlaylistInfo> list = null;
			// The same fallback applies as for albums, and a null playlist list leads to the
			// not-responding message.
			if (!m_form.FirePlaylistsCallback(ref list))
				list = C4System.Instance.MediaManager.GetAllPlaylists();
			return list;
		}

		protected override string[] GetColumnTexts(object media)
		{
			PlaylistInfo playlist = (PlaylistInfo)media;
			// The second column shows the number of songs in the playlist.
			return new string[] { playlist.Title, playlist.Songs.Count.ToString() };
		}

		protected override MediaInfo GetMediaInfo(object media)
		{
			PlaylistInfo playlist = (PlaylistInfo)media;
			return new MediaInfo(playlist.ID, "PLAYLIST", playlist.ToString(), null, "");
		}
	}

	/// <summary>
	/// Rhapsody channels come only from the form's callback; with none the list is empty. The
	/// channel's station id travels in MetaData.
	/// </summary>
	public class RhapsodyStationView : MediaListView
	{
		public RhapsodyStationView(BrowseMediaForm form) : base(form, new string[] { "Channel" })
		{
		}

		protected override ICollection GetMedia()
		{
			// The list starts empty rather than null, so with no callback answer no error message
			// appears.
			ArrayList list = new ArrayList();
			m_form.FireRhapsodyChannelCallback(ref list);
			return list;
		}

		protected override MediaInfo GetMediaInfo(object media)
		{
			RhapsodyStationInfo station = (RhapsodyStationInfo)media;
			// The station id is passed in MetaData, the last argument.
			return new MediaInfo(station.ID, "RHAPSODY CHANNEL", station.Name, null, station.StationId);
		}
	}

	/// <summary>
	/// The user's Rhapsody playlists come only from the form's callback; the playlist's ID
	/// travels in MetaData.
	/// </summary>
	public class RhapsodyMyPlaylistView : MediaListView
	{
		public RhapsodyMyPlaylistView(BrowseMediaForm form) : base(form, new string[] { "Playlist" })
		{
		}

		protected override ICollection GetMedia()
		{
			ArrayList list = new ArrayList();
			m_form.FireRhapsodyMyPlaylistsCallback(ref list);
			return list;
		}

		protected override MediaInfo GetMediaInfo(object media)
		{
			Quasario.Client.MediaInfo playlist = (Quasario.Client.MediaInfo)media;
			// The ID is passed twice: as the ID and, as text, in MetaData.
			return new MediaInfo(playlist.ID, "RHAPSODY_PLAYLIST", playlist.ToString(), playlist.ImagePath, playlist.ID.ToString());
		}
	}
}
