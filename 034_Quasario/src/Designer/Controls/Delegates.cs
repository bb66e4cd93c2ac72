using Quasario.Client;

namespace Quasario.Designer.Controls
{
	/// <summary>
	/// These are the event signatures for the designer controls. Each passes the newly picked
	/// object, except AnimationComplete.
	/// </summary>
	public delegate void SelectedItemChangedEventHandler(SystemItem item);
	public delegate void SelectedVariableChangedEventHandler(Variable variable);
	public delegate void DriverSelectedEventHandler(ConfigInfo info);
	public delegate void SelectedMediaChangedEventHandler(MediaInfo info);
	public delegate void SelectedTabChangedEventHandler(TabPage tab);
	public delegate void AnimationCompleteEventHandler();
}
