using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Controls;

namespace obvevel
{
	/// <summary>
	/// The scene list under the agents list: New adds a scene, Delete removes the selected one, a
	/// scene's name is edited in place, and a selection shows the scene in the view.
	/// </summary>
	public class NavigationControl : UserControl
	{
		private readonly Agent m_agent;
		private readonly ListView m_list = new ListView();
		private readonly GradientPanel m_header = new GradientPanel();
		private readonly Button m_newButton = new Button();
		private readonly Button m_deleteButton = new Button();
		// Set while the list is filled again: the scene kept selected is not shown anew, as the view's save that
		// changed the list would otherwise run again and change it again.
		private bool m_filling;

		public NavigationControl( Agent agent )
		{
			m_agent = agent;
			m_header.PanelType = GradientPanelType.SubHeader;
			m_header.Dock = DockStyle.Top;
			m_header.Height = 25;
			m_newButton.Text = "New";
			m_newButton.Name = "m_newButton";
			m_newButton.SetBounds( 2, 1, 60, 23 );
			m_newButton.Click += new EventHandler( m_newButton_Click );
			m_deleteButton.Text = "Delete";
			m_deleteButton.Name = "m_deleteButton";
			m_deleteButton.SetBounds( 66, 1, 60, 23 );
			m_deleteButton.Click += new EventHandler( m_deleteButton_Click );
			m_header.Controls.Add( m_newButton );
			m_header.Controls.Add( m_deleteButton );
			m_list.Name = "m_list";
			m_list.Dock = DockStyle.Fill;
			m_list.View = View.Details;
			m_list.Columns.Add( "Lighting Scenes", 200 );
			m_list.FullRowSelect = true;
			m_list.HideSelection = false;
			m_list.MultiSelect = false;
			m_list.LabelEdit = true;
			m_list.SelectedIndexChanged += new EventHandler( m_list_SelectedIndexChanged );
			m_list.AfterLabelEdit += new LabelEditEventHandler( m_list_AfterLabelEdit );
			Controls.Add( m_list );
			// The header is added last, so it docks at the top first and the list fills the rest.
			Controls.Add( m_header );
			m_agent.SceneListChanged += new SceneListChangedHandler( OnSceneListChanged );
			OnSceneListChanged();
		}

		protected override void Dispose( bool disposing )
		{
			m_agent.SceneListChanged -= new SceneListChangedHandler( OnSceneListChanged );
			base.Dispose( disposing );
		}

		private void OnSceneListChanged()
		{
			// Remembered by SceneId because the items and their Tags are rebuilt below. 0 means
			// nothing was selected.
			int selected = m_list.SelectedItems.Count > 0 ? ( (LightingScene)m_list.SelectedItems[0].Tag ).SceneId : 0;
			m_filling = true;
			m_list.BeginUpdate();
			m_list.Items.Clear();
			foreach ( LightingScene scene in m_agent.GetSceneList() )
			{
				ListViewItem item = m_list.Items.Add( scene.Name );
				item.Tag = scene;
				item.Selected = scene.SceneId == selected;
			}
			m_list.EndUpdate();
			m_filling = false;
		}

		private void m_list_SelectedIndexChanged( object sender, EventArgs e )
		{
			if ( !m_filling && m_list.SelectedItems.Count > 0 )
			{
				m_agent.FireSelectedSceneChanged( ( (LightingScene)m_list.SelectedItems[0].Tag ).SceneId );
			}
		}

		private void m_newButton_Click( object sender, EventArgs e )
		{
			// Counting starts past the item count and moves up to the first unused name. With
			// "Scene 1" and "Scene 3" listed, "Scene 3" is taken, so the new scene is "Scene 4".
			int n = m_list.Items.Count + 1;
			while ( Exists( "Scene " + n ) )
			{
				n++;
			}
			LightingScene scene = new LightingScene();
			scene.Name = "Scene " + n;
			// Nothing is added to the list here. The new scene appears once the agent raises
			// SceneListChanged.
			if ( !m_agent.AddScene( scene ) )
			{
				MessageBox.Show( this, "The scene could not be added.", "New Lighting Scene", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private bool Exists( string name )
		{
			foreach ( ListViewItem item in m_list.Items )
			{
				if ( item.Text == name )
					return true;
			}
			return false;
		}

		private void m_deleteButton_Click( object sender, EventArgs e )
		{
			if ( m_list.SelectedItems.Count > 0 )
			{
				LightingScene scene = (LightingScene)m_list.SelectedItems[0].Tag;
				if ( MessageBox.Show( this, "Delete the scene \"" + scene.Name + "\"?", "Delete Lighting Scene", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					// The list changes only when the agent raises SceneListChanged.
					m_agent.DeleteScene( scene.SceneId );
				}
			}
		}

		private void m_list_AfterLabelEdit( object sender, LabelEditEventArgs e )
		{
			// Label is null when the text was left unchanged. Both null and "" cancel the edit, so
			// a scene never gets a blank name.
			if ( string.IsNullOrEmpty( e.Label ) )
			{
				e.CancelEdit = true;
				return;
			}
			// The scene is fetched from the agent by id rather than edited through the Tag, and
			// the edit is left in place so the item keeps the typed text.
			LightingScene scene = m_agent.GetScene( ( (LightingScene)m_list.Items[e.Item].Tag ).SceneId );
			if ( scene != null )
			{
				scene.Name = e.Label;
				m_agent.ModifyScene( scene.SceneId, scene );
				// The view shows the scene under its new name.
				m_agent.FireSelectedSceneChanged( scene.SceneId );
			}
		}
	}
}
