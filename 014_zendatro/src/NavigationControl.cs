/*
 * Shows the list of email templates with Add and Delete buttons, all backed by driver commands
 * sent through the Agent. On Load it asks for GET_TEMPLATE_LIST and rebuilds the list from that
 * XML; each ListViewItem shows a template name and keeps the template's integer ID in its Tag.
 * Selecting an item wraps name and ID in a NavListItem and raises the agent's selection event,
 * while add and delete send ADD_TEMPLATE or DELETE_TEMPLATE, update the list and then raise the
 * agent's list-changed event.
 */
using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario.Client;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Designer.Controls;


namespace zendatro
{
	public class NavigationControl : System.Windows.Forms.UserControl
	{

		#region Class Members

		/// <summary>
		/// The NavListItem class is used to populate ListViewItems with a Display name and a corresponding ID.
		/// </summary>
		public class NavListItem
		{
			public NavListItem( string name, int id )
			{
				m_templatename = name;
				m_templateid = id;
			}

			/// <summary>
			/// Returns the name, so a NavListItem shown as text displays the template name.
			/// </summary>
			public override string ToString()
			{
				return m_templatename;
			}

			public string TemplateName
			{
				get { return m_templatename; }
			}

			public int TemplateID
			{
				get { return m_templateid; }
			}

			private string m_templatename;
			private int m_templateid;
		}

		#endregion

		private Container components = null;
		private GradientPanel				m_subHeader;
		private Button					btnDelete;
		private Button					btnAdd;
		private ListView				lstEmailTemplates;
		private ColumnHeader					columnHeader1;
		/// <summary>
		/// The same agent is handed to each EmailTemplate, NewTemplateForm and ViewControl this
		/// control creates.
		/// </summary>
		private Agent m_agent = null;

		public NavigationControl(Agent agent) : base()
		{
			InitializeComponent();
			m_agent = agent;
		} // End NavigationControl constructor

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		} // End Dispose

		#region Designer Generated Code

		private void InitializeComponent()
		{
            this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstEmailTemplates = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_subHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_subHeader
            // 
            this.m_subHeader.Controls.Add(this.btnDelete);
            this.m_subHeader.Controls.Add(this.btnAdd);
            this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_subHeader.HasBottomBorder = true;
            this.m_subHeader.HasTopBorder = false;
            this.m_subHeader.Location = new System.Drawing.Point(0, 0);
            this.m_subHeader.Name = "m_subHeader";
            this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.DarkStyle;
            this.m_subHeader.Size = new System.Drawing.Size(320, 23);
            this.m_subHeader.TabIndex = 21;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.BackColor = System.Drawing.Color.White;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDelete.Location = new System.Drawing.Point(258, 2);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(48, 21);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete...";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.BackColor = System.Drawing.Color.White;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Location = new System.Drawing.Point(202, 1);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(48, 21);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Add...";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lstEmailTemplates
            // 
            this.lstEmailTemplates.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstEmailTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstEmailTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstEmailTemplates.FullRowSelect = true;
            this.lstEmailTemplates.HideSelection = false;
            this.lstEmailTemplates.LabelEdit = false;
            this.lstEmailTemplates.Location = new System.Drawing.Point(0, 23);
            this.lstEmailTemplates.MultiSelect = false;
            this.lstEmailTemplates.Name = "lstEmailTemplates";
            this.lstEmailTemplates.Size = new System.Drawing.Size(320, 401);
            this.lstEmailTemplates.TabIndex = 0;
            this.lstEmailTemplates.View = System.Windows.Forms.View.Details;
            this.lstEmailTemplates.SelectedIndexChanged += new System.EventHandler(this.lstEmailTemplates_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Email Notification Template Name";
            this.columnHeader1.Width = 247;
            // 
            // NavigationControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lstEmailTemplates);
            this.Controls.Add(this.m_subHeader);
            this.Name = "NavigationControl";
            this.Size = new System.Drawing.Size(320, 424);
            this.Load += new System.EventHandler(this.NavigationControl_Load);
            this.m_subHeader.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Other Events
		private void m_devicesTree_SelectedItemChanged(SystemItem item)
		{
		}
		#endregion

		/// <summary>
		/// Shows the name dialog until it is cancelled or a name is accepted. On OK a fresh
		/// template with only its name set is sent to the driver; the exact reply
		/// "&lt;templateid&gt;0&lt;/templateid&gt;" means the name exists, so a warning shows and
		/// the dialog opens again. An empty reply adds nothing; any other reply is parsed for the
		/// new ID and appended. The list-changed event fires even after a cancel.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			NewTemplateForm newtempform = new NewTemplateForm(m_agent);
			newtempform.Location = new Point(250, 150);
			newtempform.Text = "New Template Name";
			newtempform.AcceptButton = newtempform.buttonCreate;
			bool retry = true;

			while(retry)
			{
				DialogResult response = newtempform.ShowDialog();
				retry = false;

				if(response == DialogResult.OK)
				{
					EmailTemplate newtemp = new EmailTemplate(this.m_agent);
					newtemp.TemplateName = newtempform.TemplateName;
					string addresult = this.AddTemplate(newtemp.TemplateToXml());
					if(addresult.Equals("<templateid>0</templateid>"))
					{
						System.Windows.Forms.MessageBox.Show("Template '" + newtempform.TemplateName + "' already exists!", "Duplicate Template", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						retry = true;
					}
					else if (!addresult.Equals(""))
					{

						XmlDocument xmlDoc = new XmlDocument();
						xmlDoc.LoadXml(addresult);

						string tempid = xmlDoc.SelectSingleNode("//templateid").InnerText;
						NavigationControl.NavListItem retitem =  new NavigationControl.NavListItem(newtempform.TemplateName, Convert.ToInt32(tempid));
						ListViewItem newitem = new ListViewItem(retitem.TemplateName);
						newitem.Tag = retitem.TemplateID;
						lstEmailTemplates.Items.Add(newitem);
					}
				}
				if(lstEmailTemplates.Items.Count > 0)
				{
					// Selects the last item, which raises SelectedIndexChanged; after an add it is
					// the new template, otherwise the item that was already last.
					lstEmailTemplates.Items[lstEmailTemplates.Items.Count -1].Selected = true;
				}
			}
			m_agent.FireTemplateListChanged();
			newtempform.Dispose();
		}

		private string AddTemplate(string xmlTemplate)
		{
			DriverCommand addtemplate = new DriverCommand(0, "ADD_TEMPLATE", "");
			addtemplate.AddStaticParameter("TEMPLATE_XML", "XML", xmlTemplate);
			string response = this.m_agent.DataToDriverEx(addtemplate.Data);

			return response;
		}

		private void lstEmailTemplates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			NavListItem selected;
			foreach(ListViewItem item in this.lstEmailTemplates.SelectedItems)
			{
				// The Tag is read with ToInt32, the same way delete reads it.
				selected = new NavListItem(item.Text, Convert.ToInt32(item.Tag));
				this.m_agent.FireTemplateSelectionChanged(selected);
			}
		}

		/// <summary>
		/// MultiSelect is off, so at most one item is asked about. On Yes the template is deleted
		/// and the whole list is fetched again and rebuilt rather than removing the item locally.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			NavListItem selected;
			foreach(ListViewItem item in this.lstEmailTemplates.SelectedItems)
			{
				selected = new NavListItem(item.Text, Convert.ToInt32( item.Tag ));
				string message = "Delete Email Template? : '" + selected.TemplateName + "'";
				DialogResult result = MessageBox.Show(this, message, "Delete Email Template?" ,MessageBoxButtons.YesNo ,MessageBoxIcon.Question);

				if(result == DialogResult.Yes)
				{
					DeleteTemplate(selected.TemplateID.ToString());
					DriverCommand getTemplateList = new DriverCommand("GET_TEMPLATE_LIST");
					string templist = this.m_agent.DataToDriverEx(getTemplateList.Data);
					PopulateTempList(templist);
				}
			}
			m_agent.FireTemplateListChanged();
		}

