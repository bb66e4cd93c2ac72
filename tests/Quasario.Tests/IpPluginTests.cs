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
	/// The LG200 controller, the serial tuner and the IP amplifiers as the host joins them: added to a room on the
	/// controller stand-in, their panels shown, what they send read there.
	/// </summary>
	[Collection("C4System")]
	public class IpPluginTests : PluginTestBase
	{
		// The LG200 is a controller with one audio output; its identify panel and its wizard open.
		[Fact]
		public void Lg200IsAControllerWithOneAudioOutputAndOpensItsPanels()
		{
			Device dev = Add("quasario_lg200.c4i");
			Assert.Contains(dev, m_sys.ItemManager.GetAllControllerDevices());
			Assert.Contains("<id>4000</id>", Saved(dev.Driver));
			Show(dev.IdentifyControl);
			Form wizard = Show(dev.Driver.CreateForm(DriverFormType.Configure));
			Assert.Equal("LG Controller 200", wizard.Text);
		}

		// The serial tuner gets its tuner proxy, whose controls send a preset step.
		[Fact]
		public void SerialTunerServesATunerProxy()
		{
			Device dev = Add("tuner_232_cytabex.c4i");
			Device proxy = ((ProtocolDevice)dev).Proxies.Cast<Device>().Single();
			Assert.Equal("tuner", proxy.Driver.GetType().Namespace);
			Control controls = Show(proxy.ControlsControl);
			Find<Button>(controls, "buttonPresetUp").PerformClick();
			AssertSent(proxy, "<devicecommand><command>PRESET_UP</command></devicecommand>");
		}

		// The 16 channel amplifier's properties ask for its status and show it; a lock state reported on another
		// thread is not sent back, a click sends it.
		[Fact]
		public void Amp16ShowsTheReportedStatusAndSetsTheInputLock()
		{
			Device dev = Add("amp16_ip_quasario.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>QUERY_ALL_OUTPUT_STATUS</command></devicecommand>");
			Thread answer = new Thread(() => dev.Driver.OnDataToUI("<status><inputs_locked_state>True</inputs_locked_state><firmware_version>2.1</firmware_version></status>"));
			answer.Start();
			answer.Join();
			Application.DoEvents();
			CheckBox locked = Find<CheckBox>(properties, "InputsLocked_checkBox");
			Assert.True(locked.Checked);
			Assert.Equal("2.1", Find<TextBox>(properties, "DeviceFirmware_textbox").Text);
			locked.Checked = false;
			AssertSent(dev, "<devicecommand><command>SET_INPUT_LOCK_STATE</command><params><param><name>STATE</name><value type=\"BOOL\"><static>False</static></value></param></params></devicecommand>");
			lock (m_director.Output)
				Assert.DoesNotContain(m_director.Output, l => l.Contains("<static>True</static>"));
		}

		// Opened again from the Properties tab after another item's, the properties still show what the devices answer
		// and send what is clicked: the 16 channel amplifier's firmware and input lock, the disc changer's ignore setting.
		[Fact]
		public void PropertiesWorkWhenOpenedAgain()
		{
			Device amp = Add("amp16_ip_quasario.c4i");
			Device changer = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("discchanger_232_sony_cx777es.c4i"));
			Quasario.Designer.Design.PropertiesTab tab = Show(new Quasario.Designer.Design.PropertiesTab());
			tab.SystemItem = ((ProtocolDevice)amp).Proxies.Cast<Device>().Single();
			tab.SystemItem = ((ProtocolDevice)changer).Proxies.Cast<Device>().Single();
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Find<CheckBox>(tab, "chkIgnoreDeviceInitiated"), new object[] { EventArgs.Empty });
			AssertSent(changer, "<devicecommand><command>SET_IGNORE</command><params><param><name>ignore</name><value type=\"BOOL\"><static>True</static></value></param></params></devicecommand>");

			tab.SystemItem = ((ProtocolDevice)amp).Proxies.Cast<Device>().Single();
			TextBox firmware = Find<TextBox>(tab, "DeviceFirmware_textbox");
			DirectorProcess.Wait(() => firmware.Text != "");
			Assert.Equal("1.8.1.0", firmware.Text);
			Find<CheckBox>(tab, "InputsLocked_checkBox").Checked = true;
			AssertSent(amp, "<devicecommand><command>SET_INPUT_LOCK_STATE</command><params><param><name>STATE</name><value type=\"BOOL\"><static>True</static></value></param></params></devicecommand>");

			tab.SystemItem = ((ProtocolDevice)changer).Proxies.Cast<Device>().Single();
			CheckBox ignore = Find<CheckBox>(tab, "chkIgnoreDeviceInitiated");
			DirectorProcess.Wait(() => ignore.Checked);
			Assert.True(ignore.Checked);
		}

		// The amplifier's properties ask for the status and each output's room, and show the firmware it reports; a room
		// reported for an output names it; a maximum volume and the speaker point curve set are sent, and reported again.
		[Fact]
		public void Amp3NamesAnOutputByItsRoomAndSetsItsMaximumVolume()
		{
			Device dev = Add("amp3_ip_quasario.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>QUERY_ALL_OUTPUT_STATUS</command></devicecommand>");
			AssertSent(dev, "<devicecommand><command>GET_ROOM_BINDING_NAME</command><params><param><name>OUTPUT</name><value type=\"INTEGER\"><static>7</static></value></param></params></devicecommand>");
			Received(dev, "<VolumeCurveType>SPEAKER_POINT</VolumeCurveType>");
			Received(dev, "<Room_Name><OUTPUT>2</OUTPUT><Name></Name></Room_Name>");
			Assert.NotEqual("--", Find<TextBox>(properties, "DeviceFirmware_textbox").Text);
			dev.Driver.OnDataToUI("<status><firmware_version>3.0</firmware_version><Room_Name><OUTPUT>2</OUTPUT><Name>Kitchen</Name></Room_Name></status>");
			ComboBox output = Find<ComboBox>(properties, "Output_comboBox");
			Assert.Equal(8, output.Items.Count);
			Assert.Equal("Output Zone 2 (Kitchen)", output.Items[1]);
			Assert.Equal("3.0", Find<TextBox>(properties, "DeviceFirmware_textbox").Text);
			output.SelectedIndex = 1;
			Find<NumericUpDown>(properties, "MaxVolume_numericUpDown").Value = 60;
			AssertSent(dev, "<devicecommand><command>SET_MAX_VOLUME</command><params><param><name>OUTPUT</name><value type=\"INTEGER\"><static>1</static></value></param><param><name>LEVEL</name><value type=\"INTEGER\"><static>60</static></value></param></params></devicecommand>");
			ComboBox curve = Find<ComboBox>(properties, "VolumeCurve_comboBox");
			curve.SelectedIndex = 1;
			curve.SelectedIndex = 0;
			AssertSent(dev, "<devicecommand><command>SET_VOLUME_CURVE_TYPE</command><params><param><name>CURVE_TYPE</name><value type=\"BOOL\"><static>SPEAKER_POINT</static></value></param></params></devicecommand>");
			Show(dev.PropertiesControl);
			Received(dev, "<VolMaxLevels><OUTPUT1>60</OUTPUT1></VolMaxLevels>");
		}

		// Each of the amplifier's eight zones is an output in Connections; the fifth, bound to the input of a receiver in
		// the room, is named by that room.
		[Fact]
		public void Amp3ZoneFiveBoundToAReceiverIsNamedByItsRoom()
		{
			Device dev = Add("amp3_ip_quasario.c4i");
			Device proxy = ((ProtocolDevice)dev).Proxies.Cast<Device>().Single();
			Device receiver = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("receiver.c4i"));
			Assert.Equal(8, m_sys.BindingManager.GetAVProviderBindingsByDevice(proxy.ID).Count);
			m_sys.BindingManager.Bind(proxy.ID, 4005, receiver.ID, 3001, "STEREO");
			ComboBox output = Find<ComboBox>(Show(dev.PropertiesControl), "Output_comboBox");
			Received(dev, "<Room_Name><OUTPUT>5</OUTPUT><Name>" + m_room.Name + "</Name></Room_Name>");
			Assert.Equal("Output Zone 5 (" + m_room.Name + ")", output.Items[4]);
		}
	}
}
