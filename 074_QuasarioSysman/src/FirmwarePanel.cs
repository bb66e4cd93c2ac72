/*
 * Lists the software packages reported by a device's system manager, and lets the user sort them
 * by clicking a column, start an upgrade of the whole device, or open a troubleshooting page.
 * Assigning Device refills the list at once, and each row keeps its package object in Tag. Sorting
 * uses a remembered column index to decide between switching columns and reversing the order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Sysman
{
	public class FirmwarePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView m_list;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button m_updateButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.LinkLabel linkLabel1;
		
		private HardwareDevice m_device;
		/// <summary>
		/// Column last used for sorting; -1 means none, so the first click on any column sorts
		/// ascending.
		/// </summary>
		private int m_sortColumn = -1;

		public FirmwarePanel()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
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
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.m_updateButton = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// m_list
			// 
			this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader3,
																					 this.columnHeader4,
																					 this.columnHeader5});
			this.m_list.FullRowSelect = true;
			this.m_list.Location = new System.Drawing.Point(16, 16);
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(456, 280);
			this.m_list.TabIndex = 29;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClick);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Name";
			this.columnHeader3.Width = 150;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Version";
			this.columnHeader4.Width = 115;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Description";
			this.columnHeader5.Width = 170;
			// 
			// m_updateButton
			// 
			this.m_updateButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.m_updateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_updateButton.Location = new System.Drawing.Point(488, 16);
			this.m_updateButton.Name = "m_updateButton";
			this.m_updateButton.Size = new System.Drawing.Size(72, 23);
			this.m_updateButton.TabIndex = 28;
			this.m_updateButton.Text = "Upgrade All";
			this.m_updateButton.Click += new System.EventHandler(this.OnClickUpgrade);
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.linkLabel1.Location = new System.Drawing.Point(392, 304);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(168, 24);
			this.linkLabel1.TabIndex = 30;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "click here for troubleshooting";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.linkLabel1.Click += new System.EventHandler(this.OnClickTroubleshoot);
			// 
			// FirmwarePanel
			// 
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.m_list);
			this.Controls.Add(this.m_updateButton);
			this.Name = "FirmwarePanel";
			this.Size = new System.Drawing.Size(576, 336);
			this.ResumeLayout(false);

		}
		#endregion

		
		#region Public Accessors
		public HardwareDevice Device
		{
			get { return m_device; }
			set 
			{
				m_device = value; 
				RefreshData();
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The list is cleared first, so with no device or no open session it ends up empty.
		/// BeginUpdate and EndUpdate hold back repainting while rows are added.
		/// </summary>
		public void RefreshData()
		{
			Cursor.Current = Cursors.WaitCursor;
			m_list.BeginUpdate();
			m_list.Items.Clear();
			if ((Device != null) && (Device.Sysman != null))
			{
				foreach (SysManager.Package package in Device.Sysman.Packages)
				{
					string[] theArray = new string[3]{package.Name, package.Version, package.Description};
					ListViewItem item = new ListViewItem(theArray);				
					item.Tag = package;
					m_list.Items.Add(item);
				}
			}
			m_list.EndUpdate();
			Cursor.Current = Cursors.Default;
		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Does nothing without a session. After a Yes, the device's Update returns quickly and the
		/// work continues in the background.
		/// </summary>
		private void OnClickUpgrade(object sender, System.EventArgs e)
		{
			if ((Device != null) && (Device.Sysman != null))
			{
				if (DialogResult.Yes == MessageBox.Show(this,
					"Are you sure you want to upgrade the current device?",
					"System Manager",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation))
				{
					Device.Update();
				}
			}
		}
		
		private void OnColumnClick(object sender, ColumnClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// A new column starts ascending, and clicking the same column again flips the order.
			// For example, clicking Version, Version, then Name gives ascending, descending, then
			// ascending.
			if (e.Column != m_sortColumn)
			{
				m_sortColumn = e.Column;
				m_list.Sorting = SortOrder.Ascending;
			}
			else
			{
				if (m_list.Sorting == SortOrder.Ascending)
				{
					m_list.Sorting = SortOrder.Descending;
				}
				else
				{
					m_list.Sorting = SortOrder.Ascending;
				}
			}
			// The comparer is created with the two-argument constructor, so every column compares
			// as text, and a version of 10 sorts before 9. Assigning the sorter makes the list
			// re-sort.
			m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting);	
			Cursor.Current = Cursors.Default;
		}

		private void OnClickTroubleshoot(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				string tempFilePath = Path.Combine(FileManager.StartupPath, "upgrade_troubleshoot01.mht");
				// The resource is written out only when no file of that name exists, so an
				// existing file at that path is opened as it is.
				if (!File.Exists(tempFilePath))
				{
					// copy the embedded file to the startup path so the browser can handle it.
					using (StreamReader reader = new StreamReader(this.GetType().Assembly.GetManifestResourceStream("Quasario.Sysman.upgrade_troubleshoot01.mht")))
					{
						using (StreamWriter writer = new StreamWriter(tempFilePath))
						{
							writer.Write(reader.ReadToEnd());
						}
					}
				}
				Process process = new Process();
				process.StartInfo.FileName = tempFilePath;
				// Shell execution opens the file with whatever program is registered for its
				// extension.
				process.StartInfo.UseShellExecute = true;
				process.Start();
				Cursor.Current = Cursors.Default;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
	}
}
