using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The panels of the modulator, system remote and touch screen plug-ins as the host joins them: added to a
	/// room on the controller stand-in, a panel shown and used, what it sends read from the stand-in.
	/// </summary>
	[Collection("C4System")]
	public class DriverPanelTests : PluginTestBase
	{
		private static string Command(string command, params string[] typeNameValues)
		{
			string xml = "";
			for (int i = 0; i < typeNameValues.Length; i += 3)
				xml += string.Format("<param><name>{1}</name><value type=\"{0}\"><static>{2}</static></value></param>", typeNameValues[i], typeNameValues[i + 1], typeNameValues[i + 2]);
			return "<devicecommand><command>" + command + "</command><params>" + xml + "</params></devicecommand>";
		}

		// Showing the channel sends nothing; Set sends it once.
		[Fact]
		public void ModulatorSendsTheChannelOnceWhenSet()
		{
			Device dev = Add("quasario_modulator.c4i");
			Control properties = Show(dev.PropertiesControl);
			Find<NumericUpDown>(properties, "numericChannelNumber").Value = 42;
			Find<Button>(properties, "button_Set").PerformClick();
			AssertSent(dev, Command("SET_CHANNEL", "INTEGER", "CHANNEL_NUMBER", "42"));
			lock (m_director.Output)
				Assert.Single(m_director.Output.Where(line => line.Contains("SET_CHANNEL")));
		}

		[Fact]
		public void RemoteSendsTheDefaultRoomChosen()
		{
			Device dev = Add("quasario_remote_gen.c4i");
			ComboBox rooms = Find<ComboBox>(Show(dev.PropertiesControl), "comboRoom");
			rooms.SelectedItem = rooms.Items.Cast<Room>().Single(r => r.ID == m_room.ID);
			AssertSent(dev, Command("DEFAULT_ROOM", "INTEGER", "DEFAULT_ROOM", m_room.ID.ToString()));
		}

		// The control panel shows the backlight the screen reports and sends the click and a popup.
		[Fact]
		public void TouchscreenControlsShowTheBacklightAndSendClickAndPopup()
		{
			Device dev = Add("quasario_touchscreen.c4i");
			Control controls = Show(dev.ControlsControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			dev.Driver.OnDataToUI("<backlight_changed>80</backlight_changed>");
			Assert.Equal(50, Find<TrackBar>(controls, "trackBarBacklight").Value);
			Find<CheckBox>(controls, "checkBoxClick").Checked = false;
			AssertSent(dev, Command("SET_CLICK_STATE", "BOOL", "STATE", "off"));
			Button show = Find<Button>(controls, "buttonShowPopup");
			Assert.False(show.Enabled);
			Find<TextBox>(controls, "textBoxPopup").Text = "Dinner";
			show.PerformClick();
			AssertSent(dev, Command("SHOW_POPUP", "STRING", "MESSAGE", "Dinner", "INTEGER", "DELAY", "10"));
		}

		// The message delay shown is the one sent; the LED state starts on.
		[Fact]
		public void InWallTouchscreenSendsTheDelayShownAndAnLedState()
		{
			Device dev = Add("quasario_touchscreen_c57.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<Button>(commands, "bttnSetMessage").PerformClick();
			AssertSent(dev, Command("SET_STATUS", "STRING", "MESSAGE", "This is a status message.", "INTEGER", "DELAY", "6"));
			Find<Button>(commands, "bttnSetLED").PerformClick();
			AssertSent(dev, Command("SET_LED_STATE", "INTEGER", "BUTTON_ID", "0", "BOOL", "STATE", "on"));
		}
	}
}
