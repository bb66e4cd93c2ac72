namespace vcr
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Quasario.Common.Driver;
	using Quasario.Designer.Interfaces;

	/// <summary>
	/// The VCR's remote: each button sends its command to the device at once; the input chosen from those the VCR
	/// reports is sent as SET_INPUT.
	/// </summary>
	public class ControlControl : UserControl
	{
		/// <summary>
		/// The order is the layout. Button i sits in column i % 4 and row i / 4. For example,
		/// SCAN_FWD at index 6 lands at x 8 + 2 * 84 = 176 and y 8 + 32 = 40. The four full rows
		/// end above the input list at y 136.
		/// </summary>
		private static readonly Command[] s_buttons = {
			Command.ON, Command.OFF, Command.EJECT, Command.RECORD,
			Command.SCAN_REV, Command.PLAY, Command.SCAN_FWD, Command.PAUSE,
			Command.SKIP_REV, Command.STOP, Command.SKIP_FWD, Command.MENU,
			Command.PULSE_CH_UP, Command.PULSE_CH_DOWN, Command.INPUT_TOGGLE, Command.TV_VIDEO,
		};
		private readonly Driver m_driver;
		private ComboBox comboInput = new ComboBox();

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			this.SuspendLayout();
			for (int i = 0; i < s_buttons.Length; i++)
			{
				Button button = new Button();
				button.Name = "button" + s_buttons[i];
				button.Text = s_buttons[i].ToString().Replace('_', ' ');
				// The Tag keeps the command, so button_Click sends its enum name. The text shows
				// that same name with spaces in place of underscores.
				button.Tag = s_buttons[i];
				button.SetBounds(8 + (i % 4) * 84, 8 + (i / 4) * 32, 80, 26);
				// The channel pulse buttons work only when the driver reports ChannelUpDown; every
				// other button is always enabled.
				button.Enabled = (s_buttons[i] != Command.PULSE_CH_UP && s_buttons[i] != Command.PULSE_CH_DOWN) || m_driver.ChannelUpDown;
				button.Click += new EventHandler(this.button_Click);
				this.Controls.Add(button);
			}
			comboInput.Name = "comboInput";
			comboInput.DropDownStyle = ComboBoxStyle.DropDownList;
			comboInput.SetBounds(8, 136, 164, 21);
			comboInput.Enabled = m_driver.DiscreteInputSelect;
			comboInput.SelectionChangeCommitted += new EventHandler(this.comboInput_SelectionChangeCommitted);
			this.Controls.Add(comboInput);
			this.BackColor = Color.White;
			this.Name = "ControlControl";
			this.Size = new Size(344, 168);
			this.ResumeLayout(false);
			// The handlers are attached only after the child controls exist, and the list is then
			// filled once directly. Dispose removes them; a new delegate to the same method and
			// object matches the one added.
			m_driver.InputListChanged += new EventHandlerInputListChanged(ShowInputs);
			m_driver.InputChanged += new EventHandlerInputChanged(OnInputChanged);
			ShowInputs();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.InputListChanged -= new EventHandlerInputListChanged(ShowInputs);
				m_driver.InputChanged -= new EventHandlerInputChanged(OnInputChanged);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The input number passed in is not used: the whole list is rebuilt and the current input
		/// is selected again.
		/// </summary>
		private void OnInputChanged(int input)
		{
			ShowInputs();
		}

		/// <summary>The inputs the VCR reported, by name; the current one selected.</summary>
		private void ShowInputs()
		{
			// Driver events may arrive off the UI thread, so the call is posted back to it and
			// returns at once.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerInputListChanged(ShowInputs));
				return;
			}
			comboInput.Items.Clear();
			foreach (string name in m_driver.Inputs.Keys)
			{
				comboInput.Items.Add(name);
				// Inputs maps a name to the input's number as a string, so the current number is
				// compared as text. If nothing matches, nothing is selected.
				if ((string)m_driver.Inputs[name] == m_driver.CurrentInput.ToString())
					comboInput.SelectedItem = name;
			}
		}

		private void comboInput_SelectionChangeCommitted(object sender, EventArgs e)
		{
			DriverCommand command = new DriverCommand(Command.SET_INPUT.ToString());
			// Sends the number stored under the chosen name as the INTEGER parameter INPUT.
			command.AddStaticParameter("INPUT", "INTEGER", (string)m_driver.Inputs[comboInput.SelectedItem]);
			m_driver.DataToDriver(command.Data);
		}

		private void button_Click(object sender, EventArgs e)
		{
			m_driver.SendCommandToDriver(((Command)((Button)sender).Tag).ToString());
		}
	}

	/// <summary>
	/// The VCR as the Design view shows it: its name and whether it is on. A double-click opens
	/// its remote.
	/// </summary>
	public class IconControl : DriverIconControl
	{
		private readonly Driver m_driver;

		public IconControl(Driver driver) : base(driver, DockStyle.Left, 40)
		{
			m_driver = driver;
			m_driver.PowerChanged += new EventHandlerPowerChanged(UpdateState);
			UpdateState();
		}

		protected override string StateText
		{
			get { return m_driver.PowerState ? "On" : "Off"; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.PowerChanged -= new EventHandlerPowerChanged(UpdateState);
			}
			base.Dispose(disposing);
		}
	}

	public class CommandsControl : DriverItemsControl
	{
		public CommandsControl(Driver driver) : base(driver, CodeItemType.Command)
		{
		}
	}

	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}
}
