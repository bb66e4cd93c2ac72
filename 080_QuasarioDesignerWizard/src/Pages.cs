using System;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Designer.Controls;

namespace Quasario.Designer.Wizard
{
	/// <summary>
	/// A page of the interview: its question at the top, the answers below in one column. Its
	/// check boxes and radio buttons answer the bool field of m_answers named in their Tag.
	/// </summary>
	public class InterviewPage : WizardPage
	{
		/// <summary>
		/// These give the position of the next control. AddControl moves m_top down by the
		/// control's height plus a 6 px gap.
		/// </summary>
		protected int m_column = 20;
		protected int m_top = 60;
		/// <summary>
		/// This object's public fields are named by the answer Tags. While it is null, answers are
		/// neither shown nor stored.
		/// </summary>
		protected object m_answers;

		public InterviewPage(string question)
		{
			Label label = new Label();
			label.BackColor = Color.Transparent;
			label.Font = new Font("Arial", 12F);
			label.Size = new Size(530, 50);
			label.Text = question;
			Controls.Add(label);
		}

		public override void OnBeforePageDisplayed()
		{
			ShowAnswers();
		}

		public override bool OnValidateArguments(bool closing)
		{
			// Answers are stored whenever the page is validated, and leaving the page is always
			// allowed.
			StoreAnswers();
			return true;
		}

		protected void ShowAnswers()
		{
			foreach (Control control in Controls)
			{
				// Each string Tag must name a bool field of m_answers, and its control must have a
				// Checked property.
				if (m_answers != null && control.Tag is string)
					control.GetType().GetProperty("Checked").SetValue(control, m_answers.GetType().GetField((string)control.Tag).GetValue(m_answers), null);
			}
		}

		protected void StoreAnswers()
		{
			foreach (Control control in Controls)
			{
				if (m_answers != null && control.Tag is string)
					m_answers.GetType().GetField((string)control.Tag).SetValue(m_answers, control.GetType().GetProperty("Checked").GetValue(control, null));
			}
		}

		protected Control AddControl(Control control)
		{
			control.Location = new Point(m_column, m_top);
			m_top += control.Height + 6;
			Controls.Add(control);
			return control;
		}

		protected void AddAnswer(ButtonBase button, string text, string answer)
		{
			button.BackColor = Color.Transparent;
			button.Tag = answer;
			button.Text = text;
			button.Width = 300;
			AddControl(button);
		}

		protected TextBox AddTextBox(string text)
		{
			Label label = new Label();
			label.BackColor = Color.Transparent;
			// The label is set 3 px lower than its box so their text lines up; the box starts 110
			// px right of the column.
			label.Location = new Point(m_column, m_top + 3);
			label.Text = text;
			Controls.Add(label);
			TextBox box = new TextBox();
			box.Location = new Point(m_column + 110, m_top);
			box.Width = 150;
			m_top += box.Height + 6;
			Controls.Add(box);
			return box;
		}
	}

	/// <summary>
	/// Where the system is: its latitude and longitude, looked up from a zip code or typed.
	/// </summary>
	public class LocationInfoPage : InterviewPage
	{
		private TextBox m_zipBox;
		private TextBox m_latitudeBox;
		private TextBox m_longitudeBox;

		public LocationInfoPage()
			: base("Where is the system? Type its zip code and press Look Up, or type its latitude and longitude.")
		{
			m_zipBox = AddTextBox("Zip code:");
			Button lookUpButton = new Button();
			lookUpButton.Location = new Point(m_zipBox.Right + 8, m_zipBox.Top - 1);
			lookUpButton.Text = "Look &Up";
			lookUpButton.Click += new EventHandler(OnClickLookUp);
			Controls.Add(lookUpButton);
			m_latitudeBox = AddTextBox("Latitude:");
			m_longitudeBox = AddTextBox("Longitude:");
		}

		public override void OnBeforePageDisplayed()
		{
			// The project's current values are reloaded each time the page is shown, so unsaved
			// typing is lost.
			m_zipBox.Text = C4System.Instance.SystemRoot.ZipCode;
			m_latitudeBox.Text = C4System.Instance.SystemRoot.Latitude;
			m_longitudeBox.Text = C4System.Instance.SystemRoot.Longitude;
		}

		public override bool OnValidateArguments(bool closing)
		{
			// The latitude and longitude are saved only when not closing; the zip code itself is
			// never saved.
			if (!closing)
			{
				C4System.Instance.ItemManager.UpdateProjectProperties(m_latitudeBox.Text.Trim(), m_longitudeBox.Text.Trim());
			}
			return true;
		}

		private void OnClickLookUp(object sender, EventArgs e)
		{
			string lat;
			string lng;
			C4System.Instance.MediaManager.GetLatLongFromZip(m_zipBox.Text.Trim(), out lat, out lng);
			m_latitudeBox.Text = lat;
			m_longitudeBox.Text = lng;
		}
	}

