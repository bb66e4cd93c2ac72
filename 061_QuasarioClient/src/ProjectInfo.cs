/*
 * Holds project information as an ordered list of named tabs, each an ordered list of named
 * entries with a type, default and value. Objects are built from a "project_info" XML node, from
 * parts, or as deep copies, and are written back with ToXml. Combine merges another set into this
 * one by name, so incoming non-empty values replace existing ones and unknown tabs or entries are
 * added. Every tab insertion goes through AddTab, which keeps First tabs ahead of the rest and
 * Last tabs at the end.
 */
namespace Quasario.Client
{	
	using System;
	using System.Collections.Generic;
	using System.Xml;

	public class ProjectInfo
	{
		private string m_source = "";
		private List<ProjectInfoTab> m_tabs = new List<ProjectInfoTab>();

		public ProjectInfo()
		{
		}

		/// <summary>
		/// Deep copy: tabs and entries are new objects, so edits to the copy do not reach the
		/// source.
		/// </summary>
		public ProjectInfo(ProjectInfo pi)
		{
			m_source = pi.m_source;
			foreach (ProjectInfoTab tab in pi.m_tabs)
			{
				AddTab(new ProjectInfoTab(tab));
			}
		}

		public ProjectInfo(string source, List<ProjectInfoTab> tabs)
		{
			m_source = source;
			foreach (ProjectInfoTab tab in tabs)
			{
				AddTab(new ProjectInfoTab(tab));
			}
		}

		/// <summary>
		/// The source attribute is optional; each direct "tab" child becomes a tab placed by
		/// AddTab.
		/// </summary>
		public ProjectInfo(XmlNode node)
		{
			XmlAttribute attr = node.Attributes["source"];
			if (attr != null)
			{
				m_source = attr.Value;
			}
			XmlNodeList list = node.SelectNodes("tab");
			foreach (XmlNode tabNode in list)
			{
				AddTab(new ProjectInfoTab(tabNode));
			}
		}

		public void ToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("project_info");
			// An empty source is left out, and the XML constructor then reads it back as "".
			if (!string.IsNullOrEmpty(m_source))
				writer.WriteAttributeString("source", m_source);
			foreach (ProjectInfoTab tab in m_tabs)
			{
				tab.ToXml(writer);
			}
			writer.WriteEndElement();
		}

		public string Source { get { return m_source; } }
		public List<ProjectInfoTab> Tabs { get { return m_tabs; } }
		/// <summary>
		/// Linear search by exact name; the first match wins and null means no tab has that name.
		/// </summary>
		public ProjectInfoTab this[string name]
		{
			get
			{
				foreach (ProjectInfoTab tab in m_tabs)
				{
					if (tab.Name == name)
						return tab;
				}
				return null;
			}
		}

		/// <summary>
		/// Insertion keeps tab order stable within each group. On an empty list both branches give
		/// index 0.
		/// </summary>
		private void AddTab(ProjectInfoTab tab)
		{
			// everything must be in certain order:
			// first we need the first positioned tabs, then the normal tabs, then 
			// finally, the last positioned tabs.
			int index;
			if (tab.Position == ProjectInfoTabPosition.First)
			{
				// look for the first non First positioned tab and insert before it
				for (index = 0; index < m_tabs.Count; index++)
				{
					// A First tab goes after the existing First tabs: adding F2 to [F1, N1, L1]
					// stops at index 1 and gives [F1, F2, N1, L1].
					if (m_tabs[index].Position != ProjectInfoTabPosition.First)
						break;
				}
			}
			else
			{
				// look for the last non Last positioned tab and insert past it
				for (index = m_tabs.Count; index > 0; index--)
				{
					// Normal and Last tabs both go right after the last tab that is not Last:
					// adding N2 to [F1, N1, L1] gives [F1, N1, N2, L1], and adding L2 gives [F1,
					// N1, L2, L1], ahead of the older Last tab.
					if (m_tabs[index-1].Position != ProjectInfoTabPosition.Last)
						break;
				}
			}
			// index now contains the index to which we should be inserting the new tab
			m_tabs.Insert(index, tab);
		}

