#pragma warning disable 1591

namespace Quasario.Client.LocationService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.312")]
    public delegate void FindLocationCompletedEventHandler(object sender, FindLocationCompletedEventArgs e);
}

#pragma warning restore 1591
