using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;

namespace renretra
{
	public delegate void EventHandlerDisplayUpdate();

	public class Driver : DriverBase
	{
		private EventHandlerDisplayUpdate m_eventDisplayUpdate;

		public Driver()
			: base("100054", "renretra", "renretra")
		{
			;
		}

		/// <summary>
		///     if this driver has an IdentifyControl, override this property and return a control
		/// </summary>
		public override System.Windows.Forms.Control IdentifyControl
		{
			// Each read builds a new image and control.
			get
			{
				// The name must match the embedded resource path exactly, or the stream is null
				// and loading the image fails.
				Image picIdentify = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("renretra.res.C4-IOX-Back.gif"));
				System.String strInstructions = "Press the button on the front of the IO Extender, or type the network address below.";
				return new IdentifyControl(picIdentify, strInstructions);
			}
		}

		/// <summary>
		///     winform to allow the user to enter information before saving the driver
		///     return null if the driver does not require the user to enter any information
		/// </summary>
		/// <returns></returns>
		override protected System.Windows.Forms.Form OnGetWizardForm()
		{
			VirtualDriverWizard wizVirtual = new VirtualDriverWizard("IOX");
			wizVirtual.AddPage(new InfoWizardPage(this, "Information"));
			return wizVirtual;
		}

		private XmlDocument m_lastData;

		/// <summary>The device's last report, null until the first one.</summary>
		public XmlDocument LastData
		{
			get { return m_lastData; }
		}

		/// <summary>Design > Properties: what the device last reported.</summary>
		public override Control PropertiesControl
		{
			get { return new PropertiesControl(this); }
		}

		public event EventHandlerDisplayUpdate UpdateDisplay
		{
			add
			{
				lock (this)
				{
					m_eventDisplayUpdate += value;
				}
			}
			remove
			{
				lock (this)
				{
					m_eventDisplayUpdate -= value;
				}
			}
		}

		public override void OnDataFromDriver(System.String xml)
		{
			base.OnDataFromDriver(xml);

			// LoadXml throws XmlException on malformed input, so listeners are then not notified.
			XmlDocument xDom = new XmlDocument();
			xDom.LoadXml(xml);
			m_lastData = xDom;

			// With no subscribers the delegate is null, and invoking it would throw
			// NullReferenceException.
			if (m_eventDisplayUpdate != null)
				m_eventDisplayUpdate();
		}
	}
}