	/// <summary>
	/// What the system does.
	/// </summary>
	public class SystemInfoPage : InterviewPage
	{
		public SystemInfoPage()
			: base("What will the system control?")
		{
			// The answer object is set before the answers are added, and ShowAnswers fills them on
			// display.
			m_answers = WizardState.SystemInformation;
			AddAnswer(new CheckBox(), "Video", "Video");
			AddAnswer(new CheckBox(), "Motorization (blinds, screens)", "Motorization");
			AddAnswer(new CheckBox(), "Multi-room audio", "MultiRoomAudio");
			AddAnswer(new CheckBox(), "Lighting", "Lighting");
			AddAnswer(new CheckBox(), "Temperature control", "TempControl");
			AddAnswer(new CheckBox(), "Sensors", "Sensors");
		}
	}

	/// <summary>
	/// What each room of the project has.
	/// </summary>
	public class RoomsPage : InterviewPage
	{
		private ListBox m_roomList;

		public RoomsPage()
			: base("What does each room have? Select a room and tick what it has.")
		{
			m_roomList = new ListBox();
			m_roomList.DisplayMember = "Name";
			m_roomList.Size = new Size(200, 300);
			m_roomList.SelectedIndexChanged += new EventHandler(OnSelectedRoomChanged);
			AddControl(m_roomList);

			// The answers form a second column at x 240, starting again at the top so they sit
			// beside the room list.
			m_column = 240;
			m_top = 60;
			AddAnswer(new CheckBox(), "Audio and video", "AudioVideo");
			AddAnswer(new CheckBox(), "A touch screen or keypad", "UI");
			AddAnswer(new CheckBox(), "Audio", "Audio");
			AddAnswer(new CheckBox(), "Lighting", "Lighting");
			AddAnswer(new CheckBox(), "Motorization", "Motorization");
			AddAnswer(new CheckBox(), "Sensors", "Sensors");
			AddAnswer(new CheckBox(), "Other devices to control", "Control");
		}

		public override void OnBeforePageDisplayed()
		{
			m_roomList.Items.Clear();
			// Rooms are re-read on every display. Selecting the first room raises
			// OnSelectedRoomChanged, which loads that room's answers.
			m_roomList.Items.AddRange(C4System.Instance.ItemManager.GetRoomsInItem(C4System.Instance.SystemRoot).ToArray());
			if (m_roomList.Items.Count > 0)
				m_roomList.SelectedIndex = 0;
		}

		/// <summary>
		/// The boxes keep the last room's answers and show the selected room's.
		/// </summary>
		private void OnSelectedRoomChanged(object sender, EventArgs e)
		{
			// This must come before m_answers changes, because the boxes still show the previous
			// room and their answers belong to it.
			StoreAnswers();
			Room room = m_roomList.SelectedItem as Room;
			m_answers = null;
			if (room != null)
			{
				// A room gets its RoomInformation the first time it is selected.
				if (WizardState.GetRoomInformation(room) == null)
					WizardState.SetRoomInformation(room, new RoomInformation());
				m_answers = WizardState.GetRoomInformation(room);
			}
			ShowAnswers();
		}
	}

	/// <summary>
	/// How audio reaches the rooms.
	/// </summary>
	public class MultiRoomAudioInfoPage : InterviewPage
	{
		public MultiRoomAudioInfoPage()
			: base("How does audio reach the rooms?")
		{
			m_answers = WizardState.SystemInformation;
			// The radio buttons exclude one another on the page, yet each stores its own bool
			// field, so the unchosen ones are stored as false.
			AddAnswer(new RadioButton(), "Through an audio switch", "SwitchedMultiRoomAudio");
			AddAnswer(new RadioButton(), "Through a receiver in each room", "ReceiverMultiRoomAudio");
			AddAnswer(new RadioButton(), "As digital audio from the controllers", "DigitalMultiRoomAudio");
		}
	}

	/// <summary>
	/// The project's audio switch, added when it has none, with its properties.
	/// </summary>
	public class AudioSwitchPage : InterviewPage
	{
		public AudioSwitchPage()
			: base("The audio switch of the system. Set its properties.")
		{
			Device audioSwitch = WizardState.AudioSwitch;
			Label label = new Label();
			label.BackColor = Color.Transparent;
			label.Text = audioSwitch.ToString();
			label.Width = 400;
			AddControl(label);
			if (audioSwitch.HasPropertiesControl)
			{
				Control control = audioSwitch.PropertiesControl;
				// The properties control is added only when the device reports one and it is not
				// null.
				if (control != null)
					AddControl(control);
			}
		}
	}
}
