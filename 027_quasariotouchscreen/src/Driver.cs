using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using System.Resources;
using System.Reflection;
using Quasario.Designer.Interfaces;  // Needed for CodeItemType

namespace quasario_touchscreen
{
	enum Conditional //these values must be unique
	{
		ON					= 0,
		OFF					= 1,
		BACKLIGHT_LEVEL		= 2,
		BACKLIGHT_PRESET_LEVEL = 3
	}

	enum Command
	{
		SET_BACKLIGHT		= 0,
		SET_BACKLIGHT_PRESET = 1,
		SET_CLICK_ON = 2,
		SET_CLICK_OFF = 3,
		SHOW_POPUP			= 4,	//popup over top of current room
		HIDE_POPUP			= 5,	//remove popup, will become active room
		SHOW_STATUS			= 6,
		CLEAR_STATUS		= 7
	}

	enum AV //audio video connection defines.
	{
		STEREO_OUT_1        = 4000,
		STEREO_OUT_2        = 4001,
	}

	//this defines the event numbers for various events that can happen in the proxy
	public enum Event
	{
		/// <summary>
		/// These numbers must match the event numbers the proxy uses. CheckInitialization registers
		/// them by value.
		/// </summary>
		SHORTCUT_PRESSED		= 1,
		SHORTCUT_RELEASED		= 2,
		BACKLIGHTLEVEL			= 3,
		BACKLIGHTPRESETLEVEL	= 4,
		CLICK_ENABLED			= 5,
		CLICK_DISABLED			= 6,
		POPUP_MESSAGE			= 7,
		STATUS_MESSAGE			= 8,
		BUTTON1_PRESSED			= 9,
		BUTTON1_RELEASED		= 10,
		BUTTON2_PRESSED			= 11,
		BUTTON2_RELEASED		= 12,
		BUTTON3_PRESSED			= 13,
		BUTTON3_RELEASED		= 14,
		BUTTON4_PRESSED			= 15,
		BUTTON4_RELEASED		= 16
	}


	/// <summary>
	/// Used to update the properties page with the current backlight level
	/// </summary>
	public delegate void EventDataChanged(byte backlightLevel, byte backlightPresetLevel, bool clickState, bool buttonAnimation);

	/// <summary>
	/// Updates the properties page with the driver version
	/// </summary>
	public delegate void EventVersion(string version);

	/// <summary>
	/// Signals that the display should be refreshed
	/// </summary>
	public delegate void EventHandlerDisplayUpdate();

	/// <summary>
	/// Touchscreen driver for the designer.
	/// </summary>
	public class Driver : ProxyProtocolBase
	{
		// Certain parameters constant key values.
		public const string c_ParamButtonIDStr         = "BUTTON_ID";
		public const string c_ParamStateStr				     = "STATE";
		public const string c_OutputParamString			       = "OUTPUT";
		/// <summary>
		/// The properties page sends these command names as literal text, so changing a constant
		/// here does not change what the page sends.
		/// </summary>
		public const string BacklightLevelString			     = "SET_BACKLIGHT";
		public const string BacklightPresetLevelString		 = "SET_BACKLIGHT_PRESET";
		public const string SpeakerClickStateString			 = "SET_CLICK_STATE";
		public const string PlayClickString				       = "MAKE_CLICK";
		public const string ScreenSaverModeString			     = "SET_SCREENSAVER_MODE";
		public const string ScreenSaverStartTimeString		 = "SET_SCREENSAVER_START_TIME";
		public const string c_LevelParamString				       = "LEVEL";
		public const string c_ModeParamString				       = "MODE";
		public const string c_TimeParamString				       = "TIME";
		public const string CustomDisplayMediaString       = "CUSTOM_DISPLAY_MEDIA";
		public const string CustomDisplayTimeString        = "CUSTOM_DISPLAY_TIME";
		public const string CustomDisplayDateString        = "CUSTOM_DISPLAY_DATE";
		public const string CustomDisplayTempString        = "CUSTOM_DISPLAY_TEMP";
		public const string CustomDisplayPhotoString       = "CUSTOM_DISPLAY_PHOTO";
		public const string CustomPhotoShuffleString       = "CUSTOM_PHOTO_SHUFFLE";
		public const string CustomPhotoIntervalString      = "CUSTOM_PHOTO_INTERVAL";
	    public const string ButtonAnimationClickStateString	 = "BUTTON_ANIMATION";

        private const int c_DefaultAudioVolume = 0;
        private const int c_AudioVolumeMax = 100;
        private const int c_AudioVolumeMin = 0;

