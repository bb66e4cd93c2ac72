/*
 * Keeps a local copy of a blinds-and-louvers device's configuration and position, and translates
 * between that state and the command data passed through ProxyBase. The constructor registers the
 * commands, conditionals and events the designer can offer. Caller-side setters and the Set/Send
 * methods build command data, pass it to DataToDriver, update the local fields and raise
 * PositionChanged. Device replies arrive as XML in OnDataFromDriver, which writes the fields
 * directly and raises ConfigurationChanged or PositionChanged. Until EnsureInitialized has fetched
 * a configuration reply, the configuration fields hold only their defaults. Blinds and louvers
 * keep parallel, independent state governed by the same rules.
 */
using System.ComponentModel;
using System;
using System.Xml;

using Quasario.Common.Driver;
using System.Windows.Forms;


namespace blindV2
{
    /// <summary>
    /// Levels run from 0 (closed) to 100 (open). Preset 0 means open, presets 1..N belong to the
    /// device, and N+1 means closed, where N is the preset count the device reports.
    /// </summary>
    public class Driver : ProxyBase
    {
        #region Initialization
        /// <summary>
        /// The numbers given to the commands here are also the indexes that the Send/Set methods
        /// later use with Commands[n]. Reordering or renumbering these Add calls changes which
        /// command those methods send.
        /// </summary>
        public Driver()
            : base("18", "Blinds", "blindV2")
        {
            // Create commands used by the driver
            this.Commands.Add(new DriverCommand(0, Command.BLINDS_OPEN.ToString(), "Open NAME Blinds"));
            this.Commands.Add(new DriverCommand(1, Command.BLINDS_CLOSE.ToString(), "Close NAME Blinds"));
            this.Commands.Add(new DriverCommand(2, Command.BLINDS_STOP.ToString(), "Stop NAME Blinds"));
            this.Commands.Add(new DriverCommand(3, Command.BLINDS_TOGGLE.ToString(), "Toggle NAME Blinds"));
            this.Commands.Add(new DriverCommand(4, Command.BLINDS_GOTO_PRESET.ToString(), "NAME Go To Blinds Preset INTEGER"));
            this.Commands.Add(new DriverCommand(5, Command.BLINDS_GOTO_LEVEL.ToString(), "Set NAME Blinds Level to INTEGER"));
            this.Commands.Add(new DriverCommand(6, Command.LOUVERS_OPEN.ToString(), "Open NAME Louvers"));
            this.Commands.Add(new DriverCommand(7, Command.LOUVERS_CLOSE.ToString(), "Close NAME Louvers"));
            this.Commands.Add(new DriverCommand(8, Command.LOUVERS_STOP.ToString(), "Stop NAME Louvers"));
            this.Commands.Add(new DriverCommand(9, Command.LOUVERS_TOGGLE.ToString(), "Toggle NAME Louvers"));
            this.Commands.Add(new DriverCommand(10, Command.LOUVERS_GOTO_PRESET.ToString(), "NAME Louvers Go To Preset INTEGER"));
            this.Commands.Add(new DriverCommand(11, Command.LOUVERS_GOTO_LEVEL.ToString(), "Set NAME Louver Level to INTEGER"));
            // The parameters the level and preset commands take (presets count from 1, as the controls send them).
            this.Commands[Command.BLINDS_GOTO_PRESET.ToString()].DeclareParameter("PRESET", 1, int.MaxValue);
            // The 0..100 level range matches s_ClosedPositionValue and s_OpenPositionValue.
            this.Commands[Command.BLINDS_GOTO_LEVEL.ToString()].DeclareParameter("LEVEL", 0, 100);
            this.Commands[Command.LOUVERS_GOTO_PRESET.ToString()].DeclareParameter("PRESET", 1, int.MaxValue);
            this.Commands[Command.LOUVERS_GOTO_LEVEL.ToString()].DeclareParameter("LEVEL", 0, 100);
            // Create conditionals used by the driver
            this.Conditionals.Add(new DriverConditional(0, Conditional.BLINDS_OPEN.ToString(), "NAME blinds are open"));
            this.Conditionals.Add(new DriverConditional(1, Conditional.BLINDS_CLOSED.ToString(), "NAME blinds are closed"));
            this.Conditionals.Add(new DriverConditional(4, Conditional.LOUVERS_OPEN.ToString(), "NAME louvers are open"));
            this.Conditionals.Add(new DriverConditional(5, Conditional.LOUVERS_CLOSED.ToString(), "NAME louvers are closed"));
            // Create events used by the driver
            this.Events.Add(new DriverEvent(1, "Blinds Open", "When NAME blinds open"));
            this.Events.Add(new DriverEvent(2, "Blinds Close", "When NAME blinds close"));
            this.Events.Add(new DriverEvent(3, "Blinds Stop Moving", "When NAME blinds stop"));
            this.Events.Add(new DriverEvent(4, "Blinds Level Changes", "When NAME blinds level changes"));
            this.Events.Add(new DriverEvent(5, "Blinds Preset Changes", "When NAME blinds preset changes"));
            this.Events.Add(new DriverEvent(6, "Louvers Open", "When NAME louvers open"));
            this.Events.Add(new DriverEvent(7, "Louvers Close", "When NAME louvers close"));
            this.Events.Add(new DriverEvent(8, "Louvers Stop Moving", "When NAME louvers stop"));
            this.Events.Add(new DriverEvent(9, "Louvers Level Changes", "When NAME louvers level changes"));
            this.Events.Add(new DriverEvent(10, "Louver Preset Changes", "When NAME louvers preset changes"));

            // Each event gets an empty private handler, so the driver can invoke PositionChanged()
            // and ConfigurationChanged() directly without a null check. Outside code cannot
            // unsubscribe these private handlers, so neither invocation list is ever empty.
            this.ConfigurationChanged += new EventHandlerConfigurationChanged(ConfigurationChangedDummy);
            this.PositionChanged += new EventHandlerPositionChanged(PositionChangedDummy);
        }

