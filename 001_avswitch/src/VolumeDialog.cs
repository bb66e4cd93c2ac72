/*
 * Lets the user view and adjust the audio settings of one output of a Driver: volume, treble,
 * bass, balance, loudness and mute. On Load the output list is filled from the driver, and
 * controls for features the driver lacks are disabled. The dialog also subscribes to the driver's
 * UpdateDisplay event, so changes on the driver side are redrawn through
 * ShowCurrentOutputSettings. User actions become DriverCommand objects that carry the chosen
 * output's audio binding and are handed to DataToDriver. The m_UpdatingDialog flag and the
 * m_Current*Level caches keep values that the dialog writes into its own controls from being sent
 * back to the driver as new commands.
 */
namespace avswitch
{
	using System;
	using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;
  using Quasario.Common.Driver;

	public class VolumeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox OutputCombo;

    /// <summary>
    /// Null only when the parameterless constructor is used; Load then returns at once and Dispose
    /// skips unsubscribing.
    /// </summary>
    private readonly Driver m_driver;

    private System.Windows.Forms.NumericUpDown VolumeUpDown;
    private System.Windows.Forms.Label VolumeLabel;
    private Quasario.Common.Driver.C4Button VolumeUpButton;
    private Quasario.Common.Driver.C4Button VolumeDownButton;
    private Quasario.Common.Driver.C4Button TrebleDownButton;
    private Quasario.Common.Driver.C4Button TrebleUpButton;
    private System.Windows.Forms.NumericUpDown TrebleUpDown;
    private Quasario.Common.Driver.C4Button BassDownButton;
    private Quasario.Common.Driver.C4Button BassUpButton;
    private System.Windows.Forms.Label BassLabel;
    private System.Windows.Forms.NumericUpDown BassUpDown;
    private Quasario.Common.Driver.C4Button BalanceDownButton;
    private Quasario.Common.Driver.C4Button BalanceUpButton;
    private System.Windows.Forms.Label BalanceLabel;
    private System.Windows.Forms.NumericUpDown BalanceUpDown;
    private System.Windows.Forms.Label TrebleLabel;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Index of the output whose settings are shown and to which every command is addressed. It
    /// serves both as a combo position and as the index passed to the driver's per-output getters
    /// and GetOutputAudioBinding.
    /// </summary>
    private int m_CurrentOutputIndex;
    /// <summary>
    /// Last known level of each setting, taken from the driver during a refresh or from the spinner
    /// after a commit. The *Changed handlers compare the spinner against it, so committing an
    /// unchanged spinner sends nothing.
    /// </summary>
    private int m_CurrentVolumeLevel;
    private int m_CurrentBassLevel;
    private int m_CurrentTrebleLevel;
    private System.Windows.Forms.CheckBox Loudness_checkBox;
    private System.Windows.Forms.CheckBox Mute_checkBox;
    private int m_CurrentBalanceLevel;
    private System.Windows.Forms.Label MuteToggleLabel;
    private Quasario.Common.Driver.C4Button MuteToggleButton;
    /// <summary>
    /// True while the dialog writes driver values into its own controls; the loudness, mute and
    /// level handlers check it so those writes are not echoed back to the driver as commands.
    /// </summary>
    private bool m_UpdatingDialog;

