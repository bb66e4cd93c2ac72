/*
 * Properties panel for a running driver. On load it subscribes to OnPropertyChanged and requests
 * the current auto-scan and ignore states, then sets its two checkboxes from the driver's cached
 * values as replies arrive. Clicking a checkbox sends the new state to the device.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace discchanger_232_sony_cx777es
{
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox AutoScan_CheckBox;
        private System.Windows.Forms.CheckBox chkIgnoreDeviceInitiated;
		
		private readonly Driver m_driver;

		public PropertiesControl( Driver driver)
		{
			InitializeComponent();
			m_driver = driver;
			
			return;
		}

		private void Properties_load(object sender, System.EventArgs e)
		{
			// Subscribing before the requests are sent means no reply can arrive unhandled.
			// Dispose removes the handler even though it builds a new delegate, because delegates
			// compare equal by target and method.
			m_driver.OnPropertyChanged +=new EventHandlerProperty(OnPropertyChanged);

			//set the info that we need
			DriverCommand request = new DriverCommand("GET_AUTOSCAN");
			m_driver.DataToDriver(request.Data);

            // update properties now that we are initialized here.
            m_driver.UpdateAllProperties();

			return;
		}

		private void Send(string data)
		{
			m_driver.DataToDriver(data);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.AutoScan_CheckBox = new System.Windows.Forms.CheckBox();
            this.chkIgnoreDeviceInitiated = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // AutoScan_CheckBox
            // 
            this.AutoScan_CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoScan_CheckBox.Location = new System.Drawing.Point(32, 24);
            this.AutoScan_CheckBox.Name = "AutoScan_CheckBox";
            this.AutoScan_CheckBox.Size = new System.Drawing.Size(136, 24);
            this.AutoScan_CheckBox.TabIndex = 0;
            this.AutoScan_CheckBox.Text = "Auto Scan Enabled";
            this.AutoScan_CheckBox.Click += new System.EventHandler(this.AutoScanCheck_click);
            // 
            // chkIgnoreDeviceInitiated
            // 
            this.chkIgnoreDeviceInitiated.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkIgnoreDeviceInitiated.Location = new System.Drawing.Point(32, 45);
            this.chkIgnoreDeviceInitiated.Name = "chkIgnoreDeviceInitiated";
            this.chkIgnoreDeviceInitiated.Size = new System.Drawing.Size(289, 38);
            this.chkIgnoreDeviceInitiated.TabIndex = 1;
            this.chkIgnoreDeviceInitiated.Text = "Ignore Unexpected Play, Stop or Pause";
            this.chkIgnoreDeviceInitiated.Click += new System.EventHandler(this.chkIgnoreDeviceInitiated_Click);
            // 
            // PropertiesControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkIgnoreDeviceInitiated);
            this.Controls.Add(this.AutoScan_CheckBox);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(376, 352);
            this.Load += new System.EventHandler(this.Properties_load);
            this.ResumeLayout(false);

        }
		#endregion

		private void AutoScanCheck_click(object sender, System.EventArgs e)
		{
            DriverCommand request = 
                new DriverCommand("SET_AUTOSCAN");

			// Checked has already toggled when Click fires, so the new state is what gets sent.
			// The driver's cached AutoScanEnabled changes only when the device replies.
			request.AddStaticParameter("STATE", "BOOL", AutoScan_CheckBox.Checked.ToString());
			m_driver.DataToDriver(request.Data);
		}
		
		private void OnPropertyChanged(Property prop, object val)
		{
			// The device's replies come on the controller's thread.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerProperty(OnPropertyChanged), new object[] { prop, val });
				return;
			}
			switch(prop)
			{
                case Property.AutoScan_state:
					// The value is read back from the driver rather than taken from val. Setting
					// Checked in code does not raise Click, so a refresh sends nothing back to the
					// device.
					AutoScan_CheckBox.Checked = m_driver.AutoScanEnabled;
					AutoScan_CheckBox.Invalidate();
					break;
                case Property.IgnoreDeviceInitiatedCommands:
                    chkIgnoreDeviceInitiated.Checked = m_driver.IngoreDeviceInitiatedCommands;
                    chkIgnoreDeviceInitiated.Invalidate();
                    break;
			}
		}

        private void chkIgnoreDeviceInitiated_Click(object sender, System.EventArgs e)
        {
            m_driver.IngoreDeviceInitiatedCommands = chkIgnoreDeviceInitiated.Checked;
        }

	}
}
