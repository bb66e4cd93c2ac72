/*
 * Builds a Windows Forms panel that turns a user's choices about a light into driver command code
 * items. Load reads the driver's capabilities and enables only the supported groups: on/off, set
 * level, ramp to level, LED colours, and button press/release. Each handler looks up a command in
 * the driver's Commands table by the Command enum's name, fills in its parameters and a readable
 * text, and passes it to a Send overload, which raises CodeItemChanged. The level spinner and the
 * track bar mirror each other. The rate spinner's number is kept in whatever unit the time combo
 * box shows, and m_lastSelectedTime remembers that unit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;

namespace light
{
	/// <summary>
	/// Its only output is the CodeItemChanged event. A host must subscribe before Load runs, or it
	/// misses the initial SET_LEVEL item, and any later choice made with no subscriber is silently
	/// dropped.
	/// </summary>
	public class CommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton radioButtonOn;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.RadioButton radioButtonOff;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.TrackBar trackBarLevel;
		private System.Windows.Forms.RadioButton radioButtonSetLevel;
		private System.Windows.Forms.RadioButton radioButtonRampToLevel;
		private System.Windows.Forms.NumericUpDown numericUpDownLevel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelRate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBoxTime;
		private System.Windows.Forms.NumericUpDown numericUpDownRate;
		private System.Windows.Forms.GroupBox groupBoxLight;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.ColorDialog colorDialog_Led;
		private System.Windows.Forms.PictureBox pictureBox_BottomOff;
		private System.Windows.Forms.PictureBox pictureBox_BottomOn;
		private System.Windows.Forms.PictureBox pictureBox_TopOff;
		private System.Windows.Forms.PictureBox pictureBox_TopOn;
		private System.Windows.Forms.PictureBox pictureBox_All;
		private System.Windows.Forms.RadioButton radioButton_BottomOff;
		private System.Windows.Forms.RadioButton radioButton_BottomOn;
		private System.Windows.Forms.RadioButton radioButton_TopOff;
		private System.Windows.Forms.RadioButton radioButton_TopOn;
		private System.Windows.Forms.RadioButton radioButton_All;
		/// <summary>
		/// Supplies the capability flags, the command table keyed by Command names, and the
		/// fallback names and descriptions used when a lookup gives null.
		/// </summary>
		readonly private Driver m_driver;
		private System.Windows.Forms.RadioButton PressTopButton_radio;
		private System.Windows.Forms.RadioButton ReleaseTopButton_radio;
		private System.Windows.Forms.RadioButton PressBottomButton_radio;
		private System.Windows.Forms.RadioButton ReleaseBottomButton_radio;
		private System.Windows.Forms.RadioButton PressToggleButton_radio;
		private System.Windows.Forms.RadioButton ReleaseToggleButton;
		/// <summary>
		/// Holds the unit ("Millisec" or "Seconds") that numericUpDownRate's value is currently
		/// expressed in. It lets the combo handler tell a real unit change from a repeated event.
		/// </summary>
		private string m_lastSelectedTime;

		/// <summary>
		/// Raised only from the two Send overloads, always with CodeItemType.DriverCommand, a
		/// display text and the command's Data.
		/// </summary>
		public event Quasario.Designer.Interfaces.CodeItemChangedEventHandler CodeItemChanged;

		public CommandsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The parameterless constructor leaves m_driver null. Load then does nothing and every
		/// handler dereferences it, so this constructor is the one that works at run time.
		/// </summary>
		public CommandsControl(Driver driver)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_driver = driver;
		}

		private void CommandsControl_Load(object sender, System.EventArgs e)
		{
			if (m_driver == null)
				return;

			//Enable / disable controls based on a driver's capabilities
			comboBoxTime.SelectedIndex = 0;

			// If the on_off flag is absent, the On/Off radios are disabled. If it is present,
			// Boolean.Parse accepts "True" or "true" and throws FormatException on any other text.
			if (m_driver.HasCapability("on_off"))
			{
				if (!Boolean.Parse(m_driver.GetCapability("on_off")))
				{
					this.radioButtonOff.Enabled = false;
					this.radioButtonOn.Enabled = false;
				}
			}
			else
			{
				this.radioButtonOff.Enabled = false;
				this.radioButtonOn.Enabled = false;
			}

			// Unlike on_off and ramp_level, a missing set_level flag leaves the level controls
			// enabled; only an explicit false disables them.
			if (m_driver.HasCapability("set_level"))
			{
				if (!Boolean.Parse(m_driver.GetCapability("set_level")))
				{
					this.radioButtonSetLevel.Enabled = false;
					this.numericUpDownLevel.Enabled = false;
					this.trackBarLevel.Enabled = false;
				}
			}
			else
			{
				this.radioButtonSetLevel.Enabled = true;
				this.numericUpDownLevel.Enabled = true;
				this.trackBarLevel.Enabled = true;
			}

			// A missing or false ramp_level flag disables the ramp radio, the rate spinner and the
			// unit combo.
			if (m_driver.HasCapability("ramp_level"))
			{
				if (!Boolean.Parse(m_driver.GetCapability("ramp_level")))
				{
					this.radioButtonRampToLevel.Enabled = false;
					this.labelRate.Enabled = false;
					this.numericUpDownRate.Enabled = false;
					this.comboBoxTime.Enabled = false;
				}
			}
			else
			{
				this.radioButtonRampToLevel.Enabled = false;
				this.labelRate.Enabled = false;
				this.numericUpDownRate.Enabled = false;
				this.comboBoxTime.Enabled = false;
			}

			//Led commands
			radioButton_BottomOff.Enabled = false;
			radioButton_BottomOn.Enabled = false;
			radioButton_TopOff.Enabled = false;
			radioButton_TopOn.Enabled = false;
			radioButton_All.Enabled = false;
			// The LED flags are compared to the exact text "True", so "true" does not enable them.
			// A single LED enables only the top pair, while a double LED enables all five radios.
			if (m_driver.HasCapability("has_single_led") && m_driver.GetCapability("has_single_led") == "True")
			{
				radioButton_TopOff.Enabled = true;
				radioButton_TopOn.Enabled = true;
			}
			if (m_driver.HasCapability("has_double_led") && m_driver.GetCapability("has_double_led") == "True")
			{
				radioButton_BottomOff.Enabled = true;
				radioButton_BottomOn.Enabled = true;
				radioButton_TopOff.Enabled = true;
				radioButton_TopOn.Enabled = true;
				radioButton_All.Enabled = true;
			}

			//single and double button commands
			bool enabled = (m_driver.HasCapability("single_button") && m_driver.GetCapability("single_button") == "True") ||
				(m_driver.HasCapability("double_button") && m_driver.GetCapability("double_button") == "True");
			// Either the single_button or the double_button flag enables all six press/release
			// radios together.
			this.PressTopButton_radio.Enabled = enabled;
			this.PressBottomButton_radio.Enabled = enabled;
			this.PressToggleButton_radio.Enabled = enabled;
			this.ReleaseTopButton_radio.Enabled = enabled;
			this.ReleaseBottomButton_radio.Enabled = enabled;
			this.ReleaseToggleButton.Enabled = enabled;

			// When set level is available, it is selected and one SET_LEVEL item is emitted at
			// once with the default level of 100.
			if (radioButtonSetLevel.Enabled)
			{
				radioButtonSetLevel.Checked = true;
				SendLevel();
			}
			// Setting SelectedIndex to 0 above already ran comboButtonSelectedTimeChanged while
			// this field was still null. That run counted as a unit change to "Millisec", so the
			// default rate of 2 became 2000. This line records the unit once more.
			m_lastSelectedTime = comboBoxTime.SelectedItem.ToString();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandsControl));
			this.radioButtonOn = new System.Windows.Forms.RadioButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.radioButtonOff = new System.Windows.Forms.RadioButton();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.groupBoxLight = new System.Windows.Forms.GroupBox();
			this.ReleaseToggleButton = new System.Windows.Forms.RadioButton();
			this.PressToggleButton_radio = new System.Windows.Forms.RadioButton();
			this.ReleaseBottomButton_radio = new System.Windows.Forms.RadioButton();
			this.PressBottomButton_radio = new System.Windows.Forms.RadioButton();
			this.ReleaseTopButton_radio = new System.Windows.Forms.RadioButton();
			this.PressTopButton_radio = new System.Windows.Forms.RadioButton();
			this.pictureBox_BottomOff = new System.Windows.Forms.PictureBox();
			this.pictureBox_BottomOn = new System.Windows.Forms.PictureBox();
			this.pictureBox_TopOff = new System.Windows.Forms.PictureBox();
			this.pictureBox_TopOn = new System.Windows.Forms.PictureBox();
			this.pictureBox_All = new System.Windows.Forms.PictureBox();
			this.radioButton_BottomOff = new System.Windows.Forms.RadioButton();
			this.radioButton_BottomOn = new System.Windows.Forms.RadioButton();
			this.radioButton_TopOff = new System.Windows.Forms.RadioButton();
			this.radioButton_TopOn = new System.Windows.Forms.RadioButton();
			this.radioButton_All = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxTime = new System.Windows.Forms.ComboBox();
			this.labelRate = new System.Windows.Forms.Label();
			this.numericUpDownRate = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDownLevel = new System.Windows.Forms.NumericUpDown();
			this.radioButtonRampToLevel = new System.Windows.Forms.RadioButton();
			this.radioButtonSetLevel = new System.Windows.Forms.RadioButton();
			this.trackBarLevel = new System.Windows.Forms.TrackBar();
			this.colorDialog_Led = new System.Windows.Forms.ColorDialog();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.groupBoxLight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_BottomOff)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_BottomOn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_TopOff)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_TopOn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_All)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// radioButtonOn
			// 
			this.radioButtonOn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonOn.Location = new System.Drawing.Point(16, 32);
			this.radioButtonOn.Name = "radioButtonOn";
			this.radioButtonOn.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioButtonOn.Size = new System.Drawing.Size(40, 24);
			this.radioButtonOn.TabIndex = 0;
			this.radioButtonOn.Text = "On";
			this.radioButtonOn.Click += new System.EventHandler(this.buttonOn_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(72, 28);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 32);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// radioButtonOff
			// 
			this.radioButtonOff.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonOff.Location = new System.Drawing.Point(128, 32);
			this.radioButtonOff.Name = "radioButtonOff";
			this.radioButtonOff.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioButtonOff.Size = new System.Drawing.Size(40, 24);
			this.radioButtonOff.TabIndex = 1;
			this.radioButtonOff.Text = "Off";
			this.radioButtonOff.Click += new System.EventHandler(this.buttonOff_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(184, 28);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(48, 32);
			this.pictureBox2.TabIndex = 3;
			this.pictureBox2.TabStop = false;
			// 
			// groupBoxLight
			// 
			this.groupBoxLight.Controls.Add(this.ReleaseToggleButton);
			this.groupBoxLight.Controls.Add(this.PressToggleButton_radio);
			this.groupBoxLight.Controls.Add(this.ReleaseBottomButton_radio);
			this.groupBoxLight.Controls.Add(this.PressBottomButton_radio);
			this.groupBoxLight.Controls.Add(this.ReleaseTopButton_radio);
			this.groupBoxLight.Controls.Add(this.PressTopButton_radio);
			this.groupBoxLight.Controls.Add(this.pictureBox_BottomOff);
			this.groupBoxLight.Controls.Add(this.pictureBox_BottomOn);
			this.groupBoxLight.Controls.Add(this.pictureBox_TopOff);
			this.groupBoxLight.Controls.Add(this.pictureBox_TopOn);
			this.groupBoxLight.Controls.Add(this.pictureBox_All);
			this.groupBoxLight.Controls.Add(this.radioButton_BottomOff);
			this.groupBoxLight.Controls.Add(this.radioButton_BottomOn);
			this.groupBoxLight.Controls.Add(this.radioButton_TopOff);
			this.groupBoxLight.Controls.Add(this.radioButton_TopOn);
			this.groupBoxLight.Controls.Add(this.radioButton_All);
			this.groupBoxLight.Controls.Add(this.radioButton1);
			this.groupBoxLight.Controls.Add(this.label6);
			this.groupBoxLight.Controls.Add(this.label5);
			this.groupBoxLight.Controls.Add(this.label2);
			this.groupBoxLight.Controls.Add(this.comboBoxTime);
			this.groupBoxLight.Controls.Add(this.labelRate);
			this.groupBoxLight.Controls.Add(this.numericUpDownRate);
			this.groupBoxLight.Controls.Add(this.label1);
			this.groupBoxLight.Controls.Add(this.numericUpDownLevel);
			this.groupBoxLight.Controls.Add(this.radioButtonRampToLevel);
			this.groupBoxLight.Controls.Add(this.radioButtonSetLevel);
			this.groupBoxLight.Controls.Add(this.trackBarLevel);
			this.groupBoxLight.Controls.Add(this.radioButtonOn);
			this.groupBoxLight.Controls.Add(this.pictureBox2);
			this.groupBoxLight.Controls.Add(this.radioButtonOff);
			this.groupBoxLight.Controls.Add(this.pictureBox1);
			this.groupBoxLight.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxLight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBoxLight.Location = new System.Drawing.Point(0, 0);
			this.groupBoxLight.Name = "groupBoxLight";
			this.groupBoxLight.Size = new System.Drawing.Size(352, 480);
			this.groupBoxLight.TabIndex = 4;
			this.groupBoxLight.TabStop = false;
			this.groupBoxLight.Text = "Light";
			// 
			// ReleaseToggleButton
			// 
			this.ReleaseToggleButton.Location = new System.Drawing.Point(184, 440);
			this.ReleaseToggleButton.Name = "ReleaseToggleButton";
			this.ReleaseToggleButton.Size = new System.Drawing.Size(144, 24);
			this.ReleaseToggleButton.TabIndex = 30;
			this.ReleaseToggleButton.Text = "Release Toggle Button";
			this.ReleaseToggleButton.Click += new System.EventHandler(this.ReleaseToggleButton_click);
			// 
			// PressToggleButton_radio
			// 
			this.PressToggleButton_radio.Location = new System.Drawing.Point(16, 440);
			this.PressToggleButton_radio.Name = "PressToggleButton_radio";
			this.PressToggleButton_radio.Size = new System.Drawing.Size(136, 24);
			this.PressToggleButton_radio.TabIndex = 29;
			this.PressToggleButton_radio.Text = "Press Toggle Button";
			this.PressToggleButton_radio.Click += new System.EventHandler(this.PressToggleButton_click);
			// 
			// ReleaseBottomButton_radio
			// 
			this.ReleaseBottomButton_radio.Location = new System.Drawing.Point(184, 408);
			this.ReleaseBottomButton_radio.Name = "ReleaseBottomButton_radio";
			this.ReleaseBottomButton_radio.Size = new System.Drawing.Size(144, 24);
			this.ReleaseBottomButton_radio.TabIndex = 28;
			this.ReleaseBottomButton_radio.Text = "Release Bottom Button";
			this.ReleaseBottomButton_radio.Click += new System.EventHandler(this.ReleaseBottomButton_click);
			// 
			// PressBottomButton_radio
			// 
			this.PressBottomButton_radio.Location = new System.Drawing.Point(16, 408);
			this.PressBottomButton_radio.Name = "PressBottomButton_radio";
			this.PressBottomButton_radio.Size = new System.Drawing.Size(144, 24);
			this.PressBottomButton_radio.TabIndex = 27;
			this.PressBottomButton_radio.Text = "Press Bottom Button";
			this.PressBottomButton_radio.Click += new System.EventHandler(this.PressBottomButton_click);
			// 
			// ReleaseTopButton_radio
			// 
			this.ReleaseTopButton_radio.Location = new System.Drawing.Point(184, 376);
			this.ReleaseTopButton_radio.Name = "ReleaseTopButton_radio";
			this.ReleaseTopButton_radio.Size = new System.Drawing.Size(136, 24);
			this.ReleaseTopButton_radio.TabIndex = 26;
			this.ReleaseTopButton_radio.Text = "Release Top Button";
			this.ReleaseTopButton_radio.Click += new System.EventHandler(this.ReleaseTopButton_click);
			// 
			// PressTopButton_radio
			// 
			this.PressTopButton_radio.Location = new System.Drawing.Point(16, 376);
			this.PressTopButton_radio.Name = "PressTopButton_radio";
			this.PressTopButton_radio.Size = new System.Drawing.Size(128, 24);
			this.PressTopButton_radio.TabIndex = 25;
			this.PressTopButton_radio.Text = "Press Top Button";
			this.PressTopButton_radio.Click += new System.EventHandler(this.PressTopButton_click);
			// 
			// pictureBox_BottomOff
			// 
			this.pictureBox_BottomOff.BackColor = System.Drawing.Color.White;
			this.pictureBox_BottomOff.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_BottomOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox_BottomOff.Location = new System.Drawing.Point(320, 336);
			this.pictureBox_BottomOff.Name = "pictureBox_BottomOff";
			this.pictureBox_BottomOff.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_BottomOff.TabIndex = 24;
			this.pictureBox_BottomOff.TabStop = false;
			// 
			// pictureBox_BottomOn
			// 
			this.pictureBox_BottomOn.BackColor = System.Drawing.Color.White;
			this.pictureBox_BottomOn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_BottomOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox_BottomOn.Location = new System.Drawing.Point(144, 336);
			this.pictureBox_BottomOn.Name = "pictureBox_BottomOn";
			this.pictureBox_BottomOn.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_BottomOn.TabIndex = 23;
			this.pictureBox_BottomOn.TabStop = false;
			// 
			// pictureBox_TopOff
			// 
			this.pictureBox_TopOff.BackColor = System.Drawing.Color.White;
			this.pictureBox_TopOff.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_TopOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox_TopOff.Location = new System.Drawing.Point(320, 296);
			this.pictureBox_TopOff.Name = "pictureBox_TopOff";
			this.pictureBox_TopOff.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_TopOff.TabIndex = 22;
			this.pictureBox_TopOff.TabStop = false;
			// 
			// pictureBox_TopOn
			// 
			this.pictureBox_TopOn.BackColor = System.Drawing.Color.White;
			this.pictureBox_TopOn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_TopOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox_TopOn.Location = new System.Drawing.Point(144, 296);
			this.pictureBox_TopOn.Name = "pictureBox_TopOn";
			this.pictureBox_TopOn.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_TopOn.TabIndex = 21;
			this.pictureBox_TopOn.TabStop = false;
			// 
			// pictureBox_All
			// 
			this.pictureBox_All.BackColor = System.Drawing.Color.White;
			this.pictureBox_All.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox_All.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox_All.Location = new System.Drawing.Point(144, 248);
			this.pictureBox_All.Name = "pictureBox_All";
			this.pictureBox_All.Size = new System.Drawing.Size(24, 16);
			this.pictureBox_All.TabIndex = 20;
			this.pictureBox_All.TabStop = false;
			// 
			// radioButton_BottomOff
			// 
			this.radioButton_BottomOff.BackColor = System.Drawing.Color.White;
			this.radioButton_BottomOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_BottomOff.Location = new System.Drawing.Point(184, 328);
			this.radioButton_BottomOff.Name = "radioButton_BottomOff";
			this.radioButton_BottomOff.Size = new System.Drawing.Size(128, 24);
			this.radioButton_BottomOff.TabIndex = 19;
			this.radioButton_BottomOff.Text = "Set Bottom LED Off:";
			this.radioButton_BottomOff.UseVisualStyleBackColor = false;
			this.radioButton_BottomOff.Click += new System.EventHandler(this.radioButton_BottomOff_Click);
			// 
			// radioButton_BottomOn
			// 
			this.radioButton_BottomOn.BackColor = System.Drawing.Color.White;
			this.radioButton_BottomOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_BottomOn.Location = new System.Drawing.Point(16, 328);
			this.radioButton_BottomOn.Name = "radioButton_BottomOn";
			this.radioButton_BottomOn.Size = new System.Drawing.Size(128, 24);
			this.radioButton_BottomOn.TabIndex = 18;
			this.radioButton_BottomOn.Text = "Set Bottom LED On:";
			this.radioButton_BottomOn.UseVisualStyleBackColor = false;
			this.radioButton_BottomOn.Click += new System.EventHandler(this.radioButton_BottomOn_Click);
			// 
			// radioButton_TopOff
			// 
			this.radioButton_TopOff.BackColor = System.Drawing.Color.White;
			this.radioButton_TopOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_TopOff.Location = new System.Drawing.Point(184, 288);
			this.radioButton_TopOff.Name = "radioButton_TopOff";
			this.radioButton_TopOff.Size = new System.Drawing.Size(128, 24);
			this.radioButton_TopOff.TabIndex = 17;
			this.radioButton_TopOff.Text = "Set Top LED Off:";
			this.radioButton_TopOff.UseVisualStyleBackColor = false;
			this.radioButton_TopOff.Click += new System.EventHandler(this.radioButton_TopOff_Click);
			// 
			// radioButton_TopOn
			// 
			this.radioButton_TopOn.BackColor = System.Drawing.Color.White;
			this.radioButton_TopOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_TopOn.Location = new System.Drawing.Point(16, 288);
			this.radioButton_TopOn.Name = "radioButton_TopOn";
			this.radioButton_TopOn.Size = new System.Drawing.Size(112, 24);
			this.radioButton_TopOn.TabIndex = 16;
			this.radioButton_TopOn.Text = "Set Top LED On:";
			this.radioButton_TopOn.UseVisualStyleBackColor = false;
			this.radioButton_TopOn.Click += new System.EventHandler(this.radioButton_TopOn_Click);
			// 
			// radioButton_All
			// 
			this.radioButton_All.BackColor = System.Drawing.Color.White;
			this.radioButton_All.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButton_All.Location = new System.Drawing.Point(8, 240);
			this.radioButton_All.Name = "radioButton_All";
			this.radioButton_All.Size = new System.Drawing.Size(136, 24);
			this.radioButton_All.TabIndex = 15;
			this.radioButton_All.Text = "Set All LED Colors:";
			this.radioButton_All.UseVisualStyleBackColor = false;
			this.radioButton_All.Click += new System.EventHandler(this.radioButton_All_Click);
			// 
			// radioButton1
			// 
			this.radioButton1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButton1.Location = new System.Drawing.Point(248, 32);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.radioButton1.Size = new System.Drawing.Size(64, 24);
			this.radioButton1.TabIndex = 2;
			this.radioButton1.Text = "Toggle";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(256, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(32, 16);
			this.label6.TabIndex = 14;
			this.label6.Text = "50 %";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(264, 200);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 16);
			this.label5.TabIndex = 13;
			this.label5.Text = "0 %";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(248, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 12;
			this.label2.Text = "100 %";
			// 
			// comboBoxTime
			// 
			this.comboBoxTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTime.Items.AddRange(new object[] {
																												"Millisec",
																												"Seconds"});
			this.comboBoxTime.Location = new System.Drawing.Point(160, 200);
			this.comboBoxTime.Name = "comboBoxTime";
			this.comboBoxTime.Size = new System.Drawing.Size(80, 21);
			this.comboBoxTime.TabIndex = 8;
			this.comboBoxTime.SelectedIndexChanged += new System.EventHandler(this.comboButtonSelectedTimeChanged);
			this.comboBoxTime.SelectedValueChanged += new System.EventHandler(this.comboButtonSelectedTimeChanged);
			// 
			// labelRate
			// 
			this.labelRate.Enabled = false;
			this.labelRate.Location = new System.Drawing.Point(48, 200);
			this.labelRate.Name = "labelRate";
			this.labelRate.Size = new System.Drawing.Size(48, 16);
			this.labelRate.TabIndex = 6;
			this.labelRate.Text = "Rate:";
			// 
			// numericUpDownRate
			// 
			this.numericUpDownRate.Location = new System.Drawing.Point(104, 200);
			this.numericUpDownRate.Maximum = new System.Decimal(new int[] {
																																			100000,
																																			0,
																																			0,
																																			0});
			this.numericUpDownRate.Name = "numericUpDownRate";
			this.numericUpDownRate.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownRate.TabIndex = 7;
			this.numericUpDownRate.Value = new System.Decimal(new int[] {
																																		2,
																																		0,
																																		0,
																																		0});
			this.numericUpDownRate.ValueChanged += new System.EventHandler(this.numericRate_ValueChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(172, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Level:";
			// 
			// numericUpDownLevel
			// 
			this.numericUpDownLevel.Increment = new System.Decimal(new int[] {
																																			 5,
																																			 0,
																																			 0,
																																			 0});
			this.numericUpDownLevel.Location = new System.Drawing.Point(168, 120);
			this.numericUpDownLevel.Name = "numericUpDownLevel";
			this.numericUpDownLevel.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownLevel.TabIndex = 5;
			this.numericUpDownLevel.Value = new System.Decimal(new int[] {
																																		 100,
																																		 0,
																																		 0,
																																		 0});
			this.numericUpDownLevel.ValueChanged += new System.EventHandler(this.numericLevelChanged);
			// 
			// radioButtonRampToLevel
			// 
			this.radioButtonRampToLevel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonRampToLevel.Location = new System.Drawing.Point(16, 176);
			this.radioButtonRampToLevel.Name = "radioButtonRampToLevel";
			this.radioButtonRampToLevel.Size = new System.Drawing.Size(112, 24);
			this.radioButtonRampToLevel.TabIndex = 4;
			this.radioButtonRampToLevel.Text = "Ramp to Level:";
			this.radioButtonRampToLevel.Click += new System.EventHandler(this.buttonRamp_Click);
			// 
			// radioButtonSetLevel
			// 
			this.radioButtonSetLevel.Checked = true;
			this.radioButtonSetLevel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonSetLevel.Location = new System.Drawing.Point(16, 96);
			this.radioButtonSetLevel.Name = "radioButtonSetLevel";
			this.radioButtonSetLevel.Size = new System.Drawing.Size(104, 24);
			this.radioButtonSetLevel.TabIndex = 3;
			this.radioButtonSetLevel.TabStop = true;
			this.radioButtonSetLevel.Text = "Set Level:";
			this.radioButtonSetLevel.Click += new System.EventHandler(this.buttonLevel_Click);
			// 
			// trackBarLevel
			// 
			this.trackBarLevel.LargeChange = 20;
			this.trackBarLevel.Location = new System.Drawing.Point(288, 96);
			this.trackBarLevel.Maximum = 100;
			this.trackBarLevel.Name = "trackBarLevel";
			this.trackBarLevel.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBarLevel.Size = new System.Drawing.Size(45, 128);
			this.trackBarLevel.TabIndex = 6;
			this.trackBarLevel.TickFrequency = 10;
			this.trackBarLevel.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBarLevel.Value = 100;
			this.trackBarLevel.ValueChanged += new System.EventHandler(this.trackLevel_ValueChanged);
			// 
			// CommandsControl
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(320, 320);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupBoxLight);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(352, 560);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.groupBoxLight.ResumeLayout(false);
			this.groupBoxLight.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_BottomOff)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_BottomOn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_TopOff)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_TopOn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_All)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBarLevel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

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

		/// <summary>
		/// Both handlers pass the lookup result straight to Send, which builds a fallback command
		/// if the table gives null.
		/// </summary>
		private void buttonOn_Click(object sender, System.EventArgs e)
		{
			Send(Command.ON, m_driver.Commands[Command.ON.ToString()]);
		}

		private void buttonOff_Click(object sender, System.EventArgs e)
		{
			Send(Command.OFF, m_driver.Commands[Command.OFF.ToString()]);
		}

		/// <summary>
		/// Wired to CheckedChanged rather than Click, so TOGGLE is also sent when this radio loses
		/// its check because another radio in groupBoxLight was chosen.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			Send(Command.TOGGLE, m_driver.Commands[Command.TOGGLE.ToString()]);
		}

		private void buttonLevel_Click(object sender, System.EventArgs e)
		{
			SendLevel();
		}

		private void buttonRamp_Click(object sender, System.EventArgs e)
		{
			SendRamp();
		}

		/// <summary>
		/// Copying the value into the spinner fires numericLevelChanged, which sends once, and this
		/// handler then sends again. The loop stops because each control raises ValueChanged only
		/// when its value actually changes.
		/// </summary>
		private void trackLevel_ValueChanged(object sender, System.EventArgs e)
		{
			numericUpDownLevel.Value = trackBarLevel.Value;
			if (radioButtonSetLevel.Checked)
				SendLevel();
			else if (radioButtonRampToLevel.Checked)
				SendRamp();
		}

		/// <summary>
		/// SendRamp does nothing unless the ramp radio is checked, so rate changes made in
		/// set-level mode emit nothing.
		/// </summary>
		private void numericRate_ValueChanged(object sender, System.EventArgs e)
		{
			SendRamp();
		}

		private void numericRateLevel_ValueChanged(object sender, System.EventArgs e)
		{
			SendRamp();
		}

		/// <summary>
		/// Convert.ToInt32 rounds the decimal to the nearest integer before it moves the track bar
		/// (0 to 100).
		/// </summary>
		private void numericLevelChanged(object sender, System.EventArgs e)
		{
			trackBarLevel.Value = System.Convert.ToInt32(numericUpDownLevel.Value);
			if (radioButtonSetLevel.Checked)
				SendLevel();
			else if (radioButtonRampToLevel.Checked)
				SendRamp();
		}

		/// <summary>
		/// Wired to both SelectedIndexChanged and SelectedValueChanged, so one choice can run this
		/// twice. The unit check makes the repeat only resend the ramp instead of converting the
		/// rate again.
		/// </summary>
		private void comboButtonSelectedTimeChanged(object sender, System.EventArgs e)
		{
			if (m_lastSelectedTime == comboBoxTime.SelectedItem.ToString())
			{
				SendRamp();
				return;
			}

			m_lastSelectedTime = comboBoxTime.SelectedItem.ToString();
			// Converting to seconds divides only values above 1000, rounding with Convert.ToInt32.
			// For example, 2500 ms becomes 2 s and 3500 ms becomes 4 s, while 500 stays 500 and is
			// now read as seconds.
			if (comboBoxTime.SelectedItem.ToString() == "Seconds")
			{
				this.numericUpDownRate.Increment = 1;
				if (numericUpDownRate.Value > 1000)
				{
					int newValue = System.Convert.ToInt32(numericUpDownRate.Value / 1000);
					numericUpDownRate.Value = System.Convert.ToDecimal(newValue);
				}
			}
			else
			{
				// Converting to milliseconds multiplies by 1000. Any result above the spinner's
				// maximum of 100000 makes the Value setter throw; the catch shows a message and
				// clamps the value. For example, 150 s becomes 100000 ms.
				this.numericUpDownRate.Increment = 100;
				try { numericUpDownRate.Value = numericUpDownRate.Value * 1000; }
				catch { MessageBox.Show("The ramp time needs to be less than 100000ms", "Command Error", MessageBoxButtons.OK, MessageBoxIcon.Error); numericUpDownRate.Value = 100000; }
			}
			// Changing the value above already triggered one SendRamp through
			// numericRate_ValueChanged, so this call sends a second item.
			SendRamp();
		}


		/// <summary>
		/// Nothing is sent when the driver has no SET_LEVEL command. The command object comes from
		/// the driver's table, so the LEVEL parameter is added to that shared instance.
		/// </summary>
		private void SendLevel()
		{
			Quasario.Common.Driver.DriverCommand SetLevelCommand = m_driver.Commands[Command.SET_LEVEL.ToString()];
			if (SetLevelCommand != null)
			{
				// The display text replaces the "INTEGER" placeholder in the raw description with
				// the level; for example, level 60 gives the text with "60" in its place.
				string null_Description = SetLevelCommand.RawDescription.Replace("INTEGER", numericUpDownLevel.Value.ToString());
				SetLevelCommand.AddStaticParameter("LEVEL", "INTEGER", numericUpDownLevel.Value.ToString());
				Send(Command.SET_LEVEL, SetLevelCommand, null_Description);
			}
		}

		/// <summary>
		/// Sends only when the driver has RAMP_TO_LEVEL and the ramp radio is checked. This is why
		/// rate and unit changes in set-level mode emit nothing.
		/// </summary>
		private void SendRamp()
		{
			Quasario.Common.Driver.DriverCommand RampToLevelCommand = m_driver.Commands[Command.RAMP_TO_LEVEL.ToString()];
			if (RampToLevelCommand != null && radioButtonRampToLevel.Checked)
			{
				// The TIME parameter is always in milliseconds, while the display text keeps the
				// number and unit as shown. For example, rate 3 in "Seconds" at level 60 gives
				// TIME "3000", and the text gets 60, 3 and "Seconds".
				int rate_value = System.Convert.ToInt32(numericUpDownRate.Value);
				if (comboBoxTime.SelectedItem.ToString() == "Seconds")
				{
					rate_value *= 1000;
				}
				string null_Description = RampToLevelCommand.RawDescription.Replace("INTEGER", numericUpDownLevel.Value.ToString());
				null_Description = null_Description.Replace("TIME", numericUpDownRate.Value.ToString());
				null_Description = null_Description.Replace("STRING", comboBoxTime.SelectedItem.ToString());
				RampToLevelCommand.AddStaticParameter("LEVEL", "PERCENT", numericUpDownLevel.Value.ToString());
				RampToLevelCommand.AddStaticParameter("TIME", "INTEGER", rate_value.ToString());
				Send(Command.RAMP_TO_LEVEL, RampToLevelCommand, null_Description);
			}
		}

		/// <summary>
		/// Builds a fallback command from the enum's integer value and the driver's name and
		/// description when the lookup gives null. The raw description becomes the display text.
		/// </summary>
		private void Send(Command command, Quasario.Common.Driver.DriverCommand driverCommand)
		{
			if (driverCommand == null)
				driverCommand = new Quasario.Common.Driver.DriverCommand(System.Convert.ToInt32(command), m_driver.BC_CommandToName(command), m_driver.BC_CommandToDescription(command));

			if (CodeItemChanged != null)
				CodeItemChanged(Quasario.Designer.Interfaces.CodeItemType.DriverCommand, driverCommand.RawDescription, driverCommand.Data);
		}

		/// <summary>
		/// Same as the overload above, but uses the caller's filled-in text in place of the raw
		/// description.
		/// </summary>
		private void Send(Command command, Quasario.Common.Driver.DriverCommand driverCommand, string text)
		{
			if (driverCommand == null)
				driverCommand = new Quasario.Common.Driver.DriverCommand(System.Convert.ToInt32(command), m_driver.BC_CommandToName(command), m_driver.BC_CommandToDescription(command));

			if (CodeItemChanged != null)
				CodeItemChanged(Quasario.Designer.Interfaces.CodeItemType.DriverCommand, text, driverCommand.Data);
		}

		/// <summary>
		/// Cancelling the colour dialog sends nothing and leaves the swatch unchanged. Every case
		/// looks up its command, fills the "STRING" placeholder, adds an RGB parameter, paints the
		/// matching swatch, and sends.
		/// </summary>
		private void SetLEDColor(LedColor led)
		{
			if (DialogResult.OK != colorDialog_Led.ShowDialog())
				return;
			
			byte r, g, b;
			KnownColor myColor;
			string rgb;
			string rgb_description;
			Quasario.Common.Driver.DriverCommand driverCommand = null;
			string raw_Description = "";

			r = colorDialog_Led.Color.R;
			g = colorDialog_Led.Color.G;
			b = colorDialog_Led.Color.B;
			myColor = colorDialog_Led.Color.ToKnownColor();
			// The format gives two lowercase hex digits per channel. For example, (255, 128, 0)
			// gives "ff8000" and the description "R:255 G:128 B:0".
			rgb = r.ToString("x02") + g.ToString("x02") + b.ToString("x02");
			rgb_description = "R:" + r + " G:" + g + " B:" + b;

			switch (led)
			{
				// Any LedColor value other than the five handled below returns without sending.
				default:
					return;

				case LedColor.bottom_off:
					driverCommand = m_driver.Commands[Command.SET_BOTTOM_LED_OFF.ToString()];
					// A known colour puts its name in the text; otherwise the R/G/B description is
					// used. The RGB parameter gets hex digits in both cases.
					if (colorDialog_Led.Color.IsKnownColor)
						raw_Description = driverCommand.RawDescription.Replace("STRING", myColor.ToString());
					else
						raw_Description = driverCommand.RawDescription.Replace("STRING", rgb_description);
					driverCommand.AddStaticParameter("RGB", "STRING", rgb);
					pictureBox_BottomOff.BackColor = this.colorDialog_Led.Color;
					Send(Command.SET_BOTTOM_LED_OFF, driverCommand, raw_Description);
					return;

				case LedColor.bottom_on:
					driverCommand = m_driver.Commands[Command.SET_BOTTOM_LED_ON.ToString()];
					if (colorDialog_Led.Color.IsKnownColor)
						raw_Description = driverCommand.RawDescription.Replace("STRING", myColor.ToString());
					else
						raw_Description = driverCommand.RawDescription.Replace("STRING", rgb_description);
					driverCommand.AddStaticParameter("RGB", "STRING", rgb);
					pictureBox_BottomOn.BackColor = this.colorDialog_Led.Color;
					Send(Command.SET_BOTTOM_LED_ON, driverCommand, raw_Description);
					return;

				case LedColor.top_off:
					driverCommand = m_driver.Commands[Command.SET_TOP_LED_OFF.ToString()];
					if (colorDialog_Led.Color.IsKnownColor)
						raw_Description = driverCommand.RawDescription.Replace("STRING", myColor.ToString());
					else
						raw_Description = driverCommand.RawDescription.Replace("STRING", rgb_description);
					driverCommand.AddStaticParameter("RGB", "STRING", rgb);
					pictureBox_TopOff.BackColor = this.colorDialog_Led.Color;
					Send(Command.SET_TOP_LED_OFF, driverCommand, raw_Description);
					return;

				case LedColor.top_on:
					driverCommand = m_driver.Commands[Command.SET_TOP_LED_ON.ToString()];
					if (colorDialog_Led.Color.IsKnownColor)
						raw_Description = driverCommand.RawDescription.Replace("STRING", myColor.ToString());
					else
						raw_Description = driverCommand.RawDescription.Replace("STRING", rgb_description);
					driverCommand.AddStaticParameter("RGB", "STRING", rgb);
					pictureBox_TopOn.BackColor = this.colorDialog_Led.Color;
					Send(Command.SET_TOP_LED_ON, driverCommand, raw_Description);
					return;

				case LedColor.all:
					driverCommand = m_driver.Commands[Command.SET_ALL_LED.ToString()];
					if (colorDialog_Led.Color.IsKnownColor)
						raw_Description = driverCommand.RawDescription.Replace("STRING", myColor.ToString());
					else
						raw_Description = driverCommand.RawDescription.Replace("STRING", rgb_description);
					driverCommand.AddStaticParameter("RGB", "STRING", rgb);
					pictureBox_All.BackColor = this.colorDialog_Led.Color;
					Send(Command.SET_ALL_LED, driverCommand, raw_Description);
					return;
			}
		}

		/// <summary>
		/// Each LED radio maps to one LedColor value, and the work happens in SetLEDColor.
		/// </summary>
		private void radioButton_All_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.all);
		}

		private void radioButton_TopOn_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.top_on);
		}

		private void radioButton_TopOff_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.top_off);
		}

		private void radioButton_BottomOn_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.bottom_on);
		}

		private void radioButton_BottomOff_Click(object sender, System.EventArgs e)
		{
			SetLEDColor(LedColor.bottom_off);
		}

		/// <summary>
		/// Each press and release radio sends its matching command. When the table lacks that
		/// command, Send builds the fallback from the enum value.
		/// </summary>
		private void PressTopButton_click(object sender, System.EventArgs e)
		{
			Send(Command.PUSH_TOP_BUTTON, m_driver.Commands[Command.PUSH_TOP_BUTTON.ToString()]);
		}

		private void ReleaseTopButton_click(object sender, System.EventArgs e)
		{
			Send(Command.RELEASE_TOP_BUTTON, m_driver.Commands[Command.RELEASE_TOP_BUTTON.ToString()]);
		}

		private void PressBottomButton_click(object sender, System.EventArgs e)
		{
			Send(Command.PUSH_BOTTOM_BUTTON, m_driver.Commands[Command.PUSH_BOTTOM_BUTTON.ToString()]);
		}

		private void ReleaseBottomButton_click(object sender, System.EventArgs e)
		{
			Send(Command.RELEASE_BOTTOM_BUTTON, m_driver.Commands[Command.RELEASE_BOTTOM_BUTTON.ToString()]);
		}

		private void PressToggleButton_click(object sender, System.EventArgs e)
		{
			Send(Command.PUSH_TOGGLE_BUTTON, m_driver.Commands[Command.PUSH_TOGGLE_BUTTON.ToString()]);
		}

		private void ReleaseToggleButton_click(object sender, System.EventArgs e)
		{
			Send(Command.RELEASE_TOGGLE_BUTTON, m_driver.Commands[Command.RELEASE_TOGGLE_BUTTON.ToString()]);
		}
	}
}
