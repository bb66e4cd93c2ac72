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
	/// The Lighting Scenes, Media Scenes and Custom Buttons agents, loaded from bin/agents by the host and shown as the
	/// Designer shows them; what they send is read from the controller stand-in, which keeps their scenes and screens.
	/// </summary>
	[Collection("C4System")]
	public class SceneAgentTests : PluginTestBase
	{
		// The agent picked in the Agents view, with its own navigator and view in place.
		private SystemAgent ShowSceneAgent(string assembly)
		{
			SystemAgent agent = ShowAgent(assembly);
			Assert.Equal(assembly + ".NavigationControl", Navigation.GetType().FullName);
			Assert.Equal(assembly + ".ViewControl", View.GetType().FullName);
			return agent;
		}

		// The agent, loaded on the controller stand-in and picked in the Agents view; its navigator and view are checked.



		// Lighting Scenes asks the driver for its scenes and synchronizes them all; a new scene is listed back.
		[Fact]
		public void LightingScenesSynchronizeAllScenes()
		{
			SystemAgent lighting = ShowSceneAgent("obvevel");
			AssertSent(lighting, "<devicecommand><command>GET_SCENE_LIST</command></devicecommand>");
			Find<Button>(View, "m_syncAllButton").PerformClick();
			AssertSent(lighting, "<devicecommand><command>SYNCHRONIZE_SCENES</command></devicecommand>");
			Find<Button>(Navigation, "m_newButton").PerformClick();
			Assert.Equal(new[] { "Scene 1" }, Find<ListView>(Navigation, "m_list").Items.Cast<ListViewItem>().Select(i => i.Text));
		}

		// Media Scenes adds a scene named in the New Scene dialog, and lists it back.
		[Fact]
		public void MediaScenesAddANewScene()
		{
			SystemAgent media = ShowSceneAgent("fenbenex");
			WithDialog(Find<Button>(Navigation, "buttonNew").PerformClick, dialog =>
			{
				Find<TextBox>(dialog, "textBoxScName").Text = "Party";
				Find<Button>(dialog, "buttonCreate").PerformClick();
			});
			AssertSent(media, "<devicecommand><command>ADD_SCENE</command><params><param><name>SCENE_XML</name><value type=\"XML\"><static>&lt;scene&gt;&lt;name&gt;Party&lt;/name&gt;&lt;/scene&gt;</static></value></param></params></devicecommand>");
			Assert.Equal(new[] { "Party" }, Find<ListView>(Navigation, "m_list").Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Empty(m_errors);
		}

		// Custom Buttons adds a screen with a button to All Rooms, which the controller lists back.
		[Fact]
		public void CustomButtonsAddAScreenToAllRooms()
		{
			SystemAgent buttons = ShowSceneAgent("selnevex_custombuttons");
			Find<ListView>(Navigation, "m_list").Items[0].Selected = true;
			Application.DoEvents();
			WithDialog(Find<Button>(Find<Panel>(View, "m_screen1"), "m_addRemoveButton").PerformClick, dialog =>
			{
				Find<TextBox>(dialog, "m_screenName").Text = "Party";
				Find<TextBox>(dialog, "m_button1Name").Text = "Dim";
				Find<Button>(dialog, "m_okButton").PerformClick();
			});
			AssertSent(buttons, "<devicecommand><command>ADD_SCREEN</command><params><param><name>SCREEN_XML</name><value type=\"XML\"><static>&lt;screen roomid=\"0\"&gt;&lt;id&gt;1&lt;/id&gt;&lt;name&gt;Party&lt;/name&gt;&lt;buttons&gt;&lt;button&gt;&lt;id&gt;102&lt;/id&gt;&lt;name&gt;Dim&lt;/name&gt;&lt;title&gt;button1&lt;/title&gt;&lt;/button&gt;&lt;/buttons&gt;&lt;/screen&gt;</static></value></param></params></devicecommand>");
			SortedList screens = (SortedList)buttons.Agent.GetType().GetMethod("GetAllScreens").Invoke(buttons.Agent, null);
			object screen = ((ArrayList)screens[0])[0];
			Assert.Equal("Party", screen.GetType().GetField("Name").GetValue(screen));
			Assert.Empty(m_errors);
		}
	}
}
