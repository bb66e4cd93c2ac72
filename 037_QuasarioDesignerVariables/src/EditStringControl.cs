/*
 * Edits a string variable in a single text box and writes every text change to VariableManager.
 * Typed input is capped at 500 characters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;

namespace Quasario.Designer.Variables
{
	public class EditStringControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox m_valueBox;

		private Variable m_variable;
		private bool m_updating;

		public EditStringControl()
		{
			InitializeComponent();
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.m_valueBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Value:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_valueBox
            // 
            this.m_valueBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.m_valueBox.Location = new System.Drawing.Point(64, 18);
            this.m_valueBox.MaxLength = 500;
            this.m_valueBox.Name = "m_valueBox";
            this.m_valueBox.Size = new System.Drawing.Size(128, 20);
            this.m_valueBox.TabIndex = 2;
            this.m_valueBox.Text = "";
            this.m_valueBox.TextChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // EditStringControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_valueBox);
            this.Controls.Add(this.label1);
            this.Name = "EditStringControl";
            this.Size = new System.Drawing.Size(208, 56);
            this.ResumeLayout(false);

        }
		#endregion

		public void SetVariable(Variable variable)
		{
			// Set first so that showing the stored value does not write it straight back.
			m_updating = true;
			m_variable = variable;
			m_valueBox.Text = variable.Value;
			m_updating = false;
		}

		/// <summary>
		/// Each text change sends the whole current text, so typing a word letter by letter writes
		/// once per letter.
		/// </summary>
		private void OnValueChanged(object sender, System.EventArgs e)
		{
			if (!m_updating)
			{
				string val = m_valueBox.Text;
				C4System.Instance.VariableManager.ModifyVariable(m_variable, val);

			}
		}
	}
}
