/*
 * Builds a While or If condition about a room from radio buttons, a comparison list, a level box
 * and two device lists, and reports it as a DriverConditional through the CodeItemChanged event.
 * One top-level radio group picks which of eight conditions is active. Each picker's handler
 * disables every value panel, enables its own, and stores the choice in the currentButtonSelection
 * property. That property's setter does the real work: it reads the controls for the chosen case,
 * builds the description and static parameters, and raises the event. Value controls re-fire by
 * assigning the property its own current value, so any edit regenerates the condition.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Common;
using Quasario.Client;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace roomdevice
{
	/// <summary>
	/// The six condition buttons and the two device buttons sit directly in this control, so
	/// WinForms treats all eight as one exclusive group; each True/False or IS/IS NOT pair is kept
	/// apart by its own panel.
	/// </summary>
	public class ConditionalsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{

		#region " Controls & Variables "

		/// <summary>
		/// Stays null unless the designer adds components, and Dispose checks for that before
		/// disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Chosen once by the driver constructor; Prepend reads it to pick the "While " or "If "
		/// prefix, and NotifyListener passes it on with every event.
		/// </summary>
		private readonly CodeItemType m_type;

			// UI Controls
		private System.Windows.Forms.RadioButton radioButtonPowerState;
		private System.Windows.Forms.RadioButton radioButtonCurrentVolume;
		private System.Windows.Forms.RadioButton radioButtonIsMuted;
		private System.Windows.Forms.RadioButton radioButtonInNav;
		private System.Windows.Forms.RadioButton radioButtonUseDefaultVolumes;
		private System.Windows.Forms.RadioButton radioButtonMediaSeceneActive;
		private System.Windows.Forms.Panel panelRoomPower;
		private System.Windows.Forms.RadioButton radioButtonPowerOn;
		private System.Windows.Forms.RadioButton radioButtonPowerOff;
		private System.Windows.Forms.Panel panelMuted;
		private System.Windows.Forms.RadioButton radioButtonMutedFalse;
		private System.Windows.Forms.RadioButton radioButtonMutedTrue;
		private System.Windows.Forms.Panel panelInNav;
		private System.Windows.Forms.RadioButton radioButtonInNavFalse;
		private System.Windows.Forms.RadioButton radioButtonInNavTrue;
		private System.Windows.Forms.Panel panelUseDefaultVol;
		private System.Windows.Forms.RadioButton radioButtonDefaultVolFalse;
		private System.Windows.Forms.RadioButton radioButtonDefaultVolTrue;
		private System.Windows.Forms.Panel panelLinked;
		private System.Windows.Forms.RadioButton radioButtonLinkedFalse;
		private System.Windows.Forms.RadioButton radioButtonLinkedTrue;
		private System.Windows.Forms.Panel panelCurrentVol;
		private System.Windows.Forms.NumericUpDown numericUpDownLevel;
		private System.Windows.Forms.ComboBox comboBoxCondition;
		private RadioButton m_videoRadio;
		private RadioButton m_audioRadio;
		private ComboBox m_videoCombo;
		private ComboBox m_audioCombo;
		private RadioButton radioButtonAudioIsNot;
		private RadioButton radioButtonAudioDeviceIs;
		private RadioButton radioButtonVideoDeviceIsNot;
		private RadioButton radioButtonVideoDeviceIs;
		private Panel panelAudioDevice;
		private Panel panelVideoDevice;

		/// <summary>
		/// Members run from 1 to 8. The setter sends each value as the conditional's integer id and
		/// its name as the conditional's name, so renaming or reordering members changes what is
		/// emitted.
		/// </summary>
		private enum ButtonId{PowerState = 1, CurrentVol, IsMuted, InNav, DefaultVol, Linked, AudioSelection, VideoSelection};
		private readonly Driver m_driver;

		#endregion



		#region " Constructor & Destructor stuff"

		/// <summary>
		///  Constructor
		/// </summary>
		public ConditionalsControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary>
		/// Raised by NotifyListener with the code item type, the caption text and the conditional's
		/// Data each time the setter builds a condition.
		/// </summary>
		public event CodeItemChangedEventHandler CodeItemChanged;

		/// <summary>
		///  More Constructor
		/// </summary>
		/// <param name="driver"></param>
		/// <param name="type"></param>
		public ConditionalsControl(Driver driver, CodeItemType type)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The parameterless constructor leaves this driver null and the device lists empty.
			m_driver = driver;
			m_type = type;

			// foreach casts each returned entry to Device, so a list entry of another type throws
			// InvalidCastException here.
			ArrayList audioDevices = driver.GetAudioDevices();
			foreach (Device device in audioDevices)
				m_audioCombo.Items.Add(device);

			ArrayList videoDevices = driver.GetVideoDevices();
			foreach (Device device in videoDevices)
				m_videoCombo.Items.Add(device);

			// Setting SelectedIndex raises SelectedIndexChanged, but no condition has been picked
			// yet, so the stored selection is still 0 and the setter emits nothing.
			if (m_videoCombo.Items.Count > 0)
				m_videoCombo.SelectedIndex = 0;
			if (m_audioCombo.Items.Count > 0)
				m_audioCombo.SelectedIndex = 0;

			// Gives the comparison list a selected item, which the CurrentVol case reads through
			// SelectedItem.ToString(); the parameterless constructor does not set this.
			comboBoxCondition.SelectedIndex = 0;
		}


		/// <summary>
		/// Fire off event to form code item for update
		/// </summary>
		/// <param name="conditional"></param>
		/// <param name="text"></param>
		private void NotifyListener(DriverConditional conditional, string text)
		{
			// With no subscriber the built conditional is simply dropped.
			if (CodeItemChanged != null)
				CodeItemChanged(m_type, text, conditional.Data);
		}


		private string Prepend(DriverConditional conditional)
		{
			// Any type other than WhileStatement gets "If ", so a RawDescription of "Room NAME
			// Mute is TRUE" becomes "If Room NAME Mute is TRUE".
			if (m_type == CodeItemType.WhileStatement)
				return "While " + conditional.RawDescription;

			return "If " + conditional.RawDescription;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when called from Dispose(); the base class
			// handles the rest either way.
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

        #region " Windows Form Designer generated code "

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.radioButtonPowerState = new System.Windows.Forms.RadioButton();
			this.radioButtonCurrentVolume = new System.Windows.Forms.RadioButton();
			this.radioButtonIsMuted = new System.Windows.Forms.RadioButton();
			this.radioButtonInNav = new System.Windows.Forms.RadioButton();
			this.radioButtonUseDefaultVolumes = new System.Windows.Forms.RadioButton();
			this.radioButtonMediaSeceneActive = new System.Windows.Forms.RadioButton();
			this.panelRoomPower = new System.Windows.Forms.Panel();
			this.radioButtonPowerOff = new System.Windows.Forms.RadioButton();
			this.radioButtonPowerOn = new System.Windows.Forms.RadioButton();
			this.panelMuted = new System.Windows.Forms.Panel();
			this.radioButtonMutedFalse = new System.Windows.Forms.RadioButton();
			this.radioButtonMutedTrue = new System.Windows.Forms.RadioButton();
			this.panelInNav = new System.Windows.Forms.Panel();
			this.radioButtonInNavFalse = new System.Windows.Forms.RadioButton();
			this.radioButtonInNavTrue = new System.Windows.Forms.RadioButton();
			this.panelUseDefaultVol = new System.Windows.Forms.Panel();
			this.radioButtonDefaultVolFalse = new System.Windows.Forms.RadioButton();
			this.radioButtonDefaultVolTrue = new System.Windows.Forms.RadioButton();
			this.panelLinked = new System.Windows.Forms.Panel();
			this.radioButtonLinkedFalse = new System.Windows.Forms.RadioButton();
			this.radioButtonLinkedTrue = new System.Windows.Forms.RadioButton();
			this.panelCurrentVol = new System.Windows.Forms.Panel();
			this.numericUpDownLevel = new System.Windows.Forms.NumericUpDown();
			this.comboBoxCondition = new System.Windows.Forms.ComboBox();
			this.m_videoRadio = new System.Windows.Forms.RadioButton();
			this.m_audioRadio = new System.Windows.Forms.RadioButton();
			this.m_videoCombo = new System.Windows.Forms.ComboBox();
			this.m_audioCombo = new System.Windows.Forms.ComboBox();
			this.panelAudioDevice = new System.Windows.Forms.Panel();
			this.radioButtonAudioIsNot = new System.Windows.Forms.RadioButton();
			this.radioButtonAudioDeviceIs = new System.Windows.Forms.RadioButton();
			this.panelVideoDevice = new System.Windows.Forms.Panel();
			this.radioButtonVideoDeviceIsNot = new System.Windows.Forms.RadioButton();
			this.radioButtonVideoDeviceIs = new System.Windows.Forms.RadioButton();
			this.panelRoomPower.SuspendLayout();
			this.panelMuted.SuspendLayout();
			this.panelInNav.SuspendLayout();
			this.panelUseDefaultVol.SuspendLayout();
			this.panelLinked.SuspendLayout();
			this.panelCurrentVol.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevel)).BeginInit();
			this.panelAudioDevice.SuspendLayout();
			this.panelVideoDevice.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButtonPowerState
			// 
			this.radioButtonPowerState.Location = new System.Drawing.Point(8, 8);
			this.radioButtonPowerState.Name = "radioButtonPowerState";
			this.radioButtonPowerState.Size = new System.Drawing.Size(88, 24);
			this.radioButtonPowerState.TabIndex = 0;
			this.radioButtonPowerState.Text = "Room Power ";
			this.radioButtonPowerState.CheckedChanged += new System.EventHandler(this.radioButtonPowerState_CheckedChanged);
			// 
			// radioButtonCurrentVolume
			// 
			this.radioButtonCurrentVolume.Location = new System.Drawing.Point(8, 32);
			this.radioButtonCurrentVolume.Name = "radioButtonCurrentVolume";
			this.radioButtonCurrentVolume.Size = new System.Drawing.Size(120, 24);
			this.radioButtonCurrentVolume.TabIndex = 1;
			this.radioButtonCurrentVolume.Text = "Current Volume is";
			this.radioButtonCurrentVolume.CheckedChanged += new System.EventHandler(this.radioButtonCurrentVolume_CheckedChanged);
			// 
			// radioButtonIsMuted
			// 
			this.radioButtonIsMuted.Location = new System.Drawing.Point(8, 56);
			this.radioButtonIsMuted.Name = "radioButtonIsMuted";
			this.radioButtonIsMuted.Size = new System.Drawing.Size(72, 24);
			this.radioButtonIsMuted.TabIndex = 2;
			this.radioButtonIsMuted.Text = "Muted";
			this.radioButtonIsMuted.CheckedChanged += new System.EventHandler(this.radioButtonIsMuted_CheckedChanged);
			// 
			// radioButtonInNav
			// 
			this.radioButtonInNav.Location = new System.Drawing.Point(8, 80);
			this.radioButtonInNav.Name = "radioButtonInNav";
			this.radioButtonInNav.Size = new System.Drawing.Size(88, 24);
			this.radioButtonInNav.TabIndex = 3;
			this.radioButtonInNav.Text = "In Navigation";
			this.radioButtonInNav.CheckedChanged += new System.EventHandler(this.radioButtonInNav_CheckedChanged);
			// 
			// radioButtonUseDefaultVolumes
			// 
			this.radioButtonUseDefaultVolumes.Location = new System.Drawing.Point(8, 104);
			this.radioButtonUseDefaultVolumes.Name = "radioButtonUseDefaultVolumes";
			this.radioButtonUseDefaultVolumes.Size = new System.Drawing.Size(144, 24);
			this.radioButtonUseDefaultVolumes.TabIndex = 4;
			this.radioButtonUseDefaultVolumes.Text = "Using Default Volumes";
			this.radioButtonUseDefaultVolumes.CheckedChanged += new System.EventHandler(this.radioButtonUseDefaultVolumes_CheckedChanged);
			// 
			// radioButtonMediaSeceneActive
			// 
			this.radioButtonMediaSeceneActive.Location = new System.Drawing.Point(8, 128);
			this.radioButtonMediaSeceneActive.Name = "radioButtonMediaSeceneActive";
			this.radioButtonMediaSeceneActive.Size = new System.Drawing.Size(128, 24);
			this.radioButtonMediaSeceneActive.TabIndex = 5;
			this.radioButtonMediaSeceneActive.Text = "Media Scene Active";
			this.radioButtonMediaSeceneActive.CheckedChanged += new System.EventHandler(this.radioButtonMediaSeceneActive_CheckedChanged);
			// 
			// panelRoomPower
			// 
			this.panelRoomPower.Controls.Add(this.radioButtonPowerOff);
			this.panelRoomPower.Controls.Add(this.radioButtonPowerOn);
			this.panelRoomPower.Location = new System.Drawing.Point(104, 8);
			this.panelRoomPower.Name = "panelRoomPower";
			this.panelRoomPower.Size = new System.Drawing.Size(112, 24);
			this.panelRoomPower.TabIndex = 9;
			// 
			// radioButtonPowerOff
			// 
			this.radioButtonPowerOff.Location = new System.Drawing.Point(60, 4);
			this.radioButtonPowerOff.Name = "radioButtonPowerOff";
			this.radioButtonPowerOff.Size = new System.Drawing.Size(48, 16);
			this.radioButtonPowerOff.TabIndex = 1;
			this.radioButtonPowerOff.Text = "Off";
			this.radioButtonPowerOff.CheckedChanged += new System.EventHandler(this.radioButtonPowerOff_CheckedChanged);
			// 
			// radioButtonPowerOn
			// 
			this.radioButtonPowerOn.Checked = true;
			this.radioButtonPowerOn.Location = new System.Drawing.Point(4, 4);
			this.radioButtonPowerOn.Name = "radioButtonPowerOn";
			this.radioButtonPowerOn.Size = new System.Drawing.Size(48, 16);
			this.radioButtonPowerOn.TabIndex = 0;
			this.radioButtonPowerOn.TabStop = true;
			this.radioButtonPowerOn.Text = "On";
			this.radioButtonPowerOn.CheckedChanged += new System.EventHandler(this.radioButtonPowerOn_CheckedChanged);
			// 
			// panelMuted
			// 
			this.panelMuted.Controls.Add(this.radioButtonMutedFalse);
			this.panelMuted.Controls.Add(this.radioButtonMutedTrue);
			this.panelMuted.Location = new System.Drawing.Point(80, 56);
			this.panelMuted.Name = "panelMuted";
			this.panelMuted.Size = new System.Drawing.Size(136, 24);
			this.panelMuted.TabIndex = 10;
			// 
			// radioButtonMutedFalse
			// 
			this.radioButtonMutedFalse.Location = new System.Drawing.Point(70, 4);
			this.radioButtonMutedFalse.Name = "radioButtonMutedFalse";
			this.radioButtonMutedFalse.Size = new System.Drawing.Size(52, 16);
			this.radioButtonMutedFalse.TabIndex = 1;
			this.radioButtonMutedFalse.Text = "False";
			this.radioButtonMutedFalse.CheckedChanged += new System.EventHandler(this.radioButtonMutedFalse_CheckedChanged);
			// 
			// radioButtonMutedTrue
			// 
			this.radioButtonMutedTrue.Checked = true;
			this.radioButtonMutedTrue.Location = new System.Drawing.Point(14, 4);
			this.radioButtonMutedTrue.Name = "radioButtonMutedTrue";
			this.radioButtonMutedTrue.Size = new System.Drawing.Size(48, 16);
			this.radioButtonMutedTrue.TabIndex = 0;
			this.radioButtonMutedTrue.TabStop = true;
			this.radioButtonMutedTrue.Text = "True";
			this.radioButtonMutedTrue.CheckedChanged += new System.EventHandler(this.radioButtonMutedTrue_CheckedChanged);
			// 
			// panelInNav
			// 
			this.panelInNav.Controls.Add(this.radioButtonInNavFalse);
			this.panelInNav.Controls.Add(this.radioButtonInNavTrue);
			this.panelInNav.Location = new System.Drawing.Point(96, 80);
			this.panelInNav.Name = "panelInNav";
			this.panelInNav.Size = new System.Drawing.Size(136, 24);
			this.panelInNav.TabIndex = 11;
			// 
			// radioButtonInNavFalse
			// 
			this.radioButtonInNavFalse.Location = new System.Drawing.Point(70, 4);
			this.radioButtonInNavFalse.Name = "radioButtonInNavFalse";
			this.radioButtonInNavFalse.Size = new System.Drawing.Size(52, 16);
			this.radioButtonInNavFalse.TabIndex = 1;
			this.radioButtonInNavFalse.Text = "False";
			this.radioButtonInNavFalse.CheckedChanged += new System.EventHandler(this.radioButtonInNavFalse_CheckedChanged);
			// 
			// radioButtonInNavTrue
			// 
			this.radioButtonInNavTrue.Checked = true;
			this.radioButtonInNavTrue.Location = new System.Drawing.Point(14, 4);
			this.radioButtonInNavTrue.Name = "radioButtonInNavTrue";
			this.radioButtonInNavTrue.Size = new System.Drawing.Size(48, 16);
			this.radioButtonInNavTrue.TabIndex = 0;
			this.radioButtonInNavTrue.TabStop = true;
			this.radioButtonInNavTrue.Text = "True";
			this.radioButtonInNavTrue.CheckedChanged += new System.EventHandler(this.radioButtonInNavTrue_CheckedChanged);
			// 
			// panelUseDefaultVol
			// 
			this.panelUseDefaultVol.Controls.Add(this.radioButtonDefaultVolFalse);
			this.panelUseDefaultVol.Controls.Add(this.radioButtonDefaultVolTrue);
			this.panelUseDefaultVol.Location = new System.Drawing.Point(152, 104);
			this.panelUseDefaultVol.Name = "panelUseDefaultVol";
			this.panelUseDefaultVol.Size = new System.Drawing.Size(136, 24);
			this.panelUseDefaultVol.TabIndex = 12;
			// 
			// radioButtonDefaultVolFalse
			// 
			this.radioButtonDefaultVolFalse.Location = new System.Drawing.Point(70, 4);
			this.radioButtonDefaultVolFalse.Name = "radioButtonDefaultVolFalse";
			this.radioButtonDefaultVolFalse.Size = new System.Drawing.Size(52, 16);
			this.radioButtonDefaultVolFalse.TabIndex = 1;
			this.radioButtonDefaultVolFalse.Text = "False";
			this.radioButtonDefaultVolFalse.CheckedChanged += new System.EventHandler(this.radioButtonDefaultVolFalse_CheckedChanged);
			// 
			// radioButtonDefaultVolTrue
			// 
			this.radioButtonDefaultVolTrue.Checked = true;
			this.radioButtonDefaultVolTrue.Location = new System.Drawing.Point(14, 4);
			this.radioButtonDefaultVolTrue.Name = "radioButtonDefaultVolTrue";
			this.radioButtonDefaultVolTrue.Size = new System.Drawing.Size(48, 16);
			this.radioButtonDefaultVolTrue.TabIndex = 0;
			this.radioButtonDefaultVolTrue.TabStop = true;
			this.radioButtonDefaultVolTrue.Text = "True";
			this.radioButtonDefaultVolTrue.CheckedChanged += new System.EventHandler(this.radioButtonDefaultVolTrue_CheckedChanged);
			// 
			// panelLinked
			// 
			this.panelLinked.Controls.Add(this.radioButtonLinkedFalse);
			this.panelLinked.Controls.Add(this.radioButtonLinkedTrue);
			this.panelLinked.Location = new System.Drawing.Point(136, 128);
			this.panelLinked.Name = "panelLinked";
			this.panelLinked.Size = new System.Drawing.Size(136, 24);
			this.panelLinked.TabIndex = 13;
			// 
			// radioButtonLinkedFalse
			// 
			this.radioButtonLinkedFalse.Location = new System.Drawing.Point(70, 4);
			this.radioButtonLinkedFalse.Name = "radioButtonLinkedFalse";
			this.radioButtonLinkedFalse.Size = new System.Drawing.Size(52, 16);
			this.radioButtonLinkedFalse.TabIndex = 1;
			this.radioButtonLinkedFalse.Text = "False";
			this.radioButtonLinkedFalse.CheckedChanged += new System.EventHandler(this.radioButtonLinkedFalse_CheckedChanged);
			// 
			// radioButtonLinkedTrue
			// 
			this.radioButtonLinkedTrue.Checked = true;
			this.radioButtonLinkedTrue.Location = new System.Drawing.Point(14, 4);
			this.radioButtonLinkedTrue.Name = "radioButtonLinkedTrue";
			this.radioButtonLinkedTrue.Size = new System.Drawing.Size(48, 16);
			this.radioButtonLinkedTrue.TabIndex = 0;
			this.radioButtonLinkedTrue.TabStop = true;
			this.radioButtonLinkedTrue.Text = "True";
			this.radioButtonLinkedTrue.CheckedChanged += new System.EventHandler(this.radioButtonLinkedTrue_CheckedChanged);
			// 
			// panelCurrentVol
			// 
			this.panelCurrentVol.Controls.Add(this.numericUpDownLevel);
			this.panelCurrentVol.Controls.Add(this.comboBoxCondition);
			this.panelCurrentVol.Location = new System.Drawing.Point(128, 32);
			this.panelCurrentVol.Name = "panelCurrentVol";
			this.panelCurrentVol.Size = new System.Drawing.Size(112, 24);
			this.panelCurrentVol.TabIndex = 14;
			// 
			// numericUpDownLevel
			// 
			this.numericUpDownLevel.Location = new System.Drawing.Point(56, 2);
			this.numericUpDownLevel.Name = "numericUpDownLevel";
			this.numericUpDownLevel.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownLevel.TabIndex = 10;
			this.numericUpDownLevel.Value = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.numericUpDownLevel.ValueChanged += new System.EventHandler(this.numericUpDownLevel_ValueChanged);
			// 
			// comboBoxCondition
			// 
			this.comboBoxCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCondition.Items.AddRange(new object[] {
            "=",
            ">",
            "<",
            ">=",
            "<=",
            "!="});
			this.comboBoxCondition.Location = new System.Drawing.Point(0, 2);
			this.comboBoxCondition.Name = "comboBoxCondition";
			this.comboBoxCondition.Size = new System.Drawing.Size(40, 21);
			this.comboBoxCondition.TabIndex = 9;
			this.comboBoxCondition.SelectedIndexChanged += new System.EventHandler(this.comboBoxCondition_SelectedIndexChanged);
			// 
			// m_videoRadio
			// 
			this.m_videoRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_videoRadio.Location = new System.Drawing.Point(8, 200);
			this.m_videoRadio.Name = "m_videoRadio";
			this.m_videoRadio.Size = new System.Drawing.Size(144, 24);
			this.m_videoRadio.TabIndex = 17;
			this.m_videoRadio.Text = "Video Device Selected";
			this.m_videoRadio.CheckedChanged += new System.EventHandler(this.m_videoRadio_CheckedChanged);
			// 
			// m_audioRadio
			// 
			this.m_audioRadio.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_audioRadio.Location = new System.Drawing.Point(8, 152);
			this.m_audioRadio.Name = "m_audioRadio";
			this.m_audioRadio.Size = new System.Drawing.Size(144, 24);
			this.m_audioRadio.TabIndex = 15;
			this.m_audioRadio.Text = "Audio Device Selected";
			this.m_audioRadio.CheckedChanged += new System.EventHandler(this.m_audioRadio_CheckedChanged);
			// 
			// m_videoCombo
			// 
			this.m_videoCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_videoCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_videoCombo.Enabled = false;
			this.m_videoCombo.Location = new System.Drawing.Point(24, 224);
			this.m_videoCombo.Name = "m_videoCombo";
			this.m_videoCombo.Size = new System.Drawing.Size(224, 21);
			this.m_videoCombo.TabIndex = 18;
			this.m_videoCombo.SelectedIndexChanged += new System.EventHandler(this.m_videoCombo_SelectedIndexChanged);
			// 
			// m_audioCombo
			// 
			this.m_audioCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_audioCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_audioCombo.Enabled = false;
			this.m_audioCombo.Location = new System.Drawing.Point(24, 176);
			this.m_audioCombo.Name = "m_audioCombo";
			this.m_audioCombo.Size = new System.Drawing.Size(224, 21);
			this.m_audioCombo.TabIndex = 16;
			this.m_audioCombo.SelectedIndexChanged += new System.EventHandler(this.m_audioCombo_SelectedIndexChanged);
			// 
			// panelAudioDevice
			// 
			this.panelAudioDevice.Controls.Add(this.radioButtonAudioIsNot);
			this.panelAudioDevice.Controls.Add(this.radioButtonAudioDeviceIs);
			this.panelAudioDevice.Location = new System.Drawing.Point(152, 152);
			this.panelAudioDevice.Name = "panelAudioDevice";
			this.panelAudioDevice.Size = new System.Drawing.Size(144, 24);
			this.panelAudioDevice.TabIndex = 19;
			// 
			// radioButtonAudioIsNot
			// 
			this.radioButtonAudioIsNot.Location = new System.Drawing.Point(70, 4);
			this.radioButtonAudioIsNot.Name = "radioButtonAudioIsNot";
			this.radioButtonAudioIsNot.Size = new System.Drawing.Size(66, 16);
			this.radioButtonAudioIsNot.TabIndex = 1;
			this.radioButtonAudioIsNot.Text = "IS NOT";
			this.radioButtonAudioIsNot.CheckedChanged += new System.EventHandler(this.radioButtonAudioIsNot_CheckedChanged);
			// 
			// radioButtonAudioDeviceIs
			// 
			this.radioButtonAudioDeviceIs.Checked = true;
			this.radioButtonAudioDeviceIs.Location = new System.Drawing.Point(14, 4);
			this.radioButtonAudioDeviceIs.Name = "radioButtonAudioDeviceIs";
			this.radioButtonAudioDeviceIs.Size = new System.Drawing.Size(48, 16);
			this.radioButtonAudioDeviceIs.TabIndex = 0;
			this.radioButtonAudioDeviceIs.TabStop = true;
			this.radioButtonAudioDeviceIs.Text = "IS";
			this.radioButtonAudioDeviceIs.CheckedChanged += new System.EventHandler(this.radioButtonAudioDeviceIs_CheckedChanged);
			// 
			// panelVideoDevice
			// 
			this.panelVideoDevice.Controls.Add(this.radioButtonVideoDeviceIsNot);
			this.panelVideoDevice.Controls.Add(this.radioButtonVideoDeviceIs);
			this.panelVideoDevice.Location = new System.Drawing.Point(160, 200);
			this.panelVideoDevice.Name = "panelVideoDevice";
			this.panelVideoDevice.Size = new System.Drawing.Size(144, 24);
			this.panelVideoDevice.TabIndex = 20;
			// 
			// radioButtonVideoDeviceIsNot
			// 
			this.radioButtonVideoDeviceIsNot.Location = new System.Drawing.Point(70, 4);
			this.radioButtonVideoDeviceIsNot.Name = "radioButtonVideoDeviceIsNot";
			this.radioButtonVideoDeviceIsNot.Size = new System.Drawing.Size(66, 16);
			this.radioButtonVideoDeviceIsNot.TabIndex = 1;
			this.radioButtonVideoDeviceIsNot.Text = "IS NOT";
			this.radioButtonVideoDeviceIsNot.CheckedChanged += new System.EventHandler(this.radioButtonVideoDeviceIsNot_CheckedChanged);
			// 
			// radioButtonVideoDeviceIs
			// 
			this.radioButtonVideoDeviceIs.Checked = true;
			this.radioButtonVideoDeviceIs.Location = new System.Drawing.Point(14, 4);
			this.radioButtonVideoDeviceIs.Name = "radioButtonVideoDeviceIs";
			this.radioButtonVideoDeviceIs.Size = new System.Drawing.Size(48, 16);
			this.radioButtonVideoDeviceIs.TabIndex = 0;
			this.radioButtonVideoDeviceIs.TabStop = true;
			this.radioButtonVideoDeviceIs.Text = "IS";
			this.radioButtonVideoDeviceIs.CheckedChanged += new System.EventHandler(this.radioButtonVideoDeviceIs_CheckedChanged);
			// 
			// ConditionalsControl
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(320, 264);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelVideoDevice);
			this.Controls.Add(this.panelAudioDevice);
			this.Controls.Add(this.m_videoRadio);
			this.Controls.Add(this.m_audioRadio);
			this.Controls.Add(this.m_videoCombo);
			this.Controls.Add(this.m_audioCombo);
			this.Controls.Add(this.panelCurrentVol);
			this.Controls.Add(this.panelLinked);
			this.Controls.Add(this.panelUseDefaultVol);
			this.Controls.Add(this.panelInNav);
			this.Controls.Add(this.panelMuted);
			this.Controls.Add(this.panelRoomPower);
			this.Controls.Add(this.radioButtonMediaSeceneActive);
			this.Controls.Add(this.radioButtonUseDefaultVolumes);
			this.Controls.Add(this.radioButtonInNav);
			this.Controls.Add(this.radioButtonIsMuted);
			this.Controls.Add(this.radioButtonCurrentVolume);
			this.Controls.Add(this.radioButtonPowerState);
			this.Name = "ConditionalsControl";
			this.Size = new System.Drawing.Size(328, 264);
			this.Load += new System.EventHandler(this.ConditionalsControl_Load);
			this.panelRoomPower.ResumeLayout(false);
			this.panelMuted.ResumeLayout(false);
			this.panelInNav.ResumeLayout(false);
			this.panelUseDefaultVol.ResumeLayout(false);
			this.panelLinked.ResumeLayout(false);
			this.panelCurrentVol.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevel)).EndInit();
			this.panelAudioDevice.ResumeLayout(false);
			this.panelVideoDevice.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region " Background Logic generator "
		/// <summary>
		/// Maps a combo symbol to the name given to ConditionLogic, for example "&gt;=" to
		/// GREATER_THAN_OR_EQUAL. "=" and any unmatched text fall through to EQUAL.
		/// </summary>
		private string GetCompareText(string compare)
		{
			switch (compare)
			{
				case ">":
					return "GREATER_THAN";
				case "<":
					return "LESS_THAN";
				case ">=":
					return "GREATER_THAN_OR_EQUAL";
				case "<=":
					return "LESS_THAN_OR_EQUAL";
				case "!=":
					return "NOT_EQUAL";
				default:
					return "EQUAL";
			}

		}

		/// <summary>
		/// Every write, even of the value already stored, rebuilds the condition from the current
		/// control states and raises CodeItemChanged, so handlers assign it to itself to re-emit.
		/// </summary>
		private ButtonId currentButtonSelection
		{
			get{ return m_currentButtonSelection;}
			set
			{
				m_currentButtonSelection = value;
				// A value matching no case, such as the initial 0, does nothing.
				switch (m_currentButtonSelection)
				{
					case ButtonId.PowerState:
						DriverConditional conditionalPower = new DriverConditional((Int32) m_currentButtonSelection, m_currentButtonSelection.ToString(),
						                                                           "Room NAME Room Power is " + (radioButtonPowerOn.Checked ? " ON" : " OFF"));

						string powerText = Prepend(conditionalPower);

						//from our template
						conditionalPower.AddStaticParameter("STATE", "STRING", radioButtonPowerOn.Checked ? "ON" : "OFF");

						NotifyListener(conditionalPower, powerText);
						break;

					case ButtonId.CurrentVol:
                        DriverConditional conditionalVol = new DriverConditional((Int32)m_currentButtonSelection, m_currentButtonSelection.ToString(),"Room NAME Current Volume is LOGIC INTEGER");
                        string volText = Prepend(conditionalVol);
                        // The symbol is read from the list twice: once mapped to a name for the
                        // condition logic, and once verbatim for the caption.
                        string logicText = GetCompareText(comboBoxCondition.SelectedItem.ToString());
                        // INTEGER is replaced before LOGIC, and neither symbol contains the other
                        // token. With 23 and ">=", an If caption reads "If Room NAME Current
                        // Volume is >= 23", while the parameter SETTING is "23" and the logic is
                        // GREATER_THAN_OR_EQUAL.
                        volText = volText.Replace("INTEGER", numericUpDownLevel.Value.ToString());
                        volText = volText.Replace("LOGIC", comboBoxCondition.SelectedItem.ToString());
                        conditionalVol.Condition = new ConditionLogic(logicText);
                        conditionalVol.AddStaticParameter("SETTING", "INTEGER", numericUpDownLevel.Value.ToString());
                        NotifyListener(conditionalVol, volText);
						break;

					case ButtonId.IsMuted:
						DriverConditional conditionalMuted = new DriverConditional((Int32) m_currentButtonSelection, m_currentButtonSelection.ToString(),
						                                                           "Room NAME Mute is " + (radioButtonMutedTrue.Checked ? "TRUE" : "FALSE"));
						string mutedText = Prepend(conditionalMuted);

						//from our template
						conditionalMuted.AddStaticParameter("STATE", "STRING", (radioButtonMutedTrue.Checked ? "TRUE" : "FALSE"));

						NotifyListener(conditionalMuted, mutedText);
						break;

					case ButtonId.InNav:
						DriverConditional conditionalNav = new DriverConditional((Int32) m_currentButtonSelection, m_currentButtonSelection.ToString(),
						                                                         "Room NAME In Navigation is " + (radioButtonInNavTrue.Checked ? "TRUE" : "FALSE"));
						string navText = Prepend(conditionalNav);

						//from our template
						conditionalNav.AddStaticParameter("STATE", "STRING", (radioButtonInNavTrue.Checked ? "TRUE" : "FALSE"));

						NotifyListener(conditionalNav, navText);
						break;

					case ButtonId.DefaultVol:
						DriverConditional conditionalDefaultVol = new DriverConditional((Int32) m_currentButtonSelection, m_currentButtonSelection.ToString(),
						                                                                "Room NAME Using Default Volumes is " + (radioButtonDefaultVolTrue.Checked ? "TRUE" : "FALSE"));
						string defaultText = Prepend(conditionalDefaultVol);

						//from our template
						conditionalDefaultVol.AddStaticParameter("STATE", "STRING", (radioButtonDefaultVolTrue.Checked ? "TRUE" : "FALSE"));

						NotifyListener(conditionalDefaultVol, defaultText);
						break;

					case ButtonId.Linked:
						DriverConditional conditionalLinked = new DriverConditional((Int32) m_currentButtonSelection, m_currentButtonSelection.ToString(),
						                                                            "Room NAME Active Media Scene is " + (radioButtonLinkedTrue.Checked ? "TRUE" : "FALSE"));
						string linkedCaption = Prepend(conditionalLinked);

						//from our template
						conditionalLinked.AddStaticParameter("STATE", "STRING", (radioButtonLinkedTrue.Checked ? "TRUE" : "FALSE"));

						NotifyListener(conditionalLinked, linkedCaption);
						break;

					case ButtonId.AudioSelection:
						// The as-cast yields null when nothing is selected or the item is not a
						// ProxyDevice; in that case no conditional is built and no event is
						// raised.
						ProxyDevice audioDevice = m_audioCombo.SelectedItem as ProxyDevice;
						if (audioDevice != null)
						{
							DriverConditional conditionalAudio = new DriverConditional((Int32) m_currentButtonSelection, m_currentButtonSelection.ToString(),
							                                                           "Room NAME Selected Audio Device " + (radioButtonAudioDeviceIs.Checked ? "is " : "is not ") + audioDevice.Name);
							string audioText = Prepend(conditionalAudio);

							//from our template
							conditionalAudio.AddStaticParameter("DEVICEID", "INTEGER", audioDevice.ID.ToString());
							// The device's ID goes out as the DEVICEID parameter, and the IS or IS
							// NOT choice goes out as STATE.
							conditionalAudio.AddStaticParameter("STATE", "STRING", (radioButtonAudioDeviceIs.Checked ? "IS" : "IS NOT"));

							NotifyListener(conditionalAudio, audioText);
						}
						break;

					case ButtonId.VideoSelection:
						ProxyDevice videoDevice = m_videoCombo.SelectedItem as ProxyDevice;
						if (videoDevice != null)
						{
							DriverConditional conditionalVideo = new DriverConditional((Int32) m_currentButtonSelection, m_currentButtonSelection.ToString(),
							                                                           "Room NAME Selected Video Device " + (radioButtonVideoDeviceIs.Checked ? "is " : "is not ") + videoDevice.Name);
							string videoText = Prepend(conditionalVideo);

							//from our template
							conditionalVideo.AddStaticParameter("DEVICEID", "INTEGER", videoDevice.ID.ToString());
							conditionalVideo.AddStaticParameter("STATE", "STRING", (radioButtonVideoDeviceIs.Checked ? "IS" : "IS NOT"));

							NotifyListener(conditionalVideo, videoText);
						}
						break;
				}
			}
		}
		#endregion
		private ButtonId m_currentButtonSelection;

        #region "UI code"
        /// <summary>
        /// Checking the first picker on load runs its handler, which enables the power panel and
        /// emits the default "Room Power is ON" condition.
        /// </summary>
        private void ConditionalsControl_Load(object sender, System.EventArgs e)
        {
        	radioButtonPowerState.Checked = true;
        }
        
        /// <summary>
        /// Disables every value panel and both device lists. Each picker handler calls this first,
        /// then enables only its own controls, so inputs for inactive conditions cannot be edited.
        /// </summary>
        private  void DeactivateAllPanels()
        {
			panelRoomPower.Enabled=false;
			panelCurrentVol.Enabled=false;
			panelMuted.Enabled=false;
			panelInNav.Enabled=false;
			panelUseDefaultVol.Enabled=false;
			panelLinked.Enabled=false;
			m_audioCombo.Enabled = false;
			panelAudioDevice.Enabled=false;
			m_videoCombo.Enabled = false;
			panelVideoDevice.Enabled=false;

        }

        private void radioButtonPowerState_CheckedChanged(object sender, System.EventArgs e)
        {
        	// CheckedChanged also fires for the button being unchecked; the Checked test keeps
        	// only the newly chosen picker's handler from resetting the panels.
        	if (radioButtonPowerState.Checked)
			{
				DeactivateAllPanels();
				panelRoomPower.Enabled = true;

				currentButtonSelection = ButtonId.PowerState;
			}
        } 

        private void radioButtonCurrentVolume_CheckedChanged(object sender, System.EventArgs e)
        {
			if (radioButtonCurrentVolume.Checked)
			{
				DeactivateAllPanels();
				panelCurrentVol.Enabled = true;

				currentButtonSelection = ButtonId.CurrentVol;
			}
        }

        private void radioButtonIsMuted_CheckedChanged(object sender, System.EventArgs e)
        {
			if (radioButtonIsMuted.Checked)
			{
				DeactivateAllPanels();
				panelMuted.Enabled = true;

				currentButtonSelection = ButtonId.IsMuted;
			}
        }

        private void radioButtonInNav_CheckedChanged(object sender, System.EventArgs e)
        { 
			if (radioButtonInNav.Checked)
			{
				DeactivateAllPanels();
				panelInNav.Enabled = true;

				currentButtonSelection = ButtonId.InNav;
			}
        }

        private void radioButtonUseDefaultVolumes_CheckedChanged(object sender, System.EventArgs e)
        {
			if (radioButtonUseDefaultVolumes.Checked)
			{
				DeactivateAllPanels();
				panelUseDefaultVol.Enabled = true;

				currentButtonSelection = ButtonId.DefaultVol;
			}
        }

        private void radioButtonMediaSeceneActive_CheckedChanged(object sender, System.EventArgs e)
        {
			if (radioButtonMediaSeceneActive.Checked)
			{
				DeactivateAllPanels();
				panelLinked.Enabled = true;

				currentButtonSelection = ButtonId.Linked;
			}
        }

        private void radioButtonPowerOn_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the newly checked button of a pair re-emits; its partner's uncheck event is
            // filtered out, so one toggle raises one event.
            if (radioButtonPowerOn.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        private void radioButtonPowerOff_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonPowerOff.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        /// <summary>
        /// Fires on every change of the comparison symbol, including the initial SelectedIndex set
        /// in the constructor, which emits nothing because no condition is picked yet.
        /// </summary>
        private void comboBoxCondition_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            currentButtonSelection = m_currentButtonSelection;
        }

        /// <summary>
        /// Re-emits on each level change. The text sent is the decimal's ToString value, so the
        /// level box's own settings decide which numbers can appear.
        /// </summary>
        private void numericUpDownLevel_ValueChanged(object sender, System.EventArgs e)
        {
            currentButtonSelection = m_currentButtonSelection;
        }
        
        private void radioButtonMutedTrue_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonMutedTrue.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        private void radioButtonMutedFalse_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonMutedFalse.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        private void radioButtonInNavTrue_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonInNavTrue.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        private void radioButtonInNavFalse_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonInNavFalse.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        private void radioButtonDefaultVolTrue_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonDefaultVolTrue.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        private void radioButtonDefaultVolFalse_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonDefaultVolFalse.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        private void radioButtonLinkedTrue_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonLinkedTrue.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        private void radioButtonLinkedFalse_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonLinkedFalse.Checked)
                currentButtonSelection = m_currentButtonSelection;
        }

        /// <summary>
        /// Enables the device list together with its IS/IS NOT panel, because this condition needs
        /// both a device and a comparison.
        /// </summary>
        private void m_audioRadio_CheckedChanged(object sender, EventArgs e)
        {
			if (m_audioRadio.Checked)
			{
				DeactivateAllPanels();
				m_audioCombo.Enabled = true;
				panelAudioDevice.Enabled = true;

				currentButtonSelection = ButtonId.AudioSelection;
			}
        }

        private void m_videoRadio_CheckedChanged(object sender, EventArgs e)
        {
			if (m_videoRadio.Checked)
			{
				DeactivateAllPanels();
				m_videoCombo.Enabled = true;
				panelVideoDevice.Enabled = true;

				currentButtonSelection = ButtonId.VideoSelection;
			}
        }

		/// <summary>
		/// Re-emits whichever condition is current; while another condition is active the list is
		/// disabled, so only code can change it then.
		/// </summary>
		private void m_audioCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			currentButtonSelection = m_currentButtonSelection;
		}

		private void m_videoCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			currentButtonSelection = m_currentButtonSelection;
		}

		/// <summary>
		/// Unlike the True/False pairs, these handlers have no Checked test and run for both the
		/// checked and the unchecked button, so switching between IS and IS NOT runs the setter
		/// twice.
		/// </summary>
		private void radioButtonAudioDeviceIs_CheckedChanged(object sender, EventArgs e)
		{
			currentButtonSelection = m_currentButtonSelection;
		}

		private void radioButtonAudioIsNot_CheckedChanged(object sender, EventArgs e)
		{
			currentButtonSelection = m_currentButtonSelection;
		}

		/// <summary>
		/// The video pair follows the same pattern as the audio pair above.
		/// </summary>
		private void radioButtonVideoDeviceIs_CheckedChanged(object sender, EventArgs e)
		{
			currentButtonSelection = m_currentButtonSelection;
		}

		private void radioButtonVideoDeviceIsNot_CheckedChanged(object sender, EventArgs e)
		{
			currentButtonSelection = m_currentButtonSelection;
		}
		#endregion
    }
}
