/*
 * Represents one schedule slot for a given day and index. It keeps committed values (time, enable
 * flag, heat and cool setpoints) next to pending copies that an editor changes before the user
 * confirms. CancelPending copies committed into pending, CommitPending copies pending into
 * committed and records in IsDirty whether anything differed, and SetToDefault loads pending from
 * stored defaults. Setting a raw heat or cool value pushes the other pending setpoint away to keep
 * a minimum gap. AddUpdateDocumentXml writes the committed values as one XML element.
 */
using System;
using System.Xml;
using Quasario.Common;
using Quasario.Common.Driver;

namespace thermostatV2
{
	/// <summary>
	/// Summary description for ScheduleEntry
	/// </summary>
	public class ScheduleEntry
	{
		#region Constants

		/// <summary>
		/// Gap in raw setpoint units between heat and cool. The raw setters add or subtract it
		/// before scaling.
		/// </summary>
		private const int c_MinimumSetpointSeparation = 10;

		#endregion

		#region Constructors

		readonly private DayOfWeek m_DayOfWeek;
		readonly private int m_EntryIndex;

		public ScheduleEntry(DayOfWeek InDayOfWeek, int InEntryIndex, int InTimeMinute, TimeDisplay InDisplayer)
		{
			m_DayOfWeek = InDayOfWeek;
			m_EntryIndex = InEntryIndex;

			m_ScheduleTime = new ScheduleTime(InTimeMinute, InDisplayer);
			// The starting time doubles as the default time that SetToDefault restores.
			m_DefaultEntryTime = InTimeMinute;
		}

		#endregion

		#region Properties for fields set on Constructor
		
		public DayOfWeek WhichDay
		{
			get
			{
				return m_DayOfWeek;
			}
		}

		public int EntryIndex
		{
			get
			{
				return m_EntryIndex;
			}
		}

		public int DayIndex
		{
			get
			{
				// DayOfWeek numbers Sunday as 0 through Saturday as 6, which matches the day slots
				// in WeeklySchedule.
				return (int)(WhichDay);
			}
		}

		#endregion

		#region Properties for fields saved in Driver
		 
		string m_Name = "";
		ScheduleTime m_ScheduleTime;

		TemperaturePoint m_HeatSetpoint;
		TemperaturePoint m_CoolSetpoint;

		bool m_IsEnabled;
		bool m_IsDirty;

		public string EntryName
		{
			get
			{
				return m_Name;
			}

			set
			{
				m_Name = value;
			}
		}

		public int EntryTime
		{
			get
			{
				return m_ScheduleTime.TimeMinutes;
			}

			set
			{
				m_ScheduleTime.TimeMinutes = value;
				// A direct set also updates the pending copy, so an editor showing pending values
				// sees the new time.
				PendingEntryTime = value;
			}
		}

		public bool IsEnabled
		{
			get
			{
				return m_IsEnabled;
			}

			set
			{
				m_IsEnabled = value;
				PendingEnableFlag = value;
			}
		}

		public TemperaturePoint HeatSetpoint
		{
			get
			{
				return m_HeatSetpoint;
			}

			set
			{
				// Stores a new TemperaturePoint built from the argument, so later changes to the
				// caller's object do not reach this entry. Null marks an entry with no such
				// setpoint.
				m_HeatSetpoint = (value != null) ? new TemperaturePoint(value) : null;
			}
		}

		public TemperaturePoint CoolSetpoint
		{
			get
			{
				return m_CoolSetpoint;
			}

			set
			{
				m_CoolSetpoint = (value != null) ? new TemperaturePoint(value) : null;
			}
		}

		private bool HasHeatSetpoint
		{
			get
			{
				return (m_HeatSetpoint != null);
			}
		}

		private bool HasCoolSetpoint
		{
			get
			{
				return (m_CoolSetpoint != null);
			}
		}

