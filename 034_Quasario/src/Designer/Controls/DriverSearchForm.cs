/*
 * Lets the user pick a device type and a manufacturer, runs a background driver search and lists
 * the matches with check boxes, sortable columns and viewable notes. On Load, the device-type
 * combo is filled on a later message. Choosing a type fills the manufacturer combo. Search,
 * started by the button or by Enter in either combo, begins an asynchronous request while a timer
 * animates the progress bar. The results callback is moved back to the UI thread to fill the list,
 * and OK copies the checked rows into Results. m_asyncResult holds the pending request so a new
 * search or Dispose can abort it.
 */
namespace Quasario.Designer.Controls {
  using System;
  using System.Drawing;
  using System.Collections;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Quasario.Client;
  using Quasario.Designer.Interfaces.IDE;
  using log4net;

  /// <summary>
  /// Driver Search form
  /// </summary>
  public class DriverSearchForm : System.Windows.Forms.Form {
    private System.Windows.Forms.ProgressBar m_progressBar;
    private System.Windows.Forms.ListView m_list;
    private ArrayList m_results = new ArrayList();
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.Button m_okButton;
    private IAsyncResult m_asyncResult;
    private System.Windows.Forms.Timer m_searchTimer;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button m_cancelButton;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.ColumnHeader columnHeader5;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ComboBox m_proxyCombo;
    private System.Windows.Forms.ComboBox m_manufacturerCombo;
    private System.Windows.Forms.Button m_searchButton;
    private System.Windows.Forms.ColumnHeader columnHeader6;
    private System.Windows.Forms.Label m_noResultsLabel;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button m_notesButton;
    private System.Windows.Forms.ColumnHeader columnHeader7;

    /// <summary>
    /// Driver Search Form constructor
    /// </summary>
    public DriverSearchForm() {
      // Required for Windows Form Designer support
      InitializeComponent();

      // hide no results label
      // disable notes button
      m_noResultsLabel.Hide();
      // Until a search has run there are no rows, so the empty-results label and the notes button
      // start off.
      m_notesButton.Enabled = false;
    }

    protected override void Dispose(bool disposing) {
      if(disposing) {

        if(m_asyncResult != null) {
          // Hands the last request handle to Abort so an unfinished search is cancelled when the
          // form is torn down.
          C4System.Instance.MediaManager.Webservice.Abort(m_asyncResult);
        }

        if(components != null) {
          components.Dispose();
        }

      }
      base.Dispose(disposing);
    }

    #region Methods

    void OnLoad(object sender, System.EventArgs e) {
      // Posting the fill through BeginInvoke lets Load return and the form show before the
      // blocking loop runs.
      BeginInvoke(new MethodInvoker(this.PopulateCombos));
    }

