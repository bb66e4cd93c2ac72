// Stands in for the controller (the Director), which commands other machines and can't be had here.
// One c4soap request as Quasario.Client.Controller.BuildMessage writes it.
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;

namespace Director
{
	public class Request
	{
		public string Name;
		public bool Async;
		public XmlElement Soap;

		/// <summary>
		/// Returns null for anything that is not a c4soap message.
		/// </summary>
		public static Request Parse(string message)
		{
			// A driver's config file may bring its own declaration along inside a param.
			message = Regex.Replace(message, @"<\?xml[^>]*\?>", "");
			if (!message.StartsWith("<c4soap"))
			{
				return null;
			}
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(message);
			}
			catch (XmlException)
			{
				// The client writes a string that begins with '<' and ends with '>' raw, so a value
				// such as "<password>" leaves the message ill-formed: each param is then taken as text.
				doc.LoadXml("<c4soap/>");
				foreach (string attribute in new string[] { "name", "async" })
				{
					doc.DocumentElement.SetAttribute(attribute, Regex.Match(message, "^<c4soap[^>]*?\\b" + attribute + "=\"([^\"]*)\"").Groups[1].Value);
				}
				foreach (Match m in Regex.Matches(message, "<param name=\"([^\"]*)\"[^>]*>(.*?)</param>", RegexOptions.Singleline))
				{
					XmlElement param = (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("param"));
					param.SetAttribute("name", m.Groups[1].Value);
					param.InnerText = WebUtility.HtmlDecode(m.Groups[2].Value);
				}
			}
			Request request = new Request();
			request.Soap = doc.DocumentElement;
			request.Name = request.Soap.GetAttribute("name");
			request.Async = Project.Bool(request.Soap.GetAttribute("async"));
			return request;
		}

		public XmlElement Param(string name)
		{
			foreach (XmlElement param in Soap.SelectNodes("param"))
			{
				// Names are matched without case: the client sends "idDevice" and "idItem" beside "iddevice".
				if (string.Equals(param.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase))
				{
					return param;
				}
			}
			return null;
		}

		/// <summary>
		/// The value as the client passed it: the markup of a raw XML value, the text of any other.
		/// </summary>
		public string this[string name]
		{
			get
			{
				XmlElement param = Param(name);
				if (param == null)
				{
					return "";
				}
				return (param.FirstChild is XmlElement) ? param.InnerXml : param.InnerText.Trim();
			}
		}

		public int Int(string name)
		{
			return Project.Int(Param(name));
		}

		public bool Bool(string name)
		{
			return Project.Bool(this[name]);
		}

		/// <summary>
		/// The element a raw XML value holds, or null.
		/// </summary>
		public XmlElement Xml(string name)
		{
			XmlElement param = Param(name);
			return param != null ? (XmlElement)param.SelectSingleNode("*") : null;
		}
	}
}
