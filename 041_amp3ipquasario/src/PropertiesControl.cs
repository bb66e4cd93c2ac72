using System;
using System.Windows.Forms;

namespace amp3_ip_quasario
{
	/// <summary>
	/// The amplifier's properties: input lock, power saving, volume curve, and per output the maximum
	/// volume, the equalizer bands and bass/treble, which can be copied to other outputs. It asks the
	/// amplifier for its status when shown and sends each change the user makes.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private readonly Driver m_driver;
		// Set while the controls show the driver's values, so that showing them sends nothing.
		private bool m_Updating;
		private CheckBox InputsLocked_checkBox;
		private CheckBox GreenMode_checkBox;
		private ComboBox VolumeCurve_comboBox;
		private ComboBox Output_comboBox;
		private NumericUpDown MaxVolume_numericUpDown;
		private ComboBox Band_comboBox;
		private NumericUpDown BandGain_numericUpDown;
		private NumericUpDown BandFreq_numericUpDown;
		private NumericUpDown BandQFactor_numericUpDown;
		private NumericUpDown BassGain_numericUpDown;
		private NumericUpDown TrebleGain_numericUpDown;
		private Button ApplyTo_button;
		private TextBox DeviceFirmware_textbox;
		private TextBox ZigbeeFirmware_textbox;

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			InitializeComponent();
		}

		/// <summary>
		/// Handlers are attached only after every control is built and filled. The band list shares
		/// Output_SelectedIndexChanged, because picking another band only needs the shown values
		/// redrawn.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.InputsLocked_checkBox = AddCheckBox("InputsLocked_checkBox", "Inputs Locked", 8);
			this.GreenMode_checkBox = AddCheckBox("GreenMode_checkBox", "Power Saving Mode", 32);
			this.GreenMode_checkBox.Visible = m_driver.GreenModeSupported;
			this.VolumeCurve_comboBox = AddComboBox("VolumeCurve_comboBox", "Volume Curve", 56);
			this.VolumeCurve_comboBox.Items.AddRange(new object[] { VolCurveType.SPEAKER_POINT, VolCurveType.VIRTUAL_POINT });
			this.Output_comboBox = AddComboBox("Output_comboBox", "Output", 88);
			// Wide enough for an output's room: "Output Zone 8 (Living Room)".
			this.Output_comboBox.Width = 220;
			this.MaxVolume_numericUpDown = AddNumeric("MaxVolume_numericUpDown", "Maximum Volume", 120, 0, 100);
			this.Band_comboBox = AddComboBox("Band_comboBox", "Equalizer Band", 152);
			for (int b = 0; b < OutputSettings.BandCount; b++)
			{
				this.Band_comboBox.Items.Add("Band " + (b + 1));
			}
			this.BandGain_numericUpDown = AddNumeric("BandGain_numericUpDown", "Band Gain", 184, -12, 12);
			this.BandFreq_numericUpDown = AddNumeric("BandFreq_numericUpDown", "Band Frequency", 216, 0, 255);
			this.BandQFactor_numericUpDown = AddNumeric("BandQFactor_numericUpDown", "Band Q Factor", 248, 0, 255);
			this.BassGain_numericUpDown = AddNumeric("BassGain_numericUpDown", "Bass", 280, -12, 12);
			this.TrebleGain_numericUpDown = AddNumeric("TrebleGain_numericUpDown", "Treble", 312, -12, 12);
			this.ApplyTo_button = new Button();
			this.ApplyTo_button.Name = "ApplyTo_button";
			this.ApplyTo_button.Text = "Apply To...";
			this.ApplyTo_button.SetBounds(136, 344, 120, 24);
			this.ApplyTo_button.Click += new EventHandler(this.ApplyTo_button_Click);
			this.Controls.Add(this.ApplyTo_button);
			this.DeviceFirmware_textbox = AddTextBox("DeviceFirmware_textbox", "Device Firmware", 384);
			this.ZigbeeFirmware_textbox = AddTextBox("ZigbeeFirmware_textbox", "Zigbee Firmware", 416);
			this.ZigbeeFirmware_textbox.Visible = m_driver.ZigbeeSupported;
			this.InputsLocked_checkBox.CheckedChanged += new EventHandler(this.InputsLocked_CheckedChanged);
			this.GreenMode_checkBox.CheckedChanged += new EventHandler(this.GreenMode_CheckedChanged);
			this.VolumeCurve_comboBox.SelectedIndexChanged += new EventHandler(this.VolumeCurve_SelectedIndexChanged);
			this.Output_comboBox.SelectedIndexChanged += new EventHandler(this.Output_SelectedIndexChanged);
			this.Band_comboBox.SelectedIndexChanged += new EventHandler(this.Output_SelectedIndexChanged);
			this.MaxVolume_numericUpDown.ValueChanged += new EventHandler(this.MaxVolume_ValueChanged);
			this.BandGain_numericUpDown.ValueChanged += new EventHandler(this.Band_ValueChanged);
			this.BandFreq_numericUpDown.ValueChanged += new EventHandler(this.Band_ValueChanged);
			this.BandQFactor_numericUpDown.ValueChanged += new EventHandler(this.Band_ValueChanged);
			this.BassGain_numericUpDown.ValueChanged += new EventHandler(this.Shelf_ValueChanged);
			this.TrebleGain_numericUpDown.ValueChanged += new EventHandler(this.Shelf_ValueChanged);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(272, 448);
			this.Load += new EventHandler(this.PropertiesLoad);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The label sits 3 pixels below the control's top so its text lines up with the control
		/// beside it at x 136.
		/// </summary>
		private void AddLabel(string text, int top)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(8, top + 3, 128, 16);
			this.Controls.Add(label);
		}

		private CheckBox AddCheckBox(string name, string text, int top)
		{
			CheckBox box = new CheckBox();
			box.Name = name;
			box.Text = text;
			box.SetBounds(8, top, 248, 24);
			this.Controls.Add(box);
			return box;
		}

		private ComboBox AddComboBox(string name, string text, int top)
		{
			AddLabel(text, top);
			ComboBox box = new ComboBox();
			box.Name = name;
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.SetBounds(136, top, 120, 21);
			this.Controls.Add(box);
			return box;
		}

		private NumericUpDown AddNumeric(string name, string text, int top, int min, int max)
		{
			AddLabel(text, top);
			NumericUpDown numeric = new NumericUpDown();
			numeric.Name = name;
			numeric.Minimum = min;
			numeric.Maximum = max;
			numeric.SetBounds(136, top, 120, 20);
			this.Controls.Add(numeric);
			return numeric;
		}

		private TextBox AddTextBox(string name, string text, int top)
		{
			AddLabel(text, top);
			TextBox box = new TextBox();
			box.Name = name;
			box.ReadOnly = true;
			box.SetBounds(136, top, 120, 20);
			this.Controls.Add(box);
			return box;
		}

		/// <summary>
		/// The driver's cached values are shown first. The handler is attached before the status
		/// query so that its answer is not missed.
		/// </summary>
		private void PropertiesLoad(object sender, EventArgs e)
		{
			m_driver.OnPropertyChanged += new EventHandlerProperty(OnPropertyChanged);
			ShowDriverValues();
			m_driver.SendStatusQuery();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// BeginInvoke returns at once, so the driver's thread never waits on the UI; the call
		/// comes back here on the UI thread. prop and fromDriver are not used, and every change
		/// redraws all values.
		/// </summary>
		private void OnPropertyChanged(Property prop, bool fromDriver)
		{
			// The driver's answers may come on another thread.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerProperty(OnPropertyChanged), new object[] { prop, fromDriver });
				return;
			}
			ShowDriverValues();
		}

		/// <summary>
		/// With nothing selected the index is -1, which is read as output 0. The band getter does
		/// the same.
		/// </summary>
		private OutputSettings SelectedOutput
		{
			get { return m_driver.GetOutputSetting(Math.Max(Output_comboBox.SelectedIndex, 0)); }
		}

		private EQSettings SelectedBand
		{
			get { return SelectedOutput.GetEQSettings(Math.Max(Band_comboBox.SelectedIndex, 0)); }
		}

		/// <summary>
		/// The Value setter throws outside Minimum..Maximum, so the driver's value is clipped
		/// first: a gain of 15 shows as 12.
		/// </summary>
		private static void SetValue(NumericUpDown numeric, int value)
		{
			numeric.Value = Amp3Utils.Clip(value, (int)numeric.Minimum, (int)numeric.Maximum);
		}

		/// <summary>
		/// m_Updating keeps every Changed handler below from sending values that are only being
		/// shown.
		/// </summary>
		private void ShowDriverValues()
		{
			m_Updating = true;
			InputsLocked_checkBox.Checked = m_driver.InputsAreLocked;
			GreenMode_checkBox.Checked = m_driver.GreenModeStatus != 0;
			// The list holds only the two curve types, so any other value shows as VIRTUAL_POINT.
			VolumeCurve_comboBox.SelectedItem = (m_driver.VolumeCurveType == VolCurveType.SPEAKER_POINT) ? VolCurveType.SPEAKER_POINT : VolCurveType.VIRTUAL_POINT;
			// Items.Clear resets the selection to -1, so the output index is kept here and
			// restored once the list is refilled.
			int output = Math.Max(Output_comboBox.SelectedIndex, 0);
			Output_comboBox.Items.Clear();
			for (int i = 0; i < m_driver.OutputCount; i++)
			{
				Output_comboBox.Items.Add(m_driver.GetOutputSetting(i).ToString());
			}
			Output_comboBox.SelectedIndex = output;
			if (Band_comboBox.SelectedIndex < 0)
			{
				Band_comboBox.SelectedIndex = 0;
			}
			SetValue(MaxVolume_numericUpDown, SelectedOutput.MaximumVolume);
			SetValue(BandGain_numericUpDown, SelectedBand.Gain);
			SetValue(BandFreq_numericUpDown, SelectedBand.FrequencyIndex);
			SetValue(BandQFactor_numericUpDown, SelectedBand.QFactorIndex);
			SetValue(BassGain_numericUpDown, SelectedOutput.OutputBassSettings.CurrentGain);
			SetValue(TrebleGain_numericUpDown, SelectedOutput.OutputTrebleSettings.CurrentGain);
			DeviceFirmware_textbox.Text = m_driver.DeviceFirmwareVersion;
			ZigbeeFirmware_textbox.Text = m_driver.ZigbeeFirmwareVersion;
			m_Updating = false;
		}

		/// <summary>
		/// The driver's copy is set as well as sent, so a redraw before the amplifier answers keeps
		/// the user's choice.
		/// </summary>
		private void InputsLocked_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_Updating)
			{
				m_driver.InputsAreLocked = InputsLocked_checkBox.Checked;
				m_driver.SendInputLockState(InputsLocked_checkBox.Checked);
			}
		}

		private void GreenMode_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_Updating)
			{
				m_driver.GreenModeStatus = GreenMode_checkBox.Checked ? 1 : 0;
				m_driver.SendGreenMode((byte)m_driver.GreenModeStatus);
			}
		}

		private void VolumeCurve_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_Updating)
			{
				m_driver.VolumeCurveType = (VolCurveType)VolumeCurve_comboBox.SelectedItem;
				m_driver.SendVolumeCurveType();
			}
		}

		/// <summary>
		/// Without the m_Updating test, setting the output index inside ShowDriverValues would call
		/// back into it.
		/// </summary>
		private void Output_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_Updating)
			{
				ShowDriverValues();
			}
		}

		private void MaxVolume_ValueChanged(object sender, EventArgs e)
		{
			if (!m_Updating)
			{
				SelectedOutput.MaximumVolume = (int)MaxVolume_numericUpDown.Value;
				m_driver.SendVolumeMax(SelectedOutput);
			}
		}

		/// <summary>
		/// All three values are taken from the controls, whichever one changed, and the band is
		/// sent whole.
		/// </summary>
		private void Band_ValueChanged(object sender, EventArgs e)
		{
			if (!m_Updating)
			{
				EQSettings band = SelectedBand;
				band.Gain = (int)BandGain_numericUpDown.Value;
				band.FrequencyIndex = (int)BandFreq_numericUpDown.Value;
				band.QFactorIndex = (int)BandQFactor_numericUpDown.Value;
				m_driver.SendEQSettings(SelectedOutput, band);
			}
		}

		private void Shelf_ValueChanged(object sender, EventArgs e)
		{
			if (!m_Updating)
			{
				// Any sender other than the treble control is taken as bass.
				BassTreb shelf = (sender == TrebleGain_numericUpDown) ? SelectedOutput.OutputTrebleSettings : SelectedOutput.OutputBassSettings;
				shelf.CurrentGain = (int)((NumericUpDown)sender).Value;
				m_driver.SendTrebleBassEQSettings(SelectedOutput, shelf);
			}
		}

		/// <summary>
		/// Settings are replicated from the output selected here, and only when the dialog closes
		/// with OK.
		/// </summary>
		private void ApplyTo_button_Click(object sender, EventArgs e)
		{
			using (ApplyToDialog dialog = new ApplyToDialog(m_driver))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					m_driver.ReplicateDesignatedOutputSettings(SelectedOutput.MyIndex);
				}
			}
		}
	}
}
