using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using Quasario.Designer.Interfaces;



namespace quasario_touchscreen_c57
{
	/// <summary>
	/// Driver is the main class for our driver.  It is a proxy protocol driver
	/// </summary>
	/// <remarks>
	/// The base protocol handler is ProxyProtocolBase.
	/// A driver must be marked public or else you will not be able to use it
	/// </remarks>
	public class Driver: ProxyProtocolBase
	{
		/// <summary>
		/// Set once events are registered and properties requested. It is never cleared, so that
		/// work happens once per driver instance.
		/// </summary>
		private bool  m_HasBeenInitialized = false;

		#region Constants
		// Parameter Names for the Driver
		public const string c_ParamButtonIDStr = "BUTTON_ID";
		public const string c_ParamStateStr    = "STATE";

		public const string c_OutputParamString = "OUTPUT";
		public const string c_LevelParamString	= "LEVEL";
        public const string c_ModeParamString = "MODE";
        public const string c_TimeParamString = "TIME";

		// these are the commands that are issued FROM the driver
		public const string BacklightLevelString = "SET_BACKLIGHT";
		public const string BacklightPresetLevelString = "SET_BACKLIGHT_PRESET";
		public const string SpeakerClickStateString = "SET_CLICK_STATE";
        public const string LEDStateString = "SET_LED_STATE";
		public const string PlayClickString = "MAKE_CLICK";

        public const string ScreenSaverModeString = "SET_SCREENSAVER_MODE";
        public const string ScreenSaverStartTimeString = "SET_SCREENSAVER_START_TIME";
		public const string CustomDisplayMediaString = "CUSTOM_DISPLAY_MEDIA";
		public const string CustomDisplayTimeString = "CUSTOM_DISPLAY_TIME";
		public const string CustomDisplayDateString = "CUSTOM_DISPLAY_DATE";
		public const string CustomDisplayTempString = "CUSTOM_DISPLAY_TEMP";
		public const string CustomDisplayPhotoString = "CUSTOM_DISPLAY_PHOTO";
		public const string CustomPhotoShuffleString = "CUSTOM_PHOTO_SHUFFLE";
        public const string CustomPhotoIntervalString = "CUSTOM_PHOTO_INTERVAL";

		public const string ButtonAnimationClickStateString = "BUTTON_ANIMATION";

		public const string ShowPopupString = "SHOW_POPUP";
		public const string HidePopupString = "HIDE_POPUP";

		public const string SetStatusMessageString = "SET_STATUS";
		public const string ClearStatusMessageString = "CLEAR_STATUS";
		public const string c_MessageParamString ="MESSAGE";
		public const string c_DelayParamString ="DELAY";
		public const string c_ImageParamString ="IMGURL";
        public const string c_ImageSizeString = "SIZE";
		public const string c_OKButtonString ="SHOWOK";
        public const string c_SetVolumeFollowRoomCommand = "SET_VOLUME_FOLLOW_ROOM";
		#endregion

		#region Member Variables
		// These are states of the driver
		// Declaring them as private members allows us to use standard Get.. implementation for the properties
		private decimal m_backlightLevel;
		private decimal m_backlightPresetLevel;
		private bool m_clickState = true;
		private bool m_buttonAnimation = true;
		private string m_popupMessage;
		private string m_statusMessage;
        public event EventHandlerDisplayUpdate UpdateDisplay;
        /// <summary>
        /// True only while OnDataFromDriver applies values reported by the panel. The setters then
        /// update state and the display but send no command, so a reported change is not echoed
        /// back to the device.
        /// </summary>
        private bool m_GettingUpdate = false;
        private string m_DriverVersion = "-";

        private bool m_VolumeFollowsSelected = true;

		// General constants
		private const decimal c_PercentFactor = 100.0M;
		private const decimal c_ByteFactor = 255.0M;

		// Ratio to convert byte (0-255) values to percentage (0-100)
		private const decimal c_PercentByteRatio = c_PercentFactor/c_ByteFactor;

        /// <summary>
        /// Order matters. An entry's index is the button ID the commands page sends, and it is also
        /// that button's row in the page's button list.
        /// </summary>
        public ArrayList m_ButtonsInfoArray = new ArrayList();

		#endregion

