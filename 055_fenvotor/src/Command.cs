/*
 * Lists three command kinds: get settings, set playlist clear flag, set delay.
 */
namespace fenvotor
{
	enum Command
	{
		GET_SETTINGS,
		SET_PLAYLIST_CLEAR_FLAG,
		SET_PLAYLIST_CLEAR_DELAY
	}

}
