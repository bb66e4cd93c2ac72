/*
 * Shows an update manager window that lists devices with their current version, whether a newer
 * version exists, their update state and their progress, and lets the user start or cancel updates
 * through the supplied Agent. The constructor subscribes to five agent events and Dispose removes
 * them. Each handler re-posts itself to the UI thread with BeginInvoke when it is raised from
 * another thread, then updates the list, the progress bars, the status label or the message box.
 * After Load, RefreshAll closes the form for two unsupported setups, otherwise records the newest
 * offered version and asks the agent for device and agent status. OnClickUpdate chains the version
 * picker, warnings for crossing certain versions, an optional project backup and
 * Agent.StartUpdate.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using Quasario.Designer.Viper;
using Quasario.Client;
using Quasario.Designer.Controls;

namespace garvador
{
	public class MenuForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColumnHeader name;
		private System.Windows.Forms.ColumnHeader room;
        private System.Windows.Forms.ColumnHeader status;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label9;
    	private System.ComponentModel.Container components;
        private System.Windows.Forms.ListView m_list;
		private System.Windows.Forms.Button m_logButton;
		private System.Windows.Forms.ProgressBar m_downloadProgress;
		private System.Windows.Forms.ProgressBar m_deviceProgress;
		private System.Windows.Forms.Button m_closeButton;
		private System.Windows.Forms.Button m_updateButton;
		private System.Windows.Forms.Label m_statusLabel;
        private System.Windows.Forms.ColumnHeader version;
        private System.Windows.Forms.ColumnHeader update;
        private System.Windows.Forms.ColumnHeader progress;
        /// <summary>
        /// Source of every event this form listens to and target of the update and cancel requests;
        /// it must be non-null because the constructor subscribes at once.
        /// </summary>
        private Agent m_agent = null;
		/// <summary>
		/// Index of the column the list was last sorted by; -1 means no sort yet, so the first
		/// click on any column counts as new and sorts ascending.
		/// </summary>
		private int m_sortColumn = -1;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.TextBox textBox_infoMsg;
        /// <summary>
        /// First entry returned by GetVersions in RefreshAll, or null when none was returned;
        /// OnDeviceStatusChanged leaves "Update Available" blank while it is null.
        /// </summary>
        private Version m_latestVersion = null;
        
        public MenuForm(Agent agent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            Icon = Quasario.Designer.Controls.Utility.LoadApplicationIcon();

            // Set in local variables
            m_agent = agent;

			// Update stays disabled until OnAgentStateChanged reports a state that allows it.
			m_updateButton.Enabled = false;
            m_cancelButton.Enabled = true;

			// Hookup into agent
			m_agent.DeviceStatusChanged += new DeviceStatusChangedEventHandler(OnDeviceStatusChanged);
			// Each subscription is removed in Dispose; removal matches delegates by target and
			// method, so the new delegate instances there remove these.
			m_agent.DownloadedPackagesChanged += new DownloadedPackagesChangedEventHandler(OnDownloadedPackagesChanged);
			m_agent.UpdatedPackagesChanged += new UpdatedPackagesChangedEventHandler(OnUpdatedPackagesChanged);
            m_agent.AgentStateChanged += new AgentStateChangedEventHandler(OnAgentStateChanged);
            m_agent.ReceivedInfoMessage += new ReceivedInfoMessageEventHandler(OnReceivedInfoMessage);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Unhooking here stops the agent from invoking handlers on a form that is being torn
			// down.
			if( disposing )
			{
				// Remove hooks to agent
				m_agent.DeviceStatusChanged -= new DeviceStatusChangedEventHandler(OnDeviceStatusChanged);
				m_agent.DownloadedPackagesChanged -= new DownloadedPackagesChangedEventHandler(OnDownloadedPackagesChanged);
				m_agent.UpdatedPackagesChanged -= new UpdatedPackagesChangedEventHandler(OnUpdatedPackagesChanged);
                m_agent.AgentStateChanged -= new AgentStateChangedEventHandler(OnAgentStateChanged);
                m_agent.ReceivedInfoMessage -= new ReceivedInfoMessageEventHandler(OnReceivedInfoMessage);

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuForm));
            this.m_list = new System.Windows.Forms.ListView();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.room = new System.Windows.Forms.ColumnHeader();
            this.version = new System.Windows.Forms.ColumnHeader();
            this.update = new System.Windows.Forms.ColumnHeader();
            this.status = new System.Windows.Forms.ColumnHeader();
            this.progress = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_logButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_downloadProgress = new System.Windows.Forms.ProgressBar();
            this.m_deviceProgress = new System.Windows.Forms.ProgressBar();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.m_closeButton = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.m_updateButton = new System.Windows.Forms.Button();
            this.m_statusLabel = new System.Windows.Forms.Label();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.textBox_infoMsg = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.room,
            this.version,
            this.update,
            this.status,
            this.progress});
            this.m_list.FullRowSelect = true;
            this.m_list.Location = new System.Drawing.Point(16, 24);
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(688, 199);
            this.m_list.TabIndex = 0;
            this.m_list.UseCompatibleStateImageBehavior = false;
            this.m_list.View = System.Windows.Forms.View.Details;
            this.m_list.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnColumnClickList);
            // 
            // name
            // 
            this.name.Text = "Name";
            this.name.Width = 100;
            // 
            // room
            // 
            this.room.Text = "Room";
            this.room.Width = 100;
            // 
            // version
            // 
            this.version.Text = "Current Version";
            this.version.Width = 93;
            // 
            // update
            // 
            this.update.Text = "Update Available";
            this.update.Width = 112;
            // 
            // status
            // 
            this.status.Text = "Update Status";
            this.status.Width = 89;
            // 
            // progress
            // 
            this.progress.Text = "Progress";
            this.progress.Width = 96;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_list);
            this.groupBox1.Controls.Add(this.m_logButton);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(8, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(720, 279);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Overview";
            // 
            // m_logButton
            // 
            this.m_logButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_logButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_logButton.Location = new System.Drawing.Point(629, 239);
            this.m_logButton.Name = "m_logButton";
            this.m_logButton.Size = new System.Drawing.Size(75, 23);
            this.m_logButton.TabIndex = 1;
            this.m_logButton.Text = "View Logs...";
            this.m_logButton.Click += new System.EventHandler(this.OnClickViewLog);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.textBox_infoMsg);
            this.groupBox2.Controls.Add(this.m_downloadProgress);
            this.groupBox2.Controls.Add(this.m_deviceProgress);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(8, 333);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(720, 187);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Update Progress";
            // 
            // m_downloadProgress
            // 
            this.m_downloadProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_downloadProgress.Location = new System.Drawing.Point(120, 24);
            this.m_downloadProgress.Name = "m_downloadProgress";
            this.m_downloadProgress.Size = new System.Drawing.Size(584, 16);
            this.m_downloadProgress.TabIndex = 1;
            // 
            // m_deviceProgress
            // 
            this.m_deviceProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_deviceProgress.Location = new System.Drawing.Point(120, 56);
            this.m_deviceProgress.Name = "m_deviceProgress";
            this.m_deviceProgress.Size = new System.Drawing.Size(584, 16);
            this.m_deviceProgress.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(112, 24);
            this.label7.TabIndex = 0;
            this.label7.Text = "Downloading Files:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 48);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(112, 24);
            this.label9.TabIndex = 2;
            this.label9.Text = "Updating Devices:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_closeButton
            // 
            this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_closeButton.Location = new System.Drawing.Point(648, 536);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(75, 23);
            this.m_closeButton.TabIndex = 6;
            this.m_closeButton.Text = "Close";
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(16, 16);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(96, 16);
            this.label14.TabIndex = 0;
            this.label14.Text = "Update Manager:";
            // 
            // m_updateButton
            // 
            this.m_updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_updateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_updateButton.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.m_updateButton.Location = new System.Drawing.Point(448, 536);
            this.m_updateButton.Name = "m_updateButton";
            this.m_updateButton.Size = new System.Drawing.Size(75, 23);
            this.m_updateButton.TabIndex = 4;
            this.m_updateButton.Text = "Update...";
            this.m_updateButton.Click += new System.EventHandler(this.OnClickUpdate);
            // 
            // m_statusLabel
            // 
            this.m_statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_statusLabel.Location = new System.Drawing.Point(120, 16);
            this.m_statusLabel.Name = "m_statusLabel";
            this.m_statusLabel.Size = new System.Drawing.Size(128, 16);
            this.m_statusLabel.TabIndex = 1;
            this.m_statusLabel.Text = "Unknown";
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_cancelButton.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.m_cancelButton.Location = new System.Drawing.Point(528, 536);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(96, 23);
            this.m_cancelButton.TabIndex = 5;
            this.m_cancelButton.Text = "Cancel Pending";
            this.m_cancelButton.Click += new System.EventHandler(this.OnClickCancelPending);
            // 
            // textBox_infoMsg
            // 
            this.textBox_infoMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_infoMsg.Location = new System.Drawing.Point(120, 79);
            this.textBox_infoMsg.Multiline = true;
            this.textBox_infoMsg.Name = "textBox_infoMsg";
            this.textBox_infoMsg.ReadOnly = true;
            this.textBox_infoMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_infoMsg.Size = new System.Drawing.Size(584, 102);
            this.textBox_infoMsg.TabIndex = 4;
            // 
            // MenuForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_closeButton;
            this.ClientSize = new System.Drawing.Size(736, 574);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.m_updateButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.m_statusLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(712, 504);
            this.Name = "MenuForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Manager";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        #region Events

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Posting RefreshAll to the message queue lets the Load event finish and the window
			// appear before the blocking agent calls run.
			this.BeginInvoke(new MethodInvoker(RefreshAll));
		}

        #endregion

		#region Utility

		/// <summary>
		/// Runs the checks and queries that populate the window; it adds no list rows itself,
		/// because rows are added only in OnDeviceStatusChanged.
		/// </summary>
		private void RefreshAll()
		{
			// Look Busy
			Cursor.Current = Cursors.WaitCursor;
			// Repaints now so the window is drawn before the synchronous calls below hold the UI
			// thread.
			this.Refresh();

            // For this application target the window closes immediately and no agent calls are
            // made.
            if (C4System.Instance.ApplicationTarget() == C4System.appTarget.appHE)
            {
                MessageBox.Show(this, "Updates can only be performed from Composer Pro.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

			// A Win32 agent also closes the window before any version or status query.
			if (m_agent.IsWin32())
			{
				MessageBox.Show(this, "Director is running in virtual mode - no updates are possible", "Virtual Director Running", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.Close();
				return;
			}

			// Resets the buttons to the same starting state as the constructor each time the data
			// is refreshed.
			m_updateButton.Enabled = false;
            m_cancelButton.Enabled = true;

			// Get Versions
            ArrayList versions = m_agent.GetVersions(m_agent.DefaultURL);
            // Cleared first so a failed or empty lookup leaves no stale version; the "as" cast
            // gives null if the first entry is not a Version.
            m_latestVersion = null;
            if (versions.Count > 0)
            {
                m_latestVersion = versions[0] as Version;
            }

			// Find out what devices are being updated (have updates ready)
			m_agent.GetDevicesStatus();
            m_agent.GetAgentStatus();
            m_agent.GetAgentState();

			// Done
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Collects a target version from UpdateForm, warns about upgrades that cross certain
		/// versions, offers a backup, and only then starts the update.
		/// </summary>
		private void OnClickUpdate(object sender, System.EventArgs e)
		{
            if (C4System.Instance.ApplicationTarget() == C4System.appTarget.appHE)
            {
                MessageBox.Show(this, "ComposerHE cannot be used to update system versions.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

			UpdateForm updateForm = new UpdateForm(m_agent);
			updateForm.URL = m_agent.DefaultURL;
            // Proceeds only when the dialog returns OK and a version was chosen; nothing happens
            // if GetDirectorInfo then returns null.
            if (updateForm.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(updateForm.Version))
			{
				DirectorInfo dirInfo = C4System.Instance.Controller.GetDirectorInfo();
				if (dirInfo != null)
				{
                    // result defaults to Yes so the update proceeds unless a warning is declined;
                    // backupResult Cancel here means no backup question has been asked yet.
                    DialogResult result = DialogResult.Yes;
                    DialogResult backupResult = DialogResult.Cancel;

                    if (C4System.Instance.ControllerVersion.CompareTo(new ControllerVersion("1.8.0.0")) < 0 && (new ControllerVersion(updateForm.Version)).CompareTo(new ControllerVersion("1.8.0.0")) >= 0 )
					{
						// These two device types abort the whole update when crossing 1.8, before
						// any confirmation is shown.
						if (dirInfo.DeviceType == "HomeTheaterController" || dirInfo.DeviceType == "MediaController")
						{
							MessageBox.Show(this, "Home Theater Controller and Media Controller devices functioning as master controllers\r\ncan not be updated to 1.8 or later.", "Invalid Update for Device", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						// Button2, "No", is the default, so pressing Enter declines the update.
						result = MessageBox.Show(this, 
							"Important: Updating this  system to " + updateForm.Version + 
							" will cause ZigBee devices to be updated to ZigBee Pro firmware. " + 
							"This takes considerable time and effort.\nPlease refer to the Release Notes and Installation Instructions if you are not familiar with this process.\n\n" +
							"It is not possible to downgrade ZigBee devices after the update has been accomplished.\n\n" +
							"Are you sure you want to update this system to version " + updateForm.Version + " and ZigBee Pro firmware?\n\n" +
							"Yes - I do want to update this system to " + updateForm.Version + "\n" +
							"No - I do not want to update this system to " + updateForm.Version,
							"Important: Confirm Update to ZigBee Pro", MessageBoxButtons.YesNo, 
							MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					}

                    // Only show this if they still agree to do
                    // this shared message
                    if (result == DialogResult.Yes && 
                        C4System.Instance.ControllerVersion.CompareTo(new ControllerVersion("2.0.0.0")) < 0 && (new ControllerVersion(updateForm.Version)).CompareTo(new ControllerVersion("2.0.0.0")) >= 0)
                    {
                        using (ProjectConversionWizard converterForm = new ProjectConversionWizard())
                        {
                            if (converterForm.ShowDialog(this) != DialogResult.OK)
                            {
                                return;
                            }
                        }            

                        // No need for backups since this specific procedure makes it for the user
                        backupResult = DialogResult.No;
                    }

                    if ((dirInfo.DeviceType == "HomeController300") && 
						(C4System.Instance.ControllerVersion.CompareTo(new ControllerVersion("1.6.0.0")) < 0) && 
						((new ControllerVersion(updateForm.Version)).CompareTo(new ControllerVersion("1.6.0.0")) >= 0 ) )
					{
						backupResult = MessageBox.Show(this, "The HC300's media database will be cleared when upgrading from 1.3 to 1.6.\n" +
																			 "You must now save the project file so that it can be restored again after the update.", 
																			 "Project Backup Required", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
					}
                    else if (backupResult == DialogResult.Cancel)
                    {
                        // Reached only when no earlier branch answered the backup question; Cancel
                        // here also cancels the update below.
                        backupResult = MessageBox.Show(this, "Would you like to save a backup of your project before updating your system?", 
                                                        "Backup Project?", MessageBoxButtons.YesNoCancel, 
                                                        MessageBoxIcon.Question);
                    }

                    // OK comes from the HC300 prompt and Yes from the general prompt; both request
                    // a project save before the update starts.
                    if (backupResult == DialogResult.Yes || backupResult == DialogResult.OK)
					{
						C4System.Instance.SendInternalMessage("SaveSystem", true);
					}

                    // The update starts only if every warning was accepted and no backup prompt
                    // was cancelled.
                    if (result == DialogResult.Yes &&
                        backupResult != DialogResult.Cancel)
                    {
                        m_agent.StartUpdate(updateForm.URL, updateForm.Version, updateForm.EmailAddress);
                    }
				}
			}
			updateForm.Dispose();
		}

        /// <summary>
        /// Asks for confirmation and calls CancelPendingUpdates only on Yes.
        /// </summary>
        private void OnClickCancelPending(object sender, System.EventArgs e)
        {
            string msg = "Do you want to cancel all downloads and any updates that have not started yet?";
            DialogResult result = MessageBox.Show(this, msg, "Update Manager", MessageBoxButtons.YesNo, 
                                                  MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                m_agent.CancelPendingUpdates();
            }
        }

        #endregion

        #region Progress

        /// <summary>
        /// Maximum is set before Value so that a count above the previous maximum is accepted by
        /// the progress bar.
        /// </summary>
        public void UpdateDownloadingProgressBar(int totalPackages, int downloadedPackages)
        {
            m_downloadProgress.Maximum = totalPackages;
            m_downloadProgress.Value = downloadedPackages;
        }

        public void UpdateUpdatingProgressBar(int totalPackages, int updatedPackages)
        {
            m_deviceProgress.Maximum = totalPackages;
            m_deviceProgress.Value = updatedPackages;
        }

        #endregion
        
		#region Events

        /// <summary>
        /// Maps the agent state to the status text and to which of Update and Cancel Pending are
        /// enabled; Updating disables Update, Idle disables Cancel Pending, and unknown states
        /// enable both.
        /// </summary>
        private void OnAgentStateChanged(AgentState state)
        {
            // Check for Invoke
            if (InvokeRequired)
            {
                // Re-queues this same handler on the UI thread with the same argument and returns,
                // so controls are touched only on the thread that owns them.
                AgentStateChangedEventHandler newEvent = new AgentStateChangedEventHandler(OnAgentStateChanged);
                BeginInvoke(newEvent, new object[] { state });
                return;
            }

            switch (state)
            {
                case AgentState.Idle:
                    this.m_statusLabel.Text = "Idle...";
                    this.m_updateButton.Enabled = true;
                    this.m_cancelButton.Enabled = false;
                    break;

                case AgentState.UpdatePending:
                    this.m_statusLabel.Text = "Update Pending...";
                    this.m_updateButton.Enabled = true;
                    this.m_cancelButton.Enabled = true;
                    break;

                case AgentState.Updating:
                    this.m_statusLabel.Text = "Updating Now...";
                    this.m_updateButton.Enabled = false;
                    this.m_cancelButton.Enabled = true;
                    break;

                default:
                    this.m_statusLabel.Text = "Unknown";
                    this.m_updateButton.Enabled = true;
                    this.m_cancelButton.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Adds or refreshes one list row per device, using the row's Tag to find which device it
        /// shows.
        /// </summary>
        private void OnDeviceStatusChanged(DeviceStatus status)
		{
			// Check for Invoke
			if (InvokeRequired)
			{
				DeviceStatusChangedEventHandler newEvent = new DeviceStatusChangedEventHandler(OnDeviceStatusChanged);
				BeginInvoke(newEvent, new object[] {status});
				return;
			}

            string updateProgress = "";
            // Progress text appears only when either count is non-zero; for example, current 3 and
            // total 10 give "3 of 10", and 0 and 0 give an empty cell.
            if ((status.ProgressTotal != 0) || (status.ProgressCurrent != 0))
            {
                updateProgress = string.Format("{0} of {1}", status.ProgressCurrent, status.ProgressTotal);
            }

            string updateAvailable = "";
            // "Yes (…)" when the device version differs from the latest version, "No" when they
            // match, and blank when no latest version is known.
            if (this.m_latestVersion != null)
            {
                if (status.Version != this.m_latestVersion.Number)
                {
                    updateAvailable = string.Format("Yes ({0})", this.m_latestVersion.ToString());
                }
                else
                {
                    updateAvailable = "No";
                }
            }
			// Try to find the right item
			ListViewItem foundItem = null;
			// Linear search over the rows, matching on the Device stored in each row's Tag.
			foreach (ListViewItem item in m_list.Items)
			{
				DeviceStatus s = item.Tag as DeviceStatus;
				if ((s != null) && (s.Device == status.Device))
				{
					foundItem = item;
					break;
				}
			}
			// ....or we need to add it
			if (foundItem == null)
			{
				// A failed device shows its failure details in the Progress column instead of the
				// progress count.
				if (status.State == "Failed")
					foundItem = new ListViewItem(new string[] {status.Device.Name, status.Device.Room.Name, status.Version, updateAvailable, status.State, status.FailedInfo, status.ValueInfo } );
				else
					foundItem = new ListViewItem(new string[] {status.Device.Name, status.Device.Room.Name, status.Version, updateAvailable, status.State, updateProgress, status.ValueInfo} );
				foundItem.Tag = status;
				m_list.Items.Add(foundItem);
			}
			// ...else modify it
			else
			{
				// Sub-items 2 to 6 hold the version, the update offered, the state, the progress
				// or failure text, and the value info.
				foundItem.SubItems[2].Text = status.Version;
                foundItem.SubItems[3].Text = updateAvailable;
				foundItem.SubItems[4].Text = status.State;
				if (status.State == "Failed")
					foundItem.SubItems[5].Text = status.FailedInfo;
				else
					foundItem.SubItems[5].Text = updateProgress;

                foundItem.SubItems[6].Text = status.ValueInfo;
				foundItem.Tag = status;
			}
		}

		/// <summary>
		/// Sets the download bar from the event's counts, re-posting itself to the UI thread first
		/// when needed.
		/// </summary>
		private void OnDownloadedPackagesChanged(int total, int downloaded)
		{
			// Check for Invoke
			if (InvokeRequired)
			{
				DownloadedPackagesChangedEventHandler newEvent = new DownloadedPackagesChangedEventHandler(OnDownloadedPackagesChanged);
				BeginInvoke(newEvent, new object[] {total, downloaded});
				return;
			}

			// Set progress
			m_downloadProgress.Maximum = total;
			// The value is capped at total because a ProgressBar rejects a Value above its
			// Maximum; for example, total 5 and downloaded 7 show 5.
			if (downloaded <= total)
				m_downloadProgress.Value = downloaded;
			else
				m_downloadProgress.Value = total;
		}
		
		/// <summary>
		/// Same as the download handler, but for the device update bar.
		/// </summary>
		private void OnUpdatedPackagesChanged(int total, int updated)
		{
			// Check for Invoke
			if (InvokeRequired)
			{
				UpdatedPackagesChangedEventHandler newEvent = new UpdatedPackagesChangedEventHandler(OnUpdatedPackagesChanged);
				BeginInvoke(newEvent, new object[] {total, updated});					
				return;
			}

			// Set progress
			m_deviceProgress.Maximum = total;
			if (updated <= total)
				m_deviceProgress.Value = updated;
			else
				m_deviceProgress.Value = total;
		}

        /// <summary>
        /// Adds each agent info message to the read-only text box.
        /// </summary>
        private void OnReceivedInfoMessage(string message)
        {
            // Check for Invoke
            if (InvokeRequired)
            {
                ReceivedInfoMessageEventHandler newEvent = new ReceivedInfoMessageEventHandler(OnReceivedInfoMessage);
                BeginInvoke(newEvent, new object[] { message });
                return;
            }

            // AppendText adds at the end, keeping earlier messages, and the CRLF puts each message
            // on its own line.
            this.textBox_infoMsg.AppendText(message + "\r\n");
        }
		
		private void OnControllerRestarting()
		{
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Sorts the list by the clicked column: a new column starts ascending and a repeat click
		/// toggles the direction.
		/// </summary>
		private void OnColumnClickList(object sender, ColumnClickEventArgs e)
		{
			// Look Busy
			Cursor.Current = Cursors.WaitCursor;

			// New sort column?
			if (e.Column != m_sortColumn)
			{
				m_sortColumn = e.Column;
				m_list.Sorting = SortOrder.Ascending;
			}
				// Already a sorting column
			else
			{
				// The repeat click reverses the current direction, so clicking the same column
				// three times goes ascending, descending, ascending.
				if (m_list.Sorting == SortOrder.Ascending)
					m_list.Sorting = SortOrder.Descending;
				else
					m_list.Sorting = SortOrder.Ascending;
			}

			// Sort
			m_list.ListViewItemSorter = new ListViewItemComparer(e.Column, m_list.Sorting);

			// Done with busy
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Opens the log viewer modally while the wait cursor is shown.
		/// </summary>
		private void OnClickViewLog(object sender, System.EventArgs e)
		{
			// Look Busy
			Cursor.Current = Cursors.WaitCursor;

			// A form shown with ShowDialog is not disposed on close, so it is disposed explicitly
			// after it returns.
			ViewLogForm logForm = new ViewLogForm();
			logForm.ShowDialog();
			logForm.Dispose();

			// Done with busy
			Cursor.Current = Cursors.Default;
		}
		#endregion
	}
}
