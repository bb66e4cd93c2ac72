/*
 * Lays out the week view as a grid of day cells and keeps ScheduleAppointment objects in step with
 * the rows of a bound list. Changes coming from the list arrive through OnListManagerListChanged
 * and OnListManagerItemChanged, which create, refresh or remove appointments by row index. Changes
 * made in the control go the other way through AddAppointmentRow, UpdateAppointmentRow,
 * UpdateRecurrencePatternRow, UpdateSettingsRow and RemoveAppointmentRow. While those methods
 * write to the list they clear the shared flags de, dd and c8, so the list events they cause are
 * not turned back into appointment changes. DataSource, DataMember and SetDataBinding all go
 * through SetDataConnection, which sets ListManager. The rest writes layout sections and handles
 * the CurrentLayout property.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Janus;
using Janus.Windows;
using Janus.Windows.Common;
using Janus.Windows.Common.Layouts;
using Janus.Windows.Schedule;
using Janus.Windows.Schedule.Design;

namespace Janus.Windows.Schedule
{
	/// <summary>
	/// Represents a scheduler control.
	/// </summary>
	public partial class Schedule : ScrollableBase, Janush, Janusav, Janusp, IJanusXmlLayoutsSupport, ISupportInitialize, IJanusControl, IJanusFieldOwner, Janusu, ITextBoxOwner
	{
        /// <summary>
        /// Places the dates in qy in two columns of three row slots each, where Saturday and Sunday
        /// split one slot between them. For example, with a 400 by 300 client area and no owner
        /// header: rowHeight is 100, columnWidth is 200, halfHeight is 50 and halfRemainder is 0.
        /// Monday to Friday get 100 pixel cells, and Saturday and Sunday get 50 pixel cells. Day
        /// objects returned by a(...) are reused and only get new bounds. The others are built new.
        /// </summary>
        private void LayoutWeekView(Graphics graphics)
        {
            bool createdGraphics = false;
            // When a horizontal scrollbar is showing, this pass only hides it and lays out no
            // cells.
            if (base.HScrollVisible)
            {
                base.HScrollVisible = false;
            }
            else
            {
                // A Graphics is created here only when the caller passed none, and createdGraphics
                // makes sure only that one is disposed at the end.
                if (graphics == null)
                {
                    graphics = base.CreateGraphics();
                    createdGraphics = true;
                }
                this.x();
                this.ac();
                int headerHeight = this.sk;
                this.b(0, 104, 1, this.c3);
                base.VScrollVisible = true;
                int rowHeight = 0;
                int top = base.ClientRectangle.Top;
                // In multi-user mode with fy set, a strip of height sk at the top is left out of
                // the three rows, and the first row starts below it.
                if (this.IsMultiUser && this.fy)
                {
                    rowHeight = (base.ClientRectangle.Height - headerHeight) / 3;
                    top += headerHeight;
                }
                else
                {
                    rowHeight = base.ClientRectangle.Height / 3;
                }
                int firstTop = top;
                // widthRemainder and heightRemainder are the remainders of the divisions plus one.
                // For example, a width of 401 gives column widths of 200 and then 202.
                int columnWidth = base.ClientRectangle.Width / 2;
                int widthRemainder = base.ClientRectangle.Width % 2;
                int heightRemainder = base.ClientRectangle.Height % 3;
                widthRemainder++;
                heightRemainder++;
                this.c0.a();
                Rectangle bounds = Rectangle.Empty;
                int halfHeight = rowHeight / 2;
                int halfRemainder = rowHeight % 2;
                // column starts at 1, so the first switch to a new column (column++ makes 2)
                // widens columnWidth once, for the second column only, and then resets the
                // counter.
                int column = 1;
                int left = base.ClientRectangle.Left;
                this.c4 = new Janusaa();
                this.rv = base.ClientRectangle;
                // qy is read in order, and each date fills the next slot down the current column
                // until the column is full.
                foreach (DateTime date in this.qy)
                {
                    if (column == 2)
                    {
                        columnWidth += widthRemainder;
                        column = 0;
                    }
                    // cellHeight is the height of this cell and is used below to test whether a
                    // cell of the same height still fits under it.
                    int cellHeight = rowHeight;
                    Janusah day;
                    if (date.DayOfWeek == DayOfWeek.Saturday)
                    {
                        bounds = new Rectangle(left, top, columnWidth, halfHeight);
                        day = this.a(date, 0, this.c2.Count - 1);
                        if (day == null)
                        {
                            day = new Janusah(date, bounds);
                        }
                        else
                        {
                            day.mr = bounds;
                        }
                        cellHeight = halfHeight;
                    }
                    else if (date.DayOfWeek == DayOfWeek.Sunday)
                    {
                        // Sunday takes halfRemainder as well, so Saturday and Sunday together fill
                        // the whole row slot even when rowHeight is odd. For example, 101 gives 50
                        // plus 51.
                        bounds = new Rectangle(left, top, columnWidth, halfHeight + halfRemainder);
                        day = this.a(date, 0, this.c2.Count - 1);
                        if (day == null)
                        {
                            day = new Janusah(date, bounds);
                        }
                        else
                        {
                            day.mr = bounds;
                        }
                        cellHeight = halfHeight + halfRemainder;
                    }
                    else
                    {
                        bounds = new Rectangle(left, top, columnWidth, rowHeight);
                        day = this.a(date, 0, this.c2.Count - 1);
                        if (day == null)
                        {
                            day = new Janusah(date, bounds);
                        }
                        else
                        {
                            day.mr = bounds;
                        }
                    }
                    // When another cell of this height would reach past ak(), this cell is the
                    // last one in its column, so it absorbs heightRemainder. Layout then moves
                    // right by one column and back to firstTop. A Saturday never ends a column,
                    // which keeps Sunday below it.
                    if (bounds.Bottom + cellHeight > this.ak())
                    {
                        day.mr.Height += heightRemainder;
                        if (date.DayOfWeek != DayOfWeek.Saturday)
                        {
                            left += columnWidth;
                            top = firstTop;
                            column++;
                        }
                    }
                    else
                    {
                        top += cellHeight;
                    }
                    // Dates from eq to ep inclusive get a(true), and dates before eq or after ep
                    // get a(false).
                    if ((date < this.eq) || (date > this.ep))
                    {
                        day.a(false);
                    }
                    else
                    {
                        day.a(true);
                    }
                    // In multi-user mode each day is tied to CurrentOwner.
                    if (this.IsMultiUser)
                    {
                        day.a(this.CurrentOwner);
                    }
                    this.c0.a(day);
                }
                this.e(graphics);
                this.af();
                if (createdGraphics)
                {
                    graphics.Dispose();
                    graphics = null;
                }
                // fg is cleared once the layout is finished. The CurrentLayout setter sets it
                // again.
                this.fg = false;
            }
        }

        /// <summary>
        /// Builds a one-day range from date to date plus one day and asks WorkingHourSchema for it.
        /// When an owner is given, the owner's own WorkingHourSchema is passed too. With no owner,
        /// only the control's schema is used.
        /// </summary>
        private ScheduleHourRangeCollection GetWorkingHours(DateTime date, ScheduleAppointmentOwner owner)
        {
            ScheduleHourRangeCollection workingHours = null;
            DateRange range = new DateRange(date, date.AddDays(1.0));
            if (owner != null)
            {
                workingHours = this.WorkingHourSchema.a(range, owner.WorkingHourSchema);
            }
            else
            {
                workingHours = this.WorkingHourSchema.a(range);
            }
            return workingHours;
        }

        /// <summary>
        /// Looks through days for the first one with a matching date and the same owner instance.
        /// Owners are compared by reference, so a null owner matches only a day with no owner. When
        /// nothing matches, a new ScheduleHourRangeCollection for this control is returned instead
        /// of null.
        /// </summary>
        private ScheduleHourRangeCollection FindWorkingHours(ArrayList days, DateTime date, ScheduleAppointmentOwner owner)
        {
            foreach (Janusah day in days)
            {
                if ((day.b() == date) && ((object) day.m() == (object) owner))
                {
                    return day.h();
                }
            }
            return new ScheduleHourRangeCollection(this);
        }

        /// <summary>
        /// Chooses the layout by rc: DayView and MonthView have their own routines, and every other
        /// view goes to LayoutWeekView. The Graphics created here is passed down, so LayoutWeekView
        /// does not create a second one.
        /// </summary>
        private void LayoutView(Graphics graphics)
        {
            bool createdGraphics = false;
            if (graphics == null)
            {
                graphics = base.CreateGraphics();
                createdGraphics = true;
            }
            if (this.rc == ScheduleView.DayView)
            {
                this.b(graphics);
            }
            else if (this.rc == ScheduleView.MonthView)
            {
                this.g(graphics);
            }
            else
            {
                this.LayoutWeekView(graphics);
            }
            if (createdGraphics)
            {
                graphics.Dispose();
                graphics = null;
            }
        }

        /// <summary>
        /// Builds an appointment from the row at index, and only when dy is set. End time, text,
        /// description and owner are read only when their descriptors exist. A null or DBNull start
        /// leaves DateTime.MinValue, and null or DBNull text and description leave empty strings.
        /// The casts require the bound values to be DateTime and string.
        /// </summary>
        private void AddAppointmentFromRow(int index)
        {
            ScheduleAppointment appointment = null;
            if (this.dy != null)
            {
                object startValue;
                object endValue;
                object textValue;
                object descriptionValue;
                DateTime startTime = DateTime.MinValue;
                DateTime endTime = DateTime.MinValue;
                string text = string.Empty;
                startValue = this.dy.GetValue(this.dp.List[index]);
                string desc = "";
                if ((startValue != null) && (startValue != DBNull.Value))
                {
                    startTime = (DateTime) startValue;
                }
                if (this.dz != null)
                {
                    endValue = this.dz.GetValue(this.dp.List[index]);
                    if ((endValue != null) && (endValue != DBNull.Value))
                    {
                        endTime = (DateTime) endValue;
                    }
                }
                if (this.d0 != null)
                {
                    textValue = this.d0.GetValue(this.dp.List[index]);
                    if ((textValue != null) && (textValue != DBNull.Value))
                    {
                        text = (string) textValue;
                    }
                }
                if (this.d1 != null)
                {
                    descriptionValue = this.d1.GetValue(this.dp.List[index]);
                    if ((descriptionValue != null) && (descriptionValue != DBNull.Value))
                    {
                        desc = (string) descriptionValue;
                    }
                }
                object objectOwner = null;
                if (this.dx != null)
                {
                    objectOwner = this.dx.GetValue(this.dp.List[index]);
                }
                // A missing end time means the constructor without an end is used, so an end value
                // of exactly DateTime.MinValue is treated as missing too.
                if (endTime != DateTime.MinValue)
                {
                    appointment = new ScheduleAppointment(startTime, endTime, text);
                }
                else
                {
                    appointment = new ScheduleAppointment(startTime, text);
                }
                // A DBNull owner is not assigned, but a null owner is passed through as it is.
                if (objectOwner != DBNull.Value)
                {
                    appointment.Owner = objectOwner;
                }
                appointment.Description = desc;
            }
            if (appointment != null)
            {
                // z and ui link the appointment to its row and to this control only while it is
                // being added to qu, and are cleared right after.
                appointment.z = this.dp.List[index];
                appointment.ui = this;
                // fw marks the add as coming from a data source notification, and rg is set before
                // each add.
                this.fw = AddAction.DataSourceNotification;
                if (index < (this.qv.Count - 1))
                {
                    this.rg = true;
                    this.qu.Insert(index, appointment);
                }
                else
                {
                    this.rg = true;
                    this.qu.Add(appointment);
                }
                appointment.z = null;
                appointment.ui = null;
            }
        }

        /// <summary>
        /// Calls f() only when dp exists and has at least one row, so an empty or missing list is
        /// left alone.
        /// </summary>
        private void ReloadIfNotEmpty()
        {
            if ((this.dp != null) && (this.dp.Count > 0))
            {
                this.f();
            }
        }

        /// <summary>
        /// Removes the appointment's row from dp unless sw is set. c8 is cleared first so that
        /// OnListManagerListChanged ignores the ItemDeleted event raised by this RemoveAt and does
        /// not remove the appointment a second time.
        /// </summary>
        private void RemoveAppointmentRow(ScheduleAppointment appointment)
        {
            if (!this.sw && (this.dp != null))
            {
                this.c8 = false;
                try
                {
                    object item;
                    // The row object is taken from z when the appointment is linked. Otherwise it
                    // is taken from dp.List at index w.
                    if (appointment.z != null)
                    {
                        item = appointment.z;
                    }
                    else
                    {
                        item = this.dp.List[appointment.w];
                    }
                    // When the row is an IEditableObject, BeginEdit and EndEdit are called around
                    // the removal.
                    if (item is IEditableObject)
                    {
                        ((IEditableObject) item).BeginEdit();
                    }
                    this.dp.RemoveAt(appointment.w);
                    if (item is IEditableObject)
                    {
                        ((IEditableObject) item).EndEdit();
                    }
                }
                catch
                {
                    // Any exception during removal is swallowed here. The steps below still run,
                    // so w becomes -1 and c8 is set again whether or not the removal succeeded.
                    this.c8 = true;
                }
                appointment.w = -1;
                this.c8 = true;
            }
        }

        /// <summary>
        /// Gets or sets which flags and rules to apply when dragging appointments.
        /// </summary>
        [DescriptionAttribute("Indicates which options the user has when dragging appointments.")]
        [EditorAttribute(typeof(FlagsEnumEditor), typeof(UITypeEditor))]
        [CategoryAttribute("Behavior")]
        [DefaultValueAttribute(AllowAppointmentDrag.All)]
        [TypeConverter(typeof(FlagsEnumConverter))]
        public AllowAppointmentDrag AllowAppointmentDrag
        {
            get
            {
                return this.c9;
            }
            // Only a real change is passed on. Every panel in ej gets the new flags, and the
            // panels in ek get them only in DayView.
            set
            {
                if (this.c9 != value)
                {
                    this.c9 = value;
                    foreach (Janusaq panel in this.ej)
                    {
                        panel.a(value);
                    }
                    if (this.rc == ScheduleView.DayView)
                    {
                        foreach (Janusaq panel2 in this.ek)
                        {
                            panel2.a(value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether edits are allowed
        /// </summary>
        [DescriptionAttribute("Indicates whether edits are allowed")]
        [CategoryAttribute("Behavior")]
        [DefaultValueAttribute(true)]
        public bool AllowEdit
        {
            get
            {
                return this.da;
            }
            // Works like AllowAppointmentDrag: each panel in ej gets the bool, and the panels in
            // ek get it only in DayView, only when the value changes.
            set
            {
                if (this.da != value)
                {
                    this.da = value;
                    foreach (Janusaq panel in this.ej)
                    {
                        panel.a(value);
                    }
                    if (this.rc == ScheduleView.DayView)
                    {
                        foreach (Janusaq panel2 in this.ek)
                        {
                            panel2.a(value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the user can resize day columns when in day or work week view.
        /// </summary>
        [DescriptionAttribute("Determines whether the user can resize day columns when in day or work week view.")]
        [DefaultValueAttribute(true)]
        public bool AllowDayResize
        {
            get
            {
                return this.dc;
            }
            // Only stores the flag. Nothing is redrawn or passed on to panels here.
            set
            {
                this.dc = value;
            }
        }

        /// <summary>
        /// Writes a new appointment into the bound list. It runs when sw is clear, and for
        /// exception appointments even when sw is set. Nothing happens without a ListManager or
        /// when the appointment already has a DataRow. de is cleared first, so the ItemAdded event
        /// raised by the insert is not turned into a second appointment.
        /// </summary>
        internal void AddAppointmentRow(ScheduleAppointment appointment)
        {
            if (!this.sw || (appointment.ue == RecurrenceState.Exception))
            {
                if ((this.ListManager != null) && (appointment.DataRow == null))
                {
                    this.de = false;
                    object item = null;
                    bool addToList = false;
                    // Unless d4 is set, handlers of the GetNewObject event may supply the row
                    // object. If they supply none, dp.AddNew creates it.
                    if (!this.d4)
                    {
                        GetNewObjectEventArgs args = new GetNewObjectEventArgs();
                        this.OnGetNewObject(args);
                        item = args.NewObject;
                    }
                    if (item == null)
                    {
                        try
                        {
                            this.dp.AddNew();
                            item = this.dp.Current;
                        }
                        catch (Exception exception)
                        {
                            // If AddNew fails, the appointment is removed from both qu and qv
                            // before the exception is thrown again, so no appointment is left
                            // without a row.
                            this.qu.b(appointment);
                            this.qv.b(appointment);
                            throw exception;
                        }
                    }
                    else
                    {
                        addToList = true;
                    }
                    // Values are written only when dy is set. Text and description skip read-only
                    // descriptors, and the owner is written only when it is not null.
                    if (this.dy != null)
                    {
                        this.dy.SetValue(item, appointment.StartTime);
                        if (this.dz != null)
                        {
                            this.dz.SetValue(item, appointment.EndTime);
                        }
                        if ((this.d0 != null) && !this.d0.IsReadOnly)
                        {
                            this.d0.SetValue(item, appointment.Text);
                        }
                        if ((this.d1 != null) && !this.d1.IsReadOnly)
                        {
                            this.d1.SetValue(item, appointment.Description);
                        }
                        if (this.dx != null)
                        {
                            object owner = appointment.Owner;
                            if (owner != null)
                            {
                                this.dx.SetValue(item, owner);
                            }
                        }
                        if (this.d2 != null)
                        {
                            this.d2.SetValue(item, appointment.RecurrencePatternInfo);
                        }
                        if (this.d3 != null)
                        {
                            this.d3.SetValue(item, appointment.SettingsInfo);
                        }
                        // Buffered field values are copied into the row for each field where
                        // a(field) is false and IncludeInCopy is true, and then appointment.i() is
                        // called.
                        if (appointment.HasBufferFieldValues)
                        {
                            foreach (ScheduleField field in this.Fields)
                            {
                                if (!this.a(field) && field.IncludeInCopy)
                                {
                                    this.a(item, field.DataMember, appointment.GetValue(field));
                                }
                            }
                            appointment.i();
                        }
                        // The appointment is now linked: EndEdit is set, ui points to this control
                        // and z holds the row object.
                        appointment.EndEdit = true;
                        appointment.ui = this;
                        appointment.z = item;
                        // An exception appointment without a row index takes the last index of the
                        // list, where the new row was added.
                        if ((appointment.w < 0) && (appointment.ue == RecurrenceState.Exception))
                        {
                            appointment.w = this.dp.List.Count - 1;
                        }
                    }
                    // A row object supplied by the GetNewObject event is not yet in the list, so
                    // it is added here directly, with binding suspended and between u() and t().
                    // de is set again after that.
                    if (addToList)
                    {
                        IList list = this.dp.List;
                        this.u();
                        this.dp.SuspendBinding();
                        list.Add(item);
                        this.dp.ResumeBinding();
                        this.t();
                        this.de = true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the recurrence pattern of the appointment back into its row. dd is cleared so
        /// that the ItemChanged event from this write does not reload the appointment from the row.
        /// dd is set again at the end, even when dp is null.
        /// </summary>
        internal void UpdateRecurrencePatternRow(ScheduleAppointment appointment)
        {
            if (this.dp != null)
            {
                this.dd = false;
                object item;
                if (appointment.z != null)
                {
                    item = appointment.z;
                }
                else
                {
                    item = this.dp.List[appointment.w];
                }
                // BeginEdit and EndEdit are used only when appointment.EndEdit is false, and
                // EndCurrentEdit below also runs only in that case.
                if (!appointment.EndEdit && (item is IEditableObject))
                {
                    ((IEditableObject) item).BeginEdit();
                }
                if (this.d2 != null)
                {
                    this.d2.SetValue(item, appointment.RecurrencePatternInfo);
                }
                if (!appointment.EndEdit && (item is IEditableObject))
                {
                    ((IEditableObject) item).EndEdit();
                }
                // When a filter is applied and the changed appointment no longer passes
                // FilterConditionApplied.c, it is taken out of qu, with af set only while it is
                // removed.
                if (((this.FilterConditionApplied != null) && !this.FilterConditionApplied.c(appointment)) && this.qu.Contains(appointment))
                {
                    appointment.af = true;
                    this.qu.b(appointment);
                    appointment.af = false;
                }
                if (!appointment.EndEdit)
                {
                    this.dp.EndCurrentEdit();
                }
            }
            this.dd = true;
        }

        /// <summary>
        /// Does the same as UpdateRecurrencePatternRow but writes SettingsInfo through d3. The same
        /// dd guard, edit wrapping, filter check and EndCurrentEdit rules apply.
        /// </summary>
        internal void UpdateSettingsRow(ScheduleAppointment appointment)
        {
            if (this.dp != null)
            {
                this.dd = false;
                object item;
                if (appointment.z != null)
                {
                    item = appointment.z;
                }
                else
                {
                    item = this.dp.List[appointment.w];
                }
                if (!appointment.EndEdit && (item is IEditableObject))
                {
                    ((IEditableObject) item).BeginEdit();
                }
                if (this.d3 != null)
                {
                    this.d3.SetValue(item, appointment.SettingsInfo);
                }
                if (!appointment.EndEdit && (item is IEditableObject))
                {
                    ((IEditableObject) item).EndEdit();
                }
                if (((this.FilterConditionApplied != null) && !this.FilterConditionApplied.c(appointment)) && this.qu.Contains(appointment))
                {
                    appointment.af = true;
                    this.qu.b(appointment);
                    appointment.af = false;
                }
                if (!appointment.EndEdit)
                {
                    this.dp.EndCurrentEdit();
                }
            }
            this.dd = true;
        }

        /// <summary>
        /// Writes start, end, text, description and owner of an appointment back to its row, unless
        /// sw is set.
        /// </summary>
        private void UpdateAppointmentRow(ScheduleAppointment appointment)
        {
            if (!this.sw)
            {
                if (this.dp != null)
                {
                    // An occurrence has no row of its own, so only n() is called and nothing is
                    // written. dd is not touched on this path.
                    if (appointment.RecurrenceState == RecurrenceState.Occurrence)
                    {
                        appointment.n();
                        return;
                    }
                    this.dd = false;
                    object item;
                    if (appointment.z != null)
                    {
                        item = appointment.z;
                    }
                    else
                    {
                        item = this.dp.List[appointment.w];
                    }
                    if (!appointment.EndEdit && (item is IEditableObject))
                    {
                        ((IEditableObject) item).BeginEdit();
                    }
                    // Each value is written only when its descriptor exists. Text and description
                    // also skip read-only descriptors, and a null owner leaves the owner column
                    // unchanged.
                    if (this.dy != null)
                    {
                        this.dy.SetValue(item, appointment.StartTime);
                    }
                    if (this.dz != null)
                    {
                        this.dz.SetValue(item, appointment.EndTime);
                    }
                    if ((this.d0 != null) && !this.d0.IsReadOnly)
                    {
                        this.d0.SetValue(item, appointment.Text);
                    }
                    if ((this.d1 != null) && !this.d1.IsReadOnly)
                    {
                        this.d1.SetValue(item, appointment.Description);
                    }
                    if (this.dx != null)
                    {
                        object owner = appointment.Owner;
                        if (owner != null)
                        {
                            this.dx.SetValue(item, owner);
                        }
                    }
                    if (!appointment.EndEdit && (item is IEditableObject))
                    {
                        ((IEditableObject) item).EndEdit();
                    }
                    // A filter is applied again after the edit: an appointment that no longer
                    // matches is taken out of qu, with af set only while it is removed.
                    if (((this.FilterConditionApplied != null) && !this.FilterConditionApplied.c(appointment)) && this.qu.Contains(appointment))
                    {
                        appointment.af = true;
                        this.qu.b(appointment);
                        appointment.af = false;
                    }
                    if (!appointment.EndEdit)
                    {
                        this.dp.EndCurrentEdit();
                    }
                }
                this.dd = true;
            }
        }

        /// <summary>
        /// Scans qv from the start and returns the first appointment whose w equals index, or null
        /// if none does. Every list notification pays for a full scan.
        /// </summary>
        private ScheduleAppointment FindAppointmentByRowIndex(int index)
        {
            foreach (ScheduleAppointment appointment in this.qv)
            {
                if (appointment.w == index)
                {
                    return appointment;
                }
            }
            return null;
        }

        /// <summary>
        /// Reloads an appointment from its row. It starts from the current values (ap, aq, ao, t,
        /// s) and replaces only those whose row value is present. A null or DBNull cell therefore
        /// keeps the old value, unlike AddAppointmentFromRow, which falls back to defaults. Nothing
        /// happens without a matching appointment or without dy.
        /// </summary>
        private void RefreshAppointmentFromRow(int index)
        {
            ScheduleAppointment item = this.FindAppointmentByRowIndex(index);
            if ((item != null) && (this.dy != null))
            {
                object startValue;
                object endValue;
                object textValue;
                object descriptionValue;
                object owner = item.ap;
                DateTime startTime = item.aq;
                DateTime endTime = item.ao;
                string text = item.t;
                string desc = item.s;
                startValue = this.dy.GetValue(this.dp.List[index]);
                if ((startValue != null) && (startValue != DBNull.Value))
                {
                    startTime = (DateTime) startValue;
                }
                if (this.dz != null)
                {
                    endValue = this.dz.GetValue(this.dp.List[index]);
                    if ((endValue != null) && (endValue != DBNull.Value))
                    {
                        endTime = (DateTime) endValue;
                    }
                }
                if (this.d0 != null)
                {
                    textValue = this.d0.GetValue(this.dp.List[index]);
                    if ((textValue != null) && (textValue != DBNull.Value))
                    {
                        text = (string) textValue;
                    }
                }
                if (this.d1 != null)
                {
                    descriptionValue = this.d1.GetValue(this.dp.List[index]);
                    if ((descriptionValue != null) && (descriptionValue != DBNull.Value))
                    {
                        desc = (string) descriptionValue;
                    }
                }
                // For the owner, DBNull becomes null, so an empty owner column clears the
                // appointment's owner.
                if (this.dx != null)
                {
                    owner = this.dx.GetValue(this.dp.List[index]);
                    if (owner == DBNull.Value)
                    {
                        owner = null;
                    }
                }
                // All five values go through a single a(...) call, and then rg and fh are set and
                // the control is repainted.
                item.a(startTime, endTime, text, owner, desc);
                this.rg = true;
                this.fh = true;
                base.Invalidate();
            }
        }

        /// <summary>
        /// Removes the appointment for a deleted row from both qu and qv and repaints. Nothing
        /// happens when no appointment has that row index.
        /// </summary>
        private void RemoveAppointmentForRow(int index)
        {
            ScheduleAppointment appointment = this.FindAppointmentByRowIndex(index);
            if (appointment != null)
            {
                this.rg = true;
                this.qu.b(appointment);
                this.qv.b(appointment);
                this.fh = true;
                base.Invalidate();
            }
        }

        /// <summary>
        /// True only when ListManager.List implements IBindingList and reports that it raises
        /// change notifications.
        /// </summary>
        internal bool SupportsNotification
        {
            get
            {
                return ((this.ListManager.List != null) && typeof(IBindingList).IsAssignableFrom(this.ListManager.List.GetType()))
                    && ((IBindingList) this.ListManager.List).SupportsChangeNotification;
            }
        }

        /// <summary>
        /// A single item change is handled here only for lists that do not raise ListChanged
        /// themselves, because for lists that do, OnListManagerListChanged already refreshes the
        /// row. Index -1 means the whole list changed. For a notifying list the appointments are
        /// rebuilt only when the list instance differs from df, and for other lists they are always
        /// rebuilt.
        /// </summary>
        private void OnListManagerItemChanged(object sender, ItemChangedEventArgs args)
        {
            if (args.Index != -1)
            {
                if (!this.SupportsNotification && this.dd)
                {
                    this.RefreshAppointmentFromRow(args.Index);
                }
            }
            else if (this.SupportsNotification)
            {
                if (this.ListManager.List != this.df)
                {
                    // Rebuild: qu and qv are both handled with e(), and then cu() runs with sm set
                    // only for the length of that call.
                    this.qu.e();
                    this.qv.e();
                    this.sm = true;
                    this.cu();
                    this.sm = false;
                }
            }
            else
            {
                this.qu.e();
                this.qv.e();
                this.sm = true;
                this.cu();
                this.sm = false;
            }
        }

        /// <summary>
        /// Turns list changes into appointment changes by row index. Deletes are ignored while c8
        /// is clear and changes are ignored while dd is clear, which keeps the control's own writes
        /// from coming back. Change types without a case are ignored.
        /// </summary>
        private void OnListManagerListChanged(object sender, ListChangedEventArgs args)
        {
            switch (args.ListChangedType)
            {
                case ListChangedType.ItemDeleted:
                    if (this.c8)
                    {
                        this.RemoveAppointmentForRow(args.NewIndex);
                    }
                    return;

                case ListChangedType.ItemChanged:
                    if (this.dd)
                    {
                        this.RefreshAppointmentFromRow(args.NewIndex);
                    }
                    return;

                case ListChangedType.ItemMoved:
                case ListChangedType.ItemAdded:
                    // A move with a valid old index only moves the appointment in qv. A move
                    // without one is treated like an add.
                    if ((args.ListChangedType == ListChangedType.ItemMoved) && (args.OldIndex >= 0))
                    {
                        this.qv.a(args.OldIndex, args.NewIndex);
                        return;
                    }
                    // Adds are ignored while de is clear. A DataRowView that is still new is
                    // skipped, because its values are not yet committed.
                    if (this.de)
                    {
                        object item = this.dp.List[args.NewIndex];
                        if ((item is DataRowView) && ((DataRowView) item).IsNew)
                        {
                            return;
                        }
                        this.AddAppointmentFromRow(args.NewIndex);
                    }
                    return;

                // Reset rebuilds the appointments through cu() with sm set during the call.
                case ListChangedType.Reset:
                    this.sm = true;
                    this.cu();
                    this.sm = false;
                    return;
            }
        }

        /// <summary>
        /// Get or sets which data source the Schedule is bound to.
        /// </summary>
        [TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design")]
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Represent the data source that the Schedule is displaying data for")]
        [Category("Data")]
        public object DataSource
        {
            get
            {
                return this.dg;
            }
            // A null value switches to unbound mode and clears dg before SetDataConnection runs.
            // OnDataSourceChanged fires before DataMember is reset to "", and that reset goes
            // through SetDataConnection once more.
            set
            {
                this.UnboundMode = value == null;
                if (value == null)
                {
                    this.dg = null;
                }
                this.SetDataConnection(value, this.dh, false);
                this.OnDataSourceChanged(EventArgs.Empty);
                if (value == null)
                {
                    this.DataMember = "";
                }
            }
        }

        /// <summary>
        /// Sets the data source and data member properties to the specified values.
        /// </summary>
        /// <param name="dataSource">The data source to bind to.</param>
        /// <param name="dataMember">The data member in the data source to bind to, if the data source is a <see cref="IListSource"/>.</param>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            // force is true, so the binding is rebuilt even when the source and member are the
            // same as before.
            this.SetDataConnection(dataSource, new BindingMemberInfo(dataMember), true);
        }

        /// <summary>
        /// Get or sets the data member that the schedule is binding to.
        /// </summary>
        [Description("The name of a list in a data source from which the control displays its data.")]
        [Category("Data")]
        [DefaultValue("")]
        [EditorAttribute("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
        public string DataMember
        {
            get
            {
                return this.dh.BindingMember;
            }
            // Keeps the current source dg and changes only the member, going through
            // SetDataConnection without force.
            set
            {
                this.SetDataConnection(this.dg, new BindingMemberInfo(value), false);
            }
        }

        /// <summary>
        /// Sets ListManager from a source and member. In unbound mode a non-null source switches
        /// unbound mode off. When dp is null, force is set to true so that the first call always
        /// binds.
        /// </summary>
        private void SetDataConnection(object dataSource, BindingMemberInfo dataMember, bool force)
        {
            if (this.UnboundMode)
            {
                this.UnboundMode = dataSource == null;
            }
            if (this.dp == null)
            {
                force = true;
            }
            if (!this.UnboundMode)
            {
                bool sourceChanged = this.dg != dataSource;
                bool memberChanged = !this.dh.Equals(dataMember);
                // In bound mode nothing changes unless force is true or the source or member
                // differs.
                if ((force || sourceChanged) || memberChanged)
                {
                    // The Disposed handler is taken off the old component source and added to the
                    // new one, so disposing the bound source disconnects the control through
                    // OnDataSourceDisposed.
                    if (this.dg is IComponent)
                    {
                        ((IComponent) this.dg).Disposed -= new EventHandler(this.OnDataSourceDisposed);
                    }
                    this.dg = dataSource;
                    this.dh = dataMember;
                    if (this.dg is IComponent)
                    {
                        ((IComponent) this.dg).Disposed += new EventHandler(this.OnDataSourceDisposed);
                    }
                    CurrencyManager manager = null;
                    // A manager is looked up only for a non-null, non-DBNull source when a
                    // BindingContext exists. The result is cast to CurrencyManager, so the source
                    // and member must resolve to a list.
                    if (((dataSource != null) && (base.BindingContext != null)) && (dataSource != Convert.DBNull))
                    {
                        manager = (CurrencyManager) base.BindingContext[dataSource, dataMember.BindingMember];
                    }
                    if (this.di != manager)
                    {
                        this.di = manager;
                    }
                    if ((sourceChanged || memberChanged) || force)
                    {
                        this.ListManager = this.di;
                        return;
                    }
                }
            }
            else
            {
                // In unbound mode, ch() is called when d5 is null, and the call is forced. With a
                // BindingContext, ListManager is replaced only when forced. Without one, a new
                // BindingContext is created and used for d5. di is not changed in this branch.
                if (this.d5 == null)
                {
                    force = true;
                    this.ch();
                }
                if (this.d5 != null)
                {
                    if (base.BindingContext != null)
                    {
                        if (force)
                        {
                            this.ListManager = (CurrencyManager) base.BindingContext[this.d5];
                        }
                        return;
                    }
                    BindingContext context2 = new BindingContext();
                    this.ListManager = (CurrencyManager) context2[this.d5];
                }
            }
        }

        /// <summary>
        /// Unbinds when the bound component is disposed, using force so that ListManager is
        /// rebuilt.
        /// </summary>
        private void OnDataSourceDisposed(object sender, EventArgs args)
        {
            this.SetDataConnection(null, new BindingMemberInfo(""), true);
        }

        /// <summary>
        /// True when di has an item property of an IList type whose name equals
        /// member.BindingField, compared case-sensitively. False when di is null.
        /// </summary>
        private bool IsListMember(BindingMemberInfo member)
        {
            if (this.di == null)
            {
                return false;
            }
            PropertyDescriptorCollection itemProperties = this.di.GetItemProperties();
            int count = itemProperties.Count;
            bool found = false;
            for (int i = 0; i < count; i++)
            {
                if (typeof(IList).IsAssignableFrom(itemProperties[i].PropertyType) && itemProperties[i].Name.Equals(member.BindingField))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Like IsListMember but for properties of non-list types, and the name is compared
        /// case-insensitively. For example, "starttime" matches a StartTime property here but would
        /// not match in IsListMember.
        /// </summary>
        private bool IsFieldMember(BindingMemberInfo member)
        {
            if (this.di == null)
            {
                return false;
            }
            PropertyDescriptorCollection itemProperties = this.di.GetItemProperties();
            int count = itemProperties.Count;
            bool found = false;
            for (int i = 0; i < count; i++)
            {
                if (!typeof(IList).IsAssignableFrom(itemProperties[i].PropertyType) && (string.Compare(itemProperties[i].Name, member.BindingField, true) == 0))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Returns di. In unbound mode ListManager is set from d5 while di is not changed, so the
        /// two can differ.
        /// </summary>
        protected CurrencyManager CurrencyManager
        {
            get
            {
                return this.di;
            }
        }

        /// <summary>
        /// Gets a collection of the available appointment fields.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ScheduleFieldCollection Fields
        {
            get
            {
                return this.dj;
            }
        }

        /// <summary>
        /// Reset runs first, so the reader starts from the style's reset state and not from the
        /// values the style held before.
        /// </summary>
        private void DeserializeFormatStyle(JanusLayoutReader reader, string name, ScheduleFormatStyle style)
        {
            style.Reset();
            reader.DeserializeObject(name, style);
        }

        /// <summary>
        /// Each Write helper below skips its section when it has nothing to write, so a reader has
        /// to handle a missing key.
        /// </summary>
        private void WriteFields(JanusLayoutWriter writer)
        {
            if (this.dj.Count > 0)
            {
                writer.AddValue("Fields", this.dj);
            }
        }

        private void WriteOwners(JanusLayoutWriter writer)
        {
            if (this.qt.Count > 0)
            {
                writer.AddValue("Owners", this.qt);
            }
        }

        private void WriteDates(JanusLayoutWriter writer)
        {
            if (this.qy.Count > 0)
            {
                writer.AddValue("Dates", this.qy);
            }
        }

        private void WriteStoredFilters(JanusLayoutWriter writer)
        {
            if (this.f4.Count > 0)
            {
                writer.AddValue("StoredFilters", this.f4);
            }
        }

        /// <summary>
        /// Written only when ee is a ScheduleFilterCondition.
        /// </summary>
        private void WriteFilterCondition(JanusLayoutWriter writer)
        {
            if ((this.ee != null) && (this.ee is ScheduleFilterCondition))
            {
                writer.AddValue("FilterCondition", this.ee);
            }
        }

        private void WriteFormatConditions(JanusLayoutWriter writer)
        {
            if (this.ed.Count > 0)
            {
                writer.AddValue("FormatConditions", this.ed);
            }
        }

        /// <summary>
        /// Bits in options choose which sections are written. Owners are written whenever there are
        /// any, and the member names whenever they are not "". The order of the AddValue calls sets
        /// the order of the entries.
        /// </summary>
        internal void WriteLayout(JanusLayoutWriter writer, Janusn options)
        {
            if ((options & Janusn.a) != 0)
            {
                this.WriteFields(writer);
            }
            this.WriteOwners(writer);
            if ((options & Janusn.b) != 0)
            {
                this.WriteFormatConditions(writer);
            }
            if ((options & Janusn.c) != 0)
            {
                this.WriteStoredFilters(writer);
            }
            if ((options & Janusn.d) != 0)
            {
                this.WriteFilterCondition(writer);
            }
            if ((options & Janusn.e) != 0)
            {
                this.WriteImageList(writer);
            }
            // Dates are written only in DayView with more than one date.
            if (((options & Janusn.h) != 0) && ((this.View == ScheduleView.DayView) && (this.qy.Count > 1)))
            {
                this.WriteDates(writer);
            }
            if ((options & Janusn.f) != 0)
            {
                this.i(writer);
            }
            if ((options & Janusn.g) != 0)
            {
                this.a(writer);
            }
            if (this.StartTimeMember != "")
            {
                writer.AddValue("StartTimeMember", this.StartTimeMember);
            }
            if (this.EndTimeMember != "")
            {
                writer.AddValue("EndTimeMember", this.EndTimeMember);
            }
            if (this.TextMember != "")
            {
                writer.AddValue("TextMember", this.TextMember);
            }
            if (this.OwnerMember != "")
            {
                writer.AddValue("OwnerMember", this.OwnerMember);
            }
            // MultiOwner is written only when f5 is true, so a missing entry stands for false.
            if (this.f5)
            {
                writer.AddValue("MultiOwner", this.f5);
            }
        }

        /// <summary>
        /// Replaces fa with a new ImageList. The old one is disposed first. Each property falls
        /// back to the new list's own value when the key is missing. ColorDepth and ImageSize are
        /// set before ImageStream because changing either of them on an ImageList clears the images
        /// it holds.
        /// </summary>
        private void ReadImageList(JanusLayoutReader reader)
        {
            if (this.fa != null)
            {
                this.fa.Dispose();
                this.fa = null;
            }
            this.fa = new ImageList();
            this.fa.ColorDepth = (ColorDepth) JanusLayoutReader.GetPropertyValue(reader, "ImageList.ColorDepth", typeof(ColorDepth), this.fa.ColorDepth);
            this.fa.ImageSize = (Size) JanusLayoutReader.GetPropertyValue(reader, "ImageList.ImageSize", typeof(Size), this.fa.ImageSize);
            this.fa.ImageStream = (ImageListStreamer) JanusLayoutReader.GetPropertyValue(reader, "ImageList.ImageStream", typeof(ImageListStreamer), this.fa.ImageStream);
            this.fa.TransparentColor = (Color) JanusLayoutReader.GetPropertyValue(reader, "ImageList.TransparentColor", typeof(Color), this.fa.TransparentColor);
        }

        /// <summary>
        /// Writes the same four keys that ReadImageList reads, and only when fa holds at least one
        /// image.
        /// </summary>
        private void WriteImageList(JanusLayoutWriter writer)
        {
            if ((this.fa != null) && (this.fa.Images.Count > 0))
            {
                writer.AddValue("ImageList.ColorDepth", this.fa.ColorDepth);
                writer.AddValue("ImageList.ImageSize", this.fa.ImageSize);
                writer.AddValue("ImageList.ImageStream", this.fa.ImageStream);
                writer.AddValue("ImageList.TransparentColor", this.fa.TransparentColor);
            }
        }

        /// <summary>
        /// Specifies the current layout.
        /// </summary>
        [Browsable(false)]
        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScheduleLayout CurrentLayout
        {
            get
            {
                return this.dk;
            }
            // Both checks run before the change check, so even setting the same layout again
            // throws when the layout belongs to another control or cannot be loaded. Null passes
            // both checks and detaches the current layout.
            set
            {
                if ((value != null) && ((object) value.l() != (object) this))
                {
                    throw new InvalidOperationException("The layout must belong to the Layouts collection of the control");
                }
                if ((value != null) && !value.CanBeLoaded)
                {
                    throw new InvalidOperationException("Incremental layouts can be loaded only when they are contained in the layout collection of a standalone layout.");
                }
                if (this.dk != value)
                {
                    // rg, fg and fh are set before OnCurrentLayoutChanging, so they stay set even
                    // when a handler cancels the change.
                    this.rg = true;
                    this.fg = true;
                    this.fh = true;
                    CancelEventArgs e = new CancelEventArgs(false);
                    this.OnCurrentLayoutChanging(e);
                    if (!e.Cancel)
                    {
                        // The old layout is detached (Schedule set to null, yb cleared) before the
                        // new one is attached, and v() runs afterwards unless pp is set.
                        if (this.dk != null)
                        {
                            this.dk.Schedule = null;
                            this.dk.yb = false;
                        }
                        this.dk = value;
                        if (this.dk != null)
                        {
                            this.dk.Schedule = this;
                        }
                        if (!this.pp)
                        {
                            this.v();
                        }
                    }
                }
            }
        }
    }
}