		// UI
		public const string ShowPopupString = "SHOW_POPUP";
		public const string HidePopupString = "HIDE_POPUP";
		public const string SetStatusMessageString = "SET_STATUS";
		public const string ClearStatusMessageString = "CLEAR_STATUS";
		public const string c_MessageParamString = "MESSAGE";
		public const string c_DelayParamString = "DELAY";
		public const string c_ImageParamString = "IMGURL";
		public const string c_ImageSizeString = "SIZE";
		public const string c_OKButtonString = "SHOWOK";

		private bool								m_HasBeenInitialized = false;
		public event EventDataChanged				OnDataChange;
		public event EventVersion					OnVersion;
		public event EventHandlerDisplayUpdate      UpdateDisplay;
		private byte								m_backlightLevel;
		private byte								m_backlightPresetLevel;
		/// <summary>
		/// Click and animation start enabled until the device reports otherwise.
		/// </summary>
		private bool								m_clickState = true;
		private bool								m_buttonAnimation = true;
		private string								m_popupMessage;
		private string								m_statusMessage;
		private string                              m_DriverVersion = "";

	    private int m_AudioVolume1;
        private int m_AudioVolume2;
		/// <summary>
		/// default constructor
		/// </summary>
		public Driver() : base("100060", "quasario_touchscreen")
		{
		}

		/// <summary>
		/// Handle the BACKLIGHT_LEVEL property set for the driver
		/// </summary>
		public byte BacklightLevel
		{
			get { return m_backlightLevel; }
			set { m_backlightLevel = value;
				  // Each setter raises OnDataChange with all four values on the caller's thread,
				  // so listeners that touch controls must marshal to their own thread.
				  if (OnDataChange != null)
					  OnDataChange(m_backlightLevel, m_backlightPresetLevel, m_clickState, m_buttonAnimation);
			}
		}

		/// <summary>
		/// Handle the BACKLIGHT_PRESET_LEVEL property set for the driver
		/// </summary>
		public byte BacklightPresetLevel
		{
			get { return m_backlightPresetLevel; }
			set { m_backlightPresetLevel = value;
				  if (OnDataChange != null)
					  OnDataChange(m_backlightLevel, m_backlightPresetLevel, m_clickState, m_buttonAnimation);
			}
		}

		/// <summary>
		/// Handle the CLICK_ENABLED property set for the driver
		/// </summary>
		public bool ClickState 
		{
			get { return m_clickState; }
			set { m_clickState = value;
				  if (OnDataChange != null)
					  OnDataChange(m_backlightLevel, m_backlightPresetLevel, m_clickState, m_buttonAnimation);
			}
		}

		/// <summary>
		/// Handle the BUTTON_ANIMATION property set for the driver
		/// </summary>
		public bool ButtonAnimation 
		{
			get { return m_buttonAnimation; }
			set { m_buttonAnimation = value;
				  if (OnDataChange != null)
					  OnDataChange(m_backlightLevel, m_backlightPresetLevel, m_clickState, m_buttonAnimation);
			}
		}

		/// <summary>
		/// Handle the POPUP_MESSAGE property set for the driver
		/// </summary>
		public string PopupMessage
		{
			get { return m_popupMessage; }
			set { m_popupMessage = value;
				  // Popup and status text are not part of the event. Listeners just receive the
				  // current levels and states again.
				  if (OnDataChange != null)
					  OnDataChange(m_backlightLevel, m_backlightPresetLevel, m_clickState, m_buttonAnimation);
			}
		}


		/// <summary>
		/// Handle the STATUS_MESSAGE property set for the driver
		/// </summary>
		public string StatusMessage
		{
			get { return m_statusMessage; }
			set { m_statusMessage = value;
				  if (OnDataChange != null)
					  OnDataChange(m_backlightLevel, m_backlightPresetLevel, m_clickState, m_buttonAnimation);
			}
		}

		/// <summary>
		/// Handle the VERSION property set for the driver
		/// </summary>
		public String DriverVersion
		{
			// Write-only. OnVersion receives the raw text, including any quotes around it.
			set 
			{
				m_DriverVersion = value;
				if (OnVersion != null)
					OnVersion(m_DriverVersion);
			}
		}

		/// <summary>
		/// GetStereoVolumes
		/// 
		/// Asks the driver for the current volume levels of the stereo outputs
		/// </summary>
		public void GetStereoVolumes()
		{
			// Get volume information from driver
			DriverCommand myCommand = new DriverCommand ("GET_VOLUME_LEVELS");
			// The reply comes back through OnDataFromDriver as a VolumeLevels element.
			this.DataToDriver (myCommand.Data);

		}