		/// <summary>
		/// The source is taken from the other object only when this one has none.
		/// </summary>
		public void Combine(ProjectInfo projectInfo)
		{
			if (string.IsNullOrEmpty(m_source))
				m_source = projectInfo.Source;
			foreach (ProjectInfoTab tab in projectInfo.Tabs)
			{
				bool found = false;
				foreach (ProjectInfoTab entryTab in m_tabs)
				{
					// Tabs match by name; when this object holds duplicate names, only the first
					// is merged into.
					if (entryTab.Name == tab.Name)
					{
						entryTab.Combine(tab);
						found = true;
						break;
					}
				}
				if (!found)
				{
					// A copy is added so later changes to the other object do not show up here.
					AddTab(new ProjectInfoTab(tab));
				}
			}
		}
	}

	public class ProjectInfoTab
	{
		private string m_name = null;
		private ProjectInfoTabPosition m_position;
		private List<ProjectInfoEntry> m_entries = new List<ProjectInfoEntry>();
		
		public ProjectInfoTab(ProjectInfoTab tab)
		{
			m_name = tab.Name;
			m_position = tab.Position;
			foreach (ProjectInfoEntry entry in tab.Entries)
			{
				m_entries.Add(new ProjectInfoEntry(entry));
			}
		}

		public ProjectInfoTab(string name, ProjectInfoTabPosition position, List<ProjectInfoEntry> entries)
		{
			m_name = name;
			m_position = position;
			foreach (ProjectInfoEntry entry in entries)
			{
				m_entries.Add(new ProjectInfoEntry(entry));
			}
		}

		/// <summary>
		/// The name attribute is required; without it reading Value throws. A missing position
		/// leaves the enum's default value, and an unknown one makes Enum.Parse throw.
		/// </summary>
		public ProjectInfoTab(XmlNode node)
		{
			m_name = node.Attributes["name"].Value;
			XmlAttribute attr = node.Attributes["position"];
			if (attr != null)
			{
				m_position = (ProjectInfoTabPosition)Enum.Parse(typeof(ProjectInfoTabPosition), attr.Value, true);
			}
			// instantiate the entries
			XmlNodeList list = node.SelectNodes("entry");
			foreach (XmlNode entryNode in list)
			{
				m_entries.Add(new ProjectInfoEntry(entryNode));
			}
		}

		/// <summary>
		/// A tab whose entries all have empty values is left out entirely.
		/// </summary>
		public void ToXml(XmlTextWriter writer)
		{
			// don't write out the tab if there aren't any entries to save
			bool hasData = false;
			foreach (ProjectInfoEntry entry in m_entries)
			{
				if (!string.IsNullOrEmpty(entry.Value))
				{
					hasData = true;
					break;
				}
			}
			if (hasData)
			{
				writer.WriteStartElement("tab");
				writer.WriteAttributeString("name", m_name);
				// Position is written upper-cased, such as "FIRST", which the case-insensitive
				// parse in the XML constructor reads back.
				writer.WriteAttributeString("position", m_position.ToString().ToUpper());
				foreach (ProjectInfoEntry entry in m_entries)
				{
					entry.ToXml(writer);
				}
				writer.WriteEndElement();
			}
		}

		public string Name { get { return m_name; } }
		public ProjectInfoTabPosition Position { get { return m_position; } }
		public List<ProjectInfoEntry> Entries { get { return m_entries; } }
		public ProjectInfoEntry this[string name]
		{
			get
			{
				foreach (ProjectInfoEntry entry in m_entries)
				{
					if (entry.Name == name)
						return entry;
				}
				return null;
			}
		}

		/// <summary>
		/// Existing entries take over the incoming non-empty values; unmatched entries are appended
		/// as copies at the end, in incoming order.
		/// </summary>
		public void Combine(ProjectInfoTab tab)
		{
			foreach (ProjectInfoEntry entry in tab.Entries)
			{
				bool found = false;
				foreach (ProjectInfoEntry tabEntry in m_entries)
				{
					if (tabEntry.Name == entry.Name)
					{
						tabEntry.Combine(entry);
						found = true;
						break;
					}
				}
				if (!found)
				{
					m_entries.Add(new ProjectInfoEntry(entry));
				}
			}
		}
	}

	public class ProjectInfoEntry
	{
		private string m_name;
		private ProjectInfoEntryType m_type;
		private string m_default = "";
		private string m_value = "";

		public ProjectInfoEntry(ProjectInfoEntry entry)
		{
			m_name = entry.Name;
			m_type = entry.Type;
			m_default = entry.Default;
			m_value = entry.Value;
		}

		public ProjectInfoEntry(string name, ProjectInfoEntryType type, string def, string val)
		{
			m_name = name;
			m_type = type;
			m_default = def;
			m_value = val;
		}

		/// <summary>
		/// Name is required; type and default are optional, and a missing type leaves the enum
		/// default.
		/// </summary>
		public ProjectInfoEntry(XmlNode node)
		{
			m_name = node.Attributes["name"].Value;
			XmlAttribute attr = node.Attributes["type"];
			if (attr != null)
				m_type = (ProjectInfoEntryType)Enum.Parse(typeof(ProjectInfoEntryType), attr.Value, true);
			attr = node.Attributes["default"];
			if (attr != null)
				m_default = attr.Value;
			m_value = node.InnerText;
			// Text with no carriage return gets Windows line ends, so "a\nb" becomes "a\r\nb";
			// text that already holds any "\r" is left unchanged.
			if (!m_value.Contains("\r"))
			{
				m_value = m_value.Replace("\n", "\r\n");
			}
		}
		
		public void ToXml(XmlTextWriter writer)
		{
			// Entries with an empty value are not written, so they are absent when the XML is
			// loaded again.
			if (!string.IsNullOrEmpty(m_value))
			{
				writer.WriteStartElement("entry");
				writer.WriteAttributeString("name", m_name);
				writer.WriteAttributeString("type", m_type.ToString().ToUpper());
				writer.WriteAttributeString("default", m_default);
				writer.WriteValue(m_value);
				writer.WriteEndElement();
			}
		}

		public string Name { get { return m_name; } }
		public ProjectInfoEntryType Type { get { return m_type; } }
		public string Default { get { return m_default; } }
		public string Value 
		{
			get { return m_value; }
			set { m_value = value; }
		}
		
		/// <summary>
		/// Only a non-empty incoming value overwrites; name, type and default stay as they are.
		/// </summary>
		internal void Combine(ProjectInfoEntry entry)
		{
			if (!string.IsNullOrEmpty(entry.Value))
			{
				m_value = entry.Value;
			}
		}
	}

}
