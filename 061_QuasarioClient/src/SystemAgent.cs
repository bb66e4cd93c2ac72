/*
 * Wraps an agent so the client can use it: the constructor copies the agent's assembly, name and
 * image paths and subscribes to its two send events. SendToDevice and both event handlers pass
 * data to the controller only after an ID other than -1 has been assigned. The wrapper also builds
 * XML config data, reads menu details through an IMenuAgent cast and creates controls with
 * failures logged. Site exposes its children as buildings, and Logger holds the log that
 * Base64Decode writes to.
 */
using System;
using System.IO;
using System.Xml;
using System.Data.OleDb;
using System.Reflection;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;

using log4net;
using log4net.Core;

namespace Quasario.Client
{
	public class SystemAgent:SystemItem
	{
		private IAgent m_agent;
		public bool Internal = false;
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private string m_assemblyName;

		internal SystemAgent(IAgent agent)
		{
			m_agent = agent;
			// A null assembly is stored as an empty string, so AssemblyName never returns null.
			m_assemblyName = m_agent.Assembly == null ? "" : m_agent.Assembly;
			m_name = m_agent.Name;
			m_smallImagePath = m_agent.SmallImage;
			m_largeImagePath = m_agent.LargeImage;
			// These subscriptions let the agent push data through this wrapper, which adds its own
			// ID before calling the controller.
			m_agent.SendToDevice += new SendToDeviceEventHandler(OnSendToDevice);
			m_agent.SendToDeviceEx += new SendToDeviceExEventHandler(OnSendToDeviceEx);
		}

		public string AssemblyName
		{
			get {	return m_assemblyName;	}
		}

		internal string ConfigData
		{
			get 
			{
				StringWriter sw = new StringWriter();
				XmlTextWriter xmlWriter = new XmlTextWriter(sw);

				xmlWriter.WriteStartElement("itemdata");
				xmlWriter.WriteElementString("large_image", LargeImagePath);
				xmlWriter.WriteElementString("small_image", SmallImagePath);
				xmlWriter.WriteEndElement();
				xmlWriter.WriteStartElement("devicedata");
				// The agent's config is written raw, without escaping, so its markup becomes the
				// content of devicedata; the result is itemdata followed by devicedata.
				xmlWriter.WriteRaw(Agent.ConfigData );
				xmlWriter.WriteEndElement();
				xmlWriter.Close();
		
				return sw.ToString();
			}
		}

		internal override void SetID(int id)
		{
			base.SetID (id);
		}

		internal void InitializeAgent()
		{
			m_agent.Initialize();
		}

		public IAgent Agent	{	get {	return m_agent;	}	}

		public override string ToString()
		{
			return m_agent.Name;
		}
		public bool VisibleInAgentsView
		{
			get
			{
				// An agent appears in the agents view only if it supplies a Driver control.
				return HasControl(DriverControlType.Driver);
			}
		}
		public bool AllowUserToAdd
		{
			get
			{
				return m_agent.AllowUserToAdd;
			}
		}
		public bool AllowUserToDelete
		{
			get
			{
				return m_agent.AllowUserToDelete;
			}
		}
		public bool IsMenuAgent
		{
			get {	return m_agent is IMenuAgent;	}
		}
		public string MenuText
		{
			get
			{
				IMenuAgent menuAgent = m_agent as IMenuAgent;
				if (menuAgent != null) return menuAgent.MenuText;
				return null;
			}
		}
		public bool IsMenuFormModeless
		{
			get
			{
				IMenuAgent menuAgent = m_agent as IMenuAgent;
				return (menuAgent != null) && menuAgent.Modeless;
			}
		}
		public Form MenuForm
		{
			get
			{
				IMenuAgent menuAgent = m_agent as IMenuAgent;
				if (menuAgent != null) return menuAgent.MenuForm;
				return null;
			}
		}
		public bool Loaded
		{
			// An ID of -1 means none has been assigned yet.
			get { return (ID != -1); }
		}

		/// <summary>
		/// Returns null if there is no agent, if the agent throws, or if the control it returns is
		/// already disposed; errors are logged, not rethrown.
		/// </summary>
		public Control CreateControl(DriverControlType controlType)
		{
			Control ctrl = null;

			if(m_agent != null)
			{
				try
				{
					ctrl = m_agent.CreateControl(controlType);

					// if an agent disposes its control, log the fact,
					// as well as remove the dispoed control
					if(ctrl != null && ctrl.IsDisposed)
					{
						ctrl = null;
						log.Error(String.Format("{0}'s {1} control is already disposed.", this.Name, controlType.ToString()));
					}
				}
				catch(Exception ex)
				{
					log.Error(String.Format("Error obtaining {0} control from agent: '{1}'.", controlType.ToString(), this.Name), ex);
				}
			}

			return ctrl;
		}

		public bool HasControl(DriverControlType controlType)
		{
			return m_agent.HasControl(controlType);
		}
		
		public void SendToDevice(string data)
		{
			if (ID != -1)
				C4System.Instance.Controller.SendToDevice(ID, data);
		}
		private void OnSendToDevice(string data)
		{
			if (ID != -1)
				C4System.Instance.Controller.SendToDevice(ID, data);
		}
		/// <summary>
		/// Returns the controller's reply, or null while no ID is assigned.
		/// </summary>
		private string OnSendToDeviceEx(string data)
		{
			if (ID != -1)
				return C4System.Instance.Controller.SendToDeviceEx(ID, data);
			return null;
		}
	}

	public class Site:LocationItem
	{
		internal Site()
		{
			// Buildings uses an as-cast, so it returns null unless the children list stays a
			// BuildingList.
			m_children = new BuildingList();
		}
		public SystemRoot SystemRoot
		{
			// Null when the parent is not a SystemRoot.
			get {	return Parent as SystemRoot;	}
		}
		public BuildingList Buildings
		{
			get 
			{	
				return m_children as BuildingList;
			}
		}
	}

	internal static class Logger
	{
		internal static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
