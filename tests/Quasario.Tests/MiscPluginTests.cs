using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The serial security panel, the iPod dock and the generic Lua driver as the host joins them: added to a room on
	/// the controller stand-in, their panels shown, what they send read there.
	/// </summary>
	[Collection("C4System")]
	public class MiscPluginTests : PluginTestBase
	{
		// The serial security panel gets its security system proxy, whose keypad sends a button press.
		[Fact]
		public void SerialSecurityPanelServesASecurityProxy()
		{
			Device dev = Add("torbedex.c4i");
			Device proxy = ((ProtocolDevice)dev).Proxies.Cast<Device>().Single();
			Assert.Equal("security", proxy.Driver.GetType().Namespace);
			Control controls = Show(proxy.ControlsControl);
			controls.Controls.Find("aButton", true).Cast<Button>().Single(b => b.Text == "5").PerformClick();
			AssertSent(proxy, "<devicecommand><command>BUTTON_PRESS</command><params><param><name>ButtonID</name><value type=\"INTEGER\"><static>5</static></value></param></params></devicecommand>");
		}

		// The dock's navigator plays; its commands browse the artists on the dock and program one to play.
		[Fact]
		public void IpodPlaysAndProgramsAnArtistFromTheDocksList()
		{
			Device dev = Add("ipod.c4i");
			Control controls = Show(dev.ControlsControl, true);
			Find<RadioButton>(controls, "buttonPlay").PerformClick();
			AssertSent(dev, "<devicecommand><command>PLAY</command></devicecommand>");

			Control commands = Show(dev.CommandsControl);
			Find<ComboBox>(commands, "comboBoxType").SelectedIndex = 1;
			AssertSent(dev, "<devicecommand><command>RESET_ALL</command></devicecommand>");
			AssertSent(dev, "<devicecommand><command>LIST_SELECT</command><params><param><name>ITEM</name><value type=\"NUMBER\"><static>2</static></value></param></params></devicecommand>");
			dev.Driver.OnDataToUI("<status><list><title>Artists</title><clear>true</clear><total_items>2</total_items><items><item><text>All</text><id>0</id></item><item><text>Miles</text><id>1</id></item></items></list></status>");
			Application.DoEvents();
			ListBox choice = Find<ListBox>(commands, "listBoxChoice");
			Assert.Equal(1, choice.Items.Count);
			choice.SelectedIndex = 0;
			Assert.Equal(Tuple.Create(CodeItemType.Action, "NAME Play Artist > Miles", "<devicecommand><command>START_MUSIC</command><params><param><name>TYPE</name><value type=\"INTEGER\"><static>2</static></value></param><param><name>TYPENAME</name><value type=\"STRING\"><static>Artist</static></value></param><param><name>VAL</name><value type=\"STRING\"><static>Miles</static></value></param></params></devicecommand>"), m_items.Last());
		}

		// The navigator asks the dock for its shuffle, repeat and name as it opens: the modes a program last set, and the
		// name the dock has in the project show.
		[Fact]
		public void IpodNavigatorReadsTheDocksModesAndName()
		{
			Device dev = Add("ipod.c4i");
			dev.SendToDevice("<devicecommand><command>SET_SHUFFLE</command><params><param><name>SHUFFLE_MODE</name><value type=\"INTEGER\"><static>2</static></value></param></params></devicecommand>");
			dev.SendToDevice("<devicecommand><command>SET_REPEAT</command><params><param><name>REPEAT_MODE</name><value type=\"INTEGER\"><static>1</static></value></param></params></devicecommand>");
			Label name = Find<Label>(Show(dev.ControlsControl), "labelIpodName");
			Func<string, object> driver = p => dev.Driver.GetType().GetProperty(p).GetValue(dev.Driver);
			DirectorProcess.Wait(() => name.Text != "iPort" && (int)driver("RepeatMode") == 1 && (int)driver("ShuffleMode") == 2);
			Assert.Equal(new object[] { dev.Name, 2, 1 }, new[] { name.Text, driver("ShuffleMode"), driver("RepeatMode") });
		}

		// The Lua driver's properties ask for the values, show one the driver reports and its Lua output, and send an
		// edited value and the Lua typed in; a value the device reports after the edit is the one it answers next.
		[Fact]
		public void LuaDriverPropertiesShowReportedValuesAndSendEdits()
		{
			Device dev = Add("lua_gen.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			string update = "<devicecommand><command>UPDATE_PROPERTY</command><params><param><name>Name</name><value type=\"STRING\"><static>Host</static></value></param><param><name>Value</name><value type=\"STRING\"><static>{0}</static></value></param></params></devicecommand>";
			dev.Driver.OnDataToUI(string.Format(update, "127.0.0.2"));
			dev.Driver.OnDataToUI("<devicecommand><command>LUA_OUTPUT</command><params><param><name>Text</name><value type=\"STRING\"><static>polled</static></value></param></params></devicecommand>");
			Application.DoEvents();
			TextBox host = properties.Controls.Find("StringPropertyValue_textBox", true).Cast<TextBox>().Single();
			Assert.Equal("127.0.0.2", host.Text);
			Assert.Equal("polled", Find<TextBox>(properties, "LuaOutput_textBox").Text);
			host.Text = "127.0.0.3";
			Find<Button>(host.Parent, "Set_button").PerformClick();
			AssertSent(dev, "<devicecommand><command>UPDATE_PROPERTY</command><params><param><name>Name</name><value type=\"STRING\"><static>Host</static></value></param><param><name>Value</name><value type=\"STRING\"><static>127.0.0.3</static></value></param></params></devicecommand>");
			Find<TabControl>(properties, "tabControl").SelectedIndex = 2;
			Find<TextBox>(properties, "LuaCommands_textBox").Text = "print(1)";
			Find<Button>(properties, "Execute_button").PerformClick();
			AssertSent(dev, "<devicecommand><command>LUA_COMMANDS</command><params><param><name>COMMANDS</name><value type=\"STRING\"><static>print(1)</static></value></param></params></devicecommand>");
			m_director.Say(dev.ID + " " + string.Format(update, "127.0.0.4"));
			Received(dev, "<static>127.0.0.4</static>");
			dev.Driver.OnDataToUI(string.Format(update, "127.0.0.2"));
			host = Show(dev.PropertiesControl).Controls.Find("StringPropertyValue_textBox", true).Cast<TextBox>().Single();
			DirectorProcess.Wait(() => host.Text == "127.0.0.4");
			Assert.Equal("127.0.0.4", host.Text);
		}
	}
}
