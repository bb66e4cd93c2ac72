/*
 * Formats an hour and minute either as 24-hour text or as 12-hour text with AM or PM; the mode
 * starts as DISP_12.
 */
namespace thermostatV2
{
	public class TimeDisplay
	{
		public enum ModeType
		{
			DISP_12=0, DISP_24
		}

		private ModeType m_Value;

		public TimeDisplay()
		{
		}

		public ModeType Mode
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

		public string Display(int Hour, int Minute)
		{
			string result;

			if (Mode == ModeType.DISP_12)
			{
				bool IsAM = Hour < 12;
				int Hour12MF = Hour;
				// Example: hour 0 becomes 12 AM, 12 stays 12 PM, and 13 becomes 1 PM. Minutes are
				// always padded to two digits.
				if (Hour > 12)
				{
					Hour12MF -= 12;
				}
				else if (Hour12MF == 0)
				{
					Hour12MF = 12;
				}

				result = Hour12MF.ToString() + ":" + Minute.ToString("00")
					+ (IsAM ? " AM" : " PM");
			}
			else
			{
				result = Hour.ToString() + ":" + Minute.ToString("00");
			}

			return result;
		}
	}
}
