/*
 * Holds a device-selector property: the item strings from the XML or from a caller's list, a
 * multiselect flag, and a current value that is stored as given, without any check against the
 * list.
 */
using System.Collections.Generic;
using System.Xml;

namespace lua_gen
{
	public class LuaPropertyDeviceSelector : PropertyLua
	{
		private List<string> m_c4iList = new List<string>();
		private bool m_isMultiSelect = false;
		private string m_CurrentValue;
		
		public LuaPropertyDeviceSelector(XmlNode property)
			: base(property)
		{
			// The items element is required; without it SelectNodes is called on null and the
			// constructor throws, which AddGenericProperties catches.
			XmlNode items = property.SelectSingleNode("items");

			foreach (XmlNode item in items.SelectNodes("item"))
			{
				m_c4iList.Add(item.InnerText);
			}

			// multiselect is optional and defaults to false; bool.Parse throws on text other than
			// true or false.
			if (property.SelectSingleNode("multiselect") != null)
			{
				m_isMultiSelect = bool.Parse(property.SelectSingleNode("multiselect").InnerText);
			}
		}

		public LuaPropertyDeviceSelector(string propertyName, List<string> c4iList, bool isMultiSelect, int attribs)
			: base(propertyName, true, attribs)
		{
			// Copies the caller's list item by item, so later changes to it don't reach this
			// property.
			foreach (string value in c4iList)
			{
                m_c4iList.Add(value);
			}

			m_isMultiSelect = isMultiSelect;
		}

        public override string PropertyValue
        {
            get
            {
               return CurrentValue;
            }
            set
            {
                CurrentValue = value;
            }
        }

        public string CurrentValue
        {
            get { return this.m_CurrentValue; }
            set 
            {
                this.m_CurrentValue = value;
            }
        }

        public List<string> C4IList
		{
			get { return m_c4iList; }
		}

		public bool IsMultiSelect
		{
			get { return m_isMultiSelect; }
		}
	}
}
