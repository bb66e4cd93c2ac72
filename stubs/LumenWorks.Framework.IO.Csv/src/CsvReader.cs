// Stands in for LumenWorks.Framework.IO.Csv.CsvReader (the LumenWorks CSV reader): only the members
// part 061 uses. Fields are split on commas; a quoted field may hold commas, doubled quotes and
// line breaks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
	public class CsvReader : IDisposable
	{
		private TextReader m_reader;
		private string[] m_record;
		private string[] m_pending;

		public CsvReader(TextReader reader, bool hasHeaders)
		{
			m_reader = reader;
			if (hasHeaders)
				ReadRecord();
		}

		/// <summary>
		/// The field count of the first record; it is read ahead and still returned by the first
		/// ReadNextRecord.
		/// </summary>
		public int FieldCount
		{
			get
			{
				if (m_record == null && m_pending == null)
					m_pending = ReadRecord();
				string[] record = m_record != null ? m_record : m_pending;
				return record != null ? record.Length : 0;
			}
		}

		public string this[int field]
		{
			get { return m_record[field]; }
		}

		public bool ReadNextRecord()
		{
			m_record = m_pending != null ? m_pending : ReadRecord();
			m_pending = null;
			return m_record != null;
		}

		private string[] ReadRecord()
		{
			string line = m_reader.ReadLine();
			if (line == null)
				return null;

			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; ; i++)
			{
				if (i == line.Length)
				{
					string next = quoted ? m_reader.ReadLine() : null;
					if (next == null)
						break;
					field.Append('\n');
					line = next;
					i = -1;
					continue;
				}
				char c = line[i];
				if (quoted)
				{
					if (c != '"')
						field.Append(c);
					else if (i + 1 < line.Length && line[i + 1] == '"')
						field.Append(line[++i]);
					else
						quoted = false;
				}
				else if (c == '"' && field.ToString().Trim().Length == 0)
					quoted = true;
				else if (c == ',')
				{
					fields.Add(field.ToString().Trim());
					field.Length = 0;
				}
				else
					field.Append(c);
			}
			fields.Add(field.ToString().Trim());
			return fields.ToArray();
		}

		public void Dispose()
		{
			m_reader.Dispose();
		}
	}
}
