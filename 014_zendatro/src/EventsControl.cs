/*
 * Lists the email templates the driver holds and reports the one picked as a programming event.
 * The list is filled on Load and again whenever the agent raises OnTemplateListChanged. Each fill
 * clears the list, asks the driver for GET_TEMPLATE_LIST and selects the first item, which runs
 * the selection handler, so a pick is reported whenever templates exist. The selection handler is
 * virtual, so a subclass can report the same pick in its own way.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Quasario.Common.Driver;
using Quasario.Designer.Interfaces;

namespace zendatro
{
	/// <summary>
	/// The agent's events for programming: a template's email is sent. The event ID is the
	/// template's ID.
	/// </summary>
	public class EventsControl : UserControl, IEventControl
	{
		protected ListView m_list;
		protected ColumnHeader columnHeader1;
		private readonly Agent m_agent;
		private Container components = null;

		public event EventItemChangedEventHandler EventItemChanged;

		public EventsControl(Agent agent)
		{
			InitializeComponent();
			m_agent = agent;
			m_agent.OnTemplateListChanged += new TemplateChangedHandler(UpdateList);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A new delegate for the same method on the same instance equals the one added, so
				// this removes the subscription; without it the agent would keep calling
				// UpdateList on a disposed control.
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
			this.columnHeader1.Text = "Email Notification Templates";
			this.columnHeader1.Width = 245;
			//
			// EventsControl
			//
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_list);
			this.Name = "EventsControl";
			this.Size = new System.Drawing.Size(248, 296);
			this.Load += new System.EventHandler(this.EventsControl_Load);
			this.ResumeLayout(false);
		}

		private void EventsControl_Load(object sender, EventArgs e)
		{
			UpdateList();
		}

		/// <summary>
		/// Fills the list with the driver's templates (GET_TEMPLATE_LIST: "templates" holding "template"
		/// nodes with "templateid" and "name"), each item's Tag its NavListItem, and selects the first.
		/// </summary>
		private void UpdateList()
		{
			m_list.Items.Clear();
			string templist = m_agent.DataToDriverEx(new DriverCommand("GET_TEMPLATE_LIST").Data);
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
				m_list.Items.Add(item);
			}
			if (m_list.Items.Count > 0)
			{
				m_list.Items[0].Selected = true;
			}
		}

		protected virtual void m_list_SelectedIndexChanged(object sender, EventArgs e)
		{
			// MultiSelect is false, so this runs at most once, and not at all when the selection
			// is cleared.
			foreach (ListViewItem item in m_list.SelectedItems)
			{
				NavigationControl.NavListItem li = (NavigationControl.NavListItem)item.Tag;
				if (EventItemChanged != null)
				{
					EventItemChanged(li.TemplateID, "When Email '" + li.TemplateName + "' is sent");
				}
			}
		}
	}
}
