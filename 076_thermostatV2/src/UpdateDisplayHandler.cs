/*
 * Parameterless callback type of the driver's UpdateDisplay event.
 */
using thermostatV2;
using Quasario;

namespace thermostatV2
{
    public delegate void UpdateDisplayHandler();
}
