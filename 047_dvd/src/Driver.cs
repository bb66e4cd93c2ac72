/*
 * Declares the DVD player proxy's programming items. The constructor fills Commands, Conditionals
 * and Events, keying each entry by the int value of its Command, Conditional or Event member.
 * Commands and conditionals take their name from the member's ToString, while events use fixed
 * display names.
 */
using System;
using Quasario.Common.Driver;

namespace dvd
{
	/// <summary>
	/// The DVD player proxy: its commands, conditionals and events, which the Designer lists in the
	/// default panels. Its connections are in dvd.c4i.
	/// </summary>
	public class Driver : ProxyBase
	{
		/// <summary>
		/// Every entry is added here in the order written, so the lists are complete as soon as the
		/// proxy is constructed.
		/// </summary>
		public Driver() : base("13", "DVD", "dvd")
		{
			// The id and the name both come from the same member, so renaming a Command member
			// changes the command's registered name but not its id.
			Commands.Add(new DriverCommand((int) Command.ON, Command.ON.ToString(), "Turn on the NAME"));
			Commands.Add(new DriverCommand((int) Command.OFF, Command.OFF.ToString(), "Turn off the NAME"));
			Commands.Add(new DriverCommand((int) Command.PLAY, Command.PLAY.ToString(), "Start playing on the NAME"));
			Commands.Add(new DriverCommand((int) Command.STOP, Command.STOP.ToString(), "Stop the NAME"));
			Commands.Add(new DriverCommand((int) Command.PAUSE, Command.PAUSE.ToString(), "Pause the NAME"));
			Commands.Add(new DriverCommand((int) Command.SKIP_FWD, Command.SKIP_FWD.ToString(), "Skip forward on the NAME"));
			Commands.Add(new DriverCommand((int) Command.SKIP_REV, Command.SKIP_REV.ToString(), "Skip reverse on the NAME"));
			Commands.Add(new DriverCommand((int) Command.SCAN_FWD, Command.SCAN_FWD.ToString(), "Scan forward on the NAME"));
			Commands.Add(new DriverCommand((int) Command.SCAN_REV, Command.SCAN_REV.ToString(), "Scan reverse on the NAME"));
			Commands.Add(new DriverCommand((int) Command.OPEN_CLOSE, Command.OPEN_CLOSE.ToString(), "Open or close the tray on the NAME"));
			Commands.Add(new DriverCommand((int) Command.MENU, Command.MENU.ToString(), "Display menu on the NAME"));
			Commands.Add(new DriverCommand((int) Command.UP, Command.UP.ToString(), "Push up on the NAME"));
			Commands.Add(new DriverCommand((int) Command.DOWN, Command.DOWN.ToString(), "Push down on the NAME"));
			Commands.Add(new DriverCommand((int) Command.LEFT, Command.LEFT.ToString(), "Push left on the NAME"));
			Commands.Add(new DriverCommand((int) Command.RIGHT, Command.RIGHT.ToString(), "Push right on the NAME"));
			Commands.Add(new DriverCommand((int) Command.ENTER, Command.ENTER.ToString(), "Push enter on the NAME"));
			// GO_TO_TRACK takes a track number, which the list panels cannot give; as in the VCR it is not offered.
			for (Command digit = Command.NUMBER_0; digit <= Command.NUMBER_9; digit++)
			{
				// The loop steps the enum from NUMBER_0 to NUMBER_9, so it depends on the ten
				// digit members being consecutive. The digit shown is the offset from NUMBER_0, so
				// NUMBER_7 gives "Enter '7' on the NAME".
				Commands.Add(new DriverCommand((int) digit, digit.ToString(), "Enter '" + (digit - Command.NUMBER_0) + "' on the NAME"));
			}
			Commands.Add(new DriverCommand((int) Command.STAR, Command.STAR.ToString(), "Enter '*' star on the NAME"));
			Commands.Add(new DriverCommand((int) Command.POUND, Command.POUND.ToString(), "Enter '#' pound on the NAME"));
			Commands.Add(new DriverCommand((int) Command.DASH, Command.DASH.ToString(), "Enter '-' dash on the NAME"));

			// Only the on and off states are offered as conditionals.
			Conditionals.Add(new DriverConditional((int) Conditional.IS_ON, Conditional.IS_ON.ToString(), "NAME is on"));
			Conditionals.Add(new DriverConditional((int) Conditional.IS_OFF, Conditional.IS_OFF.ToString(), "NAME is off"));

			// Event names are literal strings rather than ToString, so they stay readable ("Track
			// Changed") and do not follow renames of Event members.
			Events.Add(new DriverEvent((int) Event.ON, "On", "When NAME turns on"));
			Events.Add(new DriverEvent((int) Event.OFF, "Off", "When NAME turns off"));
			Events.Add(new DriverEvent((int) Event.PLAY, "Play", "When NAME plays"));
			Events.Add(new DriverEvent((int) Event.STOP, "Stop", "When NAME stops"));
			Events.Add(new DriverEvent((int) Event.PAUSE, "Pause", "When NAME pauses"));
			Events.Add(new DriverEvent((int) Event.TRACK_CHANGED, "Track Changed", "When the track changes on the NAME"));
		}
	}
}
