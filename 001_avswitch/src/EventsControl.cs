/*
 * A WinForms user control with two tabs for picking a driver event: the Input tab pairs an input
 * with a sensing event kind, and the Output tab pairs an output with an audio change kind. On load
 * it enables the radio buttons according to the driver's reported capabilities and fills both
 * combos with the inputs and outputs that have names. Each radio click stores the chosen kind in a
 * field, and each click or combo change looks up the driver event at that kind's enum value plus
 * the selected entry's driver index. That event's ID and raw description are then passed to
 * EventItemChanged, which stays silent until Load has finished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;

// Necessary SDK Components
using Quasario.Common;
using Quasario.Common.Driver;

namespace avswitch
{
	/// <summary>
	/// Designer.EventsControl is UI control that creates events dropdown.
	/// </summary>
	public class EventsControl : System.Windows.Forms.UserControl, IEventControl
	{

		private System.ComponentModel.Container components = null;

		// * * * * * * * * * * * * * * * * * //
		// **Events Control Class Layout**
		// * * * * * * * * * * * * * * * * * //

		//		1. Variable Declarations

		//		2. Initialization Code
		//		  -Constructor
		//		  -Initialize Component
		//		  -Load event

		//		3. Events
		//		  -Event Item Changed
		//		  -Event Combobox index changed
		// * * * * * * * * * * * * * * * * * //

		private System.Windows.Forms.TabControl EventsTab;
		private System.Windows.Forms.TabPage InputTabPage;
		private System.Windows.Forms.TabPage OutputTabPage;
		private System.Windows.Forms.ComboBox InputListCombo;
		private System.Windows.Forms.ComboBox OutputListCombo;

		private System.Windows.Forms.RadioButton radioStartsSensingVideo;
		private System.Windows.Forms.RadioButton radioStopsSensingVideo;
		private System.Windows.Forms.RadioButton radioStartsSensingAudio;
		private System.Windows.Forms.RadioButton radioStopsSensingAudio;
		/// <summary>
		/// Null when the parameterless constructor is used, in which case Load returns before
		/// touching the driver and the controls keep their designer defaults.
		/// </summary>
		private readonly Driver m_driver;
		private System.Windows.Forms.RadioButton LoudnessState_radioButton;
		private System.Windows.Forms.RadioButton InputChanged_radioButton;
		private System.Windows.Forms.RadioButton VolumeLevel_radioButton;
		private System.Windows.Forms.RadioButton TrebleLevel_radioButton;
		private System.Windows.Forms.RadioButton BassLevel_radioButton;
		private System.Windows.Forms.RadioButton BalanceValue_radioButton;
		private System.Windows.Forms.RadioButton MuteState_radioButton;
		private System.Windows.Forms.RadioButton AudioParameter_radioButton;
		/// <summary>
		/// Becomes true only at the very end of Load, so EventItemChanged is never raised while
		/// Load is still running.
		/// </summary>
		private bool m_AllInitialized;
        /// <summary>
        /// Kind used by input combo changes before any input radio button is clicked; no radio
        /// button is checked at start.
        /// </summary>
        private Event m_CurrentInputEventBase = Event.START_AUDIO_SENSE;
        /// <summary>
        /// Kind used by output combo changes before any output radio button is clicked.
        /// </summary>
        private Event m_CurrentOutputEventBase = Event.VOLUME_LEVEL_CHANGED;

		/// <summary>
		/// Receives the selected driver event's ID and raw description.
		/// </summary>
		public event EventItemChangedEventHandler EventItemChanged;

		public EventsControl()
		{
			InitializeComponent();
            m_driver = null;
		}

        /// <summary>
        /// CheckInitialization runs on the driver right after it is stored, so a null driver throws
        /// here rather than at Load.
        /// </summary>
        public EventsControl(Driver driver)
		{
			InitializeComponent();
			m_driver = driver;
            m_driver.CheckInitialization();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.EventsTab = new System.Windows.Forms.TabControl();
			this.InputTabPage = new System.Windows.Forms.TabPage();
			this.radioStopsSensingAudio = new System.Windows.Forms.RadioButton();
			this.radioStartsSensingAudio = new System.Windows.Forms.RadioButton();
			this.radioStopsSensingVideo = new System.Windows.Forms.RadioButton();
			this.radioStartsSensingVideo = new System.Windows.Forms.RadioButton();
			this.InputListCombo = new System.Windows.Forms.ComboBox();
			this.OutputTabPage = new System.Windows.Forms.TabPage();
			this.AudioParameter_radioButton = new System.Windows.Forms.RadioButton();
			this.MuteState_radioButton = new System.Windows.Forms.RadioButton();
			this.BalanceValue_radioButton = new System.Windows.Forms.RadioButton();
			this.BassLevel_radioButton = new System.Windows.Forms.RadioButton();
			this.TrebleLevel_radioButton = new System.Windows.Forms.RadioButton();
			this.VolumeLevel_radioButton = new System.Windows.Forms.RadioButton();
			this.LoudnessState_radioButton = new System.Windows.Forms.RadioButton();
			this.InputChanged_radioButton = new System.Windows.Forms.RadioButton();
			this.OutputListCombo = new System.Windows.Forms.ComboBox();
			this.EventsTab.SuspendLayout();
			this.InputTabPage.SuspendLayout();
			this.OutputTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// EventsTab
			// 
			this.EventsTab.Controls.Add(this.InputTabPage);
			this.EventsTab.Controls.Add(this.OutputTabPage);
			this.EventsTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.EventsTab.Location = new System.Drawing.Point(16, 16);
			this.EventsTab.Name = "EventsTab";
			this.EventsTab.SelectedIndex = 0;
			this.EventsTab.Size = new System.Drawing.Size(216, 328);
			this.EventsTab.TabIndex = 6;
			// 
			// InputTabPage
			// 
			this.InputTabPage.BackColor = System.Drawing.Color.Transparent;
			this.InputTabPage.Controls.Add(this.radioStopsSensingAudio);
			this.InputTabPage.Controls.Add(this.radioStartsSensingAudio);
			this.InputTabPage.Controls.Add(this.radioStopsSensingVideo);
			this.InputTabPage.Controls.Add(this.radioStartsSensingVideo);
			this.InputTabPage.Controls.Add(this.InputListCombo);
			this.InputTabPage.Location = new System.Drawing.Point(4, 22);
			this.InputTabPage.Name = "InputTabPage";
			this.InputTabPage.Size = new System.Drawing.Size(208, 302);
			this.InputTabPage.TabIndex = 0;
			this.InputTabPage.Text = "Input";
			// 
			// radioStopsSensingAudio
			// 
			this.radioStopsSensingAudio.Location = new System.Drawing.Point(8, 136);
			this.radioStopsSensingAudio.Name = "radioStopsSensingAudio";
			this.radioStopsSensingAudio.Size = new System.Drawing.Size(168, 24);
			this.radioStopsSensingAudio.TabIndex = 4;
			this.radioStopsSensingAudio.Text = "Stops Sensing Audio";
			this.radioStopsSensingAudio.Click += new System.EventHandler(this.StopsSensingAudio_Click);
			// 
			// radioStartsSensingAudio
			// 
			this.radioStartsSensingAudio.Location = new System.Drawing.Point(8, 104);
			this.radioStartsSensingAudio.Name = "radioStartsSensingAudio";
			this.radioStartsSensingAudio.Size = new System.Drawing.Size(168, 24);
			this.radioStartsSensingAudio.TabIndex = 3;
			this.radioStartsSensingAudio.Text = "Starts Sensing Audio";
			this.radioStartsSensingAudio.Click += new System.EventHandler(this.StartsSensingAudio_Click);
			// 
			// radioStopsSensingVideo
			// 
			this.radioStopsSensingVideo.Location = new System.Drawing.Point(8, 72);
			this.radioStopsSensingVideo.Name = "radioStopsSensingVideo";
			this.radioStopsSensingVideo.Size = new System.Drawing.Size(168, 24);
			this.radioStopsSensingVideo.TabIndex = 2;
			this.radioStopsSensingVideo.Text = "Stops Sensing Video";
			this.radioStopsSensingVideo.Click += new System.EventHandler(this.StopsSensingVideo_Click);
			// 
			// radioStartsSensingVideo
			// 
			this.radioStartsSensingVideo.Location = new System.Drawing.Point(8, 40);
			this.radioStartsSensingVideo.Name = "radioStartsSensingVideo";
			this.radioStartsSensingVideo.Size = new System.Drawing.Size(168, 24);
			this.radioStartsSensingVideo.TabIndex = 1;
			this.radioStartsSensingVideo.Text = "Starts Sensing Video";
			this.radioStartsSensingVideo.Click += new System.EventHandler(this.StartsSensingVideo_Click);
			// 
			// InputListCombo
			// 
			this.InputListCombo.Location = new System.Drawing.Point(8, 8);
			this.InputListCombo.Name = "InputListCombo";
			this.InputListCombo.Size = new System.Drawing.Size(192, 21);
			this.InputListCombo.TabIndex = 0;
			this.InputListCombo.SelectedIndexChanged += new System.EventHandler(this.InputIndex_Changed);
			// 
			// OutputTabPage
			// 
			this.OutputTabPage.BackColor = System.Drawing.Color.Transparent;
			this.OutputTabPage.Controls.Add(this.AudioParameter_radioButton);
			this.OutputTabPage.Controls.Add(this.MuteState_radioButton);
			this.OutputTabPage.Controls.Add(this.BalanceValue_radioButton);
			this.OutputTabPage.Controls.Add(this.BassLevel_radioButton);
			this.OutputTabPage.Controls.Add(this.TrebleLevel_radioButton);
			this.OutputTabPage.Controls.Add(this.VolumeLevel_radioButton);
			this.OutputTabPage.Controls.Add(this.LoudnessState_radioButton);
			this.OutputTabPage.Controls.Add(this.InputChanged_radioButton);
			this.OutputTabPage.Controls.Add(this.OutputListCombo);
			this.OutputTabPage.Location = new System.Drawing.Point(4, 22);
			this.OutputTabPage.Name = "OutputTabPage";
			this.OutputTabPage.Size = new System.Drawing.Size(208, 302);
			this.OutputTabPage.TabIndex = 1;
			this.OutputTabPage.Text = "Output";
			// 
			// AudioParameter_radioButton
			// 
			this.AudioParameter_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AudioParameter_radioButton.Location = new System.Drawing.Point(8, 264);
			this.AudioParameter_radioButton.Name = "AudioParameter_radioButton";
			this.AudioParameter_radioButton.Size = new System.Drawing.Size(192, 24);
			this.AudioParameter_radioButton.TabIndex = 8;
			this.AudioParameter_radioButton.Text = "Any Audio Setting Changed";
			this.AudioParameter_radioButton.Click += new System.EventHandler(this.AudioParameter_click);
			// 
			// MuteState_radioButton
			// 
			this.MuteState_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MuteState_radioButton.Location = new System.Drawing.Point(8, 232);
			this.MuteState_radioButton.Name = "MuteState_radioButton";
			this.MuteState_radioButton.Size = new System.Drawing.Size(192, 24);
			this.MuteState_radioButton.TabIndex = 7;
			this.MuteState_radioButton.Text = "Mute State Changed";
			this.MuteState_radioButton.Click += new System.EventHandler(this.MuteState_click);
			// 
			// BalanceValue_radioButton
			// 
			this.BalanceValue_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BalanceValue_radioButton.Location = new System.Drawing.Point(8, 168);
			this.BalanceValue_radioButton.Name = "BalanceValue_radioButton";
			this.BalanceValue_radioButton.Size = new System.Drawing.Size(192, 24);
			this.BalanceValue_radioButton.TabIndex = 6;
			this.BalanceValue_radioButton.Text = "Balance Value Changed";
			this.BalanceValue_radioButton.Click += new System.EventHandler(this.BalanceValue_click);
			// 
			// BassLevel_radioButton
			// 
			this.BassLevel_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BassLevel_radioButton.Location = new System.Drawing.Point(8, 136);
			this.BassLevel_radioButton.Name = "BassLevel_radioButton";
			this.BassLevel_radioButton.Size = new System.Drawing.Size(192, 24);
			this.BassLevel_radioButton.TabIndex = 5;
			this.BassLevel_radioButton.Text = "Bass Level Changed";
			this.BassLevel_radioButton.Click += new System.EventHandler(this.BassLevel_click);
			// 
			// TrebleLevel_radioButton
			// 
			this.TrebleLevel_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.TrebleLevel_radioButton.Location = new System.Drawing.Point(8, 103);
			this.TrebleLevel_radioButton.Name = "TrebleLevel_radioButton";
			this.TrebleLevel_radioButton.Size = new System.Drawing.Size(192, 24);
			this.TrebleLevel_radioButton.TabIndex = 4;
			this.TrebleLevel_radioButton.Text = "Treble Level  Changed";
			this.TrebleLevel_radioButton.Click += new System.EventHandler(this.TrebleLevel_click);
			// 
			// VolumeLevel_radioButton
			// 
			this.VolumeLevel_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.VolumeLevel_radioButton.Location = new System.Drawing.Point(8, 72);
			this.VolumeLevel_radioButton.Name = "VolumeLevel_radioButton";
			this.VolumeLevel_radioButton.Size = new System.Drawing.Size(192, 24);
			this.VolumeLevel_radioButton.TabIndex = 3;
			this.VolumeLevel_radioButton.Text = "Volume Level Changed";
			this.VolumeLevel_radioButton.Click += new System.EventHandler(this.VolumeLevel_click);
			// 
			// LoudnessState_radioButton
			// 
			this.LoudnessState_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LoudnessState_radioButton.Location = new System.Drawing.Point(8, 200);
			this.LoudnessState_radioButton.Name = "LoudnessState_radioButton";
			this.LoudnessState_radioButton.Size = new System.Drawing.Size(192, 24);
			this.LoudnessState_radioButton.TabIndex = 2;
			this.LoudnessState_radioButton.Text = "Loudeness State Changed";
			this.LoudnessState_radioButton.Click += new System.EventHandler(this.LoudnessState_click);
			// 
			// InputChanged_radioButton
			// 
			this.InputChanged_radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.InputChanged_radioButton.Location = new System.Drawing.Point(8, 40);
			this.InputChanged_radioButton.Name = "InputChanged_radioButton";
			this.InputChanged_radioButton.Size = new System.Drawing.Size(192, 24);
			this.InputChanged_radioButton.TabIndex = 1;
			this.InputChanged_radioButton.Text = "Input Changed";
			this.InputChanged_radioButton.Click += new System.EventHandler(this.InputChanged_Click);
			// 
			// OutputListCombo
			// 
			this.OutputListCombo.Location = new System.Drawing.Point(8, 8);
			this.OutputListCombo.Name = "OutputListCombo";
			this.OutputListCombo.Size = new System.Drawing.Size(192, 21);
			this.OutputListCombo.TabIndex = 0;
			this.OutputListCombo.SelectedIndexChanged += new System.EventHandler(this.OutputIndex_Changed);
			// 
			// EventsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.EventsTab);
			this.Name = "EventsControl";
			this.Size = new System.Drawing.Size(272, 400);
			this.Load += new System.EventHandler(this.EventsControl_Load);
			this.EventsTab.ResumeLayout(false);
			this.InputTabPage.ResumeLayout(false);
			this.OutputTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Without a driver there is nothing to query, so every control stays enabled and both
		/// combos stay empty.
		/// </summary>
		private void EventsControl_Load(object sender, System.EventArgs e)
		{
			if (m_driver == null)
			{
				return;
			}

			// Enable/disable the UI controls
			this.radioStartsSensingVideo.Enabled = m_driver.HasVideoSensing;
			this.radioStopsSensingVideo.Enabled = m_driver.HasVideoSensing;
			this.radioStartsSensingAudio.Enabled = m_driver.HasAudioSensing;
			this.radioStopsSensingAudio.Enabled = m_driver.HasAudioSensing;
			this.InputChanged_radioButton.Enabled = true;
			this.AudioParameter_radioButton.Enabled = m_driver.HasLevelSettings;
			// Volume, treble, bass, balance and mute each count as available if the driver offers
			// either a discrete or a stepped form of control.
			this.VolumeLevel_radioButton.Enabled = (m_driver.HasDiscreteVolumeControl || m_driver.HasUpDownVolumeControl);
			this.TrebleLevel_radioButton.Enabled = (m_driver.HasDiscreteTrebleControl || m_driver.HasUpDownTrebleControl);
			this.BassLevel_radioButton.Enabled = (m_driver.HasDiscreteBassControl || m_driver.HasUpDownBassControl);
			this.BalanceValue_radioButton.Enabled = (m_driver.HasDiscreteBalanceControl || m_driver.HasUpDownBalanceControl);
			this.LoudnessState_radioButton.Enabled = m_driver.HasLoudnessControl;
			this.MuteState_radioButton.Enabled = (m_driver.HasDiscreteMuteControl || m_driver.HasToggleMuteControl);

			// Get the inputs
			for (int i = 0; i < m_driver.AudioInputCount; i++)
			{
				// Inputs whose name is null are left out of the combo, so a combo position can
				// differ from the driver index; DriverIndex maps it back.
				string Name = m_driver.GetInputName(i);
				if (Name != null)
				{
					this.InputListCombo.Items.Add(Name);
				}
			}

			// Set the index to the first item
			if (m_driver.AudioInputCount > 0 && this.InputListCombo.Items.Count > 0)
			{
				// This assignment raises InputIndex_Changed, but m_AllInitialized is still false,
				// so no event reaches subscribers.
				this.InputListCombo.SelectedIndex = 0;
			}
			else
			{
				this.InputListCombo.Enabled = false;
				this.radioStartsSensingVideo.Enabled = false;
				this.radioStopsSensingVideo.Enabled = false;
				this.radioStartsSensingAudio.Enabled = false;
				this.radioStopsSensingAudio.Enabled = false;
			}

			// Get the outputs
			for (int i = 0; i < m_driver.AudioOutputCount; i++)
			{
				string Name = m_driver.GetOutputName(i);      
				if (Name != null)
				{
					this.OutputListCombo.Items.Add(Name);
				}
			}

			// Set the index to the first item
			if (m_driver.AudioOutputCount > 0 && this.OutputListCombo.Items.Count > 0)
			{
				this.OutputListCombo.SelectedIndex = 0;
			}
			else
			{
				this.OutputListCombo.Enabled = false;
				this.InputChanged_radioButton.Enabled = false;
				this.AudioParameter_radioButton.Enabled = false;
				this.VolumeLevel_radioButton.Enabled = false;
				this.TrebleLevel_radioButton.Enabled = false;
				this.BassLevel_radioButton.Enabled = false;
				this.BalanceValue_radioButton.Enabled = false;
				this.LoudnessState_radioButton.Enabled = false;
				this.MuteState_radioButton.Enabled = false;
			}

			// Set last so that the SelectedIndex assignments above, which fire the index-changed
			// handlers, stay silent.
			m_AllInitialized = true;
		}

		/// <summary>
		/// Raises EventItemChanged only when the looked-up event is non-null, someone has
		/// subscribed, and Load has completed.
		/// </summary>
		private void FireEventItemChanged(Quasario.Common.Driver.DriverEvent Event)
		{
			// Trigger the event
			if (Event != null && EventItemChanged != null && m_AllInitialized == true)
			{
				EventItemChanged(Event.ID, Event.RawDescription);
			}
		}

		// Events
		private void InputIndex_Changed(object sender, System.EventArgs e)
		{
			FireInputSenseEvent();
		}

		/// <summary>
		/// Each input radio handler records its sensing kind as the new base and then fires for the
		/// currently selected input.
		/// </summary>
		private void StartsSensingVideo_Click(object sender, System.EventArgs e)
		{
            m_CurrentInputEventBase = Event.START_VIDEO_SENSE;
			FireInputSenseEvent();
		}
	
		private void StopsSensingVideo_Click(object sender, System.EventArgs e)
		{
            m_CurrentInputEventBase = Event.STOP_VIDEO_SENSE;
			FireInputSenseEvent();
		}
		
		private void StartsSensingAudio_Click(object sender, System.EventArgs e)
		{
            m_CurrentInputEventBase = Event.START_AUDIO_SENSE;
			FireInputSenseEvent();
		}
		
		private void StopsSensingAudio_Click(object sender, System.EventArgs e)
		{
            m_CurrentInputEventBase = Event.STOP_AUDIO_SENSE;
			FireInputSenseEvent();
		}
		
		private void FireInputSenseEvent()
		{
            // The driver's Events table holds one block per event kind with one entry per input,
            // so the kind's enum value is offset by the selected input's driver index. For example, Starts
            // Sensing Video with the third input selected reads
            // Events[(int)Event.START_VIDEO_SENSE + 2].
            FireEventItemChanged(m_driver.Events[(int)m_CurrentInputEventBase + DriverIndex(InputListCombo.SelectedIndex, true)]);
		}

		/// <summary>
		/// Converts a combo position to a driver index by walking the driver's entries and counting
		/// only those with a non-null name. For names [A, null, C], combo index 1 (C) returns
		/// driver index 2. If no named entry matches, the combo index is returned unchanged.
		/// </summary>
		private int DriverIndex(int comboIndex, bool input)
		{
			int count = input ? m_driver.AudioInputCount : m_driver.AudioOutputCount;
			for (int i = 0, shown = 0; i < count; i++)
			{
				string name = input ? m_driver.GetInputName(i) : m_driver.GetOutputName(i);
				// shown is incremented only for named entries, so it tracks combo positions in the
				// order Load added them.
				if (name != null && shown++ == comboIndex)
				{
					return i;
				}
			}
			return comboIndex;
		}

		/// <summary>
		/// Picking another output keeps the last chosen change kind and recomputes the event for
		/// the new output.
		/// </summary>
		private void OutputIndex_Changed(object sender, System.EventArgs e)
		{
			FireOutputEvent();
		}

		/// <summary>
		/// Each output radio handler records its change kind as the new base and then fires for the
		/// currently selected output.
		/// </summary>
		private void InputChanged_Click(object sender, System.EventArgs e)
		{
            m_CurrentOutputEventBase = Event.INPUT_OUTPUT_CHANGED;
			FireOutputEvent();
		}

		private void VolumeLevel_click(object sender, System.EventArgs e)
		{
            m_CurrentOutputEventBase = Event.VOLUME_LEVEL_CHANGED;
			FireOutputEvent();
		}
	
		private void TrebleLevel_click(object sender, System.EventArgs e)
		{
            m_CurrentOutputEventBase = Event.TREBLE_LEVEL_CHANGED;
			FireOutputEvent();
		}
		
		private void BassLevel_click(object sender, System.EventArgs e)
		{
            m_CurrentOutputEventBase = Event.BASS_LEVEL_CHANGED;
			FireOutputEvent();
		}
		
		private void BalanceValue_click(object sender, System.EventArgs e)
		{
            m_CurrentOutputEventBase = Event.BALANCE_LEVEL_CHANGED;
			FireOutputEvent();
		}
		
		private void LoudnessState_click(object sender, System.EventArgs e)
		{
            m_CurrentOutputEventBase = Event.LOUDNESS_CHANGED;
			FireOutputEvent();
		}
		
		private void MuteState_click(object sender, System.EventArgs e)
		{
            m_CurrentOutputEventBase = Event.MUTE_CHANGED;
			FireOutputEvent();
		}

		private void AudioParameter_click(object sender, System.EventArgs e)
		{
            m_CurrentOutputEventBase = Event.AUDIO_PARAMETER_CHANGED;
			FireOutputEvent();
		}

		private void FireOutputEvent()
		{
            // Same offset scheme for outputs: the chosen event kind plus the driver index of the
            // selected output.
            FireEventItemChanged(m_driver.Events[(int)m_CurrentOutputEventBase + DriverIndex(OutputListCombo.SelectedIndex, false)]);
		}
	}
}
