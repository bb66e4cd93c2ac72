using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace lua_gen
{
	/// <summary>
	/// This UserControl expands on the ParameterBase control, providing a TextBox the user can type in that contains
	/// the current value of this parameter. When the value changes, the Parent CommandControl is informed of the change.
	/// </summary>
	public class ParameterRFloatControl : ParameterBaseControl
	{
		// My Data
		private ParameterRangedFloat m_MyRangedFloatInfo;
		private TextBox ParameterRFloatValue_textBox;
		private CommandsControl m_ParentControl;
		
		// Data read from driver XML
		private double m_Minimum;
		private double m_Maximum = 100;

		private IContainer components = null;

		public ParameterRFloatControl()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
		}

		public ParameterRFloatControl(ParameterRangedFloat MyRangedFloatInfo, CommandsControl ParentControl)
			: base(MyRangedFloatInfo)
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			m_ParentControl = ParentControl;

			m_MyRangedFloatInfo = MyRangedFloatInfo;
			m_Maximum = m_MyRangedFloatInfo.Maximum;
			m_Minimum = m_MyRangedFloatInfo.Minimum;
            // Assigning Text raises TextChanged, so the parent and info fields must already be
            // set; the handler then sends the selected command once during construction.
            ParameterRFloatValue_textBox.Text = m_MyRangedFloatInfo.CurValue.ToString();
		}

		/// <summary>
		/// Runs on every keystroke. Text that parses updates the value and resends the command, but
		/// out-of-range numbers are ignored by CurValue and the old value is sent. Text that fails
		/// to parse, such as "-", throws and is swallowed, so it stays in the box.
		/// </summary>
		private void ParameterRFloatValue_textBox_TextChanged(object sender, EventArgs e)
		{
			try
			{
				m_MyRangedFloatInfo.CurValue = double.Parse(ParameterRFloatValue_textBox.Text);
				m_ParentControl.SendSelectedCommand();
			}
			catch
			{
				// Do nothing
			}
		}

		private void ParameterRFloatValue_textBox_Leave(object sender, EventArgs e)
		{
			// Reverts the box to the stored value when focus leaves. With range 0 to 10, typing 15
			// shows the old value again on leaving.
			ParameterRFloatValue_textBox.Text = m_MyRangedFloatInfo.CurValue.ToString();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ParameterRFloatValue_textBox = new System.Windows.Forms.TextBox();
		    this.SuspendLayout();

		    this.ParameterRFloatValue_textBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
		    this.ParameterRFloatValue_textBox.Location = new System.Drawing.Point(151, 4);
		    this.ParameterRFloatValue_textBox.Name = "ParameterRFloatValue_textBox";
		    this.ParameterRFloatValue_textBox.Size = new System.Drawing.Size(166, 20);
		    this.ParameterRFloatValue_textBox.TabIndex = 1;
		    this.ParameterRFloatValue_textBox.Leave += new System.EventHandler(this.ParameterRFloatValue_textBox_Leave);
		    this.ParameterRFloatValue_textBox.TextChanged += new System.EventHandler(this.ParameterRFloatValue_textBox_TextChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.ParameterRFloatValue_textBox);
            this.Name = "ParameterRFloatControl";
            this.Controls.SetChildIndex(this.ParameterRFloatValue_textBox, 0);
		    this.ResumeLayout(false);
		    this.PerformLayout();
		}
		#endregion

	}
}
