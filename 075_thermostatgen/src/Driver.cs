/*
 * Holds a thermostat's settings for a designer UI and keeps them in step with a device driver in
 * both directions. Incoming XML from the driver is parsed in OnDataFromDriver and routed through
 * the same property setters the UI uses. While that runs, the shared m_UpdatingFromDevice flag
 * stops those setters from sending the values back as commands. User edits, and stage edits pushed
 * through SendStageInfoToDriver, go out as named commands via SendSimpleCommandToDriver. Every
 * visible change raises UpdateDisplay so the controls returned by the Control properties can
 * refresh. QuerySettings requests the device settings and reads the capability flags that decide
 * which settings apply.
 */
namespace thermostat_gen
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;

    using Quasario.Common.Driver;
    using Quasario.Designer.Interfaces;

    /// <summary>
    /// Most settable properties follow one pattern: compare with the stored value, store, send a
    /// command unless the value came from the device, then raise UpdateDisplay. Some raise
    /// UpdateDisplay even when nothing changed, and some raise it only on a change.
    /// </summary>
    public class Driver : ProtocolBase, IDriverProperties
    {
        #region Event Handlers
        #region UpdateDisplay
        /// <summary>
        /// The constructor subscribes a no-op handler, so the direct UpdateDisplay() calls in this
        /// class have a target before any UI control attaches its own.
        /// </summary>
        public event UpdateDisplayHandler UpdateDisplay;
        #endregion
        #endregion

        #region Private Data Members
        /// <summary>
        /// True only while OnDataFromDriver is applying values. Setters check it so a value
        /// reported by the device is not sent straight back to it.
        /// </summary>
        private bool m_UpdatingFromDevice = false;
        private bool m_ButtonsLocked = false;

        /// <summary>
        /// These keep the enums' first members (ON_BUTTON_PRESS, MONTH_DAY_YEAR, HOUR_12) until the
        /// device reports otherwise.
        /// </summary>
        private BacklightModes m_CurBacklightMode;
        private DateDisplayModes m_CurDateDisplayMode;
        private TimeDisplayModes m_CurTimeDisplayMode;

        // Client sends basic system data to us on startup, we need to do nothing with it and then it
        // calls us again to send the rest of the data. We don't want to send any reply back to the device
        // (which it takes as the startup sequence being over) until we are done. So we check this to
        // see if we received the first part in the startup sequence or not.
        private bool m_HasBeenInitialized = false;

        /// <summary>
        /// Until QuerySettings runs, these field defaults decide what the UI offers. QuerySettings
        /// then replaces them from the capability XML, using its own fallback strings.
        /// </summary>
        private bool m_CanHeat = true;
        private bool m_CanCool = true;
        private bool m_CanLockButtons = false;
        private bool m_CanSetBacklight = false;
        private bool m_HasTimeSettings = false;
        private bool m_CanChangeFanCount = false;
        private bool m_CanChangeHvacModes = false;

        // Temperature scale settings.
        private TemperatureInterval m_Calibration;
        /// <summary>
        /// This is the single scale instance handed to every interval and stage built in the
        /// constructor, so they share it. A Type change made through CurrentScale applies to all of
        /// them at once.
        /// </summary>
        private TScale m_Scale;

        // Miscellaneous settings.
        private uint m_StageMinimumOffTime;
        /// <summary>
        /// Cutoffs are kept in raw units, the same form used in the incoming XML and in outgoing
        /// commands. The properties expose them in display units.
        /// </summary>
        private TemperatureInterval m_HeatCutoff;
        private TemperatureInterval m_CoolCutoff;

        //Stage info
        private TStatStage m_HeatStage1;
        private TStatStage m_HeatStage2;
        private TStatStage m_HeatStage3;
        private TStatStage m_CoolStage1;
        private TStatStage m_CoolStage2;
        private TStatStage m_CoolStage3;
        /// <summary>
        /// The index matches the device's stage_index. Slot 0 stays null because index 0 means the
        /// minimum off time, not a stage.
        /// </summary>
        private TStatStage[] m_AllStages; //[0] == MinimumOffTime
        #endregion

        #region Constants
        // Driver Commands:
        private const string c_SetStageDeltaCmd = "SET_STAGE_DELTA";
        /// <summary>
        /// This command is shared: SendStageInfoToDriver uses it for per-stage minimum run time,
        /// and StageMinimumOffTime uses it with the stage parameter "OFF".
        /// </summary>
        private const string c_SetStageMinimumTimeCmd = "SET_STAGE_MINIMUM_TIME";
        private const string c_SetStageMaximumTimeCmd = "SET_STAGE_MAXIMUM_TIME";

        /// <summary>
        /// The fan speed setters only accept counts from 1 to 3. Heating starts at this default of
        /// 3, and cooling starts one lower at 2.
        /// </summary>
        private const uint c_FanSpeedsMax = 3;
        private const uint c_FanSpeedsMin = 1;
        private const uint c_FanSpeedsDefault = 3;
        /// <summary>
        /// HEAT_COOL blocks neither direction, so CanHeat and CanCool start true whenever the
        /// device capabilities allow them.
        /// </summary>
        private const AllowedModes c_AllowedModesDefault = AllowedModes.HEAT_COOL;
        /// <summary>
        /// Calibration starts at raw 0 and its limits are raw -100 and +100. CalibrationMin and
        /// CalibrationMax convert these limits to display units.
        /// </summary>
        private const int s_DefaultCalibration = 0;
        private const int s_CalibrationRange = 100;
        /// <summary>
        /// Both cutoffs start at raw 10. CutoffMax converts raw 100 to display units.
        /// </summary>
        private const int s_DefaultCutoff = 10;
        private const int s_CutoffMax = 100;
        /// <summary>
        /// Seven slots: one for the minimum off time at index 0, plus the six stages.
        /// </summary>
        private const int s_AllStageCount = 7;
        #endregion

        #region Enums
        /// <summary>
        /// Member names travel as text: ToString builds outgoing commands and a case-sensitive
        /// Enum.Parse reads incoming XML. Renaming a member changes what the device must send and
        /// accept.
        /// </summary>
        public enum BacklightModes
        {
            ON_BUTTON_PRESS,
            ALWAYS_ON
        }

        public enum DateDisplayModes
        {
            MONTH_DAY_YEAR,
            DAY_MONTH_YEAR
        }

        public enum TimeDisplayModes
        {
            HOUR_12,
            HOUR_24
        }
        #endregion

        #region Driver
        /// <summary>
        /// Builds the shared scale first, because the intervals and stages all take it. It then
        /// sets the raw defaults and fills stage slots 1 to 6.
        /// </summary>
        public Driver()
            : base("100025", "thermostat_gen", "thermostat")
        {
            m_Scale = new TScale();

            m_Calibration = new TemperatureInterval(m_Scale);
            m_Calibration.CurValueRaw = s_DefaultCalibration;

            m_HeatCutoff = new TemperatureInterval(m_Scale);
            m_HeatCutoff.CurValueRaw = s_DefaultCutoff;

            m_CoolCutoff = new TemperatureInterval(m_Scale);
            m_CoolCutoff.CurValueRaw = s_DefaultCutoff;

            m_HeatStage1 = new TStatStage(m_Scale, "Heat Stage 1", "HEAT1");
            m_HeatStage2 = new TStatStage(m_Scale, "Heat Stage 2", "HEAT2");
            m_HeatStage3 = new TStatStage(m_Scale, "Auxiliary Heat", "HEAT3");
            m_CoolStage1 = new TStatStage(m_Scale, "Cool Stage 1", "COOL1");
            m_CoolStage2 = new TStatStage(m_Scale, "Cool Stage 2", "COOL2");
            m_CoolStage3 = new TStatStage(m_Scale, "Emergency Heat", "COOL3");
            m_AllStages = new TStatStage[s_AllStageCount];              //[0] ==MinimumOffTime, not a real stage
            m_AllStages[1] = m_HeatStage1;
            m_AllStages[2] = m_HeatStage2;
            m_AllStages[3] = m_HeatStage3;
            m_AllStages[4] = m_CoolStage1;
            m_AllStages[5] = m_CoolStage2;
            m_AllStages[6] = m_CoolStage3;

            // Without this subscriber, the first UpdateDisplay() call made before a UI subscribes
            // would throw NullReferenceException.
            UpdateDisplay += new UpdateDisplayHandler(UpdateDisplayDummy);
        }

        /// <summary>
        /// Every element is optional and is found anywhere in the document. Only the first match of
        /// each name is used. Known values go through the property setters, so range checks and
        /// UpdateDisplay still apply. A parse failure throws out of the method, and values applied
        /// before it stay in effect.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // Malformed XML throws here, before the flag is set, so no settings change.
            doc.LoadXml(xml);

            m_UpdatingFromDevice = true;
            try
            {

            XmlNode node = doc.SelectSingleNode("//backlightmode");
            if (node != null)
                CurBacklightMode = (BacklightModes)Enum.Parse(typeof (BacklightModes), node.InnerXml);
            node = doc.SelectSingleNode("//hourmode");
            if (node != null)
                CurTimeDisplayMode = (TimeDisplayModes)Enum.Parse(typeof (TimeDisplayModes), node.InnerXml);
            node = doc.SelectSingleNode("//datemode");
            if (node != null)
                CurDateDisplayMode = (DateDisplayModes)Enum.Parse(typeof (DateDisplayModes), node.InnerXml);
            node = doc.SelectSingleNode("//scale");
            if (node != null)
                CurrentScale = (TemperatureScale)Enum.Parse(typeof (TemperatureScale), node.InnerXml);
            node = doc.SelectSingleNode("//buttonlock");
            // bool.Parse accepts "True" or "true" with surrounding spaces. Any other text throws
            // FormatException.
            if (node != null)
                ButtonsLocked = bool.Parse(node.InnerXml);
            node = doc.SelectSingleNode("//calibration");
            if (node != null)
            {
                // The raw value is written directly instead of through Calibration, so no command
                // or change check runs. That is why UpdateDisplay is called here explicitly.
                m_Calibration.CurValueRaw = int.Parse(node.InnerXml);
                UpdateDisplay();
            }
            node = doc.SelectSingleNode("//heat_cutoff");
            if (node != null)
            {
                m_HeatCutoff.CurValueRaw = int.Parse(node.InnerXml);
                UpdateDisplay();
            }
            node = doc.SelectSingleNode("//cool_cutoff");
            if (node != null)
            {
                m_CoolCutoff.CurValueRaw = int.Parse(node.InnerXml);
                UpdateDisplay();
            }
            // The setter silently ignores counts outside 1 to 3 or equal to the current one. For
            // example, a reported 5 leaves the count unchanged.
            node = doc.SelectSingleNode("//heating_fan_speed_count");
            if (node != null)
                HeatingFanSpeeds = uint.Parse(node.InnerXml);
            node = doc.SelectSingleNode("//cooling_fan_speed_count");
            if (node != null)
                CoolingFanSpeeds = uint.Parse(node.InnerXml);
            // Each message updates at most one stage, taken from the first stage_info element.
            // Child elements that are missing stay 0.
            node = doc.SelectSingleNode("//stage_info");
            if (node != null)
            {
                // Stays -1 when stage_index is absent, and then none of the collected values are
                // applied.
                int stageIndex = -1;      //0 == MinimalOffTime
                int delta = 0;
                int minRunTime = 0;
                int maxRunTime = 0;

                foreach (XmlNode child in node.ChildNodes)
                {
                    switch (child.Name)
                    {
                        case "stage_index":
                            stageIndex = int.Parse(child.InnerXml);
                            break;

                        case "delta_temperature":
                            delta = int.Parse(child.InnerXml);
                            break;

                        case "min_run_time":
                            minRunTime = int.Parse(child.InnerXml);
                            break;

                        case "max_run_time":
                            maxRunTime = int.Parse(child.InnerXml);
                            break;
                    }
                }

                if (stageIndex != -1)
                {
                    // Index 0 uses only min_run_time, as the minimum off time. Delta and
                    // max_run_time are ignored for it.
                    if (stageIndex==0)
                        StageMinimumOffTime = (uint)minRunTime;
                    else
                    {
                        // Index 3 maps to m_HeatStage3 and index 6 to m_CoolStage3. An index
                        // outside 0 to 6 throws IndexOutOfRangeException.
                        TStatStage targetStage = m_AllStages[stageIndex];
                        targetStage.DeltaRaw = delta;
                        targetStage.MinimumRunTime = minRunTime;
                        targetStage.MaximumRunTime = maxRunTime;
                    }
                    // Only one refresh runs per stage_info, because the stage fields are assigned
                    // directly rather than through setters here.
                    UpdateDisplay();
                }
            }
            node = doc.SelectSingleNode("//aux_stage_delay");
            if (node != null)
                AuxStageDelay = uint.Parse(node.InnerXml);
            node = doc.SelectSingleNode("//aux_stage_cutoff_delay");
            if (node != null)
                AuxStageCutoffDelay = uint.Parse(node.InnerXml);

            node = doc.SelectSingleNode("//allowed_hvac_modes");
            if (node != null)
                CurrentAllowedModes = (AllowedModes)Enum.Parse(typeof(AllowedModes), node.InnerXml);

            // This assigns the backing field, not the FirmwareVersion property, so
            // m_HasBeenInitialized is not changed here. The same holds for the MAC address below.
            node = doc.SelectSingleNode("//firmware_version");
            if (node != null)
                m_FirmwareVersion = node.InnerXml;

            node = doc.SelectSingleNode("//mac_address");
            if (node != null)
                m_MacAddress = node.InnerXml;

            node = doc.SelectSingleNode("//battery_level");
            // Values above 100 make BatteryLevelString show "Externally Powered".
            if (node != null)
                m_BatteryLevel = int.Parse(node.InnerXml);

            }
            finally
            {
            // Cleared when the update ends, even if a value fails to parse, so later user edits go
            // back to the device again.
            m_UpdatingFromDevice = false;
            }
        }

        string IDriverProperties.GetProperties()
        {
            return null;
        }

        void IDriverProperties.SetProperties(string properties)
        {
        }

        private void UpdateDisplayDummy()
        {
        }

        /// <summary>
        /// Until FirmwareVersion or MacAddress is set through its property, every call resends the
        /// settings query and rereads the capabilities. After that, calls do nothing. The device's
        /// reply arrives later through OnDataFromDriver.
        /// </summary>
        public void QuerySettings()
        {
            if (!m_HasBeenInitialized)
            {
                SendSimpleCommandToDriver("QUERY_C4THERMOSTAT_SETTINGS");

                // Check the capability XML.
                m_CanHeat = bool.Parse(GetCapability("can_heat", "True"));
                m_CanCool = bool.Parse(GetCapability("can_cool", "True"));
                m_CanLockButtons = bool.Parse(GetCapability("can_lock_buttons", "False"));
                m_CanSetBacklight = bool.Parse(GetCapability("can_set_backlight", "False"));
                m_HasTimeSettings = bool.Parse(GetCapability("has_time_settings", "False"));
                m_CanChangeFanCount = bool.Parse(GetCapability("can_change_fan_count", "False"));
                m_CanChangeHvacModes = bool.Parse(GetCapability("can_change_hvac_modes", "True"));

                // Only the display names change. Each stage keeps the parameter string it sends to
                // the driver, such as "HEAT1".
                if (CanChangeFanCount == true)
                {
                    // Change the default stage names.
                    m_HeatStage1.Name = "Heating Fan 1";
                    m_HeatStage2.Name = "Heating Fan 2";
                    m_HeatStage3.Name = "Heating Fan 3";
                    m_CoolStage1.Name = "Cooling Fan 1";
                    m_CoolStage2.Name = "Cooling Fan 2";
                    m_CoolStage3.Name = "Cooling Fan 3";
                }
            }
        }
        #endregion

        #region Public Properties - Driver Setup

        #region General Properties
        public bool CanHeat
        {
            // The allowed mode can switch a capable unit off. With CurrentAllowedModes set to
            // COOL, this returns false even when m_CanHeat is true.
            get { return m_CanHeat && !(CurrentAllowedModes == AllowedModes.COOL); }
        }

        public bool CanCool
        {
            get { return m_CanCool && !(CurrentAllowedModes == AllowedModes.HEAT); }
        }

        public bool CanLockButtons
        {
            get { return m_CanLockButtons; }
        }

        public bool CanSetBacklight
        {
            get { return m_CanSetBacklight; }
        }

        public bool HasTimeSettings
        {
            get { return m_HasTimeSettings; }
        }

        public bool CanChangeFanCount
        {
            get { return m_CanChangeFanCount; }
        }

        public bool CanChangeHvacModes
        {
            get { return m_CanChangeHvacModes; }
        }

        public bool HasGeneralSetup
        {
            // The general setup section is shown if either the button lock or the backlight can be
            // set.
            get { return (CanLockButtons || CanSetBacklight); }
        }

        public uint SystemFanSpeeds
        {
            // Returns the larger of the two effective counts. The getters return 0 for a disabled
            // direction, so in HEAT mode with 3 heating speeds the result is 3.
            get
            {
                if (HeatingFanSpeeds <= CoolingFanSpeeds)
                    return CoolingFanSpeeds;
                return HeatingFanSpeeds;
            }
        }

        private uint m_HeatingFanSpeeds = c_FanSpeedsDefault;
        public uint HeatingFanSpeeds
        {
            get
            {
                if (!CanHeat)
                    return 0;
                return m_HeatingFanSpeeds;
            }
            set
            {
                // The comparison uses the stored field, not the getter. As a result, a count can
                // still be changed while CanHeat is false, even though the getter reports 0.
                if (m_HeatingFanSpeeds != value && value >= c_FanSpeedsMin && value <= c_FanSpeedsMax)
                {
                    m_HeatingFanSpeeds = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_HEATING_FAN_SPEEDS", "COUNT", m_HeatingFanSpeeds.ToString());
                    UpdateDisplay();
                }
            }
        }

        private uint m_CoolingFanSpeeds = c_FanSpeedsDefault - 1;
        public uint CoolingFanSpeeds
        {
            get
            {
                if (!CanCool)
                    return 0;
                return m_CoolingFanSpeeds;
            }
            set
            {
                if (m_CoolingFanSpeeds != value && value >= c_FanSpeedsMin && value <= c_FanSpeedsMax)
                {
                    m_CoolingFanSpeeds = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_COOLING_FAN_SPEEDS", "COUNT", m_CoolingFanSpeeds.ToString());
                    UpdateDisplay();
                }
            }
        }

        /// <summary>
        /// A change here also changes CanHeat, CanCool and both fan speed getters. The
        /// UpdateDisplay call lets the UI pick that up.
        /// </summary>
        private AllowedModes m_CurrentAllowedModes = c_AllowedModesDefault;
        public AllowedModes CurrentAllowedModes
        {
            get { return m_CurrentAllowedModes; }
            set
            {
                if (m_CurrentAllowedModes != value)
                {
                    m_CurrentAllowedModes = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_SYSTEM_MODES", "MODES", m_CurrentAllowedModes.ToString());
                    UpdateDisplay();
                }
            }
        }

        /// <summary>
        /// "-" is shown until a value arrives. Setting this through the property also marks the
        /// startup data as received for QuerySettings.
        /// </summary>
        private string m_FirmwareVersion = "-";
        public string FirmwareVersion
        {
            get { return m_FirmwareVersion; }
            set
            { 
                m_FirmwareVersion = value;
                m_HasBeenInitialized = true;
            }
        }

        private string m_MacAddress = "-";
        public string MacAddress
        {
            get { return m_MacAddress; }
            set
            {
                m_MacAddress = value;
                m_HasBeenInitialized = true;
            }
        }

        /// <summary>
        /// 255 is above 100, so the level reads as externally powered until the device reports one.
        /// </summary>
        private int m_BatteryLevel = 255;
        public string BatteryLevelString
        {
            get
            {
                if (m_BatteryLevel <= 100)
                    return m_BatteryLevel.ToString() + "%";
                return "Externally Powered";
            }
        }

        public bool ButtonsLocked
        {
            get { return m_ButtonsLocked; }
            set
            {
                // UpdateDisplay below runs even when the value is unchanged. A command is only
                // sent on a change that did not come from the device.
                if (m_ButtonsLocked != value)
                {
                    m_ButtonsLocked = value;

                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_BUTTONS_LOCK", "LOCK", m_ButtonsLocked.ToString() );
                }

                UpdateDisplay();
            }
        }

        public BacklightModes CurBacklightMode
        {
            get { return m_CurBacklightMode; }
            set
            {
                if (m_CurBacklightMode != value)
                {
                    m_CurBacklightMode = value;

                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_BACKLIGHT_MODE", "MODE", m_CurBacklightMode.ToString());
                }

                UpdateDisplay();
            }
        }

        public DateDisplayModes CurDateDisplayMode
        {
            get { return m_CurDateDisplayMode; }
            set
            {
                if (m_CurDateDisplayMode != value)
                {
                    m_CurDateDisplayMode = value;

                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_DATE_MODE", "MODE", m_CurDateDisplayMode.ToString());
                }

                UpdateDisplay();
            }
        }

        public TimeDisplayModes CurTimeDisplayMode
        {
            get { return m_CurTimeDisplayMode; }
            set
            {
                if (m_CurTimeDisplayMode != value)
                {
                    m_CurTimeDisplayMode = value;

                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_TIME_MODE", "MODE", m_CurTimeDisplayMode.ToString());
                }

                UpdateDisplay();
            }
        }

        public void SyncTimeAndDate()
        {
            // Takes no parameters, so the driver side supplies the time and date.
            SendSimpleCommandToDriver("SET_TIME");
        }
        #endregion

        #region Temperature Scale Info
        /// <summary>
        /// The caller works in display units through CurValue, while the command carries the raw
        /// value. Both go through the shared scale.
        /// </summary>
        public int Calibration
        {
            get { return m_Calibration.CurValue; }
            set
            {

                if (m_Calibration.CurValue != value)
                {
                    m_Calibration.CurValue = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_CALIBRATION", "VALUE", m_Calibration.CurValueRaw.ToString());
                }
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Private because it is only set from device data. Changing it alters the display-unit
        /// view of every interval and stage sharing m_Scale.
        /// </summary>
        private TemperatureScale CurrentScale
        {
            get { return m_Scale.Type; }
            set
            {
                if (m_Scale.Type != value)
                {
                    m_Scale.Type = value;
                    UpdateDisplay();
                }
            }
        }

        public string DisplayUnitsAbbreviation
        {
            get { return m_Scale.Abbreviation; }
        }

        public int CalibrationMax
        {
            // Converts raw +100 into the current display units. CalibrationMin does the same for
            // -100.
            get { return m_Scale.ScaleIntervalValue(s_CalibrationRange); }
        }

        public int CalibrationMin
        {
            get { return m_Scale.ScaleIntervalValue(-s_CalibrationRange); }
        }

        public int HeatCutoff
        {
            get { return m_HeatCutoff.CurValue; }
            set
            {
                // Unlike Calibration, this refreshes the display only when the value actually
                // changes. CoolCutoff does the same.
                if (m_HeatCutoff.CurValue != value)
                {
                    m_HeatCutoff.CurValue = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_HEAT_CUTOFF", "VALUE", m_HeatCutoff.CurValueRaw.ToString());
                    UpdateDisplay();
                }
            }
        }
        public int CoolCutoff
        {
            get { return m_CoolCutoff.CurValue; }
            set
            {
                if (m_CoolCutoff.CurValue != value)
                {
                    m_CoolCutoff.CurValue = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_COOL_CUTOFF", "VALUE", m_CoolCutoff.CurValueRaw.ToString());
                    UpdateDisplay();
                }
            }
        }
        public int CutoffMax
        {
            get { return m_Scale.ScaleIntervalValue(s_CutoffMax); }
        }
        #endregion

        #region Stage Information
        public TStatStage HeatStage1
        {
            get { return m_HeatStage1; }
        }
        public TStatStage HeatStage2
        {
            get { return m_HeatStage2; }
        }
        public TStatStage HeatStage3
        {
            get { return m_HeatStage3; }
        }
        public TStatStage CoolStage1
        {
            get { return m_CoolStage1; }
        }
        public TStatStage CoolStage2
        {
            get { return m_CoolStage2; }
        }
        public TStatStage CoolStage3
        {
            get { return m_CoolStage3; }
        }

        public void SendAllStageInfoToDriver()
        {
            // Slot 0 is null and is skipped. Stages are sent in slot order, heat 1 to 3 then cool
            // 1 to 3. The minimum off time is not included, because its setter sends it
            // immediately.
            foreach (TStatStage stage in m_AllStages)
            {
                if (stage != null)
                    SendStageInfoToDriver(stage);
            }
        }

        /// <summary>
        /// Sends one command per dirty field, naming the stage by its ParamStr. It does not check
        /// m_UpdatingFromDevice.
        /// </summary>
        public void SendStageInfoToDriver(TStatStage TargetStage)
        {
            if (TargetStage.IsDeltaDirty)
                SendSimpleCommandToDriver(c_SetStageDeltaCmd, "STAGE", TargetStage.ParamStr, "VALUE",
                                          TargetStage.DeltaRaw.ToString());
            if (TargetStage.IsMinimumDirty)
                SendSimpleCommandToDriver(c_SetStageMinimumTimeCmd, "STAGE", TargetStage.ParamStr, "VALUE",
                                          TargetStage.MinimumRunTime.ToString());
            if (TargetStage.IsMaximumDirty)
                SendSimpleCommandToDriver(c_SetStageMaximumTimeCmd, "STAGE", TargetStage.ParamStr, "VALUE",
                                          TargetStage.MaximumRunTime.ToString());
            // Clearing the dirty state after sending means a second call sends nothing until a
            // stage field is edited again.
            TargetStage.IsDirty = false;
        }

        #endregion
        #region Miscellaneous

        /// <summary>
        /// This setter raises no UpdateDisplay. When the value comes from the device,
        /// OnDataFromDriver refreshes after setting it.
        /// </summary>
        public uint StageMinimumOffTime
        {
            get { return m_StageMinimumOffTime; }
            set
            {
                if (m_StageMinimumOffTime != value)
                {
                    m_StageMinimumOffTime = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver(c_SetStageMinimumTimeCmd, "STAGE", "OFF", "VALUE",
                                                  m_StageMinimumOffTime.ToString());
                }
            }
        }
        /// <summary>
        /// Starts at 4 until the device reports aux_stage_delay. AuxStageCutoffDelay below starts
        /// at 60 in the same way.
        /// </summary>
        private uint m_AuxStageDelay = 4;
        public uint AuxStageDelay
        {
            get { return m_AuxStageDelay; }
            set
            {
                if (m_AuxStageDelay != value)
                {
                    m_AuxStageDelay = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_AUXSTAGE_DELAY", "VALUE", m_AuxStageDelay.ToString());
                }
            }
        }

        private uint m_AuxStageCutoffDelay = 60;
        public uint AuxStageCutoffDelay
        {
            get { return m_AuxStageCutoffDelay; }
            set 
            {
                if (m_AuxStageCutoffDelay != value)
                {
                    m_AuxStageCutoffDelay = value;
                    if (!m_UpdatingFromDevice)
                        SendSimpleCommandToDriver("SET_AUXSTAGE_CUTOFF", "VALUE", m_AuxStageCutoffDelay.ToString());
                }
            }
        }
        #endregion
        #endregion

        #region Windows Forms

        protected override System.Windows.Forms.Form OnGetWizardForm()
        {
            return null;
        }

        /// <summary>
        /// Each read builds a new control bound to this driver instance. The other Control
        /// properties work the same way.
        /// </summary>
        public override Control PropertiesControl
        {
            get { return new PropertiesControl(this); }
        }

        public override Control ConditionalsControl
        {
            get { return new ConditionalsControl(this, CodeItemType.CONDITIONAL); }
        }

        public override Control LoopsControl
        {
            // Loops reuse the conditionals control, told apart only by the CodeItemType it
            // receives.
            get { return new ConditionalsControl(this, CodeItemType.LOOP); }
        }

        public override Control EventsControl
        {
            get { return new EventsControl(this); }
        }

        public override Control IdentifyControl
        {
            get 
            {
                // If this embedded resource is missing, the stream is null and the identify
                // control gets a null image with the same message.
                System.IO.Stream streamInfo = GetType().Assembly.GetManifestResourceStream("thermostat_gen.res.thermostat_gen_identify.gif");
                Image image = null;
                if (streamInfo != null)
                    image = Image.FromStream(streamInfo);
                string message = "Press the center button on the Thermostat four times, or type the network address below.";

                return new IdentifyControl(image, message);
            }
        }
        #endregion
    }
}
