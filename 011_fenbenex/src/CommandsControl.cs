#region Using directives

using System;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Quasario.Designer.Interfaces;
using Quasario.Common;
using Quasario.Common.Driver;
using Quasario.Client;

#endregion

namespace fenbenex
{
	public partial class CommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{

		private const string c_LastSelectedRoomStr = "Last Selected Room";
		private const int	 c_LastSelectedRoomID = 0;

		// "Activate" || "Deactivate" || "Toggle"
		private enum SceneCommands 
		{
			ACTIVATE_SCENE, 
			DEACTIVATE_SCENE, 
			TOGGLE_SCENE, 
		};

		public event CodeItemChangedEventHandler CodeItemChanged;

		private System.ComponentModel.Container components = null;

		// Set the constructor for this control
		public CommandsControl(Agent agent) : base()
		{
			m_DefaultRoomSpecifier = new RoomSpecifier(c_LastSelectedRoomID, c_LastSelectedRoomStr);
			InitializeComponent();

			m_agent = agent;       // Save the Agent interface pointer for later use
			// Register a callback for the event ItemsChanged
			m_agent.ItemsChanged += new NavlistItemsChanged(ItemsChanged);
		}

		// override the dispose in order to remove our event interests
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// Unregister the callback for the event ItemsChanged
				m_agent.ItemsChanged -= new NavlistItemsChanged(ItemsChanged);
  
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
  
		// UpdateDisplay - notifies the container the command has changed, typically
		// because of a user action.
		private void UpdateDisplay()
		{
			// Events fired while Load is still building the list and room box arrive before
			// m_AllInitialized is set, so they are ignored here.
			if (m_list.SelectedItems.Count > 0 && m_AllInitialized)
			{
				// get the device ID of the item we're manipulating
				ListViewItem selectedItem = m_list.SelectedItems[0];
				short  selectedListIndex = Convert.ToInt16(selectedItem.Tag);
				string	commandStr = "";
				// FillRoomList always puts m_DefaultRoomSpecifier first, so once Load has run the
				// selection is a RoomSpecifier rather than the designer's plain string.
				RoomSpecifier specifiedRoom = RoomList_comboBox.SelectedItem as RoomSpecifier;

				// The command name is the enum member name, e.g. "ACTIVATE_SCENE" or
				// "TOGGLE_SCENE".
				DriverCommand roomCommand = new DriverCommand(0, m_CurrentCommand.ToString(), "");
				roomCommand.OwnerId	  = selectedListIndex;
				roomCommand.OwnerType = "agent";

				NavigationControl.NavListItem i = new NavigationControl.NavListItem(selectedItem.Text, selectedListIndex);
				// set up the SCENE_ID parameter
				roomCommand.AddStaticParameter("SCENE_ID", "INT", i.SceneID.ToString());
				// Room that a followers are based on 
				roomCommand.AddStaticParameter("START_ROOM", "INT", specifiedRoom.RoomDeviceID.ToString());

				switch ( m_CurrentCommand )  // "Activate" || "Deactivate" || "Toggle"
				{
					case SceneCommands.ACTIVATE_SCENE :
						commandStr = "Activate";
						RoomListEnabled = true;
						break;

					case SceneCommands.DEACTIVATE_SCENE :
						commandStr = "Deactivate";
						RoomListEnabled = false;
						break;

					case SceneCommands.TOGGLE_SCENE:
						commandStr = "Toggle";
						RoomListEnabled = true;
						break;
				}

				// E.g. "Deactivate scene 'Movie'"; Activate and Toggle then append " based on "
				// and the room's ToString text.
				commandStr += String.Format(" scene '{0}'", i.Text);

				if (m_CurrentCommand == SceneCommands.ACTIVATE_SCENE || m_CurrentCommand == SceneCommands.TOGGLE_SCENE)
				{
					commandStr += " based on ";

					commandStr += specifiedRoom.ToString();
				}

				if (CodeItemChanged != null)
					CodeItemChanged(CodeItemType.Agent, commandStr, roomCommand.Data);
			}
		}

		// CommandsControl_Load - once we know the current command, we should determine which
		// items in our list we can apply this command to. 
		public void CommandsControl_Load(object sender, EventArgs e)
		{
			// At this point the box holds only the designer's string; UpdateDisplay is skipped
			// because m_AllInitialized is still false.
			RoomList_comboBox.SelectedIndex = 0;

			// Set up the Control
			SetupCommands();

			m_AllInitialized = true;

			UpdateDisplay();
		}

		// filter through the ListView and look for scenes to add to the ListView
		private void SetupCommands()
		{
			m_agent.BuildList(m_list);

			if (m_list.Items.Count > 0)
			{
				ControlsEnabled = true;
				CheckRightRadioButton();
				// Selecting raises SelectedIndexChanged, which refills the rooms; FillRoomList is
				// still called below so the empty-list case gets the default room too.
				m_list.Items[0].Selected = true;
			}
			else
			{
				// nothing to do here, so just disable it
				ControlsEnabled = false;
				// With no scenes UpdateDisplay returns early, so nothing re-enables the room list.
				RoomListEnabled = false;
			}

			FillRoomList();
		}

