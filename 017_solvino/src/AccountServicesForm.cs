/*
 * Shows and changes a controller's registration and remote-access state through an Agent. The
 * Agent-taking constructor subscribes to three agent events and then asks for the current state.
 * The event handlers update the form, moving to the UI thread when they are raised on another
 * thread. Button and checkbox handlers call the agent and show any non-empty returned error string
 * in a message box; registration changes then request the state again. Dispose removes the three
 * subscriptions.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Windows.Forms;

#endregion

namespace solvino
{
    public partial class AccountServicesForm : Form
    {
        private Agent m_agent;
        /// <summary>
        /// True while code, not the user, sets the remote-access checkbox.
        /// m_enableVPNCheckBox_CheckedChanged returns early while it is set, so an agent update or
        /// a revert is not sent back through SetVpnEnabled.
        /// </summary>
        private bool m_updatingControls;

        public AccountServicesForm()
        {
            InitializeComponent();
        }

        public AccountServicesForm(Agent agent)
            : this()
        {
            m_agent = agent;
            // Handlers are attached before GetState is called, so events the agent raises from
            // then on reach the form.
            m_agent.VpnStatusChanged += m_agent_VpnStatusChanged;
            m_agent.VpnEnabledChanged += m_agent_VpnEnabledChanged;
            m_agent.ServiceLevelChanged += m_agent_ServiceLevelChanged;
            m_agent.GetState();
        }

        private void m_agent_VpnStatusChanged(string status)
        {
            // Agent events may arrive off the UI thread. Invoke re-enters this same method on the
            // control's thread and blocks until the label is set.
            if (InvokeRequired)
            {
                VpnStatusHandler deleg = m_agent_VpnStatusChanged;
                Invoke(deleg, new object[] { status });
            }
            else
            {
                m_vpnStatusLabel.Text = status;
            }
        }

        private void m_agent_VpnEnabledChanged(bool enabled)
        {
            if (InvokeRequired)
            {
                VpnEnabledHandler deleg = m_agent_VpnEnabledChanged;
                Invoke(deleg, new object[] { enabled });
            }
            else
            {
                m_updatingControls = true;
                m_enableVPNCheckBox.Checked = enabled;
                m_updatingControls = false;
            }
        }

        private void m_agent_ServiceLevelChanged(string serviceLevel)
        {
            if (InvokeRequired)
            {
                ServiceLevelHandler deleg = m_agent_ServiceLevelChanged;
                Invoke(deleg, new object[] { serviceLevel });
            }
            else
            {
                m_serviceLevelLabel.Text = serviceLevel;

                // Remote access can be toggled at only one service level. Any other string,
                // including "Unknown", disables the checkbox.
                m_enableVPNCheckBox.Enabled = (serviceLevel == "4Sight");

                // Only "Unknown" and "Unregistered" count as unregistered. For "Unregistered",
                // check-in is disabled, the three registration steps are shown, and the unregister
                // label and button are hidden. Any other level reverses those visibilities.
                var registered = serviceLevel != "Unknown" && serviceLevel != "Unregistered";
                m_checkInNowButton.Enabled = registered;

                m_regLabel.Visible = !registered;
                m_step1Label.Visible = !registered;
                m_quasarioLinkLabel.Visible = !registered;
                m_step2Label.Visible = !registered;
                m_enterRegCodeLabel.Visible = !registered;
                m_regCodeTextBox.Visible = !registered;
                m_step3Label.Visible = !registered;
                m_pressLabel.Visible = !registered;
                m_registerButton.Visible = !registered;

                m_unregLabel.Visible = registered;
                m_unregisterButton.Visible = registered;
            }
        }

        private void m_quasarioLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://my.quasario.com/Registration.aspx");
        }

        private void m_registerButton_Click(object sender, EventArgs e)
        {
            // Disabled before the call so a second click cannot start another request. It is
            // enabled again only when the code text changes.
            m_registerButton.Enabled = false;

            var code = m_regCodeTextBox.Text.Trim();
            var error = m_agent.GetCertificate(code);
            if (!String.IsNullOrEmpty(error))
            {
                MessageBox.Show(this, "Error activating controller: " + error,
                    "Error activating controller!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // State is requested again whether or not registration failed.
            m_agent.GetState();
        }

        private void m_unregisterButton_Click(object sender, EventArgs e)
        {
            var error = m_agent.RemoveCertificate();
            if (!String.IsNullOrEmpty(error))
            {
                MessageBox.Show(this, "Error unregistering controller: " + error,
                    "Error unregistering controller!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            m_agent.GetState();
        }

        private void m_regCodeTextBox_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty, matching the trim applied before the code is
            // sent.
            m_registerButton.Enabled = (m_regCodeTextBox.Text.Trim() != "");
        }

        private void m_checkInNowButton_Click(object sender, EventArgs e)
        {
            var error = m_agent.CheckIn();
            if (!String.IsNullOrEmpty(error))
            {
                MessageBox.Show(this, "Error checking in: " + error, "Error checking in!",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void m_enableVPNCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_updatingControls)
                return;

            // Asks for confirmation only when unchecking on a remote controller. The default
            // button is No.
            if (!m_enableVPNCheckBox.Checked && Quasario.Client.C4System.Instance.IsRemoteController)
            {
                var result = MessageBox.Show(this,
    "Warning: If you disable Remote Access for this Quasario system while you are connected\n" +
    "via Remote Access, you will lose your VPN connection.  Composer will be disconnected from\n" +
    "Director. You will not be able to restart Remote Access until you are on the same local\n" +
    "network as the Quasario system.\n" +
    "\n" +
    "Are you sure you want to disable Remote Access?", "Remote Access", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (result == DialogResult.No)
                {
                    // Restores the tick under the guard so the restore is not sent to the agent.
                    m_updatingControls = true;
                    m_enableVPNCheckBox.Checked = true;
                    m_updatingControls = false;
                    return;
                }
            }

            var error = m_agent.SetVpnEnabled(m_enableVPNCheckBox.Checked);
            if (!String.IsNullOrEmpty(error))
            {
                MessageBox.Show(this, "Error changing remote access: " + error,
                    "Error changing remote access!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // On failure the checkbox is flipped back to its previous value. This is done
                // under the guard, so no second SetVpnEnabled call is made.
                m_updatingControls = true;
                m_enableVPNCheckBox.Checked = !m_enableVPNCheckBox.Checked;
                m_updatingControls = false;
            }
        }

        private void m_closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // m_agent is null when the parameterless constructor was used. Unsubscribing keeps the
            // agent from raising events into a disposed form.
            if (m_agent != null)
            {
                m_agent.VpnStatusChanged -= m_agent_VpnStatusChanged;
                m_agent.VpnEnabledChanged -= m_agent_VpnEnabledChanged;
                m_agent.ServiceLevelChanged -= m_agent_ServiceLevelChanged;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
