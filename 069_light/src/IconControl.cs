/*
 * Shows one light driver either as a small bulb icon or as a wider strip with its name and a level
 * bar, and repaints when the driver reports a change. The Driver constructor builds the clip
 * paths, fills the labels from the driver and subscribes to its events. Handlers check
 * InvokeRequired and re-post themselves to the UI thread before touching controls. Resize snaps
 * the width, and Paint picks the icon size and clip region from the size, then splits the bulb
 * image into two bands at a height taken from the driver's last light level.
 */
using System.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace light
{
	/// <summary>
	/// Summary description for IconControl.
	/// </summary>
	public class IconControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label labelName;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Each list is read at index 0 for the upper band and index 1 for the lower band, so both
		/// lists need at least two images.
		/// </summary>
		private System.Windows.Forms.ImageList image32;
		private System.Windows.Forms.ImageList image16;

		private readonly Driver m_driver ;
		private System.Windows.Forms.ProgressBar progressLight;

		// the area of the light
		int smallBulb = 12, largeBulb = 25; //in diameter of the bulb of the light.
		

		/// <summary>
		/// m_iHeight doubled (32) is the large icon side and the small/large threshold; m_iWidth
		/// (200) is the width step used by Resize and Paint.
		/// </summary>
		private int m_iHeight = 16, m_iWidth=200;
		//our regions
		// our region paths
		GraphicsPath m_light32 = new GraphicsPath ();
 		GraphicsPath m_light16 = new GraphicsPath ();
		/// <summary>
		/// Outline for the 32-pixel icon region, paired one to one with ppt32; both arrays hold 20
		/// entries and must stay the same length for the GraphicsPath constructor.
		/// </summary>
		Point[] pt32 = 
		{
			new Point(11, 0), 
			new Point(10, 0), 
			new Point(9, 1), 
			new Point(8, 1), 
			new Point(7, 3), 
			new Point(6, 4), 
			new Point(5, 5), 
			new Point(5, 16), 
			new Point(10, 21), 
			new Point(10, 25), 
			new Point(12, 27), 
			new Point(12, 30), 
			new Point(13, 31), 
			new Point(14, 32), 
			new Point(22, 32), 
			new Point(25, 29), 
			new Point(25, 18), 
			new Point(28, 15), 
			new Point(28, 7),
			new Point(20, 0)
		};
		byte[] ppt32 = 
		{
			0,
			1, 1, 1, 1, 1,
			1, 1, 1, 1, 1,
			1, 1, 1, 1, 1,
			1, 1, 1, 1
		};
		// our 16x16 icon
		Point[] pt16 = 
		{
			new Point(4, 0),
			new Point(1, 2),
			new Point(1, 8),
			new Point(4, 11),
			new Point(4, 13),
			new Point(7, 16),
			new Point(10, 16),
			new Point(13, 13),
			new Point(13, 9),
			new Point(14, 8),
			new Point(14, 2),
			new Point(11, 0)
		};
		/// <summary>
		/// Point types for pt16; both arrays hold 12 entries.
		/// </summary>
		byte[] ppt16 = {0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};

        #region CONSTRUCTORS

		public IconControl()
		{
			// Without a driver the clip paths stay empty and no events are attached.
			m_driver = null;
			InitializeComponent();
		}

		public IconControl(Driver driver)
		{
			m_driver = driver;
			
			// Must run before labelName and progressLight are set below.
			InitializeComponent();
		
			m_driver.GetConnectedState();

			m_light32 = new GraphicsPath(pt32, ppt32);
			m_light16 = new GraphicsPath(pt16, ppt16);

			labelName.Text = m_driver.Name;
			progressLight.Value = m_driver.LastLightLevel;
			
			m_driver.OnEvent += new EventHandlerEvent (OnEvent);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);

			// Called only after both handlers are attached.
			m_driver.GetLightLevel();
		}
		#endregion
		
		#region Unmanaged resources 

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (m_driver != null)
				{
					// A new delegate with the same target and method compares equal, so this
					// removes the handler added in the constructor.
					m_driver.OnEvent -= new EventHandlerEvent (OnEvent);
					m_driver.NameChanged -= new NameChangedEventHandler (OnNameChanged);
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Control about


		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconControl));
			this.label1 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.image32 = new System.Windows.Forms.ImageList(this.components);
			this.image16 = new System.Windows.Forms.ImageList(this.components);
			this.progressLight = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();

			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 0); this.label1.Name = "label1"; this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 1; this.label1.Text = "Name:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(32, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 16);
			this.label8.TabIndex = 10;
			this.label8.Text = "Level:";
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(72, 0);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(120, 16);
			this.labelName.TabIndex = 12;
			// 
			// image32
			// 
			this.image32.ImageSize = new System.Drawing.Size(32, 32);
			this.image32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image32.ImageStream")));
			this.image32.TransparentColor = System.Drawing.Color.White;
			// 
			// image16
			// 
			this.image16.ImageSize = new System.Drawing.Size(16, 16);
			this.image16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image16.ImageStream")));
			this.image16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// progressLight
			// 
			this.progressLight.Location = new System.Drawing.Point(72, 16);
			this.progressLight.Name = "progressLight";
			this.progressLight.Size = new System.Drawing.Size(100, 16);
			this.progressLight.TabIndex = 17;
			// 
			// IconControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.progressLight);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label1);
			this.Name = "IconControl";
			this.Size = new System.Drawing.Size(600, 32);
			this.Resize += new System.EventHandler(this.IconControl_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.IconControl_Paint);
			this.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);

		}
		#endregion

		#region GUI events
		/// <summary>
		/// Snaps the width to 32, 200, 400 or 600. Setting Width raises Resize again; a tile that
		/// docks the icon to fill sets the width back each time, so a filled icon keeps its width.
		/// </summary>
		private void IconControl_Resize(object sender, System.EventArgs e)
		{
			if(this.Dock == DockStyle.Fill)
				return;
			// Example: width 350 is not below 200 but is below 400, so it becomes 200; width 150
			// becomes 32, the large icon size.
			if(this.Width<m_iWidth)
				this.Width=m_iHeight*2;
			else if(this.Width < m_iWidth*2)
				this.Width=m_iWidth;
			else if(this.Width < m_iWidth*3)
				this.Width =m_iWidth*2;
			else if(this.Width >= m_iWidth*3)
				this.Width= m_iWidth*3;
		}
		private void IconControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Below 32 in either direction the small bulb is used; the Region is replaced on every
			// paint so clipping follows the current size.
			if ( this.Height < m_iHeight*2 || this.Width < m_iHeight*2 )
			{
				this.Region = new Region ( m_light16 );

				Rectangle dimmedSmall = GetDimmedRectangle (true, true);
				Rectangle invertDimmedSmall = GetDimmedRectangle (true, false);
				e.Graphics.DrawImage(image16.Images[0], invertDimmedSmall, invertDimmedSmall, GraphicsUnit.Pixel);
				e.Graphics.DrawImage(image16.Images[1], dimmedSmall, dimmedSmall, GraphicsUnit.Pixel);
			}
			else if(this.Width < m_iWidth)
			{
				this.Region = new Region ( m_light32 );

				Rectangle dimmedSmall = GetDimmedRectangle (false, true);
				Rectangle invertDimmedSmall = GetDimmedRectangle (false, false);
				e.Graphics.DrawImage(image32.Images[0], invertDimmedSmall, invertDimmedSmall, GraphicsUnit.Pixel);
				e.Graphics.DrawImage(image32.Images[1], dimmedSmall, dimmedSmall, GraphicsUnit.Pixel);
			}
			else
			{
				// At strip widths the control is not clipped.
				this.Region = null;

				Rectangle dimmedSmall = GetDimmedRectangle (false, true);
				Rectangle invertDimmedSmall = GetDimmedRectangle (false, false);
			
				e.Graphics.DrawImage(image32.Images[0], invertDimmedSmall, invertDimmedSmall, GraphicsUnit.Pixel);
				e.Graphics.DrawImage(image32.Images[1], dimmedSmall, dimmedSmall, GraphicsUnit.Pixel);
			}
		}
		private Rectangle GetDimmedRectangle(bool small, bool full)
		{
			int dimmedBulbArea=0,area=0,topOfBulb=0,sideOfBulb=0;
			
			if (small)
			{
				area=smallBulb;
				sideOfBulb = m_iHeight;
			}
			else
			{
				area = largeBulb;
				sideOfBulb = m_iHeight*2;
			}

			// Example: large bulb at level 40 gives 25 × 0.4 = 10, so topOfBulb is 15; the full
			// band is (0,15,32,17) and the other is (0,0,32,15). Convert.ToInt32 rounds halves to
			// even, so 7.5 becomes 8.
			if (m_driver.LastLightLevel !=0)
			{
				float point = m_driver.LastLightLevel;
				float decimalForm = point/100;
				float dimmed = area*decimalForm;
				dimmedBulbArea = Convert.ToInt32(dimmed);
			}
			else
				dimmedBulbArea = 0;

			topOfBulb = area - dimmedBulbArea;
			// The two bands meet at topOfBulb and together cover the whole square, so Paint draws
			// each image only inside its own band.
			if (full)
				return new Rectangle (0, topOfBulb, sideOfBulb, sideOfBulb - topOfBulb);
			return new Rectangle (0, 0, sideOfBulb, topOfBulb );
		}
		private void IconControl_DoubleClick(object sender, System.EventArgs e)
		{
			FormPopup f = new FormPopup();
		
			f.AddControl(m_driver.ControlControl);
			f.Text = m_driver.Name;
			f.MaximizeBox=false;
			// Blocks until the popup closes.
			f.ShowDialog();
		}
		#endregion
		#region Event Handling

		private void OnEvent (Event e, int val) 
		{
			if (this.InvokeRequired) 
			{
				EventHandlerEvent theEventHandler = new EventHandlerEvent (OnEvent);
				object[] paramList = {e, val};
				// BeginInvoke queues the call on the UI thread without waiting; the re-entered
				// call then takes the branch below.
				this.BeginInvoke (theEventHandler, paramList);
				return;
			}
			if ((int) Event.LEVEL_CHANGED == (int) e)
			{
				// ProgressBar throws if val lies outside its range, 0 to 100 by default.
				progressLight.Value = val;
				// Paint reads LastLightLevel from the driver, not val, when redrawing the bulb.
				this.Invalidate();
			}
		}// OnEvent 
		private void OnNameChanged (string name) 
		{
			if (this.InvokeRequired) 
			{
				NameChangedEventHandler theEventHandler 
					= new NameChangedEventHandler (OnNameChanged);
				object[] paramList = {name};
				this.BeginInvoke (theEventHandler, paramList);
				return;
			}
			labelName.Text = name;
			this.Invalidate();

		}// OnNameChanged
		#endregion
		#endregion
	}
}
