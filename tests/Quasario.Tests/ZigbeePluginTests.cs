using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The blinds-and-louvers proxy and the Zigbee and IP devices (shade controller, wireless contact, HTTP camera) as
	/// the host joins them: loaded from bin/drivers, added to a room on the controller stand-in, their panels shown,
	/// and what they send read from the stand-in.
	/// </summary>
	[Collection("C4System")]
	public class ZigbeePluginTests : PluginTestBase
	{
		private static string Param(string name, string type, object value)
		{
			return string.Format("<param><name>{0}</name><value type=\"{1}\"><static>{2}</static></value></param>", name, type, value);
		}

		// A SET_PROPERTIES command carrying the properties XML, escaped as a parameter's value.
		private static string SetProperties(string properties)
		{
			return "<devicecommand><command>SET_PROPERTIES</command><params>" + Param("DATA", "STRING", properties.Replace("<", "&lt;").Replace(">", "&gt;")) + "</params></devicecommand>";
		}

		// Closing the blinds from their controls sends the close and the level it leaves them at.
		[Fact]
		public void BlindsV2ControlsCloseTheBlinds()
		{
			Device dev = Add("blindV2.c4i");
			Find<Button>(Show(dev.ControlsControl, true), "buttonBlindsClose").PerformClick();
			AssertSent(dev, "<devicecommand><command>BLINDS_CLOSE</command></devicecommand>");
			AssertSent(dev, "<devicecommand><command>BLINDS_GOTO_LEVEL</command><params>" + Param("LEVEL", "INTEGER", 0) + "</params></devicecommand>");
		}

		// A shade command for port B is programmed; the check-in interval set in the properties is sent.
		[Fact]
		public void ShadeControllerProgramsAPortAndSetsTheCheckinInterval()
		{
			Device dev = Add("blind_obdanex_zigbee.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<RadioButton>(commands, "radioPortB").PerformClick();
			Find<RadioButton>(commands, "radioClose").PerformClick();
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Close Shade Motor on Port B of NAME", "<devicecommand><command>SHADE_COMMAND</command><params>" + Param("PORT", "INTEGER", 1) + Param("COMMAND", "STRING", "DOWN") + "</params></devicecommand>"), m_items.Last());
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			Find<NumericUpDown>(properties, "numericInterval").Value = 30;
			Find<Button>(properties, "buttonSet").PerformClick();
			AssertSent(dev, SetProperties("<properties><checkin_interval>30</checkin_interval></properties>"));
		}

		// The contact's properties show what the unit reports; choosing Celsius sends every setting.
		[Fact]
		public void WirelessContactShowsItsPropertiesAndSetsTheScale()
		{
			Device dev = Add("draromex.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			dev.Driver.OnDataToUI("<data><status><online_changed>True</online_changed></status><properties><checkin_interval>60</checkin_interval><syncprops>False</syncprops></properties><firmware_version>\"2.1\"</firmware_version></data>");
			Application.DoEvents();
			Assert.Equal("2.1", Find<TextBox>(properties, "VersionTextBox").Text);
			Assert.Equal(15, Find<NumericUpDown>(properties, "Interval").Value);
			Find<RadioButton>(properties, "radioButtonCelsius").PerformClick();
			string sensor = "<offset>0</offset><delta>0</delta><enabled>True</enabled>", contact = "<hold>0</hold><polarity>0</polarity>";
			AssertSent(dev, SetProperties("<properties><checkin_interval>60</checkin_interval><temperature_scale>Celsius</temperature_scale><temperature_0>" + sensor + "</temperature_0><temperature_1>" + sensor + "</temperature_1>"
				+ "<contact_0>" + contact + "</contact_0><contact_1>" + contact + "</contact_1><contact_2>" + contact + "</contact_2></properties>"));
		}

		// The camera's commands ask the device for its list; a listed command is programmed.
		[Fact]
		public void HttpCameraListsItsCommandsAndProgramsOne()
		{
			Device dev = Add("camera_ip_http.c4i");
			Control commands = Show(dev.CommandsControl);
			AssertSent(dev, "<devicecommand><command>GET_COMMANDLIST</command></devicecommand>");
			dev.Driver.OnDataToUI("<commands><command>ZOOM_IN</command><command>PAN_LEFT</command></commands>");
			Find<ComboBox>(commands, "cb_CommandList").SelectedIndex = 1;
			Assert.Equal(Tuple.Create(CodeItemType.Action, "Send ZOOM_IN Command to NAME", "<devicecommand><command>ZOOM_IN</command></devicecommand>"), m_items.Last());
		}
	}
}
