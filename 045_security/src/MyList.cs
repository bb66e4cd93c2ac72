/*
 * Combo item pairing a shown name, returned by ToString, with a button ID.
 */
namespace security
{
	public class MyList
	{
		private string m_Name;
		private string m_ID;

		public MyList(string Name, string ID)
		{
			m_Name = Name;
			m_ID = ID;
		}

		public override string ToString()
		{
			return m_Name;
		}

		public string ID
		{
			get 
			{
				return m_ID; 
			}
		}
	}
}