		public int HeatSetpointValue
		{
			get
			{
				if (!HasHeatSetpoint)
				{
					// With no setpoint the value reads as 0, which AddUpdateDocumentXml then
					// writes.
					return 0;
				}

				return m_HeatSetpoint.CurValueRaw;
			}

			set
			{
				if (HasHeatSetpoint)
				{
					m_HeatSetpoint.CurValueRaw = value;
					// The pending value is stored in the point's scaled units (CurValue), while
					// the gap is added to the raw value and then scaled for comparison.
					PendingHeatValue = m_HeatSetpoint.CurValue;

					// Example: raw heat 700 sends 710 to ScaleValue. If pending cool is below that
					// result, it is raised to it; if it is already higher, it stays.
					int HeatValueMin = HeatSetpoint.Scale.ScaleValue(m_HeatSetpoint.CurValueRaw + c_MinimumSetpointSeparation);
					
					if (HeatValueMin > PendingCoolValue)
					{
						PendingCoolValue = HeatValueMin;
					}
				}
			}
		}

		public int CoolSetpointValue
		{
			get
			{
				if (!HasCoolSetpoint)
				{
					return 0;
				}

				return m_CoolSetpoint.CurValueRaw;
			}

			set
			{
				if (HasCoolSetpoint)
				{
					m_CoolSetpoint.CurValueRaw = value;
					PendingCoolValue = m_CoolSetpoint.CurValue;

					// Mirror of the heat case: raw cool 760 sends 750 to ScaleValue, and pending
					// heat is lowered to the result if it lies above it.
					int CoolValueMax = CoolSetpoint.Scale.ScaleValue(m_CoolSetpoint.CurValueRaw - c_MinimumSetpointSeparation);
					if (CoolValueMax < PendingHeatValue)
					{
						PendingHeatValue = CoolValueMax;
					}
				}
			}
		}

		public string DisplayTime
		{
			get
			{
				// Formats the pending time, not the committed one, so unconfirmed edits show up in
				// the editor.
				return m_ScheduleTime.TimeToString(PendingEntryTime);
			}
		}

		public string DisplayHeatSetpoint
		{
			get
			{
				if (!HasHeatSetpoint)
				{
					return "-";
				}

				// Like the time, this shows the pending value, so the editor reflects edits before
				// they are committed.
				return PendingHeatValue.ToString() + " " + m_HeatSetpoint.UnitsAbbreviation;
			}
		}

		public string DisplayCoolSetpoint
		{
			get
			{
				if (!HasCoolSetpoint)
				{
					return "-";
				}

				return PendingCoolValue.ToString() + " " + m_CoolSetpoint.UnitsAbbreviation;
			}
		}

		public string DisplayDayOfWeek
		{
			get
			{
				return WhichDay.ToString();
			}
		}

		public string TimeToString(int TimeValue)
		{
			return m_ScheduleTime.TimeToString(TimeValue);
		}

		#endregion

		#region Properties for Default Values and Pending Storage
		
		private int m_DefaultEntryTime;
		private int m_DefaultHeatValue;
		private int m_DefaultCoolValue;
		private bool m_DefaultEnabledFlag;

		public int DefaultEntryTime
		{
			get
			{
				return m_DefaultEntryTime;
			}

			set
			{
				m_DefaultEntryTime = value;
			}
		}

		public int DefaultHeatValue
		{
			get
			{
				return m_DefaultHeatValue;
			}

			set
			{
				m_DefaultHeatValue = value;
			}
		}

		public int DefaultCoolValue
		{
			get
			{
				return m_DefaultCoolValue;
			}

			set
			{
				m_DefaultCoolValue = value;
			}
		}

		public bool DefaultEnableFlag
		{
			get
			{
				return m_DefaultEnabledFlag;
			}

			set
			{
				m_DefaultEnabledFlag = value;
			}
		}

		private int m_PendingEntryTime;
		private int m_PendingHeatValue;
		private int m_PendingCoolValue;
		private bool m_PendingEnabledFlag;

		public int PendingEntryTime
		{
			get
			{
				return m_PendingEntryTime;
			}

			set
			{
				m_PendingEntryTime = value;
			}
		}

		public int PendingHeatValue
		{
			get
			{
				return m_PendingHeatValue;
			}

			set
			{
				m_PendingHeatValue = value;
			}
		}

		public int PendingCoolValue
		{
			get
			{
				return m_PendingCoolValue;
			}

			set
			{
				m_PendingCoolValue = value;
			}
		}

		public bool PendingEnableFlag
		{
			get
			{
				return m_PendingEnabledFlag;
			}

			set
			{
				m_PendingEnabledFlag = value;
			}
		}

