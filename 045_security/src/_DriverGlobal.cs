/*
 * Defines the security driver's event codes, a callback delegate that passes an event with a
 * string value, variable IDs starting at 1000, and conditional IDs starting at 0.
 */
using System.Xml.Serialization;
using System.Net.Sockets;
using System.Windows;
using Quasario;

namespace security
{
	public enum Event
	{
		HOME = 1,
		AWAY = 2,
		ALARM = 3,
		ALARM_CLEAR = 4,
		TROUBLE = 5,
		DISARMED = 6,
		DisplayText = 7,
		ArmingStatus = 8
	}

	public delegate void EventHandlerEvent(Event e, string val);

	public enum Variable
	{
		HOME_STATE = 1000,
		/// <summary>
		/// Values without an explicit number count up by one from the previous member, so this is
		/// 1001 and TROUBLE_TEXT is 1006.
		/// </summary>
		AWAY_STATE,
		DISARMED_STATE,
		ALARM_STATE,
		TROUBLE_STATE,
		DISPLAY_TEXT,
		TROUBLE_TEXT
	}

	public enum Conditional
	{
		IS_HOME = 0,
		IS_AWAY,
		IS_DISARMED,
		IS_ALARM
	}
}
