/*
 * Translates a user-facing button label, plus a press type for some buttons, into three values: a
 * numeric command code, a command name string and an event number. The constructor does all the
 * work. Its outer switch matches the label, and for repeatable buttons a nested switch on the
 * press type picks the string and event. The results are stored in public fields that callers read
 * after construction. A label that matches no case yields the sentinel values -1, "" and -1.
 */
namespace roomdevice
{
	/// <summary>
	/// Holds one translated command; nothing happens after the constructor returns, and the fields
	/// can be reassigned by any caller.
	/// </summary>
	public class TranslatedUserToRoomCommand
	{
		// Variables
		public int commandId;
		/// <summary>
		/// The command name, which often differs from the label (for example "Select" gives
		/// "ENTER"). It is empty for an unrecognised label.
		/// </summary>
		public string commandString;
		/// <summary>
		/// The event number. Each label and press-type combination handled below gets a different
		/// value, so this is the field that tells every outcome apart. It is -1 for an unrecognised
		/// label.
		/// </summary>
		public int eventId;

		/// <summary>
		/// The type argument is read only by the volume, page, channel, navigate, rewind and
		/// forward cases; every other label ignores it. The userCommand argument must match a case
		/// label exactly.
		/// </summary>
		public TranslatedUserToRoomCommand(CommandButtonId type, string userCommand)
		{
			// The string switch uses exact, case-sensitive comparison, so "pip" or "Volume Up"
			// fall to default. A null userCommand matches no case and also reaches default.
			switch (userCommand)
			{
				// -------------------  Buttons Section  ----------------------
				case "PIP":
				{
					commandId = 153;
					commandString = "PIP";
					eventId = 2001;
					break;
				}
				case "Menu":
				{
					commandId = 108;
					commandString = "MENU";
					eventId = 2002;
					break;
				}
				case "Mute toggle":
				{
					commandId = 139;
					commandString = "MUTE_TOGGLE";
					eventId = 2003;
					break;
				}
				case "Mute on":
				{
					commandId = 137;
					commandString = "MUTE_ON";
					eventId = 2004;
					break;
				}
				case "Mute off":
				{
					commandId = 138;
					commandString = "MUTE_OFF";
					eventId = 2005;
					break;
				}
				case "Volume up":
				{
					commandId = 106;
					// The code here is fixed, but the string and event depend on the press type.
					// For example, ("Volume up", Start) gives 106, "START_VOL_UP" and 2007. A type
					// other than Pulse, Start or Stop leaves commandString null and eventId 0,
					// because neither field is assigned and both keep their defaults.
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "PULSE_VOL_UP"; eventId = 2006; break;
						case CommandButtonId.Start: commandString = "START_VOL_UP"; eventId = 2007; break;
						case CommandButtonId.Stop: commandString = "STOP_VOL_UP"; eventId = 2008; break;						
					}
					break;
				}
				case "Volume down":
				{
					commandId = 107;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "PULSE_VOL_DOWN"; eventId = 2009; break;
						case CommandButtonId.Start: commandString = "START_VOL_DOWN"; eventId = 2010; break;
						case CommandButtonId.Stop: commandString = "STOP_VOL_DOWN"; eventId = 2011; break;
					}
					break;
				}
				case "Page up":
				{
					commandId = 118;
					switch (type)
					{
						// The Pulse string for paging has no "PULSE_" prefix, unlike volume and
						// channel, so callers must not build these strings from a pattern.
						case CommandButtonId.Pulse: commandString = "PAGE_UP"; eventId = 2012; break;
						case CommandButtonId.Start: commandString = "START_PAGE_UP"; eventId = 2013; break;
						case CommandButtonId.Stop: commandString = "STOP_PAGE_UP"; eventId = 2014; break;
					}
					break;
				}
				case "Page down":
				{
					commandId = 119;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "PAGE_DOWN"; eventId = 2015; break;
						case CommandButtonId.Start: commandString = "START_PAGE_DOWN"; eventId = 2016; break;
						case CommandButtonId.Stop: commandString = "STOP_PAGE_DOWN"; eventId = 2017; break;
					}
					break;
				}
				case "Channel up":
				{
					commandId = 104;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "PULSE_CH_UP"; eventId = 2018; break;
						case CommandButtonId.Start: commandString = "START_CH_UP"; eventId = 2019; break;
						case CommandButtonId.Stop: commandString = "STOP_CH_UP"; eventId = 2020; break;
					}
					break;
				}
				case "Channel down":
				{
					commandId = 105;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "PULSE_CH_DOWN"; eventId = 2021; break;
						case CommandButtonId.Start: commandString = "START_CH_DOWN"; eventId = 2022; break;
						case CommandButtonId.Stop: commandString = "STOP_CH_DOWN"; eventId = 2023; break;
					}
					break;
				}
				case "Guide":
				{
					commandId = 124;
					commandString = "GUIDE";
					eventId = 2024;
					break;
				}
				case "Select":
				{
					commandId = 111;
					// The label and the command name differ here, so the name has to be looked up
					// rather than derived from the label.
					commandString = "ENTER";
					eventId = 2025;
					break;
				}
				case "Navigate up":
				{
					commandId = 113;
					switch (type)
					{
						// The Pulse variants for navigation are bare directions ("UP", "DOWN",
						// "RIGHT", "LEFT"), while Start and Stop carry prefixes.
						case CommandButtonId.Pulse: commandString = "UP"; eventId = 2026; break;
						case CommandButtonId.Start: commandString = "START_UP"; eventId = 2027; break;
						case CommandButtonId.Stop: commandString = "STOP_UP"; eventId = 2028; break;
					}
					break;
				}
				case "Navigate down":
				{
					commandId = 114;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "DOWN"; eventId = 2029; break;
						case CommandButtonId.Start: commandString = "START_DOWN"; eventId = 2030; break;
						case CommandButtonId.Stop: commandString = "STOP_DOWN"; eventId = 2031; break;
					}
					break;
				}
				case "Navigate right":
				{
					commandId = 116;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "RIGHT"; eventId = 2032; break;
						case CommandButtonId.Start: commandString = "START_RIGHT"; eventId = 2033; break;
						case CommandButtonId.Stop: commandString = "STOP_RIGHT"; eventId = 2034; break;
					}
					break;
				}
				case "Navigate left":
				{
					commandId = 115;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "LEFT"; eventId = 2035; break;
						case CommandButtonId.Start: commandString = "START_LEFT"; eventId = 2036; break;
						case CommandButtonId.Stop: commandString = "STOP_LEFT"; eventId = 2037; break;
					}
					break;
				}
				case "Recall":
				{
					commandId = 122;
					commandString = "RECALL";
					eventId = 2038;
					break;
				}
				case "Info":
				{
					commandId = 120;
					commandString = "INFO";
					eventId = 2039;
					break;
				}
				case "Cancel":
				{
					commandId = 121;
					commandString = "CANCEL";
					eventId = 2040;
					break;
				}
				case "Back":
				{
					commandId = 154;
					commandString = "BACK";
					eventId = 2041;
					break;
				}
				case "DVR":
				{
					commandId = 123;
					// The "DVR" label maps to the command name "PVR".
					commandString = "PVR";
					eventId = 2042;
					break;
				}
				case "Skip back":
				{
					commandId = 5;
					commandString = "SKIP_REV";
					eventId = 2043;
					break;
				}
				case "Skip forward":
				{
					commandId = 4;
					commandString = "SKIP_FWD";
					eventId = 2044;
					break;
				}
				case "Rewind":
				{
					// 117 is also used by Open Close and Eject further down, so the command code
					// alone cannot tell these three apart; only commandString and eventId can.
					commandId = 117;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "SCAN_REV"; eventId = 2045; break;
						case CommandButtonId.Start: commandString = "START_SCAN_REV"; eventId = 2046; break;
						case CommandButtonId.Stop: commandString = "STOP_SCAN_REV"; eventId = 2047; break;
					}
					break;
				}
				case "Forward":
				{
					commandId = 6;
					switch (type)
					{
						case CommandButtonId.Pulse: commandString = "SCAN_FWD"; eventId = 2048; break;
						case CommandButtonId.Start: commandString = "START_SCAN_FWD"; eventId = 2049; break;
						case CommandButtonId.Stop: commandString = "STOP_SCAN_FWD"; eventId = 2050; break;
					}
					break;
				}
				case "Pause":
				{
					commandId = 3;
					commandString = "PAUSE";
					eventId = 2051;
					break;
				}
				case "Stop":
				{
					commandId = 2;
					commandString = "STOP";
					eventId = 2052;
					break;
				}
				case "Record":
				{
					commandId = 8;
					commandString = "RECORD";
					eventId = 2053;
					break;
				}
				case "Play":
				{
					commandId = 1;
					commandString = "PLAY";
					eventId = 2054;
					break;
				}
				case "Open Close":
				{
					// This shares code 117 with Rewind and Eject.
					commandId = 117;
					commandString = "OPEN_CLOSE";
					eventId = 2055;
					break;
				}
				case "Eject":
				{
					commandId = 117;
					commandString = "EJECT";
					eventId = 2056;
					break;
				}
				case "1":
				{
					// The digit labels map to codes 11 to 19 for 1 to 9, but "0" maps to 10, so
					// the code is not the digit plus 10 for zero.
					commandId = 11;
					commandString = "NUMBER_1";
					eventId = 2057;
					break;
				}
				case "2":
				{
					commandId = 12;
					commandString = "NUMBER_2";
					eventId = 2058;
					break;
				}
				case "3":
				{
					commandId = 13;
					commandString = "NUMBER_3";
					eventId = 2059;
					break;
				}
				case "4":
				{
					commandId = 14;
					commandString = "NUMBER_4";
					eventId = 2060;
					break;
				}
				case "5":
				{
					commandId = 15;
					commandString = "NUMBER_5";
					eventId = 2061;
					break;
				}
				case "6":
				{
					commandId = 16;
					commandString = "NUMBER_6";
					eventId = 2062;
					break;
				}
				case "7":
				{
					commandId = 17;
					commandString = "NUMBER_7";
					eventId = 2063;
					break;
				}
				case "8":
				{
					commandId = 18;
					commandString = "NUMBER_8";
					eventId = 2064;
					break;
				}
				case "9":
				{
					commandId = 19;
					commandString = "NUMBER_9";
					eventId = 2065;
					break;
				}
				case "0":
				{
					commandId = 10;
					commandString = "NUMBER_0";
					eventId = 2066;
					break;
				}
				case "-":
				{
					commandId = 22;
					commandString = "DASH";
					eventId = 2067;
					break;
				}
				case "*":
				{
					commandId = 23;
					commandString = "STAR";
					eventId = 2068;
					break;
				}
				case "#":
				{
					commandId = 24;
					commandString = "POUND";
					eventId = 2069;
					break;
				}
				case "QUASARIO":
				{
					commandId = 26;
					commandString = "QUASARIO";
					eventId = 2071;
					break;
				}
				case "Red Button":
				{
					// From here through Power, every label gets command code 0 and is told apart
					// only by commandString and eventId.
					commandId = 0;
					commandString = "PROGRAM_A";
					eventId = 2072;
					break;
				}
				case "Green Button":
				{
					commandId = 0;
					commandString = "PROGRAM_B";
					eventId = 2073;
					break;
				}
				case "Yellow Button":
				{
					commandId = 0;
					commandString = "PROGRAM_C";
					eventId = 2074;
					break;
				}
				case "Blue Button":
				{
					commandId = 0;
					commandString = "PROGRAM_D";
					eventId = 2075;
					break;
				}
				case "Listen Button":
				{
					commandId = 0;
					commandString = "PROGRAM_LISTEN";
					// The event numbers are not in case order: Listen and Watch get 2082 and 2083,
					// while the cases after them get 2076 to 2081. Event numbers therefore cannot
					// be computed from a case's position.
					eventId = 2082;
					break;
				}
				case "Watch Button":
				{
					commandId = 0;
					commandString = "PROGRAM_WATCH";
					eventId = 2083;
					break;
				}
				case "TV Off":
				{
					commandId = 0;
					commandString = "TV_OFF";
					eventId = 2076;
					break;
				}
				case "Order":
				{
					commandId = 0;
					commandString = "ORDER";
					eventId = 2077;
					break;
				}
				case "Closed Captioned":
				{
					commandId = 0;
					commandString = "CLOSED_CAPTIONED";
					eventId = 2078;
					break;
				}
				case "Exit":
				{
					commandId = 0;
					commandString = "EXIT";
					eventId = 2079;
					break;
				}
				case "Function":
				{
					commandId = 0;
					commandString = "FUNCTION";
					eventId = 2080;
					break;
				}
				case "Power":
				{
					commandId = 0;
					commandString = "POWER";
					eventId = 2081;
					break;
				}
				default:
				{
					// These sentinel values mark an unrecognised label, so callers should check
					// for -1 (or an empty commandString) before using the result.
					commandId = -1;
					commandString = "";
					eventId = -1;
					break;
				}
			}
		}
	}
}
