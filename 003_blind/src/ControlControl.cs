/*
 * Shows four image buttons that send up, down, toggle and stop commands to the driver it is given.
 * Each click looks up an entry in the driver's Commands table by its Command enum value and passes
 * that entry's Data to DataToDriver. When the control loads, it asks the driver to query its stop
 * status and disables the stop button if CanStop is then false. Dispose releases only the
 * designer's components, not the driver.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario;
using Quasario.Common.Driver;

namespace blind
{
	public class ControlControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageDimmer;
		private readonly Driver m_driver;

		#region Private Instance Variables
		private C4Button buttonStop;
		private C4Button buttonToggle;
		private C4Button buttonDown;
		private System.Windows.Forms.Label labelUp;
		private System.Windows.Forms.Label labelDown;
		private System.Windows.Forms.Label labelToggle;
		private System.Windows.Forms.Label labelStop;
		private System.Windows.Forms.Label labelBlinds;
		private C4Button buttonUp;
		#endregion


		public ControlControl( Driver driver )
		{
			InitializeComponent();

			m_driver = driver;
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlControl));
			this.imageDimmer = new System.Windows.Forms.ImageList(this.components);
			this.buttonStop = new Quasario.Common.Driver.C4Button();
			this.buttonToggle = new Quasario.Common.Driver.C4Button();
			this.buttonDown = new Quasario.Common.Driver.C4Button();
			this.buttonUp = new Quasario.Common.Driver.C4Button();
			this.labelUp = new System.Windows.Forms.Label();
			this.labelDown = new System.Windows.Forms.Label();
			this.labelToggle = new System.Windows.Forms.Label();
			this.labelStop = new System.Windows.Forms.Label();
			this.labelBlinds = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// imageDimmer
			// 
			this.imageDimmer.ImageSize = new System.Drawing.Size(160, 216);
			this.imageDimmer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageDimmer.ImageStream")));
			this.imageDimmer.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// buttonStop
			// 
			this.buttonStop.BackColor = System.Drawing.Color.Transparent;
			this.buttonStop.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonStop.Depress = ((System.Drawing.Image)(resources.GetObject("buttonStop.Depress")));
			this.buttonStop.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonStop.Disabled")));
			this.buttonStop.Hover = ((System.Drawing.Image)(resources.GetObject("buttonStop.Hover")));
			this.buttonStop.Location = new System.Drawing.Point(275, 40);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Normal = ((System.Drawing.Image)(resources.GetObject("buttonStop.Normal")));
			this.buttonStop.Selected = ((System.Drawing.Image)(resources.GetObject("buttonStop.Selected")));
			this.buttonStop.Size = new System.Drawing.Size(48, 48);
			this.buttonStop.State = Quasario.Common.Driver.C4ButtonState.NORMAL;
			this.buttonStop.Style = Quasario.Common.Driver.C4Style.IMAGE_ONLY;
			this.buttonStop.TabIndex = 21;
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			// 
			// buttonToggle
			// 
			this.buttonToggle.BackColor = System.Drawing.Color.Transparent;
			this.buttonToggle.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonToggle.Depress = ((System.Drawing.Image)(resources.GetObject("buttonToggle.Depress")));
			this.buttonToggle.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonToggle.Disabled")));
			this.buttonToggle.Hover = ((System.Drawing.Image)(resources.GetObject("buttonToggle.Hover")));
			this.buttonToggle.Location = new System.Drawing.Point(197, 40);
			this.buttonToggle.Name = "buttonToggle";
			this.buttonToggle.Normal = ((System.Drawing.Image)(resources.GetObject("buttonToggle.Normal")));
			this.buttonToggle.Selected = ((System.Drawing.Image)(resources.GetObject("buttonToggle.Selected")));
			this.buttonToggle.Size = new System.Drawing.Size(48, 48);
			this.buttonToggle.State = Quasario.Common.Driver.C4ButtonState.NORMAL;
			this.buttonToggle.Style = Quasario.Common.Driver.C4Style.IMAGE_ONLY;
			this.buttonToggle.TabIndex = 20;
			this.buttonToggle.Click += new System.EventHandler(this.buttonToggle_Click);
			// 
			// buttonDown
			// 
			this.buttonDown.BackColor = System.Drawing.Color.Transparent;
			this.buttonDown.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonDown.Depress = ((System.Drawing.Image)(resources.GetObject("buttonDown.Depress")));
			this.buttonDown.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonDown.Disabled")));
			this.buttonDown.Hover = ((System.Drawing.Image)(resources.GetObject("buttonDown.Hover")));
			this.buttonDown.Location = new System.Drawing.Point(112, 40);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Normal = ((System.Drawing.Image)(resources.GetObject("buttonDown.Normal")));
			this.buttonDown.Selected = ((System.Drawing.Image)(resources.GetObject("buttonDown.Selected")));
			this.buttonDown.Size = new System.Drawing.Size(48, 48);
			this.buttonDown.State = Quasario.Common.Driver.C4ButtonState.NORMAL;
			this.buttonDown.Style = Quasario.Common.Driver.C4Style.IMAGE_ONLY;
			this.buttonDown.TabIndex = 19;
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// buttonUp
			// 
			this.buttonUp.BackColor = System.Drawing.Color.Transparent;
			this.buttonUp.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonUp.Depress = ((System.Drawing.Image)(resources.GetObject("buttonUp.Depress")));
			this.buttonUp.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonUp.Disabled")));
			this.buttonUp.Hover = ((System.Drawing.Image)(resources.GetObject("buttonUp.Hover")));
			this.buttonUp.Location = new System.Drawing.Point(32, 40);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Normal = ((System.Drawing.Image)(resources.GetObject("buttonUp.Normal")));
			this.buttonUp.Selected = ((System.Drawing.Image)(resources.GetObject("buttonUp.Selected")));
			this.buttonUp.Size = new System.Drawing.Size(48, 48);
			this.buttonUp.State = Quasario.Common.Driver.C4ButtonState.NORMAL;
			this.buttonUp.Style = Quasario.Common.Driver.C4Style.IMAGE_ONLY;
			this.buttonUp.TabIndex = 18;
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// labelUp
			// 
			this.labelUp.BackColor = System.Drawing.Color.Transparent;
			this.labelUp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelUp.Location = new System.Drawing.Point(43, 88);
			this.labelUp.Name = "labelUp";
			this.labelUp.Size = new System.Drawing.Size(32, 24);
			this.labelUp.TabIndex = 22;
			this.labelUp.Text = "Up";
			// 
			// labelDown
			// 
			this.labelDown.BackColor = System.Drawing.Color.Transparent;
			this.labelDown.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDown.Location = new System.Drawing.Point(114, 88);
			this.labelDown.Name = "labelDown";
			this.labelDown.Size = new System.Drawing.Size(48, 24);
			this.labelDown.TabIndex = 23;
			this.labelDown.Text = "Down";
			// 
			// labelToggle
			// 
			this.labelToggle.BackColor = System.Drawing.Color.Transparent;
			this.labelToggle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelToggle.Location = new System.Drawing.Point(196, 88);
			this.labelToggle.Name = "labelToggle";
			this.labelToggle.Size = new System.Drawing.Size(56, 24);
			this.labelToggle.TabIndex = 24;
			this.labelToggle.Text = "Toggle";
			// 
			// labelStop
			// 
			this.labelStop.BackColor = System.Drawing.Color.Transparent;
			this.labelStop.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelStop.Location = new System.Drawing.Point(281, 88);
			this.labelStop.Name = "labelStop";
			this.labelStop.Size = new System.Drawing.Size(40, 24);
			this.labelStop.TabIndex = 25;
			this.labelStop.Text = "Stop";
			// 
			// labelBlinds
			// 
			this.labelBlinds.BackColor = System.Drawing.Color.Transparent;
			this.labelBlinds.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelBlinds.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.labelBlinds.Location = new System.Drawing.Point(153, 0);
			this.labelBlinds.Name = "labelBlinds";
			this.labelBlinds.Size = new System.Drawing.Size(56, 24);
			this.labelBlinds.TabIndex = 26;
			this.labelBlinds.Text = "Blinds";
			this.labelBlinds.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ControlControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.labelBlinds);
			this.Controls.Add(this.labelStop);
			this.Controls.Add(this.labelToggle);
			this.Controls.Add(this.labelDown);
			this.Controls.Add(this.labelUp);
			this.Controls.Add(this.buttonStop);
			this.Controls.Add(this.buttonToggle);
			this.Controls.Add(this.buttonDown);
			this.Controls.Add(this.buttonUp);
			this.Name = "ControlControl";
			this.Size = new System.Drawing.Size(357, 128);
			this.Load += new System.EventHandler(this.ControlControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ControlControl_Load(object sender, System.EventArgs e)
		{
			// CanStop is read only after this query call, so the stop button's enabled state
			// follows the status as it stands after the query.
			m_driver.QueryStopStatus();
			if( !m_driver.CanStop )
			{
				buttonStop.Enabled = false;
			}
		}

		#region Private Event Handlers
		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			// Command.UP is 0, so this reads Commands[0]; the driver's Commands list must be in
			// the same order as the Command enum.
			m_driver.DataToDriver( m_driver.Commands[(int)Command.UP].Data );
		}

		private void buttonDown_Click(object sender, System.EventArgs e)
		{
			m_driver.DataToDriver( m_driver.Commands[(int)Command.DOWN].Data );
		}


		private void buttonToggle_Click(object sender, System.EventArgs e)
		{
			m_driver.DataToDriver( m_driver.Commands[(int)Command.TOGGLE].Data );
		}
		private void buttonStop_Click(object sender, System.EventArgs e)
		{
			m_driver.DataToDriver( m_driver.Commands[(int)Command.STOP].Data );
		}
		#endregion
	}
}
