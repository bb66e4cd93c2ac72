/*
 * Connects the controller driver with the account services UI for remote access. Incoming driver
 * XML goes through OnDataFromDriver, which reads either a GetState reply or a bare Status or
 * VPNEnabled element and raises internal events with the VPN status, the enabled flag and a
 * derived service level. Outgoing requests are DriverCommand payloads: GetState and DisableVpn are
 * sent with DataToDriver without reading any reply. The other requests use DataToDriverEx and
 * search the returned XML for fail or success elements. Initialize registers this agent with the
 * account services manager, and the menu form is built fresh on each access.
 */
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;
using System;
using System.Windows.Forms;
using System.Xml;

namespace solvino
{
    internal delegate void VpnStatusHandler(string status);
    internal delegate void VpnEnabledHandler(bool enabled);
    internal delegate void ServiceLevelHandler(string serviceLevel);
	
    public class Agent : Quasario.Common.Driver.AgentBase, IMenuAgent, ICheckAccountServices
    {
        /// <summary>
        /// Every raise below checks for a subscriber first, so a message that arrives with no
        /// handlers attached is parsed and then dropped.
        /// </summary>
        internal event VpnStatusHandler VpnStatusChanged;
        internal event VpnEnabledHandler VpnEnabledChanged;
        internal event ServiceLevelHandler ServiceLevelChanged;
		
        public Agent()
            : base("117", "Remote Access", "solvino")
        {
        }
        public override void Initialize()
        {
            Quasario.Client.C4System.Instance.AccountServicesManager.RegisterAccountServices(this);
        }
		
