/*
 * Edits a boolean variable with two radio buttons and writes each user change to VariableManager
 * as "1" or "0". SetVariable shows true when the value converts to an integer above 0, so "5" is
 * true, while "0", "-1" or unparsable text show false. m_updating keeps those programmatic checks
 * from writing back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;

namespace Quasario.Designer.Variables
{
	public class EditBooleanControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.RadioButton m_trueRadio;
		private System.Windows.Forms.RadioButton m_falseRadio;

		private Variable m_variable;
		private bool m_updating;		

		public EditBooleanControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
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
            this.m_trueRadio = new System.Windows.Forms.RadioButton();
            this.m_falseRadio = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Value:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_trueRadio
            // 
            this.m_trueRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_trueRadio.Location = new System.Drawing.Point(72, 40);
            this.m_trueRadio.Name = "m_trueRadio";
            this.m_trueRadio.Size = new System.Drawing.Size(96, 24);
            this.m_trueRadio.TabIndex = 1;
            this.m_trueRadio.Text = "True";
            this.m_trueRadio.CheckedChanged += new System.EventHandler(this.CheckChanged);
            // 
            // m_falseRadio
            // 
            this.m_falseRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_falseRadio.Location = new System.Drawing.Point(72, 16);
            this.m_falseRadio.Name = "m_falseRadio";
            this.m_falseRadio.Size = new System.Drawing.Size(96, 24);
            this.m_falseRadio.TabIndex = 2;
            this.m_falseRadio.Text = "False";
            // 
            // EditBooleanControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_falseRadio);
            this.Controls.Add(this.m_trueRadio);
            this.Controls.Add(this.label1);
            this.Name = "EditBooleanControl";
            this.Size = new System.Drawing.Size(176, 80);
            this.ResumeLayout(false);

        }
		#endregion


		public void SetVariable(Variable variable)
		{
			m_variable = variable;
			try
			{
				m_updating = true;
				int value = Convert.ToInt32(variable.Value);
				if (value > 0)
				{
					m_trueRadio.Checked = true;
				}
				else
				{
					m_falseRadio.Checked = true;
				}
					 
			}
			catch (System.Exception)
			{
				m_falseRadio.Checked = true;
			}
			finally
			{
				m_updating = false;
			}
			
		}

		/// <summary>
		/// Only the True radio is wired to this handler. Both radios share a parent, so checking
		/// either one flips the True radio and raises this event.
		/// </summary>
		private void CheckChanged(object sender, System.EventArgs e)
		{
			if (!m_updating)
			{
				C4System.Instance.VariableManager.ModifyVariable(m_variable, m_trueRadio.Checked ? "1" : "0");
			}
		}

	}
}
