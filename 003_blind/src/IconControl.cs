/*
 * Draws a driver's up or down state as a 16- or 32-pixel picture next to its name, and opens the
 * driver's full control in a modal popup on double click. The constructor fills the labels and
 * subscribes to the driver's PositionChanged and NameChanged events. Both handlers only update
 * text or call Invalidate, so the picture is redrawn when Paint reads IsUp. Resize snaps the width
 * to fixed steps, and Paint chooses the image size from the resulting width and height. Dispose
 * removes both subscriptions, so the driver no longer holds a reference to this control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario;
using Quasario.Common.Driver;


namespace blind
{
	/// <summary>
	/// Summary description for IconControl.
	/// </summary>
	public class IconControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelModel;
		private System.Windows.Forms.Label labelManufacturer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList image32;
		private System.Windows.Forms.ImageList image16;
		private readonly Driver m_driver;
		/// <summary>
		/// Side of the small icon; doubled to 32, it is the threshold between the 16- and 32-pixel
		/// images and the narrowest snapped width.
		/// </summary>
		private int m_iHeight = 16;
		/// <summary>
		/// Width step that Resize uses to snap to 200, 400 or 600, and that Paint uses as its
		/// narrow-layout limit.
		/// </summary>
		private int m_iWidth = 200;

		public IconControl( Driver driver )
		{
			InitializeComponent();

			m_driver = driver;

			labelName.Text = m_driver.Name;
			labelModel.Text = "Not Implemented";
			labelManufacturer.Text = "Not Implemented";

			m_driver.PositionChanged += new EventHandlerPositionChanged( OnPositionChanged );
			m_driver.NameChanged += new NameChangedEventHandler( OnNameChanged );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// A new delegate for the same method and target compares equal, so this removes
				// the handler added in the constructor.
				m_driver.PositionChanged -= new EventHandlerPositionChanged( OnPositionChanged );
				m_driver.NameChanged -= new NameChangedEventHandler( OnNameChanged );

				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconControl));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.labelModel = new System.Windows.Forms.Label();
			this.labelManufacturer = new System.Windows.Forms.Label();
			this.image32 = new System.Windows.Forms.ImageList(this.components);
			this.image16 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(208, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Model:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(400, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Manufacturer:";
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(72, 0);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(120, 24);
			this.labelName.TabIndex = 12;
			// 
			// labelModel
			// 
			this.labelModel.Location = new System.Drawing.Point(248, 0);
			this.labelModel.Name = "labelModel";
			this.labelModel.Size = new System.Drawing.Size(144, 16);
			this.labelModel.TabIndex = 14;
			// 
			// labelManufacturer
			// 
			this.labelManufacturer.Location = new System.Drawing.Point(480, 0);
			this.labelManufacturer.Name = "labelManufacturer";
			this.labelManufacturer.Size = new System.Drawing.Size(112, 16);
			this.labelManufacturer.TabIndex = 15;
			// 
			// image32
			// 
			this.image32.ImageSize = new System.Drawing.Size(32, 32);
			this.image32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image32.ImageStream")));
			this.image32.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// image16
			// 
			this.image16.ImageSize = new System.Drawing.Size(16, 16);
			this.image16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image16.ImageStream")));
			this.image16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// IconControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelManufacturer);
			this.Controls.Add(this.labelModel);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "IconControl";
			this.Size = new System.Drawing.Size(600, 32);
			this.Resize += new System.EventHandler(this.IconControl_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.IconControl_Paint);
			this.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);

		}
		#endregion

		public void OnPositionChanged()
		{
			Invalidate();
		}

		private void IconControl_Resize( object sender, System.EventArgs e )
		{
			// Snaps the width to one of four steps, using m_iWidth of 200: 32, 200, 400 or 600.
			// For example, 450 becomes 400. Setting Width here raises Resize again; a tile that docks
			// the icon to fill sets the width back each time, so a filled icon keeps its width.
			if( Dock == DockStyle.Fill )
			{
				return;
			}
			if( Width < m_iWidth )
			{
				Width = m_iHeight * 2;
			}
			else if( Width < m_iWidth * 2 )
			{
				Width = m_iWidth;
			}
			else if( Width < m_iWidth * 3 )
			{
				Width = m_iWidth * 2;
			}
			else if( Width >= m_iWidth * 3 )
			{
				Width = m_iWidth * 3;
			}			
			Invalidate();
		}

		private void IconControl_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
		{
			// A control under 32 pixels in either direction uses the 16-pixel list, and any other
			// size uses the 32-pixel list. Index 0 is drawn when IsUp and index 1 otherwise, so
			// each list needs at least two images.
			if( Height < m_iHeight * 2 || Width < m_iHeight * 2 )
			{
				//16x16 size
				if( m_driver.IsUp )
				{						
					e.Graphics.DrawImage( image16.Images[0], 0, 0 );
				}
				else
				{
					e.Graphics.DrawImage( image16.Images[1], 0, 0 );
				}
			}
			else if( Width < m_iWidth)
			{
				if( m_driver.IsUp )
				{
					e.Graphics.DrawImage( image32.Images[0], 0, 0 );
				}
				else
				{
					e.Graphics.DrawImage( image32.Images[1], 0, 0 );
				}
			}
			else
			{
				if( m_driver.IsUp )
				{
					e.Graphics.DrawImage( image32.Images[0], 0, 0 );
				}
				else
				{
					e.Graphics.DrawImage( image32.Images[1], 0, 0 );
				}
			}

		}

		private void IconControl_DoubleClick( object sender, System.EventArgs e )
		{
			FormPopup f = new FormPopup();
			f.AddControl( m_driver.ControlControl );
			f.Text = m_driver.Name;
			f.MaximizeBox = false;
			f.ShowDialog();
		}

		private void OnNameChanged( string name )
		{
			labelName.Text = name;
			Invalidate();
		}
	}
}
