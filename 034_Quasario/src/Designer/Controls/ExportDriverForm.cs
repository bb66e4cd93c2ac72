using System.Windows.Forms;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// Asks for the manufacturer, model and creator under which a driver is exported.
	/// </summary>
	public class ExportDriverForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_manufacturerBox;
		private System.Windows.Forms.TextBox m_modelBox;
		private System.Windows.Forms.TextBox m_creatorBox;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;

		public ExportDriverForm()
		{
			InitializeComponent();
			// The icon is set after InitializeComponent.
			Icon = Utility.LoadApplicationIcon();
		}

		public string Manufacturer
		{
			get { return m_manufacturerBox.Text; }
			set { m_manufacturerBox.Text = value; }
		}

		public string Model
		{
			get { return m_modelBox.Text; }
			set { m_modelBox.Text = value; }
		}

		public string Creator
		{
			// Creator has no setter, so its box always starts empty.
			get { return m_creatorBox.Text; }
		}

		/// <summary>
		/// Each field is a 16 px label with its box directly below. Callers place fields 48 px
		/// apart.
		/// </summary>
		private TextBox AddField(string label, int y, int tabIndex)
		{
			Label text = new Label();
			text.Location = new System.Drawing.Point(8, y);
			text.Size = new System.Drawing.Size(80, 16);
			text.Text = label;
			TextBox box = new TextBox();
			box.Location = new System.Drawing.Point(8, y + 16);
			box.Size = new System.Drawing.Size(184, 20);
			box.TabIndex = tabIndex;
			Controls.Add(text);
			Controls.Add(box);
			return box;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.m_manufacturerBox = AddField("Manufacturer:", 8, 0);
			this.m_modelBox = AddField("Model:", 56, 1);
			this.m_creatorBox = AddField("Creator:", 104, 2);
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(208, 24);
			this.m_okButton.TabIndex = 3;
			this.m_okButton.Text = "OK";
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(208, 56);
			this.m_cancelButton.TabIndex = 4;
			this.m_cancelButton.Text = "Cancel";
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.AcceptButton = this.m_okButton;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(292, 152);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Export Driver";
			this.ResumeLayout(false);
		}
	}
}
