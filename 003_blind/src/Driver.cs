/*
 * Wraps a blinds device as a designer driver: the constructor registers its commands,
 * conditionals, events and connection with the base class, and XML from the device updates the
 * position and the stop capability. Position is held as two flags that the IsUp and IsDown setters
 * keep opposite, and each setter raises PositionChanged. The stop capability is set by a
 * capabilities message, by a set_can_stop_click message, or by asking the device through
 * QueryStopStatus. Each control property builds a new control bound to this driver.
 */
using System;
using System.Xml;

using System.Windows.Forms;

using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace blind
{		
	public class Driver : ProxyBase
	{
		private bool m_down;
		public event EventHandlerPositionChanged PositionChanged;
		/// <summary>
		/// Starts raised: m_up is true and m_down false until the device reports a position.
		/// </summary>
		private bool m_up = true;
		private bool m_CanStop;

		public Driver() : base(
			"18",						//protocol ID
			"Blinds",					//protocol name
			"blind")					//driver name
		{
			Commands.Add(new DriverCommand(0,blind.Command.UP.ToString(),"Bring up the NAME"));
			Commands.Add(new DriverCommand(1,blind.Command.DOWN.ToString(),"Bring down the NAME"));
			Commands.Add(new DriverCommand(2,blind.Command.STOP.ToString(),"Stop the NAME"));
			Commands.Add(new DriverCommand(3,blind.Command.TOGGLE.ToString(),"Toggle the NAME"));

			Conditionals.Add(new DriverConditional(0,blind.Conditional.IS_UP.ToString(),"NAME is up"));
			Conditionals.Add(new DriverConditional(1,blind.Conditional.IS_DOWN.ToString(),"NAME is down"));
			
			Events.Add(new Quasario.Common.Driver.DriverEvent(1,"Starts going up","When NAME is up"));
			Events.Add(new Quasario.Common.Driver.DriverEvent(2,"Starts going down","When NAME is down"));
			Events.Add(new Quasario.Common.Driver.DriverEvent(3,"Stops moving","When NAME stops"));
			
			Connections.Add(new DriverConnection(5001,"Blinds",2,true,"BLIND"));
		}
		
		public bool IsUp
		{
			get{return m_up;}
			set
			{
				m_up = value;
				// Setting IsUp to false marks the blind down, so the two flags always disagree
				// after a setter runs; PositionChanged fires even when the value is unchanged.
				m_down = !value;
				if(PositionChanged!=null)PositionChanged();
			}
		}
		
		public bool IsDown
		{
			get{return m_down;}
			set
			{
				m_down = value;
				m_up = !value;
				if(PositionChanged!=null)PositionChanged();
			}
		}

		public bool CanStop
		{
			get{return m_CanStop;}
			set
			{
				m_CanStop = value;
			}
		}

		public void QueryStopStatus()
		{
			DriverCommand cmd = new DriverCommand("QUERY_STOP_STATUS");
			string xml = DataToDriverEx(cmd.Data);
			// A null or empty reply leaves m_CanStop as it was.
			if (xml == null || xml.Length == 0) return;
			XmlDocument outputDoc = new XmlDataDocument();
			outputDoc.LoadXml(xml);
			// The path has no slashes, so only a root element named can_stop matches.
			XmlNode response = outputDoc.SelectSingleNode("can_stop");
			if (response == null) return;
			// Throws if the can_stop text is not "true" or
			// "false".
			m_CanStop = bool.Parse(response.InnerText);
		}


		public override void OnDataFromDriver(string xml)
		{
			try 
			{
				XmlDocument outputDoc = new XmlDataDocument();
				outputDoc.LoadXml(xml);
				XmlNode cap = outputDoc.SelectSingleNode("//capabilities");
				if (cap != null)
				{
					// A capabilities node without a can_stop child resets m_CanStop to false.
					m_CanStop = cap["can_stop"] != null ? bool.Parse(cap["can_stop"].InnerXml) : false;				
				}
				XmlNode response = outputDoc.SelectSingleNode("set_can_stop_click");
				if (response != null)
				{
					// The whole raw message is compared, so any other text, such as "False" or
					// added whitespace, sets m_CanStop to true.
					if(xml == "<set_can_stop_click>false</set_can_stop_click>") m_CanStop = false;
					else m_CanStop = true;
				}
				XmlNode position = outputDoc.SelectSingleNode("//position");
				if (position != null)
				{
					// Text other than exactly "Up" or "Down" leaves the position unchanged.
					if(position.InnerText == "Up") this.IsUp = true;
					else if(position.InnerText == "Down") this.IsDown = true;
				}
			}
			catch(Exception ee) 
			{
				// Parse errors are swallowed here, and updates made earlier in the same message
				// stay applied.
				string str_why = ee.Message;
			}
		}
        
        public override System.Windows.Forms.Control ControlControl
        {
            // Each read creates a new control instance.
            get { return new ControlControl(this); }
        }

        public override System.Windows.Forms.Control IconControl 
        {
            get {return new IconControl(this);}
        }

        public override System.Windows.Forms.Control CommandsControl 
        {
            get {return new CommandsControl(this);}
        }

        public override System.Windows.Forms.Control ConditionalsControl 
        {
            get {return new ConditionalsControl (this, CodeItemType.Conditional);}
        }

        public override System.Windows.Forms.Control LoopsControl 
        {
            get {return new ConditionalsControl (this, CodeItemType.Loop);}
        }
		
		public override System.Windows.Forms.Control EventsControl 
		{
			get {return new EventsControl(this);}
		}
	}
}
