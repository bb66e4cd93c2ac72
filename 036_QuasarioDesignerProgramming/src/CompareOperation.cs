/*
 * Holds one comparison operator as three strings: the drop-down text, which ToString returns so a
 * ComboBox displays it; the phrase used in descriptions; and the operator written into the XML.
 */
namespace Quasario.Designer.Programming
{
	public class CompareOperation
	{
		string m_DropdownDisplayStr = "";
		string m_DescriptionStr = "";
		string m_XmlString = "";
		public CompareOperation( string InDisplayStr, string InDescriptionStr, string InXmlStr )
		{
			m_DropdownDisplayStr= InDisplayStr;
			m_DescriptionStr    = InDescriptionStr;
			m_XmlString         = InXmlStr;
		}
		
		public string DropdownDisplayStr
		{
			get { return m_DropdownDisplayStr; }
		}

		public string DescriptionStr
		{
			get { return m_DescriptionStr; }
		}

		public string XmlStr
		{
			get { return m_XmlString; }
		}

		public override string ToString()
		{
			return DropdownDisplayStr;
		}
	}
}
