// Stands in for the controller (the Director), which commands other machines and can't be had here.
// The Wakeup agent's wakeups (021): kept under the agent's item like the other agents' lists (Server.Agents.cs);
// a wakeup run in a room (EXECUTE_WAKEUP) is only shown, as every command sent: the stand-in controls no device.
using System.Collections.Generic;

namespace Director
{
	public partial class Server
	{
		private static readonly Dictionary<string, string> WakeupCommands = new Dictionary<string, string>()
		{
			{ "GET_WAKEUP_LIST", "list wakeups wakeup id - - -" },
			{ "GET_WAKEUP", "get wakeups wakeup id WAKEUP_ID - -" },
			{ "ADD_WAKEUP", "add wakeups wakeup id - WAKEUP_XML id" },
			{ "MODIFY_WAKEUP", "set wakeups wakeup id WAKEUP_ID WAKEUP_XML -" },
			{ "DELETE_WAKEUP", "remove wakeups wakeup id WAKEUP_ID - -" },
		};
	}
}
