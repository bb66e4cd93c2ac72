using System;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Timers;

using Timer = System.Timers.Timer;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;


namespace avswitch_ip_quasario
{
	/// <summary>
	/// Enum for the proxy connection
	/// </summary>
	internal enum ProxyConnection
	{
        AVSWITCH = 5001,
	}

	/// <summary>
    /// The Driver class
	/// </summary>
    public class Driver : Quasario.Common.Driver.ProtocolBase
	{
        public Driver()
            : base ("100034", "avswitch_ip_quasario", "avswitch")
		{
		}

        /// <summary>
        /// Stays "0.0" until the device reports a version; the properties panel overwrites both
        /// with empty strings when it loads.
        /// </summary>
        private string m_DeviceFirmwareVersion = "0.0";
        private string m_ZigbeeFirmwareVersion = "0.0";

		/// <summary>
        /// This method is called to create the Winform base wizard form.
		/// </summary>
		/// <returns>The form to show as the initial wizard page</returns>
		protected override System.Windows.Forms.Form OnGetWizardForm()
		{
            VirtualDriverWizard virtualWizard = new VirtualDriverWizard("IP Controlled Audio Switch");
			virtualWizard.AddPage(new InfoWizardPage(this, "Information"));
			return virtualWizard;
		}
	    
		/// <summary>
		/// This method is called by the interface to determine what control to show in the IP Connection
		/// tab of the Config Wizard.
		/// </summary>
		public override Control IdentifyControl
		{
			get
			{
				// The name must match the embedded resource's full manifest name, otherwise the
				// stream is null and Image.FromStream throws.
				System.IO.Stream imageStream = this.GetType().Assembly.GetManifestResourceStream("avswitch_ip_quasario.res.media_controller_identifyAni.gif");
				Image identifyImage = Image.FromStream(imageStream);
                string identifyMessage = "Press the select dial on the  A/V Switch, or type the network address below.";
				return new Quasario.Common.Driver.IdentifyControl(identifyImage, identifyMessage);
			}

		}

        /// <summary>
        /// Handles properties/commands from proxy
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // Malformed XML throws here, so neither version changes and no change event is raised.
            doc.LoadXml(xml);

            // A path from the document node matches only the root element, so one message updates
            // at most one of the two versions.
            XmlNode node = doc.SelectSingleNode("aux_firmware_version");
            if (node != null)
            {
                ZigbeeFirmwareVersion = node.InnerText;
            }

            node = doc.SelectSingleNode("firmware_version");
            if (node != null)
            {
                DeviceFirmwareVersion = node.InnerText;
            }

            // Raised after every message, even one matching neither element; null means nobody has
            // subscribed.
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged();
            }
        }

        public override System.Windows.Forms.Control PropertiesControl
        {
            // Each access builds a new panel, which subscribes to OnPropertyChanged when it loads.
            get { return new PropertiesControl(this); }
        }

        public string DeviceFirmwareVersion
        {
            get { return m_DeviceFirmwareVersion; }
            set { m_DeviceFirmwareVersion = value; }
        }

        public string ZigbeeFirmwareVersion
        {
            get { return m_ZigbeeFirmwareVersion; }
            set { m_ZigbeeFirmwareVersion = value; }
        }


        /// <summary>
        /// Handlers may run off the UI thread, so subscribers that touch controls must marshal.
        /// </summary>
        public event EventHandlerProperty OnPropertyChanged;

        public void QueryAllOutputStatus()
        {
            DriverCommand driverCommand = new DriverCommand("QUERY_ALL_OUTPUT_STATUS");
            DataToDriver(driverCommand.Data);
        }



	}

    public delegate void EventHandlerProperty();

}
