using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace zendatro
{
	/// <summary>
	/// The agent's commands for programming: send the email of a template the driver keeps. The
	/// command names the template by its ID, so later edits of the template are sent too.
	/// </summary>
	public class CommandsControl : UserControl, ICodeItemControl
	{
		private ListView m_list;
		private ColumnHeader columnHeader1;
		private readonly Agent m_agent;
		private Container components = null;

		public event CodeItemChangedEventHandler CodeItemChanged;

		public CommandsControl(Agent agent)
		{
			InitializeComponent();
			m_agent = agent;
			m_agent.OnTemplateListChanged += new TemplateChangedHandler(UpdateList);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_agent.OnTemplateListChanged -= new TemplateChangedHandler(UpdateList);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			//
			// m_list
			//
			this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_list.FullRowSelect = true;
			this.m_list.HideSelection = false;
			this.m_list.MultiSelect = false;
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(248, 296);
			this.m_list.TabIndex = 0;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
			//
			// columnHeader1
			//
			this.columnHeader1.Text = "Send Email Notification";
			this.columnHeader1.Width = 245;
			//
			// CommandsControl
			//
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_list);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(248, 296);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.ResumeLayout(false);
		}

		private void CommandsControl_Load(object sender, EventArgs e)
		{
			UpdateList();
		}

		private void UpdateList()
		{
			FillTemplates(m_agent, m_list);
		}

		/// <summary>
		/// Fills a list with the driver's templates (GET_TEMPLATE_LIST: "templates" holding "template"
		/// nodes with "templateid" and "name"), each item's Tag its NavListItem, and selects the first.
		/// </summary>
		internal static void FillTemplates(Agent agent, ListView list)
		{
			list.Items.Clear();
			string templist = agent.DataToDriverEx(new DriverCommand("GET_TEMPLATE_LIST").Data);
			if (string.IsNullOrEmpty(templist))
			{
				return;
			}
			XmlDocument templates = new XmlDocument();
			templates.LoadXml(templist);
			foreach (XmlNode template in templates.SelectNodes("templates/template"))
			{
				NavigationControl.NavListItem li = new NavigationControl.NavListItem(template.SelectSingleNode("name").InnerText, Convert.ToInt32(template.SelectSingleNode("templateid").InnerText));
				ListViewItem item = new ListViewItem(li.TemplateName);
				item.Tag = li;
				list.Items.Add(item);
			}
			if (list.Items.Count > 0)
			{
				list.Items[0].Selected = true;
			}
		}

		private void m_list_SelectedIndexChanged(object sender, EventArgs e)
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
