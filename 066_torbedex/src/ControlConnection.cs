/*
 * Declares an internal enum with one connection kind, RS_232, valued one.
 */
namespace torbedex {
    using Quasario;
    using Quasario.Common;
    #pragma warning disable 1591
    internal enum ControlConnection {
        
        RS_232 = 1,
    }
}
