/*
 * Edits one intercom device's settings (answer mode, privacy, ring, navigator exclusion,
 * microphone and speaker volume) in a WinForms panel. UpdateValues copies an IntercomDevice into
 * the controls and records its device id, and GetState reads the controls back into a new
 * IntercomDevice. Every control's change handler calls dataChanged, which flags both this control
 * and the owning ViewControl page as needing a save. The constructor loads values before storing
 * the ViewControl, so change events raised during that first load set no flags.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario;
using Quasario.Designer.Controls;
using Quasario.Client;
using Quasario.Common;

namespace calvilio
{
	public class IntercomSettings : UserControl
	{
		/// <summary>
		/// Stays null until the constructor has run UpdateValues; dataChanged depends on that to
		/// ignore changes made while loading.
		/// </summary>
		private readonly ViewControl m_viewControl;
		private int m_deviceID;
		private Container components;

		private enum IntercomState
		{
			Idle,
			AnswerPending,
			Busy,
			Monitor,
		};

		/// <summary>
		/// The enum ordinals are the stored integers: AutoAnswer 0, ManualAnswer 1, DoNotDisturb 2.
		/// </summary>
		private enum IntercomAnswerSetting
		{
			AutoAnswer,
			ManualAnswer,
			DoNotDisturb,
		}

		/// <summary>
		/// Privacy is 0 and None is 1, so a stored privacy value of 0 means privacy is on;
		/// RingSetting works the same way, with NoRing as 0.
		/// </summary>
		private enum IntercomPrivacySetting
		{
			Privacy,
			None,
		}

		private enum RingSetting
		{
			NoRing,
			SystemDefaultRing,
		}

		private Panel panel1;
		private GradientPanel gradientPanel1;
		public TrackBar trackBarMicrophone;
		private Label label2;
		public NumericUpDown numericUpDownSpeaker;
		public TrackBar trackBarSpeaker;
		private Label label1;
        private CheckBox checkBox_Privacy;
        private RadioButton radioButtonDND;
        private RadioButton radioButtonAuto;
        private RadioButton radioButtonManual;
        private Label label3;
        private CheckBox checkBox_ExcludeFromNavigator;
        private CheckBox checkBoxRingDisabled;
		private bool controlNeedsSave;
		public NumericUpDown numericUpDownMicrophone;

		public bool ControlNeedsSave
		{
			get { return controlNeedsSave; }
			set { controlNeedsSave = value; }
		}

		/// <summary>
		/// Hides Object.ToString instead of overriding it, so only a call through an
		/// IntercomSettings reference reaches this room-then-device text.
		/// </summary>
		public new string ToString()
		{
			Device device = C4System.Instance.ItemManager.DeviceFromID(m_deviceID);
			if (device != null)
				return device.Room.ToString() + "->" + device.Name;

			return "Unknown";
		}

		public string deviceName
		{
			get
			{
				Device device = C4System.Instance.ItemManager.DeviceFromID(m_deviceID);
				if (device != null)
					return device.Name;

				return "Unknown";
			}
		}

		public int deviceId
		{
			get
			{
				return m_deviceID;
			}
		}

		public string roomName
		{
			get
			{
				Device device = C4System.Instance.ItemManager.DeviceFromID(m_deviceID);
				if (device != null)
					return device.Room.ToString();

				return "Unknown";
			}
		}

		public IntercomDevice GetState()
		{
			// If no radio button is checked, the answer setting stays 0, which is AutoAnswer.
			int nAnswerSetting = 0;

			// Auto
			if(radioButtonAuto.Checked)
			{
				nAnswerSetting = (int)IntercomAnswerSetting.AutoAnswer;
			}
			// Manual
			else if(radioButtonManual.Checked)
			{
				nAnswerSetting = (int)IntercomAnswerSetting.ManualAnswer;
			}
			// DND
			else if(radioButtonDND.Checked)
			{
				nAnswerSetting = (int)IntercomAnswerSetting.DoNotDisturb;
			}

			// Privacy
			IntercomPrivacySetting nPrivacySetting;
			if(checkBox_Privacy.Checked)
			{
				nPrivacySetting = IntercomPrivacySetting.Privacy;
			}
			else
			{
				nPrivacySetting = IntercomPrivacySetting.None;
			}
			// Ring
			RingSetting nRingSetting;
			if(checkBoxRingDisabled.Checked)
			{
				nRingSetting = RingSetting.NoRing;
			}
			else
			{
				nRingSetting = RingSetting.SystemDefaultRing;
			}

			// The current state is always sent as 0, and the names are looked up by device id at
			// call time, so each becomes "Unknown" if the device is no longer found.
			IntercomDevice icDev = new IntercomDevice(nAnswerSetting, Convert.ToInt32(nPrivacySetting), Convert.ToInt32(nRingSetting), 0, m_deviceID, deviceName, roomName, trackBarMicrophone.Value, trackBarSpeaker.Value, checkBox_ExcludeFromNavigator.Checked);

			return icDev;
		}

		public void UpdateValues(IntercomDevice icDev)
		{
			SuspendLayout();

			// Setting the spin box fires its ValueChanged handler, which already moves the
			// trackbar; the next line then finds it equal. A volume outside 0..100 makes these
			// setters throw.
			numericUpDownSpeaker.Value = Convert.ToDecimal(icDev.m_speakerVol);
			trackBarSpeaker.Value = icDev.m_speakerVol;
			numericUpDownMicrophone.Value = Convert.ToDecimal(icDev.m_micVol);
			trackBarMicrophone.Value = icDev.m_micVol;

			checkBox_Privacy.Checked = (icDev.m_privacySetting == Convert.ToInt32(IntercomPrivacySetting.Privacy));
			checkBoxRingDisabled.Checked = (icDev.m_ringSetting == Convert.ToInt32(RingSetting.NoRing));

			// Auto
			if(icDev.m_answerSetting == Convert.ToInt32(IntercomAnswerSetting.AutoAnswer))
			{
				radioButtonAuto.Checked = true;
			}
			// Manual
			else if(icDev.m_answerSetting == Convert.ToInt32(IntercomAnswerSetting.ManualAnswer))
			{
				radioButtonManual.Checked = true;
			}
			// DND
			else if(icDev.m_answerSetting == Convert.ToInt32(IntercomAnswerSetting.DoNotDisturb))
			{
				radioButtonDND.Checked = true;
			}

			// Must be set before the header text is built, because ToString looks up the device by
			// this id.
			m_deviceID = icDev.m_idDevice;
			gradientPanel1.Text = this.ToString();
			checkBox_ExcludeFromNavigator.Checked = icDev.m_excludeFromNav;
			ResumeLayout();
		}

		public IntercomSettings(ViewControl viewControl, IntercomDevice icDev)
		{
			SetStyle( ControlStyles.ResizeRedraw, true );
			SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |	ControlStyles.DoubleBuffer, true );

			InitializeComponent();

			// m_viewControl is still null here, so change events fired by the load do not mark
			// anything as changed.
			UpdateValues(icDev);
			m_viewControl = viewControl;
			// Clears the page flag after loading, so a freshly built control leaves the page
			// clean.
			m_viewControl.PageNeedsSave = false;
		}

		/// Clean Up Any Resources Being Used
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer Stuff -----------------------------------------
		/// <summary>
		/// Both trackbars run 0..100 with ticks every 10, and both spin boxes step by 4 within
		/// their default 0..100 range, so each pair shares one range.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox_ExcludeFromNavigator = new System.Windows.Forms.CheckBox();
            this.radioButtonDND = new System.Windows.Forms.RadioButton();
            this.radioButtonAuto = new System.Windows.Forms.RadioButton();
            this.radioButtonManual = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox_Privacy = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownSpeaker = new System.Windows.Forms.NumericUpDown();
            this.trackBarSpeaker = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownMicrophone = new System.Windows.Forms.NumericUpDown();
            this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
            this.trackBarMicrophone = new System.Windows.Forms.TrackBar();
            this.checkBoxRingDisabled = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSpeaker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSpeaker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMicrophone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMicrophone)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.checkBoxRingDisabled);
            this.panel1.Controls.Add(this.checkBox_ExcludeFromNavigator);
            this.panel1.Controls.Add(this.radioButtonDND);
            this.panel1.Controls.Add(this.radioButtonAuto);
            this.panel1.Controls.Add(this.radioButtonManual);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.checkBox_Privacy);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.numericUpDownSpeaker);
            this.panel1.Controls.Add(this.trackBarSpeaker);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.numericUpDownMicrophone);
            this.panel1.Controls.Add(this.gradientPanel1);
            this.panel1.Controls.Add(this.trackBarMicrophone);
            this.panel1.Location = new System.Drawing.Point(3, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(267, 198);
            this.panel1.TabIndex = 8;
            // 
            // checkBox_ExcludeFromNavigator
            // 
            this.checkBox_ExcludeFromNavigator.Location = new System.Drawing.Point(5, 27);
            this.checkBox_ExcludeFromNavigator.Name = "checkBox_ExcludeFromNavigator";
            this.checkBox_ExcludeFromNavigator.Size = new System.Drawing.Size(103, 35);
            this.checkBox_ExcludeFromNavigator.TabIndex = 40;
            this.checkBox_ExcludeFromNavigator.Text = "Exclude from Navigator";
            this.checkBox_ExcludeFromNavigator.UseVisualStyleBackColor = true;
            this.checkBox_ExcludeFromNavigator.CheckedChanged += new System.EventHandler(this.checkBox_ExcludeFromNavigator_CheckedChanged);
            // 
            // radioButtonDND
            // 
            this.radioButtonDND.AutoSize = true;
            this.radioButtonDND.Location = new System.Drawing.Point(12, 170);
            this.radioButtonDND.Name = "radioButtonDND";
            this.radioButtonDND.Size = new System.Drawing.Size(95, 17);
            this.radioButtonDND.TabIndex = 39;
            this.radioButtonDND.TabStop = true;
            this.radioButtonDND.Text = "Do Not Disturb";
            this.radioButtonDND.UseVisualStyleBackColor = true;
            this.radioButtonDND.CheckedChanged += new System.EventHandler(this.radioButtonDND_CheckedChanged);
            // 
            // radioButtonAuto
            // 
            this.radioButtonAuto.AutoSize = true;
            this.radioButtonAuto.Location = new System.Drawing.Point(12, 148);
            this.radioButtonAuto.Name = "radioButtonAuto";
            this.radioButtonAuto.Size = new System.Drawing.Size(47, 17);
            this.radioButtonAuto.TabIndex = 38;
            this.radioButtonAuto.TabStop = true;
            this.radioButtonAuto.Text = "Auto";
            this.radioButtonAuto.UseVisualStyleBackColor = true;
            this.radioButtonAuto.CheckedChanged += new System.EventHandler(this.radioButtonAuto_CheckedChanged);
            // 
            // radioButtonManual
            // 
            this.radioButtonManual.AutoSize = true;
            this.radioButtonManual.Location = new System.Drawing.Point(12, 126);
            this.radioButtonManual.Name = "radioButtonManual";
            this.radioButtonManual.Size = new System.Drawing.Size(60, 17);
            this.radioButtonManual.TabIndex = 37;
            this.radioButtonManual.TabStop = true;
            this.radioButtonManual.Text = "Manual";
            this.radioButtonManual.UseVisualStyleBackColor = true;
            this.radioButtonManual.CheckedChanged += new System.EventHandler(this.radioButtonManual_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 36;
            this.label3.Text = "Answer Mode";
            // 
            // checkBox_Privacy
            // 
            this.checkBox_Privacy.AutoSize = true;
            this.checkBox_Privacy.Location = new System.Drawing.Point(5, 62);
            this.checkBox_Privacy.Name = "checkBox_Privacy";
            this.checkBox_Privacy.Size = new System.Drawing.Size(61, 17);
            this.checkBox_Privacy.TabIndex = 35;
            this.checkBox_Privacy.Text = "Privacy";
            this.checkBox_Privacy.UseVisualStyleBackColor = true;
            this.checkBox_Privacy.CheckedChanged += new System.EventHandler(this.checkBox_Privacy_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(203, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 34;
            this.label2.Text = "Speaker";
            // 
            // numericUpDownSpeaker
            // 
            this.numericUpDownSpeaker.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDownSpeaker.Location = new System.Drawing.Point(203, 170);
            this.numericUpDownSpeaker.Name = "numericUpDownSpeaker";
            this.numericUpDownSpeaker.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownSpeaker.TabIndex = 33;
            this.numericUpDownSpeaker.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownSpeaker.ValueChanged += new System.EventHandler(this.numericUpDownSpeaker_ValueChanged);
            // 
            // trackBarSpeaker
            // 
            this.trackBarSpeaker.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.trackBarSpeaker.Cursor = System.Windows.Forms.Cursors.Hand;
            this.trackBarSpeaker.LargeChange = 10;
            this.trackBarSpeaker.Location = new System.Drawing.Point(203, 40);
            this.trackBarSpeaker.Maximum = 100;
            this.trackBarSpeaker.Name = "trackBarSpeaker";
            this.trackBarSpeaker.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarSpeaker.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBarSpeaker.Size = new System.Drawing.Size(45, 128);
            this.trackBarSpeaker.TabIndex = 32;
            this.trackBarSpeaker.TabStop = false;
            this.trackBarSpeaker.Tag = "";
            this.trackBarSpeaker.TickFrequency = 10;
            this.trackBarSpeaker.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarSpeaker.Scroll += new System.EventHandler(this.trackBarSpeaker_Scroll);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(124, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "Microphone";
            // 
            // numericUpDownMicrophone
            // 
            this.numericUpDownMicrophone.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDownMicrophone.Location = new System.Drawing.Point(124, 170);
            this.numericUpDownMicrophone.Name = "numericUpDownMicrophone";
            this.numericUpDownMicrophone.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownMicrophone.TabIndex = 2;
            this.numericUpDownMicrophone.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownMicrophone.ValueChanged += new System.EventHandler(this.numericUpDownMicrophone_ValueChanged);
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.HasBottomBorder = true;
            this.gradientPanel1.HasTopBorder = false;
            this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.Blue;
            this.gradientPanel1.Size = new System.Drawing.Size(265, 23);
            this.gradientPanel1.TabIndex = 22;
            // 
            // trackBarMicrophone
            // 
            this.trackBarMicrophone.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.trackBarMicrophone.Cursor = System.Windows.Forms.Cursors.Hand;
            this.trackBarMicrophone.LargeChange = 10;
            this.trackBarMicrophone.Location = new System.Drawing.Point(124, 40);
            this.trackBarMicrophone.Maximum = 100;
            this.trackBarMicrophone.Name = "trackBarMicrophone";
            this.trackBarMicrophone.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarMicrophone.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBarMicrophone.Size = new System.Drawing.Size(45, 128);
            this.trackBarMicrophone.TabIndex = 1;
            this.trackBarMicrophone.TabStop = false;
            this.trackBarMicrophone.Tag = "";
            this.trackBarMicrophone.TickFrequency = 10;
            this.trackBarMicrophone.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarMicrophone.Scroll += new System.EventHandler(this.trackBarMicrophone_Scroll);
            // 
            // checkBoxRingDisabled
            // 
            this.checkBoxRingDisabled.AutoSize = true;
            this.checkBoxRingDisabled.Location = new System.Drawing.Point(5, 85);
            this.checkBoxRingDisabled.Name = "checkBoxRingDisabled";
            this.checkBoxRingDisabled.Size = new System.Drawing.Size(92, 17);
            this.checkBoxRingDisabled.TabIndex = 41;
            this.checkBoxRingDisabled.Text = "Ring Disabled";
            this.checkBoxRingDisabled.UseVisualStyleBackColor = true;
            this.checkBoxRingDisabled.CheckedChanged += new System.EventHandler(this.checkBoxRingDisabled_CheckedChanged);
            // 
            // IntercomSettings
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "IntercomSettings";
            this.Size = new System.Drawing.Size(273, 202);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSpeaker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSpeaker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMicrophone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMicrophone)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		// 
		// DataChanged
		// Track changes and tell parent page to save state
		private void dataChanged()
		{
			// The null check makes events during construction harmless, since the view is attached
			// only after the first UpdateValues.
			if (m_viewControl != null)
			{
				controlNeedsSave = true;
				m_viewControl.PageNeedsSave = true;
			}
		}
		private void trackBarMicrophone_Scroll(object sender, EventArgs e)
		{
			dataChanged();
			// Setting the spin box raises its ValueChanged, which compares again, finds the values
			// equal and stops. Example: a drag to 37 sets the spin box to 37, and the handler sees
			// 37 equal to 37.
			if((decimal)trackBarMicrophone.Value != numericUpDownMicrophone.Value)
			{
				numericUpDownMicrophone.Value = (decimal)trackBarMicrophone.Value;
			}
		}

		private void numericUpDownMicrophone_ValueChanged(object sender, EventArgs e)
		{
			dataChanged();
			if((decimal)trackBarMicrophone.Value != numericUpDownMicrophone.Value)
			{
				// A programmatic trackbar change does not raise Scroll, so this cannot loop back.
				trackBarMicrophone.Value = Convert.ToInt32(numericUpDownMicrophone.Value);
			}
		}

		private void trackBarSpeaker_Scroll(object sender, EventArgs e)
		{
			dataChanged();
			if((decimal)trackBarSpeaker.Value != numericUpDownSpeaker.Value)
			{
				numericUpDownSpeaker.Value = (decimal)trackBarSpeaker.Value;
			}
		}

		private void numericUpDownSpeaker_ValueChanged(object sender, EventArgs e)
		{
			dataChanged();
			if((decimal)trackBarSpeaker.Value != numericUpDownSpeaker.Value)
			{
				trackBarSpeaker.Value = Convert.ToInt32(numericUpDownSpeaker.Value);
			}
		}

        private void checkBox_ExcludeFromNavigator_CheckedChanged(object sender, EventArgs e)
        {
            dataChanged();
            // Checking exclusion disables every other input but keeps its value; GetState still
            // reads the disabled controls.
            checkBox_Privacy.Enabled = !checkBox_ExcludeFromNavigator.Checked;
            checkBoxRingDisabled.Enabled = !checkBox_ExcludeFromNavigator.Checked;
            radioButtonManual.Enabled = !checkBox_ExcludeFromNavigator.Checked;
            radioButtonAuto.Enabled = !checkBox_ExcludeFromNavigator.Checked;
            radioButtonDND.Enabled = !checkBox_ExcludeFromNavigator.Checked;
            trackBarMicrophone.Enabled = !checkBox_ExcludeFromNavigator.Checked;
            numericUpDownMicrophone.Enabled = !checkBox_ExcludeFromNavigator.Checked;
            trackBarSpeaker.Enabled = !checkBox_ExcludeFromNavigator.Checked;
            numericUpDownSpeaker.Enabled = !checkBox_ExcludeFromNavigator.Checked;
        }

        private void checkBox_Privacy_CheckedChanged(object sender, EventArgs e)
        {
            dataChanged();
        }

        private void radioButtonManual_CheckedChanged(object sender, EventArgs e)
        {
            dataChanged();
        }

        private void radioButtonAuto_CheckedChanged(object sender, EventArgs e)
        {
            dataChanged();
        }

        private void radioButtonDND_CheckedChanged(object sender, EventArgs e)
        {
            dataChanged();
        }

        private void checkBoxRingDisabled_CheckedChanged(object sender, EventArgs e)
        {
            dataChanged();
        }
	}

    /// <summary>
    /// Holds one device's settings as plain integers matching the private enums in
    /// IntercomSettings; the names are fixed when it is constructed.
    /// </summary>
    public class IntercomDevice
    {
        public int m_answerSetting;
        public int m_privacySetting;
        public int m_ringSetting;
        public int m_currentState;
        public int m_idDevice;
        private string m_deviceName;
        private string m_roomName;

        public int m_micVol;
        public int m_speakerVol;
        public bool m_excludeFromNav;

        // Constructor
        public IntercomDevice(int answerSetting, int privacySetting, int ringSetting, int currentState,
            int idDevice, string deviceName, string roomName, int micVol, int speakerVol, bool excludeFromNav)
        {
            m_answerSetting = answerSetting;
            m_privacySetting = privacySetting;
            m_ringSetting = ringSetting;
            m_currentState = currentState;

            m_idDevice = idDevice;
            m_deviceName = deviceName;
            m_roomName = roomName;

            m_micVol = micVol;
            m_speakerVol = speakerVol;
            m_excludeFromNav = excludeFromNav;
        }

        // ToString
        public override string ToString()
        {
            return Text;
        }

        // Text
        public string Text
        {
            get
            {
                // Gives the same room-then-device form as IntercomSettings.ToString, but from the
                // stored names, not a fresh lookup.
                return m_roomName + "->" + m_deviceName;
            }
        }
    }
} // namespace calvilio
