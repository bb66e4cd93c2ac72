using System;
using System.Collections;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace tunerXM
{
	/// <summary>
	/// The member names are sent as the command names through ToString, so renaming one changes
	/// what the driver receives.
	/// </summary>
	internal enum Command
	{
		XM_SELECT_CHANNEL, ENABLE_TRAPS, DISABLE_TRAPS
	}

	internal enum Conditional
	{
		IS_ON, IS_OFF
	}

	public enum PowerControlMethods
	{
		None, Discrete, Toggle
	}

	public delegate void EventHandlerPowerChanged();
	public delegate void EventHandlerSDARSidChanged(string id);
	public delegate void EventHandlerSignalStrengthChanged(int index);
	public delegate void EventHandlerCurrentStationChanged(string channel);
	public delegate void EventHandlerAvailableStationsChanged(ArrayList channels);
	public delegate void EventHandlerCurrentSongInfoChanged(SongInfo info);

	/// <summary>
	/// The tuner's commands, as a list; the station to select is reported with XM_SELECT_CHANNEL.
	/// </summary>
	public class CommandsControl : UserControl, ICodeItemControl
	{
		private readonly Driver m_driver;
		private ListBox m_list = new ListBox();
		private NumericUpDown m_channel = new NumericUpDown();

		public event CodeItemChangedEventHandler CodeItemChanged;

		public CommandsControl(Driver driver)
		{
			m_driver = driver;
			m_channel.Name = "channel";
			m_channel.Minimum = Driver.c_XMChannelMin;
			m_channel.Maximum = Driver.c_XMChannelMax;
			m_channel.Increment = Driver.c_XMChannelInc;
			m_channel.Value = Driver.c_XMChannelDef;
			m_channel.Dock = DockStyle.Bottom;
			m_channel.ValueChanged += new EventHandler(OnChanged);
			m_list.Name = "listItems";
			m_list.Dock = DockStyle.Fill;
			m_list.IntegralHeight = false;
			foreach (Command command in Enum.GetValues(typeof(Command)))
			{
				m_list.Items.Add(command);
			}
			m_list.SelectedIndexChanged += new EventHandler(OnChanged);
			Controls.Add(m_list);
			Controls.Add(m_channel);
		}

		/// <summary>
		/// Nothing is reported until a command is picked and someone listens. Changing the channel
		/// while another command is picked reports that command again, unchanged.
		/// </summary>
		private void OnChanged(object sender, EventArgs e)
		{
			if (m_list.SelectedItem == null || CodeItemChanged == null)
			{
				return;
			}
			Command command = (Command)m_list.SelectedItem;
			DriverCommand item = new DriverCommand(command.ToString());
			string description;
			// Only XM_SELECT_CHANNEL carries the CHANNEL parameter.
			if (command == Command.XM_SELECT_CHANNEL)
			{
				item.AddStaticParameter("CHANNEL", "INTEGER", m_channel.Value.ToString());
				description = "Set Station on NAME to " + m_channel.Value;
			}
			else
			{
				description = (command == Command.ENABLE_TRAPS ? "Enable traps on " : "Disable traps on ") + "NAME";
			}
			CodeItemChanged(CodeItemType.Command, description, item.Data);
		}
	}

	/// <summary>The tuner's conditionals (on, off), as a list.</summary>
	public class ConditionalsControl : DriverItemsControl
	{
		public ConditionalsControl(Driver driver, CodeItemType type) : base(driver, type)
		{
		}
	}

	/// <summary>The tuner's events (from tunerXM.c4i), as a list.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}

	/// <summary>
	/// Selects a station, from the channel list the tuner reports (shown by category) or by number,
	/// and shows the one playing, its song and the signal.
	/// </summary>
	public class ControlControl : UserControl
	{
		private readonly Driver m_driver;
		private ComboBox m_category = new ComboBox();
		private ListView m_channels = new ListView();
		private NumericUpDown m_channel = new NumericUpDown();
		private Button m_select = new Button();
		private Label m_station = new Label();
		private Label m_song = new Label();
		private Label m_signal = new Label();

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			m_category.Name = "comboCategory";
			m_category.DropDownStyle = ComboBoxStyle.DropDownList;
			m_category.SetBounds(8, 8, 200, 21);
			m_category.SelectedIndexChanged += new EventHandler(OnCategoryChanged);
			m_channels.Name = "listChannels";
			m_channels.View = View.Details;
			m_channels.FullRowSelect = true;
			m_channels.HideSelection = false;
			m_channels.MultiSelect = false;
			m_channels.Columns.Add("Channel", 60, HorizontalAlignment.Right);
			m_channels.Columns.Add("Name", 130, HorizontalAlignment.Left);
			m_channels.Columns.Add("Category", 100, HorizontalAlignment.Left);
			m_channels.SetBounds(8, 36, 304, 160);
			m_channels.SelectedIndexChanged += new EventHandler(OnChannelPicked);
			m_channels.DoubleClick += new EventHandler(OnSelect);
			m_channel.Name = "channel";
			m_channel.Minimum = Driver.c_XMChannelMin;
			m_channel.Maximum = Driver.c_XMChannelMax;
			m_channel.Increment = Driver.c_XMChannelInc;
			// The current channel must lie within c_XMChannelMin..c_XMChannelMax, or the Value
			// setter throws.
			m_channel.Value = m_driver.CurrentChannel;
			m_channel.SetBounds(8, 206, 80, 20);
			m_select.Name = "buttonSelect";
			m_select.Text = "Select";
			m_select.SetBounds(96, 204, 80, 24);
			m_select.Click += new EventHandler(OnSelect);
			m_station.Name = "labelStation";
			m_station.SetBounds(8, 236, 300, 20);
			m_song.Name = "labelSong";
			m_song.SetBounds(8, 260, 300, 20);
			m_signal.Name = "labelSignal";
			m_signal.SetBounds(8, 284, 300, 20);
			Controls.AddRange(new Control[] { m_category, m_channels, m_channel, m_select, m_station, m_song, m_signal });
			Size = new System.Drawing.Size(320, 312);
			m_driver.CurrentStationChanged += new EventHandlerCurrentStationChanged(OnStationChanged);
			m_driver.CurrentSongInfoChanged += new EventHandlerCurrentSongInfoChanged(OnSongChanged);
			m_driver.SignalStrengthChanged += new EventHandlerSignalStrengthChanged(OnSignalChanged);
			m_driver.AvailableStationsChanged += new EventHandlerAvailableStationsChanged(OnStationsChanged);
			OnStationsChanged(m_driver.GetStations());
			OnStationChanged(m_driver.CurrentChannel.ToString());
			// Song info may be null before any has been reported, and OnSongChanged reads its
			// fields.
			if (m_driver.GetCurrentSongInfo() != null)
			{
				OnSongChanged(m_driver.GetCurrentSongInfo());
			}
			// The index is not used; the text comes from the driver's SignalStrengthString.
			OnSignalChanged(0);
			m_driver.CheckInitialization();
		}

		protected override void Dispose(bool disposing)
		{
			m_driver.CurrentStationChanged -= new EventHandlerCurrentStationChanged(OnStationChanged);
			m_driver.CurrentSongInfoChanged -= new EventHandlerCurrentSongInfoChanged(OnSongChanged);
			m_driver.SignalStrengthChanged -= new EventHandlerSignalStrengthChanged(OnSignalChanged);
			m_driver.AvailableStationsChanged -= new EventHandlerAvailableStationsChanged(OnStationsChanged);
			base.Dispose(disposing);
		}

		/// <summary>
		/// This sends the number in the box. Picking from the list only copies the channel into the
		/// box, and a double-click's first click has already done that.
		/// </summary>
		private void OnSelect(object sender, EventArgs e)
		{
			DriverCommand command = new DriverCommand(Command.XM_SELECT_CHANNEL.ToString());
			command.AddStaticParameter("CHANNEL", "INTEGER", m_channel.Value.ToString());
			m_driver.DataToDriver(command.Data);
		}

		/// <summary>The categories of the channels reported, after "All Categories".</summary>
		private void OnStationsChanged(ArrayList channels)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerAvailableStationsChanged(OnStationsChanged), new object[] { channels });
				return;
			}
			// The category is remembered by its text, and only when a real one is selected rather
			// than "All Categories" or none.
			string current = m_category.SelectedIndex > 0 ? m_category.Text : null;
			m_category.Items.Clear();
			m_category.Items.Add(new CategoryList("All Categories"));
			ArrayList names = new ArrayList();
			foreach (ChannelData channel in channels)
			{
				// Each category is listed once, in the order it first appears.
				if (!names.Contains(channel.category))
				{
					names.Add(channel.category);
					m_category.Items.Add(new CategoryList(channel.category));
				}
			}
			// Item 0 is "All Categories", so name index i is item i + 1: with Rock then Jazz, Jazz
			// is item 2. A category that is no longer reported falls back to 0.
			m_category.SelectedIndex = current != null && names.Contains(current) ? names.IndexOf(current) + 1 : 0;
			OnCategoryChanged(null, EventArgs.Empty);
		}

		/// <summary>
		/// An index of 0 or -1 shows every channel. The channels are read again from the driver,
		/// not from the list passed to OnStationsChanged.
		/// </summary>
		private void OnCategoryChanged(object sender, EventArgs e)
		{
			m_channels.BeginUpdate();
			m_channels.Items.Clear();
			foreach (ChannelData channel in m_driver.GetStations())
			{
				if (m_category.SelectedIndex <= 0 || channel.category == m_category.Text)
				{
					ListViewItem item = new ListViewItem(new string[] { channel.channel, channel.name, channel.category });
					item.Tag = channel;
					m_channels.Items.Add(item);
				}
			}
			m_channels.EndUpdate();
		}

		/// <summary>
		/// SelectedIndexChanged also fires when the selection is cleared, hence the count test. A
		/// channel that is not a number, or lies outside the box's range, leaves the box unchanged,
		/// since the Value setter would throw.
		/// </summary>
		private void OnChannelPicked(object sender, EventArgs e)
		{
			decimal number;
			if (m_channels.SelectedItems.Count == 1 && decimal.TryParse(((ChannelData)m_channels.SelectedItems[0].Tag).channel, out number)
				&& number >= m_channel.Minimum && number <= m_channel.Maximum)
			{
				m_channel.Value = number;
			}
		}

		/// <summary>
		/// Channels match by exact string, and the name and category of each match are appended.
		/// </summary>
		private void OnStationChanged(string channel)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerCurrentStationChanged(OnStationChanged), new object[] { channel });
				return;
			}
			m_station.Text = "Channel " + channel;
			foreach (ChannelData data in m_driver.GetStations())
			{
				if (data.channel == channel)
				{
					m_station.Text += " " + data.name + " (" + data.category + ")";
				}
			}
		}

		private void OnSongChanged(SongInfo info)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerCurrentSongInfoChanged(OnSongChanged), new object[] { info });
				return;
			}
			m_song.Text = "Now playing: " + info.artist + " - " + info.title;
		}

		private void OnSignalChanged(int index)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerSignalStrengthChanged(OnSignalChanged), new object[] { index });
				return;
			}
			m_signal.Text = "Signal: " + m_driver.SignalStrengthString;
		}
	}

	/// <summary>
	/// Shows the receiver's SDARS id and signal strength, which the device reports after GET_PROPERTIES.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private readonly Driver m_driver;
		private Label m_id = new Label();
		private Label m_signal = new Label();
		private Button m_trapsOn = new Button();
		private Button m_trapsOff = new Button();

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			m_id.Name = "labelSDARSId";
			m_id.SetBounds(8, 8, 300, 20);
			m_signal.Name = "labelSignal";
			m_signal.SetBounds(8, 32, 300, 20);
			m_trapsOn.Name = "buttonTrapsOn";
			m_trapsOn.Text = "Traps On";
			m_trapsOn.Tag = Command.ENABLE_TRAPS;
			m_trapsOn.SetBounds(8, 60, 96, 24);
			m_trapsOn.Click += new EventHandler(OnTraps);
			m_trapsOff.Name = "buttonTrapsOff";
			m_trapsOff.Text = "Traps Off";
			m_trapsOff.Tag = Command.DISABLE_TRAPS;
			m_trapsOff.SetBounds(112, 60, 96, 24);
			m_trapsOff.Click += new EventHandler(OnTraps);
			Controls.AddRange(new Control[] { m_id, m_signal, m_trapsOn, m_trapsOff });
			m_driver.SDARSidChanged += new EventHandlerSDARSidChanged(OnIdChanged);
			m_driver.SignalStrengthChanged += new EventHandlerSignalStrengthChanged(OnSignalChanged);
			OnIdChanged(m_driver.SDARS_id);
			// The index is not used; the text comes from SignalStrengthString.
			OnSignalChanged(0);
			m_driver.CheckInitialization();
		}

		protected override void Dispose(bool disposing)
		{
			m_driver.SDARSidChanged -= new EventHandlerSDARSidChanged(OnIdChanged);
			m_driver.SignalStrengthChanged -= new EventHandlerSignalStrengthChanged(OnSignalChanged);
			base.Dispose(disposing);
		}

		/// <summary>Turns the tuner's traps on or off (ENABLE_TRAPS or DISABLE_TRAPS).</summary>
		private void OnTraps(object sender, EventArgs e)
		{
			// Each button's Tag holds its Command, and that member's name is the command sent.
			m_driver.DataToDriver(new DriverCommand(((Button)sender).Tag.ToString()).Data);
		}

		private void OnIdChanged(string id)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerSDARSidChanged(OnIdChanged), new object[] { id });
				return;
			}
			m_id.Text = "SDARS id: " + id;
		}

		private void OnSignalChanged(int index)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerSignalStrengthChanged(OnSignalChanged), new object[] { index });
				return;
			}
			m_signal.Text = "Signal: " + m_driver.SignalStrengthString;
		}
	}
}
