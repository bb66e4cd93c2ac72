/*
 * Holds one thermostat stage's settings: a name, a fixed parameter string, a delta kept in a
 * TemperatureInterval bound to the given scale, and run times in minutes. Setting Delta or either
 * run time raises its own dirty flag, and IsDirty reports whether any flag is raised. IsValid is
 * only stored here and is never computed.
 */
using Quasario.Common;
using Quasario.Common.Driver;

namespace thermostat_gen
{
	public class TStatStage
	{
		#region Constants

		/// <summary>
		/// Raw interval units: the default goes in through DeltaRaw, and the max both caps the
		/// interval and feeds DeltaMax.
		/// </summary>
		private const int s_DefaultStageDelta = 10;
		private const int s_StageDeltaMax = 50;
		private const int s_DefaultMinimumRunTime = 1;
		private const int s_DefaultMaximumRunTime = 60;

		#endregion Constants


		#region Members

		private string m_Name;
		
		private readonly string m_ParamStr;

		private bool m_IsValid;
		private bool m_IsDeltaDirty;
		private bool m_IsMaximumDirty;
		private bool m_IsMinimumDirty;

		private TemperatureInterval m_StageDelta;
		private TScale m_Scale;
		private int	m_MinimumRunTimeMinutes = s_DefaultMinimumRunTime;
		private int	m_MaximumRunTimeMinutes = s_DefaultMaximumRunTime;

		#endregion Members


		#region Constructors

		public TStatStage(TScale InScale, string InName, string InParamStr)
		{
			m_Scale = InScale;
			m_Name = InName;
			m_ParamStr = InParamStr;

			m_StageDelta = new TemperatureInterval(m_Scale);
			// The cap is set before the default is written, so the interval already has its limit
			// at the first write.
			m_StageDelta.MaxValue = s_StageDeltaMax;
			this.DeltaRaw = s_DefaultStageDelta;
		}
	
		#endregion Constructors


		#region Methods

		#region Properties
		public string Name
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

		public string ParamStr
		{
			get
			{
				return m_ParamStr;
			}
		}

		public decimal Delta
		{
			get
			{
				return m_StageDelta.CurValue_d;
			}
			set
			{
				m_StageDelta.CurValue_d = value;
				m_IsDeltaDirty = true;
			}
		}

		/// <summary>
		/// Unlike Delta, this setter leaves IsDeltaDirty alone, so the constructor's default does
		/// not count as a change.
		/// </summary>
		public int DeltaRaw
		{
			get
			{
				return m_StageDelta.CurValueRaw;
			}
			set
			{
				m_StageDelta.CurValueRaw = value;
			}
		}
		
		public string UnitsAbbr
		{
			get
			{
				return m_Scale.Abbreviation;
			}
		}

		public decimal DeltaIncrement
		{
			get
			{
				// Each branch builds a decimal with scale 1, so the integer 2 or 1 is divided by
				// ten.
				if (m_Scale.IsFahrenheit)
				{
					return new decimal(2, 0, 0, false, 1); // 0.2
				}
				else // Celsius
				{
					return new decimal(1, 0, 0, false, 1); // 0.1
				}
			}
		}

		public decimal DeltaMax
		{
			get
			{
				// Converts the raw cap of 50 through the scale into a decimal in the scale's own
				// units.
				return m_Scale.ScaleIntervalValue_dec(new decimal(s_StageDeltaMax));
			}
		}

		public int MinimumRunTime
		{
			get
			{
				return m_MinimumRunTimeMinutes;
			}
			set
			{
				m_MinimumRunTimeMinutes = value;
				m_IsMinimumDirty = true;
			}
		}

		public int MaximumRunTime
		{
			get
			{
				return m_MaximumRunTimeMinutes;
			}
			set
			{
				m_MaximumRunTimeMinutes = value;
				m_IsMaximumDirty = true;
			}
		}

		public bool IsValid
		{
			get
			{
				return m_IsValid;
			}
			set
			{
				m_IsValid = value;
			}
		}

		public bool IsDeltaDirty
		{
			get
			{
				return m_IsDeltaDirty;
			}
		}

		public bool IsMinimumDirty
		{
			get
			{
				return m_IsMinimumDirty;
			}
		}

		public bool IsMaximumDirty
		{
			get
			{
				return m_IsMaximumDirty;
			}
		}

		public bool IsDirty
		{
			get
			{
				return (IsDeltaDirty || IsMinimumDirty || IsMaximumDirty);
			}
			// Sets all three flags to the same value, so assigning false clears every pending
			// change at once.
			set
			{
				m_IsDeltaDirty = value;
				m_IsMinimumDirty = value;
				m_IsMaximumDirty = value;
			}
		}
		#endregion Properties
	
		#endregion Methods
	}
}
