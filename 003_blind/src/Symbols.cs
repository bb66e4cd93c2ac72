/*
 * Shared symbols: the position-changed delegate and numbered enums; Command values index the
 * driver's Commands table.
 */
using Quasario;

namespace blind
{
	public delegate void EventHandlerPositionChanged();

	internal enum ProxyConnection
	{
		BLIND = 5001,
	}

	internal enum Variable
	{
		IsUp = 1000,
		IsDown,
	}

	internal enum Command
	{
		UP,
		DOWN,
		STOP,
		TOGGLE,
	}

	internal enum Event
	{
		UP = 1,
		DOWN,
		STOP,
	}

	internal enum Conditional
	{
		IS_UP,
		IS_DOWN,
	}
}
