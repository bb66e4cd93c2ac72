/*
 * Declares the shared vocabulary for a light device: the commands it accepts, LED color slots, the
 * events it raises, callback delegate types and condition kinds.
 */
using System.IO.Compression;

namespace light {
  public enum Command {
    ON, OFF, SET_LEVEL, RAMP_TO_LEVEL, TOGGLE, 
    SET_ALL_LED, SET_TOP_LED_ON, SET_TOP_LED_OFF, SET_BOTTOM_LED_ON, SET_BOTTOM_LED_OFF,
    PUSH_TOP_BUTTON, RELEASE_TOP_BUTTON, CLICK_TOP_BUTTON, 
    PUSH_BOTTOM_BUTTON, RELEASE_BOTTOM_BUTTON, CLICK_BOTTOM_BUTTON, 
    PUSH_TOGGLE_BUTTON, RELEASE_TOGGLE_BUTTON, CLICK_TOGGLE_BUTTON, 
  }
  enum LedColor {
    top_on, top_off, bottom_on, bottom_off, all
  }
  public enum Event {
    /// <summary>
    /// Numbering starts at 1, so PUSH_ONE is 1 and ClickRampRateDown is 9, and a default Event
    /// value of 0 matches no member.
    /// </summary>
    PUSH_ONE = 1, RELEASE_ONE, PUSH_TWO, RELEASE_TWO, LEVEL_CHANGED, Online,
    PresetLevel, ClickRampRateUp, ClickRampRateDown
  }
  public delegate void EventHandlerEvent(Event e, int val);
  delegate string GetPropertiesEventHandler();
  enum Conditional {
    ON, OFF, LEVEL
  }
}
