using System;
using System.Drawing;
using System.Windows.Forms;

namespace zendatro
{
	/// <summary>
	/// Asks for the name of a new email template; OK is refused while the name is empty. The driver
	/// itself refuses a name already taken.
	/// </summary>
	public class NewTemplateForm : Form
	{
		private Label label1;
		private TextBox txtName;
		public Button buttonCreate;
		private Button buttonCancel;

		public NewTemplateForm(Agent agent)
		{
			InitializeComponent();
		}

		public string TemplateName
		{
			get { return txtName.Text.Trim(); }
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.txtName = new TextBox();
			this.buttonCreate = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Text = "Template Name:";
			//
			// txtName
			//
			this.txtName.Location = new Point(104, 12);
			this.txtName.MaxLength = 64;
			this.txtName.Name = "txtName";
			this.txtName.Size = new Size(170, 20);
			this.txtName.TabIndex = 0;
			//
			// buttonCreate
			//
			this.buttonCreate.Location = new Point(118, 44);
			this.buttonCreate.Name = "buttonCreate";
			this.buttonCreate.Size = new Size(75, 23);
			this.buttonCreate.TabIndex = 1;
			this.buttonCreate.Text = "Create";
			this.buttonCreate.Click += new EventHandler(this.buttonCreate_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(199, 44);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			//
			// NewTemplateForm
			//
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(286, 79);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.buttonCreate);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewTemplateForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void buttonCreate_Click(object sender, EventArgs e)
		{
			// An empty or all-space name keeps the dialog open, because DialogResult is left
			// unset.
			if (TemplateName.Length == 0)
			{
				MessageBox.Show(this, "Please enter a name for the template.", "New Template", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Setting DialogResult closes the dialog when it is shown modally.
			DialogResult = DialogResult.OK;
		}
	}
}
