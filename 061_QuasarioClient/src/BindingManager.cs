/*
 * Wraps the controller's binding calls for client code. Writes go straight to
 * C4System.Instance.Controller. Reads fetch an XML string from the controller, parse it, and
 * select nodes with an XPath filter. Each selected node becomes a ProviderBinding,
 * ConsumerBinding, NetworkBinding, Connection or resolved Device. Most per-device queries go
 * through GetDeviceBindings, which picks the binding subclass from each node's provider flag.
 * Several methods that take a device also use the ProtocolDevice behind a ProxyDevice, either
 * adding its bindings or using its ID instead. Controller notifications about added or removed
 * bindings are re-read and raised again as change events on C4System; the constructor's
 * subscription lasts until UnregisterEvents is called.
 */
using log4net;
using System;
using System.Collections;
using System.Diagnostics;
using System.Xml;
using System.Reflection;
using System.Net;

namespace Quasario.Client
{
    /// <summary>
    /// Holds no binding state of its own: every query goes back to the controller, so results
    /// reflect the controller at the moment of the call.
    /// </summary>
    public class BindingManager
    {
        /// <summary>
        /// Subscribes to controller notifications so binding changes can be re-raised; the
        /// controller's event then holds a reference to this instance until UnregisterEvents runs.
        /// </summary>
        internal BindingManager()
        {
            C4System.Controller.ControllerNotification += new ControllerNotificationEventHandler(OnControllerNotification);
        }

        /// <summary>
        /// Removes the handler added in the constructor; a new delegate over the same instance and
        /// method compares equal, so it detaches that subscription.
        /// </summary>
        internal void UnregisterEvents()
        {
            C4System.Controller.ControllerNotification -= new ControllerNotificationEventHandler(OnControllerNotification);
        }

        /// <summary>
        /// Reads C4System.Instance on every access rather than keeping a reference, so each call
        /// uses whatever singleton exists at that moment.
        /// </summary>
        private C4System C4System
        {
            get
            {
                return C4System.Instance;
            }
        }

        /// <summary>
        /// The provider device and binding come first and the consumer pair second; every
        /// AddBinding call in this class keeps that order.
        /// </summary>
        public void Bind(int providerDeviceID, int providerBindingID,
                                              int consumerDeviceID, int consumerBindingID, string bindclass)
        {
            C4System.Controller.AddBinding(providerDeviceID, providerBindingID, consumerDeviceID, consumerBindingID, bindclass);
        }

        /// <summary>
        /// Removal is keyed on the consumer side and the class only; no provider is passed.
        /// </summary>
        public void UnBind(int consumerDeviceID, int consumerBindingID, string bindingClass)
        {
            C4System.Controller.RemoveBinding(consumerDeviceID, consumerBindingID, bindingClass);
        }

        /// <summary>
        /// Returns the parsed binding list for one device; the per-device XPath queries below run
        /// against this document.
        /// </summary>
        private XmlDocument GetDeviceBindingXml(int deviceID)
        {
            string xml = C4System.Controller.GetBindingsByDevice(deviceID);
            return XmlConvert.CreateDocument(xml);
        }

        private XmlDocument GetBindingsByClassXml(string bindingClass, bool isProvider)
        {
            string xml = C4System.Controller.GetBindingsByClass(bindingClass, isProvider);
            return XmlConvert.CreateDocument(xml);
        }

        /// <summary>
        /// The enum reaches the controller as its integer value.
        /// </summary>
        private XmlDocument GetBindingsByTypeXml(BindingType type, bool isProvider)
        {
            string xml = C4System.Controller.GetBindingsByType((int)type, isProvider);
            return XmlConvert.CreateDocument(xml);
        }