        #region Construction
        /// <summary>
        /// Button 1 uses the generic press and release events. Buttons 2 to 4 use DIGITAL_1 to
        /// DIGITAL_3, one number below the button.
        /// </summary>
        public Driver()
            : base("100160", "quasario_touchscreen_c57")
        {
            m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Button 1", Event.BUTTON_PRESSED, Event.BUTTON_RELEASED));
            m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Button 2", Event.DIGITAL_1_PRESSED, Event.DIGITAL_1_RELEASED));
            m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Button 3", Event.DIGITAL_2_PRESSED, Event.DIGITAL_2_RELEASED));
            m_ButtonsInfoArray.Add(new ButtonSelectionInfo("Button 4", Event.DIGITAL_3_PRESSED, Event.DIGITAL_3_RELEASED));			       
        }

        /// <summary>
        /// Raised after state changes so an open page can re-read the properties. It does nothing
        /// when there is no subscriber.
        /// </summary>
        private void DoUpdateDisplay()
        {
            if (UpdateDisplay != null)
            {
                UpdateDisplay();
            }
        }
        #endregion

        #region Properties

        // These properties have been implemented as "standard get..." for simplicity.  There 
		// is no reason why the properties HAVE to be implemented this way.
        #region Get/Set Properties

		/// <summary>
		/// The backlight level of the touch screen/keypad
		/// </summary>
		public decimal BacklightLevel
		{
			get{return m_backlightLevel;}
			// Sends only when the value differs. Assigning the current level again sends nothing
			// and does not refresh the display.
			set
			{
				// did it change? If so, update the UI
				if (m_backlightLevel != value)
				{
					m_backlightLevel = value;
                    if (!m_GettingUpdate)
                    {
                        DriverCommand cmd = new DriverCommand(BacklightLevelString);
                        // The property holds a percentage but the panel takes 0-255. For example,
                        // 20 becomes 51 and 100 becomes 255, rounded to the nearest integer.
                        cmd.AddStaticParameter(c_LevelParamString, "INTEGER", PercentToByte(m_backlightLevel).ToString());

                        DataToDriver(cmd.Data);
                    }
                    DoUpdateDisplay();
						
				}

			}
		}

		/// <summary>
		/// The backlight PRESET level of the touch screen/keypad
		/// </summary>
		public decimal BacklightPresetLevel
		{
			get{return m_backlightPresetLevel;}
			set
			{
				// did it change? If so, update the UI
				if (m_backlightPresetLevel != value)
				{
					m_backlightPresetLevel = value;
                    if (!m_GettingUpdate)
                    {
                        DriverCommand cmd = new DriverCommand(BacklightPresetLevelString);
                        // Same percent-to-byte conversion as BacklightLevel.
                        cmd.AddStaticParameter(c_LevelParamString, "INTEGER", PercentToByte(m_backlightPresetLevel).ToString());

                        DataToDriver(cmd.Data);
                    }
                        
                    DoUpdateDisplay();
						
				}

			}
		}

		/// <summary>
		/// When true, click is enabled on the speaker.  When false, click is disabled
		/// </summary>
		public bool ClickState
		{
			get{return m_clickState;}
			set
			{
				// did it change? If so, update the UI
				if (m_clickState != value)
				{
					m_clickState = value;
                    if (!m_GettingUpdate)
                    {
                        DriverCommand cmd = new DriverCommand(SpeakerClickStateString);
                        // The panel's click and animation reports use the words "on" and "off",
                        // and OnDataFromDriver compares against the same words.
                        cmd.AddStaticParameter(c_ParamStateStr, "BOOL", (m_clickState) ? "on" : "off");

                        DataToDriver(cmd.Data);
                    }
                    DoUpdateDisplay();
				}
			}
		}

		/// <summary>
		/// When true, button click animation is enabled.  When false, button animation is disabled
		/// </summary>
        public bool ButtonAnimation
		{
			get{return m_buttonAnimation;}
			set
			{
				// did it change? If so, update the UI
				if (m_buttonAnimation != value)
				{
					m_buttonAnimation = value;
                    if (!m_GettingUpdate)
                    {
                        DriverCommand cmd = new DriverCommand(ButtonAnimationClickStateString);
                        cmd.AddStaticParameter(c_ParamStateStr, "BOOL", (m_buttonAnimation) ? "on" : "off");

                        DataToDriver(cmd.Data);
                    }
                    DoUpdateDisplay();
				}
			}
		}

