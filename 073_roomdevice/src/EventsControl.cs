/*
 * A WinForms user control that lets the user pick one room event trigger and reports it to
 * listeners as an integer ID plus a readable sentence through EventItemChanged. Each radio button
 * handler funnels into Send: directly with fixed IDs 1 to 3, through the currentButtonSelection
 * setter for remote commands, or through UpdateCustomCodeEventText for custom IR codes. Repeating
 * commands such as volume, channel, navigation and skip enable a Pulse/Start/Stop panel. Toggling
 * that panel's Enabled state re-sends the event for whichever mode is checked. On load, Power Off
 * is checked and sent, so listeners start with a known event.
 */
using System;
using Quasario.Designer.Interfaces;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace roomdevice
{
    public class EventsControl : System.Windows.Forms.UserControl, IEventControl
    {
        System.Windows.Forms.RadioButton m_roomOff;
        System.Windows.Forms.RadioButton m_audioChanged;
        System.Windows.Forms.RadioButton m_videoSelectChanged;
        /// <summary>
        /// Pulse, Start and Stop sit inside this panel, so they form their own radio group,
        /// separate from the five trigger buttons placed directly on the control.
        /// </summary>
        System.Windows.Forms.Panel panelPulseStartStop;
        private System.Windows.Forms.RadioButton radioButtonPulse;
        private System.Windows.Forms.RadioButton radioButtonStop;
        private System.Windows.Forms.RadioButton radioButtonStart;
        private System.Windows.Forms.RadioButton radioButtonCommands;
        private System.Windows.Forms.ComboBox comboBoxCommands;
        private System.Windows.Forms.RadioButton radioButton_CustomCode;
        private System.Windows.Forms.NumericUpDown numericUpDown_CustomCode;

        private System.ComponentModel.Container components = null;
        public event EventItemChangedEventHandler EventItemChanged;
        /// <summary>
        /// Set only through the currentButtonSelection property, whose setter also sends the
        /// matching event.
        /// </summary>
        private CommandButtonId m_currentButtonSelection;


        public EventsControl()
        {
            InitializeComponent();
            // The list is Sorted, so Items[0] is the first entry in sorted order, and setting Text
            // in a DropDownList selects it. Any send this triggers reaches no listener, because
            // none can subscribe before the constructor returns.
            comboBoxCommands.Text = comboBoxCommands.Items[0].ToString();
        }
        protected override void Dispose( bool disposing )

        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.m_roomOff = new System.Windows.Forms.RadioButton();
            this.m_audioChanged = new System.Windows.Forms.RadioButton();
            this.m_videoSelectChanged = new System.Windows.Forms.RadioButton();
            this.panelPulseStartStop = new System.Windows.Forms.Panel();
            this.radioButtonPulse = new System.Windows.Forms.RadioButton();
            this.radioButtonStop = new System.Windows.Forms.RadioButton();
            this.radioButtonStart = new System.Windows.Forms.RadioButton();
            this.radioButtonCommands = new System.Windows.Forms.RadioButton();
            this.comboBoxCommands = new System.Windows.Forms.ComboBox();
            this.numericUpDown_CustomCode = new System.Windows.Forms.NumericUpDown();
            this.radioButton_CustomCode = new System.Windows.Forms.RadioButton();
            this.panelPulseStartStop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CustomCode)).BeginInit();
            this.SuspendLayout();
            // 
            // m_roomOff
            // 
            this.m_roomOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_roomOff.Location = new System.Drawing.Point(16, 16);
            this.m_roomOff.Name = "m_roomOff";
            this.m_roomOff.Size = new System.Drawing.Size(88, 24);
            this.m_roomOff.TabIndex = 0;
            this.m_roomOff.Text = "Power Off";
            this.m_roomOff.CheckedChanged += new System.EventHandler(this.m_roomOff_CheckedChanged);
            // 
            // m_audioChanged
            // 
            this.m_audioChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_audioChanged.Location = new System.Drawing.Point(16, 40);
            this.m_audioChanged.Name = "m_audioChanged";
            this.m_audioChanged.Size = new System.Drawing.Size(144, 24);
            this.m_audioChanged.TabIndex = 1;
            this.m_audioChanged.Text = "Audio Selection Changed";
            this.m_audioChanged.CheckedChanged += new System.EventHandler(this.m_audioChanged_CheckedChanged);
            // 
            // m_videoSelectChanged
            // 
            this.m_videoSelectChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_videoSelectChanged.Location = new System.Drawing.Point(16, 64);
            this.m_videoSelectChanged.Name = "m_videoSelectChanged";
            this.m_videoSelectChanged.Size = new System.Drawing.Size(144, 24);
            this.m_videoSelectChanged.TabIndex = 2;
            this.m_videoSelectChanged.Text = "Video Selection Changed";
            this.m_videoSelectChanged.CheckedChanged += new System.EventHandler(this.m_videoSelectChanged_CheckedChanged);
            // 
            // panelPulseStartStop
            // 
            this.panelPulseStartStop.Controls.Add(this.radioButtonPulse);
            this.panelPulseStartStop.Controls.Add(this.radioButtonStop);
            this.panelPulseStartStop.Controls.Add(this.radioButtonStart);
            this.panelPulseStartStop.Enabled = false;
            this.panelPulseStartStop.Location = new System.Drawing.Point(48, 136);
            this.panelPulseStartStop.Name = "panelPulseStartStop";
            this.panelPulseStartStop.Size = new System.Drawing.Size(176, 40);
            this.panelPulseStartStop.TabIndex = 34;
            this.panelPulseStartStop.EnabledChanged += new System.EventHandler(this.panelPulseStartStop_EnabledChanged);
            // 
            // radioButtonPulse
            // 
            this.radioButtonPulse.Checked = true;
            this.radioButtonPulse.Location = new System.Drawing.Point(4, 8);
            this.radioButtonPulse.Name = "radioButtonPulse";
            this.radioButtonPulse.Size = new System.Drawing.Size(56, 24);
            this.radioButtonPulse.TabIndex = 0;
            this.radioButtonPulse.TabStop = true;
            this.radioButtonPulse.Text = "Pulse";
            this.radioButtonPulse.CheckedChanged += new System.EventHandler(this.radioButtonPulse_CheckedChanged);
            // 
            // radioButtonStop
            // 
            this.radioButtonStop.Location = new System.Drawing.Point(124, 8);
            this.radioButtonStop.Name = "radioButtonStop";
            this.radioButtonStop.Size = new System.Drawing.Size(48, 24);
            this.radioButtonStop.TabIndex = 2;
            this.radioButtonStop.Text = "Stop";
            this.radioButtonStop.CheckedChanged += new System.EventHandler(this.radioButtonStop_CheckedChanged);
            // 
            // radioButtonStart
            // 
            this.radioButtonStart.Location = new System.Drawing.Point(68, 8);
            this.radioButtonStart.Name = "radioButtonStart";
            this.radioButtonStart.Size = new System.Drawing.Size(48, 24);
            this.radioButtonStart.TabIndex = 1;
            this.radioButtonStart.Text = "Start";
            this.radioButtonStart.CheckedChanged += new System.EventHandler(this.radioButtonStart_CheckedChanged);
            // 
            // radioButtonCommands
            // 
            this.radioButtonCommands.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonCommands.Location = new System.Drawing.Point(16, 88);
            this.radioButtonCommands.Name = "radioButtonCommands";
            this.radioButtonCommands.Size = new System.Drawing.Size(144, 24);
            this.radioButtonCommands.TabIndex = 3;
            this.radioButtonCommands.Text = "Commands";
            this.radioButtonCommands.CheckedChanged += new System.EventHandler(this.radioButtonCommands_CheckedChanged);
            // 
            // comboBoxCommands
            // 
            this.comboBoxCommands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCommands.Enabled = false;
            this.comboBoxCommands.Items.AddRange(new object[] {
                                                                  "-",
                                                                  "#",
                                                                  "*",
                                                                  "0",
                                                                  "1",
                                                                  "2",
                                                                  "3",
                                                                  "4",
                                                                  "5",
                                                                  "6",
                                                                  "7",
                                                                  "8",
                                                                  "9",
                                                                  "Back",
                                                                  "Blue Button",
                                                                  "Cancel",
                                                                  "Channel down",
                                                                  "Channel up",
                                                                  "Closed Captioned",
                                                                  "QUASARIO",
                                                                  "DVR",
                                                                  "Eject",
                                                                  "Exit",
                                                                  "Forward",
                                                                  "Function",
                                                                  "Green Button",
                                                                  "Guide",
                                                                  "Info",
                                                                  "Listen Button",
                                                                  "Menu",
                                                                  "Mute off",
                                                                  "Mute on",
                                                                  "Mute toggle",
                                                                  "Navigate down",
                                                                  "Navigate left",
                                                                  "Navigate right",
                                                                  "Navigate up",
                                                                  "Open Close",
                                                                  "Order",
                                                                  "Page down",
                                                                  "Page up",
                                                                  "Pause",
                                                                  "PIP",
                                                                  "Play",
                                                                  "Power",
                                                                  "Recall",
                                                                  "Record",
                                                                  "Red Button",
                                                                  "Rewind",
                                                                  "Select",
                                                                  "Skip back",
                                                                  "Skip forward",
                                                                  "Stop",
                                                                  "TV Off",
                                                                  "Volume down",
                                                                  "Volume up",
                                                                  "Watch Button",
                                                                  "Yellow Button"});
            this.comboBoxCommands.Location = new System.Drawing.Point(32, 112);
            this.comboBoxCommands.Name = "comboBoxCommands";
            this.comboBoxCommands.Size = new System.Drawing.Size(192, 21);
            this.comboBoxCommands.Sorted = true;
            this.comboBoxCommands.TabIndex = 5;
            this.comboBoxCommands.SelectedIndexChanged += new System.EventHandler(this.comboBoxCommands_SelectedIndexChanged);
            // 
            // numericUpDown_CustomCode
            // 
            this.numericUpDown_CustomCode.Enabled = false;
            this.numericUpDown_CustomCode.Location = new System.Drawing.Point(32, 224);
            this.numericUpDown_CustomCode.Maximum = new System.Decimal(new int[] {
                                                                                     4000,
                                                                                     0,
                                                                                     0,
                                                                                     0});
            this.numericUpDown_CustomCode.Minimum = new System.Decimal(new int[] {
                                                                                     200,
                                                                                     0,
                                                                                     0,
                                                                                     0});
            this.numericUpDown_CustomCode.Name = "numericUpDown_CustomCode";
            this.numericUpDown_CustomCode.Size = new System.Drawing.Size(72, 20);
            this.numericUpDown_CustomCode.TabIndex = 6;
            this.numericUpDown_CustomCode.Value = new System.Decimal(new int[] {
                                                                                   500,
                                                                                   0,
                                                                                   0,
                                                                                   0});
            this.numericUpDown_CustomCode.ValueChanged += new System.EventHandler(this.numericUpDown_CustomCode_ValueChanged);
            // 
            // radioButton_CustomCode
            // 
            this.radioButton_CustomCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButton_CustomCode.Location = new System.Drawing.Point(16, 192);
            this.radioButton_CustomCode.Name = "radioButton_CustomCode";
            this.radioButton_CustomCode.Size = new System.Drawing.Size(144, 24);
            this.radioButton_CustomCode.TabIndex = 4;
            this.radioButton_CustomCode.Text = "Custom IR Code";
            this.radioButton_CustomCode.CheckedChanged += new System.EventHandler(this.radioButtonCustom_CheckedChanged);
            // 
            // EventsControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.radioButton_CustomCode);
            this.Controls.Add(this.numericUpDown_CustomCode);
            this.Controls.Add(this.panelPulseStartStop);
            this.Controls.Add(this.radioButtonCommands);
            this.Controls.Add(this.comboBoxCommands);
            this.Controls.Add(this.m_videoSelectChanged);
            this.Controls.Add(this.m_audioChanged);
            this.Controls.Add(this.m_roomOff);
            this.Name = "EventsControl";
            this.Size = new System.Drawing.Size(240, 328);
            this.Load += new System.EventHandler(this.OnLoad);
            this.panelPulseStartStop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CustomCode)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Inform listeners of the selected event.
        /// </summary>
        /// <param name="eventID">The ID of the selected event.</param>
        /// <param name="description">The description of the selected event.</param>
        private void Send(int eventID, string description)
        {
            // With no subscriber the event field is null, so nothing is sent.
            if (EventItemChanged != null)
                EventItemChanged(eventID, description);
        }


        private void m_roomOff_CheckedChanged(object sender, System.EventArgs e)
        {
            Send(1, "When the room turns off");
        }

        private void m_audioChanged_CheckedChanged(object sender, System.EventArgs e)
        {
            Send(2, "When the audio selection changes");
        }

        private void m_videoSelectChanged_CheckedChanged(object sender, System.EventArgs e)
        {
            Send(3, "When the video selection changes");
        }

        private void OnLoad(object sender, System.EventArgs e)
        {
            // Initialize our controls to the room off event.
            this.m_roomOff.Checked = true;
            // The direct call sends event 1 even when Checked was already true and no
            // CheckedChanged fired. If the assignment did fire CheckedChanged, event 1 goes out
            // twice.
            m_roomOff_CheckedChanged(null, null);
        }
        

        /// <summary>
        /// The setter stores the mode, asks TranslatedUserToRoomCommand for the event ID of the
        /// mode plus the combo text, and sends a matching sentence. For example, Start with "Volume
        /// up" sends "When command 'Start Volume up' is received".
        /// </summary>
        private CommandButtonId currentButtonSelection {

            get{
                return m_currentButtonSelection;
            }
            set{
                    m_currentButtonSelection = value;
                TranslatedUserToRoomCommand translated = new TranslatedUserToRoomCommand(m_currentButtonSelection, comboBoxCommands.Text);
                int eventID = translated.eventId;
                switch (m_currentButtonSelection) {
                    case CommandButtonId.Commands:    // Command
                        string strEvent1 = string.Format("When command '" + comboBoxCommands.Text + "' is received");
                        Send(translated.eventId, strEvent1);
                        break;
                    case CommandButtonId.Pulse:    // Pulse
                        string strEvent2 = string.Format("When command 'Pulse " + comboBoxCommands.Text + "' received");
                        Send(translated.eventId, strEvent2);
                        break;
                    case CommandButtonId.Start:    // Start
                        string strEvent3 = string.Format("When command 'Start " + comboBoxCommands.Text + "' is received");
                        Send(translated.eventId, strEvent3);
                        break;
                    case CommandButtonId.Stop:    // Stop
                        string strEvent4 = string.Format("When command 'Stop " + comboBoxCommands.Text + "' is received");
                        Send(translated.eventId, strEvent4);
                        break;
                }
            }
        }
        private void radioButtonCommands_CheckedChanged(object sender, System.EventArgs e)
        {
            // Enabling the combo and running its selection handler sends the current command at
            // once. Unchecking disables the panel, and that in turn resets it to Pulse.
            if (radioButtonCommands.Checked)
            {
                comboBoxCommands.Enabled = true;
                comboBoxCommands_SelectedIndexChanged(sender, e);
            }
            else
            {
                comboBoxCommands.Enabled = false;
                panelPulseStartStop.Enabled = false;
            }
        }
        private void comboBoxCommands_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only these fourteen commands offer the Pulse/Start/Stop modes; every other command
            // is sent plainly as a Commands event.
            if (comboBoxCommands.Text == "Volume up"
                || comboBoxCommands.Text == "Volume down"
                || comboBoxCommands.Text == "Forward"
                || comboBoxCommands.Text == "Rewind"
                || comboBoxCommands.Text == "Page up"
                || comboBoxCommands.Text == "Page down"
                || comboBoxCommands.Text == "Channel up"
                || comboBoxCommands.Text == "Channel down"
                || comboBoxCommands.Text == "Navigate up"
                || comboBoxCommands.Text == "Navigate down"
                || comboBoxCommands.Text == "Navigate right"
                || comboBoxCommands.Text == "Navigate left"
                || comboBoxCommands.Text == "Skip back"
                || comboBoxCommands.Text == "Skip forward")
            {
                // Enabled is already true, so setting it again would raise no EnabledChanged. The
                // handler is called directly so the new command text is re-sent with the checked
                // mode.
                if (panelPulseStartStop.Enabled) {
                    panelPulseStartStop_EnabledChanged(sender, e);
                }
                else {
                    // This raises EnabledChanged, and that handler sends the event for the checked
                    // mode.
                    panelPulseStartStop.Enabled = true;
                }
            }
            else
            {
                // Disabling the panel first re-checks Pulse through EnabledChanged. Then the plain
                // command event is sent last, so it is the final one listeners receive.
                panelPulseStartStop.Enabled = false;
                currentButtonSelection = CommandButtonId.Commands;
            }
        }
        private void radioButtonPulse_CheckedChanged(object sender, System.EventArgs e)
        {

            // CheckedChanged fires on both the button losing and the button gaining the check, and
            // only the gaining one passes. Enabled is false while the parent panel is disabled, so
            // the forced Pulse reset does not send a Pulse event.
            if (radioButtonPulse.Enabled && radioButtonPulse.Checked) {
                currentButtonSelection = CommandButtonId.Pulse;
            }
        }

        private void radioButtonStart_CheckedChanged(object sender, System.EventArgs e)
        {

            if (radioButtonStart.Enabled && radioButtonStart.Checked)  {
                currentButtonSelection = CommandButtonId.Start;
            }
        }

        private void radioButtonStop_CheckedChanged(object sender, System.EventArgs e)
        {

            if (radioButtonStop.Enabled && radioButtonStop.Checked) {
                currentButtonSelection = CommandButtonId.Stop;
            }
        }

        /// <summary>
        /// Sends the event for whichever mode is checked when the panel turns on.
        /// </summary>
        private void panelPulseStartStop_EnabledChanged(object sender, System.EventArgs e)
        {
            if (panelPulseStartStop.Enabled)
            {

                if (radioButtonPulse.Checked) {
                    currentButtonSelection = CommandButtonId.Pulse;
                    return;
                }

                if (radioButtonStart.Checked) {
                    currentButtonSelection = CommandButtonId.Start;
                    return;
                }

                if (radioButtonStop.Checked) {
                    currentButtonSelection = CommandButtonId.Stop;
                    return;
                }
            }
            else
            {
                // Resets to Pulse on disable so the next enabling starts in Pulse mode. The
                // Enabled guard in radioButtonPulse_CheckedChanged keeps this reset from sending.
                radioButtonPulse.Checked = true;
            }

        }

        private void UpdateCustomCodeEventText(decimal dValue)
        {
            // Value has no decimal places and lies between 200 and 4000, so IDs run from 2400 to
            // 6200. For example, the default 500 gives 2700.
            int iEventID = Convert.ToInt32(dValue) + 2200; 
            string strEvent = string.Format("When custom ir code '" + dValue.ToString() + "' is received");

            Send(iEventID, strEvent);
        }
        private void radioButtonCustom_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking the button enables the number box and sends the current value immediately.
            // Unchecking only disables the box and sends nothing.
            if (radioButton_CustomCode.Checked)
            {
                numericUpDown_CustomCode.Enabled = true;
                UpdateCustomCodeEventText(numericUpDown_CustomCode.Value);
            }
            else
            {
                numericUpDown_CustomCode.Enabled = false;
            }
        }

        private void numericUpDown_CustomCode_ValueChanged(object sender, System.EventArgs e)
        {
            // Fires on every value change, including the arrow steps, so each step sends a new
            // event ID.
            UpdateCustomCodeEventText(numericUpDown_CustomCode.Value);
        }
    }
}
