/*
 * Holds one controller variable parsed from a variable element and resolves a display name for the
 * device that owns it.
 */
namespace Quasario.Client 
{
	using System;
	using System.Xml;

	public class Variable
	{
		public int DeviceID;
		public int VariableID;
		public string Name;
		public VariableType VariableType;
		public bool ReadOnly;
		public int BindingID;
		public string BindingName;
		public string Value;
		public bool Hidden;
		
		internal Variable()
		{
			
		}

		internal Variable(XmlNode node)
		{
			// Only the listed attribute names are read, with exact case; others are ignored, and
			// missing ones leave the field at its default of 0, null or false. Any readonly or
			// hidden value other than "0" counts as true.
			foreach (XmlAttribute attr in node.Attributes)
			{
				if (attr.Name == "deviceid") DeviceID = Convert.ToInt32(attr.Value);
				else if (attr.Name == "variableid") VariableID = Convert.ToInt32(attr.Value);
				else if (attr.Name == "name") Name = attr.Value;
				else if (attr.Name == "type") VariableType = (VariableType)Convert.ToInt32(attr.Value);
				else if (attr.Name == "readonly") ReadOnly = (attr.Value != "0");
				else if (attr.Name == "bindingid") BindingID = Convert.ToInt32(attr.Value);
				else if (attr.Name == "bindingname") BindingName = attr.Value;
				else if (attr.Name == "hidden") Hidden = (attr.Value != "0");
			}
			Value = XmlConvert.ToText(node);
		}

		public override string ToString()
		{
			return DeviceName + "->" + Name;
		}

		public string DeviceName
		{
			get
			{
				SystemItem item = C4System.Instance.ItemManager.ItemFromID(DeviceID);
				// For a protocol device with proxies, the first proxy supplies the name; a missing
				// item gives null, so ToString then yields "->" followed by Name.
				if (item is ProtocolDevice)
				{
					ProtocolDevice pd = item as ProtocolDevice;
					if (pd.Proxies.Count > 0)
					{
						item = pd.Proxies[0];
					}
				}
				return item != null ? item.ToString() : null;
			}
		}
	}
}
