namespace receiver
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Quasario.Common.Driver;

    /// <summary>
    /// Controls one output of the receiver at a time: power, input, volume and mute. Each command
    /// names the output (counted from 1) in its OUTPUT parameter. The input and volume follow what
    /// the receiver reports for the output shown.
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
        private readonly Driver m_driver;

        public ControlControl(Driver driver)
        {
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

            m_driver.PowerChanged += new EventHandlerPowerChanged(OnPowerChanged);
            m_driver.InputOutputChanged += new EventHandlerInputOutputChanged(OnInputOutputChanged);
            m_driver.VolumeOutputChanged += new EventHandlerVolumeOutputChanged(OnVolumeOutputChanged);
            OnPowerChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_driver.PowerChanged -= new EventHandlerPowerChanged(OnPowerChanged);
                m_driver.InputOutputChanged -= new EventHandlerInputOutputChanged(OnInputOutputChanged);
                m_driver.VolumeOutputChanged -= new EventHandlerVolumeOutputChanged(OnVolumeOutputChanged);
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
            this.BackColor = Color.White;
            this.Controls.AddRange(new Control[] { this.labelOutput, this.comboOutputs, this.labelPower, this.buttonOn, this.buttonOff,
                this.labelInput, this.comboInputs, this.buttonInput, this.buttonInputToggle,
                this.labelVolume, this.numericVolume, this.buttonVolume, this.buttonVolumeDown, this.buttonVolumeUp, this.buttonMute });
            this.Name = "ControlControl";
            this.Size = new Size(304, 168);
            this.Load += new EventHandler(this.ControlControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericVolume)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>The output shown, counted from 1 (1 when the receiver lists no outputs).</summary>
        private int Output
        {
            get { return Math.Max(comboOutputs.SelectedIndex, 0) + 1; }
        }

        private void ControlControl_Load(object sender, EventArgs e)
        {
            if (comboOutputs.Items.Count > 0)
                comboOutputs.SelectedIndex = 0;
            else
                m_driver.GetOutputProperties(Output);
        }

        private void comboOutputs_SelectedIndexChanged(object sender, EventArgs e)
        {
            OutputConnectionInfo info = (OutputConnectionInfo)comboOutputs.SelectedItem;
            numericVolume.Value = info.CurrentVolumeLevel;
            SelectInput(info.CurrentConnectionIndex);
            m_driver.GetOutputProperties(Output);
        }

        private void SelectInput(int input)
        {
            foreach (DriverConnection connection in comboInputs.Items)
            {
                if (connection.ID == input)
                    comboInputs.SelectedItem = connection;
            }
        }

        private void Send(Command command, string parameter, string value)
        {
            DriverCommand driverCommand = new DriverCommand(command.ToString());
            driverCommand.AddStaticParameter("OUTPUT", "INTEGER", Output.ToString());
            if (parameter != null)
                driverCommand.AddStaticParameter(parameter, "INTEGER", value);
            m_driver.DataToDriver(driverCommand.Data);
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
            volume = Math.Min(volume, OutputConnectionInfo.LEVEL_VALUE_MAX);
            if (output > 0 && output <= m_driver.OutputCount)
                m_driver.OutputInfoArray[output - 1].CurrentVolumeLevel = volume;
            if (output == Output)
                numericVolume.Value = volume;
        }
    }
}
