using System;
using System.Collections;

namespace Janus.Windows.Schedule
{
	/// <summary>
	/// Orders appointments for display: earlier start, then longer duration, then text, then
	/// creation order, where an occurrence uses its series' index.
	/// </summary>
	internal class Janust : IComparer
	{
		#region IComparer Members

		public int Compare(object x, object y)
		{
			// A null on either side counts as equal rather than throwing.
			if (x == null || y == null)
				return 0;

			if (x == y)
				return 0;
            
			ScheduleAppointment a = (ScheduleAppointment)x;
			ScheduleAppointment b = (ScheduleAppointment)y;
            
			int result;
			//Compare Times
			result = a.StartTime.CompareTo(b.StartTime);

			//If The times are equals find the appointment with the longest duration
			if (result == 0)
			{
				// Negated so the longer duration sorts first.
				result = -a.Duration.CompareTo(b.Duration);
				if (result == 0)
				{
					result = a.StartTime.CompareTo(b.StartTime);
				}

				//If appointment are the same sort by text value (alphabetically)
				if (result == 0)
				{
					result = a.Text.CompareTo(b.Text);
				}

				//If all else fails sort by index
				if (result == 0)
				{
					int aCompIndex = a.Index;
					int bCompIndex = b.Index;
					// Recurring occurrences take their series' index so they sort by the series'
					// creation order.
					if (a.MasterAppointment != null)
						aCompIndex = a.MasterAppointment.Index;
					if (b.MasterAppointment != null)
						bCompIndex = b.MasterAppointment.Index;
					result = aCompIndex.CompareTo(bCompIndex);
				}
			}
			return result;
		}

		#endregion
	}
}
