/*
 * Shows the agent's lighting scenes as a single-column list of events and reports the selected one
 * to listeners through EventItemChanged. Each scene yields two rows, ON and OFF, and each row's
 * Tag holds its event id. The list is rebuilt on Load and whenever the agent raises
 * SceneListChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quasario.Common;
using Quasario.Designer.Interfaces;

namespace obvevel
{
	public class EventsControl : UserControl, IEventControl
	{
		//
		// Events
		//
		public event EventItemChangedEventHandler EventItemChanged;

		public delegate void formclose();

		//
		// Private Member Variables.
		//

		// Controls
		private ListView m_list;
		private ColumnHeader columnHeader1;

		// Misc
		private readonly Agent m_agent;
		private System.ComponentModel.Container components = null;
	
		public EventsControl(Agent agent)
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(  ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.DoubleBuffer, true);

			InitializeComponent();

			m_agent = agent;
			m_agent.SceneListChanged += new SceneListChangedHandler(OnSceneListChanged);

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Unhooking here stops the agent from calling back into a disposed control.
				m_agent.SceneListChanged -= new SceneListChangedHandler(OnSceneListChanged);

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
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
			this.m_list.Size = new System.Drawing.Size(248, 296);
			this.m_list.TabIndex = 2;
			this.m_list.View = System.Windows.Forms.View.Details;
			this.m_list.SelectedIndexChanged += new System.EventHandler(this.m_list_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Lighting Scenes";
			this.columnHeader1.Width = 245;
			// 
			// EventsControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_list);
			this.Name = "EventsControl";
			this.Size = new System.Drawing.Size(248, 296);
			this.DockChanged += new System.EventHandler(this.EventsControl_DockChanged);
			this.Load += new System.EventHandler(this.EventsControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public void EventsControl_Load(object sender, System.EventArgs e)
		{
			OnSceneListChanged();
		}		

		private void AddItem(int id, string name)
		{
			ListViewItem item = new ListViewItem(name);
			item.Tag = id;
			m_list.Items.Add(item);
		}

		private void OnSceneListChanged()
		{
			// Clearing first makes each refresh a full rebuild, so rows are not duplicated.
			m_list.Items.Clear();
			foreach (LightingScene scene in m_agent.GetSceneList())
			{
				AddItem(scene.SceneId, scene.Name + " - ON");
				// The OFF id is the scene id plus this offset. For example, scene 5 gives
				// 268435461, which keeps it distinct from the ON id 5.
				AddItem(scene.SceneId + 268435456, scene.Name + " - OFF");
			}

			// Selecting the first row raises SelectedIndexChanged, so listeners get an initial
			// event after each rebuild.
			if (m_list.Items.Count > 0)
				m_list.Items[0].Selected = true;
		}

		private void m_list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(EventItemChanged != null)
			{
				foreach(ListViewItem item in m_list.SelectedItems)
				{
					// MultiSelect is off, so this loop fires at most once.
					EventItemChanged(Convert.ToInt32(item.Tag), "When lighting scene '" + item.Text + "' executes");
				}
			}
		}

		private void EventsControl_DockChanged(object sender, System.EventArgs e)
		{
			// Setting Dock raises DockChanged again, but the check ends that second call.
			if (this.Dock != DockStyle.Fill)
				this.Dock = DockStyle.Fill;
		}
	}
}
