/*
 * Collects a name, an address and a connection type in a modal dialog, and refuses to close on OK
 * until the name and address are non-empty. The caller shows the dialog and, after an OK result,
 * reads the three read-only properties, which return the controls' current values directly. The
 * Closing handler is the only check, and Cancel or Escape closes the dialog without it.
 */
using System; 
using System.Drawing; 
using System.ComponentModel; 
using System.Windows.Forms;

namespace Quasario.Sysman
{
	/// <summary>
	/// Summary description for AddControllerForm.
	/// </summary>
	public class AddControllerForm : System.Windows.Forms.Form
	{
		#region Private Fields and Properties
		private System.Windows.Forms.TextBox m_addressBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_nameBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox m_comboBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Public Types
		/// <summary>
		/// Values match the combo box item indexes, so the first item maps to TCP and the second to
		/// UDP; reordering the items changes what Type returns.
		/// </summary>
		public enum ConnectionType
		{
			TCP = 0,
			UDP = 1
		};
		#endregion

		public AddControllerForm()
		{
			// Required designer code
			InitializeComponent();
			// Preselecting the first item keeps Type from casting -1 when the user never touches
			// the list, and the drop-down list style prevents free text.
			m_comboBox.SelectedIndex = 0;
		}

		#region Public Methods
		public string UUID
		{
			get {return m_nameBox.Text;}
		}
		public string Address
		{
			get {return m_addressBox.Text;}
		}
		public ConnectionType Type
		{
			get { return (ConnectionType)m_comboBox.SelectedIndex; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Setting e.Cancel keeps the dialog open with the user's input intact. The name is checked
		/// first, so only one message appears per attempt.
		/// </summary>
		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// If the user clicked OK, make sure a name and an address were entered.
			// If the dialog was cancelled, just close.
			if (this.DialogResult == DialogResult.OK)
			{
				if (m_nameBox.Text.Length == 0)
				{
					MessageBox.Show(this,
						"Enter a name for this Director.",
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error
						);
					e.Cancel = true;
				}
				else if (m_addressBox.Text.Length == 0)
				{
					MessageBox.Show(this,
						"Enter an address for this Director.",
						Application.ProductName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error
						);
					e.Cancel = true;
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
			this.m_addressBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_nameBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.m_comboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// m_addressBox
			// 
			this.m_addressBox.Location = new System.Drawing.Point(8, 72);
			this.m_addressBox.Name = "m_addressBox";
			this.m_addressBox.Size = new System.Drawing.Size(144, 20);
			this.m_addressBox.TabIndex = 3;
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
			this.m_okButton.Size = new System.Drawing.Size(75, 23);
			this.m_okButton.TabIndex = 6;
			this.m_okButton.Text = "OK";
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(168, 40);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_cancelButton.TabIndex = 7;
			this.m_cancelButton.Text = "Cancel";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(106, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Connection Type:";
			// 
			// m_comboBox
			// 
			this.m_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBox.DropDownWidth = 250;
			this.m_comboBox.FormattingEnabled = true;
			this.m_comboBox.Items.AddRange(new object[] {
															"TCP (Controllers, Navigators, SpeakerPoint)",
															"UDP (iPod Dock)"});
			this.m_comboBox.Location = new System.Drawing.Point(8, 120);
			this.m_comboBox.Name = "m_comboBox";
			this.m_comboBox.Size = new System.Drawing.Size(144, 21);
			this.m_comboBox.TabIndex = 5;
			// 
			// AddControllerForm
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(251, 160);
			this.ControlBox = false;
			this.Controls.Add(this.m_comboBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_addressBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_nameBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AddControllerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Director";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
