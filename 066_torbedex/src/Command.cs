/*
 * Declares a public enum whose only member, BUTTON_PRESS, has the value zero.
 */
namespace torbedex {
    using Quasario;
    using Quasario.Common;
    #pragma warning disable 1591
    public enum Command {
        
        BUTTON_PRESS = 0,
    }
}
