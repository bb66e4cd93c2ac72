namespace Quasario.Client
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Asks what a project backup holds besides the project: the media information and the
	/// personal information. Both are on by default.
	/// </summary>
	public class BackupOptionsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox m_mediaCheck;
		private System.Windows.Forms.CheckBox m_personalCheck;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;

		public BackupOptionsDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Read after the dialog closes. Both options are checked unless the user or
		/// disableMediaOption clears them.
		/// </summary>
		public bool SaveMediaInfo
		{
			get { return m_mediaCheck.Checked; }
		}

		public bool SavePersonalInfo
		{
			get { return m_personalCheck.Checked; }
		}

		/// <summary>
		/// For controllers that hold no media: the media option is cleared and greyed out.
		/// </summary>
		public void disableMediaOption()
		{
			// The box is cleared before it is disabled, so SaveMediaInfo returns false and the
			// user cannot turn it back on.
			m_mediaCheck.Checked = false;
			m_mediaCheck.Enabled = false;
		}

		private void InitializeComponent()
		{
			this.m_mediaCheck = new System.Windows.Forms.CheckBox();
			this.m_personalCheck = new System.Windows.Forms.CheckBox();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_mediaCheck
			// 
			this.m_mediaCheck.Checked = true;
			this.m_mediaCheck.Location = new System.Drawing.Point(12, 12);
			this.m_mediaCheck.Name = "m_mediaCheck";
			this.m_mediaCheck.Size = new System.Drawing.Size(280, 20);
			this.m_mediaCheck.TabIndex = 0;
			this.m_mediaCheck.Text = "Save media information and cover art";
			// 
			// m_personalCheck
			// 
			this.m_personalCheck.Checked = true;
			this.m_personalCheck.Location = new System.Drawing.Point(12, 36);
			this.m_personalCheck.Name = "m_personalCheck";
			this.m_personalCheck.Size = new System.Drawing.Size(280, 20);
			this.m_personalCheck.TabIndex = 1;
			this.m_personalCheck.Text = "Save personal information";
			// 
			// m_okButton
			// 
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(136, 68);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.TabIndex = 2;
			this.m_okButton.Text = "OK";
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(217, 68);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 3;
			this.m_cancelButton.Text = "Cancel";
			// 
			// BackupOptionsDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(304, 103);
			this.Controls.Add(this.m_mediaCheck);
			this.Controls.Add(this.m_personalCheck);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BackupOptionsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Backup Options";
			this.ResumeLayout(false);
		}
	}
}
