/*
 * Keeps one day's fixed-size array of schedule entries and passes each bulk operation on to every
 * entry in it. The constructor creates all entries up front with time 0 and the shared time
 * display, so index lookups never return null. Seeding setpoints, committing, cancelling and
 * resetting to defaults each just loop over the entries.
 */
using System;

using Quasario.Common;
using Quasario.Common.Driver;

namespace thermostatV2
{
	public class DaySchedule
	{
		readonly private DayOfWeek m_MyDayOfWeek;
		private TimeDisplay m_TimeDisplay;
		readonly private int m_EntriesPerDay;

		private ScheduleEntry[] m_ScheduleEntries;

		public DaySchedule(DayOfWeek InDayOfWeek, TimeDisplay InTimeDisplayMode, int InEntriesPerDay)
		{
			m_MyDayOfWeek = InDayOfWeek;
			m_TimeDisplay = InTimeDisplayMode;
			m_EntriesPerDay = InEntriesPerDay;

			m_ScheduleEntries = new ScheduleEntry[m_EntriesPerDay];

			for (int i=0; i < m_EntriesPerDay; i++)
			{
				m_ScheduleEntries[i] = new ScheduleEntry(m_MyDayOfWeek, i, 0, m_TimeDisplay);
			}
		}

		/// <summary>
		/// There is no bounds check, so an index outside 0 to entries-per-day minus one throws
		/// IndexOutOfRangeException.
		/// </summary>
		public ScheduleEntry GetEntryFromIndex(int SearchIndex)
		{
			return m_ScheduleEntries[SearchIndex];
		}

		/// <summary>
		/// Write-only. Each entry's setter builds its own new TemperaturePoint from the value, so
		/// entries do not share one object.
		/// </summary>
		public TemperaturePoint InitialHeatSetpoint
		{
			set
			{
				foreach (ScheduleEntry entry in m_ScheduleEntries)
				{
					entry.HeatSetpoint = value;
				}
			}
		}

		public TemperaturePoint InitialCoolSetpoint
		{
			set
			{
				foreach (ScheduleEntry entry in m_ScheduleEntries)
				{
					entry.CoolSetpoint = value;
				}
			}
		}

		public void CommitPendingChanges()
		{
			foreach (ScheduleEntry entry in m_ScheduleEntries)
			{
				entry.CommitPending();
			}
		}

		public void CancelPendingChanges()
		{
			foreach (ScheduleEntry entry in m_ScheduleEntries)
			{
				entry.CancelPending();
			}
		}

		public void SetToDefault()
		{
			foreach (ScheduleEntry entry in m_ScheduleEntries)
			{
				entry.SetToDefault();
			}
		}
	}
}
