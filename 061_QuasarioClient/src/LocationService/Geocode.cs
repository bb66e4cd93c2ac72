namespace Quasario.Client.LocationService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.312")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GeocodeSoap", Namespace="http://services.quasario.com/")]
    public class Geocode : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback FindLocationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public Geocode() {
            this.Url = global::Quasario.Client.Properties.Settings.Default.Client_LocationService_Geocode;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event FindLocationCompletedEventHandler FindLocationCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.quasario.com/FindLocation", RequestNamespace="http://services.quasario.com/", ResponseNamespace="http://services.quasario.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string FindLocation(string location) {
            object[] results = this.Invoke("FindLocation", new object[] {
                        location});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginFindLocation(string location, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FindLocation", new object[] {
                        location}, callback, asyncState);
        }
        
        public string EndFindLocation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void FindLocationAsync(string location) {
            this.FindLocationAsync(location, null);
        }
        
        public void FindLocationAsync(string location, object userState) {
            if ((this.FindLocationOperationCompleted == null)) {
                this.FindLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindLocationOperationCompleted);
            }
            this.InvokeAsync("FindLocation", new object[] {
                        location}, this.FindLocationOperationCompleted, userState);
        }
        
        private void OnFindLocationOperationCompleted(object arg) {
            if ((this.FindLocationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FindLocationCompleted(this, new FindLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.312")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FindLocationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal FindLocationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
