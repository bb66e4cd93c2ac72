/*
 * Shows and edits a device's LED colors, attach options, hold ramp rates, network details and
 * load-profile levels, talking to the device through a Driver. The driver constructor subscribes
 * to the driver's property-changed and get-properties events, and Load asks the driver for current
 * properties, then enables or hides controls based on capability strings. Values from the driver
 * arrive in OnPropertyChanged, which moves onto the UI thread and sets m_updating so check-box
 * handlers don't echo them back. User edits are sent as DriverCommand objects through
 * DataToDriver, and OnGetProperties turns the current UI state into XML. Dispose sends CANCEL and
 * unsubscribes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace light_ip_quasario
{
	public class PropertiesControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBoxButtonsAttached;
		private System.Windows.Forms.CheckBox checkBoxLedAttached;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// One color dialog shared by every instance of the control; SetLEDColor seeds its Color
		/// from the chosen picture box before each use, so a selection made for another LED is not
		/// the starting color.
		/// </summary>
		public static System.Windows.Forms.ColorDialog colorDialogLED = new System.Windows.Forms.ColorDialog();
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox groupBoxLED;
		private System.Windows.Forms.GroupBox groupBoxOptions;
		private System.Windows.Forms.GroupBox groupBoxRampRate;
		private System.Windows.Forms.NumericUpDown numericUpDownRateUp;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.NumericUpDown numericUpDownRateDown;
		private System.Windows.Forms.Button buttonHoldRampRateDown;
		private System.Windows.Forms.Button buttonHoldRampRateUp;
		private System.Windows.Forms.PictureBox pictureBox_topLedOn;
		private System.Windows.Forms.PictureBox pictureBox_bottomLedOn;
		private System.Windows.Forms.PictureBox pictureBox_topLedOff;
		private System.Windows.Forms.PictureBox pictureBox_bottomLedOff;
		private System.Windows.Forms.GroupBox NetworkGroupBox;
		private System.Windows.Forms.TextBox VersionTextBox;
		private System.Windows.Forms.TextBox MACTextBox;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;

		/// <summary>
		/// Set only by the driver constructor; with the parameterless constructor it stays null,
		/// which Dispose checks before sending CANCEL.
		/// </summary>
		private readonly Driver m_driver;
		private System.Windows.Forms.GroupBox groupBoxLoadProfile;
		private System.Windows.Forms.Button buttonSetMinOnLevel;
		private System.Windows.Forms.NumericUpDown numericUpDownMinOnLevel;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button buttonSetMaxOnLevel;
		private System.Windows.Forms.NumericUpDown numericUpDownMaxOnLevel;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Button buttonSetColdStartTime;
		private System.Windows.Forms.NumericUpDown numericUpDownColdStartTime;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Button buttonSetColdStartLevel;
		private System.Windows.Forms.NumericUpDown numericUpDownColdStartLevel;
		private System.Windows.Forms.Label label13;
		/// <summary>
		/// True only while OnPropertyChanged applies values from the driver; the check-box handlers
		/// read it to tell programmatic changes from user changes.
		/// </summary>
		private bool m_updating;


		/// <summary>
		/// Builds the controls only: m_driver stays null and no driver events are subscribed.
		/// </summary>
		public PropertiesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public PropertiesControl( Driver driver )
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_driver = driver;

			// Both handlers are removed again in Dispose, which keeps the driver from calling into
			// a disposed control.
			m_driver.OnPropertyChanged += new EventHandlerProperty(OnPropertyChanged);
			m_driver.OnGetProperties += new GetPropertiesEventHandler(OnGetProperties);

		}//PropertiesControl()

		private void PropertiesControl_Load(object sender, System.EventArgs e)
		{
			// Requested before the capability checks; the answers come back through
			// OnPropertyChanged, possibly later if they arrive on another thread and get queued
			// with BeginInvoke.
			m_driver.GetProperties();

			//Define visibility
			if(m_driver.HasCapability( "can_detach_led" ))
			{
				// A missing capability or the exact, case-sensitive string "False" disables the
				// check box; any other value leaves it enabled.
				if(m_driver.GetCapability( "can_detach_led" ) == "False")
				{
					checkBoxLedAttached.Enabled = false;
				}
			}
			else
			{
				checkBoxLedAttached.Enabled = false;
			}

			if(m_driver.HasCapability( "can_detach_buttons" ))
			{
				if(m_driver.GetCapability( "can_detach_buttons" ) == "False")
				{
					checkBoxButtonsAttached.Enabled = false;
				}
			}
			else
			{
				checkBoxButtonsAttached.Enabled = false;
			}

			// Gates only the two ramp-rate number fields; their Set buttons stay enabled either
			// way.
			if(m_driver.HasCapability("set_level"))
			{
				if(m_driver.GetCapability("set_level") == "False")
				{
					numericUpDownRateUp.Enabled = false;
					numericUpDownRateDown.Enabled = false;
				}
			}
			else
			{				
				numericUpDownRateUp.Enabled = false;
				numericUpDownRateDown.Enabled = false;
			}
			
			// Only an explicit "False" hides the LED and Options groups; a device without a
			// has_leds entry keeps them shown.
			if(m_driver.HasCapability( "has_leds" ) && m_driver.GetCapability( "has_leds" ) == "False")
			{
				groupBoxLED.Visible = false;
				groupBoxOptions.Visible = false;
				
			}else{
				
				// With a single LED, the bottom color pickers are disabled so only the top pair
				// can be clicked.
				if(m_driver.HasCapability( "has_single_led" ) && m_driver.GetCapability( "has_single_led" )== "True")
				{
					pictureBox_topLedOn.Enabled = true;
					pictureBox_topLedOff.Enabled = true;
					pictureBox_bottomLedOff.Enabled = false;
					pictureBox_bottomLedOn.Enabled = false;
				}
				
				// Checks only that has_double_led exists, not its value, and runs after the
				// single-LED step, so if both entries are present all four pickers end up enabled.
				if(m_driver.HasCapability( "has_double_led" ))
				{
					pictureBox_bottomLedOff.Enabled = true;
					pictureBox_bottomLedOn.Enabled = true;
					pictureBox_topLedOn.Enabled = true;
					pictureBox_topLedOff.Enabled = true;
					
				}
			}
			
		}//PropertiesControl_Load

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if( m_driver != null )
				{

					// CANCEL goes to the driver before the event handlers are removed, while the
					// driver reference is still in use.
					Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand( "CANCEL" );
					m_driver.DataToDriver( command.Data );

					m_driver.OnPropertyChanged -= new EventHandlerProperty(OnPropertyChanged);
					m_driver.OnGetProperties -= new GetPropertiesEventHandler(OnGetProperties);
				}

				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesControl));
			this.label6 = new System.Windows.Forms.Label();
			this.groupBoxLED = new System.Windows.Forms.GroupBox();
			this.pictureBox_bottomLedOff = new System.Windows.Forms.PictureBox();
			this.pictureBox_topLedOff = new System.Windows.Forms.PictureBox();
			this.pictureBox_bottomLedOn = new System.Windows.Forms.PictureBox();
			this.pictureBox_topLedOn = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxOptions = new System.Windows.Forms.GroupBox();
			this.checkBoxLedAttached = new System.Windows.Forms.CheckBox();
			this.checkBoxButtonsAttached = new System.Windows.Forms.CheckBox();
			this.groupBoxRampRate = new System.Windows.Forms.GroupBox();
			this.buttonHoldRampRateUp = new System.Windows.Forms.Button();
			this.buttonHoldRampRateDown = new System.Windows.Forms.Button();
			this.numericUpDownRateDown = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.numericUpDownRateUp = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.NetworkGroupBox = new System.Windows.Forms.GroupBox();
			this.VersionTextBox = new System.Windows.Forms.TextBox();
			this.MACTextBox = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.groupBoxLoadProfile = new System.Windows.Forms.GroupBox();
			this.buttonSetMaxOnLevel = new System.Windows.Forms.Button();
			this.numericUpDownMaxOnLevel = new System.Windows.Forms.NumericUpDown();
			this.label16 = new System.Windows.Forms.Label();
			this.buttonSetColdStartTime = new System.Windows.Forms.Button();
			this.numericUpDownColdStartTime = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.buttonSetColdStartLevel = new System.Windows.Forms.Button();
			this.numericUpDownColdStartLevel = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.buttonSetMinOnLevel = new System.Windows.Forms.Button();
			this.numericUpDownMinOnLevel = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.groupBoxLED.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_bottomLedOff)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_topLedOff)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_bottomLedOn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_topLedOn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.groupBoxOptions.SuspendLayout();
			this.groupBoxRampRate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateUp)).BeginInit();
			this.NetworkGroupBox.SuspendLayout();
			this.groupBoxLoadProfile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxOnLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownColdStartTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownColdStartLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinOnLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.White;
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(24, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 16);
			this.label6.TabIndex = 42;
			this.label6.Text = @"Top Color:";
			// 
			// groupBoxLED
			// 
			this.groupBoxLED.BackColor = System.Drawing.Color.White;
			this.groupBoxLED.Controls.Add(this.pictureBox_bottomLedOff);
			this.groupBoxLED.Controls.Add(this.pictureBox_topLedOff);
			this.groupBoxLED.Controls.Add(this.pictureBox_bottomLedOn);
			this.groupBoxLED.Controls.Add(this.pictureBox_topLedOn);
			this.groupBoxLED.Controls.Add(this.pictureBox1);
			this.groupBoxLED.Controls.Add(this.label5);
			this.groupBoxLED.Controls.Add(this.label4);
			this.groupBoxLED.Controls.Add(this.label3);
			this.groupBoxLED.Controls.Add(this.label2);
			this.groupBoxLED.Controls.Add(this.label1);
			this.groupBoxLED.Controls.Add(this.label6);
			this.groupBoxLED.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxLED.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxLED.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxLED.Location = new System.Drawing.Point(0, 0);
			this.groupBoxLED.Name = "groupBoxLED";
			this.groupBoxLED.Size = new System.Drawing.Size(631, 104);
			this.groupBoxLED.TabIndex = 33;
			this.groupBoxLED.TabStop = false;
			this.groupBoxLED.Text = @"LED";
			// 
			// pictureBox_bottomLedOff
			// 
			this.pictureBox_bottomLedOff.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_bottomLedOff.Location = new System.Drawing.Point(208, 64);
			this.pictureBox_bottomLedOff.Name = "pictureBox_bottomLedOff";
			this.pictureBox_bottomLedOff.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_bottomLedOff.TabIndex = 60;
			this.pictureBox_bottomLedOff.TabStop = false;
			this.pictureBox_bottomLedOff.Click += new System.EventHandler(this.colorOffBottom_Click);
			// 
			// pictureBox_topLedOff
			// 
			this.pictureBox_topLedOff.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_topLedOff.Location = new System.Drawing.Point(208, 32);
			this.pictureBox_topLedOff.Name = "pictureBox_topLedOff";
			this.pictureBox_topLedOff.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_topLedOff.TabIndex = 59;
			this.pictureBox_topLedOff.TabStop = false;
			this.pictureBox_topLedOff.Click += new System.EventHandler(this.colorOffTop_Click);
			// 
			// pictureBox_bottomLedOn
			// 
			this.pictureBox_bottomLedOn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_bottomLedOn.Location = new System.Drawing.Point(120, 64);
			this.pictureBox_bottomLedOn.Name = "pictureBox_bottomLedOn";
			this.pictureBox_bottomLedOn.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_bottomLedOn.TabIndex = 58;
			this.pictureBox_bottomLedOn.TabStop = false;
			this.pictureBox_bottomLedOn.Click += new System.EventHandler(this.colorOnBottom_Click);
			// 
			// pictureBox_topLedOn
			// 
			this.pictureBox_topLedOn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_topLedOn.Location = new System.Drawing.Point(120, 32);
			this.pictureBox_topLedOn.Name = "pictureBox_topLedOn";
			this.pictureBox_topLedOn.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_topLedOn.TabIndex = 57;
			this.pictureBox_topLedOn.TabStop = false;
			this.pictureBox_topLedOn.Click += new System.EventHandler(this.colorOnTop_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(304, 32);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(40, 32);
			this.pictureBox1.TabIndex = 56;
			this.pictureBox1.TabStop = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(240, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 16);
			this.label5.TabIndex = 51;
			this.label5.Text = @"Off";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(240, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 16);
			this.label4.TabIndex = 50;
			this.label4.Text = @"Off";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(152, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 16);
			this.label3.TabIndex = 49;
			this.label3.Text = @"On";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(152, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 16);
			this.label2.TabIndex = 48;
			this.label2.Text = @"On";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 43;
			this.label1.Text = @"Bottom Color:";
			// 
			// groupBoxOptions
			// 
			this.groupBoxOptions.Controls.Add(this.checkBoxLedAttached);
			this.groupBoxOptions.Controls.Add(this.checkBoxButtonsAttached);
			this.groupBoxOptions.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxOptions.Location = new System.Drawing.Point(0, 104);
			this.groupBoxOptions.Name = "groupBoxOptions";
			this.groupBoxOptions.Size = new System.Drawing.Size(631, 72);
			this.groupBoxOptions.TabIndex = 34;
			this.groupBoxOptions.TabStop = false;
			this.groupBoxOptions.Text = @"Options";
			// 
			// checkBoxLedAttached
			// 
			this.checkBoxLedAttached.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxLedAttached.Location = new System.Drawing.Point(27, 40);
			this.checkBoxLedAttached.Name = "checkBoxLedAttached";
			this.checkBoxLedAttached.Size = new System.Drawing.Size(104, 24);
			this.checkBoxLedAttached.TabIndex = 3;
			this.checkBoxLedAttached.Text = @"LED Attached";
			this.checkBoxLedAttached.CheckedChanged += new System.EventHandler(this.checkBoxLED_CheckedChanged);
			// 
			// checkBoxButtonsAttached
			// 
			this.checkBoxButtonsAttached.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxButtonsAttached.Location = new System.Drawing.Point(27, 16);
			this.checkBoxButtonsAttached.Name = "checkBoxButtonsAttached";
			this.checkBoxButtonsAttached.Size = new System.Drawing.Size(120, 24);
			this.checkBoxButtonsAttached.TabIndex = 1;
			this.checkBoxButtonsAttached.Text = @"Buttons Attached";
			this.checkBoxButtonsAttached.Click += new System.EventHandler(this.checkBoxButtons_CheckedChanged);
			// 
			// groupBoxRampRate
			// 
			this.groupBoxRampRate.Controls.Add(this.buttonHoldRampRateUp);
			this.groupBoxRampRate.Controls.Add(this.buttonHoldRampRateDown);
			this.groupBoxRampRate.Controls.Add(this.numericUpDownRateDown);
			this.groupBoxRampRate.Controls.Add(this.label10);
			this.groupBoxRampRate.Controls.Add(this.numericUpDownRateUp);
			this.groupBoxRampRate.Controls.Add(this.label7);
			this.groupBoxRampRate.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxRampRate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxRampRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxRampRate.Location = new System.Drawing.Point(0, 176);
			this.groupBoxRampRate.Name = "groupBoxRampRate";
			this.groupBoxRampRate.Size = new System.Drawing.Size(631, 56);
			this.groupBoxRampRate.TabIndex = 36;
			this.groupBoxRampRate.TabStop = false;
			this.groupBoxRampRate.Text = @"Hold Ramp Rate (Seconds)";
			// 
			// buttonHoldRampRateUp
			// 
			this.buttonHoldRampRateUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHoldRampRateUp.Location = new System.Drawing.Point(152, 24);
			this.buttonHoldRampRateUp.Name = "buttonHoldRampRateUp";
			this.buttonHoldRampRateUp.Size = new System.Drawing.Size(40, 23);
			this.buttonHoldRampRateUp.TabIndex = 36;
			this.buttonHoldRampRateUp.Text = @"Set";
			this.buttonHoldRampRateUp.Click += new System.EventHandler(this.buttonHoldRampRateUp_Click);
			// 
			// buttonHoldRampRateDown
			// 
			this.buttonHoldRampRateDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonHoldRampRateDown.Location = new System.Drawing.Point(368, 24);
			this.buttonHoldRampRateDown.Name = "buttonHoldRampRateDown";
			this.buttonHoldRampRateDown.Size = new System.Drawing.Size(40, 23);
			this.buttonHoldRampRateDown.TabIndex = 35;
			this.buttonHoldRampRateDown.Text = @"Set";
			this.buttonHoldRampRateDown.Click += new System.EventHandler(this.buttonHoldRampRateDown_Click);
			// 
			// numericUpDownRateDown
			// 
			this.numericUpDownRateDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownRateDown.Location = new System.Drawing.Point(272, 25);
			this.numericUpDownRateDown.Maximum = new decimal(new int[] {
			65,
			0,
			0,
			0});
			this.numericUpDownRateDown.Name = "numericUpDownRateDown";
			this.numericUpDownRateDown.Size = new System.Drawing.Size(88, 20);
			this.numericUpDownRateDown.TabIndex = 34;
			// 
			// label10
			// 
			this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label10.Location = new System.Drawing.Point(232, 27);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(32, 16);
			this.label10.TabIndex = 33;
			this.label10.Text = @"Down";
			// 
			// numericUpDownRateUp
			// 
			this.numericUpDownRateUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownRateUp.Location = new System.Drawing.Point(56, 25);
			this.numericUpDownRateUp.Maximum = new decimal(new int[] {
			65,
			0,
			0,
			0});
			this.numericUpDownRateUp.Name = "numericUpDownRateUp";
			this.numericUpDownRateUp.Size = new System.Drawing.Size(88, 20);
			this.numericUpDownRateUp.TabIndex = 0;
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(24, 27);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(24, 16);
			this.label7.TabIndex = 32;
			this.label7.Text = @"Up";
			// 
			// NetworkGroupBox
			// 
			this.NetworkGroupBox.Controls.Add(this.VersionTextBox);
			this.NetworkGroupBox.Controls.Add(this.MACTextBox);
			this.NetworkGroupBox.Controls.Add(this.label11);
			this.NetworkGroupBox.Controls.Add(this.label12);
			this.NetworkGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.NetworkGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NetworkGroupBox.Location = new System.Drawing.Point(0, 232);
			this.NetworkGroupBox.Name = "NetworkGroupBox";
			this.NetworkGroupBox.Size = new System.Drawing.Size(631, 88);
			this.NetworkGroupBox.TabIndex = 39;
			this.NetworkGroupBox.TabStop = false;
			this.NetworkGroupBox.Text = @"Network";
			// 
			// VersionTextBox
			// 
			this.VersionTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.VersionTextBox.Location = new System.Drawing.Point(168, 48);
			this.VersionTextBox.MaxLength = 32;
			this.VersionTextBox.Name = "VersionTextBox";
			this.VersionTextBox.ReadOnly = true;
			this.VersionTextBox.Size = new System.Drawing.Size(112, 20);
			this.VersionTextBox.TabIndex = 16;
			// 
			// MACTextBox
			// 
			this.MACTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MACTextBox.Location = new System.Drawing.Point(8, 48);
			this.MACTextBox.MaxLength = 32;
			this.MACTextBox.Name = "MACTextBox";
			this.MACTextBox.ReadOnly = true;
			this.MACTextBox.Size = new System.Drawing.Size(112, 20);
			this.MACTextBox.TabIndex = 15;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(8, 26);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(33, 13);
			this.label11.TabIndex = 14;
			this.label11.Text = @"MAC";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(168, 26);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(53, 13);
			this.label12.TabIndex = 13;
			this.label12.Text = @"Version:";
			// 
			// groupBoxLoadProfile
			// 
			this.groupBoxLoadProfile.Controls.Add(this.buttonSetMaxOnLevel);
			this.groupBoxLoadProfile.Controls.Add(this.numericUpDownMaxOnLevel);
			this.groupBoxLoadProfile.Controls.Add(this.label16);
			this.groupBoxLoadProfile.Controls.Add(this.buttonSetColdStartTime);
			this.groupBoxLoadProfile.Controls.Add(this.numericUpDownColdStartTime);
			this.groupBoxLoadProfile.Controls.Add(this.label15);
			this.groupBoxLoadProfile.Controls.Add(this.buttonSetColdStartLevel);
			this.groupBoxLoadProfile.Controls.Add(this.numericUpDownColdStartLevel);
			this.groupBoxLoadProfile.Controls.Add(this.label13);
			this.groupBoxLoadProfile.Controls.Add(this.buttonSetMinOnLevel);
			this.groupBoxLoadProfile.Controls.Add(this.numericUpDownMinOnLevel);
			this.groupBoxLoadProfile.Controls.Add(this.label14);
			this.groupBoxLoadProfile.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxLoadProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxLoadProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxLoadProfile.Location = new System.Drawing.Point(0, 320);
			this.groupBoxLoadProfile.Name = "groupBoxLoadProfile";
			this.groupBoxLoadProfile.Size = new System.Drawing.Size(631, 133);
			this.groupBoxLoadProfile.TabIndex = 40;
			this.groupBoxLoadProfile.TabStop = false;
			this.groupBoxLoadProfile.Text = @"Load Profile";
			this.groupBoxLoadProfile.Visible = false;
			// 
			// buttonSetMaxOnLevel
			// 
			this.buttonSetMaxOnLevel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSetMaxOnLevel.Location = new System.Drawing.Point(426, 24);
			this.buttonSetMaxOnLevel.Name = "buttonSetMaxOnLevel";
			this.buttonSetMaxOnLevel.Size = new System.Drawing.Size(40, 23);
			this.buttonSetMaxOnLevel.TabIndex = 45;
			this.buttonSetMaxOnLevel.Text = @"Set";
			this.buttonSetMaxOnLevel.Click += new System.EventHandler(this.buttonSetMaxOnLevel_Click);
			// 
			// numericUpDownMaxOnLevel
			// 
			this.numericUpDownMaxOnLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownMaxOnLevel.Location = new System.Drawing.Point(364, 25);
			this.numericUpDownMaxOnLevel.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numericUpDownMaxOnLevel.Name = "numericUpDownMaxOnLevel";
			this.numericUpDownMaxOnLevel.Size = new System.Drawing.Size(58, 20);
			this.numericUpDownMaxOnLevel.TabIndex = 43;
			this.numericUpDownMaxOnLevel.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			// 
			// label16
			// 
			this.label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label16.Location = new System.Drawing.Point(255, 27);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(105, 20);
			this.label16.TabIndex = 44;
			this.label16.Text = @"Max On Level (%):";
			this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonSetColdStartTime
			// 
			this.buttonSetColdStartTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSetColdStartTime.Location = new System.Drawing.Point(204, 89);
			this.buttonSetColdStartTime.Name = "buttonSetColdStartTime";
			this.buttonSetColdStartTime.Size = new System.Drawing.Size(40, 23);
			this.buttonSetColdStartTime.TabIndex = 42;
			this.buttonSetColdStartTime.Text = @"Set";
			this.buttonSetColdStartTime.Click += new System.EventHandler(this.buttonSetColdStartTime_Click);
			// 
			// numericUpDownColdStartTime
			// 
			this.numericUpDownColdStartTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownColdStartTime.Location = new System.Drawing.Point(142, 90);
			this.numericUpDownColdStartTime.Maximum = new decimal(new int[] {
			15000,
			0,
			0,
			0});
			this.numericUpDownColdStartTime.Name = "numericUpDownColdStartTime";
			this.numericUpDownColdStartTime.Size = new System.Drawing.Size(58, 20);
			this.numericUpDownColdStartTime.TabIndex = 40;
			// 
			// label15
			// 
			this.label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label15.Location = new System.Drawing.Point(16, 85);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(122, 31);
			this.label15.TabIndex = 41;
			this.label15.Text = @"Cold Start Time (milliseconds):";
			this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonSetColdStartLevel
			// 
			this.buttonSetColdStartLevel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSetColdStartLevel.Location = new System.Drawing.Point(204, 54);
			this.buttonSetColdStartLevel.Name = "buttonSetColdStartLevel";
			this.buttonSetColdStartLevel.Size = new System.Drawing.Size(40, 23);
			this.buttonSetColdStartLevel.TabIndex = 39;
			this.buttonSetColdStartLevel.Text = @"Set";
			this.buttonSetColdStartLevel.Click += new System.EventHandler(this.buttonSetColdStartLevel_Click);
			// 
			// numericUpDownColdStartLevel
			// 
			this.numericUpDownColdStartLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownColdStartLevel.Location = new System.Drawing.Point(142, 55);
			this.numericUpDownColdStartLevel.Name = "numericUpDownColdStartLevel";
			this.numericUpDownColdStartLevel.Size = new System.Drawing.Size(58, 20);
			this.numericUpDownColdStartLevel.TabIndex = 37;
			// 
			// label13
			// 
			this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label13.Location = new System.Drawing.Point(16, 57);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(122, 20);
			this.label13.TabIndex = 38;
			this.label13.Text = @"Cold Start Level (%):";
			this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonSetMinOnLevel
			// 
			this.buttonSetMinOnLevel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonSetMinOnLevel.Location = new System.Drawing.Point(204, 24);
			this.buttonSetMinOnLevel.Name = "buttonSetMinOnLevel";
			this.buttonSetMinOnLevel.Size = new System.Drawing.Size(40, 23);
			this.buttonSetMinOnLevel.TabIndex = 36;
			this.buttonSetMinOnLevel.Text = @"Set";
			this.buttonSetMinOnLevel.Click += new System.EventHandler(this.buttonSetMinOnLevel_Click);
			// 
			// numericUpDownMinOnLevel
			// 
			this.numericUpDownMinOnLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownMinOnLevel.Location = new System.Drawing.Point(142, 25);
			this.numericUpDownMinOnLevel.Maximum = new decimal(new int[] {
			99,
			0,
			0,
			0});
			this.numericUpDownMinOnLevel.Name = "numericUpDownMinOnLevel";
			this.numericUpDownMinOnLevel.Size = new System.Drawing.Size(58, 20);
			this.numericUpDownMinOnLevel.TabIndex = 0;
			this.numericUpDownMinOnLevel.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// label14
			// 
			this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label14.Location = new System.Drawing.Point(10, 27);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(128, 20);
			this.label14.TabIndex = 32;
			this.label14.Text = @"Minimum On Level (%):";
			this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PropertiesControl
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(463, 360);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBoxLoadProfile);
			this.Controls.Add(this.NetworkGroupBox);
			this.Controls.Add(this.groupBoxRampRate);
			this.Controls.Add(this.groupBoxOptions);
			this.Controls.Add(this.groupBoxLED);
			this.Name = "PropertiesControl";
			this.Size = new System.Drawing.Size(631, 538);
			this.Load += new System.EventHandler(this.PropertiesControl_Load);
			this.groupBoxLED.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_bottomLedOff)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_topLedOff)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_bottomLedOn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_topLedOn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.groupBoxOptions.ResumeLayout(false);
			this.groupBoxRampRate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRateUp)).EndInit();
			this.NetworkGroupBox.ResumeLayout(false);
			this.NetworkGroupBox.PerformLayout();
			this.groupBoxLoadProfile.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxOnLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownColdStartTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownColdStartLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinOnLevel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds the device settings as XML from what the controls currently show. Colors become
		/// six lowercase hex digits, the check boxes become "True"/"False", and the ramp rates are
		/// turned from seconds into milliseconds. For example, a top-on color of (255,128,0) gives
		/// "ff8000", and a ramp-up value of 5 gives "5000".
		/// </summary>
		private string OnGetProperties()
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlDoc = new XmlTextWriter(stringWriter);

			xmlDoc.WriteStartElement("properties");
			xmlDoc.WriteElementString("top_led_on", GetHexColor(pictureBox_topLedOn.BackColor).ToString());
			xmlDoc.WriteElementString("top_led_off", GetHexColor(pictureBox_topLedOff.BackColor));
			xmlDoc.WriteElementString("bottom_led_on", GetHexColor(pictureBox_bottomLedOn.BackColor).ToString());
			xmlDoc.WriteElementString("bottom_led_off", GetHexColor(pictureBox_bottomLedOff.BackColor).ToString());
			xmlDoc.WriteElementString("buttons_attached", checkBoxButtonsAttached.Checked.ToString());
			xmlDoc.WriteElementString("led_attached", checkBoxLedAttached.Checked.ToString());
			xmlDoc.WriteElementString("hold_ramp_rate_up", ((numericUpDownRateUp.Value)*1000).ToString());
			xmlDoc.WriteElementString("hold_ramp_rate_down", ((numericUpDownRateDown.Value)*1000).ToString());
			xmlDoc.WriteEndElement();

			return stringWriter.ToString();

		}//OnGetProperties

		// Change .Net colors to hex
		private string GetHexColor(System.Drawing.Color color)
		{
		// "x02" pads each channel to two lowercase hex digits, so R=10, G=0, B=255 gives "0a00ff";
		// alpha is dropped.
		string str = string.Format("{0}{1}{2}", 
		color.R.ToString("x02"), 
		color.G.ToString("x02"), 
		color.B.ToString("x02"));
		return str;
		}//GetHexColor

		/// <summary>
		/// Opens the shared color dialog on the chosen LED's current color. If the user cancels, it
		/// returns with nothing changed or sent. On OK it updates that LED's swatch and sends the
		/// matching SET_*_LED_* command with the RGB hex string, which is built the same way
		/// GetHexColor builds it.
		/// </summary>
		private void SetLEDColor(LedColor led)
		{
			
			switch (led)
			{
			case LedColor.bottom_off:
				colorDialogLED.Color = pictureBox_bottomLedOff.BackColor;
				break;
			case LedColor.bottom_on:
				colorDialogLED.Color = pictureBox_bottomLedOn.BackColor;
				break;
			case LedColor.top_off:
				colorDialogLED.Color = pictureBox_topLedOff.BackColor;
				break;
			case LedColor.top_on:
				colorDialogLED.Color = pictureBox_topLedOn.BackColor;
				break;
			}

			if (DialogResult.OK != colorDialogLED.ShowDialog())
			{
				return;
			}

			byte red = colorDialogLED.Color.R;
			byte green = colorDialogLED.Color.G;
			byte blue = colorDialogLED.Color.B;
			// Same six-digit lowercase format as GetHexColor, e.g. a color of (0,255,16) gives
			// "00ff10".
			string rgb = red.ToString("x02") + green.ToString("x02") + blue.ToString("x02");

			Quasario.Common.Driver.DriverCommand command = null;
			switch (led)
			{
			case LedColor.bottom_off:
				command = new Quasario.Common.Driver.DriverCommand("SET_BOTTOM_LED_OFF");
				pictureBox_bottomLedOff.BackColor = colorDialogLED.Color;
				break;
			case LedColor.bottom_on:
				command = new Quasario.Common.Driver.DriverCommand("SET_BOTTOM_LED_ON");
				pictureBox_bottomLedOn.BackColor = colorDialogLED.Color;
				break;
			case LedColor.top_off:
				command = new Quasario.Common.Driver.DriverCommand("SET_TOP_LED_OFF");
				pictureBox_topLedOff.BackColor = colorDialogLED.Color;
				break;
			case LedColor.top_on:
				command = new Quasario.Common.Driver.DriverCommand("SET_TOP_LED_ON");
				pictureBox_topLedOn.BackColor = colorDialogLED.Color;
				break;
			}
			// Command stays null only for a LedColor value outside the four handled cases, in
			// which case nothing is sent, although the dialog has already been shown.
			if (command != null)
			{
				command.AddStaticParameter("RGB", "STRING",  rgb);
				m_driver.DataToDriver(command.Data);
			}
		}

		private void colorOnTop_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.top_on);
		}

		private void colorOnBottom_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.bottom_on);
		}

		private void colorOffTop_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.top_off);
		}

		private void colorOffBottom_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.bottom_off);
		}

		/// <summary>
		/// Wired to CheckedChanged, which also fires when OnPropertyChanged sets Checked, so the
		/// m_updating test is what stops a driver value from being sent straight back.
		/// </summary>
		private void checkBoxLED_CheckedChanged(object sender, System.EventArgs e)
		{
			//Only update if this is a user action
			if(m_updating == false)
			{
				Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand("SET_LED_ATTACHED");
				command.AddStaticParameter("ATTACHED", "BOOL",  checkBoxLedAttached.Checked.ToString());
				m_driver.DataToDriver(command.Data);
			}
		}

		/// <summary>
		/// Wired to the check box's Click event rather than CheckedChanged; the m_updating test
		/// still guards against sending while driver values are being applied.
		/// </summary>
		private void checkBoxButtons_CheckedChanged(object sender, System.EventArgs e)
		{
			//Only update if this is a user action
			if(m_updating == false)
			{
				Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand("SET_BUTTON_ATTACHED");
				command.AddStaticParameter("ATTACHED", "BOOL",  checkBoxButtonsAttached.Checked.ToString());
				m_driver.DataToDriver(command.Data);
			}
		}

        private void buttonHoldRampRateUp_Click(object sender, System.EventArgs e)
        {
            Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand("SET_HOLD_RAMP_RATE_UP");
            // The field holds whole seconds (0–65), and the driver receives milliseconds: a value
            // of 2 is sent as "2000" and the maximum 65 as "65000".
            decimal value = (numericUpDownRateUp.Value) * 1000;
            command.AddStaticParameter("RATE", "INTEGER",  value.ToString());
            m_driver.DataToDriver(command.Data);
        }

        private void buttonHoldRampRateDown_Click(object sender, System.EventArgs e)
        {
            Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand("SET_HOLD_RAMP_RATE_DOWN");
            // Same seconds-to-milliseconds conversion as the ramp-up button, e.g. 30 is sent as
            // "30000".
            decimal value = (numericUpDownRateDown.Value) * 1000;
            command.AddStaticParameter("RATE", "INTEGER",  value.ToString());
            m_driver.DataToDriver(command.Data); 
        }

        /// <summary>
        /// Applies one property value from the driver to its control. Calls from a non-UI thread
        /// are queued with BeginInvoke and return at once, so the update happens later on the UI
        /// thread. Each numeric value is clamped into its control's Minimum..Maximum range, because
        /// setting NumericUpDown.Value outside that range throws.
        /// </summary>
        private void OnPropertyChanged( Property prop, object val )
        {
            if(this.InvokeRequired == true)
            {
                EventHandlerProperty d = new EventHandlerProperty(OnPropertyChanged);
                this.BeginInvoke(d, new object[] {prop, val});
                return;
            }

            // Raised before any control changes so that CheckedChanged handlers fired by these
            // assignments send nothing.
            m_updating = true;

            try
            {
                switch( prop )
                {
                    case Property.bottom_led_off:
                        // The value must be a byte array holding at least red, green and blue in
                        // indexes 0, 1 and 2.
                        byte[] bottom_led_off = (byte[])val;
                        pictureBox_bottomLedOff.BackColor = System.Drawing.Color.FromArgb(bottom_led_off[0], bottom_led_off[1], bottom_led_off[2]); 
                        break;

                    case Property.bottom_led_on:
                        byte[] bottom_led_on = (byte[])val;
                        pictureBox_bottomLedOn.BackColor = System.Drawing.Color.FromArgb(bottom_led_on[0], bottom_led_on[1], bottom_led_on[2]); 
                        break;

                    case Property.button_attached:
                        checkBoxButtonsAttached.Checked = (bool)val;
                        break;


                    case Property.hold_ramp_rate_up:
                    {
                        // The division is done on ints before the conversion, so milliseconds are
                        // truncated to whole seconds: 2500 gives 2, and 70000 gives 70, which is
                        // then clamped to 65.
                        decimal value = Convert.ToDecimal((int)val / 1000);
                        if(value < numericUpDownRateUp.Minimum)
                        {
                            value = numericUpDownRateUp.Minimum;
                        }
                        else if(value > numericUpDownRateUp.Maximum)
                        {
                            value = numericUpDownRateUp.Maximum;
                        }
                        numericUpDownRateUp.Value = value;
                    }
                        break;

                    case Property.hold_ramp_rate_down:
                    {
                        // Same truncating milliseconds-to-seconds conversion and 0–65 clamp as the
                        // ramp-up case.
                        decimal value = Convert.ToDecimal((int)val / 1000);
                        if(value < numericUpDownRateDown.Minimum)
                        {
                            value = numericUpDownRateDown.Minimum;
                        }
                        else if(value > numericUpDownRateDown.Maximum)
                        {
                            value = numericUpDownRateDown.Maximum;
                        }
                        numericUpDownRateDown.Value = value;
                    }
                        break;

                    case Property.led_attached:
                        checkBoxLedAttached.Checked= (bool)val;
                        break;

                    case Property.top_led_off:
                        byte[] top_led_off = (byte[])val;
                        pictureBox_topLedOff.BackColor = System.Drawing.Color.FromArgb(top_led_off[0], top_led_off[1], top_led_off[2]); 
                        break;

                    case Property.top_led_on:
                        byte[] top_led_on = (byte[])val;
                        pictureBox_topLedOn.BackColor = System.Drawing.Color.FromArgb(top_led_on[0], top_led_on[1], top_led_on[2]); 
                        break;
					case Property.firmware_version:
						{
							// Using as means a value that is not a string sets the text to null
							// rather than throwing.
							string str = val as string;
							VersionTextBox.Text = str;
							break;
						}
					case Property.mac_address:
						{
							string str = val as string;
							MACTextBox.Text = str;
							break;
						}
					case Property.max_level:
					{
						// Clamped to the designer range of 1–100, so a reported 0 shows as 1.
						decimal value = Convert.ToDecimal((int)val);
						if(value < numericUpDownMaxOnLevel.Minimum)
						{
							value = numericUpDownMaxOnLevel.Minimum;
						}
						else if(value > numericUpDownMaxOnLevel.Maximum)
						{
							value = numericUpDownMaxOnLevel.Maximum;
						}
						numericUpDownMaxOnLevel.Value = value;
					}
						break;
					case Property.min_level:
					{
						// Clamped to 0–99, so a reported 100 shows as 99.
						decimal value = Convert.ToDecimal((int)val);
						if(value < numericUpDownMinOnLevel.Minimum)
						{
							value = numericUpDownMinOnLevel.Minimum;
						}
						else if(value > numericUpDownMinOnLevel.Maximum)
						{
							value = numericUpDownMinOnLevel.Maximum;
						}
						numericUpDownMinOnLevel.Value = value;
					}
						break;
					case Property.start_level:
					{
						// Uses the control's default 0–100 range, since the designer sets no
						// limits for this field.
						decimal value = Convert.ToDecimal((int)val);
						if(value < numericUpDownColdStartLevel.Minimum)
						{
							value = numericUpDownColdStartLevel.Minimum;
						}
						else if(value > numericUpDownColdStartLevel.Maximum)
						{
							value = numericUpDownColdStartLevel.Maximum;
						}
						numericUpDownColdStartLevel.Value = value;
					}
						break;
					case Property.start_rate:
					{
						// Taken as raw milliseconds with no division, unlike the ramp rates, and
						// clamped to 0–15000.
						decimal value = (int)val;
						if(value < numericUpDownColdStartTime.Minimum)
						{
							value = numericUpDownColdStartTime.Minimum;
						}
						else if(value > numericUpDownColdStartTime.Maximum)
						{
							value = numericUpDownColdStartTime.Maximum;
						}
						numericUpDownColdStartTime.Value = value;
					}
						break;
					case Property.show_load_profile:
						// The group is hidden in InitializeComponent, so this property is the only
						// thing that shows it.
						groupBoxLoadProfile.Visible = Convert.ToBoolean(val);
						break;
                } // switch( prop )
            }// try
            catch (ObjectDisposedException)
            {
            }
 
            // Reset after the switch, including when a disposed control raised
            // ObjectDisposedException, so later user clicks are sent again.
            m_updating = false;
			
		}//OnPropertyChanged
		private void buttonSetMinOnLevel_Click(object sender, System.EventArgs e)
		{
			Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand("SET_MIN_ON_LEVEL");
			// The level goes out as the decimal's text with parameter type "STRING", unlike the
			// ramp rates, which use "INTEGER".
			command.AddStaticParameter("LEVEL", "STRING",  numericUpDownMinOnLevel.Value.ToString());
			m_driver.DataToDriver(command.Data); 
		}

		private void buttonSetMaxOnLevel_Click(object sender, System.EventArgs e)
		{
			Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand("SET_MAX_ON_LEVEL");
			command.AddStaticParameter("LEVEL", "STRING",  numericUpDownMaxOnLevel.Value.ToString());
			m_driver.DataToDriver(command.Data); 
		}

		private void buttonSetColdStartLevel_Click(object sender, System.EventArgs e)
		{
			Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand("SET_COLD_START_LEVEL");
			command.AddStaticParameter("LEVEL", "STRING",  numericUpDownColdStartLevel.Value.ToString());
			m_driver.DataToDriver(command.Data); 
		}

		private void buttonSetColdStartTime_Click(object sender, System.EventArgs e)
		{
			Quasario.Common.Driver.DriverCommand command = new Quasario.Common.Driver.DriverCommand("SET_COLD_START_TIME");
			// The milliseconds value is sent unchanged under the parameter name RATE, again typed
			// as "STRING".
			command.AddStaticParameter("RATE", "STRING",  numericUpDownColdStartTime.Value.ToString());
			m_driver.DataToDriver(command.Data); 
		}
	}

}//namespace light_ip_quasario
