/*
 * Presents thermostat commands as radio buttons, each paired with an editor (setpoint spinner,
 * mode drop-down or On/Off pair), and reports the selected one to the host as a command item.
 * Every editor has a Tag string that keys a dictionary of command-info objects. Any click or value
 * change is resolved to one command, that command's radio is checked and all others are cleared,
 * and CodeItemChanged fires with a filled-in description and driver command. The dictionary,
 * setpoint limits and mode lists are built in the Load handler, and only after that does a flag
 * let change events through. The driver's UpdateDisplay event is subscribed in Load and removed in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace thermostatV2
{
    /// <summary>
    /// Implements the host's code-item control contract; its only outward signal is the
    /// CodeItemChanged event.
    /// </summary>
    public class CommandsControl : UserControl, ICodeItemControl
    {
        private IContainer components;

        /// <summary>
        /// Supplies setpoint limits, scale, mode lists and the UpdateDisplay event; it is set by
        /// the constructor and never replaced.
        /// </summary>
        private readonly Driver m_driver;
        private NumericUpDown updown_heatpoint;
        private NumericUpDown updown_coolpoint;
        private RadioButton rb_HVACmode;
        private RadioButton rb_FanMode;
        private RadioButton rb_HeatSetPoint;
        private RadioButton rb_CoolSetPoint;
        private RadioButton rb_HoldMode;
        private ComboBox HoldModeComboBox;
        private RadioButton rb_ButtonLock;
        private Panel panel_ButtonsLock;
        private RadioButton ButtonLockOff_radioButton;
        private RadioButton ButtonLockOn_radioButton;
        private ComboBox HVACModeComboBox;
        private ComboBox FanModeCombobox;
        private RadioButton rb_Scale;                           // Set scale button
        private Panel panel_Scale;
        private RadioButton rb_Celsius;                         // Celsius radio
        private RadioButton rb_Fahrenheit;                      // Fahrenheit radio

        private TStatCommandInfo m_CurrentCommand;              // The current command displayed
        /// <summary>
        /// Keyed both by Command name (e.g. "SET_SCALE") and by every editor's Tag (e.g. "CELSIUS",
        /// "HEAT_SETPOINT"), so several keys point at the same info object.
        /// </summary>
        private Dictionary<string, TStatCommandInfo> m_AllCommandsInfo;       // All commands we support

        private Label label_HeatSetpointScale;
        private Label label_CoolSetpointScale;
        /// <summary>
        /// Each of these is created once in the Load handler and also stored in m_AllCommandsInfo.
        /// </summary>
        private TStatCommandInfoBool m_SetScaleInfo;
        private TStatCommandInfoSetpoint m_SetHeatSetpointInfo;
        private TStatCommandInfoSetpoint m_SetCoolSetpointInfo;
        private TStatCommandInfoDropdown m_SetHVACModeInfo;
        private TStatCommandInfoDropdown m_SetFanModeInfo;
        private TStatCommandInfoDropdown m_SetHoldModeInfo;
        private TStatCommandInfoBool m_ButtonsLockInfo;
        private TStatCommandInfoBool m_VacationModeInfo;

        private Panel panel_VacationMode;
        private RadioButton rb_VacationOff;
        private RadioButton rb_VacationOn;
        private RadioButton rb_VacationMode;

        private bool m_InitializationComplete = false;          // Don't want RenewDisplay to run before everything is initialized


        #region ICodeItemControl Members

        /// <summary>
        /// Raised from UpdateCommandsControlDisplay with the current command's description and
        /// driver command data.
        /// </summary>
        public event CodeItemChangedEventHandler CodeItemChanged;
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Builds the controls and asks the driver for thermostat info. The dictionary is created
        /// empty here and filled in the Load handler, so tags cannot be resolved before the control
        /// loads.
        /// </summary>
        public CommandsControl(Driver driver)
        {
            InitializeComponent();

            m_driver = driver;

            // Ask driver to collect info from thermostat
            m_driver.QueryThermostatInfo(false);            // No need for ForceUpdate on initial display

            m_AllCommandsInfo = new Dictionary<string, TStatCommandInfo>();
        }


        /// <summary>
        /// Unsubscribing stops the driver from calling back into a disposed control; removing a
        /// handler that was never added, as when Load never ran, has no effect on a C# event.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Remove the display handler
            if (disposing)
            {
                m_driver.UpdateDisplay -= UpdateCommandsControlDisplay;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Wires every Click, Enter, SelectedValueChanged and ValueChanged event to RenewDisplay.
        /// The Tag set on each control must match a key added to m_AllCommandsInfo at load. The
        /// fixed HVAC and fan item lists set here are cleared and refilled from the driver at load.
        /// </summary>
        private void InitializeComponent()
        {
            this.HVACModeComboBox = new System.Windows.Forms.ComboBox();
            this.updown_heatpoint = new System.Windows.Forms.NumericUpDown();
            this.updown_coolpoint = new System.Windows.Forms.NumericUpDown();
            this.rb_HVACmode = new System.Windows.Forms.RadioButton();
            this.rb_FanMode = new System.Windows.Forms.RadioButton();
            this.rb_HeatSetPoint = new System.Windows.Forms.RadioButton();
            this.rb_CoolSetPoint = new System.Windows.Forms.RadioButton();
            this.rb_HoldMode = new System.Windows.Forms.RadioButton();
            this.HoldModeComboBox = new System.Windows.Forms.ComboBox();
            this.rb_ButtonLock = new System.Windows.Forms.RadioButton();
            this.panel_ButtonsLock = new System.Windows.Forms.Panel();
            this.ButtonLockOff_radioButton = new System.Windows.Forms.RadioButton();
            this.ButtonLockOn_radioButton = new System.Windows.Forms.RadioButton();
            this.FanModeCombobox = new System.Windows.Forms.ComboBox();
            this.rb_Scale = new System.Windows.Forms.RadioButton();
            this.panel_Scale = new System.Windows.Forms.Panel();
            this.rb_Celsius = new System.Windows.Forms.RadioButton();
            this.rb_Fahrenheit = new System.Windows.Forms.RadioButton();
            this.label_HeatSetpointScale = new System.Windows.Forms.Label();
            this.label_CoolSetpointScale = new System.Windows.Forms.Label();
            this.panel_VacationMode = new System.Windows.Forms.Panel();
            this.rb_VacationOff = new System.Windows.Forms.RadioButton();
            this.rb_VacationOn = new System.Windows.Forms.RadioButton();
            this.rb_VacationMode = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.updown_heatpoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updown_coolpoint)).BeginInit();
            this.panel_ButtonsLock.SuspendLayout();
            this.panel_Scale.SuspendLayout();
            this.panel_VacationMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // HVACModeComboBox
            // 
            this.HVACModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HVACModeComboBox.Items.AddRange(new object[] {
            "OFF",
            "HEAT",
            "COOL",
            "AUTO"});
            this.HVACModeComboBox.Location = new System.Drawing.Point(152, 124);
            this.HVACModeComboBox.Name = "HVACModeComboBox";
            this.HVACModeComboBox.Size = new System.Drawing.Size(136, 21);
            this.HVACModeComboBox.TabIndex = 7;
            this.HVACModeComboBox.Tag = "HVAC_MODE";
            this.HVACModeComboBox.Enter += new System.EventHandler(this.RenewDisplay);
            this.HVACModeComboBox.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // updown_heatpoint
            // 
            this.updown_heatpoint.Location = new System.Drawing.Point(152, 44);
            this.updown_heatpoint.Name = "updown_heatpoint";
            this.updown_heatpoint.Size = new System.Drawing.Size(56, 20);
            this.updown_heatpoint.TabIndex = 9;
            this.updown_heatpoint.Tag = "HEAT_SETPOINT";
            this.updown_heatpoint.ValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // updown_coolpoint
            // 
            this.updown_coolpoint.Location = new System.Drawing.Point(152, 83);
            this.updown_coolpoint.Name = "updown_coolpoint";
            this.updown_coolpoint.Size = new System.Drawing.Size(56, 20);
            this.updown_coolpoint.TabIndex = 11;
            this.updown_coolpoint.Tag = "COOL_SETPOINT";
            this.updown_coolpoint.ValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_HVACmode
            // 
            this.rb_HVACmode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HVACmode.Location = new System.Drawing.Point(8, 124);
            this.rb_HVACmode.Name = "rb_HVACmode";
            this.rb_HVACmode.Size = new System.Drawing.Size(136, 24);
            this.rb_HVACmode.TabIndex = 15;
            this.rb_HVACmode.Tag = "SET_MODE_HVAC";
            this.rb_HVACmode.Text = "Set HVAC Mode to";
            this.rb_HVACmode.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_FanMode
            // 
            this.rb_FanMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_FanMode.Location = new System.Drawing.Point(8, 166);
            this.rb_FanMode.Name = "rb_FanMode";
            this.rb_FanMode.Size = new System.Drawing.Size(136, 24);
            this.rb_FanMode.TabIndex = 16;
            this.rb_FanMode.Tag = "SET_MODE_FAN";
            this.rb_FanMode.Text = "Set Fan Mode to";
            this.rb_FanMode.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_HeatSetPoint
            // 
            this.rb_HeatSetPoint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HeatSetPoint.Location = new System.Drawing.Point(8, 40);
            this.rb_HeatSetPoint.Name = "rb_HeatSetPoint";
            this.rb_HeatSetPoint.Size = new System.Drawing.Size(136, 24);
            this.rb_HeatSetPoint.TabIndex = 18;
            this.rb_HeatSetPoint.Tag = "SET_SETPOINT_HEAT";
            this.rb_HeatSetPoint.Text = "Set Heat Setpoint to";
            this.rb_HeatSetPoint.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_CoolSetPoint
            // 
            this.rb_CoolSetPoint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_CoolSetPoint.Location = new System.Drawing.Point(8, 82);
            this.rb_CoolSetPoint.Name = "rb_CoolSetPoint";
            this.rb_CoolSetPoint.Size = new System.Drawing.Size(136, 24);
            this.rb_CoolSetPoint.TabIndex = 19;
            this.rb_CoolSetPoint.Tag = "SET_SETPOINT_COOL";
            this.rb_CoolSetPoint.Text = "Set Cool Setpoint to";
            this.rb_CoolSetPoint.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_HoldMode
            // 
            this.rb_HoldMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HoldMode.Location = new System.Drawing.Point(8, 208);
            this.rb_HoldMode.Name = "rb_HoldMode";
            this.rb_HoldMode.Size = new System.Drawing.Size(136, 24);
            this.rb_HoldMode.TabIndex = 22;
            this.rb_HoldMode.Tag = "SET_MODE_HOLD";
            this.rb_HoldMode.Text = "Set Hold Mode to";
            this.rb_HoldMode.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // HoldModeComboBox
            // 
            this.HoldModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HoldModeComboBox.Location = new System.Drawing.Point(152, 208);
            this.HoldModeComboBox.Name = "HoldModeComboBox";
            this.HoldModeComboBox.Size = new System.Drawing.Size(136, 21);
            this.HoldModeComboBox.TabIndex = 21;
            this.HoldModeComboBox.Tag = "HOLD_MODE";
            this.HoldModeComboBox.Enter += new System.EventHandler(this.RenewDisplay);
            this.HoldModeComboBox.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_ButtonLock
            // 
            this.rb_ButtonLock.AutoSize = true;
            this.rb_ButtonLock.Location = new System.Drawing.Point(8, 250);
            this.rb_ButtonLock.Name = "rb_ButtonLock";
            this.rb_ButtonLock.Size = new System.Drawing.Size(119, 17);
            this.rb_ButtonLock.TabIndex = 23;
            this.rb_ButtonLock.TabStop = true;
            this.rb_ButtonLock.Tag = "SET_BUTTONS_LOCK";
            this.rb_ButtonLock.Text = "Set Buttons Lock to";
            this.rb_ButtonLock.UseVisualStyleBackColor = true;
            this.rb_ButtonLock.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // panel_ButtonsLock
            // 
            this.panel_ButtonsLock.Controls.Add(this.ButtonLockOff_radioButton);
            this.panel_ButtonsLock.Controls.Add(this.ButtonLockOn_radioButton);
            this.panel_ButtonsLock.Location = new System.Drawing.Point(144, 246);
            this.panel_ButtonsLock.Name = "panel_ButtonsLock";
            this.panel_ButtonsLock.Size = new System.Drawing.Size(162, 28);
            this.panel_ButtonsLock.TabIndex = 24;
            // 
            // ButtonLockOff_radioButton
            // 
            this.ButtonLockOff_radioButton.AutoSize = true;
            this.ButtonLockOff_radioButton.Location = new System.Drawing.Point(74, 4);
            this.ButtonLockOff_radioButton.Name = "ButtonLockOff_radioButton";
            this.ButtonLockOff_radioButton.Size = new System.Drawing.Size(45, 17);
            this.ButtonLockOff_radioButton.TabIndex = 1;
            this.ButtonLockOff_radioButton.TabStop = true;
            this.ButtonLockOff_radioButton.Tag = "BUTTON_OFF";
            this.ButtonLockOff_radioButton.Text = "OFF";
            this.ButtonLockOff_radioButton.UseVisualStyleBackColor = true;
            this.ButtonLockOff_radioButton.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // ButtonLockOn_radioButton
            // 
            this.ButtonLockOn_radioButton.AutoSize = true;
            this.ButtonLockOn_radioButton.Location = new System.Drawing.Point(8, 4);
            this.ButtonLockOn_radioButton.Name = "ButtonLockOn_radioButton";
            this.ButtonLockOn_radioButton.Size = new System.Drawing.Size(41, 17);
            this.ButtonLockOn_radioButton.TabIndex = 0;
            this.ButtonLockOn_radioButton.TabStop = true;
            this.ButtonLockOn_radioButton.Tag = "BUTTON_ON";
            this.ButtonLockOn_radioButton.Text = "ON";
            this.ButtonLockOn_radioButton.UseVisualStyleBackColor = true;
            this.ButtonLockOn_radioButton.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // FanModeCombobox
            // 
            this.FanModeCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FanModeCombobox.Items.AddRange(new object[] {
            "AUTO",
            "ON"});
            this.FanModeCombobox.Location = new System.Drawing.Point(152, 166);
            this.FanModeCombobox.Name = "FanModeCombobox";
            this.FanModeCombobox.Size = new System.Drawing.Size(136, 21);
            this.FanModeCombobox.TabIndex = 25;
            this.FanModeCombobox.Tag = "FAN_MODE";
            this.FanModeCombobox.Enter += new System.EventHandler(this.RenewDisplay);
            this.FanModeCombobox.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_Scale
            // 
            this.rb_Scale.AutoSize = true;
            this.rb_Scale.Location = new System.Drawing.Point(8, 5);
            this.rb_Scale.Name = "rb_Scale";
            this.rb_Scale.Size = new System.Drawing.Size(83, 17);
            this.rb_Scale.TabIndex = 26;
            this.rb_Scale.TabStop = true;
            this.rb_Scale.Tag = "SET_SCALE";
            this.rb_Scale.Text = "Set Scale to";
            this.rb_Scale.UseVisualStyleBackColor = true;
            this.rb_Scale.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // panel_Scale
            // 
            this.panel_Scale.Controls.Add(this.rb_Celsius);
            this.panel_Scale.Controls.Add(this.rb_Fahrenheit);
            this.panel_Scale.Location = new System.Drawing.Point(144, 2);
            this.panel_Scale.Name = "panel_Scale";
            this.panel_Scale.Size = new System.Drawing.Size(162, 31);
            this.panel_Scale.TabIndex = 27;
            // 
            // rb_Celsius
            // 
            this.rb_Celsius.AutoSize = true;
            this.rb_Celsius.Location = new System.Drawing.Point(89, 3);
            this.rb_Celsius.Name = "rb_Celsius";
            this.rb_Celsius.Size = new System.Drawing.Size(58, 17);
            this.rb_Celsius.TabIndex = 1;
            this.rb_Celsius.TabStop = true;
            this.rb_Celsius.Tag = "CELSIUS";
            this.rb_Celsius.Text = "Celsius";
            this.rb_Celsius.UseVisualStyleBackColor = true;
            this.rb_Celsius.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_Fahrenheit
            // 
            this.rb_Fahrenheit.AutoSize = true;
            this.rb_Fahrenheit.Location = new System.Drawing.Point(8, 3);
            this.rb_Fahrenheit.Name = "rb_Fahrenheit";
            this.rb_Fahrenheit.Size = new System.Drawing.Size(75, 17);
            this.rb_Fahrenheit.TabIndex = 0;
            this.rb_Fahrenheit.TabStop = true;
            this.rb_Fahrenheit.Tag = "FAHRENHEIT";
            this.rb_Fahrenheit.Text = "Fahrenheit";
            this.rb_Fahrenheit.UseVisualStyleBackColor = true;
            this.rb_Fahrenheit.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // label_HeatSetpointScale
            // 
            this.label_HeatSetpointScale.AutoSize = true;
            this.label_HeatSetpointScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_HeatSetpointScale.Location = new System.Drawing.Point(215, 47);
            this.label_HeatSetpointScale.Name = "label_HeatSetpointScale";
            this.label_HeatSetpointScale.Size = new System.Drawing.Size(15, 15);
            this.label_HeatSetpointScale.TabIndex = 28;
            this.label_HeatSetpointScale.Text = "F";
            // 
            // label_CoolSetpointScale
            // 
            this.label_CoolSetpointScale.AutoSize = true;
            this.label_CoolSetpointScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_CoolSetpointScale.Location = new System.Drawing.Point(215, 85);
            this.label_CoolSetpointScale.Name = "label_CoolSetpointScale";
            this.label_CoolSetpointScale.Size = new System.Drawing.Size(15, 15);
            this.label_CoolSetpointScale.TabIndex = 29;
            this.label_CoolSetpointScale.Text = "F";
            // 
            // panel_VacationMode
            // 
            this.panel_VacationMode.Controls.Add(this.rb_VacationOff);
            this.panel_VacationMode.Controls.Add(this.rb_VacationOn);
            this.panel_VacationMode.Location = new System.Drawing.Point(144, 282);
            this.panel_VacationMode.Name = "panel_VacationMode";
            this.panel_VacationMode.Size = new System.Drawing.Size(162, 28);
            this.panel_VacationMode.TabIndex = 26;
            // 
            // rb_VacationOff
            // 
            this.rb_VacationOff.AutoSize = true;
            this.rb_VacationOff.Location = new System.Drawing.Point(74, 4);
            this.rb_VacationOff.Name = "rb_VacationOff";
            this.rb_VacationOff.Size = new System.Drawing.Size(45, 17);
            this.rb_VacationOff.TabIndex = 1;
            this.rb_VacationOff.TabStop = true;
            this.rb_VacationOff.Tag = "VACATION_OFF";
            this.rb_VacationOff.Text = "OFF";
            this.rb_VacationOff.UseVisualStyleBackColor = true;
            this.rb_VacationOff.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_VacationOn
            // 
            this.rb_VacationOn.AutoSize = true;
            this.rb_VacationOn.Location = new System.Drawing.Point(8, 4);
            this.rb_VacationOn.Name = "rb_VacationOn";
            this.rb_VacationOn.Size = new System.Drawing.Size(41, 17);
            this.rb_VacationOn.TabIndex = 0;
            this.rb_VacationOn.TabStop = true;
            this.rb_VacationOn.Tag = "VACATION_ON";
            this.rb_VacationOn.Text = "ON";
            this.rb_VacationOn.UseVisualStyleBackColor = true;
            this.rb_VacationOn.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_VacationMode
            // 
            this.rb_VacationMode.AutoSize = true;
            this.rb_VacationMode.Location = new System.Drawing.Point(8, 286);
            this.rb_VacationMode.Name = "rb_VacationMode";
            this.rb_VacationMode.Size = new System.Drawing.Size(128, 17);
            this.rb_VacationMode.TabIndex = 25;
            this.rb_VacationMode.TabStop = true;
            this.rb_VacationMode.Tag = "SET_VACATION_MODE";
            this.rb_VacationMode.Text = "Set Vacation Mode to";
            this.rb_VacationMode.UseVisualStyleBackColor = true;
            this.rb_VacationMode.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // CommandsControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel_VacationMode);
            this.Controls.Add(this.rb_VacationMode);
            this.Controls.Add(this.label_CoolSetpointScale);
            this.Controls.Add(this.label_HeatSetpointScale);
            this.Controls.Add(this.panel_Scale);
            this.Controls.Add(this.rb_Scale);
            this.Controls.Add(this.FanModeCombobox);
            this.Controls.Add(this.panel_ButtonsLock);
            this.Controls.Add(this.rb_ButtonLock);
            this.Controls.Add(this.rb_HoldMode);
            this.Controls.Add(this.HoldModeComboBox);
            this.Controls.Add(this.rb_CoolSetPoint);
            this.Controls.Add(this.rb_HeatSetPoint);
            this.Controls.Add(this.rb_FanMode);
            this.Controls.Add(this.rb_HVACmode);
            this.Controls.Add(this.updown_coolpoint);
            this.Controls.Add(this.updown_heatpoint);
            this.Controls.Add(this.HVACModeComboBox);
            this.Name = "CommandsControl";
            this.Size = new System.Drawing.Size(360, 437);
            this.Load += new System.EventHandler(this.CommandsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.updown_heatpoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updown_coolpoint)).EndInit();
            this.panel_ButtonsLock.ResumeLayout(false);
            this.panel_ButtonsLock.PerformLayout();
            this.panel_Scale.ResumeLayout(false);
            this.panel_Scale.PerformLayout();
            this.panel_VacationMode.ResumeLayout(false);
            this.panel_VacationMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Events

        /// <summary>
        /// Subscribes to driver updates, builds one info object per command, registers its keys,
        /// fills the editors from the driver and then emits the initial command. The order matters:
        /// the populate calls set Value and SelectedIndex, which raise events that RenewDisplay
        /// ignores only while m_InitializationComplete is still false.
        /// </summary>
        private void CommandsControl_Load(object sender, EventArgs e)
        {
            // Add handler to display commands
            m_driver.UpdateDisplay += UpdateCommandsControlDisplay;

            // Set up command info collection
            m_SetScaleInfo = new TStatCommandInfoBool(Command.SET_SCALE,
                                                        "SCALE", "Set the units scale on NAME to INTEGER",
                                                        rb_Scale, rb_Fahrenheit, rb_Celsius,
                                                        "Fahrenheit", "Celsius");
            // Setpoint infos keep the driver's MasterScale as it is at load time and use it to
            // normalise the spinner value and to supply the unit abbreviation.
            m_SetHeatSetpointInfo = new TStatCommandInfoSetpoint(Command.SET_SETPOINT_HEAT,
                                                        "KELVIN", "Set the heat set point on NAME to INTEGER",
                                                        rb_HeatSetPoint, updown_heatpoint, m_driver.MasterScale);
            m_SetCoolSetpointInfo = new TStatCommandInfoSetpoint(Command.SET_SETPOINT_COOL,
                                                        "KELVIN", "Set the cool set point on NAME to INTEGER",
                                                        rb_CoolSetPoint, updown_coolpoint, m_driver.MasterScale);
            m_SetHVACModeInfo = new TStatCommandInfoDropdown(Command.SET_MODE_HVAC,
                                                        "MODE", "Set the system mode on NAME to INTEGER",
                                                        rb_HVACmode, HVACModeComboBox);
            m_SetFanModeInfo = new TStatCommandInfoDropdown(Command.SET_MODE_FAN,
                                                        "MODE", "Set the fan mode on NAME to INTEGER",
                                                        rb_FanMode, FanModeCombobox);
            m_SetHoldModeInfo = new TStatCommandInfoDropdown(Command.SET_MODE_HOLD,
                                                        "MODE", "Set the hold mode on NAME to INTEGER",
                                                        rb_HoldMode, HoldModeComboBox);
            m_ButtonsLockInfo = new TStatCommandInfoBool(Command.SET_BUTTONS_LOCK,
                                                        "LOCKED", "Set buttons locked on NAME to INTEGER",
                                                        rb_ButtonLock,ButtonLockOn_radioButton,ButtonLockOff_radioButton,
                                                        "On", "Off");
            m_VacationModeInfo = new TStatCommandInfoBool(Command.SET_VACATION_MODE,
                                                        "MODE", "Set vacation mode on NAME to INTEGER",
                                                        rb_VacationMode,rb_VacationOn,rb_VacationOff,
                                                        "On", "Off");

            // Add to All commands collection
            m_AllCommandsInfo[Command.SET_SCALE.ToString()]               = m_SetScaleInfo;
            // Command-name keys. For an enum, ToString gives the member name, which matches the
            // Tag on each command radio button, such as "SET_SETPOINT_HEAT".
            m_AllCommandsInfo[Command.SET_SETPOINT_HEAT.ToString()]       = m_SetHeatSetpointInfo;
            m_AllCommandsInfo[Command.SET_SETPOINT_COOL.ToString()]       = m_SetCoolSetpointInfo;
            m_AllCommandsInfo[Command.SET_MODE_HVAC.ToString()]           = m_SetHVACModeInfo;
            m_AllCommandsInfo[Command.SET_MODE_FAN.ToString()]            = m_SetFanModeInfo;
            m_AllCommandsInfo[Command.SET_MODE_HOLD.ToString()]           = m_SetHoldModeInfo;
            m_AllCommandsInfo[Command.SET_BUTTONS_LOCK.ToString()]        = m_ButtonsLockInfo;
            m_AllCommandsInfo[Command.SET_VACATION_MODE.ToString()]       = m_VacationModeInfo;

            // Editor-tag keys, so touching a value editor selects its command. Every wired Tag
            // needs a key here, because SetCurCommand indexes the dictionary directly.
            m_AllCommandsInfo["FAHRENHEIT"]             = m_SetScaleInfo;
            m_AllCommandsInfo["CELSIUS"]                = m_SetScaleInfo;
            m_AllCommandsInfo["HEAT_SETPOINT"]          = m_SetHeatSetpointInfo;
            m_AllCommandsInfo["COOL_SETPOINT"]          = m_SetCoolSetpointInfo;
            m_AllCommandsInfo["HVAC_MODE"]              = m_SetHVACModeInfo;
            m_AllCommandsInfo["FAN_MODE"]               = m_SetFanModeInfo;
            m_AllCommandsInfo["HOLD_MODE"]              = m_SetHoldModeInfo;
            m_AllCommandsInfo["BUTTON_ON"]              = m_ButtonsLockInfo;
            m_AllCommandsInfo["BUTTON_OFF"]             = m_ButtonsLockInfo;
            m_AllCommandsInfo["VACATION_ON"]            = m_VacationModeInfo;
            m_AllCommandsInfo["VACATION_OFF"]           = m_VacationModeInfo;

            // Init to SetScale
            CurCommand = m_SetScaleInfo;

            // Init to first thing that shows up, but disable, so code will run when we select
            SetupSetpoints();
            // Each populate call selects index 0 when the driver has modes. That raises
            // SelectedValueChanged while the guard flag is still false, so the current command
            // stays SetScale.
            PopulateSystemModeComboBox();
            PopulateFanModeComboBox();
            PopulateHoldModeComboBox();
            // Hides both the radio and its On/Off panel when the driver reports no vacation mode.
            VacationModeVisible = m_driver.HasVacationMode;

            // Init done, let RenewDisplay run now
            m_InitializationComplete = true;

            // Update the display
            UpdateCommandsControlDisplay();
        }

        // Usually thermostat will discourage user from selecting out-of-range values
        // Pathological (user hacked) cases *might* be clipped by Driver, too
        // Leave the limits set, as 32 bit signing means user might have *some* chance of selecting bad values
        // Assumption that built-in limits are different than the Composer limits
        private void SetupSetpoints()
        {
            // Heat setpoint
            updown_heatpoint.Maximum = m_driver.HeatPoint.MaxValue;
            // The limits are assigned before Value, so the current value is checked against the
            // driver's range; NumericUpDown throws ArgumentOutOfRangeException if Value falls
            // outside Minimum..Maximum.
            updown_heatpoint.Minimum = m_driver.HeatPoint.MinValue;
            updown_heatpoint.Value = m_driver.HeatPoint.CurValue;
            // Both unit labels show the driver's abbreviation in place of the designer default
            // "F".
            label_HeatSetpointScale.Text = m_driver.ScaleAbbreviation;

            // Cool setpoint
            updown_coolpoint.Maximum = m_driver.CoolPoint.MaxValue;
            updown_coolpoint.Minimum = m_driver.CoolPoint.MinValue;
            updown_coolpoint.Value = m_driver.CoolPoint.CurValue;
            label_CoolSetpointScale.Text = m_driver.ScaleAbbreviation;
        }


        /// <summary>
        /// Checks only the current command's radio, clears the rest, then pushes the command to the
        /// host. It is called from Load, from RenewDisplay and by the driver's UpdateDisplay event.
        /// </summary>
        private void UpdateCommandsControlDisplay()
        {
            // Copying code from UpdateMetaControlDisplay, but don't know if this is necessary
            if (InvokeRequired)
            {
                // When called off the UI thread, the work is queued to the control's thread and
                // this call returns at once; the queued call repeats the work there.
                BeginInvoke(new UpdateDisplayHandler(UpdateCommandsControlDisplay));
                return;
            }

            // Check all the radios
            foreach( KeyValuePair<string,TStatCommandInfo> kvp in m_AllCommandsInfo)
            {
                // Aliased keys visit the same info object several times, but every visit computes
                // the same result, so dictionary order does not change the outcome.
                kvp.Value.RadioButtonChecked = (kvp.Value == CurCommand);
            }

            // Tell Composer to update the command string
            CodeItemChanged(CodeItemType.Command, CurCommand.Description, CurCommand.Cmd.Data);
        }


        private TStatCommandInfo CurCommand
        {
            get { return m_CurrentCommand; }
            set { m_CurrentCommand = value; }
        }

        /// <summary>
        /// Uses a direct indexer lookup, so an unknown key throws KeyNotFoundException.
        /// </summary>
        private void SetCurCommand(string CommandStr)
        {
            m_CurrentCommand = m_AllCommandsInfo[CommandStr];
        }

        /// <summary>
        /// Replaces the designer's fixed items with the driver's HVAC modes and selects the first.
        /// With no modes, the radio and combo are disabled so the user cannot pick this command,
        /// whose ParamValue reads SelectedItem.
        /// </summary>
        private void PopulateSystemModeComboBox()
        {
            // In the init case, maybe we don't have yet
            HVACModeComboBox.Items.Clear();

            if (m_driver.HasHVACModes)
            {
                foreach (string curmode in m_driver.HVACModeArray)
                {
                    HVACModeComboBox.Items.Add(curmode);
                }
                // Just pick the first one
                HVACModeComboBox.SelectedIndex = 0;
            }
            else
            {
                // Default case looks this way
                rb_HVACmode.Enabled = false;
                HVACModeComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Follows the same pattern as the HVAC list, using the driver's fan modes; with none, the
        /// fan radio and combo are disabled.
        /// </summary>
        private void PopulateFanModeComboBox()
        {
            // In the init case, maybe we don't have yet
            FanModeCombobox.Items.Clear();

            if (m_driver.HasFanModes)
            {
                foreach (string curmode in m_driver.FanModeArray)
                {
                    FanModeCombobox.Items.Add(curmode);
                }
                // Just pick the first one
                FanModeCombobox.SelectedIndex = 0;
            }
            else
            {
                // Default case looks this way
                rb_FanMode.Enabled = false;
                FanModeCombobox.Enabled = false;
            }
        }

        /// <summary>
        /// Follows the same pattern for hold modes. The hold combo has no designer items, so it
        /// stays empty until it is filled here.
        /// </summary>
        private void PopulateHoldModeComboBox()
        {
            // In the init case, maybe we don't have yet
            HoldModeComboBox.Items.Clear();

            if (m_driver.HasHoldModes)
            {
                foreach (string curmode in m_driver.HoldModeArray)
                {
                    HoldModeComboBox.Items.Add(curmode);
                }
                // Just pick the first one
                HoldModeComboBox.SelectedIndex = 0;
            }
            else
            {
                // Default case looks this way
                rb_HoldMode.Enabled = false;
                HoldModeComboBox.Enabled = false;
            }
        }
        
        /// <summary>
        /// Write-only; shows or hides the vacation radio and its On/Off panel together.
        /// </summary>
        private bool VacationModeVisible
        {
            set
            {
                rb_VacationMode.Visible = value;
                panel_VacationMode.Visible = value;
            }
        }
        #endregion

        #region Events

        // The type of the sender is macked to populate a tag just for this purpose
        private void RenewDisplay(object sender, EventArgs e)
        {
            // SelectChanged seems to run on initial control load, even though nothing was selected
            if (m_InitializationComplete)
            {
                string TopLevelTag = "";

                // Every control wired to this handler is a RadioButton, ComboBox or NumericUpDown
                // with a Tag, so one of these casts supplies the key.
                RadioButton this_rb = sender as RadioButton;
                if (this_rb != null)
                {
                    TopLevelTag = this_rb.Tag.ToString();
                }
                else
                {
                    ComboBox this_combo = sender as ComboBox;
                    if (this_combo != null)
                    {
                        TopLevelTag = this_combo.Tag.ToString();
                    }
                    else
                    {
                        NumericUpDown this_updown = sender as NumericUpDown;
                        if (this_updown != null)
                        {
                            TopLevelTag = this_updown.Tag.ToString();
                        }
                    }
                }

                // Example: clicking Celsius gives Tag "CELSIUS", which selects m_SetScaleInfo. The
                // display pass then checks rb_Scale and reports "Set the units scale on NAME to
                // Celsius", because panel grouping has already unchecked Fahrenheit.
                SetCurCommand(TopLevelTag);

                UpdateCommandsControlDisplay();
            }
        }

        #endregion


        /// <summary>
        /// Links one Command to its owning radio button and to the editor that supplies its
        /// parameter; subclasses only define how the parameter text is read from their editors.
        /// </summary>
        private abstract class TStatCommandInfo
        {
            private Command m_Command;                          // Target command for this control
            private DriverCommand m_DriverCommand;              // The driver command we build from m_Command with a blank Param name
            private RadioButton m_MyRadioButton;                // Just for callback
            private string m_ParamName = "";

            /// <summary>
            /// InParamName names the static parameter that Cmd adds. InDescription should contain
            /// "INTEGER", the placeholder that Description replaces.
            /// </summary>
            public TStatCommandInfo(Command InCommand, string InParamName, string InDescription,
                                    RadioButton InMyRadioButton)
            {
                m_Command = InCommand;
                // Built once per info object; its id is the enum's integer value and its name is
                // the enum member name.
                m_DriverCommand = new DriverCommand((int)InCommand, InCommand.ToString(), InDescription, true);
                m_ParamName = InParamName;
                m_MyRadioButton = InMyRadioButton;
            }

            public Command Value
            {
                get { return m_Command; }
            }

            /// <summary>
            /// Text placed into Description; it defaults to the raw parameter value and is
            /// overridden where units are shown.
            /// </summary>
            public virtual string ParamValueDisplay
            {
                get { return ParamValue; }
            }

            /// <summary>
            /// Text sent in the driver command; it is read live from the editor on each access.
            /// </summary>
            public abstract string ParamValue
            {
                get;
            }

            /// <summary>
            /// Used by the display pass to mirror the current selection onto the owning radio
            /// button.
            /// </summary>
            public bool RadioButtonChecked
            {
                get { return m_MyRadioButton.Checked; }
                set { m_MyRadioButton.Checked = value; }
            }
            
            /// <summary>
            /// Reads ParamValue at call time, so the command reflects the editors as they are when
            /// the host is notified.
            /// </summary>
            public DriverCommand Cmd
            {
                get 
                {
                    DriverCommand dCmd = m_DriverCommand;
                    dCmd.AddStaticParameter(m_ParamName, "STRING", ParamValue);
                    return dCmd;
                }
            }

            public string Description
            {
                // Example: the HVAC info's "Set the system mode on NAME to INTEGER" becomes "Set
                // the system mode on NAME to HEAT" when HEAT is selected; NAME is left unchanged.
                get { return m_DriverCommand.RawDescription.Replace("INTEGER", ParamValueDisplay); }
            }
        }

        // Not too many params, so classes seem excessive
        // Could use some kind of virtual generic class instead

        // Binary command
        // mode types 3 (scale,buttons lock,vacations)
        private class TStatCommandInfoBool : TStatCommandInfo
        {
            private RadioButton m_TrueButton;       // If checked, Display as "True"
            private RadioButton m_FalseButton;      // If checked, display as "False"
            private string m_TrueString;
            private string m_FalseString;

            /// <summary>
            /// Maps a pair of grouped radio buttons to two strings: a checked true button yields
            /// InTrueString, and anything else yields InFalseString.
            /// </summary>
            public TStatCommandInfoBool(Command InCommand, string InParamName, string InDescription,
                                        RadioButton InMyRadioButton,
                                        RadioButton InTrueButton, RadioButton InFalseButton,
                                        string InTrueString, string InFalseString)
                : base(InCommand, InParamName, InDescription, InMyRadioButton)
            {
                m_TrueButton = InTrueButton;
                m_FalseButton = InFalseButton;
                m_TrueString = InTrueString;
                m_FalseString = InFalseString;

                // Starts each pair with the true button checked, so scale defaults to Fahrenheit
                // and both buttons lock and vacation default to On.
                m_TrueButton.Checked = true;
                m_FalseButton.Checked = false;
            }

            // Note: user code may not work if this isn't strictly "On" or "Off"
            public override string ParamValue
            {
                get { return m_TrueButton.Checked ? m_TrueString : m_FalseString; }
            }
        }

        // 2 mode types (heat set point, cool set point)
        private class TStatCommandInfoSetpoint : TStatCommandInfo
        {
            /// <summary>
            /// The spinner whose value is the setpoint in the displayed scale.
            /// </summary>
            private NumericUpDown m_MyUpDown;
            private TScale m_MasterScale;

            public TStatCommandInfoSetpoint(Command InCommand, string InParamName, string InDescription,
                                        RadioButton InMyRadioButton, NumericUpDown InMyUpDown, TScale InMasterScale)
                : base(InCommand, InParamName, InDescription, InMyRadioButton)
            {
                m_MyUpDown = InMyUpDown;
                m_MasterScale = InMasterScale;
            }

            public override string ParamValue
            {
                get
                {
                    // The cast drops any fraction; with the default of zero decimal places, the
                    // spinner holds whole numbers anyway.
                    int unconvertedVal = (int)m_MyUpDown.Value;
                    // The value sent is the scale object's NormValue of the spinner value, not the
                    // raw number shown.
                    return m_MasterScale.NormValue(unconvertedVal).ToString();
                }
            }

            public override string ParamValueDisplay
            {
                // Example: a spinner value of 72 with abbreviation "F" displays as "72F", while
                // ParamValue sends the normalised number.
                get { return m_MyUpDown.Value.ToString()+m_MasterScale.Abbreviation; }
            }
        }

        // 3 mode types (hvac mode, fan mode, hold mode)
        private class TStatCommandInfoDropdown : TStatCommandInfo
        {
            private ComboBox m_MyComboBox;

            public TStatCommandInfoDropdown(Command InCommand, string InParamName, string InDescription,
                                            RadioButton InMyRadioButton,
                                            ComboBox InMyComboBox)
                : base(InCommand, InParamName, InDescription, InMyRadioButton)
            {
                m_MyComboBox = InMyComboBox;
            }

            // WARNING: assumption that "Off","Heat","Cool","Auto" from combo box are strictly used for these commands
            public override string ParamValue
            {
                // Sends the selected item's text as listed by the driver; SelectedItem is set to
                // the first entry when the list is populated.
                get { return m_MyComboBox.SelectedItem.ToString(); }
            }
        }
    }
}
