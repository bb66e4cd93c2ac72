using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Common.Driver.WizardPages;
using Quasario.Designer.Interfaces;

namespace garrinia
{
    /// <summary>
    /// The TCP/IP or Zigbee keypad device driver.
    /// </summary>
    public class Driver : Quasario.Common.Driver.ProxyProtocolBase, Quasario.Designer.Interfaces.IDriverProperties
    {
        public const String c_ParamButtonIDStr =    "BUTTON_ID";
        public const String c_ParamStateStr =       "STATE";
        public const String c_ParamColorStr =       "COLOR";
        public const String c_ParamFollowStr =      "FOLLOW";

        private const String c_DefaultOnColorStr =          "0000b0";
        private const String c_DefaultOffColorStr =         "b00000";
        private const Boolean c_DefaultButtonState =        false;
        private const Boolean c_DefaultManagedFlag =        true;
        private const Boolean c_DefaultClickState =         false;
        private const Boolean c_DefaultFollowColorFlag =    true;
        private const Boolean c_DefaultControlBound =       false;
        /// <summary>
        /// Fixed size of the button cache; valid indices are 0 to 5.
        /// </summary>
        private const Int32  c_ButtonCountMax =             6;
        /// <summary>
        /// Marks a ButtonStatus notification that carried no button number.
        /// </summary>
        private const Int32  c_InvalidButtonIndex =         -1;

        /// <summary>
        /// A two-button keypad is addressed at indices 0 and 2.
        /// </summary>
        public const Int32  c_TwoButtonSpecialCase =        2;

        /// <summary>
        /// Private class data.
        /// </summary>
        private Boolean     m_zigbee =              true;
        private Int32       m_count =               0;
        /// <summary>
        /// Highest valid button index, kept in step with ButtonCount by its setter.
        /// </summary>
        private Int32       m_MaxButtonIndex = 		0;
        private Boolean     m_HasBeenInitialized =  false;

        private String       m_MACString = "-";
        private String       m_VersionString = "-";

        /// <summary>
        /// Holds the data for each indexable button.
        /// </summary>
        private struct ButtonInfoStruct
        {
            public String   OnColor;
            public String   OffColor;
            public String   CurColor;
            public Color    TargetColor;
            public Boolean  IsManaged;
            public Boolean  IsClick;
            public Boolean  CurState;
            public Boolean  FollowBoundColor;
            public Boolean  IsControlBound;
        }
        private ButtonInfoStruct[] Buttons;
        /// <summary>
        /// Handlers for display updates, added and removed through the UpdateDisplay event.
        /// </summary>
        private EventHandlerDisplayUpdate   d;

