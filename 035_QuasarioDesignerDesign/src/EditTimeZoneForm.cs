/*
 * Provides a modal dialog for choosing a time zone from a drop-down list. The caller fills the
 * list through Timezones, sets the current choice through Timezone, shows the dialog and reads
 * Timezone back when it returns OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Design
{
	/// <summary>
	/// Summary description for EditTimeZoneForm.
	/// </summary>
	public class EditTimeZoneForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// OK and Cancel close the dialog with their DialogResult, and Enter and Esc press them
		/// through AcceptButton and CancelButton.
		/// </summary>
		private System.Windows.Forms.Button			m_okButton;
		private System.Windows.Forms.Button			m_cancelButton;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox			m_timezone;
		private System.Windows.Forms.Label			label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EditTimeZoneForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Reads and writes the combo box text; since the box accepts only its own items, fill
		/// Timezones before setting this.
		/// </summary>
		public string Timezone
		{
			get { return m_timezone.Text; }
			set { m_timezone.Text = value; }
		}

		/// <summary>
		/// Write-only; it replaces all items with the given strings in order, and a null collection
		/// throws in the foreach.
		/// </summary>
		public StringCollection Timezones
		{
			set
			{
				m_timezone.Items.Clear();

				foreach (string item in value)
				{
					m_timezone.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.m_timezone = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_okButton.Location = new System.Drawing.Point(104, 96);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.TabIndex = 0;
			this.m_okButton.Text = "OK";
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_cancelButton.Location = new System.Drawing.Point(184, 96);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 1;
			this.m_cancelButton.Text = "Cancel";
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.Color.Transparent;
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label13.Location = new System.Drawing.Point(8, 16);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(64, 23);
			this.label13.TabIndex = 21;
			this.label13.Text = "Timezone:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_timezone
			// 
			this.m_timezone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_timezone.Location = new System.Drawing.Point(72, 16);
			this.m_timezone.Name = "m_timezone";
			this.m_timezone.Size = new System.Drawing.Size(184, 21);
			this.m_timezone.TabIndex = 20;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(248, 32);
			this.label1.TabIndex = 22;
			this.label1.Text = "Note: Changing the timezone will cause your controller to reboot.";
			// 
			// EditTimeZoneForm
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(266, 128);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.m_timezone);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditTimeZoneForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Time Zone";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
