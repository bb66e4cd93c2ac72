/*
 * A small fixed-size dialog for viewing and editing one URL string in a single text box. Enter
 * accepts it through the OK button and Esc dismisses it through the Cancel button.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Designer.Viper;
using Quasario.Client;

namespace garvador
{
	public class EditUrlForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.TextBox m_textBox;
		private System.ComponentModel.Container components = null;

		public EditUrlForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Dialog Members
		/// <summary>
		/// Reads and writes the text box directly, so a caller sets it before ShowDialog and reads
		/// the edited text back after the dialog returns OK.
		/// </summary>
		public string URL
		{
			get
			{
				return m_textBox.Text; 
			}
			set
			{
				m_textBox.Text = value;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditUrlForm));
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_okButton.Location = new System.Drawing.Point(160, 48);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.TabIndex = 1;
            this.m_okButton.Text = "OK";
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_cancelButton.Location = new System.Drawing.Point(240, 48);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.TabIndex = 2;
            this.m_cancelButton.Text = "Cancel";
            // 
            // m_textBox
            // 
            this.m_textBox.Location = new System.Drawing.Point(8, 16);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.Size = new System.Drawing.Size(304, 20);
            this.m_textBox.TabIndex = 0;
            this.m_textBox.Text = "";
            // 
            // EditUrlForm
            // 
            this.AcceptButton = this.m_okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(322, 80);
            this.Controls.Add(this.m_textBox);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditUrlForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Updates URL";
            this.ResumeLayout(false);

        }
		#endregion

    }
}
