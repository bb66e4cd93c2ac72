/*
 * Turns the rows of a bound list into schedule appointments, then prepares and paints what the
 * control shows of them. cu reads each row through the property descriptors held in the d-fields
 * into qv, links recurrence exceptions to their masters, and calls cj, which copies the
 * non-exception appointments that pass the filter into qu. ca then builds Janusi day views from qu
 * for each date and owner. The layout helpers take view objects from the ej, ek and em pools,
 * where ControlIndex, eo and el point at the next entry to reuse, and create a new object only
 * when a pool has no more entries. The same part holds the MinDate/MaxDate range rules, lazily
 * cached pens and the painting of the hour column.
 */
using System;
using System.Collections;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Xml.Serialization;

namespace Janus.Windows.Schedule
{
    #region Layouts
    public partial class Schedule
    {
        /// <summary>
        /// Rebuilds the appointment collections from the bound list. The cached state (qw, qv, qu,
        /// tl, the selection eu, f0 and fz) is cleared first, so a missing data source leaves an
        /// empty schedule with ListManager set to null. Any exception during loading also sets
        /// ListManager to null and clears sm before it is rethrown, so a failed load leaves the
        /// control unbound.
        /// </summary>
        internal void cu()
        {
            qw.Clear();
            qv.e();
            qu.e();
            tl = null;
            eu.b();
            f0 = null;
            fz = DateTime.MaxValue;

            if (((this.dp == null)))
            {
                ListManager = null;
                return;
            }
            try
            {
                s();
                // The list that collects exception rows is created only when a recurrence field
                // (d2) is bound. Exception rows are held back so they can be linked after every
                // master has been registered.
                ArrayList exceptionAppointments = null;
                if (((this.d2 != null)))
                {
                    exceptionAppointments = new ArrayList();
                }
                for (int rowIndex = 0; (rowIndex < this.dp.Count); rowIndex++)
                {
                    if (((this.dy != null)))
                    {
                        DateTime startTime = DateTime.MinValue;
                        // A start value that is null, DBNull or not a DateTime makes the cast
                        // throw, and the empty catch leaves startTime at DateTime.MinValue.
                        try
                        {
                            startTime = ((DateTime)(this.dy.GetValue(this.dp.List[rowIndex])));
                        }
                        catch { }

                        DateTime endTime = DateTime.MinValue;
                        object owner = null;
                        string subject = "";
                        string description = "";

                        if (((this.d0 != null)))
                        {
                            object subjectValue = this.d0.GetValue(this.dp.List[rowIndex]);
                            // A string is used as it is; any other value that is not null or
                            // DBNull is turned into text with ToString, and null or DBNull keeps
                            // the empty default.
                            if (((((subjectValue != null)) && ((subjectValue.GetType() == typeof(System.String))))))
                            {
                                subject = ((string)(subjectValue));
                            }
                            else if (!(subjectValue is System.DBNull) && subjectValue != null)
                                    {
                                        subject = subjectValue.ToString();
                                    }
                        }
                        if (((this.d1 != null)))
                        {
                            object descriptionValue = this.d1.GetValue(this.dp.List[rowIndex]);
                            if (((((descriptionValue != null)) && ((descriptionValue.GetType() == typeof(System.String))))))
                            {
                                description = ((string)(descriptionValue));
                            }
                            else if (!(descriptionValue is System.DBNull) && descriptionValue != null)
                                    {
                                        description = descriptionValue.ToString();
                                    }
                        }
                        if (((this.dz != null)))
                        {
                            object endValue = this.dz.GetValue(this.dp.List[rowIndex]);
                            // If the end field is bound but its value is not a DateTime, for
                            // example DBNull, the end equals the start. If no end field is bound,
                            // endTime stays MinValue and the start-only constructor is used below.
                            if (((((endValue != null)) && endValue.GetType() == typeof(System.DateTime))))
                            {
                                endTime = ((DateTime)(this.dz.GetValue(this.dp.List[rowIndex])));
                            }
                            else
                            {
                                endTime = startTime;
                            }
                        }
                        if (((this.dx != null)))
                        {
                            object ownerValue = this.dx.GetValue(this.dp.List[rowIndex]);
                            // DBNull owners become null, so the owner check below never assigns
                            // them to the appointment.
                            if ((((ownerValue == System.DBNull.Value))))
                            {
                                owner = null;
                            }
                            else
                            {
                                owner = ownerValue;
                            }
                        }

                        ScheduleAppointment appointment;
                        // The end is used only when it was read and is not before the start; a row
                        // from 9:00 to 8:00 falls back to the constructor that takes only the
                        // start.
                        if (endTime != DateTime.MinValue && endTime >= startTime)
                            appointment = new ScheduleAppointment(startTime, endTime, subject);
                        else
                            appointment = new ScheduleAppointment(startTime, subject);

                        if (owner != null)
                            appointment.Owner = owner;

                        appointment.Description = description;
                        if (((this.d2 != null)))
                        {
                            object recurrenceValue = this.d2.GetValue(this.dp.List[rowIndex]);
                            if (((((recurrenceValue != null)) && ((recurrenceValue.GetType() == typeof(System.String))))))
                            {
                                string recurrenceInfo = ((string)(recurrenceValue));
                                // An empty recurrence string leaves the appointment non-recurring,
                                // and a string that the RecurrencePatternInfo setter rejects
                                // clears the pattern instead of failing the load. Appointments
                                // that end up as masters are registered in RecurrenceAppointments
                                // so their exceptions can find them by pattern ID later.
                                if ((recurrenceInfo.Length > 0))
                                {
                                    try
                                    {
                                        appointment.RecurrencePatternInfo = recurrenceInfo;
                                    }
                                    catch
                                    {
                                        appointment.RecurrencePattern = null;
                                    }

                                    if (appointment.ue == RecurrenceState.Master)
                                    {
                                        RecurrenceAppointments.a(appointment);
                                    }
                                }
                            }

                        }
                        if (((this.d3 != null)))
                        {
                            object settingsValue = this.d3.GetValue(this.dp.List[rowIndex]);
                            if (((((settingsValue != null)) && ((settingsValue.GetType() == typeof(System.String))))))
                            {
                                string settingsInfo = ((string)(settingsValue));
                                if ((settingsInfo.Length > 0))
                                {
                                    // A settings string that fails to apply is ignored, and the
                                    // rest of the row is kept.
                                    try
                                    {
                                        appointment.SettingsInfo = ((string)(settingsValue));
                                    }
                                    catch { }
                                }
                            }
                        }
                        qv.d(appointment);
                        // Exception occurrences remember their row index in w before being set
                        // aside for linking.
                        if (appointment.ue == RecurrenceState.Exception)
                        {
                            appointment.w = rowIndex;
                            exceptionAppointments.Add(appointment);
                        }
                    }
                }
                // Exceptions are linked only after all rows are read, because a master row can
                // come after its exception rows. An exception whose master is found gets the
                // master's pattern in hz, is added once to that pattern's Exceptions and is tied
                // to the master. One with no Exception data or no matching master becomes an
                // ordinary non-recurring appointment.
                if (((((exceptionAppointments != null)) && ((exceptionAppointments.Count > 0)))))
                {
                    foreach (ScheduleAppointment exceptionAppointment in exceptionAppointments)
                    {
                        if (exceptionAppointment.Exception != null)
                        {
                            ScheduleAppointment masterAppointment = RecurrenceAppointments.a(exceptionAppointment.Exception.RecurrencePatternID);
                            if (masterAppointment != null)
                            {
                                exceptionAppointment.Exception.hz = masterAppointment.RecurrencePattern;
                                if (!masterAppointment.RecurrencePattern.Exceptions.Contains(exceptionAppointment.Exception))
                                    masterAppointment.RecurrencePattern.Exceptions.a(exceptionAppointment.Exception);

                                exceptionAppointment.a(masterAppointment);
                                continue;
                            }
                        }
                        exceptionAppointment.Exception = null;
                        exceptionAppointment.ue = RecurrenceState.NotRecurring;
                    }
                }
                // OnAppointmentRead is raised once for each appointment in qv, and only after the
                // exceptions are resolved, so handlers see the final recurrence state.
                foreach (ScheduleAppointment readAppointment in qv)
                {
                    AppointmentEventArgs args = new AppointmentEventArgs(readAppointment);
                    OnAppointmentRead(args);
                }
                cj();
                b(EventArgs.Empty);
                rg = true;
                fg = true;
                a((ScheduleAppointmentCollection)null, (ScheduleAppointment)null, Janusab.e);
            }
            catch (Exception ex)
            {
                ListManager = null;
                sm = false;
                throw ex;
            }
        }
        /// <summary>
        /// Rebuilds qu, the collection the layout uses, from the loaded appointments in qv.
        /// Exception occurrences are never added here. When FilterConditionApplied is set, only
        /// appointments for which its c method returns true are kept. The control is then
        /// invalidated so it repaints with the new set.
        /// </summary>
        internal void cj()
        {
            qu.e();
            foreach (ScheduleAppointment appointment in qv)
            {
                if (appointment.ue != RecurrenceState.Exception)
                {
                    if (FilterConditionApplied != null)
                    {
                        if (FilterConditionApplied.c(appointment))
                        {
                            qu.d(appointment);
                        }
                    }
                    else
                    {
                        qu.d(appointment);
                    }
                }
            }
            f();
            rg = true;
            fg = true;
            Invalidate();
        }
        /// <summary>
        /// Sets ef, the font used below for designators and minute labels, to what the style
        /// derives from DayFont.
        /// </summary>
        private void a(ScheduleFormatStyle style)
        {
            ef = style.c(DayFont);
        }
        /// <summary>
        /// Rebuilds the day views in eg from qu. In multi-user mode there is one view for each
        /// owner in qs and each date in qy, so 3 owners and 2 dates give 6 views. A single owner e3
        /// gives one view per date, and with neither the views carry no owner. When qy is empty,
        /// only the current date qx is used.
        /// </summary>
        internal void ca()
        {
            eg.a();
            if (IsMultiUser == true)
            {
                foreach (ScheduleAppointmentOwner owner in qs)
                {
                    if (((this.qy.Count > 0)))
                    {
                        foreach (DateTime date in this.qy)
                        {
                            Janusi dayView = new Janusi(qu, date, false, owner);
                            eg.a(dayView);
                        }
                    }
                    else
                    {
                        Janusi currentDayView = new Janusi(qu, qx, false, owner);
                        eg.a(currentDayView);
                    }
                }
            }
            else if (((e3 != null)))
            {
                if (((this.qy.Count > 0)))
                {
                    foreach (DateTime date in this.qy)
                    {
                        Janusi dayView = new Janusi(qu, date, false, e3);
                        eg.a(dayView);
                    }
                }
                else
                {
                    Janusi currentDayView = new Janusi(qu, qx, false, e3);
                    eg.a(currentDayView);
                    return;
                }
            }
            else if (((this.qy.Count > 0)))
            {
                foreach (DateTime date in this.qy)
                {
                    Janusi dayView = new Janusi(qu, date, false);
                    eg.a(dayView);
                }
            }
            else
            {
                Janusi currentDayView = new Janusi(qu, qx, false);
                eg.a(currentDayView);
            }

        }
        /// <summary>
        /// Subscribes the control's mouse, drag and keyboard events to this control's handlers, or
        /// unsubscribes them. Removing works because a new delegate for the same target and method
        /// compares equal to the one added earlier, so -= takes it off the event.
        /// </summary>
        private void a(Control control, bool remove)
        {
            if (((remove == false)))
            {
                // IMPORTANT: New events must be removed in the 
                // other block below
                control.DoubleClick += new System.EventHandler(this.g);
                control.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c);
                control.MouseMove += new System.Windows.Forms.MouseEventHandler(this.a);
                control.MouseUp += new System.Windows.Forms.MouseEventHandler(this.b);
                control.Click += new System.EventHandler(this.f);

                control.MouseLeave += new System.EventHandler(this.d);
                control.DragDrop += new System.Windows.Forms.DragEventHandler(this.a);
                control.DragOver += new System.Windows.Forms.DragEventHandler(this.b);
                control.DragLeave += new System.EventHandler(this.e);

                control.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.a);
                control.KeyDown += new System.Windows.Forms.KeyEventHandler(this.b);
                control.KeyUp += new System.Windows.Forms.KeyEventHandler(this.a);
            }
            else
            {
                control.DoubleClick -= new System.EventHandler(this.g);
                control.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.c);
                control.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.a);
                control.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.b);
                control.Click -= new System.EventHandler(this.f);
                control.MouseLeave -= new System.EventHandler(this.d);
                control.DragDrop -= new System.Windows.Forms.DragEventHandler(this.a);
                control.DragOver -= new System.Windows.Forms.DragEventHandler(this.b);
                control.DragLeave -= new System.EventHandler(this.e);

                control.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.a);
                control.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.b);
                control.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.a);
            }

        }
        /// <summary>
        /// Index of the next appointment view to reuse from the ej pool; the helpers below advance
        /// it after they take a view.
        /// </summary>
        private int ControlIndex
        {
            get
            {
                return ei;
            }
            set
            {
                ei = value;
            }
        }
        /// <summary>
        /// Places one month-style appointment view in a day cell, reusing the view at ControlIndex
        /// in ej or creating and adding one. The top is first adjusted by e for the given left
        /// edge. If the view would not fit above the bottom of the cell, no view is taken: the cell
        /// is flagged with b(true), along with each following cell the appointment still covers
        /// unless markCurrentCellOnly is set, and null is returned without advancing ControlIndex.
        /// </summary>
        private Janusaq a(int left, int top, Janusah dayCell, ScheduleAppointment appointment, Font font, bool markCurrentCellOnly)
        {
            bool createNew = false;
            if (((ControlIndex >= ej.Count)))
                createNew = true;

            top = e(left + 5, top);

            Janusaq appointmentView = null;
            DateTime cellDate = dayCell.b();
            if ((((top + sk) > (dayCell.mr.Bottom - 1))))
            {
                try
                {
                    if (!markCurrentCellOnly)
                    {
                        // For a cell on day 3 and an appointment ending at 10:00 on day 5, the
                        // loop flags the next two cells of c0 (days 4 and 5) and stops at day 6.
                        // It also stops at the last cell of c0, and any exception while flagging
                        // makes the method return null as well.
                        Janusah currentCell = dayCell;
                        currentCell.b(true);
                        int cellIndex = currentCell.f();
                        cellDate = dayCell.b().AddDays(1);
                        while (cellDate < appointment.EndTime)
                        {
                            if ((cellIndex >= (c0.Count - 1)))
                            {
                                break;
                            }
                            cellIndex = (cellIndex + 1);
                            cellDate = cellDate.AddDays(1);
                            c0.a(cellIndex).b(true);
                        }
                    }
                    else
                    {
                        dayCell.b(true);
                    }
                }
                catch
                {
                    return null;
                }
                return appointmentView;
            }
            // A new view is created with the current Interval, rc and the cell date, then added to
            // ej so later layout passes can reuse it through ControlIndex.
            if (((bool)(createNew)))
            {
                appointmentView = new Janusaq(appointment, sk, ((int)(this.Interval)), false, rc, dayCell.b(), this);
                appointmentView.iz = font;
                appointmentView.aj = top;
                ej.Add(appointmentView);
                if (((appointment.Selected)))
                {
                    appointmentView.a(Janusa.a);
                }
                else
                {
                    appointmentView.a(Janusa.b);
                }
                appointmentView.ah = fx;
                // The flag ag is set when the duration holds at least one whole day. The cast
                // truncates, so 23 hours 59 minutes gives 0 and clears it.
                if ((((int)(appointment.Duration.TotalDays)) >= 1))
                {
                    appointmentView.ag = true;
                }
                else
                {
                    appointmentView.ag = false;
                }
            }
            else
            {
                // A reused view keeps nothing from its previous appointment: bounds, colors,
                // flags, date and size are all reset. The hour column draws (int)fi rows per hour,
                // so 60 / (int)fi is the minutes per row; 4 rows give 15.
                appointmentView = ((Janusaq)(ej[ControlIndex]));
                if ((((appointment.Selected))))
                {
                    appointmentView.a(Janusa.a);
                }
                else
                {
                    appointmentView.a(Janusa.b);
                }
                appointmentView.iz = font;
                appointmentView.a(appointment);
                appointmentView.ip = Rectangle.Empty;
                appointmentView.a(60 / ((int)(fi)));
                appointmentView.ix = cellDate;
                appointmentView.ir = dayCell.mr.Width;
                appointmentView.iw = sk;
                appointmentView.aj = top;
                appointmentView.d(true);
                appointmentView.e(true);
                appointmentView.a(ScheduleView.MonthView);
                appointmentView.f(false);
                appointmentView.c(false);
                appointmentView.ah = fx;
                appointmentView.jp = Color.Empty;
                appointmentView.ae = Color.Empty;
                if ((((int)(appointment.Duration.TotalDays)) >= 1))
                {
                    appointmentView.ag = true;
                }
                else
                {
                    appointmentView.ag = false;
                }
                appointmentView.a3 = true;
            }
            ControlIndex++;
            return appointmentView;
        }
        /// <summary>
        /// Takes a day-view appointment view covering the slots from startSlot to startSlot +
        /// slotCount, reusing or creating it as the month helper does. The span is slots times qr
        /// minutes: with qr 30, startSlot 18 and slotCount 3 the view runs from 9:00 to 10:30. In
        /// multi-user mode the view gets the cell's owner from dayCell.m(), otherwise none. When
        /// dayCell is null no view is touched, but ControlIndex is still advanced.
        /// </summary>
        internal void a(ScheduleAppointment appointment, DateTime date, int startSlot, int slotCount, Janusah dayCell)
        {
            bool createNew = false;
            if (((ControlIndex >= this.ej.Count)))
            {
                createNew = true;
            }
            if (((dayCell != null)))
            {
                if (((bool)(createNew)))
                {
                    Janusaq newView = new Janusaq(appointment, sk, ((int)(fi)), false, rc, date, this);
                    newView.iz = this.DayFont;
                    newView.a3 = false;
                    newView.a(new TimeSpan(0, (startSlot * qr), 0));
                    newView.b(new TimeSpan(0, ((startSlot + slotCount) * qr), 0));
                    if (IsMultiUser)
                    {
                        newView.a(dayCell.m());
                    }
                    else
                    {
                        newView.a((ScheduleAppointmentOwner)null);
                    }
                    if (((appointment.Selected)))
                    {
                        newView.a(Janusa.a);
                    }
                    else
                    {
                        newView.a(Janusa.b);
                    }
                    ej.Add(newView);
                }
                else
                {
                    Janusaq existingView = ((Janusaq)(ej[ControlIndex]));
                    existingView.iz = DayFont;
                    existingView.a(rc);
                    existingView.a(appointment);
                    existingView.ip = Rectangle.Empty;
                    existingView.a(60 / ((int)fi));
                    existingView.ix = date;
                    existingView.ir = dayCell.mr.Width;
                    existingView.iw = sk;
                    existingView.d(true);
                    existingView.e(true);
                    existingView.a(new TimeSpan(0, startSlot * qr, 0));
                    existingView.b(new TimeSpan(0, (startSlot + slotCount) * qr, 0));
                    existingView.jp = Color.Empty;
                    existingView.ae = Color.Empty;
                    if (IsMultiUser)
                    {
                        existingView.a(dayCell.m());
                    }
                    else
                    {
                        existingView.a((ScheduleAppointmentOwner)null);
                    }
                    if (appointment.Selected)
                    {
                        existingView.a(Janusa.a);
                    }
                    else
                    {
                        existingView.a(Janusa.b);
                    }
                    existingView.a3 = false;
                }
            }
            ControlIndex++;
        }
        /// <summary>
        /// Shows the label for hidden appointments on a date. It reuses the label at el in em, or
        /// creates one and adds it to both em and the child controls. A null entry in the pool
        /// makes it return without placing a label or advancing el. BringToFront keeps the label
        /// above the other child controls.
        /// </summary>
        private void a(DateTime date, int count, Rectangle bounds, HiddenAppointmentMode mode)
        {
            bool createNew = false;
            if ((el >= em.Count))
                createNew = true;

            Janusk moreLabel = null;
            if (((bool)(createNew)))
            {
                moreLabel = new Janusk(this, date, count, mode);
                em.Add(moreLabel);
                this.Controls.Add((Control)(moreLabel));
            }
            else
            {
                moreLabel = ((Janusk)(em[el]));
                if (((moreLabel != null)))
                {
                    moreLabel.d = date;
                    moreLabel.a(count);
                    moreLabel.nl = mode;
                }
                else
                {
                    return;
                }
            }

            moreLabel.Bounds = bounds;
            moreLabel.BringToFront();
            el++;

        }
        [DefaultValue(Janus.Windows.Schedule.HiddenAppointmentMode.Automatic),
        Category("Behavior"),
        Description("The behavior of the label indicating more appointments")]
        public HiddenAppointmentMode HiddenAppointmentMode
        {
            // Read-only here; the value comes from the field en.
            get
            {
                return this.en;
            }
        }
        /// <summary>
        /// Works like the ej helpers but on the separate ek pool indexed by eo. The view is tied to
        /// the appointment's own start time, with ag and ah both set, and selection again picks
        /// Janusa.a or Janusa.b.
        /// </summary>
        internal Janusaq l(ScheduleAppointment appointment)
        {
            Janusaq appointmentView = null;
            bool createNew = false;
            if ((eo >= ek.Count))
                createNew = true;

            if (((bool)(createNew)))
            {
                appointmentView = new Janusaq(appointment, sk, ((int)(fi)), true, ScheduleView.MonthView, appointment.StartTime, this);
                appointmentView.iz = this.DayFont;
                if (appointment.Selected)
                {
                    appointmentView.a(Janusa.a);
                }
                else
                {
                    appointmentView.a(Janusa.b);
                }
                appointmentView.a3 = false;
                appointmentView.ip = Rectangle.Empty;
                appointmentView.ag = true;
                appointmentView.ah = true;
                ek.Add(appointmentView);
            }
            else
            {
                appointmentView = ((Janusaq)(ek[eo]));
                appointmentView.a(Janusa.b);
                appointmentView.iz = this.DayFont;
                if (appointment.Selected)
                {
                    appointmentView.a(Janusa.a);
                }
                else
                {
                    appointmentView.a(Janusa.b);
                }
                appointmentView.a3 = false;
                appointmentView.ip = Rectangle.Empty;
                appointmentView.a(appointment);
                appointmentView.a(60 / ((int)(fi)));
                appointmentView.ix = appointment.StartTime;
                appointmentView.iw = sk;
                appointmentView.d(true);
                appointmentView.e(true);
                appointmentView.f(false);
                appointmentView.ag = true;
                appointmentView.ah = true;
                appointmentView.c(false);
                appointmentView.jp = Color.Empty;
                appointmentView.ae = Color.Empty;
            }
            eo++;
            return appointmentView;
        }
        /// <summary>
        /// Builds rx, the font for hour numbers, from the DayFont family plus each of the
        /// underline, bold, italic and strikeout flags that qi sets to True. The previous rx is
        /// disposed first, so each call leaves only one live font. For intervals other than sixty
        /// minutes the whole-point size is doubled, so an 8.25 pt DayFont gives a 16 pt hour font,
        /// matching the two rows each hour number spans in the hour column.
        /// </summary>
        private void p()
        {
            FontStyle fontStyle = FontStyle.Regular;
            string fontName = DayFont.FontFamily.Name;
            if ((qi.FontUnderline == TriState.True))
            {
                fontStyle |= FontStyle.Underline;
            }
            if ((qi.FontBold == TriState.True))
            {
                fontStyle |= FontStyle.Bold;
            }
            if ((qi.FontItalic == TriState.True))
            {
                fontStyle |= FontStyle.Italic;
            }
            if ((qi.FontStrikeout == TriState.True))
            {
                fontStyle |= FontStyle.Strikeout;
            }
            if (rx != null)
            {
                rx.Dispose();
                rx = null;
            }
            if ((fi != Janus.Windows.Schedule.Interval.SixtyMinutes))
            {
                int fontSize = (((int)(DayFont.SizeInPoints)) * 2);
                rx = new Font(fontName, ((float)(fontSize)), fontStyle);
            }
            else
            {
                rx = new Font(fontName, DayFont.SizeInPoints, fontStyle);
            }
        }

        [Description("The maximum allowable date"),
        Localizable(true)]
        public DateTime MaxDate
        {
            get
            {
                return this.ep;
            }
            // A new value must not be before MinDate or after 9998-12-31. Only its date part is
            // kept, and OnMaxDateChanged is called.
            set
            {
                if (!((this.ep == value)))
                {
                    if ((value.Date < eq))
                    {
                        throw new System.ArgumentOutOfRangeException("The MaxDate must be greater or equal than the MinDate");
                    }
                    if ((value.Date > new System.DateTime(9998, 12, 31)))
                    {
                        throw new System.ArgumentOutOfRangeException((value.ToShortDateString() + " is not a valid value for \'MaxDate\'.  \'MaxDate\' must be lower than or equal to 12/31/9998"));
                    }
                    ep = value.Date;
                    OnMaxDateChanged(System.EventArgs.Empty);
                    // If the range now holds fewer whole weeks than c1, Weeks becomes the range
                    // rounded up to whole weeks: 10 days give 10 / 7 = 1, which is below a c1 of
                    // 6, so Weeks becomes 2.
                    int days = ((int)(ep.Subtract(eq).TotalDays));
                    if (((days / 7) < c1))
                    {
                        int weeks = (days / 7);
                        if (((days % 7) != 0))
                        {
                            weeks++;
                        }
                        Weeks = weeks;
                    }

                    // A current date past the new maximum is moved onto it through Date; otherwise
                    // b9 is called.
                    if ((ep < this.qx))
                    {
                        this.Date = ep;
                    }
                    else
                    {
                        b9();
                    }
                }
            }
        }
        /// <summary>
        /// Resets to one year before the largest DateTime date, the value that
        /// ShouldSerializeMaxDate treats as the default.
        /// </summary>
        public void ResetMaxDate()
        {
            DateTime maxDate = DateTime.MaxValue;
            maxDate = maxDate.Date;
            MaxDate = maxDate.AddYears(-1);
        }
        public bool ShouldSerializeMaxDate()
        {
            return ((!(ep.Equals(DateTime.MaxValue.Date.AddYears(-1)))));
        }

        [Description("The minimum allowable date"),
        Localizable(true),
        Editor(typeof(Janus.Windows.Schedule.Design.DateTimeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(DateTimeConverter))]
        public DateTime MinDate
        {
            get
            {
                return this.eq;
            }
            // Mirrors MaxDate: the value must not pass MaxDate or fall before February 1 of year
            // 1, only the date is kept, Weeks is shrunk by the same rounding, and a current date
            // before the new minimum is moved onto it.
            set
            {
                if (!((this.eq == value)))
                {
                    if ((value.Date > this.ep))
                    {
                        throw new System.ArgumentOutOfRangeException("The MinDate must be lower or equal than the MaxDate");
                    }
                    if ((value.Date < new System.DateTime(1, 2, 1)))
                    {
                        throw new System.ArgumentOutOfRangeException((value.ToShortDateString() + " is not a valid value for \'MinDate\'.  \'MinDate\' must be greater than or equal to 2/1/0001"));
                    }
                    eq = value.Date;
                    OnMinDateChanged(System.EventArgs.Empty);
                    int days = ((int)(ep.Subtract(eq).TotalDays));
                    if (((days / 7) < c1))
                    {
                        int weeks = (days / 7);
                        if (((days % 7) != 0))
                        {
                            weeks++;
                        }
                        Weeks = weeks;
                    }

                    if ((eq > this.qx))
                    {
                        Date = eq;
                    }
                    else
                    {
                        b9();
                    }
                }
            }
        }

        /// <summary>
        /// The default is one month after DateTime.MinValue, which is February 1 of year 1 and also
        /// the lowest date the setter accepts.
        /// </summary>
        public bool ShouldSerializeMinDate()
        {
            return !eq.Equals(DateTime.MinValue.AddMonths(1));
        }
        /// <summary>
        /// Restores the default through the setter, so its checks and the change notification run
        /// too.
        /// </summary>
        public void ResetMinDate()
        {
            DateTime minDate = DateTime.MinValue;
            MinDate = minDate.AddMonths(1);
        }

        [Description("Specifies the color of the line borders for the ScheduleAppointment objects")]
        public Color AppointmentOutLineColor
        {
            get
            {
                return this.es;
            }
            set
            {
                if ((es != value))
                {
                    es = value;
                    // Invalidate(true) also repaints the child controls.
                    Invalidate(true);
                }
            }
        }
        public bool ShouldSerializeAppointmentOutLineColor()
        {
            return !(es.Equals(System.Drawing.SystemColors.WindowFrame));
        }
        public void ResetAppointmentOutLineColor()
        {
            AppointmentOutLineColor = System.Drawing.SystemColors.WindowFrame;
        }

        /// <summary>
        /// Builds a background brush for a rectangle stretched up to the client top. With bounds
        /// starting rh below the top, moving Y to the top and adding rh to the height keeps the
        /// bottom edge, so the brush spans the header strip too, while the caller fills only its
        /// own rectangle.
        /// </summary>
        internal Brush a(ScheduleFormatStyle style, Rectangle bounds)
        {
            bounds.Y = ClientRectangle.Top;
            bounds.Height = (bounds.Height + rh);
            return style.a(bounds);
        }
        /// <summary>
        /// Returns the cached pen et, created on the first call. Later calls return that same pen
        /// whatever color they pass, until o disposes it.
        /// </summary>
        internal Pen a(Color color)
        {
            if (((et == null)))
            {
                if ((color.IsEmpty))
                {
                    color = ControlPaint.LightLight(color);
                }
                et = new System.Drawing.Pen(color);
            }
            return et;
        }
        /// <summary>
        /// Cached pen in GridLineColor, created on first use and released by o.
        /// </summary>
        internal Pen cr()
        {
            if (((er == null)))
            {
                er = new System.Drawing.Pen(GridLineColor);
            }
            return er;
        }
        internal Brush c(ScheduleFormatStyle style)
        {
            return style.a(ForeColor);
        }
        /// <summary>
        /// Disposes the cached drawing objects in et, er, e0, ez and e5 and sets them to null, so
        /// lazy getters such as a(Color) and cr create fresh ones on next use. f3 is released
        /// through its d method.
        /// </summary>
        private void o()
        {
            if (((et != null)))
            {
                et.Dispose();
                et = null;
            }
            if (((er != null)))
            {
                er.Dispose();
                er = null;
            }
            if (((e0 != null)))
            {
                e0.Dispose();
                e0 = null;
            }
            if (ez != null)
            {
                ez.Dispose();
                ez = null;
            }
            if (f3 != null)
            {
                f3.d();
                f3 = null;
            }
            if (((e5 != null)))
            {
                e5.Dispose();
                e5 = null;
            }
            base.ac.ac();
        }
        /// <summary>
        /// Removes an appointment from the selection eu, clears its uc flag, and clears tl when it
        /// points to the same appointment. Nothing happens when there is no selection or the
        /// appointment is not in it.
        /// </summary>
        internal void g(ScheduleAppointment appointment)
        {
            if (eu == null)
                return;

            if (eu.Contains(appointment))
            {
                if (((tl == appointment)))
                {
                    tl = null;
                }
                appointment.uc = false;
                eu.Remove(appointment);
            }
        }
        /// <summary>
        /// Adds an appointment to the selection, creating eu on first use.
        /// </summary>
        internal void m(ScheduleAppointment appointment)
        {
            if (((eu == null)))
            {
                eu = new ScheduleSelectedAppointments(this);
            }
            eu.Add(appointment);
        }
        [Browsable(false)]
        public ScheduleSelectedAppointments SelectedAppointments
        {
            get
            {
                return eu;
            }
        }
        [Description("Indicates the hour time format for the Schedule"),
        DefaultValue(Janus.Windows.Schedule.TimeFormat.TwelveHours),
        Localizable(true)]
        public TimeFormat TimeFormat
        {
            get
            {
                return ev;
            }
            set
            {
                // cq runs only when the value actually changes.
                if ((ev != value))
                {
                    ev = value;
                    cq();
                }
            }
        }

        /// <summary>
        /// Paints the hour column at the left of the client area, one block per hour from the first
        /// visible time down to the limit from ak. Each block has a right-aligned hour number in
        /// rx, a designator or "00" beside it in ef, and (int)fi rows of height sk separated by
        /// lines. In twelve-hour mode with sixty-minute rows, 9 o'clock reads "9:" with "00", and
        /// noon reads "12 " with the PM designator. The field cy is set here and also sets the
        /// width of the current-time marker.
        /// </summary>
        private void a(Graphics graphics, int lineY)
        {
            StringFormat format = StringFormat.GenericDefault;
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;
            format.FormatFlags = (StringFormatFlags.NoWrap | StringFormatFlags.FitBlackBox);
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            ScheduleFormatStyle style = new ScheduleFormatStyle(qi);
            Brush brush;
            int y = (rh + ClientRectangle.Top);
            int firstHour = ty.Hours;
            // When the first visible time ty falls inside an hour, drawing starts higher by the
            // rows already scrolled past, so the rest of that hour lines up with the top. With ty
            // 8:30, qr 30 and sk 20, y moves up 20 pixels, and 9 becomes the first full hour to
            // get a designator.
            if (((ty.Minutes != 0)))
            {
                int slots = (ty.Minutes / qr);
                y -= (slots * sk);
                firstHour++;
            }
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

            // need to check if for some culture, AM designator is empty!!
            // we need to replace it with some other value for the graphics to paint
            // the out string correctly!!
            string measuredDesignator = culture.DateTimeFormat.AMDesignator;
            if (measuredDesignator == "") measuredDesignator = "00";

            // The designator column is the AM designator's width in DayFont plus 2 pixels. Hour
            // numbers are measured as "12" or "12:" in rx so the widest two-digit hour fits.
            int designatorWidth = (((int)(graphics.MeasureString(measuredDesignator, DayFont, 0).Width)) + 2);
            int navigatorWidth;
            if ((fi == Janus.Windows.Schedule.Interval.SixtyMinutes))
            {
                navigatorWidth = (((int)(graphics.MeasureString("12:", rx, 0, format).Width)) + designatorWidth);
            }
            else
            {
                navigatorWidth = (((int)(graphics.MeasureString("12", rx, 0, format).Width)) + designatorWidth);
            }
            Rectangle navigatorBounds = new Rectangle(ClientRectangle.Left, (rh + ClientRectangle.Top), (navigatorWidth + 5), (ClientRectangle.Height - rh));
            int hourHeight = sk;
            // Outside sixty-minute mode each hour number spans two rows, matching the doubled rx
            // size from p.
            if ((fi != Janus.Windows.Schedule.Interval.SixtyMinutes))
            {
                hourHeight = (hourHeight * 2);
            }
            a(style);
            cy = (navigatorWidth + 10 + ClientRectangle.Left);
            Point lineStart;
            Point lineEnd;
            int minutesLeft = ((navigatorWidth - designatorWidth) + ClientRectangle.Left);
            string amText;
            string pmText;
            string hourFormat = "%h";
            bool showCurrentTime = false;
            // The current-time marker is drawn only when pu is True, or when the Office2003 style
            // is used and pu equals 0, and only if today is among the dates in qy.
            if (((this.pu == TriState.True) || ((this.VisualStyle == Janus.Windows.Schedule.VisualStyle.Office2003) && this.pu == 0)))
            {
                if (qy.Contains(DateTime.Today))
                {
                    showCurrentTime = true;
                }
            }
            // In 24-hour mode both designators become "00", so no AM or PM text is drawn and
            // midnight and noon read like any other hour. Empty culture designators are replaced
            // the same way below.
            if (((ev == Janus.Windows.Schedule.TimeFormat.TwentyFourHours)))
            {
                hourFormat = "%H";
                amText = "00";
                pmText = "00";
            }
            else
            {
                amText = culture.DateTimeFormat.AMDesignator;
                pmText = culture.DateTimeFormat.PMDesignator;
            }
            if (((amText == string.Empty)))
            {
                amText = "00";
            }
            if (((pmText == string.Empty)))
            {
                pmText = "00";
            }
            amText = amText.ToLower(culture);
            pmText = pmText.ToLower(culture);
            DateTime time;
            // Counting starts at ty on the first date in qy, or on the current date qx when qy is
            // empty.
            if (((qy.Count > 0)))
            {
                time = ((DateTime)(qy[0])).Date;
                time = time.Add(ty);
            }
            else
            {
                time = ((DateTime)(qx)).Date;
                time = time.Add(ty);
            }

            // On a themed time navigator, g draws the background, and for Office2003 f3.n supplies
            // the line color. Otherwise the area is filled with the style's brush when it gives
            // one.
            Color lineColor = ControlPaint.Dark(this.a(b(Janusq.b)), 0f);
            if (this.a(ThemedArea.TimeNavigator))
            {
                this.g(graphics, navigatorBounds);
                if (b(Janusq.b) == Janus.Windows.Schedule.VisualStyle.Office2003)
                {
                    lineColor = f3.n;
                }
            }
            else
            {
                brush = a(style, navigatorBounds);
                if ((brush != null))
                {
                    graphics.FillRectangle(brush, navigatorBounds);
                }

            }

            do
            {
                // "00" also serves as the no-designator marker: only midnight, noon and the first
                // full hour get AM or PM, and every other hour shows "00" as its minutes.
                string designator = "00";
                if ((time.TimeOfDay.Hours == 0))
                {
                    designator = amText;
                }
                else if ((time.TimeOfDay.Hours == 12))
                {
                    designator = pmText;
                }
                else if ((time.TimeOfDay.Hours == firstHour))
                {
                    if ((time.TimeOfDay.Hours < 12))
                    {
                        designator = amText;
                    }
                    else
                    {
                        designator = pmText;
                    }
                }
                string hourText = time.ToString(hourFormat, culture);
                // In sixty-minute mode the hour number gets ":" when "00" follows it and a space
                // when AM or PM follows it.
                if ((fi == Janus.Windows.Schedule.Interval.SixtyMinutes))
                {
                    if ((designator == "00"))
                    {
                        hourText += ":";
                    }
                    else
                    {
                        hourText += " ";
                    }
                }
                // The marker is placed within the current hour's block by the minutes elapsed.
                // With sk 20 and 2 rows per hour, 40 pixels give about 0.667 per minute, so at
                // 10:45 the top is y + 30 - 10 = y + 20. The marker is 10 pixels tall, never
                // starts above the hour's top, and is drawn once because showCurrentTime is
                // cleared afterwards.
                if (((showCurrentTime == true)))
                {
                    int hour = time.Hour;
                    if ((hour == DateTime.Now.Hour))
                    {
                        int hourPixels = (sk * ((int)(fi)));
                        float pixelsPerMinute = (hourPixels / 60f);
                        float markerTop = ((pixelsPerMinute * DateTime.Now.Minute) + y - 10f);
                        if ((markerTop < y))
                        {
                            markerTop = y;
                        }

                        Rectangle markerBounds = new Rectangle((ClientRectangle.Left + 5), ((int)(markerTop)), (cy - 10), 10);
                        Brush markerBrush = new System.Drawing.Drawing2D.LinearGradientBrush(markerBounds, ew, ex, 90.0F);
                        graphics.FillRectangle(markerBrush, markerBounds);
                        markerBrush.Dispose();
                        markerBrush = null;
                        Pen markerPen = new Pen(ey);
                        graphics.DrawLine(markerPen, (markerBounds.Left), (markerBounds.Bottom - 1), (markerBounds.Right - 1), (markerBounds.Bottom - 1));
                        markerPen.Dispose();
                        markerPen = null;
                        showCurrentTime = false;
                    }
                }

                // The hour number is right-aligned in a box as wide as the numbers were measured
                // and hourHeight tall, so it ends where the designator column begins.
                format.Alignment = StringAlignment.Far;
                Rectangle hourBounds = new Rectangle((ClientRectangle.Left + 3), y, (navigatorWidth - designatorWidth + 1), hourHeight);
                brush = c(style);
                if ((brush != null))
                {
                    graphics.DrawString(hourText, rx, brush, hourBounds, format);
                }

                lineStart = new Point((ClientRectangle.Left + 5), y);
                lineEnd = new Point((navigatorWidth + ClientRectangle.Left), y);
                graphics.DrawLine(this.a(lineColor), lineStart, lineEnd);
                // When lineY is positive, a separator line is drawn one pixel above it, from the
                // left edge to cy - 5; it is drawn again on each pass of the hour loop.
                if ((lineY > 0))
                {
                    graphics.DrawLine(this.a(lineColor), (ClientRectangle.Left), (lineY - 1), (cy - 5), (lineY - 1));
                }

                // The designator is centered in a box one row tall that starts at minutesLeft, the
                // same column the minute labels use.
                Rectangle designatorBounds = new Rectangle((minutesLeft + 1), y, (navigatorWidth - minutesLeft + ClientRectangle.Left + 1), sk);
                format.Alignment = StringAlignment.Center;
                if ((brush != null))
                {
                    graphics.DrawString(designator, ef, brush, designatorBounds, format);
                }

                // When pv is set, minute labels go in the rows after the designator row and are
                // written one step late. With 4 rows and qr 15, the loop writes "15" and "30" in
                // rows 1 and 2, and the step after the loop writes "45" in row 3. Each row
                // boundary also gets a short line starting at minutesLeft.
                int minutes = 0;
                for (int slot = 1; (slot < ((int)(fi))); slot++)
                {
                    if (((pv == true)))
                    {
                        if ((minutes > 0))
                        {
                            Rectangle minuteBounds = new Rectangle((minutesLeft + 1), y, (navigatorWidth - minutesLeft + ClientRectangle.Left + 1), sk);
                            if ((brush != null))
                            {
                                graphics.DrawString(minutes.ToString(), ef, brush, minuteBounds, format);
                            }

                        }
                        minutes += qr;
                    }
                    y = (y + sk);
                    lineStart = new Point((minutesLeft + 1), y);
                    lineEnd = new Point(navigatorWidth, y);
                    graphics.DrawLine(this.a(lineColor), lineStart, lineEnd);

                }
                if (((pv == true)))
                {
                    if ((minutes > 0))
                    {
                        Rectangle minuteBounds = new Rectangle((minutesLeft + 1), y, (navigatorWidth - minutesLeft + ClientRectangle.Left + 1), sk);
                        if ((brush != null))
                        {
                            graphics.DrawString(minutes.ToString(), ef, brush, minuteBounds, format);
                        }

                    }
                    minutes += qr;
                }
                // The next hour block starts one row below the last minute row, and the loop stops
                // once y passes the limit from ak().
                y = (y + sk);
                time = time.AddHours(1);
            } while (!((y > ak())));
            // The string format and the temporary style are released once painting is done.
            format.Dispose();
            format = null;
            style.ag();
        }
    }
    #endregion
}
