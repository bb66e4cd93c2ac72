using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer;
using Quasario.Designer.Interfaces;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// The controller's own agents, what the controller tells the scene and intercom agents, the lighting scenes'
	/// save, the video wall's new scene and the agents' While loops, through the agents' code against the stand-in.
	/// </summary>
	[Collection("C4System")]
	public class AgentFixTests : PluginTestBase
	{
		private SystemAgent LoadAgent(string assembly)
		{
			SystemAgent agent = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == assembly);
			m_sys.ItemManager.LoadAgent(agent);
			return agent;
		}

		// The type and description of the last code item a panel reported.
		private Tuple<CodeItemType, string> LastItem()
		{
			Tuple<CodeItemType, string, string> item = (Tuple<CodeItemType, string, string>)m_items.Last();
			return Tuple.Create(item.Item1, item.Item2);
		}

		private void NewMediaScene(string name)
		{
			WithDialog(Find<Button>(Navigation, "buttonNew").PerformClick, dialog =>
			{
				Find<TextBox>(dialog, "textBoxScName").Text = name;
				Find<Button>(dialog, "buttonCreate").PerformClick();
			});
			Application.DoEvents();
		}

		// The controller holds the agents the Designer can't add: on connecting, the Tools menu lists the diagnostics,
		// account and update agents, and the macros agent is loaded for programming.
		[Fact]
		public void ControllerAgentsAreOnTheToolsMenuAndInProgramming()
		{
			Designer designer = new Designer();
			m_forms.Add(designer);
			designer.Show();
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			MenuItem tools = designer.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Tools");
			DirectorProcess.Wait(() => tools.MenuItems.Count > 3);
			foreach (string text in new[] { "System Diagnostics...", "Account Services...", "Update Manager..." })
				Assert.Contains(text, tools.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			Assert.True(m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == "dralarix").Loaded);
			Assert.Empty(m_errors);
		}

		// The controller reports a media scene's status: once activated, the scene can be deactivated.
		[Fact]
		public void MediaScenesFollowTheSceneStatus()
		{
			ShowAgent("fenbenex");
			NewMediaScene("Party");
			Button deactivate = Find<Button>(View, "buttonDeactivateScene");
			Assert.False(deactivate.Enabled);
			CloseMessageBoxes(Find<Button>(View, "buttonActivateScene").PerformClick);
			DirectorProcess.Wait(() => deactivate.Enabled);
			Assert.True(deactivate.Enabled);
			Assert.Empty(m_errors);
		}

		// The intercom agent is offered the project's devices, and makes a While loop of one's state.
		[Fact]
		public void IntercomLoopsOverTheProjectsDevices()
		{
			Device light = Add("light.c4i");
			SystemAgent intercom = LoadAgent("calvilio");
			Control loops = Show(intercom.CreateControl(DriverControlType.Loops));
			ListView devices = Find<ListView>(loops, "m_listIntercomDevices");
			Assert.Equal(new[] { light.Room.Name + "->" + light.Name }, devices.Items.Cast<ListViewItem>().Select(i => i.Text));
			devices.Items[0].Selected = true;
			Application.DoEvents();
			Assert.Equal(Tuple.Create(CodeItemType.Loop, "While " + light.Room.Name + "->" + light.Name + " In Session"), LastItem());
		}

		// A light in more than 32 lighting scenes is refused, and the agent says so.
		[Fact]
		public void LightingScenesRefuseALightInAThirtyThirdScene()
		{
			Device light = Add("light.c4i");
			object agent = LoadAgent("obvevel").Agent;
			MethodInfo send = agent.GetType().GetMethod("DataToDriverEx");
			for (int ix = 0; ix < 33; ix++)
			{
				send.Invoke(agent, new object[] { string.Format("<devicecommand><command>ADD_SCENE</command><params><param><name>SCENE_XML</name><value type=\"XML\"><static>&lt;scene&gt;&lt;name&gt;Scene {0}&lt;/name&gt;&lt;lights&gt;&lt;light&gt;&lt;deviceid&gt;{1}&lt;/deviceid&gt;&lt;/light&gt;&lt;/lights&gt;&lt;/scene&gt;</static></value></param></params></devicecommand>", ix, light.ID) });
			}
			string title = string.Format("Unable to add \"{0}\"", light);
			DirectorProcess.Wait(() => Application.OpenForms.Cast<Form>().Any(f => f.Text == title));
			Form box = Application.OpenForms.Cast<Form>().Single(f => f.Text == title);
			box.Invoke(new MethodInvoker(box.Close));
		}

		// Saving a lighting scene sends it once: the list filled again does not save it anew.
		[Fact]
		public void LightingScenesSaveASceneOnce()
		{
			SystemAgent lighting = ShowAgent("obvevel");
			Find<Button>(Navigation, "m_newButton").PerformClick();
			Find<ListView>(Navigation, "m_list").Items[0].Selected = true;
			Application.DoEvents();
			Find<Button>(View, "m_syncThisButton").PerformClick();
			AssertSent(lighting, "<devicecommand><command>MODIFY_SCENE</command><params><param><name>SCENE_ID</name><value type=\"INT\"><static>1</static></value></param><param><name>SCENE_XML</name><value type=\"XML\"><static>&lt;scene&gt;&lt;sceneid&gt;1&lt;/sceneid&gt;&lt;name&gt;Scene 1&lt;/name&gt;&lt;lights /&gt;&lt;/scene&gt;</static></value></param></params></devicecommand>");
			lock (m_director.Output)
				Assert.Single(m_director.Output, l => l.Contains("MODIFY_SCENE"));
			Assert.Empty(m_errors);
		}

		// The video wall's navigation makes a scene of the name typed, which the driver keeps and the view edits.
		[Fact]
		public void VideoWallMakesANewScene()
		{
			SystemAgent wall = ShowAgent("landalia");
			Find<TextBox>(Navigation, "m_sceneName").Text = "Lobby";
			Find<Button>(Navigation, "m_new").PerformClick();
			AssertSent(wall, "<devicecommand><command>EDIT_SCENE</command><params><param><name>SCENE_ID</name><value type=\"STRING\"><static>1</static></value></param><param><name>SCENE_DATA</name><value type=\"XML\"><static>&lt;scene&gt;&lt;sceneid&gt;1&lt;/sceneid&gt;&lt;name&gt;Lobby&lt;/name&gt;&lt;replay_pulse&gt;1&lt;/replay_pulse&gt;&lt;channels&gt;&lt;/channels&gt;&lt;items&gt;&lt;/items&gt;&lt;/scene&gt;</static></value></param></params></devicecommand>");
			Assert.Equal(new[] { "Lobby" }, Find<ListBox>(Navigation, "m_list").Items.Cast<object>().Select(o => o.ToString()));
			Assert.True(View.Enabled);
			Assert.Empty(m_errors);
		}

		// The media scenes and timer agents answer the Programming view's Loops with their While conditions, and the
		// media scenes its Conditionals with If conditions.
		[Fact]
		public void MediaScenesAndTimersOfferWhileLoops()
		{
			SystemAgent media = ShowAgent("fenbenex");
			NewMediaScene("Party");
			Show(media.CreateControl(DriverControlType.Loops));
			Assert.Equal(Tuple.Create(CodeItemType.Loop, "While Party is Activated."), LastItem());
			Show(media.CreateControl(DriverControlType.Conditionals));
			Assert.Equal(Tuple.Create(CodeItemType.Conditional, "If Party is Activated."), LastItem());

			object timers = LoadAgent("zalrilio").Agent;
			timers.GetType().GetMethod("AddTimer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(timers, new object[] { "Porch", 5000, false });
			Show(((IAgent)timers).CreateControl(DriverControlType.Loops));
			Assert.Equal(Tuple.Create(CodeItemType.Loop, "While Timer 'Porch' is running"), LastItem());
			Assert.Empty(m_errors);
		}
	}
}
