/*
 * Lists the movies known to the client in a sortable view with an art column, and tells listeners
 * which movie is picked. Loading happens once and is queued after OnLoad. The owning form's movie
 * callback may provide the list; otherwise MediaManager.GetAllMovies is used. A thread-pool worker
 * then walks a snapshot of the rows and posts each one back to the UI thread, where its thumbnail
 * joins the image list. A selected row raises SelectedMediaChanged with a "MOVIE" MediaInfo.
 * Header clicks sort by the clicked column and flip the direction on a second click.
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
    public class MovieView : System.Windows.Forms.UserControl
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
        /// Guards LoadMedia so the movies are fetched and added only on its first call.
        /// </summary>
        private bool m_loaded = false;
        private System.Windows.Forms.ListView m_list;
        /// <summary>
        /// Last sorted column. It starts at -1, so the first click on any header gives ascending
        /// order.
        /// </summary>
        private int m_sortColumn = -1;
		internal event SelectedMediaChangedEventHandler SelectedMediaChanged;
        private BrowseMediaForm m_form = null;

        public MovieView(BrowseMediaForm form)
        {
            this.InitializeComponent();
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
            this.m_list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedMovieChanged);
            this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Art";
            this.columnHeader6.Width = 35;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Title";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Artists";
            this.columnHeader2.Width = 139;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Genre";
            this.columnHeader3.Width = 110;
            // 
            // m_imageList
            // 
            this.m_imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // MovieView
            // 
            this.Controls.Add(this.m_list);
            this.Name = "MovieView";
            this.Size = new System.Drawing.Size(488, 248);
            this.ResumeLayout(false);

        }
		#endregion
		
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // Deferred through the message queue, so loading starts only after OnLoad has
            // finished.
            this.BeginInvoke(new MethodInvoker(this.LoadMedia));
        }

        private delegate void LoadImageInvoker(ListViewItem item);
        /// <summary>
        /// Executes on the UI thread. It stores the thumbnail in the small image list and points
        /// the item at the index that Add returned.
        /// </summary>
        private void LoadImage(ListViewItem item)
        {
            MovieInfo movie = item.Tag as MovieInfo; 
            if (movie != null) 
            {
                Image image = movie.Thumbnail;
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
            // Repaints the list immediately, so thumbnails show up one by one.
            m_list.Update();
        }

        // Add image worker thread code
        private void LoadImages(object state)
        {
            // Thread-pool work over a copied array. Every MovieInfo row is handed to LoadImage on
            // the UI thread instead of being changed here.
            ListViewItem[] items = state as ListViewItem[];
            foreach (ListViewItem item in items)
            {
                MovieInfo movie = item.Tag as MovieInfo;
                if (movie != null)
                {
                    Image image = movie.Thumbnail;
                    // Posting requires a window handle, so if the control has closed or been
                    // disposed the worker stops and skips the rest.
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
                // A true result means the form supplied the movies itself. The MediaManager is
                // asked only when it returns false.
                if (!m_form.FireMoviesCallback(ref list))
                {
                    Quasario.Client.MovieInfo[] moviearr = Quasario.Client.C4System.Instance.MediaManager.GetAllMovies().ToArray();
                    list = new ArrayList(moviearr);
                }
                // This can be null only if the callback took over and returned no list. The error
                // message is then shown instead.
                if (list != null)
                {
                    foreach (MovieInfo info in list)
                    {
                        // The first cell is a placeholder space for the art. The Artists column
                        // shows Cast, and the MovieInfo is kept in Tag.
                        ListViewItem item = new ListViewItem( new string[] { " ", info.Title, info.Cast, info.Genre } );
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
                    // A separate snapshot for the worker, so it never enumerates the ListView's
                    // own collection.
                    m_list.Items.CopyTo(items, 0);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.LoadImages), items);                    
                    
                }
                
                ListViewAPI.SetRedraw(m_list, true);	// turn back on redrawing so the view is updated
                Cursor.Current = Cursors.Default;
            }
            // When LoadMedia runs again, the current selection is re-announced to listeners.
            if (m_list.SelectedItems.Count > 0)
            {
                SelectMovie(m_list.SelectedItems[0].Tag as MovieInfo);
            }
        }

        private void SelectMovie(MovieInfo album)
        {
            // Silent for a null movie or with no subscribers, so deselecting raises no event.
            if (album != null && SelectedMediaChanged != null)
                SelectedMediaChanged(new MediaInfo(album.ID, "MOVIE", album.ToString(), album.ImagePath, ""));
        }

        private void OnSelectedMovieChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
        
            // With multi-select disabled, at most one row can be selected.
            if (m_list.SelectedItems.Count == 1)
            {
                SelectMovie(m_list.SelectedItems[0].Tag as MovieInfo);
            }
            else
                SelectMovie(null);
            Cursor.Current = Cursors.Default;        
        }

        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // if the column being sorted in on isn't the current sort column
            // set the sort order to ascending
            if (e.Column != m_sortColumn)
            {
                // Example: clicking Title sorts ascending, a second click on Title sorts
                // descending, and clicking Genre then starts ascending.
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

            // Setting a fresh comparer makes the ListView sort immediately by the clicked column
            // in the chosen order.
            m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting, SortType.Alpha);

            Cursor.Current = Cursors.Default;
        }
    }
}
