/*
 * Connects the Schedule control to the shared Janus control and field-owner interfaces, and
 * handles date changes, scroll-bar event forwarding and the layout of appointment rectangles.
 * AdjustNavigationDatesPosition sorts the appointments of each date/owner picture into
 * side-by-side lanes through ProcessVisAppoBounds and CheckAppointments, then turns lane indexes
 * into rectangles on the bound pictures. RePaintAppBounds lays out appointments of 24 hours or
 * more in the header through InitMultiDayAppointmentBounds and can make rulerTop taller. Both read
 * and write shared fields such as appointmentRows, visibleAppointments, rulerTop and
 * invalidateHeader. The Date setter sets invalidateHeader so that the next layout pass rebuilds
 * the appointment lists instead of only sorting them again.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using System.Xml;
using Janus.Windows.Common;
using Janus.Windows.Common.Layouts;
using Janus.Windows.Common.Theme;

namespace Janus.Windows.Schedule
{
	/// <summary>
	/// Represents the main control for the Schedule component.
	/// </summary>
	public partial class Schedule: ScrollableBase, ISchedule, ISupportAppearance,ISupportLocalization,
		IJanusXmlLayoutsSupport,ISupportInitialize,IJanusControl,IJanusFieldOwner,ISupportWatermarkImage,ITextBoxOwner
	{
		void IJanusControl.SaveItems(Stream stream)
		{
			// Saving items through the generic control interface stores the appointments
			// collection.
			SaveAppointments(stream);
		}

		IJanusWatermarkImage IJanusControl.WatermarkImage
		{
			get { return this.WatermarkImage; }
		}

		bool IJanusControl.Supports(ControlSupportedFeature feature)
		{
			// Only the features listed here report as supported; any other feature value falls
			// through to false.
			switch (feature)
			{
				case ControlSupportedFeature.AllowEdit:
				case ControlSupportedFeature.Caption:
				case ControlSupportedFeature.ColumnHeaderContextMenu:
				case ControlSupportedFeature.ColumnHeaderContextMenuStrip:
				case ControlSupportedFeature.GroupFooterContextMenu:
				case ControlSupportedFeature.GroupFooterContextMenuStrip:
				case ControlSupportedFeature.RowContextMenu:
				case ControlSupportedFeature.RowContextMenuStrip:
				case ControlSupportedFeature.Rows:
					return true;
				default:
					return false;
			}
		}

		IJanusLayout IJanusControl.CreateLayoutFromStream(Stream stream)
		{
			return ScheduleLayout.FromStream(stream);
		}

		IJanusLayout IJanusControl.CreateLayoutFromXMLReader(XmlReader reader)
		{
			return ScheduleLayout.FromXMLReader(reader);
		}

		IJanusLayout IJanusControl.CreateLayoutFromXMLString(string xml)
		{
			return ScheduleLayout.FromXMLString(xml);
		}

		Type IJanusControl.PredefinedFormatStyles
		{
			get { return typeof(ScheduleFormatStyle); }
		}

		bool IJanusFieldOwner.Supports(FieldOwnerSupportedFeature feature)
		{
			// Fields, filter conditions, format conditions and stored filter conditions are
			// supported; grouping, sorting and totals are not, which matches the null lists
			// returned below.
			switch (feature)
			{
				case FieldOwnerSupportedFeature.Field:
				case FieldOwnerSupportedFeature.FilterCondition:
				case FieldOwnerSupportedFeature.FormatCondition:
				case FieldOwnerSupportedFeature.StoredFilterConditions:
					return true;
				default:
					return false;
			}
		}

		IJanusControl IJanusFieldOwner.Owner
		{
			get { return this; }
		}

		IList IJanusFieldOwner.Fields
		{
			get { return this.columns; }
		}

		IJanusFilterCondition IJanusFieldOwner.FilterCondition
		{
			get { return this.filterCondition; }
			// The setter goes through the public FilterCondition property, so its side effects
			// still run; a value that is not an IFilterCondition throws InvalidCastException at
			// the cast.
			set { this.FilterCondition = (IFilterCondition)value; }
		}

		IList IJanusFieldOwner.FormatConditions
		{
			get { return this.formatConditions; }
		}

		IList IJanusFieldOwner.GroupHeaderTotals
		{
			// Grouping, totals and sort keys have no list here, so callers of these members must
			// accept null.
			get { return null; }
		}

		IList IJanusFieldOwner.Groups
		{
			get { return null; }
		}

		IList IJanusFieldOwner.SortKeys
		{
			get { return null; }
		}

		IList IJanusFieldOwner.StoredFilterConditions
		{
			get { return this.storedFilterConditions; }
		}

		bool IJanusFieldOwner.HasChildren
		{
			// The schedule has no child field owners, so Children returns null.
			get { return false; }
		}

		IList IJanusFieldOwner.Children
		{
			get { return null; }
		}

		int GetClientAreaRight()
		{
			// Left plus Width, the same edge as ClientRectangle.Right.
			return this.ClientRectangle.Width + this.ClientRectangle.Left;
		}

		int GetClientAreaBottom()
		{     
			return this.ClientRectangle.Height + this.ClientRectangle.Top;
		}

		#region UINavigation

		void NavigateTo()
		{
			DateTime dt;

			// The scroll position is read as a count of weeks past topMinDiff and turned into
			// days; with Value 12 and topMinDiff 10 the label shows Date plus 14 days.
			int diff = (this.VerticalScroll.Value - this.topMinDiff) * 7;

			try
			{
				// AddDays throws when the result leaves the DateTime range, and the catch then
				// falls back to the current date.
				dt = this.date.AddDays(diff);
			}
			catch
			{
				dt = this.date;
			}
			// The first call creates the label at the right edge, level with the mouse; later
			// calls only change its date and repaint it.
			if (this.ctlNav == null)
			{
				this.ctlNav = new NavigationLabel(this, dt, -1, HiddenAppointmentMode.Manual);
				Point pt = Cursor.Position;
				Graphics g = CreateGraphics();            
				pt = PointToClient(pt);            
				// The label is sized to fit the short date text in the control font, plus 2 pixels
				// each way for a border.
				Size sz = g.MeasureString(dt.ToShortDateString(), this.Font, 0).ToSize();
				sz.Width += 2;
				sz.Height += 2;
				// The label's right edge sits 5 pixels inside the client area's right edge.
				Rectangle rect = new Rectangle(GetClientAreaRight() - sz.Width - 5, pt.Y, sz.Width, sz.Height);            
				this.ctlNav.Bounds = rect;
				this.ctlNav.SetFocus(true);                        
				g.Dispose();
				g = null;
				this.Controls.Add(this.ctlNav);                
			}
			else
			{
				this.ctlNav.Date = dt;
				this.ctlNav.Invalidate();
			}
		}

		#endregion
        
		
		private ScheduleAppointmentOwnerCollection owners;

		/// <summary>
		/// Represents the minute interval used by the visual appointment and the AppointmnetOwner.
		/// </summary>
		[Browsable(false)]
		public int MinuteInterval
		{
			// CheckAppointments and ProcessVisAppoBounds divide by this interval, so it must not
			// be zero.
			get { return minuteInterval; }
		}

		/// <summary>
		/// Releases the unmanaged resources used by the Schedule control and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
            // The tooltip and hover timer are released whether or not disposing is true; the timer
            // is stopped first so it cannot fire during disposal.
            if(toolTip != null)
            {
                toolTip.Dispose();
                toolTip = null;
            }

            if (hoverTimer != null)
            {
                hoverTimer.Stop();
                hoverTimer.Dispose();
                hoverTimer = null;
            }

			if (disposing)
			{
				// The picture box is a managed object, so it is disposed only on the disposing
				// path.
				if (schedulePictureBox != null)
					schedulePictureBox.Dispose();				
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Call this method to update the internal list of visible owners <see cref = "Schedule.Schedule.VisibleOwners" />.
		/// </summary>
		void UpdateVisibleOwners()
		{
			// The list is rebuilt from scratch on each call and keeps the order of Owners,
			// skipping hidden owners.
			this.visibleOwners = new ArrayList();
			foreach (ScheduleAppointmentOwner owner in this.owners)
			{
				if (owner.Visible)
					this.visibleOwners.Add(owner);
			}
		}

		/// <summary>
		/// Represents the link between the Schedule control and the AppointmnetOwner object.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScheduleAppointmentOwnerCollection Owners
		{
			get { return owners; }
		}

		/// <summary>
		/// Represents the internal collection of the visual ScheduleAppointment object.
		/// </summary>
		[Browsable(false)]
		public ScheduleAppointmentCollection Appointments
		{
			get { return this.appos; }
		}

		/// <summary>
		/// Represents the internal collection of the visual RecurrenceAppointment object.
		/// </summary>
		[Browsable(false)]
		public RecurrenceAppointmentCollection RecurrenceAppointments
		{
			get { return this.recurrenceAppos; }
		}

		/// <summary>
		/// Represents the first visible date in the control
		/// </summary>
		[LocalizableAttribute(true), DescriptionAttribute("Represents the first visible date in the control"), CategoryAttribute("Dates/Times")]
		public DateTime Date
		{
			get { return this.date; }
			set
			{
                // The comparison uses only the date part of the new value. Outside DayView the
                // stored date is a week start, so any other day of the same week still passes this
                // check and is snapped back to the same value.
                if (this.date != value.Date)
                {
                    // A handler of the changing event can cancel the change; nothing has been
                    // modified at that point.
                    if(!RaiseDateChanging())
                        return ;

                    // An open in-place editor is closed before the date moves, so it is not left
                    // on a day that is no longer shown.
                    if (this.eventEditBox != null)
                    {
                        this.eventEditBox.CloseEditor();
                        this.eventEditBox = null;
                    }

                    DateTime oldDate = this.date;
                    this.date = value.Date;

                    // Outside DayView the stored date is snapped to the first day of its week.
                    if (this.View != ScheduleView.DayView)
                        this.date = this.GetFirstDayInWeek(this.date);

                    if (this.View == ScheduleView.DayView)
                    {
                        this.dates.PopulateDateCollection();
                    }
                    else if (this.View == ScheduleView.WorkWeek)
                    {
                        this.AttachScrollBarToDate();
                    }
                    else
                    {
                        // The whole weeks between the new and old dates move topMinDiff and the
                        // scroll value together, so NavigateTo's difference stays the same; a move
                        // of 21 days gives 3, and a partial week truncates toward zero.
                        int dif = (int)((this.date.Ticks - oldDate.Ticks) / (7 * TimeSpan.TicksPerDay));

                        this.topMinDiff += dif;
                        this.VerticalScroll.Value += dif;
                        this.AttachScrollBarToDate();
                    }

                    if (this.View != ScheduleView.DayView)
                        this.ReformatDateCollection();
                    
                    // This flag makes the next AdjustNavigationDatesPosition and RePaintAppBounds
                    // fetch appointments again instead of only sorting them again.
                    invalidateHeader = true;
                    this.OnDateChanged();
                }
			}
		}

        /// <summary>
        /// Represents the collection of the dates displayed by this Schedule
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), EditorAttribute(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), DescriptionAttribute("Represents the collection of the dates displayed by this Schedule"), CategoryAttribute("Dates/Times")]
        public DateCollection Dates
        {
            get { return this.dates; }
        }

		/// <summary>
		/// Represents the collection of ScheduleHourRange object used to format the rows in the Schedule control.
		/// </summary>
		[DescriptionAttribute("Represents the collection of ScheduleHourRange object used to format the rows in the Schedule control."), Browsable(false), ObsoleteAttribute("This property is obsolete. Use WorkingHourSchema.WorkingHoursRange property instead.")]
		public ScheduleHourRangeCollection DayViewHourRanges
		{
			get { return this.hourRanges; }
		}

		/// <summary>
		/// Gets the object that represents the work hour schema of this schedule.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public WorkingHoursSchema WorkingHourSchema
		{
			get { return this.workingHoursSchema; }
		}

		/// <summary>
		/// Determines if the Dates property should be serialized.
		/// </summary>
		public bool ShouldSerializeDates()
		{
			// Nothing is written while a design-time deserializer is active, and outside DayView.
			// In DayView it is written only when it differs from a newly built default collection.
			if (designTimeDeserializer != null)
				return false;

			return this.currentView == ScheduleView.DayView && !dates.Equals(new DateCollection(this));
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		public void ResetDates()
		{
			// A new collection replaces the old one, and the navigation header is given that same
			// instance so both stay in step.
			this.dates = new DateCollection(this);
			if (ctlNavDates != null)
				ctlNavDates.SetDates(dates);

			invalidateHeader = true;
			this.OnDateChanged();
		}

		/// <summary>
		/// Determines if the DayViewHourRange property should be serialized.
		/// </summary>
		public bool ShouldSerializeDayViewHourRange()
		{
			if (designTimeDeserializer != null)
				return false;

			// The ranges are written only when the collection holds at least one range.
			return hourRanges.Count > 0;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		public void ResetDayViewHourRange()
		{
			this.hourRanges.Clear();
			this.Invalidate();
		}

		void OnScrollBarDoubleClick(object sender, EventArgs e)
		{
			// The handlers below pass events raised on the scroll bar back to the control's own
			// handlers, so the scroll bar behaves as part of the schedule.
			OnDoubleClick(e);
		}

		void OnScrollBarMouseDown(object sender, MouseEventArgs e)
		{
			// In design mode mouse-down events on the scroll bar are not passed on.
			if (!DesignMode)
			{
				// The event arguments are relative to the scroll bar, so the point is rebuilt from
				// the cursor in this control's client coordinates; the other mouse and drag
				// handlers do the same.
				Point pt = Cursor.Position;
				pt = PointToClient(pt);
				MouseEventArgs ev = new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
				OnMouseDown(ev);
			}
		}

		void OnScrollBarMouseUp(object sender, MouseEventArgs e)
		{
			Point pt = Cursor.Position;
			pt = PointToClient(pt);
			MouseEventArgs ev = new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
			OnMouseUp(ev);
		}

		void OnScrollBarDragOver(object sender, DragEventArgs e)
		{
			Point pt = Cursor.Position;
			pt = PointToClient(pt);
			DragEventArgs ev = new DragEventArgs(e.Data, e.KeyState, pt.X, pt.Y, e.AllowedEffect, e.Effect);
			OnDragOver(ev);
		}

		void OnScrollBarDragDrop(object sender, DragEventArgs e)
		{
			Point pt = Cursor.Position;
			pt = PointToClient(pt);
			DragEventArgs ev = new DragEventArgs(e.Data, e.KeyState, pt.X, pt.Y, e.AllowedEffect, e.Effect);
			OnDragDrop(ev);
		}

		void OnScrollBarClick(object sender, EventArgs e)
		{
			// This calls the base class click handler directly, so any OnClick override in
			// Schedule is not run for scroll-bar clicks.
			base.OnClick(e);
		}

		void OnScrollBarMouseMove(object sender, MouseEventArgs e)
		{
			Point pt = Cursor.Position;
			pt = PointToClient(pt);
			MouseEventArgs ev = new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
			OnMouseMove(ev);
		}

		void OnScrollBarDragLeave(object sender, EventArgs e)
		{
			Point pt = Cursor.Position;
			pt = PointToClient(pt);
			// Leaving the scroll bar counts as leaving the control only when the cursor is also
			// outside the whole client rectangle.
			if (!ClientRectangle.Contains(pt))
				OnDragLeave(e);
		}

		void OnScrollBarMouseLeave(object sender, EventArgs e)
		{
			Point pt = Cursor.Position;
			pt = PointToClient(pt);
			if (!ClientRectangle.Contains(pt))
				OnMouseLeave(e);
		}

		void OnScrollBarKeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		void OnScrollBarKeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		void OnScrollBarKeyUp(object sender, KeyEventArgs e)
		{
			// This calls the base handler directly, so any OnKeyUp override in Schedule is skipped
			// for keys pressed on the scroll bar.
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Specifies the style used to display dates in a Schedule control.
		/// </summary>
		[DefaultValue(ScheduleView.DayView), DescriptionAttribute("Specifies the style used to display dates in a Schedule control."), CategoryAttribute("Appearance")]
		public ScheduleView View
		{
			get { return this.viewMode; }
		}        

		internal void InvalidatePictureBox()
		{
			// Passing true also invalidates child controls such as the picture boxes.
			this.Invalidate(true);
		}

		void ProcessVisAppoBounds(ScheduleAppointment[] _curRow, ScheduleAppointment _Appo, DateTime CurDate, SchedulePict _Owner)
		{
			// The duration and start are measured only within CurDate, so an appointment that
			// crosses midnight takes only that day's part.
			int durationT = (int)_Appo.GetDurationForCurrentDate(CurDate).TotalMinutes;
			int startT = (int)_Appo.GetStartTimeForCurrentDate(CurDate).TotalMinutes;

			// The slot count is taken from the start of the slot the appointment begins in and
			// rounded up, with at least one slot; starting at 545 minutes for 60 minutes with a
			// 30-minute interval gives (5+60)/30 = 2, plus 1 for the remainder, so 3 slots from
			// slot 18.
			int rows = (startT % this.minuteInterval + durationT) / this.minuteInterval;
			if ((startT % this.minuteInterval + durationT) % this.minuteInterval != 0)
				rows++;
			if (rows == 0)
				rows++;

			int start = startT / this.minuteInterval;

			// Tops are measured from the bottom of the navigation header when one exists,
			// otherwise from rulerTop.
			int top = this.rulerTop;

			if (this.ctlNavDates != null)
				top = this.ctlNavDates.Bottom;

			// Each array in appointmentRows is one lane, placed side by side with the others. The
			// appointment fills every slot it covers in the first lane that is free for it; its
			// lane index later picks its horizontal column.
			if (this.CheckAppointments(_curRow, _Appo, CurDate))
			{
				for (int a = start; a < start + rows; a++)
					_curRow.SetValue(_Appo, a);

				_Appo.regionIndex = appointmentRows.IndexOf(_curRow);
				// The top is moved up by the rows scrolled out of view; slot 18, first visible row
				// 16, hourHeight 20 and top 30 give 70.
				_Appo.VisibleTop = start * this.hourHeight + top - this.vScrollBar.GetFirstVisibleRow() * this.hourHeight;

				_Appo.VisibleHeight = rows * this.hourHeight;

				InitFilterString(_Appo, CurDate, start, rows, _Owner);
			}
			else
			{
				// When the lane is taken, the next lane is tried. A new empty lane of the same
				// length is added after the last one, and that always fits, so the recursion stops
				// after at most one more lane than there are now.
				int curIndex = appointmentRows.IndexOf(_curRow);

				if (curIndex == appointmentRows.Count - 1)
				{
					ScheduleAppointment[] newCurRow = new ScheduleAppointment[_curRow.Length];
					appointmentRows.Add(newCurRow);
					ProcessVisAppoBounds(newCurRow, _Appo, CurDate, _Owner);
				}
				else
				{
					ProcessVisAppoBounds((ScheduleAppointment[])appointmentRows[curIndex + 1], _Appo, CurDate, _Owner);
				}
			}
		}

		internal void SortVisibleAppointments()
		{
			// Outside DayView one combined list is sorted; in DayView each owner's list is sorted
			// on its own with a start-time comparer.
			if (this.currentView != ScheduleView.DayView)
			{
				AppointmentOwnerStartComparer singleComparer = new AppointmentOwnerStartComparer();
				visibleAppointments.Sort(singleComparer);
			}
			else
			{
				foreach (ScheduleAppoOwner owner in appoOwners)
				{
					AppointmentStartComparer comparer = new AppointmentStartComparer();
					owner.GetVisibleAppointments().Sort(comparer);
				}
			}
		}

        void AdjustNavigationDatesPosition()
        {
            // Every exception in the pass is caught and ignored, and then
            // invalidateAppointmentBounds stays true.
            try
            {
                // Every lane array has (int)timeScale * 24 slots; CheckAppointments clips to this
                // length.
                int colDays = (int)this.timeScale * 24;

                bool ctlNavDatesPaintOrigin = false;
                bool ctlNavDatesPaintDest = false;

                // After a date change the shown appointments are built again and the flag is
                // cleared; otherwise the existing lists are only sorted again.
                if (invalidateHeader)
                {
                    this.PopulateShownAppointmentArrayList();

                    invalidateHeader = false;
                }
                else
                {
                    SortVisibleAppointments();
                }


                // Clear all filter string positions
                try
                {
                    // Every filter rectangle is cleared first, so a bound picture that gets no
                    // bounds in this pass stays hidden.
                    foreach (AppointmentBoundPicture boundPicture in this.boundsPictureBox)
                    {
                        boundPicture._curFilter = Rectangle.Empty;
                        boundPicture.ResetFilter();
                    }
                }
                catch
                {
                }

                // Rectangles are later clipped to the client area below the ruler.
                Rectangle visibleRec = this.ClientRectangle;

                visibleRec.Y += this.rulerTop;
                visibleRec.Height -= this.rulerTop;

                foreach (SchedulePict schedulePict in schedulePictures)
                {
                    // Each date/owner picture gets its own lane set, starting with one empty lane.
                    appointmentRows = new ArrayList();

                    this.currentRow = new ScheduleAppointment[colDays];

                    appointmentRows.Add(this.currentRow);

                    ArrayList ownerVisAppos;

                    // A multi-user schedule uses the picture's owner, a schedule with no current
                    // owner uses the date alone, and otherwise the current owner's appointments
                    // for that date are used.
                    if (this.IsMultiUser)
                        ownerVisAppos = appoOwners.GetAppoOwner(schedulePict.GetDate(), schedulePict.GetOwner()).GetVisibleAppointments();
                    else if (this.CurrentOwner == null)
                        ownerVisAppos = appoOwners.GetAppoOwner(schedulePict.GetDate()).GetVisibleAppointments();
                    else
                        ownerVisAppos = appoOwners.GetAppoOwner(schedulePict.GetDate(), this.CurrentOwner).GetVisibleAppointments();

                    // This field holds each picture's list in turn and is left with the last
                    // picture's list when the loop ends.
                    this.visibleAppointments = ownerVisAppos;

                    foreach (ScheduleAppointment visAppo in ownerVisAppos)
                    {
                        // When FilterVisibleOwner is set, appointments of 24 hours or more are
                        // left to the header layout in RePaintAppBounds.
                        if (this.FilterVisibleOwner && visAppo.Duration.TotalHours >= 24)
                            continue;

                        ProcessVisAppoBounds(this.currentRow, visAppo, schedulePict.GetDate(), schedulePict);
                    }

                    foreach (AppointmentBoundPicture boundPictBox in boundsPictureBox)
                    {
                        // Only the bound pictures of this picture's date and owner are placed
                        // here; the owner is compared by reference.
                        if (boundPictBox.Date != schedulePict.GetDate() || boundPictBox.GetOwner() != schedulePict.GetOwner())
                            continue;

                        ScheduleAppointment visApp = boundPictBox.GetAppointment();

                        int pos = 0;
                        int witdh = 0;
                        int start = visApp.regionIndex;

                        // The appointment is widened to the right across the following lanes while
                        // its slots are free in them, and it stops at the first lane that
                        // conflicts.
                        int i = visApp.regionIndex + 1;
                        
                        for (int a = i; a < appointmentRows.Count; a++)
                        {
                            if (!this.CheckAppointments((ScheduleAppointment[])appointmentRows[a], visApp, schedulePict.GetDate()))
                                break;
                            start = a;                            
                        }

                        witdh = schedulePict.pictBox.Width + 5;

                        pos = schedulePict.pictBox.Left - 5;
                        
                        // The picture width plus 5 is divided evenly among the lanes, at least 10
                        // pixels each. With a width of 195 and 3 lanes the column is 66; an
                        // appointment in lane 1 that also spans lane 2 gets width 127 and starts
                        // 66 pixels right of the picture's left edge minus 5.
                        int colWidth = witdh / appointmentRows.Count;

                        if (colWidth < 10)
                            colWidth = 10;

                        witdh = colWidth * (start - visApp.regionIndex + 1) - 5;

                        pos = pos + colWidth * visApp.regionIndex;

                        Rectangle bounds = new Rectangle(pos, visApp.VisibleTop, witdh, visApp.VisibleHeight);

                        // FilterHiddenAbove is cleared when the appointment starts above the
                        // ruler's bottom edge and set otherwise.
                        if (visApp.VisibleTop < this.rulerTop + this.ClientRectangle.Top)
                            boundPictBox.FilterHiddenAbove = false;
                        else
                            boundPictBox.FilterHiddenAbove = true;

                        // After clipping to the area below the ruler, a rectangle is kept only if
                        // some height is left and it does not go past the picture's right edge.
                        bounds = Rectangle.Intersect(visibleRec, bounds);
                    
                        if (bounds.Height > 0 && bounds.Right <= schedulePict.pictBox.Right)
                            boundPictBox._curFilter = bounds;
                        else
                            boundPictBox._curFilter = Rectangle.Empty;

                        // An appointment wholly below the client area sets the flag for the lower
                        // label, and one ending within 5 pixels below the ruler or above sets the
                        // flag for the upper label.
                        if (witdh > 0 && visApp.VisibleHeight > 0)
                        {
                            if (visApp.VisibleTop >= this.GetClientAreaBottom())
                                ctlNavDatesPaintOrigin = true;
                            else if (visApp.VisibleTop + visApp.VisibleHeight <= this.rulerTop + 5 + this.ClientRectangle.Top)
                                ctlNavDatesPaintDest = true;
                        }

                        // The picture is given the lane count again for each bound picture that
                        // matches it.
                        schedulePict.ApplyAppointmentBounds(appointmentRows.Count);
                    }
                }

                // The upper label points forward (1) and the lower label backward (-1), both keyed
                // to the first date and drawn near the right edge of the left area of width
                // pictWidth.
                if (ctlNavDatesPaintDest)
                    this.PaintNavigationLabel(dates[0], 1, new Rectangle(this.pictWidth - 24, this.rulerTop + 2, 20, 8), HiddenAppointmentMode.Manual);

                if (ctlNavDatesPaintOrigin)
                    this.PaintNavigationLabel(dates[0], -1, new Rectangle(this.pictWidth - 24, this.GetClientAreaBottom() - 9, 20, 8), HiddenAppointmentMode.Manual);
                

                this.FixBoundsFiltersPosition();

                this.ControlIndex = 0;
                this.RefreshBoundsPictureBoxes();
                this.pictureBoxIndex = 0;

                // Filters that start within the left area up to pictWidth - 6 are cleared. Kept
                // filters that run below the visible area are cut at its bottom and marked not
                // completed, and any filter past the client's right edge is cleared.
                foreach (AppointmentBoundPicture appBound in boundsPictureBox)
                {
                    if (appBound._curFilter.Left > this.pictWidth - 6)
                    {
                        appBound.InitFilterImage();
                        if(appBound._curFilter.Bottom > visibleRec.Bottom)
                        {
                            appBound._curFilter.Height = visibleRec.Bottom - appBound._curFilter.Top;
                            appBound.IsFilterCompleted = false;
                        }
                        else
                        {
                            appBound.IsFilterCompleted = true;
                        }

                        appBound.InvalidateIm = true;                        
                    }
                    else
                    {
                        appBound._curFilter = Rectangle.Empty;
                    }

                    if (appBound._curFilter.Right > this.ClientRectangle.Right)
                        appBound._curFilter = Rectangle.Empty;

                }

                // The lanes are only meaningful during this pass and are dropped at its end.
                appointmentRows = null;

                if (this.ctlNavDates != null)
                {
                    this.ctlNavDates.BringToFront();
                }

                invalidateAppointmentBounds = false;
            }
            catch
            {
            }
        }

        void AdjustAppBoundsPictBoxNav()
        {
            foreach (SchedulePict schedulePict in this.schedulePictures)
            {
                // Each visible picture gets a backward label in its bottom-right corner, drawn
                // with the control's hiddenAppointmentMode.
                if (schedulePict.IsVisible())
                {
                    this.PaintNavigationLabel(schedulePict.GetDate(), -1, new Rectangle(schedulePict.pictBox.Right - 21, schedulePict.pictBox.Bottom - 9, 20, 8), this.hiddenAppointmentMode);
                }
            }
            this.RefreshBoundsPictureBoxes();
            this.pictureBoxIndex = 0;
        }

        internal int FixFiltersYPosition(int indexX, int indexY)
        {
            foreach (AppointmentBoundPicture appointmentBoundPicture in this.visibleBoundsPictureBox)
            {
                // While the point lies inside a visible filter, Y moves down one hour height plus
                // 4 and is checked again; with hourHeight 20 a hit at 100 tests 124 next. The
                // first free Y is returned.
                if (appointmentBoundPicture._curFilter.Contains(indexX, indexY))
                {
                    indexY = indexY + this.hourHeight + 4;
                    return FixFiltersYPosition(indexX, indexY);
                }
            }
            return indexY;
        }

		/// <summary>
		/// Specifies the type of alternating hourly background color used when the Schedule control is displayed in DayView mode.
		/// </summary>
		[CategoryAttribute("Appearance"), DescriptionAttribute("The mode of the alternating backcolor on day view"), DefaultValue(HourEvenOdd.None)]
		public HourEvenOdd HourEvenOdd
		{
			get { return this.hourEvenOdd; }
		}

		void InitMultiDayAppointmentBounds(AppointmentBoundPicture boundPicture, DateTime fromDate)
		{
			// Scrolled-off columns push left to negative values, so the first visible column
			// starts at pictWidth.
			int columnWidth = this.ctlNavDates.ColumnWidth;
			int width = 0;
			int left = this.pictWidth - this.firstVisibleColumn * columnWidth;

			ScheduleAppointment appointment = boundPicture.GetAppointment();
			DateTime endTime = appointment.EndTime;

			bool startsHere = false;
			bool endsHere = false;

			foreach (SchedulePict schedulePict in this.schedulePictures)
			{
				// Pictures of other owners still move left by one column, so positions follow
				// every picture in order.
				if (schedulePict.GetOwner().IsSameOwner(appointment.Owner))
				{
					DateTime curDate = schedulePict.GetDate();

					if (curDate == appointment.StartTime.Date)
						startsHere = true;
					else
						startsHere = false;

					// The appointment ends in this column when its end time lies between the
					// column's midnight and the next midnight, both included.
					if (curDate <= endTime && curDate.AddDays(1) >= endTime)
						endsHere = true;
					else
						endsHere = false;

					// The first column of this owner on or after fromDate in which the appointment
					// is still running gets a one-column segment, and then the method returns.
					if (fromDate <= curDate && appointment.EndTime > curDate)
					{
						width += columnWidth;
						if (width <= 0)
							continue;

						this.SetMultiDayBounds(boundPicture, width, startsHere, endsHere, left);

						// Further days are placed by a recursive call, starting the day after, on
						// the bound picture GetAppointmentBoundPicture returns for the same
						// appointment. This happens only while the column's date is before both
						// the last shown date and the appointment's display end date.
						AppointmentBoundPicture nextPicture = GetAppointmentBoundPicture(appointment);
						if (nextPicture != null)
						{
							if (schedulePict.GetDate() < this.dates[this.dates.Count - 1].Date && schedulePict.GetDate() < appointment.displayEndTime.Date)
								this.InitMultiDayAppointmentBounds(nextPicture, schedulePict.GetDate().AddDays(1));
						}
						return;
					}
					left += columnWidth;
				}
				else
				{
					left += columnWidth;
				}
			}
		}
				
		/// <summary>
		/// Returns true only when every slot the appointment needs on this date is empty in the
		/// given row array. It counts from the start of the slot the appointment begins in and rounds
		/// up, so a 60-minute appointment starting at 9:05 with a 30-minute interval needs 3
		/// slots. The slot range is clipped to the row length so that late appointments do not
		/// index past the end of the day.
		/// </summary>
		internal bool CheckAppointments(ScheduleAppointment[] _row, ScheduleAppointment _Appo, DateTime CurDate)
		{
			double durationT = _Appo.GetDurationForCurrentDate(CurDate).TotalMinutes;
			double startT = _Appo.GetStartTimeForCurrentDate(CurDate).TotalMinutes;

			int rows = ((int)startT % this.minuteInterval + (int)durationT) / this.minuteInterval;

			// A count of zero happens only for a zero-length appointment that starts exactly on a
			// slot boundary, such as start 540 with duration 0 and interval 30, and it still takes
			// one slot.
			if (((int)startT % this.minuteInterval + (int)durationT) % this.minuteInterval != 0)
				rows++;
			else if (rows == 0)
				rows++;

			int start = (int)startT / this.minuteInterval;

			if(start + rows > _row.Length)
				rows = _row.Length - start;

			for (int i = start; i < start + rows; i++)
				if (_row[i] != null)
					return false;
			return true;
		}

		internal ScheduleDayOfWeek WeekConvert(System.DayOfWeek Curday)
		{
			// Sunday and any other value not listed fall to the default and map to
			// ScheduleDayOfWeek.Sunday.
			switch (Curday)
			{
				case DayOfWeek.Monday:
					return ScheduleDayOfWeek.Monday;
				case DayOfWeek.Tuesday:
					return ScheduleDayOfWeek.Tuesday;
				case DayOfWeek.Wednesday:
					return ScheduleDayOfWeek.Wednesday;
				case DayOfWeek.Thursday:
					return ScheduleDayOfWeek.Thursday;
				case DayOfWeek.Friday:
					return ScheduleDayOfWeek.Friday;
				case DayOfWeek.Saturday:
					return ScheduleDayOfWeek.Saturday;
				default:
					return ScheduleDayOfWeek.Sunday;
			}
		}

		internal int GetDayOfWeek(DayOfWeek curday)
		{
			// Days are numbered 1 for Sunday through 7 for Saturday, which is the zero-based
			// DayOfWeek value plus one.
			switch (curday)
			{
				case DayOfWeek.Monday:
					return 2;
				case DayOfWeek.Tuesday:
					return 3;
				case DayOfWeek.Wednesday:
					return 4;
				case DayOfWeek.Thursday:
					return 5;
				case DayOfWeek.Friday:
					return 6;
				case DayOfWeek.Saturday:
					return 7;
				default:
					return 1;
			}
		}

		internal int WeekConvert(ScheduleDayOfWeek curday)
		{
			// Uses the same 1-to-7 numbering from Sunday as GetDayOfWeek, so both kinds of day
			// give equal numbers.
			switch (curday)
			{
				case ScheduleDayOfWeek.Monday:
					return 2;
				case ScheduleDayOfWeek.Tuesday:
					return 3;
				case ScheduleDayOfWeek.Wednesday:
					return 4;
				case ScheduleDayOfWeek.Thursday:
					return 5;
				case ScheduleDayOfWeek.Friday:
					return 6;
				case ScheduleDayOfWeek.Saturday:
					return 7;
				default:
					return 1;
			}
		}

		internal int FixAppBounds(int indexX, int indexY)
		{
			foreach (AppointmentBoundPicture appointmentBoundPicture in this.boundsPictureBox)
			{
				// Works like FixFiltersYPosition but checks every bound picture and tests one
				// pixel below Y, so a rectangle whose top edge is just under Y also counts as a
				// hit.
				if (appointmentBoundPicture._curFilter.Contains(indexX, indexY + 1))
				{
					indexY = indexY + this.hourHeight + 4;
					return FixAppBounds(indexX, indexY);
				}
			}
			return indexY;
		}

		/// <summary>
		/// Specifies the format of the displayed text in the header of the Schedule control. String should be in .net framework date-time format.
		/// </summary>
		[DefaultValue(""), DescriptionAttribute("Indicates the custom date-time format string for the header in the Schedule")]
		public string CustomDateFormat
		{
			get { return this.customDateFormat; }
			set
			{
				// Changing the format sends the same notification as a date change, and setting
				// the same string sends nothing.
				if (this.customDateFormat != value)
				{
					this.customDateFormat = value;
					this.OnDateChanged();
				}
			}
		}

		bool RePaintAppBounds(Graphics gr)
		{
			// Each visible bound picture is cleared first so that it is laid out again from
			// scratch.
			if (ctlNavDates != null)
				ctlNavDates.NeedsFocus = false;

			foreach (AppointmentBoundPicture appointmentBoundPicture in this.visibleBoundsPictureBox)
			{
				appointmentBoundPicture.InvalidateIm = false;
				appointmentBoundPicture._curFilter = Rectangle.Empty;
				appointmentBoundPicture.ResetFilter();
			}

			// Without FilterVisibleOwner no appointments go in the header: the multi-day list is
			// emptied and the method reports no size change.
			if (!FilterVisibleOwner)
			{
				if (this.visibleMultyDayAppos == null)
				{
					this.visibleMultyDayAppos = new ArrayList();
				}
				else
				{
					this.visibleMultyDayAppos.Clear();
				}
				return false;
			}

			bool result;
			if (this.invalidateHeader)
			{
				// The range covers the first to the last picture's date, so at least one schedule
				// picture must exist. A single-user schedule with a current owner also filters by
				// that owner.
				DateRange range = new DateRange(this.schedulePictures.GetItem(0).GetDate(), this.schedulePictures.GetItem(this.schedulePictures.Count - 1).GetDate());
				if (!this.IsMultiUser && this.CurrentOwner != null)
				{
					this.visibleMultyDayAppos = this.appos.GetVisibleAppointments(range, false, this.ownerFilter);
				}
				else
				{
					this.visibleMultyDayAppos = this.appos.GetVisibleAppointments(range, false);
				}
			}
			else
			{
				// Without a date change the cached list is only sorted again; invalidateHeader is
				// not cleared here.
				AppointmentStartComparer comparer = new AppointmentStartComparer();
				this.visibleMultyDayAppos.Sort(comparer);
			}

			foreach (ScheduleAppointment visibleMultyDayApp in visibleMultyDayAppos)
			{
				// Only appointments lasting 24 hours or more are laid out in the header.
				if (visibleMultyDayApp.Duration.TotalHours < 24)
					continue;

				AppointmentBoundPicture appoPictBox = GetAppointmentBoundPicture(visibleMultyDayApp);

				if (appoPictBox == null)
					continue;
				
				this.InitMultiDayAppointmentBounds(appoPictBox);
                
				// Segments that start inside the left area or beyond the client's right edge are
				// hidden.
				if (appoPictBox._curFilter.Left < this.pictWidth || appoPictBox._curFilter.Left > this.ClientRectangle.Right)
						appoPictBox._curFilter = Rectangle.Empty;

				if (ctlNavDates != null)
					ctlNavDates.Invalidate();
			}

			this.PopulateVisibleBoundsPictureBox();
			this.boundsPictWidth = 0;

			// The header must be two pixels taller than the stacked filter rectangles. rulerTop
			// only grows here, and true is returned only when it grew and the navigation header
			// exists and was resized, so the caller knows the layout has changed.
			int ret = this.GetFilterBoundsHeight() + 2;

			if (this.rulerTop < ret)
			{
				this.rulerTop = ret;

				if (this.ctlNavDates != null)
				{
					this.ctlNavDates.Height = this.rulerTop;
					this.InitControlSize(gr);
					result = true;
					return result;
				}
			}
			result = false;
			return result;
		}

        /// <summary>
        /// Represents the default style used to draw alpha blending.
        /// </summary>
        [DefaultValue(AlphaMode.Opaque), DescriptionAttribute("Determines the default AlphaMode used in format styles with AlphaMode empty.")]
        public AlphaMode DefaultAlphaMode
		{
			get { return this.defaultAlphaMode; }
		}

		/// <summary>
		/// Represents the default style used to draw alpha blending
		/// in the background of the control.
		/// </summary>
		[
		DefaultValue(AlphaMode.Empty),
		DescriptionAttribute("Represents the default BackColorAlphaMode used in format styles with BackColorAlphaMode empty."),
		CategoryAttribute("Format Styles")
		]
		public AlphaMode DefaultBackColorAlphaMode
		{
			get { return this.defaultBackColorAlphaMode; }
		}

		/// <summary>
		/// Represents the default style used to draw alpha blending
		/// in the fonreground of the control.
		/// </summary>
		[
		DefaultValue(AlphaMode.Empty),
		DescriptionAttribute("Represents the default ForeColorAlphaMode used in format styles with ForeColorAlphaMode empty."),
		CategoryAttribute("Format Styles")
		]
		public AlphaMode DefaultForeColorAlphaMode
		{
			get { return this.defaultForeColorAlphaMode; }
		}

		/// <summary>
		/// Represents the default alpha blending transparency 
		/// applied to control and all its child elements.
		/// </summary>
		[DefaultValue(255), DescriptionAttribute("Determines the default alpha level used in format styles with Alpha property empty.")]
		public int DefaultAlpha
		{
			get { return this.defaultAlpha; }
			set
			{
				// Values outside 0 to 255 throw, and setting the current value does not repaint.
				if (value < 0 || value > 255)
					throw new ArgumentOutOfRangeException();

				if (this.defaultAlpha != value)
				{
					this.defaultAlpha = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies whether the Tab key is handled by the control to select items.
		/// </summary>
		[DefaultValue(true), DescriptionAttribute("Indicates whether the Tab key is handled by the control to select items.")]
		public bool AcceptsTab
		{
			get { return this.acceptTabs; }
			set { this.acceptTabs = value; }
		}

		internal void DrawImage(Graphics Gr, Rectangle controlRec, Rectangle imageRec, Image image, Rectangle VisibleClip)
		{
			// The part of controlRec inside the clip is filled with BackColor; the method stops
			// early if nothing of it is visible.
			Rectangle drawingRec = Rectangle.Intersect(VisibleClip, controlRec);

			if (drawingRec.Width == 0 || drawingRec.Height == 0)
				return;

			Brush brush = new SolidBrush(this.BackColor);
			Gr.FillRectangle(brush, drawingRec);
			brush.Dispose();
			brush = null;

			// The image is drawn only where imageRec meets the clip, using the scroll-bar draw
			// mode; any other mode draws no image.
			drawingRec = Rectangle.Intersect(VisibleClip, imageRec);

			if (drawingRec.Width == 0 || drawingRec.Height == 0)
				return;

			if (image != null)
			{
				switch (this.scrollBarImageDrawMode)
				{
					case ImageDrawMode.Centered:
						GraphicsHelper.DrawInCenter(Gr, image, imageRec, drawingRec);
						break;
					case ImageDrawMode.Stretched:
						GraphicsHelper.DrawStretched(Gr, image, imageRec, drawingRec);
						break;
					case ImageDrawMode.Tiled:
						GraphicsHelper.DrawTiled(Gr, image, imageRec, drawingRec);
						break;
				}
			}

			// The getter creates the watermark object if it is missing, so the field is set by the
			// time it is used on the next line.
			if (this.WatermarkImage.Image != null)
				this.watermarkImage.DrawWatermarkImage(Gr, imageRec);
		}

		/// <summary>
		/// Gets an object that represents the background image and its settings.
		/// </summary>
		[
		DescriptionAttribute("Indicates how to draw a watermark image in the background."),
		TypeConverter(typeof(ExpandableObjectConverter)),DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ScheduleWatermarkImage WatermarkImage
		{
			get
			{
				// The watermark object is created on first use and kept for later calls.
				if (this.watermarkImage == null)
				{
					this.watermarkImage = new ScheduleWatermarkImage(this);
				}
				return this.watermarkImage;
			}
		}

		/// <summary>
		/// Determines if the WatermarkImage property should be serialized at run time.
		/// </summary>
		public bool ShouldSerializeWatermarkImage()
		{
			// A watermark that was never created has nothing to write.
			if (this.watermarkImage == null)
				return false;
			return this.watermarkImage.ShouldSerialize();
		}

		/// <summary>
		/// Resets the WatermarkImage property to its default values.
		/// </summary>
		public void ResetWatermarkImage()
		{
			// Reset goes through the property, so a watermark object is created first if none
			// exists.
			this.WatermarkImage.Reset();
		}
    }
}
