// Stands in for the controller (the Director), which commands other machines and can't be had here.
// What the devices answer: the stand-in controls no device, so a query is answered in the form the
// driver's code reads, from the values last set for that device (the params of the commands sent to
// it) or, before any, from the driver's defaults in the table below. Each device's values are kept
// under its item (state/value[@name]). Also the network bindings a device offers, their identify,
// and a driver file updated in the project.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace Director
{
	public partial class Server
	{
		private static readonly string Firmware = typeof(Server).Assembly.GetName().Version.ToString();
		private const string Mac = "{mac_address=00:00:00:00:00:00}";
		private const int DeviceDelay = 250;
		private const string Relay = "<relay><relay_inverted>{relay_type=False}</relay_inverted><pulse_type>{pulse_type=0}</pulse_type><pulse_length>{pulse_length=500}</pulse_length>"
			+ "<sensor_debounce>{enable_sensor_debounce=False}</sensor_debounce><sensor_debounce_length>{sensor_debounce_time=100}</sensor_debounce_length></relay>";
		private static readonly string Touchscreen = "<properties><backlight_changed>{backlight|hex}</backlight_changed><backlight_preset_changed>{backlight_preset|hex}</backlight_preset_changed>"
			+ "<click_state_changed>{click_state}</click_state_changed><button_animation>{button_animation}</button_animation><version>{version=" + Firmware + "}</version>"
			+ "<ambient_light_status>{ambient_light_enabled}</ambient_light_status><ambient_light_threshold>{ambient_light_threshold}</ambient_light_threshold>"
			+ "<wakeup_status>{wakeup_enabled}</wakeup_status><volume_follow_room>{volume_follow_room}</volume_follow_room></properties>";
		// A keypad button's status (# is the button the command names), sent when asked and after each change.
		private const string ButtonStatus = "<ButtonStatus><ButtonNumber>#</ButtonNumber><LEDOnColor>{led_on_#=0000b0}</LEDOnColor><LEDOffColor>{led_off_#=b00000}</LEDOffColor>"
			+ "<LEDCurColor>{led_color_#={led_state_#?{led_on_#=0000b0}:{led_off_#=b00000}}}</LEDCurColor><CurState>{led_state_#=False|tf}</CurState><IsManaged>{managed_state_#=True|tf}</IsManaged>"
			+ "<FollowBoundColor>{follow_bound_color_#=True|tf}</FollowBoundColor></ButtonStatus>";
		// 076's thermostat as its device data handlers read it (a list before its current mode), set points and temperature
		// raw (tenths of a kelvin). Its driver's defaults: Fahrenheit, its panel's mode lists, heat 70 F and cool 80 F (the
		// room stands at the heat set point), vacation off; what it can do comes from the entry's capabilities, else no.
		private const string Thermostat = "<thermostat><scale>{scale=FAHRENHEIT}</scale><can_heat>{can_heat=False|tf}</can_heat><can_cool>{can_cool=False|tf}</can_cool>"
			+ "<can_lock_buttons>{can_lock_buttons=False|tf}</can_lock_buttons><has_remote_sensor>{has_remote_sensor=False|tf}</has_remote_sensor><has_vacation_mode>{has_vacation_mode=False|tf}</has_vacation_mode>"
			+ "<hvac_modes>{hvac_modes=Off,Heat,Cool,Auto}</hvac_modes><fan_modes>{fan_modes=Auto,On}</fan_modes><hold_modes>{hold_modes=Auto,On}</hold_modes><hvac_states>{hvac_states}</hvac_states><fan_states>{fan_states}</fan_states>"
			+ "<hvac_mode>{mode_hvac}</hvac_mode><fan_mode>{mode_fan}</fan_mode><hold_mode>{mode_hold}</hold_mode><current_temperature>{current_temperature=2943}</current_temperature>"
			+ "<setpoint_heat>{setpoint_heat_kelvin,setpoint_heat=2943}</setpoint_heat><setpoint_cool>{setpoint_cool_kelvin,setpoint_cool=2998}</setpoint_cool><buttons_locked>{buttons_lock=False|tf}</buttons_locked>"
			+ "<using_remote_sensor>{remote_sensor=False|tf}</using_remote_sensor><in_drlc_event>{in_drlc_event=False|tf}</in_drlc_event><vacation_mode>{vacation_mode=Off}</vacation_mode>"
			+ "<schedule_entries_per_day>{schedule_entries_per_day}</schedule_entries_per_day>"
			+ "<vacation_heat_setpoint>{vac_setpoint_heat_kelvin=2943}</vacation_heat_setpoint><vacation_cool_setpoint>{vac_setpoint_cool_kelvin=2998}</vacation_cool_setpoint></thermostat>";

		// 077's tuner: its power, input (the connection's id) and channel (FM in tenths of a MHz), as its driver reads them.
		private const string TunerState = "<current_state><power_state>{power=0|tf}</power_state><current_input>{input}</current_input><last_channel>{channel|tenths}</last_channel></current_state>";

		// What plays on a switch's output (# the output's binding): the input kept from SET_INPUT, 0 once disconnected.
		private const string OutputStatus = "<output_status><output>#</output><input>{input_#=0}</input></output_status>";

		// A query ("COMMAND", or "control:COMMAND" where drivers read the same command differently) and the
		// messages the device answers with: a sync query gets the first as its reply, an async one gets
		// each as OnDataToUI; a SET_ command in the table keeps its values first, so the device reports
		// what it now holds. In a message, # is the index the command names (IndexParams), and
		// {a,b=default|filter} is the one of a, b the device kept last, else the first of them known for
		// the device (kept state, its capabilities or config, its driver's, the query's params), else the
		// default; an element whose value is unknown and has no default is left out. Filters: 01 and tf
		// write a boolean as 1/0 or True/False, hex writes a number in hex, lower the value in lower case, tenths a
		// channel in MHz (FM 96.3) in tenths (963) and a whole one as it is. {c?a:b} is a when c is true, else b;
		// placeholders may stand inside others. A message with * is sent for each index kept, config:LIST
		// lists the names the device's config holds (Answer). A driver's query also reaches its proxies that
		// the table names (the switch's outputs after 002's QUERY_ALL_OUTPUT_STATUS). "online" defaults to
		// True: a device added to the project is online.
		private static readonly Dictionary<string, string[]> DeviceAnswers = new Dictionary<string, string[]>()
		{
			{ "avswitch:SET_INPUT", new string[] { OutputStatus } },
			{ "avswitch:DISCONNECT_OUTPUT", new string[] { OutputStatus } },
			{ "avswitch:QUERY_ALL_OUTPUT_STATUS", new string[] { OutputStatus.Replace("#", "*") } },
			{ "avswitch_ip_quasario:QUERY_ALL_OUTPUT_STATUS", new string[] { "<firmware_version>{firmware_version=0.0}</firmware_version>", "<aux_firmware_version>{aux_firmware_version=0.0}</aux_firmware_version>" } },
			{ "blind:QUERY_STOP_STATUS", new string[] { "<can_stop>{can_stop=False}</can_stop>" } },
			{ "blindV2:QUERY_CONFIGURATION", new string[] { "<configuration><has_blinds>{has_blinds=True}</has_blinds><can_stop_blinds>{can_stop_blinds=True}</can_stop_blinds>"
				+ "<blinds_preset_count>{blinds_preset_count=3}</blinds_preset_count><can_designate_blinds_level>{can_designate_blinds_level=True}</can_designate_blinds_level>"
				+ "<current_blinds_preset>{blinds_goto_preset=0}</current_blinds_preset><current_blinds_level>{blinds_goto_level=100}</current_blinds_level>"
				+ "<has_louvers>{has_louvers=True}</has_louvers><can_stop_louvers>{can_stop_louvers=True}</can_stop_louvers><louvers_preset_count>{louvers_preset_count=3}</louvers_preset_count>"
				+ "<can_designate_louvers_level>{can_designate_louvers_level=True}</can_designate_louvers_level><current_louvers_preset>{louvers_goto_preset=0}</current_louvers_preset>"
				+ "<current_louvers_level>{louvers_goto_level=100}</current_louvers_level></configuration>" } },
			{ "blind_obdanex_zigbee:GET_STATUS", new string[] { "<status><last_checkin>{last_checkin}</last_checkin><online_changed>{online=True|tf}</online_changed></status>" } },
			{ "blind_obdanex_zigbee:GET_PROPERTIES", new string[] { "<properties><checkin_interval>{checkin_interval}</checkin_interval><online_changed>{online=True|tf}</online_changed><led_enabled>{led_enabled=True|tf}</led_enabled></properties>",
				"<network><firmware_version>{firmware_version=" + Firmware + "}</firmware_version><mac_address>" + Mac + "</mac_address></network>" } },
			{ "bridelio:GET_SENSOR_TYPE", new string[] { "<sensor><type>{sensor_type=false}</type></sensor>" } },
			{ "bridelio:GET_DEBOUNCETIME", new string[] { "<debounce><debouncetime>{time=100}</debouncetime><debouncestate>{setdebounce=False|01}</debouncestate></debounce>" } },
			{ "draromex:GET_STATUS", new string[] { "<status><temperature_0>{temperature_0}</temperature_0><temperature_1>{temperature_1}</temperature_1><battery_voltage>{battery_voltage}</battery_voltage>"
				+ "<battery_percent>{battery_percent}</battery_percent><last_checkin>{last_checkin}</last_checkin><online_changed>{online=True|tf}</online_changed></status>" } },
			{ "draromex:GET_PROPERTIES", new string[] { "<properties><type>{type=contact}</type><checkin_interval>{checkin_interval=0}</checkin_interval><temperature_scale>{temperature_scale=Fahrenheit}</temperature_scale>"
				+ "<temperature_0><offset>{temperature_0_offset=0}</offset><delta>{temperature_0_delta=0}</delta><enabled>{temperature_0_enabled=False}</enabled></temperature_0>"
				+ "<temperature_1><offset>{temperature_1_offset=0}</offset><delta>{temperature_1_delta=0}</delta><enabled>{temperature_1_enabled=False}</enabled></temperature_1>"
				+ "<contact_0><hold>{contact_0_hold=0}</hold><polarity>{contact_0_polarity=0}</polarity></contact_0><contact_1><hold>{contact_1_hold=0}</hold><polarity>{contact_1_polarity=0}</polarity></contact_1>"
				+ "<contact_2><hold>{contact_2_hold=0}</hold><polarity>{contact_2_polarity=0}</polarity></contact_2><link_relays>{link_relays=0}</link_relays>"
				+ "<relay_poweron_0>{relay_poweron_0=Restore}</relay_poweron_0><relay_poweron_1>{relay_poweron_1=Restore}</relay_poweron_1><online_changed>{online=True|tf}</online_changed></properties>",
				"<network><firmware_version>{firmware_version=" + Firmware + "}</firmware_version><mac_address>" + Mac + "</mac_address></network>" } },
			{ "garrinia:GET_PROPERTIES", new string[] { "<properties><mac_address>" + Mac + "</mac_address><firmware_version>{firmware_version=" + Firmware + "}</firmware_version></properties>" } },
			{ "garrinia:QUERY_BUTTON_STATUS", new string[] { ButtonStatus } },
			{ "garrinia:SET_MANAGED_STATE", new string[] { ButtonStatus } },
			{ "garrinia:SET_FOLLOW_BOUND_COLOR", new string[] { ButtonStatus } },
			{ "garrinia:SET_LED_STATE", new string[] { ButtonStatus } },
			{ "garrinia:SET_LED_COLOR", new string[] { ButtonStatus } },
			{ "garrinia:SET_LED_ON", new string[] { ButtonStatus } },
			{ "garrinia:SET_LED_OFF", new string[] { ButtonStatus } },
			{ "talvonor:QUERY_ALL", new string[] { Relay } },
			{ "talvonor:GET_PROPERTIES", new string[] { Relay } },
			{ "talvonor:SET_PULSE_TYPE", new string[] { Relay } },
			{ "talvonor:GET_RELAY_STATE", new string[] { "<relay><state>{relay=False}</state></relay>" } },
			{ "quasario_remote_gen:GET_PROPERTIES", new string[] { "<backlightlevel>{backlightlevel,backlight_level}</backlightlevel>", "<listtimeout>{listtimeout,list_timeout}</listtimeout>",
				"<batterylevel>{batterylevel}</batterylevel>", "<firmware_version>{firmware_version=" + Firmware + "}</firmware_version>", "<mac_address>" + Mac + "</mac_address>",
				"<keybacklightlevel>{keybacklightlevel}</keybacklightlevel>", "<wake_on_motion>{wake_on_motion}</wake_on_motion>", "<button_behavior>{button_behavior}</button_behavior>" } },
			{ "quasario_touchscreen:GET_PROPERTIES", new string[] { Touchscreen } },
			{ "quasario_touchscreen_c57:GET_PROPERTIES", new string[] { Touchscreen } },
			{ "telsavik:GET_PROPERTIES", new string[] { Touchscreen } },
			{ "telsavik:GET_VOLUME_LEVELS", new string[] { "<VolumeLevels><Volume1>{level_6200=0}</Volume1><Volume2>{level_6201=0}</Volume2></VolumeLevels>" } },
			{ "tunerXM:GET_PROPERTIES", new string[] { "<current_state><powerstate>{power_state,power=0|01}</powerstate><power_state>{power_state,power=0|tf}</power_state><last_channel>{xm_select_channel,last_channel}</last_channel></current_state>" } },
			{ "light:GET_CONNECTED_STATE", new string[] { "<state><online>{online=True|tf}</online></state>" } },
			{ "light:GET_LIGHT_LEVEL", new string[] { "<state><light_level>{light_level,level=0}</light_level></state>" } },
			{ "light:GET_PROPERTIES", new string[] { "<properties><click_ramp_rate_up>{click_ramp_rate_up}</click_ramp_rate_up><click_ramp_rate_down>{click_ramp_rate_down}</click_ramp_rate_down>"
				+ "<preset_level>{preset_level}</preset_level><light_level>{light_level,level=0}</light_level><online>{online=True|tf}</online></properties>" } },
			{ "light_ip_quasario:GET_PROPERTIES", new string[] { "<properties><top_led_on>{top_led_on}</top_led_on><top_led_off>{top_led_off}</top_led_off><bottom_led_on>{bottom_led_on}</bottom_led_on>"
				+ "<bottom_led_off>{bottom_led_off}</bottom_led_off><top_led_link>{top_led_link|01}</top_led_link><bottom_led_link>{bottom_led_link|01}</bottom_led_link>"
				+ "<buttons_attached>{button_attached|01}</buttons_attached><led_attached>{led_attached|01}</led_attached><hold_ramp_rate_up>{hold_ramp_rate_up}</hold_ramp_rate_up>"
				+ "<hold_ramp_rate_down>{hold_ramp_rate_down}</hold_ramp_rate_down><IsLoadProfileCapable>{set_level=True|tf}</IsLoadProfileCapable><max_on_level>{max_on_level}</max_on_level><min_on_level>{min_on_level}</min_on_level>"
				+ "<start_on_level>{start_on_level,cold_start_level}</start_on_level><start_on_rate>{start_on_rate,cold_start_time}</start_on_rate><online_changed>{online=True|tf}</online_changed>"
				+ "<mac_address>" + Mac + "</mac_address><firmware_version>{firmware_version=" + Firmware + "}</firmware_version></properties>" } },
			{ "tv:GET_PROPERTIES", new string[] { "<properties><powerstate>{power=0|01}</powerstate><channelstate>{channel=-1}</channelstate><inputstate>{input=-1}</inputstate></properties>" } },
			{ "tv:GET_DEFAULT_INPUT", new string[] { "<defaultinput idbinding=\"{default_input=-1}\"/>" } },
			{ "amp16_ip_quasario:QUERY_ALL_OUTPUT_STATUS", new string[] { "<status><inputs_locked_state>{input_lock_state,inputs_locked_state=False|tf}</inputs_locked_state><firmware_version>{firmware_version=" + Firmware + "}</firmware_version>"
				+ "<aux_firmware_version>{aux_firmware_version=" + Firmware + "}</aux_firmware_version></status>" } },
			// 024's channel, 041's status (one message a maximum volume set, its outputs counted from 0 there), 042's hard drive, 044's mode,
			// 045's display and arming, 048's relay settings (each GET_ what its SET_ sent, else what the driver file
			// holds), 064's scale and serial debug, 065's ID: what was set or the device reported, else the drivers' defaults.
			{ "quasario_modulator:GET_CHANNEL", new string[] { "<channel_number>{channel=300}</channel_number>" } },
			{ "amp3_ip_quasario:QUERY_ALL_OUTPUT_STATUS", new string[] { "<status><inputs_locked_state>{input_lock_state,inputs_locked_state=False|tf}</inputs_locked_state><green_mode_state>{green_mode,green_mode_state=0}</green_mode_state>"
				+ "<VolumeCurveType>{volume_curve_type,VolumeCurveType=SPEAKER_POINT}</VolumeCurveType><firmware_version>{firmware_version=" + Firmware + "}</firmware_version>"
				+ "<aux_firmware_version>{aux_firmware_version=" + Firmware + "}</aux_firmware_version></status>", "<VolMaxLevels><OUTPUT*>{max_volume_*}</OUTPUT*></VolMaxLevels>" } },
			{ "amp3_ip_quasario:GET_ROOM_BINDING_NAME", new string[] { "project:room" } },
			{ "meldator:QUERY_HARDDRIVE", new string[] { "<has_hard_drive>{has_hard_drive=True|tf}</has_hard_drive>" } },
			{ "quasario_speakerpoint:GET_PROPERTIES", new string[] { "<properties><mode>{mode=NORMAL}</mode></properties>" } },
			{ "security:CURRENT_SETTINGS", new string[] { "<text>{text}</text>", "<armed>{armed=DISARMED}</armed>" } },
			{ "blind_relay:GET_NUM_RELAYS", new string[] { "<num_relays>{num_relays=2}</num_relays>" } },
			{ "blind_relay:GET_PULSE_TYPE_DUAL", new string[] { "<pulse_type_dual>{pulse_type_dual,pulse_type=1|01}</pulse_type_dual>" } },
			{ "blind_relay:GET_PULSE_TYPE_SINGLE", new string[] { "<pulse_type_single>{pulse_type_single,pulse_type=1|01}</pulse_type_single>" } },
			{ "blind_relay:GET_PULSE_LENGTH_DUAL", new string[] { "<pulse_length_dual>{pulse_length_dual,pulse_time=1000}</pulse_length_dual>" } },
			{ "blind_relay:GET_PULSE_LENGTH_SINGLE", new string[] { "<pulse_length_single>{pulse_length_single,pulse_time=1000}</pulse_length_single>" } },
			{ "blind_relay:GET_STOP_PULSE", new string[] { "<stop_pulse>{stop_pulse=250}</stop_pulse>" } },
			{ "blind_relay:GET_UP_DELAY", new string[] { "<up_delay>{up_delay,delay_up=30}</up_delay>" } },
			{ "blind_relay:GET_DOWN_DELAY", new string[] { "<down_delay>{down_delay,delay_down=30}</down_delay>" } },
			{ "blind_relay:GET_CAN_STOP", new string[] { "<can_stop>{can_stop=False|lower}</can_stop>" } },
			{ "pool_232_pentair_intellitouch:GET_PROPERTIES", new string[] { "<properties><celsius>{celsius,scale=F}</celsius><serialdebug>{debugtoggle,serialdebug=0}</serialdebug></properties>" } },
			{ "quasario_IPad:GET_STATUS", new string[] { "<Status><ID>{ID=Unidentified}</ID></Status>" } },
			{ "outlet_ip_quasario:GET_PROPERTIES", new string[] { "<properties><firmware_version>{firmware_version=" + Firmware + "}</firmware_version><mac_address>" + Mac + "</mac_address><led_state>{led_state=True|01}</led_state></properties>" } },
			{ "fenvotor:GET_SETTINGS", new string[] { "<DigitalAudioSettings><ClearPlayList>{playlist_clear_flag=True|tf}</ClearPlayList><ClearPlayListDelay>{playlist_clear_delay=5}</ClearPlayListDelay></DigitalAudioSettings>" } },
			{ "discchanger_232_sony_cx777es:GET_AUTOSCAN", new string[] { "<autoscan_state>{autoscan=False|tf}</autoscan_state>" } },
			{ "camera_ip_http:GET_COMMANDLIST", new string[] { "config:commands" } },
			{ "discchanger_232_sony_cx777es:GET_IGNORE", new string[] { "<ignore>{ignore=False|tf}</ignore>" } },
			{ "receiver:SET_VOLUME_LEVEL", new string[] { "<volume_changed><volume>{volume_level_#}</volume></volume_changed>" } },
			{ "receiver:SET_SURROUND_MODE", new string[] { "<surround_changed><surround>{surround_mode_#}</surround></surround_changed>" } },
			{ "thermostatV2:QUERY_THERMOSTAT_INFO", new string[] { Thermostat } },
			{ "thermostatV2:QUERY_CURRENT_SETTINGS", new string[] { Thermostat } },
			{ "thermostatV2:SET_SETPOINT_HEAT", new string[] { "<setpoint_heat>{setpoint_heat_kelvin}</setpoint_heat>" } },
			{ "thermostatV2:SET_SETPOINT_COOL", new string[] { "<setpoint_cool>{setpoint_cool_kelvin}</setpoint_cool>" } },
			{ "thermostatV2:SET_MODE_HVAC", new string[] { "<hvac_mode>{mode_hvac}</hvac_mode>" } },
			{ "thermostatV2:SET_MODE_FAN", new string[] { "<fan_mode>{mode_fan}</fan_mode>" } },
			{ "thermostatV2:SET_MODE_HOLD", new string[] { "<hold_mode>{mode_hold}</hold_mode>" } },
			{ "thermostatV2:SET_BUTTONS_LOCK", new string[] { "<buttons_locked>{buttons_lock|tf}</buttons_locked>" } },
			{ "thermostatV2:SET_VACATION_MODE", new string[] { "<vacation_mode>{vacation_mode}</vacation_mode>" } },
			// 076's schedule: the entries sent (UPDATE_SCHEDULE_ENTRIES), as Keep keeps them.
			{ "thermostatV2:QUERY_SCHEDULE", new string[] { "kept:schedule/schedule_entry" } },
			// 057's bus holds the one thermostat its entry names; the scale is its proxy's.
			{ "thermostat_485_aprilaire:CURRENT_SETTINGS", new string[] { "<settings><numstats>{numstats=1}</numstats><scale>{scale=FAHRENHEIT}</scale></settings>" } },
			{ "thermostat_gen:QUERY_C4THERMOSTAT_SETTINGS", ThermostatSettings() },
			{ "tuner:GET_PROPERTIES", new string[] { TunerState } },
			// 077's tuner reports what it holds after a command that changes it, so its panel follows at once.
			{ "tuner:ON", new string[] { TunerState } },
			{ "tuner:OFF", new string[] { TunerState } },
			{ "tuner:SET_CHANNEL", new string[] { TunerState } },
			{ "tuner:SET_INPUT", new string[] { TunerState } },
			// The dock is powered while in the project; the receiver reports its power once switched; the Lua driver of one
			// instance runs in the first device made from its file, and reports each property last set; the room's settings, and its lists made from the project.
			{ "ipod:QUERY_CURRENT_SETTINGS", new string[] { "<settings><powerstate>{power=True|tf}</powerstate></settings>" } },
			// 067's shuffle and repeat modes as SET_SHUFFLE and SET_REPEAT or the dock last set them (off by default), and
			// its name as the dock reported it, else its item's.
			{ "ipod:GET_SHUFFLE", new string[] { "<shufflemode>{shuffle,shufflemode=0}</shufflemode>" } },
			{ "ipod:GET_REPEAT", new string[] { "<repeatmode>{repeat,repeatmode=0}</repeatmode>" } },
			{ "ipod:GET_IPORT_NAME", new string[] { "<iportname>{iportname,name}</iportname>" } },
			{ "lua_gen:GET_IS_INITED", new string[] { "project:inited" } },
			{ "lua_gen:GET_PROPERTIES", new string[] { "kept:/property" } },
			{ "receiver:ON", new string[] { "<powerstate>{power|tf}</powerstate>" } },
			{ "receiver:OFF", new string[] { "<powerstate>{power|tf}</powerstate>" } },
			{ "receiver:GET_PROPERTIES", new string[] { "<properties><powerstate>{powerstate,power=0|tf}</powerstate><input>{input_#}</input></properties>" } },
			{ "roomdevice:GET_DEFAULT_VOLUME_INFO", new string[] { "<volumes><UseDefaultVolumes>{use_default_volumes=False|tf}</UseDefaultVolumes>"
				+ "<DefaultAudioVolume>{default_audio_volume=0}</DefaultAudioVolume><DefaultVideoVolume>{default_video_volume=0}</DefaultVideoVolume></volumes>" } },
			{ "roomdevice:GET_IR_MASK", new string[] { "<ir><mask>{ir_mask=0}</mask></ir>" } },
			{ "roomdevice:IS_ROOM_HIDDEN", new string[] { "project:hidden" } },
			{ "roomdevice:IS_TEMP_HIDDEN", new string[] { "<temp_hidden>{temp_hidden=0|01}</temp_hidden>" } },
			{ "roomdevice:GET_VIDEO_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_AUDIO_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_VIDEO_AUDIO_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_WATCH_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_LISTEN_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_RADIO_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_MUSIC_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_TV_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_MOVIE_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_LIGHT_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_CAMERA_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_POOL_DEVICES", new string[] { "project:devices" } },
			{ "roomdevice:GET_LIGHT_SCENES", new string[] { "project:scenes" } },
			{ "roomdevice:GET_VIDEO_MEDIA", new string[] { "project:media" } },
			{ "roomdevice:GET_AUDIO_MEDIA", new string[] { "project:media" } },
		};

		/// <summary>
		/// 075's settings with its driver's defaults, then one stage_info a message, as its driver reads one a message:
		/// index 0 the minimum off time, 1-6 the stages HEAT1-3 and COOL1-3 (delta raw, run times in minutes).
		/// </summary>
		private static string[] ThermostatSettings()
		{
			List<string> messages = new List<string>() { "<settings><backlightmode>{backlight_mode=ON_BUTTON_PRESS}</backlightmode><hourmode>{time_mode=HOUR_12}</hourmode>"
				+ "<datemode>{date_mode=MONTH_DAY_YEAR}</datemode><scale>{scale=FAHRENHEIT}</scale><buttonlock>{buttons_lock=False|tf}</buttonlock><calibration>{calibration=0}</calibration>"
				+ "<heat_cutoff>{heat_cutoff=10}</heat_cutoff><cool_cutoff>{cool_cutoff=10}</cool_cutoff><heating_fan_speed_count>{heating_fan_speeds=3}</heating_fan_speed_count>"
				+ "<cooling_fan_speed_count>{cooling_fan_speeds=2}</cooling_fan_speed_count><aux_stage_delay>{auxstage_delay=4}</aux_stage_delay><aux_stage_cutoff_delay>{auxstage_cutoff=60}</aux_stage_cutoff_delay>"
				+ "<allowed_hvac_modes>{system_modes=HEAT_COOL}</allowed_hvac_modes><firmware_version>{firmware_version=" + Firmware + "}</firmware_version><mac_address>" + Mac + "</mac_address>"
				+ "<battery_level>{battery_level=255}</battery_level></settings>",
				"<stage_info><stage_index>0</stage_index><min_run_time>{stage_minimum_time_OFF=0}</min_run_time></stage_info>" };
			string[] stages = { "HEAT1", "HEAT2", "HEAT3", "COOL1", "COOL2", "COOL3" };
			for (int ix = 0; ix < stages.Length; ix++)
			{
				messages.Add(string.Format("<stage_info><stage_index>{0}</stage_index><delta_temperature>{{stage_delta_{1}=10}}</delta_temperature>"
					+ "<min_run_time>{{stage_minimum_time_{1}=1}}</min_run_time><max_run_time>{{stage_maximum_time_{1}=60}}</max_run_time></stage_info>", ix + 1, stages[ix]));
			}
			return messages.ToArray();
		}

		// What a command without params, or one naming an index (#), sets besides its values (key=value,
		// key=! to toggle a boolean, key= to forget it): a disconnected output plays no input, and a keypad
		// LED switched on or off shows its on or off colour again.
		private static readonly Dictionary<string, string> DeviceSets = new Dictionary<string, string>()
		{
			{ "ON", "power=1" }, { "OFF", "power=0" }, { "OPEN", "relay=False" }, { "CLOSE", "relay=True" }, { "TOGGLE", "relay=!" },
			{ "DISCONNECT_OUTPUT", "input_#=0" }, { "SET_LED_STATE", "led_color_#=" },
		};

		// A param naming which output, button, port or stage the other params are for: they are kept also as name_<index>.
		private static readonly string[] IndexParams = { "OUTPUT", "BUTTON_ID", "PORT", "STAGE" };

		private readonly HashSet<string> m_identified = new HashSet<string>();
		private readonly Dictionary<int, List<string>> m_announce = new Dictionary<int, List<string>>();

		/// <summary>
		/// A proxy's OnItemAdded waits until the client has read its driver (GetItem), so that the client
		/// maps the driver first and puts the proxy under it.
		/// </summary>
		private void AnnounceAfter(XmlElement driver, XmlElement proxy)
		{
			int id = Project.Int(driver["id"]);
			if (!m_announce.ContainsKey(id))
			{
				m_announce[id] = new List<string>();
			}
			m_announce[id].Add(proxy["id"].InnerText + " " + proxy["type"].InnerText);
		}

		private void Announce(int driverID)
		{
			List<string> proxies;
			if (m_announce.TryGetValue(driverID, out proxies))
			{
				m_announce.Remove(driverID);
				foreach (string proxy in proxies)
				{
					Notify("OnItemAdded", "iditem", int.Parse(proxy.Split(' ')[0]), "idparent", driverID, "itemtype", int.Parse(proxy.Split(' ')[1]));
				}
			}
		}

		/// <summary>
		/// A command to a device: a query in the table is answered; any other command's values are kept, and
		/// it gets the settings the Designer stored for the device. A driver hands the device's answer on to
		/// its proxies (the items under it) where the table names the query for them.
		/// </summary>
		private string DeviceAnswer(int deviceID, XmlElement item, XmlDocument doc, bool async)
		{
			string command = doc.SelectSingleNode("devicecommand/command").InnerText.Trim();
			string[] answer;
			if (!DeviceAnswers.TryGetValue(Control(item) + ":" + command, out answer) || command.StartsWith("SET_") || DeviceSets.ContainsKey(command))
			{
				Keep(item, doc, command);
			}
			int first = m_notifications.Count;
			foreach (XmlElement proxy in item.SelectNodes("subitems/item"))
			{
				string[] handed;
				if (DeviceAnswers.TryGetValue(Control(proxy) + ":" + command, out handed))
				{
					Answer(proxy, doc, handed, true);
				}
			}
			List<string> messages = answer != null ? Answer(item, doc, answer, async) : new List<string>();
			// What it reports after a command of DeviceSets (the receiver's power after OFF) is kept, as data it sends itself is.
			for (int ix = 0; DeviceSets.ContainsKey(command) && ix < messages.Count; ix++)
			{
				KeepLeaves(item, AgentXml(messages[ix]));
			}
			// Data from a device comes a moment after the request, as over a network.
			List<string> later = m_notifications.GetRange(first, m_notifications.Count - first);
			m_notifications.RemoveRange(first, later.Count);
			ThreadPool.QueueUserWorkItem(delegate(object state)
			{
				Thread.Sleep(DeviceDelay);
				foreach (string notification in later)
				{
					Broadcast(notification);
				}
			});
			if (answer == null)
			{
				XmlNode config = item.SelectSingleNode("devicedata/config");
				return config != null && !async ? config.OuterXml : "";
			}
			return !async && messages.Count > 0 ? messages[0] : "";
		}

		private static string Control(XmlElement item)
		{
			XmlNode control = item.SelectSingleNode("devicedata/control");
			return control != null ? control.InnerText.Trim() : "";
		}

		/// <summary>
		/// The messages of the table filled in for the device and printed; each but the reply of a sync query
		/// is sent as OnDataToUI. A message with * is sent once for each index * of the first value name
		/// with * in it that the device keeps (input_* for each output with a kept input).
		/// </summary>
		private List<string> Answer(XmlElement item, XmlDocument doc, string[] answer, bool async)
		{
			List<string> messages = new List<string>();
			foreach (string message in answer)
			{
				// config:LIST names each entry of the LIST the device's config holds (<commands><command>ZOOM</command>…), none if it holds none.
				if (message.StartsWith("config:"))
				{
					XmlElement list = m_project.Element(message.Substring(7));
					foreach (XmlElement entry in item.SelectNodes("devicedata/config/" + list.Name + "/*"))
					{
						m_project.Add(list, entry.Name, (entry["name"] ?? entry).InnerText.Trim());
					}
					if (list.HasChildNodes)
					{
						messages.Add(list.OuterXml);
					}
					continue;
				}
				// project:WHAT is made from the project itself (Server.Project.cs): a room's lists, a driver's single instance.
				if (message.StartsWith("project:"))
				{
					messages.Add(ProjectAnswer(item, doc, message.Substring(8)));
					continue;
				}
				// kept:LIST/NAME sends the XML kept as NAME_<key> in one LIST (with no LIST, each as a message), none if none is kept.
				if (message.StartsWith("kept:"))
				{
					string[] names = message.Substring(5).Split('/');
					string kept = "";
					foreach (XmlElement value in item.SelectNodes(string.Format("state/value[starts-with(@name, '{0}_')]", names[1])))
					{
						kept += value.InnerText;
						// A leaf of the device's data kept under such a name (<property><name>) is not XML, and is no message.
						if (names[0].Length == 0 && value.InnerText.StartsWith("<"))
						{
							messages.Add(value.InnerText);
						}
					}
					if (kept.Length > 0 && names[0].Length > 0)
					{
						messages.Add(string.Format("<{0}>{1}</{0}>", names[0], kept));
					}
					continue;
				}
				Match each = Regex.Match(message, @"\{[\w,]*?(\w*)\*(\w*)");
				List<string> indexes = new List<string> { "*" };
				if (each.Success)
				{
					indexes.Clear();
					foreach (XmlElement value in item.SelectNodes("state/value"))
					{
						Match name = Regex.Match(value.GetAttribute("name"), "^" + each.Groups[1].Value + @"(\d+)" + each.Groups[2].Value + "$");
						if (name.Success)
						{
							indexes.Add(name.Groups[1].Value);
						}
					}
				}
				foreach (string index in indexes)
				{
					string text = Fill(item, doc, message.Replace("*", index));
					if (text != null)
					{
						messages.Add(text);
					}
				}
			}
			for (int ix = 0; ix < messages.Count; ix++)
			{
				Console.WriteLine("From device {0} ({1}): {2}", item["id"].InnerText, item["name"].InnerText, messages[ix]);
				if (async || ix > 0)
				{
					Notify("OnDataToUI", "iddevice", Project.Int(item["id"]), "data", messages[ix]);
				}
			}
			return messages;
		}

		private void Keep(XmlElement item, XmlDocument doc, string command)
		{
			XmlNodeList parameters = doc.SelectNodes("devicecommand/params/param");
			string index = Index(doc);
			string single = Regex.Replace(command, "^SET_", "").ToLowerInvariant();
			foreach (XmlElement param in parameters)
			{
				string name = param["name"].InnerText.Trim().ToLowerInvariant();
				string value = param.SelectSingleNode("value/static") != null ? param.SelectSingleNode("value/static").InnerText : "";
				// The single value of SET_X (or of a command X) is x; several values go by their names, and as x_<name>.
				KeepValue(item, parameters.Count == 1 ? single : name, value);
				if (parameters.Count > 1)
				{
					KeepValue(item, single + "_" + name, value);
				}
				if (index != null && Array.IndexOf(IndexParams, name.ToUpperInvariant()) < 0)
				{
					KeepValue(item, name + "_" + index, value);
					// The one value beside the index is also x_<index> (a button's SET_LED_ON keeps led_on_<button>).
					if (parameters.Count == 2)
					{
						KeepValue(item, single + "_" + index, value);
					}
				}
				XmlElement xml = value.StartsWith("<") ? AgentXml(value) : null;
				if (xml != null)
				{
					// 076's schedule entries sent are kept by day and index, each as the schedule_entry its thermostat reports.
					foreach (XmlElement entry in xml.SelectNodes("self::ScheduleUpdate/ScheduleEntryUpdate"))
					{
						KeepValue(item, "schedule_entry_" + entry.GetAttribute("DayOfWeek") + "_" + entry.GetAttribute("EntryIndex"), entry.OuterXml.Replace("ScheduleEntryUpdate", "schedule_entry"));
					}
				}
				KeepLeaves(item, xml);
			}
			KeepProperty(item, doc);
			// What the command sets besides its values: when it has none but its index (the receiver's ON names its
			// output), or names an index (#).
			string set;
			if (DeviceSets.TryGetValue(command, out set) && (parameters.Count == (index != null ? 1 : 0) || set.Contains("#") && index != null))
			{
				// key=value keeps the value, key=! toggles a boolean, key= forgets it.
				string[] pair = set.Replace("#", index).Split('=');
				XmlNode kept = item.SelectSingleNode(string.Format("state/value[@name='{0}']", pair[0]));
				if (pair[1].Length == 0 && kept != null)
				{
					kept.ParentNode.RemoveChild(kept);
				}
				else if (pair[1].Length > 0)
				{
					KeepValue(item, pair[0], pair[1] == "!" ? (!Project.Bool(State(item, pair[0]))).ToString() : pair[1]);
				}
			}
		}

		// A value set by its name (071's UPDATE_PROPERTY Name, Value), by a command or the device's own report, is kept whole
		// as property_<name>, as the device reports it; the later one is answered.
		private void KeepProperty(XmlElement item, XmlDocument doc)
		{
			if (Param(doc, "NAME") != null && Param(doc, "VALUE") != null)
			{
				KeepValue(item, "property_" + Param(doc, "NAME"), doc.DocumentElement.OuterXml);
			}
		}

		// XML a param holds (SET_PROPERTIES' DATA), or that the device sends on its own, sets each of its values, a
		// nested one also as parent_value (temperature_0_offset).
		private void KeepLeaves(XmlElement item, XmlElement xml)
		{
			if (xml != null)
			{
				foreach (XmlElement leaf in xml.SelectNodes("descendant-or-self::*[not(*)]"))
				{
					KeepValue(item, leaf.Name, leaf.InnerText);
					if (leaf.ParentNode != xml && leaf != xml)
					{
						KeepValue(item, leaf.ParentNode.Name + "_" + leaf.Name, leaf.InnerText);
					}
				}
			}
		}

		private static string Index(XmlDocument doc)
		{
			string index = null;
			foreach (string name in IndexParams)
			{
				index = index ?? Param(doc, name);
			}
			return index;
		}

		private static string Param(XmlDocument doc, string name)
		{
			XmlNode value = doc.SelectSingleNode(string.Format("devicecommand/params/param[translate(name, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ')='{0}']/value/static", name));
			return value != null ? value.InnerText : null;
		}

		private void KeepValue(XmlElement item, string name, string value)
		{
			XmlElement state = item["state"] != null ? item["state"] : m_project.Add(item, "state", null);
			XmlElement kept = (XmlElement)state.SelectSingleNode(string.Format("value[@name='{0}']", name.Replace("'", "")));
			if (kept == null)
			{
				kept = m_project.Add(state, "value", null);
				kept.SetAttribute("name", name);
			}
			// The values stand in the order they were last kept.
			state.AppendChild(kept).InnerText = value;
		}

		private static string State(XmlElement item, string name)
		{
			XmlNode kept = item.SelectSingleNode(string.Format("state/value[@name='{0}']", name.Replace("'", "")));
			return kept != null ? kept.InnerText : null;
		}

		/// <summary>
		/// A value known for the device: kept from its commands, its (or its driver's) capability or config
		/// setting, its network address for a MAC, its item's name for name, or a param of the query itself; null if none.
		/// </summary>
		private string Known(XmlElement item, XmlDocument query, string name)
		{
			// A proxy's values may stand with its driver (the item it is under), and a driver's with its proxies.
			XmlElement driver = item.ParentNode.ParentNode as XmlElement;
			List<XmlElement> places = new List<XmlElement>() { item, driver != null && Project.Int(driver["type"]) == 6 ? driver : null };
			foreach (XmlElement proxy in item.SelectNodes("subitems/item"))
			{
				places.Add(proxy);
			}
			foreach (XmlElement e in places)
			{
				foreach (string path in new string[] { "state/value[@name='{0}']", "devicedata/config/capabilities/{0}", "devicedata/config/{0}" })
				{
					XmlNode value = e != null ? e.SelectSingleNode(string.Format(path, name)) : null;
					if (value != null)
					{
						return value.InnerText.Trim();
					}
				}
				XmlNode address = e != null && name == "mac_address" ? m_project["networkbindings"].SelectSingleNode(string.Format("networkbinding[deviceid='{0}' and addr!='']/addr", e["id"].InnerText)) : null;
				if (address != null)
				{
					return address.InnerText;
				}
			}
			// The device's name is its item's, as the Designer names it (EditItemName).
			if (name == "name")
			{
				return item["name"].InnerText;
			}
			return Param(query, name.ToUpperInvariant());
		}

		/// <summary>
		/// A message of the table filled in for the device; null when nothing of it is known.
		/// </summary>
		private string Fill(XmlElement item, XmlDocument query, string message)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(message.Replace("#", Index(query)));
			List<XmlNode> unknown = new List<XmlNode>();
			foreach (XmlNode node in doc.SelectNodes("//text() | //@*"))
			{
				bool known = true;
				// Inner placeholders first: {c?a:b} is a when c is known true, else b (a and b hold no colon).
				for (string last = null; node.Value != last; )
				{
					last = node.Value;
					node.Value = Regex.Replace(node.Value, @"\{([^{}]*)\}", delegate(Match p)
					{
						Match c = Regex.Match(p.Groups[1].Value, @"^(\w+)\?([^:]*):(.*)$");
						if (c.Success)
						{
							return Project.Bool(Known(item, query, c.Groups[1].Value)) ? c.Groups[2].Value : c.Groups[3].Value;
						}
						Match m = Regex.Match(p.Groups[1].Value, @"^([\w,]+)(?:=([^|]*))?(?:\|(\w+))?$");
						string[] names = m.Groups[1].Value.Split(',');
						// Of several names the device keeps, the one kept last (a command's value or the device's later report).
						XmlNode last = names.Length > 1 ? item.SelectSingleNode("state/value[" + string.Join(" or ", Array.ConvertAll(names, n => "@name='" + n + "'")) + "][last()]") : null;
						string value = last != null ? last.InnerText.Trim() : null;
						foreach (string name in names)
						{
							value = value ?? Known(item, query, name);
						}
						value = value ?? (m.Groups[2].Success ? m.Groups[2].Value : null);
						known &= value != null;
						switch (value != null ? m.Groups[3].Value : "")
						{
							case "01":
								return Project.Bool(value) || value == "on" ? "1" : "0";
							case "tf":
								return Project.Bool(value) || value == "on" ? "True" : "False";
							case "lower":
								return value.ToLowerInvariant();
							case "hex":
								int number;
								return int.TryParse(value, out number) ? number.ToString("X2") : value;
							case "tenths":
								decimal mhz;
								return value.Contains(".") && decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out mhz) ? (mhz * 10).ToString("0", System.Globalization.CultureInfo.InvariantCulture) : value;
						}
						return value ?? "";
					});
				}
				if (!known)
				{
					unknown.Add(node is XmlAttribute ? ((XmlAttribute)node).OwnerElement : node.ParentNode);
				}
			}
			foreach (XmlNode node in unknown)
			{
				if (node.ParentNode != null && node != doc.DocumentElement)
				{
					node.ParentNode.RemoveChild(node);
				}
				else if (node == doc.DocumentElement)
				{
					return null;
				}
			}
			return doc.DocumentElement.HasChildNodes || doc.DocumentElement.HasAttributes ? doc.DocumentElement.OuterXml : null;
		}

		/// <summary>
		/// Data a device sends on its own (a contact that opens, a song title, an update's progress), given as a line
		/// "&lt;device id&gt; &lt;xml&gt;" on the stand-in's standard input: sent as that device's OnDataToUI, as its report arrives.
		/// Its values are kept as the device's, so that its next answers report them.
		/// </summary>
		public void DataFromDevice(string line)
		{
			Match m = Regex.Match(line.Trim(), @"^(\d+)\s+(<.*>)$");
			string data;
			int id;
			lock (m_project)
			{
				XmlElement item = m.Success && int.TryParse(m.Groups[1].Value, out id) ? m_project.FindItem(id) : null;
				XmlElement xml = item != null ? AgentXml(m.Groups[2].Value) : null;
				if (xml == null)
				{
					Console.WriteLine(!m.Success ? "Standard input: <device id> <xml>" : item == null ? "No device {0}" : "Not XML: {1}", m.Groups[1].Value, m.Groups[2].Value);
					return;
				}
				Console.WriteLine("From device {0} ({1}): {2}", item["id"].InnerText, item["name"].InnerText, m.Groups[2].Value);
				KeepLeaves(item, xml);
				XmlDocument report = new XmlDocument();
				report.LoadXml(m.Groups[2].Value);
				KeepProperty(item, report);
				int first = m_notifications.Count;
				Notify("OnDataToUI", "iddevice", Project.Int(item["id"]), "data", m.Groups[2].Value);
				data = m_notifications[first];
				m_notifications.RemoveAt(first);
			}
			Broadcast(data);
		}

		/// <summary>
		/// A device with a network connection (type 4) offers a network binding for it, with no address yet:
		/// ZigBee for a ZIGBEE connection, IP for any other.
		/// </summary>
		private void AddNetworkBindings(XmlElement item)
		{
			foreach (XmlElement connection in item.SelectNodes("devicedata/connections/connection[type='4']"))
			{
				XmlElement binding = m_project.Add(m_project["networkbindings"], "networkbinding", null);
				m_project.Add(binding, "deviceid", item["id"].InnerText);
				m_project.Add(binding, "networkbindingid", Project.Int(connection["id"]));
				m_project.Add(binding, "addresstype", connection.SelectSingleNode("classes/class[contains(., 'ZIGBEE')]") != null ? 3 : 2);
				m_project.Add(binding, "class", item.SelectSingleNode("devicedata/control") != null ? item.SelectSingleNode("devicedata/control").InnerText.Trim() : "");
				m_project.Add(binding, "addr", "");
			}
		}

		/// <summary>
		/// The connections kept to the project's devices, one for each network binding, connected once it has an
		/// address (a device in the project is online), as Network Tools lists them.
		/// </summary>
		private string NetworkConnections()
		{
			XmlElement list = m_project.Element("connections");
			foreach (XmlElement binding in m_project["networkbindings"].SelectNodes("networkbinding"))
			{
				XmlElement item = m_project.FindItem(Project.Int(binding["deviceid"]));
				XmlNode name = item == null ? null : item.SelectSingleNode(string.Format("devicedata/connections/connection[id='{0}']/connectionname", Project.Int(binding["networkbindingid"])));
				XmlNode address = binding.SelectSingleNode("addr | uuid");
				XmlElement connection = (XmlElement)list.AppendChild(m_project.Element("connection"));
				connection.SetAttribute("deviceid", binding["deviceid"].InnerText);
				connection.SetAttribute("name", name != null ? name.InnerText : "");
				connection.SetAttribute("address", address != null ? address.InnerText : "");
				connection.SetAttribute("port", "");
				connection.SetAttribute("type", binding["addresstype"].InnerText);
				connection.SetAttribute("state", (address != null && address.InnerText.Length > 0).ToString());
			}
			return list.OuterXml;
		}

		// The devices that announced themselves on the SSDP port, by uuid (Ssdp).
		private Dictionary<string, string> m_physicalDevices = new Dictionary<string, string>();

		/// <summary>
		/// A device's SSDP announcement: alive lists it (once, by its uuid, which the client binds: address type 1) and
		/// byebye takes it off; each change is told to the client as OnPhysicalDeviceAdded or OnPhysicalDeviceRemoved.
		/// </summary>
		public void PhysicalDevice(string uuid, string type, string address, bool alive)
		{
			List<string> notifications = new List<string>();
			lock (m_project)
			{
				int first = m_notifications.Count;
				if (alive && !m_physicalDevices.ContainsKey(uuid))
				{
					m_physicalDevices[uuid] = string.Format("<physicaldevice uuid=\"{0}\" addresstype=\"1\" devicetype=\"{1}\" address=\"{2}\"/>",
						System.Security.SecurityElement.Escape(uuid), System.Security.SecurityElement.Escape(type), address);
					Console.WriteLine("Device announced: {0} ({1}) at {2}", uuid, type, address);
					Notify("OnPhysicalDeviceAdded", "uuid", uuid, "addresstype", 1, "devicetype", type, "address", address);
				}
				else if (!alive && m_physicalDevices.Remove(uuid))
				{
					Console.WriteLine("Device gone: {0}", uuid);
					Notify("OnPhysicalDeviceRemoved", "uuid", uuid);
				}
				notifications.AddRange(m_notifications.GetRange(first, m_notifications.Count - first));
				m_notifications.RemoveRange(first, m_notifications.Count - first);
			}
			notifications.ForEach(Broadcast);
		}

		/// <summary>
		/// Identify: the stand-in plays the device pressing its identify button, for a binding with no
		/// address, once a session (until CancelIdentify). An IP device answers from this machine, a ZigBee
		/// one with an address made from its id. The binding gets the address and OnDeviceIdentified follows.
		/// </summary>
		private string Identify(int deviceID, int bindingID)
		{
			XmlElement binding = (XmlElement)m_project["networkbindings"].SelectSingleNode(string.Format("networkbinding[deviceid='{0}' and networkbindingid='{1}']", deviceID, bindingID));
			if (binding == null || binding.SelectSingleNode("addr[.!=''] | uuid[.!='']") != null || !m_identified.Add(deviceID + "/" + bindingID))
			{
				return "";
			}
			string address = Project.Int(binding["addresstype"]) == 3 ? string.Format("000fff{0:x10}", deviceID) : "127.0.0.1";
			m_project.Set(binding, Project.Int(binding["addresstype"]) == 1 ? "uuid" : "addr", address);
			Notify("OnNetworkBindingAdded", "iddevice", deviceID, "idbinding", bindingID);
			Notify("OnDeviceIdentified", "iddevice", deviceID, "idbinding", bindingID);
			return "";
		}

		/// <summary>
		/// A driver file added to the project: the devices made from it take its new devicedata.
		/// </summary>
		private string UpdateProjectC4i(string name, string c4i)
		{
			XmlElement devicedata = AgentXml(c4i);
			if (devicedata == null || devicedata.Name != "devicedata")
			{
				return "";
			}
			foreach (XmlElement item in m_project["systemitems"].SelectNodes(string.Format(".//item[itemdata/config_data_file='{0}']", name.Replace("'", ""))))
			{
				m_project.Replace(item, devicedata);
				Notify("OnItemDataChanged", "iditem", Project.Int(item["id"]));
			}
			return "";
		}
	}
}