        /// <summary>
        /// Driver class constructor.
        /// </summary>
        public Driver()
            :base("100026", "garrinia")
        {
            // Build the array for the buttons
            Buttons = new ButtonInfoStruct[ c_ButtonCountMax ];

            // fill in defaults
            for (Int32 i = 0; i < c_ButtonCountMax; i++)
            {
                Buttons[i].OnColor              = c_DefaultOnColorStr;
                Buttons[i].OffColor             = c_DefaultOffColorStr;

                // Buttons start showing their off colour, which matches the initial state of
                // false.
                Buttons[i].CurColor             = c_DefaultOffColorStr;
                // TargetColor starts as Green and is never set from device data.
                Buttons[i].TargetColor          = Color.Green;
                Buttons[i].CurState             = c_DefaultButtonState;
                Buttons[i].IsClick              = c_DefaultClickState;
                Buttons[i].IsManaged            = c_DefaultManagedFlag;
                Buttons[i].FollowBoundColor     = c_DefaultFollowColorFlag;
                Buttons[i].IsControlBound       = c_DefaultControlBound;
            }

            Commands.Add( new DriverCommand( (Int32)Command.SET_LED_COLOR, Command.SET_LED_COLOR.ToString(), "Set the LED of button INTEGER on NAME to STRING" ) );
            Commands.Add( new DriverCommand( (Int32)Command.SET_LED_STATE, Command.SET_LED_STATE.ToString(), "Set the LED state of button INTEGER on NAME to STRING" ) );
            Commands.Add( new DriverCommand( (Int32)Command.DO_PUSH, Command.DO_PUSH.ToString(), "Push button INTEGER on NAME" ) );
            Commands.Add( new DriverCommand( (Int32)Command.DO_RELEASE, Command.DO_RELEASE.ToString(), "Release button INTEGER on NAME" ) );
            Commands.Add( new DriverCommand( (Int32)Command.DO_CLICK, Command.DO_CLICK.ToString(), "Click button INTEGER on NAME" ) );
            Commands.Add( new DriverCommand( (Int32)Command.SET_ALL_LED_COLOR, Command.SET_ALL_LED_COLOR.ToString(), "Set all LEDs on NAME to STRING" ) );
            Commands.Add( new DriverCommand( (Int32)Command.SET_ALL_LED_OFF_COLOR, Command.SET_ALL_LED_OFF_COLOR.ToString(), "Set the off color of all LEDs on NAME to STRING" ) );
            Commands.Add( new DriverCommand( (Int32)Command.SET_ALL_LED_ON_COLOR, Command.SET_ALL_LED_ON_COLOR.ToString(), "Set the on color of all LEDs on NAME to STRING" ) );
            Commands.Add( new DriverCommand( (Int32)Command.SET_LED_ON, Command.SET_LED_ON.ToString(), "Set the on color of the LED of button INTEGER on NAME to STRING" ) );
            Commands.Add( new DriverCommand( (Int32)Command.SET_LED_OFF, Command.SET_LED_OFF.ToString(), "Set the off color of the LED of button INTEGER on NAME to STRING" ) );

            Conditionals.Add( new DriverConditional( (Int32)Conditional.LED_STATE_ON, Conditional.LED_STATE_ON.ToString(), "the LED of button INTEGER on NAME is on" ) );
            Conditionals.Add( new DriverConditional( (Int32)Conditional.LED_STATE_OFF, Conditional.LED_STATE_OFF.ToString(), "the LED of button INTEGER on NAME is off" ) );
            Conditionals.Add( new DriverConditional( (Int32)Conditional.LED_COLOR_EQ, Conditional.LED_COLOR_EQ.ToString(), "the LED of button INTEGER on NAME is STRING" ) );
            Conditionals.Add( new DriverConditional( (Int32)Conditional.LED_COLOR_NEQ, Conditional.LED_COLOR_NEQ.ToString(), "the LED of button INTEGER on NAME is not STRING" ) );

            // Their parameters: the button, counted from 0 as the keypad's controls send it, then the LED state or
            // the colour (rrggbb, as the LED colours are kept).
            foreach ( System.Collections.IEnumerable items in new System.Collections.IEnumerable[] { Commands, Conditionals } )
            {
                foreach ( DriverCodeItem item in items )
                {
                    if ( item.RawDescription.Contains( "button INTEGER" ) )
                        item.DeclareParameter( c_ParamButtonIDStr, 0, c_ButtonCountMax - 1 );
                    if ( item.Name == Command.SET_LED_STATE.ToString() )
                        item.DeclareParameter( c_ParamStateStr, "BOOL", "True", "False" );
                    else if ( item.RawDescription.Contains( "STRING" ) )
                        item.DeclareParameter( c_ParamColorStr, "STRING" );
                }
            }
        }

        /// <summary>
        /// The press and release events of the keypad's buttons, numbered for the user from the top.
        /// </summary>
        private void AddButtonEvents()
        {
            Int32 number = 0;
            for (Int32 i = 0; i < c_ButtonCountMax; i++)
            {
                Boolean present = (m_count == c_TwoButtonSpecialCase) ? (i == 0 || i == c_TwoButtonSpecialCase) : (i <= m_MaxButtonIndex);
                if (present)
                    number++;
                for (Int32 id = 2 * i + 1; id <= 2 * i + 2; id++)
                {
                    if (Events.Contains(id))
                        Events.Remove(Events[id]);
                    if (present)
                        Events.Add(new DriverEvent(id, ((Event)id).ToString(), String.Format("When NAME button {0} is {1}", number, (id % 2 == 1) ? "pressed" : "released")));
                }
            }
        }

