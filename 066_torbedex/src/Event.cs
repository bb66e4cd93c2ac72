/*
 * Declares fourteen public event codes, numbered one through fourteen, and a delegate that pairs
 * one code with a string value.
 */
namespace torbedex {
    using Quasario;
    using Quasario.Common;
    
    /// <summary>
    /// Handlers get the event code plus its payload, and the payload is always a string, whatever
    /// the event.
    /// </summary>
    public delegate void EventHandlerEvent(Event e, string val);
    #pragma warning disable 1591
    public enum Event {
        
        NumZones = 1,
        
        DebugText = 2,
        
        RecvError = 3,
        
        SerialDebug = 4,
        
        Display = 5,
        
        AutoSetup = 6,
        
        NumStats = 7,
        
        RefreshTimerRate = 8,
        
        ScaleChanged = 9,
        
        MacroList = 10,
        
        Done = 11,
        
        ValidDummy = 12,
        
        Model = 13,
        
        NumSensors = 14,
    }
}
