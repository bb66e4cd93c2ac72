/*
 * Shows and edits one scene's volume settings: a discrete-volume flag, an initial volume and a
 * current volume, each on a 0 to 100 track bar. The owner pushes values in through the
 * HasDiscreteVolume, InitialVolume, CurrentVolume and IsActive setters, which keep the stored
 * fields and the track bars and spin boxes in step. User changes go the other way as
 * SET_SCENE_DISCRETE, SET_INITIAL_VOLUME and SET_CURRENT_VOLUME driver commands for the scene the
 * ViewControl reports as current.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quasario.Common.Driver;

namespace fenbenex
{
	public class ScenePropertiesControl : System.Windows.Forms.UserControl
	{
		#region variables
		/// <summary>
		/// Supplies CurrentSceneID, the scene every command here targets.
		/// </summary>
		private readonly ViewControl m_viewControl;
		private readonly Agent m_agent;

		private System.Windows.Forms.Panel SceneProperties_panel;
		private System.Windows.Forms.CheckBox DiscreteVolume_checkBox;
		private System.Windows.Forms.Label InitialVolume_label;
		private System.Windows.Forms.Label CurrentVolume_label;
		public System.Windows.Forms.NumericUpDown CurrentVolume_numericUpDown;
		private System.Windows.Forms.TrackBar CurrentVolume_trackBar;
		public System.Windows.Forms.NumericUpDown InitialVolume_numericUpDown;
		private System.Windows.Forms.TrackBar InitialVolume_trackBar;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The stored values survive while the controls show 0, so re-enabling discrete volume or
		/// activity restores what is displayed.
		/// </summary>
		private bool m_HasDiscreteVolume = false;
		private int m_InitialVolume = 0;
		private int m_CurrentVolume = 0;
		private bool m_IsActive = false;
     
		#endregion variables

		#region constructor/destructor
		//construct it...
		public ScenePropertiesControl(ViewControl viewControl, Agent agent)
		{
			InitializeComponent();
			
			m_viewControl = viewControl;
			m_agent = agent;
		}

		//dispose of all resources, if needed, or have them done automatically...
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
		}
		#endregion

		#region control creation
		private void InitializeComponent()
		{
			this.SceneProperties_panel = new System.Windows.Forms.Panel();
			this.CurrentVolume_label = new System.Windows.Forms.Label();
			this.InitialVolume_label = new System.Windows.Forms.Label();
			this.CurrentVolume_numericUpDown = new System.Windows.Forms.NumericUpDown();
			this.CurrentVolume_trackBar = new System.Windows.Forms.TrackBar();
			this.InitialVolume_numericUpDown = new System.Windows.Forms.NumericUpDown();
			this.InitialVolume_trackBar = new System.Windows.Forms.TrackBar();
			this.DiscreteVolume_checkBox = new System.Windows.Forms.CheckBox();
			this.SceneProperties_panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CurrentVolume_numericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CurrentVolume_trackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InitialVolume_numericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.InitialVolume_trackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// SceneProperties_panel
			// 
			this.SceneProperties_panel.BackColor = System.Drawing.Color.White;
			this.SceneProperties_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SceneProperties_panel.Controls.Add(this.CurrentVolume_label);
			this.SceneProperties_panel.Controls.Add(this.InitialVolume_label);
			this.SceneProperties_panel.Controls.Add(this.CurrentVolume_numericUpDown);
			this.SceneProperties_panel.Controls.Add(this.CurrentVolume_trackBar);
			this.SceneProperties_panel.Controls.Add(this.InitialVolume_numericUpDown);
			this.SceneProperties_panel.Controls.Add(this.InitialVolume_trackBar);
			this.SceneProperties_panel.Controls.Add(this.DiscreteVolume_checkBox);
			this.SceneProperties_panel.Location = new System.Drawing.Point(0, 0);
			this.SceneProperties_panel.Name = "SceneProperties_panel";
			this.SceneProperties_panel.Size = new System.Drawing.Size(136, 232);
			this.SceneProperties_panel.TabIndex = 0;
			// 
			// CurrentVolume_label
			// 
			this.CurrentVolume_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CurrentVolume_label.Location = new System.Drawing.Point(72, 48);
			this.CurrentVolume_label.Name = "CurrentVolume_label";
			this.CurrentVolume_label.Size = new System.Drawing.Size(48, 32);
			this.CurrentVolume_label.TabIndex = 34;
			this.CurrentVolume_label.Text = "Current Volume";
			// 
			// InitialVolume_label
			// 
			this.InitialVolume_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.InitialVolume_label.Location = new System.Drawing.Point(16, 48);
			this.InitialVolume_label.Name = "InitialVolume_label";
			this.InitialVolume_label.Size = new System.Drawing.Size(48, 32);
			this.InitialVolume_label.TabIndex = 33;
			this.InitialVolume_label.Text = "Initial Volume";
			// 
			// CurrentVolume_numericUpDown
			// 
			this.CurrentVolume_numericUpDown.Increment = new System.Decimal(new int[] {
																						   4,
																						   0,
																						   0,
																						   0});
			this.CurrentVolume_numericUpDown.Location = new System.Drawing.Point(72, 200);
			this.CurrentVolume_numericUpDown.Name = "CurrentVolume_numericUpDown";
			this.CurrentVolume_numericUpDown.Size = new System.Drawing.Size(56, 20);
			this.CurrentVolume_numericUpDown.TabIndex = 32;
			this.CurrentVolume_numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.CurrentVolume_numericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CurrentVolume_numericUpDown_MouseUp);
			// 
			// CurrentVolume_trackBar
			// 
			this.CurrentVolume_trackBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CurrentVolume_trackBar.Cursor = System.Windows.Forms.Cursors.Hand;
			this.CurrentVolume_trackBar.LargeChange = 100;
			this.CurrentVolume_trackBar.Location = new System.Drawing.Point(72, 88);
			this.CurrentVolume_trackBar.Maximum = 100;
			this.CurrentVolume_trackBar.Name = "CurrentVolume_trackBar";
			this.CurrentVolume_trackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.CurrentVolume_trackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.CurrentVolume_trackBar.Size = new System.Drawing.Size(45, 112);
			this.CurrentVolume_trackBar.SmallChange = 0;
			this.CurrentVolume_trackBar.TabIndex = 31;
			this.CurrentVolume_trackBar.TabStop = false;
			this.CurrentVolume_trackBar.Tag = "";
			this.CurrentVolume_trackBar.TickFrequency = 10;
			this.CurrentVolume_trackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.CurrentVolume_trackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CurrentVolume_trackBar_MouseUp);
			// 
			// InitialVolume_numericUpDown
			// 
			this.InitialVolume_numericUpDown.Increment = new System.Decimal(new int[] {
																						  4,
																						  0,
																						  0,
																						  0});
			this.InitialVolume_numericUpDown.Location = new System.Drawing.Point(8, 200);
			this.InitialVolume_numericUpDown.Name = "InitialVolume_numericUpDown";
			this.InitialVolume_numericUpDown.Size = new System.Drawing.Size(56, 20);
			this.InitialVolume_numericUpDown.TabIndex = 29;
			this.InitialVolume_numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.InitialVolume_numericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InitialVolume_numericUpDown_MouseUp);
			// 
			// InitialVolume_trackBar
			// 
			this.InitialVolume_trackBar.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.InitialVolume_trackBar.Cursor = System.Windows.Forms.Cursors.Hand;
			this.InitialVolume_trackBar.LargeChange = 100;
			this.InitialVolume_trackBar.Location = new System.Drawing.Point(8, 88);
			this.InitialVolume_trackBar.Maximum = 100;
			this.InitialVolume_trackBar.Name = "InitialVolume_trackBar";
			this.InitialVolume_trackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.InitialVolume_trackBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.InitialVolume_trackBar.Size = new System.Drawing.Size(45, 112);
			this.InitialVolume_trackBar.SmallChange = 0;
			this.InitialVolume_trackBar.TabIndex = 28;
			this.InitialVolume_trackBar.TabStop = false;
			this.InitialVolume_trackBar.Tag = "";
			this.InitialVolume_trackBar.TickFrequency = 10;
			this.InitialVolume_trackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.InitialVolume_trackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InitialVolume_trackBar_MouseUp);
			this.InitialVolume_trackBar.Scroll += new System.EventHandler(this.InitialVolume_trackBar_Scroll);
			// 
			// DiscreteVolume_checkBox
			// 
			this.DiscreteVolume_checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DiscreteVolume_checkBox.Location = new System.Drawing.Point(24, 8);
			this.DiscreteVolume_checkBox.Name = "DiscreteVolume_checkBox";
			this.DiscreteVolume_checkBox.Size = new System.Drawing.Size(80, 32);
			this.DiscreteVolume_checkBox.TabIndex = 0;
			this.DiscreteVolume_checkBox.Text = "Discrete Volume";
			this.DiscreteVolume_checkBox.Click += new System.EventHandler(this.DiscreteVolume_checkBox_Click);
			// 
			// ScenePropertiesControl
			// 
			this.Controls.Add(this.SceneProperties_panel);
			this.Name = "ScenePropertiesControl";
			this.Size = new System.Drawing.Size(136, 232);
			this.SceneProperties_panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CurrentVolume_numericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CurrentVolume_trackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InitialVolume_numericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.InitialVolume_trackBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion control creation

		#region event handlers
		/// <summary>
		/// Sends the checkbox state as True or False (bool.ToString) for the current scene; the
		/// reply is not read.
		/// </summary>
		private void DiscreteVolume_checkBox_Click(object sender, System.EventArgs e)
		{
			DriverCommand command = new DriverCommand(0, "SET_SCENE_DISCRETE", "");
			command.AddStaticParameter("SCENE_ID", "INT", m_viewControl.CurrentSceneID.ToString());
			command.AddStaticParameter("DISCRETE_VALUE", "BOOLEAN", DiscreteVolume_checkBox.Checked.ToString());
			m_agent.DataToDriverEx(command.Data);
		}

		/// <summary>
		/// Mirrors the track bar into the spin box while dragging; the driver is updated only on
		/// mouse release.
		/// </summary>
		private void InitialVolume_trackBar_Scroll(object sender, System.EventArgs e)
		{
			InitialVolume_numericUpDown.Value = InitialVolume_trackBar.Value;
		}

		/// <summary>
		/// Volumes are sent when the mouse button is released over the track bar or spin box.
		/// </summary>
		private void InitialVolume_trackBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			InitialVolume = InitialVolume_trackBar.Value;
			SendInitialVolume();
		}

		private void InitialVolume_numericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			InitialVolume = (int)InitialVolume_numericUpDown.Value;
			SendInitialVolume();
		}

		private void SendInitialVolume()
		{
			DriverCommand command = new DriverCommand(0, "SET_INITIAL_VOLUME", "");
			command.AddStaticParameter("SCENE_ID", "INT", m_viewControl.CurrentSceneID.ToString());
			command.AddStaticParameter("INITIAL_SCENE_VOLUME", "INT", InitialVolume.ToString());
			m_agent.DataToDriverEx(command.Data);
		}

		private void CurrentVolume_trackBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CurrentVolume = CurrentVolume_trackBar.Value;
			SendCurrentVolume();		
		}

		private void CurrentVolume_numericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CurrentVolume = (int)CurrentVolume_numericUpDown.Value;
			SendCurrentVolume();
		}

		private void SendCurrentVolume()
		{
			DriverCommand command = new DriverCommand(0, "SET_CURRENT_VOLUME", "");
			command.AddStaticParameter("SCENE_ID", "INT", m_viewControl.CurrentSceneID.ToString());
			command.AddStaticParameter("CURRENT_SCENE_VOLUME", "INT", CurrentVolume.ToString());
			m_agent.DataToDriverEx(command.Data);
		}
		#endregion event handlers

		#region accessors
		//this is set to false when nothing is input, making everything "not enabled"
		public bool HasDiscreteVolume
		{
			get
			{
				return m_HasDiscreteVolume;
			}
			// Sets the flag before re-running the volume setters, whose self-assignments re-read
			// it: with initial volume 40, turning the flag off shows 0 and turning it on again
			// shows 40. Current volume controls are enabled only when the scene is also active.
			set
			{
				m_HasDiscreteVolume = value;
				DiscreteVolume_checkBox.Checked = value;
				InitialVolume = InitialVolume;
				CurrentVolume = CurrentVolume;
				InitialVolume_trackBar.Enabled = value;
				InitialVolume_numericUpDown.Enabled = value;
				CurrentVolume_trackBar.Enabled = value && IsActive;
				CurrentVolume_numericUpDown.Enabled = value && IsActive;
			}
		}

		/// <summary>
		/// Values outside 0..100 throw from the track bar and spin box; when discrete volume is off
		/// the controls show 0 but the value is still stored.
		/// </summary>
		public int InitialVolume
		{
			set
			{
				m_InitialVolume = value;
				if (m_HasDiscreteVolume)
				{
					InitialVolume_trackBar.Value = value;
					InitialVolume_numericUpDown.Value = value;
				}
				else
				{
					InitialVolume_trackBar.Value = 0;
					InitialVolume_numericUpDown.Value = 0;
				}
			}
			get
			{
				return m_InitialVolume;
			}
		}

		/// <summary>
		/// Displayed only when discrete volume is on and the scene is active; otherwise the
		/// controls read 0.
		/// </summary>
		public int CurrentVolume
		{
			set
			{
				m_CurrentVolume = value;
				if (m_HasDiscreteVolume && m_IsActive)
				{
					CurrentVolume_trackBar.Value = value;
					CurrentVolume_numericUpDown.Value = value;
				}
				else
				{
					CurrentVolume_trackBar.Value = 0;
					CurrentVolume_numericUpDown.Value = 0;
				}
			}
			get
			{
				return m_CurrentVolume;
			}
		}

		/// <summary>
		/// Re-applies CurrentVolume so its display follows the new state, then enables its controls
		/// only when discrete volume is also on.
		/// </summary>
		public bool IsActive
		{
			set
			{
				m_IsActive = value;
				CurrentVolume = CurrentVolume;
				CurrentVolume_trackBar.Enabled = m_HasDiscreteVolume && value;
				CurrentVolume_numericUpDown.Enabled = m_HasDiscreteVolume && value;
			}
			get
			{
				return m_IsActive;
			}
		}
		#endregion accessors
	}
}
