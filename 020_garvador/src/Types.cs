namespace garvador
{
	// The update agent's state on the controller, sent as a number in agent_state.
	public enum AgentState
	{
		Idle,
		UpdatePending,
		Updating
	}

	// Where a version's packages come from.
	public enum VersionType
	{
		Unknown,
		Usb,
		Web
	}

	public delegate void DeviceStatusChangedEventHandler(DeviceStatus status);
	public delegate void DownloadedPackagesChangedEventHandler(int total, int downloaded);
	public delegate void UpdatedPackagesChangedEventHandler(int total, int updated);
	public delegate void ControllerRestartingEventHandler();
	public delegate void AgentStateChangedEventHandler(AgentState state);
	public delegate void ReceivedInfoMessageEventHandler(string message);
}
