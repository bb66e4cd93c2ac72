/*
 * Lists the locally installed protocol and combo driver configurations in a sortable list view,
 * and lets the user delete their files, pass them to My Drivers, read their notes or fetch new
 * ones. AddConfigInfo builds each row and keeps the ConfigInfo in the item's Tag, and every later
 * action reads the selection back through that Tag. UpdateCommands alone decides which buttons are
 * enabled, so it must run after anything that changes the selection or the rows. The sorting state
 * is m_sortColumn together with the list's own Sorting value, which OnColumnClick toggles and
 * turns into a new comparer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using log4net;

using Quasario.Designer.Interfaces.IDE;
using Quasario.Client;

namespace Quasario.Designer.Controls
{
    public class DriverManagementForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used only to record failures when deleting driver files.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Private Members

        /// <summary>
        /// Index of the column last clicked for sorting. The value -1 means no column yet, so the
        /// first click on any column, column 0 included, starts ascending.
        /// </summary>
        private int m_sortColumn = -1;

        private System.Windows.Forms.Button m_exitButton;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Button m_addButton;
        private System.Windows.Forms.ToolTip m_tooltip;
        private System.Windows.Forms.Button m_deleteButton;
        private System.Windows.Forms.Button m_myDriversButton;
        private System.Windows.Forms.ListView m_list;
        private System.Windows.Forms.Button m_notesButton;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.ComponentModel.IContainer components;

        #endregion // Private members

        #region Member Functions
        public DriverManagementForm()
        {
            InitializeComponent();
            Icon = Utility.LoadApplicationIcon();

            // Protocols are added before combos, so if a combo shares a file path with a protocol,
            // AddConfigInfo keeps the protocol row and skips the combo.
            foreach (ConfigInfo info in C4System.Instance.ConfigDataManager.Protocols)
            {
                AddConfigInfo(info);
            }

            foreach (ConfigInfo info in C4System.Instance.ConfigDataManager.Combos)
            {
                AddConfigInfo(info);
            }

            // Nothing is selected yet, so this leaves Delete, My Drivers and Notes disabled.
            UpdateCommands();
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_list = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.m_exitButton = new System.Windows.Forms.Button();
            this.m_addButton = new System.Windows.Forms.Button();
            this.m_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.m_deleteButton = new System.Windows.Forms.Button();
            this.m_myDriversButton = new System.Windows.Forms.Button();
            this.m_notesButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader10,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.m_list.FullRowSelect = true;
            this.m_list.HideSelection = false;
            this.m_list.Location = new System.Drawing.Point(8, 8);
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(786, 532);
            this.m_list.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_list.TabIndex = 0;
            this.m_list.UseCompatibleStateImageBehavior = false;
            this.m_list.View = System.Windows.Forms.View.Details;
            this.m_list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
            this.m_list.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Device Type";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 90;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Manufacturer";
            this.columnHeader3.Width = 90;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Model";
            this.columnHeader4.Width = 84;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Driver Status";
            this.columnHeader10.Width = 81;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Creator";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Created Date";
            this.columnHeader6.Width = 92;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Modified Date";
            this.columnHeader7.Width = 92;
            // 
            // m_exitButton
            // 
            this.m_exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_exitButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_exitButton.Location = new System.Drawing.Point(802, 516);
            this.m_exitButton.Name = "m_exitButton";
            this.m_exitButton.Size = new System.Drawing.Size(75, 23);
            this.m_exitButton.TabIndex = 1;
            this.m_exitButton.Text = "Exit";
            // 
            // m_addButton
            // 
            this.m_addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_addButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_addButton.Location = new System.Drawing.Point(802, 8);
            this.m_addButton.Name = "m_addButton";
            this.m_addButton.Size = new System.Drawing.Size(75, 23);
            this.m_addButton.TabIndex = 2;
            this.m_addButton.Text = "Add...";
            this.m_tooltip.SetToolTip(this.m_addButton, "Add new drivers from the online database");
            this.m_addButton.Click += new System.EventHandler(this.OnClickAdd);
            // 
            // m_deleteButton
            // 
            this.m_deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_deleteButton.Location = new System.Drawing.Point(802, 40);
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_deleteButton.Size = new System.Drawing.Size(75, 23);
            this.m_deleteButton.TabIndex = 3;
            this.m_deleteButton.Text = "Delete";
            this.m_tooltip.SetToolTip(this.m_deleteButton, "Remove the selected drivers from the local database");
            this.m_deleteButton.Click += new System.EventHandler(this.OnClickDelete);
            // 
            // m_myDriversButton
            // 
            this.m_myDriversButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_myDriversButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_myDriversButton.Location = new System.Drawing.Point(802, 88);
            this.m_myDriversButton.Name = "m_myDriversButton";
            this.m_myDriversButton.Size = new System.Drawing.Size(75, 23);
            this.m_myDriversButton.TabIndex = 5;
            this.m_myDriversButton.Text = "\"My Drivers\"";
            this.m_tooltip.SetToolTip(this.m_myDriversButton, "Add the selected drivers to \"My Drivers\"");
            this.m_myDriversButton.Click += new System.EventHandler(this.OnClickMyDrivers);
            // 
            // m_notesButton
            // 
            this.m_notesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_notesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_notesButton.Location = new System.Drawing.Point(802, 120);
            this.m_notesButton.Name = "m_notesButton";
            this.m_notesButton.Size = new System.Drawing.Size(75, 23);
            this.m_notesButton.TabIndex = 6;
            this.m_notesButton.Text = "Notes...";
            this.m_tooltip.SetToolTip(this.m_notesButton, "Add the selected drivers to \"My Drivers\"");
            this.m_notesButton.Click += new System.EventHandler(this.OnClickNotes);
            // 
            // DriverManagementForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_exitButton;
            this.ClientSize = new System.Drawing.Size(882, 546);
            this.Controls.Add(this.m_notesButton);
            this.Controls.Add(this.m_myDriversButton);
            this.Controls.Add(this.m_deleteButton);
            this.Controls.Add(this.m_addButton);
            this.Controls.Add(this.m_exitButton);
            this.Controls.Add(this.m_list);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(120, 200);
            this.Name = "DriverManagementForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Local Driver Database";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Delete and My Drivers are enabled for any selection. Notes is enabled only when exactly
        /// one driver is selected and its Documentation string is not empty, and it is disabled
        /// when two or more are selected.
        /// </summary>
        private void UpdateCommands()
        {
            if (m_list.SelectedItems.Count > 0)
            {
                m_deleteButton.Enabled = true;
                m_myDriversButton.Enabled = true;
                if (m_list.SelectedItems.Count == 1)
                {
                    ConfigInfo info = m_list.SelectedItems[0].Tag as ConfigInfo;
                    m_notesButton.Enabled = (info.Documentation != "");
                }
                else
                    m_notesButton.Enabled = false;
            }
            else
            {
                m_notesButton.Enabled = false;
                m_deleteButton.Enabled = false;
                m_myDriversButton.Enabled = false;
            }
        }
        /// <summary>
        /// Adds one row per distinct file path. The scan over existing items makes a second config
        /// with the same Path a no-op, which lets the constructor and OnClickAdd pass overlapping
        /// sets. Configs that are neither protocol nor combo configs are ignored.
        /// </summary>
        private void AddConfigInfo(ConfigInfo info)
        {
            // First see if there is already an item with the same file name.  We can
            // have only one such item because we can't have a driver feed another driver.
            foreach (ListViewItem item in m_list.Items)
            {
                ConfigInfo tag = item.Tag as ConfigInfo;
                if (tag.Path == info.Path)
                    return;
            }

            if (info is ProtocolConfigInfo)
            {
                ProtocolConfigInfo driver = info as ProtocolConfigInfo;
                string proxies = "";
                // The Device Type cell joins the names of the proxies the driver references, so
                // known proxies A and B give "A, B". When a name cannot be resolved, the text
                // built so far is replaced by Unknown, and later names are appended after it. For
                // example, A, an unresolved name, then B gives "Unknown, B".
                foreach (ProxyRef proxyRef in driver.Proxies)
                {
                    if (proxies.Length > 0)
                        proxies += ", ";

                    ProxyConfigInfo proxy = Quasario.Client.C4System.Instance.ConfigDataManager.GetProxy(proxyRef.ProxyName);
                    if (proxy != null)
                        proxies += proxy.Name;
                    else
                        proxies = "Unknown";
                }

                // Cell order must match the column headers: device type, name, manufacturer,
                // model, status, creator, created date, modified date. OnColumnClick relies on the
                // two dates being at indices 6 and 7.
                ListViewItem item = new ListViewItem(new string[] { proxies, info.Name, info.Manfacturer, info.Model,
                    info.IsCertified, info.Creator, info.CreatedDate, info.ModifiedDate });
                item.Tag = info;
                m_list.Items.Add(item);
            }
            else if (info is ComboConfigInfo)
            {
                // Combo configs have no proxy list, so their Device Type cell is the fixed text
                // Other.
                ListViewItem item = new ListViewItem(new string[] { "Other", info.Name, info.Manfacturer, info.Model,
                    info.IsCertified, info.Creator, info.CreatedDate, info.ModifiedDate });
                item.Tag = info;
                m_list.Items.Add(item);
            }
        }
        /// <summary>
        /// Asks one Yes/No question, then deletes the files of the selected drivers. A row is
        /// removed only when File.Delete returned without throwing; failures are logged and the row
        /// stays. Required drivers are skipped with an error box, one box per such driver when
        /// several are selected.
        /// </summary>
        private void DeleteDrivers()
        {
            int selectedCount = m_list.SelectedItems.Count;
            if (selectedCount == 1)
            {
                ConfigInfo info = m_list.SelectedItems[0].Tag as ConfigInfo;
                if (info != null)
                {
                    string question = string.Format("Are you sure you want to delete the driver '{0}'?", info.Name);
                    if (MessageBox.Show(this, question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // Drivers whose manufacturer is "Quasario" are required. Their file is kept
                        // and the user is told why.
                        if (info.Manfacturer != "Quasario")
                        {
                            // The row is removed only after File.Delete returns, so no row
                            // disappears for a file whose deletion threw.
                            try
                            {
                                File.Delete(info.Path);
                                m_list.SelectedItems[0].Remove();
                            }
                            catch (Exception ex)
                            {
                                log.Error(string.Format("Error deleting {0}", info.Path), ex);
                            }
                        }
                        else
                        {
                            string message = String.Format("The driver '{0}' is required and cannot be deleted.", info.Name);
                            MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else if (selectedCount > 1)
            {
                string question = string.Format("Are you sure you want to delete the {0} selected drivers?", selectedCount);
                if (MessageBox.Show(this, question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Rows are collected here and removed after the loop, because removing them
                    // while enumerating SelectedItems would change the collection being iterated.
                    ArrayList deleted = new ArrayList();
                    foreach (ListViewItem item in m_list.SelectedItems)
                    {
                        ConfigInfo info = item.Tag as ConfigInfo;
                        if (info != null)
                        {
                            if (info.Manfacturer != "Quasario")
                            {
                                try
                                {
                                    File.Delete(info.Path);
                                    deleted.Add(item);
                                }
                                catch (Exception ex)
                                {
                                    log.Error(string.Format("Error deleting {0}", info.Path), ex);
                                }
                            }
                            else
                            {
                                string message = String.Format("The driver '{0}' is required and cannot be deleted.", info.Name);
                                MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }

                    foreach (ListViewItem item in deleted)
                    {
                        item.Remove();
                    }
                }
            }

            // Runs even when nothing was selected or the user answered No, so the button states
            // match the rows that remain.
            UpdateCommands();
        }
        #endregion // Member Functions

        private void OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateCommands();
        }

        private void OnClickMyDrivers(object sender, System.EventArgs e)
        {
            // Only rows whose Tag is a ConfigInfo are collected. The list becomes the payload of
            // the AddToMyDrivers internal message.
            ArrayList drivers = new ArrayList();
            foreach (ListViewItem item in m_list.SelectedItems)
            {
                ConfigInfo info = item.Tag as ConfigInfo;
                if (info != null)
                    drivers.Add(info);
            }

            // The message is sent even when the list is empty; only the confirmation box below
            // depends on the count.
            C4System.Instance.SendInternalMessage("AddToMyDrivers", drivers);

            if (drivers.Count > 0)
            {
                MessageBox.Show(this, "The selected driver(s) were added to your \"My Drivers\" list.", Application.ProductName, 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void OnClickDelete(object sender, System.EventArgs e)
        {
            DeleteDrivers();
        }

        private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteDrivers();
            }
        }

        private void OnClickAdd(object sender, System.EventArgs e)
        {
            // Works in two modal steps. The search form picks drivers to fetch, then
            // DownloadDriversForm obtains them and exposes the resulting configs in Drivers. Each
            // config goes through AddConfigInfo, so drivers already listed by path are not
            // duplicated. Both forms are disposed here, because forms shown with ShowDialog are
            // not disposed when they close.
            DriverSearchForm form = new DriverSearchForm();
            if (form.ShowDialog() == DialogResult.OK)
            {
                ArrayList results = form.Results;
                if (results.Count > 0)
                {
                    DownloadDriversForm download = new DownloadDriversForm(results);
                    download.ShowDialog();
                    foreach (ConfigInfo info in download.Drivers)
                    {
                        AddConfigInfo(info);
                    }
                    download.Dispose();
                }
            }
            form.Dispose();
        }

        private void OnColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Clicking a new column sorts it ascending, and clicking the same column again flips
            // the direction. For example, clicking Created Date once gives ascending and twice
            // gives descending.
            if (e.Column != m_sortColumn)
            {
                // Set the sort column to the new column.
                m_sortColumn = e.Column;

                // Set the sort order to ascending by default.
                m_list.Sorting = SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and change it.
                if (m_list.Sorting == SortOrder.Ascending)
                    m_list.Sorting = SortOrder.Descending;
                else
                    m_list.Sorting = SortOrder.Ascending;
            }

            // Indices above 5 are the Created Date and Modified Date columns, which are compared
            // as date strings; all other columns compare as case-insensitive text. Assigning a new
            // ListViewItemSorter makes the ListView re-sort at once.
            m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting, (e.Column > 5) ? SortType.DateTimeString : SortType.CaseInsensitiveString);
	
            Cursor.Current = Cursors.Default;

        }

        private void OnClickNotes(object sender, System.EventArgs e)
        {
            if (m_list.SelectedItems.Count == 1)
            {
                ConfigInfo info = m_list.SelectedItems[0].Tag as ConfigInfo;
                if (info != null)
                {
                    // The stored Documentation value is passed through the config data manager's
                    // parser before it is shown.
                    string notes = C4System.Instance.ConfigDataManager.ParseConfigDataDocumentation(info.Documentation);
                    MessageBox.Show(this, notes, "Notes");
                }
            }
        }
    }
}
