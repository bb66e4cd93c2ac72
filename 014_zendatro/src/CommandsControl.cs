using System;
using System.Windows.Forms;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace zendatro
{
	/// <summary>
	/// The agent's commands for programming: send the email of a template the driver keeps. The
	/// command names the template by its ID, so later edits of the template are sent too.
	/// </summary>
	public class CommandsControl : EventsControl, ICodeItemControl
	{
		public event CodeItemChangedEventHandler CodeItemChanged;

		public CommandsControl(Agent agent) : base(agent)
		{
			this.columnHeader1.Text = "Send Email Notification";
			this.Name = "CommandsControl";
		}

		protected override void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			foreach (ListViewItem item in m_list.SelectedItems)
			{
				NavigationControl.NavListItem li = (NavigationControl.NavListItem)item.Tag;
				DriverCommand sendEmail = new DriverCommand("SEND_EMAIL");
				sendEmail.AddStaticParameter("TEMPLATE_ID", "INT", li.TemplateID.ToString());
				if (CodeItemChanged != null)
				{
					CodeItemChanged(CodeItemType.Command, "Send Email '" + li.TemplateName + "'", sendEmail.Data);
				}
			}
		}
	}
}
