/*
 * Holds one changed or deleted occurrence of a recurring series, keyed by the date it first fell
 * on, and stores it through the layout reader and writer interface. Deserialize reads the pattern
 * id, the deleted flag and the original date, then builds an exception appointment if one was
 * stored. Serialize writes only values that differ from the defaults Deserialize falls back to, so
 * a round trip restores the same state. The owning collection sets the pattern link, and while it
 * is set the pattern's Id replaces the stored id. SaveString wraps the object under the
 * "RecurrenceException" name and returns the writer's text.
 */
namespace Janus.Windows.Schedule
{
	using System;

    /// <summary>
    /// RecurrenceException.
    /// </summary>
    public class RecurrenceException : Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport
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

		void Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport.Deserialize( Janus.Windows.Common.Layouts.JanusLayoutReader reader ) {
			// Each read falls back to the given default when the property is missing, and these
			// are the same values Serialize leaves out.
			recurrencePatternID = (System.Guid)Janus.Windows.Common.Layouts.JanusLayoutReader.GetPropertyValue( reader, "RecurrencePatternID", typeof( System.Guid ), System.Guid.Empty );
			deleted = (bool)Janus.Windows.Common.Layouts.JanusLayoutReader.GetPropertyValue( reader, "Deleted", typeof( bool ), false );
			originalDate = (DateTime)Janus.Windows.Common.Layouts.JanusLayoutReader.GetPropertyValue( reader, "OriginalDate", typeof( DateTime ), DateTime.MinValue );
			hasData = true;

			// Deserializing the appointment.
			if ( hasData ) {
				Janus.Windows.Common.Layouts.PropertyValue appointmentProperty = reader[ "Appointment" ];
				if ( appointmentProperty != null ) {
					// The back-link and the Exception state are set before DeserializeObject fills
					// in the appointment's stored values.
					appointment = new ScheduleAppointment();
					appointment.Exception = this;
					appointment.state = RecurrenceState.Exception;
					appointmentProperty.DeserializeObject( appointment );
				}
			}
		}

		void Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport.Serialize( Janus.Windows.Common.Layouts.JanusLayoutWriter writer ) {
			// A false flag, MinValue date or empty Guid is not written, because a missing entry
			// reads back as exactly that value.
			if ( deleted ) {
				writer.AddValue( "Deleted", deleted );
			}
			if ( originalDate != DateTime.MinValue ) {
				writer.AddValue( "OriginalDate", originalDate );
			}
			// This goes through the property, so a linked pattern's Id is written instead of the
			// stored field.
			if ( !RecurrencePatternID.Equals( Guid.Empty ) ) {
				writer.AddValue( "RecurrencePatternID", RecurrencePatternID );
			}
			// Serializing the appointment.
			if ( appointment != null ) {
				writer.AddValue( "Appointment", appointment );
			}
		}
		#endregion

		#region Private members
		internal Boolean hasData;
        private Guid recurrencePatternID;
        /// <summary>
        /// RecurrenceExceptionCollection sets this directly before it deserializes each exception
        /// it reads.
        /// </summary>
        internal RecurrencePattern recurrencePattern;
        private ScheduleAppointment appointment;
        private DateTime originalDate;
        private bool deleted;
		#endregion

		#region Public properties
		internal System.Guid RecurrencePatternID {
			get {
				// The linked pattern's Id wins; the stored field is used only while no pattern is
				// linked, such as just after Deserialize has read it.
				if ( RecurrencePattern != null ) {
					return RecurrencePattern.Id;
				}
				return recurrencePatternID;
			}
			set {
				recurrencePatternID = value;
			}
		}

        /// <summary>
        /// Gets the <see cref="Janus.Windows.Schedule.RecurrencePattern"/> object that represents the current occurrence.
        /// </summary>
        /// <value>The recurrence pattern.</value>
        /// <seealso cref="Janus.Windows.Schedule.RecurrencePattern"/>
        public RecurrencePattern RecurrencePattern { get { return recurrencePattern; } }

        /// <summary>
        /// Returns an object of type <see cref="Janus.Windows.Schedule.ScheduleAppointment"/> that represents the appointments in the exception.
        /// </summary>
        /// <value>The appointment.</value>
        /// <seealso cref="Janus.Windows.Schedule.ScheduleAppointment"/>
        internal ScheduleAppointment Appointment {
            get { return appointment; }
            set { appointment = value; }
        }

        /// <summary>
        /// Returns the original date of the occurrence.
        /// </summary>
        /// <value>The original date.</value>
        public DateTime OriginalDate { get { return originalDate; } }

        /// <summary>
        /// Returns or sets a value indicating whether the occurence has been deleted.
        /// </summary>
        /// <value>
        /// <c>true</c> if deleted; otherwise, <c>false</c>.
        /// </value>
        public bool Deleted {
            get { return deleted; }
            set {
                // Only a real change notifies the appointment, so setting the same value twice
                // raises nothing.
                if ( deleted != value ) {
                    deleted = value;
                    if ( appointment != null ) {
                        appointment.OnPropertyChanged();
                    }
                }
            }
        }
        #endregion
        internal string SaveString() {
			// Serialize to string.
			Janus.Windows.Common.Layouts.PropertyValue pageProp = new Janus.Windows.Common.Layouts.PropertyValue( "RecurrenceException", this );
			// The writer serializes the wrapped property, which calls this object's Serialize, and
			// ToString returns the result as text.
			Janus.Windows.Common.Layouts.JanusLayoutWriter writer = new Janus.Windows.Common.Layouts.JanusLayoutWriter( pageProp, true );
			return writer.ToString();
		}
    }
}
