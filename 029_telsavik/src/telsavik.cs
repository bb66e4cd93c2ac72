using System;
using System.Collections;
using System.Drawing;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using Quasario.Designer.Interfaces;
using System.Windows.Forms;
using System.Xml;

namespace telsavik
{
	public delegate void EventHandlerDisplayUpdate();

	/// <summary>The first button's events; the other buttons' IDs follow them (see the constructor).</summary>
	public enum Event
	{
		BUTTON_PRESSED = 100,
		BUTTON_RELEASED = 200
	}

    // Class that we use to associated the human readable names with actual events
    public class ButtonSelectionInfo
    {
        private String m_ButtonName;
        private Event m_PressEvent;
        private Event m_ReleaseEvent;

        /// <summary>
        /// The press and release events are fixed at construction and exposed read-only.
        /// </summary>
        public ButtonSelectionInfo(String Name, Event InPressEvent, Event InReleaseEvent)
        {
            m_ButtonName = Name;
            m_PressEvent = InPressEvent;
            m_ReleaseEvent = InReleaseEvent;
        }

        public String Name
        {
            get { return m_ButtonName; }
        }

        public Event PressEvent
        {
            get { return m_PressEvent; }
        }

        public Event ReleaseEvent
        {
            get { return m_ReleaseEvent; }
        }

        public override String ToString()
        {
            return Name;
        }
    }


	public class Driver : ProxyProtocolBase
	{
		public const string c_ParamButtonIDStr = "BUTTON_ID";
		public const string c_ParamStateStr = "STATE";
		public const string c_OutputParamString = "OUTPUT";
		public const string c_LevelParamString = "LEVEL";
        public const string c_ModeParamString = "MODE";
        public const string c_TimeParamString = "TIME";

        // Control Driver Setting Commands
		public const string BacklightLevelString = "SET_BACKLIGHT";
		public const string BacklightPresetLevelString = "SET_BACKLIGHT_PRESET";
        public const string SpeakerClickStateString = "SET_CLICK_STATE";
		public const string LEDStateString = "SET_LED_STATE";
		public const string PlayClickString = "MAKE_CLICK";

        // Screen Saver Settings Commands
        public const string ScreenSaverModeString = "SET_SCREENSAVER_MODE";
        public const string ScreenSaverStartTimeString = "SET_SCREENSAVER_START_TIME";
        public const string CustomDisplayMediaString = "CUSTOM_DISPLAY_MEDIA";
        public const string CustomDisplayTimeString = "CUSTOM_DISPLAY_TIME";
        public const string CustomDisplayDateString = "CUSTOM_DISPLAY_DATE";
        public const string CustomDisplayTempString = "CUSTOM_DISPLAY_TEMP";
        public const string CustomDisplayPhotoString = "CUSTOM_DISPLAY_PHOTO";
        public const string CustomPhotoShuffleString = "CUSTOM_PHOTO_SHUFFLE";
        public const string CustomPhotoIntervalString = "CUSTOM_PHOTO_INTERVAL";

        // Button Animation
        public const string ButtonAnimationClickStateString = "BUTTON_ANIMATION";

        // Ambient Light value range
        private const uint c_AmbientLightMinimum = 0;
        private const uint c_AmbientLightMaximum = 100;
        private const uint c_AmbientLightDefault = 50;

        // Audio Volume Defaults
        private const int c_DefaultAudioVolume = 0;
        private const int c_AudioVolumeMax = 100;
        private const int c_AudioVolumeMin = 0;

        // Popup/Status Commands
        public const string ShowPopupString = "SHOW_POPUP";
        public const string HidePopupString = "HIDE_POPUP";
        public const string SetStatusMessageString = "SET_STATUS";
        public const string ClearStatusMessageString = "CLEAR_STATUS";
        public const string c_MessageParamString = "MESSAGE";
        public const string c_DelayParamString = "DELAY";
        public const string c_ImageParamString = "IMGURL";
        public const string c_ImageSizeString = "SIZE";
        public const string c_OKButtonString = "SHOWOK";

