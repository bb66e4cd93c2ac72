/*
 * Models one appointment of a schedule control: its start and end times, text, owner, display
 * settings, reminder and role in a recurrence. Most setters follow one sequence. An occurrence is
 * first turned into an exception by AddException, and the change is dropped if the Schedule
 * refuses. The Schedule's changing event may then cancel or rewrite the value, the field is
 * stored, the Schedule redraws or recalculates positions, and a changed event is raised. The
 * Schedule comes from the owning collection or from the master appointment, and an appointment
 * with neither simply stores most values. An interactive move saves times with SetTempValues,
 * shifts them with ChangeTempValues and can roll back with RestoreTempValues.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using Janus.Windows.Schedule;
using Janus.Windows.Common.Layouts;

namespace Janus.Windows.Schedule
{
    /// <summary>
    /// Represents an Appointment in the Schedule control.
    /// </summary>
    public partial class ScheduleAppointment : ICloneable, IJanusXmlLayoutsSupport, IScheduleAppointment
    {
        #region Private Members

        /// <summary>
        /// The Reminder setter never stores null; it swaps in a new Reminder bound to this
        /// appointment. Serialize, HasSettings and Clone call members on this field directly, so
        /// they expect it to be set.
        /// </summary>
        private Reminder reminder;

        internal int index;
        /// <summary>
        /// Snapshot written by SetTempValues and written back by RestoreTempValues, so a move or
        /// resize can be undone; CloneInternal also copies tempDuration.
        /// </summary>
        internal DateTime tempStartTime;
        private DateTime tempEndTime;
        internal TimeSpan tempDuration;
        internal object tempOwner;
        /// <summary>
        /// While non-null this is an object array with one slot per schedule field, created by
        /// CreateKey. GetValue and SetValue then read and write the slot at the field's index
        /// instead of asking the Schedule.
        /// </summary>
        private object computedKey = null;

        /// <summary>
        /// Set by CloneInternal to the appointment the copy was taken from.
        /// </summary>
        internal ScheduleAppointment tempAppointment;
        /// <summary>
        /// Role in a recurrence: NotRecurring, Master (holds the pattern), Occurrence (an instance
        /// of a master) or Exception. Most setters branch on it before changing anything.
        /// </summary>
        internal RecurrenceState recurrenceState;
        internal Schedule schedule;
        /// <summary>
        /// When set, the Schedule getter takes the control from this collection.
        /// </summary>
        internal ScheduleAppointmentCollection collection;
        /// <summary>
        /// Returned first by DataRow while a Schedule is attached.
        /// </summary>
        internal object bindingObject;
        internal int layoutColumn;
        internal int layoutColumnCount;
        internal int layoutRow;
        internal int layoutRowCount;
        internal int layoutLevel;
        internal bool layoutChanged;
        private bool allDayEvent;
        /// <summary>
        /// Set by AddException when the Schedule uses single-instance appointments;
        /// RestoreTempValues reads it to drop the exception created during a move that is being
        /// rolled back.
        /// </summary>
        internal bool storeException;
        /// <summary>
        /// The time and owner fields are written directly by Init, ChangeTempValues,
        /// RestoreTempValues, Duration and AllDayEvent, and none of these direct writes raises
        /// events.
        /// </summary>
        internal DateTime endTime;
        internal object owner;
        internal DateTime startTime;
        
        #endregion
        #region IXmlLayoutSupport members
        /// <summary>
        /// The layout identifier is the Key string, which is empty unless set.
        /// </summary>
        string IJanusXmlLayoutsSupport.Identifier
        {
            get
            {
                return key;
            }
        }
        /// <summary>
        /// An appointment is written as a single layout object, not as a list.
        /// </summary>
        bool IJanusXmlLayoutsSupport.IsCollection
        {
            get { return false; }

        }
        /// <summary>
        /// Writes only values that differ from their defaults: a non-empty style, a border other
        /// than Blue, image indices other than -1, a non-empty prefix and a reminder whose
        /// IsChanged is true. HasSettings runs the same tests, so both must change together or
        /// SettingsInfo returns an empty string while settings exist.
        /// </summary>
        void IJanusXmlLayoutsSupport.Serialize(JanusLayoutWriter Writer)
        {
            if (formatStyleInternal != null && !formatStyleInternal.IsEmpty)
                Writer.AddValue("FormatStyle", formatStyleInternal);
            if (borderColor != System.Drawing.Color.Blue)
                Writer.AddValue("BorderColor", borderColor);
            if(imageIndex1 != -1)
                Writer.AddValue("ImageIndex1", imageIndex1);
            if (imageIndex2 != -1)
                Writer.AddValue("ImageIndex2", imageIndex2);
            if (imageIndex3 != -1)
                Writer.AddValue("ImageIndex3", imageIndex3);
            if (imageIndex4 != -1)
                Writer.AddValue("ImageIndex4", imageIndex4);
            if (prefix.Length > 0)
                Writer.AddValue("Prefix", prefix);
            if (reminder.IsChanged())
                Writer.AddValue("Reminder", reminder);

            // Times, text, key, recurrence, tag and owner are written only while isSerializing is
            // true. SettingsInfo turns it off, so its string holds display settings alone.
            if (isSerializing)
            {
                if (allDayEvent)
                    Writer.AddValue("AllDayEvent", allDayEvent);
                if (description.Length > 0)
                    Writer.AddValue("Description", description);
                // MinValue stands for an unset end time and is skipped; the five-argument Init
                // likewise keeps the current end when passed MinValue.
                if (endTime != DateTime.MinValue)
                    Writer.AddValue("EndTime", endTime);
                if(text.Length > 0)
                    Writer.AddValue("Text", text);
                if(!startTime.Equals(DateTime.MinValue))
                    Writer.AddValue("StartTime", startTime);
                if (key.Length > 0)
                    Writer.AddValue("Key", key);
                if (recurrencePattern != null)
                    Writer.AddValue("RecurrencePattern", this.RecurrencePattern);
                // A string tag is written with no type name. Any other tag, enums included, gets a
                // TagTypeName entry before its Tag value, so the stored value is paired with its
                // runtime type.
                if (tag != null)
                {
                    if (tag.GetType() != typeof(System.String))
                        Writer.AddValue("TagTypeName", tag.GetType().FullName);
                    
                    if (tag.GetType().IsEnum)
                    {
                        int i = (int)tag;
                        Writer.AddValue("Tag", tag);
                    }
                    else
                    {
                        if (tag.GetType() != typeof(System.String))
                            Writer.AddValue("TagTypeName", tag.GetType().FullName);
                        
                        Writer.AddValue("Tag", tag);

                    }
                    
                }
                // The owner uses the same scheme: OwnerTypeName is written only for a non-string
                // owner.
                if (owner != null)
                {
                    if (owner.GetType() != typeof(System.String))
                        Writer.AddValue("OwnerTypeName", owner.GetType().FullName);
                    
                    Writer.AddValue("Owner", owner);
                }
                // When attached, the Schedule adds its own values for this appointment to the same
                // writer.
                if (this.Schedule != null)
                    this.Schedule.BaseDeserializeAppointment(Writer, this);
            }          
        }
        
        #endregion
        /// <summary>
        /// True except while SettingsInfo writes or reads its layout string, during which Serialize
        /// leaves out the core appointment data.
        /// </summary>
        private bool isSerializing = true;
        #region Internal and Public Members

        /// <summary>
        /// Initializes a copy of the current ScheduleAppointment.
        /// </summary>
        /// <returns>A copy of the object.</returns>
        public object Clone()
        {
            // The copy gets the same times and copies of the text and display fields. The reminder
            // and format style are cloned and re-pointed at the copy, while tag and owner are
            // shared references to the same objects.
            ScheduleAppointment appointment = new ScheduleAppointment(startTime, endTime);

            appointment.allDayEvent = this.allDayEvent;
            appointment.borderColor = this.borderColor;
            appointment.description = this.description;
            appointment.imageIndex1 = this.imageIndex1;
            appointment.imageIndex2 = this.imageIndex2;
            appointment.imageIndex3 = this.imageIndex3;
            appointment.imageIndex4 = this.imageIndex4;
            appointment.text = this.text;
            // The cloned reminder's owner must be reset, or it would still point back at this
            // appointment.
            appointment.reminder = this.reminder.Clone();
            appointment.reminder.owner = appointment;

            if(formatStyleInternal != null)
            {            
                appointment.formatStyleInternal = formatStyleInternal.Clone();
                // The cloned style is likewise given the copy as its owner.
                appointment.formatStyleInternal.Owner = appointment;
            }

            appointment.tag = this.tag;
            appointment.owner = this.owner;
            
            return appointment;
        }
        
        /// <summary>
        /// Builds an occurrence of this recurring appointment at the given times. It clones, moves
        /// the copy and marks it Occurrence. If the copy's reminder time is at or before the
        /// pattern's ReminderDismissTime, reminderSetByUser is cleared. Example: dismiss time 9:00
        /// and reminder at 8:45 clears it, while a reminder at 9:15 keeps it. It reads
        /// this.RecurrencePattern, so a pattern must exist when an enabled reminder is present.
        /// </summary>
        internal ScheduleAppointment Clone(DateTime startTime, DateTime endTime)
        {
            ScheduleAppointment appointment = (ScheduleAppointment)Clone();
            appointment.Move(startTime, endTime);
            
            if(appointment.reminder != null && appointment.reminder.Enabled)
            {
                DateTime reminderDate = appointment.Reminder.GetReminderDateTime();
                if(reminderDate <= this.RecurrencePattern.ReminderDismissTime)
                    appointment.reminder.reminderSetByUser = false;
            }
            
            appointment.recurrenceState = RecurrenceState.Occurrence;
            return appointment;
        }

        /// <summary>
        /// Unlike Clone, the copy keeps a link to its source in tempAppointment and carries the
        /// source's tempDuration.
        /// </summary>
        internal ScheduleAppointment CloneInternal()
        {
            ScheduleAppointment appointment = (ScheduleAppointment)Clone();
            appointment.tempAppointment = this;
            appointment.tempDuration = this.tempDuration;
            return appointment;
        }

        internal bool endEditOnPositionChanged = true;

        /// <summary>
        /// Completes a batch of setting changes. An occurrence first becomes an exception. The
        /// attached Schedule then recalculates list positions, and for a master it also resets its
        /// list of occurrences.
        /// </summary>
        void IScheduleAppointment.EndSettings()
        {
            if (recurrenceState == RecurrenceState.Occurrence)
                AddException();
            if (this.Schedule != null)
            {
                this.Schedule.RecalcListPosition();

                if (this.recurrenceState == RecurrenceState.Master)
                    this.Schedule.ResetOccurrencesList();

                
            }
        }
        
        /// <summary>
        /// endRecurrence turns an occurrence into an exception. For a master whose pattern has no
        /// dismiss time yet and whose reminder is enabled, the dismiss time becomes now minus the
        /// reminder interval; a 15-minute interval at 10:00 gives 9:45. endReminder removes this
        /// appointment's pending reminder from the Schedule. Positions are then recalculated.
        /// </summary>
        internal void InitSettings(bool endRecurrence, bool endReminder)
        {
            if (recurrenceState == RecurrenceState.Occurrence)
            {
                if (endRecurrence)
                    AddException();
            }
            if (recurrenceState == RecurrenceState.Master)
            {
                if (this.recurrencePattern.ReminderDismissTime == DateTime.MinValue)
                {
                    if (this.reminder != null && this.reminder.Enabled)
                        this.recurrencePattern.ReminderDismissTime = DateTime.Now.Subtract(this.reminder.ReminderInterval);
                }
            }
            if (this.Schedule != null)
            {
                if (endReminder)
                {
                    if (this.reminder != null && this.reminder.Enabled)
                        this.Schedule.RemoveReminder(this);
                }

                // An occurrence is positioned from its master's pattern, so the recalculation is
                // run for the master instead.
                if (recurrenceState == RecurrenceState.Occurrence)
                    this.Schedule.RecalcOccurrencePosition(MasterAppointment);
                else
                    this.Schedule.RecalcOccurrencePosition(this);


            }
        }

        internal bool selected = false;
        /// <summary>
        /// Gets or sets whether the ScheduleAppointment is selected.
        /// </summary>
        [Description("Indicates whether the ScheduleAppointment is selected.")]
        public bool Selected
        {
            get {	return selected; }
            // Keeps the Schedule's selection list in step with the flag. The appointment is
            // removed before the flag is cleared and added after it is set. Assigning the current
            // value does nothing, so the list never receives the same appointment twice.
            set 
            {
                if (selected != value)
                {
                    if (this.Schedule != null && selected == true)
                    {
                        schedule.RemoveSelectedAppointment(this);
                    }

                    selected = value; 
                
                    if (this.Schedule != null && selected == true)
                    {
                        schedule.AddSelectedAppointment(this);
                    }        
                }
            }
        }

        /// <summary>
        /// Created on first read of FormatStyle. Both null and empty count as having no style for
        /// persistence.
        /// </summary>
        private ScheduleFormatStyle formatStyleInternal = null;

        /// <summary>
        /// Gets the ScheduleFormatStyle.
        /// </summary>
        public ScheduleFormatStyle FormatStyle
        {
            // Reading the property creates an empty style, but Serialize and
            // ShouldSerializeFormatStyle skip empty styles, so a read alone adds nothing to saved
            // layouts.
            get
            {
                if (formatStyleInternal == null)
                {
                    formatStyleInternal = new ScheduleFormatStyle(this, FormatStyleType.Appointments);
                }
                return formatStyleInternal;
            }
        }

        /// <summary>
        /// Resets the FormatStyle.
        /// </summary>
        public void ResetFormatStyle()
        {
            // The old style's Owner is cleared before it is replaced, detaching it from this
            // appointment. A missing or already empty style is left as it is.
            if (formatStyleInternal != null && !formatStyleInternal.IsEmpty)
            {
                formatStyleInternal.Owner = null;
                formatStyleInternal = new ScheduleFormatStyle(this, FormatStyleType.Appointments);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the property value should be persisted.
        /// </summary>
        /// <returns>true if the property value should be persisted; otherwise, false.</returns>
        public bool ShouldSerializeFormatStyle()
        {
            return (formatStyleInternal != null && !formatStyleInternal.IsEmpty);
        }

        /// <summary>
        /// Gets the RecurrenceState of the ScheduleAppointment.
        /// </summary>
        public RecurrenceState RecurrenceState
        {
            get { return recurrenceState; }
        }

        /// <summary>
        /// Gets whether the ScheduleAppointment is part of a recurrence pattern.
        /// </summary>
        public bool IsRecurring
        {
            // True for Master, Occurrence and Exception alike.
            get
            {
                if (this.recurrenceState != RecurrenceState.NotRecurring)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Gets wether the ScheduleAppointment has settings that must be saved using the SettingsInfo string.
        /// </summary>
        /// <returns></returns>
        private bool HasSettings()
        {
            if (formatStyleInternal != null && !formatStyleInternal.IsEmpty)
                return true;
            if (borderColor != System.Drawing.Color.Blue)
                return true;
            if (imageIndex1 != -1)
                return true;
            if (imageIndex2 != -1)
                return true;
            if (imageIndex3 != -1)
                return true;
            if (imageIndex4 != -1)
                return true;
            if (prefix.Length > 0)
                return true;
            if (reminder.IsChanged())
                return true;

            return false;
        }

        /// <summary>
        /// The string with the appointment settings information.
        /// It includes properties like FormatStyle, BorderColor, ImageIndex, etc.
        /// </summary>
        public string SettingsInfo
        {
            // The appointment is written under the name AppointmentLayoutInfo with isSerializing
            // off, so the string carries display settings but no times or text.
            get
            {
                if (HasSettings())
                {
                    PropertyValue DataValue = new PropertyValue("AppointmentLayoutInfo", this);
                    isSerializing = false;
                    JanusLayoutWriter jw = new JanusLayoutWriter(DataValue, true);
                    string res = jw.ToString();
                    isSerializing = true;

                    return res;
                    
                }
                else
                    return "";
            }

            // If the string has no AppointmentLayoutInfo entry, nothing changes. Otherwise values
            // are read back with isSerializing off, matching the getter.
            set
            {
                JanusLayoutReader reader = JanusLayoutReader.FromString(value);

                PropertyValue DataValue = reader["AppointmentLayoutInfo"];
                if (DataValue != null)
                {
                    isSerializing = false;
                    DataValue.DeserializeObject(this);
                    isSerializing = true;
                }
            }
        }

        /// <summary>
        /// The string with the appointment recurrence information.
        /// </summary>
        public string RecurrencePatternInfo
        {
            get
            {
                // A master returns its pattern's string, and an exception returns its exception's
                // string or an empty one. Occurrences and non-recurring appointments return an
                // empty string, since an occurrence's data lives with its master.
                switch (recurrenceState)
                {
                    case RecurrenceState.Master:
                        return this.RecurrencePattern.Create();
                    case RecurrenceState.Exception:
                        
                        if (exception != null)
                            return exception.Create();
                        return "";
                        
                    default:
                        return "";
                        
                }
            }
            // A RecurrencePattern entry is checked first and applied through the RecurrencePattern
            // setter, which makes this a master. Next a RecurrenceException entry makes this an
            // exception. With neither entry the appointment becomes NotRecurring.
            set
            {
                JanusLayoutReader reader = JanusLayoutReader.FromString(value);

                PropertyValue DataValue = reader["RecurrencePattern"];
                if (DataValue != null)
                {
                    RecurrencePattern pattern = new RecurrencePattern();
                    DataValue.DeserializeObject(pattern);
                    this.RecurrencePattern = pattern;
                    return;
                }

                DataValue = reader["RecurrenceException"];
                if (DataValue != null)
                {
                    
                    exception = new RecurrenceException();
                    exception.Appointment = this;
                    // fireChanged is false only while the exception's values are read in and is
                    // set back to true right after.
                    exception.fireChanged = false;
                    DataValue.DeserializeObject(exception);
                    exception.fireChanged = true;

                    recurrenceState = RecurrenceState.Exception; 
                    return;
                }
                    
                recurrenceState = RecurrenceState.NotRecurring;
            }
        }

        ScheduleAppointment masterAppointment = null;

        /// <summary>
        /// Links an occurrence or exception to its master and takes the master's Schedule, so an
        /// appointment outside any collection can still reach the control. Passing null clears the
        /// link but keeps the current schedule.
        /// </summary>
        internal void SetAppointmentMaster(ScheduleAppointment appointment)
        {
            masterAppointment = appointment;

            if (masterAppointment != null)
            {
                this.schedule = masterAppointment.Schedule;
            }
        }

        public ScheduleAppointment MasterAppointment
        {
            get { return this.masterAppointment; }
        }

        RecurrencePattern recurrencePattern;
        /// <summary>
        /// Gets or sets the RecurrencePattern object associated with this ScheduleAppointment.
        /// </summary>
        public RecurrencePattern RecurrencePattern
        {
            // A recurring appointment that has a master returns the master's pattern, so all
            // occurrences share one pattern object.
            get 
            {
                if (this.IsRecurring && this.MasterAppointment != null)
                {
                    return this.MasterAppointment.RecurrencePattern;
                }
                else
                    return recurrencePattern; 
            }
            // With a master, the assignment is forwarded to it. Otherwise, a pattern already owned
            // by a different appointment throws, and the old pattern's exceptions are cleared. The
            // state becomes Master for a pattern or NotRecurring for null. The new pattern is
            // bound to this appointment, and the Schedule is told the appointment changed.
            set
            {
                // The comparison goes through the getter, so for a linked occurrence it is made
                // against the master's pattern.
                if (this.RecurrencePattern != value)
                {
                    if (this.MasterAppointment != null)
                    {
                        this.MasterAppointment.RecurrencePattern = value;
                        return;
                    }
                    else
                    {
                        if (value != null && value.MasterAppointment != null && value.MasterAppointment != this)
                            throw new System.InvalidOperationException("The RecurrencePattern can not belog to two different appointments");
                        
                        if (recurrencePattern != null)
                            recurrencePattern.Exceptions.Clear();

                        if (value == null)
                            recurrenceState = RecurrenceState.NotRecurring;
                        else
                            recurrenceState = RecurrenceState.Master;

                        recurrencePattern = value;
                        if (recurrencePattern != null)
                        {
                            // A pattern with no dismiss time yet gets today's midnight when a
                            // reminder exists.
                            if(this.reminder != null && 
                                recurrencePattern.ReminderDismissTime == DateTime.MinValue)
                            recurrencePattern.ReminderDismissTime = DateTime.Today;
                            recurrencePattern.Appointment = this;
                        }

                        ResetBounds();
                    }
                }
            }
        }
        
        /// <summary>
        /// The Schedule control associated with this ScheduleAppointment.
        /// </summary>
        [Browsable(false)]
        public Schedule Schedule
        {
            // The collection takes precedence, and its schedule is cached in the field. Many
            // members test this getter and then use the field directly, relying on that refresh.
            get
            {
                if (this.collection != null)
                {
                    schedule = this.collection.schedule;
                    return schedule;
                }
                else if (this.schedule != null)
                {
                    return this.schedule;
                }

                return null;   
            }
        }

        Schedule IScheduleAppointment.GetSchedule()
        {
            return this.Schedule;
        }

        private bool endEdit = false;
        internal bool EndEdit
        {
            get { return endEdit; }
            set { endEdit = value; }
        }
            
        /// <summary>
        /// Gets a value indicating whether the ScheduleAppointment is being edited.
        /// </summary>
        [Browsable(false)]
        public bool IsEditing
        {
            // True only when the Schedule's edit control is currently editing this appointment.
            get
            {
                if (this.Schedule != null && this.schedule.EditControl != null &&
                    this.Schedule.EditControl.EditingAppointment == this)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Gets or sets the Reminder object associated with this ScheduleAppointment.
        /// </summary>
        [Description("The Reminder object associated with this ScheduleAppointment.")]
        public Reminder Reminder
        {
            get { return reminder; }
            // Null is replaced by a new Reminder bound to this appointment. An occurrence is
            // turned into an exception before the swap, and InitSettings(true, true) then removes
            // any pending reminder and recalculates positions.
            set 
            {
                if (value == null)
                    value = new Reminder(this);
                
                if (reminder != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                        AddException();

                    reminder = value;
                    reminder.owner = this;
                    InitSettings(true, true);
                }
            }
        }

        /// <summary>
        /// True when this appointment's own reminder is both enabled and active. For a master whose
        /// reminder is not active, the result is false at once. Otherwise a master reports true if
        /// any exception's reminder is enabled and active. Example: a master with a disabled but
        /// active reminder and one exception with an enabled, active reminder returns true.
        /// </summary>
        internal bool IsReminderEnabled
        {
            get
            {
                if (this.Reminder != null && this.Reminder.Enabled && this.Reminder.Active)
                    return true;
                if (this.RecurrenceState == RecurrenceState.Master)
                {
                    if (this.Reminder != null && !this.Reminder.Active)
                        return false;
                    if (this.RecurrencePattern != null && this.RecurrencePattern.Exceptions.Count > 0)
                    {
                        foreach(RecurrenceException exc in this.RecurrencePattern.Exceptions)
                        {
                            if (exc.Appointment.Reminder != null && 
                                exc.Appointment.Reminder.Enabled && exc.Appointment.Reminder.Active)
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Asks an AppointmentOccurrence built on the pattern for the next occurrence.
        /// </summary>
        internal ScheduleAppointment ComputeOccurrence()
        {
            AppointmentOccurrence next = new AppointmentOccurrence(this.RecurrencePattern);
            return next.ComputeNext();
        }

        internal DateTime GetReminderTime()
        {
            if (this.Reminder != null)
                return this.Reminder.GetReminderDateTime();
            // MaxValue compares later than any real reminder time.
            return DateTime.MaxValue;
        }

        private Rectangle bounds = new Rectangle();
        
        internal Rectangle Bounds
        {
            get { return bounds; }
            set
            {
                if (bounds != value)
                    bounds = value;
            }
        }

        /// <summary>
        /// Invalidates only this appointment's area; ResetDraw resets drawing for all appointments
        /// instead.
        /// </summary>
        internal void RedrawAppointment()
        {
            if (this.Schedule != null)
                schedule.InvalidateAppointment(collection, this, InvalidateMode.Appointment);
        }

        internal string description = "";

        /// <summary>
        /// Gets or sets the description for the ScheduleAppointment.
        /// </summary>
        [Description("Indicates the description for the ScheduleAppointment.")]
        public string Description
        {
            get { return description; }
            // While attached, the value changes only if the Schedule controls Description.
            // Handlers may cancel or replace the value, and the replacement is cast to string. A
            // stored column gets a targeted redraw, anything else a full reset. A detached
            // appointment just stores the value. Unlike Text, an occurrence is not first turned
            // into an exception.
            set
            {
                if (description != value)
                {
                    if (this.Schedule != null)
                    {
                        if (this.Schedule.IsPropertyControlled(AppointmentChange.Description))
                        {
                            AppointmentChangeCancelEventArgs e = new AppointmentChangeCancelEventArgs(this, AppointmentChange.Description, value);
                            schedule.OnAppointmentChanging(e);
                            if (!e.Cancel)
                            {
                                value = (string)e.ProposedValue;
                                description = value;

                                if (this.Schedule.IsPropertyInDatabase(AppointmentChange.Description))
                                {
                                    this.RedrawAppointment();
                                }
                                else
                                    this.ResetDraw();

                                schedule.OnAppointmentChanged(this, AppointmentChange.Description);
                            }
                        }
                    }
                    else
                    {
                        description = value;
                    }
                }
            }
        }

        private void ResetDraw()
        {
            if (this.Schedule != null)
                this.Schedule.ResetAppointmentsDraw();
        }

        /// <summary>
        /// Recalculates the Schedule's occurrence positions. It also recalculates this
        /// appointment's own position when standardAppointment is true, which the display setters
        /// pass and Duration does not.
        /// </summary>
        private void ResetPositions(bool standardAppointment)
        {
            if (this.Schedule != null)
            {
                this.Schedule.RecalcOccurrencePosition();
                if (standardAppointment)
                    this.Schedule.RecalcOccurrencePosition(this);
            }
        }

        /// <summary>
        /// Tells the Schedule this appointment changed; used after its pattern is replaced.
        /// </summary>
        internal void ResetBounds()
        {
            if (this.Schedule != null)
                this.Schedule.AppointmentUpdated(this, true);
        }

        internal string text = "";
        /// <summary>
        /// Gets or sets the text displayed in the ScheduleAppointment.
        /// </summary>
        [Description("The text displayed in the ScheduleAppointment.")]
        public string Text
        {
            get { return text; }
            // Follows the same path as Description, except that an occurrence is first made an
            // exception, aborting if the Schedule refuses. Because that happens before the
            // changing event, a cancelled edit still leaves an exception behind. A change to a
            // master's text also sets the Schedule's reminderChanged flag.
            set
            {
                if (text != value)
                {
                    if (this.Schedule != null)
                    {
                        if (this.Schedule.IsPropertyControlled(AppointmentChange.Text))
                        {
                            if (recurrenceState == RecurrenceState.Occurrence)
                            {
                                if (!AddException())
                                    return;
                            }
                            AppointmentChangeCancelEventArgs e = new AppointmentChangeCancelEventArgs(this, AppointmentChange.Text, value);
                            schedule.OnAppointmentChanging(e);
                            if (!e.Cancel)
                            {
                                value = (string)e.ProposedValue;
                                text = value;

                                if (this.Schedule.IsPropertyInDatabase(AppointmentChange.Text))
                                {
                                   this.RedrawAppointment();
                                }
                                else
                                    this.ResetDraw();

                                if (recurrenceState == RecurrenceState.Master)
                                    schedule.reminderChanged = true;

                                schedule.OnAppointmentChanged(this, AppointmentChange.Text);
                            }
                        }
                    }
                    else
                    {
                        text = value;
                    }
                }
            }
        }

        private System.Drawing.Color borderColor = System.Drawing.Color.Blue;
        /// <summary>
        /// Indicates the background color of the border of an appointment
        /// </summary>
        [Description("Indicates the background color of the border of an appointment")]
        public System.Drawing.Color BorderColor
        {
            get { return borderColor; }
            set { 
                // Blue is the default, which Serialize and HasSettings treat as unset. No changing
                // or changed event is raised, only a position recalculation.
                if (borderColor != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    borderColor = value;
                    ResetPositions(true);
                }
            }
        }

        internal TimeSpan durationTimeSpan = TimeSpan.Zero;
        /// <summary>
        /// Gets or sets the duration for the ScheduleAppointment.
        /// </summary>
        [Description("The duration for the ScheduleAppointment.")]
        public TimeSpan Duration
        {
            // Returns zero when the end is not after the start; otherwise it returns the
            // difference and stores it in durationTimeSpan. Example: 9:00 to 10:30 gives 1:30.
            get 
            {
                try
                {
                    if (endTime <= startTime)
                        return TimeSpan.Zero;        
                
                    durationTimeSpan = endTime.Subtract(startTime);
                    return durationTimeSpan;
                }
                catch
                {
                   
                }
                return TimeSpan.Zero;
            }
            set 
            {
                // Compares against the current duration, which the getter refreshes. The end is moved;
                // the start stays where it is.
                if (this.Duration != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    durationTimeSpan = value;
                    // Example: with a start of 9:00 and a value of 45 minutes, the end becomes
                    // 9:45. No changing event is raised.
                    endTime = startTime.AddTicks(durationTimeSpan.Ticks);
                    
                    ResetPositions(false);
                }
            }
        }

        /// <summary>
        /// Gets the ScheduleAppointment Index value.
        /// The Index depends on how the ScheduleAppointment has been created.
        /// If it has been created neither adding it in the Schedule.Appointments collection, 
        /// nor setting ScheduleAppointment.BindingObject to a DataRow, the Index is always -1.
        /// If you add the appointment in the Schedule.Appointments collection the index equals the
        /// appointment order in that collection.
        /// </summary>
        public int Index
        {
            get { return index; }
        }

        string key = "";
        /// <summary>
        /// Gets or sets a string that can be used by the programmer.
        /// The Schedule does not make use of this string for identifying 
        /// an appointment.
        /// </summary>
        public string Key
        {
            get { return key; }
            set
            {
                key = value;
            }
        }

        /// <summary>
        /// Index into the Schedule's ListManager list, with -1 meaning none.
        /// </summary>
        internal int dataRow = -1;
        /// <summary>
        /// Gets the DataRow associated with this ScheduleAppointment.
        /// </summary>
        public object DataRow
        {
            // Resolution order: the bound object while attached, then the master's row for an
            // occurrence, then the list entry at dataRow if it is in range. Example: dataRow 5
            // with a list count of 5 yields null.
            get 
            {
                if (this.Schedule != null && bindingObject != null)
                    return bindingObject;
                else if (this.recurrenceState == RecurrenceState.Occurrence &&
                    this.MasterAppointment != null)
                {
                    return MasterAppointment.DataRow;
                }
                else if ( dataRow >= 0 && 
                    this.Schedule != null && this.Schedule.ListManager != null 
                    && dataRow < this.Schedule.ListManager.Count)
                    return this.Schedule.ListManager.List[dataRow];

                return null;
            }
        }

        private int imageIndex1 = -1;
        /// <summary>
        /// Gets or sets the image list index value of the first image displayed on the ScheduleAppointment.
        /// </summary>
        [Description("The image list index value of the first image displayed on the ScheduleAppointment.")]
        public int ImageIndex1
        {
            get { return imageIndex1; }
            set { 
                // The image index setters and Prefix share one path. An occurrence is first made
                // an exception, the value is stored and positions are recalculated; no changing
                // event is raised. A value of -1 counts as no image.
                if (imageIndex1 != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    imageIndex1 = value;
                    ResetPositions(true);
                }
            }
        }

        private int imageIndex2 = -1;
        /// <summary>
        /// Gets or sets the image list index value of the second image displayed on the ScheduleAppointment.
        /// </summary>
        [Description("The image list index value of the second image displayed on the ScheduleAppointment.")]
        public int ImageIndex2
        {
            get { return imageIndex2; }
            set { 
                if (imageIndex2 != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    imageIndex2 = value;
                    ResetPositions(true);
                }
            }
        }

        private string prefix = "";
        /// <summary>
        /// Gets or sets the text displayed in front of the normal text of the ScheduleAppointment.
        /// </summary>
        [DefaultValue("")]
        public string Prefix
        {
            get { return prefix; }
            set
            {
                if (prefix != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    prefix = value;
                    ResetPositions(true);
                }
            }
        }

        private int imageIndex3 = -1;
        /// <summary>
        /// Gets or sets the image list index value of the third image displayed on the ScheduleAppointment.
        /// </summary>
        [Description("The image list index value of the third image displayed on the ScheduleAppointment.")]
        public int ImageIndex3
        {
            get { return imageIndex3; }
            set
            {
                if (imageIndex3 != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    imageIndex3 = value;
                    ResetPositions(true);
                }
            }
        }

        private int imageIndex4 = -1;
        /// <summary>
        /// Gets or sets the image list index value of the forth image displayed on the ScheduleAppointment.
        /// </summary>
        [Description("The image list index value of the forth image displayed on the ScheduleAppointment.")]
        public int ImageIndex4
        {
            get { return imageIndex4; }
            set
            {
                if (imageIndex4 != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    imageIndex4 = value;
                    ResetPositions(true);
                }
            }
        }

        /// <summary>
        /// Returns the offset from the top of the given day at which the appointment starts there.
        /// It is zero if the appointment began on an earlier day and is still running at date;
        /// otherwise it is the start's time of day. Example: started yesterday 22:00, ends today
        /// 01:00, date is today's midnight, result 0.
        /// </summary>
        internal TimeSpan GetDurationInDay(DateTime date)
        {
            if (this.StartTime.Date < date && this.EndTime >= date)
                return new TimeSpan(0, 0, 0);
                        
            return StartTime.TimeOfDay;
        }

        /// <summary>
        /// Returns the part of the given day covered. Example: 22:00 to 01:00 next day gives 2h on
        /// the start day and 1h on the end day. A one-day appointment gives its Duration, and days
        /// in between give 24h.
        /// </summary>
        internal TimeSpan GetHeightInDay(DateTime date)
        {
            if (this.StartTime.Date == date)
            {
                if (this.EndTime.Date == date)
                    return this.Duration;
                else
                {
                    TimeSpan res = new TimeSpan(24, 0, 0);
                    return res.Subtract(this.StartTime.TimeOfDay);
                }
            }
            if (this.EndTime.Date == date)
                return this.EndTime.TimeOfDay;
            return new TimeSpan(24,0,0);
        }

        /// <summary>
        /// Gets or sets whether the ScheduleAppointment is an all-day event.
        /// </summary>
        [Description("Specifies whether the ScheduleAppointment is an all-day event.")]
        public bool AllDayEvent
        {
            // The stored flag is reported only while both times sit on midnight. Example: the flag
            // is true but the start is 9:00, so this returns false.
            get
            {
                if (allDayEvent && (this.StartTime.TimeOfDay != TimeSpan.Zero || this.EndTime.TimeOfDay != TimeSpan.Zero))
                    return false;
                return allDayEvent;
            }
            set
            {
                // Setting true always runs, even when the flag is already true, so the times are
                // snapped again. Neither branch raises a changing or changed event.
                if (this.AllDayEvent != value || value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    allDayEvent = value;
                    if (allDayEvent)
                    {
                        startTime = startTime.Date;
                        // Example: 9:00 to 11:00 on day D becomes D 0:00 to D+1 0:00. An end
                        // already on a later midnight is kept.
                        if (endTime.TimeOfDay != TimeSpan.Zero || endTime <= startTime)
                            endTime = endTime.Date.AddDays(1);
                    }
                    else
                    {
                        // Clearing the flag sets the end to the start plus the Schedule's
                        // MinuteInterval, or 30 minutes when detached.
                        if (this.Schedule != null)
                            endTime = startTime.AddMinutes(this.Schedule.MinuteInterval);
                        else
                            endTime = startTime.AddMinutes(30);
                    }
                }
            }
        }

        object tag = null;
        /// <summary>
        /// Gets or sets an object that can be used by the programmer.
        /// </summary>
        [Browsable(false)]
        public object Tag
        {
            get { return tag; }
            set
            {
                // For object-typed values this compares references, so an equal but distinct
                // object still counts as a change.
                if (tag != value)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }
                    tag = value;
                }
            }
        }

        /// <summary>
        /// Sets fields directly with no events, exception handling or redraw. An end of MinValue
        /// keeps the current end.
        /// </summary>
        internal void Init(DateTime startTime, DateTime endTime, string text, object owner, string description)
        {
            this.startTime = startTime;

            if (endTime != DateTime.MinValue)
                this.endTime = endTime;

            this.text = text;
            this.owner = owner;
            this.description = description;
        }

        /// <summary>
        /// Rejects an end before the start and does nothing when start, end and owner are all
        /// unchanged. An occurrence is made an exception first. A StartTimeEndTime changing event
        /// carries the new start as proposed value. If not cancelled, owner and times are stored,
        /// the display is refreshed and a changed event is raised.
        /// </summary>
        internal void Init(DateTime startTime, DateTime endTime, object owner)
        {
            if (endTime < startTime)
                throw new System.InvalidOperationException();

            if (this.startTime == startTime && this.endTime == endTime && this.owner == owner)
                return;
            if (recurrenceState == RecurrenceState.Occurrence)
            {
                if (!AddException())
                    return;
            }
            AppointmentChange propertyChange = AppointmentChange.StartTimeEndTime;
            AppointmentChangeCancelEventArgs ea = new AppointmentChangeCancelEventArgs(this, propertyChange, startTime);
            SetPropertyChanged(ea);
            if (!ea.Cancel)
            {
                this.owner = owner;

                // This runs before startTime is overwritten, so it compares the old date with the
                // new one and flags reminders only when the day changes.
                if (startTime.Date != this.startTime.Date)
                {
                    if (this.Schedule != null)
                        schedule.reminderChanged = true;
                }

                this.startTime = startTime;
                this.endTime = endTime;

                if (this.Schedule != null)
                {
                    if (this.Schedule.IsPropertyInDatabase(AppointmentChange.StartTime) ||
                        this.Schedule.IsPropertyInDatabase(AppointmentChange.EndTime))
                        this.RedrawAppointment();
                    else
                        this.ResetDraw();
                }
                OnAppointmentChanged(propertyChange);
            }

        }

        /// <summary>
        /// Changes the value of the StartTime and EndTime values for the appointment.
        /// </summary>
        /// <param name="startTime">The new start time for the appointment.</param>
        /// <param name="endTime">The new end time for the appointment.</param>
        public void Move(DateTime startTime, DateTime endTime)
        {
            // Keeps the current owner and goes through the full Init path.
            Init(startTime, endTime, owner);
        }

        internal void SetTempValues(DateTime startPoint)
        {
            tempStartTime = this.startTime;
            tempEndTime = this.endTime;
            tempDuration = this.durationTimeSpan;
            tempOwner = this.owner;
            // Stores how far the start's time of day lies after the grab point's. Example: a start
            // at 10:15 grabbed at 10:00 gives 15 minutes. Only times of day are used, so the dates
            // of the two values do not matter.
            durationTime = startTime.TimeOfDay.Subtract(startPoint.TimeOfDay);
        }
        internal void RestoreTempValues(bool setExceptions)
        {
            this.startTime = tempStartTime;
            this.endTime = tempEndTime;
            this.durationTimeSpan = tempDuration;
            this.owner = tempOwner;
            // With setExceptions, an exception that AddException created during the move is
            // removed from the pattern again.
            if (setExceptions && recurrenceState == RecurrenceState.Exception 
                && this.storeException)
            {
                storeException = false;
                RecurrencePattern.Exceptions.RemoveInternal(this.Exception);
            }
        }
        private TimeSpan durationTime = TimeSpan.Zero;

        /// <summary>
        /// Moves the appointment during a drag without events. Example: startPoint 14:00, a saved
        /// offset of 15 minutes, resetDuration true and a duration of 1h give 14:15 to 15:15. With
        /// resetDuration false the start is the point itself.
        /// </summary>
        internal void ChangeTempValues(DateTime startPoint, TimeSpan duration, bool resetDuration)
        {
            if (recurrenceState == RecurrenceState.Occurrence)
            {
                if (!AddException())
                    return;
            }

            if (resetDuration)
                this.startTime = startPoint.Add(durationTime);
            else
                this.startTime = startPoint;

            this.durationTimeSpan = duration;

            this.endTime = startTime.Add(duration);
        }

        /// <summary>
        /// Gets the end time for the ScheduleAppointment.
        /// </summary>
        [Description("The end time for the ScheduleAppointment.")]
        public DateTime EndTime
        {
            get { return endTime; }
        }

        /// <summary>
        /// Gets or sets the owner of the ScheduleAppointment.
        /// </summary>
        public object Owner
        {
            get
            {
                return owner;
            }
            set 
            {
                // Null to null is not a change. A null owner changes for any non-null value, and
                // otherwise the owner's Equals decides.
                if ((owner != value && owner == null) || (owner != null && !owner.Equals(value)))
                {
                    if (this.Schedule != null)
                    {
                        // When attached but the Schedule does not control Owner, the assignment is
                        // dropped silently.
                        if (!this.schedule.IsPropertyControlled(AppointmentChange.Owner))
                            return;
                    }

                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if (!AddException())
                            return;
                    }

                    AppointmentChangeCancelEventArgs e = new AppointmentChangeCancelEventArgs(this, AppointmentChange.Owner, value);
                    SetPropertyChanged(e);
                    if (!e.Cancel)
                    {
                        // Handlers of the changing event can substitute a different owner through
                        // ProposedValue.
                        value = e.ProposedValue;
                        owner = value;
                        if (this.Schedule != null)
                        {
                            this.schedule.reminderChanged = true;
                            if (this.Schedule != null && this.Schedule.IsPropertyInDatabase(AppointmentChange.Owner))
                                this.RedrawAppointment();
                            else
                                this.ResetDraw();
                            OnAppointmentChanged(AppointmentChange.Owner);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Raises the changing event only while attached; a detached appointment leaves the
        /// arguments untouched.
        /// </summary>
        internal void SetPropertyChanged(AppointmentChangeCancelEventArgs e)
        {
            if (this.Schedule != null)
                this.schedule.OnAppointmentChanging(e);
        }
        internal void OnAppointmentChanged(AppointmentChange propertyChange)
        {
            if (this.Schedule != null)
                this.schedule.OnAppointmentChanged(this, propertyChange);
        }

        /// <summary>
        /// Gets the start time of the appointment.
        /// </summary>
        [Description("Indicates the start time of the appointment.")]
        public DateTime StartTime
        {
            get { return startTime; }
        }
        /// <summary>
        /// Sets the fieldIndex value for the this appointment in a specific ScheduleField.
        /// This method makes it possible to add this appointment to a specific ScheduleField a date.
        /// For example, if we want to add this appointment to the Field with FieldId = schedulefield_day,
        /// setting the value 'new DateTime(2003, 10, 1)' we are telling to this appointment that it 
        /// should appear in appointments colletion of Field with FieldId = schedulefield_day 
        /// under the DateTime indentified with the key = ('schedulefield_day' + (new DateTime(2003, 10, 1)).ToString()) 
        /// which is the same that: (ScheduleDayCollection)MySchedule.Fields["schedulefield_day"].ColumnHeaders["schedulefield_day02-10-2003"].Appointments.
        /// </summary>
        /// <param name="field">The ScheduleField where this appointment should appear in.</param>
        /// <param name="value">The value for the appointment.</param>
        public void SetValue(ScheduleField field, object value)
        {
            // In buffer mode the value goes into the slot for field.Index with no Schedule call or
            // redraw. Otherwise an attached Schedule stores it after an occurrence becomes an
            // exception, then the appointment is invalidated. A detached appointment with no
            // buffer does nothing.
            if (computedKey != null)
            {
                ((object[])computedKey)[field.Index] = value;
            }
            else
            {
                if (this.Schedule != null)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if(!AddException())
                            return;
                    }
                    this.Schedule.SetAppointmentValue(this, field, value);
                    this.Schedule.InvalidateAppointment(collection, this, InvalidateMode.Appointment);
                }
            }
        }
        
        /// <summary>
        /// The fieldIndex to set the value in.
        /// </summary>
        /// <param name="fieldIndex"></param>
        /// <param name="value"></param>
        public void SetValue(int fieldIndex, object value)
        {
            if (computedKey != null)
                ((object[])computedKey)[fieldIndex] = value;
            else
            {
                if (this.Schedule != null)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if(!AddException())
                            return;
                    }
                    this.Schedule.SetAppointmentValue(this, fieldIndex, value);
                    this.Schedule.InvalidateAppointment(collection, this, InvalidateMode.Appointment);
                }
            }    
        }

        /// <summary>
        /// The field with this key to set the value in.
        /// </summary>
        /// <param name="fieldKey"></param>
        /// <param name="value"></param>
        public void SetValue(string fieldKey, object value)
        {
            // Even in buffer mode the key is resolved through Schedule.Fields, so this overload
            // needs an attached Schedule.
            if (computedKey != null)
                ((object[])computedKey)[this.Schedule.Fields[fieldKey].Index] = value;
            else
            {
                if (this.Schedule != null)
                {
                    if (recurrenceState == RecurrenceState.Occurrence)
                    {
                        if(!AddException())
                            return;
                    }
                    this.Schedule.SetAppointmentValue(this, fieldKey, value);
                    this.Schedule.InvalidateAppointment(collection, this, InvalidateMode.Appointment);
                }
            }    
        }

        /// <summary>
        /// Gest the value for this appointment in the appointments colletion of this ScheduleField.
        /// </summary>
        /// <param name="field">The ScheduleField to look for its appointments collection.</param>
        /// <returns>The value for this appointment or null if there is no value assigned.</returns>
        public object GetValue(ScheduleField field)
        {
            // Lookup order: the buffer, then the master for an occurrence, then the Schedule; null
            // when none applies.
            if (computedKey != null)
                return ((object[])computedKey)[field.Index];

            if (recurrenceState == RecurrenceState.Occurrence &&
                    this.MasterAppointment != null)
            {
                return masterAppointment.GetValue(field);
            }

            if (this.Schedule != null)
            {
                return this.Schedule.GetAppointmentValue(this, field);
            }
            return null;
        }

        /// <summary>
        /// Gest the value for this appointment in the appointments colletion of this ScheduleField.
        /// </summary>
        /// <param name="fieldKey">The field with such a key.</param>
        /// <returns>The value for this appointment or null if there is no value assigned.</returns>
        public object GetValue(string fieldKey)
        {
            // The whole lookup is inside the Schedule check, so a detached appointment returns
            // null here even when a buffer exists.
            if (this.Schedule != null)
            {
                if (computedKey != null)
                    return ((object[])computedKey)[this.Schedule.Fields[fieldKey].Index];

                if (recurrenceState == RecurrenceState.Occurrence &&
                    this.MasterAppointment != null)
                {
                    return masterAppointment.GetValue(fieldKey);
                }

                return this.Schedule.GetAppointmentValue(this, fieldKey);
            }
            return null;
        }

        /// <summary>
        /// The fieldIndex to get the value from.
        /// </summary>
        /// <param name="fieldIndex"></param>
        /// <returns></returns>
        public object GetValue(int fieldIndex)
        {
            if (computedKey != null)
                return ((object[])computedKey)[fieldIndex];

            if (recurrenceState == RecurrenceState.Occurrence &&
                    this.MasterAppointment != null)
            {
                return masterAppointment.GetValue(fieldIndex);
            }

            if (this.Schedule != null)
            {
                return this.Schedule.GetAppointmentValue(this, fieldIndex);
            }
            return null;
        }

        internal void CreateKey(ScheduleFieldCollection fields)
        {
            // Allocates one slot per field and replaces any earlier buffer; a null collection
            // leaves the current buffer in place.
            if (fields != null)
                computedKey = new object[fields.Count];
        }
        internal void RemoveKey()
        {
            // Returns GetValue and SetValue to going through the Schedule.
            computedKey = null;
        }
        internal bool HasBufferFieldValues
        {
            get { return (computedKey != null); }
        }

        /// <summary>
        /// Turns an occurrence into an exception the first time it is edited. It returns true at
        /// once if an exception already exists. While attached, the exception is added to the
        /// pattern and the Schedule is consulted. A true answer from AddingAppointmentException
        /// means refusal: the exception is taken back out, the state stays Occurrence, and false
        /// tells the caller to drop the edit. Detached, the exception is built but not stored, and
        /// the method returns true.
        /// </summary>
        internal bool AddException()
        {
            if (exception == null)
            {
                // The exception is keyed by the date part of the current start, before any change
                // the caller is about to make.
                RecurrenceException excep = new RecurrenceException(this, this.RecurrencePattern, this.StartTime.Date);
                bool setAppException = false;
                
                if (this.Schedule != null)
                {
                    exception = excep;
                    RecurrencePattern.Exceptions.AddInternal(exception);
                    setAppException = this.Schedule.AddingAppointmentException(this);
                }
                if (!setAppException)
                {
                    if (this.Schedule != null)
                    {
                        // Only in single-instance mode is the exception marked, so that
                        // RestoreTempValues can withdraw it.
                        if (this.Schedule.usingSingleInstanceAppointments)
                            storeException = true;
                        this.Schedule.AddAppointmentException(this);
                    }
                }
                else
                {
                    recurrenceState = RecurrenceState.Occurrence;
                    RecurrencePattern.Exceptions.RemoveInternal(exception);
                    exception = null;
                    return false;
                }
            }

            return true;
        }
        RecurrenceException exception = null;
        internal RecurrenceException Exception
        {
            get { return this.exception; }
            set { exception = value; }
        }
        /// <summary>
        /// Deletes this appointment from the Schedule.
        /// </summary>
        public void Delete()
        {
            if (recurrenceState == RecurrenceState.Exception ||
                this.RecurrenceState == RecurrenceState.Occurrence)
            {
                if (this.Schedule != null)
                    this.Schedule.CancelAppointmentException(this);
            }
            else
            {
                if (recurrenceState == RecurrenceState.Master && recurrencePattern != null)
                {
                    this.RecurrencePattern.Exceptions.Clear();
                    this.schedule.reminderChanged = true;
                }
                if (collection != null)
                    collection.Remove(this);
            }
        }
        #endregion
    }
}
