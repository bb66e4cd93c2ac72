using System.Xml;

namespace lua_gen
{
	public class PropertyRangedFloat : PropertyLua
	{
		public PropertyRangedFloat(XmlNode property)
			: base(property)
		{
			// Written to the field before the range exists, so the default bypasses the range
			// check. Parsing uses the invariant culture's decimal separator.
			m_CurrentValue = double.Parse(property.SelectSingleNode("default").InnerText, System.Globalization.CultureInfo.InvariantCulture);
			m_MinimumValue = double.Parse(property.SelectSingleNode("minimum").InnerText, System.Globalization.CultureInfo.InvariantCulture);
			m_MaximumValue = double.Parse(property.SelectSingleNode("maximum").InnerText, System.Globalization.CultureInfo.InvariantCulture);
		}

		public PropertyRangedFloat(string PropertyName, double MinimumValue, double MaximumValue, bool IsReadOnly, int attribs)
			: base(PropertyName, IsReadOnly, attribs)
		{
			// Update information
			m_MinimumValue = MinimumValue;
			m_MaximumValue = MaximumValue;
			m_CurrentValue = MinimumValue; // default to the minimum value, may be updated by having initial value set
		}

		public PropertyRangedFloat(string PropertyName, double MinimumValue, double MaximumValue, double InitialValue, bool IsReadOnly, int attribs)
			: this(PropertyName, MinimumValue, MaximumValue, IsReadOnly, attribs)
		{
			// An InitialValue outside the range is ignored, which leaves MinimumValue.
			this.CurrentValue = InitialValue;
		}

		public override string PropertyValue
		{
			get
			{
				return CurrentValue.ToString();
			}
			set
			{
				double Result;
				// Unparsable text leaves the value unchanged, and out-of-range numbers are dropped
				// by CurrentValue.
				if (!double.TryParse(value, out Result))
				{
					return;
				}
				CurrentValue = Result;
			}
		}


		private double m_CurrentValue = 0;
		public double CurrentValue
		{
			get { return m_CurrentValue; }
			set
			{
				// Both bounds are inclusive. NaN fails both comparisons, so it is never stored.
				if (value >= MinimumValue && value <= MaximumValue)
					m_CurrentValue = value;
			}
		}

		private readonly double m_MinimumValue = 0;
		public double MinimumValue
		{
			get { return m_MinimumValue; }
		}

		private readonly double m_MaximumValue = 0;
		public double MaximumValue
		{
			get { return m_MaximumValue; }
		}
	}
}