        /// <summary>
        /// Core reader for per-device queries. Each node matched by xPath becomes a ProviderBinding
        /// when its provider element reads true, otherwise a ConsumerBinding, and is filled by
        /// FromXml and added in document order. A null document gives an empty list.
        /// </summary>
        private ArrayList GetDeviceBindings(int deviceID, string xPath)
        {
            ArrayList list = new ArrayList();

            try
            {
                XmlDocument bindingsDoc = this.GetDeviceBindingXml(deviceID);
                if (bindingsDoc != null)
                {
                    foreach (XmlNode node in bindingsDoc.SelectNodes(xPath))
                    {
                        bool isProvider = XmlConvert.ToBoolean(node["provider"]);

                        Binding binding = null;
                        if (isProvider)
                        {
                            binding = new ProviderBinding();
                        }
                        else
                        {
                            binding = new ConsumerBinding();
                        }
                        binding.FromXml(node);
                        list.Add(binding);
                    }
                }
            }
            catch (Exception ex)
            {
                // Each catch in this class writes only the message to Trace and then rethrows, so
                // callers still see the failure.
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return list;
        }

        public Binding GetBinding(int deviceID, int bindingID)
        {
            // Example: bindingID 7 selects //binding[bindingid = '7']. A binding is returned only
            // when exactly one node matches, so zero or several matches both give null.
            ArrayList list = this.GetDeviceBindings(deviceID, String.Format("//binding[bindingid = '{0}']", bindingID));
            if (list.Count == 1)
            {
                return list[0] as Binding;
            }
            return null;

        }

        private ArrayList GetProxyBindingsByDevice(int deviceID)
        {
            // The d format writes the enum's numeric value, so the filter compares the type
            // element against that number rather than the name Proxy.
            string xPath = String.Format("//binding[type = '{0:d}']", BindingType.Proxy);

            return this.GetDeviceBindings(deviceID, xPath);
        }

        public ArrayList GetAVConsumerBindingsByDevice(int deviceID)
        {
            // Selects consumer-side bindings of type 5 or 6 whose flags element is not 1. Under
            // XPath comparison rules, a binding with no flags element also fails the != test and
            // is left out.
            string xPath = "//binding[provider = '0' and (type = '5' or type = '6') and flags != '1']";

            return this.GetDeviceBindings(deviceID, xPath);
        }

        public ArrayList GetAVProviderBindingsByDevice(int deviceID)
        {
            // Applies the same type and flags filter on the provider side and also excludes two
            // audio classes. In XPath, class != 'X' holds when at least one class element differs
            // from X, so a binding with several classes passes if any one of them lies outside the
            // excluded pair.
            string xPath = "//binding[provider = '1' and (type = '5' or type = '6') and flags != '1' and (bindingclasses/bindingclass/class != 'DIGITAL_AUDIO_CLIENT' and bindingclasses/bindingclass/class != 'DIGITAL_AUDIO_SERVER')]";

            return this.GetDeviceBindings(deviceID, xPath);
        }

        internal Binding GetRoomBindingByDevice(int deviceID, string bindingClass)
        {
            // If several bindings match the class and RoomControl type, the first in document
            // order is used; none gives null.
            string xPath = String.Format("//binding[bindingclasses/bindingclass/class = '{0}' and type = '{1:d}']", bindingClass, BindingType.RoomControl);

            ArrayList list = this.GetDeviceBindings(deviceID, xPath);
            if (list.Count > 0)
            {
                return list[0] as Binding;
            }

            return null;
        }

        /// <summary>
        /// Returns a list of potential bindings whose flags are not set to not show in ui.
        /// </summary>
        public ArrayList GetVisibleDeviceBindings(SystemItem item)
        {
            // The format fills in 1, giving //binding[flags != '1'].
            string xPath = String.Format("//binding[flags != '{0}']", 1);

            ArrayList boundBindings = this.GetDeviceBindings(item.ID, xPath);

            // For a proxy, the linked protocol device's bindings are appended after the proxy's
            // own, using the same filter; a proxy with no protocol device returns only its own
            // bindings.
            if (item is ProxyDevice)
            {
                ProtocolDevice protocol = ((ProxyDevice)item).ProtocolDevice;
                if (protocol != null)
                {
                    ArrayList protocolBindings = this.GetDeviceBindings(protocol.ID, xPath);

                    boundBindings.AddRange(protocolBindings);
                }
            }

            return boundBindings;
        }

        public ArrayList GetDeviceControlBindings(SystemItem item)
        {
            // Selects consumer bindings of type 1 only, with no flags filter, unlike the
            // visible-bindings query.
            string xPath = "//binding[provider = '0' and type = '1']";

            ArrayList boundBindings = this.GetDeviceBindings(item.ID, xPath);

            // Uses the same proxy handling as GetVisibleDeviceBindings: the protocol device's
            // bindings follow the proxy's own.
            if (item is ProxyDevice)
            {
                ProtocolDevice protocol = ((ProxyDevice)item).ProtocolDevice;
                if (protocol != null)
                {
                    ArrayList protocolBindings = this.GetDeviceBindings(protocol.ID, xPath);

                    boundBindings.AddRange(protocolBindings);
                }
            }

            return boundBindings;
        }

        /// <summary>
        /// Returns Device objects, not bindings: one for each distinct provider device that offers
        /// the class.
        /// </summary>
        public ArrayList ProvidersFromBindingClass(string bindingClass)
        {
            ArrayList listDevices = new ArrayList();

            XmlDocument doc = this.GetBindingsByClassXml(bindingClass, true);
            if (doc != null)
            {
                // The path is relative to the document node, so it only matches when the root
                // element is bindings.
                foreach (XmlNode node in doc.SelectNodes("./bindings/binding/deviceid"))
                {
                    // Convert.ToInt32 throws on non-numeric text, and the exception leaves this
                    // method since it has no catch.
                    int id = Convert.ToInt32(node.InnerText);
                    Device device = C4System.ItemManager.DeviceFromID(id);
                    // IDs the item manager cannot resolve are skipped, and Contains keeps each
                    // device once even when it offers the class on several bindings.
                    if (device != null && !listDevices.Contains(device))
                    {
                        listDevices.Add(device);
                    }
                }
            }

            return listDevices;
        }

        /// <summary>
        /// Collects distinct devices that have a Video or Audio provider binding whose flags are
        /// not 1. Video devices come first, then audio devices not already listed.
        /// </summary>
        public ArrayList GetDevicesWithAVProviderBindings()
        {
            ArrayList listDevices = new ArrayList();

            try
            {
                // Selects the deviceid child of each matching binding, so the loops read device
                // IDs directly.
                string xPath = String.Format("//binding[flags != '{0}']/deviceid", 1);

                XmlDocument videoDoc = this.GetBindingsByTypeXml(BindingType.Video, true);
                if (videoDoc != null)
                {
                    foreach (XmlNode node in videoDoc.SelectNodes(xPath))
                    {
                        int deviceID = Convert.ToInt32(node.InnerText);
                        Device device = C4System.ItemManager.DeviceFromID(deviceID);
                        if (device != null && !listDevices.Contains(device))
                        {
                            listDevices.Add(device);
                        }
                    }
                }

                XmlDocument audioDoc = this.GetBindingsByTypeXml(BindingType.Audio, true);
                if (audioDoc != null)
                {
                    foreach (XmlNode node in audioDoc.SelectNodes(xPath))
                    {
                        int deviceID = Convert.ToInt32(node.InnerText);
                        Device device = C4System.ItemManager.DeviceFromID(deviceID);
                        if (device != null && !listDevices.Contains(device))
                        {
                            listDevices.Add(device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return listDevices;
        }

        /// <summary>
        /// Returns distinct Device objects for Audio provider bindings; unlike
        /// GetDevicesWithAVProviderBindings, no flags filter is applied.
        /// </summary>
        public ArrayList GetAudioProviderBindings()
        {
            ArrayList listDevices = new ArrayList();

            try
            {
                XmlDocument doc = this.GetBindingsByTypeXml(BindingType.Audio, true);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//binding/deviceid"))
                    {
                        int id = Convert.ToInt32(node.InnerText);
                        Device device = C4System.ItemManager.DeviceFromID(id);
                        if (device != null && !listDevices.Contains(device))
                        {
                            listDevices.Add(device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return listDevices;
        }

        /// <summary>
        /// Video counterpart of GetAudioProviderBindings, also without a flags filter.
        /// </summary>
        public ArrayList GetVideoProviderBindings()
        {
            ArrayList listDevices = new ArrayList();

            try
            {
                XmlDocument doc = this.GetBindingsByTypeXml(BindingType.Video, true);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes("//binding/deviceid"))
                    {
                        int id = Convert.ToInt32(node.InnerText);
                        Device device = C4System.ItemManager.DeviceFromID(id);
                        if (device != null && !listDevices.Contains(device))
                        {
                            listDevices.Add(device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return listDevices;
        }

        /// <summary>
        /// -1 means no device filter, so the overload returns matching bindings of every device.
        /// </summary>
        public ArrayList GetProviderBindingsByClass(String className)
        {
            return this.GetProviderBindingsByClass(-1, className);
        }

        public ArrayList GetProviderBindingsByClass(int deviceID, String className)
        {
            ArrayList list = new ArrayList();

            try
            {
                XmlDocument doc = this.GetBindingsByClassXml(className, true);
                if (doc != null)
                {
                    string xPath;
                    // Example: deviceID 12 builds //binding[deviceid = '12' and flags != '1']; -1
                    // leaves only the flags test.
                    if (deviceID != -1)
                    {
                        xPath = String.Format("//binding[deviceid = '{0}' and flags != '{1}']", deviceID, 1);
                    }
                    else
                    {
                        xPath = String.Format("//binding[flags != '{0}']", 1);
                    }


                    foreach (XmlNode node in doc.SelectNodes(xPath))
                    {
                        // Every node becomes a provider binding because the controller was asked
                        // for the provider side; no provider flag is read here.
                        ProviderBinding providerBinding = new ProviderBinding();
                        providerBinding.FromXml(node);
                        list.Add(providerBinding);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Consumer-side counterpart of GetProviderBindingsByClass, with the same -1 convention.
        /// </summary>
        public ArrayList GetConsumerBindingsByClass(String className)
        {
            return this.GetConsumerBindingsByClass(-1, className);
        }

        public ArrayList GetConsumerBindingsByClass(int deviceID, String className)
        {
            ArrayList list = new ArrayList();

            try
            {
                XmlDocument doc = this.GetBindingsByClassXml(className, false);
                if (doc != null)
                {
                    string xPath;
                    if (deviceID != -1)
                    {
                        xPath = String.Format("//binding[deviceid = '{0}' and flags != '{1}']", deviceID, 1);
                    }
                    else
                    {
                        xPath = String.Format("//binding[flags != '{0}']", 1);
                    }


                    foreach (XmlNode node in doc.SelectNodes(xPath))
                    {
                        ConsumerBinding consumerBinding = new ConsumerBinding();
                        consumerBinding.FromXml(node);
                        list.Add(consumerBinding);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Returns consumer bindings of Control type across all devices, skipping those with flags
        /// 1.
        /// </summary>
        public ArrayList GetConsumerControlBindings()
        {
            ArrayList list = new ArrayList();

            try
            {
                String xPath = string.Format("//binding[flags != '{0}']", 1);

                XmlDocument doc = this.GetBindingsByTypeXml(BindingType.Control, false);
                if (doc != null)
                {
                    foreach (XmlNode node in doc.SelectNodes(xPath))
                    {
                        Binding binding = new ConsumerBinding();
                        binding.FromXml(node);
                        list.Add(binding);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// The device acts as provider and the room as consumer. The device's room-control binding
        /// of the class is looked up first. A null device does nothing, and a device without such a
        /// binding only logs a warning.
        /// </summary>
        public void SetRoomDeviceBinding(int RoomID, int bindingID, Device device, String bindingClass)
        {
            if (device != null)
            {
                Binding bind = this.GetRoomBindingByDevice(device.ID, bindingClass);
                if (bind != null)
                {
                    this.C4System.Controller.AddBinding(device.ID, bind.ID, RoomID, bindingID, bindingClass);
                }
                else
                {
                    Quasario.Client.BindingManager.log.Warn(string.Format("Could not find binding of class '{0}' for device '{1}.'", bindingClass, device.Name));
                }
            }
        }

        /// <summary>
        /// Skips the lookup and binds the given provider binding directly; binding must not be
        /// null, because its DeviceID and ID are read at once.
        /// </summary>
        public void SetRoomDeviceBinding(int RoomID, int bindingID, ProviderBinding binding, String bindingClass)
        {
            this.C4System.Controller.AddBinding(binding.DeviceID, binding.ID, RoomID, bindingID, bindingClass);
        }

        /// <summary>
        /// Reads the room's bindings and follows the bound providers of the given room binding.
        /// Each bound entry overwrites the previous result, so the device of the last entry is
        /// returned. The result is null when there is no entry or its ID does not resolve.
        /// </summary>
        public Device GetRoomDeviceBindingByID(int RoomID, int bindingID)
        {
            Device device = null;

            try
            {
                string xml = this.C4System.Controller.GetBindingsByDevice(RoomID);
                XmlDocument doc = XmlConvert.CreateDocument(xml);

                if (doc != null)
                {
                    string xpath = string.Format("//binding[bindingid = '{0}']/boundprovider/bound", bindingID);
                    foreach (XmlNode node in doc.SelectNodes(xpath))
                    {
                        // Each bound entry must have a deviceid element; without it the access
                        // throws and the exception is rethrown.
                        int deviceID = Convert.ToInt32(node["deviceid"].InnerText);
                        device = this.C4System.ItemManager.DeviceFromID(deviceID);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return device;
        }

        /// <summary>
        /// Links a protocol device, as provider, to a proxy device, as consumer, through their
        /// proxy-type bindings. Only the proxy's first proxy binding is used. The protocol device's
        /// bindings are scanned for one whose first class equals that binding's first class.
        /// </summary>
        internal void ProxyBindDevices(int proxyID, int protocolID, ProxyRef proxyRef)
        {
            ArrayList proxyList = GetProxyBindingsByDevice(proxyID);
            ArrayList protoList = GetProxyBindingsByDevice(protocolID);
            if (proxyList.Count > 0 && protoList.Count > 0)
            {
                Binding proxy = proxyList[0] as Binding;

                bool proxyBound = false; // there may be more than one binding of the same type
                foreach (Binding protocol in protoList)
                {
                    if (proxy.Classes[0] == protocol.Classes[0])
                    {
                        // A BindingID of 0 accepts the first class match; any other value requires
                        // that exact protocol binding ID. Example: with protocol bindings 3 then 4
                        // both matching, BindingID 4 binds 4, while BindingID 0 binds 3.
                        if (proxyRef.BindingID == protocol.ID || proxyRef.BindingID == 0)
                        {
                            this.C4System.Controller.AddBinding(protocolID, protocol.ID, proxyID, proxy.ID, proxy.Classes[0]);
                            proxyBound = true;
                            // Stops after the first link so only one binding is made.
                            break;
                        }
                    }
                }

                if (!proxyBound)
                {
                    Quasario.Client.BindingManager.log.Warn(string.Format("Cannot proxy bind {0}", proxy.Classes[0]));
                }
            }
            else
            {
                // Each device that lacks a proxy binding gets its own warning, so both can be
                // logged.
                if (proxyList.Count == 0)
                {
                    Quasario.Client.BindingManager.log.Warn(string.Format("Device with id: {0} has no proxy binding.", proxyID));
                }
                if (protoList.Count == 0)
                {
                    Quasario.Client.BindingManager.log.Warn(string.Format("Device with id: {0} has no proxy binding.", protocolID));
                }
            }
        }

        /// <summary>
        /// Returns every network binding of the given address type, in document order.
        /// </summary>
        public ArrayList GetNetworkBindings(AddressType type)
        {
            ArrayList list = new ArrayList();

            try
            {
                string xml = this.C4System.Controller.GetNetworkBindings((int)type);
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {

                    foreach (XmlNode node in doc.SelectNodes("//networkbinding"))
                    {
                        NetworkBinding binding = new NetworkBinding();
                        binding.FromXml(node);
                        list.Add(binding);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Turns the first networkbinding node of the reply into an object, or returns null when no
        /// document or node comes back.
        /// </summary>
        public NetworkBinding GetNetworkBinding(int deviceID, int bindingID)
        {

            NetworkBinding network = null;

            try
            {
                string xml = C4System.Controller.GetNetworkBinding(deviceID, bindingID);
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    XmlNode node = doc.SelectSingleNode("//networkbinding");
                    if (node != null)
                    {
                        network = new NetworkBinding();
                        network.FromXml(node);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return network;
        }

        /// <summary>
        /// Gets all the network bindings for the device specified
        /// </summary>
        public ArrayList GetNetworkBindingsByDevice(Device device)
        {

            int id;

            // For a proxy, the network bindings are read from its protocol device, falling back to
            // the proxy's own ID when none is linked.
            if (device is ProxyDevice)
            {
                ProtocolDevice protocol = ((ProxyDevice)device).ProtocolDevice;

                id = protocol != null ? protocol.ID : device.ID;
            }
            else
            {
                id = device.ID;
            }

            return this.GetNetworkBindingsByDevice(id);
        }

        /// <summary>
        /// Only the first networkbinding node is read, so the list holds at most one entry even if
        /// the reply contains several.
        /// </summary>
        public ArrayList GetNetworkBindingsByDevice(int deviceID)
        {

            ArrayList list = new ArrayList();

            try
            {
                string xml = this.C4System.Controller.GetNetworkBindingByDevice(deviceID);
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    XmlNode node = doc.SelectSingleNode("//networkbinding");
                    if (node != null)
                    {
                        NetworkBinding network = new NetworkBinding();
                        network.FromXml(node);
                        list.Add(network);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Registers the address on the protocol device behind a proxy when one exists, but passes
        /// the item's own DeviceType, so a proxy's type goes with the protocol device's ID.
        /// </summary>
        public void AddNetworkBinding(SystemItem item, int bindingId, AddressType type, string address)
        {
            try
            {
                int deviceId = item.ID;

                if (item is ProxyDevice)
                {
                    ProxyDevice proxy = item as ProxyDevice;

                    if (proxy.ProtocolDevice != null)
                    {
                        deviceId = proxy.ProtocolDevice.ID;
                    }
                }

                C4System.Controller.AddNetworkBinding(deviceId, bindingId, (int)type, address, item.DeviceType);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

        }

        public void RemoveNetworkBinding(int deviceID, int networkBindingId)
        {
            try
            {
                C4System.Controller.RemoveNetworkBinding(deviceID, networkBindingId);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

        }

        /// <summary>
        /// Builds a table of connections keyed by connection ID; a later node with the same ID
        /// replaces the earlier one.
        /// </summary>
        public Hashtable GetNetworkConnections()
        {

            Hashtable list = new Hashtable();

            try
            {
                string xml = this.C4System.Controller.GetNetworkConnections();
                IPAddress localAddress = C4System.Instance.Controller.GetLocalAddress();

                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {

                    foreach (XmlNode node in doc.SelectNodes("//connection"))
                    {
                        // The device ID is read from an attribute here, unlike the deviceid
                        // elements in binding XML.
                        int deviceID = XmlConvert.ToInt32(node.Attributes["deviceid"]);
                        // A deviceid of -1 marks a connection with no device; it is stored without
                        // resolving a Device or rewriting its address.
                        if (deviceID != -1)
                        {
                            Device device = this.C4System.ItemManager.DeviceFromID(deviceID);
                            Connection connection = new Connection();
                            connection.FromXml(node);

                            IPAddress ip;
                            if (connection.Address != null && IPAddress.TryParse(connection.Address, out ip) && IPAddress.IsLoopback(ip) && localAddress != null)
                            {
                                connection.Address = localAddress.ToString();
                            }

                            // A protocol device with proxies is presented through its first proxy;
                            // otherwise the resolved device is used as is, which is null when the
                            // ID is unknown.
                            ProtocolDevice protocol = device as ProtocolDevice;
                            if (protocol != null && protocol.Proxies.Count > 0)
                            {
                                connection.Device = protocol.Proxies[0];
                            }
                            else
                            {
                                connection.Device = device;
                            }

                            list[connection.ID] = connection;
                        }
                        else
                        {
                            Connection connection = new Connection();
                            connection.FromXml(node);

                            list[connection.ID] = connection;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Applies the same proxy-to-protocol ID redirection as AddNetworkBinding before asking the
        /// controller to identify the device.
        /// </summary>
        public void IdentifyDevice(SystemItem item, int bindingid)
        {
            try
            {
                int deviceId = item.ID;

                if (item is ProxyDevice)
                {
                    ProxyDevice proxy = item as ProxyDevice;

                    if (proxy.ProtocolDevice != null)
                    {
                        deviceId = proxy.ProtocolDevice.ID;
                    }
                }

                C4System.Controller.IdentifyDevice(deviceId, item.DeviceType, bindingid);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                throw ex;
            }
        }

        public void CancelIdentify()
        {
            C4System.Controller.CancelIdentify();
        }

        public void AllowZigBeeJoin(int idZserver)
        {
            C4System.Controller.AllowZigBeeJoin(idZserver);
        }

        /// <summary>
        /// Passes joinTimeout through unchanged; the other overload sends no timeout.
        /// </summary>
        public void AllowZigBeeJoin(int idZserver, int joinTimeout)
        {
            C4System.Controller.AllowZigBeeJoin(idZserver, joinTimeout);
        }

        /// <summary>
        /// Handles four notification names and ignores all others. For binding changes, the params
        /// name the consumer and provider sides. Each side's binding is re-read with GetBinding and
        /// fired separately, so one notification can raise two events, or none when both lookups
        /// return null. Exceptions from the lookups propagate out of the handler.
        /// </summary>
        private void OnControllerNotification(string name, string xml)
        {
            if (name == "OnBindingAdded" || name == "OnBindingRemoved")
            {

                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'iddeviceconsumer']"));
                    int bindingID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idbindingconsumer']"));
                    Binding binding = this.GetBinding(deviceID, bindingID);
                    if (binding != null)
                    {
                        this.C4System.FireBindingChanged(binding);
                    }

                    deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'iddeviceprovider']"));
                    bindingID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idbindingprovider']"));
                    binding = this.GetBinding(deviceID, bindingID);
                    if (binding != null)
                    {
                        this.C4System.FireBindingChanged(binding);
                    }
                }
            }
            else if (name == "OnNetworkBindingAdded" || name == "OnNetworkBindingRemoved")
            {
                XmlDocument doc = XmlConvert.CreateDocument(xml);
                if (doc != null)
                {
                    // A network binding change is re-read through GetNetworkBinding and fired once
                    // when found.
                    int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'iddevice']"));
                    int bindingID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name = 'idbinding']"));
                    NetworkBinding network = this.GetNetworkBinding(deviceID, bindingID);
                    if (network != null)
                    {
                        this.C4System.FireNetworkBindingChanged(network);
                    }
                }
            }
        }

        /// <summary>
        /// One logger shared by all instances, named after this class's type.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
