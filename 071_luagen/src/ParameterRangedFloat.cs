using System.Globalization;
using System.Xml;

namespace lua_gen
{
	/// <summary>
	/// Used for command parameters that are floats within a known range. For example, SPEED: 60.0 - 120.0
	/// </summary>
	public class ParameterRangedFloat : ParameterBase
	{
		/// <summary>
		/// Starts at 0, or at the minimum when 0 is outside the range.
		/// </summary>
		private double m_CurValue = 0;
		private double m_Minimum;
		private double m_Maximum = 100;

		public ParameterRangedFloat(XmlNode ParamNode, int ParamIndex)
			: base(ParamNode, ParamIndex)
		{
			// The minimum and maximum elements are required; parsing uses the invariant culture's
			// decimal separator.
			m_Minimum = double.Parse(ParamNode.SelectSingleNode("minimum").InnerText, CultureInfo.InvariantCulture);
			m_Maximum = double.Parse(ParamNode.SelectSingleNode("maximum").InnerText, CultureInfo.InvariantCulture);
			if (m_CurValue < m_Minimum || m_CurValue > m_Maximum)
				m_CurValue = m_Minimum;
		}

		/// <summary>
		/// Returns a string representation of the current value of this parameter, which is simply
		/// the number that the ParameterRangedFloat represents.
		/// </summary>
		public override string ParamValue
		{
			get { return m_CurValue.ToString(); }
			// Unparsable text throws, and out-of-range numbers are ignored by CurValue.
			set { CurValue = double.Parse(value); }
		}

		/// <summary>
		/// This property is set up so that it not only allows the value of the parameter to change, but also encodes the method
		/// to prevent the value from going beyond the minimum and maximum ranges.
		/// </summary>
		public double CurValue
		{
			get { return m_CurValue; }
			set 
			{
				// Both bounds are inclusive, and NaN is never stored.
				if (value >= m_Minimum && value <= m_Maximum)
					m_CurValue = value; 
			}
		}

		public double Minimum
		{
			get { return m_Minimum; }
		}

		public double Maximum
		{
			get { return m_Maximum; }
		}

	}
}
