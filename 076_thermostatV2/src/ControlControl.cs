/*
 * Shows a thermostat's capabilities, setpoints, modes and states from a Driver and writes the
 * user's edits back to it. The driver's UpdateDisplay event is moved onto the UI thread. Once the
 * control has a handle, each report reruns ControlControl_Load, which shows or hides controls by
 * capability, refills the mode lists and then refreshes every value. m_DoingInitialLoad is true
 * only during that pass, and the setpoint and mode-list handlers check it so the refresh is not
 * sent back to the driver. Setpoint edits are debounced: each key press or mouse release restarts
 * a per-setpoint timer, and its tick writes the spinner's value once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using thermostatV2;

namespace thermostatV2
{
    public class ControlControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Debounce delay in milliseconds. HandleSetpointChange puts it on the timer before each
        /// start, so the designer's 3000 never takes effect.
        /// </summary>
        private const int s_SetpointTimerInterval = 750;
        #region System Windows Auto-Generated Code

        private System.Windows.Forms.Label Heat_label;
        private System.Windows.Forms.Label Cool_label;
        private System.Windows.Forms.Label labelTemp;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NumericUpDown numericUpDownHeat;
        private System.Windows.Forms.NumericUpDown numericUpDownCool;
        private System.Windows.Forms.Timer timerHeatSet;
        private System.Windows.Forms.Timer timerCoolSet;
        private Driver m_driver;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox SystemModeCombobox;
        private System.Windows.Forms.ComboBox FanModeCombobox;
        private System.Windows.Forms.Label label_SystemMode;
        private System.Windows.Forms.Label label_FanMode;
        private System.Windows.Forms.Label label_HoldMode;
        private System.Windows.Forms.ComboBox HoldMode_comboBox;
        private System.Windows.Forms.Label FanState_label;
        private System.Windows.Forms.TextBox FanState_textBox;
        private System.Windows.Forms.TextBox HVACState_textBox;
        private System.Windows.Forms.Label HVACState_label;
        private System.Windows.Forms.CheckBox cb_ButtonsLocked;
        private System.Windows.Forms.CheckBox cb_InVacationMode;
        /// <summary>
        /// True only while ControlControl_Load runs. The setpoint and mode-list handlers skip
        /// driver writes while it is set. UpdateControlControlDisplay uses it to tell the refresh
        /// that Load asks for apart from a new device report.
        /// </summary>
        private bool m_DoingInitialLoad;
        private System.Windows.Forms.TextBox tb_InDRLCEvent;

        #endregion

        public ControlControl(Driver driver)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_driver = driver;

            m_DoingInitialLoad = false;

            // Subscribed once, here; Dispose detaches it.
            m_driver.UpdateDisplay += new UpdateDisplayHandler(UpdateControlControlDisplay);

            // Both timers start stopped, so no setpoint is written to the driver until the user
            // edits one.
            timerHeatSet.Enabled = false;
            timerHeatSet.Stop();

            timerCoolSet.Enabled = false;
            timerCoolSet.Stop();

            m_driver.QueryThermostatInfo(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A new delegate with the same target and method removes the one added in the
            // constructor. Without this removal, the driver would keep a reference into a disposed
            // control and go on calling it.
            m_driver.UpdateDisplay -= new UpdateDisplayHandler(UpdateControlControlDisplay);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region init, update, and show

        private void ControlControl_Load(object sender, EventArgs e)
        {
            // Set before any control is touched, so changes made while populating are not treated
            // as user edits.
            m_DoingInitialLoad = true;

            Heat_label.Visible = m_driver.CanHeat;
            numericUpDownHeat.Visible = m_driver.CanHeat;

            Cool_label.Visible = m_driver.CanCool;
            numericUpDownCool.Visible = m_driver.CanCool;

            HVACState_label.Visible = m_driver.HasHVACStates;
            HVACState_textBox.Visible = m_driver.HasHVACStates;

            FanState_label.Visible = m_driver.HasFanStates;
            FanState_textBox.Visible = m_driver.HasFanStates;

            cb_ButtonsLocked.Visible = m_driver.CanLockButtons;
            cb_InVacationMode.Visible = m_driver.HasVacationMode;

            PopulateSystemModeComboBox();
            PopulateFanModeComboBox();
            PopulateHoldModeComboBox();

            // Because the flag is now true, this call takes the refresh branch instead of calling
            // Load again.
            UpdateControlControlDisplay();

            m_DoingInitialLoad = false;
        }

        private void UpdateControlControlDisplay()
        {
            // If UpdateDisplay is raised off the UI thread, BeginInvoke queues the call on the UI
            // thread and returns without waiting.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateDisplayHandler(UpdateControlControlDisplay));
                return;
            }
            // What the device reports after the panel loaded (its first query goes out as the panel
            // opens) is shown as Load shows it: what the thermostat can do, its mode lists, the values.
            if (!m_DoingInitialLoad && IsHandleCreated)
            {
                // For a report that arrives after load: Load sets the flag, re-checks
                // capabilities, refills the lists and calls back here. The flag now sends control
                // to the refresh steps below. Load then clears the flag, and this return ends the
                // outer call.
                ControlControl_Load(this, EventArgs.Empty);
                return;
            }

            UpdateAllTemperatureSettings();
            ShowAllStates();
            ShowSystemMode();
            ShowFanMode();
            ShowHoldMode();

            tb_InDRLCEvent.Visible = m_driver.InDRLCEvent;
        }

        // helper method for UpdateControlControlDisplay -------------------------------------
        private void UpdateAllTemperatureSettings()
        {
            // Limits are set before the values because NumericUpDown.Value throws
            // ArgumentOutOfRangeException outside Minimum..Maximum. Without this order, the
            // designer's 40..120 would reject a driver value outside that range.
            numericUpDownHeat.Minimum = m_driver.MinHeatSetpoint;
            numericUpDownHeat.Maximum = m_driver.MaxHeatSetpoint;
            numericUpDownCool.Minimum = m_driver.MinCoolSetpoint;
            numericUpDownCool.Maximum = m_driver.MaxCoolSetpoint;

            // Restores the normal color that HandleSetpointChange grays out, so a gray spinner
            // marks an edit made since the last refresh.
            numericUpDownHeat.ForeColor = SystemColors.ControlText;
            numericUpDownHeat.Value = m_driver.HeatSetpoint;

            numericUpDownCool.ForeColor = SystemColors.ControlText;
            numericUpDownCool.Value = m_driver.CoolSetpoint;

            labelTemp.Text = m_driver.CurrentTemperatureStr;
        }

        // helper method for UpdateControlControlDisplay ------------------------------------
        private void ShowAllStates()
        {
            HVACState_textBox.Text = m_driver.CurrentHVACState;
            FanState_textBox.Text = m_driver.CurrentFanState;
            // Setting Checked in code does not raise Click, so these assignments are not sent back
            // to the driver.
            cb_ButtonsLocked.Checked = m_driver.ButtonsLocked;
            cb_InVacationMode.Checked = m_driver.InVacationMode;
        }

        // helper method for ControlControl_Load -------------------------------------
        private void PopulateSystemModeComboBox()
        {
            // Drops the designer's placeholder entries, so the list holds only the driver's modes.
            // Visible is reset to true first because an earlier pass may have hidden it.
            SystemModeCombobox.Items.Clear();
            label_SystemMode.Visible = SystemModeCombobox.Visible = true;

            if (m_driver.HasHVACModes == true)
            {
                foreach (string s in m_driver.HVACModeArray)
                {
                    SystemModeCombobox.Items.Add(s);
                }

                ShowSystemMode();
            }
            else
            {
                label_SystemMode.Visible = false;
                SystemModeCombobox.Visible = false;
            }
        }

        // helper method for UpdateControlControlDisplay -------------------------------------
        private void ShowSystemMode()
        {
            if (m_driver.HasHVACModes)
            {
                // Matching ignores case, so a reported "HEAT" selects the entry "Heat" and the
                // entry's own spelling stays shown.
                object foundInList = FindInList(SystemModeCombobox.Items, m_driver.CurrentHVACMode);

                if (foundInList != null)
                {
                    SystemModeCombobox.SelectedItem = foundInList;
                }
                else // whichever one is first
                {
                    // Relies on the list holding at least one entry from HVACModeArray.
                    SystemModeCombobox.SelectedIndex = 0;
                }
                SystemModeCombobox.Invalidate();
            }
        }

        // helper method for ControlControl_Load -------------------------------------
        private void PopulateFanModeComboBox()
        {
            FanModeCombobox.Items.Clear();
            label_FanMode.Visible = FanModeCombobox.Visible = true;

            if (m_driver.HasFanModes == true)
            {
                foreach (string s in m_driver.FanModeArray)
                {
                    FanModeCombobox.Items.Add(s);
                }

                ShowFanMode();
            }
            else
            {
                label_FanMode.Visible = false;
                FanModeCombobox.Visible = false;
            }
        }

        // helper method for UpdateControlControlDisplay -------------------------------------
        private void ShowFanMode()
        {
            if (m_driver.HasFanModes == true)
            {
                object foundInList = FindInList(FanModeCombobox.Items, m_driver.CurrentFanMode);

                if (foundInList != null)
                {
                    FanModeCombobox.SelectedItem = foundInList;
                }
                else // whichever one is first
                {
                    FanModeCombobox.SelectedIndex = 0;
                }
            }
        }

        // helper method for ControlControl_Load -------------------------------------
        private void PopulateHoldModeComboBox()
        {
            HoldMode_comboBox.Items.Clear();
            label_HoldMode.Visible = HoldMode_comboBox.Visible = true;

            if (m_driver.HasHoldModes == true)
            {
                foreach (string s in m_driver.HoldModeArray)
                {
                    HoldMode_comboBox.Items.Add(s);
                }

                ShowHoldMode();
            }
            else
            {
                label_HoldMode.Visible = false;
                HoldMode_comboBox.Visible = false;
            }
        }

        // helper method for UpdateControlControlDisplay -------------------------------------
        private void ShowHoldMode()
        {
            if (m_driver.HasHoldModes == true)
            {
                object foundInList = FindInList(HoldMode_comboBox.Items, m_driver.CurrentHoldMode);

                if (foundInList != null)
                {
                    HoldMode_comboBox.SelectedItem = foundInList;
                }
                else // whichever one is first
                {
                    HoldMode_comboBox.SelectedIndex = 0;
                }
                HoldMode_comboBox.Invalidate();
            }
        }

        // helper method for a bunch of places in here -------------------------------------
        private object FindInList(System.Windows.Forms.ComboBox.ObjectCollection SearchList, string CheckString)
        {
            // Returns the first item whose text equals CheckString ignoring case, or null when
            // none matches. The Show methods use null to fall back to the first entry.
            object returnValue = null;

            foreach (object item in SearchList)
            {
                if (item.ToString().ToLower() == CheckString.ToLower())
                {
                    returnValue = item;
                    break;
                }
            }
            return returnValue;
        }

        #endregion


        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Heat_label = new Label();
            Cool_label = new Label();
            numericUpDownHeat = new NumericUpDown();
            numericUpDownCool = new NumericUpDown();
            labelTemp = new Label();
            timerHeatSet = new Timer(components);
            timerCoolSet = new Timer(components);
            groupBox3 = new GroupBox();
            SystemModeCombobox = new ComboBox();
            FanModeCombobox = new ComboBox();
            label_SystemMode = new Label();
            label_FanMode = new Label();
            label_HoldMode = new Label();
            HoldMode_comboBox = new ComboBox();
            FanState_label = new Label();
            FanState_textBox = new TextBox();
            HVACState_textBox = new TextBox();
            HVACState_label = new Label();
            cb_ButtonsLocked = new CheckBox();
            cb_InVacationMode = new CheckBox();
            tb_InDRLCEvent = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownHeat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownCool)).BeginInit();
            groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Heat_label
            // 
            Heat_label.BackColor = Color.Transparent;
            Heat_label.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Heat_label.Location = new Point(210, 59);
            Heat_label.Name = "Heat_label";
            Heat_label.Size = new Size(59, 20);
            Heat_label.TabIndex = 0;
            Heat_label.Text = "Heat";
            Heat_label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Cool_label
            // 
            Cool_label.BackColor = Color.Transparent;
            Cool_label.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            Cool_label.Location = new Point(285, 59);
            Cool_label.Name = "Cool_label";
            Cool_label.Size = new Size(54, 20);
            Cool_label.TabIndex = 0;
            Cool_label.Text = "Cool";
            Cool_label.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // numericUpDownHeat
            // 
            numericUpDownHeat.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            numericUpDownHeat.ForeColor = SystemColors.GrayText;
            numericUpDownHeat.Location = new Point(211, 81);
            numericUpDownHeat.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            numericUpDownHeat.Minimum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            numericUpDownHeat.Name = "numericUpDownHeat";
            numericUpDownHeat.Size = new Size(56, 22);
            numericUpDownHeat.TabIndex = 3;
            numericUpDownHeat.TextAlign = HorizontalAlignment.Center;
            numericUpDownHeat.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // numericUpDownHeat
            // 
            numericUpDownHeat.KeyPress += new KeyPressEventHandler(numericUpDownHeat_KeyPress);
            numericUpDownHeat.MouseUp += new MouseEventHandler(numericUpDownHeat_MouseUp);
            // 
            // numericUpDownCool
            // 
            numericUpDownCool.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            numericUpDownCool.ForeColor = SystemColors.GrayText;
            numericUpDownCool.Location = new Point(284, 81);
            numericUpDownCool.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            numericUpDownCool.Minimum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            numericUpDownCool.Name = "numericUpDownCool";
            numericUpDownCool.Size = new Size(56, 22);
            numericUpDownCool.TabIndex = 4;
            numericUpDownCool.TextAlign = HorizontalAlignment.Center;
            numericUpDownCool.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            // 
            // numericUpDownCool
            // 
            numericUpDownCool.KeyPress += new KeyPressEventHandler(numericUpDownCool_KeyPress);
            numericUpDownCool.MouseUp += new MouseEventHandler(numericUpDownCool_MouseUp);
            // 
            // labelTemp
            // 
            labelTemp.BackColor = Color.Transparent;
            labelTemp.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelTemp.Location = new Point(6, 18);
            labelTemp.Name = "labelTemp";
            labelTemp.Size = new Size(117, 29);
            labelTemp.TabIndex = 13;
            labelTemp.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // timerHeatSet
            // 
            timerHeatSet.Interval = 3000;
            timerHeatSet.Tick += new EventHandler(timerHeatSet_Tick);
            // 
            // timerCoolSet
            // 
            timerCoolSet.Interval = 3000;
            timerCoolSet.Tick += new EventHandler(timerCoolSet_Tick);
            // 
            // groupBox3
            // 
            groupBox3.BackColor = Color.Transparent;
            groupBox3.Controls.Add(labelTemp);
            groupBox3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            groupBox3.Location = new Point(211, 1);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(129, 56);
            groupBox3.TabIndex = 14;
            groupBox3.TabStop = false;
            groupBox3.Text = "Current Temp";
            // 
            // SystemModeCombobox
            // 
            SystemModeCombobox.DropDownStyle = ComboBoxStyle.DropDownList;
            SystemModeCombobox.Items.AddRange(new object[] {
            "Off",
            "Heat",
            "Cool",
            "Auto"});
            SystemModeCombobox.Location = new Point(16, 28);
            SystemModeCombobox.Name = "SystemModeCombobox";
            SystemModeCombobox.Size = new Size(182, 21);
            SystemModeCombobox.TabIndex = 15;
            // 
            // SystemModeCombobox
            // 
            SystemModeCombobox.SelectionChangeCommitted += new EventHandler(SystemModeCombobox_SelectionChangeCommitted);
            // 
            // FanModeCombobox
            // 
            FanModeCombobox.DropDownStyle = ComboBoxStyle.DropDownList;
            FanModeCombobox.Items.AddRange(new object[] {
            "Auto",
            "On"});
            FanModeCombobox.Location = new Point(16, 79);
            FanModeCombobox.Name = "FanModeCombobox";
            FanModeCombobox.Size = new Size(182, 21);
            FanModeCombobox.TabIndex = 16;
            // 
            // FanModeCombobox
            // 
            FanModeCombobox.SelectionChangeCommitted += new EventHandler(FanModeCombobox_SelectionChangeCommitted);
            // 
            // label_SystemMode
            // 
            label_SystemMode.BackColor = Color.Transparent;
            label_SystemMode.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label_SystemMode.Location = new Point(16, 8);
            label_SystemMode.Name = "label_SystemMode";
            label_SystemMode.Size = new Size(185, 20);
            label_SystemMode.TabIndex = 17;
            label_SystemMode.Text = " System Mode";
            label_SystemMode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label_FanMode
            // 
            label_FanMode.BackColor = Color.Transparent;
            label_FanMode.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label_FanMode.Location = new Point(16, 59);
            label_FanMode.Name = "label_FanMode";
            label_FanMode.Size = new Size(185, 20);
            label_FanMode.TabIndex = 18;
            label_FanMode.Text = " Fan Mode";
            label_FanMode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label_HoldMode
            // 
            label_HoldMode.BackColor = Color.Transparent;
            label_HoldMode.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label_HoldMode.Location = new Point(16, 109);
            label_HoldMode.Name = "label_HoldMode";
            label_HoldMode.Size = new Size(185, 20);
            label_HoldMode.TabIndex = 20;
            label_HoldMode.Text = " Hold Mode";
            label_HoldMode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // HoldMode_comboBox
            // 
            HoldMode_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            HoldMode_comboBox.Items.AddRange(new object[] {
            "Auto",
            "On"});
            HoldMode_comboBox.Location = new Point(16, 129);
            HoldMode_comboBox.Name = "HoldMode_comboBox";
            HoldMode_comboBox.Size = new Size(182, 21);
            HoldMode_comboBox.TabIndex = 19;
            // 
            // HoldMode_comboBox
            // 
            HoldMode_comboBox.SelectionChangeCommitted += new EventHandler(HoldMode_comboBox_SelectionChangeCommitted);
            // 
            // FanState_label
            // 
            FanState_label.AutoSize = true;
            FanState_label.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            FanState_label.Location = new Point(210, 150);
            FanState_label.Name = "FanState_label";
            FanState_label.Size = new Size(68, 15);
            FanState_label.TabIndex = 21;
            FanState_label.Text = "Fan State";
            // 
            // FanState_textBox
            // 
            FanState_textBox.Location = new Point(213, 167);
            FanState_textBox.Name = "FanState_textBox";
            FanState_textBox.ReadOnly = true;
            FanState_textBox.Size = new Size(127, 20);
            FanState_textBox.TabIndex = 22;
            // 
            // HVACState_textBox
            // 
            HVACState_textBox.Location = new Point(213, 127);
            HVACState_textBox.Name = "HVACState_textBox";
            HVACState_textBox.ReadOnly = true;
            HVACState_textBox.Size = new Size(127, 20);
            HVACState_textBox.TabIndex = 26;
            // 
            // HVACState_label
            // 
            HVACState_label.AutoSize = true;
            HVACState_label.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            HVACState_label.Location = new Point(210, 110);
            HVACState_label.Name = "HVACState_label";
            HVACState_label.Size = new Size(79, 15);
            HVACState_label.TabIndex = 25;
            HVACState_label.Text = "HVAC State";
            // 
            // cb_ButtonsLocked
            // 
            cb_ButtonsLocked.AutoSize = true;
            cb_ButtonsLocked.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            cb_ButtonsLocked.Location = new Point(19, 167);
            cb_ButtonsLocked.Name = "cb_ButtonsLocked";
            cb_ButtonsLocked.Size = new Size(133, 20);
            cb_ButtonsLocked.TabIndex = 27;
            cb_ButtonsLocked.Text = "Buttons Locked";
            cb_ButtonsLocked.UseVisualStyleBackColor = true;
            // 
            // cb_ButtonsLocked
            // 
            cb_ButtonsLocked.Click += new EventHandler(cb_ButtonsLocked_Click);
            // 
            // cb_InVacationMode
            // 
            cb_InVacationMode.AutoSize = true;
            cb_InVacationMode.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            cb_InVacationMode.Location = new Point(19, 194);
            cb_InVacationMode.Name = "cb_InVacationMode";
            cb_InVacationMode.Size = new Size(147, 20);
            cb_InVacationMode.TabIndex = 28;
            cb_InVacationMode.Text = "In Vacation Mode";
            cb_InVacationMode.UseVisualStyleBackColor = true;
            // 
            // cb_InVacationMode
            // 
            cb_InVacationMode.Click += new EventHandler(cb_InVacationMode_Click);
            // 
            // tb_InDRLCEvent
            // 
            tb_InDRLCEvent.BackColor = Color.FromArgb(192, 0, 0);
            tb_InDRLCEvent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tb_InDRLCEvent.ForeColor = Color.White;
            tb_InDRLCEvent.Location = new Point(53, 220);
            tb_InDRLCEvent.Name = "tb_InDRLCEvent";
            tb_InDRLCEvent.ReadOnly = true;
            tb_InDRLCEvent.Size = new Size(259, 22);
            tb_InDRLCEvent.TabIndex = 29;
            tb_InDRLCEvent.Text = "In DRLC Event";
            tb_InDRLCEvent.TextAlign = HorizontalAlignment.Center;
            // 
            // ControlControl
            // 
            this.BackColor = Color.White;
            this.Controls.Add(tb_InDRLCEvent);
            this.Controls.Add(cb_InVacationMode);
            this.Controls.Add(cb_ButtonsLocked);
            this.Controls.Add(HVACState_textBox);
            this.Controls.Add(HVACState_label);
            this.Controls.Add(FanState_textBox);
            this.Controls.Add(FanState_label);
            this.Controls.Add(label_HoldMode);
            this.Controls.Add(HoldMode_comboBox);
            this.Controls.Add(label_FanMode);
            this.Controls.Add(label_SystemMode);
            this.Controls.Add(FanModeCombobox);
            this.Controls.Add(SystemModeCombobox);
            this.Controls.Add(groupBox3);
            this.Controls.Add(numericUpDownCool);
            this.Controls.Add(numericUpDownHeat);
            this.Controls.Add(Cool_label);
            this.Controls.Add(Heat_label);
            this.Name = "ControlControl";
            this.Size = new Size(363, 261);
            this.Load += new System.EventHandler(this.ControlControl_Load);
            ((System.ComponentModel.ISupportInitialize)(numericUpDownHeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDownCool)).EndInit();
            groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void numericUpDownHeat_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleSetpointChange(numericUpDownHeat, timerHeatSet);
        }

        private void numericUpDownCool_KeyPress(object sender, KeyPressEventArgs e)
        {
            HandleSetpointChange(numericUpDownCool, timerCoolSet);
        }

        private void HandleSetpointChange(NumericUpDown WhichControl, Timer WhichTimer)
        {
            // Edits during the load pass are ignored, so no timer starts for values the code
            // itself set.
            if (m_DoingInitialLoad == false)
            {
                WhichControl.ForeColor = SystemColors.GrayText;

                // Stop then Start restarts the countdown. With key presses 200 ms apart, each one
                // pushes the write back, and only one write happens, 750 ms after the last of
                // them.
                WhichTimer.Enabled = true;
                WhichTimer.Stop();
                WhichTimer.Interval = s_SetpointTimerInterval;
                WhichTimer.Start();
            }
        }

        private void timerHeatSet_Tick(object sender, EventArgs e)
        {
            // The spinner is read when the timer fires, so the write carries the final value after
            // the debounce. Disabling the timer makes it fire once per burst of edits.
            m_driver.HeatSetpoint = (int)numericUpDownHeat.Value;
            timerHeatSet.Enabled = false;
        }

        private void timerCoolSet_Tick(object sender, EventArgs e)
        {
            m_driver.CoolSetpoint = (int)numericUpDownCool.Value;
            timerCoolSet.Enabled = false;
        }

        private void cb_ButtonsLocked_Click(object sender, EventArgs e)
        {
            // Click is raised after the box has toggled, so Checked already holds the new state.
            m_driver.ButtonsLocked = cb_ButtonsLocked.Checked;
        }

        private void SystemModeCombobox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!m_DoingInitialLoad)
            {
                // Sends the chosen entry's text, which came from HVACModeArray when the list was
                // filled.
                m_driver.CurrentHVACMode = SystemModeCombobox.SelectedItem.ToString();
            }
        }

        private void FanModeCombobox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!m_DoingInitialLoad)
            {
                m_driver.CurrentFanMode = FanModeCombobox.SelectedItem.ToString();
            }
        }

        private void HoldMode_comboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (!m_DoingInitialLoad)
            {
                m_driver.CurrentHoldMode = HoldMode_comboBox.SelectedItem.ToString();
            }
        }

        private void cb_InVacationMode_Click(object sender, EventArgs e)
        {
            m_driver.InVacationMode = cb_InVacationMode.Checked;
        }

        /// <summary>
        /// Mouse release covers clicks on the spin buttons and KeyPress covers typing, and both
        /// restart the same debounce.
        /// </summary>
        private void numericUpDownHeat_MouseUp(object sender, MouseEventArgs e)
        {
            HandleSetpointChange(numericUpDownHeat, timerHeatSet);
        }

        private void numericUpDownCool_MouseUp(object sender, MouseEventArgs e)
        {
            HandleSetpointChange(numericUpDownCool, timerCoolSet);
        }
    }
}
