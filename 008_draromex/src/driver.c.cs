/*
 * Declares shared enums and two callback signatures: one passes a Property tag with an untyped
 * value, the other passes three contact flags and two temperature strings.
 */
using System.Windows.Forms;
using System.Xml; // For XmlNode
using System.Xml.Serialization; // for XmlSerializerNamespaces

using Quasario;


namespace draromex
{
    /// <summary>
    /// This is a delegate for properties.
    /// </summary>
    public delegate void EventHandlerProperty(Property prop, object val);

    /// <summary>
    /// Members take implicit values 0 through 6 in declaration order, so reordering them changes
    /// their numeric values.
    /// </summary>
    public enum Property
    {
        network_channel
        ,
        network_gateway
        ,
        firmware_version
        ,
        mac_address
        ,
        parameters
        ,
        status
        ,
        reflash
    }

    /// <summary>
    /// This is the delegate for the events for RFM
    /// </summary>
    public delegate void StatusChangedHandler(bool Contact1, bool Contact2, bool Contact3, string Temperature0, string Temperature1);

    enum ControlConnection
    {
        /// <summary>
        /// Numbering starts at 1, so a default (zero) ControlConnection matches no named member.
        /// </summary>
        CONTACT_SENSOR_1 = 1,
        CONTACT_SENSOR_2 = 2,
        CONTACT_SENSOR_3 = 3
    }

    public enum PowerOn
    {
        Restore,
        Open,
        Close
    }
    public enum TrueFalse
    {
        /// <summary>
        /// Implicit values make False 0 and True 1.
        /// </summary>
        False,
        True
    }
    public enum TemperatureScale
    {
        Fahrenheit,
        Celsius
    }

    enum EventOffset
    {
        /// <summary>
        /// Values are explicit and not contiguous: the PIR variants sit at 10 and 11, so 2 through
        /// 9 match no member.
        /// </summary>
        EVENT_ID_BATTERY_LOW = 0,
        EVENT_ID_BATTERY_CRITICAL = 1,
        EVENT_ID_BATTERY_LOW_PIR = 10,
        EVENT_ID_BATTERY_CRITICAL_PIR = 11,
    };
}
