/*
 * Lets the user pick one of the agent's timers and whether it must be running or not running, then
 * raises CodeItemChanged with a readable description and the matching object built by the agent.
 * The constructor subscribes BuildList to the agent's TimerListChanged, and Dispose removes it
 * again. BuildList fills the combo box on Load and on each list change. Selecting a timer enables
 * and retitles both radio buttons, and the checked button's handler raises the event. m_type picks
 * the wording and kind: "If" with Conditional, or "While" with Loop.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Quasario.Common;
using Quasario.Designer.Interfaces;
using Quasario.Designer.Controls;

namespace zalrilio
{
    public partial class ConditionalsControl : UserControl, ICodeItemControl
    {
        private Agent m_agent;
        private CodeItemType m_type;

        protected override void Dispose(bool disposing)
        {
            // Unsubscribe first, so the agent no longer holds this control and cannot call
            // BuildList on it after it is disposed.
            m_agent.TimerListChanged -= BuildList;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public event CodeItemChangedEventHandler CodeItemChanged;

        public ConditionalsControl(Agent agent, CodeItemType type)
        {
            InitializeComponent();
            m_agent = agent;
            m_type = type;
            m_agent.TimerListChanged += BuildList;
        }

        private void BuildList()
        {
            // TimerListChanged may be raised off the UI thread, and controls must be changed on
            // the thread that created them. Invoke re-runs BuildList there and waits for it to
            // finish, so the early return skips the cross-thread path.
            if (InvokeRequired)
            {
                Invoke(new TimerListChangedHandler(BuildList));
                return;
            }

            m_timerComboBox.Items.Clear();
            m_timerComboBox.Items.AddRange(m_agent.GetTimers().ToArray());
            // Setting SelectedIndex to 0 raises SelectedIndexChanged through the normal event. An
            // empty list sets no index, so the handler is called directly; it sees index -1 and
            // disables both radio buttons.
            if (m_timerComboBox.Items.Count > 0)
                m_timerComboBox.SelectedIndex = 0;
            else
                m_timerComboBox_SelectedIndexChanged(this, null);
        }

        private void ConditionalsControl_Load(object sender, EventArgs e)
        {
            BuildList();
        }

        private void m_timerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_timerComboBox.SelectedIndex >= 0)
            {
                m_runningRadioButton.Enabled = true;
                m_notRunningRadioButton.Enabled = true;
                m_runningRadioButton.Text = "Timer '" + m_timerComboBox.SelectedItem + "' is running";
                m_notRunningRadioButton.Text = "Timer '" + m_timerComboBox.SelectedItem + "' is not running";
                // Setting Checked on a button that is already checked raises no CheckedChanged, so
                // its handler is called directly to report the newly selected timer. For example,
                // switching from timer A to B while "running" is checked emits "If Timer 'B' is
                // running". When neither button is checked yet, checking "running" raises the
                // event itself.
                if (m_runningRadioButton.Checked)
                    m_runningRadioButton_CheckedChanged(this, null);
                else if (m_notRunningRadioButton.Checked)
                    m_notRunningRadioButton_CheckedChanged(this, null);
                else
                    m_runningRadioButton.Checked = true;
            }
            else
            {
                m_runningRadioButton.Enabled = false;
                m_notRunningRadioButton.Enabled = false;
            }
        }

        private void m_runningRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked; the Checked test lets only
            // the newly checked button report. The Enabled test skips the buttons while no timer
            // is selected.
            if (m_runningRadioButton.Enabled && m_runningRadioButton.Checked)
            {
                Timer t = (Timer)m_timerComboBox.SelectedItem;
                if (t != null)
                {
                    if (m_type == CodeItemType.Conditional)
                    {
                        // The description reuses the button text, for example "If Timer 'T1' is
                        // running" when the combo box shows T1.
                        string desc = "If " + m_runningRadioButton.Text;
                        if (CodeItemChanged != null)
                            CodeItemChanged(
                                CodeItemType.Conditional,
                                desc,
                                m_agent.BuildTimerRunningConditional(t, desc));
                    }
                    else
                    {
                        // Any m_type other than Conditional is reported as a Loop.
                        string desc = "While " + m_runningRadioButton.Text;
                        if (CodeItemChanged != null)
                            CodeItemChanged(
                                CodeItemType.Loop,
                                desc,
                                m_agent.BuildTimerRunningConditional(t, desc));
                    }
                }
            }
        }

        private void m_notRunningRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the running handler, but it builds the not-running condition.
            if (m_notRunningRadioButton.Enabled && m_notRunningRadioButton.Checked)
            {
                Timer t = (Timer)m_timerComboBox.SelectedItem;
                if (t != null)
                {
                    if (m_type == CodeItemType.Conditional)
                    {
                        string desc = "If " + m_notRunningRadioButton.Text;
                        if (CodeItemChanged != null)
                            CodeItemChanged(
                                CodeItemType.Conditional,
                                desc,
                                m_agent.BuildTimerNotRunningConditional(t, desc));
                    }
                    else
                    {
                        string desc = "While " + m_notRunningRadioButton.Text;
                        if (CodeItemChanged != null)
                            CodeItemChanged(
                                CodeItemType.Loop,
                                desc,
                                m_agent.BuildTimerNotRunningConditional(t, desc));
                    }
                }
            }
        }
    }
}
