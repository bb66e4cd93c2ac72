/*
 * Builds one thermostat condition for a designer code item, such as the temperature compared with
 * a number or a mode or state equal to a chosen entry, and reports it through CodeItemChanged. The
 * constructor asks the driver for thermostat data, and Load reads that data to fill the controls.
 * Load also creates one info object per row and maps every Tag on that row to it. Each control
 * event goes to RenewDisplay, which makes the row of the sending control current.
 * UpdateConditionalsControlDisplay then checks only that row's radio button and raises
 * CodeItemChanged with the row's description and DriverConditional.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace thermostatV2
{
    public class ConditionalsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.ICodeItemControl
    {
        private System.Windows.Forms.NumericUpDown TemperatureUpDown;
        private System.ComponentModel.Container components = null;
        private readonly Quasario.Designer.Interfaces.CodeItemType m_CodeItemType;
        private readonly Driver m_driver;
        private System.Windows.Forms.ComboBox HVACModeDropDown;
        private System.Windows.Forms.ComboBox FanModeDropDown;
        private System.Windows.Forms.NumericUpDown HeatSetpointUpDown;
        private System.Windows.Forms.NumericUpDown CoolSetpointUpDown;
        private System.Windows.Forms.RadioButton rb_HVACMode;
        private System.Windows.Forms.RadioButton rb_FanMode;
        private System.Windows.Forms.RadioButton rb_Temperature;
        private System.Windows.Forms.RadioButton rb_HeatSetpoint;
        private System.Windows.Forms.RadioButton rb_CoolSetpoint;
        private System.Windows.Forms.ComboBox cbTemperatureCondition;
        /// <summary>
        /// The row whose radio button is checked and whose description and DriverConditional are
        /// sent out; Load sets it to the temperature row, so it is never null once Load has run.
        /// </summary>
        private TStatConditionalInfo m_CurrentConditional;
        /// <summary>
        /// Maps each control Tag string to the row that owns it, so any control of a row selects
        /// that row; it is empty until Load fills it.
        /// </summary>
        private Dictionary<string, TStatConditionalInfo> m_AllConditionsInfo;
        /// <summary>
        /// One info object per row; three compare a number with an operator and the rest compare
        /// the selected drop-down text.
        /// </summary>
        private ConditionalsControl.TStatConditionalInfoUpDown m_CurrentTemperatureInfo;
        private ConditionalsControl.TStatConditionalInfoUpDown m_HeatSetpointInfo;
        private ConditionalsControl.TStatConditionalInfoUpDown m_CoolSetpointInfo;
        private ConditionalsControl.TStatConditionalInfoDropDown m_HVACModeInfo;
        private ConditionalsControl.TStatConditionalInfoDropDown m_FanModeInfo;
        private ConditionalsControl.TStatConditionalInfoDropDown m_HoldModeInfo;
        private ConditionalsControl.TStatConditionalInfoDropDown m_HVACStateInfo;
        private ConditionalsControl.TStatConditionalInfoDropDown m_FanStateInfo;
        private ConditionalsControl.TStatConditionalInfoDropDown m_VacationModeInfo;
        private System.Windows.Forms.ComboBox cbHeatSetPointCondition;
        private System.Windows.Forms.ComboBox cbCoolSetPointCondition;
        private System.Windows.Forms.RadioButton rb_HoldMode;
        private System.Windows.Forms.ComboBox HoldModeDropDown;
        private System.Windows.Forms.Label lb_TemperatureUnits;
        private System.Windows.Forms.Label lb_CoolSetpointUnits;
        private System.Windows.Forms.Label lb_HeatSetpointUnits;
        private System.Windows.Forms.RadioButton rb_FanState;
        private System.Windows.Forms.RadioButton rb_HVACState;
        private System.Windows.Forms.ComboBox FanStateDropDown;
        private System.Windows.Forms.ComboBox HVACStateDropDown;
        private System.Windows.Forms.RadioButton rb_VacationMode;
        private System.Windows.Forms.ComboBox VacationModeDropDown;
        /// <summary>
        /// Stays false while Load sets values and selected indexes, which raise ValueChanged and
        /// SelectedValueChanged; RenewDisplay ignores those events until the dictionary is filled
        /// and the info objects exist.
        /// </summary>
        private bool m_InitializationComplete = false;

        #region ICodeItemControl Members

        /// <summary>
        /// Raised on every display update with the code item type, the prefixed description and the
        /// current DriverConditional.
        /// </summary>
        public event Quasario.Designer.Interfaces.CodeItemChangedEventHandler CodeItemChanged;

        #endregion

        /// <summary>
        /// The thermostat query has to come before Load, because Load reads temperature points,
        /// scales and mode lists from the driver.
        /// </summary>
        public ConditionalsControl(Driver driver, Quasario.Designer.Interfaces.CodeItemType type)
        {
            InitializeComponent();
            m_driver = driver;
            m_CodeItemType = type;
            // Query the server for our thermostat settings.
            m_driver.QueryThermostatInfo(false);
            m_AllConditionsInfo = new Dictionary<string,TStatConditionalInfo>();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Detaches the handler that Load attached; a new delegate for the same method and
                // target compares equal, so removal works.
                m_driver.UpdateDisplay -= new UpdateDisplayHandler(UpdateConditionalsControlDisplay);

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TemperatureUpDown = new System.Windows.Forms.NumericUpDown();
            this.HVACModeDropDown = new System.Windows.Forms.ComboBox();
            this.FanModeDropDown = new System.Windows.Forms.ComboBox();
            this.HeatSetpointUpDown = new System.Windows.Forms.NumericUpDown();
            this.CoolSetpointUpDown = new System.Windows.Forms.NumericUpDown();
            this.rb_HVACMode = new System.Windows.Forms.RadioButton();
            this.rb_FanMode = new System.Windows.Forms.RadioButton();
            this.rb_Temperature = new System.Windows.Forms.RadioButton();
            this.rb_HeatSetpoint = new System.Windows.Forms.RadioButton();
            this.rb_CoolSetpoint = new System.Windows.Forms.RadioButton();
            this.cbTemperatureCondition = new System.Windows.Forms.ComboBox();
            this.cbHeatSetPointCondition = new System.Windows.Forms.ComboBox();
            this.cbCoolSetPointCondition = new System.Windows.Forms.ComboBox();
            this.rb_HoldMode = new System.Windows.Forms.RadioButton();
            this.HoldModeDropDown = new System.Windows.Forms.ComboBox();
            this.lb_TemperatureUnits = new System.Windows.Forms.Label();
            this.lb_CoolSetpointUnits = new System.Windows.Forms.Label();
            this.lb_HeatSetpointUnits = new System.Windows.Forms.Label();
            this.rb_FanState = new System.Windows.Forms.RadioButton();
            this.rb_HVACState = new System.Windows.Forms.RadioButton();
            this.FanStateDropDown = new System.Windows.Forms.ComboBox();
            this.HVACStateDropDown = new System.Windows.Forms.ComboBox();
            this.rb_VacationMode = new System.Windows.Forms.RadioButton();
            this.VacationModeDropDown = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.TemperatureUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeatSetpointUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoolSetpointUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // TemperatureUpDown
            // 
            this.TemperatureUpDown.Location = new System.Drawing.Point(224, 13);
            this.TemperatureUpDown.Name = "TemperatureUpDown";
            this.TemperatureUpDown.Size = new System.Drawing.Size(48, 20);
            this.TemperatureUpDown.TabIndex = 7;
            this.TemperatureUpDown.Tag = "TEMPERATURE_VALUE";
            this.TemperatureUpDown.ValueChanged += new System.EventHandler(this.RenewDisplay);
            this.TemperatureUpDown.Enter += new System.EventHandler(this.RenewDisplay);
            // 
            // HVACModeDropDown
            // 
            this.HVACModeDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HVACModeDropDown.Location = new System.Drawing.Point(168, 105);
            this.HVACModeDropDown.Name = "HVACModeDropDown";
            this.HVACModeDropDown.Size = new System.Drawing.Size(144, 21);
            this.HVACModeDropDown.TabIndex = 8;
            this.HVACModeDropDown.Tag = "HVAC_MODE_VALUE";
            this.HVACModeDropDown.Enter += new System.EventHandler(this.RenewDisplay);
            this.HVACModeDropDown.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // FanModeDropDown
            // 
            this.FanModeDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FanModeDropDown.Location = new System.Drawing.Point(168, 135);
            this.FanModeDropDown.Name = "FanModeDropDown";
            this.FanModeDropDown.Size = new System.Drawing.Size(144, 21);
            this.FanModeDropDown.TabIndex = 9;
            this.FanModeDropDown.Tag = "FAN_MODE_VALUE";
            this.FanModeDropDown.Enter += new System.EventHandler(this.RenewDisplay);
            this.FanModeDropDown.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // HeatSetpointUpDown
            // 
            this.HeatSetpointUpDown.Location = new System.Drawing.Point(224, 43);
            this.HeatSetpointUpDown.Name = "HeatSetpointUpDown";
            this.HeatSetpointUpDown.Size = new System.Drawing.Size(48, 20);
            this.HeatSetpointUpDown.TabIndex = 11;
            this.HeatSetpointUpDown.Tag = "HEAT_SETPOINT_VALUE";
            this.HeatSetpointUpDown.ValueChanged += new System.EventHandler(this.RenewDisplay);
            this.HeatSetpointUpDown.Enter += new System.EventHandler(this.RenewDisplay);
            // 
            // CoolSetpointUpDown
            // 
            this.CoolSetpointUpDown.Location = new System.Drawing.Point(224, 73);
            this.CoolSetpointUpDown.Name = "CoolSetpointUpDown";
            this.CoolSetpointUpDown.Size = new System.Drawing.Size(48, 20);
            this.CoolSetpointUpDown.TabIndex = 13;
            this.CoolSetpointUpDown.Tag = "COOL_SETPOINT_VALUE";
            this.CoolSetpointUpDown.ValueChanged += new System.EventHandler(this.RenewDisplay);
            this.CoolSetpointUpDown.Enter += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_HVACMode
            // 
            this.rb_HVACMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HVACMode.Location = new System.Drawing.Point(24, 103);
            this.rb_HVACMode.Name = "rb_HVACMode";
            this.rb_HVACMode.Size = new System.Drawing.Size(136, 24);
            this.rb_HVACMode.TabIndex = 14;
            this.rb_HVACMode.Tag = "IF_HVAC_MODE";
            this.rb_HVACMode.Text = "HVAC Mode is ";
            this.rb_HVACMode.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_FanMode
            // 
            this.rb_FanMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_FanMode.Location = new System.Drawing.Point(24, 133);
            this.rb_FanMode.Name = "rb_FanMode";
            this.rb_FanMode.Size = new System.Drawing.Size(136, 24);
            this.rb_FanMode.TabIndex = 15;
            this.rb_FanMode.Tag = "IF_FAN_MODE";
            this.rb_FanMode.Text = "Fan Mode is";
            this.rb_FanMode.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_Temperature
            // 
            this.rb_Temperature.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_Temperature.Location = new System.Drawing.Point(24, 13);
            this.rb_Temperature.Name = "rb_Temperature";
            this.rb_Temperature.Size = new System.Drawing.Size(136, 24);
            this.rb_Temperature.TabIndex = 17;
            this.rb_Temperature.Tag = "IF_TEMPERATURE";
            this.rb_Temperature.Text = "Temperature is ";
            this.rb_Temperature.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_HeatSetpoint
            // 
            this.rb_HeatSetpoint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HeatSetpoint.Location = new System.Drawing.Point(24, 43);
            this.rb_HeatSetpoint.Name = "rb_HeatSetpoint";
            this.rb_HeatSetpoint.Size = new System.Drawing.Size(136, 24);
            this.rb_HeatSetpoint.TabIndex = 18;
            this.rb_HeatSetpoint.Tag = "IF_HEAT_SETPOINT";
            this.rb_HeatSetpoint.Text = "Heat Set Point is ";
            this.rb_HeatSetpoint.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_CoolSetpoint
            // 
            this.rb_CoolSetpoint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_CoolSetpoint.Location = new System.Drawing.Point(24, 73);
            this.rb_CoolSetpoint.Name = "rb_CoolSetpoint";
            this.rb_CoolSetpoint.Size = new System.Drawing.Size(136, 24);
            this.rb_CoolSetpoint.TabIndex = 19;
            this.rb_CoolSetpoint.Tag = "IF_COOL_SETPOINT";
            this.rb_CoolSetpoint.Text = "Cool Set Point is ";
            this.rb_CoolSetpoint.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // cbTemperatureCondition
            // 
            this.cbTemperatureCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTemperatureCondition.Items.AddRange(new object[] {
            "=",
            ">",
            "<",
            ">=",
            "<=",
            "!="});
            this.cbTemperatureCondition.Location = new System.Drawing.Point(168, 13);
            this.cbTemperatureCondition.Name = "cbTemperatureCondition";
            this.cbTemperatureCondition.Size = new System.Drawing.Size(48, 21);
            this.cbTemperatureCondition.TabIndex = 22;
            this.cbTemperatureCondition.Tag = "TEMPERATURE_LOGIC";
            this.cbTemperatureCondition.Enter += new System.EventHandler(this.RenewDisplay);
            this.cbTemperatureCondition.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // cbHeatSetPointCondition
            // 
            this.cbHeatSetPointCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHeatSetPointCondition.Items.AddRange(new object[] {
            "=",
            ">",
            "<",
            ">=",
            "<=",
            "!="});
            this.cbHeatSetPointCondition.Location = new System.Drawing.Point(168, 43);
            this.cbHeatSetPointCondition.Name = "cbHeatSetPointCondition";
            this.cbHeatSetPointCondition.Size = new System.Drawing.Size(48, 21);
            this.cbHeatSetPointCondition.TabIndex = 23;
            this.cbHeatSetPointCondition.Tag = "HEAT_SETPOINT_LOGIC";
            this.cbHeatSetPointCondition.Enter += new System.EventHandler(this.RenewDisplay);
            this.cbHeatSetPointCondition.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // cbCoolSetPointCondition
            // 
            this.cbCoolSetPointCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCoolSetPointCondition.Items.AddRange(new object[] {
            "=",
            ">",
            "<",
            ">=",
            "<=",
            "!="});
            this.cbCoolSetPointCondition.Location = new System.Drawing.Point(168, 73);
            this.cbCoolSetPointCondition.Name = "cbCoolSetPointCondition";
            this.cbCoolSetPointCondition.Size = new System.Drawing.Size(48, 21);
            this.cbCoolSetPointCondition.TabIndex = 24;
            this.cbCoolSetPointCondition.Tag = "COOL_SETPOINT_LOGIC";
            this.cbCoolSetPointCondition.Enter += new System.EventHandler(this.RenewDisplay);
            this.cbCoolSetPointCondition.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_HoldMode
            // 
            this.rb_HoldMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HoldMode.Location = new System.Drawing.Point(24, 163);
            this.rb_HoldMode.Name = "rb_HoldMode";
            this.rb_HoldMode.Size = new System.Drawing.Size(136, 24);
            this.rb_HoldMode.TabIndex = 26;
            this.rb_HoldMode.Tag = "IF_HOLD_MODE";
            this.rb_HoldMode.Text = "Hold Mode is ";
            this.rb_HoldMode.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // HoldModeDropDown
            // 
            this.HoldModeDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HoldModeDropDown.Location = new System.Drawing.Point(168, 163);
            this.HoldModeDropDown.Name = "HoldModeDropDown";
            this.HoldModeDropDown.Size = new System.Drawing.Size(144, 21);
            this.HoldModeDropDown.TabIndex = 25;
            this.HoldModeDropDown.Tag = "HOLD_MODE_VALUE";
            this.HoldModeDropDown.Enter += new System.EventHandler(this.RenewDisplay);
            this.HoldModeDropDown.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // lb_TemperatureUnits
            // 
            this.lb_TemperatureUnits.AutoSize = true;
            this.lb_TemperatureUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_TemperatureUnits.Location = new System.Drawing.Point(279, 13);
            this.lb_TemperatureUnits.Name = "lb_TemperatureUnits";
            this.lb_TemperatureUnits.Size = new System.Drawing.Size(15, 15);
            this.lb_TemperatureUnits.TabIndex = 27;
            this.lb_TemperatureUnits.Text = "F";
            // 
            // lb_CoolSetpointUnits
            // 
            this.lb_CoolSetpointUnits.AutoSize = true;
            this.lb_CoolSetpointUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_CoolSetpointUnits.Location = new System.Drawing.Point(278, 73);
            this.lb_CoolSetpointUnits.Name = "lb_CoolSetpointUnits";
            this.lb_CoolSetpointUnits.Size = new System.Drawing.Size(15, 15);
            this.lb_CoolSetpointUnits.TabIndex = 28;
            this.lb_CoolSetpointUnits.Text = "F";
            // 
            // lb_HeatSetpointUnits
            // 
            this.lb_HeatSetpointUnits.AutoSize = true;
            this.lb_HeatSetpointUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_HeatSetpointUnits.Location = new System.Drawing.Point(278, 43);
            this.lb_HeatSetpointUnits.Name = "lb_HeatSetpointUnits";
            this.lb_HeatSetpointUnits.Size = new System.Drawing.Size(15, 15);
            this.lb_HeatSetpointUnits.TabIndex = 29;
            this.lb_HeatSetpointUnits.Text = "F";
            // 
            // rb_FanState
            // 
            this.rb_FanState.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_FanState.Location = new System.Drawing.Point(24, 220);
            this.rb_FanState.Name = "rb_FanState";
            this.rb_FanState.Size = new System.Drawing.Size(136, 24);
            this.rb_FanState.TabIndex = 33;
            this.rb_FanState.Tag = "IF_FAN_STATE";
            this.rb_FanState.Text = "Fan State is";
            this.rb_FanState.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_HVACState
            // 
            this.rb_HVACState.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HVACState.Location = new System.Drawing.Point(24, 190);
            this.rb_HVACState.Name = "rb_HVACState";
            this.rb_HVACState.Size = new System.Drawing.Size(136, 24);
            this.rb_HVACState.TabIndex = 32;
            this.rb_HVACState.Tag = "IF_HVAC_STATE";
            this.rb_HVACState.Text = "HVAC State is ";
            this.rb_HVACState.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // FanStateDropDown
            // 
            this.FanStateDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FanStateDropDown.Location = new System.Drawing.Point(168, 222);
            this.FanStateDropDown.Name = "FanStateDropDown";
            this.FanStateDropDown.Size = new System.Drawing.Size(144, 21);
            this.FanStateDropDown.TabIndex = 31;
            this.FanStateDropDown.Tag = "FAN_STATE_VALUE";
            this.FanStateDropDown.Enter += new System.EventHandler(this.RenewDisplay);
            this.FanStateDropDown.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // HVACStateDropDown
            // 
            this.HVACStateDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HVACStateDropDown.Location = new System.Drawing.Point(168, 192);
            this.HVACStateDropDown.Name = "HVACStateDropDown";
            this.HVACStateDropDown.Size = new System.Drawing.Size(144, 21);
            this.HVACStateDropDown.TabIndex = 30;
            this.HVACStateDropDown.Tag = "HVAC_STATE_VALUE";
            this.HVACStateDropDown.Enter += new System.EventHandler(this.RenewDisplay);
            this.HVACStateDropDown.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // rb_VacationMode
            // 
            this.rb_VacationMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_VacationMode.Location = new System.Drawing.Point(24, 250);
            this.rb_VacationMode.Name = "rb_VacationMode";
            this.rb_VacationMode.Size = new System.Drawing.Size(136, 24);
            this.rb_VacationMode.TabIndex = 35;
            this.rb_VacationMode.Tag = "IF_VACATION_MODE";
            this.rb_VacationMode.Text = "Vacation Mode is";
            this.rb_VacationMode.Click += new System.EventHandler(this.RenewDisplay);
            // 
            // VacationModeDropDown
            // 
            this.VacationModeDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VacationModeDropDown.Location = new System.Drawing.Point(168, 252);
            this.VacationModeDropDown.Name = "VacationModeDropDown";
            this.VacationModeDropDown.Size = new System.Drawing.Size(144, 21);
            this.VacationModeDropDown.TabIndex = 34;
            this.VacationModeDropDown.Tag = "VACATION_MODE_VALUE";
            this.VacationModeDropDown.Enter += new System.EventHandler(this.RenewDisplay);
            this.VacationModeDropDown.SelectedValueChanged += new System.EventHandler(this.RenewDisplay);
            // 
            // ConditionalsControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.rb_VacationMode);
            this.Controls.Add(this.VacationModeDropDown);
            this.Controls.Add(this.rb_FanState);
            this.Controls.Add(this.rb_HVACState);
            this.Controls.Add(this.FanStateDropDown);
            this.Controls.Add(this.HVACStateDropDown);
            this.Controls.Add(this.lb_HeatSetpointUnits);
            this.Controls.Add(this.lb_CoolSetpointUnits);
            this.Controls.Add(this.lb_TemperatureUnits);
            this.Controls.Add(this.rb_HoldMode);
            this.Controls.Add(this.HoldModeDropDown);
            this.Controls.Add(this.cbCoolSetPointCondition);
            this.Controls.Add(this.cbHeatSetPointCondition);
            this.Controls.Add(this.cbTemperatureCondition);
            this.Controls.Add(this.rb_CoolSetpoint);
            this.Controls.Add(this.rb_HeatSetpoint);
            this.Controls.Add(this.rb_Temperature);
            this.Controls.Add(this.rb_FanMode);
            this.Controls.Add(this.rb_HVACMode);
            this.Controls.Add(this.CoolSetpointUpDown);
            this.Controls.Add(this.HeatSetpointUpDown);
            this.Controls.Add(this.FanModeDropDown);
            this.Controls.Add(this.HVACModeDropDown);
            this.Controls.Add(this.TemperatureUpDown);
            this.Name = "ConditionalsControl";
            this.Size = new System.Drawing.Size(360, 299);
            this.Load += new System.EventHandler(this.ConditionalsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TemperatureUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeatSetpointUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CoolSetpointUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Chooses the prefix from the code item type: WhileLoopStart gives "While ", any other
        /// type gives "If ". For example "the Fan mode on NAME is Auto" becomes "If the Fan mode on
        /// NAME is Auto".
        /// </summary>
        private string Prepend(string RawString)
        {
            return (((m_CodeItemType == Quasario.Designer.Interfaces.CodeItemType.WhileLoopStart) ? "While " : "If ") + RawString);
        }

        /// <summary>
        /// Runs once, when the control loads. It subscribes to driver updates, builds the row
        /// objects, fills the controls, and only then turns on event handling and pushes a first
        /// update.
        /// </summary>
        private void ConditionalsControl_Load(object sender, System.EventArgs e)
        {
            // From here on, driver updates can arrive at any time and may come from another
            // thread, which UpdateConditionalsControlDisplay handles.
            m_driver.UpdateDisplay += new UpdateDisplayHandler(UpdateConditionalsControlDisplay);

            // Set up our list classes to hold our conditional info.
            m_CurrentTemperatureInfo = new TStatConditionalInfoUpDown(Conditional.IF_TEMPERATURE, "the Temperature on NAME is LOGIC INTEGER", rb_Temperature, "TEMPERATURE", cbTemperatureCondition, TemperatureUpDown, m_driver.MasterScale);
            // The up-down rows carry the driver's MasterScale so that the displayed value can be
            // normalised when the condition is built.
            m_HeatSetpointInfo = new TStatConditionalInfoUpDown(Conditional.IF_HEAT_SETPOINT, "the Heat set point on NAME is LOGIC INTEGER", rb_HeatSetpoint, "TEMPERATURE", cbHeatSetPointCondition, HeatSetpointUpDown, m_driver.MasterScale);
            m_CoolSetpointInfo = new TStatConditionalInfoUpDown(Conditional.IF_COOL_SETPOINT, "the Cool set point on NAME is LOGIC INTEGER", rb_CoolSetpoint, "TEMPERATURE", cbCoolSetPointCondition, CoolSetpointUpDown, m_driver.MasterScale);
            m_HVACModeInfo = new TStatConditionalInfoDropDown(Conditional.IF_HVAC_MODE, "the HVAC mode on NAME is INTEGER", rb_HVACMode, "MODE", HVACModeDropDown);
            m_FanModeInfo = new TStatConditionalInfoDropDown(Conditional.IF_FAN_MODE, "the Fan mode on NAME is INTEGER", rb_FanMode, "MODE", FanModeDropDown);
            m_HoldModeInfo = new TStatConditionalInfoDropDown(Conditional.IF_HOLD_MODE, "the Hold mode on NAME is INTEGER", rb_HoldMode, "MODE", HoldModeDropDown);
            m_HVACStateInfo = new TStatConditionalInfoDropDown(Conditional.IF_HVAC_STATE, "the HVAC state on NAME is INTEGER", rb_HVACState, "STATE", HVACStateDropDown);
            m_FanStateInfo = new TStatConditionalInfoDropDown(Conditional.IF_FAN_STATE, "the Fan state on NAME is INTEGER", rb_FanState, "STATE", FanStateDropDown);
            m_VacationModeInfo = new TStatConditionalInfoDropDown(Conditional.IF_VACATION_MODE, "the Vacation mode on NAME is INTEGER", rb_VacationMode, "MODE", VacationModeDropDown);

            // Each key must equal a control Tag set in InitializeComponent. A Conditional name
            // such as IF_TEMPERATURE matches the radio button Tag, and the LOGIC and VALUE keys
            // match the combo box and up-down Tags. A Tag missing here makes the lookup in
            // SetCurConditional fail.
            m_AllConditionsInfo[Conditional.IF_TEMPERATURE.ToString()] = m_CurrentTemperatureInfo;
            m_AllConditionsInfo["TEMPERATURE_LOGIC"] = m_CurrentTemperatureInfo;
            m_AllConditionsInfo["TEMPERATURE_VALUE"] = m_CurrentTemperatureInfo;

            m_AllConditionsInfo[Conditional.IF_HEAT_SETPOINT.ToString()] = m_HeatSetpointInfo;
            m_AllConditionsInfo["HEAT_SETPOINT_LOGIC"] = m_HeatSetpointInfo;
            m_AllConditionsInfo["HEAT_SETPOINT_VALUE"] = m_HeatSetpointInfo;

            m_AllConditionsInfo[Conditional.IF_COOL_SETPOINT.ToString()] = m_CoolSetpointInfo;
            m_AllConditionsInfo["COOL_SETPOINT_LOGIC"] = m_CoolSetpointInfo;
            m_AllConditionsInfo["COOL_SETPOINT_VALUE"] = m_CoolSetpointInfo;

            m_AllConditionsInfo[Conditional.IF_HVAC_MODE.ToString()] = m_HVACModeInfo;
            m_AllConditionsInfo["HVAC_MODE_VALUE"] = m_HVACModeInfo;

            m_AllConditionsInfo[Conditional.IF_FAN_MODE.ToString()] = m_FanModeInfo;
            m_AllConditionsInfo["FAN_MODE_VALUE"] = m_FanModeInfo;

            m_AllConditionsInfo[Conditional.IF_HOLD_MODE.ToString()] = m_HoldModeInfo;
            m_AllConditionsInfo["HOLD_MODE_VALUE"] = m_HoldModeInfo;

            m_AllConditionsInfo[Conditional.IF_HVAC_STATE.ToString()] = m_HVACStateInfo;
            m_AllConditionsInfo["HVAC_STATE_VALUE"] = m_HVACStateInfo;

            m_AllConditionsInfo[Conditional.IF_FAN_STATE.ToString()] = m_FanStateInfo;
            m_AllConditionsInfo["FAN_STATE_VALUE"] = m_FanStateInfo;

            m_AllConditionsInfo[Conditional.IF_VACATION_MODE.ToString()] = m_VacationModeInfo;
            m_AllConditionsInfo["VACATION_MODE_VALUE"] = m_VacationModeInfo;

            // make the current one checked
            CurConditional = m_CurrentTemperatureInfo;

            // Populate the data for the conditionals.
            SetupTemperatureConditionals();
            // Each populate method either lists the driver's entries and selects the first one, or
            // disables the row when the driver has none.
            PopulateHVACModeComboBox();
            PopulateFanModeComboBox();
            PopulateHoldModeComboBox();
            PopulateHVACStateComboBox();
            PopulateFanStateComboBox();
            PopulateVacationModeComboBox();

            // Set only after every control holds its starting value, so the selection changes made
            // during loading do not switch the current row.
            m_InitializationComplete = true;

            // Sends the starting temperature condition out at once, so the code item has a value
            // before the user touches anything.
            UpdateConditionalsControlDisplay();
        }

        /// <summary>
        /// Acts as the driver's UpdateDisplay handler and is also called directly after each user
        /// change.
        /// </summary>
        private void UpdateConditionalsControlDisplay()
        {
            // When the driver raises the update from a worker thread, the call is queued onto the
            // control's UI thread and this pass returns.
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateDisplayHandler(UpdateConditionalsControlDisplay));
                return;
            }
            // Several keys point to the same row object, so one row is visited several times; only
            // the current row gets Checked = true.
            foreach (KeyValuePair<string, TStatConditionalInfo> item in m_AllConditionsInfo)
            {
                item.Value.RadioButtonChecked = (item.Value == CurConditional);
            }
            // Description and Cond are read when the event is raised, so they reflect the
            // operator, value or selection shown at that moment.
            CodeItemChanged(m_CodeItemType, Prepend(CurConditional.Description), CurConditional.Cond.Data);
        }

        private TStatConditionalInfo CurConditional
        {
            get
            {
                return m_CurrentConditional;	
            }
            set
            {
                m_CurrentConditional = value;
            }
        }

        /// <summary>
        /// Any control's Tag resolves to its row, so changing the operator or the value of a row
        /// also makes that row current.
        /// </summary>
        private void SetCurConditional(string CondString)
        {
            m_CurrentConditional = m_AllConditionsInfo[CondString];
        }

        /// <summary>
        /// Sets the range of each up-down box before its value, because a NumericUpDown rejects a
        /// Value outside Minimum..Maximum.
        /// </summary>
        private void SetupTemperatureConditionals()
        {
            // Set the value we will be checking against
            TemperatureUpDown.Maximum = (decimal)m_driver.CurrentTemperaturePoint.MaxValue;
            TemperatureUpDown.Minimum = (decimal)m_driver.CurrentTemperaturePoint.MinValue;
            // The driver's point values are cast to decimal as the NumericUpDown requires.
            TemperatureUpDown.Value = (decimal)m_driver.CurrentTemperaturePoint.CurValue;
            lb_TemperatureUnits.Text = m_driver.ScaleAbbreviation;
            m_CurrentTemperatureInfo.UnitsString = m_driver.ScaleAbbreviation;

            // Heat Setpoint..if we CAN heat
            HeatSetpointUpDown.Maximum = (decimal)m_driver.HeatPoint.MaxValue;  
            HeatSetpointUpDown.Minimum = (decimal)m_driver.HeatPoint.MinValue;
            HeatSetpointUpDown.Value = (decimal)m_driver.HeatPoint.CurValue; 
            lb_HeatSetpointUnits.Text = m_driver.ScaleAbbreviation;
            m_HeatSetpointInfo.UnitsString = m_driver.ScaleAbbreviation;
            // Disables the whole heat row when the driver reports that it cannot heat; the values
            // above are still loaded.
            rb_HeatSetpoint.Enabled = cbHeatSetPointCondition.Enabled = HeatSetpointUpDown.Enabled = m_driver.CanHeat;

            // Cool Setpoint..if we CAN cool
            CoolSetpointUpDown.Maximum = (decimal)m_driver.CoolPoint.MaxValue;  
            CoolSetpointUpDown.Minimum = (decimal)m_driver.CoolPoint.MinValue;
            CoolSetpointUpDown.Value = (decimal)m_driver.CoolPoint.CurValue;
            lb_CoolSetpointUnits.Text = m_driver.ScaleAbbreviation;
            m_CoolSetpointInfo.UnitsString = m_driver.ScaleAbbreviation;
            rb_CoolSetpoint.Enabled = cbCoolSetPointCondition.Enabled = CoolSetpointUpDown.Enabled = m_driver.CanCool;
        }

        /// <summary>
        /// Expects HVACModeArray to hold at least one entry when HasHVACModes is true, because
        /// index 0 is then selected.
        /// </summary>
        private void PopulateHVACModeComboBox()
        {
            // Set the value we will be checking against
            HVACModeDropDown.Items.Clear();
            if (m_driver.HasHVACModes)
            {
                foreach(string str in m_driver.HVACModeArray)
                {
                    HVACModeDropDown.Items.Add(str);
                }

                // Selecting index 0 raises SelectedValueChanged, which RenewDisplay ignores during
                // loading.
                HVACModeDropDown.SelectedIndex = 0;
            }
            else
            {
                // Disabling the radio button means the user cannot choose this row.
                rb_HVACMode.Enabled = false;
                HVACModeDropDown.Enabled = false;
            }
        }

        /// <summary>
        /// Works like the HVAC mode method, using the driver's fan mode flag and list.
        /// </summary>
        private void PopulateFanModeComboBox()
        {
            // Set the value we will be checking against
            FanModeDropDown.Items.Clear();
            if (m_driver.HasFanModes)
            {
                foreach(string str in m_driver.FanModeArray)
                {
                    FanModeDropDown.Items.Add(str);
                }

                FanModeDropDown.SelectedIndex = 0;
            }
            else
            {
                rb_FanMode.Enabled = false;
                FanModeDropDown.Enabled = false;
            }
        }

        /// <summary>
        /// Works like the HVAC mode method, using the driver's hold mode flag and list.
        /// </summary>
        private void PopulateHoldModeComboBox()
        {
            // Set the value we will be checking against
            HoldModeDropDown.Items.Clear();
            if (m_driver.HasHoldModes)
            {
                foreach (string str in m_driver.HoldModeArray)
                {
                    HoldModeDropDown.Items.Add(str);
                }

                HoldModeDropDown.SelectedIndex = 0;
            }
            else
            {
                rb_HoldMode.Enabled = false;
                HoldModeDropDown.Enabled = false;
            }
        }

        /// <summary>
        /// Works like the HVAC mode method, using the driver's HVAC state flag and HVacStateArray.
        /// </summary>
        private void PopulateHVACStateComboBox()
        {
            // Set the value we will be checking against
            HVACStateDropDown.Items.Clear();
            if (m_driver.HasHVACStates)
            {
                foreach (string str in m_driver.HVacStateArray)
                {
                    HVACStateDropDown.Items.Add(str);
                }

                HVACStateDropDown.SelectedIndex = 0;
            }
            else
            {
                rb_HVACState.Enabled = false;
                HVACStateDropDown.Enabled = false;
            }
        }

        /// <summary>
        /// Works like the HVAC mode method, using the driver's fan state flag and list.
        /// </summary>
        private void PopulateFanStateComboBox()
        {
            // Set the value we will be checking against
            FanStateDropDown.Items.Clear();
            if (m_driver.HasFanStates)
            {
                foreach (string str in m_driver.FanStateArray)
                {
                    FanStateDropDown.Items.Add(str);
                }

                FanStateDropDown.SelectedIndex = 0;
            }
            else
            {
                rb_FanState.Enabled = false;
                FanStateDropDown.Enabled = false;
            }
        }

        /// <summary>
        /// Works like the HVAC mode method, using HasVacationMode and VacationModeArray.
        /// </summary>
        private void PopulateVacationModeComboBox()
        {
            // Set the value we will be checking against
            VacationModeDropDown.Items.Clear();
            if (m_driver.HasVacationMode)
            {
                foreach (string str in m_driver.VacationModeArray)
                {
                    VacationModeDropDown.Items.Add(str);
                }

                VacationModeDropDown.SelectedIndex = 0;
            }
            else
            {
                rb_VacationMode.Enabled = false;
                VacationModeDropDown.Enabled = false;
            }
        }

        /// <summary>
        /// Shared handler for radio button clicks, Enter on every input, and value or selection
        /// changes. It reads the sender's Tag and makes the matching row current.
        /// </summary>
        private void RenewDisplay(object sender, System.EventArgs e)
        {
            // Events raised by InitializeComponent and Load arrive before the rows exist and are
            // dropped here.
            if (m_InitializationComplete)
            {
                string TagString = "";
                // Each control type is tested in turn, because only radio buttons, combo boxes and
                // up-down boxes carry the Tag keys.
                RadioButton TempRadButt = sender as RadioButton;
                if (TempRadButt != null)
                {
                    TagString = TempRadButt.Tag.ToString();
                }
                else
                {
                    ComboBox TempComboBox = sender as ComboBox;
                    if (TempComboBox != null)
                    {
                        TagString = TempComboBox.Tag.ToString();
                    }
                    else
                    {
                        NumericUpDown TempNUpDown = sender as NumericUpDown;
                        if (TempNUpDown != null)
                        {
                            TagString = TempNUpDown.Tag.ToString();
                        }
                    }
                }
                // The Tag must be a key from Load; an unmatched or empty Tag has no row in the
                // dictionary.
                SetCurConditional(TagString);
                UpdateConditionalsControlDisplay();
            }
        }

        #region Private Classes

        /// <summary>
        /// Base for one row: the radio button that marks it and a DriverConditional made from its
        /// Conditional. It also keeps the description template, with NAME and INTEGER (plus LOGIC
        /// for numbers), and the name of the parameter sent with the value.
        /// </summary>
        private abstract class TStatConditionalInfo
        {
            /// <summary>
            /// Built once per row in the constructor; the Cond getters in subclasses add the
            /// current value to it before returning it.
            /// </summary>
            protected Quasario.Common.Driver.DriverConditional m_DriverConditional;
            private System.Windows.Forms.RadioButton m_MyRadioButton;
            private string m_DescriptionString;
            protected string m_ParamName;

            public TStatConditionalInfo(Conditional InMyConditional, string InDescription, RadioButton InMyRadioButton, string InParamName)
            {
                m_MyRadioButton = InMyRadioButton;
                // The conditional's id is the enum's integer value, its name is the enum name such
                // as IF_FAN_MODE, and the unfilled template is its description.
                m_DriverConditional = new Quasario.Common.Driver.DriverConditional((int)InMyConditional, InMyConditional.ToString(), InDescription);
                m_DescriptionString = InDescription;
                m_ParamName = InParamName;
            }
            /// <summary>
            /// Lets UpdateConditionalsControlDisplay check or clear the row without knowing which
            /// radio button belongs to it.
            /// </summary>
            public bool RadioButtonChecked
            {
                get
                {
                    return m_MyRadioButton.Checked;
                }
                set
                {
                    m_MyRadioButton.Checked = value;
                }
            }

            public string DescriptionString
            {
                get
                {
                    return m_DescriptionString;
                }
            }

            /// <summary>
            /// Each read builds the condition from the row's current control values.
            /// </summary>
            public abstract Quasario.Common.Driver.DriverConditional Cond
            {
                get;
            }
            public abstract string Description
            {
                get;
            }
        }

        /// <summary>
        /// Row that compares a number with an operator; the operator comes from a logic combo box
        /// and the number from a NumericUpDown.
        /// </summary>
        private class TStatConditionalInfoUpDown : TStatConditionalInfo
        {
            private ComboBox m_LogicComboBox;
            private NumericUpDown m_ValueUpDown;
            private Quasario.Common.Driver.TScale m_MasterScale;
            /// <summary>
            /// Replaced by SetupTemperatureConditionals with the driver's scale abbreviation.
            /// </summary>
            private string m_UnitsString = "F";

            public TStatConditionalInfoUpDown(Conditional InMyConditional, string Description, RadioButton InMyRadioButton,
                                               string InParamName, ComboBox InLogicComboBox, NumericUpDown InValueUpDown, Quasario.Common.Driver.TScale InMasterScale)
                : base(InMyConditional, Description, InMyRadioButton, InParamName)
            {
                m_LogicComboBox = InLogicComboBox;
                m_ValueUpDown = InValueUpDown;
                m_MasterScale = InMasterScale;

                // Setup our Logic ComboBox data
                m_LogicComboBox.Items.Clear();
                // Replaces the plain symbols that InitializeComponent put in this combo box with
                // TStatLogic items. Each item keeps the symbol shown in the list, the phrase used
                // in the description, and the name used for ConditionLogic.
                m_LogicComboBox.Items.Add(new TStatLogic("==", "Equal To", "EQUAL"));
                m_LogicComboBox.Items.Add(new TStatLogic("!=", "Not Equal To", "NOT_EQUAL"));
                m_LogicComboBox.Items.Add(new TStatLogic("<", "Less Than", "LESS_THAN"));
                m_LogicComboBox.Items.Add(new TStatLogic(">", "Greater Than", "GREATER_THAN"));
                m_LogicComboBox.Items.Add(new TStatLogic("<=", "Less Than Or Equal To", "LESS_THAN_OR_EQUAL"));
                m_LogicComboBox.Items.Add(new TStatLogic(">=", "Greater Than Or Equal To", "GREATER_THAN_OR_EQUAL"));
                // Starts every numeric row on "==", the first item added.
                m_LogicComboBox.SelectedIndex = 0;
            }

            /// <summary>
            /// Fills the template for display. For example, with "Greater Than" chosen, 72 in the
            /// box and units "F", "the Temperature on NAME is LOGIC INTEGER" becomes "the
            /// Temperature on NAME is Greater Than 72F". NAME stays in the text.
            /// </summary>
            public override string Description
            {
                get
                {
                    // SelectedItem holds a TStatLogic because the constructor filled the list and
                    // selected index 0.
                    TStatLogic theLogic = m_LogicComboBox.SelectedItem as TStatLogic;
                    string BaseString = DescriptionString.Replace("LOGIC", theLogic.DisplayStr);
                    return (BaseString.Replace("INTEGER", m_ValueUpDown.Value.ToString()) + UnitsString);
                }
            }

            public string UnitsString
            {
                get
                {
                    return m_UnitsString;
                }
                set
                {
                    m_UnitsString = value;
                }
            }

            /// <summary>
            /// The displayed value, cast to int (a decimal cast drops the fraction), passed through
            /// the driver's master scale, and sent as text.
            /// </summary>
            private string ParamValue
            {
                get
                {
                    return m_MasterScale.NormValue((int)m_ValueUpDown.Value).ToString();
                }
            }

            /// <summary>
            /// Sets the condition logic from the selected operator's name, such as GREATER_THAN. It
            /// then adds the value as a STRING parameter named by m_ParamName ("TEMPERATURE" for
            /// all three numeric rows).
            /// </summary>
            public override Quasario.Common.Driver.DriverConditional Cond
            {
                get
                {
                    TStatLogic theLogic = m_LogicComboBox.SelectedItem as TStatLogic;
                    Quasario.Common.Driver.DriverConditional DrvCond = m_DriverConditional;
                    DrvCond.Condition = new Quasario.Common.ConditionLogic(theLogic.DefinitionStr);
                    DrvCond.AddStaticParameter(m_ParamName, "STRING", ParamValue);
                    return DrvCond;
                }
            }

            /// <summary>
            /// One comparison operator with its list symbol, its description phrase and its
            /// ConditionLogic name.
            /// </summary>
            private class TStatLogic
            {
                private string m_DropDownStr;
                private string m_DisplayStr;
                private string m_DefinitionStr;

                public TStatLogic(string InDropDownStr, string InDispStr, string InDefStr)
                {
                    m_DropDownStr = InDropDownStr;
                    m_DisplayStr = InDispStr;
                    m_DefinitionStr = InDefStr;
                }

                public string DisplayStr
                {
                    get
                    {
                        return m_DisplayStr;
                    }
                }

                public string DefinitionStr
                {
                    get
                    {
                        return m_DefinitionStr;   
                    }
                }

                /// <summary>
                /// The ComboBox shows an item's ToString text, so the list shows "==", "&lt;" and
                /// so on.
                /// </summary>
                public override string ToString()
                {
                    return m_DropDownStr;             // only put DropDownStr in ComboBox, not all data(class function called in place of ToString)
                }
            }
        }

        /// <summary>
        /// Row that tests for equality with an entry chosen from a combo box filled from one of the
        /// driver's mode or state lists.
        /// </summary>
        private class TStatConditionalInfoDropDown : TStatConditionalInfo 
        {
            private ComboBox m_MyComboBox;

            public TStatConditionalInfoDropDown(Conditional InMyConditional, string Description, RadioButton InMyRadioButton, 
                                                string InParamName, ComboBox InComboBox) : 
                        base(InMyConditional, Description, InMyRadioButton, InParamName)
            {
                m_MyComboBox = InComboBox;
            }

            /// <summary>
            /// The selected entry as text; the populate methods select index 0, so it is set for
            /// any enabled row.
            /// </summary>
            private string CurSelection
            {
                get
                {
                    return m_MyComboBox.SelectedItem.ToString();
                }
            }

            /// <summary>
            /// Replaces INTEGER with the chosen entry. For example, "the Hold mode on NAME is
            /// INTEGER" with "Permanent" selected gives "the Hold mode on NAME is Permanent".
            /// </summary>
            public override string Description
            {
                get
                {
                    return DescriptionString.Replace("INTEGER", CurSelection);
                }
            }

            /// <summary>
            /// Sets no ConditionLogic and adds the selected text as a STRING parameter named "MODE"
            /// or "STATE", as given to the constructor in Load.
            /// </summary>
            public override Quasario.Common.Driver.DriverConditional Cond
            {
                get
                {
                    Quasario.Common.Driver.DriverConditional DrvCond = m_DriverConditional;
                    DrvCond.AddStaticParameter(m_ParamName, "STRING", CurSelection);
                    return DrvCond;
                }
            }
        }

        #endregion

    }
}
