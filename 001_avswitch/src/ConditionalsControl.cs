/*
 * Lets a user build one condition on an audio/video switch output and reports it each time it
 * changes. The constructor that takes a driver fills the output and input lists from that driver
 * and sets default values. Load then selects the input-connection group and enables only the radio
 * buttons the driver supports. Each radio click, combo change or spin-box change calls
 * DisplayCurrentConditions, which reads the active group's controls, builds a DriverConditional
 * with a description and binding parameters, and raises CodeItemChanged through Send.
 * m_ReadyToDisplay blocks that path until the constructor has finished filling the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;

namespace avswitch
{
	/// <summary>
	/// Hosted as an ICodeItemControl; m_type decides whether the emitted text starts with If or
	/// While.
	/// </summary>
	public class ConditionalsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		/// <summary>
		/// Identifies the active condition group. RB_UNKNOWN comes from an unrecognized radio tag
		/// and disables every group, and this control never produces RB_SENSING.
		/// </summary>
		enum RadioButtonTypes { RB_UNKNOWN, RB_CONNECTION, RB_VOLUME, RB_TREBLE, RB_BASS, RB_BALANCE, RB_LOUDNESS, RB_MUTE, RB_SENSING };

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		private Quasario.Common.Driver.C4Button radioLoudness;
		private Quasario.Common.Driver.C4Button radioBalance;
		private System.Windows.Forms.ComboBox comboBalance;
		private System.Windows.Forms.NumericUpDown numericBalance;
		private Quasario.Common.Driver.C4Button radioBass;
		private System.Windows.Forms.ComboBox comboBass;
		private System.Windows.Forms.NumericUpDown numericBass;
		private Quasario.Common.Driver.C4Button radioTreble;
		private System.Windows.Forms.ComboBox comboTreble;
		private System.Windows.Forms.NumericUpDown numericTreble;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox listOutputs;
		private System.Windows.Forms.ComboBox condInput;
		private Quasario.Common.Driver.C4Button radioInput;
		private System.Windows.Forms.ComboBox comboInputs;
		private Quasario.Common.Driver.C4Button radioVolume;
		private System.Windows.Forms.NumericUpDown numericVolume;
		private System.Windows.Forms.ComboBox comboVolume;
		private System.Windows.Forms.Label CurInputLabel;
		private System.Windows.Forms.Label CurVolumeLabel;
		private System.Windows.Forms.Label CurTrebleLable;
		private System.Windows.Forms.Label CurBassLabel;
		private System.Windows.Forms.Label CurBalanceLabel;
		private System.Windows.Forms.Label CurLoudnessLabel;
		private System.Windows.Forms.ComboBox LoudnessStateCombo;
		private Quasario.Common.Driver.C4Button radioMute;
		private System.Windows.Forms.Label CurMuteLabel;
		private System.Windows.Forms.ComboBox MuteStateCombo;
		private System.Windows.Forms.ComboBox OutputType_comboBox;

		/// <summary>
		/// Null only with the parameterless constructor, in which case Load returns early and no
		/// condition is ever built.
		/// </summary>
		private readonly Driver				m_driver;
		private readonly CodeItemType 		m_type;
		/// <summary>
		/// Starts on the input-connection group, the same group Load selects.
		/// </summary>
		private RadioButtonTypes		m_CurRadioSelection = RadioButtonTypes.RB_CONNECTION;
		/// <summary>
		/// False until the driver constructor finishes. Setting SelectedIndex and Value in that
		/// constructor fires ComboState_changed, and this flag keeps those early events from
		/// building conditions from half-filled lists.
		/// </summary>
		private bool					m_ReadyToDisplay;

		private bool					m_UseAudioConnection = true;	// Selects audio or video bindings for the connection.

		/// <summary>
		/// Indexed by a comparison combo's SelectedIndex, so its order must match the six operator
		/// items "=", "!=", "&lt;", "&lt;=", "&gt;", "&gt;="; for example, index 3 appends "LESS
		/// than or EQUAL to ".
		/// </summary>
		private string[] CompareTypeStrings = new string[] { "EQUAL to ", "NOT EQUAL to ", "LESS than ", "LESS than or EQUAL to ", "GREATER than ", "GREATER than or EQUAL to "};

		public event CodeItemChangedEventHandler CodeItemChanged;
		/// <summary>
		/// Starting value for the four level spin boxes, which replaces the designer's value of 1.
		/// </summary>
		private const int		c_DefaultLevelValue = 50;
		/// <summary>
		/// Without a driver, m_ReadyToDisplay stays false and the lists stay empty, so no condition
		/// is ever emitted.
		/// </summary>
		public ConditionalsControl()
		{
			m_driver = null;
			m_type = CodeItemType.Conditional;
			m_ReadyToDisplay = false;

			InitializeComponent();
		}


		public ConditionalsControl(Driver driver, CodeItemType type)
		{
			m_driver = driver;
			m_type = type;
			m_ReadyToDisplay = false;

			InitializeComponent();

			// If the driver is not initialized, the lists stay empty and m_ReadyToDisplay stays
			// false, so the control never emits a condition.
			if (m_driver.HasBeenInitialized)
			{

				///Clear out item lists
				listOutputs.ResetText();
				//Add outputs
				for (short it = 0; it < m_driver.OutputCount; ++it)
				{
					string str = m_driver.GetOutputName(it);
					listOutputs.Items.Add(str);
				}

				condInput.SelectedIndex = 0;
				// An output is selected only when one exists; with zero outputs, SelectedItem
				// stays null and DisplayCurrentConditions returns early.
				if (m_driver.OutputCount > 0)
				{
					listOutputs.SelectedIndex = 0;
				}

				comboInputs.ResetText();
				// Index 0 is a "Disconnected" entry, so each real input sits one slot above its
				// driver index. DisplayCurrentConditions subtracts 1, which gives -1 for
				// Disconnected and driver input 2 for list index 3.
				comboInputs.Items.Add("Disconnected");
				for (short it = 0; it < m_driver.InputCount; ++it)
				{
					string str = m_driver.GetInputName(it);
					comboInputs.Items.Add(str);
				}
				comboInputs.SelectedIndex = 0;

				LoudnessStateCombo.SelectedIndex = 0;
				MuteStateCombo.SelectedIndex = 0;

				comboVolume.SelectedIndex = 0;
				comboTreble.SelectedIndex = 0;
				comboBass.SelectedIndex = 0;
				comboBalance.SelectedIndex = 0;

				numericVolume.Value = c_DefaultLevelValue;
				numericTreble.Value = c_DefaultLevelValue;
				numericBass.Value = c_DefaultLevelValue;
				numericBalance.Value = c_DefaultLevelValue;

				// Audio is used when supported. Otherwise video is used if supported:
				// SupportsAudio false and SupportsVideo true give !true, which is false, so video.
				// A driver with neither falls back to audio.
				if ( m_driver.SupportsAudio )
				{
					m_UseAudioConnection = true;
				}
				else
				{
					m_UseAudioConnection = ! m_driver.SupportsVideo;
				}

				// Index 0 is Audio and 1 is Video, the same mapping OutputType_combo_IndexChanged
				// uses. This assignment fires that handler, but m_ReadyToDisplay is still false,
				// so nothing is emitted.
				OutputType_comboBox.SelectedIndex = m_UseAudioConnection ? 0 : 1;
				// Hidden and disabled when the driver cannot switch audio and video separately,
				// which leaves the computed default in force.
				if ( (m_driver.CanSwitchSeparately == false) )
				{
					OutputType_comboBox.Visible = false;
					OutputType_comboBox.Enabled = false;

				}


				// Set last so that events raised by the assignments above were ignored.
				m_ReadyToDisplay = true;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionalsControl));
			this.radioLoudness = new Quasario.Common.Driver.C4Button();
			this.radioBalance = new Quasario.Common.Driver.C4Button();
			this.comboBalance = new System.Windows.Forms.ComboBox();
			this.numericBalance = new System.Windows.Forms.NumericUpDown();
			this.radioBass = new Quasario.Common.Driver.C4Button();
			this.comboBass = new System.Windows.Forms.ComboBox();
			this.numericBass = new System.Windows.Forms.NumericUpDown();
			this.radioTreble = new Quasario.Common.Driver.C4Button();
			this.comboTreble = new System.Windows.Forms.ComboBox();
			this.numericTreble = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.listOutputs = new System.Windows.Forms.ComboBox();
			this.condInput = new System.Windows.Forms.ComboBox();
			this.radioInput = new Quasario.Common.Driver.C4Button();
			this.comboInputs = new System.Windows.Forms.ComboBox();
			this.radioVolume = new Quasario.Common.Driver.C4Button();
			this.numericVolume = new System.Windows.Forms.NumericUpDown();
			this.comboVolume = new System.Windows.Forms.ComboBox();
			this.CurInputLabel = new System.Windows.Forms.Label();
			this.CurVolumeLabel = new System.Windows.Forms.Label();
			this.CurTrebleLable = new System.Windows.Forms.Label();
			this.CurBassLabel = new System.Windows.Forms.Label();
			this.CurBalanceLabel = new System.Windows.Forms.Label();
			this.CurLoudnessLabel = new System.Windows.Forms.Label();
			this.LoudnessStateCombo = new System.Windows.Forms.ComboBox();
			this.radioMute = new Quasario.Common.Driver.C4Button();
			this.CurMuteLabel = new System.Windows.Forms.Label();
			this.MuteStateCombo = new System.Windows.Forms.ComboBox();
			this.OutputType_comboBox = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.numericBalance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericBass)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTreble)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericVolume)).BeginInit();
			this.SuspendLayout();
			// 
			// radioLoudness
			// 
			this.radioLoudness.BackColor = System.Drawing.Color.Transparent;
			this.radioLoudness.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioLoudness.Depress = ((System.Drawing.Image)(resources.GetObject("radioLoudness.Depress")));
			this.radioLoudness.Disabled = ((System.Drawing.Image)(resources.GetObject("radioLoudness.Disabled")));
			this.radioLoudness.Hover = ((System.Drawing.Image)(resources.GetObject("radioLoudness.Hover")));
			this.radioLoudness.Image = ((System.Drawing.Image)(resources.GetObject("radioLoudness.Image")));
			this.radioLoudness.Location = new System.Drawing.Point(16, 208);
			this.radioLoudness.Name = "radioLoudness";
			this.radioLoudness.Normal = ((System.Drawing.Image)(resources.GetObject("radioLoudness.Normal")));
			this.radioLoudness.Selected = ((System.Drawing.Image)(resources.GetObject("radioLoudness.Selected")));
			this.radioLoudness.Size = new System.Drawing.Size(24, 24);
			this.radioLoudness.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.radioLoudness.Style = Quasario.Common.Driver.C4Style.Check;
			this.radioLoudness.TabIndex = 108;
			this.radioLoudness.Tag = "CurrentLoudness_radio";
			this.radioLoudness.UseVisualStyleBackColor = false;
			this.radioLoudness.Click += new System.EventHandler(this.SelectionRadioButtons_selected);
			// 
			// radioBalance
			// 
			this.radioBalance.BackColor = System.Drawing.Color.Transparent;
			this.radioBalance.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioBalance.Depress = ((System.Drawing.Image)(resources.GetObject("radioBalance.Depress")));
			this.radioBalance.Disabled = ((System.Drawing.Image)(resources.GetObject("radioBalance.Disabled")));
			this.radioBalance.Hover = ((System.Drawing.Image)(resources.GetObject("radioBalance.Hover")));
			this.radioBalance.Image = ((System.Drawing.Image)(resources.GetObject("radioBalance.Image")));
			this.radioBalance.Location = new System.Drawing.Point(16, 176);
			this.radioBalance.Name = "radioBalance";
			this.radioBalance.Normal = ((System.Drawing.Image)(resources.GetObject("radioBalance.Normal")));
			this.radioBalance.Selected = ((System.Drawing.Image)(resources.GetObject("radioBalance.Selected")));
			this.radioBalance.Size = new System.Drawing.Size(24, 24);
			this.radioBalance.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.radioBalance.Style = Quasario.Common.Driver.C4Style.Check;
			this.radioBalance.TabIndex = 100;
			this.radioBalance.Tag = "CurrentBalance_radio";
			this.radioBalance.UseVisualStyleBackColor = false;
			this.radioBalance.Click += new System.EventHandler(this.SelectionRadioButtons_selected);
			// 
			// comboBalance
			// 
			this.comboBalance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBalance.Items.AddRange(new object[] {
																											 "=",
																											 "!=",
																											 "<",
																											 "<=",
																											 ">",
																											 ">="});
			this.comboBalance.Location = new System.Drawing.Point(160, 176);
			this.comboBalance.Name = "comboBalance";
			this.comboBalance.Size = new System.Drawing.Size(56, 21);
			this.comboBalance.TabIndex = 98;
			this.comboBalance.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// numericBalance
			// 
			this.numericBalance.Location = new System.Drawing.Point(240, 176);
			this.numericBalance.Name = "numericBalance";
			this.numericBalance.Size = new System.Drawing.Size(56, 20);
			this.numericBalance.TabIndex = 97;
			this.numericBalance.ValueChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// radioBass
			// 
			this.radioBass.BackColor = System.Drawing.Color.Transparent;
			this.radioBass.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioBass.Depress = ((System.Drawing.Image)(resources.GetObject("radioBass.Depress")));
			this.radioBass.Disabled = ((System.Drawing.Image)(resources.GetObject("radioBass.Disabled")));
			this.radioBass.Hover = ((System.Drawing.Image)(resources.GetObject("radioBass.Hover")));
			this.radioBass.Image = ((System.Drawing.Image)(resources.GetObject("radioBass.Image")));
			this.radioBass.Location = new System.Drawing.Point(16, 144);
			this.radioBass.Name = "radioBass";
			this.radioBass.Normal = ((System.Drawing.Image)(resources.GetObject("radioBass.Normal")));
			this.radioBass.Selected = ((System.Drawing.Image)(resources.GetObject("radioBass.Selected")));
			this.radioBass.Size = new System.Drawing.Size(24, 24);
			this.radioBass.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.radioBass.Style = Quasario.Common.Driver.C4Style.Check;
			this.radioBass.TabIndex = 99;
			this.radioBass.Tag = "CurrentBass_radio";
			this.radioBass.UseVisualStyleBackColor = false;
			this.radioBass.Click += new System.EventHandler(this.SelectionRadioButtons_selected);
			// 
			// comboBass
			// 
			this.comboBass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBass.Items.AddRange(new object[] {
																										"=",
																										"!=",
																										"<",
																										"<=",
																										">",
																										">="});
			this.comboBass.Location = new System.Drawing.Point(160, 144);
			this.comboBass.Name = "comboBass";
			this.comboBass.Size = new System.Drawing.Size(56, 21);
			this.comboBass.TabIndex = 97;
			this.comboBass.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// numericBass
			// 
			this.numericBass.Location = new System.Drawing.Point(240, 144);
			this.numericBass.Name = "numericBass";
			this.numericBass.Size = new System.Drawing.Size(56, 20);
			this.numericBass.TabIndex = 96;
			this.numericBass.Value = new System.Decimal(new int[] {
																															1,
																															0,
																															0,
																															0});
			this.numericBass.ValueChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// radioTreble
			// 
			this.radioTreble.BackColor = System.Drawing.Color.Transparent;
			this.radioTreble.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioTreble.Depress = ((System.Drawing.Image)(resources.GetObject("radioTreble.Depress")));
			this.radioTreble.Disabled = ((System.Drawing.Image)(resources.GetObject("radioTreble.Disabled")));
			this.radioTreble.Hover = ((System.Drawing.Image)(resources.GetObject("radioTreble.Hover")));
			this.radioTreble.Image = ((System.Drawing.Image)(resources.GetObject("radioTreble.Image")));
			this.radioTreble.Location = new System.Drawing.Point(16, 112);
			this.radioTreble.Name = "radioTreble";
			this.radioTreble.Normal = ((System.Drawing.Image)(resources.GetObject("radioTreble.Normal")));
			this.radioTreble.Selected = ((System.Drawing.Image)(resources.GetObject("radioTreble.Selected")));
			this.radioTreble.Size = new System.Drawing.Size(24, 24);
			this.radioTreble.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.radioTreble.Style = Quasario.Common.Driver.C4Style.Check;
			this.radioTreble.TabIndex = 98;
			this.radioTreble.Tag = "CurrentTreble_radio";
			this.radioTreble.UseVisualStyleBackColor = false;
			this.radioTreble.Click += new System.EventHandler(this.SelectionRadioButtons_selected);
			// 
			// comboTreble
			// 
			this.comboTreble.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTreble.Items.AddRange(new object[] {
																										"=",
																										"!=",
																										"<",
																										"<=",
																										">",
																										">="});
			this.comboTreble.Location = new System.Drawing.Point(160, 112);
			this.comboTreble.Name = "comboTreble";
			this.comboTreble.Size = new System.Drawing.Size(56, 21);
			this.comboTreble.TabIndex = 96;
			this.comboTreble.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// numericTreble
			// 
			this.numericTreble.Location = new System.Drawing.Point(240, 112);
			this.numericTreble.Name = "numericTreble";
			this.numericTreble.Size = new System.Drawing.Size(56, 20);
			this.numericTreble.TabIndex = 95;
			this.numericTreble.ValueChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(51, 13);
			this.label1.TabIndex = 118;
			this.label1.Text = "Outputs";
			// 
			// listOutputs
			//
			this.listOutputs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.listOutputs.Location = new System.Drawing.Point(96, 16);
			this.listOutputs.MaxDropDownItems = 16;
			this.listOutputs.Name = "listOutputs";
			this.listOutputs.Size = new System.Drawing.Size(112, 21);
			this.listOutputs.TabIndex = 117;
			this.listOutputs.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// condInput
			// 
			this.condInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.condInput.Items.AddRange(new object[] {
																											  "=",
																											  "!="});
			this.condInput.Location = new System.Drawing.Point(160, 48);
			this.condInput.Name = "condInput";
			this.condInput.Size = new System.Drawing.Size(40, 21);
			this.condInput.TabIndex = 85;
			this.condInput.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// radioInput
			// 
			this.radioInput.BackColor = System.Drawing.Color.Transparent;
			this.radioInput.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioInput.Depress = ((System.Drawing.Image)(resources.GetObject("radioInput.Depress")));
			this.radioInput.Disabled = ((System.Drawing.Image)(resources.GetObject("radioInput.Disabled")));
			this.radioInput.Hover = ((System.Drawing.Image)(resources.GetObject("radioInput.Hover")));
			this.radioInput.Image = ((System.Drawing.Image)(resources.GetObject("radioInput.Image")));
			this.radioInput.Location = new System.Drawing.Point(16, 48);
			this.radioInput.Name = "radioInput";
			this.radioInput.Normal = ((System.Drawing.Image)(resources.GetObject("radioInput.Normal")));
			this.radioInput.Selected = ((System.Drawing.Image)(resources.GetObject("radioInput.Selected")));
			this.radioInput.Size = new System.Drawing.Size(24, 24);
			this.radioInput.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.radioInput.Style = Quasario.Common.Driver.C4Style.Check;
			this.radioInput.TabIndex = 83;
			this.radioInput.Tag = "CurrentInput_radio";
			this.radioInput.UseVisualStyleBackColor = false;
			this.radioInput.Click += new System.EventHandler(this.SelectionRadioButtons_selected);
			// 
			// comboInputs
			// 
			this.comboInputs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboInputs.Location = new System.Drawing.Point(208, 48);
			this.comboInputs.Name = "comboInputs";
			this.comboInputs.Size = new System.Drawing.Size(88, 21);
			this.comboInputs.TabIndex = 82;
			this.comboInputs.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// radioVolume
			// 
			this.radioVolume.BackColor = System.Drawing.Color.Transparent;
			this.radioVolume.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioVolume.Depress = ((System.Drawing.Image)(resources.GetObject("radioVolume.Depress")));
			this.radioVolume.Disabled = ((System.Drawing.Image)(resources.GetObject("radioVolume.Disabled")));
			this.radioVolume.Hover = ((System.Drawing.Image)(resources.GetObject("radioVolume.Hover")));
			this.radioVolume.Image = ((System.Drawing.Image)(resources.GetObject("radioVolume.Image")));
			this.radioVolume.Location = new System.Drawing.Point(16, 80);
			this.radioVolume.Name = "radioVolume";
			this.radioVolume.Normal = ((System.Drawing.Image)(resources.GetObject("radioVolume.Normal")));
			this.radioVolume.Selected = ((System.Drawing.Image)(resources.GetObject("radioVolume.Selected")));
			this.radioVolume.Size = new System.Drawing.Size(24, 24);
			this.radioVolume.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.radioVolume.Style = Quasario.Common.Driver.C4Style.Check;
			this.radioVolume.TabIndex = 83;
			this.radioVolume.Tag = "CurrentVolume_radio";
			this.radioVolume.UseVisualStyleBackColor = false;
			this.radioVolume.Click += new System.EventHandler(this.SelectionRadioButtons_selected);
			// 
			// numericVolume
			// 
			this.numericVolume.Location = new System.Drawing.Point(240, 80);
			this.numericVolume.Name = "numericVolume";
			this.numericVolume.Size = new System.Drawing.Size(56, 20);
			this.numericVolume.TabIndex = 82;
			this.numericVolume.Value = new System.Decimal(new int[] {
																															1,
																															0,
																															0,
																															0});
			this.numericVolume.ValueChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// comboVolume
			// 
			this.comboVolume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboVolume.Items.AddRange(new object[] {
																											"=",
																											"!=",
																											"<",
																											"<=",
																											">",
																											">="});
			this.comboVolume.Location = new System.Drawing.Point(160, 80);
			this.comboVolume.Name = "comboVolume";
			this.comboVolume.Size = new System.Drawing.Size(56, 21);
			this.comboVolume.TabIndex = 81;
			this.comboVolume.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// CurInputLabel
			// 
			this.CurInputLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CurInputLabel.Location = new System.Drawing.Point(48, 48);
			this.CurInputLabel.Name = "CurInputLabel";
			this.CurInputLabel.Size = new System.Drawing.Size(88, 23);
			this.CurInputLabel.TabIndex = 124;
			this.CurInputLabel.Text = "Current Input is";
			this.CurInputLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CurVolumeLabel
			// 
			this.CurVolumeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CurVolumeLabel.Location = new System.Drawing.Point(48, 80);
			this.CurVolumeLabel.Name = "CurVolumeLabel";
			this.CurVolumeLabel.Size = new System.Drawing.Size(104, 23);
			this.CurVolumeLabel.TabIndex = 125;
			this.CurVolumeLabel.Text = "Current Volume is";
			this.CurVolumeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CurTrebleLable
			// 
			this.CurTrebleLable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CurTrebleLable.Location = new System.Drawing.Point(48, 112);
			this.CurTrebleLable.Name = "CurTrebleLable";
			this.CurTrebleLable.Size = new System.Drawing.Size(100, 23);
			this.CurTrebleLable.TabIndex = 126;
			this.CurTrebleLable.Text = "CurrentTreble is";
			this.CurTrebleLable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CurBassLabel
			// 
			this.CurBassLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CurBassLabel.Location = new System.Drawing.Point(48, 152);
			this.CurBassLabel.Name = "CurBassLabel";
			this.CurBassLabel.Size = new System.Drawing.Size(88, 23);
			this.CurBassLabel.TabIndex = 127;
			this.CurBassLabel.Text = "Current Bass is";
			// 
			// CurBalanceLabel
			// 
			this.CurBalanceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CurBalanceLabel.Location = new System.Drawing.Point(48, 176);
			this.CurBalanceLabel.Name = "CurBalanceLabel";
			this.CurBalanceLabel.Size = new System.Drawing.Size(104, 23);
			this.CurBalanceLabel.TabIndex = 128;
			this.CurBalanceLabel.Text = "Current Balance is";
			this.CurBalanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CurLoudnessLabel
			// 
			this.CurLoudnessLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CurLoudnessLabel.Location = new System.Drawing.Point(48, 208);
			this.CurLoudnessLabel.Name = "CurLoudnessLabel";
			this.CurLoudnessLabel.Size = new System.Drawing.Size(152, 23);
			this.CurLoudnessLabel.TabIndex = 129;
			this.CurLoudnessLabel.Text = "Current Loudness State is";
			this.CurLoudnessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LoudnessStateCombo
			// 
			this.LoudnessStateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LoudnessStateCombo.Items.AddRange(new object[] {
																															 "Off",
																															 "On"});
			this.LoudnessStateCombo.Location = new System.Drawing.Point(224, 208);
			this.LoudnessStateCombo.Name = "LoudnessStateCombo";
			this.LoudnessStateCombo.Size = new System.Drawing.Size(72, 21);
			this.LoudnessStateCombo.TabIndex = 130;
			this.LoudnessStateCombo.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);
			// 
			// radioMute
			// 
			this.radioMute.BackColor = System.Drawing.Color.Transparent;
			this.radioMute.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.radioMute.Depress = ((System.Drawing.Image)(resources.GetObject("radioMute.Depress")));
			this.radioMute.Disabled = ((System.Drawing.Image)(resources.GetObject("radioMute.Disabled")));
			this.radioMute.Hover = ((System.Drawing.Image)(resources.GetObject("radioMute.Hover")));
			this.radioMute.Image = ((System.Drawing.Image)(resources.GetObject("radioMute.Image")));
			this.radioMute.Location = new System.Drawing.Point(16, 240);
			this.radioMute.Name = "radioMute";
			this.radioMute.Normal = ((System.Drawing.Image)(resources.GetObject("radioMute.Normal")));
			this.radioMute.Selected = ((System.Drawing.Image)(resources.GetObject("radioMute.Selected")));
			this.radioMute.Size = new System.Drawing.Size(24, 24);
			this.radioMute.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.radioMute.Style = Quasario.Common.Driver.C4Style.Check;
			this.radioMute.TabIndex = 131;
			this.radioMute.Tag = "CurrentMute_radio";
			this.radioMute.UseVisualStyleBackColor = false;
			this.radioMute.Click += new System.EventHandler(this.SelectionRadioButtons_selected);
			// 
			// CurMuteLabel
			// 
			this.CurMuteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CurMuteLabel.Location = new System.Drawing.Point(48, 240);
			this.CurMuteLabel.Name = "CurMuteLabel";
			this.CurMuteLabel.Size = new System.Drawing.Size(136, 23);
			this.CurMuteLabel.TabIndex = 132;
			this.CurMuteLabel.Text = "Current Mute State is";
			this.CurMuteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MuteStateCombo
			// 
			this.MuteStateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.MuteStateCombo.Items.AddRange(new object[] {
																														 "Off",
																														 "On"});
			this.MuteStateCombo.Location = new System.Drawing.Point(224, 240);
			this.MuteStateCombo.Name = "MuteStateCombo";
			this.MuteStateCombo.Size = new System.Drawing.Size(72, 21);
			this.MuteStateCombo.TabIndex = 133;
			this.MuteStateCombo.SelectedIndexChanged += new System.EventHandler(this.ComboState_changed);

			// 
			// OutputType_comboBox
			// 
			this.OutputType_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OutputType_comboBox.Items.AddRange(new object[] {
																															"Audio",
																															"Video"});
			this.OutputType_comboBox.Location = new System.Drawing.Point(216, 16);
			this.OutputType_comboBox.Name = "OutputType_comboBox";
			this.OutputType_comboBox.Size = new System.Drawing.Size(80, 21);
			this.OutputType_comboBox.TabIndex = 134;
			this.OutputType_comboBox.SelectedIndexChanged += new System.EventHandler(this.OutputType_combo_IndexChanged);

			// 
			// ConditionalsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.OutputType_comboBox);
			this.Controls.Add(this.MuteStateCombo);
			this.Controls.Add(this.CurMuteLabel);
			this.Controls.Add(this.radioMute);
			this.Controls.Add(this.LoudnessStateCombo);
			this.Controls.Add(this.CurLoudnessLabel);
			this.Controls.Add(this.CurBalanceLabel);
			this.Controls.Add(this.CurBassLabel);
			this.Controls.Add(this.CurTrebleLable);
			this.Controls.Add(this.CurVolumeLabel);
			this.Controls.Add(this.CurInputLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listOutputs);
			this.Controls.Add(this.radioInput);
			this.Controls.Add(this.condInput);
			this.Controls.Add(this.comboInputs);
			this.Controls.Add(this.radioVolume);
			this.Controls.Add(this.comboVolume);
			this.Controls.Add(this.numericVolume);
			this.Controls.Add(this.radioTreble);
			this.Controls.Add(this.comboTreble);
			this.Controls.Add(this.numericTreble);
			this.Controls.Add(this.radioBass);
			this.Controls.Add(this.comboBass);
			this.Controls.Add(this.numericBass);
			this.Controls.Add(this.radioBalance);
			this.Controls.Add(this.comboBalance);
			this.Controls.Add(this.numericBalance);
			this.Controls.Add(this.radioLoudness);
			this.Name = "ConditionalsControl";
			this.Size = new System.Drawing.Size(368, 352);
			this.Load += new System.EventHandler(this.Load_ConditionalsControl);
			((System.ComponentModel.ISupportInitialize)(this.numericBalance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericBass)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTreble)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericVolume)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Raises CodeItemChanged with the item type, the text and the conditional's Data. Does
		/// nothing when there is no subscriber or no conditional.
		/// </summary>
		private void Send(DriverConditional conditional, string text)
		{
			if (conditional != null && CodeItemChanged != null)
			{
				CodeItemChanged(m_type, text, conditional.Data);
			}
		}


		/// <summary>
		/// Loop items start with "While" and every other type with "If", followed by a space and
		/// the conditional's RawDescription.
		/// </summary>
		private string Prepend(DriverConditional conditional)
		{
			return (((m_type==CodeItemType.Loop) ? "While" : "If") + " " + conditional.RawDescription);
		}

#region Event Source Methods from the Designer
		/// <summary>
		/// Selects the input-connection group and enables only its controls. Enables each other
		/// radio button only if the driver reports a discrete control for it, then emits the first
		/// condition. The input button is never disabled here.
		/// </summary>
		private void Load_ConditionalsControl(object sender, System.EventArgs e)
		{
			if (m_driver == null)
				return;
			radioInput.Checked = true;
			m_CurRadioSelection = RadioButtonTypes.RB_CONNECTION;

			EnableCurrentItems();

			radioVolume.Enabled = m_driver.HasDiscreteVolumeControl;
			radioTreble.Enabled = m_driver.HasDiscreteTrebleControl;
			radioBass.Enabled   = m_driver.HasDiscreteBassControl;
			radioBalance.Enabled = m_driver.HasDiscreteBalanceControl;
			radioLoudness.Enabled = m_driver.HasDiscreteLoudnessControl;
			radioMute.Enabled = m_driver.HasDiscreteMuteControl;

			DisplayCurrentConditions();
		}


		/// <summary>
		/// Enables only the group matching m_CurRadioSelection and disables all others; RB_UNKNOWN
		/// leaves every group disabled.
		/// </summary>
		private void EnableCurrentItems()
		{
			EnableInputItems   ( m_CurRadioSelection == RadioButtonTypes.RB_CONNECTION);
			EnableVolumeItems  ( m_CurRadioSelection == RadioButtonTypes.RB_VOLUME);
			EnableTrebleItems  ( m_CurRadioSelection == RadioButtonTypes.RB_TREBLE);
			EnableBassItems    ( m_CurRadioSelection == RadioButtonTypes.RB_BASS);
			EnableBalanceItems ( m_CurRadioSelection == RadioButtonTypes.RB_BALANCE);
			EnableLoudnessItems( m_CurRadioSelection == RadioButtonTypes.RB_LOUDNESS);
			EnableMuteItems    ( m_CurRadioSelection == RadioButtonTypes.RB_MUTE);

			// Requests a repaint so the changed enabled states are redrawn.
			this.Invalidate();
		}


		private void EnableInputItems(bool EnableIt)
		{
			CurInputLabel.Enabled = EnableIt;
			condInput.Enabled     = EnableIt;
			comboInputs.Enabled   = EnableIt;
		}


		private void EnableVolumeItems(bool EnableIt)
		{
			CurVolumeLabel.Enabled = EnableIt;
			comboVolume.Enabled    = EnableIt;
			numericVolume.Enabled  = EnableIt;
		}


		private void EnableTrebleItems(bool EnableIt)
		{
			CurTrebleLable.Enabled = EnableIt;
			comboTreble.Enabled    = EnableIt;
			numericTreble.Enabled  = EnableIt;
		}


		private void EnableBassItems(bool EnableIt)
		{
			CurBassLabel.Enabled = EnableIt;
			comboBass.Enabled    = EnableIt;
			numericBass.Enabled  = EnableIt;
		}


		private void EnableBalanceItems(bool EnableIt)
		{
			CurBalanceLabel.Enabled = EnableIt;
			comboBalance.Enabled    = EnableIt;
			numericBalance.Enabled  = EnableIt;
		}


		private void EnableLoudnessItems(bool EnableIt)
		{
			CurLoudnessLabel.Enabled = EnableIt;
			LoudnessStateCombo.Enabled = EnableIt;
		}


		private void EnableMuteItems(bool EnableIt)
		{
			CurMuteLabel.Enabled  = EnableIt;
			MuteStateCombo.Enabled = EnableIt;
		}



		/// <summary>
		/// Maps the clicked button's Tag string to a group. The tags are set in
		/// InitializeComponent, so renaming one there without changing the matching comparison here
		/// makes that button yield RB_UNKNOWN.
		/// </summary>
		private void SelectionRadioButtons_selected(object sender, System.EventArgs e)
		{
			RadioButtonTypes newSelection = RadioButtonTypes.RB_UNKNOWN;

			RadioButton r = sender as RadioButton;

			if (r.Tag.ToString() == "CurrentInput_radio")
			{
				newSelection = RadioButtonTypes.RB_CONNECTION;
			}
			else if (r.Tag.ToString() == "CurrentVolume_radio")
			{
				newSelection = RadioButtonTypes.RB_VOLUME;
			}
			else if (r.Tag.ToString() == "CurrentTreble_radio")
			{
				newSelection = RadioButtonTypes.RB_TREBLE;
			}
			else if (r.Tag.ToString() == "CurrentBass_radio")
			{
				newSelection = RadioButtonTypes.RB_BASS;
			}
			else if (r.Tag.ToString() == "CurrentBalance_radio")
			{
				newSelection = RadioButtonTypes.RB_BALANCE;
			}
			else if (r.Tag.ToString() == "CurrentLoudness_radio")
			{
				newSelection = RadioButtonTypes.RB_LOUDNESS;
			}
			else if (r.Tag.ToString() == "CurrentMute_radio")
			{
				newSelection = RadioButtonTypes.RB_MUTE;
			}

			// Rebuilds only on a real change, so clicking the already active button emits nothing.
			if (newSelection != m_CurRadioSelection)
			{
				m_CurRadioSelection = newSelection;
				
				EnableCurrentItems();
				DisplayCurrentConditions();
			}
		}

		/// <summary>
		/// Shared by every combo and spin box, so any edit re-emits the condition, even an edit to
		/// a group that is not active.
		/// </summary>
		private void ComboState_changed(object sender, System.EventArgs e)
		{
			DisplayCurrentConditions();
		}

		/// <summary>
		/// Builds the active group's condition from the current control values and sends it. Emits
		/// nothing before initialization, when no output is selected, or when no Conditional was
		/// chosen.
		/// </summary>
		private void DisplayCurrentConditions()
		{
			if (m_ReadyToDisplay)
			{
				///figure out current output
				if (listOutputs.SelectedItem == null)//throw everything away if nothing selected
				{
					return;
				}
				string outputName = listOutputs.SelectedItem.ToString();

				Conditional newCond = Conditional.CONDITION_UNKNOWN;
				string newDesc = "";
				string parameterValue1 = null;
				string parameterValue2 = null;

				// Chooses audio or video bindings by m_UseAudioConnection. The input index is
				// shifted by one for the Disconnected entry, so Disconnected asks the driver for
				// index -1.
				int connectionBindingId = m_UseAudioConnection ?
										  m_driver.GetOutputAudioBinding(listOutputs.SelectedIndex):
										  m_driver.GetOutputVideoBinding(listOutputs.SelectedIndex);
				int inputBindingId = m_UseAudioConnection ?
									 m_driver.GetInputAudioBinding(comboInputs.SelectedIndex-1):
									 m_driver.GetInputVideoBinding(comboInputs.SelectedIndex-1);

				switch (m_CurRadioSelection)
				{
					case RadioButtonTypes.RB_CONNECTION:
						// check which input
						parameterValue2 = comboInputs.SelectedItem.ToString();
						// condInput holds only "=" and "!=", so cases 0 and 1 cover it;
						// parameterValue2 is used only in the description.
						switch (condInput.SelectedIndex)
						{
							case 0: // connected to
								newCond = Conditional.CURRENT_INPUT_EQUAL;
								newDesc = String.Format("{0} is CONNECTED to {1}", outputName, parameterValue2);
								break;
							case 1: // NOT connected to
								newCond = Conditional.CURRENT_INPUT_NOT_EQUAL;
								newDesc = String.Format("{0} is NOT CONNECTED to {1}", outputName, parameterValue2);
								break;
						}
						break;
					case RadioButtonTypes.RB_VOLUME:
						// Cases 0 to 5 follow the combo's operator order and CompareTypeStrings.
						// Example: index 2 with value 30 on output "Main" gives CURRENT_VOLUME_LT,
						// the text "Volume on Main is LESS than 30" and a LEVEL parameter of "30".
						switch (comboVolume.SelectedIndex)
						{
							case 0:
								newCond = Conditional.CURRENT_VOLUME_EQ;
								break;
							case 1:
								newCond = Conditional.CURRENT_VOLUME_NEQ;
								break;
							case 2:
								newCond = Conditional.CURRENT_VOLUME_LT;
								break;
							case 3:
								newCond = Conditional.CURRENT_VOLUME_LTE;
								break;
							case 4:
								newCond = Conditional.CURRENT_VOLUME_GT;
								break;
							case 5:
								newCond = Conditional.CURRENT_VOLUME_GTE;
								break;
						}
						newDesc = String.Format("Volume on {0} is ",outputName);
						newDesc += CompareTypeStrings[comboVolume.SelectedIndex];
						newDesc += numericVolume.Value.ToString();
						parameterValue1 = numericVolume.Value.ToString();
						break;
					case RadioButtonTypes.RB_TREBLE:
						switch (comboTreble.SelectedIndex)
						{
							case 0:
								newCond = Conditional.CURRENT_TREBLE_EQ;
								break;
							case 1:
								newCond = Conditional.CURRENT_TREBLE_NEQ;
								break;
							case 2:
								newCond = Conditional.CURRENT_TREBLE_LT;
								break;
							case 3:
								newCond = Conditional.CURRENT_TREBLE_LTE;
								break;
							case 4:
								newCond = Conditional.CURRENT_TREBLE_GT;
								break;
							case 5:
								newCond = Conditional.CURRENT_TREBLE_GTE;
								break;
						}
						newDesc = String.Format("Treble Level on {0} is ",outputName);
						newDesc += CompareTypeStrings[comboTreble.SelectedIndex];
						newDesc += numericTreble.Value.ToString();
						parameterValue1 = numericTreble.Value.ToString();
						break;
					case RadioButtonTypes.RB_BASS:
						switch (comboBass.SelectedIndex)
						{
							case 0:
								newCond = Conditional.CURRENT_BASS_EQ;
								break;
							case 1:
								newCond = Conditional.CURRENT_BASS_NEQ;
								break;
							case 2:
								newCond = Conditional.CURRENT_BASS_LT;
								break;
							case 3:
								newCond = Conditional.CURRENT_BASS_LTE;
								break;
							case 4:
								newCond = Conditional.CURRENT_BASS_GT;
								break;
							case 5:
								newCond = Conditional.CURRENT_BASS_GTE;
								break;
						}
						newDesc= String.Format("Bass Level on {0} is ",outputName);
						newDesc += CompareTypeStrings[comboBass.SelectedIndex];
						newDesc += numericBass.Value.ToString();
						parameterValue1 = numericBass.Value.ToString();
						break;
					case RadioButtonTypes.RB_BALANCE:
						switch (comboBalance.SelectedIndex)
						{
							case 0:
								newCond = Conditional.CURRENT_BALANCE_EQ;
								break;
							case 1:
								newCond = Conditional.CURRENT_BALANCE_NEQ;
								break;
							case 2:
								newCond = Conditional.CURRENT_BALANCE_LT;
								break;
							case 3:
								newCond = Conditional.CURRENT_BALANCE_LTE;
								break;
							case 4:
								newCond = Conditional.CURRENT_BALANCE_GT;
								break;
							case 5:
								newCond = Conditional.CURRENT_BALANCE_GTE;
								break;
						}
						newDesc= String.Format("Balance Value on {0} is ",outputName);
						newDesc += CompareTypeStrings[comboBalance.SelectedIndex];
						newDesc += numericBalance.Value.ToString();
						parameterValue1 = numericBalance.Value.ToString();
						break;
					// The on/off groups carry no LEVEL parameter; index 0 means Off and any other
					// index means On.
					case RadioButtonTypes.RB_LOUDNESS:
						if (LoudnessStateCombo.SelectedIndex == 0)
						{
							newCond = Conditional.LOUDNESS_IS_OFF;
							newDesc = String.Format("Loudness on {0} is Off",outputName);
						}
						else
						{
							newCond = Conditional.LOUDNESS_IS_ON;
							newDesc = String.Format("Loudness on {0} is On",outputName);
						}
						break;
					case RadioButtonTypes.RB_MUTE:
						if (MuteStateCombo.SelectedIndex == 0)
						{
							newCond = Conditional.MUTE_IS_OFF;
							newDesc = String.Format("{0} is NOT Muted",outputName);
						}
						else
						{
							newCond = Conditional.MUTE_IS_ON;
							newDesc = String.Format("{0} is Muted",outputName);
						}
						break;
				}


				// CONDITION_UNKNOWN means no case matched, and then nothing is sent.
				if (newCond != Conditional.CONDITION_UNKNOWN)
				{


					// The enum member's name becomes the conditional's identifier, for example
					// "CURRENT_VOLUME_EQ".
					DriverConditional newConditional = new DriverConditional(newCond.ToString(), newDesc);
					// add the parameter
					newConditional.AddStaticParameter("OUTPUT", "INTEGER", connectionBindingId.ToString());

					int outBindingID = 0;
					int inBindingID = 0;

					// Recomputes the bindings with the same audio/video choice and the same
					// Disconnected offset as above.
					if (m_UseAudioConnection)
					{
						outBindingID = m_driver.GetOutputAudioBinding(listOutputs.SelectedIndex);
						inBindingID  = m_driver.GetInputAudioBinding (comboInputs.SelectedIndex-1);
					}
					else
					{
						outBindingID = m_driver.GetOutputVideoBinding(listOutputs.SelectedIndex);
						inBindingID  = m_driver.GetInputVideoBinding (comboInputs.SelectedIndex-1);
					}

					newConditional.AddStaticParameter("OUTPUT", "INTEGER", outBindingID.ToString());
					newConditional.AddStaticParameter("INPUT", "INTEGER", inBindingID.ToString());

					// LEVEL is added only for volume, treble, bass and balance, the only groups
					// that set parameterValue1.
					if (parameterValue1 != null)
					{
						newConditional.AddStaticParameter("LEVEL", "INTEGER", parameterValue1);
					}
					Send(newConditional, Prepend(newConditional));
				}
			}
		}


		/// <summary>
		/// Switches between audio (index 0) and video (index 1) bindings and re-emits the condition
		/// with the new bindings.
		/// </summary>
		private void OutputType_combo_IndexChanged(object sender, System.EventArgs e)
		{
			m_UseAudioConnection = (OutputType_comboBox.SelectedIndex == 0);
			DisplayCurrentConditions();
		}
#endregion
	}
}
