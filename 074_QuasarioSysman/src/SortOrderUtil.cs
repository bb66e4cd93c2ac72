/*
 * Declares a callback for passing on a device's text output, and the kinds of sort.
 */
namespace Quasario.Sysman
{
	public delegate void OutputChangedEventHandler(
		HardwareDevice device, string output);
	
	public enum SortType {Alpha, Numeric, Date};
}
