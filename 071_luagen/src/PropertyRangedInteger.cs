/*
 * Integer Lua property with a fixed minimum and maximum; assignments outside the range are ignored
 * and the old value is kept.
 */
using System;
using System.Xml;

namespace lua_gen
{
	public class PropertyRangedInteger : PropertyLua
	{
		public PropertyRangedInteger(XmlNode property)
			: base(property)
		{
			// Written straight to the field, so the XML default is not checked against the range;
			// all three elements are required and are parsed with the current culture.
			m_CurrentValue = Int32.Parse(property.SelectSingleNode("default").InnerText);
			m_MinimumValue = Int32.Parse(property.SelectSingleNode("minimum").InnerText);
			m_MaximumValue = Int32.Parse(property.SelectSingleNode("maximum").InnerText);
		}

		public PropertyRangedInteger(string PropertyName, int MinimumValue, int MaximumValue, bool IsReadOnly, int attribs)
			: base(PropertyName, IsReadOnly, attribs)
		{
			// Update information
			m_MinimumValue = MinimumValue;
			m_MaximumValue = MaximumValue;
			m_CurrentValue = MinimumValue; // default to the minimum value, may be updated by having initial value set
		}

		public PropertyRangedInteger(string PropertyName, int MinimumValue, int MaximumValue, int InitialValue, bool IsReadOnly, int attribs)
			: this(PropertyName, MinimumValue, MaximumValue, IsReadOnly, attribs)
		{
			// Goes through the checked setter, so an out-of-range start leaves the minimum: with
			// range 0 to 10 and 15 given, the value stays 0.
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
				Int32 Result;
				// Text that isn't an integer is ignored, just as an out-of-range number is ignored
				// below.
				if (!Int32.TryParse(value, out Result))
				{
					return;
				}
				CurrentValue = Result;
			}
		}


		private int m_CurrentValue = 0;
		public int CurrentValue
		{
			get { return m_CurrentValue; }
			set
			{
				// Both bounds are inclusive: for 1 to 5, 5 is kept and 6 is dropped.
				if (value >= MinimumValue && value <= MaximumValue)
					m_CurrentValue = value;
			}
		}

		private readonly int m_MinimumValue = 0;
		public int MinimumValue
		{
			get { return m_MinimumValue; }
		}

		private readonly int m_MaximumValue = 0;
		public int MaximumValue
		{
			get { return m_MaximumValue; }
		}
	}
}
