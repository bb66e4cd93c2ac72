/*
 * Windows Forms panel that shows a Driver's inputs-locked checkbox and its two firmware versions
 * in read-only boxes. On Load it subscribes to the driver's OnPropertyChanged, blanks the firmware
 * values and sends a status query. Driver events are marshalled onto the UI thread and refresh the
 * boxes. Toggling the checkbox sends SET_INPUT_LOCK_STATE, unless m_EverythingInitialized is false
 * or the driver is mid-update, so values set in code are not echoed back to the device.
 */
namespace amp16_ip_quasario
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using Quasario.Common.Driver;
	
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private readonly Driver m_driver;
		/// <summary>
		/// False until Load completes, and briefly false again while the checkbox is set from the
		/// driver, so that CheckedChanged sends no command.
		/// </summary>
		private bool m_EverythingInitialized;
		private System.Windows.Forms.CheckBox InputsLocked_checkBox;
		private System.Windows.Forms.Label ZigbeeFirmware_label;
		private System.Windows.Forms.Label DeviceFirmware_label;
		private System.Windows.Forms.TextBox ZigbeeFirmware_textbox;
		private System.Windows.Forms.TextBox DeviceFirmware_textbox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public PropertiesControl()
		{
			m_driver=null;
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		private void PropertiesLoad(object sender, System.EventArgs e)
		{
			m_driver.OnPropertyChanged += new EventHandlerProperty(OnPropertyChanged);
			// Set while m_EverythingInitialized is still false, so this assignment sends no
			// command.
			InputsLocked_checkBox.Checked = m_driver.InputsAreLocked;
			// Cleared so the boxes stay empty until a reply arrives rather than showing stale
			// values.
			m_driver.DeviceFirmwareVersion = "";
			m_driver.ZigbeeFirmwareVersion = "";
			DeviceFirmware_textbox.Text = "";
			ZigbeeFirmware_textbox.Text = "";
			// Sent after subscribing, so an event raised by the reply reaches this control.
			m_driver.QueryAllOutputStatus();
			m_EverythingInitialized = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removing a freshly built delegate works because delegate equality compares
				// target and method.
				m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.InputsLocked_checkBox = new System.Windows.Forms.CheckBox();
			this.ZigbeeFirmware_label = new System.Windows.Forms.Label();
			this.DeviceFirmware_label = new System.Windows.Forms.Label();
			this.ZigbeeFirmware_textbox = new System.Windows.Forms.TextBox();
			this.DeviceFirmware_textbox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// InputsLocked_checkBox
			// 
			this.InputsLocked_checkBox.Location = new System.Drawing.Point(16, 24);
			this.InputsLocked_checkBox.Name = "InputsLocked_checkBox";
			this.InputsLocked_checkBox.Size = new System.Drawing.Size(176, 24);
			this.InputsLocked_checkBox.TabIndex = 0;
			this.InputsLocked_checkBox.Text = "Inputs Locked";
			this.InputsLocked_checkBox.CheckedChanged += new System.EventHandler(this.InputsLocked_CheckedChanged);
			// 
			// ZigbeeFirmware_label
			// 
			this.ZigbeeFirmware_label.Location = new System.Drawing.Point(136, 64);
			this.ZigbeeFirmware_label.Name = "ZigbeeFirmware_label";
			this.ZigbeeFirmware_label.Size = new System.Drawing.Size(94, 16);
			this.ZigbeeFirmware_label.TabIndex = 8;
			this.ZigbeeFirmware_label.Text = "Zigbee Firmware";
			// 
			// DeviceFirmware_label
			// 
			this.DeviceFirmware_label.Location = new System.Drawing.Point(16, 64);
			this.DeviceFirmware_label.Name = "DeviceFirmware_label";
			this.DeviceFirmware_label.Size = new System.Drawing.Size(94, 16);
			this.DeviceFirmware_label.TabIndex = 7;
			this.DeviceFirmware_label.Text = "Device Firmware";
			// 
			// ZigbeeFirmware_textbox
			// 
			this.ZigbeeFirmware_textbox.Location = new System.Drawing.Point(136, 80);
			this.ZigbeeFirmware_textbox.Name = "ZigbeeFirmware_textbox";
			this.ZigbeeFirmware_textbox.ReadOnly = true;
			this.ZigbeeFirmware_textbox.TabIndex = 6;
			this.ZigbeeFirmware_textbox.Text = "--";
			// 
			// DeviceFirmware_textbox
			// 
			this.DeviceFirmware_textbox.Location = new System.Drawing.Point(16, 80);
			this.DeviceFirmware_textbox.Name = "DeviceFirmware_textbox";
			this.DeviceFirmware_textbox.ReadOnly = true;
			this.DeviceFirmware_textbox.TabIndex = 5;
			this.DeviceFirmware_textbox.Text = "--";
			// 
			// PropertiesControl
			// 
			this.Controls.Add(this.ZigbeeFirmware_label);
			this.Controls.Add(this.DeviceFirmware_label);
			this.Controls.Add(this.ZigbeeFirmware_textbox);
			this.Controls.Add(this.DeviceFirmware_textbox);
			this.Controls.Add(this.InputsLocked_checkBox);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(272, 120);
			this.Load += new System.EventHandler(this.PropertiesLoad);
			this.ResumeLayout(false);

		}

	

		private void InputsLocked_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( m_EverythingInitialized && (!m_driver.UpdatingFromDriver) )
			{
				DriverCommand command = new DriverCommand("SET_INPUT_LOCK_STATE");
				// Checked.ToString() yields "True" or "False".
				command.AddStaticParameter( "STATE", "BOOL", InputsLocked_checkBox.Checked.ToString());
				m_driver.DataToDriver(command.Data);
			}
		}

		private void OnPropertyChanged( Property prop, object val)
		{
			// Events may arrive on a non-UI thread; BeginInvoke re-posts the same arguments to the
			// UI thread without waiting.
			if ( InvokeRequired )
			{
				BeginInvoke(new EventHandlerProperty(OnPropertyChanged), new object[] {prop,val});
				return;
			}
			switch ( prop )
			{
				case Property.input_locked_state:
					// Posted here from another thread the driver's guard is already cleared, so the load guard holds the echo.
					m_EverythingInitialized = false;
					InputsLocked_checkBox.Checked = m_driver.InputsAreLocked;
					m_EverythingInitialized = true;
					InputsLocked_checkBox.Invalidate();
					break;
			}
			// Refreshed for every property, because the driver reports firmware changes under the
			// input_locked_state tag.
			DeviceFirmware_textbox.Text = m_driver.DeviceFirmwareVersion;
			ZigbeeFirmware_textbox.Text = m_driver.ZigbeeFirmwareVersion;
			Invalidate();
		}

	}
}
