using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Agents;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The first plug-ins' jobs as the host joins them: loaded from bin/drivers and bin/agents, added to a room on the
	/// controller stand-in, their panels made by the host and shown, and what they send read from the stand-in.
	/// </summary>
	[Collection("C4System")]
	public class PluginTests : PluginTestBase
	{
		[Fact]
		public void AvSwitchPropertiesQueryTheOutputsAndShowTheFirmware()
		{
			Device dev = Add("avswitch_ip_quasario.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>QUERY_ALL_OUTPUT_STATUS</command></devicecommand>");
			// DoEvents runs queued messages, so an update posted to the UI thread lands before the
			// text box is read.
			dev.Driver.OnDataToUI("<firmware_version>1.2</firmware_version>");
			Application.DoEvents();
			Assert.Equal("1.2", Find<TextBox>(properties, "DeviceFirmware_textbox").Text);
		}

		[Fact]
		public void BlindIrSavesItsCodesAndThatItCanStop()
		{
			Device dev = Add("blind_ir.c4i");
			string saved = Saved(dev.Driver);
			Assert.Contains("<config><ircodes><ircode><id>113</id><name>Up</name><code />", saved);
			Assert.Contains("<ircode><id>114</id><name>Down</name>", saved);
			Assert.Contains("<ircode><id>2</id><name>Stop</name>", saved);
			Assert.Contains("<capabilities><can_stop>True</can_stop></capabilities>", saved);
		}

		// The signal type the driver was added with is saved once (the channel: DriverPanelTests).
		[Fact]
		public void ModulatorKeepsItsSignalType()
		{
			Device dev = Add("quasario_modulator.c4i");
			string saved = Saved(dev.Driver);
			// The lazy match finds each element separately; the test needs exactly one signal_type
			// in the saved config, not one per save.
			Assert.Equal(new[] { "<signal_type>STEREO</signal_type>" }, Regex.Matches(saved, "<signal_type>.*?</signal_type>").Cast<Match>().Select(m => m.Value));
		}

		[Fact]
		public void RenretraUpdatesItsDisplayOnDataAndHasAnIdentifyPanel()
		{
			Device dev = Add("renretra.c4i");
			int updates = 0;
			System.Reflection.EventInfo update = dev.Driver.GetType().GetEvent("UpdateDisplay");
			// The event's delegate type is unknown at compile time, so a handler is bound to the
			// Action's Invoke. This works only while UpdateDisplay's delegate takes no parameters.
			update.AddEventHandler(dev.Driver, Delegate.CreateDelegate(update.EventHandlerType, (Action)(() => updates++), "Invoke"));
			dev.Driver.OnDataToUI("<status/>");
			Assert.Equal(1, updates);
			Assert.True(dev.HasIdentifyControl);
			Assert.NotNull(Show(dev.IdentifyControl));
		}

		// Commands and events report the code item chosen; the controls send to the blind.
		[Fact]
		public void BlindPanelsReportCommandsAndEventsAndMoveTheBlind()
		{
			Device dev = Add("blind.c4i");
			Control commands = Show(dev.CommandsControl, true);
			Find<RadioButton>(commands, "radioUp").PerformClick();
			// Comparing the whole list means the click reported exactly one code item.
			Assert.Equal(new[] { Tuple.Create(CodeItemType.Command, "Bring up the NAME", "<devicecommand><command>UP</command></devicecommand>") }, m_items);
			Control events = Show(dev.EventsControl, true);
			Find<RadioButton>(events, "radioStops").PerformClick();
			Assert.Equal(Tuple.Create(3, "When NAME stops"), m_items.Last());
			Control controls = Show(dev.ControlsControl, true);
			Find<RadioButton>(controls, "buttonDown").PerformClick();
			AssertSent(dev, "<devicecommand><command>DOWN</command></devicecommand>");
		}

		[Fact]
		public void SecurityPanelsReportAButtonPressAndAlarmAndTheKeypadSends()
		{
			Device dev = Add("security.c4i");
			Control commands = Show(dev.CommandsControl);
			// Index 10 is the 0 button, as the expected description shows.
			Find<ComboBox>(commands, "comboBoxButton").SelectedIndex = 10;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Press the 0 button on the NAME", "<devicecommand><command>BUTTON_PRESS</command><params><param><name>ButtonID</name><value type=\"INTEGER\"><static>0</static></value></param></params></devicecommand>"), m_items.Last());
			Control conditionals = Show(dev.ConditionalsControl);
			Find<RadioButton>(conditionals, "radioAlarm").PerformClick();
			Assert.Equal(Tuple.Create(CodeItemType.Conditional, "If NAME is in alarm", "<deviceconditional><conditional>IS_ALARM</conditional></deviceconditional>"), m_items.Last());
			Control controls = Show(dev.ControlsControl);
			AssertSent(dev, "<devicecommand><command>CURRENT_SETTINGS</command></devicecommand>");
			Received(dev, "<armed>DISARMED</armed>");
			Assert.Equal(1, Find<Button>(controls, "LEDDisarmed").ImageIndex);
			// Data pushed from the controller rather than answered, to check that the keypad
			// follows a change it did not ask for.
			m_director.Say(dev.ID + " <armed>AWAY</armed>");
			Received(dev, "<armed>AWAY</armed>");
			Button away = Find<Button>(controls, "LEDAway");
			Assert.Equal(2, away.ImageIndex);
			Assert.True(controls.ClientRectangle.Contains(away.Bounds), "the Away LED lies outside the keypad's window");
			// Every keypad key is named aButton; the 0 key is picked by its text.
			controls.Controls.Find("aButton", true).Cast<Button>().Single(b => b.Text == "0").PerformClick();
			AssertSent(dev, "<devicecommand><command>BUTTON_PRESS</command><params><param><name>ButtonID</name><value type=\"INTEGER\"><static>0</static></value></param></params></devicecommand>");
		}

		// A set point chosen in the commands is programmed on the controller; the scale chosen in the properties is sent.
		[Fact]
		public void ThermostatProgramsASetPointAndSetsTheScale()
		{
			Device dev = Add("thermostatV2.c4i");
			Control commands = Show(dev.CommandsControl);
			NumericUpDown heat = Find<NumericUpDown>(commands, "updown_heatpoint");
			// Going through 71 first makes 72 a real change whatever the starting value, so the
			// control reports it.
			heat.Value = 71;
			heat.Value = 72;
			string setPoint = "<devicecommand><command>SET_SETPOINT_HEAT</command><params><param><name>KELVIN</name><value type=\"STRING\"><static>2954</static></value></param></params></devicecommand>";
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Set the heat set point on NAME to 72\u00B0F", setPoint), m_items.Last());

			CodeItem added = null;
			m_sys.CodeItemAdded += delegate(int s, int e, int p, int b, CodeItem item) { added = item; };
			m_sys.CodeItemManager.AddCodeItem(m_sys.CodeItemManager.GetCodeItems(dev, 100), null, CodeItemType.Command, dev.ID, "Set the heat set point on NAME to 72\u00B0F", setPoint);
			DirectorProcess.Wait(() => added != null);
			// The command must reach the controller and come back unchanged.
			Assert.Equal(setPoint, added.XmlData);

			Find<RadioButton>(Show(dev.PropertiesControl), "Celsius_radioButton").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_SCALE</command><params><param><name>SCALE</name><value type=\"STRING\"><static>CELSIUS</static></value></param></params></devicecommand>");
		}

		// The Timer agent is listed in the Agents view once loaded, its panels fill the view, and its commands and
		// events panels report the timer the controller keeps.
		[Fact]
		public void TimerAgentShowsInTheAgentsViewAndProgramsItsTimer()
		{
			AgentsView view = new AgentsView();
			view.Initialize(0);
			Form form = new Form();
			m_forms.Add(form);
			view.ClientControl.Dock = DockStyle.Fill;
			view.NavControl.Dock = DockStyle.Left;
			form.Controls.Add(view.ClientControl);
			form.Controls.Add(view.NavControl);
			// The view is shown before connecting, so the Agents list has to fill in from the
			// connection itself.
			form.Show();
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent timer = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == "zalrilio");
			Assert.True(timer.VisibleInAgentsView);
			m_sys.ItemManager.LoadAgent(timer);
			Assert.True(timer.Loaded);
			// Gives the controller one timer so that the panels below have something to report; it
			// is the first timer, which the commands panel reports as id 1.
			timer.SendToDevice("<devicecommand><command>AddTimer</command><params><param><name>name</name><value type=\"STRING\"><static>Porch</static></value></param><param><name>timeval</name><value type=\"INTEGER\"><static>5000</static></value></param><param><name>repeating</name><value type=\"INTEGER\"><static>0</static></value></param></params></devicecommand>");

			ListView agents = (ListView)view.NavControl.Controls.Find("m_agentList", true)[0];
			// The list fills asynchronously after loading.
			DirectorProcess.Wait(() => agents.Items.Count > 0);
			// Tag holds the same SystemAgent object, so reference equality finds its row.
			agents.Items.Cast<ListViewItem>().Single(i => i.Tag == timer).Selected = true;
			Application.DoEvents();
			Control navigation = view.NavControl.Controls.Find("m_clientPanel", true)[0].Controls[0];
			Assert.Equal("zalrilio.NavigationControl", navigation.GetType().FullName);
			Assert.Equal("zalrilio.ViewControl", view.ClientControl.Controls[0].GetType().FullName);
			Assert.Equal("Porch", navigation.Controls.Find("m_list", true).Cast<ListView>().Single().Items[0].Text);

			Show(timer.CreateControl(DriverControlType.Commands));
			// The commands panel reports its first timer on creation, without any click.
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Start Timer 'Porch'", "<devicecommand><command>StartTimer</command><params><param><name>id</name><value type=\"INTEGER\"><static>1</static></value></param></params></devicecommand>"), m_items.Last());
			Show(timer.CreateControl(DriverControlType.Events));
			Assert.Equal(Tuple.Create(1, "When Timer 'Porch' expires"), m_items.Last());
		}
	}
}
