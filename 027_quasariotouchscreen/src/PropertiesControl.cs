/*
 * Shows a Driver's backlight levels, click state, button animation flag and version, and sends the
 * user's edits back as DriverCommands. On load it asks for GET_PROPERTIES, fills the spinners from
 * the driver's cached values, and subscribes to OnDataChange and OnVersion. Dispose removes those
 * subscriptions. Driver callbacks are moved onto the UI thread before they touch any control.
 * While OnDataChange writes the controls, isSyncing is raised so the change handlers do not send
 * the same values back as commands. Levels appear here as 0–100 and go to the driver as 0–255.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace quasario_touchscreen
{
    /// <summary>
    /// Summary description for PropertiesControl.
    /// </summary>
    public class PropertiesControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkboxClickEnabled;
        private System.Windows.Forms.TextBox textboxVersion;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.NumericUpDown numericUpDownBacklightLevel;
        private System.Windows.Forms.Button buttonSetBacklight;
        private System.Windows.Forms.Button buttonSetBacklightPreset;
        private System.Windows.Forms.NumericUpDown numericUpDownBacklightPresetLevel;
        /// <summary>
        /// Set only by the constructor that takes a Driver. Every command and every event
        /// subscription in this control goes through it.
        /// </summary>
        private readonly Driver m_driver;
        private System.Windows.Forms.Label AnimationLabel;
        private System.Windows.Forms.CheckBox checkBoxAnimationEnabled;
        /// <summary>
        /// True only while OnDataChange is writing the controls. Setting a CheckBox's Checked
        /// raises CheckedChanged at once, so without this flag a driver update would be sent
        /// straight back as SET_CLICK_STATE or BUTTON_ANIMATION.
        /// </summary>
        public bool isSyncing;
        public PropertiesControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            isSyncing = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="driver"></param>
        public PropertiesControl(Driver driver)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Set up our member driver variable
            m_driver = driver;
            isSyncing = false;
        }

        private void PropertiesControl_Load(object sender, System.EventArgs e)
        {
            // Get Properties from the driver.
            DriverCommand myCommand = new DriverCommand("GET_PROPERTIES");
            // The spinners below show the values the driver already holds. Newer values reach this
            // control only through OnDataChange, which is subscribed at the end of this method.
            m_driver.DataToDriver(myCommand.Data);

            // Handle the Backlight Level
            numericUpDownBacklightLevel.Value = Convert.ToDecimal(m_driver.BacklightLevel);

            // Handle the Backlight PresetLevel
            numericUpDownBacklightPresetLevel.Value = Convert.ToDecimal(m_driver.BacklightPresetLevel);

            // The click, animation and version controls start hidden and are shown only when the
            // first proxy is quasario_touchscreen. The Count test keeps an empty list from
            // throwing.
            if (m_driver.Proxies.Count > 0 && m_driver.Proxies[0] == "quasario_touchscreen")
            {
                // InitializeComponent creates all five of these controls hidden.
                this.checkboxClickEnabled.Visible = true;
                this.checkBoxAnimationEnabled.Visible = true;
                this.versionLabel.Visible = true;
                this.textboxVersion.Visible = true;
                this.AnimationLabel.Visible = true;
            }

            // Add a delegate to handle any change in data from the driver
            m_driver.OnDataChange += new EventDataChanged(this.OnDataChange);
            // Fires whenever Driver.DriverVersion is set, which happens when a version node
            // arrives in OnDataFromDriver.
            m_driver.OnVersion += new EventVersion(OnVersionUpdate);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Removing a new delegate with the same target and method removes the earlier
            // subscription. This stops the driver from calling into this control after it is
            // disposed.
            if( disposing )
            {
                m_driver.OnDataChange -= new EventDataChanged(this.OnDataChange);
                m_driver.OnVersion -= new EventVersion(OnVersionUpdate);
            if (components != null) 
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
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownBacklightLevel = new System.Windows.Forms.NumericUpDown();
            this.buttonSetBacklight = new System.Windows.Forms.Button();
            this.buttonSetBacklightPreset = new System.Windows.Forms.Button();
            this.numericUpDownBacklightPresetLevel = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.checkboxClickEnabled = new System.Windows.Forms.CheckBox();
            this.textboxVersion = new System.Windows.Forms.TextBox();
            this.versionLabel = new System.Windows.Forms.Label();
            this.AnimationLabel = new System.Windows.Forms.Label();
            this.checkBoxAnimationEnabled = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBacklightLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBacklightPresetLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(32, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Backlight Level:";
            // 
            // numericUpDownBacklightLevel
            // 
            this.numericUpDownBacklightLevel.Increment = new System.Decimal(new int[] {
                                                                                          10,
                                                                                          0,
                                                                                          0,
                                                                                          0});
            this.numericUpDownBacklightLevel.Location = new System.Drawing.Point(176, 14);
            this.numericUpDownBacklightLevel.Name = "numericUpDownBacklightLevel";
            this.numericUpDownBacklightLevel.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownBacklightLevel.TabIndex = 1;
            // 
            // buttonSetBacklight
            // 
            this.buttonSetBacklight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSetBacklight.Location = new System.Drawing.Point(272, 13);
            this.buttonSetBacklight.Name = "buttonSetBacklight";
            this.buttonSetBacklight.Size = new System.Drawing.Size(75, 23);
            this.buttonSetBacklight.TabIndex = 2;
            this.buttonSetBacklight.Text = "Set";
            this.buttonSetBacklight.Click += new System.EventHandler(this.buttonSetBacklight_Click);
            // 
            // buttonSetBacklightPreset
            // 
            this.buttonSetBacklightPreset.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSetBacklightPreset.Location = new System.Drawing.Point(272, 48);
            this.buttonSetBacklightPreset.Name = "buttonSetBacklightPreset";
            this.buttonSetBacklightPreset.Size = new System.Drawing.Size(75, 23);
            this.buttonSetBacklightPreset.TabIndex = 5;
            this.buttonSetBacklightPreset.Text = "Set";
            this.buttonSetBacklightPreset.Click += new System.EventHandler(this.buttonSetBacklightPreset_Click);
            // 
            // numericUpDownBacklightPresetLevel
            // 
            this.numericUpDownBacklightPresetLevel.Increment = new System.Decimal(new int[] {
                                                                                                10,
                                                                                                0,
                                                                                                0,
                                                                                                0});
            this.numericUpDownBacklightPresetLevel.Location = new System.Drawing.Point(176, 48);
            this.numericUpDownBacklightPresetLevel.Name = "numericUpDownBacklightPresetLevel";
            this.numericUpDownBacklightPresetLevel.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownBacklightPresetLevel.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(32, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Backlight Preset Level:";
            // 
            // checkboxClickEnabled
            // 
            this.checkboxClickEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.checkboxClickEnabled.Location = new System.Drawing.Point(35, 83);
            this.checkboxClickEnabled.Name = "checkboxClickEnabled";
            this.checkboxClickEnabled.Size = new System.Drawing.Size(104, 24);
            this.checkboxClickEnabled.TabIndex = 44;
            this.checkboxClickEnabled.Text = "Click Enabled";
            this.checkboxClickEnabled.Visible = false;
            this.checkboxClickEnabled.CheckedChanged += new System.EventHandler(this.checkboxClickEnabled_CheckedChanged);
            // 
            // textboxVersion
            // 
            this.textboxVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textboxVersion.Location = new System.Drawing.Point(227, 85);
            this.textboxVersion.MaxLength = 32;
            this.textboxVersion.Name = "textboxVersion";
            this.textboxVersion.ReadOnly = true;
            this.textboxVersion.Size = new System.Drawing.Size(112, 20);
            this.textboxVersion.TabIndex = 46;
            this.textboxVersion.Visible = false;
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new System.Drawing.Point(176, 88);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(45, 13);
            this.versionLabel.TabIndex = 45;
            this.versionLabel.Text = "Version:";
            this.versionLabel.Visible = false;
            // 
            // AnimationLabel
            // 
            this.AnimationLabel.Location = new System.Drawing.Point(32, 160);
            this.AnimationLabel.Name = "AnimationLabel";
            this.AnimationLabel.Size = new System.Drawing.Size(315, 40);
            this.AnimationLabel.TabIndex = 50;
            this.AnimationLabel.Text = "Changing the button animation will take effect the next time the touchscreen rest" +
                "arts";
            this.AnimationLabel.Visible = false;
            // 
            // checkBoxAnimationEnabled
            // 
            this.checkBoxAnimationEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.checkBoxAnimationEnabled.Location = new System.Drawing.Point(35, 122);
            this.checkBoxAnimationEnabled.Name = "checkBoxAnimationEnabled";
            this.checkBoxAnimationEnabled.Size = new System.Drawing.Size(168, 24);
            this.checkBoxAnimationEnabled.TabIndex = 49;
            this.checkBoxAnimationEnabled.Text = "Button Animation Enabled";
            this.checkBoxAnimationEnabled.Visible = false;
            this.checkBoxAnimationEnabled.CheckedChanged += new System.EventHandler(this.checkBoxAnimationEnabled_CheckedChanged);
            // 
            // PropertiesControl
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.AnimationLabel);
            this.Controls.Add(this.checkBoxAnimationEnabled);
            this.Controls.Add(this.textboxVersion);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.checkboxClickEnabled);
            this.Controls.Add(this.buttonSetBacklightPreset);
            this.Controls.Add(this.numericUpDownBacklightPresetLevel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonSetBacklight);
            this.Controls.Add(this.numericUpDownBacklightLevel);
            this.Controls.Add(this.label2);
            this.Name = "PropertiesControl";
            this.Size = new System.Drawing.Size(381, 216);
            this.Load += new System.EventHandler(this.PropertiesControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBacklightLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBacklightPresetLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Set the GUI based on the current property state
        /// </summary>
        /// <param name="backlightLevel"></param>
        /// <param name="backlightPresetLevel"></param>
        /// <param name="clickState"></param>
        private void OnDataChange(byte backlightLevel, byte backlightPresetLevel, bool clickState, bool buttonAnimation)
        {

            // The Driver raises this event from OnDataFromDriver, which may not run on the UI
            // thread. BeginInvoke queues the same call on the UI thread and returns without
            // waiting.
            if (InvokeRequired)
            {
                object[] args = new object[] {backlightLevel, backlightPresetLevel, clickState, buttonAnimation};
                this.BeginInvoke(new EventDataChanged(this.OnDataChange), args);
                return;
            }

            // The flag is cleared only after all four controls are written. Any CheckedChanged
            // raised in between sees it set and sends nothing.
            isSyncing = true;

            // Set the Decimal
            numericUpDownBacklightLevel.Value = Convert.ToDecimal(backlightLevel);
            numericUpDownBacklightPresetLevel.Value = Convert.ToDecimal(backlightPresetLevel);
            checkboxClickEnabled.Checked = clickState;
            checkBoxAnimationEnabled.Checked = buttonAnimation;
            isSyncing = false;
        }

        /// <summary>
        /// Handle the Set button being pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSetBacklight_Click(object sender, System.EventArgs e)
        {
            if (!isSyncing)
            {
                // Set the backlight level
                Double iLevel = Convert.ToDouble(numericUpDownBacklightLevel.Value);

                // Convert from range 0-100 to 0-255
                iLevel *= 255;
                // A worked case: 50 becomes 50*255/100 = 127.5. Convert.ToInt64 rounds half to
                // even, giving 128. When the driver reports 128 back, it maps to 128/255*100 ≈
                // 50.2, which Convert.ToByte turns into 50.
                iLevel /= 100;

                string sLevel = Convert.ToInt64(iLevel).ToString();
                DriverCommand myCommand = new DriverCommand("SET_BACKLIGHT");
                myCommand.AddStaticParameter(Driver.c_LevelParamString, "INTEGER", sLevel);
                m_driver.DataToDriver(myCommand.Data);
            }
        }

        /// <summary>
        /// Handle the Set button being pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSetBacklightPreset_Click(object sender, System.EventArgs e)
        {
            if (!isSyncing)
            {
                // Set the backlight level
                Double iLevel = Convert.ToDouble(numericUpDownBacklightPresetLevel.Value);

                // Convert from range 0-100 to 0-255
                iLevel *= 255;
                // Same mapping as the backlight level. For example, 30 gives 76.5, which rounds to
                // even as 76. Reported back, 76 maps to 76/255*100 ≈ 29.8, which becomes 30.
                iLevel /= 100;

                string sLevel = Convert.ToInt64(iLevel).ToString();
                DriverCommand myCommand = new DriverCommand("SET_BACKLIGHT_PRESET");
                myCommand.AddStaticParameter(Driver.c_LevelParamString, "INTEGER", sLevel);
                m_driver.DataToDriver(myCommand.Data);
            }
        }

        /// <summary>
        /// Turn sounds on or off
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkboxClickEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isSyncing)
            {
                DriverCommand myCommand = new DriverCommand("SET_CLICK_STATE");
                // The state is sent as the strings "on" and "off". Driver.OnDataFromDriver sets
                // ClickState true only when click_state_changed holds exactly "on".
                if (checkboxClickEnabled.Checked)
                    myCommand.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", "on");
                else
                    myCommand.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", "off");
                m_driver.DataToDriver(myCommand.Data);
            }
        }

        /// <summary>
        /// Strips every leading and trailing double quote, so "abc" in quotes is shown as abc. Like
        /// OnDataChange, it re-posts itself to the UI thread when called from another thread.
        /// </summary>
        private void OnVersionUpdate(string version)
        {
            //Remove quotes
            if (InvokeRequired)
            {
                object[] args = new object[] { version };
                this.BeginInvoke(new EventVersion(this.OnVersionUpdate), args);
                return;
            }

            try
            {
                char[] trimChars = { '"' };
                string realString = version.TrimStart(trimChars);
                realString = realString.TrimEnd(trimChars);
                textboxVersion.Text = realString;
            }
            catch (Exception)
            {
                // If trimming throws, the untrimmed text from the driver is shown instead.
                textboxVersion.Text = version;
            }

        }

        /// <summary>
        /// Turn button animation on or off
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxAnimationEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!isSyncing)
            {
                // This command name equals Driver.ButtonAnimationClickStateString. The driver
                // reports the current value back in a button_animation node. Per AnimationLabel,
                // the change takes effect only after the touchscreen restarts.
                DriverCommand myCommand = new DriverCommand("BUTTON_ANIMATION");
                if (checkBoxAnimationEnabled.Checked)
                    myCommand.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", "on");
                else
                    myCommand.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", "off");
                m_driver.DataToDriver(myCommand.Data);
            }
        }
    }
}
