using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quasario.Designer
{
	/// <summary>
	/// Asks for a password; Password holds what was typed once the dialog closes with OK.
	/// </summary>
	public class EnterPasswordDialog : Form
	{
		private Label m_label;
		private TextBox m_passwordBox;
		private Button m_okButton;
		private Button m_cancelButton;

		public EnterPasswordDialog()
		{
			m_label = new Label();
			m_passwordBox = new TextBox();
			m_okButton = new Button();
			m_cancelButton = new Button();
			this.SuspendLayout();
			m_label.Location = new Point(12, 12);
			m_label.Size = new Size(336, 32);
			m_passwordBox.Location = new Point(12, 48);
			m_passwordBox.Size = new Size(336, 20);
			// The asterisks only mask what is shown; Password still returns the characters as
			// typed.
			m_passwordBox.PasswordChar = '*';
			m_okButton.DialogResult = DialogResult.OK;
			m_okButton.Location = new Point(192, 80);
			m_okButton.Text = "OK";
			m_cancelButton.DialogResult = DialogResult.Cancel;
			m_cancelButton.Location = new Point(273, 80);
			m_cancelButton.Text = "Cancel";
			// Enter presses OK and Esc presses Cancel, and each button's DialogResult closes the
			// modal dialog.
			this.AcceptButton = m_okButton;
			this.CancelButton = m_cancelButton;
			this.ClientSize = new Size(360, 114);
			this.Controls.Add(m_label);
			this.Controls.Add(m_passwordBox);
			this.Controls.Add(m_okButton);
			this.Controls.Add(m_cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		public string LabelText
		{
			get { return m_label.Text; }
			set { m_label.Text = value; }
		}

		/// <summary>
		/// This returns the typed text however the dialog closed, so check for OK before using it.
		/// </summary>
		public string Password
		{
			get { return m_passwordBox.Text; }
		}
	}
}
