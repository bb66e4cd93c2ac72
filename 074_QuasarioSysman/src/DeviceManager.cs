/*
 * Declares the states a hardware device can be in and the callback signature used to report a
 * change of state.
 */
using System.Windows.Forms;

namespace Quasario.Sysman
{
	public enum DeviceState { Disconnected, Connected, Updating, Validating, Rebooting, UpdateCompleted};
	public delegate void DeviceStateChangedEventHandler(
		HardwareDevice device, DeviceState state);
}