        /// <summary>
        /// Helper function to write driver state information for the Composer property window.
        /// </summary>
        private void WriteButtonProperties(XmlTextWriter writer, Int32 buttonIndex)
        {
            writer.WriteStartElement( "button" );

            writer.WriteElementString( "button_id",         buttonIndex.ToString() );
            writer.WriteElementString( "on_led",            OnLed( buttonIndex ) );
            writer.WriteElementString( "off_led",           OffLed( buttonIndex ) );
            writer.WriteElementString( "cur_led",           CurLed( buttonIndex ) );
            writer.WriteElementString( "managed_state",     ManagedFlag( buttonIndex ).ToString() );
            
            writer.WriteEndElement();
        }

        #region IKeypadProperties Members
        /// <summary>
        /// Returns the driver state information for the Composer property window.
        /// </summary>
        String IDriverProperties.GetProperties()
        {
            StringWriter writer = new StringWriter();

            XmlTextWriter xmlWriter = new XmlTextWriter( writer );

            xmlWriter.WriteStartElement( "properties" );

            // With two buttons the keypad's buttons sit at indices 0 and 2, not 0 and 1, so only
            // those two are written; index 1 is skipped.
            if (m_count == c_TwoButtonSpecialCase)
            {
                WriteButtonProperties(xmlWriter, 0);
                WriteButtonProperties(xmlWriter, c_TwoButtonSpecialCase);
            }
            else
            {
                // Inclusive bound: MaxButtonIndex is the last valid index, not the count.
                for (Int32 i = 0; i <= MaxButtonIndex; i++)
                {
                    WriteButtonProperties( xmlWriter, i );
                }
            }

            xmlWriter.WriteEndElement();

            xmlWriter.Close();

            return ( writer.ToString() );
        }

        /// <summary>
        /// Sets the driver state information from the Composer property window.
        /// </summary>
        public void SetProperties(String properties)
        {
            // A null or empty string sends nothing.
            if ( (properties != null) && (properties.Length > 0) )
            {
                DriverCommand cmd = null;
                cmd = new DriverCommand( "SET_ALL_BUTTONS" );
                cmd.AddStaticParameter( "DEVICE_INFO", "STRING", properties );
                DataToDriverEx( cmd.Data );
            }
        }
        #endregion

        #region ProxyProtocolBase Members
        /// <summary>
        /// Called by base when new data is available available from the driver.
        /// </summary>
        public override void OnDataFromDriver(String xml)
        {
            // Set when any part of the message changes cached state, so listeners are told only
            // about real updates.
            Boolean DisplayNeedsUpdate = false;
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xml);
            // handle any notifications
            XmlNode node = xDoc.SelectSingleNode("//ButtonStatus");
            if (node != null)
            {
                Int32 ID = c_InvalidButtonIndex;
                String sOnColor = c_DefaultOnColorStr;
                String sOffColor = c_DefaultOffColorStr;
                String sCurColor = c_DefaultOffColorStr;
                Boolean bCurState = c_DefaultButtonState;
                Boolean bIsClick = c_DefaultClickState;
                Boolean bIsManaged = c_DefaultManagedFlag;
                Boolean bFollowBoundColor = c_DefaultFollowColorFlag;
                Boolean bIsControlBound = c_DefaultControlBound;

                // Unknown child elements are ignored; if a child appears twice, the last one wins.
                for (XmlNode chNode = node.FirstChild; chNode != null; chNode = chNode.NextSibling)
                    switch (chNode.Name)
                    {
                        // Int32.Parse and Boolean.Parse throw on malformed text, which stops
                        // processing of the whole message, including the MAC and firmware parts
                        // further down.
                        case "ButtonNumber": ID = Int32.Parse(chNode.InnerXml); break;
                        case "LEDOnColor": sOnColor = chNode.InnerXml; break;
                        case "LEDOffColor": sOffColor = chNode.InnerXml; break;
                        case "LEDCurColor": sCurColor = chNode.InnerXml; break;
                        case "CurState": bCurState = Boolean.Parse(chNode.InnerXml); break;
                        case "IsManaged": bIsManaged = Boolean.Parse(chNode.InnerXml); break;
                        case "Click": bIsClick = Boolean.Parse(chNode.InnerXml); break;
                        case "FollowBoundColor": bFollowBoundColor = Boolean.Parse(chNode.InnerXml); break;
                        case "IsControlBound": bIsControlBound = Boolean.Parse(chNode.InnerXml); break;
                    }

                // A ButtonStatus notification without a ButtonNumber child leaves ID at -1 and is
                // dropped, so no button is overwritten with default values.
                if (ID != c_InvalidButtonIndex)
                {
                    // Every field is replaced, so any child missing from the notification resets
                    // that field to its default rather than keeping the earlier value. ID is not
                    // range-checked; a number outside 0 to 5 throws on the array access.
                    Buttons[ID].OnColor          = sOnColor;
                    Buttons[ID].OffColor         = sOffColor;
                    Buttons[ID].CurColor         = sCurColor;
                    Buttons[ID].CurState         = bCurState;
                    Buttons[ID].IsClick          = bIsClick;
                    Buttons[ID].IsManaged        = bIsManaged;
                    Buttons[ID].FollowBoundColor = bFollowBoundColor;
                    Buttons[ID].IsControlBound   = bIsControlBound;
                    DisplayNeedsUpdate = true;
                }
            }

