using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;

namespace Quasario.Designer
{
	/// <summary>
	/// Chooses the driver template (.c4t) a new driver starts from. ConfigInfo holds it once the
	/// dialog closes with OK.
	/// </summary>
	public class NewDriverDialog : Form
	{
		private Label m_label;
		private ListBox m_templateList;
		private Button m_okButton;
		private Button m_cancelButton;

		public NewDriverDialog()
		{
			m_label = new Label();
			m_templateList = new ListBox();
			m_okButton = new Button();
			m_cancelButton = new Button();
			this.SuspendLayout();
			m_label.Location = new Point(12, 12);
			m_label.Size = new Size(296, 20);
			m_label.Text = "Select the template for the new driver:";
			m_templateList.Location = new Point(12, 36);
			m_templateList.Size = new Size(296, 238);
			m_templateList.Sorted = true;
			m_templateList.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			m_templateList.DoubleClick += new EventHandler(OnDoubleClickList);
			m_okButton.DialogResult = DialogResult.OK;
			// OK starts disabled, so the dialog cannot close with OK before a template is
			// selected.
			m_okButton.Enabled = false;
			m_okButton.Location = new Point(152, 284);
			m_okButton.Text = "OK";
			m_cancelButton.DialogResult = DialogResult.Cancel;
			m_cancelButton.Location = new Point(233, 284);
			m_cancelButton.Text = "Cancel";
			this.AcceptButton = m_okButton;
			this.CancelButton = m_cancelButton;
			this.ClientSize = new Size(320, 318);
			this.Controls.Add(m_label);
			this.Controls.Add(m_templateList);
			this.Controls.Add(m_okButton);
			this.Controls.Add(m_cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Create New Driver";
			this.ResumeLayout(false);

			// The list is sorted, so templates appear in the order of their ToString text, which
			// is also what each row shows.
			foreach (ConfigInfo info in C4System.Instance.ConfigDataManager.Templates)
				m_templateList.Items.Add(info);
		}

		public ConfigInfo ConfigInfo
		{
			// This is null when nothing is selected.
			get { return m_templateList.SelectedItem as ConfigInfo; }
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			m_okButton.Enabled = (m_templateList.SelectedItem != null);
		}

		private void OnDoubleClickList(object sender, EventArgs e)
		{
			// Without this check, a double-click with no selection would close with OK while
			// ConfigInfo is null. Setting DialogResult closes the modal form.
			if (m_templateList.SelectedItem != null)
				DialogResult = DialogResult.OK;
		}
	}
}
