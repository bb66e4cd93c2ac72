/*
 * A Windows Forms user control that lists two rows for each lighting scene the agent reports, one
 * ON and one OFF, and tags each row with a LightSceneInfo. The list is rebuilt when the control
 * loads and whenever the agent raises SceneListChanged. Selecting a row builds an execute or
 * execute-off driver command for that scene and passes its data, with an undo label, to
 * CodeItemChanged subscribers.
 */
namespace obvevel
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Quasario.Common;
	using Quasario.Common.Driver;
	using Quasario.Designer.Interfaces;

	public class CommandsControl : System.Windows.Forms.UserControl, Quasario.Designer.Interfaces.ICodeItemControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ListView m_list;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private Quasario.Designer.Interfaces.CodeItemChangedEventHandler m_codeItemChanged;
		private readonly Agent m_agent = null;
	    public event Quasario.Designer.Interfaces.CodeItemChangedEventHandler CodeItemChanged
	    {
	        add
	        {
	            lock (this) { m_codeItemChanged += value; }
	        }
	        remove
	        {
	            lock (this) { m_codeItemChanged -= value; }
	        }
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
			this.m_list.Location = new System.Drawing.Point(0, 0);
			this.m_list.MultiSelect = false;
			this.m_list.Name = "m_list";
			this.m_list.Size = new System.Drawing.Size(384, 184);
			this.m_list.TabIndex = 2;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Lighting Scenes";
			this.columnHeader1.Width = 256;
			// 
			// CommandsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_list);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(384, 184);
			this.DockChanged += new System.EventHandler(this.CommandsControl_DockChanged);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.ResumeLayout(false);

		}

		public CommandsControl(Agent agent)
		{
			InitializeComponent();

			m_agent = agent;
			// The agent must not be null, since it is used at once; this subscription is removed
			// in Dispose.
			m_agent.SceneListChanged += new SceneListChangedHandler(OnSceneListChanged);
		}

		protected override void Dispose(bool disposing)
		{
			// The handler is removed whether or not disposing is true, so the agent's event no
			// longer holds a reference to this control.
			m_agent.SceneListChanged -= new SceneListChangedHandler(OnSceneListChanged);
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

		}

		private void CommandChanged(LightSceneInfo sceneInfo)
		{
			DriverCommand cmd;
			if (sceneInfo.m_action == LightSceneInfo.SceneAction.ON)
				cmd = m_agent.MakeExecuteScene(sceneInfo.m_sceneId);
			else
				cmd = m_agent.MakeExecuteOffScene(sceneInfo.m_sceneId);

			// The command is stamped with the scene id as owner and "agent" as owner type before
			// its data is handed on.
			cmd.OwnerId = sceneInfo.m_sceneId;
			cmd.OwnerType = "agent";
			string nameForUndo = string.Format("Execute scene '{0}'", sceneInfo.m_text);
			// Nothing is raised when there are no subscribers.
			if (null != m_codeItemChanged)
				m_codeItemChanged(CodeItemType.COMMAND, nameForUndo, cmd.Data);
		}

		#region Event Handlers
		public void CommandsControl_Load(object sender, System.EventArgs e)
		{
			OnSceneListChanged();
		}
		#endregion Event Handlers

		private void AddItem(int id, string text, LightSceneInfo.SceneAction action)
		{
			ListViewItem item = new ListViewItem(text);
			LightSceneInfo data = new LightSceneInfo(id, action, text);
			item.Tag = data;
			m_list.Items.Add(item);
		}

		private void OnSceneListChanged()
		{
			// Clearing first stops repeated refreshes from duplicating rows; for example, a scene
			// named Hall with id 3 gives the rows "Hall - ON" and "Hall - OFF", both carrying id
			// 3.
			m_list.Items.Clear();
			System.Collections.Generic.List<LightingScene> sceneList = m_agent.GetSceneList();
			foreach(LightingScene scene in sceneList)
			{
				AddItem(scene.SceneId, scene.Name + " - ON", LightSceneInfo.SceneAction.ON);
				AddItem(scene.SceneId, scene.Name + " - OFF", LightSceneInfo.SceneAction.OFF);
			}
		}

		private LightSceneInfo GetSelectedItem()
		{
			// MultiSelect is off, so at most one item is selected and the first one is the
			// selection.
			if (m_list.SelectedItems.Count == 0)
				return null;
			LightSceneInfo sceneInfo = (LightSceneInfo)m_list.SelectedItems[0].Tag;
			return sceneInfo;
		}

		private void m_list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LightSceneInfo sceneInfo = GetSelectedItem();
			// SelectedIndexChanged also fires when the selection is cleared, and this check skips
			// that case.
			if (sceneInfo != null)
				CommandChanged(sceneInfo);
		}

		private void CommandsControl_DockChanged(object sender, System.EventArgs e)
		{
			// Setting Dock raises DockChanged again, and this check ends that second call.
			if (Dock != DockStyle.Fill)
			{
				Dock = DockStyle.Fill;
			}
		}
	}
}
