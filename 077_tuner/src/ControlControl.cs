using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace tuner
{
	/// <summary>
	/// The tuner's remote: power, input (band), channel, search and presets, each sent to the
	/// tuner at once. The panel follows the power, input and channel the tuner reports.
	/// </summary>
	public class ControlControl : UserControl
	{
		private Label labelPower;
		private Button buttonOn;
		private Button buttonOff;
		private Label labelInput;
		private ComboBox comboInputs;
		private Button buttonInputToggle;
		private Label labelChannel;
		private NumericUpDown numericChannel;
		private Button buttonSetChannel;
		private Button buttonChannelDown;
		private Button buttonChannelUp;
		private Label labelSearch;
		private Button buttonSearchDown;
		private Button buttonSearchUp;
		private Label labelPreset;
		private Button buttonPresetDown;
		private Button buttonPresetUp;
		private readonly Driver m_driver;
		private bool m_showingInput;

		public ControlControl(Driver driver)
		{
			// Controls must exist before the driver's capabilities enable or disable them.
			InitializeComponent();
			m_driver = driver;

			// Initializes the driver before its capability flags are read.
			m_driver.CheckInitialization();
			comboInputs.Enabled = m_driver.DiscreteInputSelect;
			buttonInputToggle.Enabled = m_driver.ToadInputSelect;
			numericChannel.Enabled = buttonSetChannel.Enabled = m_driver.DiscreteChannelSelect;
			buttonChannelDown.Enabled = buttonChannelUp.Enabled = m_driver.CanTuneUpDown;
			buttonSearchDown.Enabled = buttonSearchUp.Enabled = m_driver.CanSearchUpDown;
			buttonPresetDown.Enabled = buttonPresetUp.Enabled = m_driver.CanPresetUpDown;

			m_driver.PowerChanged += new EventHandlerPowerChanged(OnPowerChanged);
			m_driver.InputChanged += new EventHandlerInputChanged(OnInputChanged);
			m_driver.ChannelChanged += new EventHandlerChannelChanged(OnChannelChanged);
			// A new step also changes the channel settings, so it reuses OnInputChanged, which
			// resets the range and step and reshows the channel.
			m_driver.IncrementChanged += new EventHandlerIncrementChanged(OnInputChanged);
			// Shows the current state once, since the events fire only on later changes.
			OnPowerChanged();
			OnInputChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Equal delegates (same target and method) remove the handlers. Otherwise the
				// driver would keep calling a disposed control.
				m_driver.PowerChanged -= new EventHandlerPowerChanged(OnPowerChanged);
				m_driver.InputChanged -= new EventHandlerInputChanged(OnInputChanged);
				m_driver.ChannelChanged -= new EventHandlerChannelChanged(OnChannelChanged);
				m_driver.IncrementChanged -= new EventHandlerIncrementChanged(OnInputChanged);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelPower = new Label();
			this.buttonOn = new Button();
			this.buttonOff = new Button();
			this.labelInput = new Label();
			this.comboInputs = new ComboBox();
			this.buttonInputToggle = new Button();
			this.labelChannel = new Label();
			this.numericChannel = new NumericUpDown();
			this.buttonSetChannel = new Button();
			this.buttonChannelDown = new Button();
			this.buttonChannelUp = new Button();
			this.labelSearch = new Label();
			this.buttonSearchDown = new Button();
			this.buttonSearchUp = new Button();
			this.labelPreset = new Label();
			this.buttonPresetDown = new Button();
			this.buttonPresetUp = new Button();
			((System.ComponentModel.ISupportInitialize)(this.numericChannel)).BeginInit();
			this.SuspendLayout();
			this.labelPower.Location = new Point(8, 12);
			this.labelPower.Name = "labelPower";
			this.labelPower.Size = new Size(64, 16);
			this.buttonOn.Location = new Point(80, 8);
			this.buttonOn.Name = "buttonOn";
			this.buttonOn.Size = new Size(48, 23);
			this.buttonOn.Text = "On";
			this.buttonOn.Click += new EventHandler(this.buttonOn_Click);
			this.buttonOff.Location = new Point(136, 8);
			this.buttonOff.Name = "buttonOff";
			this.buttonOff.Size = new Size(48, 23);
			this.buttonOff.Text = "Off";
			this.buttonOff.Click += new EventHandler(this.buttonOff_Click);
			this.labelInput.Location = new Point(8, 44);
			this.labelInput.Size = new Size(64, 16);
			this.labelInput.Text = "Input";
			this.comboInputs.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboInputs.Location = new Point(80, 40);
			this.comboInputs.Name = "comboInputs";
			this.comboInputs.Size = new Size(104, 21);
			this.comboInputs.Sorted = true;
			this.comboInputs.SelectedIndexChanged += new EventHandler(this.comboInputs_SelectedIndexChanged);
			this.buttonInputToggle.Location = new Point(192, 39);
			this.buttonInputToggle.Name = "buttonInputToggle";
			this.buttonInputToggle.Size = new Size(64, 23);
			this.buttonInputToggle.Text = "Toggle";
			this.buttonInputToggle.Click += new EventHandler(this.buttonInputToggle_Click);
			this.labelChannel.Location = new Point(8, 76);
			this.labelChannel.Size = new Size(64, 16);
			this.labelChannel.Text = "Channel";
			this.numericChannel.Location = new Point(80, 72);
			this.numericChannel.Name = "numericChannel";
			this.numericChannel.Size = new Size(64, 20);
			this.buttonSetChannel.Location = new Point(152, 71);
			this.buttonSetChannel.Name = "buttonSetChannel";
			this.buttonSetChannel.Size = new Size(40, 23);
			this.buttonSetChannel.Text = "Set";
			this.buttonSetChannel.Click += new EventHandler(this.buttonSetChannel_Click);
			this.buttonChannelDown.Location = new Point(200, 71);
			this.buttonChannelDown.Name = "buttonChannelDown";
			this.buttonChannelDown.Size = new Size(28, 23);
			this.buttonChannelDown.Text = "-";
			this.buttonChannelDown.Click += new EventHandler(this.buttonChannelDown_Click);
			this.buttonChannelUp.Location = new Point(228, 71);
			this.buttonChannelUp.Name = "buttonChannelUp";
			this.buttonChannelUp.Size = new Size(28, 23);
			this.buttonChannelUp.Text = "+";
			this.buttonChannelUp.Click += new EventHandler(this.buttonChannelUp_Click);
			this.labelSearch.Location = new Point(8, 108);
			this.labelSearch.Size = new Size(64, 16);
			this.labelSearch.Text = "Search";
			this.buttonSearchDown.Location = new Point(80, 104);
			this.buttonSearchDown.Name = "buttonSearchDown";
			this.buttonSearchDown.Size = new Size(48, 23);
			this.buttonSearchDown.Text = "Down";
			this.buttonSearchDown.Click += new EventHandler(this.buttonSearchDown_Click);
			this.buttonSearchUp.Location = new Point(136, 104);
			this.buttonSearchUp.Name = "buttonSearchUp";
			this.buttonSearchUp.Size = new Size(48, 23);
			this.buttonSearchUp.Text = "Up";
			this.buttonSearchUp.Click += new EventHandler(this.buttonSearchUp_Click);
			this.labelPreset.Location = new Point(8, 140);
			this.labelPreset.Size = new Size(64, 16);
			this.labelPreset.Text = "Preset";
			this.buttonPresetDown.Location = new Point(80, 136);
			this.buttonPresetDown.Name = "buttonPresetDown";
			this.buttonPresetDown.Size = new Size(48, 23);
			this.buttonPresetDown.Text = "Down";
			this.buttonPresetDown.Click += new EventHandler(this.buttonPresetDown_Click);
			this.buttonPresetUp.Location = new Point(136, 136);
			this.buttonPresetUp.Name = "buttonPresetUp";
			this.buttonPresetUp.Size = new Size(48, 23);
			this.buttonPresetUp.Text = "Up";
			this.buttonPresetUp.Click += new EventHandler(this.buttonPresetUp_Click);
			this.BackColor = Color.White;
			this.Controls.AddRange(new Control[] { this.labelPower, this.buttonOn, this.buttonOff,
				this.labelInput, this.comboInputs, this.buttonInputToggle,
				this.labelChannel, this.numericChannel, this.buttonSetChannel, this.buttonChannelDown, this.buttonChannelUp,
				this.labelSearch, this.buttonSearchDown, this.buttonSearchUp,
				this.labelPreset, this.buttonPresetDown, this.buttonPresetUp });
			this.Name = "ControlControl";
			this.Size = new Size(264, 168);
			((System.ComponentModel.ISupportInitialize)(this.numericChannel)).EndInit();
			this.ResumeLayout(false);
		}

		private void Send(Command command)
		{
			// Commands are keyed by the Command enum's name, for example "PULSE_CH_UP".
			m_driver.DataToDriver(m_driver.Commands[command.ToString()].Data);
		}

		private void buttonOn_Click(object sender, EventArgs e)
		{
			Send(Command.ON);
		}

		private void buttonOff_Click(object sender, EventArgs e)
		{
			Send(Command.OFF);
		}

		/// <summary>The driver sends SET_INPUT when the input chosen is not the current one.</summary>
		private void comboInputs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_showingInput)
			{
				// SelectedItem can be null after the list is cleared, and the "as" cast then
				// passes null.
				m_driver.SetCurrentInput(comboInputs.SelectedItem as DriverConnectionInfo, true);
			}
		}

		private void buttonInputToggle_Click(object sender, EventArgs e)
		{
			Send(Command.INPUT_TOGGLE);
		}

		private void buttonSetChannel_Click(object sender, EventArgs e)
		{
			DriverCommand command = m_driver.Commands[Command.SET_CHANNEL.ToString()];
			// The channel is sent as text from the decimal value, so decimal places shown in the
			// box are included.
			command.AddStaticParameter("CHANNEL", "INT", numericChannel.Value.ToString());
			m_driver.DataToDriver(command.Data);
		}

		private void buttonChannelDown_Click(object sender, EventArgs e)
		{
			Send(Command.PULSE_CH_DOWN);
		}

		private void buttonChannelUp_Click(object sender, EventArgs e)
		{
			Send(Command.PULSE_CH_UP);
		}

		private void buttonSearchDown_Click(object sender, EventArgs e)
		{
			Send(Command.SCAN_REV);
		}

		private void buttonSearchUp_Click(object sender, EventArgs e)
		{
			Send(Command.SCAN_FWD);
		}

		private void buttonPresetDown_Click(object sender, EventArgs e)
		{
			Send(Command.PRESET_DOWN);
		}

		private void buttonPresetUp_Click(object sender, EventArgs e)
		{
			Send(Command.PRESET_UP);
		}

		/// <summary>The driver reports from the controller's thread; the panel is updated on its own.</summary>
		private void OnPowerChanged()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerPowerChanged(OnPowerChanged));
				return;
			}
			labelPower.Text = m_driver.PowerState ? "Power: On" : "Power: Off";
		}

		/// <summary>
		/// Shows the inputs, which the driver makes anew each time a panel initializes it, the
		/// current one chosen, with its channel range and step.
		/// </summary>
		private void OnInputChanged()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerInputChanged(OnInputChanged));
				return;
			}
			// Suppresses comboInputs_SelectedIndexChanged while the list is rebuilt and
			// reselected, so showing the input does not send SET_INPUT.
			m_showingInput = true;
			comboInputs.Items.Clear();
			// comboInputs is Sorted, so items appear ordered by their text, not in the driver's
			// order.
			foreach (DriverConnectionInfo input in m_driver.m_Inputs.Values)
			{
				comboInputs.Items.Add(input);
			}
			comboInputs.SelectedItem = m_driver.CurrentInput;
			m_showingInput = false;
			// Maximum goes first. If the new Minimum is above the old Maximum, setting Minimum
			// first would raise Maximum to it.
			numericChannel.Maximum = m_driver.ChannelMax;
			numericChannel.Minimum = m_driver.ChannelMin;
			numericChannel.Increment = m_driver.Increment;
			// Without a current input, channels are whole numbers.
			numericChannel.DecimalPlaces = m_driver.CurrentInput != null ? m_driver.CurrentInput.DecimalPlaces : 0;
			OnChannelChanged();
		}

		private void OnChannelChanged()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerChannelChanged(OnChannelChanged));
				return;
			}
			// Clamps the reported channel into Minimum..Maximum, because setting Value outside
			// that range throws. For example, 200 with a maximum of 125 shows 125.
			numericChannel.Value = Math.Max(numericChannel.Minimum, Math.Min(numericChannel.Maximum, m_driver.CurrentChannel));
		}
	}
}