        /// <summary>
        /// Queries the device configuration once per instance. The flag is set only after
        /// QueryConfiguration returns, so if that call throws, the next call tries again. A
        /// malformed reply does not throw, because OnDataFromDriver swallows its own errors, and it
        /// still counts as initialized.
        /// </summary>
        public void EnsureInitialized()
        {
            if (!(this.m_IsInitialized))
            {
                this.QueryConfiguration();
                this.m_IsInitialized = true;
            }
        }
        #endregion

        #region Events
        public event EventHandlerConfigurationChanged ConfigurationChanged;
        public event EventHandlerPositionChanged PositionChanged;

        private void ConfigurationChangedDummy() { }
        private void PositionChangedDummy() { }
        #endregion

        #region Constants
        /// <summary>
        /// Position levels are percentages: 100 is fully open and 0 is fully closed. Preset index 0
        /// always stands for open.
        /// </summary>
        public const int s_OpenPositionValue = 100;
        public const int s_ClosedPositionValue = 0;
        public const int s_OpenPresetIndex = 0;
        #endregion

        #region Members
        /// <summary>
        /// Defaults until the first configuration reply: blinds present, no louvers, no presets, no
        /// stop or level support, and both fully open and marked valid.
        /// </summary>
        private bool m_HasBlinds = true;
        private bool m_BlindsCanStop = false;
        private int m_BlindsPresetCount = 0;
        private bool m_CanSetBlindsLevel = false;
        private int m_CurrentBlindPosition = 100;
        /// <summary>
        /// Recomputed as blind preset count + 1 whenever a reply carries configuration elements, so
        /// the starting value 1 corresponds to zero presets.
        /// </summary>
        private int m_ClosePresetIndex = 1;
        private int m_CurrentPresetValue = 0;

        private bool m_HasLouvers = false;
        private int m_CurrentLouverPosition = 100;
        private int m_LouverClosePresetIndex = 1;
        private bool m_LouversCanStop = false;
        private int m_LouverPresetCount = 0;
        private bool m_CanSetLouversLevel = false;
        private int m_CurrentLouverPresetValue = 0;

        /// <summary>
        /// Cleared once a preset, stop or toggle leaves the real level unknown, and set again when
        /// a level is assigned.
        /// </summary>
        private bool m_BlindPositionValid = true;
        private bool m_LouverPositionValid = true;

