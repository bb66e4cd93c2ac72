// Stands in for the controller (the Director), which commands other machines and can't be had here.
// Variables and variable bindings, users and groups (ACL), and media.
using System;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		// VariableManager.VariableAgentID: the device that owns the user variables.
		private const int VariableAgentID = 100001;

		/// <summary>
		/// Returns null for a request it does not know.
		/// </summary>
		private string DispatchData(Request r)
		{
			XmlElement acls = m_project["acls"];
			switch (r.Name)
			{
				// Variables
				case "AddVariable":
					int id = m_project.NextID();
					XmlElement variable = m_project.Add(m_project["variables"], "variable", r["value"]);
					variable.SetAttribute("deviceid", VariableAgentID.ToString());
					variable.SetAttribute("variableid", id.ToString());
					variable.SetAttribute("name", r["name"]);
					variable.SetAttribute("type", r.Int("type").ToString());
					variable.SetAttribute("readonly", r.Bool("readonly") ? "1" : "0");
					variable.SetAttribute("hidden", "0");
					Notify("OnUserVariableAdded", "iddevice", VariableAgentID, "idvariable", id, "name", r["name"], "readonly", r.Bool("readonly") ? 1 : 0, "type", r.Int("type"), "value", r["value"]);
					return id.ToString();
				case "RemoveVariable":
					variable = Variable(VariableAgentID, r.Int("idvariable"));
					if (variable != null)
					{
						variable.ParentNode.RemoveChild(variable);
						foreach (XmlNode member in m_project["variablebindings"].SelectNodes(string.Format("variablebinding/variable[@deviceid='{0}' and @variableid='{1}']", VariableAgentID, r.Int("idvariable"))))
						{
							member.ParentNode.RemoveChild(member);
						}
						Notify("OnVariableRemoved", "iddevice", VariableAgentID, "idvariable", r.Int("idvariable"));
					}
					return "";
				case "RenameVariable":
					variable = Variable(VariableAgentID, r.Int("idvariable"));
					if (variable != null)
					{
						variable.SetAttribute("name", r["name"]);
						Notify("OnVariableRenamed", "iddevice", VariableAgentID, "idvariable", r.Int("idvariable"), "name", r["name"]);
					}
					return "";
				case "ModifyVariable":
					SetVariable(Variable(VariableAgentID, r.Int("idvariable")), r["value"]);
					return "";
				case "GetVariables":
					return Variables("variable");
				case "GetVariablesByType":
					return Variables(string.Format("variable[@type='{0}']", r.Int("type")));
				case "GetVariablesByDevice":
					return Variables(string.Format("variable[@deviceid='{0}']", r.Int("iddevice")), r.Int("iddevice"));
				case "GetVariable":
					return Variables(string.Format("variable[@deviceid='{0}' and @variableid='{1}']", r.Int("iddevice"), r.Int("idvariable")), r.Int("iddevice"));
				case "AddVariableBinding":
					id = m_project.NextID();
					XmlElement binding = m_project.Add(m_project["variablebindings"], "variablebinding", null);
					binding.SetAttribute("idbinding", id.ToString());
					binding.SetAttribute("name", r["name"]);
					binding.SetAttribute("type", r.Int("type").ToString());
					binding.SetAttribute("stateclass", r["stateclass"]);
					Notify("OnVariableBindingAdded", "idbinding", id);
					return id.ToString();
				case "RemoveVariableBinding":
					binding = VariableBinding(r.Int("idbinding"));
					if (binding != null)
					{
						binding.ParentNode.RemoveChild(binding);
						Notify("OnVariableBindingRemoved", "idbinding", r.Int("idbinding"));
					}
					return "";
				case "RenameVariableBinding":
					binding = VariableBinding(r.Int("idbinding"));
					if (binding != null)
					{
						binding.SetAttribute("name", r["name"]);
						Notify("OnVariableBindingRenamed", "idbinding", r.Int("idbinding"), "name", r["name"]);
					}
					return "";
				case "ModifyVariableBinding":
					binding = VariableBinding(r.Int("idbinding"));
					if (binding != null)
					{
						foreach (XmlElement member in binding.SelectNodes("variable"))
						{
							SetVariable(Variable(int.Parse(member.GetAttribute("deviceid")), int.Parse(member.GetAttribute("variableid"))), r["value"]);
						}
					}
					return "";
				case "CombineVariableBindings":
					XmlElement destination = VariableBinding(r.Int("idbindingdest"));
					binding = VariableBinding(r.Int("idbindingsrc"));
					if (destination != null && binding != null && destination != binding)
					{
						foreach (XmlElement member in binding.SelectNodes("variable"))
						{
							destination.AppendChild(member);
							Notify("OnVariableAddedToBinding", "idbinding", r.Int("idbindingdest"), "iddevice", int.Parse(member.GetAttribute("deviceid")), "idvariable", int.Parse(member.GetAttribute("variableid")));
						}
						binding.ParentNode.RemoveChild(binding);
						Notify("OnVariableBindingRemoved", "idbinding", r.Int("idbindingsrc"));
					}
					return "";
				case "AddVariableToBinding":
				case "RemoveVariableFromBinding":
					binding = VariableBinding(r.Int("idbinding"));
					if (binding != null)
					{
						// A variable is in one binding at most.
						foreach (XmlNode member in m_project["variablebindings"].SelectNodes(string.Format("variablebinding/variable[@deviceid='{0}' and @variableid='{1}']", r.Int("iddevice"), r.Int("idvariable"))))
						{
							member.ParentNode.RemoveChild(member);
						}
						bool add = r.Name == "AddVariableToBinding";
						if (add)
						{
							XmlElement member = m_project.Add(binding, "variable", null);
							member.SetAttribute("deviceid", r.Int("iddevice").ToString());
							member.SetAttribute("variableid", r.Int("idvariable").ToString());
						}
						Notify(add ? "OnVariableAddedToBinding" : "OnVariableRemovedFromBinding", "idbinding", r.Int("idbinding"), "iddevice", r.Int("iddevice"), "idvariable", r.Int("idvariable"));
					}
					return "";
				case "GetVariableBinding":
					binding = VariableBinding(r.Int("idbinding"));
					return binding != null ? VariableBindingOut(binding).OuterXml : "";
				case "GetVariableBindings":
					XmlElement bindings = m_project.Element("variablebindings");
					foreach (XmlElement b in m_project["variablebindings"].SelectNodes("variablebinding"))
					{
						bindings.AppendChild(VariableBindingOut(b));
					}
					return bindings.OuterXml;

				// Users and groups
				case "AddGroup":
					if (acls.SelectSingleNode(string.Format("group[name='{0}']", r["GroupName"].Replace("'", ""))) != null)
					{
						return "<error>A group of that name exists.</error>";
					}
					id = m_project.NextID();
					XmlElement group = m_project.Add(acls, "group", null);
					m_project.Add(group, "id", id);
					m_project.Add(group, "name", r["GroupName"]);
					return string.Format("<group_id>{0}</group_id>", id);
				case "RemGroup":
					foreach (XmlNode node in acls.SelectNodes(string.Format("group[id='{0}'] | user/group[id='{0}'] | group/admin_gid[id='{0}']", r.Int("GroupID"))))
					{
						node.ParentNode.RemoveChild(node);
					}
					return "";
				case "ModGroup":
					return Acl("group", r.Int("GroupID"), "name", r["GroupName"]);
				case "AddRoomToGroup":
					return Acl("group", r.Int("GroupID"), "room", r.Int("RoomID"));
				case "AddAdminToGroup":
					return Acl("group", r.Int("GroupID"), "admin_gid", r.Int("AdminID"));
				case "RemRoomFromGroup":
					return Acl("group", r.Int("GroupID"), "-room", r.Int("RoomID"));
				case "ClearRoomsFromGroup":
					return Acl("group", r.Int("GroupID"), "-room", null);
				case "ClearAdminsFromGroup":
					return Acl("group", r.Int("GroupID"), "-admin_gid", null);
				case "AddPermToGroup":
				case "ModPermOnGroup":
					group = (XmlElement)acls.SelectSingleNode(string.Format("group[id='{0}']", r.Int("GroupID")));
					if (group != null)
					{
						XmlElement permission = m_project.Element("permission");
						foreach (XmlElement old in group.SelectNodes("permission"))
						{
							if (old["name"].InnerText == r["PermName"])
							{
								permission = old;
							}
						}
						group.AppendChild(permission);
						m_project.Set(permission, "name", r["PermName"]);
						m_project.Set(permission, "category", r["Category"]);
						foreach (string flag in new string[] { "Read", "Write", "Execute" })
						{
							m_project.Set(permission, flag.ToLower(), r.Bool(flag) ? "true" : "false");
						}
					}
					return "";
				case "AddUser":
					foreach (XmlElement user in acls.SelectNodes("user"))
					{
						if (user["login"].InnerText == r["Login"])
						{
							return "<error>A user of that login exists.</error>";
						}
					}
					id = m_project.NextID();
					m_project.Add(m_project.Add(acls, "user", null), "id", id);
					SetUser(r, id);
					return string.Format("<user_id>{0}</user_id>", id);
				case "ModUser":
					SetUser(r, r.Int("UserID"));
					return "";
				case "RemUser":
					return Acl("user", r.Int("UserID"), "-", null);
				case "AddGroupToUser":
					return Acl("user", r.Int("UserID"), "group", r.Int("GroupID"));
				case "RemGroupFromUser":
					return Acl("user", r.Int("UserID"), "-group", r.Int("GroupID"));
				case "ClearGroupsFromUser":
					return Acl("user", r.Int("UserID"), "-group", null);
				case "GetAclXml":
					return acls.OuterXml;
			}
			return DispatchMedia(r);
		}

		private XmlElement Variable(int deviceID, int variableID)
		{
			return (XmlElement)m_project["variables"].SelectSingleNode(string.Format("variable[@deviceid='{0}' and @variableid='{1}']", deviceID, variableID));
		}

		private void SetVariable(XmlElement variable, string value)
		{
			if (variable != null)
			{
				variable.InnerText = value;
				Notify("OnVariableChanged", "iddevice", int.Parse(variable.GetAttribute("deviceid")), "idvariable", int.Parse(variable.GetAttribute("variableid")), "value", value);
			}
		}

		private XmlElement VariableBinding(int id)
		{
			return (XmlElement)m_project["variablebindings"].SelectSingleNode(string.Format("variablebinding[@idbinding='{0}']", id));
		}

		/// <summary>
		/// Variables with the binding each one is in (bindingid, bindingname). A device's are also the values kept
		/// for it (Server.Devices.cs), typed from the value, each with the id it was first reported with.
		/// </summary>
		private string Variables(string xpath, int deviceID = 0)
		{
			XmlElement list = m_project.Element("variables");
			XmlElement device = m_project.Element("variables");
			foreach (XmlElement value in m_project["systemitems"].SelectNodes(string.Format(".//item[id='{0}']/state/value", deviceID)))
			{
				if (!value.HasAttribute("variableid"))
				{
					value.SetAttribute("variableid", m_project.NextID().ToString());
				}
				XmlElement variable = m_project.Add(device, "variable", value.InnerText);
				variable.SetAttribute("deviceid", deviceID.ToString());
				variable.SetAttribute("variableid", value.GetAttribute("variableid"));
				variable.SetAttribute("name", value.GetAttribute("name"));
				// VariableType: Boolean 4, Number 2, String 1.
				variable.SetAttribute("type", bool.TryParse(value.InnerText, out _) ? "4" : int.TryParse(value.InnerText, out _) ? "2" : "1");
				variable.SetAttribute("readonly", "1");
			}
			foreach (XmlElement variables in new XmlElement[] { m_project["variables"], device })
			{
				foreach (XmlElement variable in variables.SelectNodes(xpath))
				{
					XmlElement copy = (XmlElement)list.AppendChild(variable.CloneNode(true));
					XmlElement binding = (XmlElement)m_project["variablebindings"].SelectSingleNode(string.Format("variablebinding[variable[@deviceid='{0}' and @variableid='{1}']]", variable.GetAttribute("deviceid"), variable.GetAttribute("variableid")));
					if (binding != null)
					{
						copy.SetAttribute("bindingid", binding.GetAttribute("idbinding"));
						copy.SetAttribute("bindingname", binding.GetAttribute("name"));
					}
				}
			}
			return list.OuterXml;
		}

		/// <summary>
		/// A variable binding with its members written out in full.
		/// </summary>
		private XmlElement VariableBindingOut(XmlElement binding)
		{
			XmlElement copy = (XmlElement)binding.CloneNode(false);
			foreach (XmlElement member in binding.SelectNodes("variable"))
			{
				XmlElement variable = Variable(int.Parse(member.GetAttribute("deviceid")), int.Parse(member.GetAttribute("variableid")));
				XmlElement full = (XmlElement)copy.AppendChild((variable != null ? variable : member).CloneNode(true));
				full.SetAttribute("bindingid", binding.GetAttribute("idbinding"));
				full.SetAttribute("bindingname", binding.GetAttribute("name"));
			}
			return copy;
		}

		/// <summary>
		/// Changes a user or group: a field name sets that field (room, admin_gid and group are
		/// lists of id children), "-name" removes the entries of that list with the id (all when id
		/// is null), "-" removes the user or group itself.
		/// </summary>
		private string Acl(string kind, int id, string field, object value)
		{
			XmlElement e = (XmlElement)m_project["acls"].SelectSingleNode(string.Format("{0}[id='{1}']", kind, id));
			if (e == null)
			{
				return "";
			}
			if (field == "-")
			{
				e.ParentNode.RemoveChild(e);
			}
			else if (field.StartsWith("-"))
			{
				foreach (XmlNode node in e.SelectNodes(value == null ? field.Substring(1) : string.Format("{0}[id='{1}']", field.Substring(1), value)))
				{
					e.RemoveChild(node);
				}
			}
			else if (field == "name")
			{
				m_project.Set(e, field, value);
			}
			else if (e.SelectSingleNode(string.Format("{0}[id='{1}']", field, value)) == null)
			{
				m_project.Add(m_project.Add(e, field, null), "id", value);
			}
			return "";
		}

		private void SetUser(Request r, int id)
		{
			XmlElement user = (XmlElement)m_project["acls"].SelectSingleNode(string.Format("user[id='{0}']", id));
			if (user != null)
			{
				foreach (string field in new string[] { "Login", "Fullname", "Email", "Phone", "Password" })
				{
					m_project.Set(user, field.ToLower(), r[field]);
				}
				m_project.Set(user, "superuser", r.Bool("Superuser") ? "true" : "false");
			}
		}
	}
}
