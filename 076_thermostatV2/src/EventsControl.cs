/*
 * A thermostat driver's events are offered as radio buttons, and each button's Tag names a member
 * of the Event enum. Clicking a button finds the matching driver event and raises EventItemChanged
 * with its ID and raw description. On Load, each button is enabled or disabled by the matching
 * capability flag on the driver. The driver passed to the constructor is read by both handlers.
 */
namespace thermostatV2
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    
    using Quasario.Common;
    using Quasario.Common.Driver;
    using Quasario.Designer.Interfaces;
    
    /// <summary>
    /// Summary description for EventsControl.
    /// </summary>
    public class EventsControl : System.Windows.Forms.UserControl, IEventControl
	{
        private System.Windows.Forms.RadioButton rb_HVACModeChanged;
        private System.Windows.Forms.RadioButton rb_FanModeChanged;
      private System.Windows.Forms.RadioButton rb_TemperatureChanged;
  
        private System.ComponentModel.Container components;
        private System.Windows.Forms.RadioButton rb_HeatSetpointChanged;
        private System.Windows.Forms.RadioButton rb_CoolSetpointChanged;
        private System.Windows.Forms.RadioButton rb_FanStateChanged;
        private System.Windows.Forms.RadioButton rb_HVAStateChanged;
        private System.Windows.Forms.RadioButton rb_HoldModeChanged;
        private System.Windows.Forms.RadioButton rb_VacationModeChanged;
        /// <summary>
        /// Supplies the Events collection that clicks index into and the capability flags read on
        /// Load.
        /// </summary>
        private readonly Driver m_driver;

        #region IEventControl Members

        /// <summary>
        /// Raised from RB_EventClick with the chosen event's ID and raw description.
        /// </summary>
        public event EventItemChangedEventHandler EventItemChanged;

        #endregion

        //*******************************************
        public EventsControl(Driver driver)
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			m_driver = driver;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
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
            this.rb_HVACModeChanged = new System.Windows.Forms.RadioButton();
            this.rb_FanModeChanged = new System.Windows.Forms.RadioButton();
            this.rb_TemperatureChanged = new System.Windows.Forms.RadioButton();
            this.rb_HeatSetpointChanged = new System.Windows.Forms.RadioButton();
            this.rb_CoolSetpointChanged = new System.Windows.Forms.RadioButton();
            this.rb_FanStateChanged = new System.Windows.Forms.RadioButton();
            this.rb_HVAStateChanged = new System.Windows.Forms.RadioButton();
            this.rb_HoldModeChanged = new System.Windows.Forms.RadioButton();
            this.rb_VacationModeChanged = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rb_HVACModeChanged
            // 
            this.rb_HVACModeChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HVACModeChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_HVACModeChanged.Location = new System.Drawing.Point(10, 81);
            this.rb_HVACModeChanged.Name = "rb_HVACModeChanged";
            this.rb_HVACModeChanged.Size = new System.Drawing.Size(186, 16);
            this.rb_HVACModeChanged.TabIndex = 4;
            this.rb_HVACModeChanged.Tag = "HVACMODE_CHANGED";
            this.rb_HVACModeChanged.Text = "HVAC Mode Changed";
            this.rb_HVACModeChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // rb_FanModeChanged
            // 
            this.rb_FanModeChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_FanModeChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_FanModeChanged.Location = new System.Drawing.Point(10, 107);
            this.rb_FanModeChanged.Name = "rb_FanModeChanged";
            this.rb_FanModeChanged.Size = new System.Drawing.Size(186, 16);
            this.rb_FanModeChanged.TabIndex = 5;
            this.rb_FanModeChanged.Tag = "FANMODE_CHANGED";
            this.rb_FanModeChanged.Text = "Fan Mode Changed";
            this.rb_FanModeChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // rb_TemperatureChanged
            // 
            this.rb_TemperatureChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_TemperatureChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_TemperatureChanged.Location = new System.Drawing.Point(10, 3);
            this.rb_TemperatureChanged.Name = "rb_TemperatureChanged";
            this.rb_TemperatureChanged.Size = new System.Drawing.Size(186, 16);
            this.rb_TemperatureChanged.TabIndex = 7;
            this.rb_TemperatureChanged.Tag = "TEMPERATURE_CHANGED";
            this.rb_TemperatureChanged.Text = "Temperature Changed";
            this.rb_TemperatureChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // rb_HeatSetpointChanged
            // 
            this.rb_HeatSetpointChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HeatSetpointChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_HeatSetpointChanged.Location = new System.Drawing.Point(10, 29);
            this.rb_HeatSetpointChanged.Name = "rb_HeatSetpointChanged";
            this.rb_HeatSetpointChanged.Size = new System.Drawing.Size(186, 16);
            this.rb_HeatSetpointChanged.TabIndex = 8;
            this.rb_HeatSetpointChanged.Tag = "HEAT_SETPOINT_CHANGED";
            this.rb_HeatSetpointChanged.Text = "Heat Set Point Changed";
            this.rb_HeatSetpointChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // rb_CoolSetpointChanged
            // 
            this.rb_CoolSetpointChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_CoolSetpointChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_CoolSetpointChanged.Location = new System.Drawing.Point(10, 55);
            this.rb_CoolSetpointChanged.Name = "rb_CoolSetpointChanged";
            this.rb_CoolSetpointChanged.Size = new System.Drawing.Size(186, 16);
            this.rb_CoolSetpointChanged.TabIndex = 9;
            this.rb_CoolSetpointChanged.Tag = "COOL_SETPOINT_CHANGED";
            this.rb_CoolSetpointChanged.Text = "Cool Set Point Changed";
            this.rb_CoolSetpointChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // rb_FanStateChanged
            // 
            this.rb_FanStateChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_FanStateChanged.Location = new System.Drawing.Point(10, 191);
            this.rb_FanStateChanged.Name = "rb_FanStateChanged";
            this.rb_FanStateChanged.Size = new System.Drawing.Size(186, 17);
            this.rb_FanStateChanged.TabIndex = 10;
            this.rb_FanStateChanged.TabStop = true;
            this.rb_FanStateChanged.Tag = "FAN_STATE_CHANGED";
            this.rb_FanStateChanged.Text = "Fan State Changed";
            this.rb_FanStateChanged.UseVisualStyleBackColor = false;
            this.rb_FanStateChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // rb_HVAStateChanged
            // 
            this.rb_HVAStateChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HVAStateChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_HVAStateChanged.Location = new System.Drawing.Point(10, 159);
            this.rb_HVAStateChanged.Name = "rb_HVAStateChanged";
            this.rb_HVAStateChanged.Size = new System.Drawing.Size(186, 22);
            this.rb_HVAStateChanged.TabIndex = 11;
            this.rb_HVAStateChanged.Tag = "HVAC_STATE_CHANGED";
            this.rb_HVAStateChanged.Text = "HVAC State Changed";
            this.rb_HVAStateChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // rb_HoldModeChanged
            // 
            this.rb_HoldModeChanged.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rb_HoldModeChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_HoldModeChanged.Location = new System.Drawing.Point(10, 133);
            this.rb_HoldModeChanged.Name = "rb_HoldModeChanged";
            this.rb_HoldModeChanged.Size = new System.Drawing.Size(186, 16);
            this.rb_HoldModeChanged.TabIndex = 12;
            this.rb_HoldModeChanged.Tag = "HOLDMODE_CHANGED";
            this.rb_HoldModeChanged.Text = "Hold Mode Changed";
            this.rb_HoldModeChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // rb_VacationModeChanged
            // 
            this.rb_VacationModeChanged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_VacationModeChanged.Location = new System.Drawing.Point(10, 218);
            this.rb_VacationModeChanged.Name = "rb_VacationModeChanged";
            this.rb_VacationModeChanged.Size = new System.Drawing.Size(186, 17);
            this.rb_VacationModeChanged.TabIndex = 13;
            this.rb_VacationModeChanged.TabStop = true;
            this.rb_VacationModeChanged.Tag = "VACATION_MODE_CHANGED";
            this.rb_VacationModeChanged.Text = "Vacation Mode Changed";
            this.rb_VacationModeChanged.UseVisualStyleBackColor = false;
            this.rb_VacationModeChanged.Click += new System.EventHandler(this.RB_EventClick);
            // 
            // EventsControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.rb_VacationModeChanged);
            this.Controls.Add(this.rb_HoldModeChanged);
            this.Controls.Add(this.rb_HVAStateChanged);
            this.Controls.Add(this.rb_FanStateChanged);
            this.Controls.Add(this.rb_CoolSetpointChanged);
            this.Controls.Add(this.rb_HeatSetpointChanged);
            this.Controls.Add(this.rb_TemperatureChanged);
            this.Controls.Add(this.rb_FanModeChanged);
            this.Controls.Add(this.rb_HVACModeChanged);
            this.Name = "EventsControl";
            this.Size = new System.Drawing.Size(288, 280);
            this.Load += new System.EventHandler(this.EventsControl_Load);
            this.ResumeLayout(false);

        }

        private void RB_EventClick(object sender, System.EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            // Enum.Parse turns the Tag into an Event member, and its integer value is used as the
            // index into m_driver.Events. A Tag that is not an exact Event name makes Parse throw.
            DriverEvent driverEvent = m_driver.Events[(int)Enum.Parse(typeof(Event), rb.Tag.ToString())];

            // Without subscribers the click only changes the selection.
            if(EventItemChanged != null)
                EventItemChanged(driverEvent.ID, driverEvent.RawDescription);
        }
		#endregion

        private void EventsControl_Load(object sender, EventArgs e)
        {
            // A disabled button takes no clicks, so RB_EventClick is not reached for capabilities
            // the driver reports as missing.
            rb_HeatSetpointChanged.Enabled = m_driver.CanHeat;
            rb_CoolSetpointChanged.Enabled = m_driver.CanCool;
            rb_HVACModeChanged.Enabled = m_driver.HasHVACModes;
            rb_FanModeChanged.Enabled = m_driver.HasFanModes;
            rb_HoldModeChanged.Enabled = m_driver.HasHoldModes;
            rb_HVAStateChanged.Enabled = m_driver.HasHVACStates;
            rb_FanStateChanged.Enabled = m_driver.HasFanStates;
            rb_VacationModeChanged.Enabled = m_driver.HasVacationMode;
        }
    }
}
