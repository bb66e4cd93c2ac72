using System;
using System.Windows.Forms;

namespace calvilio
{
	/// <summary>
	/// The intercom groups: the group picked is shown in the view; groups are added and deleted here.
	/// </summary>
	public class NavigationControl : UserControl
	{
		private Agent m_agent;
		private ListView m_list;
		private TextBox m_groupName;
		private Button m_add;
		private Button m_delete;

		public NavigationControl(Agent agent)
		{
			m_list = new ListView();
			m_list.Name = "m_list";
			m_list.Dock = DockStyle.Fill;
			m_list.View = View.List;
			m_list.MultiSelect = false;
			m_list.HideSelection = false;
			m_list.SelectedIndexChanged += new EventHandler(m_list_SelectedIndexChanged);
			m_groupName = new TextBox();
			m_groupName.Name = "m_groupName";
			m_groupName.Dock = DockStyle.Bottom;
			m_add = new Button();
			m_add.Name = "m_add";
			m_add.Text = "Add Group";
			m_add.Dock = DockStyle.Bottom;
			m_add.Click += new EventHandler(m_add_Click);
			m_delete = new Button();
			m_delete.Name = "m_delete";
			m_delete.Text = "Delete Group";
			m_delete.Dock = DockStyle.Bottom;
			m_delete.Click += new EventHandler(m_delete_Click);
			// m_list comes first in the collection, so its Fill takes the space left by the three
			// controls docked at the bottom.
			Controls.AddRange(new Control[] { m_list, m_groupName, m_add, m_delete });
			Name = "NavigationControl";

			m_agent = agent;
			// Removed again in Dispose.
			m_agent.OnGroupChanged += new GroupChanged(OnGroupChanged);
		}

		protected override void Dispose(bool disposing)
		{
			m_agent.OnGroupChanged -= new GroupChanged(OnGroupChanged);
			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			BuildList();
		}

		// The driver's group change comes on the connection's thread: the list is filled again on the control's.
		private void OnGroupChanged()
		{
			if (InvokeRequired)
			{
				// Invoke waits until the UI thread has rebuilt the list, so the connection's
				// thread is held until then.
				Invoke(new GroupChanged(BuildList));
				return;
			}
			BuildList();
		}

		private void BuildList()
		{
			m_agent.BuildGroupList(m_list, true);
			// Rebuilding can drop the selection, and Delete is enabled only while a group is
			// selected.
			m_delete.Enabled = m_list.SelectedItems.Count > 0;
		}

		private void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_delete.Enabled = m_list.SelectedItems.Count > 0;
			if (m_list.SelectedItems.Count > 0)
				m_agent.UpdateGroupData((IntercomGroup)m_list.SelectedItems[0].Tag);
		}

		private void m_add_Click(object sender, EventArgs e)
		{
			// A blank name is ignored. The box is cleared only if the agent accepts the group.
			if (m_groupName.Text.Trim().Length > 0 && m_agent.AddGroup(m_groupName.Text.Trim()))
			{
				m_groupName.Text = "";
				BuildList();
			}
		}

		private void m_delete_Click(object sender, EventArgs e)
		{
			// Delete is enabled only with a selection, so item 0 exists here.
			IntercomGroup group = (IntercomGroup)m_list.SelectedItems[0].Tag;
			if (m_agent.DeleteGroup(group.groupId.ToString()))
				BuildList();
		}
	}
}
