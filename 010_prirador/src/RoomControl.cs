/*
 * Panel that edits one AnnouncementRoom's volume with a vertical trackbar, a numeric box and a Set
 * Volume checkbox. Every change goes through VolumeChanged, which writes the value to the room,
 * syncs both controls and raises VolumeChangedEvent. A reentrancy flag stops the controls' own
 * change events from looping. The Remove Room button raises RemoveRoomEvent with the room's ID.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Quasario.Designer.Interfaces;
using Quasario.Client;
using Quasario.Designer.Controls;
using System.ComponentModel;

namespace prirador
{
	/// <summary>
	/// Summary description for RoomControl.
	/// </summary>
	public class RoomControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private Panel panel1;
		private GradientPanel gradientPanelRoom;
		private Button buttonAddLoad;
		private Button buttonExecuteScene;
		public CheckBox checkBoxInitialVolume;
		public NumericUpDown numericUpDownVolume;
		private TrackBar trackBarLevel;
		private Button RemoveRoom;
		public event RemoveRoomHandler RemoveRoomEvent;
		public event VolumeChangedHandler VolumeChangedEvent;
		private AnnouncementRoom m_room;
		private bool			 m_bInEvent;
		/// <summary>
		/// Holds the volume saved when Set Volume is unchecked, which is restored when it is
		/// checked again.
		/// </summary>
		private int				 m_iOldVol;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.RemoveRoom = new Button();
			this.checkBoxInitialVolume = new CheckBox();
			this.numericUpDownVolume = new NumericUpDown();
			this.trackBarLevel = new TrackBar();
			this.gradientPanelRoom = new GradientPanel();
			this.buttonAddLoad = new Button();
			this.buttonExecuteScene = new Button();
			this.panel1.SuspendLayout();
			((ISupportInitialize) (this.numericUpDownVolume)).BeginInit();
			((ISupportInitialize) (this.trackBarLevel)).BeginInit();
			this.gradientPanelRoom.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.RemoveRoom);
			this.panel1.Controls.Add(this.checkBoxInitialVolume);
			this.panel1.Controls.Add(this.numericUpDownVolume);
			this.panel1.Controls.Add(this.trackBarLevel);
			this.panel1.Controls.Add(this.gradientPanelRoom);
			this.panel1.Location = new Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(152, 232);
			this.panel1.TabIndex = 0;
			// 
			// RemoveRoom
			// 
			this.RemoveRoom.BackColor = Color.AliceBlue;
			this.RemoveRoom.FlatStyle = FlatStyle.System;
			this.RemoveRoom.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte) (0)));
			this.RemoveRoom.Location = new Point(31, 191);
			this.RemoveRoom.Name = "RemoveRoom";
			this.RemoveRoom.Size = new Size(88, 23);
			this.RemoveRoom.TabIndex = 2;
			this.RemoveRoom.Text = "Remove Room";
			this.RemoveRoom.UseVisualStyleBackColor = false;
			this.RemoveRoom.Click += new EventHandler(this.RemoveRoom_Click);
			// 
			// checkBoxInitialVolume
			// 
			this.checkBoxInitialVolume.Checked = true;
			this.checkBoxInitialVolume.CheckState = CheckState.Checked;
			this.checkBoxInitialVolume.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte) (0)));
			this.checkBoxInitialVolume.Location = new Point(13, 32);
			this.checkBoxInitialVolume.Name = "checkBoxInitialVolume";
			this.checkBoxInitialVolume.Size = new Size(110, 32);
			this.checkBoxInitialVolume.TabIndex = 0;
			this.checkBoxInitialVolume.Text = "Set Volume";
			this.checkBoxInitialVolume.CheckedChanged += new EventHandler(this.checkBoxInitialVolume_CheckedChanged);
			// 
			// numericUpDownVolume
			// 
			this.numericUpDownVolume.Increment = new decimal(new int[] {
                                                                           4,
                                                                           0,
                                                                           0,
                                                                           0});
			this.numericUpDownVolume.Location = new Point(61, 156);
			this.numericUpDownVolume.Name = "numericUpDownVolume";
			this.numericUpDownVolume.Size = new Size(62, 20);
			this.numericUpDownVolume.TabIndex = 1;
			this.numericUpDownVolume.TextAlign = HorizontalAlignment.Right;
			this.numericUpDownVolume.ValueChanged += new EventHandler(this.numericUpDownVolume_ValueChanged);
			// 
			// trackBarLevel
			// 
			this.trackBarLevel.BackColor = SystemColors.ControlLightLight;
			this.trackBarLevel.Cursor = Cursors.Hand;
			this.trackBarLevel.LargeChange = 100;
			this.trackBarLevel.Location = new Point(17, 64);
			this.trackBarLevel.Maximum = 100;
			this.trackBarLevel.Name = "trackBarLevel";
			this.trackBarLevel.Orientation = Orientation.Vertical;
			this.trackBarLevel.RightToLeft = RightToLeft.No;
			this.trackBarLevel.Size = new Size(45, 112);
			this.trackBarLevel.SmallChange = 0;
			this.trackBarLevel.TabIndex = 28;
			this.trackBarLevel.TabStop = false;
			this.trackBarLevel.Tag = "";
			this.trackBarLevel.TickFrequency = 10;
			this.trackBarLevel.TickStyle = TickStyle.TopLeft;
			this.trackBarLevel.ValueChanged += new EventHandler(this.trackBarLevel_ValueChanged);
			// 
			// gradientPanelRoom
			// 
			this.gradientPanelRoom.Controls.Add(this.buttonAddLoad);
			this.gradientPanelRoom.Controls.Add(this.buttonExecuteScene);
			this.gradientPanelRoom.Dock = DockStyle.Top;
			this.gradientPanelRoom.HasBottomBorder = true;
			this.gradientPanelRoom.HasTopBorder = false;
			this.gradientPanelRoom.Location = new Point(0, 0);
			this.gradientPanelRoom.Name = "gradientPanelRoom";
			this.gradientPanelRoom.PanelType = GradientPanelType.SubTitleBar;
			this.gradientPanelRoom.Size = new Size(150, 23);
			this.gradientPanelRoom.TabIndex = 23;
			// 
			// buttonAddLoad
			// 
			this.buttonAddLoad.BackColor = Color.GhostWhite;
			this.buttonAddLoad.FlatStyle = FlatStyle.Flat;
			this.buttonAddLoad.Location = new Point(184, 0);
			this.buttonAddLoad.Name = "buttonAddLoad";
			this.buttonAddLoad.Size = new Size(75, 23);
			this.buttonAddLoad.TabIndex = 1;
			this.buttonAddLoad.Text = "Add Load";
			this.buttonAddLoad.UseVisualStyleBackColor = false;
			// 
			// buttonExecuteScene
			// 
			this.buttonExecuteScene.BackColor = Color.GhostWhite;
			this.buttonExecuteScene.FlatStyle = FlatStyle.Flat;
			this.buttonExecuteScene.Location = new Point(328, 0);
			this.buttonExecuteScene.Name = "buttonExecuteScene";
			this.buttonExecuteScene.Size = new Size(88, 23);
			this.buttonExecuteScene.TabIndex = 3;
			this.buttonExecuteScene.Text = "ExecuteScene";
			this.buttonExecuteScene.UseVisualStyleBackColor = false;
			// 
			// RoomControl
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.BackColor = Color.White;
			this.Controls.Add(this.panel1);
			this.Name = "RoomControl";
			this.Size = new Size(159, 239);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((ISupportInitialize ) (this.numericUpDownVolume)).EndInit();
			((ISupportInitialize ) (this.trackBarLevel)).EndInit();
			this.gradientPanelRoom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public RoomControl(ViewControl viewControl, AnnouncementRoom room)
		{
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			m_room		  = room;
			m_bInEvent	  = false;
			m_iOldVol	  = 0;

			InitializeComponent();

			this.gradientPanelRoom.Text = m_room.Name;

			// Unchecking here fires the CheckedChanged handler, which stores 0 and calls
			// VolumeChanged(0), and no handlers can be attached yet during construction.
			if (m_room.RoomVolume == 0)
			{
				trackBarLevel.Enabled			= false;
				numericUpDownVolume.Enabled	    = false;
				checkBoxInitialVolume.Checked	= false;
			}

			Device dVideoVol	= m_room.Room.AudioVolumeDevice;
			Device dAudioVol	= m_room.Room.VideoAudioVolumeDevice;		
			
			// The volume controls lock only when both volume devices exist and both report
			// has_discrete_volume_control as the string False.
			if (dVideoVol != null && dVideoVol.GetCapability("has_discrete_volume_control") == "False" && dAudioVol != null && dAudioVol.GetCapability("has_discrete_volume_control") == "False")
			{
				trackBarLevel.Enabled			= false;
				numericUpDownVolume.Enabled	    = false;
				checkBoxInitialVolume.Enabled	= false;
			}

			// Both controls range from 0 to 100, so a RoomVolume outside that range throws here.
			trackBarLevel.Value					= m_room.RoomVolume;
			numericUpDownVolume.Value			= m_room.RoomVolume;
		}

		public AnnouncementRoom Room
		{
			get
			{
				return m_room;
			}
		}

		private void RemoveRoom_Click(object sender, EventArgs e)
		{
			if( RemoveRoomEvent != null )
			{
				RemoveRoomEvent( m_room.ID );
			}
		}

		private void checkBoxInitialVolume_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxInitialVolume.Checked == false)
			{
				numericUpDownVolume.Enabled = false;
				trackBarLevel.Enabled		= false;
				// Example: at volume 60, unchecking saves 60 here and sets the volume to 0, and
				// checking again restores 60 and clears the saved value.
				m_iOldVol					= m_room.RoomVolume;
				VolumeChanged(0);
			}
			else
			{
				numericUpDownVolume.Enabled = true;
				trackBarLevel.Enabled		= true;

				VolumeChanged(m_iOldVol);
				m_iOldVol = 0;
			}
		}

		private void trackBarLevel_Scroll(object sender, EventArgs e)
		{
			VolumeChanged( this.trackBarLevel.Value );
		}

		private void trackBarLevel_ValueChanged(object sender, EventArgs e)
		{
			VolumeChanged( this.trackBarLevel.Value );
		}

		private void numericUpDownVolume_ValueChanged(object sender, EventArgs e)
		{
			VolumeChanged(Convert.ToInt32(numericUpDownVolume.Value));
		}

		private void VolumeChanged(int iVolume)
		{
			// Example: the numeric box moves to 40, and setting the trackbar to 40 raises its
			// ValueChanged and re-enters here. The flag returns early, so VolumeChangedEvent fires
			// once.
			if (m_bInEvent)
				return;
			
			m_bInEvent						= true;
			m_room.RoomVolume				= iVolume;
			trackBarLevel.Value				= iVolume;
			numericUpDownVolume.Value		= Convert.ToDecimal(iVolume);

			if( VolumeChangedEvent != null )
			{
				VolumeChangedEvent();
			}

			m_bInEvent						= false;
		}
	}
}
