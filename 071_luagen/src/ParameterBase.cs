using System;
using System.Xml;

namespace lua_gen
{
	/// <summary>
	/// This abstract class defines all the information that is known about an individual parameter.
	/// The Driver includes an XML file that specifies what commands this driver can process and what data is required
	/// to process this command. This class specifies the parameter information typically generated from parsing that XML file.
	/// </summary>
	public abstract class ParameterBase
	{
		private string m_Name = "";
		private string m_MyParamDesignation = "";
		private int m_DeviceID = 0;
		private int m_VariableID = 0;

		public ParameterBase(XmlNode ParameterBaseNode, int MyParamIndex)
		{
			// The "name" element is required; without it SelectSingleNode returns null and the
			// constructor throws.
			m_Name = ParameterBaseNode.SelectSingleNode("name").InnerText;
			// Every occurrence of this designation is replaced in AugmentDescription, so index 2
			// gives " PARAM2", including its leading space.
			m_MyParamDesignation = " PARAM" + MyParamIndex.ToString();
		}
		/// <summary>
		/// Returns the parameter name as it appears in the xml file that defines the driver structure.
		/// </summary>
		public string Name
		{
			get { return m_Name; }
		}

		/// <summary>
		/// Abstract function that returns the current value of this parameter IF this is something that can just be represented
		/// as a simple string. For example, for RangedInteger, we would simply return the number as a string. For something such as a list command
		/// we would return the currently selected option.
		/// If the parameter value is something more complex, the Device Identity will be returned instead.
		/// </summary>
		public abstract string ParamValue { get; set; }

		/// <summary>
		/// Returns null when the "type" element is missing or is not one of the four listed types,
		/// so callers must check for null.
		/// </summary>
		public static ParameterBase CreateNewParameter(XmlNode ParamNode, int ParamIndex)
		{
			ParameterBase NewParameterBase = null;

            XmlNode typeNode = ParamNode.SelectSingleNode("type");
			if (typeNode != null)
			{
				switch (typeNode.InnerText)
				{
					case "RANGED_INTEGER":
						NewParameterBase = new ParameterRangedInteger(ParamNode, ParamIndex);
						break;
					case "RANGED_FLOAT":
						NewParameterBase = new ParameterRangedFloat(ParamNode, ParamIndex);
						break;
					case "LIST":
						NewParameterBase = new ParameterList(ParamNode, ParamIndex);
						break;
					case "STRING":
						NewParameterBase = new ParameterString(ParamNode, ParamIndex);
						break;
					default:
						break;
				}
			}

			return NewParameterBase;
		}

		public int DevID
		{
			get { return m_DeviceID; }
			set { m_DeviceID = value; }
		}

		public int VarID
		{
			get { return m_VariableID; }
			set { m_VariableID = value; }
		}

		public string AugmentDescription(string OriginalString)
		{
			// With index 1 and value 50, "SET PARAM1" becomes "SET 50", because the leading space
			// is replaced along with the designation.
			string ValueStr = " " + this.ParamValue;
			return OriginalString.Replace(m_MyParamDesignation, ValueStr);
		}

	}
}
