using System;

namespace Quasario.Common.Driver
{
	public enum TemperatureScale
	{
		FAHRENHEIT,
		Fahrenheit = FAHRENHEIT,
		CELSIUS,
		Celsius = CELSIUS
	}

	/// <summary>
	/// The scale temperatures are shown in. Thermostat drivers keep temperatures raw, in tenths of
	/// a kelvin (2941 is 70 F or 21 C), and show them as whole degrees of the scale.
	/// </summary>
	public class TScale
	{
		private TemperatureScale m_type = TemperatureScale.FAHRENHEIT;

		public TemperatureScale Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public bool IsFahrenheit
		{
			get { return m_type == TemperatureScale.FAHRENHEIT; }
		}

		public string Abbreviation
		{
			get { return IsFahrenheit ? "\u00B0F" : "\u00B0C"; }
		}

		/// <summary>Degrees per raw unit: 0.18 F or 0.1 C.</summary>
		private decimal Step
		{
			get { return IsFahrenheit ? 0.18m : 0.1m; }
		}

		/// <summary>A temperature of this scale as a raw value.</summary>
		public int NormValue(int value)
		{
			double celsius = IsFahrenheit ? (value - 32) * 5.0 / 9.0 : value;
			return (int)Math.Round((celsius + 273.15) * 10);
		}

		public int ScaleValue(int raw)
		{
			return ScaleValue(raw, m_type);
		}

		public static int ScaleValue(int raw, TemperatureScale scale)
		{
			double celsius = raw / 10.0 - 273.15;
			return (int)Math.Round(scale == TemperatureScale.FAHRENHEIT ? celsius * 9.0 / 5.0 + 32 : celsius);
		}

		/// <summary>A raw difference of temperatures in degrees of this scale.</summary>
		public int ScaleIntervalValue(int raw)
		{
			return (int)Math.Round(ScaleIntervalValue_dec(raw));
		}

		public decimal ScaleIntervalValue_dec(decimal raw)
		{
			return raw * Step;
		}

		internal int NormIntervalValue(decimal value)
		{
			return (int)Math.Round(value / Step);
		}

		/// <summary>The scale's name as the device takes it (SCALE parameter).</summary>
		public override string ToString()
		{
			return IsFahrenheit ? "FAHRENHEIT" : "CELSIUS";
		}
	}

	/// <summary>A temperature between a raw minimum and maximum, read and set in the scale's degrees through CurValue.</summary>
	public class TemperaturePoint
	{
		private readonly int m_minRaw;
		private readonly int m_maxRaw;
		private readonly TScale m_scale;
		private int m_raw;

		public TemperaturePoint(int minRaw, int maxRaw, TScale scale)
		{
			m_minRaw = minRaw;
			m_maxRaw = maxRaw;
			m_scale = scale;
			m_raw = minRaw;
		}

		public TemperaturePoint(TemperaturePoint other) : this(other.m_minRaw, other.m_maxRaw, other.m_scale)
		{
			m_raw = other.m_raw;
		}

		public TScale Scale
		{
			get { return m_scale; }
		}

		public int CurValueRaw
		{
			get { return m_raw; }
			set { m_raw = value; }
		}

		public int CurValue
		{
			get { return m_scale.ScaleValue(m_raw); }
			set { m_raw = m_scale.NormValue(value); }
		}

		public int MinValue
		{
			get { return m_scale.ScaleValue(m_minRaw); }
		}

		public int MaxValue
		{
			get { return m_scale.ScaleValue(m_maxRaw); }
		}

		public string UnitsAbbreviation
		{
			get { return m_scale.Abbreviation; }
		}
	}

	/// <summary>A temperature difference, raw up to MaxValue (raw), read and set in the scale's degrees.</summary>
	public class TemperatureInterval
	{
		private readonly TScale m_scale;
		private int m_raw;
		private int m_maxRaw = int.MaxValue;

		public TemperatureInterval(TScale scale)
		{
			m_scale = scale;
		}

		public int MaxValue
		{
			set { m_maxRaw = value; }
		}

		public int CurValueRaw
		{
			get { return m_raw; }
			set { m_raw = Math.Min(value, m_maxRaw); }
		}

		public int CurValue
		{
			get { return m_scale.ScaleIntervalValue(m_raw); }
			set { CurValueRaw = m_scale.NormIntervalValue(value); }
		}

		public decimal CurValue_d
		{
			get { return m_scale.ScaleIntervalValue_dec(m_raw); }
			set { CurValueRaw = m_scale.NormIntervalValue(value); }
		}
	}
}
