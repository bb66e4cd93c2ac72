using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Sysman;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// What the client waits for from a controller with its devices, as the controller stand-in answers it: each item
	/// added, the devices' answers, identify, a driver file updated, sysman's time zones and a dock's network settings.
	/// </summary>
	[Collection("C4System")]
	public class StandInTests : PluginTestBase
	{
		// A driver with a proxy: the proxy is announced too, so the trees show it at once, and it stands in its room once.
		[Fact]
		public void ProxyOfANewDriverIsAnnounced()
		{
			List<SystemItem> added = new List<SystemItem>();
			ItemAddedEventHandler onAdded = delegate(SystemItem item) { lock (added) added.Add(item); };
			m_sys.ItemAdded += onAdded;
			try
			{
				Device driver = Add("avswitch_ip_quasario.c4i");
				ProxyDevice proxy = driver.Children.OfType<ProxyDevice>().Single();
				DirectorProcess.Wait(() => { lock (added) return added.Contains(proxy); });
				lock (added)
					Assert.Contains(proxy, added);
				Assert.Single(m_room.Children.OfType<ProxyDevice>());
			}
			finally
			{
				m_sys.ItemAdded -= onAdded;
			}
		}

		// The contact sensor's properties show the debounce the device answers: the driver's default, then the one set.
		[Fact]
		public void SensorAnswersItsDebounceAsLastSet()
		{
			Device dev = Add("bridelio.c4i");
			Control props = Show(dev.PropertiesControl);
			Assert.Equal(100, Find<NumericUpDown>(props, "numericDeBounce").Value);
			Assert.False(Find<CheckBox>(props, "chkbxDebouneTimer").Checked);
			Find<CheckBox>(props, "chkbxDebouneTimer").Checked = true;
			Find<NumericUpDown>(props, "numericDeBounce").Value = 250;
			Find<Button>(props, "buttonSet").PerformClick();
			AssertSent(dev, "<devicecommand><command>SET_DEBOUNCETIME</command><params><param><name>TIME</name><value type=\"INT\"><static>250</static></value></param><param><name>SETDEBOUNCE</name><value type=\"BOOL\"><static>True</static></value></param></params></devicecommand>");
			props = Show(dev.PropertiesControl);
			Assert.Equal(250, Find<NumericUpDown>(props, "numericDeBounce").Value);
			Assert.True(Find<CheckBox>(props, "chkbxDebouneTimer").Checked);
		}

		// A line typed on the stand-in's standard input is that device's report: the VCR is shown on, its remote lists the
		// inputs reported with the current one chosen, and choosing another sends it.
		[Fact]
		public void TypedReportReachesTheVcrPanels()
		{
			Device dev = Add("vcr.c4i");
			Control icon = Show(dev.IconControl);
			Control remote = Show(dev.ControlsControl);
			m_director.Say(dev.ID + " <status><powerstate>true</powerstate><avinputs><input><name>Line 1</name><index>1</index></input><input><name>Tuner</name><index>0</index></input></avinputs><current_input>1</current_input></status>");
			ComboBox inputs = Find<ComboBox>(remote, "comboInput");
			DirectorProcess.Wait(() => inputs.SelectedItem != null);
			Assert.Equal("On", Find<Label>(icon, "labelState").Text);
			Assert.Equal(new[] { "Line 1", "Tuner" }, inputs.Items.Cast<string>());
			Assert.Equal("Line 1", inputs.SelectedItem);
			inputs.SelectedIndex = 1;
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(inputs, new object[] { EventArgs.Empty });
			AssertSent(dev, "<devicecommand><command>SET_INPUT</command><params><param><name>INPUT</name><value type=\"INTEGER\"><static>0</static></value></param></params></devicecommand>");
		}

		// A light in the project is reported online when asked, which enables its control panel.
		[Fact]
		public void LightIsReportedOnline()
		{
			Device dev = Add("light.c4i");
			Control controls = Show(dev.ControlsControl);
			DirectorProcess.Wait(() => controls.Enabled);
			Assert.True(controls.Enabled);
		}

		// Identify fills the device's network binding with the address it answers from; a driver file updated in the
		// project changes the devices made from it.
		[Fact]
		public void IdentifyBindsTheDeviceAndAnUpdatedDriverFileChangesItsDevices()
		{
			Device dev = Add("avswitch_ip_quasario.c4i");
			NetworkBinding binding = m_sys.BindingManager.GetNetworkBindingsByDevice(dev).Cast<NetworkBinding>().Single();
			Assert.Equal("", binding.Address);
			List<NetworkBinding> changed = new List<NetworkBinding>();
			NetworkBindingChangedEventHandler onChanged = delegate(NetworkBinding b) { lock (changed) changed.Add(b); };
			m_sys.NetworkBindingChanged += onChanged;
			try
			{
				m_sys.BindingManager.IdentifyDevice(dev, binding.BindingId);
				DirectorProcess.Wait(() => { lock (changed) return changed.Count > 0; });
				lock (changed)
					Assert.Equal("127.0.0.1", changed.Single().Address);
			}
			finally
			{
				m_sys.NetworkBindingChanged -= onChanged;
				m_sys.BindingManager.CancelIdentify();
			}

			// The file stays out of the watched driver folders until the update copies it there once.
			ConfigInfo info = new ConfigInfo();
			info.Name = "Porch Relay";
			info.Path = Path.GetTempFileName();
			File.WriteAllText(info.Path, "<devicedata><name>Porch Relay</name><version>1</version><manufacturer>Acme</manufacturer><model>R1</model><control></control></devicedata>");
			try
			{
				Device relay = m_sys.ItemManager.AddDevice(m_room, info);
				File.WriteAllText(info.Path, "<devicedata><name>Porch Relay</name><version>2</version><manufacturer>Acme</manufacturer><model>R2</model><control></control></devicedata>");
				Assert.True(m_sys.ConfigDataManager.UpdateConfigInfo(info.Path, true));
				Assert.Equal("R2", ((Device)m_sys.ItemManager.ItemFromID(relay.ID)).Model);
			}
			finally
			{
				File.Delete(info.Path);
				File.Delete(Path.Combine(FileManager.UserConfigDataLocation, Path.GetFileName(info.Path)));
			}
		}

		// A driver file added over a user copy that no longer reads is copied in, as over no copy.
		[Fact]
		public void ADriverFileReplacesAnUnreadableUserCopy()
		{
			PluginTestBase.StopWatchingDriverFolders();
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			string file = Path.Combine(Path.GetTempPath(), "porch_fan_acme.c4i");
			string copy = Path.Combine(FileManager.UserConfigDataLocation, "porch_fan_acme.c4i");
			File.WriteAllText(file, "<devicedata><name>Porch Fan</name><version>2</version><manufacturer>Acme</manufacturer><model>F2</model><control></control></devicedata>");
			File.WriteAllText(copy, "<devicedata>");
			try
			{
				Assert.True(m_sys.ConfigDataManager.UpdateConfigInfo(file, false));
				Assert.Contains("<model>F2</model>", File.ReadAllText(copy));
			}
			finally
			{
				File.Delete(file);
				File.Delete(copy);
			}
		}

		// Each dependency a new driver names is met: an agent named first does not keep a driver file named after it out.
		[Fact]
		public void EveryDependencyOfANewDriverIsAdded()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			ItemManager items = m_sys.ItemManager;
			Room room = items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite())));
			SystemAgent agent = items.Agents.Cast<SystemAgent>().First(a => a.Loaded && a.AssemblyName != "");
			ConfigInfo info = new ConfigInfo();
			info.Name = "Porch Hub";
			info.Path = Path.GetTempFileName();
			File.WriteAllText(info.Path, "<devicedata><name>Porch Hub</name><control></control><dependencies><dependency>" + agent.AssemblyName
				+ "</dependency><dependency>blind.c4i</dependency></dependencies></devicedata>");
			try
			{
				items.AddDevice(room, info);
				Assert.Contains(room.Children.OfType<Device>(), d => d.ConfigDataFile == "blind.c4i");
			}
			finally
			{
				File.Delete(info.Path);
			}
		}

		// Devices that announce themselves on the controller's SSDP port reach the client's discovered devices, the first
		// too, while nothing was known; byebye takes one off. Dropped on a device's network binding (Connections >
		// Network), the device binds it by its uuid and the binding stays among the network's.
		[Fact]
		public void AnnouncedDevicesAreDiscoveredAndOneBindsANetworkBinding()
		{
			Device dev = Add("outlet_ip_quasario.c4i");
			Assert.Empty(m_sys.DiscoveryManager.GetDiscoveredDevices());
			List<string> events = new List<string>();
			DiscoveredDeviceAddedEventHandler onAdded = delegate(DiscoveredDevice d) { lock (events) events.Add("+" + d.Address); };
			DiscoveredDeviceRemovedEventHandler onRemoved = delegate(string address) { lock (events) events.Add("-" + address); };
			m_sys.DiscoveredDeviceAdded += onAdded;
			m_sys.DiscoveredDeviceRemoved += onRemoved;
			try
			{
				using (System.Net.Sockets.UdpClient udp = new System.Net.Sockets.UdpClient())
				{
					string[] usns = { "uuid:outlet_ip_quasario-000fff01::outlet_ip_quasario", "outlet_ip_quasario-000fff02", "uuid:outlet_ip_quasario-000fff01" };
					for (int ix = 0; ix < usns.Length; ix++)
					{
						byte[] notify = System.Text.Encoding.ASCII.GetBytes(string.Format("NOTIFY * HTTP/1.1\r\nHOST: 239.255.255.250:1900\r\nNT: outlet_ip_quasario\r\nNTS: ssdp:{0}\r\nUSN: {1}\r\n\r\n", ix < 2 ? "alive" : "byebye", usns[ix]));
						udp.Send(notify, notify.Length, "127.0.0.1", m_director.SsdpPort);
						DirectorProcess.Wait(() => { lock (events) return events.Count > ix; });
					}
				}
				lock (events)
					Assert.Equal(new[] { "+outlet_ip_quasario-000fff01", "+outlet_ip_quasario-000fff02", "-outlet_ip_quasario-000fff01" }, events);
			}
			finally
			{
				m_sys.DiscoveredDeviceAdded -= onAdded;
				m_sys.DiscoveredDeviceRemoved -= onRemoved;
			}
			DiscoveredDevice device = m_sys.DiscoveryManager.GetDiscoveredDevices().Cast<DiscoveredDevice>().Single();
			Assert.Equal(AddressType.UUID, device.AddressType);
			NetworkBinding binding = m_sys.BindingManager.GetNetworkBindingsByDevice(dev).Cast<NetworkBinding>().Single();
			m_sys.BindingManager.AddNetworkBinding(dev, binding.BindingId, device.AddressType, device.Address);
			Assert.Equal("outlet_ip_quasario-000fff02", m_sys.BindingManager.GetNetworkBindings(AddressType.IP).Cast<NetworkBinding>().Single().Address);
		}

		// A binding made by uuid and then removed (Disconnect) is of its connection's own address type again, so that
		// an address typed in Identify is kept as an IP address.
		[Fact]
		public void RemovedUuidBindingTakesItsConnectionsAddressType()
		{
			Device dev = Add("outlet_ip_quasario.c4i");
			int id = m_sys.BindingManager.GetNetworkBindingsByDevice(dev).Cast<NetworkBinding>().Single().BindingId;
			m_sys.BindingManager.AddNetworkBinding(dev, id, AddressType.UUID, "outlet_ip_quasario-000fff03");
			m_sys.BindingManager.RemoveNetworkBinding(dev.ID, id);
			NetworkBinding binding = m_sys.BindingManager.GetNetworkBinding(dev.ID, id);
			Assert.Equal(AddressType.IP, binding.AddressType);
			Assert.Equal("", binding.Address);
		}

		// Project > Change Time Zone lists this machine's zones, the controller's own among them.
		[Fact]
		public void SysmanListsThisMachinesTimeZones()
		{
			SysManager sysman = new SysManager();
			Assert.True(sysman.Connect("127.0.0.1", m_director.SysmanPort));
			System.Collections.Specialized.StringCollection zones = sysman.Timezones;
			Assert.Contains(sysman.Timezone.Trim(), zones.Cast<string>());
			Assert.DoesNotContain("Invalid command", zones.Cast<string>());
			sysman.Close();
		}

		// A dock's network settings are read, set to static, and read back as set.
		[Fact]
		public void DockNetworkSettingsAreReadAndSet()
		{
			using (DirectorProcess director = new DirectorProcess("pw1", 0, 8750))
			{
				MibHardwareDevice dock = new MibHardwareDevice("c4:ipdktt-e-b:den", "127.0.0.1");
				Assert.True(dock.Connect());
				bool dhcp;
				string ip, mask, gateway;
				dock.GetNetworkSettings(out dhcp, out ip, out mask, out gateway);
				Assert.True(dhcp);
				Assert.Equal("127.0.0.1", ip);
				dock.SetNetworkSettings(false, "10.1.2.3", "255.255.255.0", "10.1.2.1");
				Assert.True(dock.Connect());
				dock.GetNetworkSettings(out dhcp, out ip, out mask, out gateway);
				Assert.False(dhcp);
				Assert.Equal(new[] { "10.1.2.3", "255.255.255.0", "10.1.2.1" }, new[] { ip, mask, gateway });
			}
		}
	}
}
