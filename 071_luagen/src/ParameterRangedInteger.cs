using System;
using System.Xml;

namespace lua_gen
{
	/// <summary>
	/// Used for command parameters that are integers within a known range. For example, PASSWORD 0-1000
	/// </summary>
	public class ParameterRangedInteger : ParameterBase
	{
		/// <summary>
		/// Starts at 0 whatever the range is; with a range of 5 to 10 it reports 0 until set.
		/// </summary>
		private int m_CurValue = 0;
		private int m_Minimum;
		private int m_Maximum = 100;

		public ParameterRangedInteger(XmlNode ParamNode, int ParamIndex)
			: base(ParamNode, ParamIndex)
		{
			// The minimum and maximum elements are required; a missing one throws out of
			// CreateNewParameter.
			m_Minimum = Int32.Parse(ParamNode.SelectSingleNode("minimum").InnerText);
			m_Maximum = Int32.Parse(ParamNode.SelectSingleNode("maximum").InnerText);
		}

		/// <summary>
		/// Returns a string representation of the current value of this parameter, which is simply
		/// the number that the ParameterRangedInteger represents.
		/// </summary>
		public override string ParamValue
		{
			get { return m_CurValue.ToString(); }
			// Non-numeric text throws FormatException, and out-of-range numbers are ignored by
			// CurValue.
			set { CurValue = Int32.Parse(value); }
		}

		/// <summary>
		/// This property is set up so that it not only allows the value of the parameter to change, but also encodes the method
		/// to prevent the value from going beyond the minimum and maximum ranges.
		/// </summary>
		public int CurValue
		{
			get { return m_CurValue; }
			set 
			{
				// Both bounds are inclusive.
				if (value >= m_Minimum && value <= m_Maximum)
					m_CurValue = value; 
			}
		}

		public int Minimum
		{
			get { return m_Minimum; }
		}

		public int Maximum
		{
			get { return m_Maximum; }
		}

	}
}
