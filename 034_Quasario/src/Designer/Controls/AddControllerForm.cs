/*
 * A fixed-size modal dialog that collects a name and an address, which the caller reads through
 * UUID and Address after it closes. Input is checked in the Closing handler, and only when the
 * result is OK, so Cancel always closes. An empty name or an empty address shows an error and
 * cancels the close, so the user stays in the dialog.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	public class AddControllerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_addressBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_nameBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddControllerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Returns the raw text of the name box as typed; nothing here generates or checks an
		/// identifier.
		/// </summary>
		public string UUID
		{
			get { return m_nameBox.Text; }
		}

		public string Address
		{
			get { return m_addressBox.Text; }
		}

		private void OnClosing(object sender, CancelEventArgs e)
		{
			if(this.DialogResult == DialogResult.OK)
			{
				// The name is checked before the address, so with both empty only the name message
				// appears, and the address is checked on the next OK.
				if(m_nameBox.Text.Length == 0)
				{
					MessageBox.Show(this, "Enter a name for this Director.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Cancelling the Closing event keeps the form open; its DialogResult is still
					// OK, so the next OK press runs these checks again.
					e.Cancel = true;
				}
				else if(m_addressBox.Text.Length == 0)
				{
					MessageBox.Show(this, "Enter an address for this Director.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_addressBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_nameBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_addressBox
			// 
			this.m_addressBox.Location = new System.Drawing.Point(8, 72);
			this.m_addressBox.Name = "m_addressBox";
			this.m_addressBox.Size = new System.Drawing.Size(144, 20);
			this.m_addressBox.TabIndex = 3;
			this.m_addressBox.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Address:";
			// 
			// m_nameBox
			// 
			this.m_nameBox.Location = new System.Drawing.Point(8, 24);
			this.m_nameBox.Name = "m_nameBox";
			this.m_nameBox.Size = new System.Drawing.Size(144, 20);
			this.m_nameBox.TabIndex = 1;
			this.m_nameBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// m_okButton
			// 
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(168, 8);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.TabIndex = 4;
			this.m_okButton.Text = "OK";
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(168, 40);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 5;
			this.m_cancelButton.Text = "Cancel";
			// 
			// AddControllerForm
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(248, 102);
			this.ControlBox = false;
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_addressBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_nameBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AddControllerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add Director";
			this.Closing += new CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