        // Ambient Light Settings Commands
        public const string c_SetAmbientLightEnableCommand = "SET_AMBIENT_LIGHT_ENABLED";
        public const string c_SetAmbientLightThresholdCommand = "SET_AMBIENT_LIGHT_THRESHOLD";

        // Wakeup Settings Commands
        public const string c_SetWakeupEnableCommand = "SET_WAKEUP_ENABLED";

        // Item Placement commands
        public const string c_SetVolumeFollowRoomCommand = "SET_VOLUME_FOLLOW_ROOM";


        // Flag and variables for executing the driver only when it has been initialized
        private bool m_HasBeenInitialized = false;
		
		// Variables for pushing back updated parameters from the driver.
		private decimal m_backlightLevel;
		private decimal m_backlightPresetLevel;
        private bool m_clickState = true;
        private bool m_buttonAnimation = true;
        private bool m_AmbientLightEnabled = true;
        /// <summary>
        /// The threshold starts at 50, the middle of the 0..100 range, until the device reports its
        /// own value.
        /// </summary>
        private uint m_AmbientLightThreshold = c_AmbientLightDefault; 
        private bool m_WakeupEnabled = true;
        private bool m_VolumeFollowsSelected = true;
        /// <summary>
        /// This holds ButtonSelectionInfo items only. The four numbered buttons are added at
        /// construction, and navigation buttons may be appended once during initialisation.
        /// </summary>
        public ArrayList m_ButtonsInfoArray = new ArrayList();

		// Variables that we add to keep from messing up our client
		private string m_popupMessage;
		private string m_statusMessage;

		public event EventHandlerDisplayUpdate UpdateDisplay;

		public Driver() : base("100160", "telsavik")
		{
            // Setting up the initial event array
            m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Button 1", Event.BUTTON_PRESSED, Event.BUTTON_RELEASED));
            // Button N uses press ID 100+N-1 and release ID 200+N-1. The navigation buttons
            // continue that pattern from 104 and 204.
            m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Button 2", (Event)101, (Event)201));
            m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Button 3", (Event)102, (Event)202));
            m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Button 4", (Event)103, (Event)203));
        }
		
		private void DoUpdateDisplay()
		{
			// With no subscriber the event is null, and raising it directly would throw.
			if (UpdateDisplay != null)
			{
				UpdateDisplay();
			}
		}

		#region Driver properties

		private bool m_GettingUpdate;


        public decimal BacklightLevel
		{
			get { return m_backlightLevel; }
			set 
			{
				// An unchanged value returns early, so assigning the same level neither resends
				// the command nor raises UpdateDisplay.
				if (m_backlightLevel != value)
				{
					m_backlightLevel = value;
					// Send an update command to the driver
					if (!m_GettingUpdate)
					{
						DriverCommand Command = new DriverCommand(Driver.BacklightLevelString);
						// The level is stored as a percentage but sent to the device as a 0..255
						// integer, for example 50 becomes 128.
						Command.AddStaticParameter(Driver.c_LevelParamString, "INTEGER", PercentToByte(m_backlightLevel).ToString());
						DataToDriver(Command.Data);
					}
					DoUpdateDisplay();
				}
			}
		}

		public decimal BacklightPresetLevel
		{
			get { return m_backlightPresetLevel; }
			set 
			{
				if (m_backlightPresetLevel != value)
				{
					m_backlightPresetLevel = value;
					// Send an update command to the driver
					if (!m_GettingUpdate)
					{
						DriverCommand Command = new DriverCommand(Driver.BacklightPresetLevelString);
						Command.AddStaticParameter(Driver.c_LevelParamString, "INTEGER", PercentToByte(m_backlightPresetLevel).ToString());
						DataToDriver(Command.Data);
					}
					DoUpdateDisplay();
				}
			}
		}

		public bool ClickState
		{
			get { return m_clickState; }
			set
			{
				if( m_clickState != value )
				{
					m_clickState = value;
					// Send an update command to the driver
					if( !m_GettingUpdate )
					{
						DriverCommand Command = new DriverCommand(Driver.SpeakerClickStateString);
						// The device expects lower-case "on" or "off" as a BOOL parameter.
						Command.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", m_clickState?"on":"off");
						DataToDriver(Command.Data);
					}
					DoUpdateDisplay();
				}
			}
		}