            if ( ( xDoc.SelectSingleNode("//mac_address") != null ) )
            {
                m_MACString = ( xDoc.SelectSingleNode("//mac_address").InnerXml );
                DisplayNeedsUpdate = true;
            }

            if ( ( xDoc.SelectSingleNode("//firmware_version") != null ) )
            {
                String FirmwareVersion = xDoc.SelectSingleNode("//firmware_version").InnerXml;
                // Quotation marks are removed from the version text, e.g. "\"1.2\"" is stored as
                // 1.2.
                m_VersionString = FirmwareVersion.Replace("\"","");
                DisplayNeedsUpdate = true;
            }

            // The display callback runs only once per message, even when button, MAC and firmware
            // data all arrive together.
            if (DisplayNeedsUpdate && ( d != null ) )
                d( );
       }
        #endregion

/****************************************************************************************/
        #region Code to be called from Lua to query & modify driver state.

        public   event EventHandlerDisplayUpdate   UpdateDisplay
        {
            // Synchronized accessors keep concurrent subscribe and unsubscribe calls from losing a
            // handler when the delegate is combined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { d += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { d -= value; }
        }

        /// <summary>
        /// Asks the driver for all the button properties.
        /// </summary>
        public void GetProperties( )
        {
            DriverCommand cmd = new DriverCommand( "GET_PROPERTIES" );
            DataToDriver( cmd.Data );
        }

        /// <summary>
        /// Asks the driver for a specific button's current property values.
        /// </summary>
        private  void RequestButtonStatus( Int32 ButtonNum)
        {
            // Only this button's status is requested; the reply arrives later through
            // OnDataFromDriver.
            DriverCommand cmd = new DriverCommand( 0, "QUERY_BUTTON_STATUS", "Query Status", true );
            cmd.AddStaticParameter( c_ParamButtonIDStr, "INTEGER", ButtonNum.ToString() );
            DataToDriver( cmd.Data );
        }

        #region Current State Property

        /// <summary>
        /// Gets the current active state of the LED.
        /// </summary>
        public Boolean CurState( Int32 number)
        {
            return Buttons[number].CurState;
        }
        /// <summary>
        /// Sets the current active state of the LED.
        /// </summary>
        public void CurState( Int32 number, Boolean NewState)
        {
            // A command is sent only when the request differs from the cached state. The cache
            // itself changes only when the device reports back through OnDataFromDriver.
            if ( Buttons[number].CurState != NewState )
            {
                DriverCommand cmd = new DriverCommand( 0, "SET_LED_STATE", "Set LED State to STRING", true );
                cmd.AddStaticParameter( c_ParamStateStr, "BOOL", NewState.ToString() );
                cmd.AddStaticParameter( c_ParamButtonIDStr, "INTEGER", number.ToString() );
                DataToDriver( cmd.Data );
            }
        }
        #endregion

        #region FollowColorFlag Property

        /// <summary>
        /// Gets the flag which specifies whether the driver will follow bound color state. 
        /// </summary>
        public Boolean FollowColorFlag( Int32 number )
        {
            return Buttons[number].FollowBoundColor;
        }

        /// <summary>
        /// Gets whether the keypad button is controlling a target device.
        /// </summary>
        public Boolean IsControlBound(Int32 number)
        {
            return Buttons[number].IsControlBound;
        }

