/*
 * Shows network connections in two tab lists, one for ZigBee connections and one for all other
 * connection types. The lists are filled from the BindingManager's connection table, keyed by
 * connection ID. UpdateList runs when the form is constructed, on each timer tick and when F5 is
 * pressed. Each run first refreshes rows that still have a connection, removes rows whose
 * connection has gone, and then adds rows for connections not yet shown. Clicking a column header
 * sorts by that column, and clicking the same column again reverses the order. Each list keeps its
 * own sort state.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer 
{
	public class OldNetworkStatusForm : Form
	{
		System.Windows.Forms.ImageList m_stateImageList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
        System.Windows.Forms.TabControl m_tabControl;
		System.Windows.Forms.TabPage m_ipTab;
		private System.Windows.Forms.TabPage m_zigbeeTab;
        System.Windows.Forms.Button m_exitButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ColumnHeader columnHeader5;
        System.Windows.Forms.ListView m_ipList;
		private System.Windows.Forms.ImageList m_ipImageList;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.Label label2;
        System.Windows.Forms.ListView m_zigbeeList;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.Timer m_timer;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// A value of -1 means no column has been clicked yet, so the first click on any column
		/// sorts ascending.
		/// </summary>
		private int	m_ipSortColumn		= -1;
		private int	m_zigbeeSortColumn	= -1;

		public OldNetworkStatusForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The base image has to be added before the first UpdateList, because rows whose
			// connection has no Device use image index 0.
			Icon = Quasario.Designer.Controls.Utility.LoadApplicationIcon();

			//
			// Load the C4 connected icon
			//
			m_ipImageList.Images.Add( C4System.Instance.FileManager.LoadImage( "devices_sm\\c4.gif" ) );

			// Fills both lists at construction; after that the timer, set to 10000 ms, repeats
			// this every 10 seconds.
			UpdateList();
		}

		private void UpdateList()
		{
			// Redraw is turned off for the whole bulk update and turned back on at the end of the
			// method, so the lists repaint once.
			Quasario.Designer.Controls.ListViewAPI.SetRedraw( m_ipList, false );
			Quasario.Designer.Controls.ListViewAPI.SetRedraw( m_zigbeeList, false );

			// Each connection that matches an existing row is removed from this table, so whatever
			// is left after both loops is new and gets added.
			Hashtable connections = C4System.Instance.BindingManager.GetNetworkConnections();

			//
			// remove devices that are no longer in the system
			//
			for(int i=0;i<m_ipList.Items.Count;i++)
			{
				ListViewItem lvi = m_ipList.Items[i];
				string id = lvi.Tag as string;
				Connection connection = connections[id] as Connection;
				if(connection != null)
				{
					string device = connection.Name;
					string addr = "not addressed";
					int image = 1;
					// "Director" connections are never shown. No row is created for them, and an
					// existing row with that name is neither updated nor removed from the table.
					if(device != "Director")
					{
						if(connection.Device != null)
							device = string.Format( "{0} -> {1}", connection.Device.Room.Name, connection.Device.Name );

						if(connection.Address.Length>0)
						{
							// State image index: 0 when connected, 2 when addressed but not
							// connected, 1 (set above) when the address is empty.
							addr = connection.Connected ? "online" : "offline";
							image = connection.Connected ? 0 : 2;
						}

						lvi.SubItems[0].Text = device;
						lvi.SubItems[1].Text = connection.Name;
						// The sub-item order here must match the column order used when IP rows
						// are created below.
						lvi.SubItems[2].Text = connection.Address;
						lvi.SubItems[3].Text = connection.Port;
						lvi.SubItems[4].Text = addr;
						lvi.StateImageIndex = image;

						connections.Remove( id );
					}
				}
				else
				{
					lvi.Remove();
					// Removing the row shifts the next row into slot i, so i is stepped back so
					// that row is not skipped. Example: rows A, B, C; A is removed at i=0, i
					// becomes -1, and the loop then reads B at 0.
					i--;
				}
			}

			for(int i=0;i<m_zigbeeList.Items.Count;i++)
			{
				ListViewItem lvi = m_zigbeeList.Items[i];
				string id = lvi.Tag as string;
				Connection connection = connections[id] as Connection;
				if(connection != null)
				{
					string device = connection.Name;
					string addr = "not addressed";
					int image = 1;
					if(connection.Device != null)
						device = string.Format( "{0} -> {1}", connection.Device.Room.Name, connection.Device.Name );

					if(connection.Address.Length>0)
					{
						addr = connection.Connected ? "online" : "offline";
						image = connection.Connected ? 0 : 2;
					}

					lvi.SubItems[0].Text = device;
					// ZigBee rows use a different column layout (address, gateway, firmware),
					// matching the array built for ZigBee rows below.
					lvi.SubItems[1].Text = connection.Address;
					lvi.SubItems[2].Text = connection.Gateway;
					lvi.SubItems[3].Text = connection.Firmware;
					lvi.SubItems[4].Text = addr;
					lvi.StateImageIndex = image;

					connections.Remove( id );
				}
				else
				{
					lvi.Remove();
					i--;
				}
			}


			//
			// add devices
			//
			foreach(Connection connection in connections.Values)
			{
				string device = connection.Name;
				string addr = "not addressed";
				int image = 1;
				if(device != "Director")
				{
					if(connection.Device != null)
						device = string.Format( "{0} -> {1}", connection.Device.Room.Name, connection.Device.Name );

					if(connection.Address.Length>0)
					{
						addr = connection.Connected ? "online" : "offline";
						image = connection.Connected ? 0 : 2;
					}

					ListViewItem lvi = null;
					// Any connection type other than ZigBee goes to the IP list with the IP column
					// layout.
					if(connection.Type == AddressType.ZigBee)
						lvi = new ListViewItem( new string[] { device, connection.Address, connection.Gateway, connection.Firmware, addr } );
					else
						lvi = new ListViewItem( new string[] { device, connection.Name, connection.Address, connection.Port.ToString(), addr } );

					lvi.StateImageIndex = image;
					if(connection.Device != null)
						lvi.ImageIndex = m_ipImageList.Images.Add( connection.Device.SmallImage, Color.Transparent );
					else
						lvi.ImageIndex = 0;
					// The row's Tag holds the connection ID; later updates use it to find the
					// matching table entry.
					lvi.Tag = connection.ID;
					if(connection.Type == AddressType.ZigBee)
						m_zigbeeList.Items.Add( lvi );
					else
						m_ipList.Items.Add( lvi );
				}
			}

			Quasario.Designer.Controls.ListViewAPI.SetRedraw( m_ipList, true );
			Quasario.Designer.Controls.ListViewAPI.SetRedraw( m_zigbeeList, true );
		}

		/// <summary>
		/// Disposing components also disposes the timer and both image lists created with it.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OldNetworkStatusForm));
			this.m_ipList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.m_ipImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_stateImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_tabControl = new System.Windows.Forms.TabControl();
			this.m_ipTab = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.m_zigbeeTab = new System.Windows.Forms.TabPage();
			this.label2 = new System.Windows.Forms.Label();
			this.m_zigbeeList = new System.Windows.Forms.ListView();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.m_exitButton = new System.Windows.Forms.Button();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.m_timer = new System.Windows.Forms.Timer(this.components);
			this.m_tabControl.SuspendLayout();
			this.m_ipTab.SuspendLayout();
			this.m_zigbeeTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ipList
			// 
			this.m_ipList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.m_ipList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader5,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
			this.m_ipList.FullRowSelect = true;
			this.m_ipList.Location = new System.Drawing.Point(16, 40);
			this.m_ipList.MultiSelect = false;
			this.m_ipList.Name = "m_ipList";
			this.m_ipList.Size = new System.Drawing.Size(672, 344);
			this.m_ipList.SmallImageList = this.m_ipImageList;
			this.m_ipList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_ipList.StateImageList = this.m_stateImageList;
			this.m_ipList.TabIndex = 0;
			this.m_ipList.UseCompatibleStateImageBehavior = false;
			this.m_ipList.View = System.Windows.Forms.View.Details;
			this.m_ipList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClickIP);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Device Name";
			this.columnHeader1.Width = 205;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Connection Name";
			this.columnHeader5.Width = 162;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Address";
			this.columnHeader2.Width = 136;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Port";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Status";
			this.columnHeader4.Width = 84;
			// 
			// m_ipImageList
			// 
			this.m_ipImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.m_ipImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_ipImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_stateImageList
			// 
			this.m_stateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_stateImageList.ImageStream")));
			this.m_stateImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_stateImageList.Images.SetKeyName(0, "");
			this.m_stateImageList.Images.SetKeyName(1, "");
			this.m_stateImageList.Images.SetKeyName(2, "");
			// 
			// m_tabControl
			// 
			this.m_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_tabControl.Controls.Add(this.m_ipTab);
			this.m_tabControl.Controls.Add(this.m_zigbeeTab);
			this.m_tabControl.Location = new System.Drawing.Point(8, 8);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedIndex = 0;
			this.m_tabControl.Size = new System.Drawing.Size(712, 432);
			this.m_tabControl.TabIndex = 1;
			// 
			// m_ipTab
			// 
			this.m_ipTab.Controls.Add(this.label1);
			this.m_ipTab.Controls.Add(this.m_ipList);
			this.m_ipTab.Location = new System.Drawing.Point(4, 22);
			this.m_ipTab.Name = "m_ipTab";
			this.m_ipTab.Padding = new System.Windows.Forms.Padding(16);
			this.m_ipTab.Size = new System.Drawing.Size(704, 406);
			this.m_ipTab.TabIndex = 0;
			this.m_ipTab.Text = "IP Network";
			this.m_ipTab.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "IP Devices:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_zigbeeTab
			// 
			this.m_zigbeeTab.Controls.Add(this.label2);
			this.m_zigbeeTab.Controls.Add(this.m_zigbeeList);
			this.m_zigbeeTab.Location = new System.Drawing.Point(4, 22);
			this.m_zigbeeTab.Name = "m_zigbeeTab";
			this.m_zigbeeTab.Size = new System.Drawing.Size(704, 406);
			this.m_zigbeeTab.TabIndex = 1;
			this.m_zigbeeTab.Text = "ZigBee Network";
			this.m_zigbeeTab.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "ZigBee Devices:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_zigbeeList
			// 
			this.m_zigbeeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.m_zigbeeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader13,
            this.columnHeader12,
            this.columnHeader14,
            this.columnHeader15});
			this.m_zigbeeList.FullRowSelect = true;
			this.m_zigbeeList.Location = new System.Drawing.Point(16, 40);
			this.m_zigbeeList.MultiSelect = false;
			this.m_zigbeeList.Name = "m_zigbeeList";
			this.m_zigbeeList.Size = new System.Drawing.Size(672, 344);
			this.m_zigbeeList.SmallImageList = this.m_ipImageList;
			this.m_zigbeeList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_zigbeeList.StateImageList = this.m_stateImageList;
			this.m_zigbeeList.TabIndex = 2;
			this.m_zigbeeList.UseCompatibleStateImageBehavior = false;
			this.m_zigbeeList.View = System.Windows.Forms.View.Details;
			this.m_zigbeeList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClickZigBee);
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Device Name";
			this.columnHeader11.Width = 203;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Address";
			this.columnHeader13.Width = 147;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Gateway";
			this.columnHeader12.Width = 124;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Firmware";
			this.columnHeader14.Width = 87;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "Status";
			this.columnHeader15.Width = 82;
			// 
			// m_exitButton
			// 
			this.m_exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_exitButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_exitButton.Location = new System.Drawing.Point(644, 448);
			this.m_exitButton.Name = "m_exitButton";
			this.m_exitButton.Size = new System.Drawing.Size(75, 23);
			this.m_exitButton.TabIndex = 2;
			this.m_exitButton.Text = "Exit";
			this.m_exitButton.Click += new System.EventHandler(this.OnClickExit);
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Device Name";
			this.columnHeader6.Width = 205;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Connection";
			this.columnHeader7.Width = 162;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Address";
			this.columnHeader8.Width = 136;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Port";
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Status";
			this.columnHeader10.Width = 84;
			// 
			// m_timer
			// 
			this.m_timer.Enabled = true;
			this.m_timer.Interval = 10000;
			this.m_timer.Tick += new System.EventHandler(this.RefreshList);
			// 
			// OldNetworkStatusForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_exitButton;
			this.ClientSize = new System.Drawing.Size(728, 478);
			this.Controls.Add(this.m_exitButton);
			this.Controls.Add(this.m_tabControl);
			this.KeyPreview = true;
			this.Name = "NetworkStatusForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Network Status";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.m_tabControl.ResumeLayout(false);
			this.m_ipTab.ResumeLayout(false);
			this.m_zigbeeTab.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void OnKeyDown( object sender, KeyEventArgs e )
		{
			// KeyPreview is on, so the form sees F5 even when a list has focus.
			if(e.KeyCode == Keys.F5)
			{
				UpdateList();
			}
		}

        private void OnColumnClickIP(object sender, ColumnClickEventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // A different column resets the order to ascending. The same column flips it. Example:
            // click column 2 (ascending), click 2 again (descending), then click 0 (ascending).
            if (e.Column != this.m_ipSortColumn)
            {
                // Set the sort column to the new column.
                this.m_ipSortColumn = e.Column;
                // Set the sort order to ascending by default.
                m_ipList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and change it.
                if (m_ipList.Sorting == System.Windows.Forms.SortOrder.Ascending)
                    m_ipList.Sorting = System.Windows.Forms.SortOrder.Descending;
                else
                    m_ipList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }

            // Call the sort method to manually sort.
            m_ipList.ListViewItemSorter = new Quasario.Designer.Controls.ListViewItemComparer(e.Column,
                                                              m_ipList.Sorting);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void OnColumnClickZigBee(object sender, ColumnClickEventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            if (e.Column != this.m_zigbeeSortColumn)
            {
                // Set the sort column to the new column.
                this.m_zigbeeSortColumn = e.Column;
                // Set the sort order to ascending by default.
                m_zigbeeList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and change it.
                if (m_zigbeeList.Sorting == System.Windows.Forms.SortOrder.Ascending)
                    m_zigbeeList.Sorting = System.Windows.Forms.SortOrder.Descending;
                else
                    m_zigbeeList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }

            // Call the sort method to manually sort.
            m_zigbeeList.ListViewItemSorter = new Quasario.Designer.Controls.ListViewItemComparer(e.Column,
                                                              m_zigbeeList.Sorting);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void OnClickExit( object sender, EventArgs e )
        {
            // The Exit button is also the CancelButton, so Escape reaches this handler too.
            Close();
        }

		private void RefreshList(object sender, System.EventArgs e)
		{
			UpdateList();
		}
	}
}
