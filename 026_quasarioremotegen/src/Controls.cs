using System;
using System.Drawing;
using Quasario.Client;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace quasario_remote_gen
{
	/// <summary>The remote's commands as a list; choosing one reports it as a code item.</summary>
	public class CommandsControl : DriverItemsControl
	{
		public CommandsControl(Driver driver) : base(driver, CodeItemType.Command)
		{
		}
	}

	/// <summary>The buttons' press and release events and the low battery events; choosing one reports its ID.</summary>
	public class EventsControl : DriverItemsControl
	{
		public EventsControl(Driver driver) : base(driver)
		{
		}
	}

	/// <summary>
	/// The remote's buttons: a click sends the button's command; the volume buttons send their start on
	/// press and their stop on release. The optional buttons show only when the model has them.
	/// </summary>
	public class ControlControl : UserControl
	{
		private FlowLayoutPanel panelButtons = new FlowLayoutPanel();
		private readonly Driver m_driver;

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			panelButtons.Dock = DockStyle.Fill;
			panelButtons.AutoScroll = true;
			Controls.Add(panelButtons);
			Size = new Size(420, 320);
			foreach (Command command in Enum.GetValues(typeof(Command)))
			{
				// Stop commands get no button of their own; releasing a volume button sends them.
				if (command == Command.STOP_VOL_DOWN || command == Command.STOP_VOL_UP)
					continue;
				// Commands from SELECT_LAST_WATCH on are optional. Each needs a ButtonNames member
				// of the same name in AvailableButtons, and a null list hides them all. Enum.Parse
				// throws if such a member is missing, so optional commands must stay after
				// SELECT_LAST_WATCH in Command and keep matching names.
				if (command >= Command.SELECT_LAST_WATCH && (m_driver.AvailableButtons == null ||
					!m_driver.AvailableButtons.Contains((ButtonNames)Enum.Parse(typeof(ButtonNames), command.ToString()))))
					continue;
				Button button = new Button();
				button.Name = "button" + command;
				// START_VOL_UP is labelled "VOL UP".
				button.Text = command.ToString().Replace("START_", "").Replace('_', ' ');
				button.Size = new Size(96, 24);
				button.Tag = command;
				// Volume buttons act on press and release rather than on click, so start and stop
				// bracket the time the button is held down.
				if (command == Command.START_VOL_DOWN || command == Command.START_VOL_UP)
				{
					button.MouseDown += new MouseEventHandler(OnVolumeDown);
					button.MouseUp += new MouseEventHandler(OnVolumeUp);
				}
				else
					button.Click += new EventHandler(OnButtonClick);
				panelButtons.Controls.Add(button);
			}
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
			m_driver.Send((Command)((Button)sender).Tag);
		}

		private void OnVolumeDown(object sender, MouseEventArgs e)
		{
			m_driver.Send((Command)((Button)sender).Tag);
		}

		private void OnVolumeUp(object sender, MouseEventArgs e)
		{
			// Any volume button other than up counts as down: START_VOL_UP stops with STOP_VOL_UP,
			// START_VOL_DOWN with STOP_VOL_DOWN.
			m_driver.Send((Command)((Button)sender).Tag == Command.START_VOL_UP ? Command.STOP_VOL_UP : Command.STOP_VOL_DOWN);
		}
	}

	/// <summary>
	/// The remote's settings and status: its default room (one of the project's rooms), the Watch/Listen button
	/// behaviour and wake on motion (where the model has them), and the levels, battery, firmware and MAC address
	/// the remote reports when asked.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private ComboBox comboRoom = new ComboBox();
		private ComboBox comboBehavior = new ComboBox();
		private CheckBox checkWakeOnMotion = new CheckBox();
		private Label labelStatus = new Label();
		/// <summary>
		/// Indexed by the Property value, so Property's values must run from 0 without gaps. The
		/// three skipped properties keep null slots.
		/// </summary>
		private readonly Label[] m_values = new Label[Enum.GetValues(typeof(Property)).Length];
		private readonly Driver m_driver;
		private bool m_updating;

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			int top = 8;
			foreach (Property property in Enum.GetValues(typeof(Property)))
			{
				// These three are shown by the behaviour combo, the wake checkbox and the status
				// line, not as value rows.
				if (property == Property.sleeping || property == Property.button_behavior || property == Property.wake_on_motion)
					continue;
				Label label = new Label();
				label.Text = property.ToString().Replace('_', ' ') + ":";
				label.SetBounds(8, top, 120, 20);
				m_values[(int)property] = new Label();
				m_values[(int)property].Name = "label_" + property;
				m_values[(int)property].SetBounds(128, top, 200, 20);
				Controls.Add(label);
				Controls.Add(m_values[(int)property]);
				top += 22;
			}
			Label roomLabel = new Label();
			roomLabel.Text = "Default room:";
			roomLabel.SetBounds(8, top, 120, 20);
			comboRoom.Name = "comboRoom";
			comboRoom.DropDownStyle = ComboBoxStyle.DropDownList;
			comboRoom.SetBounds(128, top, 200, 21);
			foreach (Room room in C4System.Instance.ItemManager.GetRoomsInItem(C4System.Instance.SystemRoot))
			{
				comboRoom.Items.Add(room);
				// The room is chosen before the change handler is attached, so filling the list
				// writes nothing to the driver.
				if (room.ID == m_driver.RoomId)
					comboRoom.SelectedItem = room;
			}
			comboRoom.SelectedIndexChanged += new EventHandler(comboRoom_SelectedIndexChanged);
			Controls.Add(roomLabel);
			Controls.Add(comboRoom);
			top += 26;
			comboBehavior.Name = "comboBehavior";
			comboBehavior.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBehavior.Items.AddRange(new object[] { ButtonBehavior.SelectMRU, ButtonBehavior.ShowList });
			// Also set before its handler is attached. A behaviour that is not in the list leaves
			// nothing selected.
			comboBehavior.SelectedItem = m_driver.WatchListenButtonBehavior;
			comboBehavior.SetBounds(128, top, 200, 21);
			comboBehavior.Visible = m_driver.HasButtonBehaviorOption;
			comboBehavior.SelectedIndexChanged += new EventHandler(comboBehavior_SelectedIndexChanged);
			checkWakeOnMotion.Name = "checkWakeOnMotion";
			checkWakeOnMotion.Text = "Wake on motion";
			checkWakeOnMotion.SetBounds(8, top + 26, 200, 20);
			checkWakeOnMotion.Visible = m_driver.CanAdjustWakeOnMotion;
			checkWakeOnMotion.CheckedChanged += new EventHandler(checkWakeOnMotion_CheckedChanged);
			labelStatus.SetBounds(8, top + 50, 320, 20);
			Controls.Add(comboBehavior);
			Controls.Add(checkWakeOnMotion);
			Controls.Add(labelStatus);
			Size = new Size(340, top + 76);
			m_driver.OnPropertyChanged += new EventHandlerProperty(OnPropertyChanged);
			Load += new EventHandler(PropertiesControl_Load);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
			base.Dispose(disposing);
		}

		private void PropertiesControl_Load(object sender, EventArgs e)
		{
			// This only asks; the values arrive later through OnPropertyChanged.
			m_driver.GetPropertiesFromDriver();
		}

		private void comboRoom_SelectedIndexChanged(object sender, EventArgs e)
		{
			Room room = (Room)comboRoom.SelectedItem;
			m_driver.Room = room.Name;
			m_driver.RoomId = room.ID;
		}

		private void comboBehavior_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!m_updating)
				m_driver.WatchListenButtonBehavior = (ButtonBehavior)comboBehavior.SelectedItem;
		}

		private void checkWakeOnMotion_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_updating)
				m_driver.SetWakeOnMovement(checkWakeOnMotion.Checked);
		}

		private void OnPropertyChanged(Property property, object value)
		{
			if (InvokeRequired)
			{
				// Driver events may arrive on another thread. The update is posted to the UI
				// thread without waiting for it.
				BeginInvoke(new EventHandlerProperty(OnPropertyChanged), new object[] { property, value });
				return;
			}
			// Set so that showing a reported value does not send it back through the combo and
			// checkbox handlers.
			m_updating = true;
			switch (property)
			{
				case Property.button_behavior: comboBehavior.SelectedItem = value; break;
				case Property.wake_on_motion: checkWakeOnMotion.Checked = (bool)value; break;
				case Property.sleeping: labelStatus.Text = "The remote is asleep."; break;
				// Every property not handled above has a row, so the slot is not null. A null
				// value shows as an empty string.
				default: m_values[(int)property].Text = Convert.ToString(value); break;
			}
			m_updating = false;
		}
	}
}