        /// <summary>
        /// Sets the flag which specifies whether the driver will follow bound color state. 
        /// </summary>
        public void FollowColorFlag( Int32 number, Boolean NewFollowFlag )
        {
            // Sent only on change; the cached flag is updated later from the device's ButtonStatus
            // reply.
            if ( Buttons[number].FollowBoundColor != NewFollowFlag )
            {
                DriverCommand cmd = new DriverCommand( 0, "SET_FOLLOW_BOUND_COLOR", "Set Follow Bound Color Flag to STRING", true );
                cmd.AddStaticParameter( c_ParamFollowStr, "BOOL", NewFollowFlag.ToString() );
                cmd.AddStaticParameter( c_ParamButtonIDStr, "INTEGER", number.ToString() );
                DataToDriver( cmd.Data );
            }
        }
        #endregion

        #region Current Target Color Property
        /// <summary>
        /// Gets the current target color to be used. This may not be the same as the current
        ///   color channel settings, for instance in the case where the device is setting to
        ///   a preset color.
        /// </summary>
        public String CurTargetColorStr(Int32 number)
        {
            Color Target = CurTargetColor(number);
            // Formats each channel as two lowercase hex digits, e.g. R=0, G=128, B=255 gives
            // "0080ff".
            return   Target.R.ToString("x02") +
                     Target.G.ToString("x02") +
                     Target.B.ToString("x02");
        }

        /// <summary>
        /// Gets the current target color to be used. This may not be the same as the current
        ///   color channel settings, for instance in the case where the device is setting to
        ///   a preset color.
        /// </summary>
        public Color CurTargetColor( Int32 number )
        {
            return Buttons[number].TargetColor;
        }

        /// <summary>
        /// Sets the current target color to be used. This may not be the same as the current
        ///   color channel settings, for instance in the case where the device is setting to
        ///   a preset color.
        /// </summary>
        public void CurTargetColor( Int32 number, Color NewColor )
        {
            // Kept locally only; no command goes to the device.
            Buttons[number].TargetColor = NewColor;
        }

        public String TargetColorName(Int32 number)
        {
            Color TargetColor = CurTargetColor(number);
            // Colours built from raw RGB values have no known name, so their full ToString text is
            // returned instead.
            if (!TargetColor.IsNamedColor)
            {
                return ( CurTargetColor( number ).ToString() );
            }
            else
            {
                return ( CurTargetColor( number ).Name );
            }
        }
        #endregion


        /// <summary>
        /// Gets the LED string that represents the current LED color.
        /// </summary>
        public String CurLed( Int32 number )
        {
            return Buttons[number].CurColor;
        }
        /// <summary>
        /// Sets the LED string that represents the current LED color.
        /// </summary>
        public void CurLed( Int32 number, String rgb )
        {
            // Sent every time with no comparison against the cache; CurColor is updated only by
            // the device's notification.
            DriverCommand cmd = new DriverCommand( 0, "SET_LED_COLOR", "Set LED to STRING", true );
            cmd.AddStaticParameter( c_ParamColorStr, "STRING", rgb );
            cmd.AddStaticParameter( c_ParamButtonIDStr, "INTEGER", number.ToString() );
            DataToDriver( cmd.Data );
        }

        /// <summary>
        /// Gets the LED string that represents the on LED color.
        /// </summary>
        public String OnLed( Int32 number )
        {
            return Buttons[number].OnColor;
        }
        /// <summary>
        /// Sets the LED string that represents the on LED color.
        /// </summary>
        public void OnLed( Int32 number, String rgb )
        {
            DriverCommand cmd = new DriverCommand( 0, "SET_LED_ON", "Set on LED to STRING", true );
            cmd.AddStaticParameter( c_ParamColorStr, "STRING", rgb );
            cmd.AddStaticParameter( c_ParamButtonIDStr, "INTEGER", number.ToString() );
            DataToDriver( cmd.Data );
        }

        /// <summary>
        /// Gets the LED string that represents the off LED color.
        /// </summary>
        public String OffLed( Int32 number )
        {
            return Buttons[number].OffColor;
        }
        /// <summary>
        /// Sets the LED string that represents the off LED color.
        /// </summary>
        public void OffLed( Int32 number, String rgb )
        {
            DriverCommand cmd = new DriverCommand( 0, "SET_LED_OFF", "Set on LED to STRING", true );
            cmd.AddStaticParameter( c_ParamColorStr, "STRING", rgb );
            cmd.AddStaticParameter( c_ParamButtonIDStr, "INTEGER", number.ToString() );
            DataToDriver( cmd.Data );
        }

