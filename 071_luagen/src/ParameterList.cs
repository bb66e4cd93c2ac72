/*
 * Holds a list-type command parameter: the allowed item strings read from the XML, and a current
 * value that only accepts one of them.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace lua_gen
{
	/// <summary>
	/// Represents a ParameterList that can be specified when initiating a command (e.g. "PLAY Title1, DVD, RANDOM ORDER")
	/// </summary>
	public class ParameterList : ParameterBase
	{
		private string m_CurValue = "";
		private List<string> m_PossibleValues = new List<string>();

		public ParameterList(XmlNode ParamNode, int ParamIndex)
			: base(ParamNode, ParamIndex)
		{
            XmlNode ListItems = ParamNode.SelectSingleNode("items");
			if (ListItems != null)
			{
				foreach (XmlNode Item in ListItems.SelectNodes("item"))
				{
					m_PossibleValues.Add(Item.InnerText);
				}
			}

            // Starts on the first item; with no items the value stays empty.
            if (PossibleValues.Count > 0)
            {
                CurValue = PossibleValues.ToArray()[0];
            }

		}

		public string CurValue
		{
			get { return m_CurValue; }
			set
			{
				// A value not in the list is ignored and the previous one stays, so ParamValue
				// can't be set to anything outside the items.
				if (PossibleValues.Contains(value))
				{
					m_CurValue = value;
				}
			}
		}

		public override string ParamValue
		{
			get { return CurValue; }
			set { CurValue = value; }
		}

        public List<string> PossibleValues
        {
            get { return m_PossibleValues; }
        }
	}
}
