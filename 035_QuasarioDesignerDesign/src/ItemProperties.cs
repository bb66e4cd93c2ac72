/*
 * Edits a SystemItem's name and its small and large images. Assigning SystemItem fills the text
 * box and both picture boxes. Pressing Return renames the item through ItemManager. A chosen image
 * is saved by FileManager under items\small or items\large with its original file name, and is
 * then applied through ItemManager.
 */
namespace Quasario.Designer.Design
{
	using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

	using Quasario.Client;

	public class ItemProperties : System.Windows.Forms.UserControl
	{
		SystemItem m_systemItem;

		public ItemProperties()
		{
			InitializeComponent();
		}

		public SystemItem SystemItem
		{
			get { return m_systemItem; }
			set 
			{ 
				// The value must not be null, since its Name and images are read right away.
				m_systemItem = value;
				m_nameTextBox.Text = m_systemItem.Name;
				m_smallPictureBox.Image = m_systemItem.SmallImage;
				m_largePictureBox.Image = m_systemItem.LargeImage;
			}
		}

		#region Components
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_nameTextBox;
		private System.Windows.Forms.PictureBox m_smallPictureBox;
		private System.Windows.Forms.PictureBox m_largePictureBox;
		private System.Windows.Forms.Button m_browseSmall;
		private System.Windows.Forms.Button m_browseLarge;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		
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
			this.m_nameTextBox = new System.Windows.Forms.TextBox();
			this.m_smallPictureBox = new System.Windows.Forms.PictureBox();
			this.m_largePictureBox = new System.Windows.Forms.PictureBox();
			this.m_browseSmall = new System.Windows.Forms.Button();
			this.m_browseLarge = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_nameTextBox
			// 
			this.m_nameTextBox.AcceptsReturn = true;
			this.m_nameTextBox.Location = new System.Drawing.Point(40, 40);
			this.m_nameTextBox.Name = "m_nameTextBox";
			this.m_nameTextBox.Size = new System.Drawing.Size(232, 20);
			this.m_nameTextBox.TabIndex = 1;
			this.m_nameTextBox.Text = "";
			this.m_nameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			// 
			// m_smallPictureBox
			// 
			this.m_smallPictureBox.Location = new System.Drawing.Point(48, 152);
			this.m_smallPictureBox.Name = "m_smallPictureBox";
			this.m_smallPictureBox.Size = new System.Drawing.Size(16, 16);
			this.m_smallPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_smallPictureBox.TabIndex = 5;
			this.m_smallPictureBox.TabStop = false;
			// 
			// m_largePictureBox
			// 
			this.m_largePictureBox.Location = new System.Drawing.Point(40, 104);
			this.m_largePictureBox.Name = "m_largePictureBox";
			this.m_largePictureBox.Size = new System.Drawing.Size(32, 32);
			this.m_largePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_largePictureBox.TabIndex = 6;
			this.m_largePictureBox.TabStop = false;
			// 
			// m_browseSmall
			// 
			this.m_browseSmall.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_browseSmall.Location = new System.Drawing.Point(104, 149);
			this.m_browseSmall.Name = "m_browseSmall";
			this.m_browseSmall.Size = new System.Drawing.Size(128, 23);
			this.m_browseSmall.TabIndex = 8;
			this.m_browseSmall.Text = "Change Small Image...";
			this.m_browseSmall.Click += new System.EventHandler(this.OnBrowseSmall);
			// 
			// m_browseLarge
			// 
			this.m_browseLarge.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_browseLarge.Location = new System.Drawing.Point(104, 109);
			this.m_browseLarge.Name = "m_browseLarge";
			this.m_browseLarge.Size = new System.Drawing.Size(128, 23);
			this.m_browseLarge.TabIndex = 9;
			this.m_browseLarge.Text = "Change Large Image...";
			this.m_browseLarge.Click += new System.EventHandler(this.OnBrowseLarge);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Location = new System.Drawing.Point(48, 18);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(432, 2);
			this.label4.TabIndex = 14;
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label5.Location = new System.Drawing.Point(56, 82);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(424, 2);
			this.label5.TabIndex = 16;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 72);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 23);
			this.label6.TabIndex = 17;
			this.label6.Text = "Images";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ItemProperties
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.m_nameTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_browseLarge);
			this.Controls.Add(this.m_browseSmall);
			this.Controls.Add(this.m_largePictureBox);
			this.Controls.Add(this.m_smallPictureBox);
			this.Name = "ItemProperties";
			this.Size = new System.Drawing.Size(496, 424);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns only the chosen file's bare name, or null when the dialog is cancelled or the
		/// file cannot be loaded as a Bitmap, in which case the error message is shown. The picture
		/// box changes only on success.
		/// </summary>
		private string LoadImageFromFile(PictureBox pictureBox)
		{
			string result = null;
			
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "All Image files(*.bmp;*.gif;*.jpg,*.ico)|*.bmp;*.gif;*.jpg;*.ico|All Files(*.*)|*.*";
			dlg.Title = "Select Image file";
			if( DialogResult.OK == dlg.ShowDialog(this)) 
			{
				try 
				{
					pictureBox.Image = new Bitmap(dlg.FileName);
					result = Path.GetFileName(dlg.FileName);
				} 
				catch ( System.Exception e ) 
				{ 
					MessageBox.Show(this, e.Message);
				}
			}

			return result;
		}

		private void OnBrowseSmall(object sender, EventArgs e)
		{
			string filename = LoadImageFromFile(m_smallPictureBox);
			if (filename != null)
			{
				// For example, "lamp.bmp" picked from any folder becomes "items\small\lamp.bmp".
				filename = Path.Combine("items\\small", filename);
				C4System.Instance.FileManager.SaveImage(m_smallPictureBox.Image, filename);
				C4System.Instance.ItemManager.ChangeItemSmallImage(m_systemItem, filename);
			}
		}

		private void OnBrowseLarge(object sender, EventArgs e)
		{
			string filename = LoadImageFromFile(m_largePictureBox);
			if (filename != null)
			{
				filename = Path.Combine("items\\large", filename);
				C4System.Instance.FileManager.SaveImage(m_largePictureBox.Image, filename);
				C4System.Instance.ItemManager.ChangeItemLargeImage(m_systemItem, filename);
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Renaming happens only on Return from the name box; typing alone changes nothing.
			if (sender == m_nameTextBox && e.KeyCode == Keys.Return)
			{
				C4System.Instance.ItemManager.RenameItem(m_systemItem, m_nameTextBox.Text);
			}
		}
	}
}
