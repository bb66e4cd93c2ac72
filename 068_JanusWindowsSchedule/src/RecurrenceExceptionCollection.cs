namespace Janus.Windows.Schedule
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

    /// <summary>
    /// Represents a collection of exceptions to a recurrence pattern (<see cref="Janus.Windows.Schedule.RecurrenceException"/>)
    /// </summary>
    public partial class RecurrenceExceptionCollection : CollectionBase, Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport
	{
		#region IJanusXmlLayoutsSupport implementation
		string Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport.Identifier {
			get {
				return null;
			}
		}

		bool Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport.IsCollection {
			get {
				return true;
			}
		}

		/// <summary>
		/// Items are read as RecurrenceException0, RecurrenceException1, and so on, stopping at the
		/// first missing index, so a gap drops every later item.
		/// </summary>
		void Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport.Deserialize( Janus.Windows.Common.Layouts.JanusLayoutReader reader ) {
			int index = 0;

			Janus.Windows.Common.Layouts.PropertyValue exceptionProperty = reader[ "RecurrenceException" + index ];
			while ( exceptionProperty != null) {
				RecurrenceException exception = new RecurrenceException();
				// The item is added through List and not through Add, so no appointment state is
				// touched before the item has been read.
				List.Add( exception );
				index++;

				// The pattern is set before deserializing so that RecurrencePatternID resolves to
				// the parent pattern's Id.
				exception.recurrencePattern = pattern;
				exceptionProperty.DeserializeObject( exception );

				exceptionProperty = reader[ "RecurrenceException" + index ];
			}
		}

		void Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport.Serialize( Janus.Windows.Common.Layouts.JanusLayoutWriter writer ) {
			int index = 0;
			// The names written here use the same index sequence Deserialize reads back.
			foreach ( RecurrenceException exception in this ) {
				writer.AddValue( "RecurrenceException" + index, exception );
				index++;
			}
		}
		#endregion
		private RecurrencePattern pattern;

        /// <summary>
        /// Returns the <see cref="Janus.Windows.Schedule.Schedule"/> object for this exception.
        /// </summary>
        /// <value>The schedule.</value>
        public Schedule Schedule {
            get {
                if ( pattern != null ) {
                    return pattern.Schedule;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the parent <see cref="Janus.Windows.Schedule.RecurrencePattern"/>.
        /// </summary>
        /// <value>The recurrence pattern.</value>
        public RecurrencePattern RecurrencePattern { get { return pattern; } }
        
        /// <summary>
        /// Expects the exception to have an appointment; a null Appointment throws before anything
        /// is added.
        /// </summary>
        internal void Add( RecurrenceException exception ) {            
            exception.Appointment.state = RecurrenceState.Exception;
            List.Add( exception );
        }
        internal void Remove( RecurrenceException exception ) {
            // Removing an exception that is not in the collection does nothing.
            if ( List.Contains( exception ) ) {
                List.Remove( exception );
            }
        }


        /// <summary>
        /// Gets the item at the specified index in this exception collection.
        /// </summary>
        /// <value>The exception.</value>
        public RecurrenceException this[ int index ] { get { return (RecurrenceException)List[ index ]; } }

        /// <summary>
        /// Gets the exception with the specified date.
        /// </summary>
        /// <value>The exception.</value>
        public RecurrenceException this[ DateTime date ] {
            get {
                foreach ( RecurrenceException exception in List ) {
                    // Exact DateTime equality, so the time of day must match as well; callers pass
                    // midnight dates.
                    if ( date == exception.OriginalDate ) {
                        return exception;
                    }
                }
                return null;
            }
        }

        internal RecurrenceExceptionCollection GetExceptionsByRange( DateRange range ) {
            // The result has no pattern, so its Schedule is null; it is meant for reading only.
            RecurrenceExceptionCollection exceptions = new RecurrenceExceptionCollection( null );
            foreach ( RecurrenceException ex in List ) {
                ScheduleAppointment apt = ex.Appointment;
                // Inclusive overlap test: an appointment that ends exactly at range.Start still
                // counts.
                if ( apt.EndTime >= range.Start && apt.StartTime <= range.End ) {
                    exceptions.List.Add( ex );
                }
            }
            return exceptions;
        }

        /// <summary>
        /// Clears all the elements in the collection.
        /// </summary>
        public new void Clear() {
            // The decrement and the increment cancel out, so index 0 is removed each pass until
            // the list is empty; each removal goes through OnRemoveComplete.
            for ( int i = 0; i < List.Count; i-- ) {
                this.RemoveAt( i );
                i++;
            }
        }
        
        /// <summary>
        /// Determines whether a specific exception belongs to the collection.
        /// </summary>
        /// <param name="exception">Specifies the exception to find in the collection.</param>
        /// <returns>True if the collection contains the specified exception, false otherwise.</returns>
        public bool Contains( RecurrenceException exception ) {
            return List.Contains( exception );
        }

        /// <summary>
        /// The OnRemoveComplete method is called after the collection has been successfully updated with remove information.
        /// </summary>
        /// <param name="index">zero-based index in the list where the removal of the item occurred.</param>
        /// <param name="value">Value of the item we removed.</param>
        protected override void OnRemoveComplete( int index, object value ) {
            // Get the exception.
            RecurrenceException exception = (RecurrenceException)value;

			// Remove the exception from the schedule list.
			Schedule.UnregisterAppointment( exception.Appointment );
		}
    }
}