        public bool ButtonAnimation
        {
            get { return m_buttonAnimation; }
            set
            {
                if (m_buttonAnimation != value)
                {
                    m_buttonAnimation = value;
                    // Send an update command to the driver
                    if (!m_GettingUpdate)
                    {
                        DriverCommand Command = new DriverCommand(Driver.ButtonAnimationClickStateString);
                        Command.AddStaticParameter(Driver.c_ParamStateStr, "BOOL", m_buttonAnimation ? "on" : "off");
                        DataToDriver(Command.Data);
                    }
                    DoUpdateDisplay();
                }
            }
        }

        public string PopupMessage
		{
			get { return m_popupMessage; }
			set
			{
				// This has no change check, so every assignment raises UpdateDisplay. Nothing is
				// sent to the device.
				m_popupMessage = value;
				DoUpdateDisplay();
			}
		}

		public string StatusMessage
		{
			get { return m_statusMessage; }
			set
			{
				m_statusMessage = value;
				DoUpdateDisplay();
			}
		}

		// Call this function to query for the stereo level info
		// The response will be handled by the OnDataFromDriver function below.
		public void GetStereoVolumes()
		{
			// The reply arrives asynchronously as a VolumeLevels element and is handled in
			// OnDataFromDriver.
			DriverCommand Command = new DriverCommand( "GET_VOLUME_LEVELS" );
			DataToDriver(Command.Data);
		}

		#endregion

		#region Event Handlers...
		/*****************  Driver EVENTS ***********************/

		// This function catches all messages sent from the driver to
		// Navigator. We need to parse this message and extract the info.
		public override void OnDataFromDriver(string xml)
		{
			// While this flag is set, every property setter updates its field and the display but
			// sends no command. Values reported by the device are therefore never echoed back to
			// it.
			m_GettingUpdate = true;	// wrap things so we don't send back commands
			try
			{
			XmlDocument doc = new XmlDocument();
			// Setting XmlResolver to null stops LoadXml from fetching external DTDs or entities
			// named in the message.
			doc.XmlResolver = null;
			doc.LoadXml(xml);

			XmlNode node = doc.SelectSingleNode( "//backlight_changed" );
			if( node != null )
			{
				// Levels arrive as hex text; Convert.ToInt16 throws on other text, and that ends the whole
				// message.
				BacklightLevel = ByteToPercent( System.Convert.ToInt16( node.InnerXml, 16 ) );
			}

			node = doc.SelectSingleNode( "//backlight_preset_changed");
			if( node != null )
			{
				BacklightPresetLevel = ByteToPercent( System.Convert.ToInt16( node.InnerXml, 16 ) );
			}

			node = doc.SelectSingleNode( "//click_state_changed" );
			if( node != null )
			{
				// Only the exact text "on" turns the click sound on. Any other text, including
				// "On" or "true", turns it off.
				ClickState = node.InnerText == "on"?true:false;
			}

            node = doc.SelectSingleNode("//button_animation");
            if (node != null)
            {
                ButtonAnimation = node.InnerText == "on" ? true : false;
            }

            node = doc.SelectSingleNode("//online_changed");
            if (node != null)
            {
                // Boolean.Parse accepts "true" or "false" in any case and throws on other text.
                // Coming online triggers a fresh property request so the designer picks up the
                // device's current settings.
                if (Boolean.Parse(node.InnerXml) == true)
                {
                    // Get the property values for the touchscreen now that we are online
                    DriverCommand Command = new DriverCommand("GET_PROPERTIES");
                    DataToDriver(Command.Data);
                }
            }

            node = doc.SelectSingleNode("//ambient_light_status");
            if (node != null)
            {
                AmbientLightEnabled = Boolean.Parse(node.InnerText);
            }


            node = doc.SelectSingleNode("//ambient_light_threshold");
            if (node != null)
            {
                AmbientLightThreshold = UInt32.Parse(node.InnerText);
            }

            node = doc.SelectSingleNode("//ambient_light_current");
            if (node != null)
            {
                AmbientLightCurrent = UInt32.Parse(node.InnerText);
                // The valid flag is set whenever a reading arrives. That happens even when the
                // setter rejects the value as outside 0..100.
                m_AmbientLightValid = true;
            }


            node = doc.SelectSingleNode("//wakeup_status");
            if (node != null)
            {
                WakeUpEnabled = Boolean.Parse(node.InnerText);
            }

            node = doc.SelectSingleNode("//volume_follow_room");
            if (node != null)
            {
                VolumeFollowsSelected = Boolean.Parse(node.InnerText);
            }


            node = doc.SelectSingleNode("//VolumeLevels");
			if( node != null )
			{
				// Every child element is parsed as an integer before its name is checked, so a
				// non-numeric child throws even if it is neither Volume1 nor Volume2. Out-of-range
				// levels are dropped by the setters.
				XmlNode volumeNode = node.FirstChild;
				while( volumeNode != null )
				{
					string volume = volumeNode.LocalName;
					string answer = volumeNode.InnerXml;
					int volAnswer = System.Int32.Parse( answer );
					switch( volume )
					{
						case "Volume1":
							{
								AudioVolume1 = volAnswer;
							}
							break;
						case "Volume2":
							{
								AudioVolume2 = volAnswer;
							}
							break;
					}
					volumeNode = volumeNode.NextSibling;
				}
			}

			// The volume setters do not refresh the display themselves. This single call covers
			// them and every other change made above.
			DoUpdateDisplay();
			}
			finally
			{
			// This is cleared on every exit, including when a parse exception above ends the
			// message, so later setters still reach the device.
			m_GettingUpdate = false; // turn this off before we leave the function
			}
		}

