namespace Quasario.Client.DriverWebService {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// SOAP client for the online driver catalogue: proxy types, manufacturers, a paged device
    /// search and the download of one driver's XML.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DriversSoap", Namespace="http://services.quasario.com/drivers/v2_0")]
    public class Drivers : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint comes from application settings, so a different service address is set
        /// there.
        /// </summary>
        public Drivers() {
            this.Url = global::Quasario.Client.Properties.Settings.Default.Client_DriverWebService_Drivers;
        }
        
        /// <summary>
        /// The SOAP action and namespaces must match the service's binding. In wrapped literal
        /// style, parameter names become request element names, so renaming Proxy changes the
        /// request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/drivers/v2_0/GetProxies", RequestNamespace="http://services.quasario.com/drivers/v2_0", ResponseNamespace="http://services.quasario.com/drivers/v2_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProxyResult GetProxies() {
            // Invoke returns the call's return value first, followed by any out values.
            object[] results = this.Invoke("GetProxies", new object[0]);
            return ((ProxyResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/drivers/v2_0/GetManufacturersByProxy", RequestNamespace="http://services.quasario.com/drivers/v2_0", ResponseNamespace="http://services.quasario.com/drivers/v2_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ManufacturerResult GetManufacturersByProxy(string Proxy) {
            object[] results = this.Invoke("GetManufacturersByProxy", new object[] {
                        Proxy});
            return ((ManufacturerResult)(results[0]));
        }
        
        /// <summary>
        /// StartRecord and MaxRecords page through the matches.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/drivers/v2_0/GetDevicesList", RequestNamespace="http://services.quasario.com/drivers/v2_0", ResponseNamespace="http://services.quasario.com/drivers/v2_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DeviceListResult GetDevicesList(string Proxy, string Manufacturer, string Model, int StartRecord, int MaxRecords) {
            // Array order must match the parameter order the service expects.
            object[] results = this.Invoke("GetDevicesList", new object[] {
                        Proxy,
                        Manufacturer,
                        Model,
                        StartRecord,
                        MaxRecords});
            return ((DeviceListResult)(results[0]));
        }
        
        /// <summary>
        /// The non-blocking form of GetDevicesList. EndGetDevicesList returns its result, or throws
        /// the error the call ended with.
        /// </summary>
        public System.IAsyncResult BeginGetDevicesList(string Proxy, string Manufacturer, string Model, int StartRecord, int MaxRecords, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDevicesList", new object[] {
                        Proxy,
                        Manufacturer,
                        Model,
                        StartRecord,
                        MaxRecords}, callback, asyncState);
        }
        
        public DeviceListResult EndGetDevicesList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DeviceListResult)(results[0]));
        }
        
        /// <summary>
        /// Filename is a Device.Filename from an earlier search.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/drivers/v2_0/GetDeviceData", RequestNamespace="http://services.quasario.com/drivers/v2_0", ResponseNamespace="http://services.quasario.com/drivers/v2_0", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DeviceDataResult GetDeviceData(string Filename) {
            object[] results = this.Invoke("GetDeviceData", new object[] {
                        Filename});
            return ((DeviceDataResult)(results[0]));
        }
        
        /// <summary>
        /// The non-blocking form of GetDeviceData, finished by EndGetDeviceData.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceData(string Filename, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDeviceData", new object[] {
                        Filename}, callback, asyncState);
        }
        
        public DeviceDataResult EndGetDeviceData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DeviceDataResult)(results[0]));
        }
    }
    
    /// <summary>
    /// The namespace and field names must match the service's response elements. When an element is
    /// absent, XmlSerializer leaves the field null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/drivers/v2_0")]
    public class ProxyResult {
        /// <summary>
        /// Null when the response holds no proxies, rather than an empty array.
        /// </summary>
        public string[] Proxies;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/drivers/v2_0")]
    public class ManufacturerResult {
        public string[] Manufacturers;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/drivers/v2_0")]
    public class DeviceListResult {
        /// <summary>
        /// Null when the response holds no devices; one page is at most MaxRecords entries.
        /// </summary>
        public Device[] Devices;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/drivers/v2_0")]
    public class DeviceDataResult {
        /// <summary>
        /// The driver's .c4i XML as text.
        /// </summary>
        public string DeviceData;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/drivers/v2_0")]
    public class Device {
        /// <summary>
        /// The value GetDeviceData takes to download this driver.
        /// </summary>
        public string Filename;
        
        public string Proxy;
        
        public string Model;
        
        public string Manufacturer;
        
        public string Creator;
        
        /// <summary>
        /// The dates stay strings, exactly as the service sends them.
        /// </summary>
        public string CreatedDate;
        
        public string ModifiedDate;
        
        public string Completeness;
        
        public string Controllability;
        
        public string Documentation;
        
        public string DriverStatus;
    }
    
    /// <summary>
    /// Base of the completed-event arguments: Result rethrows the call's error, if any.
    /// </summary>
    public abstract class DriversCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal DriversCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        protected object FirstResult {
            get {
                // Throws TargetInvocationException, wrapping the call's error, if the call failed.
                // Throws InvalidOperationException if the call was cancelled. Otherwise the first
                // result is the return value.
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }
    
    public class GetDeviceDataByIdCompletedEventArgs : DriversCompletedEventArgs {
        internal GetDeviceDataByIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
        /// <summary>
        /// Result follows the same rules as FirstResult, so reading it after a failed call throws.
        /// </summary>
        public DeviceDataResult Result { get { return ((DeviceDataResult)(this.FirstResult)); } }
    }
    
    public class GetDeviceDataCompletedEventArgs : DriversCompletedEventArgs {
        internal GetDeviceDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
        public DeviceDataResult Result { get { return ((DeviceDataResult)(this.FirstResult)); } }
    }
    
    public class GetDevicesListCompletedEventArgs : DriversCompletedEventArgs {
        internal GetDevicesListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
        public DeviceListResult Result { get { return ((DeviceListResult)(this.FirstResult)); } }
    }
    
    public class GetManufacturersByProxyCompletedEventArgs : DriversCompletedEventArgs {
        internal GetManufacturersByProxyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
        public ManufacturerResult Result { get { return ((ManufacturerResult)(this.FirstResult)); } }
    }
    
    public class GetManufacturersCompletedEventArgs : DriversCompletedEventArgs {
        internal GetManufacturersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
        public ManufacturerResult Result { get { return ((ManufacturerResult)(this.FirstResult)); } }
    }
    
    public class GetProxiesCompletedEventArgs : DriversCompletedEventArgs {
        internal GetProxiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
        public ProxyResult Result { get { return ((ProxyResult)(this.FirstResult)); } }
    }
}
