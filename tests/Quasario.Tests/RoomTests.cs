using System;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>The room's driver (073), loaded by the host for every room: its properties page and programming panels.</summary>
	[Collection("C4System")]
	public class RoomTests : PluginTestBase
	{
		[Fact]
		public void RoomPropertiesSendTheirSettingsAndItsPanelsProgramTheRoom()
		{
			// Every later step needs this controller connection.
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			ItemManager items = m_sys.ItemManager;
			Room room = items.AddRoom(items.AddFloor(items.AddBuilding(items.AddSite())));
			// The host picks the driver, so this confirms the room was given 073's driver type.
			Assert.Equal("roomdevice.Driver", room.Driver.GetType().FullName);

			Control properties = Show(room.PropertiesControl);
			// Changing the box is what sends the setting, because nothing else runs before the
			// check.
			Find<CheckBox>(properties, "checkBoxHidden").Checked = true;
			AssertSent(room, "<devicecommand><command>SET_HIDE_ROOM</command><params><param><name>HIDDEN</name><value type=\"BOOL\"><static>1</static></value></param></params></devicecommand>");

			Control commands = Show(room.CommandsControl);
			Find<RadioButton>(commands, "radioButtonCommands").Checked = true;
			Find<ComboBox>(commands, "comboBoxCommands").SelectedItem = "TV Off";
			Assert.Contains(Tuple.Create(CodeItemType.Command, "Send command 'TV Off' to NAME", "<devicecommand><command>TV_OFF</command></devicecommand>"), m_items);

			Control events = Show(room.EventsControl);
			Find<RadioButton>(events, "radioButtonCommands").Checked = true;
			Find<ComboBox>(events, "comboBoxCommands").SelectedItem = "TV Off";
			// The same choice on the events panel yields an event id and text, with no command
			// XML.
			Assert.Contains(Tuple.Create(2076, "When command 'TV Off' is received"), m_items);
		}
	}
}
