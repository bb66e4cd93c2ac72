// Stands in for the controller (the Director), which commands other machines and can't be had here.
// The agents' lists (scenes 011, 016, 056; screens 012; templates 014; announcements 010; groups 015;
// macros 046): kept under the agent's item, as its device commands add, change and remove them.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		// A command: what it does, the list kept under the item ("list/sublist": the sublist of the element the
		// "id" param names), its element, the element's id (a child or @attribute), the param naming it, the
		// param holding the element (none: the element is made of the params), and the reply (the id or success).
		private static readonly Dictionary<string, string> AgentCommands = new Dictionary<string, string>()
		{
			{ "GET_SCENE_LIST", "list scenes scene sceneid - - -" },
			{ "GET_SCENE", "get scenes scene sceneid SCENE_ID - -" },
			{ "ADD_SCENE", "add scenes scene sceneid - SCENE_XML id" },
			{ "MODIFY_SCENE", "set scenes scene sceneid SCENE_ID SCENE_XML -" },
			{ "EDIT_SCENE", "set scenes scene sceneid SCENE_ID SCENE_DATA -" },
			{ "DELETE_SCENE", "remove scenes scene sceneid SCENE_ID - -" },
			{ "GET_ALL_SCREENS", "list screens screen id - - -" },
			{ "GET_ROOM_SCREENS", "list screens screen id - - -" },
			{ "ADD_SCREEN", "add screens screen id - SCREEN_XML -" },
			{ "EDIT_SCREEN", "set screens screen id - SCREEN_XML -" },
			{ "REMOVE_SCREEN", "remove screens screen id SCREEN_ID - -" },
			{ "GET_TEMPLATE_LIST", "list templates template templateid - - -" },
			{ "GET_TEMPLATE", "get templates template templateid TEMPLATE_ID - -" },
			{ "ADD_TEMPLATE", "add templates template templateid - TEMPLATE_XML id" },
			{ "MODIFY_TEMPLATE", "set templates template templateid TEMPLATE_ID TEMPLATE_XML -" },
			{ "DELETE_TEMPLATE", "remove templates template templateid TEMPLATE_ID - -" },
			{ "GET_MACRO_LIST", "list macros macro id - - -" },
			{ "get_announcements", "list announcements announcement @id - - -" },
			{ "get_announcement", "get announcements announcement @id id - -" },
			{ "add_announcement", "add announcements announcement @id - announcement success" },
			{ "modify_announcement", "set announcements announcement @id - announcement success" },
			{ "remove_announcement", "remove announcements announcement @id id - success" },
			{ "add_room", "add announcements/rooms room @id - room success" },
			{ "modify_room", "set announcements/rooms room @id - room success" },
			{ "remove_room", "remove announcements/rooms room @id room_id - success" },
			{ "add_navigator", "add announcements/navigators navigator @id - navigator success" },
			{ "remove_navigator", "remove announcements/navigators navigator @id navigator_id - success" },
			{ "getGroupList", "list groups group groupId - - -" },
			{ "addGroup", "add groups group groupId - - success" },
			{ "setGroupState", "set groups group groupId groupId - success" },
			{ "deleteGroup", "remove groups group groupId groupId - success" },
		};

		/// <summary>
		/// Answers an agent's command from the lists kept under its item; null for a command not listed.
		/// </summary>
		private string AgentCommand(XmlElement item, XmlDocument doc, string command)
		{
			switch (command)
			{
				case "SEND_EMAIL":
					return "<fail>The controller stand-in sends no mail.</fail>";
				case "setPopupTimeout":
					m_project.Set(item, "timeout", TimerParam(doc, "timeout"));
					return "<success />";
				case "getPopupTimeout":
					return item["timeout"] != null ? item["timeout"].OuterXml : "";
			}
			string row;
			if (!AgentCommands.TryGetValue(command, out row) && !WakeupCommands.TryGetValue(command, out row))
			{
				return ScreensaverCommand(item, doc, command);
			}
			string[] c = row.Split(' ');
			string[] lists = c[1].Split('/');
			XmlElement list = item[lists[0]] != null ? item[lists[0]] : m_project.Add(item, lists[0], null);
			if (lists.Length > 1)
			{
				XmlElement parent = Find(list, "*", "@id", TimerParam(doc, "id"), null);
				if (parent == null)
				{
					return "<fail>There is no such item.</fail>";
				}
				list = parent[lists[1]] != null ? parent[lists[1]] : m_project.Add(parent, lists[1], null);
			}
			string room = TimerParam(doc, "ROOM_ID");
			if (c[0] == "list")
			{
				return List(list.Name, list.SelectNodes(room != null ? string.Format("{0}[@roomid='{1}']", c[2], Convert.ToInt32(room)) : c[2]));
			}
			XmlElement e = null;
			if (c[5] != "-")
			{
				e = AgentXml(TimerParam(doc, c[5]));
			}
			else if (c[0] != "get" && c[0] != "remove")
			{
				// Each param becomes a child; one that holds XML is put in as it is.
				e = m_project.Element(c[2]);
				foreach (XmlElement param in doc.SelectNodes("devicecommand/params/param"))
				{
					string text = param.SelectSingleNode("value/static").InnerText;
					if (AgentXml(text) != null)
					{
						e.AppendChild(AgentXml(text));
					}
					else
					{
						m_project.Add(e, param["name"].InnerText, text);
					}
				}
			}
			string id = c[4] != "-" ? TimerParam(doc, c[4]) : (e != null ? AgentId(e, c[3]) : "");
			if (room == null && e != null && e.HasAttribute("roomid"))
			{
				room = e.GetAttribute("roomid");
			}
			XmlElement found = Find(list, c[2], c[3], id, room);
			switch (c[0])
			{
				case "get":
					return found != null ? found.OuterXml : "";
				case "remove":
					if (found != null)
					{
						list.RemoveChild(found);
					}
					return c[6] == "success" ? "<success />" : "";
			}
			if (e == null)
			{
				return "";
			}
			if (c[0] == "add" && (id == "" || id == "0"))
			{
				// A new element gets the next id of its list, unless its name is taken.
				string name = e["name"] != null ? e["name"].InnerText : e.GetAttribute("name");
				int next = 1;
				foreach (XmlElement other in list.SelectNodes(c[2]))
				{
					if (name != "" && name == (other["name"] != null ? other["name"].InnerText : other.GetAttribute("name")))
					{
						return c[6] == "id" ? string.Format("<{0}>0</{0}>", c[3]) : "<fail>The name is taken.</fail>";
					}
					int n;
					next = int.TryParse(AgentId(other, c[3]), out n) ? Math.Max(next, n + 1) : next;
				}
				id = next.ToString();
			}
			if (c[3].StartsWith("@"))
			{
				e.SetAttribute(c[3].Substring(1), id);
			}
			else if (id != "")
			{
				m_project.Set(e, c[3], id);
			}
			if (found != null)
			{
				list.ReplaceChild(e, found);
			}
			else
			{
				list.AppendChild(e);
			}
			if (c[6] == "id")
			{
				return string.Format("<{0}>{1}</{0}>", c[3], id);
			}
			return c[6] != "success" ? "" : c[0] == "add" ? "<success>" + id + "</success>" : "<success />";
		}

		private XmlElement AgentXml(string xml)
		{
			XmlDocument doc = new XmlDocument();
			if (xml == null || !xml.StartsWith("<"))
			{
				return null;
			}
			try
			{
				doc.LoadXml(xml);
			}
			catch (XmlException)
			{
				return null;
			}
			return (XmlElement)m_project.Import(doc.DocumentElement);
		}

		private static string AgentId(XmlElement e, string id)
		{
			XmlNode node = id.StartsWith("@") ? (XmlNode)e.GetAttributeNode(id.Substring(1)) : e[id];
			return node != null ? node.InnerText.Trim() : "";
		}

		private static XmlElement Find(XmlElement list, string element, string id, string value, string room)
		{
			foreach (XmlElement e in list.SelectNodes(element))
			{
				if (AgentId(e, id) == value && (room == null || e.GetAttribute("roomid") == room))
				{
					return e;
				}
			}
			return null;
		}
	}
}