		// fills out the Room list based on the current selected Scene (must update when it changes)
		private void FillRoomList()
		{
			RoomList_comboBox.Items.Clear();
			// The default room is always item 0, which keeps the reset to index 0 below valid.
			RoomList_comboBox.Items.Add(m_DefaultRoomSpecifier);

			if (m_list.Items.Count > 0 && m_list.SelectedItems.Count > 0)
			{
				// get the device ID of the item we're manipulating
				ListViewItem selectedItem = m_list.SelectedItems[0];
				short  sceneId = Convert.ToInt16(selectedItem.Tag);
		
				string sceneListString = m_agent.SceneListString;

				// An empty scene list leaves only the default room.
				if (sceneListString != "")
				{
					XmlDocument xml = new XmlDocument();		
					xml.LoadXml(sceneListString);

					// find the room xml list per-scene
					XmlNode scenesList = xml.SelectSingleNode("//scenes");
					foreach (XmlNode currentScene in scenesList)
					{
						// find the scene ID
						XmlNode thisSceneID = currentScene.SelectSingleNode("sceneid");

						// if this is the scene who's rooms were are looking for
						if (thisSceneID != null && int.Parse(thisSceneID.InnerText) == sceneId)
						{
							XmlNode roomList = currentScene.SelectSingleNode("rooms");

							// if you can't find any rooms, we should stop looking
							if (roomList == null)
								break;

							// iterate through each room to get the name and id
							foreach (XmlNode room in roomList)
							{
								XmlNode roomIDNode = room.SelectSingleNode("deviceid");
								if (roomIDNode != null)
								{
									int deviceId = int.Parse(roomIDNode.InnerXml);

									// get the room
									Quasario.Client.Room r = C4System.Instance.ItemManager.RoomFromID(deviceId);
									// Rooms the item manager cannot resolve are left out.
									if (r != null)
									{
										RoomSpecifier specifier = new RoomSpecifier(deviceId, r.Name);
										RoomList_comboBox.Items.Add(specifier);
									}
								}
							}

							// Only the first scene with a matching ID is used.
							break;  // this scene is done, stop looking
						}
					}
				}
			}
			
			// Every refill resets the choice to the default room and raises SelectedValueChanged.
			RoomList_comboBox.SelectedIndex = 0;
		}

		private void CheckRightRadioButton()
		{
			radioButtonActivateScene.Checked   = ( m_CurrentCommand == SceneCommands.ACTIVATE_SCENE );
			radioButtonDeactivateScene.Checked = ( m_CurrentCommand == SceneCommands.DEACTIVATE_SCENE );
			ToggleScene_radioButton.Checked    = ( m_CurrentCommand == SceneCommands.TOGGLE_SCENE);
		}

		#region Enabling The Controls
		private bool ControlsEnabled
		{
			set
			{
				// command boxes
				radioButtonActivateScene.Enabled   = value;
				radioButtonDeactivateScene.Enabled = value;
				ToggleScene_radioButton.Enabled = value;
				m_list.Enabled = value;
			}
		}

		private bool RoomListEnabled
		{
			get { return RoomList_comboBox.Enabled;  }
			set 
			{
				RoomBase_label.Enabled = value;
				RoomList_comboBox.Enabled = value;
			}
		}

		#endregion

		#region Handle User Events

		// the list may have changed because of a setup event
		private void ItemsChanged()
		{
			// list is dead, long live the list!
			SetupCommands();
			UpdateDisplay();
		}

		// the item selected in the list changed
		private void m_list_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FillRoomList();

			// Update the UI for the change
			UpdateDisplay();
		}
		#endregion

		private void CommandsControl_DockChanged(object sender, System.EventArgs e)
		{
			if (this.Dock != DockStyle.Fill)
			{
				this.Dock = DockStyle.Fill;
			}
		}

		private void CommandRadioButton_click(object sender, System.EventArgs e)
		{
			RadioButton b = sender as RadioButton;
			// The Tag strings must match the designer's; any other Tag leaves the command
			// unchanged.
			switch (b.Tag.ToString())
			{
				case "ACTIVATE":
					m_CurrentCommand = SceneCommands.ACTIVATE_SCENE;
					break;
				case "DEACTIVATE":
					m_CurrentCommand = SceneCommands.DEACTIVATE_SCENE;
					break;
				case "TOGGLE":
					m_CurrentCommand = SceneCommands.TOGGLE_SCENE;
					break;
			}		
	
			UpdateDisplay();
		}

		private void RoomList_comboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			UpdateDisplay();
		}
	}
}
