namespace vcr
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Quasario.Common.Driver;
	using Quasario.Designer.Interfaces;

	/// <summary>
	/// The VCR's remote: each button sends its command to the device at once.
	/// </summary>
	public class ControlControl : UserControl
	{
		private static readonly Command[] s_buttons = {
			Command.ON, Command.OFF, Command.EJECT, Command.RECORD,
			Command.SCAN_REV, Command.PLAY, Command.SCAN_FWD, Command.PAUSE,
			Command.SKIP_REV, Command.STOP, Command.SKIP_FWD, Command.MENU,
			Command.PULSE_CH_UP, Command.PULSE_CH_DOWN, Command.INPUT_TOGGLE, Command.TV_VIDEO,
		};
		private readonly Driver m_driver;

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			this.SuspendLayout();
			for (int i = 0; i < s_buttons.Length; i++)
			{
				Button button = new Button();
				button.Name = "button" + s_buttons[i];
				button.Text = s_buttons[i].ToString().Replace('_', ' ');
				button.Tag = s_buttons[i];
				button.SetBounds(8 + (i % 4) * 84, 8 + (i / 4) * 32, 80, 26);
				button.Enabled = (s_buttons[i] != Command.PULSE_CH_UP && s_buttons[i] != Command.PULSE_CH_DOWN) || m_driver.ChannelUpDown;
				button.Click += new EventHandler(this.button_Click);
				this.Controls.Add(button);
			}
			this.BackColor = Color.White;
			this.Name = "ControlControl";
			this.Size = new Size(344, 144);
			this.ResumeLayout(false);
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
	public class IconControl : UserControl
	{
		private Label labelName;
		private Label labelPower;
		private readonly Driver m_driver;

		public IconControl(Driver driver)
		{
			m_driver = driver;
			this.labelName = new Label();
			this.labelPower = new Label();
			this.SuspendLayout();
			this.labelName.Dock = DockStyle.Fill;
			this.labelName.TextAlign = ContentAlignment.MiddleLeft;
			this.labelName.UseMnemonic = false;
			this.labelName.Name = "labelName";
			this.labelName.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.labelPower.Dock = DockStyle.Left;
			this.labelPower.TextAlign = ContentAlignment.MiddleCenter;
			this.labelPower.Name = "labelPower";
			this.labelPower.Size = new Size(40, 32);
			this.labelPower.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.BackColor = Color.White;
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelPower);
			this.Name = "IconControl";
			this.Size = new Size(320, 32);
			this.DoubleClick += new EventHandler(this.IconControl_DoubleClick);
			this.ResumeLayout(false);

			labelName.Text = m_driver.Name;
			m_driver.PowerChanged += new EventHandlerPowerChanged(OnPowerChanged);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			OnPowerChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.PowerChanged -= new EventHandlerPowerChanged(OnPowerChanged);
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
			}
			base.Dispose(disposing);
		}

		private void OnPowerChanged()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerPowerChanged(OnPowerChanged));
				return;
			}
			labelPower.Text = m_driver.PowerState ? "On" : "Off";
		}

		private void OnNameChanged(string name)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new NameChangedEventHandler(OnNameChanged), new object[] { name });
				return;
			}
			labelName.Text = name;
		}

		private void IconControl_DoubleClick(object sender, EventArgs e)
		{
			FormPopup f = new FormPopup();
			f.AddControl(m_driver.ControlControl);
			f.Text = m_driver.Name;
			f.ShowDialog();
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