    /// <summary>
    /// Leaves m_driver null, so Load does nothing and no commands can be built; the level caches
    /// stay at 0 rather than the -1 set by the other constructor.
    /// </summary>
    public VolumeDialog()
		{
      m_driver = null;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

    public VolumeDialog(Driver driver)
    {
      // The driver is only stored here; the UpdateDisplay subscription is added later, in Load.
      m_driver = driver;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

      // Set the most recent volume, bass, and treble variables to an impossible value to start
      m_CurrentVolumeLevel = -1;
      m_CurrentBassLevel = -1;
      m_CurrentTrebleLevel = -1;
      m_CurrentBalanceLevel = -1;
    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// Matches the subscription made in Load, so the driver stops calling
				// ShowCurrentOutputSettings on a disposed form.
				if (m_driver != null)
				{
					// A fresh delegate over the same target and method compares equal to the one
					// added in Load, so it is the one removed.
					m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(this.ShowCurrentOutputSettings);
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VolumeDialog));
      this.OutputCombo = new System.Windows.Forms.ComboBox();
      this.VolumeUpDown = new System.Windows.Forms.NumericUpDown();
      this.VolumeLabel = new System.Windows.Forms.Label();
      this.VolumeUpButton = new Quasario.Common.Driver.C4Button();
      this.VolumeDownButton = new Quasario.Common.Driver.C4Button();
      this.TrebleDownButton = new Quasario.Common.Driver.C4Button();
      this.TrebleUpButton = new Quasario.Common.Driver.C4Button();
      this.TrebleLabel = new System.Windows.Forms.Label();
      this.TrebleUpDown = new System.Windows.Forms.NumericUpDown();
      this.BassDownButton = new Quasario.Common.Driver.C4Button();
      this.BassUpButton = new Quasario.Common.Driver.C4Button();
      this.BassLabel = new System.Windows.Forms.Label();
      this.BassUpDown = new System.Windows.Forms.NumericUpDown();
      this.BalanceDownButton = new Quasario.Common.Driver.C4Button();
      this.BalanceUpButton = new Quasario.Common.Driver.C4Button();
      this.BalanceLabel = new System.Windows.Forms.Label();
      this.BalanceUpDown = new System.Windows.Forms.NumericUpDown();
      this.Loudness_checkBox = new System.Windows.Forms.CheckBox();
      this.Mute_checkBox = new System.Windows.Forms.CheckBox();
      this.MuteToggleLabel = new System.Windows.Forms.Label();
      this.MuteToggleButton = new Quasario.Common.Driver.C4Button();
      ((System.ComponentModel.ISupportInitialize)(this.VolumeUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.TrebleUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BassUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BalanceUpDown)).BeginInit();
      this.SuspendLayout();
      // 
      // OutputCombo
      // 
      this.OutputCombo.Location = new System.Drawing.Point(12, 40);
      this.OutputCombo.Name = "OutputCombo";
      this.OutputCombo.Size = new System.Drawing.Size(133, 23);
      this.OutputCombo.TabIndex = 0;
      this.OutputCombo.SelectionChangeCommitted += new System.EventHandler(this.OutputSelection_changed);
      // 
      // VolumeUpDown
      // 
      this.VolumeUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.VolumeUpDown.Location = new System.Drawing.Point(80, 80);
      this.VolumeUpDown.Name = "VolumeUpDown";
      this.VolumeUpDown.Size = new System.Drawing.Size(40, 20);
      this.VolumeUpDown.TabIndex = 1;
      this.VolumeUpDown.ValueChanged += new System.EventHandler(this.VolumeUpDown_ValueChanged);
      this.VolumeUpDown.Leave += new System.EventHandler(this.VolumeChanged);
      this.VolumeUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Volume_MouseUp);
      // 
      // VolumeLabel
      // 
      this.VolumeLabel.BackColor = System.Drawing.Color.Transparent;
      this.VolumeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.VolumeLabel.Location = new System.Drawing.Point(24, 80);
      this.VolumeLabel.Name = "VolumeLabel";
      this.VolumeLabel.Size = new System.Drawing.Size(48, 16);
      this.VolumeLabel.TabIndex = 2;
      this.VolumeLabel.Text = "Volume";
      // 
      // VolumeUpButton
      // 
      this.VolumeUpButton.BackColor = System.Drawing.Color.Transparent;
      this.VolumeUpButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.VolumeUpButton.Depress = ((System.Drawing.Image)(resources.GetObject("VolumeUpButton.Depress")));
      this.VolumeUpButton.Disabled = ((System.Drawing.Image)(resources.GetObject("VolumeUpButton.Disabled")));
      this.VolumeUpButton.Hover = ((System.Drawing.Image)(resources.GetObject("VolumeUpButton.Hover")));
      this.VolumeUpButton.Location = new System.Drawing.Point(88, 152);
      this.VolumeUpButton.Name = "VolumeUpButton";
      this.VolumeUpButton.Normal = ((System.Drawing.Image)(resources.GetObject("VolumeUpButton.Normal")));
      this.VolumeUpButton.Selected = null;
      this.VolumeUpButton.Size = new System.Drawing.Size(32, 32);
      this.VolumeUpButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.VolumeUpButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.VolumeUpButton.TabIndex = 3;
      this.VolumeUpButton.Text = "button1";
      this.VolumeUpButton.UseVisualStyleBackColor = false;
      this.VolumeUpButton.Click += new System.EventHandler(this.VolumeUp);
      // 
      // VolumeDownButton
      // 
      this.VolumeDownButton.BackColor = System.Drawing.Color.Transparent;
      this.VolumeDownButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.VolumeDownButton.Depress = ((System.Drawing.Image)(resources.GetObject("VolumeDownButton.Depress")));
      this.VolumeDownButton.Disabled = ((System.Drawing.Image)(resources.GetObject("VolumeDownButton.Disabled")));
      this.VolumeDownButton.Hover = ((System.Drawing.Image)(resources.GetObject("VolumeDownButton.Hover")));
      this.VolumeDownButton.Location = new System.Drawing.Point(40, 152);
      this.VolumeDownButton.Name = "VolumeDownButton";
      this.VolumeDownButton.Normal = ((System.Drawing.Image)(resources.GetObject("VolumeDownButton.Normal")));
      this.VolumeDownButton.Selected = null;
      this.VolumeDownButton.Size = new System.Drawing.Size(32, 32);
      this.VolumeDownButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.VolumeDownButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.VolumeDownButton.TabIndex = 4;
      this.VolumeDownButton.Text = "button2";
      this.VolumeDownButton.UseVisualStyleBackColor = false;
      this.VolumeDownButton.Click += new System.EventHandler(this.VolumeDown);
      // 
      // TrebleDownButton
      // 
      this.TrebleDownButton.BackColor = System.Drawing.Color.Transparent;
      this.TrebleDownButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.TrebleDownButton.Depress = ((System.Drawing.Image)(resources.GetObject("TrebleDownButton.Depress")));
      this.TrebleDownButton.Disabled = ((System.Drawing.Image)(resources.GetObject("TrebleDownButton.Disabled")));
      this.TrebleDownButton.Hover = ((System.Drawing.Image)(resources.GetObject("TrebleDownButton.Hover")));
      this.TrebleDownButton.Location = new System.Drawing.Point(160, 152);
      this.TrebleDownButton.Name = "TrebleDownButton";
      this.TrebleDownButton.Normal = ((System.Drawing.Image)(resources.GetObject("TrebleDownButton.Normal")));
      this.TrebleDownButton.Selected = null;
      this.TrebleDownButton.Size = new System.Drawing.Size(32, 32);
      this.TrebleDownButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.TrebleDownButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.TrebleDownButton.TabIndex = 8;
      this.TrebleDownButton.UseVisualStyleBackColor = false;
      this.TrebleDownButton.Click += new System.EventHandler(this.TrebleDown);
      // 
      // TrebleUpButton
      // 
      this.TrebleUpButton.BackColor = System.Drawing.Color.Transparent;
      this.TrebleUpButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.TrebleUpButton.Depress = ((System.Drawing.Image)(resources.GetObject("TrebleUpButton.Depress")));
      this.TrebleUpButton.Disabled = ((System.Drawing.Image)(resources.GetObject("TrebleUpButton.Disabled")));
      this.TrebleUpButton.Hover = ((System.Drawing.Image)(resources.GetObject("TrebleUpButton.Hover")));
      this.TrebleUpButton.Location = new System.Drawing.Point(208, 152);
      this.TrebleUpButton.Name = "TrebleUpButton";
      this.TrebleUpButton.Normal = ((System.Drawing.Image)(resources.GetObject("TrebleUpButton.Normal")));
      this.TrebleUpButton.Selected = null;
      this.TrebleUpButton.Size = new System.Drawing.Size(32, 32);
      this.TrebleUpButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.TrebleUpButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.TrebleUpButton.TabIndex = 7;
      this.TrebleUpButton.UseVisualStyleBackColor = false;
      this.TrebleUpButton.Click += new System.EventHandler(this.TrebleUp);
      // 
      // TrebleLabel
      // 
      this.TrebleLabel.BackColor = System.Drawing.Color.Transparent;
      this.TrebleLabel.Location = new System.Drawing.Point(144, 80);
      this.TrebleLabel.Name = "TrebleLabel";
      this.TrebleLabel.Size = new System.Drawing.Size(56, 23);
      this.TrebleLabel.TabIndex = 17;
      this.TrebleLabel.Text = "Treble";
      // 
      // TrebleUpDown
      // 
      this.TrebleUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.TrebleUpDown.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
      this.TrebleUpDown.Location = new System.Drawing.Point(208, 80);
      this.TrebleUpDown.Name = "TrebleUpDown";
      this.TrebleUpDown.Size = new System.Drawing.Size(40, 20);
      this.TrebleUpDown.TabIndex = 5;
      this.TrebleUpDown.ValueChanged += new System.EventHandler(this.TrebleUpDown_ValueChanged);
      this.TrebleUpDown.Leave += new System.EventHandler(this.TrebleChanged);
      this.TrebleUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Treble_MouseUp);
      // 
      // BassDownButton
      // 
      this.BassDownButton.BackColor = System.Drawing.Color.Transparent;
      this.BassDownButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.BassDownButton.Depress = ((System.Drawing.Image)(resources.GetObject("BassDownButton.Depress")));
      this.BassDownButton.Disabled = ((System.Drawing.Image)(resources.GetObject("BassDownButton.Disabled")));
      this.BassDownButton.Hover = ((System.Drawing.Image)(resources.GetObject("BassDownButton.Hover")));
      this.BassDownButton.Location = new System.Drawing.Point(280, 152);
      this.BassDownButton.Name = "BassDownButton";
      this.BassDownButton.Normal = ((System.Drawing.Image)(resources.GetObject("BassDownButton.Normal")));
      this.BassDownButton.Selected = null;
      this.BassDownButton.Size = new System.Drawing.Size(32, 32);
      this.BassDownButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.BassDownButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.BassDownButton.TabIndex = 12;
      this.BassDownButton.Text = "button2";
      this.BassDownButton.UseVisualStyleBackColor = false;
      this.BassDownButton.Click += new System.EventHandler(this.BassDown);
      // 
      // BassUpButton
      // 
      this.BassUpButton.BackColor = System.Drawing.Color.Transparent;
      this.BassUpButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.BassUpButton.Depress = ((System.Drawing.Image)(resources.GetObject("BassUpButton.Depress")));
      this.BassUpButton.Disabled = ((System.Drawing.Image)(resources.GetObject("BassUpButton.Disabled")));
      this.BassUpButton.Hover = ((System.Drawing.Image)(resources.GetObject("BassUpButton.Hover")));
      this.BassUpButton.Location = new System.Drawing.Point(328, 152);
      this.BassUpButton.Name = "BassUpButton";
      this.BassUpButton.Normal = ((System.Drawing.Image)(resources.GetObject("BassUpButton.Normal")));
      this.BassUpButton.Selected = null;
      this.BassUpButton.Size = new System.Drawing.Size(32, 32);
      this.BassUpButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.BassUpButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.BassUpButton.TabIndex = 11;
      this.BassUpButton.Text = "button1";
      this.BassUpButton.UseVisualStyleBackColor = false;
      this.BassUpButton.Click += new System.EventHandler(this.BassUp);
      // 
      // BassLabel
      // 
      this.BassLabel.BackColor = System.Drawing.Color.Transparent;
      this.BassLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.BassLabel.Location = new System.Drawing.Point(272, 80);
      this.BassLabel.Name = "BassLabel";
      this.BassLabel.Size = new System.Drawing.Size(48, 16);
      this.BassLabel.TabIndex = 10;
      this.BassLabel.Text = "Bass";
      // 
      // BassUpDown
      // 
      this.BassUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.BassUpDown.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
      this.BassUpDown.Location = new System.Drawing.Point(328, 80);
      this.BassUpDown.Name = "BassUpDown";
      this.BassUpDown.Size = new System.Drawing.Size(40, 20);
      this.BassUpDown.TabIndex = 9;
      this.BassUpDown.ValueChanged += new System.EventHandler(this.BassUpDown_ValueChanged);
      this.BassUpDown.Leave += new System.EventHandler(this.BassChanged);
      this.BassUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bass_MouseUp);
      // 
      // BalanceDownButton
      // 
      this.BalanceDownButton.BackColor = System.Drawing.Color.Transparent;
      this.BalanceDownButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.BalanceDownButton.Depress = ((System.Drawing.Image)(resources.GetObject("BalanceDownButton.Depress")));
      this.BalanceDownButton.Disabled = ((System.Drawing.Image)(resources.GetObject("BalanceDownButton.Disabled")));
      this.BalanceDownButton.Hover = ((System.Drawing.Image)(resources.GetObject("BalanceDownButton.Hover")));
      this.BalanceDownButton.Location = new System.Drawing.Point(400, 152);
      this.BalanceDownButton.Name = "BalanceDownButton";
      this.BalanceDownButton.Normal = ((System.Drawing.Image)(resources.GetObject("BalanceDownButton.Normal")));
      this.BalanceDownButton.Selected = null;
      this.BalanceDownButton.Size = new System.Drawing.Size(32, 32);
      this.BalanceDownButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.BalanceDownButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.BalanceDownButton.TabIndex = 16;
      this.BalanceDownButton.Text = "button2";
      this.BalanceDownButton.UseVisualStyleBackColor = false;
      this.BalanceDownButton.Click += new System.EventHandler(this.BalanceDown);
      // 
      // BalanceUpButton
      // 
      this.BalanceUpButton.BackColor = System.Drawing.Color.Transparent;
      this.BalanceUpButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.BalanceUpButton.Depress = ((System.Drawing.Image)(resources.GetObject("BalanceUpButton.Depress")));
      this.BalanceUpButton.Disabled = ((System.Drawing.Image)(resources.GetObject("BalanceUpButton.Disabled")));
      this.BalanceUpButton.Hover = ((System.Drawing.Image)(resources.GetObject("BalanceUpButton.Hover")));
      this.BalanceUpButton.Location = new System.Drawing.Point(448, 152);
      this.BalanceUpButton.Name = "BalanceUpButton";
      this.BalanceUpButton.Normal = ((System.Drawing.Image)(resources.GetObject("BalanceUpButton.Normal")));
      this.BalanceUpButton.Selected = null;
      this.BalanceUpButton.Size = new System.Drawing.Size(32, 32);
      this.BalanceUpButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.BalanceUpButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.BalanceUpButton.TabIndex = 15;
      this.BalanceUpButton.Text = "button1";
      this.BalanceUpButton.UseVisualStyleBackColor = false;
      this.BalanceUpButton.Click += new System.EventHandler(this.BalanceUp);
      // 
      // BalanceLabel
      // 
      this.BalanceLabel.BackColor = System.Drawing.Color.Transparent;
      this.BalanceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.BalanceLabel.Location = new System.Drawing.Point(392, 80);
      this.BalanceLabel.Name = "BalanceLabel";
      this.BalanceLabel.Size = new System.Drawing.Size(56, 16);
      this.BalanceLabel.TabIndex = 14;
      this.BalanceLabel.Text = "Balance";
      // 
      // BalanceUpDown
      // 
      this.BalanceUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.BalanceUpDown.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
      this.BalanceUpDown.Location = new System.Drawing.Point(448, 80);
      this.BalanceUpDown.Name = "BalanceUpDown";
      this.BalanceUpDown.Size = new System.Drawing.Size(40, 20);
      this.BalanceUpDown.TabIndex = 13;
      this.BalanceUpDown.ValueChanged += new System.EventHandler(this.BalanceUpDown_ValueChanged);
      this.BalanceUpDown.Leave += new System.EventHandler(this.BalanceChanged);
      this.BalanceUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Balance_MouseUp);
      // 
      // Loudness_checkBox
      // 
      this.Loudness_checkBox.BackColor = System.Drawing.Color.Transparent;
      this.Loudness_checkBox.Location = new System.Drawing.Point(409, 38);
      this.Loudness_checkBox.Name = "Loudness_checkBox";
      this.Loudness_checkBox.Size = new System.Drawing.Size(79, 24);
      this.Loudness_checkBox.TabIndex = 18;
      this.Loudness_checkBox.Text = "Loudness";
      this.Loudness_checkBox.UseVisualStyleBackColor = false;
      this.Loudness_checkBox.CheckedChanged += new System.EventHandler(this.Loudness_checkBox_CheckedChanged);
      this.Loudness_checkBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Loudness_MouseUp);
      // 
      // Mute_checkBox
      // 
      this.Mute_checkBox.BackColor = System.Drawing.Color.Transparent;
      this.Mute_checkBox.Location = new System.Drawing.Point(280, 39);
      this.Mute_checkBox.Name = "Mute_checkBox";
      this.Mute_checkBox.Size = new System.Drawing.Size(96, 24);
      this.Mute_checkBox.TabIndex = 19;
      this.Mute_checkBox.Text = "Mute On/Off";
      this.Mute_checkBox.UseVisualStyleBackColor = false;
      this.Mute_checkBox.CheckedChanged += new System.EventHandler(this.Mute_checkBox_CheckedChanged);
      this.Mute_checkBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Mute_MouseUp);
      // 
      // MuteToggleLabel
      // 
      this.MuteToggleLabel.BackColor = System.Drawing.Color.Transparent;
      this.MuteToggleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.MuteToggleLabel.Location = new System.Drawing.Point(184, 40);
      this.MuteToggleLabel.Name = "MuteToggleLabel";
      this.MuteToggleLabel.Size = new System.Drawing.Size(77, 23);
      this.MuteToggleLabel.TabIndex = 134;
      this.MuteToggleLabel.Text = "Mute Toggle";
      this.MuteToggleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // MuteToggleButton
      // 
      this.MuteToggleButton.BackColor = System.Drawing.Color.Transparent;
      this.MuteToggleButton.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.MuteToggleButton.Depress = ((System.Drawing.Image)(resources.GetObject("MuteToggleButton.Depress")));
      this.MuteToggleButton.Disabled = ((System.Drawing.Image)(resources.GetObject("MuteToggleButton.Disabled")));
      this.MuteToggleButton.Hover = ((System.Drawing.Image)(resources.GetObject("MuteToggleButton.Hover")));
      this.MuteToggleButton.Image = ((System.Drawing.Image)(resources.GetObject("MuteToggleButton.Image")));
      this.MuteToggleButton.Location = new System.Drawing.Point(160, 39);
      this.MuteToggleButton.Name = "MuteToggleButton";
      this.MuteToggleButton.Normal = ((System.Drawing.Image)(resources.GetObject("MuteToggleButton.Normal")));
      this.MuteToggleButton.Selected = ((System.Drawing.Image)(resources.GetObject("MuteToggleButton.Selected")));
      this.MuteToggleButton.Size = new System.Drawing.Size(24, 24);
      this.MuteToggleButton.State = Quasario.Common.Driver.C4ButtonState.Normal;
      this.MuteToggleButton.Style = Quasario.Common.Driver.C4Style.Standard;
      this.MuteToggleButton.TabIndex = 133;
      this.MuteToggleButton.Tag = "";
      this.MuteToggleButton.UseVisualStyleBackColor = false;
      this.MuteToggleButton.Click += new System.EventHandler(this.MuteToggleButton_Click);
      // 
      // VolumeDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.ClientSize = new System.Drawing.Size(520, 198);
      this.Controls.Add(this.MuteToggleLabel);
      this.Controls.Add(this.MuteToggleButton);
      this.Controls.Add(this.Mute_checkBox);
      this.Controls.Add(this.Loudness_checkBox);
      this.Controls.Add(this.BalanceDownButton);
      this.Controls.Add(this.BalanceUpButton);
      this.Controls.Add(this.BalanceLabel);
      this.Controls.Add(this.BalanceUpDown);
      this.Controls.Add(this.BassDownButton);
      this.Controls.Add(this.BassUpButton);
      this.Controls.Add(this.BassLabel);
      this.Controls.Add(this.BassUpDown);
      this.Controls.Add(this.TrebleDownButton);
      this.Controls.Add(this.TrebleUpButton);
      this.Controls.Add(this.TrebleLabel);
      this.Controls.Add(this.TrebleUpDown);
      this.Controls.Add(this.VolumeDownButton);
      this.Controls.Add(this.VolumeUpButton);
      this.Controls.Add(this.VolumeLabel);
      this.Controls.Add(this.VolumeUpDown);
      this.Controls.Add(this.OutputCombo);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "VolumeDialog";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Volume Controls";
      this.Load += new System.EventHandler(this.VolumeDialogLoad);
      ((System.ComponentModel.ISupportInitialize)(this.VolumeUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.TrebleUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BassUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BalanceUpDown)).EndInit();
      this.ResumeLayout(false);
    }
		#endregion
    /// <summary>
    /// Runs before the form is first shown. It fills and configures the controls, then shows the
    /// first output's settings.
    /// </summary>
    private void VolumeDialogLoad(object sender, EventArgs e)
    {
      if (m_driver == null)
        return;
      // Set before any control is touched, so change events raised by this setup send no commands.
      m_UpdatingDialog = true;   

      // Reset OutputCombo
      OutputCombo.ResetText();
      
      // Items are added in index order from 0, so each combo position equals the driver output
      // index used by the getters and by GetOutputAudioBinding.
      for (int i = 0; i < m_driver.AudioOutputCount; i++)
      {
        OutputCombo.Items.Add(m_driver.GetOutputName(i));
      }

      if (OutputCombo.Items.Count > 0)
      {
        // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
        // OutputSelection_changed is not called here; the explicit SetCurrentOutput(0) below does
        // the first refresh instead.
        OutputCombo.SelectedIndex = 0;
      }

      // Disable all unsupported controls
      if (!m_driver.HasDiscreteVolumeControl)
      {
        VolumeUpDown.Enabled = false;
      }
      if (!m_driver.HasUpDownVolumeControl)
      {
        VolumeUpButton.Enabled = false;
        VolumeDownButton.Enabled = false;
      }
      // The spinner follows the discrete capability and the two buttons follow the up/down
      // capability; the label is disabled only when both are missing. The same pattern repeats for
      // treble, bass and balance.
      if (!m_driver.HasDiscreteVolumeControl && ! m_driver.HasUpDownVolumeControl)
      {
        VolumeLabel.Enabled = false;
      }
      
      if (!m_driver.HasDiscreteTrebleControl)
      {
        TrebleUpDown.Enabled = false;
      }
      if (!m_driver.HasUpDownTrebleControl)
      {
        TrebleUpButton.Enabled = false;
        TrebleDownButton.Enabled = false;
      }
      if (!m_driver.HasDiscreteTrebleControl && !m_driver.HasUpDownTrebleControl)
      {
        TrebleLabel.Enabled = false;
      }
      
      
      if (!m_driver.HasDiscreteBassControl)
      {
        BassUpDown.Enabled = false;
      }
      if (!m_driver.HasUpDownBassControl)
      {
        BassUpButton.Enabled = false;
        BassDownButton.Enabled = false;
      }
      
      if (!m_driver.HasDiscreteBassControl && !m_driver.HasUpDownBassControl)
      {
        BassLabel.Enabled = false;
      }
      
      if (!m_driver.HasDiscreteBalanceControl)
      {
        BalanceUpDown.Enabled = false;
      }
      if (!m_driver.HasUpDownBalanceControl)
      {
        BalanceUpButton.Enabled = false;
        BalanceDownButton.Enabled = false;
      }
      if (!m_driver.HasDiscreteBalanceControl && !m_driver.HasUpDownBalanceControl)
      {
        BalanceLabel.Enabled = false;
      }
      
      Loudness_checkBox.Enabled = m_driver.HasLoudnessControl;

      Mute_checkBox.Enabled = m_driver.HasDiscreteMuteControl;

      // The chained assignment gives the toggle button and its label the same enabled state.
      MuteToggleButton.Enabled = MuteToggleLabel.Enabled = m_driver.HasToggleMuteControl;

      // From here on the driver can call ShowCurrentOutputSettings; its InvokeRequired check lets
      // the event be raised from any thread.
      m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(this.ShowCurrentOutputSettings);

      // The field defaults to 0, so SetCurrentOutput(0) would otherwise see no change and skip the
      // first refresh. With -1 the test 0 != -1 holds and the controls are filled.
      m_CurrentOutputIndex = -1;
      SetCurrentOutput(0);

      m_UpdatingDialog = false;
    }

    private void OutputSelection_changed(object sender, System.EventArgs e)
    {
      // SelectionChangeCommitted fires for a selection the user commits, so the index passed on is
      // a combo position chosen by the user.
      SetCurrentOutput(OutputCombo.SelectedIndex);
    }

    /// <summary>
    /// Refreshes the controls only when the output really changes; choosing the output already
    /// shown is ignored.
    /// </summary>
    private void SetCurrentOutput(int DesiredOutput)
    {
      // This is used when the current audio output changes
      if (DesiredOutput != m_CurrentOutputIndex)
      {
        m_CurrentOutputIndex = DesiredOutput;
        ShowCurrentOutputSettings();
      }
    }

    private void ShowCurrentOutputSettings()
    {
      // Off the UI thread, the same method is queued on the UI thread with BeginInvoke, and this
      // call returns without waiting; the queued call then does the refresh.
      if (this.InvokeRequired)
      {
        BeginInvoke(new EventHandlerDisplayUpdate(this.ShowCurrentOutputSettings));
        return;
      }

      // Each control write below raises that control's change event, and this flag makes the
      // loudness and mute handlers send nothing for it.
      m_UpdatingDialog = true;

      if (m_driver.HasDiscreteVolumeControl)
      {
        int DesiredVolume = m_driver.GetCurrentVolumeLevel(m_CurrentOutputIndex);
          
        // A level is applied only if IsValidLevel accepts it; otherwise both the spinner and the
        // cache keep their previous values. NumericUpDown.Value throws when set outside
        // Minimum..Maximum.
        if (m_driver.IsValidLevel(DesiredVolume))
        {
          // The cache is updated together with the spinner. A later Leave or MouseUp then sees no
          // difference and sends no SET command for a value that came from the driver.
          m_CurrentVolumeLevel = DesiredVolume;
          VolumeUpDown.Value = DesiredVolume;
        }
      }

      if (m_driver.HasDiscreteTrebleControl)
      {
        int DesiredTrebleLevel = m_driver.GetCurrentTrebleLevel(m_CurrentOutputIndex);
        
        if (m_driver.IsValidLevel(DesiredTrebleLevel))
        {
          m_CurrentTrebleLevel = DesiredTrebleLevel;
          TrebleUpDown.Value = DesiredTrebleLevel;
        }
      }
      
      if (m_driver.HasDiscreteBassControl)
      {
        int DesiredBassLevel = m_driver.GetCurrentBassLevel(m_CurrentOutputIndex);
        
        if (m_driver.IsValidLevel(DesiredBassLevel))
        {
          m_CurrentBassLevel = DesiredBassLevel;
          BassUpDown.Value = DesiredBassLevel;          
        }
      }

      if (m_driver.HasDiscreteBalanceControl)
      {
        // Balance is read with GetCurrentBalanceValue but checked with the same IsValidLevel as
        // the other levels.
        int DesiredBalanceLevel = m_driver.GetCurrentBalanceValue(m_CurrentOutputIndex);
        
        if (m_driver.IsValidLevel(DesiredBalanceLevel))
        {
          m_CurrentBalanceLevel = DesiredBalanceLevel;
          BalanceUpDown.Value = DesiredBalanceLevel;          
        }
      }
      
      if (m_driver.HasLoudnessControl)
      {
        // Setting Checked to a different value raises CheckedChanged, which reaches LoudnessOn or
        // LoudnessOff; m_UpdatingDialog keeps them from sending.
        Loudness_checkBox.Checked = m_driver.GetCurrentLoudnessState(m_CurrentOutputIndex);
      }

      if (m_driver.HasDiscreteMuteControl)
      {
        Mute_checkBox.Checked = m_driver.GetCurrentMuteState(m_CurrentOutputIndex);
        // Asks for a repaint of the check box after its state was changed from code.
        Mute_checkBox.Invalidate();
      }

      m_UpdatingDialog = false;
    }
    
    
    /// <summary>
    /// Each step handler builds a pulse command for the shown output, adds the output's audio
    /// binding as the INTEGER parameter OUTPUT, and sends its Data. These handlers skip
    /// m_UpdatingDialog because only button clicks reach them. They leave the caches alone, so a
    /// new level reaches the spinner only through a later refresh.
    /// </summary>
    private void VolumeDown(object sender, System.EventArgs e)
    {
      DriverCommand VolumeDownCommand = new DriverCommand((int)CommandID.PULSE_VOL_DOWN
        , Command.PULSE_VOL_DOWN.ToString(), "Volume Down", true);
      VolumeDownCommand.AddStaticParameter("OUTPUT"
        , "INTEGER"
        , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
      m_driver.DataToDriver(VolumeDownCommand.Data);
    }
    private void VolumeUp(object sender, System.EventArgs e)
    {
      DriverCommand VolumeUpCommand = new DriverCommand((int)CommandID.PULSE_VOL_UP
        , Command.PULSE_VOL_UP.ToString(), "Volume Up", true);
      VolumeUpCommand.AddStaticParameter("OUTPUT"
        , "INTEGER"
        , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
      m_driver.DataToDriver(VolumeUpCommand.Data);
    }

    /// <summary>
    /// Built the same way as the volume step handlers, using the treble pulse IDs.
    /// </summary>
    private void TrebleDown(object sender, System.EventArgs e)
    {
      DriverCommand TrebleDownCommand = new DriverCommand((int)CommandID.PULSE_TREBLE_DOWN
        , Command.PULSE_TREBLE_DOWN.ToString(), "Treble Down", true);
      TrebleDownCommand.AddStaticParameter("OUTPUT"
        , "INTEGER"
        , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
      m_driver.DataToDriver(TrebleDownCommand.Data);
    }
    private void TrebleUp(object sender, System.EventArgs e)
    {
      DriverCommand TrebleUpCommand = new DriverCommand((int)CommandID.PULSE_TREBLE_UP
        , Command.PULSE_TREBLE_UP.ToString(), "Treble Up", true);
      TrebleUpCommand.AddStaticParameter("OUTPUT"
        , "INTEGER"
        , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
      m_driver.DataToDriver(TrebleUpCommand.Data);
    }

    private void BassDown(object sender, System.EventArgs e)
    {
      DriverCommand BassDownCommand = new DriverCommand((int)CommandID.PULSE_BASS_DOWN
        , Command.PULSE_BASS_DOWN.ToString(), "Bass Down", true);
      BassDownCommand.AddStaticParameter("OUTPUT"
        , "INTEGER"
        , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
      m_driver.DataToDriver(BassDownCommand.Data);
    }
    private void BassUp(object sender, System.EventArgs e)
    {
      DriverCommand BassUpCommand = new DriverCommand((int)CommandID.PULSE_BASS_UP
        , Command.PULSE_BASS_UP.ToString(), "Bass Up", true);
      BassUpCommand.AddStaticParameter("OUTPUT"
        , "INTEGER"
        , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
      m_driver.DataToDriver(BassUpCommand.Data);
    }

    private void BalanceDown(object sender, System.EventArgs e)
    {
      DriverCommand BalanceDownCommand = new DriverCommand((int)CommandID.PULSE_BALANCE_DOWN
        , Command.PULSE_BALANCE_DOWN.ToString(), "Balance Down", true);
      BalanceDownCommand.AddStaticParameter("OUTPUT"
        , "INTEGER"
        , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
      m_driver.DataToDriver(BalanceDownCommand.Data);
    }
    private void BalanceUp(object sender, System.EventArgs e)
    {
      DriverCommand BalanceUpCommand = new DriverCommand((int)CommandID.PULSE_BALANCE_UP
        , Command.PULSE_BALANCE_UP.ToString(), "Balance Up", true);
      BalanceUpCommand.AddStaticParameter("OUTPUT"
        , "INTEGER"
        , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
      m_driver.DataToDriver(BalanceUpCommand.Data);
    }

    /// <summary>
    /// Reached from Loudness_checkBox_CheckedChanged. The guard drops calls caused by a refresh
    /// writing Checked, so only a user click sends LOUDNESS_ON.
    /// </summary>
    private void LoudnessOn(object sender, System.EventArgs e)
    {
      if (!m_UpdatingDialog)
      {
        DriverCommand LoudnessOnCommand = new DriverCommand((int)CommandID.LOUDNESS_ON
          , Command.LOUDNESS_ON.ToString(), "Loudness On", true);
        LoudnessOnCommand.AddStaticParameter("OUTPUT"
          , "INTEGER"
          , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
        m_driver.DataToDriver(LoudnessOnCommand.Data);
      }
    }
    private void LoudnessOff(object sender, System.EventArgs e)
    {
      if (!m_UpdatingDialog)
      {
        DriverCommand LoudnessOffCommand = new DriverCommand((int)CommandID.LOUDNESS_OFF
          , Command.LOUDNESS_OFF.ToString(), "Loudness Off", true);
        LoudnessOffCommand.AddStaticParameter("OUTPUT"
          , "INTEGER"
          , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
        m_driver.DataToDriver(LoudnessOffCommand.Data);
      }
    }
    private void LoudnessToggle()
    {
    }

    /// <summary>
    /// Reached from Mute_checkBox_CheckedChanged and guarded the same way as the loudness handlers.
    /// </summary>
    private void MuteOn(object sender, System.EventArgs e)
    {
      if (!m_UpdatingDialog)
      {
        DriverCommand MuteOnCommand = new DriverCommand((int)CommandID.MUTE_ON
          , Command.MUTE_ON.ToString(), "Mute On", true);
        MuteOnCommand.AddStaticParameter("OUTPUT"
          , "INTEGER"
          , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
        m_driver.DataToDriver(MuteOnCommand.Data);
      }
    }
    private void MuteOff(object sender, System.EventArgs e)
    {
      if (!m_UpdatingDialog)
      {
        DriverCommand MuteOffCommand = new DriverCommand((int)CommandID.MUTE_OFF
          , Command.MUTE_OFF.ToString(), "Mute Off", true);
        MuteOffCommand.AddStaticParameter("OUTPUT"
          , "INTEGER"
          , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
        m_driver.DataToDriver(MuteOffCommand.Data);
      }
    }
    /// <summary>
    /// Called from MuteToggleButton_Click. It sends MUTE_TOGGLE for the shown output and leaves
    /// Mute_checkBox as it is, so the check box shows the new state only after a refresh.
    /// </summary>
    private void MuteToggle()
    {
      if (!m_UpdatingDialog)
      {
        DriverCommand MuteToggleCommand = new DriverCommand((int)CommandID.MUTE_TOGGLE
          , Command.MUTE_TOGGLE.ToString(), "Mute Toggle", true);
        MuteToggleCommand.AddStaticParameter("OUTPUT"
          , "INTEGER"
          , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
        m_driver.DataToDriver(MuteToggleCommand.Data);
      }
    }
    /// <summary>
    /// Commits the volume spinner; called from its Leave and MouseUp events. Example: the cache is
    /// 40 and the user spins to 45 and clicks away, so 45 != 40 sends SET_VOLUME_LEVEL with LEVEL
    /// 45 and the cache becomes 45. A second Leave at 45 sends nothing. The cache is updated even
    /// when m_UpdatingDialog suppresses the send.
    /// </summary>
    private void VolumeChanged(object sender, System.EventArgs e)
    {
      if (m_CurrentVolumeLevel != (int)VolumeUpDown.Value)
      {
        if (!m_UpdatingDialog)
        {
          DriverCommand VolumeChangedCommand = new DriverCommand((int)CommandID.SET_VOLUME_LEVEL
            , Command.SET_VOLUME_LEVEL.ToString(), "Set Volume", true);
          VolumeChangedCommand.AddStaticParameter("OUTPUT"
            , "INTEGER"
            , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
          // LEVEL carries the spinner's decimal Value as text, next to the OUTPUT binding.
          VolumeChangedCommand.AddStaticParameter("LEVEL"
            , "INTEGER"
            , VolumeUpDown.Value.ToString());
          m_driver.DataToDriver(VolumeChangedCommand.Data);
        }
        m_CurrentVolumeLevel = (int)VolumeUpDown.Value;
      }
    }

    /// <summary>
    /// Same commit logic as VolumeChanged, for treble. This spinner steps by 4 per arrow click, so
    /// one click up from 8 commits LEVEL 12.
    /// </summary>
    private void TrebleChanged(object sender, System.EventArgs e)
    {
      if (m_CurrentTrebleLevel != (int)TrebleUpDown.Value)
      {
        if (!m_UpdatingDialog)
        {
          DriverCommand TrebleChangedCommand = new DriverCommand((int)CommandID.SET_TREBLE_LEVEL
            , Command.SET_TREBLE_LEVEL.ToString(), "Set Treble Level", true);
          TrebleChangedCommand.AddStaticParameter("OUTPUT"
            , "INTEGER"
            , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
          TrebleChangedCommand.AddStaticParameter("LEVEL"
            , "INTEGER"
            , TrebleUpDown.Value.ToString());
          m_driver.DataToDriver(TrebleChangedCommand.Data);
        }
        m_CurrentTrebleLevel = (int)TrebleUpDown.Value;
      }
    }
    private void BassChanged(object sender, System.EventArgs e)
    {
      if (m_CurrentBassLevel != (int)BassUpDown.Value)
      {
        if (!m_UpdatingDialog)
        {
          DriverCommand BassChangedCommand = new DriverCommand((int)CommandID.SET_BASS_LEVEL
            , Command.SET_BASS_LEVEL.ToString(), "Set Bass Level", true);
          BassChangedCommand.AddStaticParameter("OUTPUT"
            , "INTEGER"
            , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
          BassChangedCommand.AddStaticParameter("LEVEL"
            , "INTEGER"
            , BassUpDown.Value.ToString());
          m_driver.DataToDriver(BassChangedCommand.Data);
        }
        m_CurrentBassLevel = (int)BassUpDown.Value;
      }
    }
    
    /// <summary>
    /// The balance spinner sets no Minimum in the designer code, so it keeps the NumericUpDown
    /// default range starting at 0.
    /// </summary>
    private void BalanceChanged(object sender, System.EventArgs e)
    {
      if (m_CurrentBalanceLevel != (int)BalanceUpDown.Value)
      {
        if (!m_UpdatingDialog)
        {
          DriverCommand BalanceChangedCommand = new DriverCommand((int)CommandID.SET_BALANCE
            , Command.SET_BALANCE.ToString(), "Set Balance", true);
          BalanceChangedCommand.AddStaticParameter("OUTPUT"
            , "INTEGER"
            , m_driver.GetOutputAudioBinding(m_CurrentOutputIndex).ToString());
          BalanceChangedCommand.AddStaticParameter("LEVEL"
            , "INTEGER"
            , BalanceUpDown.Value.ToString());
          m_driver.DataToDriver(BalanceChangedCommand.Data);
        }
        m_CurrentBalanceLevel = (int)BalanceUpDown.Value;
      }
    }

    private void Mute_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
    }
    private void Loudness_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
    }
    /// <summary>
    /// Clicking the spinner's arrows changes Value without moving focus, so MouseUp commits right
    /// after the click instead of waiting for Leave.
    /// </summary>
    private void Volume_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      VolumeChanged(sender, e);
    }
    private void Treble_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      TrebleChanged(sender, e);
    }
    private void Bass_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      BassChanged(sender, e);
    }
    private void Balance_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      BalanceChanged(sender, e);
    }

    /// <summary>
    /// Empty: typing or spinning alone sends nothing, and the value goes out on Leave or MouseUp.
    /// </summary>
    private void VolumeUpDown_ValueChanged(object sender, System.EventArgs e)
    {
    }

    private void TrebleUpDown_ValueChanged(object sender, System.EventArgs e)
    {
    }

    private void BassUpDown_ValueChanged(object sender, System.EventArgs e)
    {
    }


    private void BalanceUpDown_ValueChanged(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Runs for user clicks and for refresh writes alike; MuteOn and MuteOff tell the two apart
    /// through m_UpdatingDialog.
    /// </summary>
    private void Mute_checkBox_CheckedChanged(object sender, System.EventArgs e)
    {
      if (Mute_checkBox.Checked)
        MuteOn(sender, e);
      else
        MuteOff(sender, e);
    }

    private void Loudness_checkBox_CheckedChanged(object sender, System.EventArgs e)
    {
      if (Loudness_checkBox.Checked)
        LoudnessOn(sender, e);
      else
        LoudnessOff(sender, e);
    }

    /// <summary>
    /// The toggle button holds no state in the dialog; the result shows up only when the driver's
    /// state is read back.
    /// </summary>
    private void MuteToggleButton_Click(object sender, System.EventArgs e)
    {
      MuteToggle();
    }
	}
}
