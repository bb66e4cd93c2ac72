/*
 * Builds seven DaySchedules indexed by DayOfWeek value, all sharing one TimeDisplay so that
 * setting TimeMode reformats every entry. It also keeps one label per entry slot. Entries are
 * reached by day and index, and week-wide seeding, commit, cancel and reset are passed on to every
 * day in turn. ApplyCopies spreads one entry's pending values to the same index on other days,
 * which must then be committed or cancelled like any other edit.
 */
using System;

using Quasario.Common;
using Quasario.Common.Driver;

namespace thermostatV2
{
	public class WeeklySchedule
	{
		public const int c_DaysPerWeek = 7;

		private TimeDisplay m_DisplayMode;
		private DaySchedule[] m_Days;

		readonly private int m_EntriesPerDay;

		private string[] m_EntryLabels;


		public WeeklySchedule(int InEntriesPerDay)
		{
			m_DisplayMode = new TimeDisplay();
			m_Days = new DaySchedule[c_DaysPerWeek];
			// One label per entry index, shared by all days. Slots stay null until SetEntryLabel
			// fills them.
			m_EntryLabels = (string[])Array.CreateInstance(typeof(string), InEntriesPerDay);

			m_EntriesPerDay = InEntriesPerDay;

			for (int i=0; i < c_DaysPerWeek; i++)
			{
				// The cast relies on DayOfWeek numbering Sunday 0 through Saturday 6, so each
				// array slot equals its day's value.
				m_Days[i] = new DaySchedule((DayOfWeek)i, m_DisplayMode, EntriesPerDay);
			}
		}

		public int EntriesPerDay
		{
			get
			{
				return m_EntriesPerDay;
			}
		}
	
		public ScheduleEntry GetEntry(DayOfWeek WhichDay, int WhichIndex)
		{
			return m_Days[(int)WhichDay].GetEntryFromIndex(WhichIndex);
		}

		public ScheduleEntry this[int DayIndex, int EntryIndex]
		{
			 get 
			 {
				// The first index is a day number 0 to 6 with Sunday as 0; an out-of-range index
				// throws from the array access.
				return GetEntry((DayOfWeek)DayIndex, EntryIndex);
			}
		}
		
		public TemperaturePoint InitialHeatSetpoint
		{
			set
			{
				for (int i=0; i < c_DaysPerWeek; i++)
				{
					m_Days[i].InitialHeatSetpoint = value;
				}
			}
		}

		public TemperaturePoint InitialCoolSetpoint
		{
			set
			{
				for (int i=0; i < c_DaysPerWeek; i++)
				{
					m_Days[i].InitialCoolSetpoint = value;
				}
			}
		}

		public void SetEntryLabel(int LabelIndex, string LabelValue)
		{
			m_EntryLabels[LabelIndex] = LabelValue;
		}

		public string GetEntryLabel(int LabelIndex)
		{
			return m_EntryLabels[LabelIndex];
		}

		public TimeDisplay.ModeType TimeMode
		{
			get
			{
				return m_DisplayMode.Mode;
			}

			set
			{
				m_DisplayMode.Mode = value;
			}
		}

		public void CommitPendingChanges()
		{
			foreach (DaySchedule day in m_Days)
			{
				day.CommitPendingChanges();
			}
		}

		public void CancelPendingChanges()
		{
			foreach (DaySchedule day in m_Days)
			{
				day.CancelPendingChanges();
			}
		}

		public void SetToDefault()
		{
			foreach (DaySchedule day in m_Days)
			{
				day.SetToDefault();
			}
		}

		public void ApplyCopies(ScheduleEntry InMasterEntry, ApplyTo ToWhom)
		{
			int InEntryIndex = InMasterEntry.EntryIndex;
			switch (ToWhom.Value)
			{
				// CURRENT_DAY lands here. The master entry already belongs to that day, so nothing
				// is copied.
				default:
					break;

				case ApplyTo.ScheduleApplyTo.ENTIRE_WEEK:
					// Includes the master's own day, where copying its pending values onto itself
					// changes nothing.
					for (int dow = 0; dow < c_DaysPerWeek; dow++)
					{
						GetEntry((DayOfWeek)dow, InEntryIndex).CopyPending(InMasterEntry);
					}
					break;

				case ApplyTo.ScheduleApplyTo.WEEKDAYS:
					// Monday is 1 and Friday is 5, so this covers the five weekdays.
					for (int dow = (int)DayOfWeek.Monday; dow <= (int)DayOfWeek.Friday; dow++)
					{
						GetEntry((DayOfWeek)dow, InEntryIndex).CopyPending(InMasterEntry);
					}
					break;

				case ApplyTo.ScheduleApplyTo.WEEKENDS:
					GetEntry(DayOfWeek.Saturday, InEntryIndex).CopyPending(InMasterEntry);
					GetEntry(DayOfWeek.Sunday, InEntryIndex).CopyPending(InMasterEntry);
					break;
			}
		}
	}
}