		private void DeleteTemplate(string tempID)
		{
			DriverCommand deletetemplate = new DriverCommand(0, "DELETE_TEMPLATE", "");
			deletetemplate.AddStaticParameter("TEMPLATE_ID", "INT", tempID.ToString());
			this.m_agent.DataToDriver(deletetemplate.Data);

		}

		/// <summary>
		/// Clears the list, then fills it from XML whose root element is "templates", one item per
		/// template element with its templateid and name. An empty string, or a root with no
		/// content such as "&lt;templates/&gt;", leaves the list empty and raises the agent's
		/// list-empty event; otherwise the first item is selected.
		/// </summary>
		private void PopulateTempList(string templist)
		{
			ViewControl viewpane = new ViewControl(m_agent);

			this.lstEmailTemplates.Items.Clear();
			if(!templist.Equals(""))
			{
				XmlDocument templates = new XmlDocument();
				templates.LoadXml(templist);
				XmlNode temprootnode = templates.SelectSingleNode("templates");
				if(!temprootnode.InnerXml.Equals("") && !templates.SelectSingleNode("templates").InnerXml.Equals(""))
				{
					XmlNodeList templatenodelist = templates.SelectNodes("//template");
					foreach(XmlNode atemplate in templatenodelist)
					{
						// The ID is stored as an int in the Tag, which the selection and delete
						// handlers read back with Convert.ToInt32.
						int tempid = Convert.ToInt32(atemplate.SelectSingleNode("templateid").InnerText);
						string tempname = atemplate.SelectSingleNode("name").InnerText;
						ListViewItem item = new ListViewItem(tempname);
						item.Tag = tempid;
						lstEmailTemplates.Items.Add(item);
					}
					lstEmailTemplates.Items[0].Selected = true;
				}

				if(lstEmailTemplates.Items.Count > 0)
				{
					viewpane.ViewDisplayEnable();
					lstEmailTemplates.Items[0].Selected = true;
				}
				else
				{
					m_agent.FireListisEmpty();
				}
			}
			else
			{
				m_agent.FireListisEmpty();
			}
		}

		private void NavigationControl_Load(object sender, System.EventArgs e)
		{
			DriverCommand getTemplateList = new DriverCommand("GET_TEMPLATE_LIST");
			string templist = this.m_agent.DataToDriverEx(getTemplateList.Data);
			PopulateTempList(templist);
		}
	}
}
