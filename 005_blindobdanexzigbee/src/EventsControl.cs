/*
 * Shows two battery-state radio buttons, Low and Critical, under a "Battery" label. Each button is
 * tagged with a constant, and both share one CheckedChanged handler that tells them apart by tag.
 * The Load handler hides all three controls. The driver-taking constructor assigns the tags, so
 * the designer constructor leaves them null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;

namespace blind_obdanex_zigbee
{
    public class EventsControl : System.Windows.Forms.UserControl, IEventControl
    {
        // Constants for the 2 buttons
        private const string LowButtonTag = "Low";        
        /// <summary>
        /// The tag strings are compared by value in pressReleaseButton_click to identify which
        /// button raised the event.
        /// </summary>
        private const string CriticalButtonTag = "Critical";

		// Store a reference to our Driver for use within the control.
		private readonly Driver m_driver;
        
		// Required designer variable.
		private System.ComponentModel.Container components = null;

        // Buttons
        private System.Windows.Forms.RadioButton radioBatteryLow;
        private System.Windows.Forms.RadioButton radioBatteryCritical;

        private Label label1;
		
		// This constructor is necessary for the designer
		public EventsControl() 
		{
			// Required designer variable.
			m_driver = null;
			InitializeComponent();
		}

		// This constructor takes Driver for access and sets up the control
		public EventsControl(Driver driver)
		{
			// Store a reference to our driver
			m_driver = driver;
			
			// Required designer variable.
			InitializeComponent();

            // Store tags
            radioBatteryLow.Tag = EventsControl.LowButtonTag;
            // Tags are only assigned here, so a control built with the parameterless constructor
            // has null tags.
            radioBatteryCritical.Tag = EventsControl.CriticalButtonTag;
        }

        private void EventsControl_Load(object sender, EventArgs e)
        {
            // Hiding the controls at Load overrides the visibility set by the designer.
            radioBatteryLow.Visible = false;
            radioBatteryCritical.Visible = false;
            label1.Visible = false;
        }

        // Custom event for notifiying parent item that an event has changed.
        public event EventItemChangedEventHandler EventItemChanged;
 
		// Clean up any resources being used.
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

		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
            this.radioBatteryLow = new System.Windows.Forms.RadioButton();
            this.radioBatteryCritical = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // radioBatteryLow
            // 
            this.radioBatteryLow.Checked = true;
            this.radioBatteryLow.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioBatteryLow.Location = new System.Drawing.Point(32, 32);
            this.radioBatteryLow.Name = "radioBatteryLow";
            this.radioBatteryLow.Size = new System.Drawing.Size(112, 24);
            this.radioBatteryLow.TabIndex = 0;
            this.radioBatteryLow.TabStop = true;
            this.radioBatteryLow.Text = "Battery is Low";
            this.radioBatteryLow.CheckedChanged += new System.EventHandler(this.pressReleaseButton_click);
            // 
            // radioBatteryCritical
            // 
            this.radioBatteryCritical.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioBatteryCritical.Location = new System.Drawing.Point(32, 56);
            this.radioBatteryCritical.Name = "radioBatteryCritical";
            this.radioBatteryCritical.Size = new System.Drawing.Size(120, 24);
            this.radioBatteryCritical.TabIndex = 1;
            this.radioBatteryCritical.Text = "Battery is Critical";
            this.radioBatteryCritical.CheckedChanged += new System.EventHandler(this.pressReleaseButton_click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 48;
            this.label1.Text = "Battery";
            // 
            // EventsControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioBatteryCritical);
            this.Controls.Add(this.radioBatteryLow);
            this.Name = "EventsControl";
            this.Size = new System.Drawing.Size(208, 192);
            this.Load += new System.EventHandler(this.EventsControl_Load);
            this.ResumeLayout(false);

        }

		// This method invokes any EventSelected event handlers.
		private void FireEventItemChanged(DriverEvent Event, int button)
		{
			// Passes the event's ID and raw description to subscribers. Nothing is raised when
			// there are none.
			if(EventItemChanged != null)
				EventItemChanged(Event.ID, Event.RawDescription);
		}

		/// <summary>
		/// CheckedChanged fires both for the button gaining the check and for the one losing it.
		/// </summary>
		private void pressReleaseButton_click(object sender, System.EventArgs e)
		{
            bool active = true;
            if (sender is RadioButton)
            {
                RadioButton b = sender as RadioButton;
                // active is true only when the sender's tag matches a button that is currently
                // checked. So when the user switches from Low to Critical, Low's event yields
                // false and Critical's yields true. If the sender is not a RadioButton, active
                // stays true.
                active = ((string)b.Tag == EventsControl.LowButtonTag && radioBatteryLow.Checked )
                    || ((string)b.Tag == EventsControl.CriticalButtonTag && radioBatteryCritical.Checked );
            }
        }

    }
}
