/*
 * Shows one schedule entry's time and heat and cool setpoints in read-only text boxes. The boxes
 * are disabled when the entry's pending enable flag is off. Double-clicking any box raises
 * DoubleBubbleEvent with the entry, then redraws from the entry.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using thermostatV2.cyvetro.Properties;

namespace thermostatV2.cyvetro {
    public partial class ScheduleEntryControl : UserControl {
        public delegate void DoubleBubbleDelegate(ScheduleEntry TargetEntry);
        public event DoubleBubbleDelegate DoubleBubbleEvent;
        private ScheduleEntry m_Entry = null;

        public ScheduleEntryControl() {
            InitializeComponent();
        }

        public ScheduleEntryControl(ScheduleEntry InEntry) {
            InitializeComponent();
            this.m_Entry = InEntry;
        }

        private void ScheduleEntryControl_Load(object sender, EventArgs e) {
            this.UpdateControl(true);
        }

        /// <summary>
        /// When ForceSync is true, CancelPending runs first; Load uses true. When it is false, as
        /// after a double-click, the values shown are whatever the event handler left.
        /// </summary>
        public void UpdateControl(bool ForceSync) {
            if (null == m_Entry) {
                return;
            }
            if (ForceSync) {
                m_Entry.CancelPending();
            }
            this.tb_ScheduleTime.Text = m_Entry.DisplayTime;
            this.tb_HeatSetpointValue.Text = m_Entry.DisplayHeatSetpoint;
            this.tb_CoolSetpointValue.Text = m_Entry.DisplayCoolSetpoint;
            this.tb_ScheduleTime.Enabled = m_Entry.PendingEnableFlag;
            this.tb_HeatSetpointValue.Enabled = m_Entry.PendingEnableFlag;
            this.tb_CoolSetpointValue.Enabled = m_Entry.PendingEnableFlag;
        }

        public ScheduleEntry Entry {
            get { return this.m_Entry; }
        }

        /// <summary>
        /// The refresh runs only when a handler is attached. Because the event is raised
        /// synchronously, changes made in the handler appear at once.
        /// </summary>
        private void AllTextBox_DoubleClick(object sender, EventArgs e) {
            if (null != DoubleBubbleEvent) {
                this.DoubleBubbleEvent(this.Entry);
                this.UpdateControl(false);
            }
        }
    }
}
