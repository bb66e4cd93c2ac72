using System;
using System.Windows.Forms;

namespace landalia
{
	/// <summary>
	/// The wall's scenes as the driver lists them; the scene picked is the agent's current scene.
	/// </summary>
	public class NavigationControl : UserControl
	{
		private Agent m_agent;
		private ListBox m_list;

		public NavigationControl(Agent agent)
		{
			m_list = new ListBox();
			m_list.Name = "m_list";
			m_list.Dock = DockStyle.Fill;
			m_list.BorderStyle = BorderStyle.None;
			m_list.SelectedIndexChanged += new EventHandler(m_list_SelectedIndexChanged);
			Controls.Add(m_list);
			Name = "NavigationControl";

			m_agent = agent;
			m_agent.ItemsChanged += new NavlistItemsChanged(BuildList);
		}

		protected override void Dispose(bool disposing)
		{
			m_agent.ItemsChanged -= new NavlistItemsChanged(BuildList);
			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_agent.UpdateSceneList();
			m_agent.FireListItemsChanged();
		}

		private void BuildList()
		{
			m_list.Items.Clear();
			foreach (Agent.Scene scene in m_agent.Scenes)
			{
				m_list.Items.Add(scene);
			}
			if (m_list.Items.Count > 0)
				m_list.SelectedIndex = 0;
			else
				m_agent.FireSelectionChanged(null);
		}

		private void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_agent.FireSelectionChanged(m_list.SelectedItem);
		}
	}
}
