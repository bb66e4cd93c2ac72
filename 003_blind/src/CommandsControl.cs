/*
 * Lets the user pick one blind action (Up, Down, Stop or Toggle) as a radio button. Each radio
 * click takes the driver command at a fixed index and raises CodeItemChanged as an Action item
 * with the command's description and data. Clicking an icon or caption selects its radio button.
 * On load, Stop is enabled only when the driver reports that the blind can stop.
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

	public class CommandsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.ICodeItemControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblBlind;
		private System.Windows.Forms.RadioButton radioDown;
		private System.Windows.Forms.Label lblDown;
		private System.Windows.Forms.PictureBox pictureDown;
		private System.Windows.Forms.RadioButton radioUp;
		private System.Windows.Forms.Label lblUp;
		private System.Windows.Forms.PictureBox pictureUp;
		private System.Windows.Forms.RadioButton radioStop;
		private System.Windows.Forms.Label lblStop;
		private System.Windows.Forms.PictureBox pictureStop;
		private System.Windows.Forms.RadioButton radioToggle;
		private System.Windows.Forms.Label lblToggle;
		private System.Windows.Forms.PictureBox pictureToggle;
		/// <summary>
		/// Supplies the command list and the stop support; it is set once in the constructor and
		/// kept for the control's lifetime.
		/// </summary>
		private readonly Driver m_driver;

		/// <summary>
		/// Raised with CodeItemType.Action, the command's RawDescription and its Data each time a
		/// radio button is clicked.
		/// </summary>
		public event CodeItemChangedEventHandler CodeItemChanged;

		public CommandsControl(Driver driver)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CommandsControl));
			this.lblBlind = new System.Windows.Forms.Label();
			this.radioDown = new System.Windows.Forms.RadioButton();
			this.lblDown = new System.Windows.Forms.Label();
			this.pictureDown = new System.Windows.Forms.PictureBox();
			this.radioUp = new System.Windows.Forms.RadioButton();
			this.lblUp = new System.Windows.Forms.Label();
			this.pictureUp = new System.Windows.Forms.PictureBox();
			this.radioStop = new System.Windows.Forms.RadioButton();
			this.lblStop = new System.Windows.Forms.Label();
			this.pictureStop = new System.Windows.Forms.PictureBox();
			this.radioToggle = new System.Windows.Forms.RadioButton();
			this.lblToggle = new System.Windows.Forms.Label();
			this.pictureToggle = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// lblBlind
			// 
			this.lblBlind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBlind.Location = new System.Drawing.Point(24, 8);
			this.lblBlind.Name = "lblBlind";
			this.lblBlind.Size = new System.Drawing.Size(40, 16);
			this.lblBlind.TabIndex = 5;
			this.lblBlind.Text = "Blind:";
			// 
			// radioDown
			// 
			this.radioDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioDown.Location = new System.Drawing.Point(24, 69);
			this.radioDown.Name = "radioDown";
			this.radioDown.Size = new System.Drawing.Size(16, 16);
			this.radioDown.TabIndex = 100;
			this.radioDown.Click += new System.EventHandler(this.radioDown_Click);
			// 
			// lblDown
			// 
			this.lblDown.Location = new System.Drawing.Point(72, 69);
			this.lblDown.Name = "lblDown";
			this.lblDown.Size = new System.Drawing.Size(40, 16);
			this.lblDown.TabIndex = 99;
			this.lblDown.Text = "Down";
			this.lblDown.Click += new System.EventHandler(this.lblDown_Click);
			// 
			// pictureDown
			// 
			this.pictureDown.Image = ((System.Drawing.Image)(resources.GetObject("pictureDown.Image")));
			this.pictureDown.Location = new System.Drawing.Point(48, 68);
			this.pictureDown.Name = "pictureDown";
			this.pictureDown.Size = new System.Drawing.Size(16, 16);
			this.pictureDown.TabIndex = 98;
			this.pictureDown.TabStop = false;
			this.pictureDown.Click += new System.EventHandler(this.pictureDown_Click);
			// 
			// radioUp
			// 
			this.radioUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioUp.Location = new System.Drawing.Point(24, 37);
			this.radioUp.Name = "radioUp";
			this.radioUp.Size = new System.Drawing.Size(16, 16);
			this.radioUp.TabIndex = 97;
			this.radioUp.Click += new System.EventHandler(this.radioUp_Click);
			// 
			// lblUp
			// 
			this.lblUp.Location = new System.Drawing.Point(72, 37);
			this.lblUp.Name = "lblUp";
			this.lblUp.Size = new System.Drawing.Size(30, 16);
			this.lblUp.TabIndex = 96;
			this.lblUp.Text = "Up";
			this.lblUp.Click += new System.EventHandler(this.lblUp_Click);
			// 
			// pictureUp
			// 
			this.pictureUp.Image = ((System.Drawing.Image)(resources.GetObject("pictureUp.Image")));
			this.pictureUp.Location = new System.Drawing.Point(48, 36);
			this.pictureUp.Name = "pictureUp";
			this.pictureUp.Size = new System.Drawing.Size(16, 16);
			this.pictureUp.TabIndex = 95;
			this.pictureUp.TabStop = false;
			this.pictureUp.Click += new System.EventHandler(this.pictureUp_Click);
			// 
			// radioStop
			// 
			this.radioStop.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioStop.Location = new System.Drawing.Point(24, 136);
			this.radioStop.Name = "radioStop";
			this.radioStop.Size = new System.Drawing.Size(16, 16);
			this.radioStop.TabIndex = 103;
			this.radioStop.Click += new System.EventHandler(this.radioStop_Click);
			// 
			// lblStop
			// 
			this.lblStop.Location = new System.Drawing.Point(72, 137);
			this.lblStop.Name = "lblStop";
			this.lblStop.Size = new System.Drawing.Size(32, 16);
			this.lblStop.TabIndex = 102;
			this.lblStop.Text = "Stop";
			this.lblStop.Click += new System.EventHandler(this.lblStop_Click);
			// 
			// pictureStop
			// 
			this.pictureStop.Image = ((System.Drawing.Image)(resources.GetObject("pictureStop.Image")));
			this.pictureStop.Location = new System.Drawing.Point(48, 135);
			this.pictureStop.Name = "pictureStop";
			this.pictureStop.Size = new System.Drawing.Size(16, 16);
			this.pictureStop.TabIndex = 101;
			this.pictureStop.TabStop = false;
			this.pictureStop.Click += new System.EventHandler(this.pictureStop_Click);
			// 
			// radioToggle
			// 
			this.radioToggle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioToggle.Location = new System.Drawing.Point(24, 103);
			this.radioToggle.Name = "radioToggle";
			this.radioToggle.Size = new System.Drawing.Size(16, 16);
			this.radioToggle.TabIndex = 106;
			this.radioToggle.Click += new System.EventHandler(this.radioToggle_Click);
			// 
			// lblToggle
			// 
			this.lblToggle.Location = new System.Drawing.Point(72, 104);
			this.lblToggle.Name = "lblToggle";
			this.lblToggle.Size = new System.Drawing.Size(40, 16);
			this.lblToggle.TabIndex = 105;
			this.lblToggle.Text = "Toggle";
			this.lblToggle.Click += new System.EventHandler(this.lblToggle_Click);
			// 
			// pictureToggle
			// 
			this.pictureToggle.Image = ((System.Drawing.Image)(resources.GetObject("pictureToggle.Image")));
			this.pictureToggle.Location = new System.Drawing.Point(48, 102);
			this.pictureToggle.Name = "pictureToggle";
			this.pictureToggle.Size = new System.Drawing.Size(16, 16);
			this.pictureToggle.TabIndex = 104;
			this.pictureToggle.TabStop = false;
			this.pictureToggle.Click += new System.EventHandler(this.pictureToggle_Click);
			// 
			// CommandsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.radioToggle,
			this.lblToggle,
			this.pictureToggle,
			this.radioStop,
			this.lblStop,
			this.pictureStop,
			this.radioDown,
			this.lblDown,
			this.pictureDown,
			this.radioUp,
			this.lblUp,
			this.pictureUp,
			this.lblBlind});
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(152, 184);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Calls this.CodeItem changed (if subscribers are around)
		/// </summary>
		private void Send(DriverCommand command)
		{
			// With no subscribers the event field is null, so this check avoids a
			// NullReferenceException and the click is simply dropped.
			if (this.CodeItemChanged!=null)
				CodeItemChanged(CodeItemType.Action, command.RawDescription, command.Data);
		}

		private void CommandsControl_Load(object sender, System.EventArgs e)
		{
			// QueryStopStatus is called before CanStop is read. A disabled Stop radio cannot be
			// clicked, so no Stop command is sent for a blind that cannot stop.
			m_driver.QueryStopStatus();
			radioStop.Enabled=m_driver.CanStop;
		}

		#region Event Handlers

		/// <summary>
		/// These handlers rely on the driver's command order: index 0 is Up, 1 Down, 2 Stop and 3
		/// Toggle, matching the caption beside each radio button.
		/// </summary>
		private void radioUp_Click(object sender, System.EventArgs e)
		{
			Send(m_driver.Commands[0]);
		}

		private void radioDown_Click(object sender, System.EventArgs e)
		{
			Send(m_driver.Commands[1]);
		}

		private void radioStop_Click(object sender, System.EventArgs e)
		{
			Send(m_driver.Commands[2]);
		}

		private void radioToggle_Click(object sender, System.EventArgs e)
		{
			Send(m_driver.Commands[3]);
		}

		/// <summary>
		/// Icon and caption handlers only call Select on their radio button and send nothing
		/// themselves.
		/// </summary>
		private void pictureUp_Click(object sender, System.EventArgs e)
		{
			radioUp.Select();
		}

		private void lblUp_Click(object sender, System.EventArgs e)
		{
			radioUp.Select();
		}

		private void pictureDown_Click(object sender, System.EventArgs e)
		{
			radioDown.Select();
		}

		private void lblDown_Click(object sender, System.EventArgs e)
		{
			radioDown.Select();
		}

		private void pictureToggle_Click(object sender, System.EventArgs e)
		{
			radioToggle.Select();
		}

		private void lblToggle_Click(object sender, System.EventArgs e)
		{
			radioToggle.Select();
		}

		private void pictureStop_Click(object sender, System.EventArgs e)
		{
			// This check keeps a click on the Stop icon or caption from doing anything while Stop
			// is disabled.
			if (radioStop.Enabled)
				radioStop.Select();
		}

		private void lblStop_Click(object sender, System.EventArgs e)
		{
			if (radioStop.Enabled)
				radioStop.Select();
		}
		#endregion
	}
}
