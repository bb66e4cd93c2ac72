/*
 * A WinForms panel that lets the user pick an intercom device and one condition on it (session,
 * monitoring, privacy, ring tone or answer mode), then reports the choice as a DriverConditional.
 * The constructor fills the device list, and Load checks "In Session". After that, every list
 * selection, radio click or combo change calls UpdateDisplay. UpdateDisplay builds a conditional
 * with DEVICE_ID and ACTION parameters and raises CodeItemChanged with "If" or "While" text, but
 * only when a device row is selected.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Client;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

#endregion

namespace calvilio
{
    /// <summary>
    /// Summary description for ConditionalsControl.
    /// </summary>
    public class ConditionalsControl : UserControl, ICodeItemControl
    {
        #region Event Declarations

        /// <summary>
        /// Holds the subscribers behind the public event, so UpdateDisplay can check it for null
        /// and invoke it directly.
        /// </summary>
        private event CodeItemChangedEventHandler m_codeItemChanged;
        public event CodeItemChangedEventHandler CodeItemChanged
        {
            add
            {
                m_codeItemChanged += value;
            }
            remove
            {
                m_codeItemChanged -= value;
            }
        }

        #endregion

        private Container components;
        private readonly Agent m_agent;

		private ListView m_listIntercomDevices;
        private ColumnHeader columnHeader1;
		/// <summary>
		/// Set once in the constructor; a While item gets the "While" prefix and every other type
		/// gets "If".
		/// </summary>
		private readonly CodeItemType m_type;
        private RadioButton radioButton_InSession;
        private RadioButton radioButton_IsMonitored;
        private RadioButton radioButton_privacyEnabled;
        private RadioButton radioButton_answerMode;
        private ComboBox comboBox_answerModes;
        private RadioButton radioButtonNotInSession;
        private RadioButton radioButtonNotMonitored;
        private RadioButton radioButtonPrivacyDisabled;
        private RadioButton radioButtonRingOff;
        private RadioButton radioButtonRingOn;

		/// <summary>
		/// Each value is sent as the ACTION parameter. Answer modes are the base plus the combo
		/// index: Auto Answer 9, Manual Answer 10, Do Not Disturb 11.
		/// </summary>
		private enum ConditionChoices
		{
			CHECK_IN_SESSION = 1,
			CHECK_NOT_IN_SESSION = 2,
			CHECK_IS_MONITORED = 3,
			CHECK_NOT_MONITORED = 4,
			CHECK_IN_PRIVACY = 5,
			CHECK_NOT_IN_PRIVACY = 6,
			CHECK_RING_ON = 7,
			CHECK_RING_OFF = 8,
			CHECK_ANSWER_MODE_BASE = 9
		}

        /// <summary>
        /// Constructor for the ConditionalsControl.
        /// </summary>
        public ConditionalsControl(Agent agent, CodeItemType type) :
            base()
        {
            InitializeComponent();

            m_agent = agent;
            m_type = type;

            // Runs after m_agent is assigned because it reads the agent's device list, and after
            // InitializeComponent because it fills the ListView.
            UpdateDeviceList();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_listIntercomDevices = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.radioButton_InSession = new System.Windows.Forms.RadioButton();
            this.radioButton_IsMonitored = new System.Windows.Forms.RadioButton();
            this.radioButton_privacyEnabled = new System.Windows.Forms.RadioButton();
            this.radioButton_answerMode = new System.Windows.Forms.RadioButton();
            this.comboBox_answerModes = new System.Windows.Forms.ComboBox();
            this.radioButtonNotInSession = new System.Windows.Forms.RadioButton();
            this.radioButtonNotMonitored = new System.Windows.Forms.RadioButton();
            this.radioButtonPrivacyDisabled = new System.Windows.Forms.RadioButton();
            this.radioButtonRingOff = new System.Windows.Forms.RadioButton();
            this.radioButtonRingOn = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_listIntercomDevices
            // 
            this.m_listIntercomDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listIntercomDevices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_listIntercomDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.m_listIntercomDevices.FullRowSelect = true;
            this.m_listIntercomDevices.HideSelection = false;
            this.m_listIntercomDevices.Location = new System.Drawing.Point(0, 7);
            this.m_listIntercomDevices.MultiSelect = false;
            this.m_listIntercomDevices.Name = "m_listIntercomDevices";
            this.m_listIntercomDevices.Size = new System.Drawing.Size(320, 183);
            this.m_listIntercomDevices.TabIndex = 3;
            this.m_listIntercomDevices.UseCompatibleStateImageBehavior = false;
            this.m_listIntercomDevices.View = System.Windows.Forms.View.Details;
            this.m_listIntercomDevices.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Intercom Devices";
            this.columnHeader1.Width = 256;
            // 
            // radioButton_InSession
            // 
            this.radioButton_InSession.Location = new System.Drawing.Point(6, 201);
            this.radioButton_InSession.Name = "radioButton_InSession";
            this.radioButton_InSession.Size = new System.Drawing.Size(136, 24);
            this.radioButton_InSession.TabIndex = 4;
            this.radioButton_InSession.Tag = "INSESSION";
            this.radioButton_InSession.Text = "In Session";
            this.radioButton_InSession.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // radioButton_IsMonitored
            // 
            this.radioButton_IsMonitored.Location = new System.Drawing.Point(6, 249);
            this.radioButton_IsMonitored.Name = "radioButton_IsMonitored";
            this.radioButton_IsMonitored.Size = new System.Drawing.Size(136, 24);
            this.radioButton_IsMonitored.TabIndex = 5;
            this.radioButton_IsMonitored.Tag = "ISMONITORED";
            this.radioButton_IsMonitored.Text = "Is Monitored";
            this.radioButton_IsMonitored.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // radioButton_privacyEnabled
            // 
            this.radioButton_privacyEnabled.Location = new System.Drawing.Point(6, 297);
            this.radioButton_privacyEnabled.Name = "radioButton_privacyEnabled";
            this.radioButton_privacyEnabled.Size = new System.Drawing.Size(136, 24);
            this.radioButton_privacyEnabled.TabIndex = 6;
            this.radioButton_privacyEnabled.Tag = "PRIVACYENABLED";
            this.radioButton_privacyEnabled.Text = "Privacy Enabled";
            this.radioButton_privacyEnabled.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // radioButton_answerMode
            // 
            this.radioButton_answerMode.Location = new System.Drawing.Point(6, 393);
            this.radioButton_answerMode.Name = "radioButton_answerMode";
            this.radioButton_answerMode.Size = new System.Drawing.Size(117, 24);
            this.radioButton_answerMode.TabIndex = 7;
            this.radioButton_answerMode.Tag = "ANSWERMODE";
            this.radioButton_answerMode.Text = "Answer Mode";
            this.radioButton_answerMode.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // comboBox_answerModes
            // 
            this.comboBox_answerModes.FormattingEnabled = true;
            this.comboBox_answerModes.Items.AddRange(new object[] {
            "Auto Answer",
            "Manual Answer",
            "Do Not Disturb"});
            this.comboBox_answerModes.Location = new System.Drawing.Point(120, 395);
            this.comboBox_answerModes.Name = "comboBox_answerModes";
            this.comboBox_answerModes.Size = new System.Drawing.Size(121, 21);
            this.comboBox_answerModes.TabIndex = 8;
            this.comboBox_answerModes.Tag = "ANSWERMODE";
            this.comboBox_answerModes.Text = "Auto Answer";
            this.comboBox_answerModes.SelectedIndexChanged += new System.EventHandler(this.comboBox_answerModes_SelectedIndexChanged);
            // 
            // radioButtonNotInSession
            // 
            this.radioButtonNotInSession.Location = new System.Drawing.Point(6, 225);
            this.radioButtonNotInSession.Name = "radioButtonNotInSession";
            this.radioButtonNotInSession.Size = new System.Drawing.Size(136, 24);
            this.radioButtonNotInSession.TabIndex = 9;
            this.radioButtonNotInSession.Tag = "NOTINSESSION";
            this.radioButtonNotInSession.Text = "Not In Session";
            this.radioButtonNotInSession.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // radioButtonNotMonitored
            // 
            this.radioButtonNotMonitored.Location = new System.Drawing.Point(6, 273);
            this.radioButtonNotMonitored.Name = "radioButtonNotMonitored";
            this.radioButtonNotMonitored.Size = new System.Drawing.Size(136, 24);
            this.radioButtonNotMonitored.TabIndex = 10;
            this.radioButtonNotMonitored.Tag = "NOTMONITORED";
            this.radioButtonNotMonitored.Text = "Not Monitored";
            this.radioButtonNotMonitored.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // radioButtonPrivacyDisabled
            // 
            this.radioButtonPrivacyDisabled.Location = new System.Drawing.Point(6, 321);
            this.radioButtonPrivacyDisabled.Name = "radioButtonPrivacyDisabled";
            this.radioButtonPrivacyDisabled.Size = new System.Drawing.Size(136, 24);
            this.radioButtonPrivacyDisabled.TabIndex = 11;
            this.radioButtonPrivacyDisabled.Tag = "PRIVACYDISABLED";
            this.radioButtonPrivacyDisabled.Text = "Privacy Disabled";
            this.radioButtonPrivacyDisabled.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // radioButtonRingOff
            // 
            this.radioButtonRingOff.Location = new System.Drawing.Point(6, 369);
            this.radioButtonRingOff.Name = "radioButtonRingOff";
            this.radioButtonRingOff.Size = new System.Drawing.Size(136, 24);
            this.radioButtonRingOff.TabIndex = 13;
            this.radioButtonRingOff.Tag = "RingDISABLED";
            this.radioButtonRingOff.Text = "Ring Tone Disabled";
            this.radioButtonRingOff.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // radioButtonRingOn
            // 
            this.radioButtonRingOn.Location = new System.Drawing.Point(6, 345);
            this.radioButtonRingOn.Name = "radioButtonRingOn";
            this.radioButtonRingOn.Size = new System.Drawing.Size(136, 24);
            this.radioButtonRingOn.TabIndex = 12;
            this.radioButtonRingOn.Tag = "RINGENABLED";
            this.radioButtonRingOn.Text = "Ring Tone Enabled";
            this.radioButtonRingOn.Click += new System.EventHandler(this.comboBox_SettingsClick);
            // 
            // ConditionalsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.radioButtonRingOff);
            this.Controls.Add(this.radioButtonRingOn);
            this.Controls.Add(this.radioButtonPrivacyDisabled);
            this.Controls.Add(this.radioButtonNotMonitored);
            this.Controls.Add(this.radioButtonNotInSession);
            this.Controls.Add(this.comboBox_answerModes);
            this.Controls.Add(this.radioButton_answerMode);
            this.Controls.Add(this.radioButton_privacyEnabled);
            this.Controls.Add(this.radioButton_IsMonitored);
            this.Controls.Add(this.radioButton_InSession);
            this.Controls.Add(this.m_listIntercomDevices);
            this.Name = "ConditionalsControl";
            this.Size = new System.Drawing.Size(328, 509);
            this.Load += new System.EventHandler(this.ConditionalsControl_Load);
            this.ResumeLayout(false);

		}
		#endregion

        private void ConditionalsControl_Load(object sender, EventArgs e)
        {
            // Gives the radio group a starting choice; the UpdateDisplay call emits nothing unless
            // a row is already selected.
            radioButton_InSession.Checked = true;

            UpdateDisplay();
        }

		private void UpdateDisplay()
		{
			// With no selected row no event is raised, so a condition chosen first is only
			// reported once a device is picked.
			if (m_listIntercomDevices.SelectedItems.Count > 0)
			{
				var item = m_listIntercomDevices.SelectedItems[0];
				// Tag holds the IntercomDevice stored by UpdateDeviceList.
				var device = item.Tag as IntercomDevice;
                string activity_description = "";
                // If no radio is checked, ACTION stays CHECK_IN_SESSION and the description stays
                // empty.
                var action = ConditionChoices.CHECK_IN_SESSION;
                if (radioButton_InSession.Checked)
                {
                    activity_description = radioButton_InSession.Text;
                    action = ConditionChoices.CHECK_IN_SESSION;
                }
                else if (radioButtonNotInSession.Checked)
                {
                    activity_description = radioButtonNotInSession.Text;
                    action = ConditionChoices.CHECK_NOT_IN_SESSION;
                }
                else if (radioButton_IsMonitored.Checked)
                {
                    activity_description = radioButton_IsMonitored.Text;
                    action = ConditionChoices.CHECK_IS_MONITORED;

                }
                else if (radioButtonNotMonitored.Checked)
                {
                    activity_description = radioButtonNotMonitored.Text;
                    action = ConditionChoices.CHECK_NOT_MONITORED;
                }
                else if (radioButton_privacyEnabled.Checked)
                {
                    activity_description = radioButton_privacyEnabled.Text;
                    action = ConditionChoices.CHECK_IN_PRIVACY;
                }
                else if (radioButtonPrivacyDisabled.Checked)
                {
                    activity_description = radioButtonPrivacyDisabled.Text;
                    action = ConditionChoices.CHECK_NOT_IN_PRIVACY;
                }
                else if (radioButtonRingOn.Checked)
                {
                    activity_description = radioButtonRingOn.Text;
                    action = ConditionChoices.CHECK_RING_ON;
                }
                else if (radioButtonRingOff.Checked)
                {
                    activity_description = radioButtonRingOff.Text;
                    action = ConditionChoices.CHECK_RING_OFF;
                }
                else if (radioButton_answerMode.Checked)
                {
                    activity_description = "Answer Mode->" + comboBox_answerModes.Text;
                    // SelectedIndex is -1 while only the initial Text "Auto Answer" is shown, so
                    // Math.Max maps it to index 0, giving 9. Picking "Do Not Disturb" (index 2)
                    // gives 9 + 2 = 11.
                    action = ConditionChoices.CHECK_ANSWER_MODE_BASE + Math.Max(0, comboBox_answerModes.SelectedIndex);
                }

                // For example "Room->Device In Session", built from the list item's text and the
                // condition label.
                var description = item.Text +" " + activity_description;

				var condition = new DriverConditional(0, activity_description, description);
				condition.AddStaticParameter("DEVICE_ID", "INT", device.m_idDevice.ToString());
				condition.AddStaticParameter("ACTION", "INT", ((int) action).ToString());

			    // The visible text uses the conditional's RawDescription; the data passed
			    // alongside carries the two static parameters.
			    var text = string.Format("{0} {1}", (m_type == CodeItemType.While) ? "While" : "If", condition.RawDescription);
				if (m_codeItemChanged != null)
					m_codeItemChanged(m_type, text, condition.Data);
			}
		}

		private void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateDisplay();
		}

		private void UpdateDeviceList()
		{
			var list = m_agent.GetAllDevices();
			foreach (IntercomDevice device in list)
			{
				// Agent devices with no matching system device are left out of the list, so the
				// user cannot select them.
				var systemDevice = C4System.Instance.ItemManager.DeviceFromID(device.m_idDevice);
				if (systemDevice != null)
				{
					// The row text is "Room->Device"; it later forms the start of the
					// conditional's description.
					var item = new ListViewItem((systemDevice.Room).Name+ "->" + (systemDevice).Name);
					item.Tag = device;
					m_listIntercomDevices.Items.Add(item);
				}
			}
		}

        /// <summary>
        /// All the condition radio buttons share this handler, so a click on any of them re-emits
        /// the condition.
        /// </summary>
        private void comboBox_SettingsClick(object sender, EventArgs e)
        {
            UpdateDisplay();
        }

        private void comboBox_answerModes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a mode also checks the answer-mode radio, so UpdateDisplay takes the combo
            // branch rather than the radio that was checked before.
            radioButton_answerMode.Checked = true;
            UpdateDisplay();
        }
    }
}
