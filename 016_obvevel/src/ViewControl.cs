/*
 * Shows the lights of the selected lighting scene and lets the user edit, execute and synchronize
 * it through the Agent. When the agent raises SelectedSceneChanged, OnSelectedSceneChanged saves
 * pending edits to the old scene, fetches the new one with GetScene, and has UpdateDisplay rebuild
 * the panel with one level or on/off control per light. Edits stay in those child controls until
 * SaveCurrentScene copies them into m_currentScene and sends ModifyScene. It does so only while
 * NeedsToSave is set. Saving is triggered on scene switch, visibility change, disposal, execution
 * and both sync buttons.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Quasario.Designer.Controls;
using Quasario.Client;

namespace obvevel
{
	public class ViewControl : System.Windows.Forms.UserControl
	{
		private const int MAX_NAME_LENGTH = 26;		//if bigger than this, then tooltip needs to be displayed

		private System.ComponentModel.Container components;

		#region Designer Controls
		private Quasario.Designer.Controls.GradientPanel	gradientPanel1;
		private Quasario.Designer.Controls.GradientPanel    m_subHeader;

		private System.Windows.Forms.Button					m_addLoadButton;
		private System.Windows.Forms.Button					m_executeOnButton;
		private System.Windows.Forms.Button					m_syncAllButton;
		private System.Windows.Forms.Button					m_syncThisButton;
		private System.Windows.Forms.FlowLayoutPanel		m_lightsPanel;
		
		private readonly Agent                               m_agent;
		/// <summary>
		/// Scene being shown. It is null until one is selected or when GetScene returns none, and
		/// UpdateDisplay disables every scene button while it is null.
		/// </summary>
		private LightingScene                                m_currentScene;
		private Button m_executeOffButton;
		#endregion

		#region Properties

		/// <summary>
		/// Gates SaveCurrentScene: unless this is set, edits in the light controls are dropped when
		/// the scene changes. It is reset after every save attempt.
		/// </summary>
		private bool m_needToSave = false;
		public bool NeedsToSave
		{
			get { return m_needToSave; }
			set { m_needToSave = value; }
		}
		#endregion	Properties

		#region Constructor(s) & Destructor

		public ViewControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Subscribes to scene selection on the agent and to system item removal; Dispose removes
		/// both.
		/// </summary>
		public ViewControl( Agent agent ) : this()
		{
			m_agent = agent;
			m_agent.SelectedSceneChanged += new SelectedSceneChangedHandler( OnSelectedSceneChanged );
			C4System.Instance.ItemRemoved += new ItemRemovedEventHandler( OnItemRemoved );
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Pending edits are saved before the subscriptions are removed, so closing the view
			// keeps them.
			SaveCurrentScene();
			m_agent.SelectedSceneChanged -= new SelectedSceneChangedHandler( OnSelectedSceneChanged );
			C4System.Instance.ItemRemoved -= new ItemRemovedEventHandler( OnItemRemoved );

			if ( disposing && components != null )
			{
				components.Dispose();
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
            this.gradientPanel1 = new Quasario.Designer.Controls.GradientPanel();
            this.m_subHeader = new Quasario.Designer.Controls.GradientPanel();
            this.m_executeOffButton = new System.Windows.Forms.Button();
            this.m_syncAllButton = new System.Windows.Forms.Button();
            this.m_syncThisButton = new System.Windows.Forms.Button();
            this.m_addLoadButton = new System.Windows.Forms.Button();
            this.m_executeOnButton = new System.Windows.Forms.Button();
            this.m_lightsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_subHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.gradientPanel1.HasBottomBorder = true;
            this.gradientPanel1.HasTopBorder = false;
            this.gradientPanel1.Location = new System.Drawing.Point(1, 1);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.PanelType = Quasario.Designer.Controls.GradientPanelType.NormalWithText;
            this.gradientPanel1.Size = new System.Drawing.Size(798, 23);
            this.gradientPanel1.TabIndex = 18;
            this.gradientPanel1.Text = "Lighting Scenes";
            // 
            // m_subHeader
            // 
            this.m_subHeader.Controls.Add(this.m_executeOffButton);
            this.m_subHeader.Controls.Add(this.m_syncAllButton);
            this.m_subHeader.Controls.Add(this.m_syncThisButton);
            this.m_subHeader.Controls.Add(this.m_addLoadButton);
            this.m_subHeader.Controls.Add(this.m_executeOnButton);
            this.m_subHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_subHeader.HasBottomBorder = true;
            this.m_subHeader.HasTopBorder = false;
            this.m_subHeader.Location = new System.Drawing.Point(1, 24);
            this.m_subHeader.Name = "m_subHeader";
            this.m_subHeader.PanelType = Quasario.Designer.Controls.GradientPanelType.SubHeader;
            this.m_subHeader.Size = new System.Drawing.Size(798, 23);
            this.m_subHeader.TabIndex = 19;
            // 
            // m_executeOffButton
            // 
            this.m_executeOffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_executeOffButton.BackColor = System.Drawing.Color.White;
            this.m_executeOffButton.Enabled = false;
            this.m_executeOffButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_executeOffButton.Location = new System.Drawing.Point(392, 1);
            this.m_executeOffButton.Name = "m_executeOffButton";
            this.m_executeOffButton.Size = new System.Drawing.Size(118, 21);
            this.m_executeOffButton.TabIndex = 6;
            this.m_executeOffButton.Text = "Execute Off Scene";
            this.m_executeOffButton.UseVisualStyleBackColor = false;
            this.m_executeOffButton.Click += new System.EventHandler(this.m_executeOffButton_Click);
            // 
            // m_syncAllButton
            // 
            this.m_syncAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_syncAllButton.BackColor = System.Drawing.Color.White;
            this.m_syncAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_syncAllButton.Location = new System.Drawing.Point(677, 1);
            this.m_syncAllButton.Name = "m_syncAllButton";
            this.m_syncAllButton.Size = new System.Drawing.Size(118, 21);
            this.m_syncAllButton.TabIndex = 5;
            this.m_syncAllButton.Text = "Sync All Scenes";
            this.m_syncAllButton.UseVisualStyleBackColor = false;
            this.m_syncAllButton.Click += new System.EventHandler(this.m_syncAllButton_Click);
            // 
            // m_syncThisButton
            // 
            this.m_syncThisButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_syncThisButton.BackColor = System.Drawing.Color.White;
            this.m_syncThisButton.Enabled = false;
            this.m_syncThisButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_syncThisButton.Location = new System.Drawing.Point(553, 1);
            this.m_syncThisButton.Name = "m_syncThisButton";
            this.m_syncThisButton.Size = new System.Drawing.Size(118, 21);
            this.m_syncThisButton.TabIndex = 4;
            this.m_syncThisButton.Text = "Sync This Scene";
            this.m_syncThisButton.UseVisualStyleBackColor = false;
            this.m_syncThisButton.Click += new System.EventHandler(this.m_syncThisButton_Click);
            // 
            // m_addLoadButton
            // 
            this.m_addLoadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_addLoadButton.BackColor = System.Drawing.Color.White;
            this.m_addLoadButton.Enabled = false;
            this.m_addLoadButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_addLoadButton.Location = new System.Drawing.Point(144, 1);
            this.m_addLoadButton.Name = "m_addLoadButton";
            this.m_addLoadButton.Size = new System.Drawing.Size(118, 21);
            this.m_addLoadButton.TabIndex = 1;
            this.m_addLoadButton.Text = "Add/Remove Load...";
            this.m_addLoadButton.UseVisualStyleBackColor = false;
            this.m_addLoadButton.Click += new System.EventHandler(this.m_addLoadButton_Click);
            // 
            // m_executeOnButton
            // 
            this.m_executeOnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_executeOnButton.BackColor = System.Drawing.Color.White;
            this.m_executeOnButton.Enabled = false;
            this.m_executeOnButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_executeOnButton.Location = new System.Drawing.Point(268, 1);
            this.m_executeOnButton.Name = "m_executeOnButton";
            this.m_executeOnButton.Size = new System.Drawing.Size(118, 21);
            this.m_executeOnButton.TabIndex = 3;
            this.m_executeOnButton.Text = "Execute On Scene";
            this.m_executeOnButton.UseVisualStyleBackColor = false;
            this.m_executeOnButton.Click += new System.EventHandler(this.m_executeButton_Click);
            // 
            // m_lightsPanel
            // 
            this.m_lightsPanel.AutoScroll = true;
            this.m_lightsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lightsPanel.Location = new System.Drawing.Point(1, 47);
            this.m_lightsPanel.Name = "m_lightsPanel";
            this.m_lightsPanel.Padding = new System.Windows.Forms.Padding(3);
            this.m_lightsPanel.Size = new System.Drawing.Size(798, 519);
            this.m_lightsPanel.TabIndex = 20;
            // 
            // ViewControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_lightsPanel);
            this.Controls.Add(this.m_subHeader);
            this.Controls.Add(this.gradientPanel1);
            this.Name = "ViewControl";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(800, 567);
            this.VisibleChanged += new System.EventHandler(this.ViewControl_VisibleChanged);
            this.m_subHeader.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion	//Constructor(s) & Destructor

		#region Private Helper Methods

		private delegate void VoidInvoker();

		private void UpdateDisplay()
		{
			// A call from another thread is re-posted to the UI thread with BeginInvoke and
			// returns at once. No re-posting happens when the handle is not yet created or the
			// control is being disposed.
			if ( InvokeRequired && IsHandleCreated && !Disposing && !IsDisposed )
			{
				BeginInvoke( new VoidInvoker( UpdateDisplay ) );
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			if( m_currentScene == null )
			{
				m_subHeader.Text = "";
				m_addLoadButton.Enabled = false;
				m_executeOnButton.Enabled = false;
				m_executeOffButton.Enabled = false;				
				m_syncThisButton.Enabled = false;
			}
			else
			{
				m_subHeader.Text = m_currentScene.Name;
				m_addLoadButton.Enabled = true;
				m_executeOnButton.Enabled = true;
				m_executeOffButton.Enabled = true;
				m_syncThisButton.Enabled = true;
			}

			// The panel is hidden while its children are replaced and shown again at the end.
			m_lightsPanel.Visible = false;

			// The children are copied into an ArrayList first, because disposing a child removes
			// it from m_lightsPanel.Controls, which would change the collection during the loop.
			// Each remove handler is unhooked before disposal.
			foreach ( Control control in new ArrayList( m_lightsPanel.Controls ) )
			{
				LightLevelControl light = control as LightLevelControl;
				LightOnOffControl onOff = control as LightOnOffControl;
				if ( light != null )
				{
					light.RemoveLoadEvent -= new RemoveLoadHandler( OnRemoveLoadEvent );
				}
				else if ( onOff != null )
				{
					onOff.RemoveLoadEvent -= new RemoveLoadHandler( OnRemoveLoadEvent );
				}
				control.Dispose();
			}
			m_lightsPanel.Controls.Clear();

			if ( m_currentScene != null )
			{
				// A light whose Device is null gets no control. If set_level parses as true, the
				// light gets a level control seeded with ramp level, rate and time type. Anything
				// else, including missing or unparsable text, gives an on/off control that is on
				// when RampLevel is above 0.
				foreach( LightLoad light in m_currentScene.Lights )
				{
					if ( light.Device != null )
					{
						bool hasLevel = false;
						if ( bool.TryParse( light.Device.GetCapability( "set_level" ), out hasLevel ) && hasLevel != false )
						{
							LightLevelControl levelControl = new LightLevelControl( this, light.Device );
							levelControl.RemoveLoadEvent += new RemoveLoadHandler( OnRemoveLoadEvent );
							levelControl.ramplevel = light.RampLevel;
							levelControl.ramprate = light.RampRate;
							levelControl.TimeType = (int)light.TimeType;
							levelControl.PopulateControls();
							m_lightsPanel.Controls.Add( levelControl );
						}
						else
						{
							LightOnOffControl onOffControl = new LightOnOffControl( this, light.Device );
							onOffControl.RemoveLoadEvent += new RemoveLoadHandler( OnRemoveLoadEvent );
							onOffControl.SetState( light.RampLevel > 0 );
							m_lightsPanel.Controls.Add( onOffControl );
						}
					}
				}
			}

			m_lightsPanel.Visible = true;
			Cursor.Current = Cursors.Default;
		}

		public void OnSelectedSceneChanged( int id )
		{
			// Ids of 0 or below are ignored, leaving the current scene shown. The old scene is
			// saved before being replaced, since its edits exist only in controls that
			// UpdateDisplay is about to dispose.
			if ( id > 0 )
			{
				SaveCurrentScene();
				m_currentScene = m_agent.GetScene( id );
				UpdateDisplay();
			}
		}

		private void SaveCurrentScene()
		{
			if ( m_currentScene != null )
			{
				if ( NeedsToSave )
				{
					// Each child control is matched to its load by device ID. A level control
					// copies back level, rate and time type, and an on/off control writes 100 when
					// checked and 0 otherwise. Controls with no matching load are skipped.
					foreach ( Control control in m_lightsPanel.Controls )
					{
						LightLevelControl llc = control as LightLevelControl;
						if ( llc != null )
						{
							LightLoad light = m_currentScene.Lights.Find(
								delegate( LightLoad l )
								{
									return l.Device != null && l.Device.ID == llc.m_deviceID;
								}
								);
							if ( light != null )
							{
								light.RampLevel = llc.ramplevel;
								light.RampRate = llc.ramprate;
								light.TimeType = (TimeType)llc.TimeType;
							}
						}
						else
						{
							LightOnOffControl loc = control as LightOnOffControl;
							if ( loc != null )
							{
								LightLoad light = m_currentScene.Lights.Find(
									delegate( LightLoad l )
									{
										return l.Device != null && l.Device.ID == loc.m_deviceID;
									}
									);
								if ( light != null )
								{
									light.RampLevel = loc.On.Checked ? 100 : 0;
								}
							}
						}
					}
					// Sends the whole scene; ModifyScene also raises the agent's SceneListChanged.
					m_agent.ModifyScene( m_currentScene.SceneId, m_currentScene );
				}
			}

			NeedsToSave = false;
		}

		private void m_addLoadButton_Click( object sender, System.EventArgs e )
		{
			if ( m_currentScene != null )
			{
				BrowseSystemItemsForm dlg = new Quasario.Designer.Controls.BrowseSystemItemsForm();
				dlg.Description = "Check the devices you would like in the scene.";
				dlg.DeviceTypes = new string[] {@"light.c4i", @"outlet_light.c4i"};
				ArrayList checkedItems = new ArrayList();
				foreach( LightLoad light in m_currentScene.Lights )
				{
					checkedItems.Add( light.Device );
				}
				dlg.CheckedItems = checkedItems;
				if ( dlg.ShowDialog() == DialogResult.OK )
				{
					// After OK, loads whose device was unchecked are dropped and each newly
					// checked device gets a new load. A device without a true set_level capability
					// gets RampRate 0.
					m_currentScene.Lights.RemoveAll(
						delegate( LightLoad light )
						{
							return ( !dlg.CheckedItems.Contains( light.Device ) );
						}
						);
					foreach ( Device device in dlg.CheckedItems )
					{
						if ( m_currentScene.Lights.Find(
							delegate( LightLoad light )
							{
								return light.Device == device;
							}
							) == null )
						{
							LightLoad load = new LightLoad();
							load.Device = device;
							bool hasLevel = false;
							if ( !bool.TryParse( load.Device.GetCapability( "set_level" ), out hasLevel ) || !hasLevel )
							{
								load.RampRate = 0;
							}
							m_currentScene.Lights.Add( load );
						}
					}
					// NeedsToSave is set before re-selecting the same id so that
					// OnSelectedSceneChanged saves the edited list with ModifyScene, then reloads
					// the scene from the driver and rebuilds the panel. Without it, the added and
					// removed loads would be lost on reload.
					NeedsToSave = true;
					OnSelectedSceneChanged( m_currentScene.SceneId );
				}
				dlg.Dispose();
			}
			else
			{
				string msg = "Select a scene to add/remove loads.";
				MessageBox.Show( this, msg, "Select Scene", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
		}

		private void OnRemoveLoadEvent( object item, int deviceID )
		{
			// Removes the load with this device ID if there is one, then always saves and redraws,
			// so a save is sent even when no load matched.
			LightLoad light = m_currentScene.Lights.Find(
				delegate( LightLoad l )
				{
					return l.Device != null && l.Device.ID == deviceID;
				}
				);
			if ( light != null )
			{
				m_currentScene.Lights.Remove( light );
			}
			NeedsToSave = true;
			SaveCurrentScene();
			UpdateDisplay();
		}

		private void OnItemRemoved( SystemItem item )
		{
			// Any removed system item is treated as a possible load, and its ID is passed on as a
			// device ID.
			if ( m_currentScene != null )
			{
				OnRemoveLoadEvent( null, item.ID );
			}
		}

		private void m_executeButton_Click( object sender, System.EventArgs e )
		{
			executeScene( true );
		}

		private void m_executeOffButton_Click(object sender, EventArgs e)
		{
			executeScene( false );
		}

		private void executeScene( bool isOnScene )
		{
			// Pending edits are saved first, so the driver runs the scene as it is currently
			// shown.
			SaveCurrentScene();
			if ( m_currentScene != null )
			{
				if ( isOnScene )
					m_agent.ExecuteScene( m_currentScene.SceneId );
				else
					m_agent.ExecuteOffScene( m_currentScene.SceneId );
				
				string onOffStr = isOnScene ? " - ON" : " - OFF";
				string msgString = "The \"" + m_currentScene.Name + onOffStr +"\" scene is executed";
				MessageBox.Show( this, msgString, "Execute Lighting Scene", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			else
			{
				string msgString = "Please select a scene first!";
				MessageBox.Show( this, msgString, "Select Scene", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
		}

		private void m_syncThisButton_Click( object sender, System.EventArgs e )
		{
			// Forces a ModifyScene even when nothing was edited.
			NeedsToSave = true;
			SaveCurrentScene();
		}

		private void m_syncAllButton_Click( object sender, System.EventArgs e )
		{
			// Pending edits are sent before the agent is asked to synchronize all scenes.
			if ( NeedsToSave )
			{
				SaveCurrentScene();
			}
			m_agent.SynchronizeScenes();
		}

		public void AddToolTip( string NameString, GradientPanel NameGPanel )
		{
			ToolTip tt1 = new ToolTip();
			// Only names longer than MAX_NAME_LENGTH get a tooltip; for example, a 27-character
			// name gets one and a 26-character name does not.
			if ( NameString.Length > MAX_NAME_LENGTH )
			{
				tt1.SetToolTip( NameGPanel, NameString.ToString() );
			}
		}

		#endregion Private Helper Methods
		
		private void ViewControl_VisibleChanged( object sender, EventArgs e )
		{
			// Saves on every visibility change, both when the view is shown and when it is hidden.
			SaveCurrentScene();
		}
	}
}
