using System;
using System.Windows.Forms;
using Quasario.Common.Driver;

namespace quasario_touchscreen
{
	/// <summary>
	/// The volumes of the two stereo outputs. The page asks the driver for them when it loads; a
	/// level set on a track bar is sent for its output when the mouse is released.
	/// </summary>
	public class ControlControl : UserControl
	{
		private readonly Driver m_driver;
		private TrackBar trackBarStereo1;
		private TrackBar trackBarStereo2;

		public ControlControl(Driver driver)
		{
			m_driver = driver;
			trackBarStereo1 = NewTrackBar("trackBarStereo1", 24, AV.STEREO_OUT_1);
			trackBarStereo2 = NewTrackBar("trackBarStereo2", 96, AV.STEREO_OUT_2);
			Size = new System.Drawing.Size(168, 240);
			Load += new EventHandler(ControlControl_Load);
		}

		private TrackBar NewTrackBar(string name, int x, AV output)
		{
			TrackBar trackBar = new TrackBar();
			trackBar.Name = name;
			trackBar.Location = new System.Drawing.Point(x, 16);
			trackBar.Size = new System.Drawing.Size(45, 200);
			trackBar.Orientation = Orientation.Vertical;
			trackBar.Maximum = 100;
			trackBar.TickFrequency = 10;
			trackBar.Tag = output;
			trackBar.MouseUp += new MouseEventHandler(StereoVolume_MouseUp);
			Controls.Add(trackBar);
			return trackBar;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_driver.UpdateDisplay -= new EventHandlerDisplayUpdate(UpdateControlDisplay);
			}
			base.Dispose(disposing);
		}

		private void ControlControl_Load(object sender, EventArgs e)
		{
			m_driver.UpdateDisplay += new EventHandlerDisplayUpdate(UpdateControlDisplay);
			m_driver.GetStereoVolumes();
		}

		private void UpdateControlDisplay()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerDisplayUpdate(UpdateControlDisplay));
				return;
			}
			trackBarStereo1.Value = m_driver.AudioVolume1;
			trackBarStereo2.Value = m_driver.AudioVolume2;
		}

		private void StereoVolume_MouseUp(object sender, MouseEventArgs e)
		{
			TrackBar trackBar = (TrackBar)sender;
			DriverCommand command = new DriverCommand("SET_VOLUME_LEVEL");
			command.AddStaticParameter("OUTPUT", "INTEGER", ((int)(AV)trackBar.Tag).ToString());
			command.AddStaticParameter("LEVEL", "INTEGER", trackBar.Value.ToString());
			m_driver.DataToDriver(command.Data);
		}
	}
}
