using System.Xml;

namespace lua_gen
{
	/// <summary>
	/// Base for driver properties read from the driver XML or built in code. The name and read-only
	/// flag are fixed at construction; the value and Attribs can change later.
	/// </summary>
	public abstract class PropertyLua
	{
		/// <summary>
		/// Bit 0 of Attribs. For example, Attribs 3 makes IsVisible false and Attribs 2 leaves it
		/// true.
		/// </summary>
		public const int ATTRIBS_IS_HIDDEN = (0x00000001);

		private readonly string m_PropertyName = "";
		private string m_proxyBinding = "";

		/// <summary>
		/// True: property can only be read
		/// False: property can be read and written
		/// 
		/// Set in driver.xml (at model level) via read_only (xml)
		/// </summary>
		private readonly bool m_IsReadOnly = false;
		private int m_attribs = 0;

		/// <summary>
		/// All properties need to be derived from this class so that we can represent properties in a generic manner.
		/// Whether the property is a slider, list etc, all derived properties will be represented by the PropertyValue property.
		/// </summary>
		public abstract string PropertyValue { get; set; }


		public PropertyLua(XmlNode property)
		{
			m_PropertyName = property.SelectSingleNode("name").InnerText;
			// The element is "readonly"; bool.Parse throws unless its text is "true" or "false",
			// ignoring case.
			if (property.SelectSingleNode("readonly") != null)
			{
				m_IsReadOnly = bool.Parse(property.SelectSingleNode("readonly").InnerText);
			}
			// The element name is capitalised "Attribs"; a missing element leaves 0, which means
			// visible.
			if (property.SelectSingleNode("Attribs") != null)
			{
				m_attribs = int.Parse(property.SelectSingleNode("Attribs").InnerText);
			}
		}

		public PropertyLua(string PropertyName, bool IsReadOnly, int attribs)
		{
			m_PropertyName = PropertyName;
			m_IsReadOnly = IsReadOnly;
			m_attribs = attribs;
		}

		public string PropertyName
		{
			get { return m_PropertyName; }
		}

		public string ProxyBinding
		{
			get { return m_proxyBinding; }
			set { m_proxyBinding = value; }
		}

		public bool IsReadOnly
		{
			get { return m_IsReadOnly; }
		}

		public bool IsVisible
		{
			get { return (m_attribs & ATTRIBS_IS_HIDDEN) == 0; }
		}

		public int Attribs
		{
			get { return m_attribs; }
			set { m_attribs = value; }
		}
	}
}
