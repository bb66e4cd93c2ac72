/*
 * Shows broadcasts of one media type in a sortable list with a thumbnail column, and reports the
 * chosen entry to listeners. The list is filled once, after the control loads. The owning form's
 * callback may supply the broadcasts; otherwise the client's MediaManager is asked. A thread-pool
 * worker then posts each row back to the UI thread, where its thumbnail is added to the image
 * list. Selecting a row raises SelectedMediaChanged with a MediaInfo built from the row's
 * BroadcastInfo. Clicking a header sorts by that column, and clicking it again reverses the
 * direction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Quasario.Designer.Interfaces.IDE;
using Quasario.Client;

namespace Quasario.Designer.Controls
{
    public class BroadcastView : System.Windows.Forms.UserControl
    {
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ImageList m_imageList;
        /// <summary>
        /// Set on the first LoadMedia, so later calls skip reloading and only report the selection
        /// again.
        /// </summary>
        private bool m_loaded = false;
        private System.Windows.Forms.ListView m_list;
        /// <summary>
        /// Column of the last sort. The value -1 means none yet, so the first header click always
        /// sorts ascending.
        /// </summary>
        private int m_sortColumn = -1;
        /// <summary>
        /// Media type used to pick the callback and the MediaManager query, and copied into each
        /// MediaInfo. "BROADCAST_AUDIO" selects the audio callback, and any other value selects the
        /// video one.
        /// </summary>
        private string m_type;
		internal event SelectedMediaChangedEventHandler SelectedMediaChanged;
        private BrowseMediaForm m_form = null;

        public BroadcastView(BrowseMediaForm form, string type)
		{
            this.InitializeComponent();	
            m_type = type;
            m_form = form;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(this.components != null)
                {
                    this.components.Dispose();
                }            
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_list = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list.FullRowSelect = true;
            this.m_list.HideSelection = false;
            this.m_list.Location = new System.Drawing.Point(0, 0);
            this.m_list.MultiSelect = false;
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(488, 248);
            this.m_list.SmallImageList = this.m_imageList;
            this.m_list.TabIndex = 0;
            this.m_list.View = System.Windows.Forms.View.Details;
            this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            this.m_list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedBroadcastChanged);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Art";
            this.columnHeader6.Width = 35;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Channel #";
            this.columnHeader1.Width = 92;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 169;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Description";
            this.columnHeader3.Width = 178;
            // 
            // m_imageList
            // 
            this.m_imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // BroadcastView
            // 
            this.Controls.Add(this.m_list);
            this.Name = "BroadcastView";
            this.Size = new System.Drawing.Size(488, 248);
            this.ResumeLayout(false);

        }
		#endregion
		
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // Queued rather than called, so OnLoad returns before the list is filled.
            this.BeginInvoke(new MethodInvoker(this.LoadMedia));
        }

        private delegate void LoadImageInvoker(ListViewItem item);
        /// <summary>
        /// Runs on the UI thread. The index returned by adding the thumbnail to the small image
        /// list becomes the item's ImageIndex.
        /// </summary>
        private void LoadImage(ListViewItem item)
        {
            BroadcastInfo broadcast = item.Tag as BroadcastInfo; 
            if (broadcast != null) 
            {
                Image image = broadcast.Thumbnail;
                if (image != null)
                {
                    item.Text = "";
                    item.ImageIndex = m_list.SmallImageList.Images.Add(image, Color.Transparent);
                }
                else
                {
                    item.Text = " ";    // a single space is just enough for the image to display
					item.ImageIndex = -1;
                }
            }
            // Forces the list to repaint now, so each thumbnail appears as it arrives.
            m_list.Update();
        }

        // Add image worker thread code
        private void LoadImages(object state)
        {
            // Runs on a thread-pool thread over a copy of the items. It posts each BroadcastInfo
            // row to LoadImage instead of touching the ListView here.
            ListViewItem[] items = state as ListViewItem[];
            foreach (ListViewItem item in items)
            {
                BroadcastInfo broadcast = item.Tag as BroadcastInfo;
                if (broadcast != null)
                {
                    Image image = broadcast.Thumbnail;
                    // BeginInvoke needs a live window handle, so once the control is gone the
                    // remaining items are dropped.
                    if (this.IsHandleCreated && !this.Disposing && !this.IsDisposed)
                    {
                        this.BeginInvoke(new LoadImageInvoker(this.LoadImage), new object[] { item });
                    }
                    else
                        return;
                }
            }
        }

        public void LoadMedia()
        {            
            if (!m_loaded)
            {
                m_loaded = true;
                Cursor.Current = Cursors.WaitCursor;
                
                // keep from this repainting until all the loading has finished
                ListViewAPI.SetRedraw(m_list, false);   
                
                ArrayList list = null;
                bool bUsedOverride = false;
                if (m_type == "BROADCAST_AUDIO")
                {
                    // The callback returns true when it supplies the list itself. Its list is then
                    // kept, even if null.
                    bUsedOverride = m_form.FireBroadcastAudioCallback(ref list);
                }
                else
                {
                    bUsedOverride = m_form.FireBroadcastVideoCallback(ref list);
                }

                if (!bUsedOverride)
                    list = new ArrayList(Quasario.Client.C4System.Instance.MediaManager.GetAllBroadcasts(m_type));
                // The list is null only when a callback claimed the list but left it null. In that
                // case the user gets the error box instead of rows.
                if (list != null)
                {
                    foreach (BroadcastInfo info in list)
                    {
                        // The art column holds a space until a thumbnail arrives, and the
                        // broadcast rides in Tag for later lookup.
                        ListViewItem item = new ListViewItem( new string[] { " ", info.Location, info.Name, info.Description } );
                        item.Tag = info;
                        m_list.Items.Add(item);
                    }
                }
                else
                {
                    MessageBox.Show(this, "Media Manager is not responding.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                if (m_list.Items.Count > 0)
                {
                    // Get the images on a worker thread
                    ListViewItem[] items = new ListViewItem[m_list.Items.Count];
                    // The array gives the worker its own snapshot instead of the ListView's live
                    // collection.
                    m_list.Items.CopyTo(items, 0);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.LoadImages), items);                    
                    
                }
                
                ListViewAPI.SetRedraw(m_list, true);	// turn back on redrawing so the view is updated
                Cursor.Current = Cursors.Default;
            }
            // On a repeat call, this raises SelectedMediaChanged again for the row that is already
            // selected.
            if (m_list.SelectedItems.Count > 0)
            {
                SelectBroadcast(m_list.SelectedItems[0].Tag as BroadcastInfo);
            }
        }

        private void SelectBroadcast(BroadcastInfo album)
        {
            // Nothing is raised for a null broadcast or when no one listens, so clearing the
            // selection reports nothing.
            if (album != null && SelectedMediaChanged != null)
                SelectedMediaChanged(new MediaInfo(album.ID, m_type, album.ToString(), album.ImagePath, ""));
        }

        private void OnSelectedBroadcastChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
        
            // MultiSelect is off, so the count is 0 or 1.
            if (m_list.SelectedItems.Count == 1)
            {
                SelectBroadcast(m_list.SelectedItems[0].Tag as BroadcastInfo);
            }
            else
                SelectBroadcast(null);
            Cursor.Current = Cursors.Default;        
        }

        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // if the column being sorted in on isn't the current sort column
            // set the sort order to ascending
            if (e.Column != m_sortColumn)
            {
                // Example: clicking Name sorts ascending, clicking it again sorts descending, and
                // then clicking Channel # sorts ascending.
                m_sortColumn = e.Column;
                m_list.Sorting = SortOrder.Ascending;
            }
            else    // if the column was clicked on before, but in the other sort order
            {
                if (m_list.Sorting == SortOrder.Ascending)
                    m_list.Sorting = SortOrder.Descending;
                else
                    m_list.Sorting = SortOrder.Ascending;
            }

            // Assigning a new comparer makes the ListView re-sort its items with it, using the
            // clicked column and the chosen order.
            m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting, SortType.Alpha);

            Cursor.Current = Cursors.Default;
        }
    }
}
