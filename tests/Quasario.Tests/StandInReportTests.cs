using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// What the controller stand-in's devices report as the client reads it: data a device sends on its own (typed on the
	/// stand-in's standard input), a receiver's power after ON, a device's values as its variables, the one instance of a
	/// Lua driver that runs, and the lists a room is answered from the project.
	/// </summary>
	[Collection("C4System")]
	public class StandInReportTests : PluginTestBase
	{
		// A browse list the dock sends on its own, typed on the stand-in's input, fills the navigator.
		[Fact]
		public void TypedDockListFillsTheNavigator()
		{
			Device dev = Add("ipod.c4i");
			Control navigator = Show(dev.ControlsControl);
			m_director.Say(dev.ID + " <data><list><clear>true</clear><title>Playlists</title><items><item><text>Road Trip</text><id>1</id></item><item><text>Jazz</text><id>2</id></item></items></list></data>");
			ListBox list = Find<ListBox>(navigator, "listBoxNavigation");
			DirectorProcess.Wait(() => { Application.DoEvents(); return list.Items.Count == 2; });
			Assert.Equal(new[] { "Road Trip", "Jazz" }, list.Items.Cast<object>().Select(i => i.ToString()));
		}

		// The receiver reports its power once switched on, and its input as last selected when the panel opens again.
		[Fact]
		public void ReceiverReportsItsPowerAndInput()
		{
			Device dev = Add("receiver.c4i");
			Control controls = Show(dev.ControlsControl);
			Label power = Find<Label>(controls, "labelPower");
			Assert.Equal("Off", power.Text);
			Find<Button>(controls, "buttonOn").PerformClick();
			DirectorProcess.Wait(() => { Application.DoEvents(); return power.Text == "On"; });
			Assert.Equal("On", power.Text);
			Find<ComboBox>(controls, "comboInputs").SelectedIndex = 1;
			Find<Button>(controls, "buttonInput").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_INPUT</command><params><param><name>OUTPUT</name><value type=\"INTEGER\"><static>1</static></value></param><param><name>INPUT</name><value type=\"INTEGER\"><static>3002</static></value></param></params></devicecommand>");
			Assert.Equal("Tuner", Find<ComboBox>(Show(dev.ControlsControl), "comboInputs").Text);
		}

		// The 16 channel amplifier's properties show its input lock as last ticked or reported, whichever came later.
		[Fact]
		public void Amp16ShowsTheInputLockLastSetOrReported()
		{
			Device dev = Add("amp16_ip_quasario.c4i");
			Find<CheckBox>(Show(dev.PropertiesControl), "InputsLocked_checkBox").Checked = true;
			AssertSent(dev, "<devicecommand><command>SET_INPUT_LOCK_STATE</command><params><param><name>STATE</name><value type=\"BOOL\"><static>True</static></value></param></params></devicecommand>");
			m_director.Say(dev.ID + " <status><inputs_locked_state>False</inputs_locked_state><firmware_version>2.0</firmware_version></status>");
			CheckBox locked = Find<CheckBox>(Show(dev.PropertiesControl), "InputsLocked_checkBox");
			Received(dev, "<firmware_version>2.0</firmware_version><aux_firmware_version>");
			Assert.False(locked.Checked);
			locked.Checked = true;
			locked = Find<CheckBox>(Show(dev.PropertiesControl), "InputsLocked_checkBox");
			Received(dev, "<inputs_locked_state>True</inputs_locked_state><firmware_version>2.0</firmware_version>");
			Assert.True(locked.Checked);
		}

		// A value sent to a device is one of its variables, typed from the value, under the same id each time it is asked for.
		[Fact]
		public void DeviceValuesAreItsVariables()
		{
			Device dev = Add("light.c4i");
			dev.SendToDeviceAsync("<devicecommand><command>SET_LEVEL</command><params><param><name>LEVEL</name><value type=\"INTEGER\"><static>40</static></value></param></params></devicecommand>");
			Func<Variable> level = () => m_sys.VariableManager.GetVariablesByDevice(dev).Cast<Variable>().Single(v => v.Name == "level");
			Variable first = level();
			Assert.Equal(VariableType.Number, first.VariableType);
			Assert.Equal("40", first.Value);
			Assert.Equal(first.VariableID, level().VariableID);
			Assert.Equal("40", m_sys.VariableManager.GetVariable(dev.ID, first.VariableID).Value);
		}

		// The first Lua driver made from a file runs and shows its properties; a second one is refused.
		[Fact]
		public void OnlyTheFirstLuaDriverOfAFileRuns()
		{
			Device first = Add("lua_gen.c4i");
			Device second = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("lua_gen.c4i"));
			Assert.NotNull(Show(first.PropertiesControl));
			Control refused = null;
			CloseMessageBoxes(() => refused = second.PropertiesControl);
			Assert.Null(refused);
		}

		// A room lists the devices of a kind it holds, and those bound into its audio: a media controller's output bound to
		// its receiver's input is an audio device of the room. A device hidden in the order stays out of the room's list.
		[Fact]
		public void RoomListsItsDevicesFromTheProject()
		{
			Device receiver = Add("receiver.c4i");
			Device tuner = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("tunerXM.c4i"));
			Device player = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("quasario_mediacontroller.c4i"));
			m_sys.BindingManager.Bind(player.ID, 4000, receiver.ID, 3001, "STEREO");
			ComboBox audio = Find<ComboBox>(Show(m_room.CommandsControl), "m_audioCombo");
			Assert.Equal(new[] { "Room->Media Controller", "Room->Receiver" }, audio.Items.Cast<Device>().Select(d => d.ToString()));

			Control properties = Show(m_room.PropertiesControl);
			CheckedListBox devices = Find<CheckedListBox>(properties, "checkedListBoxDevices");
			Assert.Equal("Radio", Find<ComboBox>(properties, "comboBoxLists").Text);
			Assert.Equal(new[] { tuner }, devices.CheckedItems.Cast<Device>());
			devices.SetItemChecked(0, false);
			AssertSent(m_room, "<devicecommand><command>SET_RADIO_DEVICE_ORDER</command><params><param><name>DEVICE_DATA_XML</name><value type=\"XML\"><static>&lt;devicedata&gt;&lt;device&gt;&lt;deviceid&gt;" + tuner.ID + "&lt;/deviceid&gt;&lt;order&gt;1&lt;/order&gt;&lt;hidden&gt;1&lt;/hidden&gt;&lt;/device&gt;&lt;/devicedata&gt;</static></value></param></params></devicecommand>");
			devices = Find<CheckedListBox>(Show(m_room.PropertiesControl), "checkedListBoxDevices");
			Assert.Equal(new[] { tuner }, devices.Items.Cast<Device>());
			Assert.Empty(devices.CheckedItems);

			// A pool's proxy, which has no control of its own, is one of the room's pools.
			m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("pool_232_pentair_intellitouch.c4i"));
			properties = Show(m_room.PropertiesControl);
			ComboBox lists = Find<ComboBox>(properties, "comboBoxLists");
			lists.SelectedItem = lists.Items.Cast<object>().Single(l => l.ToString() == "Pools");
			Assert.Equal(new[] { "Pool" }, Find<CheckedListBox>(properties, "checkedListBoxDevices").CheckedItems.Cast<Device>().Select(d => d.Name));
		}
	}
}
