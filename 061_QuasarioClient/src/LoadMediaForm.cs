namespace Quasario.Client
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using Quasario.Client.Media;
	using System.Threading;
	using System.Xml;		
	using System.Windows.Forms;
	using System.Reflection;
	using log4net;	
	using Quasario;

	/// <summary>
	/// Shows progress while the media under MediaNode is imported for each device, then closes
	/// itself once the worker finishes or is cancelled.
	/// </summary>
	public class LoadMediaForm : System.Windows.Forms.Form
	{		
		private class DeviceMedia
		{
			public int DeviceID = 0;
			public XmlNodeList MovieNodes = null;
			public XmlNodeList AlbumNodes = null;						
			public XmlNodeList PlaylistNodes = null;
			public XmlNodeList BroadcastNodes = null;
		}
		
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.Button m_cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public System.Xml.XmlNode MediaNode = null;		
		public bool m_stop = false;
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		
		public LoadMediaForm()
		{
			InitializeComponent();			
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
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_label = new System.Windows.Forms.Label();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_progressBar
			// 
			this.m_progressBar.Location = new System.Drawing.Point(8, 32);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(368, 16);
			this.m_progressBar.TabIndex = 0;
			// 
			// m_label
			// 
			this.m_label.Location = new System.Drawing.Point(8, 8);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(368, 23);
			this.m_label.TabIndex = 1;
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_cancelButton.Location = new System.Drawing.Point(301, 56);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 2;
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.Click += new System.EventHandler(this.OnClickCancel);
			// 
			// LoadMediaForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 88);
			this.ControlBox = false;
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_label);
			this.Controls.Add(this.m_progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadMediaForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Loading Media";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnLoad(object sender, System.EventArgs e)
		{			
			// Start is posted rather than called so it runs after Load returns, once the form can
			// be shown and painted.
			this.BeginInvoke(new MethodInvoker(this.Start));
		}
		
		private void Start()
		{
			this.Update();
			ArrayList deviceMediaList = new ArrayList();
			try
			{
				if (MediaNode != null)
				{
					// get the media node for each device in the database
					foreach(XmlNode node in MediaNode.SelectNodes("./device"))
					{					
						// Device entries with id 0 are skipped and add nothing to the progress
						// total.
						int id = XmlConvert.ToInt32(node.Attributes["id"]);
						if (id != 0)
						{
							DeviceMedia dm = new DeviceMedia();
							dm.DeviceID = XmlConvert.ToInt32(node.Attributes["id"]);
							dm.MovieNodes = node.SelectNodes("./media/movies/movie");
							dm.AlbumNodes = node.SelectNodes("./media/albums/album");
							// Playlists are stored as album elements and are parsed with AlbumInfo
							// below.
							dm.PlaylistNodes = node.SelectNodes("./media/playlists/album");
							dm.BroadcastNodes = node.SelectNodes("./media/broadcasts/broadcast");						
							deviceMediaList.Add(dm);
						}
					}
					
					// count the number of items that need to be imported
					int maximum = 0;
					// The total counts every item of all four kinds on all devices. For example,
					// two devices with 3 movies and 5 albums each give 16. Albums dropped for
					// having no songs still count, because each item ticks before it is parsed.
					foreach (DeviceMedia dm in deviceMediaList)
					{
						maximum += dm.MovieNodes.Count;
						maximum += dm.AlbumNodes.Count;
						maximum += dm.PlaylistNodes.Count;
						maximum += dm.BroadcastNodes.Count;
					}
					// set the number of items that need to be imported as the progress bar's maximum
					m_progressBar.Maximum = maximum;
					m_progressBar.Value = 0;
					// start the thread the will load the media
					ThreadPool.QueueUserWorkItem(new WaitCallback(LoadMedia), deviceMediaList);
				}				
			}
			catch(Exception ex)
			{
				log.Error("Error loading media from project", ex);
				Exit();
			}
		}
		
		private delegate void UpdateProgressTextHandler(string text);
		
		/// <summary>
		/// Posts to the UI thread without waiting, so label changes can show up after the worker
		/// has moved on.
		/// </summary>
		private void UpdateProgressText(string text)
		{
			if (this.InvokeRequired)
			{
				UpdateProgressTextHandler d = new UpdateProgressTextHandler(UpdateProgressText);
				this.BeginInvoke(d, new object[1] {text});
			}
			else
			{
				m_label.Text = text;
			}
		}
		
		/// <summary>
		/// Increments are posted one by one. The guard keeps Value from exceeding Maximum, which
		/// ProgressBar rejects with an exception.
		/// </summary>
		private void IncrementProgressValue()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(IncrementProgressValue));
			}
			else
			{
				// make sure we haven't reach the maximum before updating the value
				if (m_progressBar.Value < m_progressBar.Maximum)
					m_progressBar.Value	+= 1;
			}
		}			

		/// <summary>
		/// Set by Cancel on the UI thread and read by the worker on a pool thread. The lock makes
		/// the write visible to the worker.
		/// </summary>
		private bool Stop
		{
			get
			{
				lock(this)
				{
					return m_stop;
				}
			}								
			set
			{
				lock(this)
				{
					m_stop = value;
				}
			}
		}
		
		/// <summary>
		/// Runs on a pool thread. Every UI access must go through the marshalling helpers.
		/// </summary>
		private void LoadMedia(Object o)
		{			
			ArrayList deviceMediaList = o as ArrayList;
			try
			{
				if (deviceMediaList != null)
				{
					foreach(DeviceMedia deviceMedia in deviceMediaList)
					{		
						SystemItem device = C4System.Instance.ItemManager.ItemFromID(deviceMedia.DeviceID);
						if (device != null)
							UpdateProgressText(String.Format("{0}...", device.Name));
						else
							UpdateProgressText("Unknown Device...");

						// load movies
						foreach(XmlNode node in deviceMedia.MovieNodes)
						{
							// Breaking here only ends this kind of media. Each later loop and the
							// device loop check Stop again, so a cancel stops the whole import.
							if (Stop)
								break;
							IncrementProgressValue();
							MovieInfo movie = new MovieInfo();
							movie.FromXml(node);	
							C4System.Instance.MediaManager.AddMovieMedia(deviceMedia.DeviceID, movie);
						}

						// load albums
						foreach(XmlNode node in deviceMedia.AlbumNodes)
						{					
							if (Stop)
								break;
							IncrementProgressValue();
							AlbumInfo album = new AlbumInfo();
							album.FromXml(node);
							// A null stripped path means the song is not on this device, so it is
							// removed. Stepping the index back keeps the next song from being skipped.
							for(int a=0; a<album.Songs.Count; a++)
							{
								SongInfo song = album.Songs[a] as SongInfo;
								string strippedPath = C4System.Instance.MediaManager.StripMediaPathFromAudio(song.Location, deviceMedia.DeviceID);
								if (strippedPath == null)
								{
									album.Songs.RemoveAt(a);
									a--;
								}
								else
								{
									// set the location of the song to the stripped path
									song.Location = strippedPath;
								}
							}
							// only add the album if we have songs for the device
							if (album.Songs.Count > 0)
								C4System.Instance.MediaManager.AddAlbumMedia(deviceMedia.DeviceID, album);
						}

						// load playlists
						foreach(XmlNode node in deviceMedia.PlaylistNodes)
						{				
							if (Stop)
								break;
							IncrementProgressValue();
							// playlists are the same as albums... they just contain songs from different album
							AlbumInfo playlist = new AlbumInfo();
							playlist.FromXml(node);	
							for(int s=0; s<playlist.Songs.Count; s++)
							{
								SongInfo song = playlist.Songs[s] as SongInfo;
								string strippedPath = C4System.Instance.MediaManager.StripMediaPathFromAudio(song.Location, deviceMedia.DeviceID);
								if (strippedPath == null)
								{
									playlist.Songs.RemoveAt(s);
									s--;
								}
								else
								{
									// set the location of the song to the stripped path
									song.Location = strippedPath;
								}
							}
							// only add the playlist if we have songs for the device
							if (playlist.Songs.Count > 0)
								C4System.Instance.MediaManager.AddPlaylistMedia(deviceMedia.DeviceID, playlist);
						}

						// load broadcasts
						foreach(XmlNode node in deviceMedia.BroadcastNodes)
						{				
							if (Stop)
								break;
							IncrementProgressValue();
							BroadcastInfo broadcast = new BroadcastInfo();
							broadcast.FromXml(node);	
							C4System.Instance.MediaManager.AddBroadcastMedia(deviceMedia.DeviceID, broadcast);
						}

						if (Stop)
							break;
					}
				}
			}
			catch(Exception ex)
			{
				// The adds log and rethrow. Left uncaught on this pool thread, the exception would end
				// the program, so the first failure ends the import instead.
				log.Error("Error loading media from project", ex);
			}
			
			// Reached on completion, on cancel, after a failure and on a null list alike, so the
			// form always closes.
			Exit();
		}
			
		private void Exit()
		{			
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(this.Exit), null);
			}
			else
			{
				this.Close();
			}
		}

		private void OnClickCancel(object sender, System.EventArgs e)
		{
			// Only sets the flag. The form closes when the worker notices it and calls Exit.
			Stop = true;
		}
	}
}