		public void CommitPending()
		{
			// Recomputed from scratch on every commit, so a commit with no changes clears an
			// earlier dirty flag. The comparisons must precede the assignments below, which make
			// committed and pending equal.
			m_IsDirty =
				(this.EntryTime != this.PendingEntryTime)
				|| ( this.IsEnabled != this.PendingEnableFlag );

			// Goes through the property setters, which write the same values back into the pending
			// fields.
			this.EntryTime = this.PendingEntryTime;
			this.IsEnabled = this.PendingEnableFlag;

			if (HasHeatSetpoint)
			{
				// The |= keeps a change already found in the time or enable flag.
				m_IsDirty |= (this.m_HeatSetpoint.CurValue != this.PendingHeatValue);
				this.m_HeatSetpoint.CurValue = this.PendingHeatValue;
			}

			if (HasCoolSetpoint)
			{
				m_IsDirty |= (this.m_CoolSetpoint.CurValue != this.PendingCoolValue);
				this.m_CoolSetpoint.CurValue = this.PendingCoolValue;
			}
		}

		public void CancelPending()
		{
			// Throws away edits by reloading every pending value from the committed state. A
			// setpoint the entry lacks keeps its old pending value.
			this.PendingEntryTime = this.EntryTime;
			this.PendingEnableFlag = this.IsEnabled;

			if (HasHeatSetpoint)
			{
				this.PendingHeatValue = this.m_HeatSetpoint.CurValue;
			}

			if (HasCoolSetpoint)
			{
				this.PendingCoolValue = this.m_CoolSetpoint.CurValue;
			}
		}

		public void SetToDefault()
		{
			this.PendingEntryTime = this.DefaultEntryTime;
			this.PendingEnableFlag = this.DefaultEnableFlag;

			if (HasHeatSetpoint)
			{
				// Defaults are held raw and converted through the setpoint's scale, matching the
				// scaled units the pending values use.
				this.PendingHeatValue = this.HeatSetpoint.Scale.ScaleValue(this.DefaultHeatValue);
			}

			if (HasCoolSetpoint)
			{
				this.PendingCoolValue = this.CoolSetpoint.Scale.ScaleValue(this.DefaultCoolValue);
			}
		}

		#endregion
		
		#region Properties used by the Schedule Editor only

		public bool IsWeekEnd
		{
			get
			{
				// Weekend here means exactly Saturday and Sunday, the same pair ApplyCopies uses
				// for WEEKENDS.
				return
					(m_DayOfWeek == DayOfWeek.Sunday)
					|| (m_DayOfWeek == DayOfWeek.Saturday);
			}
		}

		public bool IsWeekDay
		{
			get
			{
				return ( ! IsWeekEnd );
			}
		}

		public void CopyPending(ScheduleEntry OriginalEntry)
		{
			// Copies all four pending values, even setpoints this entry lacks. Committed values
			// change only when CommitPending runs.
			this.PendingEntryTime = OriginalEntry.PendingEntryTime;
			this.PendingEnableFlag = OriginalEntry.PendingEnableFlag;
			this.PendingHeatValue = OriginalEntry.PendingHeatValue;
			this.PendingCoolValue = OriginalEntry.PendingCoolValue;
		}

		public bool IsDirty
		{
			get
			{
				return m_IsDirty;
			}

			set
			{
				m_IsDirty = value;
			}
		}

		/// <summary>
		/// Writes committed values, not pending ones, so it reflects the state after CommitPending.
		/// Booleans appear as True or False via bool.ToString.
		/// </summary>
		public void AddUpdateDocumentXml(XmlTextWriter ParentW)
		{
			ParentW.WriteStartElement("ScheduleEntryUpdate");
			ParentW.WriteAttributeString("DayOfWeek", DayIndex.ToString());
			ParentW.WriteAttributeString("EntryIndex", EntryIndex.ToString());
			ParentW.WriteAttributeString("EntryTime", EntryTime.ToString());
			ParentW.WriteAttributeString("IsEnabled", IsEnabled.ToString());
			ParentW.WriteAttributeString("HeatSetpoint", HeatSetpointValue.ToString());
			ParentW.WriteAttributeString("CoolSetpoint", CoolSetpointValue.ToString());
			ParentW.WriteEndElement();
		}

		#endregion
	}
}
