using System.Xml;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;

using security;

namespace security
{
	//	Choices between parent class of
	//	DriverBase, ProxyBase and BridgeBase
	//	are dependent on the capabilities 
	//	of the physical device.

	//	Use a simple driver that returns a fixed value when an unknown command is received... (DriverBase)
	//	Act as a passthrough for all commands unknown to the driver... (ProxyBase)
	//	Allow passthrough of commands across the network... (BridgeBase)

	public class Driver : Quasario.Common.Driver.ProxyBase
	{
		//	Command raising the event called OnEvent
		//	Parameter contains XML of event data
		public event EventHandlerEvent OnEvent;
		
		// member vars
		string m_DisplayText = "";
		string m_ArmingStatus = "";
		string m_TroubleText = "";

		public Driver() : base("25", "SecuritySystem", "security")
		{
		}

		/// <summary>
		/// The payload is checked for text, then trouble, then armed, then bound, and the first
		/// match wins. A payload holding both text and armed raises only DisplayText.
		/// </summary>
		public override void OnDataFromDriver(string xml)
		{
			//	Deal with any messages coming IN from the driver...
			//	The parameter to this function call contains the payload from the driver.
			//	Add UI elements and update states appropriately...

			XmlDocument	DOMDoc = new XmlDocument();
			DOMDoc.LoadXml(xml);

			XmlNode Node = DOMDoc.SelectSingleNode("//text");	// Display
			
			if (Node != null)
			{
				// The whole XML is kept, not only the text, so that GetProperties can replay it to
				// a newly opened view.
				m_DisplayText = xml;
				if (OnEvent != null)
				{
					OnEvent(Event.DisplayText, m_DisplayText);
				}
				return;
			}

			Node = DOMDoc.SelectSingleNode("//trouble");	// Display
			if (Node != null)
			{
				m_TroubleText = xml;
				if (OnEvent != null)
				{
					OnEvent(Event.DisplayText, m_TroubleText);
				}
				return;
			}

			Node = DOMDoc.SelectSingleNode("//armed");
			if (Node != null)
			{
				m_ArmingStatus = xml;
				if (OnEvent != null)
				{
					OnEvent(Event.ArmingStatus, m_ArmingStatus);
				}
				return;
			}

			// After a bound message the cached display is empty, so the next replay sends an empty
			// string, which the view skips.
			Node = DOMDoc.SelectSingleNode("//bound");
			if (Node != null)
			{
				// Clear the Display
				m_DisplayText = "";
			}
		}


		public string BC_CommandToName(Command command)
		{
			// map internal command to XML command name
			switch (command)
			{
				case Command.ARM_HOME:
					return "ARM_HOME";
				case Command.ARM_AWAY:
					return "ARM_AWAY";
				case Command.BUTTON_PRESS:
					return "BUTTON_PRESS";
				default:
					break;
			}
			return "";
		}

		/// <summary>
		/// NAME and BUTTON are placeholders. CommandsControl replaces BUTTON with the chosen button
		/// label.
		/// </summary>
		public string BC_CommandToDescription(Command command)
		{
			// map internal command to its description
			switch (command)
			{
				case Command.ARM_HOME:
					return "Arm the NAME to Home";
				case Command.ARM_AWAY:
					return "Arm the NAME to Away";
				case Command.BUTTON_PRESS:
					return "Press the BUTTON button on the NAME";
				default:
					break;
			}
			return "";
		}

		public override System.Windows.Forms.Control EventsControl
		{
			get
			{
				return new EventsControl(this);
			}
		}

		public override System.Windows.Forms.Control CommandsControl
		{
			get
			{
				return new CommandsControl(this);
			}
		}

		public override System.Windows.Forms.Control ConditionalsControl
		{
			get
			{
				return new ConditionalsControl(this, CodeItemType.Conditional);
			}
		}

		public override System.Windows.Forms.Control LoopsControl
		{
			get
			{
				return new ConditionalsControl(this, CodeItemType.Loop);
			}
		}

		//	ControlControl can be the same for almost every driver
		public override System.Windows.Forms.Control ControlControl
		{
			get
			{
				return new ControlControl(this);
			}
		}

		/// <summary>
		/// This asks the panel for its current settings and then replays the cached state. OnEvent
		/// is raised without a null check, so a handler must be attached before calling.
		/// </summary>
		public void GetProperties()
		{
			DataToDriver(new DriverCommand("CURRENT_SETTINGS").Data);
			OnEvent(Event.DisplayText, m_DisplayText);
			OnEvent(Event.ArmingStatus, m_ArmingStatus);
		}
	}
}
