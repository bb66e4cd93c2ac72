using System;
using System.Windows.Forms;

namespace thermostat_485_aprilaire
{
	/// <summary>
	/// The kinds of report the driver passes to OnEvent, each with a string value.
	/// </summary>
	public enum Event
	{
		DebugText, RecvError, SerialDebug
	}

	public delegate void EventHandlerEvent(Event e, string val);
	public delegate void NumStatsChangedHandler(int numstats);
	public delegate void ScaleChangedHandler(string scale);

	/// <summary>
	/// Shows the thermostats on the RS-485 bus, their scale, and the serial data and errors the driver reports.
	/// </summary>
	public class PropertiesControl : UserControl
	{
		private readonly Driver m_driver;
		private Label m_numStats = new Label();
		private Label m_scale = new Label();
		private CheckBox m_serialDebug = new CheckBox();
		private TextBox m_debugText = new TextBox();

		public PropertiesControl(Driver driver)
		{
			m_driver = driver;
			m_numStats.Name = "numStats";
			m_numStats.SetBounds(8, 8, 240, 20);
			m_scale.Name = "scale";
			m_scale.SetBounds(8, 32, 240, 20);
			m_serialDebug.Name = "serialDebug";
			m_serialDebug.Text = "Serial debug";
			// The box is display only. It mirrors the driver's serial debug state, as reported by
			// SerialDebug events.
			m_serialDebug.Enabled = false;
			m_serialDebug.SetBounds(8, 56, 240, 20);
			m_debugText.Name = "debugText";
			m_debugText.Multiline = true;
			m_debugText.ReadOnly = true;
			m_debugText.ScrollBars = ScrollBars.Vertical;
			m_debugText.SetBounds(8, 80, 360, 120);
			Controls.AddRange(new Control[] { m_numStats, m_scale, m_serialDebug, m_debugText });
			Load += new EventHandler(PropertiesControl_Load);
		}

		private void PropertiesControl_Load(object sender, EventArgs e)
		{
			// Handlers are added on Load and removed in Dispose. Removing a handler that was never
			// added does nothing, so disposing before Load is harmless.
			m_driver.OnEvent += new EventHandlerEvent(OnEvent);
			m_driver.NumStatsChanged += new NumStatsChangedHandler(OnNumStatsChanged);
			m_driver.ScaleChanged += new ScaleChangedHandler(OnScaleChanged);
			// The text gathered so far is shown first. GetProperties comes after the handlers are
			// added, so reports it causes reach this control.
			m_debugText.Text = m_driver.DebugText;
			m_driver.GetProperties();
		}

		protected override void Dispose(bool disposing)
		{
			m_driver.OnEvent -= new EventHandlerEvent(OnEvent);
			m_driver.NumStatsChanged -= new NumStatsChangedHandler(OnNumStatsChanged);
			m_driver.ScaleChanged -= new ScaleChangedHandler(OnScaleChanged);
			base.Dispose(disposing);
		}

		private void OnEvent(Event e, string val)
		{
			// Driver events can come from other threads. BeginInvoke reposts the call to the UI
			// thread without blocking the driver.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandlerEvent(OnEvent), new object[] { e, val });
				return;
			}
			switch (e)
			{
				case Event.DebugText:
					// DebugText replaces the whole box, while RecvError appends one line.
					m_debugText.Text = val;
					break;
				case Event.RecvError:
					m_debugText.AppendText(Environment.NewLine + "Receive error: " + val);
					break;
				case Event.SerialDebug:
					// Only the exact value "1" checks the box.
					m_serialDebug.Checked = val == "1";
					break;
			}
		}

		private void OnNumStatsChanged(int numstats)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new NumStatsChangedHandler(OnNumStatsChanged), new object[] { numstats });
				return;
			}
			m_numStats.Text = "Thermostats: " + numstats;
		}

		private void OnScaleChanged(string scale)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ScaleChangedHandler(OnScaleChanged), new object[] { scale });
				return;
			}
			m_scale.Text = "Scale: " + scale;
		}
	}
}
