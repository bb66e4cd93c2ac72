using Quasario.Client;

namespace Quasario.Designer.Programming
{
	/// <summary>The event chosen in the events pane: its source item, ID and description.</summary>
	public delegate void EventSourceChangedHandler(SystemItem item, int eventID, string description);

	/// <summary>The code items of the shown event changed; item is the new root.</summary>
	public delegate void CodeItemModifiedEventHandler(CodeItem item);
}
