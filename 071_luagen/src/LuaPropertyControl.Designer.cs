namespace lua_gen
{
	public partial class LuaPropertyControl
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

	  #region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PropertyName_textBox = new System.Windows.Forms.TextBox();
			this.Set_button = new System.Windows.Forms.Button();
			this.Cancel_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PropertyName_textBox
			// 
			this.PropertyName_textBox.Location = new System.Drawing.Point( 3, 3 );
			this.PropertyName_textBox.Name = "PropertyName_textBox";
			this.PropertyName_textBox.ReadOnly = true;
			this.PropertyName_textBox.Size = new System.Drawing.Size( 144, 20 );
			this.PropertyName_textBox.TabIndex = 0;
			// 
			// Set_button
			// 
			this.Set_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Set_button.Location = new System.Drawing.Point( 308, 3 );
			this.Set_button.Name = "Set_button";
			this.Set_button.Size = new System.Drawing.Size( 48, 23 );
			this.Set_button.TabIndex = 1;
			this.Set_button.Text = "Set";
			this.Set_button.UseVisualStyleBackColor = true;
			this.Set_button.Click += new System.EventHandler( this.Set_button_Click );
			// 
			// Cancel_button
			// 
			this.Cancel_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Cancel_button.Location = new System.Drawing.Point( 356, 3 );
			this.Cancel_button.Name = "Cancel_button";
			this.Cancel_button.Size = new System.Drawing.Size( 48, 23 );
			this.Cancel_button.TabIndex = 2;
			this.Cancel_button.Text = "Cancel";
			this.Cancel_button.UseVisualStyleBackColor = true;
			this.Cancel_button.Click += new System.EventHandler( this.Cancel_button_Click );
			// 
			// LuaPropertyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.Cancel_button );
			this.Controls.Add( this.Set_button );
			this.Controls.Add( this.PropertyName_textBox );
			this.Name = "LuaPropertyControl";
			this.Size = new System.Drawing.Size( 406, 27 );
			this.Load += new System.EventHandler( this.LuaPropertyControl_Load );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button Cancel_button;
		private System.Windows.Forms.Button Set_button;
		private System.Windows.Forms.TextBox PropertyName_textBox;
	}
}