        /// <summary>
        /// An empty or null string is ignored, and no event fires for it.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                // With a null resolver, external entities and DTDs referenced by the driver XML
                // are not fetched.
                doc.XmlResolver = null;
                // Malformed XML makes LoadXml throw, and this method does not catch the exception.
                doc.LoadXml(xml);
                // The // path finds GetState at any depth, and the child lookups that follow are
                // relative to that element.
                XmlNode state = doc.SelectSingleNode("//GetState");
                if (state != null)
                {
                    XmlNode node = state.SelectSingleNode("Status");
                    if ((node != null) && (VpnStatusChanged != null))
                    {
                        VpnStatusChanged(node.InnerText);
                    }
                    node = state.SelectSingleNode("VPNEnabled");
                    if ((node != null) && (VpnEnabledChanged != null))
                    {
                        // The text is lower-cased before the comparison, so "True" and "TRUE"
                        // count as true, while "1" or "yes" count as false.
                        VpnEnabledChanged(node.InnerText.ToLower() == "true");
                    }
                    bool certAvailable = false;
                    bool ra4Available = false;
                    node = state.SelectSingleNode("ClientSideCertExists");
                    if ((node != null) && (node.InnerText.ToLower() == "true"))
                    {
                        certAvailable = true;
                    }
                    node = state.SelectSingleNode("GetServiceList");
                    // This is a substring test on the raw inner markup, so "RemoteAccess" matches
                    // whether it appears as text, as an element name or as an attribute.
                    if ((node != null) && node.HasChildNodes && node.InnerXml.Contains("RemoteAccess"))
                    {
                        ra4Available = true;
                    }
					
                    if (ServiceLevelChanged != null)
                    {
                        // A missing certificate wins over everything else, so cert=false with
                        // RemoteAccess listed still reports "Unregistered". cert=true with
                        // RemoteAccess listed reports "4Sight", and cert=true without it reports
                        // "Registered".
                        if (!certAvailable)
                        {
                            ServiceLevelChanged("Unregistered");
                        }
                        else if (ra4Available)
                        {
                            ServiceLevelChanged("4Sight");
                        }
                        else
                        {
                            ServiceLevelChanged("Registered");
                        }
						
                    }
                }
                else
                {
                    // Without the GetState wrapper these paths are relative to the document node,
                    // so they match only a root element named Status or VPNEnabled. Because a
                    // document has only one root, at most one of the two events fires per message.
                    XmlNode node = doc.SelectSingleNode("Status");
                    if ((node != null) && (VpnStatusChanged != null))
                    {
                        VpnStatusChanged(node.InnerText);
                    }
                    node = doc.SelectSingleNode("VPNEnabled");
                    if ((node != null) && (VpnEnabledChanged != null))
                    {
                        VpnEnabledChanged(node.InnerText.ToLower() == "true");
                    }
                }
            }
        }
		
        public override string SmallImage
        {
            get { return "devices_sm\\c4.gif"; }
        }
		
        public override string LargeImage
        {
            get { return "devices_lg\\c4.gif"; }
        }
		
        /// <summary>
        /// No driver control is offered, which matches CreateControl returning null for every type.
        /// </summary>
        public override bool HasControl(DriverControlType controlType)
        {
            return false;
        }
		
        public override System.Windows.Forms.Control CreateControl(DriverControlType controlType)
        {
            return null;
        }
		
        #region IMenuAgent
        public string MenuText
        {
            get { return "Account Services..."; }
        }
		
        public bool Modeless
        {
            get { return false; }
        }
		
        public System.Windows.Forms.Form MenuForm
        {
            get 
			{
                // We create the form each time, since we need to reset the form and start on the first page
                AccountServicesForm form = new AccountServicesForm(this);
                return form;
            }
        }
        #endregion
		
        /// <summary>
        /// The GetState element in a driver message is parsed in OnDataFromDriver; this method
        /// reads no reply.
        /// </summary>
        public void GetState()
        {
            DriverCommand command = new DriverCommand("GetState");
            DataToDriver(command.Data);
        }
		
        /// <summary>
        /// Returns true only if the reply holds a success element at any depth. An empty reply, or
        /// a reply without success (for example one containing fail), gives false.
        /// </summary>
        public bool IsAllowed(string service)
        {
            DriverCommand command = new DriverCommand("CheckService");
            command.AddStaticParameter("Function", service);
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode success = doc.SelectSingleNode("//success");
                if (success != null)
                {
                    return true;
                }
            }
            return false;
        }
		
        #region C4 Remote Access Tasks
        /// <summary>
        /// Like the other task methods, it returns "" on success and the fail text with a prefix on
        /// failure. A reply that has neither fail nor success still counts as success, and only an
        /// empty reply produces the communication error.
        /// </summary>
        internal string CheckIn()
        {
            DriverCommand command = new DriverCommand("CheckIn");
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode error = doc.SelectSingleNode("//fail");
                if (error != null)
                {
                    return string.Format("CheckIn failure. {0}", error.InnerText);
                }
                return "";
            }
            return "Error communicating with the controller.";
        }
		
        internal string GetCertificate(string regCode)
        {
            DriverCommand command = new DriverCommand("GenerateCert");
            // The registration code is passed to the controller as the Key parameter.
            command.AddStaticParameter("Key", regCode);
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode error = doc.SelectSingleNode("//fail");
                if (error != null)
                {
                    return string.Format("GenerateCert failure. {0}", error.InnerText);
                }
                return "";
            }
            return "Error communicating with the controller.";				
        }
		
        internal string RemoveCertificate()
        {
            DriverCommand command = new DriverCommand("RemoveCert");
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode error = doc.SelectSingleNode("//fail");
                if (error != null)
                {
                    return string.Format("RemoveCertificate failure. {0}", error.InnerText);
                }
                return "";
            }
            return "Error communicating with the controller.";
        }
		
        /// <summary>
        /// Only enabling can report an error; disabling always returns "" because DisableVpn reads
        /// no reply.
        /// </summary>
        public string SetVpnEnabled(bool enabled)
        {
            string error = "";
            if (enabled)
            {
                error = EnableVpn();
            }
            else 
            {
                DisableVpn();
            }
            return error;
        }
		
        private string EnableVpn()
        {
            DriverCommand command = new DriverCommand("EnableVPN");
            string xml = DataToDriverEx(command.Data);
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode error = doc.SelectSingleNode("//fail");
                if (error != null)
                {
                    return string.Format("EnableVPN failure. {0}", error.InnerText);
                }
                return "";
            }
            return "Error communicating with the controller.";
        }
		
        /// <summary>
        /// Sent with DataToDriver, so a failure on the controller side is not seen here.
        /// </summary>
        private void DisableVpn()
        {
            DriverCommand command = new DriverCommand("DisableVPN");
            DataToDriver(command.Data);
        }
        #endregion
    }
}
