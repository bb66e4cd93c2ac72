/*
 * Modal dialog that asks for a new announcement name. Typing is limited to letters, digits, space,
 * tab and backspace, and Create stays disabled until the trimmed text is non-empty. Clicking
 * Create copies the text into AnnouncementName and closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace prirador
{
	/// <summary>
	/// Summary description for NewAnnouncementForm.
	/// </summary>
	public class NewAnnouncementForm : System.Windows.Forms.Form 
	{
	
		// The agent that owns this dialog:
		private readonly Agent m_agent;

		public System.Windows.Forms.Button buttonCreate;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textBoxScName;
		public System.Windows.Forms.Label labelRead;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private string m_name;

	    /// <summary>
	    /// Null unless Create was clicked, so callers should read it only after ShowDialog returns
	    /// OK.
	    /// </summary>
	    public string AnnouncementName {
	        get { return m_name; }
	    }

	    public NewAnnouncementForm(Agent agent)
		{
			// This Call is required by the Windows
			InitializeComponent();

			// Set Agent
			m_agent = agent;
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
		/// Required method for Designer support Call - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewAnnouncementForm));
			this.textBoxScName = new System.Windows.Forms.TextBox();
			this.buttonCreate = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelRead = new System.Windows.Forms.Label();
			this.SuspendLayout();
			
			// 
			// textBoxScName
			// 
			this.textBoxScName.Location = new System.Drawing.Point(72, 24);
			this.textBoxScName.MaxLength = 30;
			this.textBoxScName.Name = "textBoxScName";
			this.textBoxScName.Size = new System.Drawing.Size(160, 20);
			this.textBoxScName.TabIndex = 0;
			this.textBoxScName.TextChanged += new System.EventHandler(this.textBoxScName_TextChanged);
			this.textBoxScName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxScName_KeyPress);
			// 
			// buttonCreate
			// 
			this.buttonCreate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonCreate.Enabled = false;
			this.buttonCreate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCreate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCreate.Location = new System.Drawing.Point(112, 56);
			this.buttonCreate.Name = "buttonCreate";
			this.buttonCreate.Size = new System.Drawing.Size(56, 23);
			this.buttonCreate.TabIndex = 1;
			this.buttonCreate.Text = "Create";
			this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(176, 56);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(56, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelRead
			// 
			this.labelRead.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelRead.Location = new System.Drawing.Point(16, 24);
			this.labelRead.Name = "labelRead";
			this.labelRead.Size = new System.Drawing.Size(48, 16);
			this.labelRead.TabIndex = 3;
			this.labelRead.Text = "Name";
			// 
			// NewAnnouncementForm
			// 
			this.AcceptButton = this.buttonCreate;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(242, 104);
			this.Controls.Add(this.labelRead);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonCreate);
			this.Controls.Add(this.textBoxScName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewAnnouncementForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Announcement Name";
			this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		private void buttonCreate_Click(object sender, System.EventArgs e)
		{
			// The name is captured only here, so AnnouncementName holds the box's text at the
			// moment Create is clicked, and the button's OK DialogResult then ends the dialog.
			m_name = textBoxScName.Text;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Dispose( false );
			this.Close();
		}

		private void textBoxScName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// if char is not letter, number, backspace, tab or space, then this char is not allowed ...
			e.Handled = !(Char.IsLetterOrDigit(e.KeyChar)) && (e.KeyChar != (char) 8 && e.KeyChar != '\x0009' && e.KeyChar != ' ');
		}

		private void textBoxScName_TextChanged(object sender, System.EventArgs e)
		{
			// Trim means a name of only spaces, such as "   ", leaves Create disabled.
			buttonCreate.Enabled = !textBoxScName.Text.Trim().Equals("");
		}
	}
}
