using System;
using System.Collections;
using System.IO;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>The jobs of the client's managers against the controller stand-in, bin/Director.exe.</summary>
	[Collection("C4System")]
	public class DirectorTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own controller process
		/// and its own pair of driver files.
		/// </summary>
		private readonly DirectorProcess m_director = new DirectorProcess("pw1");
		/// <summary>
		/// C4System is one shared instance; the C4System collection keeps these classes from
		/// running at the same time, since xUnit runs a collection's tests one at a time.
		/// </summary>
		private readonly C4System m_sys = C4System.Instance;
		// The driver files stay out of the watched driver folders: the catalogue's watchers of earlier
		// Initialize calls would open them as they are written.
		private readonly ConfigInfo m_switch = Driver("Test Switch", "False"), m_relay = Driver("Test Relay", "True");

		public DirectorTests()
		{
			PluginTestBase.Initialize();
		}

		/// <summary>
		/// Writes a minimal driver with one RELAY connection, id 1; consumer says which end of a
		/// binding it takes. The Bind call in BindProgramAndAddAVariable relies on that id and
		/// class.
		/// </summary>
		private static ConfigInfo Driver(string name, string consumer)
		{
			ConfigInfo info = new ConfigInfo();
			info.Name = name;
			info.Path = Path.GetTempFileName();
			File.WriteAllText(info.Path, "<devicedata><name>" + name + "</name><model>M</model><manufacturer>Acme</manufacturer><control></control><connections>"
				+ "<connection><id>1</id><type>1</type><connectionname>Relay</connectionname><consumer>" + consumer
				+ "</consumer><classes><class><classname>RELAY</classname></class></classes></connection></connections></devicedata>");
			return info;
		}

		public void Dispose()
		{
			// A test may end unconnected, for instance when the wrong password throws, so
			// Disconnect is only called while connected.
			if (m_sys.Controller.Connected())
				m_sys.Disconnect();
			m_director.Dispose();
			File.Delete(m_switch.Path);
			File.Delete(m_relay.Path);
		}

		/// <summary>
		/// Compares references: Children must hold the very objects ItemManager returned.
		/// </summary>
		private static bool Has(SystemItem parent, SystemItem child)
		{
			foreach (object o in parent.Children)
				if (o == child)
					return true;
			return false;
		}

		[Fact]
		public void SystemPasswordIsChecked()
		{
			// A wrong password throws rather than returning false, and the same controller must
			// still accept the right one afterwards.
			Assert.Throws<System.Security.SecurityException>(() => m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "wrong"));
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			Assert.Equal("1.8.1.0", m_sys.ControllerVersion.Version);
		}

		// Rooms and devices added through ItemManager are in the tree, and stay on the controller.
		[Fact]
		public void RoomAndDeviceAreInTheTree()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			ItemManager items = m_sys.ItemManager;
			Floor floor = items.AddFloor(items.AddBuilding(items.AddSite()));
			Room room = items.AddRoom(floor);
			Device relay = items.AddDevice(room, m_relay);
			Assert.True(Has(floor, room));
			Assert.True(Has(room, relay));

			items.RenameItem(relay, "Porch Relay");
			// The rename reaches the controller asynchronously; reconnecting before it lands would
			// read back the old name and prove nothing about what the controller kept.
			DirectorProcess.Wait(() => relay.Name == "Porch Relay");
			m_sys.Disconnect();
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			Assert.Equal("Porch Relay", m_sys.ItemManager.ItemFromID(relay.ID).Name);
		}

		// Binding two devices, programming a code item on an event, adding a variable.
		[Fact]
		public void BindProgramAndAddAVariable()
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			ItemManager items = m_sys.ItemManager;
			Room room = items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite())));
			Device sw = items.AddDevice(room, m_switch);
			Device relay = items.AddDevice(room, m_relay);

			int changed = 0;
			m_sys.BindingChanged += delegate { changed++; };
			m_sys.BindingManager.Bind(sw.ID, 1, relay.ID, 1, "RELAY");
			// The bind is asynchronous; the test waits for two BindingChanged events before
			// reading the relay's side.
			DirectorProcess.Wait(() => changed >= 2);
			ConsumerBinding consumer = m_sys.BindingManager.GetBinding(relay.ID, 1) as ConsumerBinding;
			Assert.True(consumer.Bound);
			Assert.Equal(sw.ID, consumer.Provider.DeviceID);

			CodeItem added = null;
			m_sys.CodeItemAdded += delegate(int s, int e, int p, int b, CodeItem item) { added = item; };
			m_sys.CodeItemManager.AddCodeItem(m_sys.CodeItemManager.GetCodeItems(sw, 1), null, CodeItemType.Command, relay.ID, "Open", "<devicecommand><command>OPEN</command></devicecommand>");
			DirectorProcess.Wait(() => added != null);
			CodeItem root = m_sys.CodeItemManager.GetCodeItems(sw, 1);
			Assert.Single(root.CodeItems);
			Assert.Equal(relay.ID, ((CodeItem)root.CodeItems[0]).DeviceID);

			Variable variable = null;
			m_sys.VariableAdded += delegate(Variable v) { variable = v; };
			m_sys.VariableManager.AddVariable("Counter", "3", VariableType.Number, false);
			DirectorProcess.Wait(() => variable != null);
			ArrayList variables = m_sys.VariableManager.GetVariables(true);
			// Exactly one variable holds only because each test starts its own controller process.
			Assert.Single(variables);
			Assert.Equal("3", ((Variable)variables[0]).Value);
		}
	}
}
