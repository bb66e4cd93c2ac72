/*
 * Lists media scenes in a single-select list and lets the user create, copy and delete them,
 * turning each action into a driver command sent through the shared Agent. The list is rebuilt
 * through m_agent.BuildList. Notifications go back out through the Agent: enable-save,
 * items-changed, list-empty and selected-item-changed. The constructor also subscribes to the
 * Agent's scene events, so get, modify, activate and deactivate requests raised there are answered
 * here by building a DriverCommand; Dispose removes those subscriptions. Each row's Text is the
 * scene name and its Tag holds the scene ID, which is read back with Convert.ToInt16.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using Quasario.Common.Driver;
using Quasario.Designer.Controls;

namespace fenbenex
{
	public class NavigationControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Pairs a scene name with its scene ID and is passed out through FireSelectedItemChanged;
		/// ToString returns the name, so the item shows as the name wherever it is rendered as
		/// text.
		/// </summary>
		public class NavListItem
		{
			private string m_Text;
			private int m_SceneID;

			public NavListItem(string name, int id)
			{
				m_Text = name;
				m_SceneID = id;
			}

			public override string ToString()
			{
				return this.Text;
			}

			public string Text
			{
				get { return m_Text; }
			}

			public int SceneID
			{
				get { return m_SceneID; }
			}
		}

		#region variables
		private System.Windows.Forms.ColumnHeader columnHeader1;

		private System.ComponentModel.Container components = null;
		private Quasario.Designer.Controls.GradientPanel gradientPanel1;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonDuplicate;
		private System.Windows.Forms.Button buttonDeleteScene;
		/// <summary>
		/// Shared channel to the driver and to the rest of the designer; every command and
		/// notification in this control goes through it.
		/// </summary>
		private readonly Agent m_agent = null;
		private System.Windows.Forms.ListView m_list;
		/// <summary>
		/// ID of the row last examined by the delete handler, which is the only place that writes
		/// it.
		/// </summary>
		private int m_CurrSceneID;
		#endregion variables


		#region constructor/destructor
		/// <summary>
		/// The agent must not be null; the four handlers subscribed here are removed again in
		/// Dispose.
		/// </summary>
		public NavigationControl(Agent agent)
		{
			InitializeComponent();
			m_agent = agent;
			m_agent.GetScene += new NavGetScene(this.GetScene);
			m_agent.ModifyScene += new NavModifyScene(this.ModifyScene);
			m_agent.ActivateScene += new NavActivateScene(this.ActivateScene);
			m_agent.DeactivateScene += new NavDeactivateScene(this.DeactivateScene);
		}

		protected override void Dispose( bool disposing )
		{
			// Removing a newly built delegate works because delegates with the same target and
			// method compare equal, so this drops the Agent's references to this control.
			m_list.SelectedIndexChanged -= new System.EventHandler(this.m_list_SelectedIndexChanged);
			m_agent.GetScene -= new NavGetScene(this.GetScene);
			m_agent.ModifyScene -= new NavModifyScene(this.ModifyScene);
			m_agent.ActivateScene -= new NavActivateScene(this.ActivateScene);
			m_agent.DeactivateScene -= new NavDeactivateScene(this.DeactivateScene);

			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion constructor/destructor

		#region Component Designer generated code
		/// <summary>
		/// Lays out a header panel with New, Copy and Delete buttons above a single-column details
		/// list; the list allows one selection with full-row select, and its MouseUp and
		/// SelectedIndexChanged handlers drive button state and selection notifications.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonNew = new System.Windows.Forms.Button();
			this.m_list = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
			this.buttonDuplicate = new System.Windows.Forms.Button();
			this.buttonDeleteScene = new System.Windows.Forms.Button();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonNew
			// 
			this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonNew.Location = new System.Drawing.Point(112, 2);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(48, 19);
			this.buttonNew.TabIndex = 0;
			this.buttonNew.Text = "New...";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// m_list
			// 
			this.m_list.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader1});
			this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_list.FullRowSelect = true;
			this.m_list.HideSelection = false;
			this.m_list.LabelEdit = false;
			this.m_list.Location = new System.Drawing.Point(0, 23);
			this.m_list.MultiSelect = false;
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(256, 233);
			this.m_list.TabIndex = 1;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_list_MouseUp);
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 234;
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.Controls.Add(this.buttonDuplicate);
			this.gradientPanel1.Controls.Add(this.buttonDeleteScene);
			this.gradientPanel1.Controls.Add(this.buttonNew);
			this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gradientPanel1.HasBottomBorder = true;
			this.gradientPanel1.HasTopBorder = false;
			this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.SilverToWhite;
			this.gradientPanel1.Size = new System.Drawing.Size(256, 23);
			this.gradientPanel1.TabIndex = 2;
			this.gradientPanel1.Text = "Media Scenes";
			// 
			// buttonDuplicate
			// 
			this.buttonDuplicate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDuplicate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonDuplicate.Location = new System.Drawing.Point(160, 2);
			this.buttonDuplicate.Name = "buttonDuplicate";
			this.buttonDuplicate.Size = new System.Drawing.Size(48, 19);
			this.buttonDuplicate.TabIndex = 2;
			this.buttonDuplicate.Text = "Copy";
			this.buttonDuplicate.Click += new System.EventHandler(this.buttonDuplicate_Click);
			// 
			// buttonDeleteScene
			// 
			this.buttonDeleteScene.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDeleteScene.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonDeleteScene.Location = new System.Drawing.Point(208, 2);
			this.buttonDeleteScene.Name = "buttonDeleteScene";
			this.buttonDeleteScene.Size = new System.Drawing.Size(48, 19);
			this.buttonDeleteScene.TabIndex = 1;
			this.buttonDeleteScene.Text = "Delete";
			this.buttonDeleteScene.Click += new System.EventHandler(this.buttonDeleteScene_Click);
			// 
			// NavigationControl
			// 
			this.Controls.Add(this.m_list);
			this.Controls.Add(this.gradientPanel1);
			this.Name = "NavigationControl";
			this.Size = new System.Drawing.Size(256, 256);
			this.Load += new System.EventHandler(this.NavigationControl_Load);
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		#region event handlers
		/// <summary>
		/// Builds the list with the extra true argument, used only on first load, then sets button
		/// state from the row count.
		/// </summary>
		public void NavigationControl_Load(object sender, System.EventArgs e)
		{
			m_agent.BuildList(m_list,true);
			disenStatus();
		}
	
		/// <summary>
		/// Loops on the name dialog until the user cancels or the driver accepts the name; a
		/// rejected name shows a warning and reopens the same dialog. The save and items-changed
		/// notifications fire after the loop even when the dialog was cancelled.
		/// </summary>
		public void buttonNew_Click(object sender, System.EventArgs e)
		{
			//First we show a form asking for a name for the new scene
			NewSceneForm dialog = new NewSceneForm(m_agent);
			dialog.Location = new Point(250,150);
			dialog.Text = "New Scene Name";
			dialog.AcceptButton = dialog.buttonCreate;
			bool retry;
			do
			{
				DialogResult guiCommand = dialog.ShowDialog();
				retry = false;

				if (guiCommand == DialogResult.OK) 
				{
					string xmlScene;
					// The name is XML-escaped so characters such as < or & cannot break the scene
					// document, e.g. A&B gives <scene><name>A&amp;B</name></scene>.
					xmlScene = "<scene><name>" + System.Security.SecurityElement.Escape(dialog.SceneName) + "</name></scene>";
					//add the new scene, if it returns 0 that means there is already a scene with that name
					if (!AddScene(xmlScene))
					{
						MessageBox.Show("Media scene '" + dialog.SceneName + "'already exists!", "Duplicate Scene", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						retry = true;
					}
					else
					{
						//add the new scenes to the list
						m_agent.BuildList(m_list);
						disenStatus();
					}			
					// Selects the last row, which is the new scene only if BuildList places it
					// last.
					if(m_list.Items.Count > 0)
					{
						//show newly added item as the selected item
						m_list.Items[m_list.Items.Count-1].Selected=true;
					}
				}
			} while(retry);
			dialog.Dispose();

			m_agent.FireEnableSave();
			m_agent.FireItemsChanged();
		}		

		/// <summary>
		/// For each selected row (at most one, as MultiSelect is off) fetches its scene XML, asks
		/// for a new name and adds a copy; afterwards the list is rebuilt and the last row
		/// selected.
		/// </summary>
		private void buttonDuplicate_Click(object sender, System.EventArgs e)
		{
			m_agent.FireEnableSave();
			if(m_list.Items.Count>0)
			{
				foreach (ListViewItem myItem in m_list.SelectedItems)
				{
					// Convert.ToInt16 throws OverflowException for a Tag outside -32768..32767.
					NavListItem myNavListItem = new NavListItem(myItem.Text, Convert.ToInt16(myItem.Tag));
					if(myItem.Selected)
					{
						string scene = m_agent.FireGetScene(myNavListItem.SceneID);						
						NewSceneForm dialog = new NewSceneForm(m_agent);
						dialog.Text = "Duplicate Scene Name";
						dialog.AcceptButton = dialog.buttonCreate;

						bool retry;
						do
						{
							retry = false;
							try
							{
								DialogResult guiCommand = dialog.ShowDialog();
								if (guiCommand == DialogResult.OK) 
								{
									//take scene data and re-name and re-ID it
									XmlDocument xmlDocument = new XmlDocument();
									xmlDocument.LoadXml(scene);
									String sceneid = xmlDocument.SelectSingleNode("//sceneid").InnerText;
									String scenename = xmlDocument.SelectSingleNode("//name").InnerText;
									string xmlScene = scene;
									// Plain string replacement on the raw XML: with new name Hall
									// 2, <sceneid>7</sceneid>…<name>Hall</name> becomes
									// <sceneid>0</sceneid>…<name>Hall 2</name>, so the copy is
									// added under ID 0.
									xmlScene = xmlScene.Replace("<sceneid>" + sceneid + "</sceneid>", "<sceneid>0</sceneid>");
									xmlScene = xmlScene.Replace("<name>" + scenename + "</name>", "<name>" + System.Security.SecurityElement.Escape(dialog.SceneName) + "</name>");

									//add the new scene, if it returns 0 that means there is already a scene with that name
									if (!AddScene(xmlScene))
									{
										MessageBox.Show(this, "Lighting scene '" + dialog.SceneName + "' already exists!", "Duplicate Scene", MessageBoxButtons.OK, MessageBoxIcon.Error);
										retry = true;
									}

								}
							}
							catch(Exception ex)
							{
								// Failures such as malformed XML, or a missing sceneid or name
								// node making SelectSingleNode return null, are shown as a
								// message; retry stays false, so the loop ends.
								MessageBox.Show(ex.Message.ToString());
							}
						} while(retry);

						dialog.Dispose();

					}
				}
			}
			else if(m_list.Items.Count>0)
			{
				MessageBox.Show(this, "Please select the scene to be duplicated", "Select Scene", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			//add the new scenes to the list
			m_agent.BuildList(m_list);
			disenStatus();
			if(m_list.Items.Count>0)
			{
				//show newly added item as the selected item
				m_list.Items[m_list.Items.Count-1].Selected=true;
			}
			m_agent.FireEnableSave();
			m_agent.FireItemsChanged();
		}
		
		/// <summary>
		/// For each selected row with a positive scene ID, asks for confirmation, sends
		/// DELETE_SCENE and rebuilds the list, then either reports the list empty or selects the
		/// first row.
		/// </summary>
		private void buttonDeleteScene_Click(object sender, System.EventArgs e)
		{
			if(m_list.SelectedItems!=null)
			{
				int originalCount = m_list.Items.Count;
				if (originalCount>0)
				{
					foreach (ListViewItem listViewItem in m_list.Items)	
					{
						NavListItem myNavListItem = new NavListItem(listViewItem.Text, Convert.ToInt16(listViewItem.Tag));
						if(listViewItem.Selected)
						{			
							m_CurrSceneID = myNavListItem.SceneID;			
							// Only positive IDs are deletable; rows with ID 0 or less are skipped
							// without a prompt.
							if (m_CurrSceneID > 0)
							{
								string strDelete = "Delete the media scene: '" + myNavListItem.Text + "'?";      
								DialogResult result = MessageBox.Show(this, strDelete, "Delete Scene?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								if (result == DialogResult.Yes)
								{
									this.DeleteScene(myNavListItem.SceneID.ToString()); //send driverCommand
									m_agent.BuildList(m_list);
										// originalCount is the count before deletion, so 1 means
										// the last scene was removed: the list is now empty,
										// FireListEmpty is raised and the buttons are disabled.
										if(originalCount==1)
										{
											m_agent.FireListEmpty();
											disenStatus();
										}
										else 
										{
											//display the first scene (after the initial fist scene has been deleted)
											m_list.Items[0].Selected=true;
										}
									m_agent.FireItemsChanged();
								}
							}
						}
					}
				}
			}	
			else if(m_list.Items.Count>0)
			{
				MessageBox.Show(this, "Please select the scene to be deleted", "Select Scene", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}	
		#endregion event handlers
	
		#region misc
		/// <summary>
		/// Enables Copy and Delete only when the list holds at least one row; New stays enabled.
		/// </summary>
		public void disenStatus()
		{
			buttonDuplicate.Enabled = (m_list.Items.Count > 0);
			buttonDeleteScene.Enabled = (m_list.Items.Count > 0);
		}
		#endregion misc

		#region driver communication
		/// <summary>
		/// Answers the Agent's GetScene event by sending GET_SCENE with the ID and returning the
		/// driver's reply unchanged; DataToDriverEx gives that reply, while the one-way commands
		/// below use DataToDriver.
		/// </summary>
		public string GetScene(int id)
		{
			DriverCommand command = new DriverCommand(0, "GET_SCENE", "");
			command.AddStaticParameter("SCENE_ID", "INT", id.ToString());
			string sceneResult = m_agent.DataToDriverEx(command.Data);
			return sceneResult;
		}

		/// <summary>
		/// Sends the whole scene XML for the given ID; no reply is read.
		/// </summary>
		public void ModifyScene(int id, string xmlScene)
		{
			DriverCommand command = new DriverCommand(0, "MODIFY_SCENE", "");
			command.AddStaticParameter("SCENE_ID", "INT", id.ToString());
			command.AddStaticParameter("SCENE_XML", "XML", xmlScene);
			m_agent.DataToDriver(command.Data);
		}

		public void DeleteScene(string id)
		{
			DriverCommand command = new DriverCommand(0, "DELETE_SCENE", "");
			command.AddStaticParameter("SCENE_ID", "INT", id);
			m_agent.DataToDriver(command.Data);
		}

		/// <summary>
		/// Returns false only when the reply is exactly &lt;sceneid&gt;0&lt;/sceneid&gt;, which the
		/// callers treat as a duplicate name; any other reply, including an empty one, counts as
		/// success.
		/// </summary>
		public bool AddScene(string xmlScene)
		{
			DriverCommand command = new DriverCommand(0, "ADD_SCENE", "");
			command.AddStaticParameter("SCENE_XML", "XML", xmlScene);
			string sceneResult = m_agent.DataToDriverEx(command.Data);
			return sceneResult != "<sceneid>0</sceneid>";
		}

		/// <summary>
		/// Activate and deactivate differ only in command name; both answer Agent events and send
		/// the ID alone.
		/// </summary>
		public void ActivateScene(int id)
		{
			DriverCommand command = new DriverCommand(0, "ACTIVATE_SCENE", "");
			command.AddStaticParameter("SCENE_ID", "INT", id.ToString());
			m_agent.DataToDriver(command.Data);
		}

		public void DeactivateScene(int id)
		{
			DriverCommand command = new DriverCommand(0, "DEACTIVATE_SCENE", "");
			command.AddStaticParameter("SCENE_ID", "INT", id.ToString());
			m_agent.DataToDriver(command.Data);
		}
		#endregion driver communication

		#region listview communication
		/// <summary>
		/// With MultiSelect off this loop runs at most once, and when the selection is empty, as
		/// can happen between selecting two rows, nothing is raised.
		/// </summary>
		private void m_list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			foreach (ListViewItem myItem in m_list.SelectedItems)
			{
				NavListItem myNavListItem = new NavListItem(myItem.Text, Convert.ToInt16(myItem.Tag));
				m_agent.FireSelectedItemChanged(myNavListItem);
			}
		}

		/// <summary>
		/// Returns true, after showing an error, when the trimmed name equals the text of any row
		/// other than the selected one; the selected row is skipped so a row may keep its own name.
		/// </summary>
		private bool DuplicateName(string NewEditedName)
		{
			string editedText = NewEditedName.Trim();
			if ((editedText != null) || (editedText != ""))
			{
				foreach (ListViewItem listViewItem in m_list.Items)	
				{
					NavListItem myNavListItem = new NavListItem(listViewItem.Text, Convert.ToInt16(listViewItem.Tag));
					if (!listViewItem.Selected && listViewItem.Text == editedText)
					{
						MessageBox.Show(this, "Media scene '" + editedText + "' already exists!", "Duplicate Scene", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return true;
					}
				}
			}
			return false;
		}
		#endregion listview events

		/// <summary>
		/// Enables Copy and Delete only while a row is selected, so clicking empty space below the
		/// rows disables them.
		/// </summary>
		private void m_list_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			buttonDeleteScene.Enabled = buttonDuplicate.Enabled = (m_list.SelectedItems.Count > 0);
		}
	}
}
