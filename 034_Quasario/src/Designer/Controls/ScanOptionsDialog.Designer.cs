namespace Quasario.Designer.Controls
{
	partial class ScanOptionsDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanOptionsDialog));
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_scanButton = new System.Windows.Forms.Button();
			this.m_fileToScanControl = new Quasario.Designer.Controls.FilesToScanControl();
			this.SuspendLayout();
			//
			// m_cancelButton
			//
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(272, 256);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_cancelButton.TabIndex = 2;
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.UseVisualStyleBackColor = true;
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			//
			// m_scanButton
			//
			this.m_scanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_scanButton.Location = new System.Drawing.Point(191, 256);
			this.m_scanButton.Name = "m_scanButton";
			this.m_scanButton.Size = new System.Drawing.Size(75, 23);
			this.m_scanButton.TabIndex = 1;
			this.m_scanButton.Text = "Scan";
			this.m_scanButton.UseVisualStyleBackColor = true;
			this.m_scanButton.Click += new System.EventHandler(this.m_scanButton_Click);
			//
			// m_fileToScanControl
			//
			this.m_fileToScanControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			            | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_fileToScanControl.Location = new System.Drawing.Point(12, 12);
			this.m_fileToScanControl.Name = "m_fileToScanControl";
			this.m_fileToScanControl.Size = new System.Drawing.Size(335, 230);
			this.m_fileToScanControl.TabIndex = 3;
			//
			// ScanOptionsDialog
			//
			this.AcceptButton = this.m_scanButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(359, 291);
			this.Controls.Add(this.m_fileToScanControl);
			this.Controls.Add(this.m_scanButton);
			this.Controls.Add(this.m_cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ScanOptionsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Scanning Options";
			this.ResumeLayout(false);
		}
	}
}
