using System;
using System.Collections;

namespace Quasario.Designer
{
	/// <summary>
	/// A named action shared by the menu items (and toolbar buttons) bound to it. Enabled and
	/// Checked are passed on to every bound item through its CommandExecutor.
	/// </summary>
	public class Command
	{
		public delegate void ExecuteHandler(Command cmd);
		public delegate void UpdateHandler(Command cmd);

		private string m_name;
		private ExecuteHandler m_executeHandler;
		private UpdateHandler m_updateHandler;
		private bool m_enabled = true;
		private bool m_checked = false;
		private CommandInstanceList m_instances;
		internal CommandManager m_manager;

		public Command(string name, ExecuteHandler executeHandler, UpdateHandler updateHandler)
		{
			m_name = name;
			m_executeHandler = executeHandler;
			m_updateHandler = updateHandler;
			m_instances = new CommandInstanceList(this);
		}

		public string Name
		{
			get { return m_name; }
		}

		public CommandInstanceList CommandInstances
		{
			get { return m_instances; }
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set
			{
				// Only a change is passed on, since the update handlers set it on every idle.
				if (m_enabled != value)
				{
					m_enabled = value;
					foreach (object item in m_instances)
						m_manager.GetCommandExecutor(item).Enable(item, value);
				}
			}
		}

		public bool Checked
		{
			get { return m_checked; }
			set
			{
				if (m_checked != value)
				{
					m_checked = value;
					foreach (object item in m_instances)
						m_manager.GetCommandExecutor(item).Check(item, value);
				}
			}
		}

		public void Execute()
		{
			if (m_executeHandler != null)
				m_executeHandler(this);
		}

		internal void ProcessUpdates()
		{
			if (m_updateHandler != null)
				m_updateHandler(this);
		}
	}

	/// <summary>
	/// The items bound to one command. The command must be in a CommandManager first, whose
	/// executor for the item's type wires the item to the command.
	/// </summary>
	public class CommandInstanceList : IEnumerable
	{
		private Command m_command;
		private ArrayList m_items = new ArrayList();

		internal CommandInstanceList(Command command)
		{
			m_command = command;
		}

		public void Add(object[] items)
		{
			foreach (object item in items)
			{
				m_items.Add(item);
				CommandExecutor executor = m_command.m_manager.GetCommandExecutor(item);
				executor.InstanceAdded(item, m_command);
				executor.Enable(item, m_command.Enabled);
			}
		}

		public int Count
		{
			get { return m_items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
	}
}