		/// <summary>
		/// The status message that is sent to the On Screen Display
		/// </summary>
		public string PopupMessage
		{
			get{return m_popupMessage;}
			set
			{	
				// Refreshes the display even when the text is unchanged, and sends nothing to the
				// panel.
				m_popupMessage = value;
                DoUpdateDisplay();
			}
		}

		/// <summary>
		/// The volatile status message that is sent to the On Screen Display
		/// </summary>
		public string StatusMessage
		{
			get{return m_statusMessage;}
			set
			{	
				m_statusMessage = value;
                DoUpdateDisplay();
			}
		} 


		/// <summary>
		/// Stays "-" until the panel reports a version element.
		/// </summary>
		public string DriverVersion
		{
			get{return m_DriverVersion;}
		} 
		#endregion
		#endregion

        #region Data Handlers
        /// <summary>
		/// The xml sent by the device is processed by this function and published on the properties page
		/// </summary>
		/// <param name="xml"></param>
        public override void OnDataFromDriver(string xml)
		{ 
			// Setting the BacklightLevel property puts the new value on the properties page
			// NOTE: The value returned has to be in a raw string and 0-255.  These need to be
			// converted to Integer (0-100).

            m_GettingUpdate = true;
            try
            {

            // Every setter below runs with m_GettingUpdate raised, so values are recorded without
            // being sent back.
            XmlDocument doc = new XmlDocument();
            // No resolver, so no external DTDs or entities named in the panel's XML are fetched
            // while parsing.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            
            XmlNode node = doc.SelectSingleNode("//backlight_changed");
            if (node != null)
            {
                // Levels arrive as hexadecimal text. For example, "80" is 128, which becomes about
                // 50.2 percent.
                this.BacklightLevel = ByteToPercent(Convert.ToInt16(node.InnerXml,16));
            }

			node = doc.SelectSingleNode("//backlight_preset_changed");
			if (node != null)
			{
				this.BacklightPresetLevel = ByteToPercent(Convert.ToInt16(node.InnerXml,16));
			}

            node = doc.SelectSingleNode("//click_state_changed");
			if (node != null)
			{
                // Anything other than exactly "on" counts as off, including "ON" or an empty
                // element.
                this.ClickState = (node.InnerText == "on");
			}

			node = doc.SelectSingleNode("//button_animation");
			if (node != null)
			{
                this.ButtonAnimation = (node.InnerText == "on");
			}

			node = doc.SelectSingleNode("//version");
			if (node != null)
			{
				// Stored without a setter. The DoUpdateDisplay call at the end of this method
				// publishes it.
				m_DriverVersion = node.InnerXml;
			}

            // get the properties from the device
            node = doc.SelectSingleNode("//online_changed");
            if (node != null)
            {
                // bool.Parse accepts only true or false, in any letter case, and throws otherwise.
                // When the panel comes online its properties are requested again.
                if (bool.Parse(node.InnerXml))
                {
                    DriverCommand GetPropertiesCmd = new DriverCommand("GET_PROPERTIES");
                    DataToDriver(GetPropertiesCmd.Data);
                }
            }

            node = doc.SelectSingleNode("//volume_follow_room");
            if (node != null)
            {
                // Because m_GettingUpdate is set, the panel's setting is recorded without sending
                // SET_VOLUME_FOLLOW_ROOM back.
                VolumeFollowsSelected = bool.Parse(node.InnerText);
            }
            // One final refresh covers fields stored without a setter, such as the version.
            DoUpdateDisplay();
            }
            finally
            {
                m_GettingUpdate = false;
            }
		}


        /// <summary>
        /// Check if we have already registered our events, if not do so.
        /// </summary>
        public void CheckInitialization()
        {
            if (!m_HasBeenInitialized)
            {
                foreach (ButtonSelectionInfo Btn in m_ButtonsInfoArray)
                {
                    int Value = (int)Btn.PressEvent;
                    // The Contains check keeps events already present from being added twice. The
                    // description uses the button name, e.g. "When NAME Button 2 is pressed".
                    if (Events.Contains(Value) == false)
                    {
                        Events.Add(new DriverEvent(Value, "When NAME " + Btn + " is pressed"));
                    }

                    Value = (int)Btn.ReleaseEvent;
                    if (Events.Contains(Value) == false)
                    {
                        Events.Add(new DriverEvent(Value, "When NAME " + Btn + " is released"));
                    }
                }

                // get the properties from the device
                {
                    // Properties are requested only once, together with event registration.
                    DriverCommand GetPropertiesCmd = new DriverCommand("GET_PROPERTIES");
                    DataToDriver(GetPropertiesCmd.Data);

                    m_HasBeenInitialized = true;
                }
            }
        }

