namespace receiver
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Quasario.Common.Driver;

    /// <summary>
    /// Controls one output of the receiver at a time: power, input, volume, mute, tone (bass, treble,
    /// balance, loudness) and surround mode. Each command names the output (counted from 1) in its
    /// OUTPUT parameter. The input, volume and surround mode follow what the receiver reports for the
    /// output shown; the tone shows what was last set on the output.
    /// </summary>
    public class ControlControl : UserControl
    {
        private Label labelOutput;
        private ComboBox comboOutputs;
        private Label labelPower;
        private Button buttonOn;
        private Button buttonOff;
        private Label labelInput;
        private ComboBox comboInputs;
        private Button buttonInput;
        private Button buttonInputToggle;
        private Label labelVolume;
        private NumericUpDown numericVolume;
        private Button buttonVolume;
        private Button buttonVolumeDown;
        private Button buttonVolumeUp;
        private Button buttonMute;
        private NumericUpDown numericBass;
        private NumericUpDown numericTreble;
        private NumericUpDown numericBalance;
        private Button[] m_bass;
        private Button[] m_treble;
        private Button[] m_balance;
        private CheckBox checkLoudness;
        private Button buttonLoudness;
        private NumericUpDown numericSurround;
        private Button buttonSurround;
        private Button buttonSurroundNext;
        private readonly Driver m_driver;

        public ControlControl(Driver driver)
        {
            // This runs first because it builds the tone rows, so m_bass, m_treble and m_balance
            // exist when their buttons are enabled below.
            InitializeComponent();
            m_driver = driver;

            m_driver.EnsureInputsLoaded();
            foreach (OutputConnectionInfo output in m_driver.OutputInfoArray)
                comboOutputs.Items.Add(output);
            foreach (DriverConnection input in m_driver.Inputs.Values)
                comboInputs.Items.Add(input);

            comboInputs.Enabled = buttonInput.Enabled = m_driver.CanDiscreteInputSelect;
            buttonInputToggle.Enabled = m_driver.CanToadInputSelect;
            numericVolume.Enabled = buttonVolume.Enabled = m_driver.CanDiscreteVol;
            buttonVolumeDown.Enabled = buttonVolumeUp.Enabled = m_driver.CanUpDown;
            buttonMute.Enabled = m_driver.CanToggleMuteControl;
            // A tone row's buttons are [0] Set, [1] down and [2] up, in the order ToneRow returns
            // them.
            numericBass.Enabled = m_bass[0].Enabled = m_driver.CanDiscreteBassControl;
            m_bass[1].Enabled = m_bass[2].Enabled = m_driver.CanUpDownBassControl;
            numericTreble.Enabled = m_treble[0].Enabled = m_driver.CanDiscreteTrebleControl;
            m_treble[1].Enabled = m_treble[2].Enabled = m_driver.CanUpDownTrebleControl;
            numericBalance.Enabled = m_balance[0].Enabled = m_driver.CanDiscreteBalanceControl;
            m_balance[1].Enabled = m_balance[2].Enabled = m_driver.CanUpDownBalanceControl;
            checkLoudness.Enabled = m_driver.CanDiscreteLoudnessControl;
            buttonLoudness.Enabled = m_driver.CanToggleLoudnessControl;
            numericSurround.Enabled = buttonSurround.Enabled = m_driver.CanDiscreteSurroundSelect;
            buttonSurroundNext.Enabled = m_driver.CanToadSurroundSelect;

            m_driver.PowerChanged += new EventHandlerPowerChanged(OnPowerChanged);
            m_driver.InputOutputChanged += new EventHandlerInputOutputChanged(OnInputOutputChanged);
            m_driver.VolumeOutputChanged += new EventHandlerVolumeOutputChanged(OnVolumeOutputChanged);
            m_driver.SurroundOutputChanged += new EventHandlerSurroundOutputChanged(OnSurroundOutputChanged);
            // labelPower has no text of its own, so this shows the power state before any report
            // arrives.
            OnPowerChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // New delegates for the same method and instance compare equal, so these remove
                // the ones added in the constructor. Otherwise the driver would keep calling a
                // disposed panel.
                m_driver.PowerChanged -= new EventHandlerPowerChanged(OnPowerChanged);
                m_driver.InputOutputChanged -= new EventHandlerInputOutputChanged(OnInputOutputChanged);
                m_driver.VolumeOutputChanged -= new EventHandlerVolumeOutputChanged(OnVolumeOutputChanged);
                m_driver.SurroundOutputChanged -= new EventHandlerSurroundOutputChanged(OnSurroundOutputChanged);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelOutput = new Label();
            this.comboOutputs = new ComboBox();
            this.labelPower = new Label();
            this.buttonOn = new Button();
            this.buttonOff = new Button();
            this.labelInput = new Label();
            this.comboInputs = new ComboBox();
            this.buttonInput = new Button();
            this.buttonInputToggle = new Button();
            this.labelVolume = new Label();
            this.numericVolume = new NumericUpDown();
            this.buttonVolume = new Button();
            this.buttonVolumeDown = new Button();
            this.buttonVolumeUp = new Button();
            this.buttonMute = new Button();
            this.checkLoudness = new CheckBox();
            this.buttonLoudness = new Button();
            this.numericSurround = new NumericUpDown();
            this.buttonSurround = new Button();
            this.buttonSurroundNext = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericVolume)).BeginInit();
            this.SuspendLayout();
            this.labelOutput.Location = new Point(8, 12);
            this.labelOutput.Size = new Size(56, 16);
            this.labelOutput.Text = "Output";
            this.comboOutputs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboOutputs.Location = new Point(72, 8);
            this.comboOutputs.Name = "comboOutputs";
            this.comboOutputs.Size = new Size(160, 21);
            this.comboOutputs.SelectedIndexChanged += new EventHandler(this.comboOutputs_SelectedIndexChanged);
            this.labelPower.Location = new Point(8, 44);
            this.labelPower.Name = "labelPower";
            this.labelPower.Size = new Size(56, 16);
            this.buttonOn.Location = new Point(72, 40);
            this.buttonOn.Name = "buttonOn";
            this.buttonOn.Size = new Size(48, 23);
            this.buttonOn.Text = "On";
            this.buttonOn.Click += new EventHandler(this.buttonOn_Click);
            this.buttonOff.Location = new Point(128, 40);
            this.buttonOff.Name = "buttonOff";
            this.buttonOff.Size = new Size(48, 23);
            this.buttonOff.Text = "Off";
            this.buttonOff.Click += new EventHandler(this.buttonOff_Click);
            this.labelInput.Location = new Point(8, 76);
            this.labelInput.Size = new Size(56, 16);
            this.labelInput.Text = "Input";
            this.comboInputs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboInputs.Location = new Point(72, 72);
            this.comboInputs.Name = "comboInputs";
            this.comboInputs.Size = new Size(160, 21);
            this.buttonInput.Location = new Point(240, 71);
            this.buttonInput.Name = "buttonInput";
            this.buttonInput.Size = new Size(56, 23);
            this.buttonInput.Text = "Select";
            this.buttonInput.Click += new EventHandler(this.buttonInput_Click);
            this.buttonInputToggle.Location = new Point(72, 100);
            this.buttonInputToggle.Name = "buttonInputToggle";
            this.buttonInputToggle.Size = new Size(104, 23);
            this.buttonInputToggle.Text = "Toggle Input";
            this.buttonInputToggle.Click += new EventHandler(this.buttonInputToggle_Click);
            this.labelVolume.Location = new Point(8, 140);
            this.labelVolume.Size = new Size(56, 16);
            this.labelVolume.Text = "Volume";
            this.numericVolume.Location = new Point(72, 136);
            this.numericVolume.Maximum = OutputConnectionInfo.LEVEL_VALUE_MAX;
            this.numericVolume.Minimum = OutputConnectionInfo.LEVEL_VALUE_MIN;
            this.numericVolume.Name = "numericVolume";
            this.numericVolume.Size = new Size(56, 20);
            this.buttonVolume.Location = new Point(136, 135);
            this.buttonVolume.Name = "buttonVolume";
            this.buttonVolume.Size = new Size(40, 23);
            this.buttonVolume.Text = "Set";
            this.buttonVolume.Click += new EventHandler(this.buttonVolume_Click);
            this.buttonVolumeDown.Location = new Point(184, 135);
            this.buttonVolumeDown.Name = "buttonVolumeDown";
            this.buttonVolumeDown.Size = new Size(24, 23);
            this.buttonVolumeDown.Text = "-";
            this.buttonVolumeDown.Click += new EventHandler(this.buttonVolumeDown_Click);
            this.buttonVolumeUp.Location = new Point(208, 135);
            this.buttonVolumeUp.Name = "buttonVolumeUp";
            this.buttonVolumeUp.Size = new Size(24, 23);
            this.buttonVolumeUp.Text = "+";
            this.buttonVolumeUp.Click += new EventHandler(this.buttonVolumeUp_Click);
            this.buttonMute.Location = new Point(240, 135);
            this.buttonMute.Name = "buttonMute";
            this.buttonMute.Size = new Size(56, 23);
            this.buttonMute.Text = "Mute";
            this.buttonMute.Click += new EventHandler(this.buttonMute_Click);
            this.numericBass = ToneRow("Bass", 172, Command.SET_BASS_LEVEL, Command.PULSE_BASS_DOWN, Command.PULSE_BASS_UP, out this.m_bass);
            this.numericTreble = ToneRow("Treble", 204, Command.SET_TREBLE_LEVEL, Command.PULSE_TREBLE_DOWN, Command.PULSE_TREBLE_UP, out this.m_treble);
            this.numericBalance = ToneRow("Balance", 236, Command.SET_BALANCE, Command.PULSE_BALANCE_DOWN, Command.PULSE_BALANCE_UP, out this.m_balance);
            this.Controls.Add(new Label() { Location = new Point(8, 272), Size = new Size(60, 16), Text = "Loudness" });
            this.checkLoudness.Location = new Point(72, 268);
            this.checkLoudness.Name = "checkLoudness";
            this.checkLoudness.Size = new Size(56, 24);
            this.checkLoudness.Text = "On";
            this.checkLoudness.Click += new EventHandler(this.checkLoudness_Click);
            this.buttonLoudness.Location = new Point(136, 268);
            this.buttonLoudness.Name = "buttonLoudness";
            this.buttonLoudness.Size = new Size(64, 23);
            this.buttonLoudness.Text = "Toggle";
            this.buttonLoudness.Click += new EventHandler(this.buttonLoudness_Click);
            this.Controls.Add(new Label() { Location = new Point(8, 304), Size = new Size(60, 16), Text = "Surround" });
            this.numericSurround.Location = new Point(72, 300);
            this.numericSurround.Name = "numericSurround";
            this.numericSurround.Size = new Size(56, 20);
            this.buttonSurround.Location = new Point(136, 299);
            this.buttonSurround.Name = "buttonSurround";
            this.buttonSurround.Size = new Size(40, 23);
            this.buttonSurround.Text = "Set";
            this.buttonSurround.Click += new EventHandler(this.buttonSurround_Click);
            this.buttonSurroundNext.Location = new Point(184, 299);
            this.buttonSurroundNext.Name = "buttonSurroundNext";
            this.buttonSurroundNext.Size = new Size(48, 23);
            this.buttonSurroundNext.Text = "Next";
            this.buttonSurroundNext.Click += new EventHandler(this.buttonSurroundNext_Click);
            this.BackColor = Color.White;
            this.Controls.AddRange(new Control[] { this.labelOutput, this.comboOutputs, this.labelPower, this.buttonOn, this.buttonOff,
                this.labelInput, this.comboInputs, this.buttonInput, this.buttonInputToggle,
                this.labelVolume, this.numericVolume, this.buttonVolume, this.buttonVolumeDown, this.buttonVolumeUp, this.buttonMute,
                this.checkLoudness, this.buttonLoudness, this.numericSurround, this.buttonSurround, this.buttonSurroundNext });
            this.Name = "ControlControl";
            this.Size = new Size(304, 332);
            this.Load += new EventHandler(this.ControlControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericVolume)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A tone row (bass, treble or balance): its level, Set (the set command with LEVEL) and the
        /// down and up pulses; the buttons are returned as Set, down, up.
        /// </summary>
        private NumericUpDown ToneRow(string name, int y, Command set, Command down, Command up, out Button[] buttons)
        {
            NumericUpDown numeric = new NumericUpDown();
            numeric.Location = new Point(72, y);
            numeric.Maximum = OutputConnectionInfo.LEVEL_VALUE_MAX;
            numeric.Minimum = OutputConnectionInfo.LEVEL_VALUE_MIN;
            numeric.Name = "numeric" + name;
            numeric.Size = new Size(56, 20);
            buttons = new Button[] { new Button(), new Button(), new Button() };
            string[] texts = { "Set", "-", "+" };
            string[] names = { "", "Down", "Up" };
            int[] x = { 136, 184, 208 };
            for (int i = 0; i < 3; i++)
            {
                // The buttons sit one pixel above the level, as in the volume row, where the level
                // is at 136 and the buttons at 135.
                buttons[i].Location = new Point(x[i], y - 1);
                buttons[i].Name = "button" + name + names[i];
                buttons[i].Size = new Size(i == 0 ? 40 : 24, 23);
                buttons[i].Text = texts[i];
            }
            // Each row's handlers capture their own numeric and commands. The level is read when
            // Set is clicked, not when the row is built.
            buttons[0].Click += delegate { SetTone(set, (int)numeric.Value); };
            buttons[1].Click += delegate { Send(down, null, null); };
            buttons[2].Click += delegate { Send(up, null, null); };
            this.Controls.Add(new Label() { Location = new Point(8, y + 4), Size = new Size(60, 16), Text = name });
            this.Controls.Add(numeric);
            this.Controls.AddRange(buttons);
            return numeric;
        }

        /// <summary>The output shown, counted from 1 (1 when the receiver lists no outputs).</summary>
        private int Output
        {
            // SelectedIndex is -1 with nothing selected, which gives 1. Index 0 gives 1 and index
            // 2 gives 3.
            get { return Math.Max(comboOutputs.SelectedIndex, 0) + 1; }
        }

        private void ControlControl_Load(object sender, EventArgs e)
        {
            // Setting the index raises SelectedIndexChanged, which shows the stored values and
            // asks for that output's properties. With no outputs listed, they are asked for output
            // 1 directly.
            if (comboOutputs.Items.Count > 0)
                comboOutputs.SelectedIndex = 0;
            else
                m_driver.GetOutputProperties(Output);
        }

        private void comboOutputs_SelectedIndexChanged(object sender, EventArgs e)
        {
            OutputConnectionInfo info = (OutputConnectionInfo)comboOutputs.SelectedItem;
            // The stored levels must lie within LEVEL_VALUE_MIN..LEVEL_VALUE_MAX, since
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside its range.
            numericVolume.Value = info.CurrentVolumeLevel;
            numericBass.Value = info.CurrentBassLevel;
            numericTreble.Value = info.CurrentTrebleLevel;
            numericBalance.Value = info.CurrentBalanceValue;
            checkLoudness.Checked = info.CurrentLoudnessState;
            SelectInput(info.CurrentConnectionIndex);
            m_driver.GetOutputProperties(Output);
        }

        private void SelectInput(int input)
        {
            foreach (DriverConnection connection in comboInputs.Items)
            {
                // There is no break, so with duplicate IDs the last match is selected. With no
                // match the selection stays as it was.
                if (connection.ID == input)
                    comboInputs.SelectedItem = connection;
            }
        }

        private void Send(Command command, string parameter, string value)
        {
            // The command is named by its enum name. OUTPUT is always present, and any second
            // parameter is an INTEGER as well.
            DriverCommand driverCommand = new DriverCommand(command.ToString());
            driverCommand.AddStaticParameter("OUTPUT", "INTEGER", Output.ToString());
            if (parameter != null)
                driverCommand.AddStaticParameter(parameter, "INTEGER", value);
            m_driver.DataToDriver(driverCommand.Data);
        }

        /// <summary>Sets a tone level on the output shown, which keeps it.</summary>
        private void SetTone(Command command, int level)
        {
            // The level is kept on the output before sending, so switching back to it shows what
            // was set. With no outputs listed it is only sent.
            OutputConnectionInfo info = comboOutputs.SelectedItem as OutputConnectionInfo;
            if (info != null && command == Command.SET_BASS_LEVEL)
                info.CurrentBassLevel = level;
            else if (info != null && command == Command.SET_TREBLE_LEVEL)
                info.CurrentTrebleLevel = level;
            else if (info != null)
                info.CurrentBalanceValue = level;
            Send(command, "LEVEL", level.ToString());
        }

        private void checkLoudness_Click(object sender, EventArgs e)
        {
            // Click comes after the check box has toggled itself, so Checked already holds the new
            // state.
            OutputConnectionInfo info = comboOutputs.SelectedItem as OutputConnectionInfo;
            if (info != null)
                info.CurrentLoudnessState = checkLoudness.Checked;
            Send(checkLoudness.Checked ? Command.LOUDNESS_ON : Command.LOUDNESS_OFF, null, null);
        }

        private void buttonLoudness_Click(object sender, EventArgs e)
        {
            // Setting Checked in code does not raise Click, so checkLoudness_Click sends nothing
            // extra. The shown and kept state flips here without waiting for the receiver.
            checkLoudness.Checked = !checkLoudness.Checked;
            OutputConnectionInfo info = comboOutputs.SelectedItem as OutputConnectionInfo;
            if (info != null)
                info.CurrentLoudnessState = checkLoudness.Checked;
            Send(Command.LOUDNESS_TOGGLE, null, null);
        }

        private void buttonSurround_Click(object sender, EventArgs e)
        {
            Send(Command.SET_SURROUND_MODE, "MODE", numericSurround.Value.ToString());
        }

        private void buttonSurroundNext_Click(object sender, EventArgs e)
        {
            Send(Command.PULSE_SUR_UP, null, null);
        }

        private void buttonOn_Click(object sender, EventArgs e)
        {
            Send(Command.ON, null, null);
        }

        private void buttonOff_Click(object sender, EventArgs e)
        {
            Send(Command.OFF, null, null);
        }

        private void buttonInput_Click(object sender, EventArgs e)
        {
            DriverConnection input = comboInputs.SelectedItem as DriverConnection;
            // Nothing is sent while no input is selected.
            if (input != null)
                Send(Command.SET_INPUT, "INPUT", input.ID.ToString());
        }

        private void buttonInputToggle_Click(object sender, EventArgs e)
        {
            Send(Command.INPUT_TOGGLE, null, null);
        }

        private void buttonVolume_Click(object sender, EventArgs e)
        {
            Send(Command.SET_VOLUME_LEVEL, "LEVEL", numericVolume.Value.ToString());
        }

        private void buttonVolumeDown_Click(object sender, EventArgs e)
        {
            Send(Command.PULSE_VOL_DOWN, null, null);
        }

        private void buttonVolumeUp_Click(object sender, EventArgs e)
        {
            Send(Command.PULSE_VOL_UP, null, null);
        }

        private void buttonMute_Click(object sender, EventArgs e)
        {
            Send(Command.MUTE_TOGGLE, null, null);
        }

        /// <summary>The driver reports from the controller's thread; the panel is updated on its own.</summary>
        private void OnPowerChanged()
        {
            // BeginInvoke queues the call for the panel's thread and returns at once, so the
            // driver's thread does not wait on the panel.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandlerPowerChanged(OnPowerChanged));
                return;
            }
            labelPower.Text = m_driver.PowerState ? "On" : "Off";
        }

        private void OnInputOutputChanged(int input, int output)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandlerInputOutputChanged(OnInputOutputChanged), new object[] { input, output });
                return;
            }
            // Reports for outputs outside 1..OutputCount are not kept. When the receiver lists no
            // outputs, a report for output 1 still shows, since Output is then 1.
            if (output > 0 && output <= m_driver.OutputCount)
                m_driver.OutputInfoArray[output - 1].CurrentConnectionIndex = input;
            if (output == Output)
                SelectInput(input);
        }

        private void OnVolumeOutputChanged(int volume, int output)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandlerVolumeOutputChanged(OnVolumeOutputChanged), new object[] { volume, output });
                return;
            }
            // Only the top is clamped: a report of LEVEL_VALUE_MAX + 5 is kept and shown as
            // LEVEL_VALUE_MAX.
            volume = Math.Min(volume, OutputConnectionInfo.LEVEL_VALUE_MAX);
            if (output > 0 && output <= m_driver.OutputCount)
                m_driver.OutputInfoArray[output - 1].CurrentVolumeLevel = volume;
            if (output == Output)
                numericVolume.Value = volume;
        }

        private void OnSurroundOutputChanged(int surround, int output)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandlerSurroundOutputChanged(OnSurroundOutputChanged), new object[] { surround, output });
                return;
            }
            // The surround mode is only shown, not kept per output. It is clamped to the box's
            // Maximum, 100 by default.
            if (output == Output)
                numericSurround.Value = Math.Min(surround, numericSurround.Maximum);
        }
    }
}
