/*
 * A WinForms user control that sends lighting commands to a Driver and shows the light level the
 * driver reports back. On load it reads the driver's capabilities to enable, disable or show its
 * controls, asks for the current state, then subscribes to driver events. On/Off, Level, the track
 * bar and Ramp build SET_LEVEL or RAMP_TO_LEVEL commands and pass their Data to the driver. Top,
 * Bottom and Toggle send a push on mouse down; on mouse up they send a click or a release,
 * depending on whether the shared 800 ms timer is still running. OnEvent moves driver callbacks
 * onto the UI thread before updating the display.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario;
using Quasario.Common;
using Quasario.Common.Driver;

namespace light
{
	public class ControlControl : System.Windows.Forms.UserControl
	{
		#region Private Private constant fields

        /// <summary>
        /// Upper bound for numericRate in Seconds mode; buttonRamp_Click multiplies it by 1000, so
        /// 240 becomes 240000 ms.
        /// </summary>
        private const int s_MaxRateSeconds = 240;
        /// <summary>
        /// Upper bound for numericRate in Millisec mode, and its initial Maximum in
        /// InitializeComponent.
        /// </summary>
        private const int s_MaxRateMilliSeconds = 100000;
        /// <summary>
        /// Static, so it is shared by every instance; a release that comes while it is still
        /// running counts as a click rather than a release.
        /// </summary>
        private static System.Windows.Forms.Timer m_clickTimer = new System.Windows.Forms.Timer();

        #endregion

        #region Private Designer code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageDimmer;
		private Quasario.Common.Driver.C4Button c4ButtonOn;
		private Quasario.Common.Driver.C4Button c4ButtonOff;
		private Quasario.Common.Driver.C4Button c4ButtonLevel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericLevel;
		private System.Windows.Forms.TrackBar trackBar;
		private Quasario.Common.Driver.C4Button buttonRamp;
		private System.Windows.Forms.Label labelRamp;
		private System.Windows.Forms.NumericUpDown numericRate;
		private System.Windows.Forms.ComboBox comboBoxTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxCurrentLightLevel;
		private System.Windows.Forms.Button TopButton;
		private System.Windows.Forms.Button BottomButton;
		private System.Windows.Forms.Button ToggleButton;

		#endregion

        #region Private Private instance fields

        /// <summary>
        /// Null when the parameterless constructor is used; ControlControl_Load then returns right
        /// after selecting the combo box item.
        /// </summary>
        private readonly Driver m_driver;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Leaves the driver null and does not hook the click timer.
        /// </summary>
        public ControlControl()
		{
			m_driver = null;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public ControlControl(Driver driver)
		{
			m_driver = driver;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Each instance built with a driver adds this handler to the shared timer; the handler
			// only stops the timer.
			m_clickTimer.Tick += new EventHandler(ClickTimerHandler);
			// After 800 ms the tick stops the timer, so any later release is sent as RELEASE_*
			// instead of CLICK_*.
			m_clickTimer.Interval = 800; //in milliseconds
		}
		#endregion

		private void ControlControl_Load(object sender, System.EventArgs e)
		{
            // Setting the index raises comboBoxTime_SelectedIndexChanged, which applies the
            // Millisec increment and maximum even when no driver is set.
            comboBoxTime.SelectedIndex = 0;

            if (m_driver == null)
            {
                return;
            }

            // Capability values go through Boolean.Parse, which accepts "True" or "false" in any
            // case; other text throws FormatException.
            if (m_driver.HasCapability("set_level"))
            {
                c4ButtonLevel.Enabled = Boolean.Parse(m_driver.GetCapability("set_level"));

                if (!c4ButtonLevel.Enabled)
                {
                    trackBar.Enabled = false;
                    numericLevel.Enabled = false;
                    // The track bar is disabled but still shows the last level; a value outside
                    // 0..100 makes TrackBar throw.
                    trackBar.Value = m_driver.LastLightLevel;
                }
                else
                {
                    // numericLevel keeps its default 0..100 range, so the last level must fall
                    // inside it.
                    numericLevel.Value = Convert.ToDecimal(m_driver.LastLightLevel);
                    trackBar.Value = m_driver.LastLightLevel;
                }
            }
            else
            {
                c4ButtonLevel.Enabled = false;
                trackBar.Enabled = false;
                numericLevel.Enabled = false;
                trackBar.Value = m_driver.LastLightLevel;
            }

            // Without a usable ramp capability the rate inputs are disabled, while the Ramp button
            // keeps its designer state when the capability is missing.
            if (m_driver.HasCapability("ramp_level"))
            {
                buttonRamp.Enabled = Boolean.Parse(m_driver.GetCapability("ramp_level"));

                if (!buttonRamp.Enabled)
                {
                    comboBoxTime.Enabled = false;
                    numericRate.Enabled = false;
                }
            }
            else
            {
                comboBoxTime.Enabled = false;
                numericRate.Enabled = false;
            }

            if (m_driver.HasCapability("on_off"))
            {
                if (!(Boolean.Parse(m_driver.GetCapability("on_off"))))
                {
                    c4ButtonOff.Enabled = false;
                    c4ButtonOn.Enabled = false;
                }
            }
            else
            {
                c4ButtonOff.Enabled = false;
                c4ButtonOn.Enabled = false;
            }

			//adding new buttons
			TopButton.Visible = false;
			BottomButton.Visible = false;

			// This compares exactly with "True", unlike the Boolean.Parse checks above. It shows
			// only Top and keeps Bottom hidden.
			if (m_driver.HasCapability("single_button"))
			{
				if (m_driver.GetCapability("single_button") == "True") {
					TopButton.Visible = true;
				}
			}

			// Checked after single_button, so it can only add Bottom; it never hides Top.
			if (m_driver.HasCapability("double_button"))
			{
				if (m_driver.GetCapability("double_button") == "True") {
					TopButton.Visible = true;
					BottomButton.Visible = true;
				}
			}


            // When offline the whole control is disabled and the driver is asked for its
            // connection state; an Online event with 1 enables it again.
            if (!m_driver.Online)
            {
                m_driver.GetConnectedState();
                Enabled = false;
            }
            else
            {
                m_driver.GetLightLevel();
            }


            // Subscribed only after the initial requests; Dispose removes it. A new delegate with
            // the same target and method compares equal, so the removal matches.
            m_driver.OnEvent += new EventHandlerEvent(OnEvent);
        }

        #region Public Public methods
        /// <summary>
        /// Unhooks from the driver so it no longer calls into a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_driver != null)
                {
                    m_driver.OnEvent -= new EventHandlerEvent(OnEvent);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Designer code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlControl));
			this.imageDimmer = new System.Windows.Forms.ImageList(this.components);
			this.c4ButtonOn = new Quasario.Common.Driver.C4Button();
			this.c4ButtonOff = new Quasario.Common.Driver.C4Button();
			this.c4ButtonLevel = new Quasario.Common.Driver.C4Button();
			this.label1 = new System.Windows.Forms.Label();
			this.numericLevel = new System.Windows.Forms.NumericUpDown();
			this.trackBar = new System.Windows.Forms.TrackBar();
			this.buttonRamp = new Quasario.Common.Driver.C4Button();
			this.numericRate = new System.Windows.Forms.NumericUpDown();
			this.labelRamp = new System.Windows.Forms.Label();
			this.comboBoxTime = new System.Windows.Forms.ComboBox();
			this.textBoxCurrentLightLevel = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.TopButton = new System.Windows.Forms.Button();
			this.BottomButton = new System.Windows.Forms.Button();
			this.ToggleButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRate)).BeginInit();
			this.SuspendLayout();
			// 
			// imageDimmer
			// 
			this.imageDimmer.ImageSize = new System.Drawing.Size(160, 216);
			this.imageDimmer.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageDimmer.ImageStream")));
			this.imageDimmer.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// c4ButtonOn
			// 
			this.c4ButtonOn.BackColor = System.Drawing.Color.Transparent;
			this.c4ButtonOn.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.c4ButtonOn.Depress = ((System.Drawing.Image)(resources.GetObject("c4ButtonOn.Depress")));
			this.c4ButtonOn.Disabled = ((System.Drawing.Image)(resources.GetObject("c4ButtonOn.Disabled")));
			this.c4ButtonOn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.c4ButtonOn.Hover = ((System.Drawing.Image)(resources.GetObject("c4ButtonOn.Hover")));
			this.c4ButtonOn.Location = new System.Drawing.Point(16, 56);
			this.c4ButtonOn.Name = "c4ButtonOn";
			this.c4ButtonOn.Normal = ((System.Drawing.Image)(resources.GetObject("c4ButtonOn.Normal")));
			this.c4ButtonOn.Selected = ((System.Drawing.Image)(resources.GetObject("c4ButtonOn.Selected")));
			this.c4ButtonOn.Size = new System.Drawing.Size(112, 56);
			this.c4ButtonOn.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.c4ButtonOn.Style = Quasario.Common.Driver.C4Style.Picture;
			this.c4ButtonOn.TabIndex = 0;
			this.c4ButtonOn.Click += new System.EventHandler(this.c4ButtonOn_Click);
			// 
			// c4ButtonOff
			// 
			this.c4ButtonOff.BackColor = System.Drawing.Color.Transparent;
			this.c4ButtonOff.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.c4ButtonOff.Depress = ((System.Drawing.Image)(resources.GetObject("c4ButtonOff.Depress")));
			this.c4ButtonOff.Disabled = ((System.Drawing.Image)(resources.GetObject("c4ButtonOff.Disabled")));
			this.c4ButtonOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.c4ButtonOff.Hover = ((System.Drawing.Image)(resources.GetObject("c4ButtonOff.Hover")));
			this.c4ButtonOff.Location = new System.Drawing.Point(16, 128);
			this.c4ButtonOff.Name = "c4ButtonOff";
			this.c4ButtonOff.Normal = ((System.Drawing.Image)(resources.GetObject("c4ButtonOff.Normal")));
			this.c4ButtonOff.Selected = ((System.Drawing.Image)(resources.GetObject("c4ButtonOff.Selected")));
			this.c4ButtonOff.Size = new System.Drawing.Size(112, 56);
			this.c4ButtonOff.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.c4ButtonOff.Style = Quasario.Common.Driver.C4Style.Picture;
			this.c4ButtonOff.TabIndex = 1;
			this.c4ButtonOff.Click += new System.EventHandler(this.c4ButtonOff_Click);
			// 
			// c4ButtonLevel
			// 
			this.c4ButtonLevel.BackColor = System.Drawing.Color.Transparent;
			this.c4ButtonLevel.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.c4ButtonLevel.Depress = ((System.Drawing.Image)(resources.GetObject("c4ButtonLevel.Depress")));
			this.c4ButtonLevel.Disabled = ((System.Drawing.Image)(resources.GetObject("c4ButtonLevel.Disabled")));
			this.c4ButtonLevel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.c4ButtonLevel.Hover = ((System.Drawing.Image)(resources.GetObject("c4ButtonLevel.Hover")));
			this.c4ButtonLevel.Location = new System.Drawing.Point(224, 48);
			this.c4ButtonLevel.Name = "c4ButtonLevel";
			this.c4ButtonLevel.Normal = ((System.Drawing.Image)(resources.GetObject("c4ButtonLevel.Normal")));
			this.c4ButtonLevel.Selected = ((System.Drawing.Image)(resources.GetObject("c4ButtonLevel.Selected")));
			this.c4ButtonLevel.Size = new System.Drawing.Size(120, 40);
			this.c4ButtonLevel.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.c4ButtonLevel.Style = Quasario.Common.Driver.C4Style.Picture;
			this.c4ButtonLevel.TabIndex = 2;
			this.c4ButtonLevel.Click += new System.EventHandler(this.c4ButtonLevel_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(224, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Level:";
			// 
			// numericLevel
			// 
            this.numericLevel.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericLevel.Location = new System.Drawing.Point(272, 96);
			this.numericLevel.Name = "numericLevel";
			this.numericLevel.Size = new System.Drawing.Size(40, 20);
			this.numericLevel.TabIndex = 7;
			// 
			// trackBar
			// 
			this.trackBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(229)), ((System.Byte)(229)), ((System.Byte)(229)));
			this.trackBar.LargeChange = 20;
			this.trackBar.Location = new System.Drawing.Point(168, 57);
			this.trackBar.Maximum = 100;
			this.trackBar.Name = "trackBar";
			this.trackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar.Size = new System.Drawing.Size(45, 144);
			this.trackBar.TabIndex = 12;
			this.trackBar.TickFrequency = 10;
			this.trackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBar.Value = 100;
			this.trackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar_MouseUp);
			// 
			// buttonRamp
			// 
			this.buttonRamp.BackColor = System.Drawing.Color.Transparent;
			this.buttonRamp.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonRamp.Depress = ((System.Drawing.Image)(resources.GetObject("buttonRamp.Depress")));
			this.buttonRamp.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonRamp.Disabled")));
			this.buttonRamp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRamp.Hover = ((System.Drawing.Image)(resources.GetObject("buttonRamp.Hover")));
			this.buttonRamp.Location = new System.Drawing.Point(224, 184);
			this.buttonRamp.Name = "buttonRamp";
			this.buttonRamp.Normal = ((System.Drawing.Image)(resources.GetObject("buttonRamp.Normal")));
			this.buttonRamp.Selected = ((System.Drawing.Image)(resources.GetObject("buttonRamp.Selected")));
			this.buttonRamp.Size = new System.Drawing.Size(120, 40);
			this.buttonRamp.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonRamp.Style = Quasario.Common.Driver.C4Style.Picture;
			this.buttonRamp.TabIndex = 15;
			this.buttonRamp.Click += new System.EventHandler(this.buttonRamp_Click);
			// 
			// numericRate
			// 
            this.numericRate.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericRate.Location = new System.Drawing.Point(272, 128);
            this.numericRate.Maximum = new decimal(new int[] {
            s_MaxRateMilliSeconds,
            0,
            0,
            0});
			this.numericRate.Name = "numericRate";
			this.numericRate.Size = new System.Drawing.Size(64, 20);
			this.numericRate.TabIndex = 16;
            this.numericRate.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// labelRamp
			// 
			this.labelRamp.AutoSize = true;
			this.labelRamp.BackColor = System.Drawing.Color.Transparent;
			this.labelRamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelRamp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelRamp.Location = new System.Drawing.Point(224, 128);
			this.labelRamp.Name = "labelRamp";
			this.labelRamp.Size = new System.Drawing.Size(32, 16);
			this.labelRamp.TabIndex = 17;
			this.labelRamp.Text = "Rate:";
			// 
			// comboBoxTime
			// 
			this.comboBoxTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTime.Items.AddRange(new object[] {
            "Millisec",
            "Seconds"});
			this.comboBoxTime.Location = new System.Drawing.Point(256, 152);
			this.comboBoxTime.MaxDropDownItems = 2;
			this.comboBoxTime.Name = "comboBoxTime";
			this.comboBoxTime.Size = new System.Drawing.Size(80, 21);
			this.comboBoxTime.TabIndex = 18;
			this.comboBoxTime.SelectedIndexChanged += new System.EventHandler(this.comboBoxTime_SelectedIndexChanged);
			// 
			// textBoxCurrentLightLevel
			// 
			this.textBoxCurrentLightLevel.Location = new System.Drawing.Point(144, 280);
			this.textBoxCurrentLightLevel.Name = "textBoxCurrentLightLevel";
			this.textBoxCurrentLightLevel.ReadOnly = true;
			this.textBoxCurrentLightLevel.Size = new System.Drawing.Size(88, 20);
			this.textBoxCurrentLightLevel.TabIndex = 19;
			this.textBoxCurrentLightLevel.Text = "";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Location = new System.Drawing.Point(132, 256);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 20;
			this.label2.Text = "Current Light Level:";
			// 
			// TopButton
			// 
			this.TopButton.ForeColor = System.Drawing.Color.Black;
			this.TopButton.Location = new System.Drawing.Point(24, 256);
			this.TopButton.Name = "TopButton";
			this.TopButton.TabIndex = 21;
			this.TopButton.Text = "Top";
			this.TopButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TopButton_release);
			this.TopButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopButton_press);
			// 
			// BottomButton
			// 
			this.BottomButton.ForeColor = System.Drawing.Color.Black;
			this.BottomButton.Location = new System.Drawing.Point(24, 280);
			this.BottomButton.Name = "BottomButton";
			this.BottomButton.TabIndex = 22;
			this.BottomButton.Text = "Bottom";
			this.BottomButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BottomButton_release);
			this.BottomButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BottomButton_press);
			// 
			// ToggleButton
			// 
			this.ToggleButton.ForeColor = System.Drawing.Color.Black;
			this.ToggleButton.Location = new System.Drawing.Point(256, 256);
			this.ToggleButton.Name = "ToggleButton";
			this.ToggleButton.TabIndex = 23;
			this.ToggleButton.Text = "Toggle";
			this.ToggleButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ToggleButton_release);
			this.ToggleButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ToggleButton_press);
			// 
			// ControlControl
			// 
			this.BackColor = System.Drawing.Color.LightGray;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.ToggleButton);
			this.Controls.Add(this.BottomButton);
			this.Controls.Add(this.TopButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxCurrentLightLevel);
			this.Controls.Add(this.comboBoxTime);
			this.Controls.Add(this.labelRamp);
			this.Controls.Add(this.numericRate);
			this.Controls.Add(this.buttonRamp);
			this.Controls.Add(this.trackBar);
			this.Controls.Add(this.numericLevel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.c4ButtonLevel);
			this.Controls.Add(this.c4ButtonOff);
			this.Controls.Add(this.c4ButtonOn);
			this.ForeColor = System.Drawing.Color.Transparent;
			this.Name = "ControlControl";
			this.Size = new System.Drawing.Size(352, 320);
			this.Load += new System.EventHandler(this.ControlControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRate)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

        #region Private Private methods

        /// <summary>
        /// Shared by On (100), Off (0), Level and the track bar: a SET_LEVEL command with one
        /// INTEGER parameter named LEVEL.
        /// </summary>
        private void SetLevel(int Level)
        {
            DriverCommand driverCommand;
            driverCommand = new DriverCommand(Command.SET_LEVEL.ToString());
            driverCommand.AddStaticParameter("LEVEL", "INTEGER", Level.ToString());
            m_driver.DataToDriver(driverCommand.Data);
        }

		/// <summary>
		/// All the work that the clicktimer has to do goes here.  
		/// When the clicktimer ticks it returns here
		/// </summary>
		private static void ClickTimerHandler(object myObject, EventArgs myEventArgs) {
			// Stopping sets Enabled to false, which the release handlers read to choose between
			// click and release.
			ControlControl.m_clickTimer.Stop();
		}

		#endregion

        #region Private Private Event-Handling methods

        private void c4ButtonOn_Click(object sender, System.EventArgs e)
        {
            SetLevel(100);
        }

        private void c4ButtonOff_Click(object sender, System.EventArgs e)
        {
            SetLevel(0);
        }

        private void c4ButtonLevel_Click(object sender, System.EventArgs e)
        {
            // numericLevel steps by 5 through whole numbers; Convert.ToInt32 rounds any typed
            // fraction.
            SetLevel(Convert.ToInt32(numericLevel.Value));
        }

        /// <summary>
        /// The target level comes from numericLevel, not the track bar, and TIME is always sent in
        /// milliseconds.
        /// </summary>
        private void buttonRamp_Click(object sender, System.EventArgs e)
        {
            DriverCommand driverCommand;
            driverCommand = new DriverCommand(Command.RAMP_TO_LEVEL.ToString());

            driverCommand.AddStaticParameter("LEVEL", "INTEGER", numericLevel.Value.ToString());

            decimal rate;

            // For example, 5 in Seconds sends 5000, while 1000 in Millisec sends 1000.
            if (comboBoxTime.SelectedItem.ToString() == "Seconds")
            {
                rate = numericRate.Value * 1000;
            }
            else
            {
                rate = numericRate.Value;
            }
            driverCommand.AddStaticParameter("TIME", "INTEGER", rate.ToString());
            m_driver.DataToDriver(driverCommand.Data);
        }

        /// <summary>
        /// Sent only on mouse up, so a drag sends just its final value; keyboard moves send
        /// nothing.
        /// </summary>
        private void trackBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SetLevel(trackBar.Value);
        }

        /// <summary>
        /// The number itself is not converted when the unit changes. For example, 5 seconds becomes
        /// 5 milliseconds.
        /// </summary>
        private void comboBoxTime_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBoxTime.SelectedItem.ToString() == "Millisec")
            {
                numericRate.Increment = 100;
                numericRate.Maximum = s_MaxRateMilliSeconds;
            }
            else
            {
                numericRate.Increment = 1;
                // The value is clamped to 240 before the maximum is lowered, so numericRate never
                // holds a value above its maximum.
                if (numericRate.Value > s_MaxRateSeconds)
                {
                    numericRate.Value = s_MaxRateSeconds;
                }
                numericRate.Maximum = s_MaxRateSeconds;
            }
        }

        /// <summary>
        /// Driver events may arrive on another thread; BeginInvoke queues the same call on the UI
        /// thread and this call returns.
        /// </summary>
        private void OnEvent(Event e, int val)
        {
            if (InvokeRequired)
            {
                // we're not in the UI thread, so we need to call BeginInvoke
                BeginInvoke(new EventHandlerEvent(OnEvent), new object[] { e, val });
                return;
            }

            switch (e)
            {
                case Event.Online:
                    // Any nonzero val enables the control, but the level is refreshed only when
                    // val is exactly 1.
                    this.Enabled = Convert.ToBoolean(val);
                    if (val == 1)
                    {
                        m_driver.GetLightLevel();
                    }
                    break;

                case Event.LEVEL_CHANGED:
                    textBoxCurrentLightLevel.Text = val.ToString();
                    // The driver's level must lie within the track bar's 0..100 range, or setting
                    // Value throws.
                    trackBar.Value = val;
                    break;
            }
        }
        #endregion
		
		#region New buttons event handlers

		/// <summary>
		/// The push goes out right away; starting the timer opens the 800 ms window for a click.
		/// </summary>
		private void TopButton_press(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Quasario.Common.Driver.DriverCommand driverCommand;
			driverCommand = new Quasario.Common.Driver.DriverCommand(Command.PUSH_TOP_BUTTON.ToString());
			m_driver.DataToDriver(driverCommand.Data);
			m_clickTimer.Start();
		}

		private void TopButton_release(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Quasario.Common.Driver.DriverCommand driverCommand;
			
			// For example, a release after 300 ms finds the timer running and sends
			// CLICK_TOP_BUTTON; a release after 1 s sends RELEASE_TOP_BUTTON.
			if(!m_clickTimer.Enabled) {
				driverCommand = new Quasario.Common.Driver.DriverCommand(Command.RELEASE_TOP_BUTTON.ToString());
			}
			else {
				driverCommand = new Quasario.Common.Driver.DriverCommand(Command.CLICK_TOP_BUTTON.ToString());
			}

			// Stopped here so that the window from this press does not carry over to the next one.
			m_clickTimer.Stop();
			
			m_driver.DataToDriver(driverCommand.Data);
		}


		/// <summary>
		/// Same press, timer and release pattern as the Top button, with the BOTTOM commands.
		/// </summary>
		private void BottomButton_press(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Quasario.Common.Driver.DriverCommand driverCommand;
			driverCommand = new Quasario.Common.Driver.DriverCommand(Command.PUSH_BOTTOM_BUTTON.ToString());
			m_driver.DataToDriver(driverCommand.Data);
			m_clickTimer.Start();
		}

		private void BottomButton_release(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Quasario.Common.Driver.DriverCommand driverCommand;
			
			if(!m_clickTimer.Enabled) {
				driverCommand = new Quasario.Common.Driver.DriverCommand(Command.RELEASE_BOTTOM_BUTTON.ToString());
			}
			else {
				driverCommand = new Quasario.Common.Driver.DriverCommand(Command.CLICK_BOTTOM_BUTTON.ToString());
			}

			m_clickTimer.Stop();

			m_driver.DataToDriver(driverCommand.Data);
		}


		/// <summary>
		/// Same press, timer and release pattern as the Top button, with the TOGGLE commands.
		/// </summary>
		private void ToggleButton_press(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Quasario.Common.Driver.DriverCommand driverCommand;
			driverCommand = new Quasario.Common.Driver.DriverCommand(Command.PUSH_TOGGLE_BUTTON.ToString());
			m_driver.DataToDriver(driverCommand.Data);
			m_clickTimer.Start();
		}

		private void ToggleButton_release(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Quasario.Common.Driver.DriverCommand driverCommand;
			
			if(!m_clickTimer.Enabled) {
				driverCommand = new Quasario.Common.Driver.DriverCommand(Command.RELEASE_TOGGLE_BUTTON.ToString());
			}
			else {
				driverCommand = new Quasario.Common.Driver.DriverCommand(Command.CLICK_TOGGLE_BUTTON.ToString());
			}

			m_clickTimer.Stop();

			m_driver.DataToDriver(driverCommand.Data);
		}

		#endregion

	}
}
