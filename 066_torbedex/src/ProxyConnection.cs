/*
 * Declares an internal enum whose one member, SECURITYSYSTEM, holds the value 5001.
 */
namespace torbedex {
    using Quasario;
    using Quasario.Common;
    #pragma warning disable 1591
    internal enum ProxyConnection {
        
        SECURITYSYSTEM = 5001,
    }
}
