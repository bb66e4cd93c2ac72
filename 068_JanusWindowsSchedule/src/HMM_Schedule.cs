/*
 * Defines a DateRange value holding start and end dates, and part of the Schedule control: its
 * events, plus the code that saves, loads and copies appointments. Each event stores its handlers
 * in the control's Events list under a private static key object. A protected On… method raises
 * each event, and internal helpers build the event arguments and turn a handler's Cancel flag into
 * a bool for the caller. SaveAppointments and LoadAppointments serialize the whole control under a
 * "Schedule" entry. WriteAppointment and ReadAppointment use matching "Field"+index keys for each
 * appointment, so the order of fields in dj must match between saving and loading.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Janus.Windows.Common;
using Janus.Windows.Common.Layouts;
using Janus.Windows.Schedule.Design;

namespace Janus.Windows.Schedule
{
	/// <summary>
	/// Specifies the start and at end dates of an appointment recurrence.
	/// </summary>
	public struct DateRange
    {
        /// <summary>
        /// In a default(DateRange) both fields are DateTime.MinValue, and IsEmpty treats that value
        /// as unset.
        /// </summary>
        private DateTime start;
        private DateTime end;

        /// <summary>
        /// Initializes an instance of the DateRange class with the specified start date and end date.
        /// </summary>
        public DateRange(DateTime start, DateTime end)
        {
			this.start = start;
            this.end = end;
        }

        /// <summary>
        /// Reports the range as empty when either bound is DateTime.MinValue. For example, new
        /// DateRange(someDate, DateTime.MinValue) is empty. It does not check that Start comes
        /// before End.
        /// </summary>
        internal bool IsEmpty()
        {
            if (Start == DateTime.MinValue)
                return true;

            if (End == DateTime.MinValue)
                return true;

            return false;
        }

        /// <summary>
        /// Gets or sets the start date of the date range.
        /// </summary>
        public DateTime Start
        {
            get { return this.start; }
            set { this.start = value; }
        }

        /// <summary>
        /// Gets or sets the end date of the date range.
        /// </summary>
        public DateTime End
        {
            get { return this.end; }
            set { this.end = value; }
        }
    }
	/// <summary>
	/// Represents a Schedule control.
	/// </summary>
	public partial class Schedule : 
		ScrollableBase,
		ISupportInitialize,
		IJanusControl
	{
        #region Events
		private static readonly object EventKey0 = new object();
		private static readonly object EventKey1 = new object();
		private static readonly object EventKey2 = new object();
		private static readonly object EventKey3 = new object();
		private static readonly object EventKey4 = new object();
		private static readonly object EventKey5 = new object();
		private static readonly object EventKey6 = new object();
		private static readonly object EventKey7 = new object();
		private static readonly object EventKey8 = new object();
		private static readonly object EventKey9 = new object();

		/// <summary>
		/// The key object is compared by reference inside the Events list, so each event needs its
		/// own static instance. Sharing one key between two events would merge their handler lists.
		/// </summary>
		private static readonly object AppointmentsLoadedEvent = new object();
		/// <summary>
		/// Event fired after the appointment collection is loaded using the LoadAppointments methos.
		/// </summary>
		[Description("Event fired after the appointment collection is loaded using the LoadAppointments methos.")]
		public event EventHandler AppointmentsLoaded
		{
			add { this.Events.AddHandler(AppointmentsLoadedEvent,value); }
			remove { this.Events.RemoveHandler(AppointmentsLoadedEvent,value); }
		}
		/// <summary>
		/// Events[...] returns null when no handler has ever been added, so the null check keeps an
		/// unwired event from throwing. Subclasses can override this method to run code before or
		/// after the handlers.
		/// </summary>
		protected virtual void OnAppointmentsLoaded(EventArgs e)
		{
			EventHandler eh = Events[AppointmentsLoadedEvent] as EventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object AddingAppointmentEvent = new object();
		/// <summary>
		/// Event fired when a ScheduleAppointment is about to be added to the Appointments collection
		/// </summary>
		[Description("Event fired when a ScheduleAppointment is about to be added to the Appointments collection")]
		public event AddAppointmentEventHandler AddingAppointment
		{
			add { this.Events.AddHandler(AddingAppointmentEvent,value); }
			remove { this.Events.RemoveHandler(AddingAppointmentEvent,value); }
		}
        /// <summary>
        /// Returns true without raising AddingAppointment when sw is true or tb is false. Otherwise
        /// it first adds appt to the filtered collection unless qv already contains it. It then
        /// raises AddingAppointment with the current fw as the action and returns false if a
        /// handler set Cancel.
        /// </summary>
        internal bool ValidateAppt(ScheduleAppointment appt)
        {
            if (sw || !tb)
                return true;
            // The appointment goes into the filtered collection before the event is raised, so it
            // is added even if a handler then cancels.
            if (!(qv.Contains(appt)))
                AddToFilteredCollection(appt);
            AddAppointmentEventArgs e = new AddAppointmentEventArgs(appt, fw);
            OnAddingAppointment(e);
            // Resets fw after every raise, cancelled or not, so the next add reports
            // AddAction.Code unless fw is set again first.
            fw = AddAction.Code;  
            return !e.Cancel;
        }
		protected virtual void OnAddingAppointment(AddAppointmentEventArgs e)
		{
			AddAppointmentEventHandler eh = Events[AddingAppointmentEvent] as AddAppointmentEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// The handlers receive a QueryHourRangeEventArgs for each date, which lets them change the
		/// row format per date before the control uses it.
		/// </summary>
		private static readonly object QueryHourRangeEvent = new object();
		/// <summary>
		/// Event fired before setting the format for the rows in the Schedule control and allows you to modify that format based on the date.
		/// </summary>
		[Description("Event fired before setting the format for the rows in the Schedule control and allows you to modify that format based on the date.")]
		public event QueryHourRangeEventHandler QueryHourRange
		{
			add { this.Events.AddHandler(QueryHourRangeEvent,value); }
			remove { this.Events.RemoveHandler(QueryHourRangeEvent,value); }
		}

		private static readonly object RecurrencePatternChangedEvent = new object();
		/// <summary>
		/// This event is internal, and so is its raiser, which is not virtual. Only types in this
		/// assembly can subscribe to it or raise it, and subclasses cannot intercept it.
		/// </summary>
		internal event EventHandler RecurrencePatternChanged
		{
			add { this.Events.AddHandler(RecurrencePatternChangedEvent,value); }
			remove { this.Events.RemoveHandler(RecurrencePatternChangedEvent,value); }
		}
		internal void OnRecurrencePatternChanged(EventArgs e)
		{
			EventHandler eh = Events[RecurrencePatternChangedEvent] as EventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}


		/// <summary>
		/// Raised with the per-date arguments. Whatever a handler leaves in e is what the caller
		/// reads back afterwards.
		/// </summary>
		protected virtual void OnQueryHourRange(QueryHourRangeEventArgs e)
		{
			QueryHourRangeEventHandler eh = Events[QueryHourRangeEvent] as QueryHourRangeEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Lets a handler supply the object that backs a new appointment, through the
		/// GetNewObjectEventArgs passed in.
		/// </summary>
		private static readonly object GetNewObjectEvent = new object();
		/// <summary>
		/// Event fired when the Schedule control is about to add a new appointment
		/// </summary>
		[Description("Event fired when the Schedule control is about to add a new appointment")]
		public event GetNewObjectEventHandler GetNewObject
		{
			add { this.Events.AddHandler(GetNewObjectEvent,value); }
			remove { this.Events.RemoveHandler(GetNewObjectEvent,value); }
		}
        protected virtual void OnGetNewObject(GetNewObjectEventArgs e)
        {
            GetNewObjectEventHandler eh = Events[GetNewObjectEvent] as GetNewObjectEventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }


		private static readonly object AppointmentCopiedEvent = new object();
		/// <summary>
		/// Raised by CopyAppointment only after the copyable fields have been set on the new
		/// appointment. Handlers therefore see a filled copy and can set any values that were
		/// skipped.
		/// </summary>
		public event AppointmentCopiedEventHandler AppointmentCopied
		{
			add { this.Events.AddHandler(AppointmentCopiedEvent,value); }
			remove { this.Events.RemoveHandler(AppointmentCopiedEvent,value); }
		}
		protected virtual void OnAppointmentCopied(AppointmentCopiedEventArgs e)
		{
			AppointmentCopiedEventHandler eh = Events[AppointmentCopiedEvent] as AppointmentCopiedEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object AppointmentDoubleClickEvent = new object();
		/// <summary>
		/// Event fired when the user makes double click on a ScheduleAppointment object
		/// </summary>
		[Description("Event fired when the user makes double click on a ScheduleAppointment object")]
		public event AppointmentEventHandler AppointmentDoubleClick
		{
			add { this.Events.AddHandler(AppointmentDoubleClickEvent,value); }
			remove { this.Events.RemoveHandler(AppointmentDoubleClickEvent,value); }
		}
        /// <summary>
        /// A convenience overload for internal callers: it wraps appt in AppointmentEventArgs and
        /// forwards to the protected overload, so overrides of that overload still run.
        /// </summary>
        internal void OnAppointmentDoubleClick(ScheduleAppointment appt)
        {
            AppointmentEventArgs e = new AppointmentEventArgs(appt);
            OnAppointmentDoubleClick(e);
        }
		protected virtual void OnAppointmentDoubleClick(AppointmentEventArgs e)
		{
			AppointmentEventHandler eh = Events[AppointmentDoubleClickEvent] as AppointmentEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object HiddenAppointmentClickEvent = new object();
		/// <summary>
		/// Event fired when the label indicating more appointments is clicked
		/// </summary>
		[Description("Event fired when the label indicating more appointments is clicked")]
		public event HiddenAppointmentsEventHandler HiddenAppointmentClick
		{
			add { this.Events.AddHandler(HiddenAppointmentClickEvent,value); }
			remove { this.Events.RemoveHandler(HiddenAppointmentClickEvent,value); }
		}
     
        /// <summary>
        /// Passes rc along with the clicked date into HiddenAppointmentsEventArgs.
        /// </summary>
        internal void OnHiddenAppointmentClick(DateTime activeDate)
        {
            HiddenAppointmentsEventArgs e = new HiddenAppointmentsEventArgs(activeDate, rc);
            OnHiddenAppointmentClick(e);
        }
		protected virtual void OnHiddenAppointmentClick(HiddenAppointmentsEventArgs e)
		{
			HiddenAppointmentsEventHandler eh = Events[HiddenAppointmentClickEvent] as HiddenAppointmentsEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object ValidatingAppointmentTextEvent = new object();
		/// <summary>
		/// Event fired when when the Text of the appointment is being changed by the user.
		/// </summary>
		[Description("Event fired when when the Text of the appointment is being changed by the user.")]
		public event ValidatingAppointmentTextEventHandler ValidatingAppointmentText
		{
			add { this.Events.AddHandler(ValidatingAppointmentTextEvent,value); }
			remove { this.Events.RemoveHandler(ValidatingAppointmentTextEvent,value); }
		}
		/// <summary>
		/// Handlers receive the text being typed in ValidatingAppointmentTextEventArgs.
		/// </summary>
		protected virtual void OnValidatingAppointmentText(ValidatingAppointmentTextEventArgs e)
		{
			ValidatingAppointmentTextEventHandler eh = Events[ValidatingAppointmentTextEvent] as ValidatingAppointmentTextEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object EditingAppointmentEvent = new object();
		/// <summary>
		/// Event raised when a ScheduleAppointment in the Schedule control is clicked in the edit area.
		/// </summary>
		[Description("Event raised when a ScheduleAppointment in the Schedule control is clicked in the edit area.")]
		public event AppointmentCancelEventHandler EditingAppointment
		{
			add { this.Events.AddHandler(EditingAppointmentEvent,value); }
			remove { this.Events.RemoveHandler(EditingAppointmentEvent,value); }
		}
        /// <summary>
        /// Returns false without raising EditingAppointment when da is false, so editing is refused
        /// before any handler is asked. Otherwise it returns true unless a handler cancelled.
        /// </summary>
        internal bool NotifyApptEdit(ScheduleAppointment appt, string prevText)
        {
            if (!da)
                return false;
            AppointmentCancelEventArgs e = new AppointmentCancelEventArgs(appt);
            OnEditingAppointment(e);
            return !e.Cancel;
        }
        protected virtual void OnEditingAppointment(AppointmentCancelEventArgs e)
        {
            AppointmentCancelEventHandler eh = Events[EditingAppointmentEvent] as AppointmentCancelEventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }


		/// <summary>
		/// DroppingAppointment is raised at the drop. AppointmentDrag, declared next, is raised
		/// while the drag is in progress.
		/// </summary>
		private static readonly object DroppingAppointmentEvent = new object();
		/// <summary>
		/// Event fired when the appointment is about to be dropped.
		/// </summary>
		[Description("Event fired when the appointment is about to be dropped.")]
		public event DroppingAppointmentEventHandler DroppingAppointment
		{
			add { this.Events.AddHandler(DroppingAppointmentEvent,value); }
			remove { this.Events.RemoveHandler(DroppingAppointmentEvent,value); }
		}

		private static readonly object AppointmentDragEvent = new object();
		/// <summary>
		/// Event fired when an appointment is dragged in the Schedule control.
		/// </summary>
		[Description("Event fired when an appointment is dragged in the Schedule control.")]
		public event AppointmentDragEventHandler AppointmentDrag
		{
			add { this.Events.AddHandler(AppointmentDragEvent,value); }
			remove { this.Events.RemoveHandler(AppointmentDragEvent,value); }
		}
		/// <summary>
		/// Raised during the drag with AppointmentDragEventArgs.
		/// </summary>
		protected virtual void OnAppointmentDrag(AppointmentDragEventArgs e)
		{
			AppointmentDragEventHandler eh = Events[AppointmentDragEvent] as AppointmentDragEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}
		/// <summary>
		/// Raised with DroppingAppointmentEventArgs just before the drop takes effect.
		/// </summary>
		protected virtual void OnDroppingAppointment(DroppingAppointmentEventArgs e)
		{
			DroppingAppointmentEventHandler eh = Events[DroppingAppointmentEvent] as DroppingAppointmentEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object AppointmentEditedEvent = new object();
		/// <summary>
		/// Event fired when the edit operation of a ScheduleAppointment in the Schedule is ended
		/// </summary>
		[Description("Event fired when the edit operation of a ScheduleAppointment in the Schedule is ended")]
		public event AppointmentEventHandler AppointmentEdited
		{
			add { this.Events.AddHandler(AppointmentEditedEvent,value); }
			remove { this.Events.RemoveHandler(AppointmentEditedEvent,value); }
		}
        /// <summary>
        /// Wraps appt in AppointmentEventArgs and routes it through the virtual overload, so
        /// overrides see every end-of-edit notification.
        /// </summary>
        internal void OnAppointmentEdited(ScheduleAppointment appt)
        {
            AppointmentEventArgs e = new AppointmentEventArgs(appt);
            OnAppointmentEdited(e);
        }
        protected virtual void OnAppointmentEdited(AppointmentEventArgs e)
        {
            AppointmentEventHandler eh = Events[AppointmentEditedEvent] as AppointmentEventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }

		private static readonly object RemovingAppointmentEvent = new object();
		/// <summary>
		/// Event fired when a ScheduleAppointment is about to be removed from the Appointments collection.
		/// </summary>
		[Description("Event fired when a ScheduleAppointment is about to be removed from the Appointments collection.")]
		public event AppointmentCancelEventHandler RemovingAppointment
		{
			add { this.Events.AddHandler(RemovingAppointmentEvent,value); }
			remove { this.Events.RemoveHandler(RemovingAppointmentEvent,value); }
		}
        /// <summary>
        /// Uses the same short-circuit as ValidateAppt: when sw is true or tb is false, removal is
        /// allowed silently. A recurrence instance never raises RemovingAppointment and is always
        /// allowed. Only an appointment that is not an instance can be vetoed by a handler.
        /// </summary>
        internal bool ValidateApptRemoval(ScheduleAppointment appt)
        {
            if (sw || !tb)
                return true;
            if (!appt.isRecurrenceInstance)
            {
                AppointmentCancelEventArgs e = new AppointmentCancelEventArgs(appt);
                OnRemovingAppointment(e);
                return !e.Cancel;
            }
            return true;
        }
        protected virtual void OnRemovingAppointment(AppointmentCancelEventArgs e)
        {
            AppointmentCancelEventHandler eh = Events[RemovingAppointmentEvent] as AppointmentCancelEventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }


		/// <summary>
		/// A separate event for removing one occurrence of a pattern. RemovingAppointment is never
		/// raised for recurrence instances.
		/// </summary>
		private static readonly object RemovingRecurrentAppointmentEvent = new object();
		/// <summary>
		/// Event fired when an occurrence in a recurrence pattern is about to be removed.
		/// </summary>
		[Description("Event fired when an occurrence in a recurrence pattern is about to be removed.")]
		public event RemovingRecurrentAppointmentEventHandler RemovingRecurrentAppointment
		{
			add { this.Events.AddHandler(RemovingRecurrentAppointmentEvent,value); }
			remove { this.Events.RemoveHandler(RemovingRecurrentAppointmentEvent,value); }
		}
		protected virtual void OnRemovingRecurrentAppointment(RemovingRecurrentAppointmentEventArgs e)
		{
			RemovingRecurrentAppointmentEventHandler eh = Events[RemovingRecurrentAppointmentEvent] as RemovingRecurrentAppointmentEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		/// <summary>
		/// Paired with RecurrenceExceptionCreated: this one comes first and can cancel the
		/// exception. The other reports that the exception now exists.
		/// </summary>
		private static readonly object CreatingRecurrenceExceptionEvent = new object();
		/// <summary>
		/// Event fired when an exception for a recurrence pattern is about to be created.
		/// </summary>
		[Description("Event fired when an exception for a recurrence pattern is about to be created.")]
		public event AppointmentCancelEventHandler CreatingRecurrenceException
		{
			add { this.Events.AddHandler(CreatingRecurrenceExceptionEvent,value); }
			remove { this.Events.RemoveHandler(CreatingRecurrenceExceptionEvent,value); }
		}
		protected virtual void OnCreatingRecurrenceException(AppointmentCancelEventArgs e)
		{
			AppointmentCancelEventHandler eh = Events[CreatingRecurrenceExceptionEvent] as AppointmentCancelEventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object RecurrenceExceptionCreatedEvent = new object();
		/// <summary>
		/// Event fired when an exception for a recurrence pattern is created.
		/// </summary>
		[Description("Event fired when an exception for a recurrence pattern is created.")]
		public event AppointmentEventHandler RecurrenceExceptionCreated
		{
			add { this.Events.AddHandler(RecurrenceExceptionCreatedEvent,value); }
			remove { this.Events.RemoveHandler(RecurrenceExceptionCreatedEvent,value); }
		}
        /// <summary>
        /// Raised after the exception appointment exists, with that appointment in the arguments.
        /// </summary>
        protected virtual void OnRecurrenceExceptionCreated(AppointmentEventArgs e)
        {
            AppointmentEventHandler eh = Events[RecurrenceExceptionCreatedEvent] as AppointmentEventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }

		private static readonly object ViewChangedEvent = new object();
		/// <summary>
		/// Event fired when the View property is changed
		/// </summary>
		[Description("Event fired when the View property is changed")]
		public event EventHandler ViewChanged
		{
			add { this.Events.AddHandler(ViewChangedEvent,value); }
			remove { this.Events.RemoveHandler(ViewChangedEvent,value); }
		}
		/// <summary>
		/// Raised after the View property has changed, not before.
		/// </summary>
		protected virtual void OnViewChanged(EventArgs e)
		{
			EventHandler eh = Events[ViewChangedEvent] as EventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object MinDateChangedEvent = new object();
		/// <summary>
		/// Event fired when the value of the MinDate property is changed
		/// </summary>
		[Description("Event fired when the value of the MinDate property is changed")]
		public event EventHandler MinDateChanged
		{
			add { this.Events.AddHandler(MinDateChangedEvent,value); }
			remove { this.Events.RemoveHandler(MinDateChangedEvent,value); }
		}

		private static readonly object MaxDateChangedEvent = new object();
		/// <summary>
		/// Event fired when the value of the MaxDate property is changed
		/// </summary>
		[Description("Event fired when the value of the MaxDate property is changed")]
		public event EventHandler MaxDateChanged
		{
			add { this.Events.AddHandler(MaxDateChangedEvent,value); }
			remove { this.Events.RemoveHandler(MaxDateChangedEvent,value); }
		}
		/// <summary>
		/// Marked protected internal, so other types in the assembly can raise MaxDateChanged and
		/// subclasses can override it.
		/// </summary>
		protected internal virtual void OnMaxDateChanged(EventArgs e)
		{
			EventHandler eh = Events[MaxDateChangedEvent] as EventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}
		/// <summary>
		/// Marked protected internal for the same reason as OnMaxDateChanged.
		/// </summary>
		protected internal virtual void OnMinDateChanged(EventArgs e)
		{
			EventHandler eh = Events[MinDateChangedEvent] as EventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object SelectedAppointmentsChangedEvent =new object();
		/// <summary>
		/// Event fired when the SelectedAppointments collection of the Schedule is changed.
		/// </summary>
		[Description("Event fired when the SelectedAppointments collection of the Schedule is changed.")]
		public event EventHandler SelectedAppointmentsChanged
		{
			add { this.Events.AddHandler(SelectedAppointmentsChangedEvent,value); }
			remove { this.Events.RemoveHandler(SelectedAppointmentsChangedEvent,value); }
		}

        private static readonly object CurrentOwnerChangedEvent = new object();
        public event EventHandler CurrentOwnerChanged
        {
            add { this.Events.AddHandler(CurrentOwnerChangedEvent, value); }
            remove { this.Events.RemoveHandler(CurrentOwnerChangedEvent, value); }
        }
        /// <summary>
        /// Raised through the Events list with EventArgs.Empty-style arguments supplied by the
        /// caller.
        /// </summary>
        protected virtual void OnCurrentOwnerChanged(EventArgs e)
        {
            EventHandler eh = Events[CurrentOwnerChangedEvent] as EventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }

        private static readonly object SelectedDaysChangedEvent = new object();
        public event EventHandler SelectedDaysChanged
        {
            add { this.Events.AddHandler(SelectedDaysChangedEvent, value); }
            remove { this.Events.RemoveHandler(SelectedDaysChangedEvent, value); }
        }
        protected virtual void OnSelectedDaysChanged(EventArgs e)
        {
            EventHandler eh = Events[SelectedDaysChangedEvent] as EventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }

        private static readonly object OwnersChangedEvent = new object();
        public event EventHandler OwnersChanged
        {
            add { this.Events.AddHandler(OwnersChangedEvent, value); }
            remove { this.Events.RemoveHandler(OwnersChangedEvent, value); }
        }
        protected virtual void OnOwnersChanged(EventArgs e)
        {
            EventHandler eh = Events[OwnersChangedEvent] as EventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }
        
        private static readonly object FilterAppliedEvent = new object();
        public event EventHandler FilterApplied
        {
            add { this.Events.AddHandler(FilterAppliedEvent, value); }
            remove { this.Events.RemoveHandler(FilterAppliedEvent, value); }
        }
        /// <summary>
        /// Raised after filtering finishes. ApplyingFilter is raised before filtering and can
        /// cancel it.
        /// </summary>
        protected virtual void OnFilterApplied(EventArgs e)
        {
            EventHandler eh = Events[FilterAppliedEvent] as EventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }

		private static readonly object ApplyingFilterEvent = new object();
		/// <summary>
		/// Occurs before the appointments in the control are filtered.
		/// </summary>
		[Description("Occurs before the appointments in the control are filtered.")]
		public event System.ComponentModel.CancelEventHandler ApplyingFilter
        {
			add { this.Events.AddHandler(ApplyingFilterEvent, value);}
			remove { this.Events.RemoveHandler(ApplyingFilterEvent, value); }
		}
		/// <summary>
		/// A handler that sets e.Cancel lets the caller skip filtering.
		/// </summary>
		protected virtual void OnApplyingFilter(System.ComponentModel.CancelEventArgs e)
		{
			System.ComponentModel.CancelEventHandler eh = Events[ApplyingFilterEvent] as System.ComponentModel.CancelEventHandler;
			if (eh != null)
            {
				eh(this, e);
			}
		}

		private static readonly object LayoutLoadEvent = new object();
		/// <summary>
		/// Occurs after a layout is loaded.
		/// </summary>
		[Description("Occurs after a layout is loaded.")]
		public event System.EventHandler LayoutLoad
        {
            add
            {
                this.Events.AddHandler(LayoutLoadEvent, value);
            }
			remove { this.Events.RemoveHandler(LayoutLoadEvent, value); }
		}
		/// <summary>
		/// Raised after a layout is loaded, so handlers see the loaded state.
		/// </summary>
		protected virtual void OnLayoutLoad(System.EventArgs e)
		{
            
			System.EventHandler eh = Events[LayoutLoadEvent] as System.EventHandler;
			if (eh != null)
            {
				eh(this, e);
			}
		}

		private static readonly object CurrentLayoutChangedEvent = new object();
		/// <summary>
		/// Occurs after the CurrentLayout property has changed.
		/// </summary>
		[Description("Occurs after the CurrentLayout property has changed.")]
		public event System.EventHandler CurrentLayoutChanged
        {
			add { this.Events.AddHandler(CurrentLayoutChangedEvent, value); }
			remove { this.Events.RemoveHandler(CurrentLayoutChangedEvent, value); }
		}
		/// <summary>
		/// Raised after the change. CurrentLayoutChanging is the cancelable event raised before it.
		/// </summary>
		protected virtual void OnCurrentLayoutChanged(System.EventArgs e)
		{
			System.EventHandler eh = Events[CurrentLayoutChangedEvent] as System.EventHandler;
			if (eh != null)
            {
				eh(this, e);
			}
		}

		private static readonly object ScrollEvent = new object();
		/// <summary>
		/// Occurs when the user scrolls the Schedule control.
		/// </summary>
		[Description("Occurs when the user scrolls the Schedule control.")]
		public event System.EventHandler Scroll
        {
            add 
            {
				this.Events.AddHandler(ScrollEvent, value);
			}
			remove { this.Events.RemoveHandler(ScrollEvent, value); }
		}
		protected virtual void OnScroll(System.EventArgs e)
		{
			System.EventHandler eh = Events[ScrollEvent] as System.EventHandler;
			if (eh != null)
            {
				eh(this, e);
			}
            
		}

		private static readonly object CurrentLayoutChangingEvent = new object();
		/// <summary>
		/// Occurs before the CurrentLayout property changes
		/// </summary>
		[Description("Occurs before the CurrentLayout property changes")]
		public event System.ComponentModel.CancelEventHandler CurrentLayoutChanging
        {
			add { this.Events.AddHandler(CurrentLayoutChangingEvent, value); }
			remove { this.Events.RemoveHandler(CurrentLayoutChangingEvent, value); }
		}
		/// <summary>
		/// If a handler sets e.Cancel, the caller can keep the current layout unchanged.
		/// </summary>
		protected virtual void OnCurrentLayoutChanging(System.ComponentModel.CancelEventArgs e)
		{
			System.ComponentModel.CancelEventHandler eh = Events[CurrentLayoutChangingEvent] as System.ComponentModel.CancelEventHandler;
			if (eh != null)
            {
				eh(this, e);
			}
		}

        /// <summary>
        /// Raised after the SelectedAppointments collection has changed.
        /// </summary>
        protected virtual void OnSelectedAppointmentsChanged(EventArgs e)
        {
            EventHandler eh = Events[SelectedAppointmentsChangedEvent] as EventHandler;

            if (eh != null)
            {
                eh(this, e);
            }
        }

		private static readonly object DateChangedEvent = new object();
		/// <summary>
		/// Event fired when the Dates collection of the Schedule is changed.
		/// </summary>
		[Description("Event fired when the Dates collection of the Schedule is changed.")]
		public event EventHandler DatesChanged
		{
			add { this.Events.AddHandler(DateChangedEvent,value); }
			remove { this.Events.RemoveHandler(DateChangedEvent,value); }
		}
		protected virtual void OnDatesChanged(EventArgs e)
		{
			EventHandler eh = Events[DateChangedEvent] as EventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object DataSourceChangedEvent = new object();
		/// <summary>
		/// Event fired when the DatesSource property of the Schedule changes.
		/// </summary>
		[Description("Event fired when the DatesSource property of the Schedule changes.")]
		public event EventHandler DataSourceChanged
		{
			add { this.Events.AddHandler(DataSourceChangedEvent,value); }
			remove { this.Events.RemoveHandler(DataSourceChangedEvent,value); }
		}
		/// <summary>
		/// Raised after the data source property has changed.
		/// </summary>
		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			EventHandler eh = Events[DataSourceChangedEvent] as EventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}

		private static readonly object IntervalChangedEvent = new object();
		/// <summary>
		/// Event fired when the Interval property of the Schedule changes.
		/// </summary>
		[Description("Event fired when the Interval property of the Schedule changes.")]
		public event EventHandler IntervalChanged
		{
			add { this.Events.AddHandler(IntervalChangedEvent,value); }
			remove { this.Events.RemoveHandler(IntervalChangedEvent,value); }
		}
		protected virtual void OnIntervalChanged(EventArgs e)
		{
			EventHandler eh = Events[IntervalChangedEvent] as EventHandler;

			if (eh != null) 
			{
				eh(this, e);
			}
		}
		#endregion
		#region Public Members
		/// <summary>
		/// Calls SetData with dg and dh before the base method runs, and the base method raises
		/// BindingContextChanged. BindingContextChanged handlers therefore run after the data has
		/// been set against the new binding context.
		/// </summary>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			this.SetData(dg, dh,
				false);
			base.OnBindingContextChanged(e);
		}

		/// <summary>
		/// Saves the appointment to the specified Stream object.
		/// </summary>
		/// <param name="stream">The <b>Stream</b> object that contains the appointments serialized.</param>
		public void SaveAppointments(System.IO.Stream stream)
		{
            // @do is false only while the layout writer fills the stream, and is set back to true
            // once writing ends.
            @do = false;
             
            // The whole control is written under the key "Schedule". LoadAppointments reads that
            // same key back with reader["Schedule"].
            PropertyValue value = new PropertyValue("Schedule", this);
			JanusLayoutWriter writer = new JanusLayoutWriter(value, true);
			writer.FillStream(stream);
            @do = true;
		}

        /// <summary>
        /// Writes each field in dj under the key "Field" plus its position. For example, the third
        /// field is written as "Field2". Null values are skipped, so fewer keys than fields may be
        /// written. ReadAppointment relies on the same order of dj to map keys back to fields.
        /// </summary>
        internal void WriteAppointment (JanusLayoutWriter writer, ScheduleAppointment appt)
		{
			ScheduleField field = null;
			for(int i = 0; i < dj.Count; i++)
			{
				field = dj[i];
				object val = GetValue(appt, field);
				if(val != null)
				{
					writer.AddValue("Field" + i, val);
				}
			}
		}
		/// <summary>
		/// Writes the loaded appointment into the bound object at appt.Index in dp.List. First it
		/// sets the five standard members, then each dj field from the matching "Field"+i key. When
		/// the object implements IEditableObject, the writes are wrapped in BeginEdit/EndEdit so
		/// they are committed as one edit.
		/// </summary>
		internal void ReadAppointment(ScheduleAppointment appt, JanusLayoutReader reader)
		{
			object target = dp.List[appt.Index];
			if(target is IEditableObject)
				((IEditableObject)target).BeginEdit();
			SetMember(target, StartTimeField, appt.StartTime);
			SetMember(target, EndTimeField, appt.EndTime);
			SetMember(target, TextField, appt.Text);
			SetMember(target, OwnerField, appt.Owner);
			SetMember(target, DescriptionField, appt.Description);
            // i advances for every field whether or not a value is found. If "Field1" is missing,
            // "Field2" still maps to the third field.
            int i = 0;
			object val;
			foreach(ScheduleField field in dj)
			{
				// Passing null as the default means a missing key yields null, and that member is
				// then left unchanged.
				val = JanusLayoutReader.GetPropertyValue(reader, "Field" + i, field.Type, null);
				if(val != null)
                    SetMember(target, field.DataMember, val);
                i++;

			}

			if(target is IEditableObject)
				((IEditableObject)target).EndEdit();
            
            // With a filter condition set, only appointments for which Compare returns true enter
            // qu. With no filter, every loaded appointment is added.
            if (this.FilterConditionApplied != null)
            {
                if (FilterConditionApplied.Compare(appt))
                    qu.AddInternal(appt);
            }
            else
                qu.AddInternal(appt);
        }

        /// <summary>
        /// Refreshes the list of fields using the metadata.
        /// </summary>
		public void RetrieveFields()
		{
			// Does nothing when there is no dp or the control is unbound. Otherwise it replaces
			// everything in dj, including fields loaded earlier, with one ScheduleField per item
			// property of the source, in descriptor order.
			if(dp == null || this.UnboundMode)
				return;
			dj.Clear();
			PropertyDescriptorCollection props = dp.GetItemProperties();
			ScheduleField field;
			foreach(PropertyDescriptor p in props)
			{
				field = new ScheduleField(p.Name);
				dj.Add(field);
			}
		}

        /// <summary>
        /// Loads with overwriteFields set to true, then calls DoDataBind(true) so the control
        /// rebinds to the data just read.
        /// </summary>
        public void LoadAppointments(System.IO.Stream stream)
        {
            LoadAppointments(stream, true);
            DoDataBind(true);
        }

        /// <summary>
        /// The order is: detach the DataSource, optionally clear the fields, deserialize the
        /// "Schedule" entry into this control, set fh and rg, invalidate, and raise
        /// AppointmentsLoaded. dm is false for this whole sequence.
        /// </summary>
        public void LoadAppointments(System.IO.Stream stream, bool overwriteFields)
        {
            // dm is set back to true only after the AppointmentsLoaded handlers return.
            dm = false;
            // hh keeps the overwriteFields choice for the rest of the load, not just for the clear
            // below.
            hh = overwriteFields;

            // The DataSource is cleared before reading, so the appointments come from the stream
            // rather than a previous binding.
            this.DataSource = null;
            // With overwriteFields true, dj is emptied so that deserialized fields replace the
            // existing list instead of being added to it. With false, existing fields stay.
            if (hh)
                dj.Clear();

            JanusLayoutReader reader = JanusLayoutReader.FromStream(stream);
            PropertyValue value = reader["Schedule"];

            // If the stream has no "Schedule" entry, nothing is deserialized, but the flags are
            // still set, the control is still invalidated and AppointmentsLoaded is still raised.
            if (value != null)
            {
                value.DeserializeObject(this);
            }

            // fh and rg are set before Invalidate, so they are already true when the repaint runs.
            fh = true;
            rg = true;
            Invalidate();

            this.OnAppointmentsLoaded(EventArgs.Empty);

            dm = true;
        }
        /// <summary>
        /// Gives internal callers access to the protected OnAppointmentRead.
        /// </summary>
        internal void RaiseAppointmentRead(AppointmentEventArgs e)
        {
            this.OnAppointmentRead(e);
        }

		/// <summary>
		/// Gives newAppt the same field set as the control. It then copies only fields that have
		/// IncludeInCopy set and are not mandatory according to IsMandatoryField. Standard members
		/// and any field with a non-Custom mapping are never copied here. AppointmentCopied is
		/// raised last, so handlers can set them.
		/// </summary>
		private void CopyAppointment(ScheduleAppointment oldAppt, ScheduleAppointment newAppt)
		{
			newAppt.SetFields(this.Fields);
			foreach(ScheduleField field in this.Fields)
			{
				if(IsMandatoryField(field))
					continue;
				if(field.IncludeInCopy)
					newAppt.SetValue(field, oldAppt.GetValue(field));
			}
			AppointmentCopiedEventArgs e = new AppointmentCopiedEventArgs(oldAppt, newAppt);
			OnAppointmentCopied(e);
		}

		/// <summary>
		/// Any field whose mapping is not Custom counts as mandatory. A Custom field counts as
		/// mandatory only when its DataMember matches one of the seven member-name properties,
		/// ignoring case. For example, if StartTimeField holds "StartTime", a Custom field bound to
		/// "starttime" is mandatory.
		/// </summary>
		private bool IsMandatoryField(ScheduleField field)
		{
			if(field.DataMemberMapping == DataMemberMapping.Custom)
			{
				// string.Compare with ignoreCase true returns 0 for names that differ only in
				// letter case.
				if(string.Compare(field.DataMember, DescriptionField, true) == 0)
					return true;
				if(string.Compare(field.DataMember, TextField, true) == 0)
					return true;
				if(string.Compare(field.DataMember, StartTimeField, true) == 0)
					return true;
				if(string.Compare(field.DataMember, EndTimeField, true) == 0)
					return true;
				if(string.Compare(field.DataMember, OwnerField, true) == 0)
					return true;
				if(string.Compare(field.DataMember, RecurrenceInfoField, true) == 0)
					return true;
				if(string.Compare(field.DataMember, AppointmentLayoutField, true) == 0)
					return true;
				// A Custom field that matches none of the seven member names is the only case that
				// returns false, which makes it eligible for copying.
				return false;
			}
			else
				return true;
		}
		#endregion
	}
}
