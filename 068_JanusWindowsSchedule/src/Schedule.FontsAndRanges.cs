/*
 * Implements the Schedule control's font, color, work-hour and day-range properties, keyboard and
 * drag feedback, and the end of an appointment drag. Setters store a value and then mostly call
 * b9, often only when rc matches the view the value affects; font setters also call
 * CalculateHeights, which derives row heights sl and sk and the header height rh from the active
 * view's font. FillWeekDates rebuilds the date collection qy, which DateRange, IsValidRange, the
 * EnsureVisible overloads and MoveSelection then read. EndDragOperation takes either a resize path
 * (tg set) or a move path, raising change or drop events and passing each appointment to a(...,
 * AppointmentAction) to update or revert it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Janus.Windows.Common;
using Janus.Windows.Common.Layouts;
using Janus.Windows.Schedule.Design;

namespace Janus.Windows.Schedule
{
    /// <summary>
    /// Represents the Windows Schedule Component
    /// </summary>
    public partial class Schedule : Janus.Windows.Schedule.ScrollableBase, IJanusXmlLayoutsSupport, ISupportInitialize, IJanusControl, IJanusFieldOwner, ITextBoxOwner
    {
        #region Properties

        /// <summary>
        /// Specifies how the background image of the Schedule is drawn
        /// </summary>
        [DefaultValue(ImageDrawMode.Stretched), Description("Specifies how the background image of the Schedule is drawn"), Category("Appearance")]
        public ImageDrawMode BackgroundImageDrawMode
        {
            get { return this.ru; }
        }


        /// <summary>
        /// Returns or sets the backcolor of the control.
        /// </summary>
        public new System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// The designer persists BackColor only when it differs from SystemColors.Window, and
        /// ResetBackColor restores that value, so the pair defines Window as the effective default.
        /// </summary>
        public bool ShouldSerializeBackColor()
        {
            return !(this.BackColor == System.Drawing.SystemColors.Window);
        }

        public void ResetBackColor()
        {
            this.BackColor = System.Drawing.SystemColors.Window;
        }

        /// <summary>
        /// Finds the start of the week containing date and adds to qy each of the following seven
        /// days whose bit from a(DayOfWeek) is set in rz, then sets c6 and raises OnDatesChanged.
        /// </summary>
        private void FillWeekDates(DateTime date)
        {
            int firstDay = this.a(this.FirstDayOfWeek);
            // The value from a(FirstDayOfWeek) is lowered by one before it is compared with
            // DayOfWeek's integer, where Sunday is 0.
            firstDay--;
            int weekDay = (int)date.DayOfWeek;
            int daysBack = 6;
            // The three branches cover every case, so daysBack is always replaced. Example:
            // firstDay 1 and a Wednesday (3) gives 2; a Sunday (0) gives 7 - (1 - 0) = 6 days
            // back.
            if (weekDay > firstDay)
            {
                daysBack = weekDay - firstDay;
            }
            else if (weekDay == firstDay)
            {
                daysBack = 0;
            }
            else
            {
                daysBack = 7 - (firstDay - weekDay);
            }

            // Strips the time of day, so every date added below is midnight and matches the
            // date.Date lookups used by Contains elsewhere.
            date = date.Date.AddDays(-daysBack);

            DateTime weekEnd = date.AddDays(7);

            // qy.d() runs before the loop, and the Contains check below keeps a day from being
            // added twice.
            this.qy.d();

            for (; date < weekEnd; date = date.AddDays(1))
            {
                if ((this.a(date.DayOfWeek) & this.rz) != 0)
                {
                    if (!this.qy.Contains(date.Date))
                    {
                        this.qy.a(date);
                    }
                }
            }

            this.c6 = true;
            this.OnDatesChanged(EventArgs.Empty);
        }

        private bool IsWorkWeekRange()
        {
            // Only DayView can count as a work-week range. There, an empty qy returns true, and a
            // single date outside the rz mask returns false.
            if (this.rc == ScheduleView.DayView)
            {
                foreach (DateTime date in (CollectionBase)this.qy)
                {
                    if ((this.a(date.DayOfWeek) & this.rz) == 0)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether the displayed dates are consecutive days.
        /// </summary>
        public bool IsValidRange()
        {
            // Each entry must be exactly one day after the one before it. Example: Monday,
            // Tuesday, Thursday fails at Thursday because Tuesday plus one day is Wednesday.
            DateTime previous = this.qy[0];
            for (int index = 1; index < this.qy.Count; index++)
            {
                DateTime current = this.qy[index];
                if (current != previous.AddDays(1))
                {
                    return false;
                }
                // Advancing previous by one day gives the same result as taking current, because
                // the loop has already returned unless the two are equal.
                previous = previous.AddDays(1);
            }
            return true;
        }

        /// <summary>
        /// Gets the range of dates that is displayed on the control.
        /// </summary>
        [Browsable(false)]
        public DateRange DateRange
        {
            get
            {
                // Takes the first and last entries of qy as the range ends. When qy is empty, both
                // ends are DateTime.MinValue instead of the indexer being read.
                if (this.qy.Count > 0)
                {
                    return new DateRange(this.qy[0], this.qy[this.qy.Count - 1]);
                }
                else
                {
                    return new DateRange(DateTime.MinValue, DateTime.MinValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the font of the time section in the day view.
        /// </summary>
        [Category("Fonts")]
        internal System.Drawing.Font TimeFont
        {
            get
            {
                return this.rx;
            }
            set
            {
                // Only a different font reference triggers a redraw, and only in DayView, where
                // this font is used.
                if (this.rx != value)
                {
                    this.rx = value;
                    if (this.rc == ScheduleView.DayView)
                    {
                        this.b9();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the font of the text displayed on the month view
        /// </summary>
        [Category("Fonts")]
        [Description("The font of the text displayed by the Schedule and the appointments on month view")]
        [Localizable(true)]
        public Font MonthFont
        {
            get
            {
                // With no font of its own, the property follows the parent's font, or
                // Control.DefaultFont when there is no parent, so the getter never returns the
                // null field itself.
                if (this.ry == null)
                {
                    if (this.Parent == null)
                    {
                        return Control.DefaultFont;
                    }
                    else
                    {
                        return this.Parent.Font;
                    }
                }

                return this.ry;
            }
            set
            {
                if (this.ry != value)
                {
                    // CalculateHeights runs whatever the current view, but b9 is called only when
                    // month view is showing.
                    this.ry = value;
                    CalculateHeights();
                    if (this.rc == ScheduleView.MonthView)
                    {
                        this.b9();
                    }
                }
            }
        }

        /// <summary>
        /// Only an explicitly set font is persisted. ResetMonthFont stores null, so the getter
        /// falls back to the inherited font again.
        /// </summary>
        public bool ShouldSerializeMonthFont()
        {
            return this.ry != null;
        }

        public void ResetMonthFont()
        {
            this.MonthFont = null;
        }

        /// <summary>
        /// Get or sets working days on the schedule.
        /// </summary>
        [DefaultValue(ScheduleDayOfWeek.Monday | ScheduleDayOfWeek.Tuesday | ScheduleDayOfWeek.Wednesday | ScheduleDayOfWeek.Thursday | ScheduleDayOfWeek.Friday), Localizable(true), Description("Indicates the working days of the week"), Category("Dates/Times"), TypeConverter(typeof(FlagsEnumConverter))]
        [Editor(typeof(FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScheduleDayOfWeek WorkWeek
        {
            get
            {
                return this.rz;
            }
            set
            {
                // A value equal to the current one returns before validation. Any new value of
                // None throws ArgumentException, so at least one working day is always set.
                if (this.rz != value)
                {
                    if(value == ScheduleDayOfWeek.None)
                        throw new ArgumentException();

                    this.rz = value;

                    // When rb is set, the displayed week is rebuilt from qx under the new mask and
                    // rg is set, before b9 runs.
                    if (this.rb)
                    {
                        this.FillWeekDates(this.qx);
                        this.rg = true;
                    }

                    this.b9();
                }
            }
        }

        /// <summary>
        /// Clears all dynamic properties of the control
        /// </summary>
        public void Reset()
        {
            ((CollectionBase)this.dj).Clear();
            ((CollectionBase)this.qt).Clear();
            ((CollectionBase)this.ed).Clear();

            this.FilterCondition = null;
            ((CollectionBase)this.f4).Clear();

            this.qb.Reset();
            this.qf.Reset();
            this.qn.Reset();
            this.qm.Reset();
            this.qg.Reset();
            this.qh.Reset();
            this.qk.Reset();
            this.ql.Reset();
            this.qi.Reset();
            this.qj.Reset();
            this.qc.Reset();
            this.qd.Reset();
            this.qe.Reset();

            this.b9();
        }

        /// <summary>
        /// Gets or sets the first day of the week displayed on the Schedule.
        /// </summary>
        [Category("Dates/Times"), Description("The first day of the week as displayed in the Schedule"), DefaultValue(ScheduleDayOfWeek.Sunday), Localizable(true)]
        public ScheduleDayOfWeek FirstDayOfWeek
        {
            get
            {
                return this.sb;
            }
            set
            {
                // sb and sa both take the new value. Dates already in qy are not rebuilt here.
                if (this.sb != value)
                {
                    this.sb = value;
                    this.sa = value;
                    this.b9();
                }
            }
        }

        /// <summary>
        /// Gets or sets the font of the week view.
        /// </summary>
        [Category("Fonts"), Description("The font of the text displayed by the Schedule and the appointments on week view."), Localizable(true)]
        public Font WeekFont
        {
            get
            {
                // Same fallback as MonthFont: parent font, or Control.DefaultFont with no parent.
                if (this.sc == null)
                {
                    if (this.Parent == null)
                    {
                        return Control.DefaultFont;
                    }
                    else
                    {
                        return this.Parent.Font;
                    }
                }

                return this.sc;
            }
            set
            {
                if (this.sc != value)
                {
                    // Heights are recalculated on every change, but b9 is called only in week
                    // view.
                    this.sc = value;
                    CalculateHeights();
                    if (this.rc == ScheduleView.WeekView)
                    {
                        this.b9();
                    }
                }
            }
        }

        /// <summary>
        /// Week font is persisted only when set explicitly. ResetWeekFont returns it to inheriting.
        /// </summary>
        public bool ShouldSerializeWeekFont()
        {
            return this.sc != null;
        }

        public void ResetWeekFont()
        {
            this.WeekFont = null;
        }

        /// <summary>
        /// Gets all appointments from the specified date.
        /// </summary>
        /// <param name="date">Date to get appointments from.</param>
        public ScheduleAppointment[] GetAppointmentsFromDate(DateTime date)
        {
            // Copies the ArrayList from qu.a(date) into a typed array in the same order. No match
            // gives an empty array, and an element that is not a ScheduleAppointment fails the
            // foreach cast.
            ArrayList found = this.qu.a(date);

            ScheduleAppointment[] result = new ScheduleAppointment[found.Count];

            int index = 0;

            foreach (ScheduleAppointment apn in found)
            {
                result.SetValue(apn, index);
                index++;
            }

            return result;
        }

        /// <summary>
        /// Gets all appointments from the specified date range.
        /// </summary>
        public ScheduleAppointment[] GetAppointmentsFromRange(DateRange range)
        {
            // Same copy as GetAppointmentsFromDate, using qu.b(range) as the source list.
            ArrayList found = this.qu.b(range);

            ScheduleAppointment[] result = new ScheduleAppointment[found.Count];

            int index = 0;

            foreach (ScheduleAppointment apn in found)
            {
                result.SetValue(apn, index);
                index++;
            }

            return result;
        }

        /// <summary>
        /// Gets all appointments from the specified date range in and for specified owner.
        /// </summary>
        public ScheduleAppointment[] GetAppointmentsFromRange(DateRange range, ScheduleAppointmentOwner owner)
        {
            // In multi-user mode the lookup filters by owner.Value, so owner must not be null
            // there. Otherwise owner is ignored and every appointment in the range is returned.
            if (this.IsMultiUser)
            {
                ArrayList found = this.qu.a(range, owner.Value);

                ScheduleAppointment[] result = new ScheduleAppointment[found.Count];

                int index = 0;

                foreach (ScheduleAppointment apn in found)
                {
                    result.SetValue(apn, index);
                    index++;
                }

                return result;
            }

            return GetAppointmentsFromRange(range);
        }

        /// <summary>
        /// Gets or sets the font of the text displayed on the day view
        /// </summary>
        [
            Description("The font of the text displayed by the Schedule and the appointments on day view"), Localizable(true)]
        [Category("Fonts")]
        public Font DayFont
        {
            get
            {
                // Same fallback as the other view fonts: parent font, or Control.DefaultFont
                // without a parent.
                if (this.sd == null)
                {
                    if (this.Parent == null)
                    {
                        return Control.DefaultFont;
                    }
                    else
                    {
                        return this.Parent.Font;
                    }
                }

                return this.sd;
            }
            set
            {
                if (this.sd != value)
                {
                    // CalculateHeights reads DayFont in DayView, so the field must be assigned
                    // before it runs.
                    this.sd = value;
                    this.CalculateHeights();
                    if (this.rc == ScheduleView.DayView)
                    {
                        this.b9();
                    }
                }
            }
        }

        /// <summary>
        /// Day font is persisted only when set explicitly. ResetDayFont returns it to inheriting.
        /// </summary>
        public bool ShouldSerializeDayFont()
        {
            return this.sd != null;
        }

        public void ResetDayFont()
        {
            this.DayFont = null;
        }

        /// <summary>
        /// Reacts only when the active view's font field is null, that is, when that view inherits
        /// the parent's font. At most one branch can match, because each tests a different value of
        /// rc.
        /// </summary>
        protected override void OnParentFontChanged(EventArgs e)
        {
            base.OnParentFontChanged(e);
            if (this.sd == null && this.rc == ScheduleView.DayView)
            {
                CalculateHeights();
                this.b9();
                return;
            }

            if (this.sc == null && this.rc == ScheduleView.WeekView)
            {
                CalculateHeights();
                this.b9();
                return;
            }

            if (this.ry == null && this.rc == ScheduleView.MonthView)
            {
                CalculateHeights();
                this.b9();
                return;
            }
        }
        /// <summary>
        /// Gets or sets whether the Day navigation buttons are shown or not.
        /// </summary>
        [Category("Behavior"), Description("Indicates wheter the day-navigation buttons are displayed"), DefaultValue(false)]
        public bool DayNavigationButtons
        {
            get
            {
                return this.se;
            }
            set
            {
                // The value is stored even when tx is null. It is forwarded through tx.e only when
                // tx exists.
                if (this.se != value)
                {
                    this.se = value;
                    
                    if(this.tx != null)
                        this.tx.e(value);
                }
            }
        }

        /// <summary>
        /// Specifies whether the all-day area is displayed or not.
        /// </summary>
        [DefaultValue(true), Description("Specifies whether the all-day area is displayed")]
        public bool ShowAllDayArea
        {
            get
            {
                return sf;
            }
            set
            {
                // rh is zeroed because CalculateHeights recomputes rh only when it is 0. That
                // makes the next calculation size the header for the new all-day setting.
                if(sf != value)
                {
                    sf = value;

                    this.rh = 0;

                    if (this.rc == ScheduleView.DayView)
                    {
                        this.rg = true;
                        this.b9();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the starting hour for the time range on DayView.
        /// </summary>
        [Description("Indicates the start of the hour range displayed by the Schedule on DayView."), DefaultValue(0)]
        public int DayStartHour
        {
            get
            {
                return sg;
            }
            // The check against DayEndHour comes before the 0–23 range check. To move from 8–17 to
            // 18–22, set DayEndHour to 22 first, because DayStartHour 18 would otherwise fail the
            // 18 >= 17 test.
            set
            {
                if (value >= this.DayEndHour)
                    throw new ArgumentException("The DayEndHour must be bigger that the DayStartHour");

                if (value < 0 || value > 23)
                {
                    throw new ArgumentException("Value must be between 0 and 23");
                }

                if (sg != value)
                {
                    sg = value;

                    // FirstVisibleTime is passed through a(...) again after the hour range
                    // changes.
                    this.FirstVisibleTime = this.a(this.FirstVisibleTime);

                    if (this.rc == ScheduleView.DayView)
                    {
                        this.b9();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the end hour for the time range on DayView.
        /// </summary>
        [DefaultValue(24), Description("Indicates the end of the hour range displayed by the Schedule on DayView.")]
        public int DayEndHour
        {
            get
            {
                return sh;
            }
            // End hours run from 1 to 24 and must exceed DayStartHour. Example: with a start of 8,
            // the value 8 throws and 9 is accepted.
            set
            {
                if (value <= this.DayStartHour)
                    throw new ArgumentException("The DayEndHour must be bigger that the DayStartHour");

                if (value < 1 || value > 24)
                    throw new ArgumentException("Value must be between 1 and 24");

                if (sh != value)
                {
                    sh = value;

                    // Same FirstVisibleTime pass as in DayStartHour, done after sh is stored.
                    this.FirstVisibleTime = this.a(this.FirstVisibleTime);

                    if (this.rc == ScheduleView.DayView)
                    {
                        this.b9();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the start time of the work hours.
        /// </summary>
        [Description("Indicates the start time of the day for the working hours."), Localizable(true), Category("Dates/Times")]
        public TimeSpan WorkStartTime
        {
            get
            {
                return si;
            }
            set
            {
                if (si != value)
                {
                    // si already holds the new value before tm is examined, so the test compares
                    // tm's start time with the new work start.
                    si = value;

                    DateTime date = tm.Start;

                    // Only when tm starts at the new work start and ends qr minutes later is
                    // a(...) called with that day plus si, and tm.Start plus qr minutes. Example:
                    // si 9:00, qr 30 and tm 9:00–9:30 give a(9:00, 9:30) on tm's day.
                    if (date.TimeOfDay == this.si)
                    {
                        date = tm.End;
                        if (date.TimeOfDay == this.si.Add(new TimeSpan(0, this.qr, 0)))
                        {
                            date = tm.Start;
                            date = date.Date;
                            DateTime rngStart = date.Add(this.si);
                            date = tm.Start;
                            this.a(rngStart, date.AddMinutes(this.qr));
                        }
                    }
                    this.b9();
                }
            }
        }

        /// <summary>
        /// No DefaultValue attribute is used here. These methods make 8:00 the value the designer
        /// skips and Reset restores.
        /// </summary>
        public bool ShouldSerializeWorkStartTime()
        {
            return this.si != new TimeSpan(8, 0, 0);
        }

        public void ResetWorkStartTime()
        {
            this.WorkStartTime = new System.TimeSpan(8, 0, 0);
        }

        /// <summary>
        /// Gets or sets the end time of the work hours.
        /// </summary>
        [Category("Dates/Times"), Localizable(true), Description("Indicates the end time of the day for the working hours.")]
        public TimeSpan WorkEndTime
        {
            get
            {
                return sj;
            }
            set
            {
                if (sj != value)
                {
                    sj = value;

                    this.b9();
                }
            }
        }

        /// <summary>
        /// WorkEndTime uses 17:00 as its default through this ShouldSerialize/Reset pair. Changing
        /// it only calls b9.
        /// </summary>
        public bool ShouldSerializeWorkEndTime()
        {
            return !(this.sj == new TimeSpan(17, 0, 0));
        }

        public void ResetWorkEndTime()
        {
            this.WorkEndTime = new System.TimeSpan(17, 0, 0);
        }
        #endregion

        #region Public and private api calls

        /// <summary>
        /// Fills sl and sk for the active view, and in DayView also rh. sl is the font height plus
        /// 6, raised to at least the image height plus 5, then to at least 21.
        /// </summary>
        private void CalculateHeights()
        {
            Font font = null;
            if (this.rc == ScheduleView.DayView)
            {
                font = this.DayFont;
            }
            else if (this.rc == ScheduleView.WeekView)
            {
                font = this.WeekFont;
            }
            else
            {
                // Any view other than Day or Week uses MonthFont.
                font = this.MonthFont;
            }

            if (font != null)
            {
                this.sl = (int)font.GetHeight() + 6;
            }
            else
            {
                this.sl = 21;
            }

            ImageList images = this.bq();
            if (images != null)
            {
                if (this.sl < images.ImageSize.Height + 5)
                {
                    this.sl = images.ImageSize.Height + 5;
                }
            }

            // Example: a 15-pixel font gives 21; 16-pixel images raise the minimum to 21; so sl is
            // 21.
            if (this.sl < 21)
            {
                this.sl = 21;
            }

            // sk starts equal to sl and is only ever enlarged below, to spread rows over the
            // available height.
            this.sk = this.sl;

            int rowCount;
            if (this.rc == ScheduleView.DayView)
            {
                // The DayView row count is (int)fi rows per hour times the visible hours. Example:
                // fi 2 with hours 8–17 gives 18 rows.
                rowCount = (int)this.fi * (this.DayEndHour - this.DayStartHour);
                // rh is computed only while it is 0, which ShowAllDayArea forces. Without the
                // all-day area rh is one sl; with it, 2 * sk + 2. In multi-user mode with fy set,
                // one more row height is added.
                if (this.rh == 0)
                {
                    if (!this.sf)
                    {
                        this.rh = this.sl;
                        if (this.IsMultiUser && this.fy)
                        {
                            this.rh += this.sl;
                        }
                    }
                    else
                    {
                        this.rh = this.sk * 2 + 2;

                        if (this.IsMultiUser && this.fy)
                        {
                            this.rh += this.sk;
                        }
                    }
                }


                // If the rows do not fill the client area, sk is stretched using integer division.
                // Example: 18 rows of 21 is 378, client height 600 with rh 44 leaves 556, so sk
                // becomes 556 / 18 = 30.
                if (this.sk * rowCount < ClientRectangle.Height - this.rh)
                {
                    this.sk = (ClientRectangle.Height - this.rh) / rowCount;
                }
            }
        }

        /// <summary>
        /// Ensures that a specified date with an specified owner is visible and if not scrolls to the date.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="owner"></param>
        public void EnsureVisible(DateTime date, ScheduleAppointmentOwner owner)
        {
            // The date is changed, and c(null) called, only when the day is not already in qy and
            // differs from Date's day.
            if (!(this.qy.Contains(date.Date)))
            {
                if (this.Date.Date != date.Date)
                {
                    this.Date = date;
                    this.c((Graphics)null);
                }
            }

            if (this.rc == ScheduleView.DayView)
            {
                // The row is counted from midnight in steps of qr minutes. Example: 10:30 with qr
                // 30 gives 630 / 30 = row 21.
                int row = (int)date.TimeOfDay.TotalMinutes / this.qr;
                int visibleRows = (ClientRectangle.Height - this.rh) / this.sk;
                // With cz present, VerticalScroll.f(row) is called only when the row falls outside
                // the window that starts at cz.e() and spans visibleRows. Without cz, the row is
                // kept in c5.
                if (this.cz != null)
                {
                    int lastRow = this.cz.e() + visibleRows;
                    if (row < this.cz.e() || row >= lastRow)
                    {
                        this.VerticalScroll.f(row);
                    }
                }
                else
                {
                    this.c5 = row;
                }

                if (this.f8 > 0)
                {
                    // In multi-user mode with an owner, the column is found by d(date, owner);
                    // otherwise by f(date). A null column skips horizontal scrolling.
                    var column = (this.IsMultiUser && owner != null) ? this.d(date, owner) : this.f(date);

                    // HorizontalScroll.f is called when column.f() lies outside c7 through c7 + f8
                    // - 1.
                    if (column != null && (column.f() < this.c7 || column.f() > this.c7 + this.f8 - 1))
                    {
                        this.HorizontalScroll.f(column.f());
                        return;
                    }
                }
            }
            else if (this.IsMultiUser && owner != null)
            {
                this.CurrentOwner = owner;
            }
        }

        /// <summary>
        /// Ensures that the specified appointment is visible and if not scrolled to it.
        /// </summary>
        /// <param name="appointment"></param>
        public void EnsureVisible(ScheduleAppointment appointment)
        {
            // A null appointment is ignored. The owner comes from FindVisibleOwner(appointment.ap)
            // and may be null, which makes the two-argument overload locate the column by date
            // alone.
            if (appointment == null)
                return;

            this.EnsureVisible(appointment.StartTime, this.FindVisibleOwner(appointment.ap));
        }

        /// <summary>
        /// Ensures that a specified date is visible and if not scrolled to it.
        /// </summary>
        /// <param name="date"></param>
        public void EnsureVisible(DateTime date)
        {
            // When f8 is positive, all the work is passed to the owner-aware overload using e3.
            if (this.f8 > 0)
            {
                this.EnsureVisible(date, this.e3);
                return;
            }

            // If the day is not in qy, Date is set and rg raised. c(null) is not called on this
            // path.
            if (!(this.qy.Contains(date.Date)))
            {
                this.Date = date;
                this.rg = true;
            }

            if (this.rc == ScheduleView.DayView)
            {
                // Same midnight-based row arithmetic as the owner overload; here the upper test is
                // row > lastRow.
                int row = (int)date.TimeOfDay.TotalMinutes / this.qr;
                int visibleRows = (ClientRectangle.Height - this.rh) / this.sk;
                if (this.cz != null)
                {
                    int lastRow = this.cz.e() + visibleRows;
                    if (row < this.cz.e() || row > lastRow)
                    {
                        this.VerticalScroll.f(row);
                        return;
                    }
                }
                else
                {
                    this.c5 = row;
                    return;
                }
            }
        }

        /// <summary>
        /// Ensures that the specified time is visible on visible dates and if not scrolls to it
        /// </summary>
        /// <param name="time"></param>
        public void EnsureVisible(System.TimeSpan time)
        {
            // Only acts in DayView with at least one displayed date, placing the time on the first
            // date in qy.
            if (this.rc == ScheduleView.DayView && this.qy.Count > 0)
            {
                this.EnsureVisible(qy[0].Add(time));
            }
        }
        

        /// <summary>
        /// Finishes a drag. With tg set, an edge resize changes one end of th; otherwise the
        /// appointments in eu are moved and may change owner.
        /// </summary>
        private void EndDragOperation()
        {
            if (this.tg != PartialScheduleRow.None)
            {
                AppointmentChange change = AppointmentChange.EndTime;

                this.th.an = false;

                // Top edge means a start-time change; any other edge means an end-time change.
                if (this.tg == PartialScheduleRow.Top)
                {
                    change = AppointmentChange.StartTime;
                }

                // Nothing is raised when both ends still equal the saved sq and sr.
                if (this.th.StartTime != this.sq || this.th.EndTime != this.sr)
                {
                    DateTime newStart = this.th.aq;
                    DateTime newEnd = this.th.ao;

                    // The dragged values are kept in locals, and aq, ao and v are restored to sq,
                    // sr and ss before the event, so the proposed time travels only in the event
                    // args.
                    this.th.aq = this.sq;
                    this.th.ao = this.sr;

                    this.th.v = this.ss;

                    bool cancel = false;

                    if (change == AppointmentChange.StartTime)
                    {
                        AppointmentChangeCancelEventArgs args = new AppointmentChangeCancelEventArgs(this.th, AppointmentChange.StartTime, newStart);

                        this.a(args);

                        // A handler may replace ProposedValue, and that replacement is what gets
                        // applied. Only the dragged end is read back; the other end keeps its
                        // local value.
                        newStart = (System.DateTime)args.ProposedValue;
                        cancel = args.Cancel;
                    }
                    else if (change == AppointmentChange.EndTime)
                    {
                        AppointmentChangeCancelEventArgs args = new AppointmentChangeCancelEventArgs(this.th, AppointmentChange.EndTime, newEnd);

                        this.a(args);

                        newEnd = (System.DateTime)args.ProposedValue;
                        cancel = args.Cancel;
                    }

                    if (cancel)
                    {
                        // On cancel, th is passed back with Revert and the control repainted,
                        // leaving the restored values in place.
                        this.a(this.th.r, this.th, Janus.Windows.Schedule.AppointmentAction.Revert);
                        this.Invalidate();
                        return;
                    }

                    this.th.aq = newStart;
                    this.th.ao = newEnd;

                    // On acceptance, the new ends are written, th is passed with Update, then
                    // a(th, change) is called with the kind of change.
                    this.a(this.th.r, this.th, Janus.Windows.Schedule.AppointmentAction.Update);
                    this.a(this.th, change);
                    return;
                }
            }
            else
            {
                // Every appointment in eu has its an flag cleared and is gathered into moved,
                // which the owner and time steps below work over.
                ArrayList moved = new ArrayList();

                foreach (ScheduleAppointment apn in this.eu)
                {
                    apn.an = false;

                    moved.Add(apn);
                }

                // When sp is set, tb is cleared while each su appointment goes through qu.b and
                // qv.b, then set again while each is added back to qu. The method stops there.
                if (this.sp)
                {
                    this.tb = false;

                    foreach (ScheduleAppointment apn in this.su)
                    {
                        this.qu.b(apn);
                        this.qv.b(apn);
                    }

                    this.tb = true;

                    foreach (ScheduleAppointment apn in this.su)
                    {
                        this.qu.Add(apn);
                    }
                    return;
                }

                if (this.su != null)
                {
                    foreach (ScheduleAppointment apn in this.su)
                    {
                        apn.i();
                    }
                }

                if (this.IsMultiUser)
                {
                    // If th's ap fails ta.a, each moved appointment is sent as an Update and rg
                    // set. Any exception here is discarded, so the time and owner steps still run.
                    try
                    {
                        if (!this.ta.a(this.th.ap))
                        {
                            foreach (ScheduleAppointment apn in moved)
                            {
                                this.rg = true;
                                this.a(apn.r, apn, Janus.Windows.Schedule.AppointmentAction.Update);
                            }
                        }
                    }
                    catch { }
                }

                if (this.th.StartTime != this.sq)
                {
                    DateTime originalStart = this.th.aq;

                    // Every moved appointment shifts by the same offset and keeps its Duration.
                    // Example: sq 9:00 and th.aq 10:00 give −1 hour for each one.
                    TimeSpan offset = this.sq.Subtract(this.th.aq);
                    // The visible owner is looked up before the loop rewrites ap.
                    ScheduleAppointmentOwner owner = this.FindVisibleOwner(this.th.Owner);

                    foreach (ScheduleAppointment apn in moved)
                    {
                        DateTime start = apn.StartTime.Add(offset);
                        DateTime end = start.Add(apn.Duration);

                        apn.aq = start;
                        apn.ao = end;

                        if (this.ta != null)
                        {
                            apn.ap = this.ta.Value;
                        }
                    }

                    // The reversed offset (+1 hour in the example) goes to a(offset, owner):
                    // CurrentOwner outside DayView, the visible owner inside it.
                    offset = originalStart.Subtract(this.sq);

                    if (this.rc != ScheduleView.DayView)
                    {
                        this.a(offset, this.CurrentOwner);
                        return;
                    }

                    this.a(offset, owner);
                    return;
                }

                if (this.IsMultiUser && this.ta != null && !this.ta.a(this.th.ap))
                {
                    // newOwner is read once from th before the loop, so every moved appointment is
                    // offered the same owner through OnDroppingAppointment.
                    object newOwner = this.th.Owner;

                    foreach (ScheduleAppointment apn in moved)
                    {
                        apn.ap = this.ta.Value;

                        DroppingAppointmentEventArgs args = new DroppingAppointmentEventArgs(apn, apn.StartTime, apn.EndTime, newOwner);
                        this.OnDroppingAppointment(args);

                        // An accepted drop sets Owner and sends an Update only if ta.a accepts the
                        // new owner. A cancelled drop only raises rg.
                        if (!args.Cancel)
                        {
                            apn.Owner = newOwner;

                            if (this.ta.a(apn.Owner))
                            {
                                this.rg = true;
                                this.a(apn.r, apn, Janus.Windows.Schedule.AppointmentAction.Update);
                            }
                        }
                        else
                        {
                            this.rg = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unbound mode always returns false. Otherwise the change kind maps to one of dz, dy, dx,
        /// d0, d1 or d2, and an unlisted kind returns false.
        /// </summary>
        internal bool IsFieldBound(AppointmentChange change)
        {
            if (!this.UnboundMode)
            {
                switch (change)
                {
                    case AppointmentChange.EndTime:
                        return this.dz != null;
                    case AppointmentChange.StartTime:
                        return this.dy != null;
                    case AppointmentChange.Owner:
                        return this.dx != null;
                    case AppointmentChange.Text:
                        return this.d0 != null;
                    case AppointmentChange.Description:
                        return this.d1 != null;
                    case AppointmentChange.RecurrencePattern:
                        return this.d2 != null;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Throws InvalidOperationException when sm is true and the member for that change kind is
        /// set. Every return path yields true, so callers use it as a guard, not a test.
        /// </summary>
        internal bool CheckCanChange(AppointmentChange change)
        {
            if (!this.UnboundMode)
            {
                switch (change)
                {
                    case AppointmentChange.EndTime:
                        if (this.dz != null && this.sm)
                        {
                            throw new System.InvalidOperationException("You can not change any values that affect the datasource while the control is reading an appointment");
                        }

                        return true;
                    case AppointmentChange.StartTime:
                        if (this.dy != null && this.sm)
                        {
                            throw new System.InvalidOperationException("You can not change any values that affect the datasource while the control is reading an appointment");
                        }
                        return true;
                    case AppointmentChange.Owner:
                        if (this.dx != null && this.sm)
                        {
                            throw new System.InvalidOperationException("You can not change any values that affect the datasource while the control is reading an appointment");
                        }
                        return true;
                    case AppointmentChange.Text:
                        if (this.d0 != null && this.sm)
                        {
                            throw new System.InvalidOperationException("You can not change any values that affect the datasource while the control is reading an appointment");
                        }
                        return true;
                    case AppointmentChange.RecurrencePattern:
                        if (this.d2 != null && this.sm)
                        {
                            throw new System.InvalidOperationException("You can not change any values that affect the datasource while the control is reading an appointment");
                        }
                        return true;
                    case AppointmentChange.Description:
                        if (this.d1 != null && this.sm)
                        {
                            throw new System.InvalidOperationException("You can not change any values that affect the datasource while the control is reading an appointment");
                        }
                        return true;
                }

                return true;
            }

            return true;
        }


        /// <summary>
        /// Gets the specified owner by its value.
        /// </summary>
        internal ScheduleAppointmentOwner GetOwnerByValue(object value)
        {

            // Returns the first owner in qt whose Value is the same reference, or is non-null and
            // Equals the argument. A null value matches an owner whose Value is null; no match
            // gives null.
            foreach (ScheduleAppointmentOwner owner in (CollectionBase)this.qt)
            {
                if (owner.Value == value || (owner.Value != null
                    && owner.Value.Equals(value)))
                {
                    return owner;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches qs and returns the first owner whose a(value) test passes, or null when none
        /// does.
        /// </summary>
        private ScheduleAppointmentOwner FindVisibleOwner(object value)
        {
            foreach (ScheduleAppointmentOwner owner in this.qs)
            {
                if (owner.a(value))
                {
                    return owner;
                }
            }

            return null;
        }
        #endregion

        #region Events
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);

            // While db is set, the VSplit cursor replaces the default whenever the cursor point
            // passes the Bounds test, and the method returns before the sw branch.
            if (this.db)
            {
                if (this.Bounds.Contains(this.PointToClient(Cursor.Position)))
                {
                    e.UseDefaultCursors = false;
                    this.a(Cursors.VSplit);
                }
                else
                {
                    e.UseDefaultCursors = true;
                }

                return;
            }

            // While sw is set, an edge drag (tg set) shows a vertical-resize cursor in DayView and
            // a horizontal one in other views. With neither db nor sw, e is left unchanged.
            if (this.sw)
            {
                if (this.tg != PartialScheduleRow.None)
                {
                    e.UseDefaultCursors = false;

                    if (this.rc == ScheduleView.DayView)
                    {
                        this.a(Cursors.SizeNS);
                    }
                    else
                    {
                        this.a(Cursors.SizeWE);
                    }
                }
                else
                {
                    e.UseDefaultCursors = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Gets or sets the grid lines color.
        /// </summary>
        [Description("The color of the grid lines")]
        public System.Drawing.Color GridLineColor
        {
            get
            {
                // An empty stored color means automatic: the Office2003 style in DayView gets a
                // fixed ARGB color, everything else SystemColors.ControlDark.
                if (this.so.IsEmpty)
                {
                    if (this.b(ScheduleStyleElement.Schedule) == VisualStyle.Office2003 && this.rc == ScheduleView.DayView)
                    {
                        return System.Drawing.Color.FromArgb(246, 219, 162);
                    }

                    return SystemColors.ControlDark;
                }

                return this.so;
            }
            set
            {
                if (this.so != value)
                {
                    this.so = value;

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Color.Empty marks the automatic color, so only a set color is persisted and Reset
        /// restores automatic.
        /// </summary>
        public bool ShouldSerializeGridLineColor()
        {
            return !this.so.IsEmpty;
        }

        public void ResetGridLineColor()
        {
            this.GridLineColor = System.Drawing.Color.Empty;
        }

        /// <summary>
        /// Gets or sets mode that the time hint information will be shown in appointments when the control cannot 
        /// display the appointment complelete.
        /// </summary>
        [Description("Indicating whether the appointment's start and end time will be shown when the appointment is not fully displayed by the control."), DefaultValue(TimeHintOnAppointments.Automatic)]
        public TimeHintOnAppointments ShowTimeHintOnAppointments
        {
            get
            {
                return tc;
            }
            set
            {
                // Changing the mode only repaints; nothing is recalculated.
                if (tc != value)
                {
                    tc = value;
                    this.Invalidate();
                }
            }
        }

        private bool HasDatesOutsideView(ArrayList dates)
        {
            // Only when th.aq still equals sq are the dates checked. The result is true as soon as
            // one date is not in qy.
            if (this.th.aq == this.sq)
            {
                foreach (DateTime date in dates)
                {
                    if (!(this.qy.Contains(date)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region Overridden Methods and Events
        protected override void OnGotFocus(EventArgs e)
        {
            // td keeps repeated GotFocus notifications from invalidating again until LostFocus
            // clears it.
            if (!(this.td))
            {
                base.OnGotFocus(e);

                Invalidate();

                this.td = true;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Focus moving to a child control leaves ContainsFocus true, so the base event,
            // repaint and td reset happen only once focus leaves the control and its children.
            if (!(ContainsFocus))
            {
                base.OnLostFocus(e);

                Invalidate();

                this.td = false;
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            // Only a whole-appointment drag (sw set, tg None) chooses an effect. Copy needs sv set
            // and Ctrl alone, because the modifiers are compared for equality; Ctrl+Shift gives
            // Move.
            if (this.sw && this.tg == PartialScheduleRow.None)
            {
                if (this.sv && Control.ModifierKeys == Keys.Control)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        protected override bool IsInputKey(Keys keyData) 
        {
            // Plain arrow keys count as input keys unless f9 is set; the exact comparison excludes
            // arrows pressed with modifiers.
            if (keyData == Keys.Down ||
                keyData == Keys.Up ||
                keyData == Keys.Left ||
                keyData == Keys.Right)
            {
                return !this.f9;
            }
            return base.IsInputKey(keyData);
        }

        protected override bool IsInputChar(char charCode)
        {
            // Letters and digits are treated as input characters and reach the control's key
            // handling.
            if (Char.IsLetterOrDigit(charCode))
            {
                return true;
            }

            return base.IsInputChar(charCode);
        }

        private void MoveSelection(System.TimeSpan offset, Keys key)
        {
            // A zero offset does nothing.
            if (offset != System.TimeSpan.Zero)
            {
                System.DateTime start;
                System.DateTime end;

                if (this.rc == ScheduleView.DayView)
                {
                    if (key == System.Windows.Forms.Keys.Up || key == System.Windows.Forms.Keys.Down)
                    {
                        // Up and Down must stay on the same day and inside the
                        // DayStartHour–DayEndHour window. Example: qr 30, end hour 17, ts 16:30
                        // and offset +30 gives 17:00, whose 17 hours is not below 17, so the move
                        // is dropped.
                        System.DateTime currentDay = this.ts.Date;

                        if (currentDay == this.ts.Add(offset).Date)
                        {
                            start = this.ts.Add(offset);
                            end = start.AddMinutes(this.qr);

                            if (start.TimeOfDay.TotalHours >= this.DayEndHour || start.TimeOfDay.TotalHours < this.DayStartHour)
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        start = this.ts.Add(offset);
                        end = start.AddMinutes(this.qr);
                        // Left checks the new end's day; any other horizontal key checks the new
                        // start's day. Leaving the shown days calls MovePrevious or MoveNext.
                        if (key == Keys.Left)
                        {
                            if (!this.qy.Contains(end.Date))
                            {
                                this.MovePrevious();

                                // In WorkWeek view the time of day is carried onto the last shown
                                // date after MovePrevious, keeping the same length; any exception
                                // leaves start and end as computed.
                                if (this.View == ScheduleView.WorkWeek)
                                {
                                    try
                                    {
                                        TimeSpan duration = end.Subtract(start);
                                        DateTime day = this.qy[this.qy.Count - 1];
                                        day = day.Date;
                                        start = day.Add(start.TimeOfDay);
                                        end = start.Add(duration);
                                    }
                                    catch { }
                                }
                            }
                        }

                        else if (!(this.qy.Contains(start.Date)))
                        {
                            this.MoveNext();

                            // After MoveNext in WorkWeek view, the selection is placed on qx's
                            // date at the same time of day and length.
                            if (this.View == ScheduleView.WorkWeek)
                            {
                                TimeSpan duration = end.Subtract(start);
                                DateTime day = this.qx.Date;
                                start = day.Add(start.TimeOfDay);
                                end = start.Add(duration);
                            }
                        }
                    }
                }
                else
                {
                    // Views other than DayView select whole days: end is start plus one day.
                    start = this.ts.Add(offset);
                    end = start.AddDays(1);
                }

                // The move is dropped if start falls before eq or end's day falls after ep.
                if (start < this.eq)
                {
                    return;
                }
                if (end.Date > this.ep)
                {
                    return;
                }

                // ts and tf both take the new start before the range is applied, then a(key) runs
                // and the control repaints.
                this.ts = start;
                this.tf = start;

                this.a(new DateRange(start, end));
                this.a(key);
                this.Invalidate();
            }
        }
        #endregion
    }
}
