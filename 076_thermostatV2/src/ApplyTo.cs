/*
 * Holds which days a schedule edit is copied to, starting at the current day only;
 * WeeklySchedule.ApplyCopies switches on it.
 */
namespace thermostatV2
{
	public class ApplyTo
	{
		public enum ScheduleApplyTo
		{
			CURRENT_DAY=0, WEEKDAYS, WEEKENDS, ENTIRE_WEEK
		}

		private const ScheduleApplyTo c_DefaultValue = ScheduleApplyTo.CURRENT_DAY;
		private ScheduleApplyTo m_Value;

		public ApplyTo()
		{
			m_Value = c_DefaultValue;
		}

		public ScheduleApplyTo Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}
	}
}
