/*
 * Shows the agent's timers in a one-column list under New and Delete buttons, and tells the agent
 * which timer is selected. BuildList rebuilds the list on Load, after an add and after a delete.
 * It restores the selection through m_selectedTimerId: adding stores the new timer's id so that
 * timer gets selected, and deleting resets the id so the first item is selected.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Quasario.Common;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Controls;

namespace zalrilio
{
    public partial class NavigationControl : UserControl
    {
        private Agent m_agent;
        /// <summary>
        /// -1 means no timer is remembered, and BuildList then selects the first item.
        /// </summary>
        private int m_selectedTimerId = -1;

        public NavigationControl(Agent agent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_agent = agent;
        }

        private void BuildList()
        {
            m_list.Items.Clear();

            foreach (Timer timer in m_agent.GetTimers())
            {
                m_list.Items.Add(new TimerListViewItem(timer));
            }

            if (m_list.Items.Count > 0)
            {
                if (m_selectedTimerId == -1)
                {
                    m_list.Items[0].Selected = true;
                }
                else
                {
                    // If the remembered id is not in the list, nothing is selected and Delete
                    // keeps its previous state.
                    foreach (TimerListViewItem i in m_list.Items)
                    {
                        if (i.Timer.Id == m_selectedTimerId)
                        {
                            i.Selected = true;
                            break;
                        }
                    }
                }
            }
            else
                m_list_SelectedIndexChanged(this, null);
        }

        /// <summary>
        /// MultiSelect is off, so at most one timer is deleted. The id is reset and the list is
        /// rebuilt even when nothing was selected.
        /// </summary>
        private void DeleteSelection()
        {
            if (m_list.SelectedItems.Count > 0)
                m_agent.DeleteTimer(((TimerListViewItem)m_list.SelectedItems[0]).Timer);
            m_selectedTimerId = -1;
            BuildList();
        }

        private void NavigationControl_Load(object sender, EventArgs e)
        {
            BuildList();
        }

        private void m_list_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_list.SelectedItems.Count > 0)
            {
                m_deleteButton.Enabled = true;
                m_agent.FireSelectedItemChanged(((TimerListViewItem)m_list.SelectedItems[0]).Timer);
            }
            else
            {
                m_deleteButton.Enabled = false;
            }
        }

        private void m_list_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // The list starts unsorted, so the first click sorts ascending, and each later click
            // flips the direction.
            if (m_list.Sorting == SortOrder.Ascending)
                m_list.Sorting = SortOrder.Descending;
            else
                m_list.Sorting = SortOrder.Ascending;

            m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting);

            Cursor.Current = Cursors.Default;
        }

        private void m_list_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                DeleteSelection();
        }

        private void m_newButton_Click(object sender, EventArgs e)
        {
            NewTimerForm form = new NewTimerForm();
            // Every name currently in the list is handed to the dialog through UsedNames.
            foreach (ListViewItem i in m_list.Items)
            {
                form.UsedNames.Add(i.Text);
            }
            if (DialogResult.OK == form.ShowDialog())
            {
                // AddTimer's returned id is kept so that the rebuilt list selects the new timer.
                m_selectedTimerId = m_agent.AddTimer(form.TimerName, Timer.DEFAULT_INTERVAL, Timer.DEFAULT_REPEATING);
                BuildList();
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // whether the dialog returned OK or was cancelled.
            form.Dispose();
        }

        private void m_deleteButton_Click(object sender, EventArgs e)
        {
            DeleteSelection();
        }
    }
}
