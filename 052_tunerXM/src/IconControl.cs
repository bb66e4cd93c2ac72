/*
 * A white strip control that shows a driver's name beside a power icon, with fixed text in place
 * of model and manufacturer. The constructor fills the name and subscribes to the driver's
 * PowerChanged and NameChanged events. Both handlers call Invalidate, and Paint then draws image 0
 * when the driver is on and image 1 when it is off. Load asks the driver for its properties and
 * sets PowerState from the reply, which raises PowerChanged back into this control.
 * Double-clicking opens a modal popup that hosts the driver's control view.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Common;



namespace tunerXM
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

		/// <summary>
		/// This supplies the name and power state; its events are hooked in the constructor and
		/// released in Dispose.
		/// </summary>
		readonly Driver m_driver;
		/// <summary>
		/// These are base units for the size thresholds in Paint and Resize, not the control's real
		/// size.
		/// </summary>
		private int m_iHeight = 16;
		private int m_iWidth = 200;
		
		public IconControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_driver = driver;
			
			labelName.Text = m_driver.Name;
			labelModel.Text = "Not Implemented";
			labelManufacturer.Text = "Not Implemented";

			m_driver.PowerChanged += new EventHandlerPowerChanged(OnPowerChanged);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// A new delegate with the same target and method compares equal, so this removes
				// the handler added in the constructor. Without it the driver would keep this
				// control alive and call into it after disposal.
				m_driver.PowerChanged -= new EventHandlerPowerChanged(OnPowerChanged);
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);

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
			this.labelName.Size = new System.Drawing.Size(120, 16);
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
			this.Load += new System.EventHandler(this.IconControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.IconControl_Paint);
			this.DoubleClick += new System.EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Snaps the width to fixed steps: below 200 it becomes 32, 200 to 399 becomes 200, 400 to
		/// 599 becomes 400, and 600 or more becomes 600. Setting Width here raises Resize again; a
		/// tile that docks the icon to fill sets the width back each time, so a filled icon keeps its width.
		/// </summary>
		private void IconControl_Resize(object sender, System.EventArgs e)
		{
			// When docked to fill, the parent sets the size, so snapping is skipped.
			if (Dock == DockStyle.Fill)
			{
				return;
			}
			if (Width < m_iWidth) // small
			{
				Width = m_iHeight*2;
			} 
			else if (Width < m_iWidth*2) // medium
			{
				Width = m_iWidth;
			} 
			else if (Width < m_iWidth*3) // medium-large
			{
				Width = m_iWidth*2;
			} 
			else if (Width >= m_iWidth*3) // large
			{
				Width = m_iWidth*3;
			}

			
			// This repaints so the icon chosen for the new width is drawn.
			Invalidate();
		
		}

		private void IconControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// If either side is under 32, the 16-pixel icons are used; a 600 by 16 strip, for
			// example, takes this branch.
			if (Height < (m_iHeight*2) || Width < (m_iHeight*2)) // 16 x 16
			{
				if (m_driver.PowerState)
					e.Graphics.DrawImage(image16.Images[0], 0, 0);
				else
					e.Graphics.DrawImage(image16.Images[1], 0, 0);

			} 
			else if (Width < m_iWidth) // 32 x 32
			{
				if (m_driver.PowerState)
					e.Graphics.DrawImage(image32.Images[0], 0, 0);
				else
					e.Graphics.DrawImage(image32.Images[1], 0, 0);
			} 
			else // (64 x 32)
			{
				if (m_driver.PowerState)
					e.Graphics.DrawImage(image32.Images[0], 0, 0);
				else
					e.Graphics.DrawImage(image32.Images[1], 0, 0);
			}

		}

		private void IconControl_DoubleClick(object sender, System.EventArgs e)
		{
			// Each popup gets a freshly created control from the driver, and ShowDialog blocks
			// until it is closed.
			FormPopup form = new FormPopup();
			form.AddControl(m_driver.ControlControl);
			form.Text = m_driver.Name;
			form.MaximizeBox = false;
			form.ShowDialog();
		}

		private void OnPowerChanged()
		{
			Invalidate();
		}

		private void OnNameChanged(string name)
		{
			// The label follows renames made on the driver after construction.
			labelName.Text = name;
			Invalidate();
		}

		void IconControl_Load(object sender, System.EventArgs e)
		{

			DriverCommand command = new DriverCommand(0, "GET_PROPERTIES", "");
			// An empty reply leaves PowerState unchanged.
			string sResponse = m_driver.DataToDriverEx(command.Data);
			if(!sResponse.Equals(""))
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(sResponse);
				// The "//" path finds powerstate at any depth. A text of "1" means on and anything
				// else means off.
				XmlNode powerstate = doc.SelectSingleNode("//powerstate");
				if(powerstate.InnerText == "1")
				{
					m_driver.PowerState = true;
				}
				else
					m_driver.PowerState = false;
			}
		}
	}
}
