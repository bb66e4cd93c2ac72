/*
 * Identifiers for the dock's commands, its conditional and the properties it reports.
 */
namespace ipod
{
	internal enum Command
	{
		PLAY,
		PAUSE,
		STOP,
		SKIP_FWD,
		SKIP_REV,
		SCAN_FWD,
		SCAN_REV,
	}

	internal enum Conditional
	{
		ONLINE,
	}

	/// <summary>What the dock reported; OnDataFromDriver names the value with it.</summary>
	public enum Property
	{
		shuffle_mode,
		repeat_mode,
		busy,
		iport_name,
		show_menutext,
		playing_song_album_name,
		playing_song_title_name,
		playing_song_artist_name,
		ListItems,
		play_status,
		Time,
		Progress,
		Page,
	}

	/// <summary>
	/// The value is an object, so each handler must know the type a property carries.
	/// </summary>
	public delegate void EventHandlerProperty(Property prop, object val);
}
