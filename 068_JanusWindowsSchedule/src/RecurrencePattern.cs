namespace Janus.Windows.Schedule
{
	using System;

	/// <summary>
	/// Represents a recurrence pattern.
	/// </summary>
	public partial class RecurrencePattern : Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport
	{
        #region IJanusXmlLayoutsSupport implementation
        string Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport.Identifier {
			get {
				return null;
			}
		}
		bool Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport.IsCollection {
			get {
				return false;
			}
		}
		#endregion

        private ScheduleDayOfWeek dayOfWeek;
        #region Private members
        private bool isStartingEdit;
        internal bool updating;
        private Guid id;
        private RecurrenceExceptionCollection exceptions;
        private RecurrenceType recurrenceType;
        internal ScheduleAppointment masterAppointment;
        private OccurrenceInMonth occurrenceInMonth;
        private DailyRecurrenceMode dailyRecurrenceMode;
        private int dayOfMonth;
        private TimeSpan duration;
        private TimeSpan startTime;
        private TimeSpan endTime;
        private int monthOfYear;
        private int occurrences;
        private int interval;
        private RecurrenceEndMode recurrenceEndMode;
        private DateTime patternStartDate;
        private DateTime patternEndDate;
        private DateTime reminderDismissTime;
        #endregion
        
        #region Public properties
        internal System.Guid Id { get { return id; } }

        /// <summary>
        /// Returns the <see cref="Janus.Windows.Schedule.Schedule"/> object for this <b>RecurrencePattern</b> object.
        /// </summary>
        /// <value>The schedule.</value>
        /// <seealso cref="Janus.Windows.Schedule.Schedule"/>
        public Schedule Schedule {
            get {
                if ( masterAppointment != null ) {
                    return masterAppointment.Schedule;
                }
                return null;
            }
        }
        /// <summary>
        /// Returns an object of type RecurrenceExceptionCollection that represents a collection of exceptions associated with a recurrence pattern.
        /// </summary>
        /// <value>The exceptions.</value>
        public RecurrenceExceptionCollection Exceptions { get { return exceptions; } }
        /// <summary>
        /// Returns the type of recurrence pattern being used.
        /// </summary>
        /// <value>The type of the recurrence.</value>
        public RecurrenceType RecurrenceType { get { return recurrenceType; } }

        /// <summary>
        /// Returns the master <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> for this <b>RecurrencePattern</b> object.
        /// </summary>
        /// <value>The master appointment.</value>
        /// <seealso cref="Janus.Windows.Schedule.ScheduleAppointment"/>
        public ScheduleAppointment MasterAppointment { get { return masterAppointment; } }

        /// <summary>
        /// Returns an object of type OccurrenceInMonth that represents the occurrence in the month to use for the recurrence pattern.
        /// </summary>
        /// <value>The occurrence in month.</value>
        public OccurrenceInMonth OccurrenceInMonth { get { return occurrenceInMonth; } }
        /// <summary>
        /// Use the GetOccurrence method to return the instance of the RecurrencePattern object occurring at the specified date.
        /// </summary>
        public ScheduleAppointment[] GetOccurrence( DateTime date ) {
            // One whole day, from midnight to the next midnight.
            DateRange dr = new DateRange( date.Date, date.Date.AddDays( 1 ) );
            return GetOccurrences( dr );
        }
        /// <summary>
        /// Use the GetOccurrences method to return the instances of the RecurrencePattern object occurring between the specified dates.
        /// </summary>
        /// <param name="range">The <see cref="Janus.Windows.Schedule.DateRange"/> object to search the appointments.</param>
        public ScheduleAppointment[] GetOccurrences( DateRange range ) {
			Utils u = new Utils( this );
            return u.GetMatchingAppointments( range );
        }

        /// <summary>
        /// Returns or sets a <see cref="Janus.Windows.Schedule.ScheduleDayOfWeek"/> value representing the day or days of the week that the recurrences occur.
        /// </summary>
        /// <value>The day of week.</value>
        /// <seealso cref="Janus.Windows.Schedule.ScheduleDayOfWeek"/>
        public ScheduleDayOfWeek DayOfWeek {
            get { return dayOfWeek; }
            set {
                // At least one day flag is required, so zero and negative values are refused.
                if ( (int)value <= 0 ) {
                    throw new System.ComponentModel.InvalidEnumArgumentException();
                }
                if ( dayOfWeek != value ) {
                    dayOfWeek = value;
                    Update();
                }
            }
        }

        /// <summary>
        /// Specifies whether the schedule will repeat itself on all seven days of the week, only weekdays in the Workweek, or weekends in the Workweek.
        /// </summary>
        /// <value>The daily recurrence mode.</value>
        public DailyRecurrenceMode DailyRecurrenceMode {
            get { return dailyRecurrenceMode; }
            set {
                if ( dailyRecurrenceMode != value ) {
                    dailyRecurrenceMode = value;
                    // The mode only changes occurrences for daily patterns, so other types skip
                    // the rebuild.
                    if ( recurrenceType == RecurrenceType.Daily ) {
                        Update();
                    }
                }
            }
        }
        /// <summary>
        /// Returns or sets a value representing the day of the month that the schedule occurs.
        /// </summary>
        /// <value>The day of month.</value>
        public int DayOfMonth {
            get { return dayOfMonth; }
            set {
                if ( dayOfMonth != value ) {
                    // The check runs only when the value changes, so an out-of-range value already
                    // held is not re-checked.
                    if ( value < 1 || value > 31 ) {
                        throw new System.InvalidOperationException( "The value must be between 1 and 31");
                    }
                    dayOfMonth = value;
                    Update();
                }
            }
        }
        /// <summary>
        /// Returns or sets a TimeSpan object that represents the duration of a recurring activity represented by the object.
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan Duration {
            get { return duration; }
            set {
                if ( duration != value ) {
                    duration = value;
                    Update();
                }
            }
        }
        /// <summary>
        /// Returns or sets a value that represents the starting time of the recurrence.
        /// </summary>
        /// <value>The start time.</value>
        public TimeSpan StartTime {
            get { return startTime; }
            set {
                if ( startTime != value ) {
                    // The order check is skipped between BeginEdit and EndEdit, so both times can
                    // be set in either order.
                    if ( !isStartingEdit && endTime < value ) {
                        throw new ArgumentException( "The EndTime must be bigger that the StartTime" );
                    }
                    startTime = value;
                    Update();
                }
            }
        }
        /// <summary>
        /// Returns or sets a value that represents the end time of the recurrence.
        /// </summary>
        /// <value>The end time.</value>
        public TimeSpan EndTime {
            get { return endTime; }
            set {
                if ( endTime != value ) {
                    if ( !isStartingEdit && value < startTime ) {
                        throw new ArgumentException( "The EndTime must be bigger that the StartTime" );
                    }
                    endTime = value;
                    Update();
                }
            }
        }

        /// <summary>
        /// Returns or sets a value representing the month of the year that the schedule occurs.
        /// </summary>
        /// <value>The month of year.</value>
        public int MonthOfYear {
            get { return monthOfYear; }
            set {
                if ( monthOfYear != value ) {
                    if ( value <= 0 || value > 12 ) {
                        throw new System.InvalidOperationException( "The value must be between 1 and 12" );
                    }
                    monthOfYear = value;
                    Update();
                }
            }
        }
        /// <summary>
        /// Returns or sets a value representing the total number of occurrences of the RecurrencePattern object.
        /// </summary>
        /// <value>The occurrences.</value>
        public int Occurrences {
            get { return occurrences; }
            set {
                if ( occurrences != value ) {
                    if ( value <= 0 ) {
                        throw new System.InvalidOperationException();
                    }
                    occurrences = value;
                    Update();
                }
            }
        }

        /// <summary>
        /// Returns or sets a value representing the interval between recurring appointments.
        /// </summary>
        /// <value>The interval.</value>
        public int Interval {
            get { return interval; }
            set {
                if ( interval != value ) {
                    interval = value;
                    Update();
                }
            }
        }
        /// <summary>
        /// Returns or sets a value representing the ending date for the recurring pattern.
        /// </summary>
        /// <value>The end mode.</value>
        public RecurrenceEndMode RecurrenceEndMode {
            get { return recurrenceEndMode; }
            set {
                if ( recurrenceEndMode != value ) {
                    recurrenceEndMode = value;
                    Update();
                }
            }
        }
        /// <summary>
        /// Returns or sets the starting date and time for the recurring pattern. 
        /// </summary>
        /// <value>The start date.</value>
        public DateTime PatternStartDate {
            get { return patternStartDate; }
            set {
                // Only the date part is kept, so changing only the time of day counts as no
                // change.
                value = value.Date;
                if ( patternStartDate != value ) {
                    // The new start must not be after the current end date, so when moving both
                    // later, set PatternEndDate first.
                    if ( patternEndDate < value ) {
                        throw new ArgumentException( "The PatternEndDate must be bigger that the PatternStartDate" );
                    }
                    patternStartDate = value;
                    Update();
                }
            }
        }
        /// <summary>
        /// Returns or sets the ending date and time for the recurring pattern. 
        /// </summary>
        /// <value>The end date.</value>
        public DateTime PatternEndDate {
            get { return patternEndDate; }
            set {
                value = value.Date;
                if ( patternEndDate != value ) {
                    // The end must not come before the start; when moving both earlier, set
                    // PatternStartDate first.
                    if ( value < patternStartDate ) {
                        throw new ArgumentException( "The PatternEndDate must be bigger that the PatternStartDate" );
                    }
                    patternEndDate = value;
                    Update();
                }
            }
        }
        internal DateTime ReminderDismissTime {
            get { return reminderDismissTime; }
            set {
                if ( reminderDismissTime != value ) {
                    reminderDismissTime = value;
                    if ( Schedule != null ) {
                        // Tells the schedule that an occurrence reminder was dismissed; this
                        // happens only on a real change.
                        Schedule.OccurenceReminderDismissed( MasterAppointment );
                    }
                }
            }
        }

        /// <summary>
        /// Begin a Edit. You can begin a edit when you want to edit multiple properties without calling
        /// the Update() method all the times.
        /// </summary>
        public void BeginEdit() {
            // Suppresses the time-order checks and every Update() until EndEdit.
            isStartingEdit = true;
        }
        /// <summary>
        /// End the edit. Call this method after you are done.
        /// </summary>
        public void EndEdit() {
            isStartingEdit = false;
            // An end before the start is repaired as start plus Duration; for example 10:00 plus
            // 1:30 gives 11:30.
            if ( endTime < startTime ) {
                endTime = startTime.Add( duration );
            }
            Update();
        }

        /// <summary>
        /// Does nothing during an edit. Otherwise it drops all exceptions, moves the master onto
        /// the first matching date and registers it again.
        /// </summary>
        internal void Update() {
            if ( !isStartingEdit ) {
                // Every property change discards all edited and deleted occurrences, because they
                // may no longer line up with the new pattern.
                Exceptions.Clear();
                if ( Schedule != null ) {
                    if ( MasterAppointment != null ) {
                        Utils u = new Utils( this );
                        DateTime date = u.FindNextPatternDateTime( MasterAppointment.StartTime.Date );
                        if ( MasterAppointment.StartTime.Date != date ) {
                            // The master is moved only when its date does not match the pattern;
                            // the new times are the matching date plus StartTime and EndTime.
                            MasterAppointment.Move( date.Add( StartTime ), date.Add( EndTime ) );
                        }
                    }
                    Schedule.RegisterAppointment( MasterAppointment, true );
                }
            }
        }

        /// <summary>
        /// Sets a date with default values for this RecurrencePattern object.
        /// </summary>
        /// <param name="date">Specifies the date to where the default values will be based on.</param>
        public void SetDefaultValuesForDate( DateTime date ) {
            // Fields are set directly, so Update is not run and no exceptions are cleared.
            dayOfMonth = date.Day;
            dayOfWeek = ScheduleHelper.DayOfWeekToScheduleDayOfWeek(date.DayOfWeek);
            monthOfYear = date.Month;
            occurrenceInMonth = ScheduleHelper.GetWeekOccurenceInMonth(date, dayOfWeek);
        }
        #endregion
        internal string SaveString() {
			// Serialize to string.
			Janus.Windows.Common.Layouts.PropertyValue pageProp = new Janus.Windows.Common.Layouts.PropertyValue( "RecurrencePattern", this );
			Janus.Windows.Common.Layouts.JanusLayoutWriter writer = new Janus.Windows.Common.Layouts.JanusLayoutWriter( pageProp, true );
			return writer.ToString();
		}
	}
}
