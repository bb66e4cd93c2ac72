/*
 * A WinForms user control that shows and edits the settings of a two-outlet device through a
 * Driver. The driver constructor subscribes to the driver's property-change and get-properties
 * events, then asks it to check initialization. On Load the control requests properties, enables
 * or hides controls according to the "set_level" capability and both binding states, and fills the
 * version, MAC and LED fields from the driver. Later driver notifications reach OnPropertyChanged,
 * which runs on the UI thread, while user clicks either change the driver's LED flag or send
 * commands through DataToDriver. Ramp rates are shown in seconds but exchanged with the driver in
 * milliseconds, so values are multiplied or divided by 1000.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace outlet_ip_quasario
{
	/// <summary>
	/// Set Properties of the device and the driver.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Only disposed in Dispose. InitializeComponent never assigns it, so it stays null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.GroupBox NetworkGroupBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbLEDEnabled;
        private System.Windows.Forms.RadioButton rbLEDDisabled;
        private System.Windows.Forms.GroupBox groupBoxRampRate;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericUpDownRateDown1;
        private System.Windows.Forms.NumericUpDown numericUpDownRateUp1;
        private System.Windows.Forms.Button buttonHoldRampRateUp1;
        private System.Windows.Forms.Button buttonHoldRampRateDown1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonHoldRampRateUp2;
        private System.Windows.Forms.Button buttonHoldRampRateDown2;
        private System.Windows.Forms.NumericUpDown numericUpDownRateDown2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownRateUp2;
        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.TextBox VersionTextBox;
        private System.Windows.Forms.TextBox MACTextBox;
        private System.Windows.Forms.GroupBox groupBoxSettingTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button buttonSettlingTime1;
        private System.Windows.Forms.Button buttonSettlingTime2;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Assigned once in a constructor. It is null when the parameterless constructor is used.
        /// </summary>
        private readonly Driver m_driver;
        
		/// <summary>
		/// Default constructor.
		/// </summary>
        public PropertiesControl()
        {
            // No driver means no event subscriptions, so Dispose has nothing to detach.
            m_driver = null;
            InitializeComponent();
        }

        /// <summary>
		/// Overloaded constructor.
		/// </summary>
		/// <param name="driver">The driver for this instance.</param>
        public PropertiesControl(Driver driver)
        {
            // Controls are created before the handlers are attached, because the handlers write to
            // those controls.
            InitializeComponent();
            m_driver = driver;
            m_driver.OnPropertyChanged += new EventHandlerProperty(OnPropertyChanged);
            m_driver.OnGetProperties += new GetPropertiesEventHandler(OnGetProperties);
            // Called after both handlers are attached, so any property notifications it raises
            // already reach this control.
            m_driver.CheckInitialization();
        }

        /// <summary>
		/// OnDispose release any resources.
		/// </summary>
		/// <param name="disposing">disposing</param>
		protected override void Dispose( bool disposing )
        {
            // Detaches the property-change handler so the driver stops calling into this control.
            // The null guard covers the parameterless constructor.
            if (m_driver != null)
            {
                m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
            }
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            NetworkGroupBox = new System.Windows.Forms.GroupBox();
            this.MACTextBox = new System.Windows.Forms.TextBox();
            this.VersionTextBox = new System.Windows.Forms.TextBox();
            label11 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();

            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbLEDDisabled = new System.Windows.Forms.RadioButton();
            this.rbLEDEnabled = new System.Windows.Forms.RadioButton();

            this.groupBoxRampRate = new System.Windows.Forms.GroupBox();

            this.buttonHoldRampRateUp1 = new System.Windows.Forms.Button();
            this.buttonHoldRampRateDown1 = new System.Windows.Forms.Button();
            this.numericUpDownRateDown1 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numericUpDownRateUp1 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();

            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonHoldRampRateUp2 = new System.Windows.Forms.Button();
            this.buttonHoldRampRateDown2 = new System.Windows.Forms.Button();
            this.numericUpDownRateDown2 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownRateUp2 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();

            this.groupBoxSettingTime = new System.Windows.Forms.GroupBox();
            this.buttonSettlingTime2 = new System.Windows.Forms.Button();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();

            this.buttonSettlingTime1 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();

            NetworkGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxRampRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateUp1)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateUp2)).BeginInit();
            this.groupBoxSettingTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // NetworkGroupBox
            // 
            NetworkGroupBox.Controls.Add(this.MACTextBox);
            NetworkGroupBox.Controls.Add(this.VersionTextBox);
            NetworkGroupBox.Controls.Add(label11);
            NetworkGroupBox.Controls.Add(label12);
            NetworkGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            NetworkGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            NetworkGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            NetworkGroupBox.Location = new System.Drawing.Point(0, 160);
            NetworkGroupBox.Name = "NetworkGroupBox";
            NetworkGroupBox.Size = new System.Drawing.Size(430, 88);
            NetworkGroupBox.TabIndex = 5;
            NetworkGroupBox.TabStop = false;
            NetworkGroupBox.Text = "Networking";
            // 
            // MACTextBox
            // 
            this.MACTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.MACTextBox.Location = new System.Drawing.Point(16, 45);
            this.MACTextBox.MaxLength = 32;
            this.MACTextBox.Name = "MACTextBox";
            this.MACTextBox.ReadOnly = true;
            this.MACTextBox.Size = new System.Drawing.Size(112, 20);
            this.MACTextBox.TabIndex = 23;
            // 
            // VersionTextBox
            // 
            this.VersionTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.VersionTextBox.Location = new System.Drawing.Point(168, 45);
            this.VersionTextBox.MaxLength = 32;
            this.VersionTextBox.Name = "VersionTextBox";
            this.VersionTextBox.ReadOnly = true;
            this.VersionTextBox.Size = new System.Drawing.Size(112, 20);
            this.VersionTextBox.TabIndex = 22;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(16, 23);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(33, 13);
            label11.TabIndex = 14;
            label11.Text = "MAC";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(168, 23);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(53, 13);
            label12.TabIndex = 13;
            label12.Text = "Version:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(430, 48);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "LEDs";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbLEDDisabled);
            this.panel1.Controls.Add(this.rbLEDEnabled);
            this.panel1.Location = new System.Drawing.Point(8, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 24);
            this.panel1.TabIndex = 0;
            // 
            // rbLEDDisabled
            // 
            this.rbLEDDisabled.Location = new System.Drawing.Point(168, 0);
            this.rbLEDDisabled.Name = "rbLEDDisabled";
            this.rbLEDDisabled.Size = new System.Drawing.Size(104, 24);
            this.rbLEDDisabled.TabIndex = 1;
            this.rbLEDDisabled.TabStop = true;
            this.rbLEDDisabled.Text = "Disabled";
            this.rbLEDDisabled.Click += new System.EventHandler(this.rbLEDDisabled_Click);
            // 
            // rbLEDEnabled
            // 
            this.rbLEDEnabled.Location = new System.Drawing.Point(16, 0);
            this.rbLEDEnabled.Name = "rbLEDEnabled";
            this.rbLEDEnabled.Size = new System.Drawing.Size(104, 24);
            this.rbLEDEnabled.TabIndex = 0;
            this.rbLEDEnabled.TabStop = true;
            this.rbLEDEnabled.Text = "Enabled";
            this.rbLEDEnabled.Click += new System.EventHandler(this.rbLEDEnabled_Click);
            // 
            // groupBoxRampRate
            // 
            this.groupBoxRampRate.Controls.Add(this.buttonHoldRampRateUp1);
            this.groupBoxRampRate.Controls.Add(this.buttonHoldRampRateDown1);
            this.groupBoxRampRate.Controls.Add(this.numericUpDownRateDown1);
            this.groupBoxRampRate.Controls.Add(this.label10);
            this.groupBoxRampRate.Controls.Add(this.numericUpDownRateUp1);
            this.groupBoxRampRate.Controls.Add(this.label7);
            this.groupBoxRampRate.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxRampRate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxRampRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBoxRampRate.Location = new System.Drawing.Point(0, 48);
            this.groupBoxRampRate.Name = "groupBoxRampRate";
            this.groupBoxRampRate.Size = new System.Drawing.Size(430, 56);
            this.groupBoxRampRate.TabIndex = 2;
            this.groupBoxRampRate.TabStop = false;
            this.groupBoxRampRate.Text = "Outlet 1 Hold Ramp Rate (Seconds)";
            // 
            // buttonHoldRampRateUp1
            // 
            this.buttonHoldRampRateUp1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonHoldRampRateUp1.Location = new System.Drawing.Point(152, 24);
            this.buttonHoldRampRateUp1.Name = "buttonHoldRampRateUp1";
            this.buttonHoldRampRateUp1.Size = new System.Drawing.Size(40, 23);
            this.buttonHoldRampRateUp1.TabIndex = 36;
            this.buttonHoldRampRateUp1.Text = "Set";
            this.buttonHoldRampRateUp1.Click += new System.EventHandler(this.buttonHoldRampRateUp1_Click);
            // 
            // buttonHoldRampRateDown1
            // 
            this.buttonHoldRampRateDown1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonHoldRampRateDown1.Location = new System.Drawing.Point(368, 24);
            this.buttonHoldRampRateDown1.Name = "buttonHoldRampRateDown1";
            this.buttonHoldRampRateDown1.Size = new System.Drawing.Size(40, 23);
            this.buttonHoldRampRateDown1.TabIndex = 35;
            this.buttonHoldRampRateDown1.Text = "Set";
            this.buttonHoldRampRateDown1.Click += new System.EventHandler(this.buttonHoldRampRateDown1_Click);
            // 
            // numericUpDownRateDown1
            // 
            this.numericUpDownRateDown1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.numericUpDownRateDown1.Location = new System.Drawing.Point(272, 25);
            this.numericUpDownRateDown1.Maximum = new decimal(new int[] {
            65,
            0,
            0,
            0});
            this.numericUpDownRateDown1.Name = "numericUpDownRateDown1";
            this.numericUpDownRateDown1.Size = new System.Drawing.Size(88, 20);
            this.numericUpDownRateDown1.TabIndex = 34;
            // 
            // label10
            // 
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(232, 27);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 16);
            this.label10.TabIndex = 33;
            this.label10.Text = "Down";
            // 
            // numericUpDownRateUp1
            // 
            this.numericUpDownRateUp1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.numericUpDownRateUp1.Location = new System.Drawing.Point(56, 25);
            this.numericUpDownRateUp1.Maximum = new decimal(new int[] {
            65,
            0,
            0,
            0});
            this.numericUpDownRateUp1.Name = "numericUpDownRateUp1";
            this.numericUpDownRateUp1.Size = new System.Drawing.Size(88, 20);
            this.numericUpDownRateUp1.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(24, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 16);
            this.label7.TabIndex = 32;
            this.label7.Text = "Up";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonHoldRampRateUp2);
            this.groupBox2.Controls.Add(this.buttonHoldRampRateDown2);
            this.groupBox2.Controls.Add(this.numericUpDownRateDown2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.numericUpDownRateUp2);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(0, 104);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 56);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Outlet 2 Hold Ramp Rate (Seconds)";
            // 
            // buttonHoldRampRateUp2
            // 
            this.buttonHoldRampRateUp2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonHoldRampRateUp2.Location = new System.Drawing.Point(152, 24);
            this.buttonHoldRampRateUp2.Name = "buttonHoldRampRateUp2";
            this.buttonHoldRampRateUp2.Size = new System.Drawing.Size(40, 23);
            this.buttonHoldRampRateUp2.TabIndex = 36;
            this.buttonHoldRampRateUp2.Text = "Set";
            this.buttonHoldRampRateUp2.Click += new System.EventHandler(this.buttonHoldRampRateUp2_Click);
            // 
            // buttonHoldRampRateDown2
            // 
            this.buttonHoldRampRateDown2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonHoldRampRateDown2.Location = new System.Drawing.Point(368, 24);
            this.buttonHoldRampRateDown2.Name = "buttonHoldRampRateDown2";
            this.buttonHoldRampRateDown2.Size = new System.Drawing.Size(40, 23);
            this.buttonHoldRampRateDown2.TabIndex = 35;
            this.buttonHoldRampRateDown2.Text = "Set";
            this.buttonHoldRampRateDown2.Click += new System.EventHandler(this.buttonHoldRampRateDown2_Click);
            // 
            // numericUpDownRateDown2
            // 
            this.numericUpDownRateDown2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.numericUpDownRateDown2.Location = new System.Drawing.Point(272, 25);
            this.numericUpDownRateDown2.Maximum = new decimal(new int[] {
            65,
            0,
            0,
            0});
            this.numericUpDownRateDown2.Name = "numericUpDownRateDown2";
            this.numericUpDownRateDown2.Size = new System.Drawing.Size(88, 20);
            this.numericUpDownRateDown2.TabIndex = 34;
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(232, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 16);
            this.label1.TabIndex = 33;
            this.label1.Text = "Down";
            // 
            // numericUpDownRateUp2
            // 
            this.numericUpDownRateUp2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.numericUpDownRateUp2.Location = new System.Drawing.Point(56, 25);
            this.numericUpDownRateUp2.Maximum = new decimal(new int[] {
            65,
            0,
            0,
            0});
            this.numericUpDownRateUp2.Name = "numericUpDownRateUp2";
            this.numericUpDownRateUp2.Size = new System.Drawing.Size(88, 20);
            this.numericUpDownRateUp2.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(24, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 16);
            this.label2.TabIndex = 32;
            this.label2.Text = "Up";
            // 
            // groupBoxSettingTime
            // 
            this.groupBoxSettingTime.Controls.Add(this.buttonSettlingTime2);
            this.groupBoxSettingTime.Controls.Add(this.comboBox2);
            this.groupBoxSettingTime.Controls.Add(this.label4);
            this.groupBoxSettingTime.Controls.Add(this.buttonSettlingTime1);
            this.groupBoxSettingTime.Controls.Add(this.comboBox1);
            this.groupBoxSettingTime.Controls.Add(this.label3);
            this.groupBoxSettingTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxSettingTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBoxSettingTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBoxSettingTime.Location = new System.Drawing.Point(0, 248);
            this.groupBoxSettingTime.Name = "groupBoxSettingTime";
            this.groupBoxSettingTime.Size = new System.Drawing.Size(430, 78);
            this.groupBoxSettingTime.TabIndex = 4;
            this.groupBoxSettingTime.TabStop = false;
            this.groupBoxSettingTime.Text = "Settling Time";
            // 
            // buttonSettlingTime2
            // 
            this.buttonSettlingTime2.Enabled = false;
            this.buttonSettlingTime2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSettlingTime2.Location = new System.Drawing.Point(267, 45);
            this.buttonSettlingTime2.Name = "buttonSettlingTime2";
            this.buttonSettlingTime2.Size = new System.Drawing.Size(40, 23);
            this.buttonSettlingTime2.TabIndex = 40;
            this.buttonSettlingTime2.Text = "Set";
            this.buttonSettlingTime2.Click += new System.EventHandler(this.buttonSettlingTime_Click2);
            // 
            // comboBox2
            // 
            this.comboBox2.Enabled = false;
            this.comboBox2.Items.AddRange(new object[] {
            "Fast",
            "Medium",
            "Slow"});
            this.comboBox2.Location = new System.Drawing.Point(167, 47);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(84, 21);
            this.comboBox2.TabIndex = 39;
            this.comboBox2.Text = "Fast";
            // 
            // label4
            // 
            this.label4.Enabled = false;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(23, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(126, 16);
            this.label4.TabIndex = 38;
            this.label4.Text = "Settling Time Speed 2";
            // 
            // buttonSettlingTime1
            // 
            this.buttonSettlingTime1.Enabled = false;
            this.buttonSettlingTime1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSettlingTime1.Location = new System.Drawing.Point(268, 18);
            this.buttonSettlingTime1.Name = "buttonSettlingTime1";
            this.buttonSettlingTime1.Size = new System.Drawing.Size(40, 23);
            this.buttonSettlingTime1.TabIndex = 37;
            this.buttonSettlingTime1.Text = "Set";
            this.buttonSettlingTime1.Click += new System.EventHandler(this.buttonSettlingTime_Click1);
            // 
            // comboBox1
            // 
            this.comboBox1.Enabled = false;
            this.comboBox1.Items.AddRange(new object[] {
            "Fast",
            "Medium",
            "Slow"});
            this.comboBox1.Location = new System.Drawing.Point(168, 20);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(84, 21);
            this.comboBox1.TabIndex = 34;
            this.comboBox1.Text = "Fast";
            // 
            // label3
            // 
            this.label3.Enabled = false;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(24, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(127, 16);
            this.label3.TabIndex = 33;
            this.label3.Text = "Settling Time Speed 1";
            // 
            // PropertiesControl
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBoxSettingTime);
            this.Controls.Add(NetworkGroupBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBoxRampRate);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(430, 371);
            this.Load += new System.EventHandler(this.PropertiesControl_Load);
            NetworkGroupBox.ResumeLayout(false);
            NetworkGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBoxRampRate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateUp1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateUp2)).EndInit();
            this.groupBoxSettingTime.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
		/// Handle the Load event of the PropertiesControl user control.
		/// </summary>
		/// <param name="sender">The control sending the event.</param>
		/// <param name="e">The event data.</param>
        private void PropertiesControl_Load(object sender, System.EventArgs e)
        {
            // Set for the whole load sequence and cleared only after the boxes are populated at
            // the end of this method.
            m_driver.AreLoading = true;
            // The GET_PROPERTIES command is sent before anything is read. Values that come back as
            // property events are applied by OnPropertyChanged.
            DriverCommand propsCmd = new DriverCommand("GET_PROPERTIES");
            m_driver.DataToDriver(propsCmd.Data);          
            // Binding states are sampled once here. Later changes arrive as bound_1_state and
            // bound_2_state events.
            BindingState state1 = m_driver.Bound1State;
			BindingState state2 = m_driver.Bound2State;
			
            // There are three outcomes. If the capability is missing, the ramp controls are
            // disabled and the settling group is hidden. If it is exactly "False"
            // (case-sensitive), the ramp controls are disabled and settling controls are enabled
            // per contact-bound outlet. Any other value leaves the ramp controls enabled and hides
            // the settling group.
            if (m_driver.HasCapability("set_level"))
            {
                if (m_driver.GetCapability("set_level") == "False")
                {
                    numericUpDownRateUp1.Enabled = false;
                    buttonHoldRampRateUp1.Enabled = false;
                    numericUpDownRateDown1.Enabled = false;
                    buttonHoldRampRateDown1.Enabled = false;

                    numericUpDownRateUp2.Enabled = false;
                    buttonHoldRampRateUp2.Enabled = false;
                    numericUpDownRateDown2.Enabled = false;
                    buttonHoldRampRateDown2.Enabled = false;

                    // The designer creates the settling controls disabled. Only an outlet whose
                    // binding is BINDING_CONTACT gets its label, combo and Set button enabled.
                    if (state1 == BindingState.BINDING_CONTACT)
                    {
                        label3.Enabled = true;
                        comboBox1.Enabled = true;
                        buttonSettlingTime1.Enabled = true;
                    }
                    if (state2 == BindingState.BINDING_CONTACT)
                    {
                        label4.Enabled = true;
                        comboBox2.Enabled = true;
                        buttonSettlingTime2.Enabled = true;
                    }
                }
                else
                {
                    // Hiding the children as well clears their own Visible flags, so they stay
                    // hidden even if the group box is shown again.
                    groupBoxSettingTime.Hide();
                    comboBox1.Hide();
                    comboBox2.Hide();

                    buttonSettlingTime1.Hide();
                    buttonSettlingTime2.Hide();

                }
            }
            else
            {
                numericUpDownRateUp1.Enabled = false;
                buttonHoldRampRateUp1.Enabled = false;
                numericUpDownRateDown1.Enabled = false;
                buttonHoldRampRateDown1.Enabled = false;

                numericUpDownRateUp2.Enabled = false;
                buttonHoldRampRateUp2.Enabled = false;
                numericUpDownRateDown2.Enabled = false;
                buttonHoldRampRateDown2.Enabled = false;

                groupBoxSettingTime.Hide();
                comboBox1.Hide();
                comboBox2.Hide();

                buttonSettlingTime1.Hide();
                buttonSettlingTime2.Hide();
            }
            
            // Only version, MAC and LED state are filled from the driver's cached values. Ramp
            // rates and settling times change only through property events.
            PopulatePropertyBoxes();
            m_driver.AreLoading = false;

        }

		/// <summary>
		/// Build the properties XML from the current settings.
		/// </summary>
		private string OnGetProperties()
		{
		  
			// Placeholder order: {0} is the LED flag ("True"/"False"), {1} and {2} are outlet 1 up
			// and down, {3} and {4} are outlet 2 up and down. All rates are in milliseconds.
			string Props = "<properties><leds_enabled>{0}</leds_enabled><hold_ramp_rate_up_1>{1}</hold_ramp_rate_up_1><hold_ramp_rate_down_1>{2}</hold_ramp_rate_down_1><hold_ramp_rate_up_2>{3}</hold_ramp_rate_up_2><hold_ramp_rate_down_2>{4}</hold_ramp_rate_down_2></properties>";
			// The LED value comes from the driver flag, not from the radio buttons. Each rate is
			// seconds times 1000, e.g. 7 becomes 7000, formatted with the current culture.
			Props = String.Format(Props,
	             m_driver.LEDStateFlag.ToString(),
                 numericUpDownRateUp1.Value * 1000,
            	 numericUpDownRateDown1.Value * 1000,
                 numericUpDownRateUp2.Value * 1000,
            	 numericUpDownRateDown2.Value * 1000
	);
			
			// The returned XML is handed back to the driver whenever it raises OnGetProperties.
			return Props;
		}
				
		/// <summary>
		/// Handle the event when property is updated.
		/// </summary>
		/// <param name="prop">property</param>
		/// <param name="val">value of the change</param>
		private void OnPropertyChanged(Property prop, object val)
        {
			// The driver may raise this event off the UI thread. BeginInvoke queues the same call
			// on the UI thread and returns at once, so the switch below only ever runs on the UI
			// thread.
			if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandlerProperty(OnPropertyChanged), new object[]{ prop, val });
                return;
            }
			
			switch ( prop )
			{
				case Property.firmware_version:
					string m_version = (string) val;
					// Quote characters are stripped, so a version arriving as "1.2" in quotes
					// displays as 1.2.
					this.VersionTextBox.Text = m_version.Replace("\"","");
					break;
				case Property.mac_address:
					// The value is cast directly, so a non-string value throws
					// InvalidCastException.
					this.MACTextBox.Text = (string) val;
					break;   
				// The value argument is ignored here. The radio buttons follow the driver's
				// current LED flag.
				case Property.led_state:
					if( m_driver.LEDStateFlag ) {
						rbLEDEnabled.Checked = true;
						rbLEDDisabled.Checked = false;
					} else {
						rbLEDEnabled.Checked = false;
						rbLEDDisabled.Checked = true;
					}
					break;
				case Property.hold_ramp_rate_up_1:
					// Milliseconds are converted to whole seconds by integer division, so 2500
					// shows as 2. The result must lie within the box's range of 0 to 65, or
					// NumericUpDown throws ArgumentOutOfRangeException; for example, 70000 gives
					// 70.
					int ihold_ramp_rate_up1 = ((Int32)val)/1000;
					numericUpDownRateUp1.Value = System.Convert.ToDecimal (ihold_ramp_rate_up1);
					break;
				case Property.hold_ramp_rate_down_1:
					int ihold_ramp_rate_down1 = ((Int32)val)/1000;
					numericUpDownRateDown1.Value = System.Convert.ToDecimal (ihold_ramp_rate_down1);
					break;
                case Property.hold_ramp_rate_up_2:
                    int ihold_ramp_rate_up2 = ((Int32)val) / 1000;
                    numericUpDownRateUp2.Value = System.Convert.ToDecimal(ihold_ramp_rate_up2);
                    break;
                case Property.hold_ramp_rate_down_2:
                    int ihold_ramp_rate_down2 = ((Int32)val) / 1000;
                    numericUpDownRateDown2.Value = System.Convert.ToDecimal(ihold_ramp_rate_down2);
                    break;
                case Property.settling_1_time:
                    // The value is used as an index into Fast, Medium, Slow (0 to 2). Setting -1
                    // clears the selection, and larger values throw ArgumentOutOfRangeException.
                    int iselSettlingTime1 = (int)val;
                    comboBox1.SelectedIndex = iselSettlingTime1;
                    break;
                case Property.settling_2_time:
                    int iselSettlingTime2 = (int)val;
                    comboBox2.SelectedIndex = iselSettlingTime2;
                    break;
				case Property.bound_1_state:
                    // Unlike Load, this also disables the settling controls when the binding
                    // leaves BINDING_CONTACT. It does not consult the "set_level" capability.
                    if ((BindingState)val == BindingState.BINDING_CONTACT)
                    {
                        label3.Enabled = true;
                        comboBox1.Enabled = true;
                        buttonSettlingTime1.Enabled = true;
                    }
                    else
                    {
                        label3.Enabled = false;
                        comboBox1.Enabled = false;
                        buttonSettlingTime1.Enabled = false;
                    }
					break;
                case Property.bound_2_state:
                    if ((BindingState)val == BindingState.BINDING_CONTACT)
                    {
                        label4.Enabled = true;
                        comboBox2.Enabled = true;
                        buttonSettlingTime2.Enabled = true;
                    }
                    else
                    {
                        label4.Enabled = false;
                        comboBox2.Enabled = false;
                        buttonSettlingTime2.Enabled = false;
                    }
					break;
			}
				
		}
		
		/// <summary>
		/// Copies the driver's cached firmware version, MAC address and LED flag into the controls.
		/// Load calls it after its enable and hide decisions.
		/// </summary>
		private void PopulatePropertyBoxes()
		{	
			this.VersionTextBox.Text = m_driver.CurrentFirmwareVersion;
			this.MACTextBox.Text = m_driver.CurrentMACAddress;

            // Both buttons are set explicitly so the pair always shows exactly one choice matching
            // the flag.
            if (m_driver.LEDStateFlag)
            {
                rbLEDEnabled.Checked = true;
                rbLEDDisabled.Checked = false;
            }
            else
            {
                rbLEDEnabled.Checked = false;
                rbLEDDisabled.Checked = true;
            }


		}
		

		/// <summary>
		/// Set the user selected option for the LED functionality
		/// </summary>
        private void rbLEDEnabled_Click(object sender, System.EventArgs e)
        {
            // No command is sent here. The new flag becomes visible to the driver through its own
            // property and through the XML built by OnGetProperties.
            rbLEDDisabled.Checked = false;
            m_driver.LEDStateFlag = true;

        }
		/// <summary>
		/// Set the user selected option for the LED functionality
		/// </summary>
        private void rbLEDDisabled_Click(object sender, System.EventArgs e)
        {
            rbLEDEnabled.Checked = false;
            m_driver.LEDStateFlag = false;

        }
        /// <summary>
        /// Send the hold ramp rate up of outlet 1 in milliseconds.
        /// </summary>
        private void buttonHoldRampRateUp1_Click(object sender, System.EventArgs e)
        {
            // Builds SET_HOLD_RAMP_RATE_UP for outlet "1" with RATE in milliseconds, e.g. 12
            // seconds becomes "12000". Both parameters are passed as STRING.
            DriverCommand led1Cmd = new DriverCommand("SET_HOLD_RAMP_RATE_UP");
            decimal sRateUp = numericUpDownRateUp1.Value * 1000;
            led1Cmd.AddStaticParameter("OUTLET", "STRING", "1");
            led1Cmd.AddStaticParameter("RATE", "STRING", sRateUp.ToString());
            m_driver.DataToDriver(led1Cmd.Data);
        }
        /// <summary>
        /// Send the hold ramp rate down of outlet 1 in milliseconds.
        /// </summary>
        private void buttonHoldRampRateDown1_Click(object sender, System.EventArgs e)
        {
            // Same shape as the up command but SET_HOLD_RAMP_RATE_DOWN. The rate is read from the
            // outlet 1 down box.
            DriverCommand led1Cmd = new DriverCommand("SET_HOLD_RAMP_RATE_DOWN");
            decimal sRateDown = numericUpDownRateDown1.Value * 1000;
            led1Cmd.AddStaticParameter("OUTLET", "STRING", "1");
            led1Cmd.AddStaticParameter("RATE", "STRING", sRateDown.ToString());
            m_driver.DataToDriver(led1Cmd.Data);
        }
        /// <summary>
        /// Send the hold ramp rate up of outlet 2 in milliseconds.
        /// </summary>
        private void buttonHoldRampRateUp2_Click(object sender, System.EventArgs e)
        {
            // Identical to the outlet 1 up command except OUTLET is "2" and the rate comes from
            // the outlet 2 up box.
            DriverCommand led2Cmd = new DriverCommand("SET_HOLD_RAMP_RATE_UP");
            decimal sRateUp = numericUpDownRateUp2.Value * 1000;
            led2Cmd.AddStaticParameter("OUTLET", "STRING", "2");
            led2Cmd.AddStaticParameter("RATE", "STRING", sRateUp.ToString());
            m_driver.DataToDriver(led2Cmd.Data);
        }
        /// <summary>
        /// Send the hold ramp rate down of outlet 2 in milliseconds.
        /// </summary>
        private void buttonHoldRampRateDown2_Click(object sender, System.EventArgs e)
        {
            // Outlet 2 down rate, again converted from seconds to milliseconds before sending.
            DriverCommand led2Cmd = new DriverCommand("SET_HOLD_RAMP_RATE_DOWN");
            decimal sRateDown = numericUpDownRateDown2.Value * 1000;
            led2Cmd.AddStaticParameter("OUTLET", "STRING", "2");
            led2Cmd.AddStaticParameter("RATE", "STRING", sRateDown.ToString());
            m_driver.DataToDriver(led2Cmd.Data);
        }
        /// <summary>
        /// Sends outlet 1's settling choice as its combo index (0 Fast, 1 Medium, 2 Slow).
        /// </summary>
        private void buttonSettlingTime_Click1(object sender, System.EventArgs e)
        {
            DriverCommand led2Cmd = new DriverCommand("SET_SETTLING_TIME");
            int time = comboBox1.SelectedIndex;
            // SelectedIndex is -1 when no item is selected, for instance before any event sets it.
            // That is sent as 0, the first item.
            if (time < 0)
            {
                time = 0;
            }
            led2Cmd.AddStaticParameter("OUTLET", "STRING", "1");
            led2Cmd.AddStaticParameter("TIME", "STRING", time.ToString());
            m_driver.DataToDriver(led2Cmd.Data);

        }
        /// <summary>
        /// Outlet 2 counterpart of the outlet 1 settling-time handler, with the same clamp of -1 to
        /// 0.
        /// </summary>
        private void buttonSettlingTime_Click2(object sender, System.EventArgs e)
        {
            DriverCommand led2Cmd = new DriverCommand("SET_SETTLING_TIME");
            int time = comboBox2.SelectedIndex;
            if (time < 0)
            {
                time = 0;
            }
            led2Cmd.AddStaticParameter("OUTLET", "STRING", "2");
            led2Cmd.AddStaticParameter("TIME", "STRING", time.ToString());
            m_driver.DataToDriver(led2Cmd.Data);

        }
    }
}
