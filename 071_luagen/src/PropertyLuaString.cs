/*
 * String Lua property whose value is stored exactly as given, with no checks.
 */
using System.Xml;

namespace lua_gen
{
	public class PropertyLuaString : PropertyLua
	{
		public PropertyLuaString(XmlNode property)
			: base(property)
		{
			// The default element is required; without it the constructor throws.
			CurrentValue = property.SelectSingleNode("default").InnerText;
		}

		public PropertyLuaString(string PropertyName, bool IsReadOnly, int attribs)
			: base(PropertyName, IsReadOnly, attribs)
		{
			CurrentValue = "";
		}

        public PropertyLuaString(string PropertyName, string InitialValue, bool IsReadOnly, int attribs)
            : this(PropertyName, IsReadOnly, attribs)
        {
            // Runs after the chained constructor has already set the value to empty.
            CurrentValue = InitialValue;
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

		private string m_CurrentValue;
		public string CurrentValue
		{
			get { return m_CurrentValue; }
			set
			{
				m_CurrentValue = value;
			}
		}
	}
}
