using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Agents;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The Video Wall and Intercom agents, loaded from bin/agents by the host and shown as the Designer shows them;
	/// what they send is read from the controller stand-in.
	/// </summary>
	[Collection("C4System")]
	public class MoreAgentTests : PluginTestBase
	{

		// The agent, loaded on the controller stand-in and picked in the Agents view.

		// The Video Wall agent lists the driver's scenes; a scene picked, edited and saved is kept by the driver, and the
		// commands and events panels report it.
		[Fact]
		public void VideoWallEditsAScene()
		{
			SystemAgent wall = ShowAgent("landalia");
			Control navigation = Navigation;
			Assert.Equal("landalia.NavigationControl", navigation.GetType().FullName);
			Control view = View;
			Assert.Equal("landalia.ViewControl", view.GetType().FullName);
			AssertSent(wall, "<devicecommand><command>GET_SCENE_LIST</command></devicecommand>");

			// The Designer makes no video wall scene, it edits the driver's: one is kept on the stand-in as a save keeps it,
			// and the list is read again.
			object agent = wall.Agent;
			agent.GetType().GetMethod("DataToDriverEx").Invoke(agent, new object[] { "<devicecommand><command>EDIT_SCENE</command><params><param><name>SCENE_ID</name><value type=\"STRING\"><static>3</static></value></param><param><name>SCENE_DATA</name><value type=\"XML\"><static>&lt;scene&gt;&lt;sceneid&gt;3&lt;/sceneid&gt;&lt;name&gt;Lobby&lt;/name&gt;&lt;replay_pulse&gt;1&lt;/replay_pulse&gt;&lt;/scene&gt;</static></value></param></params></devicecommand>" });
			agent.GetType().GetMethod("UpdateSceneList").Invoke(agent, null);
			agent.GetType().GetMethod("FireListItemsChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(agent, null);
			Application.DoEvents();
			Find<NumericUpDown>(view, "m_replayPulse").Value = 2;
			Find<TextBox>(view, "m_channels").Text = "4, 5";
			Find<DataGridView>(view, "m_items").Rows.Add(7, 8, 9);
			Find<Button>(view, "m_save").PerformClick();
			AssertSent(wall, "<devicecommand><command>EDIT_SCENE</command><params><param><name>SCENE_ID</name><value type=\"STRING\"><static>3</static></value></param><param><name>SCENE_DATA</name><value type=\"XML\"><static>&lt;scene&gt;&lt;sceneid&gt;3&lt;/sceneid&gt;&lt;name&gt;Lobby&lt;/name&gt;&lt;replay_pulse&gt;2&lt;/replay_pulse&gt;&lt;channels&gt;&lt;media_id&gt;4&lt;/media_id&gt;&lt;media_id&gt;5&lt;/media_id&gt;&lt;/channels&gt;&lt;items&gt;&lt;item&gt;&lt;room_id&gt;7&lt;/room_id&gt;&lt;start_source_id&gt;8&lt;/start_source_id&gt;&lt;start_media_id&gt;9&lt;/start_media_id&gt;&lt;/item&gt;&lt;/items&gt;&lt;/scene&gt;</static></value></param></params></devicecommand>");
			agent.GetType().GetMethod("UpdateSceneList").Invoke(agent, null);
			object scene = ((ArrayList)agent.GetType().GetProperty("Scenes").GetValue(agent))[0];
			Assert.Equal(2u, scene.GetType().GetProperty("ReplayPulseCount").GetValue(scene));

			Control commands = Show(wall.CreateControl(DriverControlType.Commands));
			Find<ListBox>(commands, "m_list").SelectedIndex = 0;
			Assert.Equal(Tuple.Create(CodeItemType.Command, "Activate video wall scene 'Lobby'", "<devicecommand><command>ACTIVATE_SCENE</command><params><param><name>SCENE_ID</name><value type=\"INT\"><static>3</static></value></param></params></devicecommand>"), m_items.Last());
			Control events = Show(wall.CreateControl(DriverControlType.Events));
			Find<ListBox>(events, "m_list").SelectedIndex = 0;
			Assert.Equal(Tuple.Create(3, "When video wall scene 'Lobby' is activated"), m_items.Last());
			Assert.Empty(m_errors);
		}

		// The Intercom agent asks the driver for its groups, and a group added in its navigation is listed back.
		[Fact]
		public void IntercomAddsAGroup()
		{
			SystemAgent intercom = ShowAgent("calvilio");
			Control navigation = Navigation;
			Assert.Equal("calvilio.NavigationControl", navigation.GetType().FullName);
			Assert.Equal("calvilio.ViewControl", View.GetType().FullName);
			AssertSent(intercom, "<devicecommand><command>getGroupList</command></devicecommand>");

			Find<TextBox>(navigation, "m_groupName").Text = "Upstairs";
			Find<Button>(navigation, "m_add").PerformClick();
			AssertSent(intercom, "<devicecommand><command>addGroup</command><params><param><name>name</name><value type=\"STRING\"><static>Upstairs</static></value></param></params></devicecommand>");
			Assert.Equal(new[] { "Upstairs" }, Find<ListView>(navigation, "m_list").Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Empty(m_errors);
		}
	}
}
