/*
 * Presents a Driver's panel settings: backlight levels, button animation, wake-up, volume-follows,
 * and the ambient-light threshold and reading. On Load it hides controls for hardware the driver
 * reports absent, subscribes to UpdateDisplay and fills every control from driver properties. Each
 * user edit writes one driver property directly, through Set buttons, checkbox clicks or a slider
 * release, and later driver events refresh the controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario.Common;
using Quasario.Common.Driver;

namespace telsavik
{
	/// <summary>
	/// Summary description for PropertiesControl.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericUpDownBacklightLevel;
		private System.Windows.Forms.Button buttonSetBacklight;
		private System.Windows.Forms.Button buttonSetBacklightPreset;
		private System.Windows.Forms.NumericUpDown numericUpDownBacklightPresetLevel;

		private readonly Driver m_driver;
		private System.Windows.Forms.CheckBox checkBoxAnimationEnabled;
		private System.Windows.Forms.Label AnimationLabel;
		private System.Windows.Forms.CheckBox AmbientLight_checkbox;
		private System.Windows.Forms.TrackBar LightThreshold_trackBar;
		private System.Windows.Forms.ProgressBar AmbientLightLevel_progressBar;
		private System.Windows.Forms.Label Zero_label;
		private System.Windows.Forms.Label Fifty_label;
		private System.Windows.Forms.Label OneHundred_label;
		private System.Windows.Forms.Label Threshold_label;
		private System.Windows.Forms.Label CurrentLevel_label;
		private System.Windows.Forms.CheckBox checkBox_VolumeFollows;
		private System.Windows.Forms.CheckBox Wake_checkBox;

		public PropertiesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public PropertiesControl(Driver driver)
			: this()
		{
			m_driver = driver;
		}

		private void PropertiesControl_Load(object sender, EventArgs e)
		{
			m_driver.CheckInitialization();

			AmbientLightControlsVisible = m_driver.HasAmbientLightSensor;
			
			checkBox_VolumeFollows.Visible = m_driver.IsPortable;

			Wake_checkBox.Visible = m_driver.HasWakeupSensor;

			// XOR is true only with exactly one of the two sensors. Proximity alone gives "Wake on
			// proximity" and motion alone gives "Wake on motion"; with both or neither, the
			// designer text stays.
			if (m_driver.HasMotionSensor ^ m_driver.HasProximitySensor)
			{
				Wake_checkBox.Text = m_driver.HasProximitySensor ? 
					"Wake on proximity" : 
					"Wake on motion";
			}
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(UpdateDisplay);
			// A direct call fills the controls at once instead of waiting for the driver's first
			// event.
			UpdateDisplay();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(UpdateDisplay);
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
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownBacklightLevel = new System.Windows.Forms.NumericUpDown();
			this.buttonSetBacklight = new System.Windows.Forms.Button();
			this.buttonSetBacklightPreset = new System.Windows.Forms.Button();
			this.numericUpDownBacklightPresetLevel = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxAnimationEnabled = new System.Windows.Forms.CheckBox();
			this.AnimationLabel = new System.Windows.Forms.Label();
			this.AmbientLight_checkbox = new System.Windows.Forms.CheckBox();
			this.LightThreshold_trackBar = new System.Windows.Forms.TrackBar();
			this.Wake_checkBox = new System.Windows.Forms.CheckBox();
			this.AmbientLightLevel_progressBar = new System.Windows.Forms.ProgressBar();
			this.Zero_label = new System.Windows.Forms.Label();
			this.Fifty_label = new System.Windows.Forms.Label();
			this.OneHundred_label = new System.Windows.Forms.Label();
			this.Threshold_label = new System.Windows.Forms.Label();
			this.CurrentLevel_label = new System.Windows.Forms.Label();
			this.checkBox_VolumeFollows = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBacklightLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBacklightPresetLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LightThreshold_trackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(32, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Backlight Level:";
			// 
			// numericUpDownBacklightLevel
			// 
			this.numericUpDownBacklightLevel.Increment = new System.Decimal(new int[] {
																						  10,
																						  0,
																						  0,
																						  0});
			this.numericUpDownBacklightLevel.Location = new System.Drawing.Point(176, 14);
			this.numericUpDownBacklightLevel.Name = "numericUpDownBacklightLevel";
			this.numericUpDownBacklightLevel.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownBacklightLevel.TabIndex = 1;
			// 
			// buttonSetBacklight
			// 
			this.buttonSetBacklight.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSetBacklight.Location = new System.Drawing.Point(272, 13);
			this.buttonSetBacklight.Name = "buttonSetBacklight";
			this.buttonSetBacklight.Size = new System.Drawing.Size(75, 23);
			this.buttonSetBacklight.TabIndex = 2;
			this.buttonSetBacklight.Text = "Set";
			this.buttonSetBacklight.Click += new System.EventHandler(this.buttonSetBacklight_Click);
			// 
			// buttonSetBacklightPreset
			// 
			this.buttonSetBacklightPreset.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSetBacklightPreset.Location = new System.Drawing.Point(272, 48);
			this.buttonSetBacklightPreset.Name = "buttonSetBacklightPreset";
			this.buttonSetBacklightPreset.Size = new System.Drawing.Size(75, 23);
			this.buttonSetBacklightPreset.TabIndex = 5;
			this.buttonSetBacklightPreset.Text = "Set";
			this.buttonSetBacklightPreset.Click += new System.EventHandler(this.buttonSetBacklightPreset_Click);
			// 
			// numericUpDownBacklightPresetLevel
			// 
			this.numericUpDownBacklightPresetLevel.Increment = new System.Decimal(new int[] {
																							   10,
																							   0,
																							   0,
																							   0});
			this.numericUpDownBacklightPresetLevel.Location = new System.Drawing.Point(176, 48);
			this.numericUpDownBacklightPresetLevel.Name = "numericUpDownBacklightPresetLevel";
			this.numericUpDownBacklightPresetLevel.Size = new System.Drawing.Size(64, 20);
			this.numericUpDownBacklightPresetLevel.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(32, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Backlight Preset Level:";
			// 
			// checkBoxAnimationEnabled
			// 
			this.checkBoxAnimationEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxAnimationEnabled.Location = new System.Drawing.Point(32, 122);
			this.checkBoxAnimationEnabled.Name = "checkBoxAnimationEnabled";
			this.checkBoxAnimationEnabled.Size = new System.Drawing.Size(179, 24);
			this.checkBoxAnimationEnabled.TabIndex = 47;
			this.checkBoxAnimationEnabled.Text = "Button Animation Enabled";
			this.checkBoxAnimationEnabled.Click += new System.EventHandler(this.checkBoxAnimationEnabled_Click);
			// 
			// AnimationLabel
			// 
			this.AnimationLabel.Location = new System.Drawing.Point(32, 147);
			this.AnimationLabel.Name = "AnimationLabel";
			this.AnimationLabel.Size = new System.Drawing.Size(320, 40);
			this.AnimationLabel.TabIndex = 48;
			this.AnimationLabel.Text = "Changing the button animation will take effect the next time the touchscreen rest" +
				"arts";
			// 
			// AmbientLight_checkbox
			// 
			this.AmbientLight_checkbox.AutoSize = true;
			this.AmbientLight_checkbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AmbientLight_checkbox.Location = new System.Drawing.Point(32, 252);
			this.AmbientLight_checkbox.Name = "AmbientLight_checkbox";
			this.AmbientLight_checkbox.Size = new System.Drawing.Size(186, 17);
			this.AmbientLight_checkbox.TabIndex = 49;
			this.AmbientLight_checkbox.Text = "Detect Ambient Light Levels";
			this.AmbientLight_checkbox.UseVisualStyleBackColor = true;
			this.AmbientLight_checkbox.Click += new System.EventHandler(this.AmbientLight_checkbox_Click);
			// 
			// LightThreshold_trackBar
			// 
			this.LightThreshold_trackBar.Location = new System.Drawing.Point(56, 270);
			this.LightThreshold_trackBar.Maximum = 100;
			this.LightThreshold_trackBar.Name = "LightThreshold_trackBar";
			this.LightThreshold_trackBar.Size = new System.Drawing.Size(296, 45);
			this.LightThreshold_trackBar.TabIndex = 50;
			this.LightThreshold_trackBar.TickFrequency = 10;
			this.LightThreshold_trackBar.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.LightThreshold_trackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LightThreshold_trackBar_MouseUp);
			// 
			// Wake_checkBox
			// 
			this.Wake_checkBox.AutoSize = true;
			this.Wake_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Wake_checkBox.Location = new System.Drawing.Point(32, 226);
			this.Wake_checkBox.Name = "Wake_checkBox";
			this.Wake_checkBox.Size = new System.Drawing.Size(186, 17);
			this.Wake_checkBox.TabIndex = 51;
			this.Wake_checkBox.Text = "Wake on proximity or motion";
			this.Wake_checkBox.UseVisualStyleBackColor = true;
			this.Wake_checkBox.Click += new System.EventHandler(this.Wake_checkBox_Click);
			// 
			// AmbientLightLevel_progressBar
			// 
			this.AmbientLightLevel_progressBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.AmbientLightLevel_progressBar.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(0)));
			this.AmbientLightLevel_progressBar.Location = new System.Drawing.Point(64, 341);
			this.AmbientLightLevel_progressBar.Name = "AmbientLightLevel_progressBar";
			this.AmbientLightLevel_progressBar.Size = new System.Drawing.Size(280, 23);
			this.AmbientLightLevel_progressBar.Step = 1;
			this.AmbientLightLevel_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.AmbientLightLevel_progressBar.TabIndex = 53;
			this.AmbientLightLevel_progressBar.Value = 10;
			// 
			// Zero_label
			// 
			this.Zero_label.AutoSize = true;
			this.Zero_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Zero_label.Location = new System.Drawing.Point(61, 317);
			this.Zero_label.Name = "Zero_label";
			this.Zero_label.Size = new System.Drawing.Size(13, 13);
			this.Zero_label.TabIndex = 54;
			this.Zero_label.Text = "0";
			// 
			// Fifty_label
			// 
			this.Fifty_label.AutoSize = true;
			this.Fifty_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Fifty_label.Location = new System.Drawing.Point(192, 317);
			this.Fifty_label.Name = "Fifty_label";
			this.Fifty_label.Size = new System.Drawing.Size(19, 13);
			this.Fifty_label.TabIndex = 55;
			this.Fifty_label.Text = "50";
			// 
			// OneHundred_label
			// 
			this.OneHundred_label.AutoSize = true;
			this.OneHundred_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OneHundred_label.Location = new System.Drawing.Point(323, 317);
			this.OneHundred_label.Name = "OneHundred_label";
			this.OneHundred_label.Size = new System.Drawing.Size(25, 13);
			this.OneHundred_label.TabIndex = 56;
			this.OneHundred_label.Text = "100";
			// 
			// Threshold_label
			// 
			this.Threshold_label.Location = new System.Drawing.Point(-2, 276);
			this.Threshold_label.Name = "Threshold_label";
			this.Threshold_label.Size = new System.Drawing.Size(59, 33);
			this.Threshold_label.TabIndex = 57;
			this.Threshold_label.Text = "Set Threshold";
			this.Threshold_label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// CurrentLevel_label
			// 
			this.CurrentLevel_label.Location = new System.Drawing.Point(0, 339);
			this.CurrentLevel_label.Name = "CurrentLevel_label";
			this.CurrentLevel_label.Size = new System.Drawing.Size(60, 34);
			this.CurrentLevel_label.TabIndex = 58;
			this.CurrentLevel_label.Text = "Current Light Level";
			this.CurrentLevel_label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// checkBox_VolumeFollows
			// 
			this.checkBox_VolumeFollows.AutoSize = true;
			this.checkBox_VolumeFollows.Location = new System.Drawing.Point(32, 191);
			this.checkBox_VolumeFollows.Name = "checkBox_VolumeFollows";
			this.checkBox_VolumeFollows.Size = new System.Drawing.Size(180, 17);
			this.checkBox_VolumeFollows.TabIndex = 59;
			this.checkBox_VolumeFollows.Text = "Volume Control Follows Selected";
			this.checkBox_VolumeFollows.UseVisualStyleBackColor = true;
			this.checkBox_VolumeFollows.Click += new System.EventHandler(this.checkBox_VolumeFollows_Click);
			// 
			// PropertiesControl
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.checkBox_VolumeFollows,
                                                                           this.CurrentLevel_label,
                                                                           this.Threshold_label,
                                                                           this.OneHundred_label,
                                                                           this.Fifty_label,
                                                                           this.Zero_label,
                                                                           this.AmbientLightLevel_progressBar,
                                                                           this.Wake_checkBox,
                                                                           this.LightThreshold_trackBar,
                                                                           this.AmbientLight_checkbox,
                                                                           this.AnimationLabel,
                                                                           this.checkBoxAnimationEnabled,
                                                                           this.buttonSetBacklightPreset,
                                                                           this.numericUpDownBacklightPresetLevel,
                                                                           this.label1,
                                                                           this.buttonSetBacklight,
                                                                           this.numericUpDownBacklightLevel,
                                                                           this.label2});
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(381, 485);
			this.Load += new System.EventHandler(this.PropertiesControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBacklightLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBacklightPresetLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LightThreshold_trackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// This is a write-only switch that shows or hides all eight ambient-light controls
		/// together.
		/// </summary>
		private bool AmbientLightControlsVisible
		{
			set
			{
				AmbientLight_checkbox.Visible = value;
				LightThreshold_trackBar.Visible = value;
				AmbientLightLevel_progressBar.Visible = value;
				Threshold_label.Visible = value;
				CurrentLevel_label.Visible = value;
				Zero_label.Visible = value;
				Fifty_label.Visible = value;
				OneHundred_label.Visible = value;
			}
		}

		private void UpdateDisplay()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerDisplayUpdate(UpdateDisplay));
				return;
			}
			// NumericUpDown.Value requires each backlight level to lie within the control's
			// Minimum..Maximum, which the designer leaves at the defaults of 0 to 100.
			numericUpDownBacklightLevel.Value = m_driver.BacklightLevel;
			numericUpDownBacklightPresetLevel.Value = m_driver.BacklightPresetLevel;

			checkBoxAnimationEnabled.Checked = m_driver.ButtonAnimation;
			
			AmbientLight_checkbox.Checked = m_driver.AmbientLightEnabled;
			LightThreshold_trackBar.Enabled = m_driver.AmbientLightEnabled;
			LightThreshold_trackBar.Value = ThresholdDisplayValue;

			// The bar shows the reading only when detection is on and the reading is valid.
			// Otherwise it drops to 0, so enabled but invalid also shows 0.
			bool ambientLightLevelEnabled = m_driver.AmbientLightEnabled && m_driver.AmbientLightValid;
			AmbientLightLevel_progressBar.Enabled = ambientLightLevelEnabled;
			AmbientLightLevel_progressBar.Value = ( ambientLightLevelEnabled ? (int)m_driver.AmbientLightCurrent : 0);
			
			Wake_checkBox.Checked = m_driver.WakeUpEnabled;

			checkBox_VolumeFollows.Checked = m_driver.VolumeFollowsSelected;
		}

		private void buttonSetBacklight_Click(object sender, EventArgs e)
		{
			m_driver.BacklightLevel = numericUpDownBacklightLevel.Value;
		}

		private void buttonSetBacklightPreset_Click(object sender, EventArgs e)
		{
			m_driver.BacklightPresetLevel = numericUpDownBacklightPresetLevel.Value;	
		}

		/// <summary>
		/// Click, unlike CheckedChanged, is not raised when UpdateDisplay sets Checked in code, so
		/// refreshing never writes back to the driver. By the time Click fires the box has already
		/// toggled, so Checked holds the new state.
		/// </summary>
		private void checkBoxAnimationEnabled_Click(object sender, EventArgs e)
		{
			m_driver.ButtonAnimation = checkBoxAnimationEnabled.Checked;
		}

		private void AmbientLight_checkbox_Click(object sender, EventArgs e)
		{
			m_driver.AmbientLightEnabled = AmbientLight_checkbox.Checked;
		}


		/// <summary>
		/// Converts without scaling between the driver's unsigned threshold and the slider's int,
		/// so a threshold of 35 shows as 35. The slider's 0 to 100 range keeps the uint cast from
		/// wrapping.
		/// </summary>
		private int ThresholdDisplayValue
		{
			get
			{
				return (int)m_driver.AmbientLightThreshold;
			}
			set
			{
				m_driver.AmbientLightThreshold = (uint)value;
			}
		}
		
		/// <summary>
		/// Commits once on mouse release, so a drag sends a single threshold. The Value set in
		/// UpdateDisplay raises no MouseUp and is not echoed back.
		/// </summary>
		private void LightThreshold_trackBar_MouseUp(object sender, MouseEventArgs e)
		{
			ThresholdDisplayValue = LightThreshold_trackBar.Value;
		}

		private void Wake_checkBox_Click(object sender, EventArgs e)
		{
			m_driver.WakeUpEnabled = Wake_checkBox.Checked;
		}

		private void checkBox_VolumeFollows_Click(object sender, EventArgs e)
		{
			m_driver.VolumeFollowsSelected = checkBox_VolumeFollows.Checked;
		}
	}
}
