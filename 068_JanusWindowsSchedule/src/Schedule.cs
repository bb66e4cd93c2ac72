/*
 * Declares the state of the Schedule calendar control and implements several of its plumbing
 * contracts: XML layout persistence, ISupportInitialize, the text-box owner hooks, a current-time
 * highlight timer, designer-visible format style properties, and the IJanusControl bridge used by
 * shared Janus infrastructure. Layout persistence runs in one of two modes chosen by the
 * _serializeProperties and _deserializeProperties flags. Property mode writes or reads display
 * settings and the names of bound members. The other mode writes or reads the Fields, Owners and
 * Appointments collections themselves. Most property setters compare against the stored value
 * first, so assigning the current value repaints nothing and triggers no side effects.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms;


using System.Drawing.Imaging;
using Janus.Windows.Common;
using Janus.Windows.Common.Layouts;
using Janus.Windows.Schedule.Design;

namespace Janus.Windows.Schedule
{
	/// <summary>
	/// Represents a calendar control that allows the user to view or delete a list of appointments. 
	/// </summary>
	[System.ComponentModel.DefaultProperty("Date"), System.ComponentModel.DefaultEvent("AppointmentChanged"),
	ToolboxItem(true), ListBindable(true),
	LicenseProvider(typeof(ScheduleLicenseProvider)), Designer(typeof(ScheduleDesigner))
	]
	public partial class Schedule : ScrollableBase, Janush, Janusav, Janusp, Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport, ISupportInitialize, IJanusControl, IJanusFieldOwner, Janusu, ITextBoxOwner
	{
		/// <summary>
		/// Exception text stating that values affecting the data source cannot change while an
		/// appointment is being read.
		/// </summary>
		private const string DataSourceLockedMessage = "You can not change any values that affect the datasource while the control is reading an appointment";
		/// <summary>
		/// Key strings for seven bound members, each prefixed with three underscores. Their names
		/// line up with the _xxxMemberInfo, _xxxProperty and _xxxMember field groups declared
		/// further down.
		/// </summary>
		private const string DescriptionMemberKey = "___DescriptionMember";
		private const string TextMemberKey = "___TextMember";
		private const string StartTimeMemberKey = "___StartTimeMember";
		private const string EndTimeMemberKey = "___EndTimeMember";
		private const string OwnerMemberKey = "___OwnerMember";
		private const string RecurrenceInfoMemberKey = "___RecurrenceInfoMember";
		private const string AppointmentLayoutInfoMemberKey = "___AppointmentLayoutInfoMember";

		/// <summary>
		/// Designer-style container field, initialised to null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Refresh timer for the current-time highlight. UpdateCurrentTimeTimer creates it only
		/// while highlighting is active and disposes it and resets it to null otherwise, so null
		/// means no highlight refresh is running.
		/// </summary>
		private Timer _tmrWholeDayCurrentTimer = null;
		/// <summary>
		/// True only between ISupportInitialize.BeginInit and EndInit. It is exposed read-only
		/// through the Initializing property.
		/// </summary>
		private bool _initializing;
		private bool _useDefaultMenu;
		/// <summary>
		/// Created lazily by the EmptyContextMenu getter and then reused, so every editor text box
		/// that receives it shares one instance.
		/// </summary>
		private System.Windows.Forms.ContextMenu _emptyContextMenu;
		/// <summary>
		/// Empty means the decision follows the visual style: UpdateCurrentTimeTimer treats Empty
		/// as on only under VisualStyle.Office2003.
		/// </summary>
		private TriState _highlightCurrentTime = TriState.Empty;
		private bool _showMinutesInTimeNavigator;
		/// <summary>
		/// Source of the key context returned by GetLicenseKeyContext. It must be assigned before
		/// that method is called, because the method dereferences it directly.
		/// </summary>
		private ScheduleLicenseProvider.hj _licenseInfo;

		/// <summary>
		/// Kept within 0 to 1 by the DefaultBlend setter, which throws for values outside that
		/// range.
		/// </summary>
		private float _defaultBlend = 0F;
		/// <summary>
		/// Starts as SystemColors.Window, the same value ResetBlendColor assigns and
		/// ShouldSerializeBlendColor treats as the default.
		/// </summary>
		private Color _blendColor = SystemColors.Window;
		private string _appointmentsPrefix;
		/// <summary>
		/// Backing fields for the read-only format style properties. Their getters never create an
		/// instance, and the ShouldSerialize and Reset methods call into them directly, so each
		/// must be assigned before the designer or IJanusControl.FormatStyles touches it.
		/// </summary>
		private ScheduleFormatStyle _hour_background_style = null;
		private ScheduleFormatStyle _weekDaysBackgroundStyle = null;
		private ScheduleFormatStyle _monthDaysFormatStyle = null;
		private ScheduleFormatStyle _alternatingMonthDaysFormatStyle = null;
		private ScheduleFormatStyle _alternatingHourBackgroundStyle = null;
		private ScheduleFormatStyle _selectedFormatStyle = null;
		private ScheduleFormatStyle _selectedInactiveFormatStyle = null;
		private ScheduleFormatStyle _timeNavigatorFormatStyle = null;
		private ScheduleFormatStyle _headersFormatStyle = null;
		private ScheduleFormatStyle _allDayAreaBackgroundStyle = null;
		private ScheduleFormatStyle _appointmentsFormatStyle = null;
		private ScheduleFormatStyle _workingHourBackgroundStyle = null;
		private ScheduleFormatStyle _alternatingWorkingHourBackgroundStyle = null;

		private System.Timers.Timer _backgroundTimer;
		private System.Windows.Forms.Timer _uiTimer;
		private Janusk _layoutEngine;
		private int _boundAppointmentCount;
		internal ArrayList _appointmentList;
		private ScheduleAppointmentOwnerCollection _owners;
		/// <summary>
		/// Two appointment collections: Deserialize builds this one with _boundAppointmentCount and
		/// a true flag, and _appointments with 0 and a false flag. Only _appointments receives the
		/// deserialized items.
		/// </summary>
		private ScheduleAppointmentCollection _dataAppointments;
		internal ScheduleAppointmentCollection _appointments;
		private RecurrenceAppointmentCollection _recurrenceAppointments;
		internal DateTime _date;
		private DateCollection _dates;
		private ScheduleHourRangeCollection _hourRanges;
		private WorkingHoursSchema _workingHourSchema;
		internal bool _invalidated;
		private ScheduleView _view;
		private ScheduleView _previousView;
		private ScheduleAppointment[] _appointmentArray;
		internal ArrayList _visibleAppointments;
		internal bool _customRowHeight;
		internal int _rowHeight;
		private int _rowSpan;
		private HourEvenOdd _hourEvenOdd;
		private int _appointmentSpacing;
		internal ArrayList _dayList;
		internal ArrayList _columnList;
		private string _dataMember;
		private AlphaMode _appointmentAlphaMode;
		private AlphaMode _backgroundAlphaMode;
		private AlphaMode _headerAlphaMode;
		private int _alphaLevel;
		private bool _showWatermark;
		private ScheduleWatermarkImage _watermarkImage;
		private ImageDrawMode _watermarkDrawMode;
		private Rectangle _watermarkBounds;
		internal bool _suspendPaint;
		private Font _headerFont;
		private Font _timeNavigatorFont;
		private ScheduleDayOfWeek _firstDayOfWeek;
		private ScheduleDayOfWeek _workWeekStart;
		private ScheduleDayOfWeek _workWeekEnd;
		private Font _appointmentFont;
		private Font _hourFont;
		private bool _boldHours;
		private bool _showHeaders;
		private int _workStartHour;
		private int _workEndHour;
		private TimeSpan _firstVisibleTime;
		private TimeSpan _timeSlot;
		internal int _minimumColumnWidth;
		private int _maximumColumnWidth;
		private bool _fitColumns;
		private Color _lineColor;
		private Color _separatorColor;
		internal bool _showToday;
		private DateTime _workStartTime;
		private DateTime _workEndTime;
		private TimeSpan _defaultDuration;
		internal DateTime _selectionEnd;
		internal ArrayList _selectedDates;
		internal bool _selectionChanging;
		internal bool _hasSelection;
		private TimeSpan _scrollTime;
		private DateTime _selectionStart;
		internal bool _wholeDaySelection;
		private ScheduleAppointmentOwner _selectedOwner;
		internal bool _ownerSelected;
		private TimeHintOnAppointments _timeHintOnAppointments;
		internal bool _dragging;
		private bool _firstDateSet;
		private DateTime _firstDate;
		internal Janusg _hitTest;
		internal ScheduleAppointment _hotAppointment;
		private bool _editing;
		private bool _editCancelled;
		private Janusam _textEditor;
		internal ScheduleAppointment _editedAppointment;
		private DateRange _dragRange;
		private TimeSpan _dragOffset;
		private Cursor _dragCursor;
		private DateTime _dragStartTime;
		private ScheduleAppointment _draggedAppointment;
		internal Janusaq _dragHelper;
		private DateTime _mouseDownTime;
		private Point _mouseDownPoint;
		private Point _lastMousePoint;
		private bool _mouseDown;
		private bool _resizing;
		internal Janusas _timeNavigator;
		internal TimeSpan _navigatorInterval;
		internal int _columnCount;
		private Janusak _ownerHeader;
		internal Janusf _headerArea;
		private int _headerHeight;
		private Janusf _allDayArea;
		private int _allDayHeight;
		private Janusaa _scrollInfo;
		private int _scrollOffset;
		internal bool _layoutPending;
		private int _updateCount;
		private bool _dataBound;
		private AllowAppointmentDrag _allowAppointmentDrag;
		private bool _allowAppointmentDelete;
		private bool _allowAppointmentEdit;
		private bool _allowAppointmentAdd;
		private bool _allowAppointmentResize;
		internal bool _dataChanging;
		private IList _dataList;
		private object _dataSource;
		private BindingMemberInfo _dataMemberInfo;
		private CurrencyManager _currencyManager;
		private ScheduleFieldCollection _fields;
		/// <summary>
		/// Compared with _previousLayout in EndInit, so a layout that is already the previous one
		/// is not attached again.
		/// </summary>
		private ScheduleLayout _currentLayout;
		private ScheduleLayout _previousLayout;
		/// <summary>
		/// Selects the Deserialize branch. False means the Fields, Owners and Appointments
		/// collections are rebuilt; true means display properties and member names are read.
		/// </summary>
		private bool _deserializeProperties;
		private ScheduleLayoutCollection _layouts;
		/// <summary>
		/// Selects the Serialize branch, mirroring _deserializeProperties: true writes layout
		/// properties and member names, false writes the data collections.
		/// </summary>
		private bool _serializeProperties;
		private CurrencyManager _ownersCurrencyManager;
		private BindingMemberInfo _descriptionMemberInfo;
		private BindingMemberInfo _textMemberInfo;
		private BindingMemberInfo _startTimeMemberInfo;
		private BindingMemberInfo _endTimeMemberInfo;
		private BindingMemberInfo _ownerMemberInfo;
		private BindingMemberInfo _recurrenceInfoMemberInfo;
		private BindingMemberInfo _appointmentLayoutInfoMemberInfo;
		private PropertyDescriptor _descriptionProperty;
		private PropertyDescriptor _textProperty;
		private PropertyDescriptor _startTimeProperty;
		private PropertyDescriptor _endTimeProperty;
		private PropertyDescriptor _ownerProperty;
		private PropertyDescriptor _recurrenceInfoProperty;
		private PropertyDescriptor _appointmentLayoutInfoProperty;
		private bool _dataTableCreated;
		private DataTable _dataTable;
		private string _descriptionMember;
		private string _textMember;
		private string _startTimeMember;
		private string _endTimeMember;
		private string _ownerMember;
		private string _recurrenceInfoMember;
		private string _appointmentLayoutInfoMember;
		private ScheduleFormatConditionCollection _formatConditions;
		private IFilterCondition _filterCondition;
		private Font _ownerFont;
		internal Janusr _ownerHeaders;
		internal Janusr _dayHeaders;
		private int _ownerOffset;
		internal ArrayList _visibleOwners;
		internal ArrayList _visibleDays;
		private int _visibleOwnerCount;
		private ArrayList _hiddenAppointments;
		private HiddenAppointmentMode _hiddenAppointmentMode;
		private int _hiddenAppointmentCount;
		private DateTime _firstVisibleDate;
		private DateTime _lastVisibleDate;
		private Pen _gridPen;
		private Color _timeTextColor;
		private Pen _separatorPen;
		private ScheduleSelectedAppointments _selectedAppointments;
		private TimeFormat _timeFormat;
		private Color _todayBackColor;
		private Color _todayHeaderColor;
		private Color _todayBorderColor;
		private Brush _highlightBrush;
		private Brush _disabledBrush;
		private bool _showClock;
		private Janusak _ownerHeaderArea;
		private ScheduleAppointmentOwner _currentOwner;
		private ClockStyle _clockStyle;
		private Pen _clockPen;
		private Appearance _appearance;
		private bool _showBorder;
		private ImageSource _imageSource;
		private Image[] _images;
		private ImageList _imageList;
		private int _timerInterval;
		private int _imageWidth;
		private int _imageHeight;
		private ImageList _internalImageList;
		private Rectangle _clientArea;
		private bool _boundsValid;
		internal bool _isDisposing;
		private Interval _interval;
		private HideSelection _hideSelection;
		private bool _readOnlyMode;
		private bool _allowSelection;
		private int _newAppointmentOffset;
		private AddNewMode _addNewMode;
		private bool _addingNew;
		private bool _autoEdit;
		internal bool _addNewPending;
		internal ScheduleAppointment _newAppointment;
		private bool _inLabelEdit;
		private bool _raiseEvents;
		private bool _keyHandled;
		private int _editDelay;
		private AddAction _addAction;
		private bool _allowAddNew;
		private bool _addNewStarted;
		private DateTime _addNewTime;
		private ScheduleAppointment _addNewAppointment;
		internal DateTime _lastClickTime;
		internal DateTime _lastClickDate;
		internal Janusv _toolTip;
		private ScheduleStoredFilterCollection _storedFilters;
		private bool _multiOwner;
		internal bool _ownerColumnsChanged;
		private Janusar _paintHelper;
		private int _scrollStep;
		private bool _showAllDayArea;
		private bool _showOwnerHeaders;
		private bool _showWeekendDays;
		/// <summary>
		/// Read only in the data branch of Deserialize, where it decides whether the Fields
		/// collection is rebuilt from the layout.
		/// </summary>
		private bool _serializeFields;

		/// <summary>
		/// Reads a layout back in one of two modes. In data mode, Fields (when _serializeFields is
		/// set) and Owners are replaced with fresh collections and filled from their entries. Both
		/// appointment collections are then recreated, recurrence appointments are cleared, and
		/// only _appointments is filled. A missing entry leaves the new collection empty rather
		/// than keeping the old contents.
		/// </summary>
		void IJanusXmlLayoutsSupport.Deserialize(JanusLayoutReader layoutProps)
		{
			if (!this._deserializeProperties)
			{
				// When _serializeFields is false the existing _fields instance is kept, even
				// though Serialize writes a Fields entry in data mode.
				if (_serializeFields)
				{
					PropertyValue pvFieldCol = layoutProps["Fields"];
					_fields = new ScheduleFieldCollection(this);
					if (pvFieldCol != null) pvFieldCol.DeserializeObject(_fields);
				}
				// The owner collection is always replaced. A layout without an Owners entry
				// therefore leaves the control with an empty owner collection.
				PropertyValue pvOwner = layoutProps["Owners"];
				_owners = new ScheduleAppointmentOwnerCollection(this);
				if (pvOwner != null) pvOwner.DeserializeObject(_owners);
				r();
				// Called with a null object and an empty BindingMemberInfo before the appointment
				// collections are recreated below.
				this.a(null, new BindingMemberInfo(""), false);
				PropertyValue pvAppointments = layoutProps["Appointments"];
				_dataAppointments = new ScheduleAppointmentCollection(this, this._boundAppointmentCount, true);
				_appointments = new ScheduleAppointmentCollection(this, 0, false);
				// The recurrence collection is cleared in place rather than recreated, so the same
				// instance is kept while its entries from the previous data are dropped.
				_recurrenceAppointments.Clear();
				if (pvAppointments != null) pvAppointments.DeserializeObject(_appointments);
			}
			else
			{
				// Property mode. The section reader runs first, then the four member names and
				// MultiOwner are assigned through their public setters so those setters' side
				// effects apply. Any absent entry falls back to "" or false. For example, a layout
				// holding only StartTimeMember = "Start" clears EndTimeMember, TextMember and
				// OwnerMember to "" and sets MultiOwner to false.
				this.a(layoutProps, default(Janusn));
				this.StartTimeMember = (string)layoutProps.GetPropertyValue("StartTimeMember", typeof(string), "");
				this.EndTimeMember = (string)layoutProps.GetPropertyValue("EndTimeMember", typeof(string), "");
				this.TextMember = (string)layoutProps.GetPropertyValue("TextMember", typeof(string), "");
				this.OwnerMember = (string)layoutProps.GetPropertyValue("OwnerMember", typeof(string), "");
				this.MultiOwner = (bool)layoutProps.GetPropertyValue("MultiOwner", typeof(bool), false);
			}
		}
		/// <summary>
		/// Mirror of Deserialize. Property mode writes the layout sections, the Layouts collection
		/// when it is non-empty, and each member name only when it is not "". MultiOwner is written
		/// only when true, and these omissions round-trip because Deserialize restores "" and false
		/// for absent entries. Data mode writes Fields, Owners and Appointments unconditionally.
		/// </summary>
		void IJanusXmlLayoutsSupport.Serialize(JanusLayoutWriter layoutProps)
		{
			if (this._serializeProperties)
			{
				this.WriteLayoutProperties(layoutProps);
				if (this._layouts.Count > 0) layoutProps.AddValue("Layouts", this._layouts);
				if (StartTimeMember != "") layoutProps.AddValue("StartTimeMember", this.StartTimeMember);
				if (EndTimeMember != "") layoutProps.AddValue("EndTimeMember", this.EndTimeMember);
				if (TextMember != "") layoutProps.AddValue("TextMember", this.TextMember);
				if (OwnerMember != "") layoutProps.AddValue("OwnerMember", this.OwnerMember);
				if (_multiOwner) layoutProps.AddValue("MultiOwner", this._multiOwner);

			}
			else
			{
				layoutProps.AddValue("Fields", this._fields);
				layoutProps.AddValue("Owners", this._owners);
				layoutProps.AddValue("Appointments", _appointments);
			}
		}
		/// <summary>
		/// A null identifier together with IsCollection = false makes the layout system treat the
		/// control as a single unnamed object.
		/// </summary>
		string IJanusXmlLayoutsSupport.Identifier
		{
			get { return null; }
		}

		bool IJanusXmlLayoutsSupport.IsCollection
		{
			get { return false; }
		}

		#region  XmlLayouts related members

		/// <summary>
		/// Used internally.
		/// </summary>
		internal void WriteLayoutProperties(Janus.Windows.Common.Layouts.JanusLayoutWriter layoutProps)
		{
			// With a current layout, Update() runs first so the layout reflects the control before
			// anything is written. Each section writer is skipped when its Janusn flag is set in
			// PersistenceMode; a clear bit means the section is written. For example, a
			// PersistenceMode containing only Janusn.b skips c(layoutProps) and writes the other
			// six flagged sections.
			if (this._currentLayout != null)
			{
				this._currentLayout.Update();
				if ((this._currentLayout.PersistenceMode & Janusn.a) == 0) this.h(layoutProps);
				if ((this._currentLayout.PersistenceMode & Janusn.b) == 0) this.c(layoutProps);
				if ((this._currentLayout.PersistenceMode & Janusn.c) == 0) this.e(layoutProps);
				if ((this._currentLayout.PersistenceMode & Janusn.d) == 0) this.d(layoutProps);
				if ((this._currentLayout.PersistenceMode & Janusn.e) == 0) this.b(layoutProps);
				if ((this._currentLayout.PersistenceMode & Janusn.f) == 0) this.i(layoutProps);
				if ((this._currentLayout.PersistenceMode & Janusn.g) == 0) this.a(layoutProps);
				// The extra date section is written only in Day view with more than one date. A
				// Day view showing a single date, or any other view, omits it in both branches.
				if (this.View == ScheduleView.Day)
					if (this._dates.Count > 1) this.f(layoutProps);
				// g(layoutProps) has no PersistenceMode flag, so it is written whenever a current
				// layout exists.
				this.g(layoutProps);
				// WorkingHourSchema is added only when its c() check returns true, and only in
				// this branch. Without a current layout it is never written.
				if (_workingHourSchema.c()) layoutProps.AddValue("WorkingHourSchema", this._workingHourSchema);
			}
			else
			{
				// Without a current layout every section is written unconditionally. The order
				// differs from the branch above, with g second instead of after the flagged
				// sections.
				this.h(layoutProps);
				this.g(layoutProps);
				this.c(layoutProps);
				this.e(layoutProps);
				this.d(layoutProps);
				this.b(layoutProps);
				this.i(layoutProps);
				this.a(layoutProps);
				if (this.View == ScheduleView.Day)
					if (this._dates.Count > 1) this.f(layoutProps);
			}
		}

		#endregion


		#region Priopertirs

		/// <summary>
		/// Specifies whether the current date-time will be highlighted
		/// </summary>
		[DefaultValue(TriState.Empty), Description("Specifies whether the current date-time will be highlighted")]
		public TriState HighlightCurrentTime
		{
			get
			{
				return this._highlightCurrentTime;
			}
			// A change first creates or disposes the refresh timer, then repaints. For example,
			// setting True under a non-Office2003 style creates the one-minute timer, and setting
			// Empty afterwards disposes it again.
			set
			{
				if (this._highlightCurrentTime != value)
				{
					this._highlightCurrentTime = value;
					this.UpdateCurrentTimeTimer();
					base.Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies whether the minutes should be displayed in the time navigator bar.
		/// </summary>
		[DefaultValue(false), Description("Specifies whether the minutes should be displayed in the time navigator bar.")]
		public bool ShowMinutesInTimeNavigator
		{
			get
			{
				return this._showMinutesInTimeNavigator;
			}
			set
			{
				// Only the repaint depends on this value here; no layout recalculation is
				// triggered.
				if (_showMinutesInTimeNavigator != value)
				{
					_showMinutesInTimeNavigator = value;
					Invalidate();
				}
			}
		}
		#endregion

		#region Implementation
	
		/// <summary>
		/// used internally.
		/// </summary>
		/// <returns></returns>
		internal ScheduleLicenseProvider.hk GetLicenseKeyContext()
		{
			// Delegates directly to _licenseInfo, so the result is whatever context that object
			// produces.
			return _licenseInfo.a();
		}


		Schedule Janusu.ScheduleControl { get { return this; } }
		/// <summary>
		/// Marks the layout as pending. In Day view it additionally calls b9(); in other views only
		/// the flag changes.
		/// </summary>
		void Janusu.a() { _layoutPending = true; if (_view == ScheduleView.Day) b9(); }

		Schedule Janush.ScheduleControl { get { return this; } }
		/// <summary>
		/// Invalidate(true) repaints child controls as well as the control itself.
		/// </summary>
		void Janush.a() { base.Invalidate(true); }

		Schedule Janusp.ScheduleControl { get { return this; } }

		/// <summary>
		/// The time navigator paints separately, so in Day view it is invalidated too when it
		/// exists. In other views only the control itself repaints.
		/// </summary>
		internal void InvalidateWithTimeNavigator()
		{
			Invalidate();
			if (_view == ScheduleView.Day && _timeNavigator != null) _timeNavigator.Invalidate();
		}

		internal void InvalidateView()
		{
			this.Invalidate();
		}
		#endregion

		#region Layout Related

		internal bool Initializing
		{
			get
			{
				return _initializing;
			}
		}

		/// <summary>
		/// Implementation of the ISupportInitialize
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			_initializing = true;
		}

		/// <summary>
		/// Implementation of the ISupportInitialize
		/// </summary>
		void ISupportInitialize.EndInit()
		{
			// The guard makes an EndInit without a matching BeginInit a no-op. Otherwise the
			// current layout is taken from _layouts, and only a non-null layout that differs from
			// _previousLayout is flagged, attached to this control and followed by v().
			// OnLayoutLoad is raised whenever a pending initialisation completes, even when no
			// layout was selected.
			if (_initializing)
			{
				_initializing = false;
				this._currentLayout = this._layouts.d();
				if (this._currentLayout != null && this._currentLayout != this._previousLayout)
				{
					this._currentLayout.yb = true;
					this._currentLayout.Schedule = this;
					v();
				}
				OnLayoutLoad(EventArgs.Empty);
			}
		}

		#endregion

		#region ITextBoxOwner Members

		TextBox ITextBoxOwner.TextBoxControl
		{
			get
			{
				// Exposes the in-place editor's text box. It returns null whenever no editor has
				// been created yet.
				if (_textEditor != null) return _textEditor.mu;
				return null;
			}
		}

		bool ITextBoxOwner.UseDefaultMenu
		{
			get
			{
				return _useDefaultMenu;
			}
			set
			{
				// Without an editor only the flag is stored. With an editor: if the new value is
				// false and the text box currently holds EmptyContextMenu, its menu is cleared to
				// null. Every other case assigns EmptyContextMenu.
				if (value != _useDefaultMenu)
				{
					_useDefaultMenu = value;
					if (_textEditor != null)
					{
						if (!_useDefaultMenu && _textEditor.mu.ContextMenu == EmptyContextMenu)
							_textEditor.mu.ContextMenu = null;
						else _textEditor.mu.ContextMenu = EmptyContextMenu;
					}
				}
			}

		}

		/// <summary>
		/// Used internally for retrieving an empty context menu.
		/// </summary>
		internal ContextMenu EmptyContextMenu
		{
			get
			{
				// Lazy creation means the menu object exists only after the first request, and
				// later requests return the same instance.
				if (_emptyContextMenu == null) _emptyContextMenu = new ContextMenu();
				return this._emptyContextMenu;
			}
		}

		#endregion
	
		#region Highlight Current Time
		private void UpdateCurrentTimeTimer()
		{
			// Highlighting is on when explicitly True, or when Empty under the Office2003 visual
			// style. The VisualStyle is read at the moment this method runs.
			if (this._highlightCurrentTime == TriState.True || (this._highlightCurrentTime == TriState.Empty && this.VisualStyle == VisualStyle.Office2003))
			{
				// The null check prevents a second timer and a duplicate Tick subscription when
				// the method runs again while highlighting is already on.
				if (this._tmrWholeDayCurrentTimer == null)
				{
					this._tmrWholeDayCurrentTimer = new Timer();
					this._tmrWholeDayCurrentTimer.Tick += new EventHandler(this.b);
					// The 60000 ms interval makes handler b fire once a minute while the timer is
					// enabled.
					this._tmrWholeDayCurrentTimer.Interval = 60000;
					this._tmrWholeDayCurrentTimer.Enabled = true;
				}
			}
			else
			{
				if (this._tmrWholeDayCurrentTimer != null)
				{
					// Teardown disables the timer, unhooks handler b, disposes it and clears the
					// field. Any exception along the way is swallowed, so the property setter that
					// called this method still goes on to repaint.
					try
					{
						this._tmrWholeDayCurrentTimer.Enabled = false;
						this._tmrWholeDayCurrentTimer.Tick -= new EventHandler(this.b);
						this._tmrWholeDayCurrentTimer.Dispose();
						this._tmrWholeDayCurrentTimer = null;
					}
					catch
					{
					}
				}
			}
		}
		#endregion

		#region custumize

		/// <summary>
		/// Gets or sets the string extension placed before the first line of the text of the appointments.
		/// </summary>
		[DefaultValue(""), Localizable(true), Description("Represents the string displayed before the text of the appointments.")]
		public string AppointmentsPrefix
		{
			get
			{
				return _appointmentsPrefix;
			}
			set
			{
				// Strings are compared by value here, so assigning an equal string does not
				// repaint.
				if (_appointmentsPrefix != value)
				{
					_appointmentsPrefix = value;
					Invalidate();
				}
			}
		}

		#region BlendColor

		/// <summary>
		/// Specifies the default blend color to be used for the BackColorGradient property of the ScheduleFormatStyle object.
		/// </summary>
		[DefaultValue((float)0), Description("The default percentage of the BlendColor to be used.")]
		public float DefaultBlend
		{
			get
			{
				return this._defaultBlend;
			}
			set
			{
				// The range check runs only when the value differs from the stored one. For
				// example, 0.5 is stored and repaints everything including children, while 1.5
				// throws ArgumentOutOfRangeException and leaves the old value in place.
				if (_defaultBlend != value)
				{
					if (value < 0 || value > 1)
					{
						throw new System.ArgumentOutOfRangeException("DefaultBlend", "The value must be between 0 and 1");
					}
					else
					{
						_defaultBlend = value;
						this.Invalidate(true);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the color that blend with the BackColor and BackColorGradient properties 
		/// of the ScheduleFormatStyle and ScheduleFormatStyle objects.
		/// </summary>
		[Description("Gets or sets the color that blend with the BackColor and BackColorGradient properties of the ScheduleFormatStyle and ScheduleFormatStyle objects.")]
		public Color BlendColor
		{
			get
			{
				return this._blendColor;
			}
			set
			{
				// Color.Equals compares the known-color and name state as well as the ARGB value.
				// Changing from Color.White to Color.FromArgb(255, 255, 255) therefore counts as a
				// change and repaints, even though the pixels are identical.
				if (!(_blendColor.Equals(value)))
				{
					_blendColor = value;
					this.Invalidate(true);
				}
			}
		}

		/// <summary>
		/// Resets the BlendColor to its default value.
		/// </summary>
		public void ResetBlendColor()
		{
			// Goes through the property, so the reset repaints only if the stored color actually
			// differs from SystemColors.Window.
			this.BlendColor = SystemColors.Window;
		}

		/// <summary>
		/// Determines whether the BlendColor should be serialized or not at design time.
		/// </summary>
		public bool ShouldSerializeBlendColor()
		{
			// Color's == uses the same comparison as Equals. A color with the same ARGB as
			// SystemColors.Window but created another way is reported as non-default and gets
			// serialized.
			return !(this._blendColor == SystemColors.Window);
		}

		#endregion

		#region HourBackgroundStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle object for drawing the background of the rows in day or work week views.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the background of the rows in day or work week views.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle HourBackgroundStyle
		{
			// Read-only, with Content serialization visibility: the designer writes the style's
			// own properties into the existing object rather than replacing it.
			get
			{
				return _hour_background_style;
			}
		}

		/// <summary>
		/// Determines whether the HourBackgroundStyle should be serialized or not. 
		/// </summary>
		public bool ShouldSerializeHourBackgroundStyle()
		{
			// The ShouldSerializeX and ResetX pairs follow the designer's name convention, looked
			// up by reflection. Each simply forwards to the style object's own ShouldSerialize or
			// Reset.
			return HourBackgroundStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the HourBackgroundStyle
		/// </summary>
		public void ResetHourBackgroundStyle()
		{
			HourBackgroundStyle.Reset();
		}

		#endregion

		#region WeekDaysBackgroundStyle

		/// <summary>
		/// Represent the ScheduleFormatStyle object for drawing the background of the days in the week view.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the days when the Schedule is in week view.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle WeekDaysBackgroundStyle
		{
			get
			{
				return _weekDaysBackgroundStyle;
			}
		}

		/// <summary>
		/// Determines whether the WeekDaysBackgroundStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeWeekDaysBackgroundStyle()
		{
			return WeekDaysBackgroundStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the WeekDaysBackgroundStyle
		/// </summary>
		public void ResetWeekDaysBackgroundStyle()
		{
			WeekDaysBackgroundStyle.Reset();
		}

		#endregion

		#region MonthDaysBackgroundStyle

		/// <summary>
		/// Represent the ScheduleFormatStyle object for drawing the background of the days in the month view.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the days when the Schedule is in month view.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle MonthDaysFormatStyle
		{
			get
			{
				return _monthDaysFormatStyle;
			}
		}

		/// <summary>
		/// Determines whether the MonthBackgroundStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeMonthDaysFormatStyle()
		{
			return MonthDaysFormatStyle.ShouldSerialize();

		}

		/// <summary>
		/// Resets any modification made to the MonthBackgroundStyle
		/// </summary>
		public void ResetMonthDaysFormatStyle()
		{
			MonthDaysFormatStyle.Reset();
		}

		#endregion

		#region AlternatingMonthBackgroundStyle

		/// <summary>
		/// Represent the ScheduleFormatStyle object for drawing the background of the days of the odd months in the month view.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the days of the odd months when the Schedule is in month view.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle AlternatingMonthDaysFormatStyle
		{
			get
			{
				return _alternatingMonthDaysFormatStyle;
			}
		}

		/// <summary>
		/// Determines whether the AlternatingMonthBackgroundStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeAlternatingMonthDaysFormatStyle()
		{
			return AlternatingMonthDaysFormatStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the AlternatingMonthBackgroundStyle
		/// </summary>
		public void ResetAlternatingMonthDaysFormatStyle()
		{
			AlternatingMonthDaysFormatStyle.Reset();
		}

		#endregion

		#region AlternatingHourBackgroundStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle object for drawing the background of the alternating rows 
		/// in the day or work week views.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the background of alternating rows in day or work week views.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle AlternatingHourBackgroundStyle
		{
			get
			{
				return _alternatingHourBackgroundStyle;
			}
		}

		/// <summary>
		/// Determines whether the AlternatingHourBackgroundStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeAlternatingHourBackgroundStyle()
		{
			return AlternatingHourBackgroundStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the AlternatingHourBackgroundStyle
		/// </summary>
		public void ResetAlternatingHourBackgroundStyle()
		{
			AlternatingHourBackgroundStyle.Reset();
		}


		#endregion

		#region SelectedFormatStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle object for drawing the selected appointments and timeranges.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the selected items in the Schedule.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle SelectedFormatStyle
		{
			get
			{
				return _selectedFormatStyle;
			}
		}

		/// <summary>
		/// Determines whether the SelectedFormatStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeSelectedFormatStyle()
		{
			return SelectedFormatStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the SelectedFormatStyle
		/// </summary>
		public void ResetSelectedFormatStyle()
		{
			SelectedFormatStyle.Reset();
		}
		#endregion

		#region SelectedInactiveFormatStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle object for drawing the selected appointments and timeranges 
		/// when the control looses the focus.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the selected items in the Schedule when the control does not have the focus.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle SelectedInactiveFormatStyle
		{
			get
			{
				return _selectedInactiveFormatStyle;
			}
		}

		/// <summary>
		/// Determines whether the SelectedInactiveFormatStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeSelectedInactiveFormatStyle()
		{
			return SelectedInactiveFormatStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the SelectedInactiveFormatStyle
		/// </summary>
		public void ResetSelectedInactiveFormatStyle()
		{
			SelectedInactiveFormatStyle.Reset();
		}

		#endregion

		#region timenavigatorstyle

		/// <summary>
		/// Retrieves the ScheduleFormatStyle object used for drawing the time navigator.
		/// </summary>
		[Description("Returns the ScheduleFormatStyle object used to draw the time navigator of the Schedule."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter))]
		public Janus.Windows.Schedule.ScheduleFormatStyle TimeNavigatorFormatStyle
		{
			get
			{
				return _timeNavigatorFormatStyle;
			}
		}

		/// <summary>
		/// Determines whether the TimeNavigatorStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeTimeNavigatorFormatStyle()
		{
			return TimeNavigatorFormatStyle.ShouldSerialize();

		}

		/// <summary>
		/// Resets any modification made to the TimeNavigatorStyle
		/// </summary>
		public void ResetTimeNavigatorFormatStyle()
		{
			TimeNavigatorFormatStyle.Reset();
		}

		#endregion

		#region HeaderFormatStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle for drawing the headers in the Schedule control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle used to draw the headers in the Schedule control.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle HeadersFormatStyle
		{
			get
			{
				return _headersFormatStyle;
			}
		}

		/// <summary>
		/// Determines whether the HeaderFormatStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeHeadersFormatStyle()
		{
			return HeadersFormatStyle.ShouldSerialize();

		}

		/// <summary>
		/// Resets any modification made to the HeaderFormatStyle
		/// </summary>
		public void ResetHeaderFormatStyle()
		{
			HeadersFormatStyle.Reset();
		}

		#endregion

		#region AllDayAreaBackgroundStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle for drawing the background of the all-day (whole-day) areas.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle to apply to the all-day area on day and work-week view.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle AllDayAreaBackgroundStyle
		{
			get
			{
				return _allDayAreaBackgroundStyle;
			}
		}

		/// <summary>
		/// Determines whether the AllDayAreaBackgroundStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeAllDayAreaBackgroundStyle()
		{
			return AllDayAreaBackgroundStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the AllDayAreaBackgroundStyle
		/// </summary>
		public void ResetAllDayAreaBackgroundStyle()
		{
			AllDayAreaBackgroundStyle.Reset();
		}

		#endregion

		#region AppointmentsFormatStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle applied to the Schedule appointments.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the ScheduleAppointment objects in the Schedule control.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle AppointmentsFormatStyle
		{
			get
			{
				return _appointmentsFormatStyle;
			}
		}

		/// <summary>
		/// Determines whether the AppointmentsFormatStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeAppointmentsFormatStyle()
		{
			return AppointmentsFormatStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the AppointmentsFormatStyle
		/// </summary>
		public void ResetAppointmentFormatStyle()
		{
			AppointmentsFormatStyle.Reset();
		}
		#endregion

		#region WorkingHourBackgroundStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle object for drawing the background of the rows,
		/// in the working hour range, in the day or work week views.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the background of the rows, in the working hour range,  when the Schedule is in day or work week views.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle WorkingHourBackgroundStyle
		{
			get
			{
				return _workingHourBackgroundStyle;
			}
		}

		/// <summary>
		/// Determines whether the WorkingHourBackgroundStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeWorkingHourBackgroundStyle()
		{
			return WorkingHourBackgroundStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the WorkingHourBackgroundStyle
		/// </summary>
		public void ResetWorkingHourBackgroundStyle()
		{
			WorkingHourBackgroundStyle.Reset();
		}

		#endregion

		#region AlternatingWorkingHourBackgroundStyle

		/// <summary>
		/// Represents the ScheduleFormatStyle for drawing the background of the alternating rows, 
		/// in the working hour range, in the day or work week views.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TypeConverter(typeof(ExpandableObjectConverter)), Description("The ScheduleFormatStyle object used to draw the background of alternating rows, in the working hour range, when the Schedule is in day or work week views.")]
		public Janus.Windows.Schedule.ScheduleFormatStyle AlternatingWorkingHourBackgroundStyle
		{
			get
			{
				return this._alternatingWorkingHourBackgroundStyle;
			}
		}

		/// <summary>
		/// Determines whether the AlternatingWorkingHourBackgroundStyle should be serialized or not.
		/// </summary>
		public bool ShouldSerializeAlternatingWorkingHourBackgroundStyle()
		{
			return AlternatingWorkingHourBackgroundStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets any modification made to the AlternatingWorkingHourBackgroundStyle
		/// </summary>
		public void ResetAlternatingWorkingHourBackgroundStyle()
		{
			AlternatingWorkingHourBackgroundStyle.Reset();
		}

		#endregion
	
		#endregion 

		#region IJanusControl
		/// <summary>
		/// The control is its own IJanusControl target.
		/// </summary>
		Control IJanusControl.Control
		{
			get
			{
				return this;
			}
		}

		object IJanusControl.DataSource
		{
			get
			{
				return this.DataSource;
			}
		}

		string IJanusControl.DataMember
		{
			get
			{
				return this.DataMember;
			}
		}




		/// <summary>
		/// Factory used by shared infrastructure, matching the requested type by exact equality.
		/// Both IJanusControl and IJanusFieldOwner yield a new Schedule, since the control is its
		/// own field owner. Any other type, including derived or concrete types, throws
		/// NotSupportedException.
		/// </summary>
		object IJanusControl.CreateObject(Type A_0)
		{
			if (A_0 == typeof(IJanusControl)) return new Schedule();
			if (A_0 == typeof(IJanusField)) return new ScheduleField();
			if (A_0 == typeof(IJanusFieldOwner)) return new Schedule();
			if (A_0 == typeof(IJanusFilterCondition)) return new ScheduleFilterCondition();
			if (A_0 == typeof(IJanusFormatCondition)) return new ScheduleFormatCondition();
			if (A_0 == typeof(IJanusFormatStyle)) return new ScheduleFormatStyle();
			throw new NotSupportedException();
		}

		/// <summary>
		/// The field owner is fixed to the control itself: reading RootFieldOwner returns this, and
		/// assigning it throws NotSupportedException.
		/// </summary>
		bool IJanusControl.CanHaveRootFieldOwner
		{
			get
			{
				return false;
			}
		}

		IJanusFieldOwner IJanusControl.RootFieldOwner
		{
			get
			{
				return this;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Exactly one field owner exists. GetFieldOwner ignores its index and returns this for any
		/// value, including out-of-range ones.
		/// </summary>
		int IJanusControl.FieldOwnersCount
		{
			get
			{
				return 1;
			}
		}

		IJanusFieldOwner IJanusControl.GetFieldOwner(int A_0)
		{
			return this;
		}

		System.Collections.IList IJanusControl.FormatStyles
		{
			get
			{
				// A new ArrayList is built on every read, holding the thirteen styles ordered
				// alphabetically by property name. Adding or removing items in the returned list
				// does not affect the control, though the style objects inside are the live ones.
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				al.Add(AllDayAreaBackgroundStyle);
				al.Add(AlternatingHourBackgroundStyle);
				al.Add(AlternatingMonthDaysFormatStyle);
				al.Add(AlternatingWorkingHourBackgroundStyle);
				al.Add(AppointmentsFormatStyle);
				al.Add(HeadersFormatStyle);
				al.Add(HourBackgroundStyle);
				al.Add(MonthDaysFormatStyle);
				al.Add(SelectedFormatStyle);
				al.Add(SelectedInactiveFormatStyle);
				al.Add(TimeNavigatorFormatStyle);
				al.Add(WeekDaysBackgroundStyle);
				al.Add(WorkingHourBackgroundStyle);
				return al;
			}
		}

		IJanusLayout IJanusControl.GetLayout()
		{
			return this.GetLayout();
		}

		string IJanusControl.GetVersionString()
		{
			return GetScheduleVersionString();
		}

		ImageList IJanusControl.ImageList
		{
			get
			{
				// The small image list comes from bq(); this control exposes no large image list.
				return this.bq();
			}
		}

		ImageList IJanusControl.LargeImageList
		{
			get
			{
				return null;
			}
		}

		System.Collections.IList IJanusControl.Layouts
		{
			get
			{
				// Returns the live layout collection rather than a copy, so changes made through
				// it affect the control.
				return this._layouts;
			}
		}

		void IJanusControl.LoadJanusLayout(IJanusLayout A_0)
		{
			// A null argument fails the type test too and throws InvalidOperationException before
			// LoadLayout is reached.
			if (!(A_0 is ScheduleLayout)) throw new InvalidOperationException();
			this.LoadLayout((ScheduleLayout)A_0);
		}

		void IJanusControl.LoadLayout(System.IO.Stream A_0)
		{
			// Stream-based operations forward to the control's own public load and save methods
			// without any extra handling. The two-argument LoadItems passes its flag straight
			// through.
			this.LoadLayoutFile(A_0);
		}

		void IJanusControl.LoadItems(System.IO.Stream A_0)
		{
			this.LoadAppointments(A_0);
		}

		void IJanusControl.LoadItems(System.IO.Stream A_0,bool A_1)
		{
			this.LoadAppointments(A_0,A_1);
		}

		void IJanusControl.SaveLayout(System.IO.Stream A_0)
		{
			this.SaveLayoutFile(A_0);
		}
		#endregion 
	}
}
