/*
 * Sets up a controller driver with media storage and no audio, video or IR, and updates its
 * hard-drive state from the replies it receives. Initialize sends a hard-drive query, and any
 * reply carrying a has_hard_drive element updates the storage flag and the MediaTypes value. Until
 * then, the constructor assumes a drive is present.
 */
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using Quasario.Designer.Interfaces;
namespace meldator
{
	public class Driver : ControllerBase
	{
		private MediaTypes m_MediaTypes = MediaTypes.None;

		public Driver() : base("100064", "meldator")
		{
			m_audioOutputCount = 0;
			m_supportsVideo = false;
			m_supportsIr = false;
			m_supportsIrCapture = false;
			m_supportsZServer2 = true;
			m_supportsZap = false;
			m_HasMediaStorage = true;
			m_MediaTypes = MediaTypes.HD;
		}

		protected override Form OnGetWizardForm()
		{
			VirtualDriverWizard wizard = new VirtualDriverWizard("HC-1000");
			wizard.AddPage(new InfoWizardPage(this, "Information"));
			return wizard;
		}

		public override void Initialize()
		{
			base.Initialize();
			// The answer comes back later through OnDataFromDriver.
			QueryHardDrive();
		}

		private void QueryHardDrive()
		{
			DriverCommand command = new DriverCommand("QUERY_HARDDRIVE");
			base.DataToDriver(command.Data);
		}

		public override MediaTypes MediaTypes
		{
			get { return m_MediaTypes; }
		}

		public override System.Windows.Forms.Control IdentifyControl
		{
			get
			{
				System.Drawing.Image img = System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream
					(@"meldator.res.C4-HC1000-ID.gif"));
				string msg = "Press the IDENTIFY button on the front of the Home Controller HC1000, "
					+ "or type the network address below.";
				return new IdentifyControl(img, msg);
			}
		}

		//Hard Drive 
		private bool HasHardDrive
		{ 
			set
			{
				m_HasMediaStorage = value;
				// Keeps MediaTypes in step with the storage flag: true gives HD, false gives None.
				m_MediaTypes = value ? MediaTypes.HD : MediaTypes.None; 
			}
		}

		public override void OnDataFromDriver(string xml)
		{
			base.OnDataFromDriver(xml);

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			// Searches the whole reply for the first has_hard_drive element; a reply without one
			// leaves the current state unchanged.
			XmlNode node = doc.SelectSingleNode("//has_hard_drive");
			if (node != null)
			{
				// bool.Parse accepts only true or false text, in any letter case; other text
				// throws before the state changes.
				HasHardDrive = bool.Parse(node.InnerText);
			}
		}

		public override System.Windows.Forms.Control ControlControl
		{
			get { return null; }
		}
		public override System.Windows.Forms.Control CommandsControl
		{
			get	{ return base.CommandsControl; }
		}
	}
}