        private bool m_IsInitialized = false;
        /// <summary>
        /// True while a device reply is being applied, so level setters called from event handlers
        /// during that time do not echo a level command back to the device.
        /// </summary>
        private bool m_UpdatingFromDriver = false;
        #endregion

        #region Properties

        public bool HasBlinds
        {
            get { return this.m_HasBlinds; }
        }

        public bool IsClosed
        {
            // Only exactly 0 counts as closed; any level from 1 to 100 counts as open.
            get { return (this.m_CurrentBlindPosition == Driver.s_ClosedPositionValue); }
        }

        public bool IsOpen
        {
            get { return !this.IsClosed; }
        }

        public int OpenPresetIndex
        {
            get { return Driver.s_OpenPresetIndex; }
        }

        public int ClosePresetIndex
        {
            get { return this.m_ClosePresetIndex; }
        }

        public bool CanBlindsStop
        {
            get { return this.m_BlindsCanStop; }
            // The value is masked with HasBlinds, so stop support cannot be enabled without
            // blinds. OnDataFromDriver writes the field directly and bypasses this mask.
            set { this.m_BlindsCanStop = (value && this.HasBlinds); }
        }

        public bool HasBlindsPresets
        {
            get { return this.BlindPresetCount > 0; }
        }

        public int BlindPresetCount
        {
            get { return this.m_BlindsPresetCount; }
            // With no blinds the count is forced to 0, which makes HasBlindsPresets false. Device
            // replies bypass this because they write the field directly.
            set { this.m_BlindsPresetCount = (this.HasBlinds) ? value : 0; }
        }

        public bool CanSetBlindsLevels
        {
            get { return this.m_CanSetBlindsLevel; }
            set { this.m_CanSetBlindsLevel = (value && this.HasBlinds); }
        }

        public bool BlindPositionValid
        {
            get { return this.m_BlindPositionValid; }
            set { this.m_BlindPositionValid = value; }
        }

        public int CurrentBlindPreset
        {
            get { return this.m_CurrentPresetValue; }
            // Choosing a new preset leaves the actual level unknown, so the position is marked not
            // valid. Assigning the same value changes nothing.
            set 
            { 
                if (this.m_CurrentPresetValue != value)
                {
                    this.m_CurrentPresetValue = value;
                    this.BlindPositionValid = false;
                }
            }
        }

        public int CurrentBlindLevel
        {
            get { return this.m_CurrentBlindPosition; }
            // On a real change, the preset is derived from the new level: for example, 40 gives
            // the open preset 0, and 0 gives the close preset (preset count + 1). Deriving the
            // preset marks the position not valid, which is why validity is set true only after
            // it.
            set
            {
                if (this.m_CurrentBlindPosition != value)
                {
                    this.m_CurrentBlindPosition = value;
                    this.CurrentBlindPreset = this.IsOpen ? this.OpenPresetIndex : this.ClosePresetIndex;
                    this.BlindPositionValid = true;

                    // Skipped while a device reply is being applied. Otherwise a GOTO_LEVEL
                    // command carrying the new level is sent to the device.
                    if (!this.m_UpdatingFromDriver)
                    {
                        DriverCommand bg = new DriverCommand(Command.BLINDS_GOTO_LEVEL.ToString());
                        bg.AddStaticParameter("LEVEL", this.m_CurrentBlindPosition);
                                            
                        this.DataToDriver( bg.Data );
                    }

                    this.PositionChanged();
                }
            }
        }



        /// <summary>
        /// Commands[2] is the stop command as numbered in the constructor. Where the blinds stop is
        /// unknown, so the position is marked not valid until a level is assigned again.
        /// </summary>
        public void SendBlindsStopCommand()
        {
            this.DataToDriver(this.Commands[2].Data);
            this.BlindPositionValid = false;
            this.PositionChanged();
        }

        /// <summary>
        /// Commands[3] is the toggle command. The resulting position is unknown, so it is marked
        /// not valid.
        /// </summary>
        public void SendBlindsToggleCommand()
        {
            this.DataToDriver(this.Commands[3].Data);
            this.BlindPositionValid = false;
            this.PositionChanged();
        }

