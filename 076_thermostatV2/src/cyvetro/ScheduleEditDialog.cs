/*
 * Edits the pending values of one schedule entry. Load copies the entry's setpoint limits and
 * pending values into the controls. OK writes the controls back into the entry's Pending
 * properties. The Apply-to radio buttons write straight into the ApplyTo object passed in by the
 * caller, so the caller sees a choice even if the dialog is cancelled. The heat and cool up-downs
 * correct each other so that cool stays at least 3 above heat when the heat scale is Fahrenheit,
 * and 2 above otherwise.
 */
using System;
using System.Windows.Forms;

namespace thermostatV2.cyvetro
{
    public partial class ScheduleEditDialog : Form
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used; Load, OK and the setpoint
        /// handlers then do nothing with it.
        /// </summary>
        private readonly ScheduleEntry m_TargetEntry = null;
        private ApplyTo m_ApplyTo = null;

        public ScheduleEditDialog() {
            InitializeComponent();
            this.m_ApplyTo = new ApplyTo();
        }

        /// <summary>
        /// InApplyTo is kept by reference, not copied, and the radio-button handlers change it in
        /// place.
        /// </summary>
        public ScheduleEditDialog(ScheduleEntry InTargetEntry, ApplyTo InApplyTo) {
            InitializeComponent();
            this.m_TargetEntry = InTargetEntry;
            this.m_ApplyTo = InApplyTo;
        }

