// Stands in for the controller (the Director), which commands other machines and can't be had here.
// This is its state: the project as one XmlDocument (Upload returns it, Download replaces it) and the
// machine settings the sysman protocol reads and writes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace Director
{
	public partial class Project
	{
		private static readonly string[] ProjectSections = { "systemitems", "bindings", "networkbindings", "events", "variables", "variablebindings", "media" };
		private XmlDocument m_doc = new XmlDocument();

		public readonly string SystemPassword;
		public readonly string Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		public readonly Dictionary<string, string> Net = new Dictionary<string, string>();
		public readonly Dictionary<int, string> LastData = new Dictionary<int, string>();

		public Project(string systemPassword)
		{
			SystemPassword = systemPassword;
			m_doc.LoadXml("<director nextid=\"1\"><acls/><settings/></director>");
			New();
			// A setting not here reads as empty.
			Net["hostname"] = Environment.MachineName;
			Net["timezone"] = TimeZoneInfo.Local.Id;
			Net["nstype"] = Net["eth0.type"] = Net["wlan0.type"] = "dhcp";
			Net["eth0.enabled"] = Net["eth0.up"] = "1";
			Net["wlan0.enabled"] = Net["wlan0.up"] = "0";
			Net["eth0.address"] = "127.0.0.1";
			Net["eth0.netmask"] = "255.0.0.0";
			Net["eth0.mac"] = Net["wlan0.mac"] = "00:00:00:00:00:00";
			Net["wlan0.aptype"] = "None";
		}

		public XmlDocument Doc { get { return m_doc; } }

		public string Uuid { get { return "c4:director:" + Net["hostname"]; } }

		/// <summary>
		/// A section of the project (systemitems, bindings, events, media, acls, settings ...).
		/// </summary>
		public XmlElement this[string section]
		{
			get
			{
				XmlElement e = m_doc.DocumentElement[section];
				return e != null ? e : (XmlElement)m_doc.DocumentElement.AppendChild(Element(section));
			}
		}

		public XmlElement Root { get { return (XmlElement)this["systemitems"].SelectSingleNode("item"); } }

		/// <summary>
		/// Clears the project and starts a new one with an empty root item; users, groups and settings stay.
		/// </summary>
		public void New()
		{
			foreach (string section in ProjectSections)
			{
				XmlElement e = m_doc.DocumentElement[section];
				if (e != null)
				{
					m_doc.DocumentElement.RemoveChild(e);
				}
			}
			XmlElement root = Add(this["systemitems"], "item", null);
			Add(root, "id", NextID());
			Add(root, "name", "");
			Add(root, "type", 1);
			Add(root, "itemdata", "");
			AddControllerAgents();
		}

		/// <summary>
		/// Replaces the project with the one sent (what Upload gave, or the inner part of an old project file).
		/// </summary>
		public void Download(XmlElement param)
		{
			XmlElement source = param["director"] != null ? param["director"] : param;
			XmlElement director = Element("director");
			foreach (XmlNode node in source.ChildNodes)
			{
				director.AppendChild(m_doc.ImportNode(node, true));
			}
			int next = 1;
			foreach (XmlNode id in director.SelectNodes(".//id | .//@variableid | .//@idbinding"))
			{
				int value;
				if (int.TryParse(id.InnerText, out value) && value >= next)
				{
					next = value + 1;
				}
			}
			director.SetAttribute("nextid", source.HasAttribute("nextid") ? source.GetAttribute("nextid") : next.ToString());
			m_doc.ReplaceChild(director, m_doc.DocumentElement);
			if (Root == null)
			{
				New();
			}
			AddControllerAgents();
		}

		public int NextID()
		{
			int id = int.Parse(m_doc.DocumentElement.GetAttribute("nextid"));
			m_doc.DocumentElement.SetAttribute("nextid", (id + 1).ToString());
			return id;
		}

		public XmlElement FindItem(int id)
		{
			return (XmlElement)this["systemitems"].SelectSingleNode(string.Format(".//item[id='{0}']", id));
		}

		public XmlElement Element(string name)
		{
			return m_doc.CreateElement(name);
		}

		public XmlNode Import(XmlNode node)
		{
			return m_doc.ImportNode(node, true);
		}

		/// <summary>
		/// Appends a child element; a null text leaves it empty.
		/// </summary>
		public XmlElement Add(XmlElement parent, string name, object text)
		{
			XmlElement e = (XmlElement)parent.AppendChild(Element(name));
			if (text != null)
			{
				e.InnerText = text.ToString();
			}
			return e;
		}

		/// <summary>
		/// Sets the text of a child element, adding it when missing.
		/// </summary>
		public XmlElement Set(XmlElement parent, string name, object text)
		{
			XmlElement e = parent[name];
			if (e == null)
			{
				return Add(parent, name, text);
			}
			e.InnerText = text.ToString();
			return e;
		}

		/// <summary>
		/// Puts a copy of node in place of the parent's child of the same name.
		/// </summary>
		public void Replace(XmlElement parent, XmlNode node)
		{
			XmlNode copy = Import(node);
			XmlElement old = parent[node.Name];
			if (old != null)
			{
				parent.ReplaceChild(copy, old);
			}
			else
			{
				parent.AppendChild(copy);
			}
		}

		public XmlElement Subitems(XmlElement item)
		{
			return item["subitems"] != null ? item["subitems"] : Add(item, "subitems", null);
		}

		public static int Int(XmlNode node)
		{
			int value;
			return node != null && int.TryParse(node.InnerText.Trim(), out value) ? value : 0;
		}

		public static bool Bool(string text)
		{
			return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
		}
	}
}
