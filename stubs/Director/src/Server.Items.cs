// Stands in for the controller (the Director), which commands other machines and can't be had here.
// Items, bindings, network bindings and code items, in the XML shapes the client's FromXml methods read.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		private XmlElement NewItem(XmlElement parent, string name, int type, XmlElement data)
		{
			XmlElement item = m_project.Add(m_project.Subitems(parent), "item", null);
			m_project.Add(item, "id", m_project.NextID());
			m_project.Add(item, "name", name);
			m_project.Add(item, "type", type);
			if (data != null)
			{
				// <item><itemdata/><devicedata/></item>: the parts are kept as sent.
				foreach (XmlNode node in data.ChildNodes)
				{
					item.InsertBefore(m_project.Import(node), item["subitems"]);
				}
				AddNetworkBindings(item);
			}
			return item;
		}

		private string AddItem(Request r)
		{
			XmlElement parent = m_project.FindItem(r.Int("idparent"));
			if (parent == null)
			{
				return "0";
			}
			XmlElement item = NewItem(parent, r["name"], r.Int("type"), r.Xml("data"));
			Notify("OnItemAdded", "iditem", Project.Int(item["id"]), "idparent", r.Int("idparent"), "itemtype", r.Int("type"));
			return item["id"].InnerText;
		}

		/// <summary>
		/// A driver and its proxies: the proxies go under the driver, and each item gets its OnItemAdded,
		/// a proxy's once the client has read its driver.
		/// </summary>
		private string AddItems(Request r)
		{
			XmlElement parent = m_project.FindItem(r.Int("idparent"));
			XmlElement items = r.Xml("items");
			if (parent == null || items == null)
			{
				return "";
			}
			XmlElement protocol = null;
			XmlElement ids = m_project.Element("items");
			foreach (XmlElement data in items.SelectNodes("*"))
			{
				bool proxy = data.Name == "proxy" && protocol != null;
				XmlElement item = NewItem(proxy ? protocol : parent, data["name"].InnerText, Project.Int(data["type"]), data["data"] != null ? (XmlElement)data["data"].SelectSingleNode("*") : null);
				m_project.Add(ids, "id", item["id"].InnerText);
				if (data.Name == "protocol")
				{
					protocol = item;
				}
				if (proxy)
				{
					GiveCapabilities(protocol, item);
					AnnounceAfter(protocol, item);
				}
				else
				{
					Notify("OnItemAdded", "iditem", Project.Int(item["id"]), "idparent", r.Int("idparent"), "itemtype", Project.Int(item["type"]));
				}
			}
			return ids.OuterXml;
		}

		/// <summary>
		/// A proxy does what its driver's device can: each capability in the driver's devicedata replaces the proxy's
		/// own of that name (an outlet's light can't dim, though a light can), or is added to them.
		/// </summary>
		private void GiveCapabilities(XmlElement protocol, XmlElement proxy)
		{
			XmlElement data = proxy["devicedata"];
			foreach (XmlElement capability in protocol.SelectNodes("devicedata/config/capabilities/*"))
			{
				XmlElement config = data["config"] ?? m_project.Add(data, "config", null);
				m_project.Replace(config["capabilities"] ?? m_project.Add(config, "capabilities", null), capability);
			}
		}

		/// <summary>
		/// Replaces the name, itemdata or devicedata of an item; new devicedata also names the item's config file.
		/// </summary>
		private string EditItem(Request r, string part, object value)
		{
			XmlElement item = m_project.FindItem(r.Int("iditem"));
			if (item == null || value == null)
			{
				return "";
			}
			if (value is XmlElement)
			{
				m_project.Replace(item, (XmlElement)value);
			}
			else
			{
				m_project.Set(item, part, value);
			}
			if (part == "name")
			{
				Notify("OnItemNameChanged", "iditem", r.Int("iditem"), "name", r["name"]);
				return "";
			}
			if (part == "devicedata" && r["newname"].Length > 0)
			{
				m_project.Set(item["itemdata"] != null ? item["itemdata"] : m_project.Add(item, "itemdata", null), "config_data_file", r["newname"]);
			}
			Notify("OnItemDataChanged", "iditem", r.Int("iditem"));
			return "";
		}

		private string MoveItem(Request r)
		{
			XmlElement item = m_project.FindItem(r.Int("iditem"));
			XmlElement parent = m_project.FindItem(r.Int("idparent"));
			if (item == null || parent == null)
			{
				return "";
			}
			for (XmlNode node = parent; node != null; node = node.ParentNode)
			{
				if (node == item)
				{
					return "";
				}
			}
			XmlElement subitems = m_project.Subitems(parent);
			XmlElement before = m_project.FindItem(r.Int("idbeforeitem"));
			if (before != null && before.ParentNode == subitems)
			{
				subitems.InsertBefore(item, before);
			}
			else
			{
				subitems.AppendChild(item);
			}
			Notify("OnItemMoved", "iditem", r.Int("iditem"), "idnewparent", r.Int("idparent"), "idbeforeitem", r.Int("idbeforeitem"));
			return "";
		}

		/// <summary>
		/// Removes the item with everything under it, children first, and the bindings that reach them.
		/// </summary>
		private string RemoveItem(Request r)
		{
			XmlElement item = m_project.FindItem(r.Int("iditem"));
			if (item == null || item == m_project.Root)
			{
				return "";
			}
			List<XmlElement> removed = new List<XmlElement>();
			foreach (XmlElement child in item.SelectNodes(".//item"))
			{
				removed.Insert(0, child);
			}
			removed.Add(item);
			item.ParentNode.RemoveChild(item);
			foreach (XmlElement gone in removed)
			{
				int id = Project.Int(gone["id"]);
				foreach (XmlNode node in m_project["bindings"].SelectNodes(string.Format("link[@pdev='{0}' or @cdev='{0}'] | ../networkbindings/networkbinding[deviceid='{0}']", id)))
				{
					node.ParentNode.RemoveChild(node);
				}
				Notify("OnItemRemoved", "iditem", id);
			}
			return "";
		}

		private string GetUUIDToDeviceIdMap()
		{
			XmlElement devices = m_project.Element("devices");
			foreach (XmlElement binding in m_project["networkbindings"].SelectNodes("networkbinding"))
			{
				XmlElement device = m_project.Add(devices, "device", null);
				device.SetAttribute("id", binding["deviceid"].InnerText);
				device.SetAttribute("uuid", binding["uuid"] != null ? binding["uuid"].InnerText : "");
				device.SetAttribute("ip", binding["addr"] != null ? binding["addr"].InnerText : "");
			}
			return devices.OuterXml;
		}

		/// <summary>
		/// The bindings a device offers come from the connections in its devicedata:
		/// connections/connection with id, type, connectionname (or name), consumer, hidden and
		/// classes/class (text, or a classname child). Links made by AddBinding fill in the bound side.
		/// </summary>
		private string GetBindings(int deviceID, string bindingClass, int type, bool provider)
		{
			XmlElement list = m_project.Element("bindings");
			string xpath = deviceID != -1 ? string.Format(".//item[id='{0}']", deviceID) : ".//item[devicedata]";
			foreach (XmlElement item in m_project["systemitems"].SelectNodes(xpath))
			{
				foreach (XmlElement connection in item.SelectNodes("devicedata/connections/connection"))
				{
					XmlElement binding = Binding(Project.Int(item["id"]), connection);
					if (deviceID == -1 && (binding["provider"].InnerText == "1") != provider)
					{
						continue;
					}
					if ((bindingClass == null || binding.SelectSingleNode(string.Format("bindingclasses/bindingclass[class='{0}']", bindingClass.Replace("'", ""))) != null) && (type == -1 || Project.Int(binding["type"]) == type))
					{
						list.AppendChild(binding);
					}
				}
			}
			return list.OuterXml;
		}

		private XmlElement Binding(int deviceID, XmlElement connection)
		{
			XmlElement binding = m_project.Element("binding");
			int id = Project.Int(connection["id"]);
			bool consumer = connection["consumer"] != null && Project.Bool(connection["consumer"].InnerText.Trim());
			m_project.Add(binding, "bindingid", id);
			m_project.Add(binding, "deviceid", deviceID);
			m_project.Add(binding, "name", ConnectionName(connection));
			m_project.Add(binding, "type", Project.Int(connection["type"]));
			m_project.Add(binding, "provider", consumer ? "0" : "1");
			m_project.Add(binding, "flags", connection["hidden"] != null && Project.Bool(connection["hidden"].InnerText.Trim()) ? "1" : "0");
			XmlElement classes = m_project.Add(binding, "bindingclasses", null);
			foreach (XmlElement c in connection.SelectNodes("classes/class"))
			{
				m_project.Add(m_project.Add(classes, "bindingclass", null), "class", (c["classname"] != null ? c["classname"] : c).InnerText.Trim());
			}
			string self = consumer ? "c" : "p", other = consumer ? "p" : "c";
			XmlNodeList links = m_project["bindings"].SelectNodes(string.Format("link[@{0}dev='{1}' and @{0}bind='{2}']", self, deviceID, id));
			m_project.Add(binding, "isbound", links.Count > 0 ? "1" : "0");
			XmlElement bounds = m_project.Add(binding, consumer ? "boundprovider" : "boundconsumers", null);
			foreach (XmlElement link in links)
			{
				XmlElement bound = m_project.Add(bounds, "bound", null);
				string otherDevice = link.GetAttribute(other + "dev"), otherBinding = link.GetAttribute(other + "bind");
				m_project.Add(bound, "deviceid", otherDevice);
				m_project.Add(bound, "bindingid", otherBinding);
				XmlElement otherConnection = (XmlElement)m_project["systemitems"].SelectSingleNode(string.Format(".//item[id='{0}']/devicedata/connections/connection[id='{1}']", otherDevice, otherBinding));
				m_project.Add(bound, "name", otherConnection != null ? ConnectionName(otherConnection) : "");
				m_project.Add(m_project.Add(bound, "boundclasses", null), "boundclass", link.GetAttribute("class"));
			}
			return binding;
		}

		private static string ConnectionName(XmlElement connection)
		{
			XmlElement name = connection["connectionname"] != null ? connection["connectionname"] : connection["name"];
			return name != null ? name.InnerText.Trim() : "";
		}

		/// <summary>
		/// A consumer binding has one provider: a new link replaces the old one.
		/// </summary>
		private string AddBinding(Request r)
		{
			Unlink(r.Int("idconsumerdevice"), r.Int("idconsumerbinding"), null);
			XmlElement link = m_project.Add(m_project["bindings"], "link", null);
			link.SetAttribute("pdev", r.Int("idproviderdevice").ToString());
			link.SetAttribute("pbind", r.Int("idproviderbinding").ToString());
			link.SetAttribute("cdev", r.Int("idconsumerdevice").ToString());
			link.SetAttribute("cbind", r.Int("idconsumerbinding").ToString());
			link.SetAttribute("class", r["class"]);
			Notify("OnBindingAdded", "iddeviceprovider", r.Int("idproviderdevice"), "idbindingprovider", r.Int("idproviderbinding"),
				"iddeviceconsumer", r.Int("idconsumerdevice"), "idbindingconsumer", r.Int("idconsumerbinding"), "class", r["class"]);
			return "";
		}

		private string RemoveBinding(Request r)
		{
			Unlink(r.Int("idconsumerdevice"), r.Int("idconsumerbinding"), r["class"]);
			return "";
		}

		private void Unlink(int consumerDevice, int consumerBinding, string bindingClass)
		{
			foreach (XmlElement link in m_project["bindings"].SelectNodes(string.Format("link[@cdev='{0}' and @cbind='{1}']", consumerDevice, consumerBinding)))
			{
				if (bindingClass == null || link.GetAttribute("class") == bindingClass)
				{
					link.ParentNode.RemoveChild(link);
					Notify("OnBindingRemoved", "iddeviceprovider", int.Parse(link.GetAttribute("pdev")), "idbindingprovider", int.Parse(link.GetAttribute("pbind")),
						"iddeviceconsumer", consumerDevice, "idbindingconsumer", consumerBinding, "class", link.GetAttribute("class"));
				}
			}
		}

		/// <summary>
		/// networkbinding: deviceid, networkbindingid, addresstype, class (the search type) and uuid
		/// (type UUID) or addr, as NetworkBinding.FromXml reads it.
		/// </summary>
		private string AddNetworkBinding(Request r)
		{
			RemoveNetworkBinding(r.Int("iddevice"), r.Int("networkbindingid"), false);
			XmlElement binding = m_project.Add(m_project["networkbindings"], "networkbinding", null);
			m_project.Add(binding, "deviceid", r.Int("iddevice"));
			m_project.Add(binding, "networkbindingid", r.Int("networkbindingid"));
			m_project.Add(binding, "addresstype", r.Int("type"));
			m_project.Add(binding, "class", r["searchtype"]);
			m_project.Add(binding, r.Int("type") == 1 ? "uuid" : "addr", r["address"]);
			Notify("OnNetworkBindingAdded", "iddevice", r.Int("iddevice"), "idbinding", r.Int("networkbindingid"));
			return "";
		}

		/// <summary>
		/// Replaced (notify false), the binding goes; removed by the client, it stays, with no address, of its
		/// connection's own address type again (as AddNetworkBindings offers it).
		/// </summary>
		private string RemoveNetworkBinding(int deviceID, int bindingID, bool notify)
		{
			foreach (XmlElement node in m_project["networkbindings"].SelectNodes(string.Format("networkbinding[deviceid='{0}' and networkbindingid='{1}']", deviceID, bindingID)))
			{
				node.ParentNode.RemoveChild(node);
				if (notify)
				{
					foreach (XmlNode address in node.SelectNodes("uuid | addr"))
					{
						node.RemoveChild(address);
					}
					m_project.Set(node, "addresstype", m_project.FindItem(deviceID).SelectSingleNode(string.Format("devicedata/connections/connection[id='{0}']/classes/class[contains(., 'ZIGBEE')]", bindingID)) != null ? 3 : 2);
					m_project.Add((XmlElement)m_project["networkbindings"].AppendChild(node), "addr", "");
				}
			}
			if (notify)
			{
				Notify("OnNetworkBindingRemoved", "iddevice", deviceID, "idbinding", bindingID);
			}
			return "";
		}

		/// <summary>
		/// The code items of one event, in the shape GetCodeItems returns: codeitems/codeitem (id 0)/subitems.
		/// </summary>
		private XmlElement Event(int deviceID, int eventID)
		{
			XmlElement e = (XmlElement)m_project["events"].SelectSingleNode(string.Format("codeitems[@device='{0}' and @event='{1}']", deviceID, eventID));
			if (e == null)
			{
				e = m_project.Add(m_project["events"], "codeitems", null);
				e.SetAttribute("device", deviceID.ToString());
				e.SetAttribute("event", eventID.ToString());
				XmlElement root = m_project.Add(e, "codeitem", null);
				m_project.Add(root, "id", 0);
				m_project.Add(root, "subitems", null);
			}
			return e;
		}

		private static XmlElement CodeItem(XmlElement e, int id)
		{
			return (XmlElement)e.SelectSingleNode(string.Format(".//codeitem[id='{0}']", id));
		}

		/// <summary>
		/// Puts a code item under parent, before the item with id before when that is a sibling.
		/// </summary>
		private void Place(XmlElement e, XmlElement code, XmlElement parent, int before)
		{
			XmlElement subitems = m_project.Subitems(parent);
			XmlElement next = before != 0 ? CodeItem(e, before) : null;
			if (next != null && next.ParentNode == subitems)
			{
				subitems.InsertBefore(code, next);
			}
			else
			{
				subitems.AppendChild(code);
			}
		}

		private string AddCodeItem(Request r)
		{
			XmlElement e = Event(r.Int("iddevice"), r.Int("idevent"));
			XmlElement parent = CodeItem(e, r.Int("idparentcodeitem"));
			if (parent == null)
			{
				return "0";
			}
			int id = m_project.NextID();
			XmlElement code = m_project.Element("codeitem");
			m_project.Add(code, "id", id);
			m_project.Add(code, "device", r.Int("idcmdconddevice"));
			m_project.Add(code, "type", r.Int("type"));
			m_project.Add(code, "display", r["displayname"]);
			m_project.Add(code, "cmdcond", null).InnerXml = r.Param("cmdcond") != null ? r.Param("cmdcond").InnerXml : "";
			Place(e, code, parent, r.Int("idbeforecodeitem"));
			Console.WriteLine("AddCodeItem {0} ({1}): {2}", id, r["displayname"], code["cmdcond"].InnerXml);
			Notify("OnCodeItemAdded", "iddevice", r.Int("iddevice"), "idevent", r.Int("idevent"), "idparent", r.Int("idparentcodeitem"), "idbefore", r.Int("idbeforecodeitem"),
				"idcodeitem", id, "type", r.Int("type"), "iddevcmdcond", r.Int("idcmdconddevice"), "displayname", r["displayname"], "commandconditional", code["cmdcond"].InnerXml);
			return id.ToString();
		}

		private string MoveCodeItem(Request r)
		{
			XmlElement e = Event(r.Int("iddevice"), r.Int("idevent"));
			XmlElement code = CodeItem(e, r.Int("idcodeitem"));
			XmlElement parent = CodeItem(e, r.Int("idnewparentcodeitem"));
			if (code == null || parent == null || r.Int("idcodeitem") == 0 || code.SelectSingleNode(string.Format("descendant-or-self::codeitem[id='{0}']", r.Int("idnewparentcodeitem"))) != null)
			{
				return "";
			}
			Place(e, code, parent, r.Int("idBeforeCodeItem"));
			Notify("OnCodeItemMoved", "iddevice", r.Int("iddevice"), "idevent", r.Int("idevent"), "idcodeitem", r.Int("idcodeitem"),
				"idnewparent", r.Int("idnewparentcodeitem"), "idbefore", r.Int("idBeforeCodeItem"));
			return "";
		}

		private string RemoveCodeItem(Request r)
		{
			XmlElement code = CodeItem(Event(r.Int("iddevice"), r.Int("idevent")), r.Int("idcodeitem"));
			if (code != null && r.Int("idcodeitem") != 0)
			{
				code.ParentNode.RemoveChild(code);
				Notify("OnCodeItemRemoved", "iddevice", r.Int("iddevice"), "idevent", r.Int("idevent"), "idcodeitem", r.Int("idcodeitem"));
			}
			return "";
		}
	}
}
