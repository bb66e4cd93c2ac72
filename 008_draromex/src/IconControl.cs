/*
 * Shows one device driver as a white strip with its name, a status line built from the driver's
 * relay, contact and temperature fields, an icon, and Start/Stop buttons that send blink commands
 * for the LED number in the spinner. The constructor that takes a driver fills the labels and
 * subscribes to the driver's state, name and property events, which refresh the labels and
 * repaint. Property events may come from another thread, so the status handler re-posts itself
 * through BeginInvoke before touching controls. Dispose detaches the state and property handlers,
 * then releases the component container.
 */
using System;
using Quasario;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace draromex
{
	public class IconControl : System.Windows.Forms.UserControl
	{
		System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelManufacturer;
		private System.Windows.Forms.Label labelModel;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ImageList image16;
		private System.Windows.Forms.ImageList image32;
		/// <summary>
		/// Stays null when the parameterless constructor is used, and Dispose checks for that
		/// before unsubscribing.
		/// </summary>
		private readonly Driver m_driver;
		private System.Windows.Forms.NumericUpDown numericLED;
		private System.Windows.Forms.Button buttonStop;
		private System.Windows.Forms.Button buttonStart;
		private System.Windows.Forms.Label labelStatus;
		/// <summary>
		/// Base size unit: Paint's small-icon threshold, and twice it (32) is the collapsed width
		/// in Resize.
		/// </summary>
		int m_iHeight=16;
		/// <summary>
		/// Width step for Resize snapping and the width in Paint below which the control counts as
		/// icon-only.
		/// </summary>
		int m_iWidth=200;

		public IconControl()
		{
			m_driver=null;
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent must run first because the labels are created there, and the driver
		/// cannot be null because its Name is read at once.
		/// </summary>
		public IconControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;

			labelName.Text = m_driver.Name;
			m_driver.GetStatus();
			labelModel.Text = "Not Implemented";
			labelManufacturer.Text="Not Implemented";

			m_driver.StateChanged += new StateChangedEventHandler(OnStateChanged);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			m_driver.PropertyChanged += new EventHandlerProperty( OnStatusChanged );
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_driver != null)
				{
					// A new delegate for the same target and method compares equal to the one
					// added in the constructor, so this removes that subscription.
					m_driver.StateChanged -= new StateChangedEventHandler(OnStateChanged);
					m_driver.PropertyChanged -=  new EventHandlerProperty( OnStatusChanged );
				}

				if( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconControl));
            this.labelManufacturer = new System.Windows.Forms.Label();
            this.labelModel = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.image16 = new System.Windows.Forms.ImageList(this.components);
            this.image32 = new System.Windows.Forms.ImageList(this.components);
            this.numericLED = new System.Windows.Forms.NumericUpDown();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericLED)).BeginInit();
            this.SuspendLayout();
            // 
            // labelManufacturer
            // 
            this.labelManufacturer.Location = new System.Drawing.Point(288, 16);
            this.labelManufacturer.Name = "labelManufacturer";
            this.labelManufacturer.Size = new System.Drawing.Size(112, 16);
            this.labelManufacturer.TabIndex = 21;
            // 
            // labelModel
            // 
            this.labelModel.Location = new System.Drawing.Point(248, 0);
            this.labelModel.Name = "labelModel";
            this.labelModel.Size = new System.Drawing.Size(144, 16);
            this.labelModel.TabIndex = 20;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(72, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(120, 16);
            this.labelName.TabIndex = 19;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(208, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 16);
            this.label3.TabIndex = 18;
            this.label3.Text = "Manufacturer:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(208, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 17;
            this.label2.Text = "Model:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(32, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 16;
            this.label1.Text = "Name:";
            // 
            // image16
            // 
            this.image16.ImageSize = new System.Drawing.Size(16, 16);
            this.image16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image16.ImageStream")));
            this.image16.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // image32
            // 
            this.image32.ImageSize = new System.Drawing.Size(32, 32);
            this.image32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image32.ImageStream")));
            this.image32.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // numericLED
            // 
            this.numericLED.Location = new System.Drawing.Point(424, 8);
            this.numericLED.Name = "numericLED";
            this.numericLED.Size = new System.Drawing.Size(40, 20);
            this.numericLED.TabIndex = 22;
            this.numericLED.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // buttonStop
            // 
            this.buttonStop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonStop.Location = new System.Drawing.Point(520, 8);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(56, 16);
            this.buttonStop.TabIndex = 23;
            this.buttonStop.Text = "Stop";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonStart
            // 
            this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonStart.Location = new System.Drawing.Point(464, 8);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(56, 16);
            this.buttonStart.TabIndex = 24;
            this.buttonStart.Text = "Start";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(32, 16);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(168, 16);
            this.labelStatus.TabIndex = 25;
            // 
            // IconControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.numericLED);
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
            ((System.ComponentModel.ISupportInitialize)(this.numericLED)).EndInit();
            this.ResumeLayout(false);

		}

		private void IconControl_Resize(object sender, System.EventArgs e)
		{
			// Snaps the width to fixed steps: below 200 it becomes 32, 200–399 becomes 200,
			// 400–599 becomes 400, and 600 or more becomes 600. For example, 450 becomes 400. A tile
			// that docks the icon to fill sets the width back each time, so a filled icon keeps its width.
			if(this.Dock == System.Windows.Forms.DockStyle.Fill) {return;}
			if(this.Width <m_iWidth) {this.Width = this.m_iHeight*2;}
			else if(this.Width <m_iWidth*2) {this.Width = this.m_iWidth;}
			else if(this.Width <m_iWidth*3) {this.Width = this.m_iWidth*2;}
			else if(this.Width >=m_iWidth*3) {this.Width = this.m_iWidth*3;}

			this.Invalidate();
		}

		private void IconControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Below 32 pixels in either dimension the 16-pixel image is drawn at the top-left, and
			// larger sizes use the 32-pixel list.
			if(this.Height < this.m_iHeight*2 || this.Width < this.m_iHeight*2)
			{
				e.Graphics.DrawImage(this.image16.Images[0], 0, 0);
			}
			else if(this.Width < this.m_iWidth)
			{
				e.Graphics.DrawImage(this.image32.Images[0], 0, 0);
			}
			else
			{
				e.Graphics.DrawImage(this.image32.Images[0], 0, 0);
			}
		}

		private void IconControl_DoubleClick(object sender, System.EventArgs e)
		{

		}

		#region State changed notification handling
		private void OnStateChanged(Quasario.Common.Driver.DriverBase driver)
		{
			// redraw the component (using the new state)
			this.Invalidate();
		}
		#endregion

        private void buttonStart_Click(object sender, System.EventArgs e)
        {
            // Sends the spinner value as a string parameter, so a value of 3 becomes LED "3", and
            // passes the command's Data to the driver.
            DriverCommand command = new DriverCommand(0, "BLINK_ON", "Blink the LED", true);
            command.AddStaticParameter("LED", "STRING", this.numericLED.Value.ToString());
            m_driver.DataToDriver(command.Data);
        }

        private void buttonStop_Click(object sender, System.EventArgs e)
        {
            // Mirrors the Start command with BLINK_OFF for the LED number currently selected.
            DriverCommand command = new DriverCommand(0, "BLINK_OFF", "Stop blinking the LED", true);
            command.AddStaticParameter("LED", "STRING", this.numericLED.Value.ToString());
            m_driver.DataToDriver(command.Data);
        }


		#region Name changed notification handling
		private void OnNameChanged(string name)
		{
			labelName.Text = name;

			// redraw the component (using the new state)
			this.Invalidate();
		}
		#endregion

		#region State changed notification handling
		private void OnStatusChanged( Property prop, object val )
		{
			// BeginInvoke queues this same call with the same arguments on the control's thread
			// and returns without waiting for it.
			if ( this.InvokeRequired )
			{
				this.BeginInvoke( new EventHandlerProperty( OnStatusChanged ), new object[] { prop, val } );
				return;
			}

			switch( prop )
			{
				// Only the status property updates the display, and other properties are ignored.
				case Property.status: updateStatusFields(); break;
			}
		}

		private void updateStatusFields()
		{
            // The driver's flags pick one of three layouts, and each state shows x when true and o
            // when false. For a relay device this gives, for example, "R1:x R2:o C1:o Temp: "
            // followed by the first temperature.
            if (m_driver.m_isRelay)
            {
                labelStatus.Text = "R1:" +
                    (m_driver.m_RelayState[0] ? "x" : "o");
                labelStatus.Text += " R2:" +
                    (m_driver.m_RelayState[1] ? "x" : "o");
                labelStatus.Text += " C1:" +
                    (m_driver.m_ContactState[2] ? "x" : "o");
                labelStatus.Text += " Temp: " + m_driver.m_Temperature0;

            }
            else if (m_driver.m_isPir)
            {
                // Motion and light come from contact indices 0 and 1, with the first temperature
                // appended after a slash.
                labelStatus.Text = "MOT:" +
                    (m_driver.m_ContactState[0] ? "x" : "o");
                labelStatus.Text += " LIGHT:" +
                    (m_driver.m_ContactState[1] ? "x" : "o");
                labelStatus.Text += "/" + m_driver.m_Temperature0;
            }
            else
            {
                // The default layout shows contacts 0 to 2 and both temperatures, separated by a
                // slash.
                labelStatus.Text = "C1:" +
                    (m_driver.m_ContactState[0] ? "x" : "o");
                labelStatus.Text += " C2:" +
                    (m_driver.m_ContactState[1] ? "x" : "o");
                labelStatus.Text += " C3:" +
                    (m_driver.m_ContactState[2] ? "x" : "o");
                labelStatus.Text += " Temp: " + m_driver.m_Temperature0;
                labelStatus.Text += "/" + m_driver.m_Temperature1;
            }
            this.Invalidate();

		}



		#endregion
	}
}
