/*
 * List-type Lua property whose current value is restricted to the item strings read from XML or
 * passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace lua_gen
{
	public class PropertyList : PropertyLua
	{
		private string m_CurrentValue;
		private List<string> m_PossibleValues = new List<string>();
		public PropertyList(XmlNode property)
			: base(property)
		{
			XmlNode items = property.SelectSingleNode("items");

			// The items element is required; without it this line throws.
			foreach (XmlNode item in items.SelectNodes("item"))
			{
				PossibleValues.Add(item.InnerText);
			}
            if (PossibleValues.Count > 0)
            {
                CurrentValue = PossibleValues.ToArray()[0];
            }
            // The default element is required. It replaces the first item only when it is one of
            // the items; otherwise the first item stays.
            CurrentValue = property.SelectSingleNode("default").InnerText;
		}

		public PropertyList(string PropertyName, List<string> PossibleValuesList, bool IsReadOnly, int attribs)
			: base(PropertyName, IsReadOnly, attribs)
		{
			foreach (string value in PossibleValuesList)
			{
				PossibleValues.Add(value);
			}

            // Here the first item is the only starting value; with no items it stays null.
            if (PossibleValues.Count > 0)
            {
                CurrentValue = PossibleValues.ToArray()[0];
            }
		}

		public List<string> PossibleValues
		{
			get { return m_PossibleValues; }
		}

		public override string PropertyValue
		{
			get { return m_CurrentValue; }
			set { CurrentValue = value; }
		}

		public string CurrentValue
		{
			get
			{
				return m_CurrentValue;
			}
			set
			{
				// Values outside the list are ignored silently, including those set through
				// PropertyValue.
				if (m_PossibleValues.Contains(value))
				{
					m_CurrentValue = value;
				}
			}
		}
	}
}
