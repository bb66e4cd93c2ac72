using System;
using System.Windows.Forms;

namespace landalia
{
	/// <summary>
	/// The wall's scenes as the driver lists them; the scene picked is the agent's current scene. New makes a scene
	/// of the name typed, under the next free id, and saves it to the driver.
	/// </summary>
	public class NavigationControl : UserControl
	{
		private Agent m_agent;
		private ListBox m_list;
		private TextBox m_sceneName;
		private Button m_new;

		public NavigationControl(Agent agent)
		{
			m_list = new ListBox();
			m_list.Name = "m_list";
			m_list.Dock = DockStyle.Fill;
			m_list.BorderStyle = BorderStyle.None;
			m_list.SelectedIndexChanged += new EventHandler(m_list_SelectedIndexChanged);
			m_sceneName = new TextBox();
			m_sceneName.Name = "m_sceneName";
			m_sceneName.Dock = DockStyle.Bottom;
			m_new = new Button();
			m_new.Name = "m_new";
			m_new.Text = "New Scene";
			m_new.Dock = DockStyle.Bottom;
			m_new.Click += new EventHandler(m_new_Click);
			Controls.AddRange(new Control[] { m_list, m_sceneName, m_new });
			Name = "NavigationControl";

			m_agent = agent;
			// BuildList runs each time the agent reports a changed list. Dispose removes the
			// handler, so a disposed list is no longer filled.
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
			// The scene list is reloaded from the driver first, so that the event raised next
			// shows current data.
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
			// After Clear nothing is selected, so setting index 0 raises SelectedIndexChanged and
			// makes the first scene current. An empty list reports a null selection instead, which
			// empties the dependent views.
			if (m_list.Items.Count > 0)
				m_list.SelectedIndex = 0;
			else
				m_agent.FireSelectionChanged(null);
		}

		private void m_new_Click(object sender, EventArgs e)
		{
			string name = m_sceneName.Text.Trim();
			if (name.Length == 0)
				return;
			// The new id is one above the highest existing SceneID, and at least 1. Scenes 1, 2
			// and 5 give 6; no scenes give 1.
			uint id = 1;
			foreach (Agent.Scene scene in m_agent.Scenes)
			{
				// Names are compared exactly, so "Lobby" and "lobby" are different scenes.
				if (scene.Name == name)
				{
					MessageBox.Show(this, "A scene named \"" + name + "\" exists already.", "New Video Wall Scene", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				id = Math.Max(id, scene.SceneID + 1);
			}
			// The new scene must be current before SaveCurScene, which saves whatever scene is
			// current.
			m_agent.FireSelectionChanged(new Agent.Scene(name, id, 1));
			m_agent.SaveCurScene();
			m_sceneName.Text = "";
			m_agent.UpdateSceneList();
			m_agent.FireListItemsChanged();
			// BuildList has selected the first scene, so the new scene is selected again here by
			// its id.
			foreach (Agent.Scene scene in m_list.Items)
			{
				if (scene.SceneID == id)
					m_list.SelectedItem = scene;
			}
		}

		private void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_agent.FireSelectionChanged(m_list.SelectedItem);
		}
	}
}
