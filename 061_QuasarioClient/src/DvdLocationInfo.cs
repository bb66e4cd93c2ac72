/*
 * Reads a headerless CSV of disc locations into a list of read-only location and title pairs. The
 * file overload opens the file with read-write sharing and passes a reader to the text parser.
 */
using LumenWorks.Framework.IO.Csv;
using System.IO;
using System.Collections.Generic;

namespace Quasario.Client
{
    /// <summary>
    /// Summary description for DvdLocationInfo.
    /// </summary>
    public class DvdLocationInfo
    {
        private int m_location;
        private string m_title = "";

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private DvdLocationInfo(int location, string title)
        {
            m_location = location;
            m_title = title;
        }

        #region public properties

        public int Location
        {
            get
            {
                return m_location;
            }
        }

        public string Title
        {
            get
            {
                return m_title;
            }
        }
        #endregion

        internal static List<DvdLocationInfo> GetDvdLocationsFromCsv(TextReader locationsAsCsv)
        {
            List<DvdLocationInfo> bdLocations = new List<DvdLocationInfo>();
            using (CsvReader csv = new CsvReader(locationsAsCsv, false))
            {
                // The false argument means no header row, so the field count comes from the first
                // record. If it has fewer than two fields, only a debug message is logged and the
                // list comes back empty.
                if (csv.FieldCount >= 2)
                {
                    while (csv.ReadNextRecord())
                    {
                        int location;
                        // Rows are kept only if the first field parses as an integer and the title
                        // is not empty. For example, "12,Movie" gives (12, "Movie"), while
                        // "A1,Movie" and "12," are skipped.
                        if (int.TryParse(csv[0], out location))
                        {
                            string title = csv[1];
                            if (title != "")
                            {
                                DvdLocationInfo bdLocInfo = new DvdLocationInfo(location, title);
                                bdLocations.Add(bdLocInfo);
                            }
                        }
                    }
                }
                else
                {
                    log.Debug(string.Format("Unable to parse Dvd Locaiton file\nExpected 2 fields and there are only {0}", csv.FieldCount)); 
                }
            
            }
            return bdLocations;
        }

        internal static List<DvdLocationInfo> GetDvdLocationsFromCsvFile(string fileName)
        {
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                StreamReader reader = new System.IO.StreamReader(fs);
                return GetDvdLocationsFromCsv(reader);
            }
        }

    }
}
