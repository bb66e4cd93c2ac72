using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The outlet module, the relay blind, the RS-485 thermostat, the satellite receiver, the XM tuner and the macro
	/// agent as the host joins them: added to a room on the controller stand-in, their panels shown and what they send read there.
	/// </summary>
	[Collection("C4System")]
	public class DevicePluginTests : PluginTestBase
	{
		private const string Relay1Opened = "<devicecommand><command>SET_RELAY_STATE</command><params><param><name>ID</name><value type=\"INTEGER\"><static>1</static></value></param><param><name>State</name><value type=\"INTEGER\"><static>STATE_OPENED</static></value></param></params></devicecommand>";

		// The outlet's properties ask for the settings and give the host the LED setting; its control switches an outlet off.
		[Fact]
		public void OutletPropertiesGiveTheSettingsAndTheControlSwitchesAnOutlet()
		{
			Device dev = Add("outlet_ip_quasario.c4i");
			Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			Assert.StartsWith("<properties><leds_enabled>True</leds_enabled><hold_ramp_rate_up_1>", dev.IDriverProperties.GetProperties());
			Control control = Show(dev.ControlsControl);
			Find<CheckBox>(control, "outlet1").Checked = false;
			AssertSent(dev, Relay1Opened);
		}

		// The wizard's additional options set one relay: the driver saves it and its single relay connection.
		[Fact]
		public void BlindRelayWizardSavesOneRelay()
		{
			Device dev = Add("blind_relay.c4i");
			Form wizard = Show(dev.Driver.CreateForm(DriverFormType.Configure));
			Assert.Equal("Relay Controlled Blind", wizard.Text);
			((Button)wizard.AcceptButton).PerformClick();
			Find<NumericUpDown>(wizard, "numRelays").Value = 1;
			Find<CheckBox>(wizard, "canStop").Checked = true;
			((Button)wizard.AcceptButton).PerformClick();
			string saved = Saved(dev.Driver);
			Assert.Contains("<num_relays>1</num_relays>", saved);
			Assert.Contains("<can_stop>True</can_stop>", saved);
			Assert.Contains("<connectionname>Relay</connectionname>", saved);
			Assert.DoesNotContain("Relay up", saved);
		}

		// The relay blind's properties show what the device answers: the settings its driver file holds, else its
		// driver's defaults, then the values last set.
		[Fact]
		public void BlindRelayPropertiesShowTheSettingsAsLastSet()
		{
			Add("blind_relay.c4i");
			ConfigInfo info = new ConfigInfo();
			info.Name = "Porch Blind";
			info.Path = Path.GetTempFileName();
			File.WriteAllText(info.Path, File.ReadAllText(m_sys.ConfigDataManager.GetConfigInfoByName("blind_relay.c4i").Path).Replace("<config/>", "<config><delay_up>45</delay_up><can_stop>True</can_stop></config>"));
			try
			{
				Device dev = m_sys.ItemManager.AddDevice(m_room, info);
				Control props = Show(dev.PropertiesControl);
				string[] boxes = { "textBoxPulseLength", "textBoxStopPulse", "textBoxDelayUp", "textBoxDelayDown" };
				Assert.Equal(new[] { "1000", "250", "45", "30" }, boxes.Select(b => Find<TextBox>(props, b).Text));
				Assert.True(Find<RadioButton>(props, "radioPulseType").Checked);
				Assert.True(Find<CheckBox>(props, "checkBoxStop").Checked);
				Find<TextBox>(props, "textBoxDelayUp").Text = "20";
				Find<CheckBox>(props, "checkBoxStop").Checked = false;
				Find<RadioButton>(props, "radioHoldType").PerformClick();
				props = Show(dev.PropertiesControl);
				Assert.Equal(new[] { "1000", "250", "20", "30" }, boxes.Select(b => Find<TextBox>(props, b).Text));
				Assert.True(Find<RadioButton>(props, "radioHoldType").Checked);
				Assert.False(Find<CheckBox>(props, "checkBoxStop").Checked);
			}
			finally
			{
				File.Delete(info.Path);
				File.Delete(Path.Combine(FileManager.UserConfigDataLocation, Path.GetFileName(info.Path)));
			}
		}

		// The thermostat's properties ask for the current settings and show the count and scale and the data it reports.
		[Fact]
		public void AprilairePropertiesAskForTheSettingsAndShowTheReply()
		{
			Device dev = Add("thermostat_485_aprilaire.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>CURRENT_SETTINGS</command></devicecommand>");
			dev.Driver.OnDataToUI("<reply><numstats>2</numstats><scale>F</scale><datain>A1 02</datain></reply>");
			Application.DoEvents();
			Assert.Equal("Thermostats: 2", Find<Label>(properties, "numStats").Text);
			Assert.Equal("Scale: F", Find<Label>(properties, "scale").Text);
			Assert.Equal("A1 02", Find<TextBox>(properties, "debugText").Text);
		}

		// The receiver's commands panel reports a command chosen, and its remote sends the channel to go to.
		[Fact]
		public void SatelliteCommandChosenAndRemoteSetsTheChannel()
		{
			Device dev = Add("satellite.c4i");
			Control commands = Show(dev.CommandsControl);
			commands.Controls.OfType<ListBox>().Single().SelectedIndex = 1;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Turn off the NAME", "<devicecommand><command>OFF</command></devicecommand>"), m_items.Last());
			Control remote = Show(dev.ControlsControl);
			Find<NumericUpDown>(remote, "channel").Value = 205;
			Find<Button>(remote, "SET_CHANNEL").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_CHANNEL</command><params><param><name>CHANNEL</name><value type=\"INTEGER\"><static>205</static></value></param></params></devicecommand>");
		}

		// The XM tuner's icon opens; its control asks for the properties, follows the station reported and selects one.
		[Fact]
		public void TunerXMControlFollowsTheStationAndSelectsOne()
		{
			Device dev = Add("tunerXM.c4i");
			Show(dev.IconControl, true);
			Control control = Show(dev.ControlsControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			dev.Driver.OnDataToUI("<current_state><power_state>true</power_state><last_channel>47</last_channel></current_state>");
			Application.DoEvents();
			Assert.Equal("Channel 47", Find<Label>(control, "labelStation").Text);
			Find<NumericUpDown>(control, "channel").Value = 20;
			Find<Button>(control, "buttonSelect").PerformClick();
			AssertSent(dev, "<devicecommand><command>XM_SELECT_CHANNEL</command><params><param><name>CHANNEL</name><value type=\"INTEGER\"><static>20</static></value></param></params></devicecommand>");
		}

		// The macros agent asks the driver for its macros; a macro reported is offered to run and to start from.
		[Fact]
		public void MacrosAgentOffersTheMacrosReported()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent agent = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == "dralarix");
			m_sys.ItemManager.LoadAgent(agent);
			Control commands = Show(agent.CreateControl(DriverControlType.Commands));
			AssertSent(agent, "<devicecommand><command>GET_MACRO_LIST</command></devicecommand>");
			Control events = Show(agent.CreateControl(DriverControlType.Events));
			agent.Agent.OnDataFromDriver("<macros><macro><id>4</id><name>Lights Off</name></macro></macros>");
			Application.DoEvents();
			Assert.Contains(Tuple.Create(CodeItemType.Action, "Execute Macro 'Lights Off'", "<devicecommand><command>EXECUTE_MACRO</command><params><param><name>MACRO_ID</name><value type=\"INT\"><static>4</static></value></param></params></devicecommand>"), m_items);
			Assert.Contains(Tuple.Create(4, "When Lights Off is executed"), m_items);
		}
	}
}
