/*
 * Wraps XML-described Lua actions and parameters as plain objects. ActionLua takes the text of a
 * node's name and command children, or both strings directly. The parameter classes pass the node
 * and index to ParameterBase and expose their value as text through ParamValue. The ranged float
 * clamps that value between bounds read from minimum and maximum children. Three delegate types
 * give handler signatures for property, attribute and output text changes.
 */
using System.Xml;

namespace lua_gen {
	public class ActionLua {
		string m_ActionName;
		string m_ActionCommand;

		/// <summary>
		/// Throws NullReferenceException if either child element is missing, because
		/// SelectSingleNode then returns null.
		/// </summary>
		public ActionLua(XmlNode ActionNode) {
			m_ActionName = ActionNode.SelectSingleNode("name").InnerText;
			m_ActionCommand = ActionNode.SelectSingleNode("command").InnerText;
		}
		
		public ActionLua(string InActionName, string InActionCommand) {
		  m_ActionName = InActionName;
		  m_ActionCommand = InActionCommand;
		}
		
		public string ActionName {
			get {
				return m_ActionName;
			}
		}

		public string ActionCommand {
			get {
				return m_ActionCommand;
			}
		}
	}

	public class ParameterRangedFloat : ParameterBase {
		double m_Minimum;
		double m_Maximum = 100;
		double m_CurValue;

		public ParameterRangedFloat(XmlNode ParamNode, int ParamIndex) :
            base(ParamNode, ParamIndex) {
            // float.Parse uses the invariant culture and throws on text that is not a number. The
            // value is rounded to float precision before it is widened to double.
            m_Minimum = float.Parse(ParamNode.SelectSingleNode("minimum").InnerText, System.Globalization.CultureInfo.InvariantCulture);
            m_Maximum = float.Parse(ParamNode.SelectSingleNode("maximum").InnerText, System.Globalization.CultureInfo.InvariantCulture);
            // This runs only after both bounds are parsed, so the clamp uses them. With minimum 5
            // and maximum 3, the upper check wins and the value starts at 3.
            CurValue = this.Minimum;
        }
	
		public double CurValue {
			get {
				return m_CurValue;
			}
			set {
				if (value > Maximum)
                    m_CurValue = Maximum;
                else if (value < Minimum)
                    m_CurValue = Minimum;
                else
                    m_CurValue = value;
			}
		}

		public double Minimum {
			get {
				return m_Minimum;
			}
		}

		public double Maximum {
			get {
				return m_Maximum;
			}
		}

		public override string ParamValue {
			get {
				return CurValue.ToString();
			}
			set {
				// This parses with the current culture, unlike the constructor, and the CurValue
				// setter then clamps the result. In a 0 to 10 range, the text "12" stores 10.
				CurValue = float.Parse(value);
			}
		}

	}

	public class ParameterString : ParameterBase {
		string m_CurValue = "";

		public ParameterString(XmlNode ParamNode, int ParamIndex) :
            base(ParamNode, ParamIndex) { }
	
		public string CurValue {
			get {
				return m_CurValue;
			}
			set {
				m_CurValue = value;
			}
		}

		public override string ParamValue {
			get {
				return CurValue;
			}
			set {
				CurValue = value;
			}
		}

	}

    delegate void LuaPropertyChangedHandler(string propName, string propText);
    delegate void LuaPropertyAttribsChangedHandler(string propName, int attribs);
    delegate void LuaOutputTextChangedHandler(string newText);
}
