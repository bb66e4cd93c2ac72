namespace Janus.Windows.Schedule
{
    using System;
    using System.Collections;

    /// <summary>
    /// Stores methods usefull in different parts of the schedule.
    /// </summary>
    internal partial class Utils
    {
        private RecurrencePattern pattern;
        #region Public methods
        /// <summary>
        /// Always returns null, whatever the inputs.
        /// </summary>
        internal ScheduleAppointment FindOccurrence( DateTime date, DateTime limit ) {
            DateTime endDate = GetRecurrenceEndDate();

            if ( date > endDate ) {
                date = endDate;
            }

            if ( date < limit ) {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Converts a date to the next date that matches the recurrence pattern.
        /// </summary>
        /// <param name="date">The date to convert.</param>
        /// <returns>The next date that matches the recurrence pattern.</returns>
        public DateTime FindNextPatternDateTime( DateTime date ) {
            DateTime endDate = GetRecurrenceEndDate();

            if ( date < pattern.PatternStartDate ) {
                date = pattern.PatternStartDate;
            }

            // A date after PatternEndDate returns PatternStartDate, the same value that is
            // returned when no match is found.
            if ( date > pattern.PatternEndDate ) {
                return pattern.PatternStartDate;
            }

            // With NoEndDate the end date is DateTime.MaxValue, so diffDays spans millions of days
            // and the scan can be very long when nothing matches.
            int diffDays = ( endDate - date ).Days;
            bool firstTime = true;
            int dayComparisionMonthNth = -1;

            DateTime resultDate = date;
            switch ( pattern.RecurrenceType ) {
                case RecurrenceType.Daily:
                    for ( int days = 0; days <= diffDays; days++ ) {
                        resultDate = date.AddDays( days );
                        if ( CheckMatchDaily( resultDate, endDate ) ) {
                            return resultDate;
                        }
                    }
                    break;
                case RecurrenceType.Weekly:
                    for ( int days = 0; days <= diffDays; days++ ) {
                        resultDate = date.AddDays( days );
                        if ( CheckMatchWeekly( resultDate, endDate ) ) {
                            return resultDate;
                        }
                    }
                    break;
                case RecurrenceType.Monthly:
                    for ( int days = 0; days <= diffDays; days++ ) {
                        resultDate = date.AddDays( days );
                        if ( CheckMatchMonthly( resultDate, endDate ) ) {
                            return resultDate;
                        }
                    }
                    break;
                case RecurrenceType.MontNth:
                    for ( int days = 0; days <= diffDays; days++ ) {
                        resultDate = date.AddDays( days );

                        // Updated the dayComparisionMonthNth value only when is the first the day of the month or
                        // when firstTime Flag is set.
                        if ( resultDate.Day == 1 ) {
                            firstTime = true;
                        }
                        if ( firstTime ) {
                            dayComparisionMonthNth = ScheduleHelper.GetDateByOccurrenceInMonth( resultDate, pattern.DayOfWeek, pattern.OccurrenceInMonth ).Day;
                            firstTime = false;
                        }

                        if ( CheckMatchMontNth( resultDate, endDate, dayComparisionMonthNth ) ) {
                            return resultDate;
                        }
                    }
                    break;
                case RecurrenceType.Yearly:
                    for ( int days = 0; days <= diffDays; days++ ) {
                        resultDate = date.AddDays( days );
                        if ( CheckMatchYearly( resultDate, endDate ) ) {
                            return resultDate;
                        }
                    }
                    break;
                case RecurrenceType.YearNth:
                    for ( int days = 0; days <= diffDays; days++ ) {
                        resultDate = date.AddDays( days );

                        if ( resultDate.Day == 1 ) {
                            firstTime = true;
                        }

                        if ( resultDate >= pattern.PatternStartDate && resultDate <= endDate ) {
                            // Updated the dayComparisionMonthNth value only when is the first the day of the month or
                            // when firstTime Flag is set and if the month comparer is valid.
                            if ( firstTime && resultDate.Month == pattern.MonthOfYear ) {
                                dayComparisionMonthNth = ScheduleHelper.GetDateByOccurrenceInMonth( resultDate, pattern.DayOfWeek, pattern.OccurrenceInMonth ).Day;
                                firstTime = false;
                            }

                            // Check the result date only if it matches the day and the month.
                            if ( resultDate.Day == dayComparisionMonthNth && resultDate.Month == pattern.MonthOfYear ) {
                                return resultDate;
                            }
                        }
                    }
                    break;
            }
            return pattern.PatternStartDate;
        }
        /// <summary>
        /// Given a date calculates the first week boundry.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>The new date.</returns>
        public DateTime CalculateWeekBoundry( DateTime date ) {

            // The day numbers are 1 to 7 with Sunday as 1. With Wednesday (4) as the date and
            // Monday (2) as the first day, 7-(4-2) gives 5 days to the next Monday.
            int dayOfWeek = (int)date.DayOfWeek + 1;
            int firstDateOfWeek = (int)ScheduleHelper.ScheduleDayOfWeekToDayOfWeek( pattern.Schedule.FirstDayOfWeek ) + 1;

            int days = 0;
            // Calculate the next date.
            if ( dayOfWeek > firstDateOfWeek ) {
                days = 7 - ( dayOfWeek - firstDateOfWeek );
            }
            else if ( dayOfWeek == firstDateOfWeek ) {
                // On the first day of the week itself, it advances a full week and never returns
                // the same date.
                days = 7;
            }
            else {
                // This simplifies to firstDateOfWeek - dayOfWeek. With Sunday (1) as the date and
                // Monday (2) as the first day, it is 1 day.
                days = 7 - ( 7 - ( firstDateOfWeek - dayOfWeek ) );
            }
            // Update Add Date.
            date = date.AddDays( days );

            // If needed update the week intervals.
            if ( pattern.Interval > 1 ) {
                // An interval of n skips n-1 further weeks; with interval 2, the next Monday plus
                // 7 days.
                date = date.AddDays( 7 * ( pattern.Interval - 1 ) );
            }
            return date;
        }

        /// <summary>
        /// Returns the end date for the pattern.
        /// </summary>
        /// <returns>The end date for the recurrence pattern.</returns>
        public DateTime GetRecurrenceEndDate() {
            // MaxValue stands for an open-ended pattern; callers compare against it and never add
            // to it.
            if ( pattern.RecurrenceEndMode == RecurrenceEndMode.NoEndDate ) {
                return DateTime.MaxValue;
            }
            if ( pattern.RecurrenceEndMode == RecurrenceEndMode.EndByDate ) {
                return pattern.PatternEndDate;
            }

            DateTime tempdate = pattern.PatternStartDate;
            switch ( pattern.RecurrenceType ) {
                case RecurrenceType.Daily:
                    // The last of N occurrences falls (N-1)*Interval days after the start; with 5
                    // occurrences every 2 days, 8 days later.
                    for ( int i = 1; i < pattern.Occurrences; i++ ) {
                        tempdate = tempdate.AddDays( pattern.Interval );
                    }
                    return tempdate;
                case RecurrenceType.MontNth:
                    // Like the daily case this moves (Occurrences-1)*Interval months.
                    tempdate = new DateTime( tempdate.Year, tempdate.Month, 1 ).AddMonths( ( pattern.Occurrences - 1 ) * pattern.Interval );
                    return ScheduleHelper.GetDateByOccurrenceInMonth( tempdate, pattern.DayOfWeek, pattern.OccurrenceInMonth );
                case RecurrenceType.Monthly:
                    tempdate = tempdate.AddMonths( ( pattern.Occurrences - 1 ) * pattern.Interval );
                    // When DayOfMonth does not exist in the target month its last day is used,
                    // for example 30 for 31 in April.
                    return new DateTime( tempdate.Year, tempdate.Month, Math.Min( pattern.DayOfMonth, DateTime.DaysInMonth( tempdate.Year, tempdate.Month ) ) );
                case RecurrenceType.YearNth:
                    tempdate = new DateTime( tempdate.Year, tempdate.Month, 1 ).AddYears( ( pattern.Occurrences - 1 ) * pattern.Interval );
                    return ScheduleHelper.GetDateByOccurrenceInMonth( tempdate, pattern.DayOfWeek, pattern.OccurrenceInMonth );
                case RecurrenceType.Yearly:
                    tempdate = tempdate.AddYears( ( pattern.Occurrences - 1 ) * pattern.Interval );
                    // For a day that does not exist in the target year the month's last day is
                    // used, for example 28 February for 29 February in a non-leap year.
                    return new DateTime( tempdate.Year, pattern.MonthOfYear, Math.Min( pattern.DayOfMonth, DateTime.DaysInMonth( tempdate.Year, pattern.MonthOfYear ) ) );
                case RecurrenceType.Weekly:
                    int occurencesSkip = 0;

                    int dayOfWeek = (int)tempdate.DayOfWeek;
                    int week1 = (int)ScheduleHelper.ScheduleDayOfWeekToDayOfWeek( pattern.Schedule.FirstDayOfWeek ), week2;
                    // Counts the chosen days from the start's weekday to the end of its first
                    // week; week2 can pass 6 and is wrapped before the day-flag converter.
                    for ( week2 = dayOfWeek; week2 < dayOfWeek + 7 - ( dayOfWeek - week1 + 7 ) % 7; week2++ ) {
                        if ( ( pattern.DayOfWeek & ScheduleHelper.DayOfWeekToScheduleDayOfWeek( (DayOfWeek)( week2 % 7 ) ) ) != 0 ) {
                            occurencesSkip++;
                            if ( occurencesSkip == pattern.Occurrences ) {
                                return tempdate.AddDays( week2 - dayOfWeek );
                            }
                        }
                    }

                    DateTime dtm = tempdate;
                    while ( occurencesSkip < pattern.Occurrences ) {
                        // Each pass jumps to the next week boundary, with the interval applied,
                        // and takes the chosen days in order until the count is reached.
                        dtm = CalculateWeekBoundry( dtm );
                        for ( int i = 0; i < 7; i++ ) {
                            DateTime result = dtm.AddDays( i );
                            if ( ( pattern.DayOfWeek & ScheduleHelper.DayOfWeekToScheduleDayOfWeek( result.DayOfWeek ) ) != 0 ) {
                                tempdate = result;
                                occurencesSkip++;
                                if ( occurencesSkip == pattern.Occurrences ) {
                                    return tempdate;
                                }
                            }
                        }
                    }
                    return tempdate;
            }
            return DateTime.MaxValue;
        }
        /// <summary>
        /// Returns the last reminder that is due for this recurrence pattern.
        /// </summary>
        /// <returns>The reminder appointment.</returns>
        public ScheduleAppointment GetLastDueReminder() {
            // Occurrences whose start is up to ReminderInterval after now already have a reminder
            // due, so the search reaches that far ahead.
            DateTime searchDate = DateTime.Now.Add( pattern.MasterAppointment.Reminder.ReminderInterval );

            DateTime minDate = pattern.PatternStartDate;
            // Anything at or before the last dismissal is not offered again.
            if ( pattern.ReminderDismissTime > minDate ) {
                minDate = pattern.ReminderDismissTime;
            }

            ScheduleAppointment[] appos = GetMatchingAppointments( new DateRange( minDate, searchDate.Date.AddDays( 1 ) ), false );

            DateTime maxDate = DateTime.MaxValue;
            ScheduleAppointment due = null;

            if ( appos != null ) {
                for ( int i = appos.Length - 1; i >= 0; i-- ) {
                    // This always reads the last element, not appos[i], so the loop checks only
                    // that item.
                    ScheduleAppointment ttemp = appos[ appos.Length - 1 ];
                    DateTime dt = ttemp.Reminder.GetReminderDateTime();
                    if ( dt < maxDate && dt > minDate ) {
                        maxDate = dt;
                        due = ttemp;
                        break;
                    }
                }
            }

            // Check exceptions for later times.
            foreach ( RecurrenceException ex in pattern.Exceptions ) {
                ScheduleAppointment app = ex.Appointment;
                if ( app.Reminder != null && app.Reminder.Enabled && app.Reminder.Active ) {
                    DateTime dt = app.Reminder.GetReminderDateTime();
                    if ( dt < maxDate && dt > minDate ) {
                        maxDate = dt;
                        due = app;
                    }
                }
            }

            return due;
        }

        /// <summary>
        /// Gets the matching appointments for the pattern.
        /// </summary>
        /// <param name="range">The <see cref="Janus.Windows.Schedule.DateRange"/> object to search the appointments.</param>
        /// <returns>An array of <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> objects.</returns>
        public ScheduleAppointment[] GetMatchingAppointments( DateRange range ) {
            return GetMatchingAppointments( range, true );
        }

        /// <summary>
        /// Gets the matching appointments for the pattern.
        /// </summary>
        /// <param name="range">The <see cref="Janus.Windows.Schedule.DateRange"/> object to search the appointments.</param>
        /// <param name="checkExceptions">Specifies whether to return exceptions too.</param>
        /// <returns>An array of <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> objects.</returns>
        public ScheduleAppointment[] GetMatchingAppointments( DateRange range, bool checkExceptions ) {
            DateTime patternEndDate = GetRecurrenceEndDate();

            RecurrenceExceptionCollection exceptions = null;
            ArrayList searchResults = null;

            // Get all the exceptions we have in this range.
            if ( checkExceptions ) {
                exceptions = pattern.Exceptions.GetExceptionsByRange( range );
            }

            // If the pattern contain this date range?
            if ( patternEndDate < range.Start || range.End <= pattern.PatternStartDate ) {
                // If not there are no occurrences
                if ( exceptions == null || exceptions.Count <= 0 ) {
                    return null;
                }
                searchResults = new ArrayList();
            }
            else {
                // Counts every day from the start day up to the end, part days included.
                int count = (int)Math.Ceiling( ( range.End - range.Start.Date ).TotalDays );

                // A range shorter than a day still scans its start day.
                if ( count == 0 && range.End > range.Start ) {
                    count++;
                }

                DateTime masterDate = pattern.MasterAppointment.StartTime.Date;

                // If it does. We are in luck, there could be some occurences in this range.
                switch ( pattern.RecurrenceType ) {
                    case RecurrenceType.Daily:
                        searchResults = GetMatchingDailyOccurences( range.Start.Date, patternEndDate, count, checkExceptions );
                        break;
                    case RecurrenceType.Weekly:
                        searchResults = GetMatchingWeeklyOccurences( range.Start.Date, patternEndDate, count, checkExceptions );
                        break;
                    case RecurrenceType.Monthly:
                        searchResults = GetMatchingMonthlyOccurences( range.Start.Date, patternEndDate, count, checkExceptions );
                        break;
                    case RecurrenceType.MontNth:
                        searchResults = GetMatchingMonthNthOccurences( range.Start.Date, patternEndDate, count, checkExceptions );
                        break;
                    case RecurrenceType.Yearly:
                        searchResults = GetMatchingYearlyOccurences( range.Start.Date, patternEndDate, count, checkExceptions );
                        break;
                    case RecurrenceType.YearNth:
                        searchResults = GetMatchingYearNthOccurences( range.Start.Date, patternEndDate, count, checkExceptions );
                        break;
                }
            }

            // Add the exceptions.
            if ( exceptions != null && exceptions.Count > 0 ) {
                foreach ( RecurrenceException ex in exceptions ) {
                    if ( !ex.Deleted ) {
                        // Deleted exceptions are left out; the generators already skipped their
                        // original dates.
                        searchResults.Add( ex.Appointment );
                    }
                }
            }

            // Callers get null, never an empty array.
            if ( searchResults.Count > 0 ) {
                ScheduleAppointment[] results = new ScheduleAppointment[ searchResults.Count ];
                for ( int i = 0; i < searchResults.Count; i++ ) {
                    ScheduleAppointment ap = (ScheduleAppointment)searchResults[ i ];
                    // Every result, exception appointments too, is linked back to the master
                    // appointment.
                    ap.SetMasterAppointment( pattern.MasterAppointment );
                    results.SetValue( ap, i );
                }
                return results;
            }
            return null;
        }
        /// <summary>
        /// Gets the matching yearly occurences.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="days">The days.</param>
        /// <param name="checkExceptions">if set to <c>true</c> [check exceptions].</param>
        /// <returns>An array of <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> objects.</returns>
        public ArrayList GetMatchingYearlyOccurences( DateTime startDate, DateTime endDate, int days, bool checkExceptions ) {
            DateTime date;
            ArrayList results = new ArrayList();

            for ( int i = 0; i < days; i++ ) {
                date = startDate.AddDays( i );
                if ( CheckMatchYearly( date, endDate ) ) {
                    // An occurrence that has an exception for its original date is skipped here;
                    // exceptions are added afterwards by the caller. The checkExceptions flag is
                    // not used for this.
                    RecurrenceException ex = pattern.Exceptions[ date ];
                    if ( ex == null ) {
                        ScheduleAppointment ap = pattern.MasterAppointment.GetNewInstance( date.Add( pattern.StartTime ), date.Add( pattern.EndTime ) );
                        results.Add( ap );
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Gets the matching year nth occurences.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="days">The days.</param>
        /// <param name="checkExceptions">if set to <c>true</c> [check exceptions].</param>
        /// <returns>An array of <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> objects.</returns>
        public ArrayList GetMatchingYearNthOccurences( DateTime startDate, DateTime endDate, int days, bool checkExceptions ) {
            ArrayList results = new ArrayList();
            bool firstTime = true;
            int dayComparisionMonthNth = -1;

            for ( int i = 0; i < days; i++ ) {
                // Updated the dayComparisionMonthNth value only when is the first the day of the month or
                // when firstTime Flag is set.
                DateTime date = startDate.AddDays( i );
                if ( date.Day == 1 ) {
                    firstTime = true;
                }
                // The range check comes first, so dates outside the pattern never set the day
                // number.
                if ( date >= pattern.PatternStartDate && date <= endDate ) {
                    if ( firstTime && date.Month == pattern.MonthOfYear ) {
                        dayComparisionMonthNth = ScheduleHelper.GetDateByOccurrenceInMonth( date, pattern.DayOfWeek, pattern.OccurrenceInMonth ).Day;
                        firstTime = false;
                    }

                    // Check the result date only if it matches the day and the month.
                    if ( date.Day == dayComparisionMonthNth && date.Month == pattern.MonthOfYear ) {
                        RecurrenceException ex = pattern.Exceptions[ date ];
                        if ( ex == null ) {
                            ScheduleAppointment ap = pattern.MasterAppointment.GetNewInstance( date.Add( pattern.StartTime ), date.Add( pattern.EndTime ) );
                            results.Add( ap );
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Gets the matching monthly occurences.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="days">The days.</param>
        /// <param name="checkExceptions">if set to <c>true</c> [check exceptions].</param>
        /// <returns>An array of <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> objects.</returns>
        public ArrayList GetMatchingMonthlyOccurences( DateTime startDate, DateTime endDate, int days, bool checkExceptions ) {
            ArrayList results = new ArrayList();

            for ( int i = 0; i < days; i++ ) {
                DateTime date = startDate.AddDays( i );
                if ( CheckMatchMonthly( date, endDate ) ) {
                    RecurrenceException ex = pattern.Exceptions[ date ];
                    if ( ex == null ) {
                        ScheduleAppointment ap = pattern.MasterAppointment.GetNewInstance( date.Add( pattern.StartTime ), date.Add( pattern.EndTime ) );
                        results.Add( ap );
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Gets the matching month nth occurences.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="days">The days.</param>
        /// <param name="checkExceptions">if set to <c>true</c> [check exceptions].</param>
        /// <returns>An array of <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> objects.</returns>
        public ArrayList GetMatchingMonthNthOccurences( DateTime startDate, DateTime endDate, int days, bool checkExceptions ) {

            ArrayList results = new ArrayList();
            bool firstTime = true;
            int dayComparisionMonthNth = -1;


            for ( int i = 0; i < days; i++ ) {
                DateTime date = startDate.AddDays( i );

                // Updated the dayComparisionMonthNth value only when is the first the day of the month or
                // when firstTime Flag is set.
                if ( date.Day == 1 ) {
                    firstTime = true;
                }

                if ( date >= pattern.PatternStartDate && date <= endDate ) {
                    if ( firstTime ) {
                        // The day number is set on the first date scanned in range and again on
                        // every day 1.
                        dayComparisionMonthNth = ScheduleHelper.GetDateByOccurrenceInMonth( date, pattern.DayOfWeek, pattern.OccurrenceInMonth ).Day;
                        firstTime = false;
                    }

                    if ( CheckMatchMontNth( date, endDate, dayComparisionMonthNth ) ) {
                        RecurrenceException ex = pattern.Exceptions[ date ];
                        if ( ex == null ) {
                            ScheduleAppointment ap = pattern.MasterAppointment.GetNewInstance( date.Add( pattern.StartTime ), date.Add( pattern.EndTime ) );
                            results.Add( ap );
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Checks if a month nth date matches the master appointment and then the pattern needs
        /// to be updated.
        /// </summary>
        /// <param name="date1">The date to Check.</param>
        /// <param name="endDate">The end of the pattern.</param>
        /// <param name="dayComparator">The day comparator.</param>
        /// <returns>True if the pattern matches the date.</returns>
        public bool CheckMatchMontNth( DateTime date1, DateTime endDate, int dayComparator ) {
            if ( date1.Day == dayComparator ) {
                DateTime comparer = pattern.PatternStartDate;
                int i = 0;
                // Steps month by month from PatternStartDate, Interval months each time. With
                // interval 0 the loop never ends.
                do {
                    comparer = pattern.PatternStartDate.AddMonths( i );
                    if ( comparer.Month == date1.Month && comparer.Year == date1.Year ) {
                        return true;
                    }
                    i += pattern.Interval;
                } while ( comparer < date1 );
            }
            return false;
        }

        /// <summary>
        /// Checks if a monthly date matches the master appointment and then the pattern needs
        /// to be updated.
        /// </summary>
        /// <param name="date1">The date to check.</param>
        /// <param name="endDate">The end of the pattern.</param>
        /// <returns>True if the pattern matches the date.</returns>
        public bool CheckMatchMonthly( DateTime date1, DateTime endDate ) {
            if ( date1 >= pattern.PatternStartDate && date1 <= endDate ) {
                // A DayOfMonth above 28 also matches the last day of shorter months; with 31, it
                // matches 30 April and 28 February.
                if ( date1.Day == pattern.DayOfMonth || ( pattern.DayOfMonth > DateTime.DaysInMonth( date1.Year, date1.Month ) && DateTime.DaysInMonth( date1.Year, date1.Month ) == date1.Day ) ) {
                    DateTime comparer = pattern.PatternStartDate;
                    int i = 0;
                    do {
                        comparer = pattern.PatternStartDate.AddMonths( i );
                        if ( comparer.Month == date1.Month && comparer.Year == date1.Year ) {
                            return true;
                        }
                        i += pattern.Interval;
                    } while ( comparer < date1 );
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if a yearly date matches the master appointment and then the pattern needs
        /// to be updated.
        /// </summary>
        /// <param name="date1">The date to check.</param>
        /// <param name="endDate">The end of the pattern.</param>
        /// <returns>True if the pattern matches the date.</returns>
        public bool CheckMatchYearly( DateTime date1, DateTime endDate ) {
            if ( date1 >= pattern.PatternStartDate && date1 <= endDate ) {
                // The Yearly check matches every Interval-th year from the start year.
                if ( date1.Day == pattern.DayOfMonth && pattern.MonthOfYear == date1.Month
                    && ( date1.Year - pattern.PatternStartDate.Year ) % pattern.Interval == 0 ) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if a date matches the master appointment and then the pattern needs
        /// to be updated.
        /// </summary>
        /// <param name="date1">The date to check.</param>
        /// <param name="endDate">The end of the pattern.</param>
        /// <returns>True if the pattern matches the date.</returns>
        public bool CheckMatchDaily( DateTime date1, DateTime endDate ) {
            if ( date1 >= pattern.PatternStartDate && date1 <= endDate ) {
                if ( pattern.DailyRecurrenceMode == DailyRecurrenceMode.EveryXDays ) {
                    // A date matches when it lies a multiple of Interval days after the start;
                    // with interval 3, days 0, 3, 6. An interval of 0 throws
                    // DivideByZeroException.
                    int days = ( date1 - pattern.PatternStartDate ).Days;
                    if ( ( days % pattern.Interval ) == 0 ) {
                        return true;
                    }
                }
                else {
                    ScheduleDayOfWeek dow = ScheduleHelper.DayOfWeekToScheduleDayOfWeek( date1.DayOfWeek );
                    // With WeekDays, dates in the schedule's work week match; with any other
                    // non-interval mode, dates outside it match.
                    bool workDay = ( pattern.Schedule.WorkWeek & dow ) != 0;
                    if ( pattern.DailyRecurrenceMode == DailyRecurrenceMode.WeekDays ) {
                        return workDay;
                    }
                    return !workDay;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if a weekly date matches the master appointment and then the pattern needs
        /// to be updated.
        /// </summary>
        /// <param name="date1">The date to check.</param>
        /// <param name="endDate">The end of the pattern.</param>
        /// <returns>True if the pattern matches the date.</returns>
        public bool CheckMatchWeekly( DateTime date1, DateTime endDate ) {
            // Weekly matching takes the selected weekdays in every Interval-th week from the
            // start's week.
            if ( ( date1 >= pattern.PatternStartDate && date1 <= endDate )
                && ( ( ScheduleHelper.DayOfWeekToScheduleDayOfWeek(date1.DayOfWeek) & pattern.DayOfWeek ) != 0 ) ) {
                int firstDay = (int)ScheduleHelper.ScheduleDayOfWeekToDayOfWeek( pattern.Schedule.FirstDayOfWeek );
                DateTime weekStart = pattern.PatternStartDate.Date.AddDays( -( ( (int)pattern.PatternStartDate.DayOfWeek - firstDay + 7 ) % 7 ) );
                return ( ( date1.Date - weekStart ).Days / 7 ) % pattern.Interval == 0;
            }
            return false;
        }

        /// <summary>
        /// Gets the matching weekly occurences.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="days">The days.</param>
        /// <param name="checkExceptions">if set to <c>true</c> [check exceptions].</param>
        /// <returns>An array of <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> objects.</returns>
        public ArrayList GetMatchingWeeklyOccurences( DateTime startDate, DateTime endDate, int days, bool checkExceptions ) {
            DateTime date;
            ArrayList results = new ArrayList();
            for ( int i = 0; i < days; i++ ) {
                date = startDate.AddDays( i );
                if ( CheckMatchWeekly( date, endDate ) ) {
                    RecurrenceException ex = pattern.Exceptions[ date ];
                    if ( ex == null ) {
                        ScheduleAppointment ap = pattern.MasterAppointment.GetNewInstance( date.Add( pattern.StartTime ), date.Add( pattern.EndTime ) );
                        results.Add( ap );
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Gets the matching daily (for any <see cref="Janus.Windows.Schedule.DailyRecurrenceMode"/>) occurences.
        /// </summary>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="days">The days.</param>
        /// <param name="checkExceptions">if set to <c>true</c> [check exceptions].</param>
        /// <returns>An array of <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> objects.</returns>
        public ArrayList GetMatchingDailyOccurences( DateTime startDate, DateTime endDate, int days, bool checkExceptions ) {
            DateTime date;
            ArrayList results = new ArrayList();
            for ( int i = 0; i < days; i++ ) {
                date = startDate.AddDays( i );
                if ( CheckMatchDaily( date, endDate ) ) {
                    RecurrenceException ex = pattern.Exceptions[ date ];
                    if ( ex == null ) {
                        ScheduleAppointment ap = pattern.MasterAppointment.GetNewInstance( date.Add( pattern.StartTime ), date.Add( pattern.EndTime ) );
                        results.Add( ap );
                    }
                }
            }
            return results;
        }

        #endregion
	}
}
