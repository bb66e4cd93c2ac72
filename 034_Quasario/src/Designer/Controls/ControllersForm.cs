/*
 * Dialog for picking a controller from a list that merges saved entries with ones reported by SSDP
 * discovery; after it closes with DialogResult.OK, Address and UUID return the selected row. The
 * constructor subscribes to the SSDP add and remove events, loads the saved ControllerList and
 * calls RebuildList, which adds saved rows and then starts a search whose results arrive through
 * OnNewController. Saved rows carry their ControllerLocation in Tag and discovered rows carry
 * null; this decides where a row is placed and whether it can be removed. In drDirector mode,
 * username and password boxes gate the Connect button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Designer.Controls
{
	public class ControllersForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button connectButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ListView m_list;
		private System.Windows.Forms.Button m_refreshButton;
		private System.Windows.Forms.Button m_addButton;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button m_removeButton;
		public TextBox username_text_box;
		public TextBox password_text_box;
        private Label username_label;
        private Label password_label;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// When true, RebuildList skips saved entries. The constructor has already called
		/// RebuildList, so setting this afterwards only takes effect on the next Refresh.
		/// </summary>
		private bool m_showOnlyDiscoveredControllers;
		private ControllerList m_controllerList;
		/// <summary>
		/// -1 means no column has been sorted yet, so the first header click always sorts
		/// ascending.
		/// </summary>
		private int m_sortColumn = -1;

		public ControllersForm()
		{
			
			InitializeComponent();
			Icon = Utility.LoadApplicationIcon();

            
            // In drDirector mode, Connect starts disabled until validate_input sees valid
            // credentials and a selected row.
            if (C4System.Instance.ApplicationTarget() == C4System.appTarget.drDirector)
            {
                connectButton.Enabled = false;
            }

			// These handlers may be raised off the UI thread, and each one re-posts itself with
			// BeginInvoke. Dispose unsubscribes them again.
			SSDP.NewController +=new NewControllerEventHandler(OnNewController);
			SSDP.RemovedController += new RemovedControllerEventHandler(OnRemovedController);
			m_controllerList = ControllerList.Load();
			RebuildList();
		}

		protected override void Dispose( bool disposing )
		{
			// Saved entries are written back here, so additions and removals made in the dialog
			// persist once the form is disposed.
			ControllerList.Save(SavedControllers);
			if( disposing )
			{
				SSDP.NewController -=new NewControllerEventHandler(OnNewController);
				SSDP.RemovedController -=new RemovedControllerEventHandler(OnRemovedController);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		

		public bool ShowOnlyDiscoveredControllers
		{
			get
			{
				return m_showOnlyDiscoveredControllers;
			}
			set
			{
				m_showOnlyDiscoveredControllers = value;
			}
		}

		public ControllerList SavedControllers
		{
			get
			{
				return m_controllerList;
			}
		}
		
		/// <summary>
		/// Saved entries (non-null controller) are inserted at the top and discovered ones are
		/// appended. As a result, after RebuildList the saved rows come first, in the reverse of
		/// the order SavedControllers enumerates them. Tag lets Delete and OnSelectionChanged tell
		/// saved rows from discovered ones.
		/// </summary>
		private ListViewItem AddController(string uuid, string ipAddress, ControllerLocation controller)
		{
			ListViewItem item = new ListViewItem(new string[] { uuid, ipAddress });
			item.Tag = controller;
			if(controller != null)
			{
				m_list.Items.Insert(0, item);
			}
			else
			{
				m_list.Items.Add(item);
			}
			return item;
		}


		/// <summary>
		/// When called from another thread, BeginInvoke queues the same call on the form's thread
		/// and returns at once; that second call adds the row with a null Tag.
		/// </summary>
		private void OnNewController(string uuid, string ipAddress)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new NewControllerEventHandler(OnNewController), new object[] { uuid, ipAddress });
				return;
			}

			AddController(uuid, ipAddress, null);
		}

		/// <summary>
		/// Removes only the first row whose first column equals uuid. A saved row whose Name equals
		/// that uuid also matches.
		/// </summary>
		private void OnRemovedController(string uuid)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new RemovedControllerEventHandler(OnRemovedController), new object[] { uuid });
				return;
			}
			foreach(ListViewItem item in m_list.Items)
			{
				if(item.SubItems[0].Text == uuid)
				{
					item.Remove();
					break;
				}
			}
		}


		/// <summary>
		/// Throws if no row is selected. OnClickOK, double-click and Enter in the password box
		/// close with OK only when exactly one row is selected. Column 1 holds the address.
		/// </summary>
		public string Address
		{
			get
			{
				ListViewItem item = m_list.SelectedItems[0];
				return item.SubItems[1].Text;
			}
		}

		public string UUID
		{
			get
			{
				ListViewItem item = m_list.SelectedItems[0];
				return item.SubItems[0].Text;
			}
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControllersForm));
			this.connectButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.m_refreshButton = new System.Windows.Forms.Button();
			this.m_addButton = new System.Windows.Forms.Button();
			this.m_removeButton = new System.Windows.Forms.Button();

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.username_text_box = new System.Windows.Forms.TextBox();
                this.password_text_box = new System.Windows.Forms.TextBox();
                this.username_label = new System.Windows.Forms.Label();
                this.password_label = new System.Windows.Forms.Label();
            }

            
            this.SuspendLayout();
			// 
			// connectButton
			// 
			this.connectButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.connectButton.Location = new System.Drawing.Point(16, 360);
            }
            else
            {
			    this.connectButton.Location = new System.Drawing.Point(318, 8);
            }

            this.connectButton.Name = "connectButton";

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.connectButton.TabIndex = 8;
            }
            else
            {
			    this.connectButton.TabIndex = 1;
            }

            this.connectButton.FlatStyle = FlatStyle.System;
			this.connectButton.Text = "Connect";
			this.connectButton.Click += new System.EventHandler(this.OnClickOK);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.cancelButton.Location = new System.Drawing.Point(208, 360);
            }
            else
            {
                this.cancelButton.Location = new System.Drawing.Point(318, 40);
            }

            this.cancelButton.Name = "cancelButton";

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.cancelButton.TabIndex = 9;
            }
            else
            {
			    this.cancelButton.TabIndex = 2;
            }

			this.cancelButton.Text = "Cancel";
			this.cancelButton.FlatStyle = FlatStyle.System;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			// 
			// list
			// 
			this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.m_list.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																													 this.columnHeader1,
																													 this.columnHeader2});
			this.m_list.FullRowSelect = true;
			this.m_list.HideSelection = false;
			this.m_list.Location = new System.Drawing.Point(8, 8);
			this.m_list.MultiSelect = false;
			this.m_list.Name = "m_list";
			this.m_list.View = System.Windows.Forms.View.Details;

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
			    this.m_list.Size = new System.Drawing.Size(280, 232);
            }
            else
            {
                this.m_list.Size = new System.Drawing.Size(302, 198);
            }

            this.m_list.TabIndex = 0;
			this.m_list.KeyDown += new KeyEventHandler(OnKeyDown);
			this.m_list.DoubleClick += new System.EventHandler(this.OnDoubleClickList);
			this.m_list.ColumnClick += new ColumnClickEventHandler(this.OnColumnClick);
			this.m_list.SelectedIndexChanged += new EventHandler(OnSelectionChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 165;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Address";
			this.columnHeader2.Width = 106;
			// 
			// m_refreshButton
			// 
			this.m_refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.m_refreshButton.Location = new System.Drawing.Point(104, 256);
            }
            else
            {
			    this.m_refreshButton.Location = new System.Drawing.Point(318, 182);
            }

            this.m_refreshButton.Name = "m_refreshButton";
			this.m_refreshButton.TabIndex = 4;
            this.m_refreshButton.FlatStyle = FlatStyle.System;
			this.m_refreshButton.Text = "Refresh";
			this.m_refreshButton.Click += new System.EventHandler(this.OnClickRefresh);
			// 
			// m_addButton
			// 
			this.m_addButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.m_addButton.Location = new System.Drawing.Point(8, 256);
            }
            else
            {
			    this.m_addButton.Location = new System.Drawing.Point(318, 120);
            }

            this.m_addButton.Name = "m_addButton";
			this.m_addButton.TabIndex = 3;
			this.m_addButton.Text = "Add...";
            this.m_addButton.FlatStyle = FlatStyle.System;
			this.m_addButton.Click += new System.EventHandler(this.OnClickAdd);
			// 
			// m_removeButton
			// 
			this.m_removeButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.m_removeButton.Location = new System.Drawing.Point(208, 256);
            }
            else
            {
			    this.m_removeButton.Location = new System.Drawing.Point(318, 152);
            }

            this.m_removeButton.Name = "m_removeButton";
			this.m_removeButton.TabIndex = 5;
			this.m_removeButton.Text = "Remove";
            this.m_removeButton.FlatStyle = FlatStyle.System;
			this.m_removeButton.Click += new System.EventHandler(this.OnClickRemove);

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.username_text_box.Location      = new System.Drawing.Point( 128, 288 );
                this.username_text_box.Name          = "username_text_box";
                this.username_text_box.Size          = new System.Drawing.Size( 152, 20 );
                this.username_text_box.TabIndex      = 6;
                this.username_text_box.Text          = "";
                this.username_text_box.TextChanged  += new System.EventHandler( this.username_text_box_TextChanged );

                this.password_text_box.Location     = new System.Drawing.Point( 128, 320 );
                this.password_text_box.Name         = "password_text_box";
                this.password_text_box.PasswordChar = '*';
                this.password_text_box.Size         = new System.Drawing.Size( 152, 20 );
                this.password_text_box.TabIndex     = 7;
                this.password_text_box.Text         = "";
                this.password_text_box.KeyPress    += new System.Windows.Forms.KeyPressEventHandler(this.password_text_box_KeyPress);
                this.password_text_box.TextChanged  += new System.EventHandler( this.password_text_box_TextChanged );

                this.username_label.Location        = new System.Drawing.Point( 8, 296 );
                this.username_label.Name            = "username_label";
                this.username_label.Size            = new System.Drawing.Size( 100, 16 );
                this.username_label.TabIndex        = 8;
                this.username_label.Text            = "* Username:";

                this.password_label.Location       = new System.Drawing.Point( 8, 328 );
                this.password_label.Name            = "password_label";
                this.password_label.Size            = new System.Drawing.Size( 100, 16 );
                this.password_label.TabIndex        = 9;
                this.password_label.Text            = "* Password:";
            }

			// 
			// ControllersForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
			    this.ClientSize = new System.Drawing.Size(296, 390);
            }
            else
            {
                this.ClientSize = new System.Drawing.Size(400, 214);
            }

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.Controls.Add( this.password_label );
                this.Controls.Add( this.username_label );
                this.Controls.Add( this.password_text_box );
                this.Controls.Add( this.username_text_box );
            }

            this.Controls.Add(this.m_removeButton);
			this.Controls.Add(this.m_addButton);
			this.Controls.Add(this.m_refreshButton);
			this.Controls.Add(this.m_list);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.connectButton);

            if (Quasario.Client.C4System.Instance.ApplicationTarget() == Quasario.Client.C4System.appTarget.drDirector)
            {
                this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            }

			this.MaximizeBox = false;
			this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(123, 168    );
			this.Name = "ControllersForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Directors";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Refuses to close without exactly one selection, so Address and UUID always have a row to
		/// read.
		/// </summary>
		private void OnClickOK(object sender, System.EventArgs e)
		{
			if(m_list.SelectedItems.Count != 1)
			{
				MessageBox.Show(this, "Select a Director from the list.");
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Checking connectButton.Enabled makes double-click obey the same credential gate as the
		/// Connect button in drDirector mode.
		/// </summary>
		private void OnDoubleClickList(object sender, System.EventArgs e)
		{
			if(m_list.SelectedItems.Count == 1 && connectButton.Enabled == true)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}


		/// <summary>
		/// Clears every row, including discovered ones, then asks SSDP to search again so those
		/// rows come back through OnNewController. Remove is disabled because clearing drops the
		/// selection.
		/// </summary>
		private void RebuildList()
		{
			m_removeButton.Enabled = false;
			m_list.Items.Clear();
			if(!ShowOnlyDiscoveredControllers)
			{
				foreach(ControllerLocation item in SavedControllers.Values)
				{
					AddController(item.Name, item.Address, item);
				}
			}
			SSDP.SearchForControllers();
		}

		private void OnClickRefresh(object sender, System.EventArgs e)
		{
			RebuildList();
		}

		/// <summary>
		/// The new entry is keyed by the dialog's UUID, so a saved entry with the same name is
		/// overwritten in SavedControllers. The new row is then focused, selected and scrolled into
		/// view.
		/// </summary>
		private void OnClickAdd(object sender, System.EventArgs e)
		{
			AddControllerForm dlg = new AddControllerForm();
			if(dlg.ShowDialog(this) == DialogResult.OK)
			{
				ControllerLocation location = new ControllerLocation();
				location.Name = dlg.UUID;
				location.Address = dlg.Address;
				SavedControllers[location.Name] = location;
				ListViewItem item = AddController(dlg.UUID, dlg.Address, location);
				m_list.Focus();
				item.Selected = true;
				item.EnsureVisible();
			}
		}

		/// <summary>
		/// Only rows whose Tag holds a ControllerLocation can be deleted; discovered rows only show
		/// an error. After a deletion the top row is selected, so the keyboard user keeps a
		/// selection.
		/// </summary>
		private void Delete()
		{
			if(m_list.SelectedItems.Count == 1)
			{
				ListViewItem item = m_list.SelectedItems[0];
				ControllerLocation location = m_list.SelectedItems[0].Tag as ControllerLocation;
				if(location != null)
				{
					item.Remove();
					SavedControllers.Remove(location.Name);
					if(m_list.Items.Count > 0)
					{
						m_list.Items[0].Selected = true;
					}
				}
				else
				{
					MessageBox.Show(this, "Auto discovered Directors cannot be deleted.",
						System.Windows.Forms.Application.ProductName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			m_list.Focus();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				Delete();
			}
		}

		/// <summary>
		/// A click on a new column sorts it ascending, and a repeated click on the same column
		/// toggles the order. Assigning a new comparer to ListViewItemSorter makes the ListView
		/// re-sort immediately.
		/// </summary>
		private void OnColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			if(e.Column != m_sortColumn) 
			{
				// New column, set to ascending 
				m_sortColumn = e.Column;
				m_list.Sorting = System.Windows.Forms.SortOrder.Ascending;
			} 
			else 
			{ 
				// Same column, alternate the sort order. 
				if(m_list.Sorting == System.Windows.Forms.SortOrder.Ascending)
				{
					m_list.Sorting = System.Windows.Forms.SortOrder.Descending;
				}
				else 
				{
					m_list.Sorting = System.Windows.Forms.SortOrder.Ascending;
				}
			}
			// Sort the list.
			m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, this.m_list.Sorting); 
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;			
		}

		private void OnClickRemove(object sender, System.EventArgs e)
		{
			Delete();
		}

		/// <summary>
		/// Remove is enabled only when a single saved row is selected.
		/// </summary>
		private void OnSelectionChanged(object sender, System.EventArgs e)
		{
			m_removeButton.Enabled = false;
			if(m_list.SelectedItems.Count == 1)
			{
				ControllerLocation location = m_list.SelectedItems[0].Tag as ControllerLocation;
				if(location != null)
				{
					m_removeButton.Enabled = true;
				}
			}

            if ( C4System.Instance.ApplicationTarget() == C4System.appTarget.drDirector)
            {
                validate_input();
            }
		}


        /// <summary>
        /// Enables Connect only when both fields have more than three characters after trimming
        /// spaces and one row is selected; for example, "abc" keeps it disabled and "abcd" enables
        /// it. This runs only in drDirector mode, because only then do the text boxes exist.
        /// </summary>
        private void validate_input()
        {
            if (( username_text_box.Text.Trim(' ').Length > 3 ) && ( password_text_box.Text.Trim(' ').Length > 3 ) 
                && (m_list.SelectedItems.Count == 1))
            {

                connectButton.Enabled = true;
            }
            else
                connectButton.Enabled = false;
        }

        private void username_text_box_TextChanged(object sender, System.EventArgs e)
        {
            validate_input();

            // Only ASCII letters and digits are allowed; for example, "ab_c" matches this pattern
            // and the box is cleared. Clearing Text raises TextChanged again, which re-runs
            // validate_input on the empty box and disables Connect.
            if (System.Text.RegularExpressions.Regex.IsMatch(username_text_box.Text, "[^0-9a-zA-Z]"))
            {
                username_text_box.Text = "";
                username_text_box.Focus();
                MessageBox.Show("Invalid character in username, please reenter", "Username", MessageBoxButtons.OK);
            }
        }

        private void password_text_box_TextChanged(object sender, System.EventArgs e)
        {
            validate_input();


            // Matches any password containing <, >, & or whitespace; the surrounding .* and + do
            // not change which strings match.
            if (System.Text.RegularExpressions.Regex.IsMatch(password_text_box.Text, ".*[<>&\\s]+.*"))
            {
                password_text_box.Text = "";
                password_text_box.Focus();
                MessageBox.Show("Invalid character in password, please reenter", "Password", MessageBoxButtons.OK);
            }
        }

        private void password_text_box_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the password box closes with OK only when Connect is enabled, which means
            // the same conditions as validate_input.
            if (e.KeyChar == '\r' && connectButton.Enabled == true)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }



	}
}
