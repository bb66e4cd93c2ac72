/*
 * Binds two vertical volume sliders and their percentage readouts to a Driver. On Load it
 * subscribes to the driver's UpdateDisplay event and requests the stereo volumes. Each update
 * copies AudioVolume1 and AudioVolume2 into the controls on the UI thread, and releasing a slider
 * sends a SET_VOLUME_LEVEL command built from the slider's Tag and value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario.Common;
using Quasario.Common.Driver;

namespace telsavik
{
	public class ControlControl : System.Windows.Forms.UserControl
	{
		private readonly Driver m_driver;
		private System.Windows.Forms.TextBox Stereo2_textbox;
		private System.Windows.Forms.Label Stereo2_label;
		private System.Windows.Forms.TrackBar Stereo2Volume_trackbar;
		private System.Windows.Forms.TextBox Stereo1_textbox;
		private System.Windows.Forms.Label Stereo1_label;
		private System.Windows.Forms.TrackBar Stereo1Volume_trackbar;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ControlControl()
		{
			m_driver = null;
			InitializeComponent();
		}

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(UpdateControlDisplay);
			if (disposing && components != null)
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
			this.Stereo2_textbox = new System.Windows.Forms.TextBox();
			this.Stereo2_label = new System.Windows.Forms.Label();
			this.Stereo2Volume_trackbar = new System.Windows.Forms.TrackBar();
			this.Stereo1_textbox = new System.Windows.Forms.TextBox();
			this.Stereo1_label = new System.Windows.Forms.Label();
			this.Stereo1Volume_trackbar = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this.Stereo2Volume_trackbar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Stereo1Volume_trackbar)).BeginInit();
			this.SuspendLayout();
			// 
			// Stereo2_textbox
			// 
			this.Stereo2_textbox.Location = new System.Drawing.Point(144, 266);
			this.Stereo2_textbox.Name = "Stereo2_textbox";
			this.Stereo2_textbox.ReadOnly = true;
			this.Stereo2_textbox.Size = new System.Drawing.Size(48, 20);
			this.Stereo2_textbox.TabIndex = 11;
			this.Stereo2_textbox.Text = "-";
			this.Stereo2_textbox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Stereo2_textbox.Visible = false;
			// 
			// Stereo2_label
			// 
			this.Stereo2_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Stereo2_label.Location = new System.Drawing.Point(144, 18);
			this.Stereo2_label.Name = "Stereo2_label";
			this.Stereo2_label.Size = new System.Drawing.Size(56, 32);
			this.Stereo2_label.TabIndex = 10;
			this.Stereo2_label.Text = "Stereo 2 Volume";
			this.Stereo2_label.Visible = false;
			// 
			// Stereo2Volume_trackbar
			// 
			this.Stereo2Volume_trackbar.Location = new System.Drawing.Point(144, 58);
			this.Stereo2Volume_trackbar.Maximum = 100;
			this.Stereo2Volume_trackbar.Name = "Stereo2Volume_trackbar";
			this.Stereo2Volume_trackbar.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.Stereo2Volume_trackbar.Size = new System.Drawing.Size(45, 200);
			this.Stereo2Volume_trackbar.TabIndex = 9;
			this.Stereo2Volume_trackbar.Tag = "102";
			this.Stereo2Volume_trackbar.TickFrequency = 10;
			this.Stereo2Volume_trackbar.Visible = false;
			this.Stereo2Volume_trackbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StereoVolume_mouseUp);
			// 
			// Stereo1_textbox
			// 
			this.Stereo1_textbox.Location = new System.Drawing.Point(48, 266);
			this.Stereo1_textbox.Name = "Stereo1_textbox";
			this.Stereo1_textbox.ReadOnly = true;
			this.Stereo1_textbox.Size = new System.Drawing.Size(48, 20);
			this.Stereo1_textbox.TabIndex = 8;
			this.Stereo1_textbox.Text = "-";
			this.Stereo1_textbox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Stereo1_label
			// 
			this.Stereo1_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Stereo1_label.Location = new System.Drawing.Point(48, 18);
			this.Stereo1_label.Name = "Stereo1_label";
			this.Stereo1_label.Size = new System.Drawing.Size(56, 32);
			this.Stereo1_label.TabIndex = 7;
			this.Stereo1_label.Text = "Stereo Volume";
			// 
			// Stereo1Volume_trackbar
			// 
			this.Stereo1Volume_trackbar.Location = new System.Drawing.Point(48, 58);
			this.Stereo1Volume_trackbar.Maximum = 100;
			this.Stereo1Volume_trackbar.Name = "Stereo1Volume_trackbar";
			this.Stereo1Volume_trackbar.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.Stereo1Volume_trackbar.Size = new System.Drawing.Size(45, 200);
			this.Stereo1Volume_trackbar.TabIndex = 6;
			this.Stereo1Volume_trackbar.Tag = "101";
			this.Stereo1Volume_trackbar.TickFrequency = 10;
			this.Stereo1Volume_trackbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StereoVolume_mouseUp);
			// 
			// ControlControl
			// 
			this.Controls.Add(this.Stereo2_textbox);
			this.Controls.Add(this.Stereo2_label);
			this.Controls.Add(this.Stereo2Volume_trackbar);
			this.Controls.Add(this.Stereo1_textbox);
			this.Controls.Add(this.Stereo1_label);
			this.Controls.Add(this.Stereo1Volume_trackbar);
			this.Name = "ControlControl";
			this.Size = new System.Drawing.Size(248, 304);
			this.Load += new System.EventHandler(this.Load_ControlControl);
			((System.ComponentModel.ISupportInitialize)(this.Stereo2Volume_trackbar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Stereo1Volume_trackbar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Load_ControlControl(object sender, EventArgs e)
		{
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(UpdateControlDisplay);
			// Subscribing first means an UpdateDisplay raised in reply to this request already
			// reaches UpdateControlDisplay.
			m_driver.GetStereoVolumes();
		}

		private void UpdateControlDisplay()
		{
			if (InvokeRequired)
			{
				// When the event arrives on another thread, BeginInvoke reposts the same call to
				// the control's own thread without blocking the sender.
				BeginInvoke(new EventHandlerDisplayUpdate(UpdateControlDisplay));
				return;
			}
			// Each volume must lie in 0 to 100, since TrackBar.Value rejects values outside
			// Minimum..Maximum.
			Stereo1Volume_trackbar.Value = m_driver.AudioVolume1;
			Stereo1_textbox.Text = m_driver.AudioVolume1.ToString() + "%";
			Stereo2Volume_trackbar.Value = m_driver.AudioVolume2;
			Stereo2_textbox.Text = m_driver.AudioVolume2.ToString() + "%";
		}

		private void StereoVolume_mouseUp(object sender, MouseEventArgs e)
		{
			TrackBar trackBar = sender as TrackBar;
			int output = -1;

			// Tag picks the output: "101" gives 6200, "102" gives 6201, and any other tag leaves
			// -1. For example, releasing the first slider at 40 sends OUTPUT 6200, LEVEL 40.
			switch (trackBar.Tag.ToString())
			{
				case "101":
					output = 6200;
					break;
				case "102":
					output = 6201;
					break;
			}

			DriverCommand command = new DriverCommand("SET_VOLUME_LEVEL");
			command.AddStaticParameter("OUTPUT", "INTEGER", output.ToString());
			command.AddStaticParameter("LEVEL", "INTEGER", trackBar.Value.ToString());
			((DriverBase)m_driver).DataToDriver(command.Data);
		}
	}
}
