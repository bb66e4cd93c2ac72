/*
 * Lists the thermostat's commands, conditions and change events as enums. Command counts from 0 in
 * declaration order, Conditional runs 1 to 9 and Event runs 100 to 108.
 */
using thermostatV2;

namespace thermostatV2
{
    /// <summary>
    /// Members are numbered 0 to 10 by position, so inserting one renumbers every member after it.
    /// </summary>
    public enum Command
    {
        SET_SCALE,
        SET_SETPOINT_HEAT,
        SET_SETPOINT_COOL,
        SET_MODE_HVAC,
        SET_MODE_FAN,
        SET_MODE_HOLD,
        SET_BUTTONS_LOCK,
        SET_VACATION_MODE,
        SET_VAC_SETPOINT_HEAT,
        SET_VAC_SETPOINT_COOL,
        SET_REMOTE_SENSOR,
    };

    public enum Conditional
    {
        IF_TEMPERATURE = 1,
        IF_HEAT_SETPOINT = 2,
        IF_COOL_SETPOINT = 3,
        IF_HVAC_MODE = 4,
        IF_FAN_MODE = 5,
        IF_HOLD_MODE = 6,
        IF_HVAC_STATE = 7,
        IF_FAN_STATE = 8,
        IF_VACATION_MODE = 9,
    };

    public enum Event
    {
        TEMPERATURE_CHANGED = 100,
        HEAT_SETPOINT_CHANGED = 101,
        COOL_SETPOINT_CHANGED = 102,
        HVACMODE_CHANGED = 103,
        FANMODE_CHANGED = 104,
        HOLDMODE_CHANGED = 105,
        HVAC_STATE_CHANGED = 106,
        FAN_STATE_CHANGED = 107,
        VACATION_MODE_CHANGED = 108
    };
}
