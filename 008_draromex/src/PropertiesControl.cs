/*
 * Shows and edits the settings of one wireless contact or relay unit, which are held in a Driver
 * object. The constructor chooses between a relay layout and a contact layout from m_isRelay. Load
 * subscribes to the driver's PropertyChanged event and then calls GetStatus and GetProperties.
 * OnPropertyChanged moves each notification onto the UI thread and copies the driver's fields into
 * the controls. The clicks wired in InitializeComponent go the other way: getPropertyFields copies
 * the controls into the driver, then SetProperties is called. Pressing or releasing the relay
 * icons calls SetRelay.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace draromex
{
	/// <summary>
	/// Summary description for PropertiesControl.
	/// </summary>
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		private const string BatteryExternalPoweredString = "Externally Powered";
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonFahrenheit;
        private System.Windows.Forms.RadioButton radioButtonCelsius;
		/// <summary>
		/// Its fields both fill the controls and receive the edited values. It stays null under the
		/// parameterless constructor, and then Load returns before subscribing or starting the
		/// timer.
		/// </summary>
		private Driver				m_driver;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label ScaleLabel;
		private System.Windows.Forms.Timer dateTimer;
        private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label BatteryLevel;
		private System.Windows.Forms.Label lblDateTime;
		private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.GroupBox NetworkGroupBox;
        private System.Windows.Forms.TextBox textBoxGateway;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxChannel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox VersionTextBox;
        private System.Windows.Forms.TextBox MACTextBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label labelBatteryLevel;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonSetContact;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button button_SetInterval;
        private System.Windows.Forms.NumericUpDown TempCalibrationInternal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown Interval;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label temperatureInternal;
        private System.Windows.Forms.Label temperatureExternal;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown holdTime0;
        private System.Windows.Forms.RadioButton rbNormallyOpen0;
        private System.Windows.Forms.RadioButton rbNormallyClosed0;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbNormallyOpen1;
        private System.Windows.Forms.RadioButton rbNormallyClosed1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown holdTime1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbNormallyOpen2;
        private System.Windows.Forms.RadioButton rbNormallyClosed2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown holdTime2;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown TempCalibrationExternal;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox tempDeltaInternal;
        private System.Windows.Forms.ComboBox tempDeltaExternal;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label lblPending;
        private System.Windows.Forms.PictureBox pictureBoxPending;
        private System.Windows.Forms.Label labelExternal;
        private System.Windows.Forms.Label labelContact1;
        private System.Windows.Forms.Label labelContact2;
        private System.Windows.Forms.Label labelContact3;
        private System.Windows.Forms.GroupBox groupBoxRemoteSensor;
        private System.Windows.Forms.GroupBox groupBoxContact3;
        private System.Windows.Forms.GroupBox groupBoxContact2;
        private System.Windows.Forms.GroupBox groupBoxContact1;
        private System.Windows.Forms.Label labelCheckinInterval;
        private System.Windows.Forms.Label labelMinutes;
        private System.Windows.Forms.CheckBox checkBoxLinkRelays;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton radioButtonRestoreState;
        private System.Windows.Forms.RadioButton radioButtonOpenRelays;
        private System.Windows.Forms.RadioButton radioButtonCloseRelays;
        private System.Windows.Forms.GroupBox groupBoxRelay1;
        private System.Windows.Forms.GroupBox groupBoxRelay2;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.RadioButton radioButtonCloseRelays2;
        private System.Windows.Forms.RadioButton radioButtonRestoreState2;
        private System.Windows.Forms.RadioButton radioButtonOpenRelays2;
        private System.Windows.Forms.TextBox ReflashTextBox;
        private System.Windows.Forms.Label label9;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These are the trailing characters that TrimEnd strips from string values in
        /// OnPropertyChanged, so "5\r\n" is shown as "5".
        /// </summary>
        private char[] CRLF = new char[] { '\r', '\n' };

		/// <summary>
		/// This constructor skips InitializeComponent, so no child controls or timer are created.
		/// The null checks in Dispose and Load are what keep this instance usable.
		/// </summary>
		public PropertiesControl()
		{
			m_driver = null;
        }

		/// <summary>
		/// InitializeComponent must run before the visibility block, because that block touches the
		/// controls it creates. The driver must be non-null here, since m_isRelay is read straight
		/// away.
		/// </summary>
		public PropertiesControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_driver = driver;

            // The relay layout hides the contact inputs, the remote sensor, the check-in interval
            // and the battery display. It shows the power-up groups for both relays and the link
            // checkbox, and renames the first two status labels, because pictureBox1 and
            // pictureBox2 then show relay states.
            if (m_driver.m_isRelay)
            {
                labelExternal.Visible = false;
                temperatureExternal.Visible = false;
                groupBoxContact1.Visible = false;
                groupBoxContact2.Visible = false;
                groupBoxRemoteSensor.Visible = false;
                labelCheckinInterval.Visible = false;
                labelMinutes.Visible = false;
                Interval.Visible = false;
                groupBox1.Text = "Relay Setup";
                this.label7.Visible = false;
                this.tempDeltaInternal.Visible = false;
                this.labelBatteryLevel.Visible = false;
                this.pictureBox4.Visible = false;
                BatteryLevel.Visible = false;
                label10.Visible = false;
                label19.Visible = false;
                label1.Visible = false;
                groupBoxContact1.Visible = false;
                groupBoxContact2.Visible = false;
                groupBoxContact3.Visible = false;
                label5.Visible = true;
                groupBoxRelay1.Visible = true;
                groupBoxRelay2.Visible = true;
                checkBoxLinkRelays.Visible = true;
                labelContact1.Text = "Relay 1";
                labelContact2.Text = "Relay 2";
            }
            else
            {
                labelExternal.Visible = true;
                temperatureExternal.Visible = true;
                groupBoxContact1.Visible = true;
                groupBoxContact2.Visible = true;
                groupBoxRemoteSensor.Visible = true;
                labelCheckinInterval.Visible = true;
                labelMinutes.Visible = true;
                Interval.Visible = true;
                this.label7.Visible = true;
                this.tempDeltaInternal.Visible = true;
                this.labelBatteryLevel.Visible = true;
                this.pictureBox4.Visible = true;
                BatteryLevel.Visible = true;
                label10.Visible = true;
                label19.Visible = true;
                label1.Visible = true;
                groupBoxContact1.Visible = true;
                groupBoxContact2.Visible = true;
                groupBoxContact3.Visible = true;
                label5.Visible = false;
                groupBoxRelay1.Visible = false;
                groupBoxRelay2.Visible = false;
                checkBoxLinkRelays.Visible = false;
            }

            // Keep track of the date and time.
            dateTimer = new System.Windows.Forms.Timer();
            // The interval is in milliseconds, so 1000 is one second. The timer is started in Load
            // and stopped in Dispose.
            dateTimer.Interval = 1000;

            // These are defaults until a parameters notification arrives, because
            // OnPropertyChanged then overwrites them from the driver.
            radioButtonFahrenheit.Checked = true;
            radioButtonCelsius.Checked = false;
            radioButtonRestoreState.Checked = true;
            radioButtonOpenRelays.Checked = false;
            radioButtonCloseRelays.Checked = false;
            radioButtonRestoreState2.Checked = true;
            radioButtonOpenRelays2.Checked = false;
            radioButtonCloseRelays2.Checked = false;

            
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // This unsubscribes so the driver no longer calls into a disposed control. It
                // runs only when m_driver is set.
                if (m_driver != null)
                    m_driver.PropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
				// The timer is null under the parameterless constructor, because it is only
				// created in the other constructor.
				if (dateTimer != null)
					dateTimer.Stop();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesControl));
            this.radioButtonFahrenheit = new System.Windows.Forms.RadioButton();
            this.radioButtonCelsius = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.temperatureExternal = new System.Windows.Forms.Label();
            this.temperatureInternal = new System.Windows.Forms.Label();
            this.labelBatteryLevel = new System.Windows.Forms.Label();
            this.labelExternal = new System.Windows.Forms.Label();
            this.labelContact1 = new System.Windows.Forms.Label();
            this.lblDateTime = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelContact2 = new System.Windows.Forms.Label();
            this.BatteryLevel = new System.Windows.Forms.Label();
            this.labelContact3 = new System.Windows.Forms.Label();
            this.ScaleLabel = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxRelay2 = new System.Windows.Forms.GroupBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.radioButtonCloseRelays2 = new System.Windows.Forms.RadioButton();
            this.radioButtonRestoreState2 = new System.Windows.Forms.RadioButton();
            this.radioButtonOpenRelays2 = new System.Windows.Forms.RadioButton();
            this.groupBoxRelay1 = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radioButtonCloseRelays = new System.Windows.Forms.RadioButton();
            this.radioButtonRestoreState = new System.Windows.Forms.RadioButton();
            this.radioButtonOpenRelays = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBoxContact3 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbNormallyOpen2 = new System.Windows.Forms.RadioButton();
            this.rbNormallyClosed2 = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.holdTime2 = new System.Windows.Forms.NumericUpDown();
            this.groupBoxContact2 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbNormallyOpen1 = new System.Windows.Forms.RadioButton();
            this.rbNormallyClosed1 = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.holdTime1 = new System.Windows.Forms.NumericUpDown();
            this.groupBoxContact1 = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rbNormallyOpen0 = new System.Windows.Forms.RadioButton();
            this.rbNormallyClosed0 = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.holdTime0 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSetContact = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.TempCalibrationInternal = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.Interval = new System.Windows.Forms.NumericUpDown();
            this.labelCheckinInterval = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.TempCalibrationExternal = new System.Windows.Forms.NumericUpDown();
            this.tempDeltaExternal = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tempDeltaInternal = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.checkBoxLinkRelays = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBoxRemoteSensor = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.NetworkGroupBox = new System.Windows.Forms.GroupBox();
            this.textBoxGateway = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxChannel = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.VersionTextBox = new System.Windows.Forms.TextBox();
            this.MACTextBox = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.button_SetInterval = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pictureBoxPending = new System.Windows.Forms.PictureBox();
            this.lblPending = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.ReflashTextBox = new System.Windows.Forms.TextBox();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxRelay2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.groupBoxRelay1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBoxContact3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.holdTime2)).BeginInit();
            this.groupBoxContact2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.holdTime1)).BeginInit();
            this.groupBoxContact1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.holdTime0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TempCalibrationInternal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Interval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TempCalibrationExternal)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBoxRemoteSensor.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.NetworkGroupBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPending)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButtonFahrenheit
            // 
            this.radioButtonFahrenheit.Checked = true;
            this.radioButtonFahrenheit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonFahrenheit.Location = new System.Drawing.Point(10, 1);
            this.radioButtonFahrenheit.Name = "radioButtonFahrenheit";
            this.radioButtonFahrenheit.Size = new System.Drawing.Size(95, 24);
            this.radioButtonFahrenheit.TabIndex = 1;
            this.radioButtonFahrenheit.TabStop = true;
            this.radioButtonFahrenheit.Text = " Fahrenheit";
            this.toolTip1.SetToolTip(this.radioButtonFahrenheit, "Sets all temperature readings to be conveyed in degrees Fahrenheit");
            this.radioButtonFahrenheit.Click += new System.EventHandler(this.radioButtonFahrenheit_Click);
            // 
            // radioButtonCelsius
            // 
            this.radioButtonCelsius.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonCelsius.Location = new System.Drawing.Point(120, 1);
            this.radioButtonCelsius.Name = "radioButtonCelsius";
            this.radioButtonCelsius.Size = new System.Drawing.Size(95, 24);
            this.radioButtonCelsius.TabIndex = 2;
            this.radioButtonCelsius.Text = " Celsius";
            this.toolTip1.SetToolTip(this.radioButtonCelsius, "Sets all temperature readings to be conveyed in degrees Celsius");
            this.radioButtonCelsius.Click += new System.EventHandler(this.radioButtonCelsius_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pictureBox4);
            this.groupBox3.Controls.Add(this.pictureBox3);
            this.groupBox3.Controls.Add(this.pictureBox2);
            this.groupBox3.Controls.Add(this.pictureBox1);
            this.groupBox3.Controls.Add(this.temperatureExternal);
            this.groupBox3.Controls.Add(this.temperatureInternal);
            this.groupBox3.Controls.Add(this.labelBatteryLevel);
            this.groupBox3.Controls.Add(this.labelExternal);
            this.groupBox3.Controls.Add(this.labelContact1);
            this.groupBox3.Controls.Add(this.lblDateTime);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.labelContact2);
            this.groupBox3.Controls.Add(this.BatteryLevel);
            this.groupBox3.Controls.Add(this.labelContact3);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(456, 160);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Status";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Location = new System.Drawing.Point(112, 96);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(48, 24);
            this.pictureBox4.TabIndex = 90;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(344, 20);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.TabIndex = 89;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(216, 20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.TabIndex = 88;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseDown);
            this.pictureBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(96, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 87;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // temperatureExternal
            // 
            this.temperatureExternal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.temperatureExternal.Location = new System.Drawing.Point(376, 64);
            this.temperatureExternal.Name = "temperatureExternal";
            this.temperatureExternal.Size = new System.Drawing.Size(40, 16);
            this.temperatureExternal.TabIndex = 86;
            this.temperatureExternal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // temperatureInternal
            // 
            this.temperatureInternal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.temperatureInternal.Location = new System.Drawing.Point(144, 64);
            this.temperatureInternal.Name = "temperatureInternal";
            this.temperatureInternal.Size = new System.Drawing.Size(40, 16);
            this.temperatureInternal.TabIndex = 85;
            this.temperatureInternal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelBatteryLevel
            // 
            this.labelBatteryLevel.Location = new System.Drawing.Point(24, 96);
            this.labelBatteryLevel.Name = "labelBatteryLevel";
            this.labelBatteryLevel.Size = new System.Drawing.Size(80, 16);
            this.labelBatteryLevel.TabIndex = 79;
            this.labelBatteryLevel.Text = "Battery Level:";
            this.labelBatteryLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelExternal
            // 
            this.labelExternal.Location = new System.Drawing.Point(240, 64);
            this.labelExternal.Name = "labelExternal";
            this.labelExternal.Size = new System.Drawing.Size(120, 16);
            this.labelExternal.TabIndex = 84;
            this.labelExternal.Text = "Remote Temperature:";
            this.labelExternal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelContact1
            // 
            this.labelContact1.Location = new System.Drawing.Point(24, 24);
            this.labelContact1.Name = "labelContact1";
            this.labelContact1.Size = new System.Drawing.Size(64, 23);
            this.labelContact1.TabIndex = 80;
            this.labelContact1.Text = "Contact 1:";
            this.labelContact1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateTime
            // 
            this.lblDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDateTime.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDateTime.Location = new System.Drawing.Point(144, 128);
            this.lblDateTime.Name = "lblDateTime";
            this.lblDateTime.Size = new System.Drawing.Size(112, 16);
            this.lblDateTime.TabIndex = 76;
            this.lblDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(24, 64);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(112, 16);
            this.label25.TabIndex = 83;
            this.label25.Text = "Local Temperature:";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(24, 128);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 16);
            this.label4.TabIndex = 60;
            this.label4.Text = "Last check-in Time:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelContact2
            // 
            this.labelContact2.Location = new System.Drawing.Point(144, 24);
            this.labelContact2.Name = "labelContact2";
            this.labelContact2.Size = new System.Drawing.Size(64, 23);
            this.labelContact2.TabIndex = 81;
            this.labelContact2.Text = "Contact 2:";
            this.labelContact2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BatteryLevel
            // 
            this.BatteryLevel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BatteryLevel.Location = new System.Drawing.Point(176, 96);
            this.BatteryLevel.Name = "BatteryLevel";
            this.BatteryLevel.Size = new System.Drawing.Size(240, 16);
            this.BatteryLevel.TabIndex = 73;
            this.BatteryLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelContact3
            // 
            this.labelContact3.Location = new System.Drawing.Point(272, 24);
            this.labelContact3.Name = "labelContact3";
            this.labelContact3.Size = new System.Drawing.Size(64, 23);
            this.labelContact3.TabIndex = 82;
            this.labelContact3.Text = "Magnetic Contact:";
            this.labelContact3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ScaleLabel
            // 
            this.ScaleLabel.Location = new System.Drawing.Point(16, 24);
            this.ScaleLabel.Name = "ScaleLabel";
            this.ScaleLabel.Size = new System.Drawing.Size(112, 23);
            this.ScaleLabel.TabIndex = 53;
            this.ScaleLabel.Text = "Temperature Scale:";
            this.ScaleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.ScaleLabel, "Specifies whether temperature readings are conveyed in degrees Celsius or Fahrenh" +
        "eit");
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButtonFahrenheit);
            this.panel3.Controls.Add(this.radioButtonCelsius);
            this.panel3.Location = new System.Drawing.Point(136, 24);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(296, 26);
            this.panel3.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBoxRelay2);
            this.groupBox1.Controls.Add(this.groupBoxRelay1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.groupBoxContact3);
            this.groupBox1.Controls.Add(this.groupBoxContact2);
            this.groupBox1.Controls.Add(this.groupBoxContact1);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(450, 120);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Contact Input Setup";
            // 
            // groupBoxRelay2
            // 
            this.groupBoxRelay2.Controls.Add(this.panel7);
            this.groupBoxRelay2.Location = new System.Drawing.Point(264, 16);
            this.groupBoxRelay2.Name = "groupBoxRelay2";
            this.groupBoxRelay2.Size = new System.Drawing.Size(180, 96);
            this.groupBoxRelay2.TabIndex = 110;
            this.groupBoxRelay2.TabStop = false;
            this.groupBoxRelay2.Text = "Relay 2";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.radioButtonCloseRelays2);
            this.panel7.Controls.Add(this.radioButtonRestoreState2);
            this.panel7.Controls.Add(this.radioButtonOpenRelays2);
            this.panel7.Location = new System.Drawing.Point(2, 18);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(174, 72);
            this.panel7.TabIndex = 108;
            // 
            // radioButtonCloseRelays2
            // 
            this.radioButtonCloseRelays2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonCloseRelays2.Location = new System.Drawing.Point(8, 48);
            this.radioButtonCloseRelays2.Name = "radioButtonCloseRelays2";
            this.radioButtonCloseRelays2.Size = new System.Drawing.Size(160, 16);
            this.radioButtonCloseRelays2.TabIndex = 3;
            this.radioButtonCloseRelays2.Text = "Set Relay to CLOSED";
            this.toolTip1.SetToolTip(this.radioButtonCloseRelays2, "Causes the Wireless Contact Relay to power-up with the relay(s) in the CLOSED sta" +
        "te");
            // 
            // radioButtonRestoreState2
            // 
            this.radioButtonRestoreState2.Checked = true;
            this.radioButtonRestoreState2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonRestoreState2.Location = new System.Drawing.Point(8, 8);
            this.radioButtonRestoreState2.Name = "radioButtonRestoreState2";
            this.radioButtonRestoreState2.Size = new System.Drawing.Size(163, 16);
            this.radioButtonRestoreState2.TabIndex = 1;
            this.radioButtonRestoreState2.TabStop = true;
            this.radioButtonRestoreState2.Text = "Restore Last Relay State";
            this.toolTip1.SetToolTip(this.radioButtonRestoreState2, "Causes the relay(s) on the Wireless Contact relay to revert to their last state b" +
        "efore power was lost");
            // 
            // radioButtonOpenRelays2
            // 
            this.radioButtonOpenRelays2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonOpenRelays2.Location = new System.Drawing.Point(8, 28);
            this.radioButtonOpenRelays2.Name = "radioButtonOpenRelays2";
            this.radioButtonOpenRelays2.Size = new System.Drawing.Size(160, 16);
            this.radioButtonOpenRelays2.TabIndex = 2;
            this.radioButtonOpenRelays2.Text = "Set Relay to OPEN";
            this.toolTip1.SetToolTip(this.radioButtonOpenRelays2, "Causes the Wireless Contact Relay to power-up with the relay(s) in the OPEN stat" +
        "e");
            // 
            // groupBoxRelay1
            // 
            this.groupBoxRelay1.Controls.Add(this.panel4);
            this.groupBoxRelay1.Location = new System.Drawing.Point(80, 16);
            this.groupBoxRelay1.Name = "groupBoxRelay1";
            this.groupBoxRelay1.Size = new System.Drawing.Size(180, 96);
            this.groupBoxRelay1.TabIndex = 109;
            this.groupBoxRelay1.TabStop = false;
            this.groupBoxRelay1.Text = "Relay 1";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radioButtonCloseRelays);
            this.panel4.Controls.Add(this.radioButtonRestoreState);
            this.panel4.Controls.Add(this.radioButtonOpenRelays);
            this.panel4.Location = new System.Drawing.Point(2, 18);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(174, 72);
            this.panel4.TabIndex = 108;
            // 
            // radioButtonCloseRelays
            // 
            this.radioButtonCloseRelays.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonCloseRelays.Location = new System.Drawing.Point(8, 48);
            this.radioButtonCloseRelays.Name = "radioButtonCloseRelays";
            this.radioButtonCloseRelays.Size = new System.Drawing.Size(160, 16);
            this.radioButtonCloseRelays.TabIndex = 3;
            this.radioButtonCloseRelays.Text = "Set Relay to CLOSED";
            this.toolTip1.SetToolTip(this.radioButtonCloseRelays, "Causes the Wireless Contact Relay to power-up with the relay(s) in the CLOSED sta" +
        "te");
            this.radioButtonCloseRelays.Click += new System.EventHandler(this.radioButtonCloseRelays_Click);
            // 
            // radioButtonRestoreState
            // 
            this.radioButtonRestoreState.Checked = true;
            this.radioButtonRestoreState.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonRestoreState.Location = new System.Drawing.Point(8, 8);
            this.radioButtonRestoreState.Name = "radioButtonRestoreState";
            this.radioButtonRestoreState.Size = new System.Drawing.Size(163, 16);
            this.radioButtonRestoreState.TabIndex = 1;
            this.radioButtonRestoreState.TabStop = true;
            this.radioButtonRestoreState.Text = "Restore Last Relay State";
            this.toolTip1.SetToolTip(this.radioButtonRestoreState, "Causes the relay(s) on the Wireless Contact relay to revert to their last state b" +
        "efore power was lost");
            this.radioButtonRestoreState.Click += new System.EventHandler(this.radioButtonRestoreState_Click);
            this.radioButtonRestoreState.CheckedChanged += new System.EventHandler(this.radioButtonRestoreState_CheckedChanged);
            // 
            // radioButtonOpenRelays
            // 
            this.radioButtonOpenRelays.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonOpenRelays.Location = new System.Drawing.Point(8, 28);
            this.radioButtonOpenRelays.Name = "radioButtonOpenRelays";
            this.radioButtonOpenRelays.Size = new System.Drawing.Size(160, 16);
            this.radioButtonOpenRelays.TabIndex = 2;
            this.radioButtonOpenRelays.Text = "Set Relay to OPEN";
            this.toolTip1.SetToolTip(this.radioButtonOpenRelays, "Causes the Wireless Contact Relay to power-up with the relay(s) in the OPEN stat" +
        "e");
            this.radioButtonOpenRelays.Click += new System.EventHandler(this.radioButtonOpenRelays_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 32);
            this.label5.TabIndex = 107;
            this.label5.Text = "Upon Power-Up:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.label5, "Specifies what action the relay(s) should take when the Wireless Contact Relay i" +
        "s powered up after a power outage");
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(64, 56);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(56, 16);
            this.label19.TabIndex = 106;
            this.label19.Text = "Polarity:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // groupBoxContact3
            // 
            this.groupBoxContact3.Controls.Add(this.panel2);
            this.groupBoxContact3.Controls.Add(this.label6);
            this.groupBoxContact3.Controls.Add(this.holdTime2);
            this.groupBoxContact3.Location = new System.Drawing.Point(344, 16);
            this.groupBoxContact3.Name = "groupBoxContact3";
            this.groupBoxContact3.Size = new System.Drawing.Size(96, 96);
            this.groupBoxContact3.TabIndex = 105;
            this.groupBoxContact3.TabStop = false;
            this.groupBoxContact3.Text = "Magnet Sense";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbNormallyOpen2);
            this.panel2.Controls.Add(this.rbNormallyClosed2);
            this.panel2.Location = new System.Drawing.Point(8, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(64, 40);
            this.panel2.TabIndex = 10;
            // 
            // rbNormallyOpen2
            // 
            this.rbNormallyOpen2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbNormallyOpen2.Location = new System.Drawing.Point(8, 8);
            this.rbNormallyOpen2.Name = "rbNormallyOpen2";
            this.rbNormallyOpen2.Size = new System.Drawing.Size(38, 16);
            this.rbNormallyOpen2.TabIndex = 13;
            this.rbNormallyOpen2.Text = "NO";
            this.toolTip1.SetToolTip(this.rbNormallyOpen2, "Specifies the polarity of the input as Normally-Open. Any hold-time logic will b" +
        "e triggered when the contact closes");
            // 
            // rbNormallyClosed2
            // 
            this.rbNormallyClosed2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbNormallyClosed2.Location = new System.Drawing.Point(8, 24);
            this.rbNormallyClosed2.Name = "rbNormallyClosed2";
            this.rbNormallyClosed2.Size = new System.Drawing.Size(40, 16);
            this.rbNormallyClosed2.TabIndex = 65;
            this.rbNormallyClosed2.Text = "NC";
            this.toolTip1.SetToolTip(this.rbNormallyClosed2, "Specifies the polarity of the input as Normally-Closed. Any hold-time logic will" +
        " be triggered when the contact opens");
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(64, 64);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 16);
            this.label6.TabIndex = 70;
            this.label6.Text = "sec";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // holdTime2
            // 
            this.holdTime2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.holdTime2.Location = new System.Drawing.Point(8, 64);
            this.holdTime2.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.holdTime2.Name = "holdTime2";
            this.holdTime2.Size = new System.Drawing.Size(56, 20);
            this.holdTime2.TabIndex = 69;
            this.holdTime2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.holdTime2, "The interval the Wireless Contact periodically sends its status to the Quasario s" +
        "ystem when no contact or temperature activity is present.");
            // 
            // groupBoxContact2
            // 
            this.groupBoxContact2.Controls.Add(this.panel1);
            this.groupBoxContact2.Controls.Add(this.label3);
            this.groupBoxContact2.Controls.Add(this.holdTime1);
            this.groupBoxContact2.Location = new System.Drawing.Point(240, 16);
            this.groupBoxContact2.Name = "groupBoxContact2";
            this.groupBoxContact2.Size = new System.Drawing.Size(96, 96);
            this.groupBoxContact2.TabIndex = 104;
            this.groupBoxContact2.TabStop = false;
            this.groupBoxContact2.Text = "Input 2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbNormallyOpen1);
            this.panel1.Controls.Add(this.rbNormallyClosed1);
            this.panel1.Location = new System.Drawing.Point(8, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(64, 40);
            this.panel1.TabIndex = 10;
            // 
            // rbNormallyOpen1
            // 
            this.rbNormallyOpen1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbNormallyOpen1.Location = new System.Drawing.Point(8, 8);
            this.rbNormallyOpen1.Name = "rbNormallyOpen1";
            this.rbNormallyOpen1.Size = new System.Drawing.Size(38, 16);
            this.rbNormallyOpen1.TabIndex = 13;
            this.rbNormallyOpen1.Text = "NO";
            this.toolTip1.SetToolTip(this.rbNormallyOpen1, "Specifies the polarity of the input as Normally-Open. Any hold-time logic will b" +
        "e triggered when the contact closes");
            // 
            // rbNormallyClosed1
            // 
            this.rbNormallyClosed1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbNormallyClosed1.Location = new System.Drawing.Point(8, 24);
            this.rbNormallyClosed1.Name = "rbNormallyClosed1";
            this.rbNormallyClosed1.Size = new System.Drawing.Size(40, 16);
            this.rbNormallyClosed1.TabIndex = 65;
            this.rbNormallyClosed1.Text = "NC";
            this.toolTip1.SetToolTip(this.rbNormallyClosed1, "Specifies the polarity of the input as Normally-Closed. Any hold-time logic will" +
        " be triggered when the contact opens");
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(64, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 16);
            this.label3.TabIndex = 70;
            this.label3.Text = "sec";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // holdTime1
            // 
            this.holdTime1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.holdTime1.Location = new System.Drawing.Point(8, 64);
            this.holdTime1.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.holdTime1.Name = "holdTime1";
            this.holdTime1.Size = new System.Drawing.Size(56, 20);
            this.holdTime1.TabIndex = 69;
            this.holdTime1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.holdTime1, "The interval the Wireless Contact periodically sends its status to the Quasario s" +
        "ystem when no contact or temperature activity is present.");
            // 
            // groupBoxContact1
            // 
            this.groupBoxContact1.Controls.Add(this.panel5);
            this.groupBoxContact1.Controls.Add(this.label8);
            this.groupBoxContact1.Controls.Add(this.holdTime0);
            this.groupBoxContact1.Location = new System.Drawing.Point(136, 16);
            this.groupBoxContact1.Name = "groupBoxContact1";
            this.groupBoxContact1.Size = new System.Drawing.Size(96, 96);
            this.groupBoxContact1.TabIndex = 103;
            this.groupBoxContact1.TabStop = false;
            this.groupBoxContact1.Text = "Input 1";
            this.groupBoxContact1.Enter += new System.EventHandler(this.groupBox5_Enter);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rbNormallyOpen0);
            this.panel5.Controls.Add(this.rbNormallyClosed0);
            this.panel5.Location = new System.Drawing.Point(8, 16);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(64, 40);
            this.panel5.TabIndex = 10;
            // 
            // rbNormallyOpen0
            // 
            this.rbNormallyOpen0.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbNormallyOpen0.Location = new System.Drawing.Point(8, 8);
            this.rbNormallyOpen0.Name = "rbNormallyOpen0";
            this.rbNormallyOpen0.Size = new System.Drawing.Size(38, 16);
            this.rbNormallyOpen0.TabIndex = 13;
            this.rbNormallyOpen0.Text = "NO";
            this.toolTip1.SetToolTip(this.rbNormallyOpen0, "Specifies the polarity of the input as Normally-Open. Any hold-time logic will b" +
        "e triggered when the contact closes");
            // 
            // rbNormallyClosed0
            // 
            this.rbNormallyClosed0.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbNormallyClosed0.Location = new System.Drawing.Point(8, 24);
            this.rbNormallyClosed0.Name = "rbNormallyClosed0";
            this.rbNormallyClosed0.Size = new System.Drawing.Size(40, 16);
            this.rbNormallyClosed0.TabIndex = 65;
            this.rbNormallyClosed0.Text = "NC";
            this.toolTip1.SetToolTip(this.rbNormallyClosed0, "Specifies the polarity of the input as Normally-Closed. Any hold-time logic will" +
        " be triggered when the contact opens");
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(64, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(24, 16);
            this.label8.TabIndex = 70;
            this.label8.Text = "sec";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // holdTime0
            // 
            this.holdTime0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.holdTime0.Location = new System.Drawing.Point(8, 64);
            this.holdTime0.Maximum = new decimal(new int[] {
            4095,
            0,
            0,
            0});
            this.holdTime0.Name = "holdTime0";
            this.holdTime0.Size = new System.Drawing.Size(56, 20);
            this.holdTime0.TabIndex = 69;
            this.holdTime0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.holdTime0, "The interval the Wireless Contact periodically sends its status to the Quasario s" +
        "ystem when no contact or temperature activity is present.");
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(16, 40);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 23);
            this.label10.TabIndex = 102;
            this.label10.Text = "Input Sense/";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.label10, "Specifies the polarity of the input (normally open or normally closed) which affe" +
        "cts the logic for the Sense Hold Time setting (below)");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 23);
            this.label1.TabIndex = 66;
            this.label1.Text = "Sense Hold Time:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.label1, "Specifies a hold time (in seconds) the contact will hold on a contact closure (n" +
        "ormally-open setting) or contact opening (normally-closed setting). A setting o" +
        "f 0 disables this feature");
            // 
            // buttonSetContact
            // 
            this.buttonSetContact.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSetContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSetContact.Location = new System.Drawing.Point(16, 325);
            this.buttonSetContact.Name = "buttonSetContact";
            this.buttonSetContact.Size = new System.Drawing.Size(216, 24);
            this.buttonSetContact.TabIndex = 98;
            this.buttonSetContact.Text = "Apply Programming Changes";
            this.toolTip1.ShowAlways = true;
            this.toolTip1.SetToolTip(this.buttonSetContact, "Apply any programming changes by sending these changes to the wireless unit. This" +
        " programming change may be delayed until the wireless unit checks into the Contr" +
        "ol4 system");
            this.buttonSetContact.Click += new System.EventHandler(this.buttonSetContact_Click);
            // 
            // TempCalibrationInternal
            // 
            this.TempCalibrationInternal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.TempCalibrationInternal.Location = new System.Drawing.Point(8, 16);
            this.TempCalibrationInternal.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TempCalibrationInternal.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.TempCalibrationInternal.Name = "TempCalibrationInternal";
            this.TempCalibrationInternal.Size = new System.Drawing.Size(48, 20);
            this.TempCalibrationInternal.TabIndex = 72;
            this.TempCalibrationInternal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.TempCalibrationInternal, "Specifies an offset to be applied to all temperature readings on the Internal Tem" +
        "perature Sensor on the Wireless Contact");
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Window;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(16, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 28);
            this.label2.TabIndex = 73;
            this.label2.Text = "Temp Correction:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.label2, "Specifies an offset to be applied to all temperature readings");
            // 
            // Interval
            // 
            this.Interval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.Interval.Location = new System.Drawing.Point(142, 25);
            this.Interval.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.Interval.Name = "Interval";
            this.Interval.Size = new System.Drawing.Size(48, 20);
            this.Interval.TabIndex = 68;
            this.Interval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.Interval, "The interval the Wireless Contact periodically sends its status to the Quasario s" +
        "ystem when no contact or temperature activity is present.");
            // 
            // labelCheckinInterval
            // 
            this.labelCheckinInterval.BackColor = System.Drawing.SystemColors.Window;
            this.labelCheckinInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelCheckinInterval.Location = new System.Drawing.Point(16, 24);
            this.labelCheckinInterval.Name = "labelCheckinInterval";
            this.labelCheckinInterval.Size = new System.Drawing.Size(116, 23);
            this.labelCheckinInterval.TabIndex = 70;
            this.labelCheckinInterval.Text = "Check-in Interval:";
            this.labelCheckinInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.labelCheckinInterval, "The interval the Wireless Contact periodically sends its status to the Quasario s" +
        "ystem when no contact or temperature activity is present.");
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.Window;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(16, 96);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(120, 28);
            this.label7.TabIndex = 100;
            this.label7.Text = "Check-in when Reading changes by:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.label7, "A change in temperature reading greater than this setting will cause the sensor " +
        "to perform an Update to the Quasario system");
            // 
            // TempCalibrationExternal
            // 
            this.TempCalibrationExternal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.TempCalibrationExternal.Location = new System.Drawing.Point(8, 16);
            this.TempCalibrationExternal.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.TempCalibrationExternal.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.TempCalibrationExternal.Name = "TempCalibrationExternal";
            this.TempCalibrationExternal.Size = new System.Drawing.Size(48, 20);
            this.TempCalibrationExternal.TabIndex = 72;
            this.TempCalibrationExternal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.TempCalibrationExternal, "Specifies an offset to be applied to all temperature readings on the External Tem" +
        "perature Sensor on the Wireless Contact");
            // 
            // tempDeltaExternal
            // 
            this.tempDeltaExternal.Items.AddRange(new object[] {
            "(disabled)",
            "0.5 deg C",
            "1.0 deg C",
            "1.5 deg C",
            "2.0 deg C",
            "2.5 deg C",
            "3.0 deg C",
            "3.5 deg C",
            "4.0 deg C",
            "4.5 deg C",
            "5.0 deg C",
            "5.5 deg C",
            "6.0 deg C",
            "6.5 deg C",
            "7.0 deg C",
            "7.5 deg C"});
            this.tempDeltaExternal.Location = new System.Drawing.Point(8, 46);
            this.tempDeltaExternal.Name = "tempDeltaExternal";
            this.tempDeltaExternal.Size = new System.Drawing.Size(104, 21);
            this.tempDeltaExternal.TabIndex = 93;
            this.tempDeltaExternal.Text = "comboBox1";
            this.toolTip1.SetToolTip(this.tempDeltaExternal, "A change in temperature reading greater than this setting will cause the sensor " +
        "to perform an Update to the Quasario system");
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.SystemColors.Window;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label18.Location = new System.Drawing.Point(56, 19);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(56, 16);
            this.label18.TabIndex = 91;
            this.label18.Text = "degree(s)";
            this.toolTip1.SetToolTip(this.label18, "Specifies an offset to be applied to all temperature readings on the External Tem" +
        "perature Sensor on the Wireless Contact");
            // 
            // tempDeltaInternal
            // 
            this.tempDeltaInternal.Items.AddRange(new object[] {
            "(disabled)",
            "0.5 deg C",
            "1.0 deg C",
            "1.5 deg C",
            "2.0 deg C",
            "2.5 deg C",
            "3.0 deg C",
            "3.5 deg C",
            "4.0 deg C",
            "4.5 deg C",
            "5.0 deg C",
            "5.5 deg C",
            "6.0 deg C",
            "6.5 deg C",
            "7.0 deg C",
            "7.5 deg C"});
            this.tempDeltaInternal.Location = new System.Drawing.Point(8, 46);
            this.tempDeltaInternal.Name = "tempDeltaInternal";
            this.tempDeltaInternal.Size = new System.Drawing.Size(104, 21);
            this.tempDeltaInternal.TabIndex = 92;
            this.tempDeltaInternal.Text = "comboBox1";
            this.toolTip1.SetToolTip(this.tempDeltaInternal, "A change in temperature reading greater than this setting will cause the sensor " +
        "to perform an Update to the Quasario system");
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.SystemColors.Window;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label17.Location = new System.Drawing.Point(56, 19);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(56, 16);
            this.label17.TabIndex = 91;
            this.label17.Text = "degree(s)";
            this.toolTip1.SetToolTip(this.label17, "Specifies an offset to be applied to all temperature readings on the Internal Tem" +
        "perature Sensor on the Wireless Contact");
            // 
            // labelMinutes
            // 
            this.labelMinutes.BackColor = System.Drawing.SystemColors.Window;
            this.labelMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelMinutes.Location = new System.Drawing.Point(194, 27);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size(63, 16);
            this.labelMinutes.TabIndex = 89;
            this.labelMinutes.Text = "minute(s)";
            this.toolTip1.SetToolTip(this.labelMinutes, "The interval the Wireless Contact periodically sends its status to the Quasario s" +
        "ystem when no contact or temperature activity is present.");
            // 
            // checkBoxLinkRelays
            // 
            this.checkBoxLinkRelays.Location = new System.Drawing.Point(32, 28);
            this.checkBoxLinkRelays.Name = "checkBoxLinkRelays";
            this.checkBoxLinkRelays.Size = new System.Drawing.Size(184, 16);
            this.checkBoxLinkRelays.TabIndex = 90;
            this.checkBoxLinkRelays.Text = "Link Relays to simulate SPDT";
            this.toolTip1.SetToolTip(this.checkBoxLinkRelays, "By checking this option, the relays on the wireless relay unit can be setup to act as " +
                "an SPDT device, rather than two independant SPST contacts.  This setting also c" +
                "hanges the character of the virtual relays towards the Quasario system");
            this.checkBoxLinkRelays.CheckedChanged += new System.EventHandler(this.checkBoxLinkRelays_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBoxRemoteSensor);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.groupBox8);
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.ScaleLabel);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(0, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(450, 136);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Temperature Sensor Setup";
            // 
            // groupBoxRemoteSensor
            // 
            this.groupBoxRemoteSensor.Controls.Add(this.tempDeltaExternal);
            this.groupBoxRemoteSensor.Controls.Add(this.TempCalibrationExternal);
            this.groupBoxRemoteSensor.Controls.Add(this.label18);
            this.groupBoxRemoteSensor.Location = new System.Drawing.Point(280, 56);
            this.groupBoxRemoteSensor.Name = "groupBoxRemoteSensor";
            this.groupBoxRemoteSensor.Size = new System.Drawing.Size(120, 72);
            this.groupBoxRemoteSensor.TabIndex = 101;
            this.groupBoxRemoteSensor.TabStop = false;
            this.groupBoxRemoteSensor.Text = "Remote Sensor:";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.tempDeltaInternal);
            this.groupBox8.Controls.Add(this.TempCalibrationInternal);
            this.groupBox8.Controls.Add(this.label17);
            this.groupBox8.Location = new System.Drawing.Point(136, 56);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(120, 72);
            this.groupBox8.TabIndex = 99;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Local Sensor:";
            // 
            // NetworkGroupBox
            // 
            this.NetworkGroupBox.Controls.Add(this.ReflashTextBox);
            this.NetworkGroupBox.Controls.Add(this.label9);
            this.NetworkGroupBox.Controls.Add(this.textBoxGateway);
            this.NetworkGroupBox.Controls.Add(this.label11);
            this.NetworkGroupBox.Controls.Add(this.textBoxChannel);
            this.NetworkGroupBox.Controls.Add(this.label12);
            this.NetworkGroupBox.Controls.Add(this.VersionTextBox);
            this.NetworkGroupBox.Controls.Add(this.MACTextBox);
            this.NetworkGroupBox.Controls.Add(this.label13);
            this.NetworkGroupBox.Controls.Add(this.label14);
            this.NetworkGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.NetworkGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.NetworkGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NetworkGroupBox.Location = new System.Drawing.Point(0, 536);
            this.NetworkGroupBox.Name = "NetworkGroupBox";
            this.NetworkGroupBox.Size = new System.Drawing.Size(456, 118);
            this.NetworkGroupBox.TabIndex = 40;
            this.NetworkGroupBox.TabStop = false;
            this.NetworkGroupBox.Text = "Network";
            // 
            // textBoxGateway
            // 
            this.textBoxGateway.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxGateway.Location = new System.Drawing.Point(323, 36);
            this.textBoxGateway.MaxLength = 16;
            this.textBoxGateway.Name = "textBoxGateway";
            this.textBoxGateway.ReadOnly = true;
            this.textBoxGateway.Size = new System.Drawing.Size(112, 20);
            this.textBoxGateway.TabIndex = 19;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(323, 18);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 16);
            this.label11.TabIndex = 20;
            this.label11.Text = "Gateway:";
            // 
            // textBoxChannel
            // 
            this.textBoxChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxChannel.Location = new System.Drawing.Point(255, 36);
            this.textBoxChannel.MaxLength = 5;
            this.textBoxChannel.Name = "textBoxChannel";
            this.textBoxChannel.ReadOnly = true;
            this.textBoxChannel.Size = new System.Drawing.Size(56, 20);
            this.textBoxChannel.TabIndex = 17;
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(255, 18);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 16);
            this.label12.TabIndex = 18;
            this.label12.Text = "Channel:";
            // 
            // VersionTextBox
            // 
            this.VersionTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionTextBox.Location = new System.Drawing.Point(131, 36);
            this.VersionTextBox.MaxLength = 32;
            this.VersionTextBox.Name = "VersionTextBox";
            this.VersionTextBox.ReadOnly = true;
            this.VersionTextBox.Size = new System.Drawing.Size(112, 20);
            this.VersionTextBox.TabIndex = 16;
            // 
            // MACTextBox
            // 
            this.MACTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MACTextBox.Location = new System.Drawing.Point(8, 36);
            this.MACTextBox.MaxLength = 32;
            this.MACTextBox.Name = "MACTextBox";
            this.MACTextBox.ReadOnly = true;
            this.MACTextBox.Size = new System.Drawing.Size(112, 20);
            this.MACTextBox.TabIndex = 15;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 18);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(33, 13);
            this.label13.TabIndex = 14;
            this.label13.Text = "MAC";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(131, 18);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(107, 13);
            this.label14.TabIndex = 13;
            this.label14.Text = "Firmware Version:";
            // 
            // button_SetInterval
            // 
            this.button_SetInterval.BackColor = System.Drawing.SystemColors.Window;
            this.button_SetInterval.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button_SetInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_SetInterval.Location = new System.Drawing.Point(328, 24);
            this.button_SetInterval.Name = "button_SetInterval";
            this.button_SetInterval.Size = new System.Drawing.Size(104, 23);
            this.button_SetInterval.TabIndex = 77;
            this.button_SetInterval.Text = "Set Interval";
            this.button_SetInterval.UseVisualStyleBackColor = false;
            this.button_SetInterval.Visible = false;
            this.button_SetInterval.Click += new System.EventHandler(this.button_SetInterval_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.SystemColors.Window;
            this.groupBox4.Controls.Add(this.checkBoxLinkRelays);
            this.groupBox4.Controls.Add(this.labelMinutes);
            this.groupBox4.Controls.Add(this.button_SetInterval);
            this.groupBox4.Controls.Add(this.Interval);
            this.groupBox4.Controls.Add(this.labelCheckinInterval);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupBox4.Location = new System.Drawing.Point(0, 256);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(450, 64);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Advanced Setup";
            // 
            // groupBox11
            // 
            this.groupBox11.BackColor = System.Drawing.SystemColors.Window;
            this.groupBox11.Controls.Add(this.panel6);
            this.groupBox11.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupBox11.Location = new System.Drawing.Point(0, 160);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(456, 376);
            this.groupBox11.TabIndex = 41;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Programming";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.Window;
            this.panel6.Controls.Add(this.pictureBoxPending);
            this.panel6.Controls.Add(this.lblPending);
            this.panel6.Controls.Add(this.groupBox4);
            this.panel6.Controls.Add(this.groupBox2);
            this.panel6.Controls.Add(this.groupBox1);
            this.panel6.Controls.Add(this.buttonSetContact);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.panel6.Location = new System.Drawing.Point(3, 16);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(450, 352);
            this.panel6.TabIndex = 91;
            // 
            // pictureBoxPending
            // 
            this.pictureBoxPending.Location = new System.Drawing.Point(256, 325);
            this.pictureBoxPending.Name = "pictureBoxPending";
            this.pictureBoxPending.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxPending.TabIndex = 100;
            this.pictureBoxPending.TabStop = false;
            // 
            // lblPending
            // 
            this.lblPending.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPending.Location = new System.Drawing.Point(304, 330);
            this.lblPending.Name = "lblPending";
            this.lblPending.Size = new System.Drawing.Size(120, 16);
            this.lblPending.TabIndex = 99;
            this.lblPending.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 68);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(102, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Firmware Update";
            // 
            // ReflashTextBox
            // 
            this.ReflashTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReflashTextBox.Location = new System.Drawing.Point(8, 88);
            this.ReflashTextBox.MaxLength = 32;
            this.ReflashTextBox.Name = "ReflashTextBox";
            this.ReflashTextBox.ReadOnly = true;
            this.ReflashTextBox.Size = new System.Drawing.Size(303, 20);
            this.ReflashTextBox.TabIndex = 22;
            // 
            // PropertiesControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(455, 359);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.NetworkGroupBox);
            this.Controls.Add(this.groupBox11);
            this.Controls.Add(this.groupBox3);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(456, 688);
            this.Load += new System.EventHandler(this.PropertiesControl_Load);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxRelay2.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.groupBoxRelay1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.groupBoxContact3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.holdTime2)).EndInit();
            this.groupBoxContact2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.holdTime1)).EndInit();
            this.groupBoxContact1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.holdTime0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TempCalibrationInternal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Interval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TempCalibrationExternal)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBoxRemoteSensor.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.NetworkGroupBox.ResumeLayout(false);
            this.NetworkGroupBox.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPending)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Writes the display of certain data, usually because a value has changed..
		/// </summary>
		public void OnPropertyChanged(Property prop, object val)
		{
			// A call arriving on a thread other than the one that owns the control is re-posted
			// with BeginInvoke. It returns at once and runs this same method later on the UI
			// thread, since WinForms controls may only be changed from that thread.
			if (this.InvokeRequired)
			{
				EventHandlerProperty d = new EventHandlerProperty(OnPropertyChanged);
				this.BeginInvoke(d,new object[] {prop, val});
			}
			else
			{
				switch(prop)
				{
					// A full parameter refresh copies every editable setting from the driver.
					// Assigning NumericUpDown.Value outside Minimum..Maximum throws
					// ArgumentOutOfRangeException, so the offsets must be within -10..10, the hold
					// times within 0..4095 and the interval within 0..1440 after division.
					case Property.parameters:
						TempCalibrationInternal.Value = m_driver.m_temperature[0].offset;
                        TempCalibrationExternal.Value = m_driver.m_temperature[1].offset;
                        // The index selects one of 16 entries. Index 0 is "(disabled)" and index n
                        // is n×0.5 deg C, so a delta of 3 shows "1.5 deg C". An index above 15, or
                        // below -1, throws.
                        tempDeltaInternal.SelectedIndex = m_driver.m_temperature[0].delta;
                        tempDeltaExternal.SelectedIndex = m_driver.m_temperature[1].delta;
						// The driver keeps the interval in quarter units while the control shows
						// minutes. A value of 240 shows 60 minutes. Integer division drops any
						// remainder, so 241 also shows 60, and getPropertyFields would send back
						// 240.
						Interval.Value = m_driver.m_checkin_interval/4;
						if(m_driver.m_temperature_scale == TemperatureScale.Celsius)
							radioButtonCelsius.Checked = true;
						else
							radioButtonFahrenheit.Checked = true;

                        holdTime0.Value = m_driver.m_contact[0].hold;
                        holdTime1.Value = m_driver.m_contact[1].hold;
                        holdTime2.Value = m_driver.m_contact[2].hold;

                        // Polarity 1 selects NC, and any other value selects NO. getPropertyFields
                        // writes back only 1 or 0.
                        if (m_driver.m_contact[0].polarity == 1)
                            rbNormallyClosed0.Checked = true;
                        else
                            rbNormallyOpen0.Checked = true;
                        if (m_driver.m_contact[1].polarity == 1)
                            rbNormallyClosed1.Checked = true;
                        else
                            rbNormallyOpen1.Checked = true;
                        if (m_driver.m_contact[2].polarity == 1)
                            rbNormallyClosed2.Checked = true;
                        else
                            rbNormallyOpen2.Checked = true;

						lblDateTime.Text = m_driver.m_last_checkin;
						// While the driver reports unsent changes, the label says so. The animated
						// image is shown only while the unit is online, and an offline unit gets
						// the label without the image.
						if(m_driver.m_syncprops)
						{
							lblPending.Text = "Changes Pending...";
							if (m_driver.m_online)
								this.pictureBoxPending.Image  = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.waittrans.gif"));
							else
								pictureBoxPending.Image = null;
						}
						else
						{
							pictureBoxPending.Image = null;
							lblPending.Text = "";
						}

                        // In the relay layout, any m_linkRelays above zero checks the link box.
                        // The linked view labels relay 1 as NO and relay 2 as NC, and hides relay
                        // 2's power-up group, because getPropertyFields then derives relay 2's
                        // setting from relay 1.
                        if (m_driver.m_isRelay)
                        {
                            if (m_driver.m_linkRelays > 0)
                                checkBoxLinkRelays.Checked = true;
                            else
                                checkBoxLinkRelays.Checked = false;

                            if (checkBoxLinkRelays.Checked)
                            {
                                labelContact1.Text = "Relay 1 (NO)";
                                labelContact2.Text = "Relay 2 (NC)";
                                groupBoxRelay2.Visible = false;
                            }
                            else
                            {
                                labelContact1.Text = "Relay 1";
                                labelContact2.Text = "Relay 2";
                                groupBoxRelay2.Visible = true;
                            }

                            // Close and Open map to their own buttons, and every other PowerOn
                            // value, including Restore, selects the restore button.
                            if (m_driver.m_relay_poweron[0] == PowerOn.Close)
                                radioButtonCloseRelays.Checked = true;
                            else if (m_driver.m_relay_poweron[0] == PowerOn.Open)
                                radioButtonOpenRelays.Checked = true;
                            else
                                radioButtonRestoreState.Checked = true;

                            if (m_driver.m_relay_poweron[1] == PowerOn.Close)
                                radioButtonCloseRelays2.Checked = true;
                            else if (m_driver.m_relay_poweron[1] == PowerOn.Open)
                                radioButtonOpenRelays2.Checked = true;
                            else
                                radioButtonRestoreState2.Checked = true;
                        }
						break;

					// A status notification only refreshes the live readings. It leaves the edited
					// settings alone, so pending edits are not lost.
					case Property.status:
						updateStatusFields();
						break;

					case Property.network_channel:
						// The cast expects val to be a string for this and the following network
						// cases; any other type throws InvalidCastException.
						textBoxChannel.Text = ((string)val).TrimEnd(CRLF);
						break;

					case Property.network_gateway:
						textBoxGateway.Text = ((string)val).TrimEnd(CRLF);
						break;

					case Property.firmware_version:
						// Trailing CR/LF is removed first, then every double quote anywhere in the
						// string, so "\"abc\"\r\n" is shown as abc.
						string Version = ((string)val).TrimEnd(CRLF);
						VersionTextBox.Text = Version.Replace("\"","");
						break;

					case Property.mac_address:
						MACTextBox.Text = ((string)val).TrimEnd(CRLF);
						break;

					case Property.reflash:
						ReflashTextBox.Text = ((string)val).TrimEnd(CRLF);
						break;
				}
				// Refresh repaints the control and its children at once, instead of waiting for
				// the next paint message.
				this.Refresh();
			}
		}

		/// <summary>
		/// Fills the status area from the driver's current readings. The temperatures and check-in
		/// time are taken as ready-made strings, with no conversion here.
		/// </summary>
		private void updateStatusFields()
		{
            this.temperatureInternal.Text = m_driver.m_Temperature0;
            this.temperatureExternal.Text = m_driver.m_Temperature1;
			lblDateTime.Text = m_driver.m_last_checkin;
			// The chained assignment sets both groups to the online flag. While offline, the
			// status box, the programming box and the groups inside it are disabled, so nothing
			// can be edited or applied.
			groupBox1.Enabled = groupBox2.Enabled = m_driver.m_online;
			groupBox3.Enabled = groupBox4.Enabled = m_driver.m_online;
            groupBox11.Enabled = m_driver.m_online;

            // In relay mode the first two icons show the relay states; otherwise they show contact
            // inputs 0 and 1. pictureBox3 is drawn from m_ContactState[2] in both layouts.
            if (m_driver.m_isRelay)
            {
                if (m_driver.m_RelayState[0])
                    pictureBox1.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactrelay_close.gif"));
                else
                    pictureBox1.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactrelay_open.gif"));
                if (m_driver.m_RelayState[1])
                    pictureBox2.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactrelay_close.gif"));
                else
                    pictureBox2.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactrelay_open.gif"));

            }
            else
            {
                if (m_driver.m_ContactState[0])
                    pictureBox1.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactsingle_contactswitch_close.gif"));
                else
                    pictureBox1.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactsingle_contactswitch_open.gif"));
                if (m_driver.m_ContactState[1])
                    pictureBox2.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactsingle_contactswitch_close.gif"));
                else
                    pictureBox2.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactsingle_contactswitch_open.gif"));
            }
            if (m_driver.m_ContactState[2])
                pictureBox3.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactsingle_contactswitch_close.gif"));
            else
                pictureBox3.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("draromex.res.contactsingle_contactswitch_open.gif"));

            // The battery text is built only while online, so offline units show the empty-battery
            // icon and a blank text.
            if (m_driver.m_online)
            {
                string BatVoltage = m_driver.m_BatteryVoltage;

                string OnPower;
                // A trailing '*' on the voltage string marks external power. It is stripped before
                // display, so "3.0*" is shown as 3.0V followed by " [On External Power]".
                if (BatVoltage.EndsWith("*"))
                {
                    BatVoltage = BatVoltage.TrimEnd(new char[] { '*' });
                    OnPower = " [On External Power]";
                }
                else
                {
                    OnPower = " [On Battery Power]";
                }

                // The bands, checked from the top, are: 80 and up Excellent, 55–79 Good, 30–54
                // Fair, 10–29 Poor, 6–9 Low, 1–5 Critical, and 0 or below No Battery. For example,
                // 62 with "3.0" gives "Good (62%/3.0V) [On Battery Power]".
                int charge = m_driver.m_BatteryPercent;

                if (charge >= 80)
                {
                    this.pictureBox4.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("draromex.res.battery_100_green.gif"));
                    this.BatteryLevel.Text = "Excellent (" + charge.ToString() + "%/" + BatVoltage + "V)" + OnPower;
                }
                else if (charge >= 55) 
                {                    
                    this.pictureBox4.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("draromex.res.battery_75_green.gif"));
                    this.BatteryLevel.Text = "Good (" + charge.ToString() + "%/" + BatVoltage + "V)" + OnPower;
                }
                else if (charge >= 30) 
                {                   
                    this.pictureBox4.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("draromex.res.battery_50_yellow.gif"));
                    this.BatteryLevel.Text = "Fair (" + charge.ToString() + "%/" + BatVoltage + "V)" + OnPower;
                }
                else if (charge >= 10) 
                {
                    this.pictureBox4.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("draromex.res.battery_25_red.gif"));
                    this.BatteryLevel.Text = "Poor (" + charge.ToString() + "%/" + BatVoltage + "V)" + OnPower;
                }
                else if (charge > 5)
                {
                    this.pictureBox4.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("draromex.res.battery_0.gif"));
                    this.BatteryLevel.Text = "Low (" + charge.ToString() + "%/" + BatVoltage + "V)" + OnPower;
                }
                else if (charge > 0)
                {
                    this.pictureBox4.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("draromex.res.battery_0.gif"));
                    this.BatteryLevel.Text = "Critical (" + charge.ToString() + "%/" + BatVoltage + "V)" + OnPower;
                }
                else
                {
                    this.pictureBox4.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("draromex.res.battery_0.gif"));
                    this.BatteryLevel.Text = "No Battery" + OnPower;
                }
            }
            else
            {
                this.pictureBox4.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("draromex.res.battery_0.gif"));
                this.BatteryLevel.Text = "";
            }
		}
        /// <summary>
        /// Copies the settings entered in the controls into the driver.
        /// </summary>
        private void getPropertyFields()
        {
            // The casts from decimal truncate. The spinners allow only whole values, so nothing is
            // lost in practice. This is the reverse of the parameters case in OnPropertyChanged.
            m_driver.m_temperature[0].offset = (int)TempCalibrationInternal.Value;
            m_driver.m_temperature[1].offset = (int)TempCalibrationExternal.Value;
            // SelectedIndex is -1 when no item is chosen, and that value is copied as it is.
            m_driver.m_temperature[0].delta = tempDeltaInternal.SelectedIndex;
            m_driver.m_temperature[1].delta = tempDeltaExternal.SelectedIndex;
            // Both sensors are always marked enabled, whatever the layout.
            m_driver.m_temperature[0].enabled = true;
            m_driver.m_temperature[1].enabled = true;
            // Minutes are multiplied by 4 back into the driver's units, so 60 minutes becomes 240.
            m_driver.m_checkin_interval = (int)Interval.Value * 4;
            if(radioButtonCelsius.Checked)
                m_driver.m_temperature_scale = TemperatureScale.Celsius;
            else
                m_driver.m_temperature_scale = TemperatureScale.Fahrenheit;

            m_driver.m_contact[0].hold = (int)holdTime0.Value;
            m_driver.m_contact[1].hold = (int)holdTime1.Value;
            m_driver.m_contact[2].hold = (int)holdTime2.Value;

            if (rbNormallyClosed0.Checked)
                m_driver.m_contact[0].polarity = 1;
            else
                m_driver.m_contact[0].polarity = 0;
            if (rbNormallyClosed1.Checked)
                m_driver.m_contact[1].polarity = 1;
            else
                m_driver.m_contact[1].polarity = 0;
            if (rbNormallyClosed2.Checked)
                m_driver.m_contact[2].polarity = 1;
            else
                m_driver.m_contact[2].polarity = 0;

            // The relay fields are written only for relay units, and contact units leave them
            // untouched.
            if (m_driver.m_isRelay)
            {
                if (checkBoxLinkRelays.Checked)
                {
                    m_driver.m_linkRelays = 1;
                }
                else
                {
                    m_driver.m_linkRelays = 0;
                }
                
                if (radioButtonCloseRelays.Checked)
                    m_driver.m_relay_poweron[0] = PowerOn.Close;
                else if (radioButtonOpenRelays.Checked)
                    m_driver.m_relay_poweron[0] = PowerOn.Open;
                else
                    m_driver.m_relay_poweron[0] = PowerOn.Restore;

                // The link flag just written decides whether relay 2 gets its own choice. When
                // linked, relay 2 takes the opposite of relay 1: Close gives Open, Open gives
                // Close, and Restore stays Restore. The relay 2 radio buttons are then ignored.
                if (m_driver.m_linkRelays > 0)
                {
                    if (m_driver.m_relay_poweron[0] == PowerOn.Close)
                        m_driver.m_relay_poweron[1] = PowerOn.Open;
                    else if (m_driver.m_relay_poweron[0] == PowerOn.Open)
                        m_driver.m_relay_poweron[1] = PowerOn.Close;
                    else
                        m_driver.m_relay_poweron[1] = PowerOn.Restore;
                }
                else
                {
                    if (radioButtonCloseRelays2.Checked)
                        m_driver.m_relay_poweron[1] = PowerOn.Close;
                    else if (radioButtonOpenRelays2.Checked)
                        m_driver.m_relay_poweron[1] = PowerOn.Open;
                    else
                        m_driver.m_relay_poweron[1] = PowerOn.Restore;
                }
                
            }
        }

		private void DisableControls()
		{
		}

		/// <summary>
		/// The driver is null only under the parameterless constructor, and then nothing is
		/// started. The handler is attached before GetStatus and GetProperties are called, so
		/// notifications from those calls reach OnPropertyChanged. Dispose removes the handler
		/// again.
		/// </summary>
		private void PropertiesControl_Load(object sender, System.EventArgs e)
		{
			if (m_driver == null)
				return;
            dateTimer.Start();
            m_driver.PropertyChanged += new EventHandlerProperty(OnPropertyChanged);
            m_driver.GetStatus();
            m_driver.GetProperties();
		}


		#region Event Handlers
        private void OnScaleChanged()
        {
        }

		#endregion

		/// <summary>
		/// Clicking a scale button sends every setting shown, not only the scale. getPropertyFields
		/// must run first so that SetProperties sees the current control values.
		/// </summary>
		private void radioButtonFahrenheit_Click(object sender, System.EventArgs e)
		{
			getPropertyFields();
			m_driver.SetProperties();
		}

		private void radioButtonCelsius_Click(object sender, System.EventArgs e)
		{
			getPropertyFields();
			m_driver.SetProperties();
		}

		/// <summary>
		/// The same copy-then-send pair as the scale buttons, for the main apply button.
		/// </summary>
		private void buttonSetContact_Click(object sender, System.EventArgs e)
		{
			getPropertyFields();
			m_driver.SetProperties();
		}

        private void button_SetCalibration_Click(object sender, System.EventArgs e)
        {
            getPropertyFields();
            m_driver.SetProperties();
        }
        private void button1_Click(object sender, System.EventArgs e)
        {
            getPropertyFields();
            m_driver.SetProperties();
        }

        private void button_SetInterval_Click(object sender, System.EventArgs e)
        {
            getPropertyFields();
            m_driver.SetProperties();
        }

        private void groupBox5_Enter(object sender, System.EventArgs e)
        {

        }

        private void checkBoxLinkRelays_CheckedChanged(object sender, System.EventArgs e)
        {
            
           
        }

        private void radioButtonRestoreState_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void radioButtonRestoreState_Click(object sender, System.EventArgs e)
        {

        }

        private void radioButtonOpenRelays_Click(object sender, System.EventArgs e)
        {

        }

        private void radioButtonCloseRelays_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Pressing the icon calls SetRelay(0, true), and releasing it calls SetRelay(0, false), so
        /// relay 1 is driven only while the button is held. Contact units ignore the press.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_driver.m_isRelay)
            {
                m_driver.SetRelay(0,true);
            }
        }

        /// <summary>
        /// Relay 2 has a separate press only when the relays are not linked. In linked mode a press
        /// on this icon does nothing.
        /// </summary>
        private void pictureBox2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_driver.m_isRelay && m_driver.m_linkRelays == 0)
            {
                m_driver.SetRelay(1,true);
            }
        }

        /// <summary>
        /// Releasing the icon calls SetRelay(0, false) for relay 1, the counterpart of the press
        /// above, so every press on a relay unit is paired with a release call.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_driver.m_isRelay)
            {
                m_driver.SetRelay(0,false);
            }

        }

        /// <summary>
        /// The release applies the same relay and link test as the press, so a press on relay 2
        /// that was sent is always followed by its release.
        /// </summary>
        private void pictureBox2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_driver.m_isRelay && m_driver.m_linkRelays == 0)
            {
                m_driver.SetRelay(1,false);
            }
        }


	}
}
