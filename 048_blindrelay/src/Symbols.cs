using System;
using System.Windows.Forms;
using Quasario.Common.Driver.WizardPages;

namespace blind_relay
{
	internal enum ProxyConnection
	{
		BLIND = 5001
	}

	internal enum SingleRelayConnection
	{
		RELAY = 1
	}

	internal enum DualRelayConnection
	{
		RELAY_UP = 1,
		RELAY_DOWN = 2
	}

	/// <summary>
	/// The wizard page of the relay settings the driver saves: relays, pulse, stop pulse, delays and stop.
	/// </summary>
	public class AdditionalOptionsPage : WizardPageControl
	{
		private readonly Driver m_driver;
		/// <summary>
		/// The last argument is the row. Controls sit at 8 + row * 28, two pixels above their
		/// labels.
		/// </summary>
		private NumericUpDown m_numRelays = NewNumber("numRelays", 1, 2, 0);
		private NumericUpDown m_pulseType = NewNumber("pulseType", 0, 255, 1);
		private NumericUpDown m_pulseTime = NewNumber("pulseTime", 0, short.MaxValue, 2);
		private NumericUpDown m_stopPulse = NewNumber("stopPulse", 0, short.MaxValue, 3);
		private NumericUpDown m_delayUp = NewNumber("delayUp", 0, short.MaxValue, 4);
		private NumericUpDown m_delayDown = NewNumber("delayDown", 0, short.MaxValue, 5);
		private CheckBox m_canStop = new CheckBox();

		public AdditionalOptionsPage(Driver driver, string title) : base(title, "Enter the relays, the pulse type, pulse and stop pulse times (ms), the up and down delays (s), and whether the blind can stop.")
		{
			m_driver = driver;
			string[] labels = { "Relays", "Pulse type", "Pulse time", "Stop pulse", "Delay up", "Delay down" };
			for (int i = 0; i < labels.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.SetBounds(8, 10 + i * 28, 100, 20);
				Controls.Add(label);
			}
			m_canStop.Name = "canStop";
			m_canStop.Text = "Can stop";
			// The check box takes the row after the six labels: 10 + 6 * 28 = 178.
			m_canStop.SetBounds(8, 10 + labels.Length * 28, 200, 20);
			Controls.AddRange(new Control[] { m_numRelays, m_pulseType, m_pulseTime, m_stopPulse, m_delayUp, m_delayDown, m_canStop });
		}

		private static NumericUpDown NewNumber(string name, int min, int max, int row)
		{
			NumericUpDown number = new NumericUpDown();
			number.Name = name;
			number.Minimum = min;
			number.Maximum = max;
			number.SetBounds(112, 8 + row * 28, 100, 20);
			return number;
		}

		/// <summary>
		/// Each driver value must lie in its control's range, or the Value setter throws
		/// ArgumentOutOfRangeException. A NumRelays of 0 is below the minimum of 1.
		/// </summary>
		public override void OnBeforeShow()
		{
			m_numRelays.Value = m_driver.NumRelays;
			m_pulseType.Value = m_driver.PulseType;
			m_pulseTime.Value = m_driver.PulseTime;
			m_stopPulse.Value = m_driver.StopPulse;
			m_delayUp.Value = m_driver.DelayUp;
			m_delayDown.Value = m_driver.DelayDown;
			m_canStop.Checked = m_driver.CanStop;
		}

		/// <summary>
		/// The casts cannot overflow: the maxima are 2 and 255 for the byte values and
		/// short.MaxValue for the rest.
		/// </summary>
		public override void OnSaveData()
		{
			m_driver.NumRelays = (byte)m_numRelays.Value;
			m_driver.PulseType = (byte)m_pulseType.Value;
			m_driver.PulseTime = (short)m_pulseTime.Value;
			m_driver.StopPulse = (short)m_stopPulse.Value;
			m_driver.DelayUp = (short)m_delayUp.Value;
			m_driver.DelayDown = (short)m_delayDown.Value;
			m_driver.CanStop = m_canStop.Checked;
		}
	}
}
