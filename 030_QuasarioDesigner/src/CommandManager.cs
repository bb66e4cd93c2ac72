using System;
using System.Collections;
using System.Windows.Forms;

namespace Quasario.Designer
{
	/// <summary>
	/// Holds the commands by name, the executor for each kind of bound item, and runs every
	/// command's update handler when the application goes idle.
	/// </summary>
	public class CommandManager
	{
		private CommandList m_commands;
		private Hashtable m_executors = new Hashtable();

		public CommandManager()
		{
			m_commands = new CommandList(this);
			m_executors[typeof(MenuItem)] = new MenuItemExecutor();
			m_executors[typeof(ToolBarButton)] = new ToolBarButtonExecutor();
			Application.Idle += new EventHandler(OnIdle);
		}

		public CommandList Commands
		{
			get { return m_commands; }
		}

		/// <summary>
		/// The executor registered for the item's type or its nearest base type.
		/// </summary>
		internal CommandExecutor GetCommandExecutor(object item)
		{
			for (Type type = item.GetType(); type != null; type = type.BaseType)
			{
				CommandExecutor executor = m_executors[type] as CommandExecutor;
				if (executor != null)
					return executor;
			}
			throw new ArgumentException("No command executor for " + item.GetType().FullName);
		}

		private void OnIdle(object sender, EventArgs e)
		{
			foreach (Command cmd in m_commands)
				cmd.ProcessUpdates();
		}
	}

	public class CommandList : IEnumerable
	{
		private CommandManager m_manager;
		private Hashtable m_commands = new Hashtable();
		private ArrayList m_list = new ArrayList();

		internal CommandList(CommandManager manager)
		{
			m_manager = manager;
		}

		public void Add(Command cmd)
		{
			cmd.m_manager = m_manager;
			m_commands.Add(cmd.Name, cmd);
			m_list.Add(cmd);
		}

		/// <summary>
		/// Null for a name that was never added.
		/// </summary>
		public Command this[string name]
		{
			get { return m_commands[name] as Command; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_list.GetEnumerator();
		}
	}
}
