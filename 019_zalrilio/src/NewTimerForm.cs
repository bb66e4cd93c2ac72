using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace zalrilio
{
    /// <summary>
    /// Asks for the name of a new timer. A name that is empty or already in UsedNames is refused.
    /// </summary>
    public class NewTimerForm : Form
    {
        private Label label1;
        private TextBox m_nameTextBox;
        private Button m_okButton;
        private Button m_cancelButton;

        private List<string> m_usedNames = new List<string>();

        public NewTimerForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.m_nameTextBox = new TextBox();
            this.m_okButton = new Button();
            this.m_cancelButton = new Button();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Timer Name:";
            //
            // m_nameTextBox
            //
            this.m_nameTextBox.Location = new Point(90, 12);
            this.m_nameTextBox.Name = "m_nameTextBox";
            this.m_nameTextBox.Size = new Size(170, 20);
            this.m_nameTextBox.TabIndex = 0;
            //
            // m_okButton
            //
            this.m_okButton.Location = new Point(104, 44);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new Size(75, 23);
            this.m_okButton.TabIndex = 1;
            this.m_okButton.Text = "OK";
            this.m_okButton.Click += new EventHandler(this.m_okButton_Click);
            //
            // m_cancelButton
            //
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Location = new Point(185, 44);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new Size(75, 23);
            this.m_cancelButton.TabIndex = 2;
            this.m_cancelButton.Text = "Cancel";
            //
            // NewTimerForm
            //
            this.AcceptButton = this.m_okButton;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new Size(272, 79);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_nameTextBox);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewTimerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New Timer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The names of the timers that already exist.
        /// </summary>
        public List<string> UsedNames
        {
            // Callers fill the returned list itself, as there is no setter. A name is refused only
            // on an exact, case-sensitive match.
            get { return m_usedNames; }
        }

        public string TimerName
        {
            // Trimmed, so a name of only spaces counts as empty and "Alarm " matches a used
            // "Alarm".
            get { return m_nameTextBox.Text.Trim(); }
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            if (TimerName.Length == 0)
            {
                MessageBox.Show(this, "Please enter a name for the timer.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (m_usedNames.Contains(TimerName))
            {
                MessageBox.Show(this, "A timer named \"" + TimerName + "\" already exists.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // The OK button has no DialogResult of its own, so a refused name leaves the
                // dialog open.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
