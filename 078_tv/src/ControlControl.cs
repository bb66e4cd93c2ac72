/*
 * Implements a remote-control panel as a WinForms user control bound to a Driver. Buttons send
 * entries from the driver's Commands table, or built DriverCommand objects, through DataToDriver.
 * Driver events for input, connection list, power, channel and volume level flow back into the
 * panel's widgets. The driver-taking constructor subscribes to five driver events, and Dispose
 * removes the same five. The Load handler then fills the input list, enables widgets from the
 * driver's capability flags, and seeds state from a GET_PROPERTIES reply. The name-to-connection
 * map m_inputs is shared by LoadInputs, the input handlers and the Go button.
 */
namespace tv
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Quasario.Common;
    using Quasario.Common.Driver;


    public class ControlControl : UserControl
    {
        // private members
        private C4Button buttonChannelUp;
        private C4Button buttonChannelDown;
        private C4Button buttonVolumeDown;
        private C4Button buttonGo;
        private C4Button buttonInput;
        private ComboBox listInputs;
        /// <summary>
        /// Stays null when the parameterless constructor is used, and every handler below
        /// dereferences it without a check.
        /// </summary>
        private readonly Driver m_driver;
        /// <summary>
        /// Maps connection name to DriverConnection in key order; it is created only by the driver
        /// constructor and filled only by LoadInputs.
        /// </summary>
        private System.Collections.SortedList m_inputs;
        private C4Button buttonPowerOn;
        private C4Button buttonPowerOff;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Label label1;
        private C4Button buttonRecall;
        private System.Windows.Forms.Label label2;
        private C4Button btnNum1;
        private C4Button btnNum2;
        private C4Button btnNum3;
        private C4Button btnNum4;
        private C4Button btnNum5;
        private C4Button btnNum6;
        private C4Button btnNum7;
        private C4Button btnNum8;
        private C4Button btnNum9;
        private C4Button btnNum0;
        private C4Button btnNumPound;
        private C4Button btnNumStar;
        private C4Button btnNumDash;
        private C4Button btnUp;
        private C4Button btnDown;
        private C4Button btnLeft;
        private System.Windows.Forms.Label label3;
        private C4Button buttonVolumeUp;
        private C4Button btnMenu;
        private C4Button btnInfo;
        private C4Button btnVideo;
        private C4Button btnRight;
        private C4Button btnEnter;
        private C4Button btnCancel;
        /// <summary>
        /// Designer limits are 1 to 9999; OnEvent writes driver values straight into Value, and
        /// NumericUpDown throws ArgumentOutOfRangeException for values outside that range.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericVolume;
        private C4Button btnVolSet;
        private C4Button btnEqualizer;
        private System.Windows.Forms.TextBox textChannel;

	/// <summary>
	/// Builds the layout only: no driver, no event subscriptions, and m_inputs is left unassigned.
	/// </summary>
	public ControlControl()
	{
            m_driver = null;
            InitializeComponent();
            
	}
 
        public ControlControl(Driver driver)
        {
            m_driver = driver;

            InitializeComponent();

            // Add inputs to list
            m_inputs = new System.Collections.SortedList();

            // These events may be raised off the UI thread, which is why each handler checks
            // InvokeRequired; any event added here must also be removed in Dispose.
            m_driver.InputChanged += OnInputChanged;
            m_driver.AVConnectionsChanged += OnInputListChanged;
            m_driver.PowerChanged += OnPowerChanged;
            m_driver.ChannelChanged += OnChannelChanged;
            m_driver.OnEvent += OnEvent;
        }
 
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Covers instances built with the parameterless constructor, where no handlers
                // were attached.
                if (m_driver != null)
                {
                    m_driver.InputChanged -= OnInputChanged;
                    m_driver.AVConnectionsChanged -= OnInputListChanged;
                    m_driver.PowerChanged -= OnPowerChanged;
                    m_driver.ChannelChanged -= OnChannelChanged;
                    m_driver.OnEvent -= OnEvent;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

	#region Designer Code...
	/// <summary>
	/// Each C4Button takes five images from resources keyed by "name.Property"; the power handlers
	/// later overwrite the Normal images of the two power buttons.
	/// </summary>
	private void InitializeComponent()
	{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ControlControl));
            this.buttonPowerOn = new Quasario.Common.Driver.C4Button();
            this.buttonChannelUp = new Quasario.Common.Driver.C4Button();
            this.buttonChannelDown = new Quasario.Common.Driver.C4Button();
            this.buttonVolumeUp = new Quasario.Common.Driver.C4Button();
            this.buttonVolumeDown = new Quasario.Common.Driver.C4Button();
            this.buttonGo = new Quasario.Common.Driver.C4Button();
            this.buttonInput = new Quasario.Common.Driver.C4Button();
            this.listInputs = new System.Windows.Forms.ComboBox();
            this.buttonPowerOff = new Quasario.Common.Driver.C4Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRecall = new Quasario.Common.Driver.C4Button();
            this.btnNum1 = new Quasario.Common.Driver.C4Button();
            this.btnNum2 = new Quasario.Common.Driver.C4Button();
            this.btnNum3 = new Quasario.Common.Driver.C4Button();
            this.btnNum4 = new Quasario.Common.Driver.C4Button();
            this.btnNum5 = new Quasario.Common.Driver.C4Button();
            this.btnNum6 = new Quasario.Common.Driver.C4Button();
            this.btnNum7 = new Quasario.Common.Driver.C4Button();
            this.btnNum8 = new Quasario.Common.Driver.C4Button();
            this.btnNum9 = new Quasario.Common.Driver.C4Button();
            this.btnNum0 = new Quasario.Common.Driver.C4Button();
            this.btnNumPound = new Quasario.Common.Driver.C4Button();
            this.btnNumStar = new Quasario.Common.Driver.C4Button();
            this.btnNumDash = new Quasario.Common.Driver.C4Button();
            this.btnMenu = new Quasario.Common.Driver.C4Button();
            this.btnInfo = new Quasario.Common.Driver.C4Button();
            this.btnVideo = new Quasario.Common.Driver.C4Button();
            this.btnUp = new Quasario.Common.Driver.C4Button();
            this.btnDown = new Quasario.Common.Driver.C4Button();
            this.btnLeft = new Quasario.Common.Driver.C4Button();
            this.btnRight = new Quasario.Common.Driver.C4Button();
            this.btnEnter = new Quasario.Common.Driver.C4Button();
            this.btnCancel = new Quasario.Common.Driver.C4Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numericVolume = new System.Windows.Forms.NumericUpDown();
            this.btnVolSet = new Quasario.Common.Driver.C4Button();
            this.btnEqualizer = new Quasario.Common.Driver.C4Button();
            this.label3 = new System.Windows.Forms.Label();
            this.textChannel = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPowerOn
            // 
            this.buttonPowerOn.BackColor = System.Drawing.Color.Transparent;
            this.buttonPowerOn.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonPowerOn.Depress = ((System.Drawing.Image)(resources.GetObject("buttonPowerOn.Depress")));
            this.buttonPowerOn.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonPowerOn.Disabled")));
            this.buttonPowerOn.Hover = ((System.Drawing.Image)(resources.GetObject("buttonPowerOn.Hover")));
            this.buttonPowerOn.Location = new System.Drawing.Point(10, 41);
            this.buttonPowerOn.Name = "buttonPowerOn";
            this.buttonPowerOn.Normal = ((System.Drawing.Image)(resources.GetObject("buttonPowerOn.Normal")));
            this.buttonPowerOn.Selected = ((System.Drawing.Image)(resources.GetObject("buttonPowerOn.Selected")));
            this.buttonPowerOn.Size = new System.Drawing.Size(61, 29);
            this.buttonPowerOn.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonPowerOn.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonPowerOn.TabIndex = 10;
            this.buttonPowerOn.Click += new System.EventHandler(this.PowerOn_click);
            // 
            // buttonChannelUp
            // 
            this.buttonChannelUp.BackColor = System.Drawing.Color.Transparent;
            this.buttonChannelUp.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonChannelUp.Depress = ((System.Drawing.Image)(resources.GetObject("buttonChannelUp.Depress")));
            this.buttonChannelUp.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonChannelUp.Disabled")));
            this.buttonChannelUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChannelUp.ForeColor = System.Drawing.Color.Transparent;
            this.buttonChannelUp.Hover = ((System.Drawing.Image)(resources.GetObject("buttonChannelUp.Hover")));
            this.buttonChannelUp.Location = new System.Drawing.Point(213, 44);
            this.buttonChannelUp.Name = "buttonChannelUp";
            this.buttonChannelUp.Normal = ((System.Drawing.Image)(resources.GetObject("buttonChannelUp.Normal")));
            this.buttonChannelUp.Selected = ((System.Drawing.Image)(resources.GetObject("buttonChannelUp.Selected")));
            this.buttonChannelUp.Size = new System.Drawing.Size(32, 32);
            this.buttonChannelUp.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonChannelUp.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonChannelUp.TabIndex = 14;
            this.buttonChannelUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonChannelUp_MouseUp);
            this.buttonChannelUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonChannelUp_MouseDown);
            // 
            // buttonChannelDown
            // 
            this.buttonChannelDown.BackColor = System.Drawing.Color.Transparent;
            this.buttonChannelDown.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonChannelDown.Depress = ((System.Drawing.Image)(resources.GetObject("buttonChannelDown.Depress")));
            this.buttonChannelDown.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonChannelDown.Disabled")));
            this.buttonChannelDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChannelDown.ForeColor = System.Drawing.Color.Transparent;
            this.buttonChannelDown.Hover = ((System.Drawing.Image)(resources.GetObject("buttonChannelDown.Hover")));
            this.buttonChannelDown.Location = new System.Drawing.Point(213, 73);
            this.buttonChannelDown.Name = "buttonChannelDown";
            this.buttonChannelDown.Normal = ((System.Drawing.Image)(resources.GetObject("buttonChannelDown.Normal")));
            this.buttonChannelDown.Selected = ((System.Drawing.Image)(resources.GetObject("buttonChannelDown.Selected")));
            this.buttonChannelDown.Size = new System.Drawing.Size(32, 32);
            this.buttonChannelDown.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonChannelDown.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonChannelDown.TabIndex = 15;
            this.buttonChannelDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonChannelDown_MouseUp);
            this.buttonChannelDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonChannelDown_MouseDown);
            // 
            // buttonVolumeUp
            // 
            this.buttonVolumeUp.BackColor = System.Drawing.Color.Transparent;
            this.buttonVolumeUp.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonVolumeUp.Depress = ((System.Drawing.Image)(resources.GetObject("buttonVolumeUp.Depress")));
            this.buttonVolumeUp.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonVolumeUp.Disabled")));
            this.buttonVolumeUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonVolumeUp.ForeColor = System.Drawing.Color.Transparent;
            this.buttonVolumeUp.Hover = ((System.Drawing.Image)(resources.GetObject("buttonVolumeUp.Hover")));
            this.buttonVolumeUp.Location = new System.Drawing.Point(77, 355);
            this.buttonVolumeUp.Name = "buttonVolumeUp";
            this.buttonVolumeUp.Normal = ((System.Drawing.Image)(resources.GetObject("buttonVolumeUp.Normal")));
            this.buttonVolumeUp.Selected = ((System.Drawing.Image)(resources.GetObject("buttonVolumeUp.Selected")));
            this.buttonVolumeUp.Size = new System.Drawing.Size(37, 32);
            this.buttonVolumeUp.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonVolumeUp.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonVolumeUp.TabIndex = 16;
            this.buttonVolumeUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonVolumeUp_MouseUp);
            this.buttonVolumeUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonVolumeUp_MouseDown);
            // 
            // buttonVolumeDown
            // 
            this.buttonVolumeDown.BackColor = System.Drawing.Color.Transparent;
            this.buttonVolumeDown.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonVolumeDown.Depress = ((System.Drawing.Image)(resources.GetObject("buttonVolumeDown.Depress")));
            this.buttonVolumeDown.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonVolumeDown.Disabled")));
            this.buttonVolumeDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonVolumeDown.ForeColor = System.Drawing.Color.Transparent;
            this.buttonVolumeDown.Hover = ((System.Drawing.Image)(resources.GetObject("buttonVolumeDown.Hover")));
            this.buttonVolumeDown.Location = new System.Drawing.Point(77, 385);
            this.buttonVolumeDown.Name = "buttonVolumeDown";
            this.buttonVolumeDown.Normal = ((System.Drawing.Image)(resources.GetObject("buttonVolumeDown.Normal")));
            this.buttonVolumeDown.Selected = ((System.Drawing.Image)(resources.GetObject("buttonVolumeDown.Selected")));
            this.buttonVolumeDown.Size = new System.Drawing.Size(32, 32);
            this.buttonVolumeDown.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonVolumeDown.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonVolumeDown.TabIndex = 17;
            this.buttonVolumeDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonVolumeDown_MouseUp);
            this.buttonVolumeDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonVolumeDown_MouseDown);
            // 
            // buttonGo
            // 
            this.buttonGo.BackColor = System.Drawing.Color.Transparent;
            this.buttonGo.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonGo.Depress = ((System.Drawing.Image)(resources.GetObject("buttonGo.Depress")));
            this.buttonGo.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonGo.Disabled")));
            this.buttonGo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGo.ForeColor = System.Drawing.Color.Transparent;
            this.buttonGo.Hover = ((System.Drawing.Image)(resources.GetObject("buttonGo.Hover")));
            this.buttonGo.Location = new System.Drawing.Point(343, 59);
            this.buttonGo.Name = "buttonGo";
            this.buttonGo.Normal = ((System.Drawing.Image)(resources.GetObject("buttonGo.Normal")));
            this.buttonGo.Selected = ((System.Drawing.Image)(resources.GetObject("buttonGo.Selected")));
            this.buttonGo.Size = new System.Drawing.Size(40, 32);
            this.buttonGo.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonGo.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonGo.TabIndex = 20;
            this.buttonGo.Click += new System.EventHandler(this.buttonGo_Click);
            // 
            // buttonInput
            // 
            this.buttonInput.BackColor = System.Drawing.Color.Transparent;
            this.buttonInput.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonInput.Depress = ((System.Drawing.Image)(resources.GetObject("buttonInput.Depress")));
            this.buttonInput.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonInput.Disabled")));
            this.buttonInput.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInput.ForeColor = System.Drawing.Color.Transparent;
            this.buttonInput.Hover = ((System.Drawing.Image)(resources.GetObject("buttonInput.Hover")));
            this.buttonInput.Location = new System.Drawing.Point(343, 389);
            this.buttonInput.Name = "buttonInput";
            this.buttonInput.Normal = ((System.Drawing.Image)(resources.GetObject("buttonInput.Normal")));
            this.buttonInput.Selected = ((System.Drawing.Image)(resources.GetObject("buttonInput.Selected")));
            this.buttonInput.Size = new System.Drawing.Size(56, 32);
            this.buttonInput.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonInput.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonInput.TabIndex = 22;
            this.buttonInput.Click += new System.EventHandler(this.buttonInput_Click);
            // 
            // listInputs
            // 
            this.listInputs.Location = new System.Drawing.Point(240, 394);
            this.listInputs.Name = "listInputs";
            this.listInputs.Size = new System.Drawing.Size(104, 21);
            this.listInputs.TabIndex = 23;
            // 
            // buttonPowerOff
            // 
            this.buttonPowerOff.BackColor = System.Drawing.Color.Transparent;
            this.buttonPowerOff.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonPowerOff.Depress = ((System.Drawing.Image)(resources.GetObject("buttonPowerOff.Depress")));
            this.buttonPowerOff.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonPowerOff.Disabled")));
            this.buttonPowerOff.Hover = ((System.Drawing.Image)(resources.GetObject("buttonPowerOff.Hover")));
            this.buttonPowerOff.Location = new System.Drawing.Point(10, 80);
            this.buttonPowerOff.Name = "buttonPowerOff";
            this.buttonPowerOff.Normal = ((System.Drawing.Image)(resources.GetObject("buttonPowerOff.Normal")));
            this.buttonPowerOff.Selected = ((System.Drawing.Image)(resources.GetObject("buttonPowerOff.Selected")));
            this.buttonPowerOff.Size = new System.Drawing.Size(62, 32);
            this.buttonPowerOff.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonPowerOff.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonPowerOff.TabIndex = 24;
            this.buttonPowerOff.Click += new System.EventHandler(this.PowerOff_click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.Location = new System.Drawing.Point(107, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 24);
            this.label1.TabIndex = 28;
            // 
            // buttonRecall
            // 
            this.buttonRecall.BackColor = System.Drawing.Color.Transparent;
            this.buttonRecall.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRecall.Depress = ((System.Drawing.Image)(resources.GetObject("buttonRecall.Depress")));
            this.buttonRecall.Disabled = ((System.Drawing.Image)(resources.GetObject("buttonRecall.Disabled")));
            this.buttonRecall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRecall.ForeColor = System.Drawing.Color.Transparent;
            this.buttonRecall.Hover = ((System.Drawing.Image)(resources.GetObject("buttonRecall.Hover")));
            this.buttonRecall.Location = new System.Drawing.Point(107, 68);
            this.buttonRecall.Name = "buttonRecall";
            this.buttonRecall.Normal = ((System.Drawing.Image)(resources.GetObject("buttonRecall.Normal")));
            this.buttonRecall.Selected = ((System.Drawing.Image)(resources.GetObject("buttonRecall.Selected")));
            this.buttonRecall.Size = new System.Drawing.Size(77, 32);
            this.buttonRecall.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.buttonRecall.Style = Quasario.Common.Driver.C4Style.Default;
            this.buttonRecall.TabIndex = 29;
            this.buttonRecall.Click += new System.EventHandler(this.buttonRecall_Click);
            // 
            // btnNum1
            // 
            this.btnNum1.BackColor = System.Drawing.Color.Transparent;
            this.btnNum1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum1.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum1.Depress")));
            this.btnNum1.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum1.Disabled")));
            this.btnNum1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum1.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum1.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum1.Hover")));
            this.btnNum1.Location = new System.Drawing.Point(14, 147);
            this.btnNum1.Name = "btnNum1";
            this.btnNum1.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum1.Normal")));
            this.btnNum1.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum1.Selected")));
            this.btnNum1.Size = new System.Drawing.Size(32, 32);
            this.btnNum1.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum1.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum1.TabIndex = 30;
            this.btnNum1.Click += new System.EventHandler(this.btnNum1_Click);
            // 
            // btnNum2
            // 
            this.btnNum2.BackColor = System.Drawing.Color.Transparent;
            this.btnNum2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum2.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum2.Depress")));
            this.btnNum2.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum2.Disabled")));
            this.btnNum2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum2.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum2.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum2.Hover")));
            this.btnNum2.Location = new System.Drawing.Point(47, 147);
            this.btnNum2.Name = "btnNum2";
            this.btnNum2.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum2.Normal")));
            this.btnNum2.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum2.Selected")));
            this.btnNum2.Size = new System.Drawing.Size(32, 32);
            this.btnNum2.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum2.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum2.TabIndex = 31;
            this.btnNum2.Click += new System.EventHandler(this.btnNum2_Click);
            // 
            // btnNum3
            // 
            this.btnNum3.BackColor = System.Drawing.Color.Transparent;
            this.btnNum3.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum3.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum3.Depress")));
            this.btnNum3.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum3.Disabled")));
            this.btnNum3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum3.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum3.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum3.Hover")));
            this.btnNum3.Location = new System.Drawing.Point(80, 147);
            this.btnNum3.Name = "btnNum3";
            this.btnNum3.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum3.Normal")));
            this.btnNum3.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum3.Selected")));
            this.btnNum3.Size = new System.Drawing.Size(32, 32);
            this.btnNum3.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum3.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum3.TabIndex = 32;
            this.btnNum3.Click += new System.EventHandler(this.btnNum3_Click);
            // 
            // btnNum4
            // 
            this.btnNum4.BackColor = System.Drawing.Color.Transparent;
            this.btnNum4.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum4.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum4.Depress")));
            this.btnNum4.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum4.Disabled")));
            this.btnNum4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum4.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum4.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum4.Hover")));
            this.btnNum4.Location = new System.Drawing.Point(14, 177);
            this.btnNum4.Name = "btnNum4";
            this.btnNum4.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum4.Normal")));
            this.btnNum4.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum4.Selected")));
            this.btnNum4.Size = new System.Drawing.Size(32, 32);
            this.btnNum4.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum4.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum4.TabIndex = 33;
            this.btnNum4.Click += new System.EventHandler(this.btnNum4_Click);
            // 
            // btnNum5
            // 
            this.btnNum5.BackColor = System.Drawing.Color.Transparent;
            this.btnNum5.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum5.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum5.Depress")));
            this.btnNum5.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum5.Disabled")));
            this.btnNum5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum5.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum5.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum5.Hover")));
            this.btnNum5.Location = new System.Drawing.Point(47, 177);
            this.btnNum5.Name = "btnNum5";
            this.btnNum5.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum5.Normal")));
            this.btnNum5.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum5.Selected")));
            this.btnNum5.Size = new System.Drawing.Size(32, 32);
            this.btnNum5.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum5.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum5.TabIndex = 34;
            this.btnNum5.Click += new System.EventHandler(this.btnNum5_Click);
            // 
            // btnNum6
            // 
            this.btnNum6.BackColor = System.Drawing.Color.Transparent;
            this.btnNum6.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum6.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum6.Depress")));
            this.btnNum6.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum6.Disabled")));
            this.btnNum6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum6.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum6.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum6.Hover")));
            this.btnNum6.Location = new System.Drawing.Point(80, 177);
            this.btnNum6.Name = "btnNum6";
            this.btnNum6.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum6.Normal")));
            this.btnNum6.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum6.Selected")));
            this.btnNum6.Size = new System.Drawing.Size(32, 32);
            this.btnNum6.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum6.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum6.TabIndex = 35;
            this.btnNum6.Click += new System.EventHandler(this.btnNum6_Click);
            // 
            // btnNum7
            // 
            this.btnNum7.BackColor = System.Drawing.Color.Transparent;
            this.btnNum7.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum7.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum7.Depress")));
            this.btnNum7.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum7.Disabled")));
            this.btnNum7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum7.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum7.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum7.Hover")));
            this.btnNum7.Location = new System.Drawing.Point(14, 207);
            this.btnNum7.Name = "btnNum7";
            this.btnNum7.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum7.Normal")));
            this.btnNum7.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum7.Selected")));
            this.btnNum7.Size = new System.Drawing.Size(32, 32);
            this.btnNum7.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum7.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum7.TabIndex = 36;
            this.btnNum7.Click += new System.EventHandler(this.btnNum7_Click);
            // 
            // btnNum8
            // 
            this.btnNum8.BackColor = System.Drawing.Color.Transparent;
            this.btnNum8.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum8.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum8.Depress")));
            this.btnNum8.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum8.Disabled")));
            this.btnNum8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum8.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum8.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum8.Hover")));
            this.btnNum8.Location = new System.Drawing.Point(47, 207);
            this.btnNum8.Name = "btnNum8";
            this.btnNum8.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum8.Normal")));
            this.btnNum8.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum8.Selected")));
            this.btnNum8.Size = new System.Drawing.Size(32, 32);
            this.btnNum8.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum8.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum8.TabIndex = 37;
            this.btnNum8.Click += new System.EventHandler(this.btnNum8_Click);
            // 
            // btnNum9
            // 
            this.btnNum9.BackColor = System.Drawing.Color.Transparent;
            this.btnNum9.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum9.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum9.Depress")));
            this.btnNum9.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum9.Disabled")));
            this.btnNum9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum9.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum9.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum9.Hover")));
            this.btnNum9.Location = new System.Drawing.Point(80, 207);
            this.btnNum9.Name = "btnNum9";
            this.btnNum9.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum9.Normal")));
            this.btnNum9.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum9.Selected")));
            this.btnNum9.Size = new System.Drawing.Size(32, 32);
            this.btnNum9.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum9.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum9.TabIndex = 38;
            this.btnNum9.Click += new System.EventHandler(this.btnNum9_Click);
            // 
            // btnNum0
            // 
            this.btnNum0.BackColor = System.Drawing.Color.Transparent;
            this.btnNum0.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNum0.Depress = ((System.Drawing.Image)(resources.GetObject("btnNum0.Depress")));
            this.btnNum0.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNum0.Disabled")));
            this.btnNum0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum0.ForeColor = System.Drawing.Color.Transparent;
            this.btnNum0.Hover = ((System.Drawing.Image)(resources.GetObject("btnNum0.Hover")));
            this.btnNum0.Location = new System.Drawing.Point(47, 237);
            this.btnNum0.Name = "btnNum0";
            this.btnNum0.Normal = ((System.Drawing.Image)(resources.GetObject("btnNum0.Normal")));
            this.btnNum0.Selected = ((System.Drawing.Image)(resources.GetObject("btnNum0.Selected")));
            this.btnNum0.Size = new System.Drawing.Size(32, 32);
            this.btnNum0.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNum0.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNum0.TabIndex = 39;
            this.btnNum0.Click += new System.EventHandler(this.btnNum0_Click);
            // 
            // btnNumPound
            // 
            this.btnNumPound.BackColor = System.Drawing.Color.Transparent;
            this.btnNumPound.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNumPound.Depress = ((System.Drawing.Image)(resources.GetObject("btnNumPound.Depress")));
            this.btnNumPound.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNumPound.Disabled")));
            this.btnNumPound.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNumPound.ForeColor = System.Drawing.Color.Transparent;
            this.btnNumPound.Hover = ((System.Drawing.Image)(resources.GetObject("btnNumPound.Hover")));
            this.btnNumPound.Location = new System.Drawing.Point(14, 237);
            this.btnNumPound.Name = "btnNumPound";
            this.btnNumPound.Normal = ((System.Drawing.Image)(resources.GetObject("btnNumPound.Normal")));
            this.btnNumPound.Selected = ((System.Drawing.Image)(resources.GetObject("btnNumPound.Selected")));
            this.btnNumPound.Size = new System.Drawing.Size(32, 32);
            this.btnNumPound.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNumPound.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNumPound.TabIndex = 40;
            this.btnNumPound.Click += new System.EventHandler(this.btnNumPound_Click);
            // 
            // btnNumStar
            // 
            this.btnNumStar.BackColor = System.Drawing.Color.Transparent;
            this.btnNumStar.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNumStar.Depress = ((System.Drawing.Image)(resources.GetObject("btnNumStar.Depress")));
            this.btnNumStar.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNumStar.Disabled")));
            this.btnNumStar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNumStar.ForeColor = System.Drawing.Color.Transparent;
            this.btnNumStar.Hover = ((System.Drawing.Image)(resources.GetObject("btnNumStar.Hover")));
            this.btnNumStar.Location = new System.Drawing.Point(80, 237);
            this.btnNumStar.Name = "btnNumStar";
            this.btnNumStar.Normal = ((System.Drawing.Image)(resources.GetObject("btnNumStar.Normal")));
            this.btnNumStar.Selected = ((System.Drawing.Image)(resources.GetObject("btnNumStar.Selected")));
            this.btnNumStar.Size = new System.Drawing.Size(32, 32);
            this.btnNumStar.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNumStar.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNumStar.TabIndex = 41;
            this.btnNumStar.Click += new System.EventHandler(this.btnNumStar_Click);
            // 
            // btnNumDash
            // 
            this.btnNumDash.BackColor = System.Drawing.Color.Transparent;
            this.btnNumDash.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnNumDash.Depress = ((System.Drawing.Image)(resources.GetObject("btnNumDash.Depress")));
            this.btnNumDash.Disabled = ((System.Drawing.Image)(resources.GetObject("btnNumDash.Disabled")));
            this.btnNumDash.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNumDash.ForeColor = System.Drawing.Color.Transparent;
            this.btnNumDash.Hover = ((System.Drawing.Image)(resources.GetObject("btnNumDash.Hover")));
            this.btnNumDash.Location = new System.Drawing.Point(47, 267);
            this.btnNumDash.Name = "btnNumDash";
            this.btnNumDash.Normal = ((System.Drawing.Image)(resources.GetObject("btnNumDash.Normal")));
            this.btnNumDash.Selected = ((System.Drawing.Image)(resources.GetObject("btnNumDash.Selected")));
            this.btnNumDash.Size = new System.Drawing.Size(32, 32);
            this.btnNumDash.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnNumDash.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnNumDash.TabIndex = 42;
            this.btnNumDash.Click += new System.EventHandler(this.btnNumDash_Click);
            // 
            // btnMenu
            // 
            this.btnMenu.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnMenu.Depress = ((System.Drawing.Image)(resources.GetObject("btnMenu.Depress")));
            this.btnMenu.Disabled = ((System.Drawing.Image)(resources.GetObject("btnMenu.Disabled")));
            this.btnMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMenu.ForeColor = System.Drawing.Color.Transparent;
            this.btnMenu.Hover = ((System.Drawing.Image)(resources.GetObject("btnMenu.Hover")));
            this.btnMenu.Location = new System.Drawing.Point(300, 152);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Normal = ((System.Drawing.Image)(resources.GetObject("btnMenu.Normal")));
            this.btnMenu.Selected = ((System.Drawing.Image)(resources.GetObject("btnMenu.Selected")));
            this.btnMenu.Size = new System.Drawing.Size(77, 32);
            this.btnMenu.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnMenu.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnMenu.TabIndex = 43;
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // btnInfo
            // 
            this.btnInfo.BackColor = System.Drawing.Color.Transparent;
            this.btnInfo.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnInfo.Depress = ((System.Drawing.Image)(resources.GetObject("btnInfo.Depress")));
            this.btnInfo.Disabled = ((System.Drawing.Image)(resources.GetObject("btnInfo.Disabled")));
            this.btnInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfo.ForeColor = System.Drawing.Color.Transparent;
            this.btnInfo.Hover = ((System.Drawing.Image)(resources.GetObject("btnInfo.Hover")));
            this.btnInfo.Location = new System.Drawing.Point(300, 202);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Normal = ((System.Drawing.Image)(resources.GetObject("btnInfo.Normal")));
            this.btnInfo.Selected = ((System.Drawing.Image)(resources.GetObject("btnInfo.Selected")));
            this.btnInfo.Size = new System.Drawing.Size(77, 32);
            this.btnInfo.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnInfo.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnInfo.TabIndex = 44;
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // btnVideo
            // 
            this.btnVideo.BackColor = System.Drawing.Color.Transparent;
            this.btnVideo.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnVideo.Depress = ((System.Drawing.Image)(resources.GetObject("btnVideo.Depress")));
            this.btnVideo.Disabled = ((System.Drawing.Image)(resources.GetObject("btnVideo.Disabled")));
            this.btnVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVideo.ForeColor = System.Drawing.Color.Transparent;
            this.btnVideo.Hover = ((System.Drawing.Image)(resources.GetObject("btnVideo.Hover")));
            this.btnVideo.Location = new System.Drawing.Point(300, 253);
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Normal = ((System.Drawing.Image)(resources.GetObject("btnVideo.Normal")));
            this.btnVideo.Selected = ((System.Drawing.Image)(resources.GetObject("btnVideo.Selected")));
            this.btnVideo.Size = new System.Drawing.Size(77, 32);
            this.btnVideo.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnVideo.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnVideo.TabIndex = 45;
            this.btnVideo.Click += new System.EventHandler(this.btnVideo_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.Color.Transparent;
            this.btnUp.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnUp.Depress = ((System.Drawing.Image)(resources.GetObject("btnUp.Depress")));
            this.btnUp.Disabled = ((System.Drawing.Image)(resources.GetObject("btnUp.Disabled")));
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.ForeColor = System.Drawing.Color.Transparent;
            this.btnUp.Hover = ((System.Drawing.Image)(resources.GetObject("btnUp.Hover")));
            this.btnUp.Location = new System.Drawing.Point(186, 172);
            this.btnUp.Name = "btnUp";
            this.btnUp.Normal = ((System.Drawing.Image)(resources.GetObject("btnUp.Normal")));
            this.btnUp.Selected = ((System.Drawing.Image)(resources.GetObject("btnUp.Selected")));
            this.btnUp.Size = new System.Drawing.Size(32, 32);
            this.btnUp.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnUp.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnUp.TabIndex = 46;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnDown.Depress = ((System.Drawing.Image)(resources.GetObject("btnDown.Depress")));
            this.btnDown.Disabled = ((System.Drawing.Image)(resources.GetObject("btnDown.Disabled")));
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.ForeColor = System.Drawing.Color.Transparent;
            this.btnDown.Hover = ((System.Drawing.Image)(resources.GetObject("btnDown.Hover")));
            this.btnDown.Location = new System.Drawing.Point(186, 236);
            this.btnDown.Name = "btnDown";
            this.btnDown.Normal = ((System.Drawing.Image)(resources.GetObject("btnDown.Normal")));
            this.btnDown.Selected = ((System.Drawing.Image)(resources.GetObject("btnDown.Selected")));
            this.btnDown.Size = new System.Drawing.Size(32, 32);
            this.btnDown.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnDown.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnDown.TabIndex = 47;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnLeft.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnLeft.Depress = ((System.Drawing.Image)(resources.GetObject("btnLeft.Depress")));
            this.btnLeft.Disabled = ((System.Drawing.Image)(resources.GetObject("btnLeft.Disabled")));
            this.btnLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeft.ForeColor = System.Drawing.Color.Transparent;
            this.btnLeft.Hover = ((System.Drawing.Image)(resources.GetObject("btnLeft.Hover")));
            this.btnLeft.Location = new System.Drawing.Point(142, 204);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Normal = ((System.Drawing.Image)(resources.GetObject("btnLeft.Normal")));
            this.btnLeft.Selected = ((System.Drawing.Image)(resources.GetObject("btnLeft.Selected")));
            this.btnLeft.Size = new System.Drawing.Size(32, 32);
            this.btnLeft.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnLeft.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnLeft.TabIndex = 48;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.BackColor = System.Drawing.Color.Transparent;
            this.btnRight.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnRight.Depress = ((System.Drawing.Image)(resources.GetObject("btnRight.Depress")));
            this.btnRight.Disabled = ((System.Drawing.Image)(resources.GetObject("btnRight.Disabled")));
            this.btnRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRight.ForeColor = System.Drawing.Color.Transparent;
            this.btnRight.Hover = ((System.Drawing.Image)(resources.GetObject("btnRight.Hover")));
            this.btnRight.Location = new System.Drawing.Point(231, 204);
            this.btnRight.Name = "btnRight";
            this.btnRight.Normal = ((System.Drawing.Image)(resources.GetObject("btnRight.Normal")));
            this.btnRight.Selected = ((System.Drawing.Image)(resources.GetObject("btnRight.Selected")));
            this.btnRight.Size = new System.Drawing.Size(32, 32);
            this.btnRight.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnRight.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnRight.TabIndex = 49;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.BackColor = System.Drawing.Color.Transparent;
            this.btnEnter.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnEnter.Depress = ((System.Drawing.Image)(resources.GetObject("btnEnter.Depress")));
            this.btnEnter.Disabled = ((System.Drawing.Image)(resources.GetObject("btnEnter.Disabled")));
            this.btnEnter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEnter.ForeColor = System.Drawing.Color.Transparent;
            this.btnEnter.Hover = ((System.Drawing.Image)(resources.GetObject("btnEnter.Hover")));
            this.btnEnter.Location = new System.Drawing.Point(174, 204);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Normal = ((System.Drawing.Image)(resources.GetObject("btnEnter.Normal")));
            this.btnEnter.Selected = ((System.Drawing.Image)(resources.GetObject("btnEnter.Selected")));
            this.btnEnter.Size = new System.Drawing.Size(58, 32);
            this.btnEnter.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnEnter.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnEnter.TabIndex = 50;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnCancel.Depress = ((System.Drawing.Image)(resources.GetObject("btnCancel.Depress")));
            this.btnCancel.Disabled = ((System.Drawing.Image)(resources.GetObject("btnCancel.Disabled")));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.Transparent;
            this.btnCancel.Hover = ((System.Drawing.Image)(resources.GetObject("btnCancel.Hover")));
            this.btnCancel.Location = new System.Drawing.Point(162, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Normal = ((System.Drawing.Image)(resources.GetObject("btnCancel.Normal")));
            this.btnCancel.Selected = ((System.Drawing.Image)(resources.GetObject("btnCancel.Selected")));
            this.btnCancel.Size = new System.Drawing.Size(77, 32);
            this.btnCancel.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnCancel.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnCancel.TabIndex = 51;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
            this.label2.Location = new System.Drawing.Point(14, 369);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 24);
            this.label2.TabIndex = 52;
            // 
            // numericVolume
            // 
            this.numericVolume.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericVolume.Location = new System.Drawing.Point(115, 355);
            this.numericVolume.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericVolume.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericVolume.Name = "numericVolume";
            this.numericVolume.Size = new System.Drawing.Size(48, 20);
            this.numericVolume.TabIndex = 53;
            this.numericVolume.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnVolSet
            // 
            this.btnVolSet.BackColor = System.Drawing.Color.Transparent;
            this.btnVolSet.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnVolSet.Depress = ((System.Drawing.Image)(resources.GetObject("btnVolSet.Depress")));
            this.btnVolSet.Disabled = ((System.Drawing.Image)(resources.GetObject("btnVolSet.Disabled")));
            this.btnVolSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVolSet.ForeColor = System.Drawing.Color.Transparent;
            this.btnVolSet.Hover = ((System.Drawing.Image)(resources.GetObject("btnVolSet.Hover")));
            this.btnVolSet.Location = new System.Drawing.Point(112, 385);
            this.btnVolSet.Name = "btnVolSet";
            this.btnVolSet.Normal = ((System.Drawing.Image)(resources.GetObject("btnVolSet.Normal")));
            this.btnVolSet.Selected = ((System.Drawing.Image)(resources.GetObject("btnVolSet.Selected")));
            this.btnVolSet.Size = new System.Drawing.Size(56, 32);
            this.btnVolSet.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnVolSet.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnVolSet.TabIndex = 54;
            this.btnVolSet.Click += new System.EventHandler(this.btnVolSet_Click);
            // 
            // btnEqualizer
            // 
            this.btnEqualizer.BackColor = System.Drawing.Color.Transparent;
            this.btnEqualizer.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnEqualizer.Depress = ((System.Drawing.Image)(resources.GetObject("btnEqualizer.Depress")));
            this.btnEqualizer.Disabled = ((System.Drawing.Image)(resources.GetObject("btnEqualizer.Disabled")));
            this.btnEqualizer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEqualizer.ForeColor = System.Drawing.Color.Transparent;
            this.btnEqualizer.Hover = ((System.Drawing.Image)(resources.GetObject("btnEqualizer.Hover")));
            this.btnEqualizer.Location = new System.Drawing.Point(237, 348);
            this.btnEqualizer.Name = "btnEqualizer";
            this.btnEqualizer.Normal = ((System.Drawing.Image)(resources.GetObject("btnEqualizer.Normal")));
            this.btnEqualizer.Selected = ((System.Drawing.Image)(resources.GetObject("btnEqualizer.Selected")));
            this.btnEqualizer.Size = new System.Drawing.Size(111, 32);
            this.btnEqualizer.State = Quasario.Common.Driver.C4ButtonState.Normal;
            this.btnEqualizer.Style = Quasario.Common.Driver.C4Style.Default;
            this.btnEqualizer.TabIndex = 55;
            this.btnEqualizer.Click += new System.EventHandler(this.btnEqualizer_Click);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
            this.label3.Location = new System.Drawing.Point(186, 395);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 24);
            this.label3.TabIndex = 56;
            // 
            // textChannel
            // 
            this.textChannel.Location = new System.Drawing.Point(280, 59);
            this.textChannel.Name = "textChannel";
            this.textChannel.Size = new System.Drawing.Size(48, 20);
            this.textChannel.TabIndex = 57;
            this.textChannel.Text = "1";
            // 
            // ControlControl
            // 
            this.BackColor = System.Drawing.Color.Gray;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.textChannel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnEqualizer);
            this.Controls.Add(this.btnVolSet);
            this.Controls.Add(this.numericVolume);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnVideo);
            this.Controls.Add(this.btnInfo);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.btnNumDash);
            this.Controls.Add(this.btnNumStar);
            this.Controls.Add(this.btnNumPound);
            this.Controls.Add(this.btnNum0);
            this.Controls.Add(this.btnNum9);
            this.Controls.Add(this.btnNum8);
            this.Controls.Add(this.btnNum7);
            this.Controls.Add(this.btnNum6);
            this.Controls.Add(this.btnNum5);
            this.Controls.Add(this.btnNum4);
            this.Controls.Add(this.btnNum3);
            this.Controls.Add(this.btnNum2);
            this.Controls.Add(this.btnNum1);
            this.Controls.Add(this.buttonRecall);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonPowerOff);
            this.Controls.Add(this.listInputs);
            this.Controls.Add(this.buttonInput);
            this.Controls.Add(this.buttonGo);
            this.Controls.Add(this.buttonVolumeDown);
            this.Controls.Add(this.buttonVolumeUp);
            this.Controls.Add(this.buttonChannelDown);
            this.Controls.Add(this.buttonChannelUp);
            this.Controls.Add(this.buttonPowerOn);
            this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Name = "ControlControl";
            this.Size = new System.Drawing.Size(400, 456);
            this.Load += new System.EventHandler(this.ControlControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericVolume)).EndInit();
            this.ResumeLayout(false);

	}
	#endregion

        #region Event Handlers
        /// <summary>
        /// Discrete mode sends SET_INPUT with the ID of the connection stored under the selected
        /// name, and does nothing if no item is selected. Otherwise it sends INPUT_TOGGLE,
        /// serialized with ToCommandXml rather than Data.
        /// </summary>
        private void buttonInput_Click(object sender, System.EventArgs e)
        {
            if (m_driver.DiscreteInputSelect)
            {
                if (listInputs.SelectedItem != null)
                {
                    DriverCommand inputCommand = new DriverCommand("SET_INPUT");
                    string inputSelected = listInputs.SelectedItem as string;
                    DriverConnection connection =
                        (DriverConnection)m_inputs[inputSelected];
                    inputCommand.AddStaticParameter("INPUT", "INTEGER",
                                        connection.ID.ToString());
                    m_driver.DataToDriver(inputCommand.Data);
                }
            }
            else
            {
                DriverCommand inputCommand =
                    new DriverCommand("INPUT_TOGGLE");
                m_driver.DataToDriver(inputCommand.ToCommandXml());
            }
        }

        /// <summary>
        /// Selects the combo entry whose connection ID equals the reported input. When nothing
        /// matches, as in toggle mode where m_inputs is empty, the selection is left unchanged.
        /// </summary>
        private void OnInputChanged(int input)
        {
            if (this.InvokeRequired)
            {
                // Re-enters this method on the UI thread and returns, so the code below only ever
                // touches widgets on that thread.
                this.Invoke(new EventHandlerInputChanged(OnInputChanged),
                    new object[] { input });
                return;
            }
            foreach (DriverConnection connection in m_inputs.Values)
            {
                if (connection.ID == input)
                {
                    listInputs.SelectedItem = connection.Name;
                }
            }
            Invalidate();
        }

        private void OnChannelChanged(string channelStr)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandlerChannelChanged(OnChannelChanged),
                    new object[] { channelStr });
                return;
            }
            // The text box is updated only when the driver selects channels directly; otherwise
            // the reported channel is ignored.
            if (m_driver.DiscreteChannelSelect)
            {
                textChannel.Text = channelStr;
            }
            Invalidate();
        }

        /// <summary>
        /// Shows power state by swapping Normal images: the active button takes its Hover image and
        /// the inactive one its Selected image. Load and both power click handlers repeat this
        /// swap.
        /// </summary>
        private void OnPowerChanged()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandlerPowerChanged(OnPowerChanged));
                return;
            }
            if (m_driver.PowerState)
            {
                this.buttonPowerOn.Normal = this.buttonPowerOn.Hover;
                this.buttonPowerOff.Normal = this.buttonPowerOff.Selected;
            }

            else
            {
                this.buttonPowerOff.Normal = this.buttonPowerOff.Hover;
                this.buttonPowerOn.Normal = this.buttonPowerOn.Selected;
            }
        }

        /// <summary>
        /// Rebuilds both the combo and m_inputs from scratch. AudioVideo inputs are added before
        /// Audio ones, so on a duplicate name the AudioVideo connection is the one kept; for
        /// example, "HDMI1" in both lists is stored once, with its AudioVideo connection.
        /// </summary>
        private void LoadInputs()
        {
            listInputs.Items.Clear();
            m_inputs.Clear();
            if (m_driver.DiscreteInputSelect)
            {
                ArrayList inputs = m_driver.GetInputs(ConnectionType.AudioVideo);
                inputs.AddRange(m_driver.GetInputs(ConnectionType.Audio));
                foreach (DriverConnection connection in inputs)
                {
                    if (!m_inputs.ContainsKey(connection.Name))
                    {
                        m_inputs[connection.Name] = connection;
                        listInputs.Items.Add(connection.Name);
                    }
                }
                // Sorting the combo keeps its order in line with the SortedList keys.
                listInputs.Sorted = true;
            }
            else
            {
                // In toggle mode the combo holds only this placeholder, and m_inputs stays empty.
                listInputs.Items.Add("Toggle");
            }
        }

        /// <summary>
        /// Runs when the driver's AV connection list changes, so the combo reflects the current
        /// inputs.
        /// </summary>
        private void OnInputListChanged()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(OnInputListChanged));
                return;
            }
            LoadInputs();
            Invalidate();
        }

        /// <summary>
        /// Must run after the driver constructor, because LoadInputs needs m_inputs. Each widget
        /// group is enabled only if the driver supports that way of control; ToadInputSelect
        /// enables the input button but not the combo.
        /// </summary>
        private void ControlControl_Load(object sender, System.EventArgs e)
        {
            LoadInputs();
            // The volume buttons outside the dialog depend on whether the volume
            // select is up/down or is discrete.  (The volume dialog buttons are independent.)
            buttonVolumeUp.Enabled = buttonVolumeDown.Enabled = m_driver.UpDownVolume;

            listInputs.Enabled = m_driver.DiscreteInputSelect;
            buttonInput.Enabled = m_driver.DiscreteInputSelect ||
                                  m_driver.ToadInputSelect;

            textChannel.Enabled = buttonGo.Enabled = m_driver.DiscreteChannelSelect;

            btnVolSet.Enabled = numericVolume.Enabled = m_driver.DiscreteVolume;

            // initialize the state from the state of the driver. 
            DriverCommand driverCommand = new DriverCommand(0, "GET_PROPERTIES", "");

            // send command to the driver 
            string result = m_driver.DataToDriverEx(driverCommand.Data);
            // An empty reply skips state seeding entirely. The powerstate, channelstate and
            // inputstate nodes are then read without null checks, so a non-empty reply is expected
            // to contain all three.
            if (!result.Equals(""))
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(result);
                System.Xml.XmlNode powerState = xmlDoc.SelectSingleNode("//powerstate");
                System.Xml.XmlNode channelState = xmlDoc.SelectSingleNode("//channelstate");
                System.Xml.XmlNode inputState = xmlDoc.SelectSingleNode("//inputstate");

                // "-1" marks an unknown input. Otherwise, for example, inputstate "3" selects the
                // name whose connection ID is 3.
                if (!inputState.InnerText.Equals(("-1")))
                {
                    int inputSelected = Convert.ToInt16(inputState.InnerText);
                    foreach (DictionaryEntry item in m_inputs)
                    {
                        DriverConnection connection = item.Value as DriverConnection;
                        if (connection.ID == inputSelected)
                        {
                            listInputs.SelectedItem = item.Key.ToString();
                            break;
                        }
                    }
                }
                // The channel is copied into the text box only for discrete channel select, and
                // only if it is not the "-1" marker.
                if (m_driver.DiscreteChannelSelect &&
                    !channelState.InnerText.Equals(("-1")))
                {
                    textChannel.Text = channelState.InnerText;
                }
                // Only the exact text "1" counts as on; any other text sets the panel, and the
                // driver's PowerState, to off.
                if (powerState.InnerText == "1")
                {
                    this.buttonPowerOn.Normal = this.buttonPowerOn.Hover;
                    this.buttonPowerOff.Normal = this.buttonPowerOff.Selected;
                    m_driver.PowerState = true;
                }
                else
                {
                    this.buttonPowerOff.Normal = this.buttonPowerOff.Hover;
                    this.buttonPowerOn.Normal = this.buttonPowerOn.Selected;
                    m_driver.PowerState = false;
                }
            }
        }

        /// <summary>
        /// Sends the command at index 20 with the text box contents as the CHANNEL parameter,
        /// passed unparsed. INPUT is added only when a combo item is selected.
        /// </summary>
        private void buttonGo_Click(object sender, System.EventArgs e)
        {
            DriverCommand inputCommand = m_driver.Commands[20];
            // The parameter is added to the command object held in the driver's table, not to a
            // fresh command.
            inputCommand.AddStaticParameter("CHANNEL", "INTEGER", textChannel.Text);
            if (listInputs.SelectedItem != null)
            {
                string inputSelected = listInputs.SelectedItem as string;
                DriverConnection connection =
                    (DriverConnection)m_inputs[inputSelected];
                inputCommand.AddStaticParameter("INPUT", "INTEGER",
                                                connection.ID.ToString());
            }
            m_driver.DataToDriver(inputCommand.Data);
        }

        /// <summary>
        /// Press-and-hold pattern: MouseDown sends index 13 then index 9, and MouseUp sends index
        /// 10. Volume down follows the same shape with 14, 11 and 12.
        /// </summary>
        private void buttonVolumeUp_MouseDown(object sender, MouseEventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[13].Data);
            m_driver.DataToDriver(m_driver.Commands[9].Data);
        }

        private void buttonVolumeUp_MouseUp(object sender, MouseEventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[10].Data);
        }

        private void buttonVolumeDown_MouseDown(object sender, MouseEventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[14].Data);
            m_driver.DataToDriver(m_driver.Commands[11].Data);
        }

        private void buttonVolumeDown_MouseUp(object sender, MouseEventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[12].Data);
        }

        /// <summary>
        /// Channel up uses the same pattern as the volume buttons: 25 then 21 on press, 22 on
        /// release. Channel down uses 26, 23 and 24.
        /// </summary>
        private void buttonChannelUp_MouseDown(object sender, MouseEventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[25].Data);
            m_driver.DataToDriver(m_driver.Commands[21].Data);
        }

        private void buttonChannelUp_MouseUp(object sender, MouseEventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[22].Data);
        }

        private void buttonChannelDown_MouseDown(object sender, MouseEventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[26].Data);
            m_driver.DataToDriver(m_driver.Commands[23].Data);
        }

        private void buttonChannelDown_MouseUp(object sender, MouseEventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[24].Data);
        }

        /// <summary>
        /// PowerState and the button images are updated right after sending, without waiting for
        /// the driver's PowerChanged event.
        /// </summary>
        private void PowerOn_click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[0].Data);
            m_driver.PowerState = true;
            this.buttonPowerOn.Normal = this.buttonPowerOn.Hover;
            this.buttonPowerOff.Normal = this.buttonPowerOff.Selected;
            this.Invalidate();
        }

        private void PowerOff_click(object sender, System.EventArgs e)
        {
            // Mirror of PowerOn_click, using the command at index 1 and the opposite image swap.
            m_driver.DataToDriver(m_driver.Commands[1].Data);
            m_driver.PowerState = false;
            this.buttonPowerOff.Normal = this.buttonPowerOff.Hover;
            this.buttonPowerOn.Normal = this.buttonPowerOn.Selected;
            this.Invalidate();
        }

        private void radioMute_click(object sender, System.EventArgs e)
        {
        }

        private void buttonRecall_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[30].Data);
        }

        /// <summary>
        /// Digits 1 to 9 use index 31 plus the digit, so 1 uses 32 and 9 uses 40; digit 0 uses 31.
        /// </summary>
        private void btnNum1_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[32].Data);
        }

        private void btnNum2_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[33].Data);
        }

        private void btnNum3_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[34].Data);
        }

        private void btnNum4_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[35].Data);
        }

        private void btnNum5_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[36].Data);	
        }

        private void btnNum6_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[37].Data);
        }

        private void btnNum7_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[38].Data);	
        }

        private void btnNum8_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[39].Data);	
        }

        private void btnNum9_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[40].Data);
        }

        private void btnNum0_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[31].Data);
        }

        /// <summary>
        /// The three symbol keys use the high indices: pound 67, star 66, dash 65.
        /// </summary>
        private void btnNumPound_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[67].Data);
        }

        private void btnNumStar_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[66].Data);
        }

        private void btnNumDash_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[65].Data);
        }

        private void btnEnter_Click(object sender, System.EventArgs e)
        {
            // Enter uses index 7; the Up, Down, Left and Right arrows below use 3 to 6 in that
            // order.
            m_driver.DataToDriver(m_driver.Commands[7].Data);
        }

        private void btnUp_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[3].Data);
        }

        private void btnDown_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[4].Data);
        }

        private void btnLeft_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[5].Data);
        }

        private void btnRight_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[6].Data);
        }

        /// <summary>
        /// Cancel, Menu, Info and Video use indices 29, 2, 28 and 27.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[29].Data);
        }

        private void btnMenu_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[2].Data);
        }

        private void btnInfo_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[28].Data);
        }

        private void btnVideo_Click(object sender, System.EventArgs e)
        {
            m_driver.DataToDriver(m_driver.Commands[27].Data);
        }
        
        private void btnVolSet_Click(object sender, System.EventArgs e)
        {
            // Sends the numeric box's current level as the LEVEL parameter; for example, a Value
            // of 25 is sent as "25".
            DriverCommand volSetCommand = m_driver.Commands[8];    // Volume Set command
            volSetCommand.AddStaticParameter("LEVEL", "INTEGER",
                                                numericVolume.Value.ToString());
            m_driver.DataToDriver(volSetCommand.Data);
        }

        #endregion

        private void btnEqualizer_Click(object sender, System.EventArgs e)
        {
            // The dialog gets the same driver instance, so commands it sends go to the same device
            // as this panel's.
            VolumeDialog dialog = new VolumeDialog(m_driver);

            dialog.ShowDialog();

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            dialog.Dispose();
        }

        /// <summary>
        /// Event raised by the driver; keeps the volume level in step
        /// </summary>
        /// <param name="e"></param>
        private void OnEvent(Event e, int val)
        {
            if (this.InvokeRequired)
            {
                // The anonymous method is cast to MethodInvoker because Invoke needs a concrete
                // delegate type; it calls this method again on the UI thread.
                this.Invoke((MethodInvoker)delegate { OnEvent(e, val); });
                return;
            }
            // Only volume level changes are handled; every other event value is ignored.
            if (Event.VOLUME_LEVEL_CHANGED == e)
            {
                numericVolume.Value = (decimal)val;
            }
        }
    }
 
}
