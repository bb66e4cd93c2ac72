using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace satellite
{
	/// <summary>
	/// Member names are the button names and the command names sent to the driver. Renaming a
	/// member changes what is sent.
	/// </summary>
	internal enum Command
	{
		ON, OFF, PLAY, STOP, PAUSE, SKIP_FWD, SKIP_REV, SCAN_FWD, SCAN_REV,
		MENU, UP, DOWN, LEFT, RIGHT, ENTER,
		SET_CHANNEL, START_CH_UP, STOP_CH_UP, START_CH_DOWN, STOP_CH_DOWN, PULSE_CH_UP, PULSE_CH_DOWN,
		RECORD, PAGE_UP, PAGE_DOWN, TV_VIDEO, INFO, CANCEL, RECALL, PVR, GUIDE,
		NUMBER_0, NUMBER_1, NUMBER_2, NUMBER_3, NUMBER_4, NUMBER_5, NUMBER_6, NUMBER_7, NUMBER_8, NUMBER_9,
		HYPHEN, STAR, POUND
	}

	internal enum Conditional
	{
		IS_ON, IS_OFF, LAST_CHANNEL
	}

	public delegate void EventHandlerPowerChanged();
	public delegate void EventHandlerChannelChanged(int channel);

	/// <summary>The receiver's commands, as a list; each is reported as chosen.</summary>
	public class CommandsControl : DriverItemsControl
	{
		public CommandsControl(Driver driver) : base(driver, CodeItemType.Command)
		{
		}
	}

	/// <summary>The receiver's conditionals (on, off, last channel), as a list.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The receiver's events (on, off, channel changed), as a list.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}

	/// <summary>
	/// A remote for the receiver: a button for each command, and a channel to go to.
	/// </summary>
	public class ControlControl : UserControl
	{
		private readonly Driver m_driver;
		private NumericUpDown m_channel = new NumericUpDown();

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Fill;
			// One button per command, in declaration order. The channel box comes straight after
			// the SET_CHANNEL button.
			foreach (Command command in Enum.GetValues(typeof(Command)))
			{
				Button button = new Button();
				button.Name = command.ToString();
				button.Text = command == Command.SET_CHANNEL ? "Go to channel" : command.ToString();
				// The SET_CHANNEL button is wider to fit its longer text.
				button.Size = new Size(command == Command.SET_CHANNEL ? 100 : 88, 24);
				button.Click += new EventHandler(OnButtonClick);
				buttons.Controls.Add(button);
				if (command == Command.SET_CHANNEL)
				{
					m_channel.Name = "channel";
					// Channels range from 0, the default Minimum, to 9999.
					m_channel.Maximum = 9999;
					buttons.Controls.Add(m_channel);
				}
			}
			Controls.Add(buttons);
			Size = new Size(400, 320);
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			// The button's Name holds the command name.
			DriverCommand command = new DriverCommand(((Control)sender).Name);
			if (((Control)sender).Name == Command.SET_CHANNEL.ToString())
			{
				// Only SET_CHANNEL carries a parameter: the chosen channel, sent as an INTEGER.
				command.AddStaticParameter("CHANNEL", "INTEGER", m_channel.Value.ToString());
			}
			m_driver.DataToDriver(command.Data);
		}
	}

	/// <summary>
	/// The receiver as the Design view shows it: its name and its power and last channel. A double-click opens its remote.
	/// </summary>
	public class IconControl : UserControl
	{
		private readonly Driver m_driver;
		private Label m_name = new Label();
		private Label m_state = new Label();

		public IconControl(Driver driver)
		{
			m_driver = driver;
			m_name.Name = "labelName";
			m_name.Dock = DockStyle.Fill;
			m_name.TextAlign = ContentAlignment.MiddleLeft;
			// An ampersand in the driver's name shows as itself instead of marking a mnemonic.
			m_name.UseMnemonic = false;
			m_name.Text = m_driver.Name;
			m_state.Name = "labelState";
			m_state.Dock = DockStyle.Right;
			m_state.TextAlign = ContentAlignment.MiddleRight;
			m_state.Width = 96;
			m_name.DoubleClick += new EventHandler(OnDoubleClick);
			m_state.DoubleClick += new EventHandler(OnDoubleClick);
			DoubleClick += new EventHandler(OnDoubleClick);
			BackColor = Color.White;
			Controls.Add(m_name);
			Controls.Add(m_state);
			Size = new Size(320, 32);
			// These subscriptions are removed in Dispose only when disposing is true.
			m_driver.PowerChanged += new EventHandlerPowerChanged(UpdateState);
			m_driver.ChannelChanged += new EventHandlerChannelChanged(OnChannelChanged);
			m_driver.NameChanged += new NameChangedEventHandler(OnNameChanged);
			UpdateState();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.PowerChanged -= new EventHandlerPowerChanged(UpdateState);
				m_driver.ChannelChanged -= new EventHandlerChannelChanged(OnChannelChanged);
				m_driver.NameChanged -= new NameChangedEventHandler(OnNameChanged);
			}
			base.Dispose(disposing);
		}

		private void OnChannelChanged(int channel)
		{
			// The channel argument is unused; UpdateState reads LastChannel from the driver.
			UpdateState();
		}

		private void UpdateState()
		{
			// Power and channel changes can come from other threads, so the update is reposted to
			// the UI thread.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerPowerChanged(UpdateState));
				return;
			}
			// When the power is off, the last channel is not shown.
			m_state.Text = m_driver.PowerState ? "Channel " + m_driver.LastChannel : "Off";
		}

		private void OnNameChanged(string name)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new NameChangedEventHandler(OnNameChanged), new object[] { name });
				return;
			}
			m_name.Text = name;
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			FormPopup f = new FormPopup();
			// The remote shown is the driver's own ControlControl, and the dialog is modal.
			f.AddControl(m_driver.ControlControl);
			f.Text = m_driver.Name;
			f.ShowDialog();
		}
	}
}
