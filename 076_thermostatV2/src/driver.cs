/*
 * Acts as the designer-side proxy for a thermostat. It keeps the thermostat's scale, temperatures,
 * setpoints, mode lists, flags and weekly schedule, and mirrors them both to and from the device.
 * Device data arrives as text through handlers registered by name in the constructor. Each handler
 * parses the text and stores it, either directly in a field or through a property. Property
 * setters check the base's GettingFromDevice flag: when it is set they only raise UpdateDisplay;
 * otherwise they send a command to the driver. Schedule entries depend on schedule_entries_per_day
 * arriving first, because that value is what builds the WeeklySchedule they are written into.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace thermostatV2
{
	/// <summary>
	/// Driver Class -- Derived from ProxyBase.
	/// </summary>
	public class Driver : ProxyBase, IDriverProperties
	{
		#region Device Constants
		/// <summary>
		/// Limits and defaults for the temperature points. The constructor passes each min/max
		/// through m_MasterScale.NormValue, while the three default setpoints are assigned to
		/// CurValue unconverted.
		/// </summary>
		private const int c_DefaultTemperatureMax=120;
		private const int c_DefaultTemperatureMin=-25;
		private const int c_DefaultHeatSetpointMax=88;
		private const int c_DefaultHeatSetpointMin=38;
		private const int c_DefaultHeatSetpoint=70;
		private const int c_DefaultCoolSetpointMax=90;
		private const int c_DefaultCoolSetpointMin=40;
		private const int c_DefaultCoolSetpoint=80;
		/// <summary>
		/// Applied to raw values in CheckSeparation. Heat plus this amount must not exceed cool.
		/// </summary>
		private const int c_MinimumHeatCoolSeparation=10;
		private const string c_VacModeOn="On";
		private const string c_VacModeOff="Off";
		/// <summary>
		/// Evaluates to "Off,On" and is handed to the FlexMode that backs vacation mode. It is the
		/// only FlexMode built in the constructor.
		/// </summary>
		private const string c_VacModes=c_VacModeOff + "," + c_VacModeOn;
		#endregion
		#region Device Properties
		/// <summary>
		/// The constructor subscribes UpdateDisplayDummy, so handlers and setters can invoke this
		/// event without a null check.
		/// </summary>
		public event UpdateDisplayHandler UpdateDisplay;
		/// <summary>
		/// One TScale instance is passed to every TemperaturePoint built in the constructor. Scale,
		/// ScaleAbbreviation and IsFahrenheit all read it.
		/// </summary>
		private TScale m_MasterScale;
		private TemperaturePoint m_CurrentTemperature;
		public TemperaturePoint m_HeatSetpoint;
		public TemperaturePoint m_CoolSetpoint;
		public TemperaturePoint m_VacationHeatSetpoint;
		public TemperaturePoint m_VacationCoolSetpoint;
		/// <summary>
		/// These stay null until the matching "*_modes" or "*_states" data arrives. The count and
		/// array getters then return 0 or null, and the state getters return "". The HVAC, fan and
		/// hold mode getters and setters read through them directly.
		/// </summary>
		private FlexMode m_HVacMode;
		private FlexMode m_FanMode;
		private FlexMode m_HoldMode;
		private FlexMode m_HVACState;
		private FlexMode m_FanState;
		private FlexMode m_VacationMode;
		private bool m_CanHeat;
		private bool m_CanCool;
		private bool m_CanLockButtons;
		private bool m_ButtonsLocked;
		private bool m_HasRemoteSensor;
		private bool m_UsingRemoteSensor;
		private bool m_InDRLCEvent;
		/// <summary>
		/// Set by the first QueryThermostatInfo, so later calls skip the query unless ForceIt is
		/// true.
		/// </summary>
		private bool m_HaveBeenInitialized;
		/// <summary>
		/// Starts at 0, so HasScheduling is false and m_WeeklySchedule stays null until the
		/// ScheduleEntriesPerDay setter receives a different value.
		/// </summary>
		private int m_ScheduleEntriesPerDay;
		private WeeklySchedule m_WeeklySchedule;
		private bool m_HasVacationMode;
		#endregion

		/// <summary>
		/// Builds the five temperature points, seeds the default setpoints and vacation modes,
		/// registers one device-data handler per key, declares events 100–108, and hooks the dummy
		/// display handler.
		/// </summary>
		public Driver():base("20091123","thermostatV2","thermostatV2")
		{
			m_MasterScale=new TScale();
			m_CurrentTemperature=new TemperaturePoint(
				m_MasterScale.NormValue(c_DefaultTemperatureMin), 
				m_MasterScale.NormValue(c_DefaultTemperatureMax),
				m_MasterScale);
			m_HeatSetpoint=new TemperaturePoint(
				m_MasterScale.NormValue(c_DefaultHeatSetpointMin),
				m_MasterScale.NormValue(c_DefaultHeatSetpointMax),
				m_MasterScale);
			m_CoolSetpoint=new TemperaturePoint(
				m_MasterScale.NormValue(c_DefaultCoolSetpointMin),
				m_MasterScale.NormValue(c_DefaultCoolSetpointMax),
				m_MasterScale);
			m_VacationHeatSetpoint=new TemperaturePoint(
				m_MasterScale.NormValue(c_DefaultHeatSetpointMin),
				m_MasterScale.NormValue(c_DefaultHeatSetpointMax),
				m_MasterScale);
			m_VacationCoolSetpoint=new TemperaturePoint(
				m_MasterScale.NormValue(c_DefaultCoolSetpointMin),
				m_MasterScale.NormValue(c_DefaultCoolSetpointMax),
				m_MasterScale);
			// CurValue is used here, while incoming device data uses CurValueRaw, so these
			// defaults go through whatever conversion CurValue applies.
			m_HeatSetpoint.CurValue=c_DefaultHeatSetpoint;
			m_CoolSetpoint.CurValue=c_DefaultCoolSetpoint;
			m_VacationHeatSetpoint.CurValue=c_DefaultHeatSetpoint;
			m_VacationCoolSetpoint.CurValue=c_DefaultCoolSetpoint;

			m_VacationMode=new FlexMode(c_VacModes);
			// Each key names a piece of device data. The handler receives the data's text and its
			// XML attributes.
			RegisterDeviceDataHandler("scale",			new DataFromUIHandler(OnDriverData_scale));
			RegisterDeviceDataHandler("hvac_modes",		new DataFromUIHandler(OnDriverData_HVACModes));
			RegisterDeviceDataHandler("fan_modes",		new DataFromUIHandler(OnDriverData_FanModes));
			RegisterDeviceDataHandler("hold_modes",		new DataFromUIHandler(OnDriverData_HoldModes));
			RegisterDeviceDataHandler("hvac_states",	new DataFromUIHandler(OnDriverData_HVACStates));
			RegisterDeviceDataHandler("fan_states",		new DataFromUIHandler(OnDriverData_FanStates));
			
			RegisterDeviceDataHandler("hvac_mode",		new DataFromUIHandler(OnDriverData_HVACMode));
			RegisterDeviceDataHandler("fan_mode",		new DataFromUIHandler(OnDriverData_FanMode));
			RegisterDeviceDataHandler("hold_mode",		new DataFromUIHandler(OnDriverData_HoldMode));
			
			RegisterDeviceDataHandler("hvac_state",		new DataFromUIHandler(OnDriverData_HVACState));
			RegisterDeviceDataHandler("fan_state",		new DataFromUIHandler(OnDriverData_FanState));
			
			RegisterDeviceDataHandler("current_temperature",	new DataFromUIHandler(OnDriverData_CurrentTemperature));
			RegisterDeviceDataHandler("setpoint_heat",			new DataFromUIHandler(OnDriverData_HeatSetpoint));
			RegisterDeviceDataHandler("setpoint_cool",			new DataFromUIHandler(OnDriverData_CoolSetpoint));

			RegisterDeviceDataHandler("can_heat",				new DataFromUIHandler(OnDriverData_CanHeat));
			RegisterDeviceDataHandler("can_cool",				new DataFromUIHandler(OnDriverData_CanCool));
			
			RegisterDeviceDataHandler("can_lock_buttons",		new DataFromUIHandler(OnDriverData_CanLockButtons));
			RegisterDeviceDataHandler("buttons_locked",			new DataFromUIHandler(OnDriverData_ButtonsLocked));

			RegisterDeviceDataHandler("has_remote_sensor",		new DataFromUIHandler(OnDriverData_HasRemoteSensor));
			RegisterDeviceDataHandler("using_remote_sensor",	new DataFromUIHandler(OnDriverData_UsingRemoteSensor));
			RegisterDeviceDataHandler("in_drlc_event",			new DataFromUIHandler(OnDriverData_InDRLCEvent));


			RegisterDeviceDataHandler("schedule_entry",					new DataFromUIHandler(OnDriverData_ScheduleEntry));
			RegisterDeviceDataHandler("schedule_entries_per_day",		new DataFromUIHandler(OnDriverData_ScheduleEntriesPerDay));
			RegisterDeviceDataHandler("schedule_entry_defaults",		new DataFromUIHandler(OnDriverData_ScheduleEntryDefaults));

			RegisterDeviceDataHandler("has_vacation_mode",		new DataFromUIHandler(OnDriverData_HasVacationMode));
			RegisterDeviceDataHandler("vacation_mode",			new DataFromUIHandler(OnDriverData_VacationMode));
			RegisterDeviceDataHandler("vacation_heat_setpoint",	new DataFromUIHandler(OnDriverData_VacationHeatSetpoint));
			RegisterDeviceDataHandler("vacation_cool_setpoint",	new DataFromUIHandler(OnDriverData_VacationCoolSetpoint));

			// Events
			Events.Add(new DriverEvent(100,		"Temperature Changed", 
				"When NAME changes temperature"));
			Events.Add(new DriverEvent(101, "Heat Set Point Changed", 
				"When the heat set point changes on NAME"));
			Events.Add(new DriverEvent(102, "Cool Set Point Changed", 
				"When the cool set point changes on NAME"));
			Events.Add(new DriverEvent(103,		"HVAC Mode Changed", 
				"When the HVAC mode changes on NAME"));
			Events.Add(new DriverEvent(104,		"Fan Mode Changed", 
				"When the fan mode changes on NAME"));
			Events.Add(new DriverEvent(105,		"Hold Mode Changed", 
				"When the hold mode changes on NAME"));
			Events.Add(new DriverEvent(106,	"HVAC State Changed", 
				"When the HVAC state changes on NAME"));
			Events.Add(new DriverEvent(107,		"Fan State Changed", 
				"When the fan state changes on NAME"));
			Events.Add(new DriverEvent(108,		"Vacation Mode Changed", 
				"When the vacation mode changes on NAME"));
				

			// Keeps UpdateDisplay non-null from construction on.
			UpdateDisplay+=new UpdateDisplayHandler(UpdateDisplayDummy);
			
		}
		// to use if you want to support IDriverProperties
		string IDriverProperties.GetProperties()
		{
			// Returns the fixed text from OnGetProperties; SetProperties ignores its argument.
			return OnGetProperties();
		}

		string OnGetProperties()
		{
			string xml = "TODO: Fill in GetProperties";
			return xml;
		}

		// to use if you want to support IDriverProperties
		void IDriverProperties.SetProperties(string properties)
		{

		}

		/// <summary>
		/// Enum.Parse throws if the text is not a TemperatureScale name. When GettingFromDevice is
		/// set, the Scale setter also raises UpdateDisplay, so the display is refreshed twice.
		/// </summary>
		private void OnDriverData_scale(string xml, XmlAttributeCollection Attributes)
		{
			Scale=(TemperatureScale)Enum.Parse(typeof(TemperatureScale),xml);
			UpdateDisplay();
		}
		/// <summary>
		/// Replaces the whole FlexMode, so any current mode picked before the new list arrived is
		/// discarded.
		/// </summary>
		private void OnDriverData_HVACModes(string xml, XmlAttributeCollection Attributes)
		{
			m_HVacMode=new FlexMode(xml);
		}

		private void OnDriverData_FanModes(string xml, XmlAttributeCollection Attributes)
		{
			m_FanMode=new FlexMode(xml);
		}

		private void OnDriverData_HoldModes(string xml, XmlAttributeCollection Attributes)
		{
			m_HoldMode=new FlexMode(xml);
		}

		private void OnDriverData_HVACStates(string xml, XmlAttributeCollection Attributes)
		{
			m_HVACState=new FlexMode(xml);
		}

		private void OnDriverData_FanStates(string xml, XmlAttributeCollection Attributes)
		{
			m_FanState=new FlexMode(xml);
		}

		/// <summary>
		/// Goes through the property, so the setter sends SET_MODE_HVAC back unless
		/// GettingFromDevice is set.
		/// </summary>
		private void OnDriverData_HVACMode(string xml, XmlAttributeCollection Attributes)
		{
			CurrentHVACMode=xml;
		}

		private void OnDriverData_FanMode(string xml, XmlAttributeCollection Attributes)
		{
			CurrentFanMode=xml;
		}

		private void OnDriverData_HoldMode(string xml, XmlAttributeCollection Attributes)
		{
			CurrentHoldMode=xml;
		}

		private void OnDriverData_HVACState(string xml, XmlAttributeCollection Attributes)
		{
			CurrentHVACState=xml;
		}

		private void OnDriverData_FanState(string xml, XmlAttributeCollection Attributes)
		{
			CurrentFanState=xml;
		}

		/// <summary>
		/// bool.Parse accepts "true"/"false" in any letter case and throws on anything else.
		/// CanHeat and CanCool are stored in fields, so nothing is echoed or redisplayed.
		/// </summary>
		private void OnDriverData_CanHeat(string xml, XmlAttributeCollection Attributes)
		{
			m_CanHeat=bool.Parse(xml);
		}


		private void OnDriverData_CanCool(string xml, XmlAttributeCollection Attributes)
		{
			m_CanCool=bool.Parse(xml);
		}

		private void OnDriverData_CanLockButtons(string xml, XmlAttributeCollection Attributes)
		{
			m_CanLockButtons=bool.Parse(xml);
		}

		/// <summary>
		/// Uses the property, so display and command behaviour follow the ButtonsLocked setter.
		/// </summary>
		private void OnDriverData_ButtonsLocked(string xml, XmlAttributeCollection Attributes)
		{
			ButtonsLocked=bool.Parse(xml);
		}

		private void OnDriverData_HasRemoteSensor(string xml, XmlAttributeCollection Attributes)
		{
			m_HasRemoteSensor=bool.Parse(xml);
		}

		private void OnDriverData_UsingRemoteSensor(string xml, XmlAttributeCollection Attributes)
		{
			m_UsingRemoteSensor=bool.Parse(xml);
		}

		private void OnDriverData_InDRLCEvent(string xml, XmlAttributeCollection Attributes)
		{
			InDRLCEvent=bool.Parse(xml);
		}

		/// <summary>
		/// int.Parse throws on non-numeric text. Through the property, a changed count rebuilds the
		/// schedule and queries its defaults, while an unchanged count does nothing.
		/// </summary>
		private void OnDriverData_ScheduleEntriesPerDay(string xml, XmlAttributeCollection Attributes)
		{
			ScheduleEntriesPerDay=int.Parse(xml);
		}

		private void OnDriverData_HasVacationMode(string xml, XmlAttributeCollection Attributes)
		{
			m_HasVacationMode=bool.Parse(xml);
		}
		private void OnDriverData_VacationMode(string xml, XmlAttributeCollection Attributes)
		{
			CurrentVacationMode=xml;
		}
		/// <summary>
		/// Vacation setpoints are stored raw without raising UpdateDisplay, unlike the current
		/// temperature and the heat and cool setpoints.
		/// </summary>
		private void OnDriverData_VacationHeatSetpoint(string xml, XmlAttributeCollection Attributes)
		{
			m_VacationHeatSetpoint.CurValueRaw=int.Parse(xml);
		}
		private void OnDriverData_VacationCoolSetpoint(string xml, XmlAttributeCollection Attributes)
		{
			m_VacationCoolSetpoint.CurValueRaw=int.Parse(xml);
		}
		/// <summary>
		/// Writes the raw value straight into the point, bypassing the public setters. No command
		/// is sent and no heat/cool separation check runs.
		/// </summary>
		private void OnDriverData_CurrentTemperature(string xml, XmlAttributeCollection Attributes)
		{
			m_CurrentTemperature.CurValueRaw=int.Parse(xml);
			UpdateDisplay();
		}
		private void OnDriverData_HeatSetpoint(string xml, XmlAttributeCollection Attributes)
		{
			m_HeatSetpoint.CurValueRaw=int.Parse(xml);
			UpdateDisplay();
		}
		private void OnDriverData_CoolSetpoint(string xml, XmlAttributeCollection Attributes)
		{
			m_CoolSetpoint.CurValueRaw=int.Parse(xml);
			UpdateDisplay();
		}

		/// <summary>
		/// Absent attributes keep their defaults of 0, "" or false, so a missing DayOfWeek or
		/// EntryIndex targets day 0 or entry 0. Unknown attribute names are ignored.
		/// </summary>
		private void OnDriverData_ScheduleEntry(string xml, XmlAttributeCollection Attributes)
		{
			int DayOfWeek=0;
			int EntryIndex=0;
			string EntryName="";
			int EntryTime=0;
			bool EnableFlag=false;
			int HeatSetpoint=0;
			int CoolSetpoint=0;
			foreach(XmlAttribute Attr in Attributes)
			{
				switch(Attr.Name)
				{
					case "DayOfWeek":
						DayOfWeek=int.Parse(Attr.Value);
						break;
					case "EntryIndex":
						EntryIndex=int.Parse(Attr.Value);
						break;
					case "EntryName":
						EntryName=Attr.Value;
						break;
					case "EntryTime":
						EntryTime=int.Parse(Attr.Value);
						break;
					case "IsEnabled":
						EnableFlag=bool.Parse(Attr.Value);
						break;
					case "HeatSetpoint":
						HeatSetpoint=int.Parse(Attr.Value);
						break;
					case "CoolSetpoint":
						CoolSetpoint=int.Parse(Attr.Value);
						break;
				}
			}
			// Indexes m_WeeklySchedule, which exists only once ScheduleEntriesPerDay has been set
			// to a new value.
			ScheduleEntry Entry=m_WeeklySchedule[DayOfWeek,EntryIndex];
			Entry.EntryName=EntryName;
			Entry.EntryTime=EntryTime;
			Entry.IsEnabled=EnableFlag;
			Entry.HeatSetpointValue=HeatSetpoint;
			Entry.CoolSetpointValue=CoolSetpoint;
			// The label is keyed by entry index alone, so the name from the last day received for
			// that index is the one kept.
			MasterSchedule.SetEntryLabel(EntryIndex,EntryName);
			UpdateDisplay();
		}

		/// <summary>
		/// Fills the Default* fields of the same schedule slot, reading attribute names with a
		/// "Default" prefix. Unlike ScheduleEntry, it does not touch the entry's name or label.
		/// </summary>
		private void OnDriverData_ScheduleEntryDefaults(string xml, XmlAttributeCollection Attributes)
		{
			int DayOfWeek=0;
			int EntryIndex=0;
			int EntryTime=0;
			bool EnableFlag=false;
			int HeatSetpoint=0;
			int CoolSetpoint=0;
			foreach(XmlAttribute Attr in Attributes)
			{
				switch(Attr.Name)
				{
					case "DayOfWeek":
						DayOfWeek=int.Parse(Attr.Value);
						break;
					case "EntryIndex":
						EntryIndex=int.Parse(Attr.Value);
						break;
					case "DefaultEntryTime":
						EntryTime=int.Parse(Attr.Value);
						break;
					case "DefaultIsEnabled":
						EnableFlag=bool.Parse(Attr.Value);
						break;
					case "DefaultHeatSetpoint":
						HeatSetpoint=int.Parse(Attr.Value);
						break;
					case "DefaultCoolSetpoint":
						CoolSetpoint=int.Parse(Attr.Value);
						break;
				}
			}
			ScheduleEntry Entry=m_WeeklySchedule[DayOfWeek,EntryIndex];
			Entry.DefaultEntryTime=EntryTime;
			Entry.DefaultEnableFlag=EnableFlag;
			Entry.DefaultHeatValue=HeatSetpoint;
			Entry.DefaultCoolValue=CoolSetpoint;
			UpdateDisplay();
		}



		public void UpdateDisplayDummy()
		{
		}
		public TScale MasterScale
		{
			get{return m_MasterScale;}
		}
		#region Properties
		/// <summary>
		/// Changing Type alters the shared scale that every temperature point uses. Outside device
		/// updates, the new scale text is sent as SET_SCALE.
		/// </summary>
		public TemperatureScale Scale
		{
			get{return m_MasterScale.Type;}
			set
			{
				m_MasterScale.Type=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
					SendCommandToDriver(Command.SET_SCALE.ToString(),"SCALE",m_MasterScale.ToString());
			}
		}

		public bool CanHeat
		{
			get{return m_CanHeat;}
		}

		public bool CanCool
		{
			get{return m_CanCool;}
		}
		public string ScaleAbbreviation
		{
			get{return m_MasterScale.Abbreviation;}
		}
		#region Current Temperature
		public TemperaturePoint CurrentTemperaturePoint
		{
			get{return m_CurrentTemperature;}

		}
		public int CurrentTemperature
		{
			get{return m_CurrentTemperature.CurValue;}
		}
		public int MaxTemperature
		{
			get{return m_CurrentTemperature.MaxValue;}
		}
		public int MinTemperature
		{
			get{return m_CurrentTemperature.MinValue;}
		}
		public string CurrentTemperatureStr
		{
			// Shows CurrentTemperature (CurValue, not raw), a space, and the scale abbreviation.
			get{return CurrentTemperature.ToString() + " " + m_MasterScale.Abbreviation;}

		}
		public bool IsFahrenheit
		{
			get{return m_MasterScale.IsFahrenheit;}
		}
		#endregion //Current Temperature
		#region Heat
		public TemperaturePoint HeatPoint
		{
			get{return m_HeatSetpoint;}
		}
		public int MaxHeatSetpoint
		{
			get{return m_HeatSetpoint.MaxValue;}
		}
		public int MinHeatSetpoint
		{
			get{return m_HeatSetpoint.MinValue;}
		}
		/// <summary>
		/// When the user sets the heat setpoint, CheckSeparation may raise cool first, and then
		/// cool is sent before heat. Example in raw units: heat 300, cool 305 gives 300+10 &gt;
		/// 305, so cool becomes 310; SET_SETPOINT_COOL (310) goes out, then SET_SETPOINT_HEAT
		/// (300).
		/// </summary>
		public int HeatSetpoint
		{
			get{return m_HeatSetpoint.CurValue;}
			set
			{
				m_HeatSetpoint.CurValue=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
				{
					if(CheckSeparation(true)) CoolSetpointToDriver();					
					HeatSetpointToDriver();
				}
			}

		}
		public void HeatSetpointToDriver()
		{
			// The raw value goes under the KELVIN key, and TScale.ScaleValue conversions of it go
			// under FAHRENHEIT and CELSIUS. The driver receives all three in one command.
			SendCommandToDriver(Command.SET_SETPOINT_HEAT.ToString(),
				"KELVIN",m_HeatSetpoint.CurValueRaw.ToString(),
				"FAHRENHEIT",TScale.ScaleValue(m_HeatSetpoint.CurValueRaw,TemperatureScale.Fahrenheit).ToString(),
				"CELSIUS",TScale.ScaleValue(m_HeatSetpoint.CurValueRaw,TemperatureScale.Celsius).ToString());
		}

		#endregion
		#region Cool
		public TemperaturePoint CoolPoint
		{
			get{return m_CoolSetpoint;}
		}
		public int MaxCoolSetpoint
		{
			get{return m_CoolSetpoint.MaxValue;}
		}
		public int MinCoolSetpoint
		{
			get{return m_CoolSetpoint.MinValue;}
		}
	
		/// <summary>
		/// Mirrors HeatSetpoint. CheckSeparation(false) may lower heat, in which case heat is sent
		/// before cool.
		/// </summary>
		public int CoolSetpoint
		{
			get{return m_CoolSetpoint.CurValue;}
			set
			{
				m_CoolSetpoint.CurValue=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
				{
					if(CheckSeparation(false)) HeatSetpointToDriver();					
					CoolSetpointToDriver();
				}

			}

		}
		public void CoolSetpointToDriver()
		{
			SendCommandToDriver(Command.SET_SETPOINT_COOL.ToString(),
				"KELVIN",m_CoolSetpoint.CurValueRaw.ToString(),
				"FAHRENHEIT",TScale.ScaleValue(m_CoolSetpoint.CurValueRaw,TemperatureScale.Fahrenheit).ToString(),
				"CELSIUS",TScale.ScaleValue(m_CoolSetpoint.CurValueRaw,TemperatureScale.Celsius).ToString());
		}
		#endregion
		/// <summary>
		/// Read-only here; set only from can_lock_buttons device data.
		/// </summary>
		public bool CanLockButtons
		{
			get{return m_CanLockButtons;}
		}
		public bool ButtonsLocked
		{
			get{return m_ButtonsLocked;}
			set
			{
				m_ButtonsLocked=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
					SendCommandToDriver(Command.SET_BUTTONS_LOCK.ToString(),
						"LOCK",m_ButtonsLocked.ToString());
			}
		}

		public bool HasRemoteSensor
		{
			get{return m_HasRemoteSensor;}
		}

		public bool UsingRemoteSensor
		{
			get{return m_UsingRemoteSensor;}
			set
			{
				m_UsingRemoteSensor=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
					SendCommandToDriver(Command.SET_REMOTE_SENSOR.ToString(),
						"IN_USE",m_UsingRemoteSensor.ToString());
			}
		}

		/// <summary>
		/// Has no outgoing command. Both device data and callers only update the field and refresh
		/// the display.
		/// </summary>
		public bool InDRLCEvent
		{
			get{return m_InDRLCEvent;}
			set
			{
				m_InDRLCEvent=value;
				UpdateDisplay();
			}
		}

		public bool HasVacationMode
		{
			get{return m_HasVacationMode;}
		}
		public string[] VacationModeArray
		{
			get
			{
				// Never null after construction, since the constructor creates this FlexMode.
				if(m_VacationMode==null) return null;
				return m_VacationMode.ModeArray;
			}
		}


		public string CurrentVacationMode
		{
			get{return m_VacationMode.CurrentMode;}
			set
			{
					m_VacationMode.CurrentMode=value;
					if(GettingFromDevice) 
						UpdateDisplay();
					else
						SendCommandToDriver(Command.SET_VACATION_MODE.ToString(),
							"MODE",m_VacationMode.CurrentMode);
			}
		}
		/// <summary>
		/// True only when the current vacation mode is exactly "On". Setting it routes "On" or
		/// "Off" through CurrentVacationMode, which may send SET_VACATION_MODE.
		/// </summary>
		public bool InVacationMode
		{
			get{return CurrentVacationMode==c_VacModeOn;}
			set{CurrentVacationMode=value ? c_VacModeOn : c_VacModeOff;}
		}
		public TemperaturePoint VacationHeatPoint
		{
			get{return m_VacationHeatSetpoint;}
		}
		/// <summary>
		/// Vacation setpoints skip CheckSeparation, so vacation heat and cool are never pushed
		/// apart.
		/// </summary>
		public int VacationHeatSetpoint
		{
			get{return m_VacationHeatSetpoint.CurValue;}
			set
			{
				m_VacationHeatSetpoint.CurValue=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
				{
					VacationHeatSetpointToDriver();
				}
			}

		}
		public TemperaturePoint VacationCoolPoint
		{
			get{return m_VacationCoolSetpoint;}
		}
		public int VacationCoolSetpoint
		{
			get{return m_VacationCoolSetpoint.CurValue;}
			set
			{
				m_VacationCoolSetpoint.CurValue=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
				{
					VacationCoolSetpointToDriver();
				}
			}

		}
		public void VacationHeatSetpointToDriver()
		{
			SendCommandToDriver(Command.SET_VAC_SETPOINT_HEAT.ToString(),
				"KELVIN",m_VacationHeatSetpoint.CurValueRaw.ToString(),
				"FAHRENHEIT",TScale.ScaleValue(m_VacationHeatSetpoint.CurValueRaw,TemperatureScale.Fahrenheit).ToString(),
				"CELSIUS",TScale.ScaleValue(m_VacationHeatSetpoint.CurValueRaw,TemperatureScale.Celsius).ToString());
		}
		public void VacationCoolSetpointToDriver()
		{
			SendCommandToDriver(Command.SET_VAC_SETPOINT_COOL.ToString(),
				"KELVIN",m_VacationCoolSetpoint.CurValueRaw.ToString(),
				"FAHRENHEIT",TScale.ScaleValue(m_VacationCoolSetpoint.CurValueRaw,TemperatureScale.Fahrenheit).ToString(),
				"CELSIUS",TScale.ScaleValue(m_VacationCoolSetpoint.CurValueRaw,TemperatureScale.Celsius).ToString());
		}
	/// <summary>
	/// Works on raw values and returns whether anything moved. When heat plus 10 exceeds cool, the
	/// point not being edited is moved: FromHeat sets cool from heat, otherwise heat is set from
	/// cool. The second assignment then rewrites the edited point from whatever value the moved
	/// point now holds. Example, FromHeat false, heat 300, cool 305: heat becomes 295 and cool is
	/// rewritten as 305. Exactly 10 apart (300 and 310) is not moved.
	/// </summary>
	private bool CheckSeparation(bool FromHeat)
	{
		bool Moved=false;
		if(m_HeatSetpoint.CurValueRaw+c_MinimumHeatCoolSeparation>m_CoolSetpoint.CurValueRaw)
		{
			Moved=true;
			if(FromHeat)
			{
				m_CoolSetpoint.CurValueRaw=m_HeatSetpoint.CurValueRaw+c_MinimumHeatCoolSeparation;
				m_HeatSetpoint.CurValueRaw=m_CoolSetpoint.CurValueRaw-c_MinimumHeatCoolSeparation;
			}
			else
			{
				m_HeatSetpoint.CurValueRaw=m_CoolSetpoint.CurValueRaw-c_MinimumHeatCoolSeparation;
				m_CoolSetpoint.CurValueRaw=m_HeatSetpoint.CurValueRaw+c_MinimumHeatCoolSeparation;
			}
		}
		return Moved;
	}

		public uint HVacModeCount
		{
			get
			{
				if(m_HVacMode==null) return 0;
				return m_HVacMode.ModeCount;
			}
		}
		/// <summary>
		/// True once a non-empty HVAC mode list has arrived. The same pattern is used for fan
		/// modes, hold modes and the two state lists below.
		/// </summary>
		public bool HasHVACModes{get{return HVacModeCount!=0;}}

		public string[] HVACModeArray
		{
			get
			{
				if(m_HVacMode==null) return null;
				return m_HVacMode.ModeArray;
			}
		}

		public string CurrentHVACMode
		{
			get{return m_HVacMode.CurrentMode;}
			set
			{
				m_HVacMode.CurrentMode=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
					SendCommandToDriver(Command.SET_MODE_HVAC.ToString(),
						"MODE",m_HVacMode.CurrentMode);
			}
		}


		public uint FanModeCount
		{
			get
			{
				if(m_FanMode==null) return 0;
				return m_FanMode.ModeCount;
			}
		}
		public bool HasFanModes{get{return FanModeCount!=0;}}
		
		public string[] FanModeArray
		{
			get
			{
				if(m_FanMode==null) return null;
				return m_FanMode.ModeArray;
			}
		}
		

		public string CurrentFanMode
		{
			get{return m_FanMode.CurrentMode;}
			set
			{
				m_FanMode.CurrentMode=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
					SendCommandToDriver(Command.SET_MODE_FAN.ToString(),
						"MODE",m_FanMode.CurrentMode);
			}
		}

		public uint HoldModeCount
		{
			get
			{
				if(m_HoldMode==null) return 0;
				return m_HoldMode.ModeCount;
			}
		}
		public bool HasHoldModes{get{return HoldModeCount!=0;}}


		public string[] HoldModeArray
		{
			get
			{
				if(m_HoldMode==null) return null;
				return m_HoldMode.ModeArray;
			}
		}
		

		public string CurrentHoldMode
		{
			get{return m_HoldMode.CurrentMode;}
			set
			{
				m_HoldMode.CurrentMode=value;
				if(GettingFromDevice) 
					UpdateDisplay();
				else
					SendCommandToDriver(Command.SET_MODE_HOLD.ToString(),
						"MODE",m_HoldMode.CurrentMode);
			}
		}

		public uint HVacStateCount
		{
			get
			{
				if(m_HVACState==null) return 0;
				return m_HVACState.ModeCount;
			}
		}
		public bool HasHVACStates{get{return HVacStateCount!=0;}}

		public string[] HVacStateArray
		{
			get
			{
				if(m_HVACState==null) return null;
				return m_HVACState.ModeArray;
			}
		}

		/// <summary>
		/// HVAC state is reported by the device only. The setter never sends a command, and the
		/// getter returns "" before any state list has arrived.
		/// </summary>
		public string CurrentHVACState
		{
			get{return m_HVACState==null?"":m_HVACState.CurrentMode;}
			set
			{
				m_HVACState.CurrentMode=value;
				UpdateDisplay();
			}
		}

		public uint FanStateCount
		{
			get
			{
				if(m_FanState==null) return 0;
				return m_FanState.ModeCount;
			}
		}
		public bool HasFanStates{get{return FanStateCount!=0;}}
		
		public string[] FanStateArray
		{
			get
			{
				if(m_FanState==null) return null;
				return m_FanState.ModeArray;
			}
		}
		

		public string CurrentFanState
		{
			get{return m_FanState==null?"":m_FanState.CurrentMode;}
			set
			{
				m_FanState.CurrentMode=value;
				UpdateDisplay();
			}
		}
		
		public bool HasScheduling
		{
			get{return ScheduleEntriesPerDay>0;}
		}



		/// <summary>
		/// Acts only on a change of value. A new WeeklySchedule discards all existing entries and
		/// gets the live heat and cool point objects as its initial setpoints.
		/// QUERY_SCHEDULE_DEFAULTS then asks the driver for per-entry defaults, which arrive
		/// through schedule_entry_defaults.
		/// </summary>
		public int ScheduleEntriesPerDay
		{
			get{return m_ScheduleEntriesPerDay;}
			set
			{
				if(m_ScheduleEntriesPerDay!=value)
				{
					m_ScheduleEntriesPerDay=value;
					m_WeeklySchedule=new WeeklySchedule(m_ScheduleEntriesPerDay);
					m_WeeklySchedule.InitialHeatSetpoint=HeatPoint;
					m_WeeklySchedule.InitialCoolSetpoint=CoolPoint;
					SendCommandToDriver("QUERY_SCHEDULE_DEFAULTS");
				}
			}
		}

		public WeeklySchedule MasterSchedule
		{
			get{return m_WeeklySchedule;}
		}
		#endregion
		#region Methods
		#region Outgoing
		/// <summary>
		/// Sends QUERY_THERMOSTAT_INFO on the first call or whenever ForceIt is true. The flag is
		/// set right after sending, without waiting for a reply.
		/// </summary>
		public void QueryThermostatInfo(bool ForceIt)
		{
			if(ForceIt || !m_HaveBeenInitialized)
			{
				SendCommandToDriver("QUERY_THERMOSTAT_INFO");
				m_HaveBeenInitialized=true;
			}
		}
		public void EnsureScheduleValid()
		{
			SendCommandToDriver("QUERY_SCHEDULE");
		}
		public void QueryCurrentSettings()
		{
			SendCommandToDriver("QUERY_CURRENT_SETTINGS");
		}
		/// <summary>
		/// Walks 7 days by ScheduleEntriesPerDay entries and writes each dirty entry inside one
		/// ScheduleUpdate element. Each entry's dirty flag is cleared as it is written.
		/// UPDATE_SCHEDULE_ENTRIES is sent only if at least one entry was dirty; otherwise the
		/// built XML is dropped.
		/// </summary>
		public void ScheduleUpdatesToDriver()
		{
			bool XmlFound=false;
			System.IO.StringWriter StrWriter=new System.IO.StringWriter();
			XmlTextWriter  Writer=new XmlTextWriter(StrWriter);
			Writer.WriteStartElement("ScheduleUpdate");
			for(int Day=0;Day<7;Day++)
			{
				// Requires m_WeeklySchedule to exist whenever ScheduleEntriesPerDay is above 0.
				// The ScheduleEntriesPerDay setter keeps these two in step.
				for(int Entry=0;Entry<ScheduleEntriesPerDay;Entry++)
				{
					ScheduleEntry Sched=m_WeeklySchedule[Day,Entry];
					if(Sched.IsDirty)
					{
						XmlFound=true;
						Sched.AddUpdateDocumentXml(Writer);
						Sched.IsDirty=false;
					}
				}
			}
			Writer.WriteEndElement();
			if(XmlFound)
			{
				SendCommandToDriver("UPDATE_SCHEDULE_ENTRIES","ENTRIES",StrWriter.ToString());
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Each read builds a new control bound to this driver, so callers receive a fresh instance
		/// every time. The same holds for the other control getters below.
		/// </summary>
		public override Control ControlControl
		{ 
			get
			{
				return new ControlControl(this); 
			}
		}

		public override Control ConditionalsControl
		{ 			
			get
			{				
				return new ConditionalsControl(this, CodeItemType.Conditional);
			}
		}
		
		/// <summary>
		/// Reuses ConditionalsControl and distinguishes it by CodeItemType.Loop instead of
		/// Conditional.
		/// </summary>
		public override Control LoopsControl
		{			
			get
			{
				return new ConditionalsControl(this,CodeItemType.Loop);
			}
		}
		
		public override Control EventsControl
		{			
			get
			{
				return new EventsControl(this);
			}		
		}
		
		public override Control CommandsControl
		{
			get
			{
				return new CommandsControl(this);
			}
		}

		public override Control PropertiesControl
		{ 
			get {return new PropertiesControl(this);}
		}

		public override Control IconControl
		{
			get
			{
				return new IconControl(this);
			}
		}
		/// <summary>
		/// Returns null, so there is no identify control for this driver.
		/// </summary>
		public override Control IdentifyControl
		{
			get{return null;}
		}

	}
}