		#endregion Event handlers

		#region Identify property


        // First time in - fire off commands to get the latest system info
        public void CheckInitialization()
        {
            if (!m_HasBeenInitialized)
            {
                // The navigation buttons are appended after the four base buttons and before the
                // event loop below. That way each of them also gets its press and release events.
                if (GetBoolCapability("has_navigation_buttons") == true)
                {
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Room Off", (Event)104, (Event)204));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Mute", (Event)105, (Event)205));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Volume Up", (Event)106, (Event)206));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Volume Down", (Event)107, (Event)207));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Channel Up", (Event)108, (Event)208));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Channel Down", (Event)109, (Event)209));

                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Select", (Event)110, (Event)210));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Up", (Event)111, (Event)211));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Down", (Event)112, (Event)212));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Left", (Event)113, (Event)213));
                    m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Right", (Event)114, (Event)214));
                }

                // Get our initial hardware info state
                m_HasMotionSensor = GetBoolCapability("has_motion_sensor");
                m_HasProximitySensor = GetBoolCapability("has_proximity_sensor");
                m_HasAmbientLightSensor = GetBoolCapability("has_ambient_light_sensor");

                // Simple Event Setup
                Events.Add(new DriverEvent(300, "When proximity sensor is triggered"));
                Events.Add(new DriverEvent(301, "When ambient light sensor detects bright light"));
                Events.Add(new DriverEvent(302, "When ambient light sensor detects dim light"));

                // Loop through our array of ButtonInfo and create an event for each
                // Note: we're doing this in a separate loop so we can guarantee that the
                // button info array is finished by the time we get to the event handler...
                int eventID;

                foreach( ButtonSelectionInfo info in m_ButtonsInfoArray )
                {
                    // Setup Button Press Event
                    eventID = (int)(info.PressEvent);

                    // The contains check means a repeated event ID is registered only once. The
                    // first button in the array keeps the description.
                    if( !Events.Contains(eventID) )
                    {
                        // Concatenating info calls ToString, which yields the button name, for
                        // example "When NAME Mute is pressed".
                        Events.Add(new DriverEvent(eventID, "When NAME " + info + " is pressed"));
                    }

                    // Setup Button Release Event
                    eventID = (int)(info.ReleaseEvent);

                    if( !Events.Contains(eventID) )
                    {
                        Events.Add(new DriverEvent(eventID, "When NAME " + info + " is released"));
                    }

                }

                // Get all the properties out of the touchscreen when we first get going otherwise we would have to wait for lazy update
                // to fire them off over time...
                DriverCommand properCmd = new DriverCommand("GET_PROPERTIES");
                DataToDriver(properCmd.Data);

                // The flag is set only after the events are registered and the property request
                // has gone out.
                m_HasBeenInitialized = true;
            }
        }


        /// <summary>
        /// A text field containing a message that will be shown in the Navigator software, instructing 
        /// the user how to identify the device, e.g. "Press the IR-capable button now" or "Turn on 
        /// the device, ensure that it is plugged into AC, and orient the IR sending head at the unit."
        /// </summary>
        public override System.Windows.Forms.Control IdentifyControl
		{
			get
			{
				String Message = null;
				Image  DeviceImage = null;
				// This must run before IsPortable is read. The sensor capabilities that decide the
				// image and message are loaded only inside CheckInitialization.
				CheckInitialization();

                if (this.IsPortable == true)
                {
                    DeviceImage = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream(typeof(Driver), "res.touchscreen_identify_z7p.gif"));
                    Message = "Press the select button on the Portable Touch Screen, or type the network address below.";
                }
                else
                {
                    DeviceImage = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream(typeof(Driver), "res.touchscreen_identify_z7.gif"));
                    Message = "Press the right-most button on the bottom edge of the In-Wall Touch Screen, or type the network address below.";
                }

				return new Quasario.Common.Driver.IdentifyControl(DeviceImage, Message);
			}
		}

        #endregion Identity property

        #region "Volume and Wakeup" Properties
        /// <summary>
        /// Portability is inferred solely from the motion sensor capability.
        /// </summary>
        public bool IsPortable
        {
            get { return HasMotionSensor; }
        }

        public bool VolumeFollowsSelected
        {
            get { return m_VolumeFollowsSelected; }
            set
            {
                if (m_VolumeFollowsSelected != value)
                {
                    m_VolumeFollowsSelected = value;
                    // Send an update command to the driver
                    if (!m_GettingUpdate)
                    {
                        DriverCommand Command = new DriverCommand(Driver.c_SetVolumeFollowRoomCommand);
                        // bool.ToString sends "True" or "False" with an initial capital.
                        Command.AddStaticParameter("FOLLOW", m_VolumeFollowsSelected.ToString());
                        DataToDriver(Command.Data);
                    }
                }
            }
        }

        // Audio Volume
        public int AudioVolume1
        {
            get { return m_AudioVolume1; }
            set                                                                       // Make sure we don't mess anything up.
            {
                // Levels outside 0..100 are dropped silently. The previous level stays, and
                // nothing is sent to the device.
                if (value >= c_AudioVolumeMin && value <= c_AudioVolumeMax)
                {
                    m_AudioVolume1 = value;
                }
            }
        }            

        public int AudioVolume2
        {
            get { return m_AudioVolume2; }
            set                                                                       // Make sure we don't mess anything up.
            {
                if (value >= c_AudioVolumeMin && value <= c_AudioVolumeMax)
                {
                    m_AudioVolume2 = value;
                }
            }
        }
        private int m_AudioVolume1;
        private int m_AudioVolume2;


        // Check if we have a motion sensor hardware installed
        public bool HasMotionSensor
        {
            get { return m_HasMotionSensor; }
        }

        // Check if we have a proximity sensor installed
        public bool HasProximitySensor
        {
            get { return m_HasProximitySensor; }
        }

        // Check if we have a wakeup sensor installed
        // (Since, currently, the sensors are being used for wakeup, as well...)
        public bool HasWakeupSensor
        {
            // Either sensor counts as a wakeup sensor, so this is true whenever at least one of
            // them is present.
            get { return HasMotionSensor == true || HasProximitySensor == true; }
        }

        public bool HasAmbientLightSensor
        {
            get { return m_HasAmbientLightSensor; }
        }

        // The Ambient Light Sensor Enable/Disable Switch value
        public bool AmbientLightEnabled
        {
            get { return m_AmbientLightEnabled; }
            set
            {
                if (m_AmbientLightEnabled != value)
                {
                    m_AmbientLightEnabled = value;

                    // Send an update command to the driver
                    if (!m_GettingUpdate)
                    {
                        DriverCommand Command = new DriverCommand(c_SetAmbientLightEnableCommand);
                        // bool.ToString sends "True" or "False", and the device reports back text
                        // that Boolean.Parse must accept.
                        Command.AddStaticParameter("IS_ENABLED", m_AmbientLightEnabled.ToString());

                        DataToDriver(Command.Data);
                    }

                    DoUpdateDisplay();
                }
            }
        }

        // Ambient Light Sensor Threshold setting
        public uint AmbientLightThreshold
        {
            get { return m_AmbientLightThreshold; }
            set
            {
                if (m_AmbientLightThreshold != value)
                {
                    // Check to make sure that it is within the allowable range
                    if (value >= c_AmbientLightMinimum && value <= c_AmbientLightMaximum)
                    {
                        m_AmbientLightThreshold = value;

                        // Send an update command to the driver
                        if (!m_GettingUpdate)
                        {
                            // This command sends the level as a plain parameter without an INTEGER
                            // type, unlike the backlight commands.
                            DriverCommand Command = new DriverCommand(c_SetAmbientLightThresholdCommand);
                            Command.AddStaticParameter(c_LevelParamString, m_AmbientLightThreshold.ToString());

                            DataToDriver(Command.Data);
                        }

                        DoUpdateDisplay();
                    }
                }
            }
        }

        // Live value of the ambient light
        public uint AmbientLightCurrent
        {
            get { return m_AmbientLightCurrent; }
            set
            {
                if (m_AmbientLightCurrent != value)
                {
                    // Check to make sure that it is within the allowable range
                    if (value >= c_AmbientLightMinimum && value <= c_AmbientLightMaximum)
                    {
                        m_AmbientLightCurrent = value;

                        DoUpdateDisplay();
                    }
                }
            }
        }

        // Has the ambient light value been updated since the AL Enable property has been enabled?
        public bool AmbientLightValid
        {
            get { return m_AmbientLightValid; }
        }

        // Wake up sensor Enable/Disable switch
        public bool WakeUpEnabled
        {
            get { return m_WakeupEnabled; }
            set
            {
                if (m_WakeupEnabled != value)
                {
                    m_WakeupEnabled = value;

                    // Send an update command to the driver
                    if (!m_GettingUpdate)
                    {
                        // The wakeup switch is sent even when HasWakeupSensor is false, since the
                        // setter does not check the capability.
                        DriverCommand Command = new DriverCommand(c_SetWakeupEnableCommand);
                        Command.AddStaticParameter("IS_ENABLED", m_WakeupEnabled.ToString());

                        DataToDriver(Command.Data);
                    }

                    DoUpdateDisplay();
                }
            }
        }

        // Variables for "Wakeup and Volume" properties
        private uint m_AmbientLightCurrent;
        /// <summary>
        /// This stays false until the first ambient light reading arrives from the device.
        /// </summary>
        private bool m_AmbientLightValid = false;
        private bool m_HasMotionSensor;
        private bool m_HasProximitySensor;
        private bool m_HasAmbientLightSensor;
        #endregion Properties

        // Helper function to get the boolean capability values
        private bool GetBoolCapability(string CapabilityName)
        {
            // A capability that is absent reads as false. One that is present but not "true" or
            // "false" makes Boolean.Parse throw.
            bool bCapabilityResult = false;

            if (HasCapability(CapabilityName) == true)
            {
                bCapabilityResult =Boolean.Parse(GetCapability(CapabilityName));
            }

            return bCapabilityResult;
        }


        #region Wizard Form
        protected override Form OnGetWizardForm()
        {
            // The wizard offers only the information page and the audio/video output connections
            // page.
            VirtualDriverWizard wizard = new VirtualDriverWizard("Media Controller");

            wizard.AddPage(new InfoWizardPage(this, "Information"));
            wizard.AddPage(new AudioVideoWizardPage(this, "Define Audio/Video Output Connections", false));

            return wizard;
        }
        #endregion Wizard Form

		#region Conditional Control

        // Returns a Conditionals control that allows the creation of conditionals that use the given events and variables
		public override System.Windows.Forms.Control ConditionalsControl
		{
			get
			{
				// Pass 'this' (the current driver object) to the conditionals 
				// control constructor, so the control that is returned can stuff 
				// values into this driver object. It will also pass it around 
				// to other internal subscreens.
				return new ConditionalsControl(this, CodeItemType.Conditional);
			}
		}
        #endregion Conditional Control

		#region Loop Control

        // Returns a Conditionals control that allows the creation of loops that use the given events and variables
		public override System.Windows.Forms.Control LoopsControl
		{
			get
			{
				// Pass 'this' (the current driver object) to the loops 
				// control constructor, so the control that is returned can stuff 
				// values into this driver object. It will also pass it around 
				// to other internal subscreens.
				return new ConditionalsControl(this, CodeItemType.Loop);
			}
		}
        #endregion Loop Control

		#region Action Control
        public override System.Windows.Forms.Control CommandsControl
        {
            get
            {
                // Pass 'this' (the current driver object) to the action
                // control constructor:
                // 1) so the control that is returned can stuff values into
                // this driver object, and 
                // 2) so it will pass it around to other internal subscreens.
                return new CommandsControl(this);
            }
        }
        #endregion Action Control

		#region Event Editor Control
        public override System.Windows.Forms.Control EventsControl
        {
            get
            {
                // Pass 'this' (the current driver object) to the event
                // control constructor:
                // 1) so the control that is returned can stuff values into this driver object, and 
                // 2) so it will pass it around to other internal subscreens.
                return new EventsControl(this);
            }
        }
        #endregion Event Editor Control

		#region Properties Control
        public override System.Windows.Forms.Control PropertiesControl
        {
            get
            {
                // Pass 'this' (the current driver object) to the properties 
                // control constructor:
                // 1) so the control that is returned can stuff values into this driver object, and 
                // 2) so it will pass it around to other internal subscreens.
                return new PropertiesControl(this);
            }
        }
        #endregion Properties Control

		#region Control Control
        public override System.Windows.Forms.Control ControlControl
        {
            get
            {
                // Pass 'this' (the current driver object) to the control
                // control constructor:
                // 1) so the control that is returned can stuff values into this driver object, and 
                // 2) so it will pass it around to other internal subscreens.
                return new ControlControl(this);
            }
        }
        #endregion Control Control

        #region Misc. Member Functions
        /// <summary>
        /// Converts a 0..255 device value back to a percentage. For example, 128 gives about
        /// 50.196, not 50, so a level set from the designer can come back slightly different after
        /// a device round trip.
        /// </summary>
        private static decimal ByteToPercent(int InBValue) 
		{ 
            decimal result = (System.Convert.ToDecimal(InBValue) * c_PercentByteRatio);
            // The decimal ratio is not exact, so 255 can land a hair away from 100. This clamp
            // keeps the result from ever exceeding 100.
            if (result > c_PercentFactor)
                result = c_PercentFactor;

            return result; 
        }

		/// <summary>
		/// Converts a 0..100 percentage to the device's 0..255 scale. Convert.ToInt16 rounds halves
		/// to even, so 50% gives 50 / 0.392157 = 127.5, which rounds to 128.
		/// </summary>
		private static int PercentToByte(decimal InDValue) 
		{ 
			return System.Convert.ToInt16(InDValue / c_PercentByteRatio); 
		}
        #endregion
        
        #region Constants

        /// <summary>
        /// This ties the percentage ceiling to the audio volume maximum of 100, which the
        /// ByteToPercent clamp uses.
        /// </summary>
        private static readonly decimal c_PercentFactor = c_AudioVolumeMax;
        private static readonly decimal c_ByteFactor = 255;
        /// <summary>
        /// Static readonly fields initialise in textual order. c_PercentFactor and c_ByteFactor
        /// must stay above this line, or the division would see a zero c_ByteFactor and the type
        /// initialiser would throw. The ratio is 100 / 255, about 0.392157.
        /// </summary>
        private static readonly decimal c_PercentByteRatio = c_PercentFactor / c_ByteFactor;

        #endregion Constants

	}
}