        /// <summary>
        /// The argument is not used. The method acts only when the current preset is not already
        /// the open one. After sending the open command it sets the preset and then the level. If
        /// the level was below 100, the level setter also sends a GOTO_LEVEL 100 command and raises
        /// PositionChanged itself, before the one raised here. If the level was already 100, the
        /// level setter does nothing and the preset change leaves the position marked not valid.
        /// </summary>
        public void SetBlindsOpen(int dummy)
        {
            if (this.CurrentBlindPreset != s_OpenPresetIndex)
            {
                this.DataToDriver(this.Commands[0].Data);
                this.CurrentBlindPreset = s_OpenPresetIndex;
                this.CurrentBlindLevel = Driver.s_OpenPositionValue;
                this.PositionChanged();
            }
        }

        /// <summary>
        /// Follows the same steps as SetBlindsOpen, but toward the close preset and level 0. For
        /// example, with 3 presets the guard compares against preset 4.
        /// </summary>
        public void SetBlindsClosed(int dummy)
        {
            if (this.CurrentBlindPreset != this.m_ClosePresetIndex)
            {
                this.DataToDriver(this.Commands[1].Data);
                this.CurrentBlindPreset = this.m_ClosePresetIndex;
                this.CurrentBlindLevel = Driver.s_ClosedPositionValue;
                this.PositionChanged();
            }
        }

        /// <summary>
        /// Compares against the field, so requesting the current preset sends nothing. The preset
        /// number goes to the device as given, without comparison to BlindPresetCount. The preset
        /// setter then marks the position not valid.
        /// </summary>
        public void SetBlindsPreset(int PresetNumber)
        {
            if (this.m_CurrentPresetValue != PresetNumber)
            {
                DriverCommand bp = new DriverCommand(Command.BLINDS_GOTO_PRESET.ToString());
                bp.AddStaticParameter("PRESET", PresetNumber);
                this.DataToDriver( bp.Data );
                this.CurrentBlindPreset = PresetNumber;
                this.PositionChanged();
            }
        }

        /// <summary>
        /// The louver members below mirror the blind members with their own fields. They share only
        /// m_UpdatingFromDriver and the PositionChanged event with the blinds.
        /// </summary>
        public bool HasLouvers
        {
            get { return this.m_HasLouvers; }
        }

        public bool IsLouverClosed
        {
            get { return (this.m_CurrentLouverPosition == Driver.s_ClosedPositionValue); }
        }

        public bool IsLouverOpen
        {
            get { return !this.IsLouverClosed; }
        }

        public int OpenLouverPresetIndex
        {
            get { return Driver.s_OpenPresetIndex; }
        }

        public int CloseLouverPresetIndex
        {
            get { return this.m_LouverClosePresetIndex; }
        }

        public bool CanLouversStop
        {
            get { return this.m_LouversCanStop; }
            // Masked with HasLouvers, just as CanBlindsStop is masked with HasBlinds.
            set { this.m_LouversCanStop = (value && this.HasLouvers); }
        }

        public bool HasLouversPresets
        {
            get { return this.LouverPresetCount > 0; }
        }

        public int LouverPresetCount
        {
            get { return this.m_LouverPresetCount; }
            set { this.m_LouverPresetCount = (this.HasLouvers) ? value : 0; }
        }

        public bool CanSetLouversLevels
        {
            get { return this.m_CanSetLouversLevel; }
            set { this.m_CanSetLouversLevel = (value && this.HasLouvers); }
        }

        public bool LouverPositionValid
        {
            get { return this.m_LouverPositionValid; }
            set { this.m_LouverPositionValid = value; }
        }

        public int CurrentLouverPreset
        {
            get { return this.m_CurrentLouverPresetValue; }
            set
            {
                if (this.m_CurrentLouverPresetValue != value)
                {
                    this.m_CurrentLouverPresetValue = value;
                    this.LouverPositionValid = false;
                }
            }
        }