		/// <summary>
		/// Handle the TOUCHSCREEN based data from the driver
		/// </summary>
		/// <param name="xml"></param>
		public override void OnDataFromDriver(string xml)
		{
			// Each probe runs independently with a "//" search, so one message may update several
			// values, and only the first element of each name is used.
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			// A null resolver keeps LoadXml from fetching DTDs or external entities named in the
			// incoming text.
			xDoc.XmlResolver = null;
			// Malformed text throws XmlException out of this method before any property changes.
			xDoc.LoadXml(xml);

			// Probe for backlight change
			XmlNode node = xDoc.SelectSingleNode("//backlight_changed");
			if (node != null)
			{
				// The level arrives as hex text on a 0 to 255 scale. For example, "80" is 128,
				// giving 50.196, stored as 50, and "100" is 256, giving 100.39, clamped to 100.
				int tmpInt = Convert.ToInt16(node.InnerXml, 16);
				Double level = Convert.ToDouble(tmpInt);

				// Convert to the range of 0-100
				level /= 255;
				level *= 100;
				
				// Ensure we don't go over 100%.
				if (level > 100)
					level = 100;

				BacklightLevel = Convert.ToByte(level);
			}

			// Probe for backlight preset change
			node = xDoc.SelectSingleNode("//backlight_preset_changed");
			if (node != null)
			{
				// Same conversion as backlight_changed. For example, "FF" is 255, stored as 100.
				int tmpInt = Convert.ToInt16(node.InnerXml, 16);
				Double level = Convert.ToDouble(tmpInt);

				// Convert to the range of 0-100
				level /= 255;
				level *= 100;
				
				// Ensure we don't go over 100%.
				if (level > 100)
					level = 100;

				BacklightPresetLevel = Convert.ToByte(level);
			}

			// Pobe for clickState change
			node = xDoc.SelectSingleNode("//click_state_changed");
			if (node != null)
			{
				// Only the exact text "on" enables the click. "ON", empty text or anything else
				// turns it off.
				if (node.InnerText == "on")
					this.ClickState = true;
				else
					this.ClickState = false;
			}

			// Pobe for buttonAnimation change
			node = xDoc.SelectSingleNode("//button_animation");
			if (node != null)
			{
				if (node.InnerText == "on")
					this.ButtonAnimation = true;
				else
					this.ButtonAnimation = false;
			}

			// Probe for popup_message change
			node = xDoc.SelectSingleNode("//popup_message_changed");
			if (node != null)
				PopupMessage = node.InnerText;

			// Probe for status_message change
			node = xDoc.SelectSingleNode("//status_message_changed");
			if (node != null)
				StatusMessage = node.InnerText;

			// Probe for driver version
			node = xDoc.SelectSingleNode("//version");
			if (node != null)
				DriverVersion = node.InnerXml;

			// Probe for online changed
			node = xDoc.SelectSingleNode("//online_changed");
			// Boolean.Parse accepts "true" or "false" in any case and throws on other text. Coming
			// online triggers a fresh GET_PROPERTIES so the page gets current values.
			if (node != null && Boolean.Parse(node.InnerXml))
			{
				//refresh app 
				DriverCommand myCommand = new DriverCommand("GET_PROPERTIES");
				this.DataToDriver(myCommand.Data);
			}

			node = xDoc.SelectSingleNode("//VolumeLevels");
            if (node != null)
            {
                // Parse out the children
                for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
                {
                    string name = child.LocalName;
                    string t = child.InnerXml;
                    // int.Parse throws on non-numeric text. Children named other than Volume1 and
                    // Volume2 are parsed and then ignored.
                    int volumeLevel = int.Parse(t);

                    switch (name)
                    {
                        case "Volume1":
                            AudioVolume1 = volumeLevel;
                            break;
                        case "Volume2":
                            AudioVolume2 = volumeLevel;
                            break;
                    }
                }
            }

			// Raised after every message, whether or not any element matched.
			if ( UpdateDisplay != null )
			{
				UpdateDisplay();
			}
		}

