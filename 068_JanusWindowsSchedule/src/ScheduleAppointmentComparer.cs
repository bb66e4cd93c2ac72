/*
 * Sorts appointments by start date, then start time, then longer duration first, then Text, then
 * storage index. An occurrence uses its master's index, so instances of one series tie on that
 * last step. The same reference and a null input both compare as equal.
 */
namespace Janus.Windows.Schedule
{
	using System;
	using System.Collections;

	/// <summary>
	/// Represents a ScheduleAppointmentComparer.
	/// </summary>
	internal class ScheduleAppointmentComparer : IComparer
	{
		#region IComparer Members
		public int Compare( object x, object y ) {
			if ( x == null || y == null ) {
				return 0;
			}

			if ( x == y ) {
				return 0;
			}

			ScheduleAppointment appX = (ScheduleAppointment)x;
			ScheduleAppointment appY = (ScheduleAppointment)y;

			int result;

			// Compare dates.
			DateTime xDate = appX.StartTime.Date;
			DateTime yDate = appY.StartTime.Date;
			result = xDate.CompareTo( yDate );

			if ( result == 0 ) {
				// Then compare times.
				TimeSpan xTime = appX.StartTime.TimeOfDay;
				TimeSpan yTime = appY.StartTime.TimeOfDay;
				result = xTime.CompareTo( yTime );

				if ( result == 0 ) {
					// Then compare duration.
					xTime = appX.Duration;
					yTime = appY.Duration;
					// Negating the result puts the longer appointment first: a two-hour entry
					// sorts before a thirty-minute one at the same start.
					result = -xTime.CompareTo( yTime );
				}

				if ( result == 0 ) {
					// Then compare subject.
					string xSubject = appX.Text;
					string ySubject = appY.Text;
					result = xSubject.CompareTo( ySubject );
				}

				if ( result == 0 ) {
					// Finally compare storage indexes.
					int xIndex = appX.Index;
					int yIndex = appY.Index;
					if ( appX.MasterAppointment != null ) {
						xIndex = appX.MasterAppointment.Index;
					}
					if ( appY.MasterAppointment != null ) {
						yIndex = appY.MasterAppointment.Index;
					}
					result = xIndex.CompareTo( yIndex );
				}
			}
			return result;
		}
		#endregion
	}
}
