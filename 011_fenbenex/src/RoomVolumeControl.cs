using System;
using System.Drawing;
using System.Windows.Forms;
using Quasario.Client;

namespace fenbenex
{
	/// <summary>
	/// One room of a media scene: its volume (slider and number kept together), whether the room
	/// links selections, volume, mute and room off to the scene, and whether it sets a volume on
	/// activation. Any change marks the scene dirty.
	/// </summary>
	public class RoomVolumeControl : UserControl
	{
		public event RemoveRoomHandler RemoveRoomEvent;
		public NumericUpDown numericUpDownVolume = new NumericUpDown();
		public TrackBar trackBarLevel = new TrackBar();
		public CheckBox checkBoxLinkSelections = new CheckBox();
		public CheckBox checkBoxLinkVolume = new CheckBox();
		public CheckBox checkBoxLinkMute = new CheckBox();
		public CheckBox checkBoxLinkRoomOff = new CheckBox();
		public CheckBox checkBoxInitialVolume = new CheckBox();
		private readonly ViewControl m_view;
		private readonly Room m_room;

		public RoomVolumeControl(ViewControl view, Room room)
		{
			m_view = view;
			m_room = room;
			Size = new Size(160, 250);
			BorderStyle = BorderStyle.FixedSingle;
			BackColor = Color.White;
			Label name = new Label();
			name.Text = room.Name;
			name.Font = new Font(name.Font, FontStyle.Bold);
			name.SetBounds(4, 4, 150, 18);
			Controls.Add(name);
			AddCheckBox(checkBoxInitialVolume, "Set Volume", 24);
			trackBarLevel.Name = "trackBarLevel";
			trackBarLevel.Orientation = Orientation.Vertical;
			trackBarLevel.Maximum = 100;
			trackBarLevel.TickFrequency = 10;
			trackBarLevel.SetBounds(8, 46, 45, 100);
			trackBarLevel.ValueChanged += new EventHandler(trackBarLevel_ValueChanged);
			Controls.Add(trackBarLevel);
			numericUpDownVolume.Name = "numericUpDownVolume";
			numericUpDownVolume.Maximum = 100;
			numericUpDownVolume.SetBounds(60, 90, 60, 20);
			numericUpDownVolume.ValueChanged += new EventHandler(numericUpDownVolume_ValueChanged);
			Controls.Add(numericUpDownVolume);
			AddCheckBox(checkBoxLinkSelections, "Link Selections", 150);
			AddCheckBox(checkBoxLinkVolume, "Link Volume", 170);
			AddCheckBox(checkBoxLinkMute, "Link Mute", 190);
			AddCheckBox(checkBoxLinkRoomOff, "Link Room Off", 210);
			Button remove = new Button();
			remove.Name = "buttonRemoveRoom";
			remove.Text = "Remove";
			remove.SetBounds(92, 23, 64, 23);
			remove.Click += new EventHandler(buttonRemoveRoom_Click);
			Controls.Add(remove);
			PopulateControls();
		}

		/// <summary>Shows the volume controls enabled only while the room sets a volume.</summary>
		public void PopulateControls()
		{
			trackBarLevel.Enabled = checkBoxInitialVolume.Checked && checkBoxInitialVolume.Enabled;
			numericUpDownVolume.Enabled = trackBarLevel.Enabled;
		}

		private void AddCheckBox(CheckBox box, string text, int top)
		{
			box.Name = "checkBox" + text.Replace(" ", "");
			box.Text = text;
			box.SetBounds(4, top, 150, 20);
			box.CheckedChanged += new EventHandler(OnChanged);
			Controls.Add(box);
		}

		private void trackBarLevel_ValueChanged(object sender, EventArgs e)
		{
			numericUpDownVolume.Value = trackBarLevel.Value;
		}

		private void numericUpDownVolume_ValueChanged(object sender, EventArgs e)
		{
			trackBarLevel.Value = (int)numericUpDownVolume.Value;
			OnChanged(sender, e);
		}

		private void OnChanged(object sender, EventArgs e)
		{
			if (sender == checkBoxInitialVolume)
			{
				PopulateControls();
			}
			// Values set while a scene loads (before the control is shown) change nothing.
			if (IsHandleCreated)
			{
				m_view.SceneDirty = true;
			}
		}

		private void buttonRemoveRoom_Click(object sender, EventArgs e)
		{
			if (RemoveRoomEvent != null)
			{
				RemoveRoomEvent(this, m_room.ID);
			}
		}
	}
}
