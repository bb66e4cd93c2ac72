// Stands in for the controller (the Director), which commands other machines and can't be had here.
// The agents a controller holds itself, which the Designer can't add (the Tools menu's and the macros agent):
// each project holds one item for each, named by its assembly as the Designer names an agent it adds. And the
// controller's syslog settings with its diagnostics log, which the diagnostics agent turns on and sysman's tail follows.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Director
{
	public partial class Project
	{
		private static readonly string[,] ControllerAgents =
		{
			{ "galroto", "System Diagnostics" },
			{ "solvino", "Remote Access" },
			{ "garvador", "Update Manager" },
			{ "dralarix", "Macros" },
		};

		// The syslog settings by section (sysman's "syslog config"); a "diagnostics" section means logging is on.
		public readonly Dictionary<string, string> Syslog = new Dictionary<string, string>();
		public readonly List<string> DiagnosticsLog = new List<string>();

		/// <summary>
		/// Writes a line to the diagnostics log, in syslog's form, while logging of the category is on.
		/// </summary>
		public void Diagnostics(int category, string message)
		{
			int categories;
			if (Syslog.ContainsKey("diagnostics") && int.TryParse(Syslog["diagnostics"].Substring(Syslog["diagnostics"].LastIndexOf(' ') + 1), out categories) && (categories & category) != 0)
			{
				DiagnosticsLog.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:MMM dd HH:mm:ss} {1} {2}", DateTime.Now, Net["hostname"], message));
			}
		}

		/// <summary>
		/// Adds under the root an item for each of the controller's own agents that the project lacks.
		/// </summary>
		private void AddControllerAgents()
		{
			for (int ix = 0; ix < ControllerAgents.GetLength(0); ix++)
			{
				if (this["systemitems"].SelectSingleNode(string.Format(".//item[devicedata/control='{0}']", ControllerAgents[ix, 0])) == null)
				{
					XmlElement item = Add(Subitems(Root), "item", null);
					Add(item, "id", NextID());
					Add(item, "name", ControllerAgents[ix, 1]);
					Add(item, "type", 9);
					Add(item, "itemdata", null);
					Add(Add(item, "devicedata", null), "control", ControllerAgents[ix, 0]);
				}
			}
		}
	}
}
