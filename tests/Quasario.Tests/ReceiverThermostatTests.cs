using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The receiver's tone and surround controls, and the thermostats' panels filled from what the controller stand-in
	/// answers for them: the driver's defaults, then the values last set.
	/// </summary>
	[Collection("C4System")]
	public class ReceiverThermostatTests : PluginTestBase
	{
		// The receiver's controls set the bass of the output shown, which they keep, and its surround mode, which they
		// show as the receiver reports it.
		[Fact]
		public void ReceiverControlsSetTheToneAndFollowTheSurroundMode()
		{
			Device dev = Add("receiver.c4i");
			Control controls = Show(dev.ControlsControl);
			Find<NumericUpDown>(controls, "numericBass").Value = 30;
			Find<Button>(controls, "buttonBass").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_BASS_LEVEL</command><params><param><name>OUTPUT</name><value type=\"INTEGER\"><static>1</static></value></param><param><name>LEVEL</name><value type=\"INTEGER\"><static>30</static></value></param></params></devicecommand>");
			NumericUpDown surround = Find<NumericUpDown>(controls, "numericSurround");
			surround.Value = 3;
			Find<Button>(controls, "buttonSurround").PerformClick();
			surround.Value = 0;
			DirectorProcess.Wait(() => surround.Value == 3);
			Assert.Equal(3, surround.Value);
			Assert.Equal(30, Find<NumericUpDown>(Show(dev.ControlsControl), "numericBass").Value);
		}

		// The receiver's power as the device reports it, then switched off from its controls: each opening shows the last.
		[Fact]
		public void ReceiverControlsShowThePowerLastReportedOrSwitched()
		{
			Device dev = Add("receiver.c4i");
			Show(dev.ControlsControl);
			m_director.Say(dev.ID + " <powerstate>True</powerstate>");
			Received(dev, "<powerstate>True</powerstate>");
			Assert.Equal("On", Find<Label>(Show(dev.ControlsControl), "labelPower").Text);
			Find<Button>(Show(dev.ControlsControl), "buttonOff").PerformClick();
			Received(dev, "<powerstate>False</powerstate>");
			Assert.Equal("Off", Find<Label>(Show(dev.ControlsControl), "labelPower").Text);
		}

		// The RS-485 thermostat's panel shows its driver's defaults as the device answers them on the first open; a heat
		// set point and the scale set come back in the next answers, the bus's too; the IP thermostat's buttons lock too.
		[Fact]
		public void ThermostatsAnswerTheirSettingsAsLastSet()
		{
			Device bus = Add("thermostat_485_aprilaire.c4i");
			Device tstat = bus.Children.OfType<ProxyDevice>().Single();
			Control panel = Show(tstat.ControlsControl);
			ComboBox modes = Find<ComboBox>(panel, "SystemModeCombobox");
			DirectorProcess.Wait(() => modes.Visible);
			Assert.Equal(new[] { "Off", "Heat", "Cool", "Auto" }, modes.Items.Cast<string>());
			Assert.Equal("70 \u00B0F", Find<Label>(panel, "labelTemp").Text);
			NumericUpDown heat = Find<NumericUpDown>(panel, "numericUpDownHeat");
			heat.Value = 72;
			typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(heat, new object[] { new KeyPressEventArgs('2') });
			AssertSent(tstat, "<devicecommand><command>SET_SETPOINT_HEAT</command><params><param><name>KELVIN</name><value type=\"STRING\"><static>2954</static></value></param><param><name>FAHRENHEIT</name><value type=\"STRING\"><static>72</static></value></param><param><name>CELSIUS</name><value type=\"STRING\"><static>22</static></value></param></params></devicecommand>");
			Find<RadioButton>(Show(tstat.PropertiesControl), "Celsius_radioButton").PerformClick();
			AssertSent(tstat, "<devicecommand><command>SET_SCALE</command><params><param><name>SCALE</name><value type=\"STRING\"><static>CELSIUS</static></value></param></params></devicecommand>");
			Show(tstat.PropertiesControl);
			Answered(tstat, "<thermostat><scale>CELSIUS</scale>", "<setpoint_heat>2954</setpoint_heat>");
			Control properties = Show(bus.PropertiesControl);
			DirectorProcess.Wait(() => Find<Label>(properties, "scale").Text != "");
			Assert.Equal("Scale: CELSIUS", Find<Label>(properties, "scale").Text);
			Assert.Equal("Thermostats: 1", Find<Label>(properties, "numStats").Text);

			Device ip = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("thermostat_gen.c4i"));
			Find<CheckBox>(Show(ip.PropertiesControl), "ck_Lock").Checked = true;
			Show(ip.PropertiesControl);
			Answered(ip, "<buttonlock>True</buttonlock>", "<stage_info><stage_index>6</stage_index><delta_temperature>10</delta_temperature>");
		}

		// Two answers handled at once: the one that ends first leaves the other still taken from the device, so the
		// scale it reports is not sent back; the scale the user then picks is.
		[Fact]
		public void ThermostatSendsNoReportedScaleBackWhileAnotherAnswerEnds()
		{
			Device dev = Add("thermostatV2.c4i");
			IDriver driver = dev.Driver;
			System.Reflection.EventInfo update = driver.GetType().GetEvent("UpdateDisplay");
			bool first = true;
			Action overlap = () =>
			{
				if (!first)
					return;
				first = false;
				Thread other = new Thread(() => driver.OnDataToUI("<thermostat><current_temperature>2950</current_temperature></thermostat>"));
				other.Start();
				other.Join();
			};
			update.AddEventHandler(driver, Delegate.CreateDelegate(update.EventHandlerType, overlap.Target, overlap.Method));
			driver.OnDataToUI("<thermostat><current_temperature>2940</current_temperature><scale>CELSIUS</scale></thermostat>");
			Assert.False(first);
			Find<RadioButton>(Show(dev.PropertiesControl), "Fahrenheit_radioButton").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_SCALE</command><params><param><name>SCALE</name><value type=\"STRING\"><static>FAHRENHEIT</static></value></param></params></devicecommand>");
			lock (m_director.Output)
				Assert.DoesNotContain(m_director.Output, l => l.Contains("<static>CELSIUS</static>"));
		}

		// The thermostat reports how many schedule entries a day it holds, so its properties offer the schedule; an entry
		// edited there is sent, and the thermostat reports it back to the Designer connected anew.
		[Fact]
		public void ThermostatScheduleEditedIsSentAndReportedBack()
		{
			Device bus = Add("thermostat_485_aprilaire.c4i");
			Device tstat = bus.Children.OfType<ProxyDevice>().Single();
			Button edit = Find<Button>(Show(tstat.PropertiesControl), "EditButton");
			DirectorProcess.Wait(() => edit.Visible);
			WithDialog(edit.PerformClick, schedule =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 200;
				timer.Tick += delegate
				{
					Form entry = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "ScheduleEditDialog");
					if (entry != null)
					{
						timer.Stop();
						Find<NumericUpDown>(entry, "ud_HeatSetpoint").Value = 68;
						Find<CheckBox>(entry, "ck_IsEnabled").Checked = true;
						Find<Button>(entry, "bu_OK").PerformClick();
					}
				};
				timer.Start();
				typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Find<Control>(schedule, "EntryControl1_0"), new object[] { EventArgs.Empty });
				timer.Dispose();
				Find<Button>(schedule, "buttonOK").PerformClick();
			});
			AssertSent(tstat, "<devicecommand><command>UPDATE_SCHEDULE_ENTRIES</command><params><param><name>ENTRIES</name><value type=\"STRING\"><static>&lt;ScheduleUpdate&gt;"
				+ "&lt;ScheduleEntryUpdate DayOfWeek=\"1\" EntryIndex=\"0\" EntryTime=\"0\" IsEnabled=\"True\" HeatSetpoint=\"2932\" CoolSetpoint=\"2998\" /&gt;&lt;/ScheduleUpdate&gt;</static></value></param></params></devicecommand>");

			m_sys.Disconnect();
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			edit = Find<Button>(Show(m_sys.ItemManager.DeviceFromID(tstat.ID).PropertiesControl), "EditButton");
			DirectorProcess.Wait(() => edit.Visible);
			string heat = null;
			WithDialog(edit.PerformClick, schedule =>
			{
				Control monday = Find<Control>(schedule, "EntryControl1_0");
				DirectorProcess.Wait(() => monday.Controls.Find("tb_HeatSetpointValue", true)[0].Text.StartsWith("68"));
				heat = monday.Controls.Find("tb_HeatSetpointValue", true)[0].Text;
				Find<Button>(schedule, "buttonCancel").PerformClick();
			});
			Assert.StartsWith("68", heat);
		}

		// The stand-in printed an answer of the device holding each part.
		private void Answered(SystemItem dev, params string[] parts)
		{
			string prefix = string.Format("From device {0} ({1}): ", dev.ID, dev.Name);
			DirectorProcess.Wait(() => { lock (m_director.Output) return m_director.Output.Any(l => l.StartsWith(prefix) && l.Contains(parts[0])); });
			lock (m_director.Output)
				foreach (string part in parts)
					Assert.Contains(m_director.Output, l => l.StartsWith(prefix) && l.Contains(part));
		}
	}
}
