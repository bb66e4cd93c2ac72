/*
 * Lets the user choose which blind event to react to: starting up, starting down or stopping. Each
 * radio click takes the driver event at index 1, 2 or 3 and raises EventItemChanged with its ID
 * and description; index 0 is not used here. Clicking an icon or caption selects the matching
 * radio button. On load, Stops is enabled only if the driver reports that the blind can stop.
 */
namespace blind
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	
	using Quasario.Common;
	using Quasario.Common.Driver;
	using Quasario.Designer;
	using Quasario.Designer.Interfaces;

	public class EventsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.IEventControl
	{
		// Required designer variable.
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblStops;
		private System.Windows.Forms.Label lblStartDown;
		private System.Windows.Forms.Label lblStartUp;
		private System.Windows.Forms.PictureBox pictureStop;
		private System.Windows.Forms.PictureBox pictureDown;
		private System.Windows.Forms.PictureBox pictureUp;
		private System.Windows.Forms.RadioButton radioStartDown;
		private System.Windows.Forms.RadioButton radioStartUp;
		private System.Windows.Forms.RadioButton radioStops;

		private readonly Driver m_driver;
		
		/// <summary>
		/// Raised with the event's ID and RawDescription; unlike the code item controls, no data is
		/// passed.
		/// </summary>
		public event EventItemChangedEventHandler EventItemChanged;

		public EventsControl(Driver driver)
		{
			InitializeComponent();

			m_driver=driver;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EventsControl));
			this.lblStops = new System.Windows.Forms.Label();
			this.lblStartDown = new System.Windows.Forms.Label();
			this.lblStartUp = new System.Windows.Forms.Label();
			this.pictureStop = new System.Windows.Forms.PictureBox();
			this.pictureDown = new System.Windows.Forms.PictureBox();
			this.pictureUp = new System.Windows.Forms.PictureBox();
			this.radioStops = new System.Windows.Forms.RadioButton();
			this.radioStartDown = new System.Windows.Forms.RadioButton();
			this.radioStartUp = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// lblStops
			// 
			this.lblStops.Location = new System.Drawing.Point(64, 78);
			this.lblStops.Name = "lblStops";
			this.lblStops.Size = new System.Drawing.Size(40, 16);
			this.lblStops.TabIndex = 114;
			this.lblStops.Text = "Stops";
			this.lblStops.Click += new System.EventHandler(this.lblStops_Click);
			// 
			// lblStartDown
			// 
			this.lblStartDown.Location = new System.Drawing.Point(64, 47);
			this.lblStartDown.Name = "lblStartDown";
			this.lblStartDown.Size = new System.Drawing.Size(104, 16);
			this.lblStartDown.TabIndex = 113;
			this.lblStartDown.Text = "Starts going Down";
			this.lblStartDown.Click += new System.EventHandler(this.lblStartDown_Click);
			// 
			// lblStartUp
			// 
			this.lblStartUp.Location = new System.Drawing.Point(64, 14);
			this.lblStartUp.Name = "lblStartUp";
			this.lblStartUp.Size = new System.Drawing.Size(88, 16);
			this.lblStartUp.TabIndex = 112;
			this.lblStartUp.Text = "Starts going Up";
			this.lblStartUp.Click += new System.EventHandler(this.lblStartUp_Click);
			// 
			// pictureStop
			// 
			this.pictureStop.Image = ((System.Drawing.Image)(resources.GetObject("pictureStop.Image")));
			this.pictureStop.Location = new System.Drawing.Point(41, 75);
			this.pictureStop.Name = "pictureStop";
			this.pictureStop.Size = new System.Drawing.Size(16, 16);
			this.pictureStop.TabIndex = 111;
			this.pictureStop.TabStop = false;
			this.pictureStop.Click += new System.EventHandler(this.pictureStop_Click);
			// 
			// pictureDown
			// 
			this.pictureDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureDown.Image")));
			this.pictureDown.Location = new System.Drawing.Point(41, 43);
			this.pictureDown.Name = "pictureDown";
			this.pictureDown.Size = new System.Drawing.Size(16, 16);
			this.pictureDown.TabIndex = 110;
			this.pictureDown.TabStop = false;
			this.pictureDown.Click += new System.EventHandler(this.pictureDown_Click);
			// 
			// pictureUp
			// 
			this.pictureUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureUp.Image")));
			this.pictureUp.Location = new System.Drawing.Point(41, 11);
			this.pictureUp.Name = "pictureUp";
			this.pictureUp.Size = new System.Drawing.Size(16, 16);
			this.pictureUp.TabIndex = 109;
			this.pictureUp.TabStop = false;
			this.pictureUp.Click += new System.EventHandler(this.pictureUp_Click);
			// 
			// radioStops
			// 
			this.radioStops.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioStops.Location = new System.Drawing.Point(16, 72);
			this.radioStops.Name = "radioStops";
			this.radioStops.Size = new System.Drawing.Size(16, 24);
			this.radioStops.TabIndex = 108;
			this.radioStops.Click += new System.EventHandler(this.radioStops_Click);
			// 
			// radioStartDown
			// 
			this.radioStartDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioStartDown.Location = new System.Drawing.Point(16, 40);
			this.radioStartDown.Name = "radioStartDown";
			this.radioStartDown.Size = new System.Drawing.Size(16, 24);
			this.radioStartDown.TabIndex = 107;
			this.radioStartDown.Click += new System.EventHandler(this.radioStartDown_Click);
			// 
			// radioStartUp
			// 
			this.radioStartUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioStartUp.Location = new System.Drawing.Point(16, 8);
			this.radioStartUp.Name = "radioStartUp";
			this.radioStartUp.Size = new System.Drawing.Size(16, 24);
			this.radioStartUp.TabIndex = 106;
			this.radioStartUp.Click += new System.EventHandler(this.radioStartUp_Click);
			// 
			// EventsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.lblStops,
			this.lblStartDown,
			this.lblStartUp,
			this.pictureStop,
			this.pictureDown,
			this.pictureUp,
			this.radioStops,
			this.radioStartDown,
			this.radioStartUp});
			this.Name = "EventsControl";
			this.Size = new System.Drawing.Size(184, 120);
			this.Load += new System.EventHandler(this.EventsControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Calls this.EventItemChanged (should it have subscribers)
		/// </summary>
		private void Send(DriverEvent Event)
		{
			// Skipped when no handler is attached, since the event field is then null.
			if (this.EventItemChanged!=null)
				EventItemChanged(Event.ID, Event.RawDescription);
		}

		/// <summary>
		/// Queries the driver about the blind's stop status
		/// </summary>
		private void EventsControl_Load(object sender, System.EventArgs e)
		{
			// Follows the same order as the commands control: query first, then read CanStop to
			// enable or disable the Stops choice.
			m_driver.QueryStopStatus();
			radioStops.Enabled=m_driver.CanStop;
		}

		#region Event Handlers

		/// <summary>
		/// Events are indexed from 1 here: 1 is "Starts going Up", 2 "Starts going Down" and 3
		/// "Stops".
		/// </summary>
		private void radioStartUp_Click(object sender, System.EventArgs e)
		{
			Send(m_driver.Events[1]);
		}

		private void radioStartDown_Click(object sender, System.EventArgs e)
		{
			Send(m_driver.Events[2]);
		}

		private void radioStops_Click(object sender, System.EventArgs e)
		{
			Send(m_driver.Events[3]);
		}

		private void pictureUp_Click(object sender, System.EventArgs e)
		{
			radioStartUp.Select();
		}

		private void lblStartUp_Click(object sender, System.EventArgs e)
		{
			radioStartUp.Select();
		}

		private void pictureDown_Click(object sender, System.EventArgs e)
		{
			radioStartDown.Select();
		}

		private void lblStartDown_Click(object sender, System.EventArgs e)
		{
			radioStartDown.Select();
		}

		private void pictureStop_Click(object sender, System.EventArgs e)
		{
			// This check keeps a disabled Stops choice from being selected through its icon or
			// caption.
			if (radioStops.Enabled)
				radioStops.Select();
		}

		private void lblStops_Click(object sender, System.EventArgs e)
		{
			if (radioStops.Enabled)
				radioStops.Select();
		}

		#endregion
	}
}
