namespace fenvotor
{
	/// <summary>
	/// An delegate (function pointer) for handling a request for the UI to update.
	/// </summary>
	public delegate void EventHandlerDisplayUpdate();
}
