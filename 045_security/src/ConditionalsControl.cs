/*
 * Presents four radio buttons (Home, Away, Alarm and Disarmed) that let a user pick one driver
 * conditional for an If or While code item. On load, each button's label becomes the driver's
 * description of its conditional, with NAME replaced by the driver name. A click looks up the same
 * conditional and puts the keyword for the item type in front of its description. It then raises
 * CodeItemChanged with the type, that text and the conditional's data.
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
    public class ConditionalsControl : System.Windows.Forms.UserControl, ICodeItemControl
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.RadioButton radioAway;
        private System.Windows.Forms.RadioButton radioHome;
        private System.Windows.Forms.RadioButton radioAlarm;
        private System.Windows.Forms.RadioButton radioDisarmed;

        /// <summary>
        /// Item type fixed at construction; While selects the While prefix in Prepend, and every
        /// other value gets If.
        /// </summary>
        private readonly CodeItemType m_type;
        /// <summary>
        /// Source of the conditionals and of the name used in labels; null when built with the
        /// parameterless constructor.
        /// </summary>
        private readonly Driver m_driver;

        public event CodeItemChangedEventHandler CodeItemChanged;

        /// <summary>
        /// Parameterless constructor: defaults to an If item with no driver.
        /// </summary>
        public ConditionalsControl()
        {
            InitializeComponent();
            m_driver = null;
            m_type = CodeItemType.If;
        }

        public ConditionalsControl(Driver driver, CodeItemType type)
        {
            InitializeComponent();
            m_driver = driver;
            m_type = type;
        }

        /// <summary>
        /// Raises CodeItemChanged only when the lookup found a conditional and someone is
        /// subscribed, so an unknown key or a missing listener sends nothing.
        /// </summary>
        private void Send(Quasario.Common.Driver.DriverConditional conditional, string text)
        {
            if (conditional != null && CodeItemChanged != null)
                CodeItemChanged(m_type, text, conditional.Data);
        }

        /// <summary>
        /// Builds the code text, e.g. description X with type While gives "While X" and with type
        /// If gives "If X"; NAME is not substituted here, unlike in the button labels set on load.
        /// </summary>
        private string Prepend(Quasario.Common.Driver.DriverConditional conditional)
        {
            if (conditional == null)
                return null;
            if (m_type == CodeItemType.While)
                return "While " + conditional.RawDescription;
            else
                return "If " + conditional.RawDescription;
        }

        /// <summary>
        /// Returns null when the driver has no conditional under key, which makes the load handler
        /// keep the designer's default label.
        /// </summary>
        private string RawDescriptionOf(string key)
        {
            Quasario.Common.Driver.DriverConditional conditional = m_driver.Conditionals[key];
            return conditional != null ? conditional.RawDescription : null;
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
			this.radioAway = new System.Windows.Forms.RadioButton();
			this.radioHome = new System.Windows.Forms.RadioButton();
			this.radioAlarm = new System.Windows.Forms.RadioButton();
			this.radioDisarmed = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// radioAway
			// 
			this.radioAway.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioAway.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioAway.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioAway.Location = new System.Drawing.Point(24, 56);
			this.radioAway.Name = "radioAway";
			this.radioAway.Size = new System.Drawing.Size(272, 24);
			this.radioAway.TabIndex = 14;
			this.radioAway.Text = "Away";
			this.radioAway.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioAway.Click += new System.EventHandler(this.radioAway_Click);
			// 
			// radioHome
			// 
			this.radioHome.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioHome.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioHome.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioHome.Location = new System.Drawing.Point(24, 16);
			this.radioHome.Name = "radioHome";
			this.radioHome.Size = new System.Drawing.Size(272, 24);
			this.radioHome.TabIndex = 13;
			this.radioHome.Text = "Home";
			this.radioHome.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioHome.Click += new System.EventHandler(this.radioHome_Click);
			// 
			// radioAlarm
			// 
			this.radioAlarm.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioAlarm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioAlarm.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioAlarm.Location = new System.Drawing.Point(24, 88);
			this.radioAlarm.Name = "radioAlarm";
			this.radioAlarm.Size = new System.Drawing.Size(272, 24);
			this.radioAlarm.TabIndex = 15;
			this.radioAlarm.Text = "Alarm";
			this.radioAlarm.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioAlarm.Click += new System.EventHandler(this.radioAlarm_Click);
			// 
			// radioDisarmed
			// 
			this.radioDisarmed.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioDisarmed.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioDisarmed.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.radioDisarmed.Location = new System.Drawing.Point(24, 128);
			this.radioDisarmed.Name = "radioDisarmed";
			this.radioDisarmed.Size = new System.Drawing.Size(272, 24);
			this.radioDisarmed.TabIndex = 16;
			this.radioDisarmed.Text = "Disarmed";
			this.radioDisarmed.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.radioDisarmed.Click += new System.EventHandler(this.radioDisarmed_Click);
			// 
			// ConditionalsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.radioDisarmed);
			this.Controls.Add(this.radioAlarm);
			this.Controls.Add(this.radioAway);
			this.Controls.Add(this.radioHome);
			this.Name = "ConditionalsControl";
			this.Size = new System.Drawing.Size(288, 232);
			this.Load += new System.EventHandler(this.ConditionalsControl_Load);
			this.ResumeLayout(false);

        }

        private void radioHome_Click(object sender, System.EventArgs e)
        {
            Quasario.Common.Driver.DriverConditional conditional;
			// Keys are the enum member names as strings, the same keys the load handler uses, so
			// the label a user reads belongs to the conditional sent here.
			conditional = m_driver.Conditionals[Conditional.IS_HOME.ToString()];
			Send(conditional, Prepend(conditional));
		}

        private void radioAway_Click(object sender, System.EventArgs e)
        {
            Quasario.Common.Driver.DriverConditional conditional;
			conditional = m_driver.Conditionals[Conditional.IS_AWAY.ToString()];
			Send(conditional, Prepend(conditional));
		}

        private void radioAlarm_Click(object sender, System.EventArgs e)
        {
            Quasario.Common.Driver.DriverConditional conditional;
			conditional = m_driver.Conditionals[Conditional.IS_ALARM.ToString()];
			Send(conditional, Prepend(conditional));
		}

        private void radioDisarmed_Click(object sender, System.EventArgs e)
        {
            Quasario.Common.Driver.DriverConditional conditional;
			conditional = m_driver.Conditionals[Conditional.IS_DISARMED.ToString()];
			Send(conditional, Prepend(conditional));
		}

        /// <summary>
        /// Each label is replaced only when a description was found; otherwise the fixed text from
        /// InitializeComponent stays.
        /// </summary>
        private void ConditionalsControl_Load(object sender, System.EventArgs e)
        {
            string s;

            s = RawDescriptionOf(Conditional.IS_HOME.ToString());
            if (s != null)
                radioHome.Text = s.Replace("NAME", m_driver.Name);

            s = RawDescriptionOf(Conditional.IS_AWAY.ToString());
            if (s != null)
                radioAway.Text = s.Replace("NAME", m_driver.Name);

            s = RawDescriptionOf(Conditional.IS_ALARM.ToString());
            if (s != null)
                radioAlarm.Text = s.Replace("NAME", m_driver.Name);

            s = RawDescriptionOf(Conditional.IS_DISARMED.ToString());
            if (s != null)
                radioDisarmed.Text = s.Replace("NAME", m_driver.Name);
        }
    }
}
