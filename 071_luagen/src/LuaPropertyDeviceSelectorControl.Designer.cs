using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace lua_gen
{
	partial class LuaPropertyDeviceSelectorControl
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.StringPropertyValue_textBox = new System.Windows.Forms.TextBox();
			this.buttonSelectDevices = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// StringPropertyValue_textBox
			// 
			this.StringPropertyValue_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.StringPropertyValue_textBox.Location = new System.Drawing.Point( 154, 3 );
			this.StringPropertyValue_textBox.Name = "StringPropertyValue_textBox";
			this.StringPropertyValue_textBox.ReadOnly = true;
			this.StringPropertyValue_textBox.Size = new System.Drawing.Size( 95, 20 );
			this.StringPropertyValue_textBox.TabIndex = 3;
			// 
			// buttonSelectDevices
			// 
			this.buttonSelectDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSelectDevices.Location = new System.Drawing.Point( 255, 3 );
			this.buttonSelectDevices.Name = "buttonSelectDevices";
			this.buttonSelectDevices.Size = new System.Drawing.Size( 53, 23 );
			this.buttonSelectDevices.TabIndex = 4;
			this.buttonSelectDevices.Text = "Select";
			this.buttonSelectDevices.UseVisualStyleBackColor = true;
			this.buttonSelectDevices.Click += new System.EventHandler( this.buttonSelectDevices_Click );
			// 
			// LuaPropertyDeviceSelectorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.Controls.Add( this.buttonSelectDevices );
			this.Controls.Add( this.StringPropertyValue_textBox );
			this.Name = "LuaPropertyDeviceSelectorControl";
			this.Controls.SetChildIndex( this.StringPropertyValue_textBox, 0 );
			this.Controls.SetChildIndex( this.buttonSelectDevices, 0 );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion
		private IContainer components = null;
		private System.Windows.Forms.TextBox StringPropertyValue_textBox;
		private System.Windows.Forms.Button buttonSelectDevices;
	}
}
