namespace Quasario.Client
{
	using System;
	using System.Collections;
	using System.Xml;

	using log4net;
	using System.Reflection;

	//! VariableManager
	/*! Methods for manipulating Composer Variables. */
	public class VariableManager
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Remove and change notifications are forwarded only when they come from this device ID.
		/// </summary>
		public static readonly int VariableAgentID = 100001;

		internal VariableManager()
		{
			// Subscribes on construction. UnregisterEvents must be called before the instance is
			// dropped, or the controller keeps it reachable and its handlers keep running.
			C4System.Controller.ControllerNotification += new ControllerNotificationEventHandler(OnControllerNotification);
		}

		internal void UnregisterEvents()
		{
			// A new delegate still unsubscribes, because delegates compare equal by target and
			// method.
			C4System.Controller.ControllerNotification -= new ControllerNotificationEventHandler(OnControllerNotification);
		}

		/// <summary>
		/// This property shadows the type name, so every C4System reference in this class goes
		/// through Instance.
		/// </summary>
		private C4System C4System
		{
			get
			{
				return C4System.Instance;
			}
		}

		#region Variable Methods

		//! GetVariables
		/*! Return a list of all variables.
		 \param userOnly if true only return user created variabes
		 \return an \link Quasario.Variable Variable \endlink ArrayList of all variables.
		 */
		public ArrayList GetVariables(bool userOnly)
		{
			// By default, hidden variables are left out.
			return GetVariables(userOnly, false);
		}
		//! GetVariables
		/*! Return a list of all variables.
		 \param userOnly if true only return user created variabes
		 \param hidden if true return hidden variables
		 \return an \link Quasario.Variable Variable \endlink ArrayList of all variables.
		 */
		public ArrayList GetVariables(bool userOnly, bool hidden)
		{
			ArrayList list = new ArrayList();
			// userOnly is passed on to the controller, which does that filtering.
			string xml = C4System.Controller.GetVariables(userOnly);
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				foreach (XmlNode node in doc.SelectNodes("//variable"))
				{
					Variable variable = new Variable(node);
					bool ok = false;
					// With hidden set, every variable passes; otherwise only non-hidden ones do. A
					// type value not defined in VariableType drops the variable in every case.
					if (hidden) ok = true;
					else if (!variable.Hidden) ok = true;
					if (ok && Enum.IsDefined(typeof(VariableType), variable.VariableType))
					{
						list.Add(variable);
					}
				}
			}
			return list;
		}
		//! GetVariablesOfType
		/*! Return a list of all variables of a specified type.
		 \param variableType Type of variable to list.
		 \return an \link Quasario.Variable Variable \endlink ArrayList of specified variables.
		 */
		public ArrayList GetVariablesOfType(VariableType variableType)
		{
			return GetVariablesOfType(variableType, false);
		}
		//! GetVariablesOfType
		/*! Return a list of all variables of a specified type.
		 \param variableType Type of variable to list.
		 \param hidden if true return hidden variables
		 \return an \link Quasario.Variable Variable \endlink ArrayList of specified variables.
		 */
		public ArrayList GetVariablesOfType(VariableType variableType, bool hidden)
		{
			ArrayList list = new ArrayList();
			// The type travels to the controller as its underlying int. The hidden and type
			// filters below match GetVariables.
			string xml = C4System.Controller.GetVariablesByType((int)variableType);
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				foreach (XmlNode node in doc.SelectNodes("//variable"))
				{
					Variable variable = new Variable(node);
					bool ok = false;
					if (hidden) ok = true;
					else if (!variable.Hidden) ok = true;
					if (ok && Enum.IsDefined(typeof(VariableType), variable.VariableType))
					{
						list.Add(variable);
					}
				}
			}
			return list;
		}
		//! GetVariablesByDevice
		/*! Return a list of all variables belonging to a specified device.
		 \param item A device which owns the variable.
		 \return an \link Quasario.Variable Variable \endlink ArrayList of specified variables.
		 */
		public ArrayList GetVariablesByDevice(SystemItem item)
		{
			return GetVariablesByDevice(item, false);
		}

		private ArrayList GetDeviceVariables(SystemItem item, bool hidden)
		{
			ArrayList list = new ArrayList();
			// item must not be null, since its ID is read here.
			string xml = C4System.Controller.GetVariablesByDevice(item.ID);
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				foreach (XmlNode node in doc.SelectNodes("//variable"))
				{
					Variable variable = new Variable(node);
					bool ok = false;
					if (hidden) ok = true;
					else if (!variable.Hidden) ok = true;
					if (ok && Enum.IsDefined(typeof(VariableType), variable.VariableType))
					{
						list.Add(variable);
					}
				}
			}
			return list;
		}

		//! GetVariablesByDevice
		/*! Return a list of all variables belonging to a specified device.
		 \param item A device which owns the variable.
		 \param hidden if true return hidden variables
		 \return an \link Quasario.Variable Variable \endlink ArrayList of specified variables.
		 */
		public ArrayList GetVariablesByDevice(SystemItem item, bool hidden)
		{
			ArrayList list = GetDeviceVariables(item, hidden);
			// For a proxy, the parent protocol device's variables are appended after the proxy's
			// own, with no duplicate check.
			if (item is ProxyDevice)
			{
				ProtocolDevice parent = ((ProxyDevice)item).ProtocolDevice;
				if (parent != null)
				{
					list.AddRange(GetDeviceVariables(parent, hidden));
				}
			}
			return list;
		}
		//! GetVariable
		/*! Return a single variable.
		 \param deviceID ID of the device owning the variable.
		 \param variableID ID of the variable.
		 \return A \link Quasario.Variable Variable \endlink 
		 */
		public Variable GetVariable(int deviceID, int variableID)
		{
			Variable variable = null;
			string xml = C4System.Controller.GetVariable(deviceID, variableID);
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				// Only the first variable node is used. Returns null when there is none.
				XmlNode node = doc.SelectSingleNode("//variable");
				if (node != null)
				{
					// Unlike the list methods, this applies no hidden or type filter.
					variable = new Variable(node);
				}
			}
			return variable;
		}
		//! GetVariableBindings
		/*! Return a list of all variable bindings.
		 \return an \link Quasario.VariableBinding VariableBinding \endlink ArrayList of specified variable bindings.
		 */
		public ArrayList GetVariableBindings()
		{
			ArrayList list = new ArrayList();
			string xml = C4System.Controller.GetVariableBindings();
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				foreach (XmlNode node in doc.SelectNodes("//variablebinding"))
				{
					VariableBinding binding = new VariableBinding(node);
					list.Add(binding);
				}
			}
			return list;
		}
		//! GetVariableBinding
		/*! Return a specified VariableBinding.
		 \param deviceID ID of the variable binding to return.
		 \return An \link Quasario.VariableBinding VariableBinding \endlink object.
		 */
		public VariableBinding GetVariableBinding(int deviceID)
		{
			VariableBinding binding = null;
			// The argument is sent as a binding ID; OnVariableBindingAdded passes one here.
			string xml = C4System.Controller.GetVariableBinding(deviceID);
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				XmlNode node = doc.SelectSingleNode("//variablebinding");
				if (node != null)
				{
					binding = new VariableBinding(node);
				}
			}
			return binding;
		}
		//! AddVariable
		/*! Add a variable.
		 \param name Name of the new variable.
		 \param value Value of the new variable.
		 \param type Type of the new variable.
		 \param readOnly Is the new variable to be read-only.
		 */
		public void AddVariable(string name, string value, VariableType type, bool readOnly)
		{
			C4System.Controller.AddVariable(name, value, (int)type, readOnly);
		}
		//! RemoveVariable
		/*! Remove a specified variable.
		 \param variable Variable to be removed.
		 */
		public void RemoveVariable(Variable variable)
		{
			// Only the variable ID is sent. The owning device is not part of the request.
			C4System.Controller.RemoveVariable(variable.VariableID);
		}
		//! RenameVariable
		/*! Rename a variable.
		 \param variable Variable to rename.
		 \param name New name of the variable.
		 */
		public void RenameVariable(Variable variable, string name)
		{
			C4System.Controller.RenameVariable(variable.VariableID, name);
		}
		//! ModifyVariable
		/*! Modify a variables value.
		 \param variable Variable to modify.
		 \param value New variable value.
		 */
		public void ModifyVariable(Variable variable, string value)
		{
			C4System.Controller.ModifyVariable(variable.VariableID, value);
		}
		#endregion
		#region VariableBinding Methods
		//! AddVariableBinding
		/*! Adds a new variable binding.
		 \param name Name of new binding.
		 \param type Type of new binding.
		 \param stateClass Statefull Class.
		 \return ID of added variable binding.
		 */
		public int AddVariableBinding(string name, VariableType type, string stateClass)
		{
			int bindingID = C4System.Controller.AddVariableBinding(name, (int)type, stateClass);
			return bindingID;
		}
		//! RemoveVariableBinding
		/*! Removes a specified variable binding.
		 \param binding VariableBinding to remove.
		 */
		public void RemoveVariableBinding(VariableBinding binding)
		{
			C4System.Controller.RemoveVariableBinding(binding.ID);
		}
		//! RenameVariableBinding
		/*! Renames a specified variable binding.
		 \param binding VariableBinding to rename.
		 \param name New name of the VariableBinding.
		 */
		public void RenameVariableBinding(VariableBinding binding, string name)
		{
			C4System.Controller.RenameVariableBinding(binding.ID, name);
		}
		//! CombineVariableBindings
		/*! Merge two variable bindings together such that the bound value is shared 
		 between variables that were previously sharing different bindings. 
		 All variables from the source binding are moved to the destination binding.
		 \param destinationID ID of the destination binding to combine with.
		 \param sourceID ID of the source binding that will be combined into the destination.
		 */
		public void CombineVariableBindings(int destinationID, int sourceID)
		{
			// The order matters: the source's variables move into the destination.
			C4System.Controller.CombineVariableBindings(destinationID, sourceID);
		}
		//! AddVariableToBinding
		/*! Add a Variable to a specified variable binding.
		 \param binding Binding to add Variable to.
		 \param variable Variable to add to Binding.
		 */
		public void AddVariableToBinding(VariableBinding binding, Variable variable)
		{
			// A variable is identified within a binding by both its device ID and its variable ID.
			C4System.Controller.AddVariableToBinding(binding.ID, variable.DeviceID, variable.VariableID);
		}
		//! RemoveVariableFromBinding
		/*! Remove a Variable from a binding.
		 \param binding A VariableBinding to remove variable from.
		 \param variable A Variable to remove form the binding.
		 */
		public void RemoveVariableFromBinding(VariableBinding binding, Variable variable)
		{
			C4System.Controller.RemoveVariableFromBinding(binding.ID, variable.DeviceID, variable.VariableID);
		}

		#endregion
		#region Variable Event Handling

		//! OnUserVariableAdded
		/*! Function for OnUserVariableAdded notification.
		 \param xml Xml of the event.
		 */
		private void OnUserVariableAdded(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
				int variableID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idvariable']"));
				string name = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='name']"));
				bool readOnly = XmlConvert.ToBoolean(doc.SelectSingleNode("//param[@name='readonly']"));
				VariableType type = (VariableType)XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='type']"));
				string value = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='value']"));

				// Hidden and the binding fields keep their defaults, since the notification does
				// not carry them.
				Variable variable = new Variable();
				variable.DeviceID = deviceID;
				variable.VariableID = variableID;
				variable.Name = name;
				variable.ReadOnly = readOnly;
				variable.VariableType = type;
				variable.Value = value;

				C4System.FireVariableAdded(variable);
			}
		}
		//! OnVariableRemoved
		/*! Function for OnVariableRemoved notification.
		 \param xml Xml of the event.
		 */
		private void OnVariableRemoved(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
				int variableID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idvariable']"));

				//if device is not the variable agent we don't want the event
				if (deviceID == VariableAgentID)
				{
					C4System.FireVariableRemoved(deviceID, variableID);
				}
			}
		}
		//! OnVariableRenamed
		/*! Function for OnVariableRenamed notification.
		 \param xml Xml of the event.
		 */
		private void OnVariableRenamed(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
				int variableID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idvariable']"));
				string variableName = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='name']"));

				// Renames are dropped only when an ID is zero or negative. Unlike removes and
				// changes, renames from any device are forwarded.
				if (variableID > 0 && deviceID > 0)
				{
					C4System.FireVariableRenamed(deviceID, variableID, variableName);
				}
			}
		}
		//! OnVariableModified
		/*! Function for OnVariableModified notification.
		 \param xml Xml of the event.
		 */
		private void OnVariableModified(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				int deviceID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='iddevice']"));
				int variableID = XmlConvert.ToInt32(doc.SelectSingleNode("//param[@name='idvariable']"));
				string value = XmlConvert.ToText(doc.SelectSingleNode("//param[@name='value']"));

				//if device is not the variable agent we don't want the event
				if (deviceID == VariableAgentID)
				{
					C4System.FireVariableModified(deviceID, variableID, value);
				}
			}
		}
		//! OnVariableBindingAdded
		/*! Function for OnVariableBindingAdded notification.
		 \param xml Xml of the event.
		 */
		private void OnVariableBindingAdded(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				XmlNode node = doc.SelectSingleNode("//param[@name='idbinding']");
				if (node != null)
				{
					int bindingID = Convert.ToInt32(node.InnerText);
					// The notification carries only the ID, so the full binding is fetched from
					// the controller. If the lookup finds nothing, no event fires.
					VariableBinding binding = GetVariableBinding(bindingID);
					if (binding != null)
					{
						C4System.FireVariableBindingAdded(binding);
					}
				}
			}
		}
		//! OnVariableBindingRemoved
		/*! Function for OnVariableBindingRemoved notification.
		 \param xml Xml of the event.
		 */
		private void OnVariableBindingRemoved(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				XmlNode node = doc.SelectSingleNode("//param[@name='idbinding']");
				if (node != null)
				{
					int bindingID = Convert.ToInt32(node.InnerText);
					// A removal forwards the bare ID without a lookup, since the binding may
					// already be gone.
					C4System.FireVariableBindingRemoved(bindingID);
				}
			}
		}
		//! OnVariableBindingRenamed
		/*! Function for OnVariableBindingRenamed notification.
		 \param xml Xml of the event.
		 */
		private void OnVariableBindingRenamed(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				XmlNode id = doc.SelectSingleNode("//param[@name='idbinding']");
				XmlNode name = doc.SelectSingleNode("//param[@name='name']");
				// Both params are required; a notification missing either is ignored.
				if (id != null && name != null)
				{
					int bindingID = Convert.ToInt32(id.InnerText);
					string newName = name.InnerText;
					C4System.FireVariableBindingRenamed(bindingID, newName);
				}
			}
		}
		//! OnVariableAddedToBinding
		/*! Function for OnVariableAddedToBinding notification.
		 \param xml Xml of the event.
		 */
		private void OnVariableAddedToBinding(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				XmlNode bid = doc.SelectSingleNode("//param[@name='idbinding']");
				XmlNode did = doc.SelectSingleNode("//param[@name='iddevice']");
				XmlNode vid = doc.SelectSingleNode("//param[@name='idvariable']");
				if (bid != null && did != null && vid != null)
				{
					int bindingID = Convert.ToInt32(bid.InnerText);
					int deviceID = Convert.ToInt32(did.InnerText);
					int variableID = Convert.ToInt32(vid.InnerText);
					// The variable is fetched by its IDs, and the event is skipped when the lookup
					// returns null.
					Variable variable = GetVariable(deviceID, variableID);
					if (variable != null)
					{
						C4System.FireVariableAddedToBinding(bindingID, variable);
					}
				}
			}
		}
		//! OnVariableRemovedFromBinding
		/*! Function for OnVariableRemovedFromBinding notification.
		 \param xml Xml of the event.
		 */
		private void OnVariableRemovedFromBinding(string xml)
		{
			XmlDocument doc = XmlConvert.CreateDocument(xml);
			if (doc != null)
			{
				XmlNode bid = doc.SelectSingleNode("//param[@name='idbinding']");
				XmlNode did = doc.SelectSingleNode("//param[@name='iddevice']");
				XmlNode vid = doc.SelectSingleNode("//param[@name='idvariable']");
				if (bid != null && did != null && vid != null)
				{
					int bindingID = Convert.ToInt32(bid.InnerText);
					int deviceID = Convert.ToInt32(did.InnerText);
					int variableID = Convert.ToInt32(vid.InnerText);
					// Only IDs are passed, with no lookup of the variable.
					C4System.FireVariableRemovedFromBinding(bindingID, deviceID, variableID);
				}
			}
		}

		//! OnControllerNotification
		/*! Function for receiving Client Notifications from the controller.
		 \param name Event name.
		 \param xml Xml of Event.
		 */
		private void OnControllerNotification(string name, string xml)
		{
			// Names are matched exactly, and any other name is ignored. "OnVariableChanged" is
			// handled by OnVariableModified.
			switch (name)
			{
				case "OnVariableBindingAdded":
					OnVariableBindingAdded(xml);
					break;
				case "OnVariableBindingRemoved":
					OnVariableBindingRemoved(xml);
					break;
				case "OnVariableBindingRenamed":
					OnVariableBindingRenamed(xml);
					break;
				case "OnVariableAddedToBinding":
					OnVariableAddedToBinding(xml);
					break;
				case "OnVariableRemovedFromBinding":
					OnVariableRemovedFromBinding(xml);
					break;
				case "OnUserVariableAdded":
					OnUserVariableAdded(xml);
					break;
				case "OnVariableRemoved":
					OnVariableRemoved(xml);
					break;
				case "OnVariableRenamed":
					OnVariableRenamed(xml);
					break;
				case "OnVariableChanged":
					OnVariableModified(xml);
					break;
			}
		}
		#endregion
	}
}