        public int CurrentLouverLevel
        {
            get { return this.m_CurrentLouverPosition; }
            set 
            { 
                if (this.m_CurrentLouverPosition != value)
                {
                    this.m_CurrentLouverPosition = value;
                    // As for blinds, level 0 maps to CloseLouverPresetIndex and any other level
                    // maps to preset 0. Validity is restored after that mapping has marked it not
                    // valid.
                    this.CurrentLouverPreset = this.IsLouverOpen? this.OpenLouverPresetIndex : this.CloseLouverPresetIndex;
                    this.LouverPositionValid = true;

                    if (!this.m_UpdatingFromDriver)
                    {
                        DriverCommand lg = new DriverCommand(Command.LOUVERS_GOTO_LEVEL.ToString());
                        lg.AddStaticParameter("LEVEL", this.m_CurrentLouverPosition);

                        this.DataToDriver( lg.Data );
                    }

                    this.PositionChanged();
                }
            }
        }



        public void SendLouversStopCommand()
        {
            // Commands[8] is the louver stop command as numbered in the constructor.
            this.DataToDriver(this.Commands[8].Data);
            this.LouverPositionValid = false;
            this.PositionChanged();
        }

        public void SendLouversToggleCommand()
        {
            // Commands[9] is the louver toggle command.
            this.DataToDriver(this.Commands[9].Data);
            this.LouverPositionValid = false;
            this.PositionChanged();
        }

        /// <summary>
        /// The argument is not used. Mirrors SetBlindsOpen, using command 6 and the louver fields,
        /// including the extra level command when the level was below 100.
        /// </summary>
        public void SetLouversOpen(int dummy)
        {
            if (this.CurrentLouverPreset != s_OpenPresetIndex)
            {
                this.DataToDriver(this.Commands[6].Data);
                this.CurrentLouverPreset = s_OpenPresetIndex;
                this.CurrentLouverLevel = Driver.s_OpenPositionValue;
                this.PositionChanged();
            }
        }

        /// <summary>
        /// Mirrors SetBlindsClosed using command 7. The close preset is the louver preset count +
        /// 1.
        /// </summary>
        public void SetLouversClose(int dummy)
        {
            if (this.CurrentLouverPreset != this.m_LouverClosePresetIndex)
            {
                this.DataToDriver(this.Commands[7].Data);
                this.CurrentLouverPreset = this.m_LouverClosePresetIndex;
                this.CurrentLouverLevel = Driver.s_ClosedPositionValue;
                this.PositionChanged();
            }
        }

        /// <summary>
        /// Mirrors SetBlindsPreset. Requesting the current louver preset sends nothing.
        /// </summary>
        public void SetLouversPreset(int PresetNumber)
        {
            if (this.m_CurrentLouverPresetValue != PresetNumber)
            {
                DriverCommand lp = new DriverCommand(Command.LOUVERS_GOTO_PRESET.ToString());
                lp.AddStaticParameter("PRESET", PresetNumber);
                this.DataToDriver( lp.Data );
                this.CurrentLouverPreset = PresetNumber;
                this.PositionChanged();
            }
        }

        #endregion

        #region Configuration Data Retrievers
        /// <summary>
        /// Sends QUERY_CONFIGURATION and receives the reply from DataToDriverEx as a string. The
        /// reply is applied at once through the same path as unsolicited device data.
        /// </summary>
        private void QueryConfiguration()
        {
            // We need to inform the driver that we want configuration data
            DriverCommand cmd = new DriverCommand("QUERY_CONFIGURATION");

            string output = this.DataToDriverEx(cmd.Data);

            // and process our response
            this.OnDataFromDriver(output);
        }

