using System;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace quasario_touchscreen
{
	/// <summary>
	/// The touch screen at work: its backlight (a slider in percent, sent as SET_BACKLIGHT 0-255 when let go), its
	/// click (on or off with SET_CLICK_STATE; Make Click plays one with MAKE_CLICK) and a popup message (SHOW_POPUP
	/// with the message and how long it stays, HIDE_POPUP). The page asks for the screen's settings when it loads
	/// and shows what the screen reports: the backlight level, the click state and the popup on screen.
	/// </summary>
	public class ControlControl : UserControl
	{
		private readonly Driver m_driver;
		private TrackBar trackBarBacklight = new TrackBar();
		private Label labelBacklight = new Label();
		private CheckBox checkBoxClick = new CheckBox();
		private Button buttonMakeClick = new Button();
		private TextBox textBoxPopup = new TextBox();
		private ComboBox comboPopupDelay = new ComboBox();
		private Button buttonShowPopup = new Button();
		private Button buttonHidePopup = new Button();
		private Label labelPopup = new Label();
		/// <summary>True while the screen's report is shown, so that showing it sends nothing back.</summary>
		private bool m_syncing;

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			GroupBox backlight = AddGroup("Backlight", 8, 72);
			trackBarBacklight.Name = "trackBarBacklight";
			trackBarBacklight.SetBounds(16, 20, 240, 45);
			trackBarBacklight.Maximum = 100;
			trackBarBacklight.TickFrequency = 10;
			trackBarBacklight.LargeChange = 10;
			trackBarBacklight.ValueChanged += new EventHandler(trackBarBacklight_ValueChanged);
			// The level is sent only when the mouse or key is let go, not on every value change
			// while dragging.
			trackBarBacklight.MouseUp += new MouseEventHandler(trackBarBacklight_MouseUp);
			trackBarBacklight.KeyUp += new KeyEventHandler(trackBarBacklight_KeyUp);
			labelBacklight.SetBounds(264, 28, 48, 20);
			backlight.Controls.Add(trackBarBacklight);
			backlight.Controls.Add(labelBacklight);

			GroupBox click = AddGroup("Click", 88, 56);
			checkBoxClick.Name = "checkBoxClick";
			checkBoxClick.Text = "Click enabled";
			checkBoxClick.SetBounds(16, 22, 150, 20);
			checkBoxClick.CheckedChanged += new EventHandler(checkBoxClick_CheckedChanged);
			AddButton(click, buttonMakeClick, "buttonMakeClick", "Make Click", 176, 20, new EventHandler(buttonMakeClick_Click));
			click.Controls.Add(checkBoxClick);

			GroupBox popup = AddGroup("Popup", 152, 136);
			textBoxPopup.Name = "textBoxPopup";
			textBoxPopup.SetBounds(16, 20, 288, 20);
			textBoxPopup.TextChanged += new EventHandler(textBoxPopup_TextChanged);
			Label delay = new Label();
			delay.Text = "Shows for:";
			delay.SetBounds(16, 50, 80, 20);
			comboPopupDelay.Name = "comboPopupDelay";
			comboPopupDelay.DropDownStyle = ComboBoxStyle.DropDownList;
			comboPopupDelay.SetBounds(96, 48, 120, 21);
			// Each item carries its delay in seconds as text, such as "300" for 5 minutes.
			comboPopupDelay.Items.AddRange(new object[] {
				new TimeInterval("5 seconds", "5"), new TimeInterval("10 seconds", "10"), new TimeInterval("30 seconds", "30"),
				new TimeInterval("1 minute", "60"), new TimeInterval("5 minutes", "300") });
			// Index 1 makes 10 seconds the default.
			comboPopupDelay.SelectedIndex = 1;
			AddButton(popup, buttonShowPopup, "buttonShowPopup", "Show Popup", 16, 78, new EventHandler(buttonShowPopup_Click));
			AddButton(popup, buttonHidePopup, "buttonHidePopup", "Hide Popup", 144, 78, new EventHandler(buttonHidePopup_Click));
			// Stays off until the message box holds non-blank text.
			buttonShowPopup.Enabled = false;
			labelPopup.Name = "labelPopup";
			labelPopup.SetBounds(16, 108, 288, 20);
			popup.Controls.Add(textBoxPopup);
			popup.Controls.Add(delay);
			popup.Controls.Add(comboPopupDelay);
			popup.Controls.Add(labelPopup);

			Size = new System.Drawing.Size(336, 296);
			Load += new EventHandler(ControlControl_Load);
		}

		private GroupBox AddGroup(string text, int top, int height)
		{
			GroupBox group = new GroupBox();
			group.Text = text;
			group.SetBounds(8, top, 320, height);
			Controls.Add(group);
			return group;
		}

		private static void AddButton(Control parent, Button button, string name, string text, int x, int y, EventHandler click)
		{
			button.Name = name;
			button.Text = text;
			button.SetBounds(x, y, 120, 24);
			button.Click += click;
			parent.Controls.Add(button);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.OnDataChange -= new EventDataChanged(OnDataChange);
				// New delegates for the same methods and instance remove the handlers added on
				// Load.
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(OnUpdateDisplay);
			}
			base.Dispose(disposing);
		}

		private void ControlControl_Load(object sender, EventArgs e)
		{
			// Handlers are attached on Load and removed in Dispose.
			m_driver.OnDataChange += new EventDataChanged(OnDataChange);
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(OnUpdateDisplay);
			// Shows what the driver holds now, before the screen answers the request below.
			OnDataChange(m_driver.BacklightLevel, m_driver.BacklightPresetLevel, m_driver.ClickState, m_driver.ButtonAnimation);
			OnUpdateDisplay();
			m_driver.DataToDriver(new DriverCommand("GET_PROPERTIES").Data);
		}

		private void OnDataChange(byte backlightLevel, byte backlightPresetLevel, bool clickState, bool buttonAnimation)
		{
			if (InvokeRequired)
			{
				// Driver events may arrive on another thread, so they are posted to the UI thread.
				BeginInvoke(new EventDataChanged(OnDataChange), new object[] { backlightLevel, backlightPresetLevel, clickState, buttonAnimation });
				return;
			}
			m_syncing = true;
			// The slider throws on a value above its Maximum of 100, so a larger reported level is
			// shown as 100.
			trackBarBacklight.Value = Math.Min((int)backlightLevel, trackBarBacklight.Maximum);
			labelBacklight.Text = trackBarBacklight.Value + "%";
			// Without m_syncing, this would raise CheckedChanged and send the state back to the
			// screen.
			checkBoxClick.Checked = clickState;
			m_syncing = false;
		}

		private void OnUpdateDisplay()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerDisplayUpdate(OnUpdateDisplay));
				return;
			}
			// A null or empty message means nothing is on screen.
			labelPopup.Text = string.IsNullOrEmpty(m_driver.PopupMessage) ? "No popup on screen." : "On screen: " + m_driver.PopupMessage;
		}

		private void trackBarBacklight_ValueChanged(object sender, EventArgs e)
		{
			// The label follows the slider as it moves; nothing is sent here.
			labelBacklight.Text = trackBarBacklight.Value + "%";
		}

		private void trackBarBacklight_MouseUp(object sender, MouseEventArgs e)
		{
			SendBacklight();
		}

		private void trackBarBacklight_KeyUp(object sender, KeyEventArgs e)
		{
			SendBacklight();
		}

		/// <summary>The level the slider shows, from 0-100 to the screen's 0-255.</summary>
		private void SendBacklight()
		{
			DriverCommand command = new DriverCommand(Driver.BacklightLevelString);
			// 100 gives 255, and 50 gives 127.5, which is sent as 128. Convert rounds halves to
			// even, so 30 gives 76.5, which is sent as 76.
			command.AddStaticParameter(Driver.c_LevelParamString, "INTEGER", Convert.ToInt64(trackBarBacklight.Value * 255.0 / 100).ToString());
			m_driver.DataToDriver(command.Data);
		}

		private void checkBoxClick_CheckedChanged(object sender, EventArgs e)
		{
			if (m_syncing)
				return;
			DriverCommand command = new DriverCommand(Driver.SpeakerClickStateString);
			command.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", checkBoxClick.Checked ? "on" : "off");
			m_driver.DataToDriver(command.Data);
		}

		private void buttonMakeClick_Click(object sender, EventArgs e)
		{
			m_driver.DataToDriver(new DriverCommand(Driver.PlayClickString).Data);
		}

		private void textBoxPopup_TextChanged(object sender, EventArgs e)
		{
			// A popup needs a message.
			buttonShowPopup.Enabled = textBoxPopup.Text.Trim().Length > 0;
		}

		private void buttonShowPopup_Click(object sender, EventArgs e)
		{
			DriverCommand command = new DriverCommand(Driver.ShowPopupString);
			// The message is sent as typed; only the enable check trims it.
			command.AddStaticParameter(Driver.c_MessageParamString, "STRING", textBoxPopup.Text);
			// The list is DropDownList and its index is set in the constructor, so an item is
			// always selected here.
			command.AddStaticParameter(Driver.c_DelayParamString, "INTEGER", ((TimeInterval)comboPopupDelay.SelectedItem).Interval);
			m_driver.DataToDriver(command.Data);
		}

		private void buttonHidePopup_Click(object sender, EventArgs e)
		{
			m_driver.DataToDriver(new DriverCommand(Driver.HidePopupString).Data);
		}
	}
}
