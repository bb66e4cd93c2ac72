using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace prirador
{
	/// <summary>Lists the media files on the controller; the ones selected are returned on OK.</summary>
	public class SelectMediaForm : Form
	{
		private ListBox m_fileList;
		private Button m_okButton;
		private Button m_cancelButton;

		public SelectMediaForm(ArrayList files, string title)
		{
			InitializeComponent();
			Text = title;
			foreach (object file in files)
			{
				m_fileList.Items.Add(file);
			}
		}

		/// <summary>
		/// The items selected when the dialog closed. MultiExtended allows any number of them,
		/// including none.
		/// </summary>
		public ListBox.SelectedObjectCollection SelectedFiles
		{
			get { return m_fileList.SelectedItems; }
		}

		private void InitializeComponent()
		{
			this.m_fileList = new ListBox();
			this.m_okButton = new Button();
			this.m_cancelButton = new Button();
			this.SuspendLayout();
			//
			// m_fileList
			//
			this.m_fileList.Location = new Point(12, 12);
			this.m_fileList.Name = "m_fileList";
			this.m_fileList.SelectionMode = SelectionMode.MultiExtended;
			this.m_fileList.Size = new Size(260, 199);
			this.m_fileList.TabIndex = 0;
			//
			// m_okButton
			//
			this.m_okButton.DialogResult = DialogResult.OK;
			this.m_okButton.Location = new Point(116, 222);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.Size = new Size(75, 23);
			this.m_okButton.TabIndex = 1;
			this.m_okButton.Text = "Delete";
			//
			// m_cancelButton
			//
			this.m_cancelButton.DialogResult = DialogResult.Cancel;
			this.m_cancelButton.Location = new Point(197, 222);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new Size(75, 23);
			this.m_cancelButton.TabIndex = 2;
			this.m_cancelButton.Text = "Cancel";
			//
			// SelectMediaForm
			//
			this.AcceptButton = this.m_okButton;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new Size(284, 257);
			this.Controls.Add(this.m_fileList);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectMediaForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
