/*
 * A Windows Forms dialog that sends tone, mute and loudness commands to a Driver. On load it
 * enables or disables each mute and loudness button from the driver's capability flags. Picking
 * Bass, Treble or Balance in the list then enables the numeric box with Go, the up/down buttons,
 * or both, as that driver supports. Go builds a new DriverCommand from the number typed in. Every
 * other button sends a prebuilt command taken from the driver's Commands table, indexed by a
 * DriverCommands value.
 */
using System.Drawing;
using System.Windows.Forms;

using Quasario.Common.Driver;
using Quasario.Common;

namespace tv
{
	public class VolumeDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read by the Load handler and by every control handler, so those paths need the instance
		/// passed to the constructor that takes a Driver.
		/// </summary>
		private readonly Driver m_driver;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox listInputs;
		private C4Button buttonVolumeDown;
		private C4Button buttonVolumeUp;
		private System.Windows.Forms.NumericUpDown numericSound;
		private C4Button muteToggle;
		private C4Button loudnessOn;
		private C4Button muteOn;
		private C4Button loudnessOff;
		private C4Button muteOff;
		private C4Button loudnessToggle;
		private C4Button btnGo;

		public VolumeDialog()
		{
			this.m_driver = null;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public VolumeDialog(Driver driver)
		{
			this.m_driver = driver;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VolumeDialog));
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.muteToggle = new Quasario.Common.Driver.C4Button();
			this.loudnessOn = new Quasario.Common.Driver.C4Button();
			this.muteOn = new Quasario.Common.Driver.C4Button();
			this.loudnessOff = new Quasario.Common.Driver.C4Button();
			this.muteOff = new Quasario.Common.Driver.C4Button();
			this.listInputs = new System.Windows.Forms.ComboBox();
			this.buttonVolumeDown = new Quasario.Common.Driver.C4Button();
			this.buttonVolumeUp = new Quasario.Common.Driver.C4Button();
			this.numericSound = new System.Windows.Forms.NumericUpDown();
			this.btnGo = new Quasario.Common.Driver.C4Button();
			this.loudnessToggle = new Quasario.Common.Driver.C4Button();
			((System.ComponentModel.ISupportInitialize)(this.numericSound)).BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.Location = new System.Drawing.Point(52, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 24);
			this.label3.TabIndex = 57;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.Location = new System.Drawing.Point(52, 109);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 24);
			this.label1.TabIndex = 58;
			// 
			// muteToggle
			// 
			this.muteToggle.BackColor = System.Drawing.Color.Transparent;
			this.muteToggle.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.muteToggle.Depress = ((System.Drawing.Image)(resources.GetObject("muteToggle.Depress")));
			this.muteToggle.Disabled = ((System.Drawing.Image)(resources.GetObject("muteToggle.Disabled")));
			this.muteToggle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.muteToggle.ForeColor = System.Drawing.Color.Transparent;
			this.muteToggle.Hover = ((System.Drawing.Image)(resources.GetObject("muteToggle.Hover")));
			this.muteToggle.Location = new System.Drawing.Point(149, 103);
			this.muteToggle.Name = "muteToggle";
			this.muteToggle.Normal = ((System.Drawing.Image)(resources.GetObject("muteToggle.Normal")));
			this.muteToggle.Selected = ((System.Drawing.Image)(resources.GetObject("muteToggle.Selected")));
			this.muteToggle.Size = new System.Drawing.Size(91, 40);
			this.muteToggle.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.muteToggle.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.muteToggle.TabIndex = 59;
			this.muteToggle.Click += new System.EventHandler(this.muteToggle_Click);
			// 
			// loudnessOn
			// 
			this.loudnessOn.BackColor = System.Drawing.Color.Transparent;
			this.loudnessOn.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.loudnessOn.Depress = ((System.Drawing.Image)(resources.GetObject("loudnessOn.Depress")));
			this.loudnessOn.Disabled = ((System.Drawing.Image)(resources.GetObject("loudnessOn.Disabled")));
			this.loudnessOn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.loudnessOn.ForeColor = System.Drawing.Color.Transparent;
			this.loudnessOn.Hover = ((System.Drawing.Image)(resources.GetObject("loudnessOn.Hover")));
			this.loudnessOn.Location = new System.Drawing.Point(242, 53);
			this.loudnessOn.Name = "loudnessOn";
			this.loudnessOn.Normal = ((System.Drawing.Image)(resources.GetObject("loudnessOn.Normal")));
			this.loudnessOn.Selected = ((System.Drawing.Image)(resources.GetObject("loudnessOn.Selected")));
			this.loudnessOn.Size = new System.Drawing.Size(77, 42);
			this.loudnessOn.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.loudnessOn.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.loudnessOn.TabIndex = 61;
			this.loudnessOn.Click += new System.EventHandler(this.loudnessOn_Click);
			// 
			// muteOn
			// 
			this.muteOn.BackColor = System.Drawing.Color.Transparent;
			this.muteOn.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.muteOn.Depress = ((System.Drawing.Image)(resources.GetObject("muteOn.Depress")));
			this.muteOn.Disabled = ((System.Drawing.Image)(resources.GetObject("muteOn.Disabled")));
			this.muteOn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.muteOn.ForeColor = System.Drawing.Color.Transparent;
			this.muteOn.Hover = ((System.Drawing.Image)(resources.GetObject("muteOn.Hover")));
			this.muteOn.Location = new System.Drawing.Point(242, 103);
			this.muteOn.Name = "muteOn";
			this.muteOn.Normal = ((System.Drawing.Image)(resources.GetObject("muteOn.Normal")));
			this.muteOn.Selected = ((System.Drawing.Image)(resources.GetObject("muteOn.Selected")));
			this.muteOn.Size = new System.Drawing.Size(77, 40);
			this.muteOn.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.muteOn.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.muteOn.TabIndex = 62;
			this.muteOn.Click += new System.EventHandler(this.muteOn_Click);
			// 
			// loudnessOff
			// 
			this.loudnessOff.BackColor = System.Drawing.Color.Transparent;
			this.loudnessOff.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.loudnessOff.Depress = ((System.Drawing.Image)(resources.GetObject("loudnessOff.Depress")));
			this.loudnessOff.Disabled = ((System.Drawing.Image)(resources.GetObject("loudnessOff.Disabled")));
			this.loudnessOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.loudnessOff.ForeColor = System.Drawing.Color.Transparent;
			this.loudnessOff.Hover = ((System.Drawing.Image)(resources.GetObject("loudnessOff.Hover")));
			this.loudnessOff.Location = new System.Drawing.Point(318, 53);
			this.loudnessOff.Name = "loudnessOff";
			this.loudnessOff.Normal = ((System.Drawing.Image)(resources.GetObject("loudnessOff.Normal")));
			this.loudnessOff.Selected = ((System.Drawing.Image)(resources.GetObject("loudnessOff.Selected")));
			this.loudnessOff.Size = new System.Drawing.Size(77, 42);
			this.loudnessOff.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.loudnessOff.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.loudnessOff.TabIndex = 63;
			this.loudnessOff.Click += new System.EventHandler(this.loudnessOff_Click);
			// 
			// muteOff
			// 
			this.muteOff.BackColor = System.Drawing.Color.Transparent;
			this.muteOff.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.muteOff.Depress = ((System.Drawing.Image)(resources.GetObject("muteOff.Depress")));
			this.muteOff.Disabled = ((System.Drawing.Image)(resources.GetObject("muteOff.Disabled")));
			this.muteOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.muteOff.ForeColor = System.Drawing.Color.Transparent;
			this.muteOff.Hover = ((System.Drawing.Image)(resources.GetObject("muteOff.Hover")));
			this.muteOff.Location = new System.Drawing.Point(318, 103);
			this.muteOff.Name = "muteOff";
			this.muteOff.Normal = ((System.Drawing.Image)(resources.GetObject("muteOff.Normal")));
			this.muteOff.Selected = ((System.Drawing.Image)(resources.GetObject("muteOff.Selected")));
			this.muteOff.Size = new System.Drawing.Size(77, 40);
			this.muteOff.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.muteOff.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.muteOff.TabIndex = 64;
			this.muteOff.Click += new System.EventHandler(this.muteOff_Click);
			// 
			// listInputs
			// 
			this.listInputs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.listInputs.ImeMode = System.Windows.Forms.ImeMode.On;
			this.listInputs.Items.AddRange(new object[] {
															"Bass",
															"Treble",
															"Balance"});
			this.listInputs.Location = new System.Drawing.Point(52, 160);
			this.listInputs.Name = "listInputs";
			this.listInputs.Size = new System.Drawing.Size(104, 23);
			this.listInputs.TabIndex = 65;
			this.listInputs.SelectedIndexChanged += new System.EventHandler(this.listInputs_SelectedIndexChanged);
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
			this.buttonVolumeDown.Location = new System.Drawing.Point(181, 183);
			this.buttonVolumeDown.Name = "buttonVolumeDown";
			this.buttonVolumeDown.Normal = ((System.Drawing.Image)(resources.GetObject("buttonVolumeDown.Normal")));
			this.buttonVolumeDown.Selected = ((System.Drawing.Image)(resources.GetObject("buttonVolumeDown.Selected")));
			this.buttonVolumeDown.Size = new System.Drawing.Size(40, 32);
			this.buttonVolumeDown.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonVolumeDown.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.buttonVolumeDown.TabIndex = 67;
			this.buttonVolumeDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonVolumeDown_MouseUp);
			this.buttonVolumeDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonVolumeDown_MouseDown);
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
			this.buttonVolumeUp.Location = new System.Drawing.Point(181, 148);
			this.buttonVolumeUp.Name = "buttonVolumeUp";
			this.buttonVolumeUp.Normal = ((System.Drawing.Image)(resources.GetObject("buttonVolumeUp.Normal")));
			this.buttonVolumeUp.Selected = ((System.Drawing.Image)(resources.GetObject("buttonVolumeUp.Selected")));
			this.buttonVolumeUp.Size = new System.Drawing.Size(51, 35);
			this.buttonVolumeUp.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.buttonVolumeUp.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.buttonVolumeUp.TabIndex = 66;
			this.buttonVolumeUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonVolumeUp_MouseUp);
			this.buttonVolumeUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonVolumeUp_MouseDown);
			// 
			// numericSound
			// 
			this.numericSound.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.numericSound.Location = new System.Drawing.Point(248, 163);
			this.numericSound.Maximum = new System.Decimal(new int[] {
																		 9999,
																		 0,
																		 0,
																		 0});
			this.numericSound.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.numericSound.Name = "numericSound";
			this.numericSound.Size = new System.Drawing.Size(48, 21);
			this.numericSound.TabIndex = 68;
			this.numericSound.Value = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			// 
			// btnGo
			// 
			this.btnGo.BackColor = System.Drawing.Color.Transparent;
			this.btnGo.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnGo.Depress = ((System.Drawing.Image)(resources.GetObject("btnGo.Depress")));
			this.btnGo.Disabled = ((System.Drawing.Image)(resources.GetObject("btnGo.Disabled")));
			this.btnGo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGo.ForeColor = System.Drawing.Color.Transparent;
			this.btnGo.Hover = ((System.Drawing.Image)(resources.GetObject("btnGo.Hover")));
			this.btnGo.Location = new System.Drawing.Point(312, 151);
			this.btnGo.Name = "btnGo";
			this.btnGo.Normal = ((System.Drawing.Image)(resources.GetObject("btnGo.Normal")));
			this.btnGo.Selected = ((System.Drawing.Image)(resources.GetObject("btnGo.Selected")));
			this.btnGo.Size = new System.Drawing.Size(77, 44);
			this.btnGo.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.btnGo.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.btnGo.TabIndex = 69;
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// loudnessToggle
			// 
			this.loudnessToggle.BackColor = System.Drawing.Color.Transparent;
			this.loudnessToggle.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.loudnessToggle.Depress = ((System.Drawing.Image)(resources.GetObject("loudnessToggle.Depress")));
			this.loudnessToggle.Disabled = ((System.Drawing.Image)(resources.GetObject("loudnessToggle.Disabled")));
			this.loudnessToggle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.loudnessToggle.Hover = ((System.Drawing.Image)(resources.GetObject("loudnessToggle.Hover")));
			this.loudnessToggle.Location = new System.Drawing.Point(152, 55);
			this.loudnessToggle.Name = "loudnessToggle";
			this.loudnessToggle.Normal = ((System.Drawing.Image)(resources.GetObject("loudnessToggle.Normal")));
			this.loudnessToggle.Selected = ((System.Drawing.Image)(resources.GetObject("loudnessToggle.Selected")));
			this.loudnessToggle.Size = new System.Drawing.Size(96, 40);
			this.loudnessToggle.State = Quasario.Common.Driver.C4ButtonState.Normal;
			this.loudnessToggle.Style = Quasario.Common.Driver.C4Style.C4Button;
			this.loudnessToggle.TabIndex = 70;
			this.loudnessToggle.Click += new System.EventHandler(this.loudnessToggle_Click);
			// 
			// VolumeDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(442, 272);
			this.Controls.Add(this.buttonVolumeUp);
			this.Controls.Add(this.loudnessToggle);
			this.Controls.Add(this.btnGo);
			this.Controls.Add(this.numericSound);
			this.Controls.Add(this.buttonVolumeDown);
			this.Controls.Add(this.listInputs);
			this.Controls.Add(this.muteOff);
			this.Controls.Add(this.loudnessOff);
			this.Controls.Add(this.muteOn);
			this.Controls.Add(this.loudnessOn);
			this.Controls.Add(this.muteToggle);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "VolumeDialog";
			this.Text = "Volume Controls";
			this.Load += new System.EventHandler(this.VolumeDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericSound)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void VolumeDialog_Load(object sender, System.EventArgs e)
		{
			// The chained assignment gives On and Off the same state, since both rest on the one
			// DiscreteMute flag.
			this.muteOn.Enabled = this.muteOff.Enabled = m_driver.DiscreteMute;
			this.muteToggle.Enabled = m_driver.ToggleMute;
			this.loudnessOn.Enabled = this.loudnessOff.Enabled = m_driver.DiscreteLoudness;
			this.loudnessToggle.Enabled = m_driver.ToggleLoudness;
			// Disable all controls until an item is selected
			this.numericSound.Enabled = this.btnGo.Enabled 
				= this.buttonVolumeDown.Enabled = this.buttonVolumeUp.Enabled = false;
		}

		/// <summary>
		/// Go is enabled only from listInputs_SelectedIndexChanged, so a list item is already
		/// selected when this runs.
		/// </summary>
		private void btnGo_Click(object sender, System.EventArgs e)
		{
			// Each case sends a different command name but the same LEVEL parameter, typed
			// INTEGER.
			switch( listInputs.SelectedItem.ToString() )
			{
				case "Bass":
					DriverCommand cmdBass = new DriverCommand("SET_BASS_LEVEL");
					// numericSound ranges from 1 to 9999 with no decimal places, so the text is a
					// plain integer; for example, Treble with 25 entered sends SET_TREBLE_LEVEL
					// with LEVEL "25".
					string givenBass = this.numericSound.Value.ToString();
					cmdBass.AddStaticParameter("LEVEL", "INTEGER", givenBass);
					this.m_driver.DataToDriver(cmdBass.Data);
					break;
				case "Treble":
					DriverCommand cmdTreble = new DriverCommand("SET_TREBLE_LEVEL");
					string givenTreeble = this.numericSound.Value.ToString();
					cmdTreble.AddStaticParameter("LEVEL", "INTEGER", givenTreeble);
					this.m_driver.DataToDriver(cmdTreble.Data);
					break;
				case "Balance":
					DriverCommand cmdBalance = new DriverCommand("SET_BALANCE");
					string givenBalance = this.numericSound.Value.ToString();
					cmdBalance.AddStaticParameter("LEVEL", "INTEGER", givenBalance);
					this.m_driver.DataToDriver(cmdBalance.Data);
					break;
				default:
					break;
			}
		}
		private void muteOn_Click(object sender, System.EventArgs e)
		{
			// The enum value is cast to int to index the driver's Commands list; the command's
			// Data bytes are sent unchanged.
			this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.MUTE_ON].Data);
		}
		private void muteOff_Click(object sender, System.EventArgs e)
		{
		this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.MUTE_OFF].Data);
		}
		private void muteToggle_Click(object sender, System.EventArgs e)
		{
			this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.MUTE_TOGGLE].Data);		
		}
		private void loudnessToggle_Click(object sender, System.EventArgs e)
		{
			this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.LOUDNESS_TOGGLE].Data);
		}
		private void loudnessOn_Click(object sender, System.EventArgs e)
		{
			this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.TURN_ON_LOUDNESS].Data);
		}
		private void loudnessOff_Click(object sender, System.EventArgs e)
		{
			this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.TURN_OFF_LOUDNESS].Data);
		}

		/// <summary>
		/// Pressing starts a change for the selected setting, and releasing sends the matching
		/// _STOP command from buttonVolumeUp_MouseUp. The driver is therefore told to move for as
		/// long as the button is held, not by a single step.
		/// </summary>
		private void buttonVolumeUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch( listInputs.SelectedItem.ToString() )
			{
				case "Bass":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.BASSUP].Data);
					break;
				case "Treble":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.TREBLEUP].Data);
					break;
				case "Balance":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.BALANCEUP].Data);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// This must name the same setting as the MouseDown that came before it. That holds only
		/// while the selection is left alone during the press.
		/// </summary>
		private void buttonVolumeUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch( listInputs.SelectedItem.ToString() )
			{
				case "Bass":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.BASSUP_STOP].Data);
					break;
				case "Treble":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.TREBLEUP_STOP].Data);
					break;
				case "Balance":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.BALANCEUP_STOP].Data);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// This mirrors buttonVolumeUp_MouseDown with the DOWN commands; its stop partner is
		/// buttonVolumeDown_MouseUp.
		/// </summary>
		private void buttonVolumeDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch( listInputs.SelectedItem.ToString() )
			{
				case "Bass":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.BASSDOWN].Data);
					break;
				case "Treble":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.TREBLEDOWN].Data);
					break;
				case "Balance":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.BALANCEDOWN].Data);
					break;
				default:
					break;
			}
		}

		private void buttonVolumeDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch( listInputs.SelectedItem.ToString() )
			{
				case "Bass":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.BASSDOWN_STOP].Data);
					break;
				case "Treble":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.TREBLEDOWN_STOP].Data);
					break;
				case "Balance":
					this.m_driver.DataToDriver(m_driver.Commands[(int)DriverCommands.BALANCEDOWN_STOP].Data);
					break;
				default:
					break;
			}
		}

		private void listInputs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// All four controls are reset first, so none stay enabled from an earlier choice. For
			// example, if Bass allowed up/down but Treble does not, switching to Treble leaves the
			// arrows off.
			this.numericSound.Enabled = this.btnGo.Enabled 
				= this.buttonVolumeDown.Enabled = this.buttonVolumeUp.Enabled = false;
			// Each setting has its own pair of flags. The Discrete flag turns on the numeric box
			// and Go, and the UpDown flag turns on the arrows. Either, both or neither may be set.
			switch( listInputs.SelectedItem.ToString() )
			{
				case "Bass":
					if (m_driver.DiscreteBass) 
					{
						this.numericSound.Enabled = this.btnGo.Enabled = true;
					}
					if (m_driver.BassUpDown) 
					{
						this.buttonVolumeDown.Enabled = this.buttonVolumeUp.Enabled = true;
					}
					break;
				case "Treble":
					if (m_driver.DiscreteTreble) 
					{
						this.numericSound.Enabled = this.btnGo.Enabled = true;
					}
					if( m_driver.TrebleUpDown )
					{
						this.buttonVolumeDown.Enabled = this.buttonVolumeUp.Enabled = true;
					}
					break;
				case "Balance":
					if (m_driver.DiscreteBalance) 
					{
						this.numericSound.Enabled = this.btnGo.Enabled = true;
					}
					if( m_driver.BalanceUpDown )
					{
						this.buttonVolumeDown.Enabled = this.buttonVolumeUp.Enabled = true;
					}
					break;
				default:
					break;
			}
		}
	}
}
