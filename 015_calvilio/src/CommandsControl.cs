/*
 * A WinForms control for composing one driver command for a chosen intercom device: a session
 * command to other devices, a group command to an intercom group, or a device setting (volume,
 * answer mode, privacy, ring). Each UI event handler records in m_lastSelectedActionType which
 * kind of control the user touched last, then calls BuildCodeItem. BuildCodeItem reads the current
 * control state, builds a DriverCommand and raises CodeItemChanged with a readable description and
 * the command data. On Load, the device lists are filled from the Agent's devices that match a
 * system device by ID, and the agent fills the group list itself. Both control groups stay
 * disabled until a device is picked, and the picked device is taken out of the session target
 * list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Quasario.Client;
using Quasario.Common.Driver;

namespace calvilio
{
    /// <summary>
    /// Summary description for CommandsControl.
    /// </summary>
    public class CommandsControl : UserControl, ICodeItemControl
    {
        /// <summary>
        /// Set once in the constructor; it supplies the intercom devices and fills the group list
        /// in UpdateDeviceList.
        /// </summary>
        private readonly Agent m_agent;

        #region Private Fields

        private Container components = null;
        private GroupBox groupBoxSessionControls;
        private ListView m_listIntercomDevices;
        private ColumnHeader columnHeader1;
        private ComboBox comboBoxSessionAction;
        private ComboBox comboBoxSelectedDevice;
        private Label label1;
        private Label label2;
        private GroupBox groupBoxDeviceControls;
        private NumericUpDown numericUpDownMicVolume;
        private RadioButton radioButtonMicVolume;
        private NumericUpDown numericUpDownSpeakerVolume;
        private RadioButton radioButtonSpeakerVolume;
        private ComboBox comboBox_answerModes;
        private RadioButton radioButton_answerMode;

        #endregion

        /// <summary>
        /// Raised by BuildCodeItem only when a command and a non-empty description were both
        /// produced.
        /// </summary>
        public event CodeItemChangedEventHandler CodeItemChanged;

        /// <summary>
        /// The item currently chosen in the device combo. It is the same object that sits in
        /// m_listIntercomDevices, so it can be removed from that list and added back by reference.
        /// </summary>
        private MyListViewItem m_lastSelectedDevice = null;
        /// <summary>
        /// Picks which of the three branches BuildCodeItem runs. The session-action handler already
        /// changes it to SESSION_DEVICE during Load, so this starting value does not survive Load.
        /// </summary>
        private LastSelectedActionType m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
        private RadioButton radioButtonPrivacyDisabled;
        private RadioButton radioButtonPrivacyEnabled;
        private ListView listViewIntercomGroups;
        private ColumnHeader columnHeader2;
        private RadioButton radioButtonRingOff;
        private RadioButton radioButtonRingOn;

        /// <summary>
        /// The agent is stored after InitializeComponent; the only code that reads it,
        /// UpdateDeviceList, runs from the Load handler.
        /// </summary>
        public CommandsControl(Agent agent)
        {
            InitializeComponent();
            this.m_agent = agent;
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxSessionControls = new System.Windows.Forms.GroupBox();
            this.listViewIntercomGroups = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxSessionAction = new System.Windows.Forms.ComboBox();
            this.m_listIntercomDevices = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.comboBoxSelectedDevice = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxDeviceControls = new System.Windows.Forms.GroupBox();
            this.radioButtonPrivacyDisabled = new System.Windows.Forms.RadioButton();
            this.radioButtonPrivacyEnabled = new System.Windows.Forms.RadioButton();
            this.numericUpDownMicVolume = new System.Windows.Forms.NumericUpDown();
            this.radioButtonMicVolume = new System.Windows.Forms.RadioButton();
            this.numericUpDownSpeakerVolume = new System.Windows.Forms.NumericUpDown();
            this.radioButtonSpeakerVolume = new System.Windows.Forms.RadioButton();
            this.comboBox_answerModes = new System.Windows.Forms.ComboBox();
            this.radioButton_answerMode = new System.Windows.Forms.RadioButton();
            this.radioButtonRingOff = new System.Windows.Forms.RadioButton();
            this.radioButtonRingOn = new System.Windows.Forms.RadioButton();
            this.groupBoxSessionControls.SuspendLayout();
            this.groupBoxDeviceControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMicVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSpeakerVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxSessionControls
            // 
            this.groupBoxSessionControls.Controls.Add(this.listViewIntercomGroups);
            this.groupBoxSessionControls.Controls.Add(this.label2);
            this.groupBoxSessionControls.Controls.Add(this.comboBoxSessionAction);
            this.groupBoxSessionControls.Controls.Add(this.m_listIntercomDevices);
            this.groupBoxSessionControls.Location = new System.Drawing.Point(0, 32);
            this.groupBoxSessionControls.Name = "groupBoxSessionControls";
            this.groupBoxSessionControls.Size = new System.Drawing.Size(339, 281);
            this.groupBoxSessionControls.TabIndex = 0;
            this.groupBoxSessionControls.TabStop = false;
            this.groupBoxSessionControls.Text = "Session Control";
            // 
            // listViewIntercomGroups
            // 
            this.listViewIntercomGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewIntercomGroups.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewIntercomGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listViewIntercomGroups.FullRowSelect = true;
            this.listViewIntercomGroups.HideSelection = false;
            this.listViewIntercomGroups.Location = new System.Drawing.Point(6, 57);
            this.listViewIntercomGroups.MultiSelect = false;
            this.listViewIntercomGroups.Name = "listViewIntercomGroups";
            this.listViewIntercomGroups.Size = new System.Drawing.Size(327, 72);
            this.listViewIntercomGroups.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewIntercomGroups.TabIndex = 6;
            this.listViewIntercomGroups.UseCompatibleStateImageBehavior = false;
            this.listViewIntercomGroups.View = System.Windows.Forms.View.Details;
            this.listViewIntercomGroups.SelectedIndexChanged += new System.EventHandler(this.listViewIntercomGroups_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Target Intercom Group";
            this.columnHeader2.Width = 266;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Session Action";
            // 
            // comboBoxSessionAction
            // 
            this.comboBoxSessionAction.FormattingEnabled = true;
            this.comboBoxSessionAction.Items.AddRange(new object[] {
            "Connect",
            "Broadcast",
            "Monitor",
            "End Call"});
            this.comboBoxSessionAction.Location = new System.Drawing.Point(103, 28);
            this.comboBoxSessionAction.Name = "comboBoxSessionAction";
            this.comboBoxSessionAction.Size = new System.Drawing.Size(222, 21);
            this.comboBoxSessionAction.TabIndex = 4;
            this.comboBoxSessionAction.MouseClick += new System.Windows.Forms.MouseEventHandler(this.comboBoxSessionAction_MouseClick);
            this.comboBoxSessionAction.SelectedIndexChanged += new System.EventHandler(this.comboBoxSessionAction_SelectedIndexChanged);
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
            this.m_listIntercomDevices.Location = new System.Drawing.Point(6, 135);
            this.m_listIntercomDevices.Name = "m_listIntercomDevices";
            this.m_listIntercomDevices.Size = new System.Drawing.Size(327, 140);
            this.m_listIntercomDevices.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listIntercomDevices.TabIndex = 3;
            this.m_listIntercomDevices.UseCompatibleStateImageBehavior = false;
            this.m_listIntercomDevices.View = System.Windows.Forms.View.Details;
            this.m_listIntercomDevices.SelectedIndexChanged += new System.EventHandler(this.m_listIntercomDevices_SelectedIndexChanged);
            this.m_listIntercomDevices.Click += new System.EventHandler(this.m_listIntercomDevices_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Target Intercom Devices";
            this.columnHeader1.Width = 266;
            // 
            // comboBoxSelectedDevice
            // 
            this.comboBoxSelectedDevice.FormattingEnabled = true;
            this.comboBoxSelectedDevice.Location = new System.Drawing.Point(98, 7);
            this.comboBoxSelectedDevice.Name = "comboBoxSelectedDevice";
            this.comboBoxSelectedDevice.Size = new System.Drawing.Size(233, 21);
            this.comboBoxSelectedDevice.Sorted = true;
            this.comboBoxSelectedDevice.TabIndex = 1;
            this.comboBoxSelectedDevice.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectedDevice_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Selected Device";
            // 
            // groupBoxDeviceControls
            // 
            this.groupBoxDeviceControls.Controls.Add(this.radioButtonRingOff);
            this.groupBoxDeviceControls.Controls.Add(this.radioButtonRingOn);
            this.groupBoxDeviceControls.Controls.Add(this.radioButtonPrivacyDisabled);
            this.groupBoxDeviceControls.Controls.Add(this.radioButtonPrivacyEnabled);
            this.groupBoxDeviceControls.Controls.Add(this.numericUpDownMicVolume);
            this.groupBoxDeviceControls.Controls.Add(this.radioButtonMicVolume);
            this.groupBoxDeviceControls.Controls.Add(this.numericUpDownSpeakerVolume);
            this.groupBoxDeviceControls.Controls.Add(this.radioButtonSpeakerVolume);
            this.groupBoxDeviceControls.Controls.Add(this.comboBox_answerModes);
            this.groupBoxDeviceControls.Controls.Add(this.radioButton_answerMode);
            this.groupBoxDeviceControls.Location = new System.Drawing.Point(2, 319);
            this.groupBoxDeviceControls.Name = "groupBoxDeviceControls";
            this.groupBoxDeviceControls.Size = new System.Drawing.Size(336, 192);
            this.groupBoxDeviceControls.TabIndex = 3;
            this.groupBoxDeviceControls.TabStop = false;
            this.groupBoxDeviceControls.Text = "Device Control";
            // 
            // radioButtonPrivacyDisabled
            // 
            this.radioButtonPrivacyDisabled.AutoSize = true;
            this.radioButtonPrivacyDisabled.Location = new System.Drawing.Point(9, 120);
            this.radioButtonPrivacyDisabled.Name = "radioButtonPrivacyDisabled";
            this.radioButtonPrivacyDisabled.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioButtonPrivacyDisabled.Size = new System.Drawing.Size(104, 17);
            this.radioButtonPrivacyDisabled.TabIndex = 16;
            this.radioButtonPrivacyDisabled.TabStop = true;
            this.radioButtonPrivacyDisabled.Text = "Privacy Disabled";
            this.radioButtonPrivacyDisabled.UseVisualStyleBackColor = true;
            this.radioButtonPrivacyDisabled.CheckedChanged += new System.EventHandler(this.radioButtonPrivacyDisabled_CheckedChanged);
            // 
            // radioButtonPrivacyEnabled
            // 
            this.radioButtonPrivacyEnabled.AutoSize = true;
            this.radioButtonPrivacyEnabled.Location = new System.Drawing.Point(9, 98);
            this.radioButtonPrivacyEnabled.Name = "radioButtonPrivacyEnabled";
            this.radioButtonPrivacyEnabled.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioButtonPrivacyEnabled.Size = new System.Drawing.Size(102, 17);
            this.radioButtonPrivacyEnabled.TabIndex = 15;
            this.radioButtonPrivacyEnabled.TabStop = true;
            this.radioButtonPrivacyEnabled.Text = "Privacy Enabled";
            this.radioButtonPrivacyEnabled.UseVisualStyleBackColor = true;
            this.radioButtonPrivacyEnabled.CheckedChanged += new System.EventHandler(this.radioButtonPrivacyEnabled_CheckedChanged);
            // 
            // numericUpDownMicVolume
            // 
            this.numericUpDownMicVolume.Location = new System.Drawing.Point(114, 23);
            this.numericUpDownMicVolume.Name = "numericUpDownMicVolume";
            this.numericUpDownMicVolume.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownMicVolume.TabIndex = 14;
            this.numericUpDownMicVolume.ValueChanged += new System.EventHandler(this.numericUpDownMicVolume_ValueChanged);
            // 
            // radioButtonMicVolume
            // 
            this.radioButtonMicVolume.AutoSize = true;
            this.radioButtonMicVolume.Location = new System.Drawing.Point(9, 25);
            this.radioButtonMicVolume.Name = "radioButtonMicVolume";
            this.radioButtonMicVolume.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioButtonMicVolume.Size = new System.Drawing.Size(80, 17);
            this.radioButtonMicVolume.TabIndex = 13;
            this.radioButtonMicVolume.TabStop = true;
            this.radioButtonMicVolume.Text = "Mic Volume";
            this.radioButtonMicVolume.UseVisualStyleBackColor = true;
            this.radioButtonMicVolume.CheckedChanged += new System.EventHandler(this.radioButtonMicVolume_CheckedChanged);
            // 
            // numericUpDownSpeakerVolume
            // 
            this.numericUpDownSpeakerVolume.Location = new System.Drawing.Point(114, 45);
            this.numericUpDownSpeakerVolume.Name = "numericUpDownSpeakerVolume";
            this.numericUpDownSpeakerVolume.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownSpeakerVolume.TabIndex = 12;
            this.numericUpDownSpeakerVolume.ValueChanged += new System.EventHandler(this.numericUpDownSpeakerVolume_ValueChanged);
            // 
            // radioButtonSpeakerVolume
            // 
            this.radioButtonSpeakerVolume.AutoSize = true;
            this.radioButtonSpeakerVolume.Location = new System.Drawing.Point(9, 47);
            this.radioButtonSpeakerVolume.Name = "radioButtonSpeakerVolume";
            this.radioButtonSpeakerVolume.Size = new System.Drawing.Size(103, 17);
            this.radioButtonSpeakerVolume.TabIndex = 11;
            this.radioButtonSpeakerVolume.TabStop = true;
            this.radioButtonSpeakerVolume.Text = "Speaker Volume";
            this.radioButtonSpeakerVolume.UseVisualStyleBackColor = true;
            this.radioButtonSpeakerVolume.CheckedChanged += new System.EventHandler(this.radioButtonSpeakerVolume_CheckedChanged);
            // 
            // comboBox_answerModes
            // 
            this.comboBox_answerModes.FormattingEnabled = true;
            this.comboBox_answerModes.Items.AddRange(new object[] {
            "Auto Answer",
            "Manual Answer",
            "Do Not Disturb"});
            this.comboBox_answerModes.Location = new System.Drawing.Point(114, 71);
            this.comboBox_answerModes.Name = "comboBox_answerModes";
            this.comboBox_answerModes.Size = new System.Drawing.Size(143, 21);
            this.comboBox_answerModes.TabIndex = 10;
            this.comboBox_answerModes.Tag = "ANSWERMODE";
            this.comboBox_answerModes.Text = "Auto Answer";
            this.comboBox_answerModes.SelectedIndexChanged += new System.EventHandler(this.comboBox_answerModes_SelectedIndexChanged);
            // 
            // radioButton_answerMode
            // 
            this.radioButton_answerMode.Location = new System.Drawing.Point(9, 69);
            this.radioButton_answerMode.Name = "radioButton_answerMode";
            this.radioButton_answerMode.Size = new System.Drawing.Size(103, 24);
            this.radioButton_answerMode.TabIndex = 9;
            this.radioButton_answerMode.Tag = "ANSWERMODE";
            this.radioButton_answerMode.Text = "Answer Mode";
            this.radioButton_answerMode.CheckedChanged += new System.EventHandler(this.radioButton_answerMode_CheckedChanged);
            // 
            // radioButtonRingOff
            // 
            this.radioButtonRingOff.AutoSize = true;
            this.radioButtonRingOff.Location = new System.Drawing.Point(9, 165);
            this.radioButtonRingOff.Name = "radioButtonRingOff";
            this.radioButtonRingOff.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioButtonRingOff.Size = new System.Drawing.Size(64, 17);
            this.radioButtonRingOff.TabIndex = 18;
            this.radioButtonRingOff.TabStop = true;
            this.radioButtonRingOff.Text = "Ring Off";
            this.radioButtonRingOff.UseVisualStyleBackColor = true;
            this.radioButtonRingOff.CheckedChanged += new System.EventHandler(this.radioButtonRingOff_CheckedChanged);
            // 
            // radioButtonRingOn
            // 
            this.radioButtonRingOn.AutoSize = true;
            this.radioButtonRingOn.Location = new System.Drawing.Point(9, 143);
            this.radioButtonRingOn.Name = "radioButtonRingOn";
            this.radioButtonRingOn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioButtonRingOn.Size = new System.Drawing.Size(64, 17);
            this.radioButtonRingOn.TabIndex = 17;
            this.radioButtonRingOn.TabStop = true;
            this.radioButtonRingOn.Text = "Ring On";
            this.radioButtonRingOn.UseVisualStyleBackColor = true;
            this.radioButtonRingOn.CheckedChanged += new System.EventHandler(this.radioButtonRingOn_CheckedChanged);
            // 
            // CommandsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBoxDeviceControls);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxSelectedDevice);
            this.Controls.Add(this.groupBoxSessionControls);
            this.Name = "CommandsControl";
            this.Size = new System.Drawing.Size(384, 523);
            this.Load += new System.EventHandler(this.CommandsControl_Load);
            this.groupBoxSessionControls.ResumeLayout(false);
            this.groupBoxSessionControls.PerformLayout();
            this.groupBoxDeviceControls.ResumeLayout(false);
            this.groupBoxDeviceControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMicVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSpeakerVolume)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// One value per command kind, matching the three branches in BuildCodeItem.
        /// </summary>
        enum LastSelectedActionType
        {
            SESSION_GROUP,
            SESSION_DEVICE,
            DEVICE_CONTROL
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A true value means an explicit Dispose call, so the owned components can be released
            // here; the finalizer path skips them.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns without raising anything when no device is chosen or when the branch lacks a
        /// required selection. Otherwise it builds a SESSION_PROGRAMMING, GROUP_PROGRAMMING or
        /// DEVICE_PROGRAMMING command, adds owner fields and the chosen device's ID to it, and
        /// hands it to listeners.
        /// </summary>
        private void BuildCodeItem()
        {
            // Every branch describes and addresses the chosen device, so nothing can be built
            // without one.
            if (this.comboBoxSelectedDevice.SelectedItem == null)
            {
                return;
            }

            DriverCommand command = null;
            MyListViewItem selectedItem = (MyListViewItem)this.comboBoxSelectedDevice.SelectedItem;
            IntercomDevice selectedDevice = selectedItem.Tag as IntercomDevice;
            string actionString = "";

            // The device list is disabled only for End Call, so an empty selection is allowed
            // there and rejected for every other action.
            if (m_lastSelectedActionType == LastSelectedActionType.SESSION_DEVICE)
            {
                // Abort if we don't have enough information to do a session programming
                if (this.m_listIntercomDevices.Enabled && this.m_listIntercomDevices.SelectedItems.Count == 0)
                {
                    return;
                }
                // The user has selected (or de-selected) a value in the manipulation session control

                command = new DriverCommand(0, "SESSION_PROGRAMMING", "");
                actionString = comboBoxSessionAction.Text + " " + selectedDevice.ToString();
                // The action is passed as the combo's display text, for example "Broadcast", not
                // as an index.
                command.AddStaticParameter("action", this.comboBoxSessionAction.Text);

                string targets = "";
                string targetStrings = "";

                // Builds two space-separated strings in step: names for the description and device
                // IDs for the parameter. For example, devices with IDs 4 and 7 give targets "4 7
                // ", with a trailing space.
                foreach (MyListViewItem tmpItem in this.m_listIntercomDevices.SelectedItems)
                {
                    // Get the tag for the list item
                    IntercomDevice item = tmpItem.Tag as IntercomDevice;
                    // Set the list of devices to target on this session
                    targetStrings += item.Text + " ";

                    // Use a separate string of device ids for the command parameter
                    targets += item.m_idDevice + " ";
                }

                // Stays empty for End Call, where the list is disabled and cleared, so that
                // command has no targets parameter.
                if (!string.IsNullOrEmpty(targets))
                {
                    command.AddStaticParameter("targets", targets);
                    // Finish our action string
                    actionString += " to " + targetStrings;
                }

            }
            else if (m_lastSelectedActionType == LastSelectedActionType.SESSION_GROUP)
            {
                // The group list is enabled only while Broadcast is chosen, so a group command
                // needs Broadcast and one selected group.
                if (!this.listViewIntercomGroups.Enabled || this.listViewIntercomGroups.SelectedItems.Count == 0)
                {
                    return;
                }
                // The user has selected (or de-selected) a value in the manipulation session control
                command = new DriverCommand(0, "GROUP_PROGRAMMING", "");
                actionString = comboBoxSessionAction.Text + " " + selectedDevice.ToString();
                command.AddStaticParameter("action", this.comboBoxSessionAction.Text);
                // MultiSelect is false on this list, so index 0 is the only possible selection.
                ListViewItem item = this.listViewIntercomGroups.SelectedItems[0];
                // Get the tag for the list item
                IntercomGroup group = item.Tag as IntercomGroup;

                command.AddStaticParameter("target", group.groupId);
                actionString += " to group " + group.Text;

            }
            else if (m_lastSelectedActionType == LastSelectedActionType.DEVICE_CONTROL)
            {
                // All the radio buttons share groupBoxDeviceControls, so at most one is checked.
                // If none is checked, actionString stays empty and the final check drops the
                // command.
                command = new DriverCommand(0,
                "DEVICE_PROGRAMMING", "");

                if (this.radioButtonMicVolume.Checked)
                {
                    actionString = "Set device '" + selectedDevice.ToString() + "' mic volume to " + this.numericUpDownMicVolume.Value.ToString();
                    command.AddStaticParameter("action", "SetMicVolume");
                    // The value is sent as the decimal's text, for example "25"; no Minimum or
                    // Maximum is set, so the NumericUpDown defaults of 0 to 100 apply.
                    command.AddStaticParameter("value", this.numericUpDownMicVolume.Value.ToString());
                }
                else if (this.radioButtonSpeakerVolume.Checked)
                {
                    actionString = "Set device '" + selectedDevice.ToString() + "' speaker volume to " + this.numericUpDownSpeakerVolume.Value.ToString();
                    command.AddStaticParameter("action", "SetSpeakerVolume");
                    command.AddStaticParameter("value", this.numericUpDownSpeakerVolume.Value.ToString());
                }
                else if (this.radioButton_answerMode.Checked)
                {
                    actionString = "Set device '" + selectedDevice.ToString() + "' answer mode to " + this.comboBox_answerModes.Text;
                    command.AddStaticParameter("action", "SetAnswerMode");
                    // Sent as the index, not the text: 0 Auto Answer, 1 Manual Answer, 2 Do Not
                    // Disturb, or -1 while no list item is selected.
                    command.AddStaticParameter("value", this.comboBox_answerModes.SelectedIndex);
                }
                else if (this.radioButtonPrivacyEnabled.Checked)
                {
                    actionString = "Set device '" + selectedDevice.ToString() + "' privacy mode to enabled";
                    command.AddStaticParameter("action", "SetPrivacyEnabled");
                }
                else if (this.radioButtonPrivacyDisabled.Checked)
                {
                    actionString = "Set device '" + selectedDevice.ToString() + "' privacy mode to disabled";
                    command.AddStaticParameter("action", "SetPrivacyDisabled");
                }
                else if (this.radioButtonRingOn.Checked)
                {
                    actionString = "Set device '" + selectedDevice.ToString() + "' ring tone enabled";
                    command.AddStaticParameter("action", "SetRingOn");
                }
                else if (this.radioButtonRingOff.Checked)
                {
                    actionString = "Set device '" + selectedDevice.ToString() + "' ring tone disabled";
                    command.AddStaticParameter("action", "SetRingOff");
                }
            }

            // The empty-description test catches the device branch when no radio button is
            // checked.
            if (command != null && !string.IsNullOrEmpty(actionString))
            {
                // These fields and the id_device parameter are added after the branches, so every
                // command kind carries them.
                command.OwnerId = 122;
                command.OwnerType = "agent";
                // Set target device:
                command.AddStaticParameter("id_device", selectedDevice.m_idDevice);

                // No listener may be attached yet, so the event is raised only when a handler
                // exists.
                if (CodeItemChanged != null)
                {
                    CodeItemChanged.Invoke(CodeItemType.StaticCode, actionString, command.Data);
                }
            }
        }

        /// <summary>
        /// Clears all three lists, then looks up each agent device in the system item manager by ID
        /// and skips devices with no match. The same MyListViewItem goes into both the target list
        /// and the combo.
        /// </summary>
        private void UpdateDeviceList()
        {
            // Go through the known intercom devices and populate the device lists

            this.m_listIntercomDevices.Items.Clear();
            this.comboBoxSelectedDevice.Items.Clear();
            this.listViewIntercomGroups.Items.Clear();

            // Get all devices added as intercom devices from the agent instance
            ArrayList intercomDevices = m_agent.GetAllDevices();
            // Quasario devices associated with intercom devices

            foreach (IntercomDevice eachDevice in intercomDevices)
            {
                // Look up the system device for the intercom device
                Device tmpDevice = C4System.Instance.ItemManager.DeviceFromID(eachDevice.m_idDevice);

                if (tmpDevice != null)
                {
                    // The list view shows room and name joined by "->", while the combo shows the
                    // item's ToString override, which is the intercom device's text.
                    MyListViewItem item = new MyListViewItem(tmpDevice.Room + "->" + tmpDevice.Name);
                    // Create a tag in the ui that wraps the Intercom device away from the driver instance
                    item.Tag = eachDevice;

                    // Build our device list from the known intercom devices
                    this.m_listIntercomDevices.Items.Add(item);

                    this.comboBoxSelectedDevice.Items.Add(item);
                }
            }
            // Groups are added straight into the list view by the agent, without passing through
            // this control.
            m_agent.BuildGroupList(this.listViewIntercomGroups);
        }

        /// <summary>
        /// The lists must be filled before the default action is chosen. Setting SelectedItem runs
        /// comboBoxSessionAction_SelectedIndexChanged, which turns multi-select and groups off and
        /// tries a build; that build, and the one below, return early because no device is chosen
        /// yet.
        /// </summary>
        public void CommandsControl_Load(object sender, System.EventArgs e)
        {
            // Rebuild our device command list of known devices
            UpdateDeviceList();

            // Set default behavior for selected item to 'CONNECT'
            this.comboBoxSessionAction.SelectedItem = this.comboBoxSessionAction.Items[0];
            // We need at least one selection done by the user
            this.groupBoxDeviceControls.Enabled = false;
            this.groupBoxSessionControls.Enabled = false;

            // Build the code item based on controls
            // Call after load or when a combobox changes.
            BuildCodeItem();
        }

        /// <summary>
        /// Picking a device enables both groups, swaps it out of the target list and switches back
        /// to a device-control command.
        /// </summary>
        private void comboBoxSelectedDevice_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // We have selected a device to control, enable the rest of the controls
            groupBoxDeviceControls.Enabled = true;
            groupBoxSessionControls.Enabled = true;

            // Returns the previously picked device to the target list, so only the current one is
            // left out; the list is sorted, so it goes back into sorted order.
            if (m_lastSelectedDevice != null)
            {
                this.m_listIntercomDevices.Items.Add(m_lastSelectedDevice);
            }

            // Can be null when the combo selection is cleared, in which case no item is removed.
            this.m_lastSelectedDevice = (MyListViewItem)this.comboBoxSelectedDevice.SelectedItem;

            // Don't allow our device choose to be used as a session device
            if (m_lastSelectedDevice != null)
            {
                this.m_listIntercomDevices.Items.Remove(m_lastSelectedDevice);
            }

            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.BuildCodeItem();
        }

        /// <summary>
        /// Any change to the target selection, including de-selection, makes the next command a
        /// session command.
        /// </summary>
        private void m_listIntercomDevices_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.SESSION_DEVICE;
            this.BuildCodeItem();
        }

        /// <summary>
        /// Index 1 is Broadcast, the only action that allows several target devices and a group;
        /// index 3 is End Call, which disables and clears the device list. For example, moving from
        /// Broadcast with three targets to Connect clears the selection.
        /// </summary>
        private void comboBoxSessionAction_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Based on our selection at the drop down list, allow for some changes in
            // the device selection if we are in broadcast mode
            if (this.comboBoxSessionAction.SelectedIndex == 1)
            {
                this.m_listIntercomDevices.MultiSelect = true;
                this.listViewIntercomGroups.Enabled = true;
            }
            else
            {
                this.m_listIntercomDevices.MultiSelect = false;
                // If the list has gone from multiple to single select, clear the selection
                if (this.m_listIntercomDevices.SelectedItems.Count > 1)
                {
                    this.m_listIntercomDevices.SelectedItems.Clear();
                }
                this.listViewIntercomGroups.Enabled = false;
            }

            // Ending a call needs no target device
            if (this.comboBoxSessionAction.SelectedIndex == 3)
            {
                this.m_listIntercomDevices.Enabled = false;
                this.m_listIntercomDevices.SelectedItems.Clear();
            }
            else
            {
                this.m_listIntercomDevices.Enabled = true;
            }

            this.m_lastSelectedActionType = LastSelectedActionType.SESSION_DEVICE;
            this.BuildCodeItem();
        }

        /// <summary>
        /// Rebuilds even when the click leaves the selection unchanged, so clicking the list
        /// switches back to a session command.
        /// </summary>
        private void m_listIntercomDevices_Click(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.SESSION_DEVICE;
            this.BuildCodeItem();
        }

        /// <summary>
        /// Clicking the combo alone switches back to a session command, even without picking a
        /// different action.
        /// </summary>
        private void comboBoxSessionAction_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.SESSION_DEVICE;
            this.BuildCodeItem();
        }

        /// <summary>
        /// A group selection switches to a group command; BuildCodeItem still ignores it unless
        /// Broadcast is active.
        /// </summary>
        private void listViewIntercomGroups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.SESSION_GROUP;
            this.BuildCodeItem();
        }

        /// <summary>
        /// CheckedChanged fires both for the button being cleared and for the one being checked, so
        /// switching options builds twice; the second build reflects the newly checked button.
        /// </summary>
        private void radioButtonMicVolume_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.BuildCodeItem();
        }

        /// <summary>
        /// Checking the matching radio makes the new value the one used. If the radio was not
        /// already checked, its CheckedChanged handler also builds, so one edit can raise
        /// CodeItemChanged twice.
        /// </summary>
        private void numericUpDownMicVolume_ValueChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.radioButtonMicVolume.Checked = true;
            this.BuildCodeItem();
        }

        private void numericUpDownSpeakerVolume_ValueChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.radioButtonSpeakerVolume.Checked = true;
            this.BuildCodeItem();
        }

        /// <summary>
        /// Choosing an answer mode checks its radio button for the same reason as the volume
        /// handlers.
        /// </summary>
        private void comboBox_answerModes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.radioButton_answerMode.Checked = true;
            this.BuildCodeItem();
        }

        private void radioButtonSpeakerVolume_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.BuildCodeItem();
        }

        private void radioButton_answerMode_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.BuildCodeItem();
        }

        private void radioButtonPrivacyEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.BuildCodeItem();
        }

        private void radioButtonPrivacyDisabled_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.BuildCodeItem();
        }

        private void radioButtonRingOn_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.BuildCodeItem();
        }

        private void radioButtonRingOff_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_lastSelectedActionType = LastSelectedActionType.DEVICE_CONTROL;
            this.BuildCodeItem();
        }

        /// <summary>
        /// Local class to adorn the text field within the combobox with a name when it is
        /// added to the select list (not just by ToString()) and to tag the item with our device
        /// representation.
        /// </summary>
        private class MyListViewItem : ListViewItem
        {
            #region Constructors

            /// <summary>
            /// Only passes the display text to the base item; the device is attached afterwards
            /// through Tag.
            /// </summary>
            public MyListViewItem(string displayText)
                : base(displayText)
            {
            } // ctor(string)

            #endregion

            /// <summary>
            /// ComboBox shows items through ToString, so the combo lists the intercom device's own
            /// text; items without a device Tag fall back to the base ListViewItem format.
            /// </summary>
            public override string ToString()
            {
                IntercomDevice device = this.Tag as IntercomDevice;
                if (device != null)
                {
                    return device.Text;
                }
                else
                {
                    return base.ToString();
                }
            }
        }
    }
}
