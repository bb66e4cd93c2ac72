/*
 * Offers six radio buttons through which a user picks one driver event. On load, each label is set
 * from the description of a fixed event slot, 1 through 6, with NAME replaced by the driver name.
 * The alarm, alarm-cleared and trouble buttons are hidden when the driver reports that capability
 * as false. A click sends the chosen slot's ID and raw description through EventItemChanged.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

#endregion

namespace security
{
    public class EventsControl : System.Windows.Forms.UserControl, IEventControl
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.RadioButton radioAway;
        private System.Windows.Forms.RadioButton radioHome;
        private System.Windows.Forms.RadioButton radioAlarm;
        private System.Windows.Forms.RadioButton radioTrouble;
        private System.Windows.Forms.RadioButton radioDisarmed;
        private System.Windows.Forms.RadioButton radioAlarmClear;

        /// <summary>
        /// Supplies the events, capabilities and name used for labels and for sending.
        /// </summary>
        private readonly Driver m_driver;

        public event EventItemChangedEventHandler EventItemChanged;

        public EventsControl(Driver driver)
        {
            InitializeComponent();
            m_driver = driver;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.radioAway = new System.Windows.Forms.RadioButton();
            this.radioHome = new System.Windows.Forms.RadioButton();
            this.radioAlarm = new System.Windows.Forms.RadioButton();
            this.radioTrouble = new System.Windows.Forms.RadioButton();
            this.radioDisarmed = new System.Windows.Forms.RadioButton();
            this.radioAlarmClear = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioAway
            // 
            this.radioAway.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.radioAway.BackColor = System.Drawing.Color.White;
            this.radioAway.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioAway.Location = new System.Drawing.Point(16, 48);
            this.radioAway.Name = "radioAway";
            this.radioAway.Size = new System.Drawing.Size(272, 24);
            this.radioAway.TabIndex = 7;
            this.radioAway.Text = "Away";
            this.radioAway.Click += new System.EventHandler(this.radioAway_Click);
            // 
            // radioHome
            // 
            this.radioHome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.radioHome.BackColor = System.Drawing.Color.White;
            this.radioHome.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioHome.Location = new System.Drawing.Point(16, 8);
            this.radioHome.Name = "radioHome";
            this.radioHome.Size = new System.Drawing.Size(272, 24);
            this.radioHome.TabIndex = 6;
            this.radioHome.Text = "Home";
            this.radioHome.Click += new System.EventHandler(this.radioHome_Click);
            // 
            // radioAlarm
            // 
            this.radioAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.radioAlarm.BackColor = System.Drawing.Color.White;
            this.radioAlarm.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioAlarm.Location = new System.Drawing.Point(16, 128);
            this.radioAlarm.Name = "radioAlarm";
            this.radioAlarm.Size = new System.Drawing.Size(272, 24);
            this.radioAlarm.TabIndex = 19;
            this.radioAlarm.Text = "Alarm";
            this.radioAlarm.Click += new System.EventHandler(this.radioAlarm_Click);
            // 
            // radioTrouble
            // 
            this.radioTrouble.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.radioTrouble.BackColor = System.Drawing.Color.White;
            this.radioTrouble.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioTrouble.Location = new System.Drawing.Point(16, 168);
            this.radioTrouble.Name = "radioTrouble";
            this.radioTrouble.Size = new System.Drawing.Size(272, 24);
            this.radioTrouble.TabIndex = 20;
            this.radioTrouble.Text = "Trouble";
            this.radioTrouble.Click += new System.EventHandler(this.radioTrouble_Click);
            // 
            // radioDisarmed
            // 
            this.radioDisarmed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.radioDisarmed.BackColor = System.Drawing.Color.White;
            this.radioDisarmed.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioDisarmed.Location = new System.Drawing.Point(16, 88);
            this.radioDisarmed.Name = "radioDisarmed";
            this.radioDisarmed.Size = new System.Drawing.Size(272, 24);
            this.radioDisarmed.TabIndex = 21;
            this.radioDisarmed.Text = "Disarmed";
            this.radioDisarmed.Click += new System.EventHandler(this.radioDisarmed_Click);
            // 
            // radioAlarmClear
            // 
            this.radioAlarmClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.radioAlarmClear.BackColor = System.Drawing.Color.White;
            this.radioAlarmClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioAlarmClear.Location = new System.Drawing.Point(16, 208);
            this.radioAlarmClear.Name = "radioAlarmClear";
            this.radioAlarmClear.Size = new System.Drawing.Size(272, 24);
            this.radioAlarmClear.TabIndex = 22;
            this.radioAlarmClear.Text = "AlarmClear";
            this.radioAlarmClear.Click += new System.EventHandler(this.radioAlarmClear_Click);
            // 
            // EventsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.radioAlarmClear);
            this.Controls.Add(this.radioDisarmed);
            this.Controls.Add(this.radioTrouble);
            this.Controls.Add(this.radioAlarm);
            this.Controls.Add(this.radioHome);
            this.Controls.Add(this.radioAway);
            this.Name = "EventsControl";
            this.Size = new System.Drawing.Size(328, 264);
            this.Load += new System.EventHandler(this.EventsControl_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sends the unsubstituted RawDescription, so subscribers receive the NAME placeholder
        /// rather than the driver name; nothing is raised without a subscriber.
        /// </summary>
        private void Send(Quasario.Common.Driver.DriverEvent Event)
        {
            if (EventItemChanged != null)
                EventItemChanged(Event.ID, Event.RawDescription);
        }

        /// <summary>
        /// Slots are fixed positions in the driver's event collection: 1 Home, 2 Away, 3 Alarm, 4
        /// AlarmClear, 5 Trouble, 6 Disarmed; the click handlers and the load labels must keep the
        /// same mapping.
        /// </summary>
        private void radioHome_Click(object sender, System.EventArgs e)
        {
            Send(m_driver.Events[1]);
        }

        private void radioAway_Click(object sender, System.EventArgs e)
        {
            Send(m_driver.Events[2]);
        }

        private void radioAlarm_Click(object sender, System.EventArgs e)
        {
            Send(m_driver.Events[3]);
        }

        private void radioAlarmClear_Click(object sender, System.EventArgs e)
        {
            Send(m_driver.Events[4]);
        }

        private void radioTrouble_Click(object sender, System.EventArgs e)
        {
            Send(m_driver.Events[5]);
        }

        private void radioDisarmed_Click(object sender, System.EventArgs e)
        {
            Send(m_driver.Events[6]);
        }

        private void EventsControl_Load(object sender, System.EventArgs e)
        {
            string s;

            // Labels come from the same slots the click handlers send, so the text a user reads
            // matches the event that is sent.
            s = m_driver.Events[1].RawDescription;
            radioHome.Text = s.Replace("NAME", m_driver.Name);

            s = m_driver.Events[2].RawDescription;
            radioAway.Text = s.Replace("NAME", m_driver.Name);

            s = m_driver.Events[3].RawDescription;
            radioAlarm.Text = s.Replace("NAME", m_driver.Name);

            s = m_driver.Events[4].RawDescription;
            radioAlarmClear.Text = s.Replace("NAME", m_driver.Name);

            s = m_driver.Events[5].RawDescription;
            radioTrouble.Text = s.Replace("NAME", m_driver.Name);

            s = m_driver.Events[6].RawDescription;
            radioDisarmed.Text = s.Replace("NAME", m_driver.Name);

            // A missing capability (null) keeps the button visible, and only a value that parses
            // as false hides it: "False" hides it, while null or "true" leaves it shown. Any other
            // text makes bool.Parse throw.
            s = m_driver.GetCapability("has_alarm_cleared_event");
            if (s != null && bool.Parse(s) == false)
                radioAlarmClear.Visible = false;

            s = m_driver.GetCapability("has_alarm_event");
            if (s != null && bool.Parse(s) == false)
                radioAlarm.Visible = false;

            s = m_driver.GetCapability("has_trouble_event");
            if (s != null && bool.Parse(s) == false)
                radioTrouble.Visible = false;
        }
    }
}
