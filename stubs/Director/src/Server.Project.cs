// Stands in for the controller (the Director), which commands other machines and can't be had here.
// What the controller answers from the project itself rather than from a device's values (project:WHAT in the
// table of device answers): a room's lists of devices, lighting scenes and media (073), whether a room is
// hidden, whether a single-instance driver's device is the one that runs (071), and the room an amplifier's output feeds (041).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		// The proxies (a device's control) that each of a room's lists of a kind holds.
		private static readonly Dictionary<string, string> RoomKinds = new Dictionary<string, string>()
		{
			{ "RADIO", " tuner tunerXM " }, { "TV", " tv satellite " }, { "MOVIE", " dvd vcr " },
			{ "MUSIC", " discchanger fenvotor ipod quasario_mediacontroller " }, { "LIGHT", " light " }, { "CAMERA", " camera_ip_http " }, { "POOL", " pool " },
		};

		private string ProjectAnswer(XmlElement item, XmlDocument query, string what)
		{
			string command = query.SelectSingleNode("devicecommand/command").InnerText.Trim();
			switch (what)
			{
				case "inited":
					// Only the first device made from a driver file of one instance runs; later ones are not initialised.
					XmlNode file = item.SelectSingleNode("itemdata/config_data_file");
					foreach (XmlElement other in m_project["systemitems"].SelectNodes(string.Format(".//item[itemdata/config_data_file='{0}']", file != null ? file.InnerText.Replace("'", "") : "")))
					{
						if (Project.Int(other["id"]) < Project.Int(item["id"]))
						{
							return "<is_inited><Inited>False</Inited></is_inited>";
						}
					}
					return "<is_inited><Inited>True</Inited></is_inited>";
				case "hidden":
					return Project.Bool(State(item, "hide_room")) ? "1" : "0";
				case "room":
					// 041's output OUTPUT (from 0, answered from 1) feeds the room whose audio its consumer is bound to or reaches; unbound, no name.
					int output = int.Parse(Param(query, "OUTPUT") ?? "0");
					XmlElement connection = (XmlElement)item.SelectNodes("descendant-or-self::item/devicedata/connections/connection[type='6' and translate(consumer, 'TRUE', 'true')!='true']").Item(output);
					XmlElement link = connection == null ? null : (XmlElement)m_project["bindings"].SelectSingleNode(string.Format("link[@pdev='{0}' and @pbind='{1}']", Id((XmlElement)connection.SelectSingleNode("ancestor::item[1]")), Project.Int(connection["id"])));
					XmlElement room = link == null ? null : m_project["systemitems"].SelectNodes(".//item[type='8']").Cast<XmlElement>().FirstOrDefault(r => Reaching(r, 2, 3).Any(d => Id(d) == link.GetAttribute("cdev")));
					return string.Format("<Room_Name><OUTPUT>{0}</OUTPUT><Name>{1}</Name></Room_Name>", output + 1, room != null ? System.Security.SecurityElement.Escape(room["name"].InnerText) : "");
			}
			// A room's list: the order and the hidden ones of its last SET_<LIST>_ORDER, the hidden left out unless asked for.
			string kind = command.Substring(4, command.LastIndexOf('_') - 4);
			List<XmlElement> listed = new List<XmlElement>();
			if (what == "scenes")
			{
				listed.AddRange(m_project["systemitems"].SelectNodes(".//item[devicedata/control='obvevel']/scenes/scene").Cast<XmlElement>());
			}
			else if (what == "media")
			{
				// The media of that type (the query's) held by the devices whose video or audio reaches the room.
				XmlElement media = m_project.Element("media");
				foreach (XmlElement device in Reaching(item, kind == "VIDEO" ? 1 : 2))
				{
					foreach (XmlElement record in m_project["media"].SelectNodes(string.Format("*[@mtype='{0}' and device_id='{1}']", (Param(query, "TYPE") ?? "").Replace("'", ""), device["id"].InnerText)))
					{
						media.AppendChild(MediaOut(record));
					}
				}
				return media.OuterXml;
			}
			else if (RoomKinds.ContainsKey(kind))
			{
				// A list of a kind: the devices of that kind held in the room, or reaching it.
				List<XmlElement> devices = new List<XmlElement>(Reaching(item, 1, 2, 3));
				devices.AddRange(item.SelectNodes(".//item[type='7' or type='6' and not(subitems/item)]").Cast<XmlElement>());
				listed.AddRange(devices.Where(d => RoomKinds[kind].Contains(" " + Kind(d) + " ")).Distinct());
			}
			else
			{
				// Video (and watch) devices reach the room's video selection, audio (and listen) its audio selection.
				listed.AddRange(Reaching(item, kind == "VIDEO" || kind == "WATCH" ? 1 : kind == "VIDEO_AUDIO" ? 3 : 2));
			}
			XmlElement order = AgentXml(State(item, command.Substring(4).ToLowerInvariant().TrimEnd('s') + "_order")) ?? m_project.Element("devicedata");
			XmlElement items = m_project.Element("items");
			Func<XmlElement, XmlNode> kept = e => order.SelectSingleNode(string.Format("device[deviceid='{0}']", Id(e)));
			foreach (XmlElement e in listed.OrderBy(e => kept(e) != null ? Project.Int(kept(e)["order"]) : int.MaxValue))
			{
				if (Param(query, "HIDDEN") == "1" || kept(e) == null || Project.Int(kept(e)["hidden"]) != 1)
				{
					XmlElement entry = m_project.Add(items, "item", null);
					m_project.Add(entry, "id", Id(e));
					m_project.Add(entry, "name", e["name"].InnerText);
				}
			}
			return items.OuterXml;
		}

		/// <summary>A device's control; a proxy with none of its own (the pool's, the disc changer's) goes by its driver file's name.</summary>
		private static string Kind(XmlElement device)
		{
			XmlNode file = device.SelectSingleNode("itemdata/config_data_file");
			return Control(device) != "" || file == null ? Control(device) : System.IO.Path.GetFileNameWithoutExtension(file.InnerText.Trim());
		}

		private static string Id(XmlElement e)
		{
			return (e["id"] ?? e["sceneid"]).InnerText.Trim();
		}

		/// <summary>
		/// The devices whose video or audio reaches the room through the room's bindings given: the one bound to each,
		/// and each bound to an audio or video input of one found, in turn (a driver with proxies stands for its proxies).
		/// </summary>
		private List<XmlElement> Reaching(XmlElement room, params int[] bindings)
		{
			List<XmlElement> found = new List<XmlElement>();
			List<string> links = bindings.Select(b => string.Format("link[@cdev='{0}' and @cbind='{1}']", Id(room), b)).ToList();
			for (int ix = 0; ix < links.Count; ix++)
			{
				foreach (XmlElement link in m_project["bindings"].SelectNodes(links[ix]))
				{
					XmlElement device = m_project.FindItem(int.Parse(link.GetAttribute("pdev")));
					if (device == null || found.Contains(device))
					{
						continue;
					}
					found.Add(device);
					foreach (XmlElement input in device.SelectNodes("devicedata/connections/connection[(type='5' or type='6') and translate(consumer, 'TRUE', 'true')='true']"))
					{
						links.Add(string.Format("link[@cdev='{0}' and @cbind='{1}']", Id(device), Project.Int(input["id"])));
					}
				}
			}
			return found.SelectMany(d => d.SelectNodes("subitems/item").Count > 0 ? d.SelectNodes("subitems/item").Cast<XmlElement>() : new[] { d }).Distinct().ToList();
		}
	}
}
