using System;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;

namespace Quasario.Common.Driver
{
	/// <summary>
	/// The base of every agent plug-in (agents\&lt;assembly&gt;.c4a.dll, type &lt;assembly&gt;.Agent). The
	/// agent's item carries its assembly name as devicedata/control, by which the host finds it
	/// again; its old fixed device ID is 100000 + id.
	/// </summary>
	public abstract class AgentBase : HostLink, IAgent
	{
		private readonly int m_id;
		private readonly string m_name;
		private readonly string m_assemblyName;

		protected AgentBase(string id, string name, string assemblyName)
		{
			m_id = Convert.ToInt32(id);
			m_name = name;
			m_assemblyName = assemblyName;
		}

		public bool AllowUserToAdd
		{
			get { return true; }
		}

		public bool AllowUserToDelete
		{
			get { return true; }
		}

		public string Assembly
		{
			get { return m_assemblyName; }
		}

		public int DeviceID
		{
			get { return 100000 + m_id; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public string ConfigData
		{
			get { return string.Format("<control>{0}</control>", m_assemblyName); }
		}

		public virtual string SmallImage
		{
			get { return "devices_sm\\c4.gif"; }
		}

		public virtual string LargeImage
		{
			get { return "devices_lg\\c4.gif"; }
		}

		public virtual void Initialize()
		{
		}

		public virtual void OnDataFromDriver(string xml)
		{
		}

		public virtual bool HasControl(DriverControlType controlType)
		{
			return false;
		}

		public virtual Control CreateControl(DriverControlType controlType)
		{
			return null;
		}
	}
}
