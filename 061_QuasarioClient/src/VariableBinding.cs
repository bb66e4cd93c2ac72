/*
 * Parses a variable binding element, reading its attributes and turning its variable children into
 * Variable objects.
 */
namespace Quasario.Client
{
	using System;
	using System.Collections;
	using System.Xml;

	public class VariableBinding
	{
		public int ID;
		public string Name;
		public VariableType VariableType;
		public string StateClass;
		public ArrayList Variables = new ArrayList();

		internal VariableBinding(XmlNode node)
		{
			foreach (XmlAttribute attr in node.Attributes)
			{
				if (attr.Name == "idbinding") ID = Convert.ToInt32(attr.Value);
				else if (attr.Name == "name") Name = attr.Value;
				else if (attr.Name == "type") VariableType = (VariableType)Convert.ToInt32(attr.Value);
				else if (attr.Name == "stateclass") StateClass = attr.Value;
			}

			// The path ./variable matches only direct children, kept in document order; variables
			// nested deeper are skipped.
			foreach (XmlNode varNode in node.SelectNodes("./variable"))
			{
				Variable variable = new Variable(varNode);
				Variables.Add(variable);
			}
		}

		/// <summary>
		/// True as soon as one variable is read-only; false for a binding with no variables.
		/// </summary>
		public bool HasReadOnlyVariable
		{
			get
			{
				foreach (Variable variable in Variables)
				{
					if (variable.ReadOnly)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
}
