namespace lua_gen
{
	public partial class ParameterRIntegerControl
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ParamRIntegerValue_numericUpDown = new System.Windows.Forms.NumericUpDown();
			( (System.ComponentModel.ISupportInitialize)( this.ParamRIntegerValue_numericUpDown ) ).BeginInit();
			this.SuspendLayout();
			// 
			// ParamRIntegerValue_numericUpDown
			// 
			this.ParamRIntegerValue_numericUpDown.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ParamRIntegerValue_numericUpDown.Location = new System.Drawing.Point( 151, 4 );
			this.ParamRIntegerValue_numericUpDown.Name = "ParamRIntegerValue_numericUpDown";
			this.ParamRIntegerValue_numericUpDown.Size = new System.Drawing.Size( 166, 20 );
			this.ParamRIntegerValue_numericUpDown.TabIndex = 1;
			this.ParamRIntegerValue_numericUpDown.ValueChanged += new System.EventHandler( this.ParamRIntegerValue_numericUpDown_ValueChanged );
			// 
			// ParameterRIntegerControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.Controls.Add( this.ParamRIntegerValue_numericUpDown );
			this.Name = "ParameterRIntegerControl";
			this.Controls.SetChildIndex( this.ParamRIntegerValue_numericUpDown, 0 );
			( (System.ComponentModel.ISupportInitialize)( this.ParamRIntegerValue_numericUpDown ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.NumericUpDown ParamRIntegerValue_numericUpDown;
		private ParameterRangedInteger m_MyRangedIntegerInfo;
		private CommandsControl m_ParentControl;
		private bool m_SetupCompleted;
	}
}