        private void bu_Cancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Both time and setpoints are cast to int. The time up-down steps by 15 up to 1425, and
        /// TimeToString formats that number.
        /// </summary>
        private void bu_OK_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
            if (null != m_TargetEntry) {
                m_TargetEntry.PendingEnableFlag = this.ck_IsEnabled.Checked;
                m_TargetEntry.PendingHeatValue = (int)this.ud_HeatSetpoint.Value;
                m_TargetEntry.PendingCoolValue = (int)this.ud_CoolSetpoint.Value;
                m_TargetEntry.PendingEntryTime = (int)this.ud_ScheduleTime.Value;
            }
            this.Close();
        }

        private void ScheduleEditDialog_Load(object sender, EventArgs e) {
            if (null == m_TargetEntry) {
                return;
            }
            this.lb_DayOfWeek.Text = m_TargetEntry.DisplayDayOfWeek;
            this.lb_EntryName.Text = m_TargetEntry.EntryName;
            this.lb_HeatUnits.Text = m_TargetEntry.HeatSetpoint.UnitsAbbreviation;
            this.lb_CoolUnits.Text = m_TargetEntry.CoolSetpoint.UnitsAbbreviation;
            // Limits are set before the values because NumericUpDown rejects a Value outside
            // Minimum..Maximum.
            this.ud_HeatSetpoint.Maximum = m_TargetEntry.HeatSetpoint.MaxValue;
            this.ud_HeatSetpoint.Minimum = m_TargetEntry.HeatSetpoint.MinValue;
            this.ud_CoolSetpoint.Maximum = m_TargetEntry.CoolSetpoint.MaxValue;
            this.ud_CoolSetpoint.Minimum = m_TargetEntry.CoolSetpoint.MinValue;
            this.ud_HeatSetpoint.Value = m_TargetEntry.PendingHeatValue;
            this.ud_CoolSetpoint.Value = m_TargetEntry.PendingCoolValue;
            this.ud_ScheduleTime.Value = m_TargetEntry.PendingEntryTime;
            this.ck_IsEnabled.Checked = m_TargetEntry.PendingEnableFlag;
            this.rb_ApplyWeekDay.Text = m_TargetEntry.IsWeekEnd ? "Weekends" : "Weekdays";
            this.rb_ApplyCurrentDay.Checked = m_ApplyTo.Value == ApplyTo.ScheduleApplyTo.CURRENT_DAY;
            // WEEKDAYS and WEEKENDS both select the middle button, whose caption follows
            // IsWeekEnd.
            this.rb_ApplyWeekDay.Checked = m_ApplyTo.Value == ApplyTo.ScheduleApplyTo.WEEKDAYS || m_ApplyTo.Value == ApplyTo.ScheduleApplyTo.WEEKENDS;
            this.rb_ApplyEntireWeek.Checked = m_ApplyTo.Value == ApplyTo.ScheduleApplyTo.ENTIRE_WEEK;
            // Called directly because ValueChanged does not fire when the pending time equals the
            // current value, which would leave the designer placeholder text showing.
            this.DisplayTimeText();
        }


        private void DisplayTimeText() {
            if (null == m_TargetEntry) {
                return;
            }
            this.tb_ScheduleTime.Text = m_TargetEntry.TimeToString((int)this.ud_ScheduleTime.Value);
        }

        private void ud_ScheduleTime_ValueChanged(object sender, EventArgs e) {
            DisplayTimeText();
        }

        private void rb_ApplyCurrentDay_Click(object sender, EventArgs e) {
            m_ApplyTo.Value = ApplyTo.ScheduleApplyTo.CURRENT_DAY;
        }

        private void rb_ApplyWeekDay_Click(object sender, EventArgs e) {
            // The middle button stores WEEKENDS for a weekend entry and WEEKDAYS otherwise.
            m_ApplyTo.Value = (null != m_TargetEntry && m_TargetEntry.IsWeekEnd) ? ApplyTo.ScheduleApplyTo.WEEKENDS : ApplyTo.ScheduleApplyTo.WEEKDAYS;
        }

        private void rb_ApplyEntireWeek_Click(object sender, EventArgs e) {
            m_ApplyTo.Value = ApplyTo.ScheduleApplyTo.ENTIRE_WEEK;
        }

        private void ud_HeatSetpoint_ValueChanged(object sender, EventArgs e) {
            if (null == m_TargetEntry) {
                return;
            }
            // Example in Fahrenheit with cool maximum 85: heat raised to 84 gives 87 for cool, so
            // cool is clamped to 85. Setting cool re-enters the cool handler, which lowers heat to
            // 82. The checks that follow then find the gap already holds, so the recursion stops.
            int DegreesIncrement = m_TargetEntry.HeatSetpoint.Scale.IsFahrenheit ? 3 : 2;
            decimal pendingCoolValue = ud_HeatSetpoint.Value + DegreesIncrement;
            if (ud_CoolSetpoint.Value < pendingCoolValue) {
                ud_CoolSetpoint.Value = pendingCoolValue > ud_CoolSetpoint.Maximum ? ud_CoolSetpoint.Maximum : pendingCoolValue;
                decimal pendingHeatValue = ud_CoolSetpoint.Value - DegreesIncrement;
                if (ud_HeatSetpoint.Value > pendingHeatValue) {
                    ud_HeatSetpoint.Value = pendingHeatValue < ud_HeatSetpoint.Minimum ? ud_HeatSetpoint.Minimum : pendingHeatValue;
                }
            }
        }

        private void ud_CoolSetpoint_ValueChanged(object sender, EventArgs e) {
            if (null == m_TargetEntry) {
                return;
            }
            // Mirrors the heat handler: a falling cool value pushes heat down, clamped to heat's
            // minimum. If the clamp stops it, cool is raised back to heat plus the gap.
            int DegreesIncrement = m_TargetEntry.CoolSetpoint.Scale.IsFahrenheit ? 3 : 2;
            decimal PendingHeatValue = ud_CoolSetpoint.Value - DegreesIncrement;
            if (ud_HeatSetpoint.Value > PendingHeatValue) {
                ud_HeatSetpoint.Value = PendingHeatValue < ud_HeatSetpoint.Minimum ? ud_HeatSetpoint.Minimum : PendingHeatValue;
                decimal pendingCoolValue = ud_HeatSetpoint.Value + DegreesIncrement;
                if (ud_CoolSetpoint.Value < pendingCoolValue) {
                    ud_CoolSetpoint.Value = pendingCoolValue > ud_CoolSetpoint.Maximum ? ud_CoolSetpoint.Maximum : pendingCoolValue;
                }
            }
        }
    }
}
