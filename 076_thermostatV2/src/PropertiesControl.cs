/*
 * A Windows Forms panel that shows and edits the thermostat's general options through a Driver:
 * temperature scale and remote sensor use, plus buttons that open the schedule editor and the
 * vacation dialog. The constructor asks the driver for thermostat info and current settings. On
 * Load the control subscribes to the driver's UpdateDisplay event and refreshes once, and Dispose
 * unsubscribes. Each refresh reads capability flags and settings back from the driver. Each click
 * handler writes a single setting to the driver or opens a dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Common;
using Quasario.Common.Driver;

namespace thermostatV2
{
	/// <summary>
	/// Summary description for PropertiesControl.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components; // required for the Forms Designer

		private Driver m_driver;

		private System.Windows.Forms.Button EditButton;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.RadioButton Fahrenheit_radioButton;
		private System.Windows.Forms.Button bu_Vacation;
		private System.Windows.Forms.CheckBox cb_RemoteTemperatureSensor;
		private System.Windows.Forms.RadioButton Celsius_radioButton;

		public PropertiesControl(Driver driver)
		{
			InitializeComponent();
			m_driver = driver;
			m_driver.QueryThermostatInfo(true);
			m_driver.QueryCurrentSettings();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				// Removes the handler added in PropertiesControl_Load so the driver stops calling
				// into a disposed control. A new delegate is removed correctly because delegates
				// compare by target and method.
				m_driver.UpdateDisplay -= new UpdateDisplayHandler(UpdatePropertiesControlDisplay);

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesControl));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.EditButton = new System.Windows.Forms.Button();
			this.Fahrenheit_radioButton = new System.Windows.Forms.RadioButton();
			this.Celsius_radioButton = new System.Windows.Forms.RadioButton();
			this.bu_Vacation = new System.Windows.Forms.Button();
			this.cb_RemoteTemperatureSensor = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// EditButton
			// 
			this.EditButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.EditButton.Location = new System.Drawing.Point(233, 8);
			this.EditButton.Name = "EditButton";
			this.EditButton.Size = new System.Drawing.Size(122, 26);
			this.EditButton.TabIndex = 4;
			this.EditButton.Text = "View/Edit Schedule";
			this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
			// 
			// Fahrenheit_radioButton
			// 
			this.Fahrenheit_radioButton.AutoSize = true;
			this.Fahrenheit_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Fahrenheit_radioButton.Location = new System.Drawing.Point(27, 13);
			this.Fahrenheit_radioButton.Name = "Fahrenheit_radioButton";
			this.Fahrenheit_radioButton.Size = new System.Drawing.Size(85, 17);
			this.Fahrenheit_radioButton.TabIndex = 2;
			this.Fahrenheit_radioButton.TabStop = true;
			this.Fahrenheit_radioButton.Text = "Fahrenheit";
			this.Fahrenheit_radioButton.UseVisualStyleBackColor = true;
			this.Fahrenheit_radioButton.Click += new System.EventHandler(this.Fahrenheit_radioButton_Click);
			// 
			// Celsius_radioButton
			// 
			this.Celsius_radioButton.AutoSize = true;
			this.Celsius_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Celsius_radioButton.Location = new System.Drawing.Point(137, 13);
			this.Celsius_radioButton.Name = "Celsius_radioButton";
			this.Celsius_radioButton.Size = new System.Drawing.Size(65, 17);
			this.Celsius_radioButton.TabIndex = 3;
			this.Celsius_radioButton.TabStop = true;
			this.Celsius_radioButton.Text = "Celsius";
			this.Celsius_radioButton.UseVisualStyleBackColor = true;
			this.Celsius_radioButton.Click += new System.EventHandler(this.Celsius_radioButton_Click);
			// 
			// bu_Vacation
			// 
			this.bu_Vacation.Location = new System.Drawing.Point(370, 8);
			this.bu_Vacation.Name = "bu_Vacation";
			this.bu_Vacation.Size = new System.Drawing.Size(83, 26);
			this.bu_Vacation.TabIndex = 5;
			this.bu_Vacation.Text = "Vacation";
			this.bu_Vacation.UseVisualStyleBackColor = true;
			this.bu_Vacation.Click += new System.EventHandler(this.bu_Vacation_Click);
			// 
			// cb_RemoteTemperatureSensor
			// 
			this.cb_RemoteTemperatureSensor.AutoSize = true;
			this.cb_RemoteTemperatureSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cb_RemoteTemperatureSensor.Location = new System.Drawing.Point(27, 52);
			this.cb_RemoteTemperatureSensor.Name = "cb_RemoteTemperatureSensor";
			this.cb_RemoteTemperatureSensor.Size = new System.Drawing.Size(213, 17);
			this.cb_RemoteTemperatureSensor.TabIndex = 6;
			this.cb_RemoteTemperatureSensor.Text = "Use Remote Temperature Sensor";
			this.cb_RemoteTemperatureSensor.UseVisualStyleBackColor = true;
			this.cb_RemoteTemperatureSensor.Click += new System.EventHandler(this.cb_RemoteTemperatureSensor_Click);
			// 
			// PropertiesControl
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(480, 32);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.cb_RemoteTemperatureSensor);
			this.Controls.Add(this.bu_Vacation);
			this.Controls.Add(this.Celsius_radioButton);
			this.Controls.Add(this.EditButton);
			this.Controls.Add(this.Fahrenheit_radioButton);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(499, 94);
			this.Load += new System.EventHandler(this.PropertiesControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void PropertiesControl_Load(object sender, System.EventArgs e)
		{
			// Subscribing here rather than in the constructor pairs with the removal in Dispose.
			// The immediate call fills the controls without waiting for the first event.
			m_driver.UpdateDisplay += new UpdateDisplayHandler(UpdatePropertiesControlDisplay);
			UpdatePropertiesControlDisplay();
		}

		private void UpdatePropertiesControlDisplay()
		{
			// The driver may raise UpdateDisplay on another thread, and controls may only be
			// touched on their UI thread. The call is therefore posted there asynchronously and
			// this invocation returns at once.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new UpdateDisplayHandler(UpdatePropertiesControlDisplay));
				return;
			}

			// What the thermostat can do may be reported after the page loaded.
			EditButton.Visible = m_driver.HasScheduling;
			bu_Vacation.Visible = m_driver.HasVacationMode;
			cb_RemoteTemperatureSensor.Visible = m_driver.HasRemoteSensor;
			UpdateScaleRadioButtons();
			cb_RemoteTemperatureSensor.Checked = m_driver.UsingRemoteSensor;
		}

		private void EditButton_Click(object sender, System.EventArgs e)
		{
			// Prepares the schedule before the dialog reads it. Updates are sent to the driver
			// only when the user confirms with OK, so Cancel leaves the driver untouched.
			m_driver.EnsureScheduleValid();
			Form scheduleDialog = new NewScheduleDialog(m_driver);
			if (scheduleDialog.ShowDialog(this) == DialogResult.OK)
			{
				m_driver.ScheduleUpdatesToDriver();
			}
		}

		private void UpdateScaleRadioButtons()
		{
			// Both buttons are set explicitly from the driver, so the pair shows the driver's
			// scale rather than whatever the user last clicked.
			Fahrenheit_radioButton.Checked = m_driver.IsFahrenheit;
			Celsius_radioButton.Checked = ! m_driver.IsFahrenheit;
		}

		private void Fahrenheit_radioButton_Click(object sender, System.EventArgs e)
		{
			m_driver.Scale = TemperatureScale.FAHRENHEIT;
		}

		private void Celsius_radioButton_Click(object sender, System.EventArgs e)
		{
			m_driver.Scale = TemperatureScale.CELSIUS;
		}

		private void bu_Vacation_Click(object sender, System.EventArgs e)
		{
			Form vacationDialog = new thermostatV2.cyvetro.VacationParameters(m_driver);
			vacationDialog.ShowDialog(this);
		}

		private void cb_RemoteTemperatureSensor_Click(object sender, System.EventArgs e)
		{
			// With the default auto-check behaviour, Click is raised after the box has toggled, so
			// Checked already holds the new state.
			m_driver.UsingRemoteSensor = cb_RemoteTemperatureSensor.Checked;

		}

	}
}
