using System;
using System.Windows.Forms;

namespace quasario_touchscreen_c57
{
	/// <summary>
	/// The touch screen's settings: backlight and preset level (percent), click, button animation
	/// and volume following the room. A change goes to the driver, which sends it to the panel.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private readonly Driver m_driver;
		private Label labelBacklightLevel;
		private NumericUpDown numericUpDownBacklightLevel;
		private Label labelBacklightPresetLevel;
		private NumericUpDown numericUpDownBacklightPresetLevel;
		private CheckBox checkBoxClickEnabled;
		private CheckBox checkBoxAnimationEnabled;
		private CheckBox checkBox_VolumeFollows;
		private Label labelVersion;

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A new delegate for the same method and instance removes the handler added on
				// Load.
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(UpdateDisplay);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelBacklightLevel = new Label();
			this.numericUpDownBacklightLevel = new NumericUpDown();
			this.labelBacklightPresetLevel = new Label();
			this.numericUpDownBacklightPresetLevel = new NumericUpDown();
			this.checkBoxClickEnabled = new CheckBox();
			this.checkBoxAnimationEnabled = new CheckBox();
			this.checkBox_VolumeFollows = new CheckBox();
			this.labelVersion = new Label();
			this.SuspendLayout();
			this.labelBacklightLevel.Location = new System.Drawing.Point(8, 10);
			this.labelBacklightLevel.Size = new System.Drawing.Size(140, 20);
			this.labelBacklightLevel.Text = "Backlight level (%):";
			this.numericUpDownBacklightLevel.Location = new System.Drawing.Point(152, 8);
			this.numericUpDownBacklightLevel.Name = "numericUpDownBacklightLevel";
			this.numericUpDownBacklightLevel.Size = new System.Drawing.Size(60, 20);
			this.numericUpDownBacklightLevel.ValueChanged += new EventHandler(this.numericUpDownBacklightLevel_ValueChanged);
			this.labelBacklightPresetLevel.Location = new System.Drawing.Point(8, 38);
			this.labelBacklightPresetLevel.Size = new System.Drawing.Size(140, 20);
			this.labelBacklightPresetLevel.Text = "Backlight preset (%):";
			this.numericUpDownBacklightPresetLevel.Location = new System.Drawing.Point(152, 36);
			this.numericUpDownBacklightPresetLevel.Name = "numericUpDownBacklightPresetLevel";
			this.numericUpDownBacklightPresetLevel.Size = new System.Drawing.Size(60, 20);
			this.numericUpDownBacklightPresetLevel.ValueChanged += new EventHandler(this.numericUpDownBacklightPresetLevel_ValueChanged);
			this.checkBoxClickEnabled.Location = new System.Drawing.Point(8, 64);
			this.checkBoxClickEnabled.Name = "checkBoxClickEnabled";
			this.checkBoxClickEnabled.Size = new System.Drawing.Size(200, 20);
			this.checkBoxClickEnabled.Text = "Click enabled";
			this.checkBoxClickEnabled.CheckedChanged += new EventHandler(this.checkBoxClickEnabled_CheckedChanged);
			this.checkBoxAnimationEnabled.Location = new System.Drawing.Point(8, 88);
			this.checkBoxAnimationEnabled.Name = "checkBoxAnimationEnabled";
			this.checkBoxAnimationEnabled.Size = new System.Drawing.Size(200, 20);
			this.checkBoxAnimationEnabled.Text = "Button animation enabled";
			this.checkBoxAnimationEnabled.CheckedChanged += new EventHandler(this.checkBoxAnimationEnabled_CheckedChanged);
			this.checkBox_VolumeFollows.Location = new System.Drawing.Point(8, 112);
			this.checkBox_VolumeFollows.Name = "checkBox_VolumeFollows";
			this.checkBox_VolumeFollows.Size = new System.Drawing.Size(200, 20);
			this.checkBox_VolumeFollows.Text = "Volume follows room";
			this.checkBox_VolumeFollows.CheckedChanged += new EventHandler(this.checkBox_VolumeFollows_CheckedChanged);
			this.labelVersion.Location = new System.Drawing.Point(8, 140);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(200, 20);
			this.Controls.Add(this.labelBacklightLevel);
			this.Controls.Add(this.numericUpDownBacklightLevel);
			this.Controls.Add(this.labelBacklightPresetLevel);
			this.Controls.Add(this.numericUpDownBacklightPresetLevel);
			this.Controls.Add(this.checkBoxClickEnabled);
			this.Controls.Add(this.checkBoxAnimationEnabled);
			this.Controls.Add(this.checkBox_VolumeFollows);
			this.Controls.Add(this.labelVersion);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(240, 168);
			this.Load += new EventHandler(this.PropertiesControl_Load);
			this.ResumeLayout(false);
		}

		private void PropertiesControl_Load(object sender, EventArgs e)
		{
			UpdateDisplay();
			// Subscribed only once the control has loaded, and removed again in Dispose.
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(UpdateDisplay);
			m_driver.CheckInitialization();
		}

		private void UpdateDisplay()
		{
			if (InvokeRequired)
			{
				// Display updates may come from another thread, so they are posted to the UI
				// thread.
				BeginInvoke(new EventHandlerDisplayUpdate(UpdateDisplay));
				return;
			}
			// The boxes keep NumericUpDown's default range of 0 to 100, so a driver value outside
			// it throws here. A value that differs from the box raises its change handler, which
			// sets it on the driver again.
			numericUpDownBacklightLevel.Value = m_driver.BacklightLevel;
			numericUpDownBacklightPresetLevel.Value = m_driver.BacklightPresetLevel;
			checkBoxClickEnabled.Checked = m_driver.ClickState;
			checkBoxAnimationEnabled.Checked = m_driver.ButtonAnimation;
			checkBox_VolumeFollows.Checked = m_driver.VolumeFollowsSelected;
			labelVersion.Text = "Version: " + m_driver.DriverVersion;
		}

		private void numericUpDownBacklightLevel_ValueChanged(object sender, EventArgs e)
		{
			m_driver.BacklightLevel = numericUpDownBacklightLevel.Value;
		}

		private void numericUpDownBacklightPresetLevel_ValueChanged(object sender, EventArgs e)
		{
			m_driver.BacklightPresetLevel = numericUpDownBacklightPresetLevel.Value;
		}

		private void checkBoxClickEnabled_CheckedChanged(object sender, EventArgs e)
		{
			m_driver.ClickState = checkBoxClickEnabled.Checked;
		}

		private void checkBoxAnimationEnabled_CheckedChanged(object sender, EventArgs e)
		{
			m_driver.ButtonAnimation = checkBoxAnimationEnabled.Checked;
		}

		private void checkBox_VolumeFollows_CheckedChanged(object sender, EventArgs e)
		{
			m_driver.VolumeFollowsSelected = checkBox_VolumeFollows.Checked;
		}
	}
}
