using System.Xml;
using Quasario.Common.Driver;

namespace quasario_speakerpoint
{
	/// <summary>How the Speaker Point plays: streaming from its input (Normal) or as a stand-alone amplifier (LocalAmp).</summary>
	public enum Mode
	{
		Normal,
		LocalAmp
	}

	public delegate void ModeChangedEventHandler(Mode mode);

	/// <summary>
	/// The Speaker Point driver: it reports the mode the device sends (mode: LOCAL or NORMAL) to its
	/// properties panel, which sets it with SET_MODE.
	/// </summary>
	public class Driver : ProxyProtocolBase
	{
		public event ModeChangedEventHandler OnModeChanged;

		public Driver() : base("quasario_speakerpoint", "quasario_speakerpoint")
		{
		}

		/// <summary>Asks the device for its settings; the reply comes back through OnDataFromDriver.</summary>
		public void GetProperties()
		{
			DataToDriver(new DriverCommand("GET_PROPERTIES").Data);
		}

		public override void OnDataFromDriver(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode mode = doc.SelectSingleNode("//mode");
			if (mode != null && OnModeChanged != null)
			{
				OnModeChanged(mode.InnerText == "LOCAL" ? Mode.LocalAmp : Mode.Normal);
			}
		}

		public override System.Windows.Forms.Control PropertiesControl
		{
			get { return new PropertiesControl(this); }
		}
	}
}