    /// <summary>
    /// Populate proxy combo box
    /// </summary>
    void PopulateCombos() {
      // Paints the freshly shown form before the loop ties up the UI thread.
      Update();

      Cursor.Current = Cursors.WaitCursor;

      // add proxies to combo
      foreach(ProxyConfigInfo proxy in C4System.Instance.ConfigDataManager.Proxies) {
        m_proxyCombo.Items.Add(proxy);
      }

      // default back to no-wait cursor
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// When the proxy type changes, repopulate the manufacturer combo
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnDeviceTypeChanged(object sender, System.EventArgs e) {
      // GetManufacturersFromWeb is called synchronously on the UI thread, so the wait cursor
      // covers the pause.
      Cursor.Current = Cursors.WaitCursor;

      ProxyConfigInfo proxy = m_proxyCombo.SelectedItem as ProxyConfigInfo;
      if(proxy != null) {
        // set manufacturer combo
        m_manufacturerCombo.DataSource = C4System.Instance.ConfigDataManager.GetManufacturersFromWeb(proxy.ProxyType);
        // The guard is needed because setting index 0 on an empty list would throw.
        if(m_manufacturerCombo.Items.Count > 0) {
          m_manufacturerCombo.SelectedIndex = 0;
        }
      }

      // default back to no-wait cursor
      Cursor.Current = Cursors.Default;
    }

    #endregion                                                          


    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.m_searchButton = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.m_proxyCombo = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.m_progressBar = new System.Windows.Forms.ProgressBar();
      this.m_list = new System.Windows.Forms.ListView();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
      this.label1 = new System.Windows.Forms.Label();
      this.m_manufacturerCombo = new System.Windows.Forms.ComboBox();
      this.m_okButton = new System.Windows.Forms.Button();
      this.m_searchTimer = new System.Windows.Forms.Timer(this.components);
      this.m_cancelButton = new System.Windows.Forms.Button();
      this.m_noResultsLabel = new System.Windows.Forms.Label();
      this.m_notesButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // m_searchButton
      // 
      this.m_searchButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_searchButton.Location = new System.Drawing.Point(560, 8);
      this.m_searchButton.Name = "m_searchButton";
      this.m_searchButton.Size = new System.Drawing.Size(75, 23);
      this.m_searchButton.TabIndex = 12;
      this.m_searchButton.Text = "Search";
      this.m_searchButton.Click += new System.EventHandler(this.OnClickSearch);
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(8, 8);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(80, 24);
      this.label2.TabIndex = 9;
      this.label2.Text = "Device Type:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_proxyCombo
      // 
      this.m_proxyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_proxyCombo.Location = new System.Drawing.Point(88, 8);
      this.m_proxyCombo.Name = "m_proxyCombo";
      this.m_proxyCombo.Size = new System.Drawing.Size(176, 21);
      this.m_proxyCombo.Sorted = true;
      this.m_proxyCombo.TabIndex = 8;
      this.m_proxyCombo.SelectedIndexChanged += new System.EventHandler(this.OnDeviceTypeChanged);
      this.m_proxyCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownSearch);
      // 
      // label3
      // 
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.Location = new System.Drawing.Point(272, 8);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(80, 24);
      this.label3.TabIndex = 7;
      this.label3.Text = "Manufacturer:";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_progressBar
      // 
      this.m_progressBar.Location = new System.Drawing.Point(136, 46);
      this.m_progressBar.Name = "m_progressBar";
      this.m_progressBar.Size = new System.Drawing.Size(512, 16);
      this.m_progressBar.TabIndex = 4;
      this.m_progressBar.Visible = false;
      // 
      // m_list
      // 
      this.m_list.BackColor = System.Drawing.Color.White;
      this.m_list.CheckBoxes = true;
      this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader7,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
      this.m_list.FullRowSelect = true;
      this.m_list.HideSelection = false;
      this.m_list.Location = new System.Drawing.Point(8, 72);
      this.m_list.MultiSelect = false;
      this.m_list.Name = "m_list";
      this.m_list.Size = new System.Drawing.Size(640, 392);
      this.m_list.TabIndex = 5;
      this.m_list.UseCompatibleStateImageBehavior = false;
      this.m_list.View = System.Windows.Forms.View.Details;
      this.m_list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
      this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Model";
      this.columnHeader3.Width = 144;
      // 
      // columnHeader7
      // 
      this.columnHeader7.Text = "Driver Status";
      this.columnHeader7.Width = 80;
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Creator";
      this.columnHeader4.Width = 92;
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Created Date";
      this.columnHeader5.Width = 150;
      // 
      // columnHeader6
      // 
      this.columnHeader6.Text = "Modified Date";
      this.columnHeader6.Width = 150;
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(8, 40);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(128, 24);
      this.label1.TabIndex = 3;
      this.label1.Text = "Search Results";
      this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // m_manufacturerCombo
      // 
      this.m_manufacturerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_manufacturerCombo.Location = new System.Drawing.Point(360, 8);
      this.m_manufacturerCombo.Name = "m_manufacturerCombo";
      this.m_manufacturerCombo.Size = new System.Drawing.Size(184, 21);
      this.m_manufacturerCombo.TabIndex = 1;
      this.m_manufacturerCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownSearch);
      // 
      // m_okButton
      // 
      this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_okButton.Location = new System.Drawing.Point(488, 472);
      this.m_okButton.Name = "m_okButton";
      this.m_okButton.Size = new System.Drawing.Size(75, 23);
      this.m_okButton.TabIndex = 2;
      this.m_okButton.Text = "OK";
      this.m_okButton.Click += new System.EventHandler(this.OnClickFinished);
      // 
      // m_searchTimer
      // 
      this.m_searchTimer.Interval = 1000;
      this.m_searchTimer.Tick += new System.EventHandler(this.OnSearchTimerTick);
      // 
      // m_cancelButton
      // 
      this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_cancelButton.Location = new System.Drawing.Point(568, 472);
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
      this.m_cancelButton.TabIndex = 3;
      this.m_cancelButton.Text = "Cancel";
      // 
      // m_noResultsLabel
      // 
      this.m_noResultsLabel.BackColor = System.Drawing.Color.White;
      this.m_noResultsLabel.Location = new System.Drawing.Point(16, 96);
      this.m_noResultsLabel.Name = "m_noResultsLabel";
      this.m_noResultsLabel.Size = new System.Drawing.Size(624, 24);
      this.m_noResultsLabel.TabIndex = 13;
      this.m_noResultsLabel.Text = "No Results";
      this.m_noResultsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // m_notesButton
      // 
      this.m_notesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.m_notesButton.Location = new System.Drawing.Point(376, 472);
      this.m_notesButton.Name = "m_notesButton";
      this.m_notesButton.Size = new System.Drawing.Size(75, 23);
      this.m_notesButton.TabIndex = 14;
      this.m_notesButton.Text = "Notes...";
      this.m_notesButton.Click += new System.EventHandler(this.OnClickNotes);
      // 
      // DriverSearchForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.m_cancelButton;
      this.ClientSize = new System.Drawing.Size(658, 504);
      this.Controls.Add(this.m_notesButton);
      this.Controls.Add(this.m_noResultsLabel);
      this.Controls.Add(this.m_cancelButton);
      this.Controls.Add(this.m_okButton);
      this.Controls.Add(this.m_manufacturerCombo);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.m_list);
      this.Controls.Add(this.m_progressBar);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.m_proxyCombo);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.m_searchButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DriverSearchForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Search";
      this.Load += new System.EventHandler(this.OnLoad);
      this.ResumeLayout(false);
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Filled only by OnClickFinished, so after Cancel it stays as it was, which is empty for a new
    /// form.
    /// </summary>
    public ArrayList Results {
      get { return m_results; }
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Enter in either combo box runs the same search as the Search button.
    /// </summary>
    void OnKeyDownSearch(object sender, System.Windows.Forms.KeyEventArgs e) {
      if(e.KeyCode == Keys.Return) {
        Search();
      }
    }

    void OnClickSearch(object sender, System.EventArgs e) {
      Search();
    }

    void Search() {
      // show progress bar
      m_progressBar.Show();
      // Restarts the animation from the bottom on each search.
      m_progressBar.Value = m_progressBar.Minimum;
      m_searchTimer.Enabled = true;
      // clear previous results
      m_list.Items.Clear();
      // hide no results label
      // disable notes button
      m_noResultsLabel.Hide();
      m_notesButton.Enabled = false;

      // abort last search
      if(m_asyncResult != null) {
        // Cancels any earlier request first, so it cannot deliver its rows into the list that was
        // just cleared.
        C4System.Instance.ConfigDataManager.Abort(m_asyncResult);
      }

      // search for drivers
      ProxyConfigInfo proxy = m_proxyCombo.SelectedItem as ProxyConfigInfo;
      if(proxy != null) {
        // With no device type selected no request starts. The handle returned is kept for later
        // aborts.
        m_asyncResult = C4System.Instance.ConfigDataManager.GetDevicesListFromWebAsync(proxy.ProxyType, m_manufacturerCombo.Text, "", 0, 1000, new DriverAsyncCallback(OnSearchResults));
      }
    }

    void OnSearchTimerTick(object sender, System.EventArgs e) {
      // Advances one step per tick, every 1000 ms as set in InitializeComponent, and wraps to
      // Minimum at the top. With the default 0 to 100 range, the bar wraps on the 101st tick.
      if(m_progressBar.Value < m_progressBar.Maximum) {
        m_progressBar.Value++;
      } else {
        m_progressBar.Value = m_progressBar.Minimum;
      }
    }

    void OnSearchResults(ArrayList items) {
      // The callback can arrive on a worker thread, so it re-posts itself to the UI thread with
      // the same list and returns.
      if(InvokeRequired) {
        BeginInvoke(new DriverAsyncCallback(this.OnSearchResults), new object[]{items});
        return;
      }

      Cursor.Current = Cursors.WaitCursor;

      // hide progress bar
      m_progressBar.Hide();
      m_searchTimer.Enabled = false;


      // turn off list sort
      m_list.Sorting = SortOrder.None;

      // search failed
      if(items == null) {
        // A null list marks a failed search. The list stays empty and the no-results label stays
        // hidden.
        return;
      }

      // add search results to list
      foreach(DriverSearchResult result in items) {
        // The order must match the column headers (Model, Driver Status, Creator, Created Date,
        // Modified Date), because OnColumnClick sorts columns above index 2 as dates.
        string[] rowValues = {result.Model, result.IsCertified, result.Creator, result.CreatedDate, result.ModifiedDate};
        ListViewItem item = new ListViewItem(rowValues);
        // The Tag carries the result back to OnClickFinished, OnSelectedIndexChanged and
        // OnClickNotes.
        item.Tag = result;
        m_list.Items.Add(item);

      }

      // sort by model
      m_sortColumn = 0;
      // Each new sorter re-sorts the list. The second one below wins, leaving rows in descending
      // Driver Status order.
      m_list.Sorting = SortOrder.Ascending;
      m_list.ListViewItemSorter = new ListViewItemComparer(m_sortColumn, m_list.Sorting);

      // sort by certified
      m_sortColumn = 1;
      // m_sortColumn ends at 1 with Descending, so a later click on Driver Status flips it to
      // Ascending.
      m_list.Sorting = SortOrder.Descending;
      m_list.ListViewItemSorter = new ListViewItemComparer(m_sortColumn, m_list.Sorting);


      // set if "no results" label is visible
      m_noResultsLabel.Visible = m_list.Items.Count == 0;
      m_notesButton.Enabled = m_list.Items.Count == 0;

      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// When OK button is selected, add checked items to m_results
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnClickFinished(object sender, System.EventArgs e) {
      Cursor.Current = Cursors.WaitCursor;
      
      // Clearing first makes Results hold exactly the rows checked at this click.
      m_results.Clear();
      // iterate over checked items
      foreach(ListViewItem item in m_list.CheckedItems) {
        // get driver search result
        DriverSearchResult result = item.Tag as DriverSearchResult;
        if(result != null) {
          // add to selected drivers
          m_results.Add(result);
        }
      }

      Cursor.Current = Cursors.Default;

      // The OK button's DialogResult is OK, so ShowDialog callers see OK after this Close.
      Close();
    }

    /// <summary>
    /// -1 matches no column, so the first click on any header sorts it ascending.
    /// </summary>
    int m_sortColumn = -1;

    void OnColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {
      // Example: clicking Created Date (column 3) sorts it ascending as dates, a second click
      // sorts it descending, and then clicking Model (column 0) sorts that column ascending as
      // strings.
      Cursor.Current = Cursors.WaitCursor;

      // see if its a new column
      if(e.Column != m_sortColumn) {
        // sort new column ascending
        m_sortColumn = e.Column;
        m_list.Sorting = SortOrder.Ascending;
      } else {
        // see if column is sorted ascending or descending
        if(m_list.Sorting == SortOrder.Ascending) {
          // sort descending
          m_list.Sorting = SortOrder.Descending;
        } else {
          // sort ascending
          m_list.Sorting = SortOrder.Ascending;
        }
      }

      // if not model, driver status or creator, we have to sort as dates
      m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting ,e.Column>2?SortType.DATE:SortType.STRING);
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// The list disallows multi-select, so at most one row is selected. Notes are enabled only when
    /// that row's Documentation is non-empty.
    /// </summary>
    void OnSelectedIndexChanged(object sender, System.EventArgs e) {
      // see if we can enable buttons
      if(m_list.SelectedItems.Count == 1) {
        // get search result
        DriverSearchResult result = m_list.SelectedItems[0].Tag as DriverSearchResult;
        // see if search result has notes
        if(result.Documentation != null && result.Documentation != "") {
          // enable notes button
          m_notesButton.Enabled = true;
        } else {
          // disable notes button
          m_notesButton.Enabled = false;
        }
      } else {
        // disable notes button
        m_notesButton.Enabled = false;
      }

    }

    /// <summary>
    /// Show device notes
	  /// </summary>
	  /// <param name="sender"></param>
	  /// <param name="e"></param>
	  void OnClickNotes(object sender, System.EventArgs e) {
      // see if we can show notes
      if(m_list.SelectedItems.Count == 1) {
        // get search result
        DriverSearchResult result = m_list.SelectedItems[0].Tag as DriverSearchResult;
        // see if result has documentation
        if(result.Documentation != null && result.Documentation != "") {
          // Stored documentation is turned into display text before it is shown in the message
          // box.
          string text = C4System.Instance.ConfigDataManager.ParseConfigDataDocumentation(result.Documentation);
          MessageBox.Show(this, text, "Notes");
        }
      }

    }

    #endregion

  }
}
