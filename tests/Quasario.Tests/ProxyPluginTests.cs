using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The proxy plug-ins (light, tv, avswitch) as the host joins them: loaded from bin/drivers, added to a room on
	/// the controller stand-in, their panels made by the host and shown, and what they send read from the stand-in.
	/// </summary>
	[Collection("C4System")]
	public class ProxyPluginTests : PluginTestBase
	{
		private static string Param(string name, string type, object value)
		{
			return string.Format("<param><name>{0}</name><value type=\"{1}\"><static>{2}</static></value></param>", name, type, value);
		}

		// The level chosen in the commands is programmed; the preset level changed in the properties is sent.
		[Fact]
		public void LightProgramsALevelAndSetsThePresetLevel()
		{
			Device dev = Add("light.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<NumericUpDown>(commands, "numericUpDownLevel").Value = 40;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Set the level of the NAME to 40%", "<devicecommand><command>SET_LEVEL</command><params>" + Param("LEVEL", "INTEGER", 40) + "</params></devicecommand>"), m_items.Last());
			Find<NumericUpDown>(Show(dev.PropertiesControl), "numericPresetLevel").Value = 30;
			AssertSent(dev, "<devicecommand><command>SET_PRESET_LEVEL</command><params>" + Param("LEVEL", "INTEGER", 30) + "</params></devicecommand>");
		}

		// A rate changed while Set Level is chosen leaves the level programmed; a ramp in seconds is sent in milliseconds.
		[Fact]
		public void LightKeepsTheLevelWhileTheRateChangesAndRampsInSeconds()
		{
			Device dev = Add("light.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<NumericUpDown>(commands, "numericUpDownRate").Value = 3000;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Set the level of the NAME to 100%", "<devicecommand><command>SET_LEVEL</command><params>" + Param("LEVEL", "INTEGER", 100) + "</params></devicecommand>"), m_items.Last());
			Find<ComboBox>(commands, "comboBoxTime").SelectedItem = "Seconds";
			Find<RadioButton>(commands, "radioButtonRampToLevel").PerformClick();
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Ramp the NAME to 100% over 3 Seconds", "<devicecommand><command>RAMP_TO_LEVEL</command><params>" + Param("LEVEL", "PERCENT", 100) + Param("TIME", "INTEGER", 3000) + "</params></devicecommand>"), m_items.Last());
		}

		// A level the light reports redraws its bulb, not only the bar beside it.
		[Fact]
		public void LightIconRedrawsTheBulbAtAReportedLevel()
		{
			Device dev = Add("light.c4i");
			Control icon = Show(dev.IconControl);
			bool redrawn = false;
			icon.Invalidated += delegate { redrawn = true; };
			m_director.Say(dev.ID + " <state><light_level>40</light_level></state>");
			ProgressBar bar = Find<ProgressBar>(icon, "progressLight");
			DirectorProcess.Wait(() => bar.Value == 40);
			Assert.Equal(40, bar.Value);
			Assert.True(redrawn);
		}

		// The remote turns the television on; the default input chosen in the properties is sent; a command is programmed.
		[Fact]
		public void TelevisionRemoteTurnsItOnAndThePropertiesSetTheDefaultInput()
		{
			Device dev = Add("tv.c4i");
			Find<RadioButton>(Show(dev.ControlsControl, true), "buttonPowerOn").PerformClick();
			AssertSent(dev, "<devicecommand><command>ON</command></devicecommand>");
			Find<ComboBox>(Show(dev.PropertiesControl), "comboDefaultInput").SelectedItem = "HDMI 1";
			AssertSent(dev, "<devicecommand><command>SET_DEFAULT_INPUT</command><params>" + Param("BINDING_ID", "INTEGER", 2001) + "</params></devicecommand>");
			Show(dev.CommandsControl).Controls.OfType<ListBox>().Single().SelectedIndex = 1;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Turn off the NAME", "<devicecommand><command>OFF</command></devicecommand>"), m_items.Last());
		}

		// The avswitch proxy comes with its protocol driver; a route clicked in its grid is sent to the switch, and once
		// the switch reports the route, the same click disconnects it.
		[Fact]
		public void AvSwitchProxyRoutesAnInputAndDisconnectsItOnceReported()
		{
			Device proxy = Add("avswitch_ip_quasario.c4i").Children.OfType<ProxyDevice>().Single();
			Assert.Equal("avswitch", proxy.Driver.GetType().Namespace);
			Control controls = Show(proxy.ControlsControl);
			Control cell = controls.Controls.Find("IOButtonTemplate", true).Single(b => (string)b.Tag == "1");
			System.Reflection.MethodInfo mouseUp = typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			mouseUp.Invoke(cell, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			string route = Param("OUTPUT", "INTEGER", 4001) + Param("SWITCH_SEPARATE", "INTEGER", false) + Param("AUDIO", "INTEGER", true) + Param("VIDEO", "INTEGER", true);
			AssertSent(proxy, "<devicecommand><command>SET_INPUT</command><params>" + Param("INPUT", "INTEGER", 3002) + route + "</params></devicecommand>");
			proxy.Driver.OnDataToUI("<output_status><output>4001</output><input>3002</input></output_status>");
			mouseUp.Invoke(cell, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			AssertSent(proxy, "<devicecommand><command>DISCONNECT_OUTPUT</command><params>" + route + "</params></devicecommand>");
		}
	}
}
