using System;
using System.Drawing;
using System.Windows.Forms;

namespace light
{
	/// <summary>
	/// The light's settings: the click ramp rates and the preset level. A value changed here is
	/// sent to the device; values the device reports are shown without being sent back.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown numericRampUp;
		private System.Windows.Forms.NumericUpDown numericRampDown;
		private System.Windows.Forms.NumericUpDown numericPresetLevel;

		private readonly Driver m_driver;
		/// <summary>
		/// True while device values are being shown, so the ValueChanged handlers do not send them
		/// back to the device.
		/// </summary>
		private bool m_updating;

		public PropertiesControl(Driver driver)
		{
			InitializeComponent();

			m_driver = driver;
			m_driver.OnGetProperties += new GetPropertiesEventHandler(OnGetProperties);
			m_driver.OnEvent += new EventHandlerEvent(OnEvent);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_driver.OnGetProperties -= new GetPropertiesEventHandler(OnGetProperties);
				m_driver.OnEvent -= new EventHandlerEvent(OnEvent);
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.numericRampUp = new System.Windows.Forms.NumericUpDown();
			this.numericRampDown = new System.Windows.Forms.NumericUpDown();
			this.numericPresetLevel = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numericRampUp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRampDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPresetLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.Text = "Click Ramp Rate Up:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.Text = "Click Ramp Rate Down:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 74);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 16);
			this.label3.Text = "Preset Level:";
			// 
			// numericRampUp
			// 
			this.numericRampUp.Location = new System.Drawing.Point(144, 8);
			this.numericRampUp.Maximum = 100000;
			this.numericRampUp.Name = "numericRampUp";
			this.numericRampUp.Size = new System.Drawing.Size(80, 20);
			this.numericRampUp.ValueChanged += new System.EventHandler(this.numericRampUp_ValueChanged);
			// 
			// numericRampDown
			// 
			this.numericRampDown.Location = new System.Drawing.Point(144, 40);
			this.numericRampDown.Maximum = 100000;
			this.numericRampDown.Name = "numericRampDown";
			this.numericRampDown.Size = new System.Drawing.Size(80, 20);
			this.numericRampDown.ValueChanged += new System.EventHandler(this.numericRampDown_ValueChanged);
			// 
			// numericPresetLevel
			// 
			this.numericPresetLevel.Location = new System.Drawing.Point(144, 72);
			this.numericPresetLevel.Maximum = Driver.c_LightMaxLevel;
			this.numericPresetLevel.Minimum = Driver.c_LightMinLevel;
			this.numericPresetLevel.Name = "numericPresetLevel";
			this.numericPresetLevel.Size = new System.Drawing.Size(80, 20);
			this.numericPresetLevel.ValueChanged += new System.EventHandler(this.numericPresetLevel_ValueChanged);
			// 
			// PropertiesControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.numericPresetLevel);
			this.Controls.Add(this.numericRampDown);
			this.Controls.Add(this.numericRampUp);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(240, 104);
			this.Load += new System.EventHandler(this.PropertiesControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericRampUp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRampDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPresetLevel)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>Shows the values held, then asks the device for its own.</summary>
		private void PropertiesControl_Load(object sender, System.EventArgs e)
		{
			// Shows the values already held; GetProperties then asks the device, whose answers
			// come back through OnEvent.
			OnEvent(Event.ClickRampRateUp, m_driver.ClickRampRateUp);
			OnEvent(Event.ClickRampRateDown, m_driver.ClickRampRateDown);
			OnEvent(Event.PresetLevel, m_driver.PresetLevel);
			m_driver.GetProperties();
		}

		/// <summary>The properties in the form SetProperties reads, to apply them to other lights.</summary>
		private string OnGetProperties()
		{
			return string.Format("<properties><click_ramp_rate_up>{0}</click_ramp_rate_up><click_ramp_rate_down>{1}</click_ramp_rate_down><preset_level>{2}</preset_level></properties>",
				numericRampUp.Value, numericRampDown.Value, numericPresetLevel.Value);
		}

		private void OnEvent(Event e, int val)
		{
			// Driver events may arrive on another thread; the boxes are set on the control's
			// thread.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerEvent(OnEvent), new object[] { e, val });
				return;
			}

			m_updating = true;
			switch (e)
			{
				case Event.ClickRampRateUp:
					// val must lie within the box's Minimum and Maximum, else setting Value
					// throws.
					numericRampUp.Value = val;
					break;
				case Event.ClickRampRateDown:
					numericRampDown.Value = val;
					break;
				case Event.PresetLevel:
					numericPresetLevel.Value = val;
					break;
			}
			m_updating = false;
		}

		private void numericRampUp_ValueChanged(object sender, System.EventArgs e)
		{
			if (!m_updating)
				m_driver.ClickRampRateUp = Convert.ToInt32(numericRampUp.Value);
		}

		private void numericRampDown_ValueChanged(object sender, System.EventArgs e)
		{
			if (!m_updating)
				m_driver.ClickRampRateDown = Convert.ToInt32(numericRampDown.Value);
		}

		private void numericPresetLevel_ValueChanged(object sender, System.EventArgs e)
		{
			if (!m_updating)
				m_driver.PresetLevel = Convert.ToInt32(numericPresetLevel.Value);
		}
	}
}
