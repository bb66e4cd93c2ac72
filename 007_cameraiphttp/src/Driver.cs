using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;

namespace camera_ip_http
{
	public delegate void EventHandlerEvent(Event e, string val);

	public enum Event
	{
		/// <summary>The device's reply to GET_COMMANDLIST: its &lt;commands&gt; element.</summary>
		CommandList
	}

	/// <summary>
	/// An IP camera driven by HTTP GET requests: it sends a URL or one of the named commands the
	/// device lists.
	/// </summary>
	public class Driver : ProxyProtocolBase
	{
		public event EventHandlerEvent OnEvent;

		public Driver() : base("camera_ip_http", "camera_ip_http")
		{
			DriverConnection c = new DriverConnection(6001, "TCP/IP", 4, true, "TCPIP");
			c.Ports.Add(new ConnectionPort("80", true));
			Connections.Add(c);
		}

		public override void OnDataFromDriver(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode commands = doc.SelectSingleNode("//commands");
			if (commands != null && OnEvent != null)
				OnEvent(Event.CommandList, commands.OuterXml);
		}

		public override Control CommandsControl
		{
			get { return new CommandsControl(this); }
		}
	}
}
