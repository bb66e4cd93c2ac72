using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The touch screen plug-ins (quasario_touchscreen, quasario_touchscreen_c57, telsavik) as the host joins them:
	/// loaded from bin/drivers, added to a room on the controller stand-in, their panels shown, what they send read
	/// from the stand-in.
	/// </summary>
	[Collection("C4System")]
	public class TouchscreenPluginTests : PluginTestBase
	{
		private static string Level(string command, params object[] nameValues)
		{
			string xml = "";
			for (int i = 0; i < nameValues.Length; i += 2)
				xml += string.Format("<param><name>{0}</name><value type=\"INTEGER\"><static>{1}</static></value></param>", nameValues[i], nameValues[i + 1]);
			return "<devicecommand><command>" + command + "</command><params>" + xml + "</params></devicecommand>";
		}

		// The v2 service type brings the button events; the properties ask for the settings and set the backlight.
		[Fact]
		public void TouchscreenListsButtonEventsAndSetsTheBacklight()
		{
			Device dev = Add("quasario_touchscreen.c4i");
			Show(dev.EventsControl).Controls.OfType<ListBox>().Single().SelectedIndex = 2;
			Assert.Equal(Tuple.Create(9, "When NAME button 1 is pressed"), m_items.Last());
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			Find<NumericUpDown>(properties, "numericUpDownBacklightLevel").Value = 50;
			Find<Button>(properties, "buttonSetBacklight").PerformClick();
			AssertSent(dev, Level("SET_BACKLIGHT", "LEVEL", 128));
		}

		// The commands page sends a raw backlight level; the properties send a percentage as 0-255.
		[Fact]
		public void InWallTouchscreenSendsTheBacklightFromCommandsAndProperties()
		{
			Device dev = Add("quasario_touchscreen_c57.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<NumericUpDown>(commands, "teBacklight").Value = 200;
			Find<Button>(commands, "bttnSetBacklight").PerformClick();
			AssertSent(dev, Level("SET_BACKLIGHT", "LEVEL", 200));
			Find<NumericUpDown>(Show(dev.PropertiesControl), "numericUpDownBacklightPresetLevel").Value = 20;
			AssertSent(dev, Level("SET_BACKLIGHT_PRESET", "LEVEL", 51));
		}

		// A button other than the first, picked in the commands page's button list, shows its cells in the combos.
		[Fact]
		public void InWallTouchscreenShowsASecondButtonsCells()
		{
			Device dev = Add("quasario_touchscreen_c57.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<ListView>(commands, "lvButtonColumn").Items[1].Selected = true;
			Assert.Equal(new object[] { "--- Please Select ---", "UP/DOWN", "SMALL" }, new[] { "cbOutput", "cbButtonMode", "cbImageSize" }.Select(c => Find<ComboBox>(commands, c).SelectedItem));
			Assert.Empty(m_errors);
		}

		// The volume page asks for the levels and sends a level set on output 6200; a hex backlight report is shown.
		[Fact]
		public void TelsavikSetsAStereoVolumeAndShowsAHexBacklight()
		{
			Device dev = Add("telsavik.c4i");
			Control controls = Show(dev.ControlsControl);
			AssertSent(dev, "<devicecommand><command>GET_VOLUME_LEVELS</command></devicecommand>");
			TrackBar volume = Find<TrackBar>(controls, "Stereo1Volume_trackbar");
			volume.Value = 40;
			typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(volume, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			AssertSent(dev, Level("SET_VOLUME_LEVEL", "OUTPUT", 6200, "LEVEL", 40));
			Control properties = Show(dev.PropertiesControl);
			dev.Driver.OnDataToUI("<backlight_changed>FF</backlight_changed>");
			Application.DoEvents();
			Assert.Equal(100, Find<NumericUpDown>(properties, "numericUpDownBacklightLevel").Value);
		}
	}
}
