using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace dralarix
{
	public delegate void MacroListChangedHandler();

	/// <summary>A macro on the controller: its id and its name.</summary>
	public class Macro
	{
		private readonly int m_id;
		private readonly string m_name;

		public Macro(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public int Id
		{
			get { return m_id; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public override string ToString()
		{
			return m_name;
		}
	}

	/// <summary>
	/// The macros agent: the controller's macros, to run one in programming or to start from one's execution.
	/// The list is asked of the driver once and replaced when the driver reports it anew.
	/// </summary>
	public class Agent : AgentBase
	{
		private List<Macro> m_macros;

		public event MacroListChangedHandler MacroListChanged;

		public Agent() : base("111", "Macros", "dralarix")
		{
		}

		public List<Macro> GetMacros()
		{
			if (m_macros == null)
			{
				DriverCommand cmd = new DriverCommand(0, "GET_MACRO_LIST", "");
				m_macros = ReadMacros(DataToDriverEx(cmd.Data));
			}
			return m_macros;
		}

		public DriverCommand BuildExecuteMacro(Macro macro)
		{
			DriverCommand cmd = new DriverCommand(0, "EXECUTE_MACRO", "");
			cmd.AddStaticParameter("MACRO_ID", "INT", macro.Id.ToString());
			return cmd;
		}

		/// <summary>An empty or null reply gives no macros; each macros/macro element gives one.</summary>
		private static List<Macro> ReadMacros(string xml)
		{
			List<Macro> macros = new List<Macro>();
			if (xml != null && xml.Length > 0)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);
				foreach (XmlNode node in doc.SelectNodes("//macros/macro"))
				{
					macros.Add(new Macro(Convert.ToInt32(node.SelectSingleNode("id").InnerText), node.SelectSingleNode("name").InnerText));
				}
			}
			return macros;
		}

		public override void OnDataFromDriver(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			if (doc.SelectSingleNode("//macros") != null)
			{
				m_macros = ReadMacros(xml);
				if (MacroListChanged != null)
				{
					MacroListChanged();
				}
			}
		}

		public override bool HasControl(DriverControlType controlType)
		{
			return controlType == DriverControlType.Commands || controlType == DriverControlType.Events;
		}

		public override Control CreateControl(DriverControlType controlType)
		{
			switch (controlType)
			{
				case DriverControlType.Commands:
					return new CommandsControl(this);
				case DriverControlType.Events:
					return new EventsControl(this);
			}
			return null;
		}
	}
}
