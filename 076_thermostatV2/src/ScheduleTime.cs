/*
 * Holds a time of day as minutes since midnight and formats it through a shared TimeDisplay, so
 * changing that display's mode changes every time's text.
 */
namespace thermostatV2
{
	public class ScheduleTime
	{
		private const int c_HoursPerDay = 24;
		private const int c_MinutesPerHour = 60;
		private const int c_MinutesPerDay = 1440;

		private int m_TimeMinutes;

		private TimeDisplay m_Displayer;

		public ScheduleTime(int InTimeMinutes, TimeDisplay InDisplayer)
		{
			m_TimeMinutes = InTimeMinutes;
			m_Displayer = InDisplayer;
		}

		public ScheduleTime(TimeDisplay InDisplayer) : this(0, InDisplayer)
		{
		}

		public int Hour
		{
			get
			{
				return m_TimeMinutes / c_MinutesPerHour;
			}
		}

		public int Minute
		{
			get
			{
				return m_TimeMinutes % c_MinutesPerHour;
			}
		}

		public int TimeMinutes
		{
			get
			{
				return m_TimeMinutes;
			}

			set
			{
				// Out-of-range values are ignored and the old time is kept, so the stored time
				// stays within 0 to 1439.
				if ((value >= 0) && (value < c_MinutesPerDay))
				{
					m_TimeMinutes = value;
				}
			}
		}

		public override string ToString()
		{
			return m_Displayer.Display(Hour, Minute);
		}

		public string TimeToString(int TimeValue)
		{
			// Example: 390 splits into hour 6 and minute 30. The argument is not range-checked
			// here.
			int TempHour = TimeValue / c_MinutesPerHour;
			int TempMinute = TimeValue % c_MinutesPerHour;

			return m_Displayer.Display(TempHour, TempMinute);
		}
	}
}
