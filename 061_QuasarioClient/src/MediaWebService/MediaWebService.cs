#pragma warning disable 1591

namespace Quasario.Client.MediaWebService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public enum LineupType {
        
        /// <remarks/>
        OFF_AIR_BROADCAST,
        
        /// <remarks/>
        CABLE,
        
        /// <remarks/>
        SATELLITE_VIDEO,
        
        /// <remarks/>
        SATELLITE_AUDIO,
        
        /// <remarks/>
        AM,
        
        /// <remarks/>
        FM,
        
        /// <remarks/>
        DIRECTV,
        
        /// <remarks/>
        DISH,
        
        /// <remarks/>
        XM,
        
        /// <remarks/>
        SIRIUS,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.quasario.com/media/v1_0")]
    public enum ExactMatchOptions {
        
        /// <remarks/>
        ALL,
        
        /// <remarks/>
        PREFERRED,
        
        /// <remarks/>
        REQUIRED,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        ExactMatch = PREFERRED,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        SimilarMatch = ALL,
    }
}

#pragma warning restore 1591
