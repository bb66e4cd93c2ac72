/*
 * Shows the photos of a screensaver agent in a list with a preview pane, and lets the user add,
 * delete, configure and check resolutions for them. The list is filled from the controller share
 * by LoadMedia. LoadMedia runs once after the control loads and again whenever the agent reports a
 * storage device change. Selecting a row sets SelectedPhoto, which redraws the preview and
 * re-enables commands. Add scales the chosen files into a temporary folder, copies that folder to
 * the controller, and appends the new rows. Delete removes each file from every size folder before
 * dropping its row.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces.IDE;
using log4net;

namespace talvavio
{
	/// <summary>
	/// Control listing the screensaver photos.
	/// </summary>
	public class MediaControl
		: System.Windows.Forms.UserControl
	{
        private GradientPanel m_header;
        private GradientPanel m_subHeader;
        protected ListView m_list;
        private DoubleBufferedPanel m_topPanel;
        private DoubleBufferedPanel m_bottomPanel;
        private GradientPanel m_bottomSubHeader;
        private Splitter m_splitter;
        protected Button m_deleteButton;
        protected Button m_addButton;
        protected DoubleBufferedPanel m_clientPanel;
        protected Label m_image;
        /// <summary>
        /// Photo shown in the preview pane; changed only through SelectedPhoto so the preview and
        /// commands stay in step.
        /// </summary>
        private PhotoInfo m_photo;
        protected ContextMenu m_contextMenu;
        protected MenuItem m_deleteMenu;
        protected MenuItem m_addMenu;

        private System.ComponentModel.Container components = null;

		#region Constructors

        public MediaControl(Agent agent)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_agent = agent;
            // Dispose removes this handler again; the new delegate compares equal to this one
            // because it has the same target and method.
            m_agent.StorageDeviceChanged += new StorageDeviceChangedEventHandler(OnStorageDeviceChanged);
            
            m_header.Text = agent.Name;

            // The progress bar and stop button are children of the status bar, but
            // OnStatusBarDrawItem places them. The status bar starts hidden.
            m_progressBar = new ProgressBar();
            m_stopButton = new Button();
            m_stopButton.Text = "Stop";
            m_stopButton.FlatStyle = FlatStyle.Popup;
            m_statusBar.Controls.Add(m_progressBar);
            m_statusBar.Controls.Add(m_stopButton);
            m_statusBar.Hide();

            m_list.SmallImageList = new ImageList();
            m_list.SmallImageList.ImageSize = new Size(16, 16);
  
            // Setting the image to null at start shows the "No Artwork Available" placeholder on a
            // black background.
            Image = null;

            // The menu items are made after InitializeComponent has created m_contextMenu, and
            // before UpdateCommandState, which writes their Enabled flags.
            m_deleteMenu = new MenuItem("&Delete", new EventHandler(OnClickDelete));
            m_addMenu = new MenuItem("&Add...", new EventHandler(OnClickAdd));
            m_contextMenu.MenuItems.AddRange(new MenuItem[] { m_addMenu, m_deleteMenu });

            UpdateCommandState();
        }

        #endregion

		#region MediaControl Overrides

        private void OnLoad(object sender, EventArgs e)
        {
            // Update paints the control first. BeginInvoke then queues LoadMedia, so the slow
            // share scan runs after the first paint and once the window handle exists.
            Update();
            BeginInvoke(new MethodInvoker(LoadMedia));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_agent.StorageDeviceChanged -= new StorageDeviceChangedEventHandler(OnStorageDeviceChanged);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void OnStorageDeviceChanged()
        {
            // Reloads the whole list from the new storage location.
            LoadMedia();
        } 

        private void OnStatusBarDrawItem(object sender, StatusBarDrawItemEventArgs sbdevent)
        {
            // Both owner-drawn panels raise this event, but only the progress panel's bounds are
            // used. The stop button goes at x 0 with the stop panel's width, on the same row.
            if (m_progressPanel == sbdevent.Panel)
            {
                m_progressBar.Location = new Point(sbdevent.Bounds.X, sbdevent.Bounds.Y);
                m_progressBar.Size = new Size(sbdevent.Bounds.Width, sbdevent.Bounds.Height);

                m_stopButton.Location = new Point(0, sbdevent.Bounds.Y);
                m_stopButton.Size = new Size(m_stopPanel.Width, sbdevent.Bounds.Height);
            }
		}

        #endregion

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_header = new Quasario.Designer.Controls.GradientPanel();
			this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_CheckResButton = new System.Windows.Forms.Button();
			this.m_ConfigButton = new System.Windows.Forms.Button();
			this.m_addButton = new System.Windows.Forms.Button();
			this.m_deleteButton = new System.Windows.Forms.Button();
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.m_topPanel = new Quasario.Designer.Controls.DoubleBufferedPanel();
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.m_stopPanel = new System.Windows.Forms.StatusBarPanel();
			this.m_statusPanel = new System.Windows.Forms.StatusBarPanel();
			this.m_progressPanel = new System.Windows.Forms.StatusBarPanel();
			this.m_bottomPanel = new Quasario.Designer.Controls.DoubleBufferedPanel();
			this.m_clientPanel = new Quasario.Designer.Controls.DoubleBufferedPanel();
			this.m_image = new System.Windows.Forms.Label();
			this.m_bottomSubHeader = new Quasario.Designer.Controls.GradientPanel();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_subHeader.SuspendLayout();
			this.m_topPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_stopPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_progressPanel)).BeginInit();
			this.m_bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_header
			// 
			this.m_header.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_header.HasBottomBorder = true;
			this.m_header.HasTopBorder = false;
			this.m_header.Location = new System.Drawing.Point(1, 1);
			this.m_header.Name = "m_header";
			this.m_header.PanelType = Quasario.Designer.Controls.GradientPanelType.Header;
			this.m_header.Size = new System.Drawing.Size(738, 23);
			this.m_header.TabIndex = 0;
			this.m_header.Text = "Header";
			// 
			// m_subHeader
			// 
			this.m_subHeader.Controls.Add(this.m_CheckResButton);
			this.m_subHeader.Controls.Add(this.m_ConfigButton);
			this.m_subHeader.Controls.Add(this.m_addButton);
			this.m_subHeader.Controls.Add(this.m_deleteButton);
			this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_subHeader.HasBottomBorder = true;
			this.m_subHeader.HasTopBorder = false;
			this.m_subHeader.Location = new System.Drawing.Point(1, 24);
			this.m_subHeader.Name = "m_subHeader";
			this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.SubHeader;
			this.m_subHeader.Size = new System.Drawing.Size(738, 23);
			this.m_subHeader.TabIndex = 1;
			this.m_subHeader.Text = "SubHeader";
			// 
			// m_CheckResButton
			// 
			this.m_CheckResButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_CheckResButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_CheckResButton.Location = new System.Drawing.Point(411, 2);
			this.m_CheckResButton.Name = "m_CheckResButton";
			this.m_CheckResButton.Size = new System.Drawing.Size(104, 19);
			this.m_CheckResButton.TabIndex = 5;
			this.m_CheckResButton.TabStop = false;
			this.m_CheckResButton.Text = "Check Resolutions";
			this.m_CheckResButton.Click += new System.EventHandler(this.onClickCheckRes);
			// 
			// m_ConfigButton
			// 
			this.m_ConfigButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_ConfigButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_ConfigButton.Location = new System.Drawing.Point(337, 2);
			this.m_ConfigButton.Name = "m_ConfigButton";
			this.m_ConfigButton.Size = new System.Drawing.Size(56, 19);
			this.m_ConfigButton.TabIndex = 4;
			this.m_ConfigButton.TabStop = false;
			this.m_ConfigButton.Text = "Configure";
			this.m_ConfigButton.Click += new System.EventHandler(this.onClickConfig);
			// 
			// m_addButton
			// 
			this.m_addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_addButton.Location = new System.Drawing.Point(676, 2);
			this.m_addButton.Name = "m_addButton";
			this.m_addButton.Size = new System.Drawing.Size(56, 19);
			this.m_addButton.TabIndex = 3;
			this.m_addButton.TabStop = false;
			this.m_addButton.Text = "Add...";
			this.m_addButton.Click += new System.EventHandler(this.OnClickAdd);
			// 
			// m_deleteButton
			// 
			this.m_deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_deleteButton.Location = new System.Drawing.Point(605, 2);
			this.m_deleteButton.Name = "m_deleteButton";
			this.m_deleteButton.Size = new System.Drawing.Size(56, 19);
			this.m_deleteButton.TabIndex = 1;
			this.m_deleteButton.TabStop = false;
			this.m_deleteButton.Text = "Delete";
			this.m_deleteButton.Click += new System.EventHandler(this.OnClickDelete);
			// 
			// m_list
			// 
			this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.m_list.ContextMenu = this.m_contextMenu;
			this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_list.FullRowSelect = true;
			this.m_list.HideSelection = false;
			this.m_list.Location = new System.Drawing.Point(1, 47);
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(738, 206);
			this.m_list.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_list.TabIndex = 2;
			this.m_list.UseCompatibleStateImageBehavior = false;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.ItemActivate += new System.EventHandler(this.OnActivate);
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedPhotoChanged);
			this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
			this.m_list.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownList);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Photo";
			this.columnHeader1.Width = 45;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Photo Name";
			this.columnHeader2.Width = 274;
			// 
			// m_topPanel
			// 
			this.m_topPanel.Controls.Add(this.m_list);
			this.m_topPanel.Controls.Add(this.m_subHeader);
			this.m_topPanel.Controls.Add(this.m_header);
			this.m_topPanel.Controls.Add(this.m_statusBar);
			this.m_topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_topPanel.Location = new System.Drawing.Point(0, 0);
			this.m_topPanel.Name = "m_topPanel";
			this.m_topPanel.Padding = new System.Windows.Forms.Padding(1);
			this.m_topPanel.Size = new System.Drawing.Size(740, 276);
			this.m_topPanel.TabIndex = 3;
			this.m_topPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintBorder);
			// 
			// m_statusBar
			// 
			this.m_statusBar.Location = new System.Drawing.Point(1, 253);
			this.m_statusBar.Name = "m_statusBar";
			this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_stopPanel,
            this.m_statusPanel,
            this.m_progressPanel});
			this.m_statusBar.ShowPanels = true;
			this.m_statusBar.Size = new System.Drawing.Size(738, 22);
			this.m_statusBar.SizingGrip = false;
			this.m_statusBar.TabIndex = 4;
			this.m_statusBar.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.OnStatusBarDrawItem);
			// 
			// m_stopPanel
			// 
			this.m_stopPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_stopPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.m_stopPanel.Name = "m_stopPanel";
			this.m_stopPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.m_stopPanel.Width = 60;
			// 
			// m_statusPanel
			// 
			this.m_statusPanel.Name = "m_statusPanel";
			this.m_statusPanel.Text = "Scanning 100,000 of 100,000";
			this.m_statusPanel.Width = 175;
			// 
			// m_progressPanel
			// 
			this.m_progressPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_progressPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.m_progressPanel.Name = "m_progressPanel";
			this.m_progressPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.m_progressPanel.Width = 503;
			// 
			// m_bottomPanel
			// 
			this.m_bottomPanel.Controls.Add(this.m_clientPanel);
			this.m_bottomPanel.Controls.Add(this.m_image);
			this.m_bottomPanel.Controls.Add(this.m_bottomSubHeader);
			this.m_bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_bottomPanel.Location = new System.Drawing.Point(0, 280);
			this.m_bottomPanel.Name = "m_bottomPanel";
			this.m_bottomPanel.Padding = new System.Windows.Forms.Padding(1);
			this.m_bottomPanel.Size = new System.Drawing.Size(740, 240);
			this.m_bottomPanel.TabIndex = 4;
			this.m_bottomPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintBorder);
			// 
			// m_clientPanel
			// 
			this.m_clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_clientPanel.Location = new System.Drawing.Point(321, 24);
			this.m_clientPanel.Name = "m_clientPanel";
			this.m_clientPanel.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
			this.m_clientPanel.Size = new System.Drawing.Size(418, 215);
			this.m_clientPanel.TabIndex = 2;
			this.m_clientPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintClientPanel);
			// 
			// m_image
			// 
			this.m_image.BackColor = System.Drawing.Color.Black;
			this.m_image.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_image.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_image.ForeColor = System.Drawing.SystemColors.GrayText;
			this.m_image.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_image.Location = new System.Drawing.Point(1, 24);
			this.m_image.Name = "m_image";
			this.m_image.Size = new System.Drawing.Size(320, 215);
			this.m_image.TabIndex = 3;
			this.m_image.Text = "No Artwork Available";
			this.m_image.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// m_bottomSubHeader
			// 
			this.m_bottomSubHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_bottomSubHeader.HasBottomBorder = true;
			this.m_bottomSubHeader.HasTopBorder = false;
			this.m_bottomSubHeader.Location = new System.Drawing.Point(1, 1);
			this.m_bottomSubHeader.Name = "m_bottomSubHeader";
			this.m_bottomSubHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.SubHeader;
			this.m_bottomSubHeader.Size = new System.Drawing.Size(738, 23);
			this.m_bottomSubHeader.TabIndex = 0;
			this.m_bottomSubHeader.Text = "Selected Photo";
			// 
			// m_splitter
			// 
			this.m_splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_splitter.Location = new System.Drawing.Point(0, 276);
			this.m_splitter.MinExtra = 100;
			this.m_splitter.MinSize = 100;
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(740, 4);
			this.m_splitter.TabIndex = 5;
			this.m_splitter.TabStop = false;
			// 
			// MediaControl
			// 
			this.Controls.Add(this.m_topPanel);
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_bottomPanel);
			this.Name = "MediaControl";
			this.Size = new System.Drawing.Size(740, 520);
			this.Load += new System.EventHandler(this.OnLoad);
			this.m_subHeader.ResumeLayout(false);
			this.m_topPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_stopPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_progressPanel)).EndInit();
			this.m_bottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        #region Main Properties

        private void OnPaintBorder(object sender, PaintEventArgs e)
        {
            Color borderColor = Scheme.BorderColor;
            Control control = sender as Control;
            // Draws a one-pixel solid border on all four sides of whichever panel raised Paint, in
            // the scheme's border colour.
            ControlPaint.DrawBorder(e.Graphics, control.ClientRectangle, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid);

        }

        private void OnPaintClientPanel(object sender, PaintEventArgs e)
        {
            Color borderColor = Scheme.BorderColor;
            Control control = sender as Control;
            // DrawBorder takes left, top, right, bottom; only the left width is 1, so just a left
            // line is drawn, inside the panel's one-pixel left padding.
            ControlPaint.DrawBorder(e.Graphics, control.ClientRectangle, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 0, ButtonBorderStyle.Solid, borderColor, 0, ButtonBorderStyle.Solid, borderColor, 0, ButtonBorderStyle.Solid);
        }

        public string SubHeaderText
        {
            get { return m_subHeader.Text; }
            set { m_subHeader.Text = value; }
        }

        public string BottomSubHeaderText
        {
            get { return m_bottomSubHeader.Text; }
            set { m_bottomSubHeader.Text = value; }
        }


        /// <summary>
        /// Set-only. A non-null image clears the text and shows the image on light grey. Null
        /// restores the placeholder text, pushed down by two newlines, on black.
        /// </summary>
        public Image Image
        {
            set
            {
                if (value != null)
                {
                    m_image.Image = value;
                    m_image.Text = "";
                    m_image.BackColor = Color.LightGray;
                }
                else
                {
                    m_image.Image = null;
                    m_image.Text = "\n\nNo Artwork Available";
                    m_image.BackColor = Color.Black;
                }
            }
        }

        private PhotoInfo SelectedPhoto
        {
            get { return m_photo; }
            set
            {
                // Reloads the preview only when the photo really changes. Command state is updated
                // every time, because the selection count can change while the single selected
                // photo stays the same.
                if (m_photo != value)
                {
                    m_photo = value;
                    RefreshPhotos();
                }
                UpdateCommandState();
            }
        }

        #endregion        


        protected void ClearList()
        {
            // The thumbnail image list is cleared as well, so new image indices start again at 0
            // and match the rows being added.
            m_list.Items.Clear();
            m_list.SmallImageList.Images.Clear();
        }

        protected virtual void UpdateCommandState()
        {
            // Delete is enabled for one or more selected rows and disabled for none. The first two
            // branches give the same result.
            if (m_list.SelectedItems.Count == 1)
            {
                m_deleteButton.Enabled = m_deleteMenu.Enabled = true;
            }
            else if (m_list.SelectedItems.Count > 1)
            {
                m_deleteButton.Enabled = m_deleteMenu.Enabled = true;
            }
            else
            {
                m_deleteButton.Enabled = m_deleteMenu.Enabled = false;
            }
        }

        private void RefreshPhotos()
        {
            // Redraw is turned off while the header text and preview image change, then turned
            // back on.
            Cursor.Current = Cursors.WaitCursor;
            ListViewAPI.SetRedraw(m_list, false);

            if (SelectedPhoto == null)
            {
                BottomSubHeaderText = "Selected Photo";
                Image = null;
            }
            else
            {
                BottomSubHeaderText = SelectedPhoto.ImageName;
                Image = SelectedPhoto.Image;
            }

            ListViewAPI.SetRedraw(m_list, true);
            Cursor.Current = Cursors.Default;
        }

        public Agent Agent
        {
            get { return m_agent; }
        }

		private void AddPhotoInfo(PhotoInfo info)
		{
			// Photos with no name are skipped entirely.
			if (info.ImageName != null)
			{
				ListViewItem item = new ListViewItem();
				item.Tag = info;
														
				if (info != null)
				{
					item.SubItems.Clear();                            
					item.SubItems.Add(info.ImageName);
				}
            
				try     
				{
					// The thumbnail goes into the shared small image list, and its returned index
					// becomes the row's icon. The row is added only if that succeeds; otherwise
					// the error is logged and the photo is left out of the list.
					item.ImageIndex = m_list.SmallImageList.Images.Add(info.Thumbnail, Color.Transparent);
					m_list.Items.Add(item);
				}
				catch (Exception e)             
				{
					log.Error(String.Format("Error getting thumbnail image: {0}", info.Thumbnail), e);
				}

			}
        }
        
        protected void OnClickDelete(object sender, System.EventArgs e)
        {
            OnDelete();
        }

        protected void OnClickAdd(object sender, System.EventArgs e)
        {
            //Update system screen resolutions if it is not correct
			OnCheckRes();
            // A silent resolution check (no messages) runs before the add dialog opens.
            OnAdd();
        }

        private void onClickConfig(object sender, System.EventArgs e)
        {
            OnConfig();
        }

        private void onClickCheckRes(object sender, System.EventArgs e)
        {
            // A button-driven check passes true so the agent may show its messages.
            OnCheckRes(true);
        }

        protected void OnKeyDownList(object sender, KeyEventArgs e)
        {
            // The Delete key goes straight to OnDelete, which asks for confirmation itself.
            if (e.KeyCode == Keys.Delete)
            {
                OnDelete();
            }
        }

        private void OnActivate(object sender, EventArgs e)
		{
        }

        protected virtual void LoadMedia()
        {
			// Early return if not handlecreated. Reduce unnecessary controller access.
			// This method will be called again after OnLoad()
            if (!IsHandleCreated)
				return;

            // A call from a non-UI thread is re-run on the UI thread with a blocking Invoke.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(LoadMedia));
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                ListViewAPI.SetRedraw(m_list, false);

                SubHeaderText = m_agent.GetDeviceDisplayName();
                // The list is emptied before the path check, so an undefined location leaves an
                // empty list.
                ClearList();

                // Adding is turned off when the controller is emulated.
                m_addButton.Enabled = m_addMenu.Enabled = !C4System.Instance.Controller.Emulated;
                    
                if (Agent != null)
                {
                    if (!CheckPicturePath(Agent))
                    {
                        // This early exit must restore redraw and the cursor itself, since it
                        // skips the restore at the end of the method.
                        ListViewAPI.SetRedraw(m_list, true);
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // Builds a UNC root from the controller address plus the agent's picture path.
                    // The thumbnails live in a subfolder named after the thumbnail resolution, for
                    // example \\<controller>\<picture path>\<thumbnail>. Each PhotoInfo gets the
                    // file name without ".jpg" and the root path, not the thumbnail folder.
                    string path = Path.Combine(string.Format(@"\\{0}", C4System.Instance.Controller.IPAddress), Agent.GetPicturePath());
                    string storagePath = Path.Combine(path, Agent.ScreenResolutions.Thumbnail.ToString());
                    if (Directory.Exists(storagePath))
                    {
                        string[] filenames = Directory.GetFiles(storagePath, "*.jpg");
                        foreach (string filename in filenames)
                        {
                            PhotoInfo info = new PhotoInfo(Path.GetFileNameWithoutExtension(filename), path);
                            AddPhotoInfo(info);
                        }
                    }
                }

                ListViewAPI.SetRedraw(m_list, true);
                Cursor.Current = Cursors.Default;
            }
        }

        private bool CheckPicturePath(Agent agent)
        {
            bool success = false;

            if (agent != null)
            {
                // An empty picture path means no storage location is set, so the user is warned. A
                // null agent returns false with no message.
                if (agent.GetPicturePath() == "")
                {
                    MessageBox.Show(this, "The Photo Screensaver does not have a location defined.\nCheck to see if the file storage device is connected and try again.", Application.ProductName, 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    success = true;
                }
            }

            return success;
        }


        void SavePicture(Image image, string path, string filename)
        {
            if (image != null)
            {
                // Creates the target folder if needed, then always writes JPEG data, whatever
                // extension the file name has.
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                // Save it full content
                string fullFilename = Path.Combine(path, filename);
                image.Save(fullFilename, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        protected virtual void OnDelete()
        {
            // With exactly one selection, the confirmation names the photo. The file is deleted
            // from every size subfolder under its ImagePath, then its row is removed and the agent
            // is told once.
            if (m_list.SelectedItems.Count == 1)
            {
                ListViewItem selectedItem = m_list.SelectedItems[0];
                PhotoInfo selectedPhotoInfo = selectedItem.Tag as PhotoInfo;

                if (selectedPhotoInfo != null &&      
					DialogResult.Yes == MessageBox.Show(this, String.Format("Are you sure you want to delete \"{0}\"?", selectedPhotoInfo.ImageName), 
                                                        Application.ProductName, 
                                                        MessageBoxButtons.YesNo, 
                                                        MessageBoxIcon.Exclamation)
                   )
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Each subfolder holds one resolution of the same photo, so the same file name
                    // is deleted from each.
                    string[] sizeDirs = Directory.GetDirectories(selectedPhotoInfo.ImagePath);
                    foreach (string sizeDir in sizeDirs)
                    {
                        C4System.Instance.FileManager.DeletePhotoOnController(sizeDir, selectedPhotoInfo.ImageFileName);
                    }

                    selectedItem.Remove();
                    Agent.PictureRemoved();
                    Cursor.Current = Cursors.Default;
                }

            }
            else if (DialogResult.Yes == MessageBox.Show(this, String.Format(@"Are you sure you want to delete the selected items?"),
                                                         Application.ProductName,
                                                         MessageBoxButtons.YesNo,
                                                         MessageBoxIcon.Exclamation)
                    )
            {
                // Otherwise, one generic confirmation covers the whole selection. Each tagged row
                // has its files deleted and is removed, and the agent is notified once at the end.
                Cursor.Current = Cursors.WaitCursor;
                foreach (ListViewItem selectedItem in m_list.SelectedItems)
                {
                    PhotoInfo selectedPhotoInfo = selectedItem.Tag as PhotoInfo;
                    if (selectedPhotoInfo != null)
                    {
                        string[] sizeDirs = Directory.GetDirectories(selectedPhotoInfo.ImagePath);
                        foreach (string sizeDir in sizeDirs)
                        {
                            C4System.Instance.FileManager.DeletePhotoOnController(sizeDir, selectedPhotoInfo.ImageFileName);
                        }

                        selectedItem.Remove();
                    }
                }

                Agent.PictureRemoved();
                Cursor.Current = Cursors.Default;
            }
        }

        protected virtual void OnAdd()
        {
            if (Agent != null)
            {
                if(!CheckPicturePath(Agent))
                    return;

                // Multiselect lets one pass scale and upload several images.
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "All Image files(*.bmp;*.gif;*.jpg,*.tif,*.png)|*.bmp;*.gif;*.jpg;*.tif;*.png";
                openFileDialog.Title = "Select Image file";
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                openFileDialog.Multiselect = true; 

                // Starts as Cancel so that an exception thrown by the dialog, which is shown in a
                // message box, leads to no upload.
                DialogResult result = DialogResult.Cancel;
                try
                {
                    result = openFileDialog.ShowDialog(this);
                }
                catch (System.Exception eek)
                {
                    MessageBox.Show(this, eek.Message, "Exception");
                }

                if (result == DialogResult.OK)
                {
                    string dirPath = Agent.GetPicturePath();
                    // A fresh GUID folder under the system temp path keeps each upload apart. The
                    // picture path is nested inside it, with forward slashes changed to
                    // backslashes, so the copied tree matches the layout on the controller.
                    string tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
                    string path =   System.IO.Path.Combine(tempPath, dirPath);
                    path = path.Replace("/", "\\");
                    System.IO.Directory.CreateDirectory(path);
                    ScaleImageForm scaleForm = new ScaleImageForm();

                    //Copying selected image to temporary directory
                    scaleForm.m_tempPath = path;
                    scaleForm.FileNames = openFileDialog.FileNames;
                    // Boolean.Parse throws unless the agent's string is "True" or "False",
                    // ignoring case.
                    scaleForm.m_useGrayLetterbox = Boolean.Parse(Agent.UseGrayLetterBoxBackground());
                    scaleForm.AgentScreenResolutions = Agent.ScreenResolutions;
                    if (scaleForm.ShowDialog(this) == DialogResult.OK)
                    {
                        //Copying scaled image directory to shared folder in the controller
                        if (C4System.Instance.FileManager.CopyDirectoryToController(path, Path.GetDirectoryName(dirPath), true) == true)
                        {
                            // add new pictures into agent listview and directory

                            string storagePath = Path.Combine(string.Format(@"\\{0}", (C4System.Instance.Controller.IPAddress)), Agent.GetPicturePath());
                            // Rows are built from the names ScaleImageForm produced, not the
                            // original file names, using the same UNC root form that LoadMedia
                            // uses.
                            foreach (string photo in scaleForm.m_pictureArray)
                            {
                                PhotoInfo info = new PhotoInfo(Path.GetFileNameWithoutExtension(photo), storagePath);
                                AddPhotoInfo(info);
                            }

                            Agent.PictureAdded();
                         }
                    }

                    scaleForm.Dispose();

                    //Removing temporary directory
                    try
                    {
						// The temporary tree is deleted whether the scaling was cancelled or the
						// copy failed; a failed delete is only logged.
						System.IO.Directory.Delete(tempPath, true);
                    }
                    catch (System.Exception eek)
                    {
                        log.Error(String.Format("Error deleting temp path: {0}", tempPath), eek);
                    }
                }
            }
        }

        protected virtual void OnConfig()
        {
            EditStorageDevice edit = new EditStorageDevice();
            edit.StorageDevices = Agent.GetStorageDevices();
            // The device ID and letterbox flag come from the agent as strings; int.Parse and
            // Boolean.Parse throw on text they cannot read.
            edit.StorageDeviceID = int.Parse(m_agent.GetDeviceID());
            edit.UseGrayLetterbox = Boolean.Parse(m_agent.UseGrayLetterBoxBackground());

            if (edit.ShowDialog() == DialogResult.OK)
            {
                // Changes are saved only when the dialog returns OK. The dialog is disposed either
                // way.
                m_agent.SaveScreensaver(edit.StorageDevice, edit.UseGrayLetterbox);
            }
            edit.Dispose();
        }

		protected virtual void OnCheckRes()
		{
			// This overload is the quiet check used before adding.
			OnCheckRes(false);
		}

        protected virtual void OnCheckRes(bool showMessages)
        {
            if (Agent != null)
            {
                Agent.CheckRes(showMessages);
            }
        }

        private void OnSelectedPhotoChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Only a single selection gives a preview. Zero or several selected rows clear it
            // through the null setter path.
            if (m_list.SelectedItems.Count == 1)
            {
                PhotoInfo info = m_list.SelectedItems[0].Tag as PhotoInfo;
                if (info != null)
                {
                    m_list.SelectedItems[0].Tag = info;
                }

                SelectedPhoto = info;
            }
            else
            {
                SelectedPhoto = null;
            }

            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// -1 means no column is sorted yet, so the first click on any column sorts ascending.
        /// </summary>
        int m_sortColumnTop = -1;

        /// <summary>
        /// A click on a new column sorts it ascending. Clicking the same column again flips the
        /// order: column 1 clicked twice gives Ascending, then Descending. Column index 4 compares
        /// by size; every other column compares as strings.
        /// </summary>
        private void OnColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Determine if clicked column is already the column that is being sorted.
            if (e.Column != m_sortColumnTop)
            {
                // Set the sort column to the new column.
                m_sortColumnTop = e.Column;
                // Set the sort order to ascending by default.
                m_list.Sorting = SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and
                // change it.
                if (m_list.Sorting == SortOrder.Ascending)
                    m_list.Sorting = SortOrder.Descending;
                else
                    m_list.Sorting = SortOrder.Ascending;
            }

            // Assign a comparer for the clicked column.
            m_list.ListViewItemSorter =
              new ListViewItemComparer(e.Column, m_list.Sorting, e.Column == 4 ? SortType.Size : SortType.String);

            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Linear search that returns the first device whose ID matches, or null if none does.
        /// </summary>
        private Device SelectDeviceByID(int deviceID, ArrayList devices)
        {
            foreach (Device device in devices)
            {
                if (device.ID == deviceID)
                {
                    return device;
                }
            }
            return null;
        }

        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;

        private Agent m_agent;
        private StatusBar m_statusBar;
        private StatusBarPanel m_stopPanel;
        private StatusBarPanel m_statusPanel;
        private StatusBarPanel m_progressPanel;
        private ProgressBar m_progressBar;
        private Button m_stopButton;
        /// <summary>
        /// One logger shared by all instances, named after this class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        protected Button m_ConfigButton;
        protected Button m_CheckResButton;
    }
}
