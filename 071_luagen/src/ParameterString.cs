using System.Xml;

namespace lua_gen
{
	/// <summary>
	/// Used for passing a command parameter that is a block of text (e.g. SMS_WITH_DATA PhoneNumber,Data )
	/// </summary>
	public class ParameterString : ParameterBase
	{
		private string m_CurValue = "";

		public ParameterString(XmlNode ParamNode, int ParamIndex)
			: base(ParamNode, ParamIndex)
		{

		}


		public override string ParamValue
		{
			get { return m_CurValue; }
			// Any value is accepted, and the value starts as "".
			set { m_CurValue = value; }
		}
	}
}
