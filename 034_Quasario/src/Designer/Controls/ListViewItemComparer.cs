/*
 * Orders ListView rows by the text of one subitem column, so a ListView can use it as its sorter.
 * The sort type selects a plain string, numeric or date comparison. The numeric and date
 * comparisons fall back to a string comparison when the text does not parse. Descending order
 * negates the final result.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;
using Quasario.Designer.Interfaces.IDE;

namespace Quasario.Designer.Controls
{
	public class ListViewItemComparer : IComparer
	{
		private int  m_column;
		private SortOrder m_sortOrder;
		private SortType m_sortType;

		public ListViewItemComparer(int column, SortOrder sortOrder)
		{
			m_column = column;
			m_sortOrder = sortOrder;
			m_sortType = SortType.Alpha;
		}

        public ListViewItemComparer(int column, SortOrder sortOrder, SortType type)
        {
            m_column = column;
            m_sortOrder = sortOrder;
			m_sortType = type;
        }

        /// <summary>
        /// Maps "Unknown" and any text that fails to parse under en-US month/day/year rules to
        /// DateTime.MaxValue, so such rows sort after every real date in ascending order.
        /// </summary>
        private DateTime ConvertToDateTime(string value)
        {
            DateTime dtVal;
            if (value == "Unknown")
            {
                dtVal = DateTime.MaxValue;			// This is effectively "unknown"
            }
            else
            {
                try
                {
                    IFormatProvider ifp = new CultureInfo("en-US", true);
                    dtVal = DateTime.Parse(value, ifp);		// This assumes that the value is in a culture that uses M/D/Y
                }
                catch (FormatException)
                {
                    dtVal = DateTime.MaxValue;
                }
            }

            return dtVal;
        }

		public int Compare(Object x, Object y)
		{
			// Stays -1 if reading either item's column throws, for instance when a row has fewer
			// than m_column + 1 subitems.
			int result = -1;
            
			try
			{
				String columnSortString1      = ((ListViewItem)x).SubItems[m_column].Text;
				String columnSortString2     = ((ListViewItem)y).SubItems[m_column].Text;

				switch (m_sortType)
				{
				    case SortType.Alpha :
						result = String.Compare(columnSortString1, columnSortString2);
					    break;

				    case SortType.Numeric:
						float num1, num2;
						// Both sides must parse. For "9" and "10" this gives -1, where the Alpha
						// case gives 1 because "1" sorts before "9" as text.
						if (float.TryParse(columnSortString1, out num1) && float.TryParse(columnSortString2, out num2))
						{
							if (num1 > num2)
								result = 1;
							else if (num1 < num2)
								result = -1;
							else
								result = 0;
						}
						else
							result = String.Compare(columnSortString1, columnSortString2);	// In this case, we weren't able to parse as numbers, so fall back on string comparison.
						break;

				    case SortType.Date:
                        try
                        {
                            DateTime dtVal1 = ConvertToDateTime(columnSortString1);
                            DateTime dtVal2 = ConvertToDateTime(columnSortString2);
                            if ( dtVal1 > dtVal2 )
                                result = 1;
                            else if ( dtVal1 < dtVal2 )
                                result = -1;
                            else
                                result = 0;
                        }
                        catch
                        {
							result = String.Compare(columnSortString1, columnSortString2);	// In this case, we weren't able to parse as dates, so fall back on string comparison.
                        }
						break;
				}
			}
			catch(System.Exception)
			{
				// do nothing
				// we have mismatched types
			}
            
			// The negation runs after the try block, so it also flips the -1 left by a failed
			// read.
			if (m_sortOrder == SortOrder.Descending)
                result *= -1;

          return result;
        }
	}
}
