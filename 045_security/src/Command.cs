/*
 * Commands the security controls build; cast to int for DriverCommand.
 */
namespace security
{
	public enum Command
	{
		ARM_HOME,		
		ARM_AWAY,
		BUTTON_PRESS
	}
}
