using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// Callback which will be made when a list of media for one of the main types is requested.
	/// </summary>
	public delegate void GetMediaCallback(ref ArrayList list);

    /// <summary>
    /// Handlers receive the caller's list by ref, so they may fill it or replace it outright.
    /// </summary>
    public delegate void GetPlaylistCallback(ref List<Quasario.Client.PlaylistInfo> list);

	/// <summary>
	/// The Form which is shown to browse media.
	/// </summary>
	public class BrowseMediaForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Null until one of the views reports a selection. OK stays disabled while it is null.
		/// </summary>
		private MediaInfo	m_mediaInfo;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView m_typeList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.TextBox m_selectedBox;
        private System.Windows.Forms.Panel m_clientPanel;
        private AlbumView m_albumView;
        private MovieView m_movieView;
        private PlayListView m_playListView;
        private BroadcastView m_audioBroadcastView;
        private BroadcastView m_videoBroadcastView;
        private RhapsodyStationView m_rhapsodyStationView;
        private RhapsodyMyPlaylistView m_rhapsodyMyPlaylistsView;
		private System.Windows.Forms.Label label2;

        /// <summary>
        /// Event that will be raised when the form needs the list of albums.
        /// </summary>
		public event GetMediaCallback GetAlbumsCallback;
        /// <summary>
        /// Event that will be raised when the form needs the list of movies.
        /// </summary>
		public event GetMediaCallback GetMoviesCallback;
        /// <summary>
        /// Event that will be raised when the form needs the list of audio broadcasts.
        /// </summary>
		public event GetMediaCallback GetBroadcastAudioCallback;
        /// <summary>
        /// Event that will be raised when the form needs the list of video broadcasts.
        /// </summary>
		public event GetMediaCallback GetBroadcastVideoCallback;
        /// <summary>
        /// Event that will be raised when the form needs the list of playlists.
        /// </summary>
		public event GetPlaylistCallback GetPlaylistsCallback;
        /// <summary>
        /// Event that will be raised when the form needs the list of Rhapsody Channels.
        /// </summary>
		public event GetMediaCallback GetRhapsodyStationCallback;
        /// <summary>
        /// Event that will be raised when the form needs the users list of playlists.
        /// </summary>
		public event GetMediaCallback GetRhapsodyMyPlaylistsCallback;

		/// <summary>
		/// Designer required variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructs BrowseMediaForm.
        /// </summary>
		public BrowseMediaForm()
		{
			// The default form includes the personal playlist type.
			Initialize(true);            
        }

        /// <summary>
        /// Constructs BrowseMediaForm.
        /// </summary>
        public BrowseMediaForm(bool addRhapsodyMyPlaylist)
        {
            Initialize(addRhapsodyMyPlaylist);            
        }

        /// <summary>
        /// Initiazlizes the control.
        /// </summary>
        private void Initialize(bool addRhapsodyMyPlaylist)
        {
            // This must run first, because m_clientPanel and m_typeList are created there.
            InitializeComponent();
            m_albumView = new AlbumView(this);
            m_playListView = new PlayListView(this);
            m_movieView = new MovieView(this);
            // Both broadcast views share one class and differ only by this string.
            m_audioBroadcastView = new BroadcastView(this, "BROADCAST_AUDIO");
            m_videoBroadcastView = new BroadcastView(this, "BROADCAST_VIDEO");
            m_rhapsodyStationView = new RhapsodyStationView(this);
            m_rhapsodyMyPlaylistsView = new RhapsodyMyPlaylistView(this);

            m_albumView.Dock = DockStyle.Fill;
            m_playListView.Dock = DockStyle.Fill;
            m_movieView.Dock = DockStyle.Fill;
            m_audioBroadcastView.Dock = DockStyle.Fill;
            m_videoBroadcastView.Dock = DockStyle.Fill;
            m_rhapsodyStationView.Dock = DockStyle.Fill;
            m_rhapsodyMyPlaylistsView.Dock = DockStyle.Fill;

            // All views fill the same panel, so only the one left visible is seen.
            // PopulateListWithType keeps at most one shown.
            m_clientPanel.Controls.Add(m_albumView);
            m_clientPanel.Controls.Add(m_playListView);
            m_clientPanel.Controls.Add(m_movieView);
            m_clientPanel.Controls.Add(m_audioBroadcastView);
            m_clientPanel.Controls.Add(m_videoBroadcastView);
            m_clientPanel.Controls.Add(m_rhapsodyStationView);
            m_clientPanel.Controls.Add(m_rhapsodyMyPlaylistsView);

            // Every view reports to one handler, so the latest selection in any view wins, even
            // after switching to another type.
            m_albumView.SelectedMediaChanged += new SelectedMediaChangedEventHandler(OnSelectedMediaChanged);
            m_playListView.SelectedMediaChanged += new SelectedMediaChangedEventHandler(OnSelectedMediaChanged);
            m_movieView.SelectedMediaChanged += new SelectedMediaChangedEventHandler(OnSelectedMediaChanged);
            m_audioBroadcastView.SelectedMediaChanged += new SelectedMediaChangedEventHandler(OnSelectedMediaChanged);
            m_videoBroadcastView.SelectedMediaChanged += new SelectedMediaChangedEventHandler(OnSelectedMediaChanged);
            m_rhapsodyStationView.SelectedMediaChanged += new SelectedMediaChangedEventHandler(OnSelectedMediaChanged);
            m_rhapsodyMyPlaylistsView.SelectedMediaChanged += new SelectedMediaChangedEventHandler(OnSelectedMediaChanged);

            // Overrides the designer width of 117 so the single column spans the list's client
            // area.
            m_typeList.Columns[0].Width = m_typeList.DisplayRectangle.Width;
            
            // These texts are matched literally in PopulateListWithType. An entry with no matching
            // branch there hides the prompt and shows no view.
            m_typeList.Items.Add("Albums");
            m_typeList.Items.Add("Playlists");
            m_typeList.Items.Add("Movies");
            m_typeList.Items.Add("Broadcast Audio");
            m_typeList.Items.Add("Broadcast Video");
            m_typeList.Items.Add("Rhapsody Channels");

            // The personal playlist view is created, added and wired even when this item is left
            // out; it just can't be reached from the list.
            if (addRhapsodyMyPlaylist)
            {
                m_typeList.Items.Add("Rhapsody My Playlists");
            }

            // All views start hidden, so the label2 prompt shows until a type is picked.
            m_playListView.Hide();
            m_albumView.Hide();
            m_movieView.Hide();
            m_audioBroadcastView.Hide();
            m_videoBroadcastView.Hide();
            m_rhapsodyStationView.Hide();
            m_rhapsodyMyPlaylistsView.Hide();
            m_okButton.Enabled = false;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.m_typeList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_selectedBox = new System.Windows.Forms.TextBox();
            this.m_clientPanel = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
            this.m_clientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_okButton.Location = new System.Drawing.Point(454, 328);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.TabIndex = 0;
			this.m_okButton.Text = "OK";
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_cancelButton.Location = new System.Drawing.Point(533, 328);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 1;
			this.m_cancelButton.Text = "Cancel";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(8, 328);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Selected Media:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_typeList
			// 
			this.m_typeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.m_typeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1});
			this.m_typeList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.m_typeList.HideSelection = false;
			this.m_typeList.Location = new System.Drawing.Point(8, 8);
			this.m_typeList.MultiSelect = false;
			this.m_typeList.Name = "m_typeList";
			this.m_typeList.Size = new System.Drawing.Size(121, 312);
			this.m_typeList.TabIndex = 7;
			this.m_typeList.View = System.Windows.Forms.View.Details;
			this.m_typeList.SelectedIndexChanged += new System.EventHandler(this.OnTypeSelectionChagned);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Media Type";
			this.columnHeader1.Width = 117;
			// 
			// m_selectedBox
			// 
			this.m_selectedBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_selectedBox.Location = new System.Drawing.Point(136, 328);
			this.m_selectedBox.Name = "m_selectedBox";
			this.m_selectedBox.ReadOnly = true;
			this.m_selectedBox.Size = new System.Drawing.Size(296, 20);
			this.m_selectedBox.TabIndex = 8;
			this.m_selectedBox.Text = "";
			// 
            // m_clientPanel
			//
            this.m_clientPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.m_clientPanel.Controls.Add(this.label2);
			this.m_clientPanel.Location = new System.Drawing.Point(136, 8);
            this.m_clientPanel.Name = "m_clientPanel";
			this.m_clientPanel.Size = new System.Drawing.Size(472, 312);
            this.m_clientPanel.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(472, 80);
			this.label2.TabIndex = 0;
			this.label2.Text = "Select the type of media on the left";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// BrowseMediaForm
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(616, 358);
			this.Controls.Add(this.m_clientPanel);
			this.Controls.Add(this.m_selectedBox);
			this.Controls.Add(this.m_typeList);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BrowseMediaForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Browse For Media";
			this.m_clientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Fires the album list callback.
		/// </summary>
		/// <param name="list">The list of albums.</param>
        public bool FireAlbumsCallback(ref ArrayList list)
		{
			// Returns false when nobody has subscribed, leaving the list untouched. A caller can
			// thus tell "no source" apart from "source returned an empty list". The other Fire
			// methods follow the same rule.
			if (GetAlbumsCallback != null)
			{
				// Subscribers run in order on the calling thread and share one ref variable, so a
				// later one sees, and may replace, what an earlier one put there.
				GetAlbumsCallback(ref list);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fires the movie list callback.
		/// </summary>
		/// <param name="list">The list of movies.</param>
		public bool FireMoviesCallback(ref ArrayList list)
		{
			if (GetMoviesCallback != null)
			{
				GetMoviesCallback(ref list);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fires the playlist list callback.
		/// </summary>
		/// <param name="list">The list of playlists.</param>
		public bool FirePlaylistsCallback(ref List<Client.PlaylistInfo> list)
		{
			if (GetPlaylistsCallback != null)
			{
				GetPlaylistsCallback(ref list);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fires the audio broadcast server list callback.
		/// </summary>
		/// <param name="list">The list of audio broadcast servers.</param>
		public bool FireBroadcastAudioCallback(ref ArrayList list)
		{
			if (GetBroadcastAudioCallback != null)
			{
				GetBroadcastAudioCallback(ref list);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fires the video broadcast server list callback.
		/// </summary>
		/// <param name="list">The list of video broadcast servers.</param>
		public bool FireBroadcastVideoCallback(ref ArrayList list)
		{
			if (GetBroadcastVideoCallback != null)
			{
				GetBroadcastVideoCallback(ref list);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fires the rhapsody channels list callback.
		/// </summary>
		/// <param name="list">The list of rhapsody channels</param>
		public bool FireRhapsodyChannelCallback(ref ArrayList list)
		{
			if (GetRhapsodyStationCallback != null)
			{
				GetRhapsodyStationCallback(ref list);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fires the rhapsody my playlists list callback.
		/// </summary>
		/// <param name="list">The list of rhapsody my playlists</param>
		public bool FireRhapsodyMyPlaylistsCallback(ref ArrayList list)
		{
			if (GetRhapsodyMyPlaylistsCallback != null)
			{
				GetRhapsodyMyPlaylistsCallback(ref list);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The MediaInfo for the selected media
		/// </summary>
		public MediaInfo MediaInfo
		{
			get { return m_mediaInfo; }
		}

		/// <summary>
		/// Called when the list with the different media types is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTypeSelectionChagned(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
            // Repaints the new selection at once, before the possibly slow switch of views.
            m_typeList.Update();
			// SelectedIndexChanged also fires when the old item is deselected, and then nothing is
			// selected. In that case the views are left as they are.
			if (m_typeList.SelectedItems.Count > 0)
			{
				PopulateListWithType(m_typeList.SelectedItems[0].Text);
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Populates the list view based on the type
		/// </summary>
		/// <param name="type">The MediaType to populate with</param>
		private void PopulateListWithType(string type)
		{
			// The prompt is hidden for any type string, including one that matches no branch
			// below.
			label2.Hide();
			// Each branch shows exactly one view and hides all the others.
			if (type == "Movies")
			{
                m_playListView.Hide();
                m_albumView.Hide();
                m_movieView.Show();
                m_audioBroadcastView.Hide();
                m_videoBroadcastView.Hide();
                m_rhapsodyStationView.Hide();
                m_rhapsodyMyPlaylistsView.Hide();
			}
			else if (type == "Playlists")
			{
                m_playListView.Show();
                m_albumView.Hide();
                m_movieView.Hide();
                m_audioBroadcastView.Hide();
                m_videoBroadcastView.Hide();
                m_rhapsodyStationView.Hide();
                m_rhapsodyMyPlaylistsView.Hide();
			}
			else if (type == "Albums")
			{
				m_playListView.Hide();
                m_albumView.Show();
                m_movieView.Hide();
                m_audioBroadcastView.Hide();
                m_videoBroadcastView.Hide();
                m_rhapsodyStationView.Hide();
                m_rhapsodyMyPlaylistsView.Hide();
			}
			else if (type == "Broadcast Video")
			{
				m_playListView.Hide();
                m_albumView.Hide();
                m_movieView.Hide();
                m_audioBroadcastView.Hide();
                m_videoBroadcastView.Show();
                m_rhapsodyStationView.Hide();
                m_rhapsodyMyPlaylistsView.Hide();
			}
			else if (type == "Broadcast Audio")
			{
				m_playListView.Hide();
                m_albumView.Hide();
                m_movieView.Hide();
                m_audioBroadcastView.Show();
                m_videoBroadcastView.Hide();
                m_rhapsodyStationView.Hide();
                m_rhapsodyMyPlaylistsView.Hide();
			}
			else if (type == "Rhapsody Channels")
			{
                m_playListView.Hide();
                m_albumView.Hide();
                m_movieView.Hide();
                m_audioBroadcastView.Hide();
                m_videoBroadcastView.Hide();
                m_rhapsodyStationView.Show();
                m_rhapsodyMyPlaylistsView.Hide();
			}
			else if (type == "Rhapsody My Playlists")
			{
                m_playListView.Hide();
                m_albumView.Hide();
                m_movieView.Hide();
                m_audioBroadcastView.Hide();
                m_videoBroadcastView.Hide();
                m_rhapsodyStationView.Hide();
                m_rhapsodyMyPlaylistsView.Show();
			}

		}

		/// <summary>
		/// Called when the MediaInfo is changed in one of the media views.
		/// </summary>
		/// <param name="info">The MediaInfo</param>
		private void OnSelectedMediaChanged(MediaInfo info)
		{
			// A null from a view clears the selection and disables OK. Switching types alone never
			// clears it.
			m_mediaInfo = info;
			if (this.MediaInfo != null)
			{
				m_okButton.Enabled = true;
				m_selectedBox.Text = this.MediaInfo.Name;
			}
			else
			{
				m_okButton.Enabled = false;
				m_selectedBox.Text = "";
			}
		}
    }
}
