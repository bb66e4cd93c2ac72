#region Using directives

using System;
using System.Windows.Forms;
using Quasario.Designer.Interfaces;
using Quasario.Common.Driver;

#endregion

namespace prirador
{
	/// <summary>
	/// The announcements list of EventsControl; the one selected is the command that executes it.
	/// </summary>
	public class CommandsControl : EventsControl, ICodeItemControl
	{
		/// <summary>
		/// Called when the selected command changes.
		/// </summary>
		public event CodeItemChangedEventHandler CodeItemChanged;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="agent">An instance of the agent.</param>
		public CommandsControl( Agent agent ) : base( agent )
		{
			this.Name = "CommandsControl";
		}
		
		/// <summary>
		/// Called when the selected index of the list (the sender) changes.
		/// </summary>
		protected override void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( CodeItemChanged != null )
			{
				foreach( ListViewItem item in ((ListView)sender).SelectedItems )
				{
					Announcement item_announcement = item.Tag as Announcement;
					DriverCommand command = new DriverCommand("execute_announcement");
					command.AddStaticParameter("id", item_announcement.ID);
					CodeItemChanged( CodeItemType.Command, "Execute Announcement '" + item_announcement.Name + "'", command.Data );
				}
			}
		}
	}
}
