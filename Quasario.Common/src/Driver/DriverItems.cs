using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Quasario.Common.Driver
{
	/// <summary>
	/// What commands, conditionals, events, states, connections and codes share: an ID, a name and
	/// the description the Designer shows (NAME in it stands for the device name).
	/// </summary>
	public abstract class DriverItem
	{
		protected int m_id;
		protected string m_name = "";
		private string m_rawDescription = "";

		public int ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string RawDescription
		{
			get { return m_rawDescription; }
			set { m_rawDescription = value; }
		}

		public override string ToString()
		{
			return m_name;
		}
	}

	/// <summary>
	/// A driver's items in the order added. The int indexer looks up by ID and the string indexer
	/// by name; both give null when there is no such item. Adding an item with the ID and name of
	/// one already there replaces it.
	/// </summary>
	public class DriverItemCollection<T> : IEnumerable where T : DriverItem
	{
		private List<T> m_items = new List<T>();

		public int Count
		{
			get { return m_items.Count; }
		}

		public ICollection Values
		{
			get { return m_items; }
		}

		public T this[int id]
		{
			get { return m_items.Find(delegate(T item) { return item.ID == id; }); }
		}

		public T this[string name]
		{
			get { return m_items.Find(delegate(T item) { return item.Name == name; }); }
		}

		public void Add(T item)
		{
			int index = m_items.FindIndex(delegate(T old) { return old.ID == item.ID && old.Name == item.Name; });
			if (index >= 0)
			{
				m_items[index] = item;
			}
			else
			{
				m_items.Add(item);
			}
		}

		public void Remove(T item)
		{
			m_items.Remove(item);
		}

		public bool Contains(int id)
		{
			return this[id] != null;
		}

		public void Clear()
		{
			m_items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
	}

	/// <summary>
	/// One parameter of a command or conditional: static (a value) or variable (a device's variable). As an item's
	/// declared parameter it also gives the range an INTEGER takes, or the list of values to pick from.
	/// </summary>
	public class DriverParameter
	{
		public string Name;
		public string Type;
		public string Value;
		public string DeviceID;
		public string VariableID;
		public int Minimum;
		public int Maximum = int.MaxValue;
		public List<string> Items = new List<string>();

		/// <summary>A declaration as the .c4i gives it: param with name, type, and minimum, maximum or items/item.</summary>
		internal static DriverParameter Declared(XmlNode param)
		{
			DriverParameter parameter = new DriverParameter();
			parameter.Name = param["name"] != null ? param["name"].InnerText : "";
			parameter.Type = param["type"] != null ? param["type"].InnerText : "STRING";
			if (param["minimum"] != null)
			{
				parameter.Minimum = int.Parse(param["minimum"].InnerText);
			}
			if (param["maximum"] != null)
			{
				parameter.Maximum = int.Parse(param["maximum"].InnerText);
			}
			foreach (XmlNode item in param.SelectNodes("items/item"))
			{
				parameter.Items.Add(item.InnerText);
			}
			return parameter;
		}

		internal void WriteDeclaration(XmlWriter writer)
		{
			writer.WriteStartElement("param");
			writer.WriteElementString("name", Name);
			writer.WriteElementString("type", Type);
			if (Type == "INTEGER")
			{
				writer.WriteElementString("minimum", Minimum.ToString());
				writer.WriteElementString("maximum", Maximum.ToString());
			}
			if (Items.Count > 0)
			{
				writer.WriteStartElement("items");
				foreach (string item in Items)
				{
					writer.WriteElementString("item", item);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		internal void Write(XmlWriter writer)
		{
			writer.WriteStartElement("param");
			writer.WriteElementString("name", Name);
			writer.WriteStartElement("value");
			writer.WriteAttributeString("type", Type);
			if (VariableID != null)
			{
				writer.WriteStartElement("variable");
				writer.WriteElementString("device", DeviceID);
				writer.WriteElementString("id", VariableID);
				writer.WriteEndElement();
			}
			else
			{
				writer.WriteElementString("static", Value);
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// A command or a conditional with its parameters, written out as the XML the controller runs.
	/// </summary>
	public abstract class DriverCodeItem : DriverItem
	{
		private List<DriverParameter> m_parameters = new List<DriverParameter>();
		private List<DriverParameter> m_declared = new List<DriverParameter>();
		public int OwnerId;
		public string OwnerType;

		/// <summary>
		/// The parameters the item takes, in the order of the description's INTEGER and STRING places, as the .c4i
		/// (params/param) or the driver declares them: the default item panel edits each.
		/// </summary>
		public List<DriverParameter> DeclaredParameters
		{
			get { return m_declared; }
		}

		/// <summary>Declares an INTEGER parameter from minimum to maximum.</summary>
		public void DeclareParameter(string name, int minimum, int maximum)
		{
			DriverParameter parameter = DeclareParameter(name, "INTEGER");
			parameter.Minimum = minimum;
			parameter.Maximum = maximum;
		}

		/// <summary>Declares a parameter of the type, with the values to pick from when there are any.</summary>
		public DriverParameter DeclareParameter(string name, string type, params string[] items)
		{
			DriverParameter parameter = new DriverParameter();
			parameter.Name = name;
			parameter.Type = type;
			parameter.Items.AddRange(items);
			m_declared.Add(parameter);
			return parameter;
		}

		/// <summary>A parameter of the same name is replaced: panels set a command's value again as the user changes it.</summary>
		public void AddStaticParameter(string name, string type, string value)
		{
			m_parameters.RemoveAll(p => p.Name == name);
			DriverParameter parameter = new DriverParameter();
			parameter.Name = name;
			parameter.Type = type;
			parameter.Value = value;
			m_parameters.Add(parameter);
		}

		public void AddStaticParameter(string name, string value)
		{
			AddStaticParameter(name, "STRING", value);
		}

		public void AddStaticParameter(string name, int value)
		{
			AddStaticParameter(name, "INTEGER", value.ToString());
		}

		public void AddVarParameter(string name, string type, string deviceId, string variableId)
		{
			DriverParameter parameter = new DriverParameter();
			parameter.Name = name;
			parameter.Type = type;
			parameter.DeviceID = deviceId;
			parameter.VariableID = variableId;
			m_parameters.Add(parameter);
		}

		public DriverParameter GetParameter(string name)
		{
			return m_parameters.Find(delegate(DriverParameter p) { return p.Name == name; });
		}

		protected abstract string RootElement { get; }
		protected abstract string NameElement { get; }

		protected virtual void WriteBody(XmlWriter writer)
		{
		}

		/// <summary>
		/// For example &lt;devicecommand&gt;&lt;command&gt;SET_LEVEL&lt;/command&gt;&lt;params&gt;&lt;param&gt;&lt;name&gt;LEVEL&lt;/name&gt;
		/// &lt;value type="INTEGER"&gt;&lt;static&gt;50&lt;/static&gt;&lt;/value&gt;&lt;/param&gt;&lt;/params&gt;&lt;/devicecommand&gt;.
		/// </summary>
		public string Data
		{
			get
			{
				StringWriter sw = new StringWriter();
				XmlTextWriter writer = new XmlTextWriter(sw);
				writer.WriteStartElement(RootElement);
				if (OwnerType != null)
				{
					writer.WriteAttributeString("owneridtype", OwnerType);
					writer.WriteAttributeString("owneriditem", OwnerId.ToString());
				}
				writer.WriteElementString(NameElement, m_name);
				WriteBody(writer);
				if (m_parameters.Count > 0)
				{
					writer.WriteStartElement("params");
					foreach (DriverParameter parameter in m_parameters)
					{
						parameter.Write(writer);
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.Close();
				return sw.ToString();
			}
		}

		/// <summary>Reads a name and parameters back from XML of the form Data writes.</summary>
		public void FromCommandXml(XmlNode node)
		{
			XmlNode nameNode = node[NameElement];
			m_name = nameNode != null ? nameNode.InnerText : node.Name;
			m_parameters.Clear();
			foreach (XmlNode param in node.SelectNodes("params/param"))
			{
				XmlNode value = param["value"];
				DriverParameter parameter = new DriverParameter();
				parameter.Name = param["name"] != null ? param["name"].InnerText : "";
				if (value != null)
				{
					parameter.Type = value.Attributes["type"] != null ? value.Attributes["type"].Value : "";
					parameter.Value = value["static"] != null ? value["static"].InnerText : value.InnerText;
				}
				m_parameters.Add(parameter);
			}
		}

		public string ToCommandXml()
		{
			return Data;
		}
	}

	public class DriverCommand : DriverCodeItem
	{
		/// <summary>The kind of a command made from a kind rather than an ID.</summary>
		public enum Command
		{
			Set
		}

		public DriverCommand(string name)
		{
			m_name = name;
		}

		public DriverCommand(string name, string description) : this(name)
		{
			RawDescription = description;
		}

		public DriverCommand(int id, string name, string description) : this(name, description)
		{
			m_id = id;
		}

		public DriverCommand(int id, string name, string description, bool hasValue) : this(id, name, description)
		{
		}

		public DriverCommand(Command kind, string name, string description, bool hasValue) : this((int)kind, name, description)
		{
		}

		protected override string RootElement
		{
			get { return "devicecommand"; }
		}

		protected override string NameElement
		{
			get { return "command"; }
		}
	}

	public class DriverConditional : DriverCodeItem
	{
		private ConditionLogic m_condition;

		public DriverConditional(string name, string description)
		{
			m_name = name;
			RawDescription = description;
		}

		public DriverConditional(int id, string name, string description) : this(name, description)
		{
			m_id = id;
		}

		/// <summary>How the device's value is compared with the parameter, when the conditional compares.</summary>
		public ConditionLogic Condition
		{
			get { return m_condition; }
			set { m_condition = value; }
		}

		protected override string RootElement
		{
			get { return "deviceconditional"; }
		}

		protected override string NameElement
		{
			get { return "conditional"; }
		}

		protected override void WriteBody(XmlWriter writer)
		{
			if (m_condition != null)
			{
				writer.WriteElementString("logic", m_condition.ToString());
			}
		}
	}

	public class DriverEvent : DriverItem
	{
		public DriverEvent(int id, string name, string description)
		{
			m_id = id;
			m_name = name;
			RawDescription = description;
		}

		public DriverEvent(uint id, string name, string description) : this((int)id, name, description)
		{
		}

		public DriverEvent(int id, string description) : this(id, "", description)
		{
		}

		public override string ToString()
		{
			return RawDescription;
		}
	}

	public class DriverState : DriverItem
	{
		// Blank until the driver gives its own state pictures.
		public System.Drawing.Image LargeImage = new System.Drawing.Bitmap(32, 32);
		public System.Drawing.Image SmallImage = new System.Drawing.Bitmap(16, 16);

		public DriverState(int id, string label)
		{
			m_id = id;
			m_name = label;
		}

		public string Label
		{
			get { return m_name; }
		}

		public DriverState(uint id, string label) : this((int)id, label)
		{
		}
	}

	/// <summary>An IR code the driver sends, named for the user; SetCodesWizardPage edits its pronto text.</summary>
	public class CommandCode : DriverItem
	{
		public string Code = "";

		public CommandCode(int id, string name)
		{
			m_id = id;
			m_name = name;
		}
	}
}
