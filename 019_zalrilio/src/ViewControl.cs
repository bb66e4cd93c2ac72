/*
 * A WinForms panel that shows and edits whichever timer an Agent has selected, and mirrors that
 * timer's running state with a label and a green or red LED. The constructor subscribes to the
 * agent's selection and status events, and Dispose removes both handlers. The timer interval is
 * stored in the picker as an offset from its MinDate. Edits to the picker or the Repeating box go
 * back through ChangeTimer to ModifyTimer. The m_updating flag and the checkbox's Enabled state
 * block that write-back while the code itself fills in the controls.
 */
namespace zalrilio
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using Quasario.Designer.Controls;

	public class ViewControl : System.Windows.Forms.UserControl
	{
		const int MILLISECONDS_IN_AN_HOUR = 60 * 60 * 1000;
		const int MILLISECONDS_IN_A_MINUTE = 60 * 1000;
		const int MILLISECONDS_IN_A_SECOND = 1000;

		private System.ComponentModel.IContainer components;
		private Quasario.Designer.Controls.GradientPanel gradientPanel1;
		private Quasario.Designer.Controls.GradientPanel m_subHeader;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_startButton;
		private System.Windows.Forms.Button m_stopButton;
		private System.Windows.Forms.Button m_resetButton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label m_statusLabel;
		private System.Windows.Forms.CheckBox m_repeatingCheckBox;
		private System.Windows.Forms.PictureBox m_statusLedPictureBox;
		private System.Windows.Forms.DateTimePicker m_dateTimePicker;
		private System.Windows.Forms.Label label2;

		private System.Drawing.Image m_greenLed;
		private System.Drawing.Image m_redLed;

		private Agent m_agent;
		/// <summary>
		/// True only while code assigns the picker value, so m_dateTimePicker_ValueChanged does not
		/// send that value back to the agent.
		/// </summary>
		private bool m_updating;

		protected override void Dispose( bool disposing )
		{
			// Handlers are removed whatever the disposing flag is, so the agent no longer calls
			// into this control once it is disposed.
			m_agent.SelectedTimerChanged -= new SelectedTimerChangedHandler(m_agent_SelectedTimerChanged);
			m_agent.TimerStatusChanged -= new TimerStatusChangedHandler(m_agent_TimerStatusChanged);
			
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
			this.label1 = new System.Windows.Forms.Label();
			this.m_startButton = new System.Windows.Forms.Button();
			this.m_stopButton = new System.Windows.Forms.Button();
			this.m_resetButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.m_statusLabel = new System.Windows.Forms.Label();
			this.m_repeatingCheckBox = new System.Windows.Forms.CheckBox();
			this.m_statusLedPictureBox = new System.Windows.Forms.PictureBox();
			this.m_dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
			this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_statusLedPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 58);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Interval:";
			// 
			// m_startButton
			// 
			this.m_startButton.Enabled = false;
			this.m_startButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_startButton.Location = new System.Drawing.Point(17, 148);
			this.m_startButton.Name = "m_startButton";
			this.m_startButton.Size = new System.Drawing.Size(53, 23);
			this.m_startButton.TabIndex = 9;
			this.m_startButton.Text = "Start";
			this.m_startButton.UseVisualStyleBackColor = true;
			this.m_startButton.Click += new System.EventHandler(this.m_startButton_Click);
			// 
			// m_stopButton
			// 
			this.m_stopButton.Enabled = false;
			this.m_stopButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_stopButton.Location = new System.Drawing.Point(76, 148);
			this.m_stopButton.Name = "m_stopButton";
			this.m_stopButton.Size = new System.Drawing.Size(53, 23);
			this.m_stopButton.TabIndex = 10;
			this.m_stopButton.Text = "Stop";
			this.m_stopButton.UseVisualStyleBackColor = true;
			this.m_stopButton.Click += new System.EventHandler(this.m_stopButton_Click);
			// 
			// m_resetButton
			// 
			this.m_resetButton.Enabled = false;
			this.m_resetButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_resetButton.Location = new System.Drawing.Point(135, 148);
			this.m_resetButton.Name = "m_resetButton";
			this.m_resetButton.Size = new System.Drawing.Size(53, 23);
			this.m_resetButton.TabIndex = 11;
			this.m_resetButton.Text = "Restart";
			this.m_resetButton.UseVisualStyleBackColor = true;
			this.m_resetButton.Click += new System.EventHandler(this.m_resetButton_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 118);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "Status:";
			// 
			// m_statusLabel
			// 
			this.m_statusLabel.AutoSize = true;
			this.m_statusLabel.Location = new System.Drawing.Point(82, 118);
			this.m_statusLabel.Name = "m_statusLabel";
			this.m_statusLabel.Size = new System.Drawing.Size(47, 13);
			this.m_statusLabel.TabIndex = 8;
			this.m_statusLabel.Text = "Stopped";
			// 
			// m_repeatingCheckBox
			// 
			this.m_repeatingCheckBox.AutoSize = true;
			this.m_repeatingCheckBox.Enabled = false;
			this.m_repeatingCheckBox.Location = new System.Drawing.Point(17, 86);
			this.m_repeatingCheckBox.Name = "m_repeatingCheckBox";
			this.m_repeatingCheckBox.Size = new System.Drawing.Size(75, 17);
			this.m_repeatingCheckBox.TabIndex = 12;
			this.m_repeatingCheckBox.Text = "Repeating";
			this.m_repeatingCheckBox.UseVisualStyleBackColor = true;
			this.m_repeatingCheckBox.CheckedChanged += new System.EventHandler(this.m_repeatingCheckBox_CheckedChanged);
			// 
			// m_statusLedPictureBox
			// 
			this.m_statusLedPictureBox.Location = new System.Drawing.Point(60, 117);
			this.m_statusLedPictureBox.Name = "m_statusLedPictureBox";
			this.m_statusLedPictureBox.Size = new System.Drawing.Size(16, 16);
			this.m_statusLedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.m_statusLedPictureBox.TabIndex = 13;
			this.m_statusLedPictureBox.TabStop = false;
			// 
			// m_dateTimePicker
			// 
			this.m_dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.m_dateTimePicker.Location = new System.Drawing.Point(64, 54);
			this.m_dateTimePicker.Name = "m_dateTimePicker";
			this.m_dateTimePicker.ShowUpDown = true;
			this.m_dateTimePicker.Size = new System.Drawing.Size(89, 20);
			this.m_dateTimePicker.TabIndex = 14;
			this.m_dateTimePicker.ValueChanged += new System.EventHandler(this.m_dateTimePicker_ValueChanged);
			// 
			// m_subHeader
			// 
			this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_subHeader.HasBottomBorder = true;
			this.m_subHeader.HasTopBorder = false;
			this.m_subHeader.Location = new System.Drawing.Point(0, 23);
			this.m_subHeader.Name = "m_subHeader";
			this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.PropertyGrid_Commands;
			this.m_subHeader.Size = new System.Drawing.Size(276, 23);
			this.m_subHeader.TabIndex = 1;
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gradientPanel1.HasBottomBorder = true;
			this.gradientPanel1.HasTopBorder = false;
			this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.BrightBlue;
			this.gradientPanel1.Size = new System.Drawing.Size(276, 23);
			this.gradientPanel1.TabIndex = 0;
			this.gradientPanel1.Text = "Timers";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(160, 57);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 13);
			this.label2.TabIndex = 15;
			this.label2.Text = "h:m:s";
			// 
			// ViewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_dateTimePicker);
			this.Controls.Add(this.m_statusLedPictureBox);
			this.Controls.Add(this.m_repeatingCheckBox);
			this.Controls.Add(this.m_statusLabel);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.m_resetButton);
			this.Controls.Add(this.m_stopButton);
			this.Controls.Add(this.m_startButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_subHeader);
			this.Controls.Add(this.gradientPanel1);
			this.Name = "ViewControl";
			this.Size = new System.Drawing.Size(276, 253);
			((System.ComponentModel.ISupportInitialize)(this.m_statusLedPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public ViewControl(Agent agent)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// LEDs
			using (Stream stream = typeof(ViewControl).Assembly.GetManifestResourceStream("zalrilio.led_green.ico"))
			{
				m_greenLed = new System.Drawing.Icon(stream).ToBitmap();
			}
			using (Stream stream = typeof(ViewControl).Assembly.GetManifestResourceStream("zalrilio.led_red.ico"))
			{
				m_redLed = new System.Drawing.Icon(stream).ToBitmap();
			}
			m_agent = agent;
			// A 24-hour custom format lets the picker's time of day act as the interval, for
			// example 01:30:00 for 5,400,000 ms.
			m_dateTimePicker.Format = DateTimePickerFormat.Custom;
			m_dateTimePicker.CustomFormat = "HH:mm:ss";

			m_updating = true;
			// MinDate stands for a zero interval; m_updating keeps this setup value from reaching
			// ChangeTimer.
			m_dateTimePicker.Value = m_dateTimePicker.MinDate;
			m_updating = false;

			m_agent.SelectedTimerChanged += new SelectedTimerChangedHandler(m_agent_SelectedTimerChanged);
			m_agent.TimerStatusChanged += new TimerStatusChangedHandler(m_agent_TimerStatusChanged);
		}

		private void m_agent_SelectedTimerChanged()
		{
			if (m_agent.SelectedTimer != null)
			{
				
				// Disabling the checkbox first means setting Checked below does not trigger
				// ChangeTimer, since m_repeatingCheckBox_CheckedChanged acts only when it is
				// enabled.
				m_dateTimePicker.Enabled = false;
				m_repeatingCheckBox.Enabled = false;
				m_startButton.Enabled = false;
				m_stopButton.Enabled = false;
				m_resetButton.Enabled = false;

				m_subHeader.Text = m_agent.SelectedTimer.Name;

				// Turns the stored milliseconds into a picker time, for example 90000 ms becoming
				// MinDate plus 00:01:30.
				DateTime dt = m_dateTimePicker.MinDate;
				dt = dt.AddMilliseconds(m_agent.SelectedTimer.Interval);
				m_updating = true;
				m_dateTimePicker.Value = dt;
				m_updating = false;

				m_repeatingCheckBox.Checked = m_agent.SelectedTimer.Repeating;

				int eventOffset;
				if (m_agent.SelectedTimer.Running)
					eventOffset = Timer.STARTED_OFFSET;
				else
					eventOffset = Timer.STOPPED_OFFSET;
				// Sends a synthetic status event to set the label and LED from the timer's current
				// Running state.
				m_agent_TimerStatusChanged(m_agent.SelectedTimer.Id, eventOffset);

				m_dateTimePicker.Enabled = true;
				m_repeatingCheckBox.Enabled = true;
				m_startButton.Enabled = true;
				m_stopButton.Enabled = true;
				m_resetButton.Enabled = true;
			}
			else
			{
				// With no selection, the controls are cleared while disabled, so none of these
				// assignments write back to a timer.
				m_dateTimePicker.Enabled = false;
				m_repeatingCheckBox.Enabled = false;
				m_startButton.Enabled = false;
				m_stopButton.Enabled = false;
				m_resetButton.Enabled = false;

				m_updating = true;
				m_dateTimePicker.Value = m_dateTimePicker.MinDate;
				m_updating = false;

				m_repeatingCheckBox.Checked = false;

				m_statusLabel.Text = "";
				m_statusLedPictureBox.Image = null;
				m_subHeader.Text = "";
			}

		}

		private void m_agent_TimerStatusChanged(int id, int eventOffset)
		{
			// This happens on a different thread that the one that
			// created this control, so we must check to see if
			// the control's creation thread (i.e. the main thread)
			// is different than the current thread.
			// If it is different, then we use invoke to put this
			// function on the main thread.  If it is the same, then
			// the else condition is executed.
			if (this.InvokeRequired)
			{
				// Invoke blocks this thread until the same method runs again on the UI thread,
				// where InvokeRequired is false.
				this.Invoke(
					new TimerStatusChangedHandler(m_agent_TimerStatusChanged),
					new object[] {id, eventOffset});
			}
			else
			{
				// Events for timers other than the selected one are ignored.
				if (m_agent.SelectedTimer != null && m_agent.SelectedTimer.Id == id && m_statusLabel.Enabled)
				{
					// Because && binds tighter than ||, an expiry counts as a stop only for a
					// non-repeating timer. A repeating timer that expires keeps showing Started.
					if (eventOffset == Timer.STARTED_OFFSET)
					{
						m_statusLabel.Text = "Started";
						m_statusLedPictureBox.Image = m_greenLed;
						m_agent.SelectedTimer.Running = true;
					}
					else if (eventOffset == Timer.STOPPED_OFFSET || eventOffset == Timer.EXPIRED_OFFSET && m_agent.SelectedTimer.Repeating == false)
					{
						m_statusLabel.Text = "Stopped";
						m_statusLedPictureBox.Image = m_redLed;
						m_agent.SelectedTimer.Running = false;
					}
				}
			}
		}

		#region UI Handlers
		private void ChangeTimer()
		{
			if (m_agent.SelectedTimer != null)
			{
				DateTime value = m_dateTimePicker.Value;
				// For example, 00:01:30 gives a span of 90000 ms. Convert.ToInt32 rounds the
				// double, and the largest picker value, 23:59:59, fits in an int.
				TimeSpan ts = value.Subtract(m_dateTimePicker.MinDate);
				m_agent.SelectedTimer.Interval = Convert.ToInt32(ts.TotalMilliseconds);
				m_agent.SelectedTimer.Repeating = m_repeatingCheckBox.Checked;
				m_agent.ModifyTimer(m_agent.SelectedTimer);
			}
		}

		private void m_repeatingCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Skips changes made in code while the checkbox is disabled for loading or clearing.
			if (m_repeatingCheckBox.Enabled == true)
			{
				ChangeTimer();
			}
		}

		private void m_startButton_Click(object sender, System.EventArgs e)
		{
			// The start, stop and restart buttons are enabled only in the branch that has a
			// selected timer.
			m_agent.StartTimer(m_agent.SelectedTimer);
		}

		private void m_stopButton_Click(object sender, System.EventArgs e)
		{
			m_agent.StopTimer(m_agent.SelectedTimer);
		}

		private void m_resetButton_Click(object sender, System.EventArgs e)
		{
			m_agent.ResetTimer(m_agent.SelectedTimer);
		}

		private void m_dateTimePicker_ValueChanged(object sender, System.EventArgs e)
		{
			// Only user edits reach ChangeTimer.
			if (m_updating == false)
			{
				ChangeTimer();
			}
		}
		#endregion // UI Handlers
	}
}
