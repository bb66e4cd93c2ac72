/*
 * Driver for a serially controlled disc changer. The constructor registers a proxy connection and
 * an RS-232 control connection, OnGetWizardForm builds the setup wizard whose ModelPage edits
 * MediaCount, and OnSaveConfigData records that count with fixed capabilities. Requests go out as
 * DriverCommand data through DataToDriver. OnDataFromDriver parses the XML replies, caches the
 * auto-scan and ignore flags, and raises OnPropertyChanged so PropertiesControl can refresh its
 * checkboxes.
 */
using System.Xml;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using System.Windows.Forms;
using discchanger_232_sony_cx777es;

namespace discchanger_232_sony_cx777es
{
    enum ProxyConnection
    {
        /// <summary>
        /// The numeric value is cast to int and used as this connection's identifier in the
        /// constructor.
        /// </summary>
        DISCCHANGER = 5001
    }

    enum ControlConnection
    {
        RS_232 = 1
    }

    enum Capability
    {
        /// <summary>
        /// Member names are the capability keys, because OnSaveConfigData passes them through
        /// ToString, so renaming a member changes the saved key.
        /// </summary>
        media_count,
        media_type,
        power_management_method,
        power_command_delay,
        power_delay,
        power_control,
        power_macro,
        has_direct_disk_access,
        has_direct_track_access
    }

    public enum Property
    {
        AutoScan_state,
        IgnoreDeviceInitiatedCommands
    }

    public delegate void EventHandlerProperty(Property prop, object val);

	/// <summary>
	/// This is the driver class for the serial disc changer control protocol. 
	/// </summary>
	public class Driver : ProtocolBase
	{
        bool m_AutoScanEnabled = false;
        bool m_ignoreDeviceInitaitedCommands = false;

        public event EventHandlerProperty OnPropertyChanged;

        public Driver()
            : base("100022", "discchanger_232_sony_cx777es", "discchanger")
        {

            //Add connections
            Connections.Add(new DriverConnection(
                (int)ProxyConnection.DISCCHANGER, "DISC Changer",
                Connection.BindingType.PROXY, false, "DISCCHANGER"));

            //Add connections
            Connections.Add(new DriverConnection(
                (int)ControlConnection.RS_232, "Serial 232",
                Connection.BindingType.CONTROLSET, true, "RS_232"));


        }

		/// <summary>
		/// This method return the wizard (collection of config pages) that is to
		/// be used when the driver is first loaded into a project. 
		/// </summary>
		/// <returns>Form - a form object containing the whole of all of the wizard pages</returns>
        protected override System.Windows.Forms.Form OnGetWizardForm()
        {
            VirtualDriverWizard wizard = new VirtualDriverWizard("Serial Controlled DVD Changer");

            wizard.AddPage(new InfoWizardPage(this, "Information"));
            wizard.AddPage(new ModelPage(this, "Model Options"));
            wizard.AddPage(new PMMethodWizardPage(this, "PowerManagement"));
            wizard.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Input Connections", true));
            wizard.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Output Connections", false));

            return wizard;
 
        }

        protected override void OnSaveConfigData(XmlWriter writer)
		{
            // Capabilities are added before the base call receives the writer. media_type uses a
            // fixed value, and both access flags are always reported as true.
            AddCapability(Capability.media_count.ToString(), MediaCount.ToString());
			int MediaType = 5;
            AddCapability(Capability.media_type.ToString(), MediaType.ToString());
            AddCapability(Capability.has_direct_disk_access.ToString(), bool.TrueString);
            AddCapability(Capability.has_direct_track_access.ToString(), bool.TrueString);
            base.OnSaveConfigData(writer);
        }

        internal void RequestIgnoreDeviceInitiatedCommands()
        {
            // This only sends the request; the answer arrives later through OnDataFromDriver as an
            // ignore element.
            DriverCommand command = new DriverCommand("GET_IGNORE");

            DataToDriver(command.Data);
        }

        public void UpdateAllProperties()
        {
            // Only the ignore flag is requested here; the auto-scan state is requested separately
            // by PropertiesControl when it loads.
            RequestIgnoreDeviceInitiatedCommands();
        }

        public bool IngoreDeviceInitiatedCommands
        {
            get { return m_ignoreDeviceInitaitedCommands; }
            set {
                // The cached flag is updated right after SET_IGNORE is sent, without waiting for
                // the device, so the getter reflects the request rather than a confirmed state.
                DriverCommand command = new DriverCommand("SET_IGNORE");
                command.AddStaticParameter("ignore", "BOOL", value.ToString());
                DataToDriver(command.Data);
                m_ignoreDeviceInitaitedCommands = value;
            }
        }

		/// <summary>
		/// This method is passed information from the driver nib
		/// file. 
		/// </summary>
		public override void OnDataFromDriver(string xml)
		{
			XmlDocument data = new XmlDocument();
			data.LoadXml(xml);

            // The leading // finds the element at any depth. One message may carry both elements,
            // and each one found raises its own event. bool.Parse accepts only True or False in
            // any case, so other text throws FormatException, and malformed XML makes LoadXml
            // throw XmlException.
            XmlNode node = data.SelectSingleNode("//autoscan_state");
            if (node != null)
            {
                AutoScanEnabled = bool.Parse(node.InnerXml);
                if (OnPropertyChanged != null)
                    OnPropertyChanged(Property.AutoScan_state, AutoScanEnabled);
            }

            node = data.SelectSingleNode("//ignore");
            if (node != null)
            {
                m_ignoreDeviceInitaitedCommands = bool.Parse(node.InnerXml);
                if (OnPropertyChanged != null)
                    OnPropertyChanged(Property.IgnoreDeviceInitiatedCommands, m_ignoreDeviceInitaitedCommands);
            }
        }

		public bool AutoScanEnabled
		{
			// Setting this only updates the cache and sends nothing to the device, unlike
			// IngoreDeviceInitiatedCommands.
			get {return m_AutoScanEnabled;}
			set {m_AutoScanEnabled = value;}

		}

        public override Control PropertiesControl
        {
            get
            {
                // Each read builds a new control, and that control subscribes to this driver's
                // OnPropertyChanged when it loads.
                return new PropertiesControl(this); //notice that it passes the driver object into the properties control
            }
        }
	}
}
