/*
 * Declares the property identifiers, a handler type that reports which property changed and
 * whether the driver raised the change, and a connection enum.
 */
using System.Windows.Forms;

namespace amp3_ip_quasario 
{
    public delegate void EventHandlerProperty(Property prop, bool fromDriver);

    public enum Property
    {
        NOT_DEFINED = 0,
        INPUT_LOCKED_STATE,
        VOLUME_CURVE_TYPE,
        EQ_SETTINGS,
        VOLUME_MAX_LEVEL,
        SHELF_EQ_SETTINGS,
        ROOM_BINDING_NAME,
        FIRMWARE_VERSION,
        GREEN_MODE_ENABLED
    }

    enum ProxyConnection
    {
        AVSWITCH = 5001
    }
}
