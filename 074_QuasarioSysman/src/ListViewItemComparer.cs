/*
 * Orders list view rows by the text of one column, read as text, whole numbers or dates, and
 * inverts the result for a descending order. The sort order and type are fixed at construction, so
 * a new comparer is needed whenever either changes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

namespace Quasario.Sysman
{
	/// <summary>
	/// Sort list
	/// </summary>
	public class ListViewItemComparer : IComparer 
	{
		private int m_column;
		private SortOrder m_sortOrder;
		private SortType m_sortType;

		public ListViewItemComparer(int column, SortOrder sortOrder) : this(column, sortOrder, SortType.Alpha) {}
		public ListViewItemComparer(int column, SortOrder sortOrder, SortType type) 
		{
			m_column = column;
			m_sortOrder = sortOrder;
			m_sortType = type;
		} 

		/// <summary>
		/// Interpret string to a DateTime. XML stores the date in the form:<para />
		/// 10/23/2003 3:57:42 PM
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private DateTime ConvertToDateTime(string value)
		{
			DateTime dt;
			// The text Unknown and any text that fails to parse both become the latest possible
			// date, so such rows sort after all real dates in ascending order.
			if (value == "Unknown")
			{
				dt = DateTime.MaxValue;
			}
			else
			{
				try
				{
					// Parsing with a fixed culture reads the month first, so 10/23/2003 works
					// whatever the machine's settings.
					IFormatProvider culture = new CultureInfo("en-US", true);
					dt = DateTime.Parse(value, culture);
				}
				catch (FormatException)
				{
					dt = DateTime.MaxValue;
				}
			}
			return dt;
		}

		public int Compare(object x, object y) 
		{
			int returnVal= -1;
			try
			{
				// get the sub item text
				string firstValue =	((ListViewItem)x).SubItems[m_column].Text;
				string secondValue = ((ListViewItem)y).SubItems[m_column].Text; 

				// int Compare:
				switch (m_sortType)
				{
					case SortType.Alpha:
						// String.Compare uses the current culture and is case-sensitive.
						returnVal = String.Compare(firstValue, secondValue); 
						break;
					case SortType.Numeric:
						{
							int ix = Convert.ToInt32(firstValue);
							int iy = Convert.ToInt32(secondValue);
							if (ix > iy)
							{
								returnVal = 1;
							}
							else if (ix < iy)
							{
								returnVal = -1;
							}
							else
							{
								returnVal = 0;
							}
						}
						break;
					case SortType.Date:
						{
							DateTime dtx = this.ConvertToDateTime(firstValue);
							DateTime dty = this.ConvertToDateTime(secondValue);
							if (dtx > dty)
							{
								returnVal = 1;
							}
							else if (dtx < dty)
							{
								returnVal = -1;
							}
							else
							{
								returnVal = 0;
							}
						}
						break;
				}
			}
			catch (Exception)
			{
				// don't know what's going on, just return -1. 
			}

			if (m_sortOrder == SortOrder.Descending)
			{
				// Multiplying by -1 reverses any result, including the value left by a failed
				// comparison.
				returnVal *= -1;
			}

			return returnVal; 
		}
	} 
}
