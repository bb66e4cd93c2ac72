/*
 * Declares the shared vocabulary for a DVD player: remote-control commands, on/off conditions,
 * numbered events, and delegate signatures for power and track-change notifications.
 */
namespace dvd
{
    // Enumerations
    enum Command
	{
        ON = 0,
        OFF,
        PLAY, 
        STOP,
        PAUSE,
        SKIP_FWD,
        SKIP_REV,
        SCAN_FWD,
        SCAN_REV,
        OPEN_CLOSE,
        MENU,
        UP,
        DOWN,
        LEFT,
        RIGHT,
        ENTER,
        GO_TO_TRACK,
        /// <summary>
        /// Digit values run in order from 17, so digit d is NUMBER_0 + d, e.g. NUMBER_5 is 22.
        /// </summary>
        NUMBER_0,
        NUMBER_1,
        NUMBER_2,
        NUMBER_3,
        NUMBER_4,
        NUMBER_5,
        NUMBER_6,
        NUMBER_7,
        NUMBER_8,
        NUMBER_9,
        STAR,
        POUND,
        DASH
    }

    enum Conditional
    {
        IS_ON = 0,
        IS_OFF
    }

    enum Event
    {
        /// <summary>
        /// These values are set by hand and differ from Command's: PLAY is 3 here but 2 there, and
        /// 6 is unused.
        /// </summary>
        ON = 1,
        OFF = 2,
        PLAY = 3,
        STOP = 4,
        PAUSE = 5,
        TRACK_CHANGED = 7,
    }

    // Delegates
    public delegate void EventHandlerPowerChanged();
    public delegate void EventHandlerTrackChanged(int Track);
}
