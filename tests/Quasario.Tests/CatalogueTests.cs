using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Controls;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The driver catalogue (bin/drivers/virtual) as Items > Search reads it: the device types, the drivers listed
	/// under each, the others (drivers that are their own proxy), and a driver added to a room from that list.
	/// </summary>
	[Collection("C4System")]
	public class CatalogueTests : PluginTestBase
	{
		// What Search lists under a device type, or under "others" for a null type.
		private ArrayList Listed(ProxyConfigInfo type)
		{
			return (type == null ? m_sys.ConfigDataManager.Combos : m_sys.ConfigDataManager.GetProtocolsByProxy(type.ProxyType)) ?? new ArrayList();
		}

		// Every entry is listed under a device type or the others, the device types it names exist, and each device
		// type lists a driver that stands for it.
		[Fact]
		public void SearchListsEveryDriver()
		{
			ConfigDataManager catalogue = m_sys.ConfigDataManager;
			var listed = catalogue.Proxies.Cast<ProxyConfigInfo>().SelectMany(p => Listed(p).Cast<ConfigInfo>()).Concat(Listed(null).Cast<ConfigInfo>()).ToList();
			var missing = Directory.GetFiles(Path.Combine(Application.StartupPath, "drivers/virtual"), "*.c4i").Select(f => catalogue.GetConfigInfoByName(f))
				.Where(info => info.AssemblyName != "roomdevice" && !(info is ProxyConfigInfo) && !listed.Contains(info)).Select(info => Path.GetFileName(info.Path));
			Assert.Empty(missing);
			var unknown = catalogue.Protocols.Cast<ProtocolConfigInfo>().SelectMany(p => p.Proxies.Cast<ProxyRef>()).Where(r => catalogue.GetProxy(r.ProxyName) == null).Select(r => r.ProxyName);
			Assert.Empty(unknown);
			Assert.Empty(catalogue.Proxies.Cast<ProxyConfigInfo>().Where(p => Listed(p).Count == 0).Select(p => p.ProxyType));
		}

		private ItemManager Connect()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			ItemManager items = m_sys.ItemManager;
			m_room = items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite())));
			return items;
		}

		// IR blinds, picked under the Blinds device type, are added to a room with the blinds the IR driver stands for.
		[Fact]
		public void DriverPickedUnderADeviceTypeIsAddedWithItsProxy()
		{
			ItemManager items = Connect();
			ProxyConfigInfo blinds = m_sys.ConfigDataManager.Proxies.Cast<ProxyConfigInfo>().Single(p => p.Name == "Blinds");
			ConfigInfo ir = Listed(blinds).Cast<ConfigInfo>().Single(info => info.Model == "IR Blinds");
			Device dev = items.AddDevice(m_room, ir);
			Assert.Equal("blind_ir", dev.Driver.GetType().Namespace);
			Device proxy = ((ProtocolDevice)dev).Proxies.Cast<Device>().Single();
			Assert.Equal("blind", proxy.Driver.GetType().Namespace);
			Assert.Same(m_room, proxy.Room);
		}

		// A driver written to the user's driver folder, as Driver > Create New writes it, is listed at once by the Search
		// on screen (its message sends the user there).
		[Fact]
		public void SearchOnScreenListsANewDriverFile()
		{
			ListView list = DesignerTests.Find<ListView>(Show(new DriverSearch()));
			Func<bool> listed = () => list.Items.Cast<ListViewItem>().Any(i => ((ConfigInfo)i.Tag).Model == "R9");
			DirectorProcess.Wait(() => list.Items.Count > 0);
			Assert.False(listed());
			string file = Path.Combine(FileManager.UserConfigDataLocation, "talvonor_Acme_R9.c4i");
			File.WriteAllText(file, "<devicedata><name>Test Relay</name><manufacturer>Acme</manufacturer><model>R9</model>"
				+ "<control>talvonor</control><proxy>talvonor</proxy><combo>True</combo></devicedata>");
			try
			{
				DirectorProcess.Wait(listed);
				Assert.True(listed());
			}
			finally
			{
				File.Delete(file);
				DirectorProcess.Wait(() => !listed());
			}
		}

		// A driver file that shows up (twice at once) while the UI goes through the others is not put in that list under
		// it, and is listed once after.
		[Fact]
		public void DriverFileShownWhileTheListIsReadIsListedOnceAfter()
		{
			Show(new Form());
			Initialize();
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "talvonor_Acme_R8.c4i"), "<devicedata><name>Test Relay</name><manufacturer>Acme</manufacturer>"
				+ "<model>R8</model><control>talvonor</control><proxy>talvonor</proxy><combo>True</combo></devicedata>");
			var changed = typeof(ConfigDataManager).GetMethod("OnFileSystemChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			Func<int> listed = () => m_sys.ConfigDataManager.Combos.Cast<ConfigInfo>().Count(info => info.Model == "R8");
			try
			{
				bool first = true;
				foreach (ConfigInfo info in m_sys.ConfigDataManager.Combos)
					if (first)
					{
						first = false;
						System.Threading.Thread[] watchers = Enumerable.Range(0, 2).Select(i => new System.Threading.Thread(() => changed.Invoke(m_sys.ConfigDataManager,
							new object[] { null, new FileSystemEventArgs(WatcherChangeTypes.Created, dir, "talvonor_Acme_R8.c4i") }))).ToArray();
						foreach (System.Threading.Thread watcher in watchers)
							watcher.Start();
						foreach (System.Threading.Thread watcher in watchers)
							watcher.Join();
					}
				DirectorProcess.Wait(() => listed() > 0);
				Assert.Equal(1, listed());
				Assert.Empty(m_errors);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		// The keypad, picked from the others, has one press and one release event for each of its three buttons.
		[Fact]
		public void KeypadHasTheEventsOfItsButtons()
		{
			ItemManager items = Connect();
			Device dev = items.AddDevice(m_room, Listed(null).Cast<ConfigInfo>().Single(info => info.Model == "3-Button Keypad"));
			Assert.Equal(6, Show(dev.EventsControl).Controls.OfType<ListBox>().Single().Items.Count);
		}

		// The modulator's RF channel and signal input each have a class, so the Connections view gives each a row;
		// the RF channel is offered the tuner's FM input and bound to it.
		[Fact]
		public void ModulatorConnectionsHaveClassesAndTheRfChannelBindsToATuner()
		{
			Device modulator = Add("quasario_modulator.c4i");
			Assert.Equal(new[] { "RF_CHANNEL RF_FM", "SIGNAL_OUT STEREO" }, m_sys.BindingManager.GetVisibleDeviceBindings(modulator).Cast<Quasario.Client.Binding>()
				.SelectMany(b => b.Classes.Cast<string>().Select(c => b.Name + " " + c)).OrderBy(row => row));
			Device tuner = m_sys.ItemManager.AddDevice(m_room, m_sys.ConfigDataManager.GetConfigInfoByName("tuner.c4i"));
			ConsumerBinding fm = m_sys.BindingManager.GetConsumerBindingsByClass("RF_FM").Cast<ConsumerBinding>().Single();
			Assert.Equal(tuner.ID, fm.DeviceID);
			m_sys.BindingManager.Bind(modulator.ID, 1000, tuner.ID, fm.ID, "RF_FM");
			DirectorProcess.Wait(() => m_sys.BindingManager.GetConsumerBindingsByClass("RF_FM").Cast<ConsumerBinding>().Single().Bound);
		}

		// Create New starts the keypad from its template, which leaves the link to the wizard: Zigbee unticked saves a
		// TCP/IP keypad, ticked a ZigBee one.
		[Fact]
		public void KeypadTemplateIsSavedWithTheLinkTickedInItsWizard()
		{
			ConfigInfo template = m_sys.ConfigDataManager.Templates.Cast<ConfigInfo>().Single(t => t.AssemblyName == "garrinia");
			foreach (bool zigbee in new[] { false, true })
			{
				IDriver driver = m_sys.FileManager.LoadDriver(template.AssemblyName, File.ReadAllText(template.Path));
				Form wizard = Show(driver.CreateForm(DriverFormType.Create));
				Button next = (Button)wizard.AcceptButton;
				next.PerformClick();
				wizard.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).SelectMany(p => p.Controls.OfType<CheckBox>()).Single().Checked = zigbee;
				next.PerformClick();
				Assert.Contains(zigbee ? "<connectionname>ZIGBEE</connectionname>" : "<connectionname>TCP/IP</connectionname>", Saved(driver));
			}
		}

		// The outlet's light can't dim (a lighting scene then gives it an on/off row), though the light it stands for can.
		[Fact]
		public void OutletLightCantDim()
		{
			Device outlet = Add("outlet_ip_quasario.c4i");
			Assert.Equal("False", ((ProtocolDevice)outlet).Proxies.Cast<Device>().Single().GetCapability("set_level"));
		}
	}
}
