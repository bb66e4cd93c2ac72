// Stands in for the controller (the Director), which commands other machines and can't be had here.
// The agents' lists (scenes 011, 016, 056; screens 012; templates 014; announcements 010; groups 015;
// macros 046): kept under the agent's item, as its device commands add, change and remove them; with the
// media scenes' status (011), the intercom devices' settings (015) and what the agents are told of them; and what
// the controller's own agents are told: diagnostics (013), account services (017) and updates (020).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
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
		/// Answers an agent's command from the state kept under its item, and tells the agent what its controller
		/// side tells it (OnDataToUI); null for a command not known.
		/// </summary>
		private string AgentCommand(XmlElement item, XmlDocument doc, string command)
		{
			switch (command)
			{
				case "GET_SCENE_STATUS":
				case "ACTIVATE_SCENE":
				case "DEACTIVATE_SCENE":
				case "SET_SCENE_DISCRETE":
				case "SET_INITIAL_VOLUME":
				case "SET_CURRENT_VOLUME":
					return SceneStatus(item, doc, command);
				case "getDeviceList":
					XmlElement devices = m_project.Element("devices");
					foreach (XmlElement device in RoomDevices())
					{
						devices.AppendChild(IntercomDevice(item, Project.Int(device["id"])).CloneNode(true));
					}
					return devices.OuterXml;
				case "setDeviceState":
					XmlElement state = IntercomDevice(item, Convert.ToInt32(TimerParam(doc, "idDevice")));
					foreach (XmlElement setting in state.SelectNodes("*"))
					{
						setting.InnerText = TimerParam(doc, setting.Name) ?? setting.InnerText;
					}
					item["intercomdevices"].AppendChild(state);
					AgentData(item, "<DeviceStateChanged>" + state["idDevice"].OuterXml + "</DeviceStateChanged>");
					return "<success />";
				case "GET_SYSINFO":
					// What the controller keeps of each device: its driver and the last data sent to it.
					foreach (XmlElement device in RoomDevices())
					{
						int id = Project.Int(device["id"]);
						XmlNode driver = device.SelectSingleNode("itemdata/config_data_file");
						AgentData(item, string.Format("<sysinfo><deviceid>{0}</deviceid><data><sysinfo><driver>{1}</driver><last_data>{2}</last_data></sysinfo></data></sysinfo>",
							id, driver != null ? SecurityElement.Escape(driver.InnerText) : "", m_project.LastData.ContainsKey(id) ? SecurityElement.Escape(m_project.LastData[id]) : ""));
					}
					return "";
				case "START_LOGGING":
					m_project.Syslog["diagnostics"] = "categories " + Convert.ToInt32(TimerParam(doc, "CATEGORIES"));
					m_project.Diagnostics(2, "Diagnostics logging started, " + m_project.Syslog["diagnostics"]);
					return "";
				case "STOP_LOGGING":
					m_project.Diagnostics(2, "Diagnostics logging stopped");
					m_project.Syslog.Remove("diagnostics");
					return "";
				case "GetState":
					// The controller holds no certificate: no registration service answers it.
					AgentData(item, "<GetState><Status>Disconnected</Status><VPNEnabled>false</VPNEnabled><ClientSideCertExists>false</ClientSideCertExists><GetServiceList /></GetState>");
					return "";
				case "GenerateCert":
				case "RemoveCert":
				case "CheckIn":
					return "<fail>No registration service answers the controller stand-in.</fail>";
				case "GET_VERSIONS":
					// No update service answers here: the controller offers the version it runs.
					return string.Format("<versions><version>{0}</version></versions>", Firmware);
				case "START_UPDATE":
				case "CANCEL_PENDING_UPDATE":
					// An update started is pending (1) until it is cancelled; its progress is what the devices report.
					KeepValue(item, "agent_state", command == "START_UPDATE" ? "1" : "0");
					goto case "GET_AGENT_STATE";
				case "GET_AGENT_STATE":
					// The update agent is idle (0) until an update is started.
					AgentData(item, string.Format("<update><status>agent_state</status><state>{0}</state></update>", State(item, "agent_state") ?? "0"));
					return "";
				case "GET_AGENT_STATUS":
					AgentData(item, "<update><status>downloaded_packages</status><total>0</total><downloaded>0</downloaded></update>");
					AgentData(item, "<update><status>updated_packages</status><total>0</total><updated>0</updated></update>");
					return "";
				case "GET_DEVICES_STATUS":
					// Each device is online and idle, at its firmware as the devices' answers give it.
					foreach (XmlElement device in RoomDevices())
					{
						AgentData(item, string.Format("<update><status>device_status</status><deviceid>{0}</deviceid><devicestate>Idle</devicestate><version>{1}</version><online>1</online></update>",
							Project.Int(device["id"]), SecurityElement.Escape(Known(device, doc, "firmware_version") ?? Firmware)));
					}
					return "";
			}
			string answer = AgentList(item, doc, command);
			switch (command)
			{
				case "addGroup":
				case "deleteGroup":
				case "setGroupState":
					AgentData(item, command == "addGroup" ? "<GroupAdded />" : command == "deleteGroup" ? "<GroupRemoved />" : "<GroupChanged />");
					break;
				case "ADD_SCENE":
				case "MODIFY_SCENE":
					SceneLoads(item, command == "ADD_SCENE" ? AgentXml(answer) : null, TimerParam(doc, "SCENE_ID"));
					break;
				case "DELETE_SCENE":
					XmlNode status = item.SelectSingleNode(string.Format("scenestatus/SceneStatus[SceneID='{0}']", Convert.ToInt32(TimerParam(doc, "SCENE_ID"))));
					if (status != null)
					{
						status.ParentNode.RemoveChild(status);
					}
					break;
			}
			return answer;
		}

		/// <summary>
		/// A media scene's status (active, discrete volume, initial and current volume): kept under the item, changed by
		/// the command, and sent to the agent as the controller reports it. A scene no command changed is inactive,
		/// with no discrete volume and volumes of 0, as the agent's defaults are.
		/// </summary>
		private string SceneStatus(XmlElement item, XmlDocument doc, string command)
		{
			int id = Convert.ToInt32(TimerParam(doc, "SCENE_ID"));
			XmlElement list = item["scenestatus"] != null ? item["scenestatus"] : m_project.Add(item, "scenestatus", null);
			XmlElement status = (XmlElement)list.SelectSingleNode(string.Format("SceneStatus[SceneID='{0}']", id));
			if (status == null)
			{
				status = m_project.Add(list, "SceneStatus", null);
				m_project.Add(status, "SceneID", id);
				m_project.Add(status, "IsActive", "false");
				m_project.Add(status, "IsDiscreteVolume", "false");
				m_project.Add(status, "InitialSceneVolume", 0);
				m_project.Add(status, "CurrentSceneVolume", 0);
			}
			switch (command)
			{
				case "ACTIVATE_SCENE":
				case "DEACTIVATE_SCENE":
					status["IsActive"].InnerText = command == "ACTIVATE_SCENE" ? "true" : "false";
					break;
				case "SET_SCENE_DISCRETE":
					status["IsDiscreteVolume"].InnerText = Project.Bool(TimerParam(doc, "DISCRETE_VALUE")) ? "true" : "false";
					break;
				case "SET_INITIAL_VOLUME":
					status["InitialSceneVolume"].InnerText = Convert.ToInt32(TimerParam(doc, "INITIAL_SCENE_VOLUME")).ToString();
					break;
				case "SET_CURRENT_VOLUME":
					status["CurrentSceneVolume"].InnerText = Convert.ToInt32(TimerParam(doc, "CURRENT_SCENE_VOLUME")).ToString();
					break;
			}
			AgentData(item, status.OuterXml);
			return "";
		}

		/// <summary>
		/// A light can be in no more than 32 lighting scenes: one more is left out of the scene just added or changed,
		/// and the agent is told which.
		/// </summary>
		private void SceneLoads(XmlElement item, XmlElement added, string id)
		{
			id = added != null ? added.InnerText : id;
			XmlNode scene = item["scenes"] != null ? item["scenes"].SelectSingleNode(string.Format("scene[sceneid='{0}']", Convert.ToInt32(id))) : null;
			if (scene == null)
			{
				return;
			}
			foreach (XmlElement light in new List<XmlNode>(scene.SelectNodes("lights/light").Cast<XmlNode>()))
			{
				if (item["scenes"].SelectNodes(string.Format("scene/lights/light[deviceid='{0}']", Project.Int(light["deviceid"]))).Count > 32)
				{
					light.ParentNode.RemoveChild(light);
					AgentData(item, string.Format("<scene_device_error><deviceid>{0}</deviceid></scene_device_error>", Project.Int(light["deviceid"])));
				}
			}
		}

		/// <summary>
		/// An intercom device's settings, as kept under the agent's item, or the defaults (auto answer, no privacy, the
		/// system's ring, idle, volumes at half) for a device not set yet.
		/// </summary>
		private XmlElement IntercomDevice(XmlElement item, int id)
		{
			XmlElement list = item["intercomdevices"] != null ? item["intercomdevices"] : m_project.Add(item, "intercomdevices", null);
			XmlElement device = (XmlElement)list.SelectSingleNode(string.Format("device[idDevice='{0}']", id));
			if (device == null)
			{
				device = m_project.Element("device");
				device.InnerXml = string.Format("<idDevice>{0}</idDevice><answerSetting>0</answerSetting><privacySetting>1</privacySetting><ringSetting>1</ringSetting><currentState>0</currentState><micVol>50</micVol><speakerVol>50</speakerVol><excludeFromNav>False</excludeFromNav>", id);
			}
			return device;
		}

		/// <summary>
		/// Tells each intercom agent of a device added, renamed or removed in the project, as its controller side does.
		/// </summary>
		private void IntercomNotify(string name, object[] args)
		{
			int type = Array.IndexOf(args, "itemtype") >= 0 ? (int)args[Array.IndexOf(args, "itemtype") + 1] : 0;
			string data = name == "OnItemAdded" && (type == 6 || type == 7) ? "DeviceAdded" : name == "OnItemNameChanged" ? "DeviceChanged" : name == "OnItemRemoved" ? "DeviceRemoved" : null;
			if (data != null)
			{
				foreach (XmlElement intercom in m_project["systemitems"].SelectNodes(".//item[devicedata/control='calvilio']"))
				{
					AgentData(intercom, string.Format("<{0}><idDevice>{1}</idDevice></{0}>", data, args[1]));
				}
			}
		}

		/// <summary>
		/// The project's devices as the rooms show them: each proxy, and each driver that has none.
		/// </summary>
		private XmlNodeList RoomDevices()
		{
			return m_project.Root.SelectNodes(".//item[type='7' or type='6' and not(subitems/item)]");
		}

		private void AgentData(XmlElement item, string data)
		{
			Notify("OnDataToUI", "iddevice", Project.Int(item["id"]), "data", data);
		}

		/// <summary>
		/// Answers an agent's command from the lists kept under its item; null for a command not listed.
		/// </summary>
		private string AgentList(XmlElement item, XmlDocument doc, string command)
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
