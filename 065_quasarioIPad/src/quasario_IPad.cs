/*
 * Driver proxy that asks for status and reads the XML reply. GetStatus sends a GET_STATUS command.
 * OnDataFromDriver takes the first Status element at any depth, stores its ID child's text in
 * m_phoneId, and raises OnPropertyChanged only when that ID was found. It also supplies a
 * properties control bound to itself and an identify control built from an embedded image.
 */
using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;

namespace quasario_IPad
{
	public delegate void EventHandlerCommandReceived(string[] commands);
	public delegate void PropertyChangedDelegate();

    public class Driver : ProxyProtocolBase
	{
		#region Description

		private const string s_IdentifyInstructionsStr = "Press the identify button to connect and authenticate to the system.";

		#endregion

		public event PropertyChangedDelegate OnPropertyChanged;

        public string m_phoneId = "Unidentified";
		public bool m_isOnline = false;

		public Driver()
			: base("quasario_IPad", "quasario_IPad")
		{
			
		}
		public void GetStatus()
		{
			DriverCommand cmd = new DriverCommand("GET_STATUS");
			DataToDriver(cmd.Data);
		}
		public override void OnDataFromDriver(string xml)
		{
            bool update = false;
            if (!string.IsNullOrEmpty(xml))
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs or entities are not fetched while loading.
				doc.XmlResolver = null;
				doc.LoadXml(xml);
				XmlNode xmlNodeStatus = doc.SelectSingleNode("//Status");
				if (xmlNodeStatus != null)
				{
					XmlNode ip = xmlNodeStatus.SelectSingleNode("ID");
					if (ip != null)
					{
						m_phoneId = ip.InnerText;
                        update = true;
					}
				}
			}
			// Empty input, or a reply with no Status or ID node, leaves m_phoneId unchanged and
			// raises nothing; for example, <Status><ID>7</ID></Status> sets it to "7" and fires
			// the event.
			if (update && OnPropertyChanged != null)
			{
				OnPropertyChanged();
			}
		}


       

        public override Control PropertiesControl
        {
            get { return new PropertiesControl(this); }
        }


        public override Control IdentifyControl
        {
			get
			{
				System.Drawing.Image img = System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("quasario_IPad.res.IPadIdentify.gif"));
				IdentifyControl idControl = new IdentifyControl(img, s_IdentifyInstructionsStr);
				return idControl;
			}
        }

	}
}
