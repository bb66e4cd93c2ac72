/*
 * Shows the agent's scenes in a list. Selecting one builds an ACTIVATE_SCENE command with the
 * scene's id as SCENE_ID and reports its data through CodeItemChanged.
 */
using System;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace landalia
{
	/// <summary>
	/// The wall's scenes as commands: the scene picked is activated.
	/// </summary>
	public class CommandsControl : UserControl, ICodeItemControl
	{
		private Agent m_agent;
		private ListBox m_list;

		public event CodeItemChangedEventHandler CodeItemChanged;

		public CommandsControl(Agent agent)
		{
			m_list = new ListBox();
			m_list.Name = "m_list";
			m_list.Dock = DockStyle.Fill;
			m_list.SelectedIndexChanged += new EventHandler(m_list_SelectedIndexChanged);
			Controls.Add(m_list);
			Name = "CommandsControl";

			m_agent = agent;
			// The subscription keeps the list in step with the agent. Dispose removes it, and a
			// new delegate to the same method matches the one added here.
			m_agent.ItemsChanged += new NavlistItemsChanged(BuildList);
			// The list is the navigation's; before the Agents view has shown the wall, it is asked for here.
			if (m_agent.Scenes.Count == 0)
				m_agent.UpdateSceneList();
			BuildList();
		}

		protected override void Dispose(bool disposing)
		{
			m_agent.ItemsChanged -= new NavlistItemsChanged(BuildList);
			base.Dispose(disposing);
		}

		private void BuildList()
		{
			// The list is rebuilt from scratch each time, so the current selection is dropped.
			m_list.Items.Clear();
			foreach (Agent.Scene scene in m_agent.Scenes)
			{
				m_list.Items.Add(scene);
			}
		}

		private void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			Agent.Scene scene = m_list.SelectedItem as Agent.Scene;
			// A null item means nothing is selected, and nothing is reported without a subscriber.
			if (scene == null || CodeItemChanged == null)
				return;
			DriverCommand cmd = new DriverCommand(0, "ACTIVATE_SCENE", "");
			cmd.AddStaticParameter("SCENE_ID", "INT", Convert.ToString(scene.SceneID));
			CodeItemChanged(CodeItemType.Command, string.Format("Activate video wall scene '{0}'", scene.Name), cmd.Data);
		}
	}
}
