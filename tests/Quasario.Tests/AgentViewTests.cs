using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Variables;
using Xunit;

namespace Quasario.Tests
{
	/// <summary>
	/// Faults found running the agents' jobs by use: the media scenes' command and condition names, the video wall's
	/// programming before the Agents view has shown it and its save of a mistyped ID, the variables' type names.
	/// </summary>
	[Collection("C4System")]
	public class AgentViewTests : PluginTestBase
	{
		private SystemAgent LoadAgent(string assembly)
		{
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			SystemAgent agent = m_sys.ItemManager.Agents.Cast<SystemAgent>().Single(a => a.AssemblyName == assembly);
			m_sys.ItemManager.LoadAgent(agent);
			return agent;
		}

		private static void KeepWallScene(SystemAgent wall)
		{
			wall.Agent.GetType().GetMethod("DataToDriverEx").Invoke(wall.Agent, new object[] { "<devicecommand><command>EDIT_SCENE</command><params><param><name>SCENE_ID</name><value type=\"STRING\"><static>3</static></value></param><param><name>SCENE_DATA</name><value type=\"XML\"><static>&lt;scene&gt;&lt;sceneid&gt;3&lt;/sceneid&gt;&lt;name&gt;Lobby&lt;/name&gt;&lt;replay_pulse&gt;1&lt;/replay_pulse&gt;&lt;/scene&gt;</static></value></param></params></devicecommand>" });
		}

		// Activate and "is Activated" are named by their own names, not by the default that shares their value.
		[Fact]
		public void MediaScenesActivateByName()
		{
			SystemAgent media = ShowAgent("fenbenex");
			WithDialog(Find<Button>(Navigation, "buttonNew").PerformClick, dialog =>
			{
				Find<TextBox>(dialog, "textBoxScName").Text = "Party";
				Find<Button>(dialog, "buttonCreate").PerformClick();
			});
			Application.DoEvents();
			Show(media.CreateControl(DriverControlType.Commands));
			Assert.Contains("<command>ACTIVATE_SCENE</command>", ((Tuple<CodeItemType, string, string>)m_items.Last()).Item3);
			Show(media.CreateControl(DriverControlType.Conditionals));
			Assert.Contains("<conditional>IS_ACTIVATED</conditional>", ((Tuple<CodeItemType, string, string>)m_items.Last()).Item3);
		}

		// The Programming view lists the wall's scenes though the Agents view has not shown the wall yet.
		[Fact]
		public void VideoWallProgrammingListsTheScenesFirst()
		{
			SystemAgent wall = LoadAgent("landalia");
			KeepWallScene(wall);
			Control commands = Show(wall.CreateControl(DriverControlType.Commands));
			Assert.Equal(new[] { "Lobby" }, Find<ListBox>(commands, "m_list").Items.Cast<object>().Select(s => s.ToString()));
		}

		// A channel that is not a number is refused with a message; the Designer goes on.
		[Fact]
		public void VideoWallRefusesAChannelThatIsNoNumber()
		{
			SystemAgent wall = ShowAgent("landalia");
			KeepWallScene(wall);
			wall.Agent.GetType().GetMethod("UpdateSceneList").Invoke(wall.Agent, null);
			wall.Agent.GetType().GetMethod("FireListItemsChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(wall.Agent, null);
			Application.DoEvents();
			Find<TextBox>(View, "m_channels").Text = "4, x";
			CloseMessageBoxes(Find<Button>(View, "m_save").PerformClick);
			lock (m_director.Output)
				Assert.DoesNotContain(m_director.Output, line => line.Contains("&lt;media_id&gt;4"));
			Assert.Empty(m_errors);
		}

		// A type is offered once and listed by its own name, not by another spelling of it.
		[Fact]
		public void VariablesNameTheirTypes()
		{
			using (NewVarBindingForm form = new NewVarBindingForm(new StringCollection()))
				Assert.Equal(new[] { "Boolean", "Device", "EnterableList", "Float", "Image", "Number", "String" }, Find<ComboBox>(form, "m_typeCombo").Items.Cast<string>());
			Assert.True(m_sys.ConnectToController("127.0.0.1", m_director.Port, null, false, "pw1"));
			m_sys.VariableManager.AddVariable("Guests", "0", VariableType.Number, false);
			Control navigation = Show(new VariableAgent().CreateControl(DriverControlType.AgentNavigationControl));
			ListView list = Find<ListView>(navigation, "m_list");
			DirectorProcess.Wait(() => list.Items.Count > 0);
			Assert.Equal("Number", list.Items[0].SubItems[2].Text);
		}
	}
}
