/*
 * Connects a driver to its configuration UI. OnLoadConfigData reads the driver XML into generic
 * commands, typed Lua properties keyed by name, actions, documentation and identify text, and the
 * Control properties build their panels from that state. Messages from the driver enter through
 * OnDataFromDriver, which dispatches on the command name to handlers that update the stored
 * property or Lua output and then raise the internal events for any subscribers. Outgoing traffic
 * is serialized DriverCommand XML: GET_PROPERTIES, UPDATE_PROPERTY, LUA_ACTION and LUA_COMMANDS.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using Quasario.Common;
using Quasario.Common.Driver;



namespace lua_gen
{
	/// <summary>
	/// This is where all the variable information we need to derive from the XML file is stored, and functions for reading in the XML file
	/// and defining all the information that we need to use the driver.
	/// </summary>
    public class Driver : DriverBase
	{
		#region Member Variables
		/// <summary>
		/// Filled by AddGenericCommands; a non-empty list switches CommandsControl from the base
		/// panel to the custom one.
		/// </summary>
		private List<CommandGeneric> m_genericCommands = new List<CommandGeneric>();
		private string m_Documentation = "";
		private string m_IdentifyText = "";
		/// <summary>
		/// Keyed by PropertyName. AddGenericProperties keeps the first definition of a name, and
		/// incoming updates find their property here by name.
		/// </summary>
		private Dictionary<string, PropertyLua> m_LuaProperties = new Dictionary<string, PropertyLua>();
		/// <summary>
		/// Keyed by ActionName and filled by AddActions.
		/// </summary>
		private Dictionary<string, ActionLua> m_LuaActions = new Dictionary<string, ActionLua>();
		#endregion

        internal delegate void LuaOutputTextChangedHandler(string Text);
        /// <summary>
        /// Raised from the LuaOutputText setter on every assignment, even when the text is
        /// unchanged.
        /// </summary>
        internal event LuaOutputTextChangedHandler OnLuaOutputTextChanged;

        internal delegate void LuaPropertyChangedHandler(string name, string value);
        /// <summary>
        /// Raised by UpdateProperty with the value as received, which can differ from what the
        /// property kept if its setter rejected it.
        /// </summary>
        internal event LuaPropertyChangedHandler OnLuaPropertyChanged;

        internal delegate void LuaPropertyAttribsChangedHandler(string name, int attribs);
        /// <summary>
        /// Raised by both UpdateProperty and UpdatePropertyAttribs.
        /// </summary>
        internal event LuaPropertyAttribsChangedHandler OnLuaPropertyAttribsChanged;

        private string m_LuaOutputText = "";

        public Driver()
            : base("DriverWorks", "lua_gen", "unknown")
        {
		}

		internal void DataToDriver(DriverCommand command)
		{
			// Sends the command's serialized XML through the base string overload.
			this.DataToDriver(command.Data);
		}

		public List<CommandGeneric> GenericCommands
		{
			get { return m_genericCommands; }
		}

        /// <summary>
        /// Over-ride the IdentifyControl that is the representation of how to define the network id of this driver.
        /// It displays the identification image and the help text (or the identify text from the driver XML, if given).
        /// </summary>
        public override Control IdentifyControl
        {
            get
            {
                // A new Image and a new control are built on every read of this property.
                Image image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("lua_gen.res.C4-DriverWorks-ID.png"));
				string message = "Cause identification to be sent from the Device controlled by this driver or Type the network address below.";
				// An identify_text element that is absent or empty keeps the default message.
				if (m_IdentifyText != "")
				{
					message = m_IdentifyText;
				}
                Control identifyControl = new IdentifyControl(image, message);
                return identifyControl;
            }
        }

		public override Control CommandsControl
		{
			get 
			{
				// Without any generic commands the base panel is shown instead.
				if (this.GenericCommands.Count == 0)
				{
					return base.CommandsControl;
				}
				return new CommandsControl(this);
			}
		}

		public override Control PropertiesControl
		{
			get 
			{
				// If the driver thinks it belongs here, putup a dialog, second send GET_PROPERTIES to the driver
				DriverCommand getInitCommand = new DriverCommand("GET_IS_INITED");
				// Asks the driver synchronously whether it is the initialised instance; a null or
				// empty reply skips the check.
				string result = this.DataToDriverEx(getInitCommand.Data);
				if (result != null && result != "")
				{
					XmlDocument theReply = new XmlDocument();
					theReply.LoadXml(result);
					XmlNode theInitNode = theReply.FirstChild.SelectSingleNode("Inited");
					// Only an Inited element whose text is not True blocks the panel, so a missing
					// element counts as initialised; returning null shows no panel.
					if (theInitNode != null && theInitNode.InnerText != "True")
					{
						MessageBox.Show("There can be only one instance of this driver type in the system.  This driver is non-operational and should be deleted as there is already a driver of this type loaded", "Driver Invalid", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return null;
					}
				}
				// Requests fresh values before the panel is built; any UPDATE_PROPERTY commands
				// that come back go through OnDataFromDriver.
				this.GetProperties();
				return new PropertiesControl(this);
			}
		}

		public override Control EventsControl
		{
			get
			{
				if (this.Events.Count == 0)
				{
					return base.EventsControl;
				}
				return new EventsControl(this);
			}
		}

		// Data from driver
		public override void OnDataFromDriver(string xml)
		{
			XmlDocument theDocument = new XmlDocument();
			// Malformed XML throws here and out of this method.
			theDocument.LoadXml(xml);

			DriverCommand command = new DriverCommand("dummy");
			// The placeholder name is replaced by the command name read from the root element.
			command.FromCommandXml(theDocument.FirstChild);

			switch (command.Name)
			{
				case "UPDATE_PROPERTY":
					OnUpdateProperty(command);
					break;
				case "LUA_OUTPUT":
					OnLuaOutput(command);
					break;
                case "UPDATE_PROPERTY_ATTRIBS":
                    OnUpdatePropertyAttribs(command);
                    break;
				// Other command names are ignored.
				default:
					break;
			}
		}

		private void OnUpdateProperty(DriverCommand command)
		{
			DriverParameter theNameParam = command.GetParameter("Name");
			string theName = theNameParam != null ? theNameParam.Value : "";

			DriverParameter theValueParam = command.GetParameter("Value");
			string theValue = theValueParam != null ? theValueParam.Value : "";

			DriverParameter theAttribsParam = command.GetParameter("Attribs");
			string theAttribsValue = theAttribsParam != null ? theAttribsParam.Value : "";
			// A missing or empty Attribs parameter means 0; non-numeric text makes Int32.Parse
			// throw.
			int theAttribs = 0;
			if (!string.IsNullOrEmpty(theAttribsValue))
			{
				theAttribs = Int32.Parse(theAttribsValue);
			}

			this.UpdateProperty(theName, theValue, theAttribs);
		}

		private void OnUpdatePropertyAttribs(DriverCommand command)
		{
			DriverParameter theNameParam = command.GetParameter("Name");
			string theName = theNameParam != null ? theNameParam.Value : "";

			DriverParameter theAttribsParam = command.GetParameter("Attribs");
			string theAttribsValue = theAttribsParam != null ? theAttribsParam.Value : "";

			// Unlike OnUpdateProperty there is no default of 0 here, so the Attribs parameter must
			// be present and numeric or Int32.Parse throws.
			this.UpdatePropertyAttribs(theName, Int32.Parse(theAttribsValue));
		}

		private void OnLuaOutput(DriverCommand command)
		{
			DriverParameter theOutputParam = command.GetParameter("Text");
			// Goes through the property setter so the output event fires; a missing Text parameter
			// clears the output.
			this.LuaOutputText = theOutputParam != null ? theOutputParam.Value : "";
		}

		// Data Reading
		public List<PropertyLua> LuaPropertiesList
		{
			get
			{
				// A new list on each call, so callers can add or remove entries without touching
				// the dictionary; the PropertyLua objects themselves are shared.
				List<PropertyLua> PropertiesList = new List<PropertyLua>();
				PropertiesList.AddRange(m_LuaProperties.Values);
				return PropertiesList;
			}
		}

		public string LuaDocumentation
		{
			get { return m_Documentation; }
		}

		public string LuaIdentifyText
		{
			get { return m_IdentifyText; }
		}

		protected override void OnLoadConfigData(XmlNode node)
		{
			// Base parsing runs first, so the sections below are read after it.
			base.OnLoadConfigData(node);

			// Set the generic commands last so that they override and command definitions that were already parsed (i.e. may already include commands
			// such as OPEN, and the user may want to over-ride that command.
			XmlNode GenericCommands = node.SelectSingleNode("commands");
			if (GenericCommands != null)
			{
				AddGenericCommands(GenericCommands);
			}

			XmlNode GenericProperties = node.SelectSingleNode("properties");
			if (GenericProperties != null)
			{
				AddGenericProperties(GenericProperties);
			}

			XmlNode theDocumentationNode = node.SelectSingleNode("documentation");
			if (theDocumentationNode != null)
			{
				m_Documentation = theDocumentationNode.InnerText;
			}

			XmlNode theIdentifyTextNode = node.SelectSingleNode("identify_text");
			if (theIdentifyTextNode != null)
			{
				m_IdentifyText = theIdentifyTextNode.InnerText;
			}

			XmlNode ActionsNode = node.SelectSingleNode("actions");
			if (ActionsNode != null)
			{
				AddActions(ActionsNode);
			}
		}

		private void AddGenericCommands(XmlNode generics)
		{
			CommandGeneric newGeneric;
			// A command whose constructor throws is skipped and the remaining ones are still read.
			foreach (XmlNode generic in generics.SelectNodes("command"))
			{
				try
				{
					newGeneric = new CommandGeneric(generic);

					if (newGeneric != null)
					{
						m_genericCommands.Add(newGeneric);
					}
				}
				catch { }
			}
		}

		private void AddGenericProperties(XmlNode properties)
		{
			PropertyLua newProperty;

			string PropType;

			foreach (XmlNode property in properties.SelectNodes("property"))
			{
				try
				{
					newProperty = null;
					// A missing type element throws here, and the catch below skips the property.
					PropType = property.SelectSingleNode("type").InnerText;
					switch (PropType)
					{
						case "STRING":
							newProperty = new PropertyLuaString(property);
							break;
						case "RANGED_INTEGER":
							newProperty = new PropertyRangedInteger(property);
                            break;
						case "RANGED_FLOAT":
							newProperty = new PropertyRangedFloat(property);
                            break;
						case "LIST":
							newProperty = new PropertyList(property);
                            break;
						case "DEVICE_SELECTOR":
							newProperty = new LuaPropertyDeviceSelector(property);
                            break;
					}

					// An unrecognised type leaves newProperty null, so this line throws and the
					// property is skipped; a repeated name makes Add throw, so the first
					// definition wins.
					m_LuaProperties.Add(newProperty.PropertyName, newProperty);
				}
				catch (Exception)
				{
					// Failed the parse this one.
				}
			}
		}

		public void GetProperties()
		{
			DriverCommand getPropertiesCommand = new DriverCommand("GET_PROPERTIES");
			string dataToDriver = getPropertiesCommand.Data;
			// Calls the base string overload directly with the serialized command.
			base.DataToDriver(dataToDriver);
		}

		internal void UpdateProperty(string name, string value, int attribs)
		{
			try
			{
				// Update Driver's copy of the property value.
				m_LuaProperties[name].PropertyValue = value;
				// An unknown name throws KeyNotFoundException, caught below, so nothing changes
				// and no event fires. A ranged or list property may silently reject the value, yet
				// the event still carries it.
				m_LuaProperties[name].Attribs = attribs;

                // Execute the Delegate to update the associated UI controls.
                if (OnLuaPropertyChanged != null)
                    OnLuaPropertyChanged(name, value);

                // Both events fire only after both fields are updated; an exception from a handler
                // is also swallowed by the catch.
                if (OnLuaPropertyAttribsChanged != null)
                    OnLuaPropertyAttribsChanged(name, attribs);
			}
			catch
			{
			}
		}

        internal void UpdatePropertyAttribs(string name, int attribs)
        {
            try
            {
                // Update Driver's copy of the property attribs.
                m_LuaProperties[name].Attribs = attribs;

                // An unknown name is dropped silently through the catch.
                if (OnLuaPropertyAttribsChanged != null)
                    OnLuaPropertyAttribsChanged(name, attribs);
            }
            catch
            {
            }
        }


		public void SendUpdateProperty(PropertyLua property)
		{
			DriverCommand updatePropertyCommand = new DriverCommand("UPDATE_PROPERTY");
			// Sends the value as returned by the property's PropertyValue getter.
			updatePropertyCommand.AddStaticParameter("Name", property.PropertyName);
			updatePropertyCommand.AddStaticParameter("Value", property.PropertyValue);
			this.DataToDriver(updatePropertyCommand);
		}

		private void AddActions(XmlNode ActionsNode)
		{
			foreach(XmlNode ActionNode in ActionsNode.SelectNodes("action"))
			{
				ActionLua NewActionLua = new ActionLua(ActionNode);
				// No try here: a repeated ActionName or a failing ActionLua constructor throws out
				// of OnLoadConfigData.
				m_LuaActions.Add(NewActionLua.ActionName, NewActionLua);
			}
		}

		public List<ActionLua> LuaActionsList
		{
			get
			{
				// A fresh copy on each call, as in LuaPropertiesList.
				List<ActionLua> ActionsList = new List<ActionLua>();
				ActionsList.AddRange(m_LuaActions.Values);
				return ActionsList;
			}
		}

		public void SendLuaAction(string ActionString)
		{
			DriverCommand LuaActionCommand = new DriverCommand("LUA_ACTION");
			// Uses the three-argument AddStaticParameter with STRING, unlike SendUpdateProperty.
			LuaActionCommand.AddStaticParameter("ACTION", "STRING", ActionString);
			this.DataToDriver(LuaActionCommand.Data);
		}

        public void SendLuaCommands(string CommandsString)
        {
            DriverCommand LuaCommandsCommand = new DriverCommand("LUA_COMMANDS");
            LuaCommandsCommand.AddStaticParameter("COMMANDS", "STRING", CommandsString);
            this.DataToDriver(LuaCommandsCommand.Data);
        }

		public string LuaOutputText
		{
			get { return m_LuaOutputText; }
			set
			{
				m_LuaOutputText = value;
				// The event receives the stored text after assignment.
				if (OnLuaOutputTextChanged != null)
					OnLuaOutputTextChanged(m_LuaOutputText);
			}
		}
	}
}
