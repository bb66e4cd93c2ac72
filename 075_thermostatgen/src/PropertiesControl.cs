namespace thermostat_gen
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The thermostat's setup: fan speeds, HVAC modes, buttons and display, calibration and
	/// cutoffs, the stages and the auxiliary stage delays. A change made here is sent at once by
	/// the driver's setters; what the device reports comes back through UpdateDisplay.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private readonly Driver m_driver;
		/// <summary>
		/// Set while OnUpdateDisplay writes the driver's values into the controls, so
		/// OnValueChanged does not send them straight back to the device.
		/// </summary>
		private bool m_updating;
		/// <summary>
		/// Running y position of the next row. Each AddNumeric or AddCombo row advances it by 26.
		/// </summary>
		private int m_top = 8;

		private NumericUpDown nu_HeatFans;
		private NumericUpDown nu_CoolFans;
		private ComboBox cb_Modes;
		private CheckBox ck_Lock;
		private ComboBox cb_Backlight;
		private ComboBox cb_DateMode;
		private ComboBox cb_TimeMode;
		private Button bt_SyncTime;
		private NumericUpDown nu_Calibration;
		private NumericUpDown nu_HeatCutoff;
		private NumericUpDown nu_CoolCutoff;
		private NumericUpDown nu_MinOffTime;
		private NumericUpDown nu_AuxDelay;
		private NumericUpDown nu_AuxCutoffDelay;
		private Label lb_Info;
		/// <summary>
		/// Heat stages 1 to 3, then cool stages 1 to 3, laid out as two rows of three.
		/// </summary>
		private TStatStageControl[] m_stages = new TStatStageControl[6];

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			InitializeComponent();
			// Removed in Dispose with an equal delegate (same target and method). Without that,
			// the driver would keep this control alive.
			m_driver.UpdateDisplay += new UpdateDisplayHandler(OnUpdateDisplay);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_driver.UpdateDisplay -= new UpdateDisplayHandler(OnUpdateDisplay);
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.nu_HeatFans = AddNumeric("nu_HeatFans", "Heating fan speeds:", 1, 3);
			this.nu_CoolFans = AddNumeric("nu_CoolFans", "Cooling fan speeds:", 1, 3);
			this.cb_Modes = AddCombo("cb_Modes", "HVAC modes:", Enum.GetNames(typeof(AllowedModes)));
			this.ck_Lock = new CheckBox();
			this.ck_Lock.Name = "ck_Lock";
			this.ck_Lock.Text = "Lock the buttons";
			this.ck_Lock.SetBounds(160, m_top, 160, 20);
			this.ck_Lock.CheckedChanged += new EventHandler(this.OnValueChanged);
			this.Controls.Add(this.ck_Lock);
			m_top += 26;
			this.cb_Backlight = AddCombo("cb_Backlight", "Backlight:", Enum.GetNames(typeof(Driver.BacklightModes)));
			this.cb_DateMode = AddCombo("cb_DateMode", "Date display:", Enum.GetNames(typeof(Driver.DateDisplayModes)));
			this.cb_TimeMode = AddCombo("cb_TimeMode", "Time display:", Enum.GetNames(typeof(Driver.TimeDisplayModes)));
			this.bt_SyncTime = new Button();
			this.bt_SyncTime.Name = "bt_SyncTime";
			this.bt_SyncTime.Text = "Set the time and date";
			this.bt_SyncTime.SetBounds(160, m_top, 160, 23);
			this.bt_SyncTime.Click += new EventHandler(this.bt_SyncTime_Click);
			this.Controls.Add(this.bt_SyncTime);
			m_top += 30;
			this.nu_Calibration = AddNumeric("nu_Calibration", "Calibration:", m_driver.CalibrationMin, m_driver.CalibrationMax);
			this.nu_HeatCutoff = AddNumeric("nu_HeatCutoff", "Heat cutoff:", 0, m_driver.CutoffMax);
			this.nu_CoolCutoff = AddNumeric("nu_CoolCutoff", "Cool cutoff:", 0, m_driver.CutoffMax);
			this.nu_MinOffTime = AddNumeric("nu_MinOffTime", "Minimum off time (min):", 0, 255);
			this.nu_AuxDelay = AddNumeric("nu_AuxDelay", "Auxiliary stage delay:", 0, 255);
			this.nu_AuxCutoffDelay = AddNumeric("nu_AuxCutoffDelay", "Auxiliary cutoff delay:", 0, 255);
			TStatStage[] stages = { m_driver.HeatStage1, m_driver.HeatStage2, m_driver.HeatStage3, m_driver.CoolStage1, m_driver.CoolStage2, m_driver.CoolStage3 };
			for (int i = 0; i < stages.Length; i++)
			{
				m_stages[i] = new TStatStageControl();
				m_stages[i].Name = "stage" + (i + 1);
				// Placed by its own size, which grows with the font (the stage control scales itself).
				m_stages[i].Location = new Point(8 + (i % 3) * (m_stages[i].Width + 6), m_top + (i / 3) * (m_stages[i].Height + 6));
				m_stages[i].AttachStage(m_driver, stages[i]);
				this.Controls.Add(m_stages[i]);
			}
			m_top = m_stages[5].Bottom + 8;
			this.lb_Info = new Label();
			this.lb_Info.Name = "lb_Info";
			this.lb_Info.SetBounds(8, m_top, 360, 48);
			this.Controls.Add(this.lb_Info);
			this.AutoScroll = true;
			this.BackColor = Color.White;
			this.Name = "PropertiesControl";
			this.Size = new Size(Math.Max(380, m_stages[2].Right + 8), m_top + 56);
			this.Load += new EventHandler(this.PropertiesControl_Load);
			this.ResumeLayout(false);
		}

		private void AddLabel(string text)
		{
			Label label = new Label();
			label.Text = text;
			label.TextAlign = ContentAlignment.MiddleRight;
			label.SetBounds(8, m_top, 148, 20);
			this.Controls.Add(label);
		}

		private NumericUpDown AddNumeric(string name, string text, int min, int max)
		{
			AddLabel(text);
			NumericUpDown nu = new NumericUpDown();
			nu.Name = name;
			nu.Minimum = min;
			nu.Maximum = max;
			nu.SetBounds(160, m_top, 80, 20);
			nu.ValueChanged += new EventHandler(this.OnValueChanged);
			this.Controls.Add(nu);
			m_top += 26;
			return nu;
		}

		private ComboBox AddCombo(string name, string text, string[] items)
		{
			AddLabel(text);
			ComboBox cb = new ComboBox();
			cb.Name = name;
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.Items.AddRange(items);
			cb.SetBounds(160, m_top, 160, 21);
			cb.SelectedIndexChanged += new EventHandler(this.OnValueChanged);
			this.Controls.Add(cb);
			m_top += 26;
			return cb;
		}

		private void PropertiesControl_Load(object sender, EventArgs e)
		{
			// Shows what the driver holds now. Fresh values from the device arrive later through
			// UpdateDisplay.
			m_driver.QuerySettings();
			OnUpdateDisplay();
		}

		/// <summary>Shows the driver's settings; only what the thermostat can do is enabled.</summary>
		private void OnUpdateDisplay()
		{
			// The driver may raise UpdateDisplay off the UI thread, so the call is queued onto the
			// control's thread.
			if (InvokeRequired)
			{
				BeginInvoke(new UpdateDisplayHandler(OnUpdateDisplay));
				return;
			}
			m_updating = true;
			try
			{
				nu_HeatFans.Enabled = m_driver.CanChangeFanCount && m_driver.CanHeat;
				nu_CoolFans.Enabled = m_driver.CanChangeFanCount && m_driver.CanCool;
				// Fan speeds range from 1 to 3. A reported 0 is shown as 1, because setting Value
				// below Minimum throws.
				nu_HeatFans.Value = Math.Max(nu_HeatFans.Minimum, m_driver.HeatingFanSpeeds);
				nu_CoolFans.Value = Math.Max(nu_CoolFans.Minimum, m_driver.CoolingFanSpeeds);
				cb_Modes.Enabled = m_driver.CanChangeHvacModes;
				// Items come from Enum.GetNames, so the enum's ToString matches an item for a
				// defined value.
				cb_Modes.SelectedItem = m_driver.CurrentAllowedModes.ToString();
				ck_Lock.Enabled = m_driver.CanLockButtons;
				ck_Lock.Checked = m_driver.ButtonsLocked;
				cb_Backlight.Enabled = m_driver.CanSetBacklight;
				cb_Backlight.SelectedItem = m_driver.CurBacklightMode.ToString();
				cb_DateMode.Enabled = cb_TimeMode.Enabled = bt_SyncTime.Enabled = m_driver.HasTimeSettings;
				cb_DateMode.SelectedItem = m_driver.CurDateDisplayMode.ToString();
				cb_TimeMode.SelectedItem = m_driver.CurTimeDisplayMode.ToString();
				// Minimum and Maximum are set before Value so the device's value is within range.
				// Any clamping this causes is suppressed by m_updating.
				nu_Calibration.Minimum = m_driver.CalibrationMin;
				nu_Calibration.Maximum = m_driver.CalibrationMax;
				nu_Calibration.Value = m_driver.Calibration;
				nu_HeatCutoff.Maximum = nu_CoolCutoff.Maximum = m_driver.CutoffMax;
				nu_HeatCutoff.Value = m_driver.HeatCutoff;
				nu_CoolCutoff.Value = m_driver.CoolCutoff;
				nu_MinOffTime.Value = m_driver.StageMinimumOffTime;
				nu_AuxDelay.Value = m_driver.AuxStageDelay;
				nu_AuxCutoffDelay.Value = m_driver.AuxStageCutoffDelay;
				foreach (TStatStageControl stage in m_stages)
					stage.UpdateAllFields();
				// The \n breaks split the label into three lines within its 48-pixel height.
				lb_Info.Text = string.Format("Firmware: {0}\nMAC address: {1}\nBattery: {2}", m_driver.FirmwareVersion, m_driver.MacAddress, m_driver.BatteryLevelString);
			}
			finally
			{
				m_updating = false;
			}
		}

		/// <summary>Hands a user's change to the driver, which sends it to the device.</summary>
		private void OnValueChanged(object sender, EventArgs e)
		{
			if (m_updating)
				return;
			// The combo items are enum names, so Enum.Parse turns the selection back into the same
			// value.
			if (sender == nu_HeatFans)
				m_driver.HeatingFanSpeeds = (uint)nu_HeatFans.Value;
			else if (sender == nu_CoolFans)
				m_driver.CoolingFanSpeeds = (uint)nu_CoolFans.Value;
			else if (sender == cb_Modes)
				m_driver.CurrentAllowedModes = (AllowedModes)Enum.Parse(typeof(AllowedModes), (string)cb_Modes.SelectedItem);
			else if (sender == ck_Lock)
				m_driver.ButtonsLocked = ck_Lock.Checked;
			else if (sender == cb_Backlight)
				m_driver.CurBacklightMode = (Driver.BacklightModes)Enum.Parse(typeof(Driver.BacklightModes), (string)cb_Backlight.SelectedItem);
			else if (sender == cb_DateMode)
				m_driver.CurDateDisplayMode = (Driver.DateDisplayModes)Enum.Parse(typeof(Driver.DateDisplayModes), (string)cb_DateMode.SelectedItem);
			else if (sender == cb_TimeMode)
				m_driver.CurTimeDisplayMode = (Driver.TimeDisplayModes)Enum.Parse(typeof(Driver.TimeDisplayModes), (string)cb_TimeMode.SelectedItem);
			else if (sender == nu_Calibration)
				m_driver.Calibration = (int)nu_Calibration.Value;
			else if (sender == nu_HeatCutoff)
				m_driver.HeatCutoff = (int)nu_HeatCutoff.Value;
			else if (sender == nu_CoolCutoff)
				m_driver.CoolCutoff = (int)nu_CoolCutoff.Value;
			else if (sender == nu_MinOffTime)
				m_driver.StageMinimumOffTime = (uint)nu_MinOffTime.Value;
			else if (sender == nu_AuxDelay)
				m_driver.AuxStageDelay = (uint)nu_AuxDelay.Value;
			else if (sender == nu_AuxCutoffDelay)
				m_driver.AuxStageCutoffDelay = (uint)nu_AuxCutoffDelay.Value;
		}

		private void bt_SyncTime_Click(object sender, EventArgs e)
		{
			m_driver.SyncTimeAndDate();
		}
	}
}
