using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace lua_gen
{
	/// <summary>
	/// This user control forms the basis for how a command parameter is represented on the interface of the driver.
	/// This is the equivalent of the patch configuration users normally see in Quasario, allowing them to not only
	/// specify which command they want, but also parameters within that command.
	/// The other Parameter classes that this one inherits from are the ways we represent specific types of parameters (Text, List, etc..),
	/// and it also includes the name of the parameter.
	/// </summary>
	public class ParameterBaseControl : UserControl
	{
		private Label ParameterName_label;
		private ParameterBase m_MyParameterInfo;

		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ParameterName_label = new System.Windows.Forms.Label();
		    this.SuspendLayout();

		    this.ParameterName_label.BackColor = System.Drawing.SystemColors.Control;
		    this.ParameterName_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ParameterName_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		    this.ParameterName_label.Location = new System.Drawing.Point(6, 4);
		    this.ParameterName_label.Name = "ParameterName_label";
		    this.ParameterName_label.Size = new System.Drawing.Size(140, 20);
            this.ParameterName_label.TabIndex = 0;
		    this.ParameterName_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ParameterName_label);
            this.Name = "ParameterBaseControl";
		    this.Size = new System.Drawing.Size(320, 27);

		    this.ResumeLayout(false);
		}

		/// <summary>
		/// Only for the designer: the parameter info stays null and the label stays empty.
		/// </summary>
		public ParameterBaseControl()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
		}

		/// <summary>
		/// The name label spans x 6 to 146, and derived controls place their editor at x 151, to
		/// the right of it.
		/// </summary>
		public ParameterBaseControl(ParameterBase MyParameterInfo)
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			m_MyParameterInfo = MyParameterInfo;
			// MyParameterInfo must not be null, because its Name is read here straight away.
			ParameterName_label.Text = m_MyParameterInfo.Name;
		}
	}
}