        /// <summary>
        /// Each ExtractData call writes straight into a field when its element is present,
        /// bypassing the property setters. As a result, no commands are sent and the
        /// HasBlinds/HasLouvers masks are not applied. A flag becomes true whenever an element is
        /// present, even if its value is unchanged.
        /// </summary>
        public override void OnDataFromDriver(string xml)
        {
            try
            {
                bool configurationChanged = false;
                bool positionChanged = false;

                // Set before any event can be raised below, so handlers of those events see it
                // true.
                this.m_UpdatingFromDriver = true;

                XmlDocument doc = new XmlDataDocument();
                // With no resolver, external DTDs or entities referenced by the reply are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(xml);

                // The |= operator on bool does not short-circuit, so every element is still read
                // after a flag is already true.
                configurationChanged |= this.ExtractData(doc, "has_blinds", ref this.m_HasBlinds);
                configurationChanged |= this.ExtractData(doc, "can_stop_blinds", ref this.m_BlindsCanStop);
                configurationChanged |= this.ExtractData(doc, "blinds_preset_count", ref this.m_BlindsPresetCount);
                configurationChanged |= this.ExtractData(doc, "can_designate_blinds_level", ref this.m_CanSetBlindsLevel);
                positionChanged |= this.ExtractData(doc, "current_blinds_preset", ref this.m_CurrentPresetValue);
                positionChanged |= this.ExtractData(doc, "current_blinds_level", ref this.m_CurrentBlindPosition);

                configurationChanged |= this.ExtractData(doc, "has_louvers", ref this.m_HasLouvers);
                configurationChanged |= this.ExtractData(doc, "can_stop_louvers", ref this.m_LouversCanStop);
                configurationChanged |= this.ExtractData(doc, "louvers_preset_count", ref this.m_LouverPresetCount);
                configurationChanged |= this.ExtractData(doc, "can_designate_louvers_level", ref this.m_CanSetLouversLevel);
                positionChanged |= this.ExtractData(doc, "current_louvers_preset", ref this.m_CurrentLouverPresetValue);
                positionChanged |= this.ExtractData(doc, "current_louvers_level", ref this.m_CurrentLouverPosition);

                // The close preset sits one past the last device preset: with 3 blind presets,
                // open is 0, the device presets are 1..3 and close is 4. This recomputation runs
                // only when some configuration element was present.
                if (configurationChanged)
                {
                    this.m_ClosePresetIndex = this.m_BlindsPresetCount + 1;
                    this.m_LouverClosePresetIndex = this.m_LouverPresetCount + 1;
                    this.ConfigurationChanged();
                }

                if (positionChanged)
                {
                    this.PositionChanged();
                }
                this.m_UpdatingFromDriver = false;
            }
            catch (Exception e)
            {
                // A load or parse failure is swallowed. Fields read before the failure keep their
                // new values, no event is raised, and the flag is cleared so later setters send
                // commands again.
                string error = e.Message;
                this.m_UpdatingFromDriver = false;
            }
        }

        /// <summary>
        /// Finds the first element with this name anywhere in the document. If it is absent, the
        /// target is left alone and false is returned. bool.Parse accepts true or false in any
        /// letter case with surrounding white space, and throws on anything else, such as 1;
        /// OnDataFromDriver catches that exception.
        /// </summary>
        bool ExtractData(XmlDocument CheckDoc, string NodeName, ref bool TargetVar)
        {
            bool dataExtracted = false;
            XmlNode CheckNode = CheckDoc.SelectSingleNode("//" + NodeName);
            if (CheckNode != null)
            {
                TargetVar = bool.Parse(CheckNode.InnerText);
                dataExtracted = true;
            }
            return (dataExtracted);
        }

        /// <summary>
        /// int.Parse throws on text that is not numeric or is out of range. Values are not checked
        /// against 0..100 or against the preset count.
        /// </summary>
        bool ExtractData(XmlDocument CheckDoc, string NodeName, ref int TargetVar)
        {
            bool dataExtracted = false;
            XmlNode CheckNode = CheckDoc.SelectSingleNode("//" + NodeName);
            if (CheckNode != null)
            {
                TargetVar = int.Parse(CheckNode.InnerText);
                dataExtracted = true;
            }
            return (dataExtracted);
        }
        #endregion

        #region Driver Programming User-Interface Controls
        /// <summary>
        /// Each getter builds a new control on every access. Conditionals and loops share one
        /// control type, distinguished by the CodeItemType passed in.
        /// </summary>
        public override Control ControlControl { get { return new ControlControl(this); } }
        public override Control IconControl { get { return new IconControl(this); } }
        public override Control CommandsControl { get { return new CommandsControl(this); } }
        public override Control ConditionalsControl { get { return new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Conditional); } }
        public override Control LoopsControl { get { return new ConditionalsControl(this, Quasario.Designer.Interfaces.CodeItemType.Loop); } }
        public override Control EventsControl { get { return new EventsControl(this); } }
        #endregion
    }
}
