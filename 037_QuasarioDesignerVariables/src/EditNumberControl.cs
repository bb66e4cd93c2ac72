/*
 * Edits an integer variable in a text box that accepts only typed digits. Each text change is
 * parsed and written to VariableManager. SetVariable loads the stored text with m_updating set, so
 * loading does not write back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;

namespace Quasario.Designer.Variables
{
	public class EditNumberControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;

		private Variable m_variable;
		private bool m_updating;
        private NumericTextBox m_valueBox;

        class NumericTextBox : System.Windows.Forms.TextBox
        {
            public NumericTextBox()
            {
                
            }

            /// <summary>
            /// Win32 edit style that limits typed input to digits, so a minus sign or a letter
            /// cannot be typed. It is added to the window style before the handle is created.
            /// </summary>
            const int ES_NUMBER = 8192;
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.Style|=ES_NUMBER;
                    return cp;
                }

            }

        }




		public EditNumberControl()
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
            this.m_valueBox = new EditNumberControl.NumericTextBox();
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
            this.m_valueBox.Location = new System.Drawing.Point(64, 16);
            this.m_valueBox.Name = "m_valueBox";
            this.m_valueBox.TabIndex = 1;
            this.m_valueBox.Text = "";
            this.m_valueBox.TextChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // EditNumberControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_valueBox);
            this.Controls.Add(this.label1);
            this.Name = "EditNumberControl";
            this.Size = new System.Drawing.Size(176, 56);
            this.ResumeLayout(false);

        }
		#endregion

		public void SetVariable(Variable variable)
		{
			m_variable = variable;
			m_updating = true;
			m_valueBox.Text = variable.Value;
			m_updating = false;
		}

		private void OnValueChanged(object sender, System.EventArgs e)
		{
			if (!m_updating)
			{
				int value = 0;
				try
				{
					value = int.Parse(m_valueBox.Text);
				}
				catch (System.Exception ex)
				{
					// Empty text, for example after deleting every digit, lands here, as does a
					// number outside the int range such as 99999999999. Setting the text to 0
					// re-enters this handler, which stores 0, and the outer call then stores 0 as
					// well.
					MessageBox.Show(this, ex.Message, "Input Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
					m_valueBox.Text = "0";
					value = 0;
				}
				C4System.Instance.VariableManager.ModifyVariable(m_variable, value.ToString());
			}
		}
	}
}
