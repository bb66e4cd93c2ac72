using System;
using System.Windows.Forms;
using Quasario.Designer.Controls;

namespace selnevex_wakeup
{
	/// <summary>
	/// The wakeup list under the agents list: New adds a wakeup, Delete removes the selected one, and a selection shows
	/// the wakeup in the view (none selected: -1).
	/// </summary>
	public class NavigationControl : UserControl
	{
		private readonly Agent m_agent;
		private readonly ListView m_list = new ListView();
		private readonly GradientPanel m_header = new GradientPanel();
		private readonly Button m_newButton = new Button();
		private readonly Button m_deleteButton = new Button();

		public NavigationControl(Agent agent)
		{
			m_agent = agent;
			m_header.PanelType = GradientPanelType.SubHeader;
			m_header.Dock = DockStyle.Top;
			m_header.Height = 25;
			m_newButton.Text = "New";
			m_newButton.Name = "m_newButton";
			m_newButton.SetBounds(2, 1, 60, 23);
			m_newButton.Click += new EventHandler(OnClickNew);
			m_deleteButton.Text = "Delete";
			m_deleteButton.Name = "m_deleteButton";
			m_deleteButton.SetBounds(66, 1, 60, 23);
			m_deleteButton.Click += new EventHandler(OnClickDelete);
			m_header.Controls.Add(m_newButton);
			m_header.Controls.Add(m_deleteButton);
			m_list.Name = "m_list";
			m_list.Dock = DockStyle.Fill;
			m_list.View = View.Details;
			m_list.Columns.Add("Wakeups", 200);
			m_list.FullRowSelect = true;
			m_list.HideSelection = false;
			// Single selection: everything below reads only SelectedItems[0].
			m_list.MultiSelect = false;
			m_list.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			Controls.Add(m_list);
			Controls.Add(m_header);
			// 0 selects the first wakeup, if there is one.
			FillList(0);
			// The view is made after the navigation: it hears of the first selection once both are in place.
			Load += delegate { BeginInvoke(new MethodInvoker(FireSelection)); };
		}

		private void FillList(int selectedId)
		{
			m_list.BeginUpdate();
			m_list.Items.Clear();
			foreach (Wakeup wakeup in m_agent.GetWakeups())
			{
				ListViewItem item = m_list.Items.Add(wakeup.ToString());
				item.Tag = wakeup.ID;
				// Selects the wakeup whose ID is selectedId, or, with 0, the first one listed.
				// FillList(0) over wakeups 5 and 7 selects 5.
				item.Selected = wakeup.ID == selectedId || (selectedId == 0 && m_list.Items.Count == 1);
			}
			m_list.EndUpdate();
			// Delete is enabled only while there is a wakeup to delete.
			m_deleteButton.Enabled = m_list.Items.Count > 0;
		}

		private void FireSelection()
		{
			// -1 tells the view that no wakeup is selected, as when the list is empty.
			m_agent.FireSelectionChanged(m_list.SelectedItems.Count > 0 ? (int)m_list.SelectedItems[0].Tag : -1);
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			FireSelection();
		}

		private void OnClickNew(object sender, EventArgs e)
		{
			int id = m_agent.AddWakeup(new Wakeup());
			// An ID of 0 means the add failed, and the list is left as it is.
			if (id == 0)
			{
				MessageBox.Show(this, "The wakeup could not be added.", "New Wakeup", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Refills so that the new wakeup shows and is selected.
			FillList(id);
		}

		private void OnClickDelete(object sender, EventArgs e)
		{
			if (m_list.SelectedItems.Count > 0
				&& MessageBox.Show(this, "Delete \"" + m_list.SelectedItems[0].Text + "\"?", "Delete Wakeup", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				m_agent.DeleteWakeup((int)m_list.SelectedItems[0].Tag);
				FillList(0);
				// The view is told directly, so it moves to the new first wakeup, or gets -1 when
				// none is left.
				FireSelection();
			}
		}
	}
}