        /// <summary>
        /// Determines whether the driver is managing the button state
        /// </summary>
        public Boolean ManagedFlag(Int32 ButtonNumber)
        {
            return Buttons[ButtonNumber].IsManaged;
        }
        /// <summary>
        /// Sets whether the driver is managing the button state
        /// </summary>
        public void ManagedFlag( Int32 ButtonNumber, Boolean FlagSetting)
        {
            DriverCommand cmd = new DriverCommand( 0, "SET_MANAGED_STATE", "Set Managed State", true );
            cmd.AddStaticParameter( c_ParamStateStr, "BOOL", FlagSetting.ToString() );
            cmd.AddStaticParameter( c_ParamButtonIDStr, "INTEGER", ButtonNumber.ToString() );
            DataToDriver( cmd.Data );
        }

        /// <summary>
        /// Gets or sets whether the device connects over Zigbee.
        /// </summary>
        public Boolean IsZigbee
        {
            get { return m_zigbee; }
            set { m_zigbee = value; }
        }
        /// <summary>
        /// Gets the number of buttons.
        /// </summary>
        public Int32 ButtonCount
        {
            get { return m_count; }
            set 
            { 
                m_count = value;
                if (m_count == c_TwoButtonSpecialCase)
                {
                    // The two-button keypad uses indices 0 and 2, so its highest index is 2 rather
                    // than 1; for any other count the highest index is count minus one, e.g. 3
                    // buttons gives 2 and 6 gives 5.
                    m_MaxButtonIndex = c_TwoButtonSpecialCase;
                }
                else
                {
                    // A count of 0 gives -1 here, so loops bounded by MaxButtonIndex write no
                    // buttons.
                    m_MaxButtonIndex = m_count - 1;
                }
                AddButtonEvents();
            }
        }
        public Int32 MaxButtonIndex
        {
            get
            {
                return m_MaxButtonIndex;
            }
        }
       /// <summary>
       /// Gets the current MAC address
       /// </summary>
        public String CurrentMAC
        {
            get
            {
                return m_MACString;
            }
        }
        /// <summary>
        /// Gets the current firmware version.
        /// </summary>
        public String CurrentFirmwareVersion
        {
            get
            {
                return m_VersionString;
            }
        }

         #endregion Code to be called from Lua to query & modify driver state.
/****************************************************************************************/

        #region ProxyProtocolBase Members

        /// <summary>
		/// Overridable to display the initial properties page and gather information about the device.
		/// </summary>
		/// <returns>A <see cref="VirtualDriverWizard"/> object.</returns>
		/// <remarks>This method is used by composer to initialize things from 
		/// 'scratch' for a new project file.</remarks>
        protected override System.Windows.Forms.Form OnGetWizardForm()
        {
  			VirtualDriverWizard wiz = new VirtualDriverWizard( "IP Controlled Light" );

			wiz.AddPage( new InfoWizardPage(this, "Information") );
            wiz.AddPage( new ModelPage(this, "Model Options") );

			return ( wiz );
        }

        /// <summary>
        /// Called by base to retrieve data from a configuration node.
        /// </summary>
        protected override void OnLoadConfigData(XmlNode node)
        {
            // ButtonCount is set only when a stored value exists; otherwise it stays 0 and
            // MaxButtonIndex stays at its initial 0.
            if ( null != this["button_count"]) 
                ButtonCount = Convert.ToInt32( this["button_count"] );

            // IsZigbee starts true and this only ever sets it true, so loading never switches the
            // driver to TCP/IP.
            DriverConnection zigbeeConnection = base.Connections[ 6001 ];
            if ( (null != zigbeeConnection) && (zigbeeConnection.Type == Quasario.Common.ConnectionType.Network) && zigbeeConnection.HasClass( "ZIGBEE" ) )
                IsZigbee = true;
        }