        public override Control IdentifyControl
        {
            get
            {
                Image picture = null;
                // Opening the identify page is what triggers the one-time initialization.
                CheckInitialization();
                string description;

                if (IsC5)
                {
                    // The resource name must match the embedded resource exactly.
                    // GetManifestResourceStream returns null for an unknown name, and
                    // Image.FromStream then throws.
                    picture = Image.FromStream(GetType().Assembly.GetManifestResourceStream("quasario_touchscreen_c57.res.touchscreen_identify_c5.gif"));
                    description = "Press the right-most button on the bottom edge of the In-Wall Touch Screen, or type the network address below.";
                }
                else
                {
                    picture = Image.FromStream(GetType().Assembly.GetManifestResourceStream("quasario_touchscreen_c57.res.touchscreen_identify_c7.gif"));
                    description = "Press the right-most button on the bottom edge of the In-Wall Touch Screen, or type the network address below.";
                }

                return new IdentifyControl(picture, description);
            }
        }

        public bool IsC5
        {
            get
            {
                return true;
            }
        }

        public bool VolumeFollowsSelected
        {
            get { return m_VolumeFollowsSelected; }
            set
            {
                // Sends only on change, like the other setters, but unlike them it does not raise
                // UpdateDisplay.
                if (m_VolumeFollowsSelected != value)
                {
                    m_VolumeFollowsSelected = value;
                    if (!m_GettingUpdate)
                    {
                        // Send the command to the device
                        DriverCommand cmd = new DriverCommand(c_SetVolumeFollowRoomCommand);
                        // Sent as .NET bool text, "True" or "False".
                        cmd.AddStaticParameter("FOLLOW", m_VolumeFollowsSelected.ToString());
                        DataToDriver(cmd.Data);
                    }
                }
            }
        }

		private bool GetBoolCapability(string CapabilityName)
		{
			bool Result = false;
			// An absent capability reads as false. A present one must parse with bool.Parse or
			// this throws.
			if (HasCapability(CapabilityName))
			{
				Result = bool.Parse(GetCapability(CapabilityName));
			}

			return Result;
		}
        #endregion

        #region Wizard

        /// <summary>
		/// The wizard form is injected into the driver wizard process.  
		/// </summary>
		/// <returns></returns>
		protected override Form OnGetWizardForm()
		{
			VirtualDriverWizard wiz = new VirtualDriverWizard("Media Controller");

			// Pages appear in the order added: information first, then audio/video output
			// connections.
			wiz.AddPage(new InfoWizardPage(this, "Information"));
			wiz.AddPage(new AudioVideoWizardPage (this, "Define Audio/Video Output Connections", false));

			return wiz;
		}
		

        public override Control CommandsControl
        {
            // Each access builds a new page bound to this driver; none is cached.
            get { return new CommandsControl(this); }
        }

        public override Control ConditionalsControl
        {
            get { return new ConditionalsControl(this, CodeItemType.Conditional); }
        }

        public override Control LoopsControl
        {
            get { return new ConditionalsControl(this, CodeItemType.Loop); }
        }

        public override Control EventsControl
        {
            get { return new EventsControl(this); }
        }

        /// <summary>
        /// Controls property page for the driver
        /// </summary>
        /// <returns></returns>
        public override Control PropertiesControl
        {
            get { return new PropertiesControl(this); }
        }

		#endregion

		#region Private Static Member Functions

		// The logic for all values closer to 255 to round to 255 instead of 100 is part
		// of the system.
		private static decimal ByteToPercent(int InBValue)
		{
			decimal Result;
			// Example: 128 gives about 50.2. The clamp caps the result at 100 for 255, however the
			// ratio rounds, and for any larger input.
			Result = Convert.ToDecimal(InBValue) * c_PercentByteRatio;

			if (Result > 100)
				Result = 100;
			
			return Result;
		}

		// The integer portion gets truncated - hence the logic for all values closer to
		// 100 to be rouded off to 100 and not 255 is part of the system.
		private static int PercentToByte(decimal InDValue)
		{
			// Convert to nearest integer and return
			// Clipping at 255 is not required as the maximum possible input values is
			// limited to 100
			return Convert.ToInt16(InDValue/c_PercentByteRatio);
		}

		#endregion 
	}
}
