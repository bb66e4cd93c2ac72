using System;

namespace Quasario.Designer.Interfaces
{
	/// <summary>
	/// The panels a driver or an agent offers to the host. Parts spell the same panel in several ways;
	/// a spelling that means the same panel is an alias of one value.
	/// The agents view asks for Properties (the pane under the agent list) and Navigation (the client
	/// area); it lists an agent when it answers Driver.
	/// </summary>
	public enum DriverControlType
	{
		Controls = 0,
		ControlsControl = Controls,
		ControlsAndState = Controls,

		Icon = 1,

		Properties = 2,
		PropertiesControl = Properties,
		PropertyView = Properties,
		ConfigProperties = Properties,
		View = Properties,
		VIEW = Properties,
		ViewControl = Properties,
		AgentViewControl = Properties,

		Events = 3,
		EventsControl = Events,
		EVENTS = Events,
		EventsDirectory = Events,

		Commands = 4,
		CommandsControl = Commands,
		COMMANDS = Commands,
		Command = Commands,
		Action = Commands,

		Conditionals = 5,
		ConditionalsControl = Conditionals,
		Condition = Conditionals,
		Event_Conditional = Conditionals,

		Loops = 6,
		LoopsControl = Loops,

		Network = 7,
		Identify = 8,
		Media = 9,

		Navigation = 10,
		NavigationControl = Navigation,
		AgentNavigationControl = Navigation,
		NAVIGATION = Navigation,
		DeviceSetup = Navigation,
		Driver = Navigation,

		Overview = 11,
		Applet = 12,
		Info = 13,
		Configurator = 14,
		State_Conditional = 15
	}

	/// <summary>The forms a driver offers: a new configuration, or editing the current one.</summary>
	public enum DriverFormType
	{
		Create,
		Configure
	}

	/// <summary>
	/// The kind of a code item, sent to the controller as its number: commands, conditionals and loops.
	/// </summary>
	public enum CodeItemType
	{
		Command = 1,
		COMMAND = Command,
		Action = Command,
		DriverCommand = Command,
		TypeCommand = Command,
		kCodeItemCommand = Command,
		Agent = Command,
		LUA = Command,
		StaticCode = Command,

		Conditional = 2,
		CONDITIONAL = Conditional,
		Condtional = Conditional,
		Condition = Conditional,
		If = Conditional,
		TypeConditional = Conditional,
		kCodeItemConditional = Conditional,

		Loop = 3,
		LOOP = Loop,
		While = Loop,
		WHILE_Condition = Loop,
		WhileLoopStart = Loop,
		WhileStatement = Loop,
		TypeLoop = Loop,
		kCodeItemLoop = Loop,

		ControlResult = 4
	}

	/// <summary>The media a media driver holds.</summary>
	public enum MediaTypes
	{
		Invalid = -1,
		None = 0,
		HD = 1
	}

	public class DispatchCommand
	{
		/// <summary>The element a dispatched command addresses; DEVICE is a device command.</summary>
		public enum ELEMENT_TYPE
		{
			DEVICE = CodeItemType.Command
		}
	}
}

namespace Quasario.Designer.Interfaces.IDE
{
	/// <summary>How a list column is compared.</summary>
	public enum SortType
	{
		Alpha,
		STRING = Alpha,
		String = Alpha,
		CaseInsensitiveString = Alpha,
		Numeric,
		Percent = Numeric,
		Size = Numeric,
		Date,
		DATE = Date,
		DateTimeString = Date
	}
}