        /// <summary>
        /// Called by base to save information into the configuration node.
        /// </summary>
        protected override void OnSaveConfigData(XmlWriter writer)
        {
            // The button count is saved as a capability so it can be read back as button_count on
            // load.
            base.AddCapability( Quasario.Common.Capability.button_count.ToString(), ButtonCount.ToString() );

            // add connections
            if( base.Connections[ 6001 ] == null )
            {
                if( IsZigbee ) {
                    DriverConnection bt = new DriverConnection( 6001, "ZIGBEE", Quasario.Common.ConnectionType.Network, true, "ZIGBEE" );
                    bt.Ports.Add( new ConnectionPort( 6001.ToString(), true ) );
                    base.Connections.Add( bt );
                } else {
                    DriverConnection eth = new DriverConnection( 6001, "TCP/IP", Quasario.Common.ConnectionType.Network, true, "TCPIP" );
                    eth.Ports.Add( new ConnectionPort( "6001", true ) );
                    base.Connections.Add( eth );
                }
            }
        }
		#endregion

        /// <summary>
        /// Requests the properties of all the buttons once.
        /// </summary>
        public void CheckInitialization()
        {
            // Runs once per driver instance; later calls do nothing.
            if (!m_HasBeenInitialized)
            {
                // Prime the pump on the driver for properties for UI update
                // Request properties of all the buttons
                for (Int32 i = 0; i < c_ButtonCountMax; i++)
                {
                    RequestButtonStatus(i);
                }
                m_HasBeenInitialized = true;
            }
        }

        #region Override of driverbase properties.
		/// <summary>
		/// Override for <see cref="ControlControl"/> to provide a custom Control object for this driver.
		/// </summary>
		public override System.Windows.Forms.Control ControlControl
		{
			// Each access creates a new control; callers get a fresh instance, not a shared one.
			get { return ( new ControlControl( this ) ); }
		}

		/// <summary>
		/// Override for <see cref="PropertiesControl"/> to provide a custom Control object for this driver.
		/// </summary>
		public override System.Windows.Forms.Control PropertiesControl
		{
			get { return ( new PropertiesControl( this ) ); }
		}

		/// <summary>
		/// Override for <see cref="CommandsControl"/> to provide a custom Control object for this driver.
		/// </summary>
		public override System.Windows.Forms.Control CommandsControl
		{
			get { return ( new CommandsControl( this ) ); }
		}

		/// <summary>
		/// Override for <see cref="EventsControl"/> to provide a custom Control object for this driver.
		/// </summary>
		public override System.Windows.Forms.Control EventsControl
		{
			get { return ( new EventsControl( this ) ); }
		}

		/// <summary>
		/// Override for <see cref="ConditionalsControl"/> to provide a custom Control object for this driver.
		/// </summary>
		public override System.Windows.Forms.Control ConditionalsControl
		{
			get { return ( new ConditionalsControl( this, CodeItemType.Conditional ) ); }
		}

		/// <summary>
		/// Override for <see cref="LoopsControl"/> to provide a custom Control object for this driver.
		/// </summary>
		public override System.Windows.Forms.Control LoopsControl
		{
			get { return ( new ConditionalsControl( this, CodeItemType.While ) ); }
		}

		/// <summary>
		/// Override for <see cref="IdentifyControl"/> to provide a custom Control object for this driver.
		/// </summary>
        public override System.Windows.Forms.Control IdentifyControl
		{
			get 
            {
                Image identifyImage = null;
                String instructions = null;

                // Only counts 2, 3 and 6 have a picture and instructions; any other count passes
                // null for both.
                switch (ButtonCount)
                {
                    case c_TwoButtonSpecialCase:
                        // GetManifestResourceStream returns null when the resource name is missing
                        // from the assembly, and Image.FromStream then throws.
                        identifyImage = Image.FromStream( GetType( ).Assembly.GetManifestResourceStream( "garrinia.res.dimmer.gif" ) );
                        instructions = "Press the top button on 2-Button Keypad four times, or type the network address below.";
                        break;

                    case 3:
			            identifyImage = Image.FromStream( GetType( ).Assembly.GetManifestResourceStream( "garrinia.res.3button.gif" ) );
                        instructions = "Press the top button on 3-Button Keypad four times, or type the network address below.";
                        break;
       
                    case 6:
			            identifyImage = Image.FromStream( GetType( ).Assembly.GetManifestResourceStream( "garrinia.res.6button.gif" ) );
                        instructions = "Press the top left button on 6-Button Keypad four times, or type the network address below.";
                        break;
                }

                return ( new IdentifyControl( identifyImage, instructions ) );
            }
		}
		#endregion Override of driverbase properties.
	}
}