		/// <summary>
		/// Check to see if we have loaded our lists, and load them if they aren't loaded yet.
		/// </summary>
		public void CheckInitialization()
		{
			// Runs once per instance. The Contains tests keep an event number from being added
			// twice when Events already holds it.
			if (m_HasBeenInitialized == false)
			{
				// Add Events 
				// These must match the values in the proxy for the proper events to be handled
				int nEvent = (int) quasario_touchscreen.Event.SHORTCUT_PRESSED;
 				if (Events.Contains (nEvent) == false)
					Events.Add(new DriverEvent(nEvent, "When NAME shortcut button is pressed"));

				nEvent = (int) quasario_touchscreen.Event.SHORTCUT_RELEASED;
 				if (Events.Contains (nEvent) == false)
					Events.Add(new DriverEvent(nEvent, "When NAME shortcut button is released"));

				// The four hardware button events are registered only when the service types
				// include the v2 touchscreen.
				if( Array.IndexOf( GetServiceType(), "c4:quasario_v2_touchscreen" ) >= 0 )
				{
					nEvent = (int) quasario_touchscreen.Event.BUTTON1_PRESSED;
					if (Events.Contains (nEvent) == false)
						Events.Add(new DriverEvent(nEvent, "When NAME button 1 is pressed"));

					nEvent = (int) quasario_touchscreen.Event.BUTTON1_RELEASED;
					if (Events.Contains (nEvent) == false)
						Events.Add(new DriverEvent(nEvent, "When NAME button 1 is released"));

					nEvent = (int) quasario_touchscreen.Event.BUTTON2_PRESSED;
					if (Events.Contains (nEvent) == false)
						Events.Add(new DriverEvent(nEvent, "When NAME button 2 is pressed"));

					nEvent = (int) quasario_touchscreen.Event.BUTTON2_RELEASED;
					if (Events.Contains (nEvent) == false)
						Events.Add(new DriverEvent(nEvent, "When NAME button 2 is released"));

					nEvent = (int) quasario_touchscreen.Event.BUTTON3_PRESSED;
					if (Events.Contains (nEvent) == false)
						Events.Add(new DriverEvent(nEvent, "When NAME button 3 is pressed"));

					nEvent = (int) quasario_touchscreen.Event.BUTTON3_RELEASED;
					if (Events.Contains (nEvent) == false)
						Events.Add(new DriverEvent(nEvent, "When NAME button 3 is released"));

					nEvent = (int) quasario_touchscreen.Event.BUTTON4_PRESSED;
					if (Events.Contains (nEvent) == false)
						Events.Add(new DriverEvent(nEvent, "When NAME button 4 is pressed"));

					nEvent = (int) quasario_touchscreen.Event.BUTTON4_RELEASED;
					if (Events.Contains (nEvent) == false)
						Events.Add(new DriverEvent(nEvent, "When NAME button 4 is released"));
				}

				m_HasBeenInitialized = true;
			}
		}


		#region Identify
        /// <summary>
        /// User control to display when Identify is run
        /// </summary>
        public override Control IdentifyControl
        {
            get
            {
                // The resource name must match the embedded file's full manifest name. Each access
                // loads the image again and builds a new control.
                Image imgIdentify = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("quasario_touchscreen.res.touchscreen_identify.gif"));
                string strDescription = "Press the enter button on the front of the Touchscreen, or type the network address below.";
                return new IdentifyControl(imgIdentify, strDescription);
            }
        }
        #endregion

        public int AudioVolume1
        {
            get { return m_AudioVolume1; }
            set
            {
                // Values outside 0 to 100 are ignored, and the previous volume is kept.
                if ((value >= c_AudioVolumeMin) && (value <= c_AudioVolumeMax))
                    m_AudioVolume1 = value;
            }
        }

        public int AudioVolume2
        {
            get { return m_AudioVolume2; }
            set
            {
                // Same range rule as AudioVolume1.
                if ((value >= c_AudioVolumeMin) && (value <= c_AudioVolumeMax))
                    m_AudioVolume2 = value;
            }
        }

		/// <summary>
		/// Pages appear in the order added: information first, then audio/video output connections.
		/// </summary>
		protected override Form OnGetWizardForm()
		{
			VirtualDriverWizard wiz = new VirtualDriverWizard("Media Controller");

            wiz.AddPage(new InfoWizardPage(this, "Information"));

            AudioVideoWizardPage p2 = new AudioVideoWizardPage(this, "Define Audio/Video Output Connections", false);
            wiz.AddPage(p2);

			return wiz;
		}


        /// <summary>
        /// Create an instance of the Conditional User control
        /// </summary>
        public override Control ConditionalsControl
        {
            // The same control type serves conditionals and loops, and CodeItemType selects which
            // one it lists.
            get 
            {
				// We want only conditionals
                return new ConditionalsControl(this, CodeItemType.Conditional);
            }
        }
		/// <summary>
		/// Create an instance of the Loops User control
		/// </summary>
		public override Control LoopsControl
		{
			get 
			{
				// We want only loops
				return new ConditionalsControl(this,CodeItemType.Loop);
			}
		}

		/// <summary>
		/// Create an instance of the Commands User control
		/// </summary>
		public override Control CommandsControl
		{
			get
			{
				return new CommandsControl(this);
			}
		}

		/// <summary>
		/// Create an instance of the Events User control
		/// </summary>
		public override Control EventsControl
		{
			get
			{
				return new EventsControl(this);				
			}
		}

        /// <summary>
        /// Create an instance of the Properties User control
        /// </summary>
        public override Control PropertiesControl
        {
            // Each access builds a new page, which subscribes to this driver's events on load and
            // unsubscribes on dispose.
            get
            {
                return new PropertiesControl(this);
            }
        }

		/// <summary>
		/// Create an instance of the Control User control
		/// </summary>
		public override Control ControlControl
		{
			get
			{
				return new ControlControl(this);				
			}
		}
    }
}
