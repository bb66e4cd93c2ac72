using System;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The controller, RF network, digital audio, keypad and Speaker Point plug-ins as the host joins them: added to a
	/// room on the controller stand-in (so the AutoMagic rules run), their panels shown, and what they send read back.
	/// </summary>
	[Collection("C4System")]
	public class NetworkPluginTests : PluginTestBase
	{
		// The HC-300 is a controller with two audio outputs; its identify panel and its wizard open.
		[Fact]
		public void Hc300IsAControllerWithTwoAudioOutputsAndOpensItsPanels()
		{
			Device dev = Add("quasario_hc300.c4i");
			Assert.Contains(dev, m_sys.ItemManager.GetAllControllerDevices());
			string saved = Saved(dev.Driver);
			Assert.Contains("<id>4000</id>", saved);
			Assert.Contains("<id>4001</id>", saved);
			Assert.True(dev.HasIdentifyControl);
			Show(dev.IdentifyControl);
			Assert.True(dev.CanEditConfigData);
			Form wizard = Show(dev.Driver.CreateForm(DriverFormType.Configure));
			Assert.Equal("HC-300", wizard.Text);
		}

		// The network's name gives the broadcast search the media view uses; a saved network is a cable medium.
		[Fact]
		public void RfNetworkSearchesCableBroadcastsAndSavesItsMediaType()
		{
			Device dev = Add("rf_network.c4i");
			Assert.Equal("CABLE", dev.BroadcastSearchType);
			Assert.Contains("<media_type>8</media_type>", Saved(dev.Driver));
		}

		// A room checked in the commands goes into the session command; the properties ask for the settings and set the flag.
		[Fact]
		public void DigitalAudioAddsACheckedRoomToTheSessionAndSetsTheClearFlag()
		{
			Device dev = Add("fenvotor.c4i");
			Control commands = Show(dev.CommandsControl);
			Find<RadioButton>(commands, "radioButtonAddRoomsToSession").PerformClick();
			Find<CheckedListBox>(commands, "checkedListBoxAddRoomsToSession").SetItemChecked(0, true);
			Application.DoEvents();
			int room = dev.Room.ID;
			Assert.Equal(Tuple.Create(CodeItemType.DriverCommand, string.Format("Add rooms '{0}' to {0} session", dev.Room.Name), string.Format("<devicecommand><command>ADD_ROOMS_TO_SESSION</command><params><param><name>ROOM_ID</name><value type=\"INTEGER\"><static>{0}</static></value></param><param><name>ROOM_ID_LIST</name><value type=\"STRING\"><static>{0}</static></value></param></params></devicecommand>", room)), m_items.Last());

			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_SETTINGS</command></devicecommand>");
			CheckBox clear = Find<CheckBox>(properties, "ClearPlaylist_checkbox");
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(clear, new object[] { EventArgs.Empty });
			Assert.False(clear.Checked);
			AssertSent(dev, "<devicecommand><command>SET_PLAYLIST_CLEAR_FLAG</command><params><param><name>FLAG_VALUE</name><value type=\"STRING\"><static>False</static></value></param></params></devicecommand>");
		}

		// AutoMagic: a keypad added to a room is told that room as its default room.
		[Fact]
		public void KeypadGetsItsRoomAsDefaultRoom()
		{
			Device dev = Add("quasario_10button_keypad.c4i");
			AssertSent(dev, string.Format("<devicecommand><command>DEFAULT_ROOM</command><params><param><name>DEFAULT_ROOM</name><value type=\"STRING\"><static>{0}</static></value></param></params></devicecommand>", dev.Room.ID));
		}

		// A backlight level set in the properties goes to the keypad; a level the keypad reports is shown and not sent back.
		[Fact]
		public void KeypadSetsTheBacklightLevelAndShowsTheReportedOne()
		{
			Device dev = Add("quasario_10button_keypad.c4i");
			Control properties = Show(dev.PropertiesControl);
			NumericUpDown backlight = Find<NumericUpDown>(properties, "numericBacklight");
			backlight.Value = 5;
			AssertSent(dev, "<devicecommand><command>SET_BACKLIGHT_LEVEL</command><params><param><name>LEVEL</name><value type=\"STRING\"><static>5</static></value></param></params></devicecommand>");
			dev.Driver.OnDataToUI("<settings><backligthlevel>7</backligthlevel></settings>");
			Assert.Equal(7, backlight.Value);
			lock (m_director.Output)
				Assert.DoesNotContain(m_director.Output, l => l.Contains("<static>7</static>"));
		}

		// The Speaker Point's properties ask for its mode; checking Local Amp Mode sets it.
		[Fact]
		public void SpeakerPointSetsLocalAmpMode()
		{
			Device dev = Add("quasario_speakerpoint.c4i");
			Control properties = Show(dev.PropertiesControl);
			AssertSent(dev, "<devicecommand><command>GET_PROPERTIES</command></devicecommand>");
			Find<CheckBox>(properties, "checkBox_localAmp").Checked = true;
			AssertSent(dev, "<devicecommand><command>SET_MODE</command><params><param><name>MODE</name><value type=\"STRING\"><static>LOCAL</static></value></param></params></devicecommand>");
		}
	}
}
