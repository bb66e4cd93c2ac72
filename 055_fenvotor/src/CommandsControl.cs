/*
 * A room-command picker for a designer: the user chooses a room from a drop-down and one of seven
 * actions, and the control turns that choice into a driver command for whoever listens to
 * CodeItemChanged. Every event handler ends by assigning currentButtonSelection, whose setter
 * stores the mode and then builds a DriverCommand. The command's description and static parameters
 * come from the drop-down and the two checked lists, and InformCodeItem publishes it. The room
 * lists are filled in the constructors after InitializeComponent from the rooms under C4System's
 * SystemRoot. The Load handler then selects delete-session so that an initial command is emitted.
 */
namespace fenvotor
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Quasario.Client;
	using Quasario.Designer.Interfaces;
	using Quasario.Common;
	using DriverCommand = Quasario.Common.Driver.DriverCommand;
	
	public class CommandsControl : System.Windows.Forms.UserControl, ICodeItemControl
	{
		/// <summary>
		/// Raised by InformCodeItem with the item type DriverCommand, the human-readable
		/// description and the command's Data string.
		/// </summary>
		public event CodeItemChangedEventHandler CodeItemChanged;

		// enum
		enum ButtonId
		{
			/// <summary>
			/// Each member selects one case in the currentButtonSelection setter, and so one kind
			/// of command.
			/// </summary>
			AddRoomsToSession,
			RemoveRoomsFromSession,
			DeleteRoomsSession,
			ShuffleOn, 
			ShuffleOff, 
			RepeatOn, 
			RepeatOff
		}

		// data
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only by the Driver constructor; the parameterless constructor leaves it null.
		/// </summary>
		private readonly Driver m_driver;
		private System.Windows.Forms.ComboBox comboBoxSelectedRoom;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButtonAddRoomsToSession;
		private System.Windows.Forms.RadioButton radioButtonRemoveRoomsFromSession;
		private System.Windows.Forms.CheckedListBox checkedListBoxAddRoomsToSession;
		private System.Windows.Forms.CheckedListBox checkedListBoxRemoveRoomsFromSession;
		private System.Windows.Forms.RadioButton radioButtonRepeatOn;
		private System.Windows.Forms.RadioButton radioButtonRepeatOff;
		private System.Windows.Forms.RadioButton radioButtonShuffleOn;
		private System.Windows.Forms.RadioButton radioButtonShuffleOff;
		private System.Windows.Forms.RadioButton radioButtonDeleteRoomsSelection;
		/// <summary>
		/// Backing field for currentButtonSelection. Writing this field directly emits nothing,
		/// whereas assigning the property always rebuilds and publishes a command.
		/// </summary>
		private ButtonId m_currentButtonSelection;

		// Selected Rooms To String
		private string
		GetCheckedRooms (CheckedListBox cbl)
		{
			// Joins the ToString text of checked items with ", ", for example checked "Kitchen"
			// and "Den" give "Kitchen, Den"; with nothing checked it returns "".
			string returnString = "";

			for (int i = 0; i < cbl.Items.Count; i++) 
			{
				// Only items in the Checked state count; Indeterminate items are skipped.
				CheckState checkState = cbl.GetItemCheckState(i);
				if (checkState == CheckState.Checked)
				{
					if (returnString == "")
						returnString += cbl.Items[i].ToString();
					else
						returnString += ", " + cbl.Items[i].ToString();
				}
			}

			return returnString;
		}

		private string 
		GetCheckedRoomsIds (CheckedListBox clb)
		{
			// Same walk as GetCheckedRooms but emits room IDs, for example IDs 12 and 15 give "12,
			// 15". The cast relies on the lists holding only Room objects, which
			// AddRoomsToCheckedBoxList guarantees.
			string IdString = "";

			for (int i = 0; i < clb.Items.Count; i++)
			{
				CheckState checkState = clb.GetItemCheckState(i);
				if (checkState == CheckState.Checked)
				{
					Room room = (Room) clb.Items[i];
					if (IdString == "")
						IdString += room.ID.ToString();							
					else
						IdString += ", " + room.ID.ToString();
				}
			}

			return IdString;
		}

		private string 
		GetSelectedRoomsId (ComboBox cb)
		{
			// With no room selected, for example when the system has no rooms, this returns "",
			// and ROOM_ID is sent as an empty string.
			if (cb.SelectedItem != null)
			{
				Room room = (Room) cb.SelectedItem;
				return room.ID.ToString();
			}
			return "";
		}

		// current button selection
		private ButtonId currentButtonSelection
		{
			get
			{
				return m_currentButtonSelection;
			}
			set
			{
				m_currentButtonSelection = value;

				// Each case reads the current state of the controls at the moment of assignment,
				// so the order in which handlers update checks and radios decides what the command
				// contains.
				switch (m_currentButtonSelection)
				{
					case ButtonId.AddRoomsToSession:
					{
						// For example, room "Living" with "Kitchen, Den" checked gives "Add rooms
						// 'Kitchen, Den' to Living session".
						string descriptionvar 
							= String.Format("Add rooms '" + GetCheckedRooms (checkedListBoxAddRoomsToSession) + "' to " 
							+ comboBoxSelectedRoom.Text + " session", new object[0]);
						
						DriverCommand commandvar = new DriverCommand(0, Driver.AddRoomsToSessionString, descriptionvar);
						
						// ROOM_ID is the drop-down room; ROOM_ID_LIST is the comma-separated IDs
						// checked in the add list.
						commandvar.AddStaticParameter("ROOM_ID", "INTEGER", GetSelectedRoomsId (comboBoxSelectedRoom) );
						commandvar.AddStaticParameter("ROOM_ID_LIST", "STRING", GetCheckedRoomsIds (checkedListBoxAddRoomsToSession) );

						InformCodeItem(commandvar, descriptionvar);
						break;
					}
					case ButtonId.RemoveRoomsFromSession:
					{
						string descriptionvar = 
							String.Format("Remove rooms '" + GetCheckedRooms (checkedListBoxRemoveRoomsFromSession) + "' from " + comboBoxSelectedRoom.Text + " session", new object[0]); 
						
						DriverCommand commandvar = new DriverCommand(1, Driver.RemoveRoomsFromSessionString, descriptionvar);
						 
						commandvar.AddStaticParameter("ROOM_ID", "INTEGER", GetSelectedRoomsId (comboBoxSelectedRoom) );
						commandvar.AddStaticParameter("ROOM_ID_LIST", "STRING", GetCheckedRoomsIds (checkedListBoxRemoveRoomsFromSession) );

						InformCodeItem(commandvar, descriptionvar);
						break;
					}
					case ButtonId.DeleteRoomsSession:
					{
						// Deleting needs only the drop-down room, so no list parameter is added.
						string descriptionvar = String.Format("Delete session from " + comboBoxSelectedRoom.Text, new object[0]);
						
						DriverCommand commandvar = new DriverCommand(2, Driver.DeleteRoomSessionString, descriptionvar);
						commandvar.AddStaticParameter("ROOM_ID", "INTEGER", GetSelectedRoomsId (comboBoxSelectedRoom) );

						InformCodeItem(commandvar, descriptionvar);
						break;
					}
					case ButtonId.ShuffleOn:
					{
						string descriptionvar = String.Format("Set Shuffle to ON for room " + comboBoxSelectedRoom.Text, new object[0]);
						
						DriverCommand commandvar = new DriverCommand(2, Driver.ShuffleString, descriptionvar);
						commandvar.AddStaticParameter ("ROOM_ID", "INTEGER", GetSelectedRoomsId (comboBoxSelectedRoom) );
						// Shuffle on and off share Driver.ShuffleString and differ only in SHUFFLE
						// being "1" or "0"; the repeat cases follow the same pattern with REPEAT.
						commandvar.AddStaticParameter("SHUFFLE", "INTEGER", "1" );

						InformCodeItem(commandvar, descriptionvar);
						break;
					}
					case ButtonId.ShuffleOff:
					{
						string descriptionvar = String.Format("Set Shuffle to OFF for room " + comboBoxSelectedRoom.Text, new object[0]);
						
						DriverCommand commandvar = new DriverCommand(2, Driver.ShuffleString, descriptionvar);
						commandvar.AddStaticParameter ("ROOM_ID", "INTEGER", GetSelectedRoomsId (comboBoxSelectedRoom) );
						commandvar.AddStaticParameter("SHUFFLE", "INTEGER", "0" );

						InformCodeItem(commandvar, descriptionvar);
						break;
					}
					case ButtonId.RepeatOn:
					{
						string descriptionvar = String.Format("Set Repeat to ON for room " + comboBoxSelectedRoom.Text, new object[0]);
						DriverCommand commandvar = new DriverCommand(2, Driver.RepeatString, descriptionvar);
						commandvar.AddStaticParameter ("ROOM_ID", "INTEGER", GetSelectedRoomsId (comboBoxSelectedRoom) );
						commandvar.AddStaticParameter("REPEAT",  "INTEGER", "1" );
						InformCodeItem(commandvar, descriptionvar);
						break;
					}
					case ButtonId.RepeatOff:
					{
						string descriptionvar = String.Format("Set Repeat to OFF for room " + comboBoxSelectedRoom.Text, new object[0]);
						
						DriverCommand commandvar = new DriverCommand(2, Driver.RepeatString, descriptionvar);
						commandvar.AddStaticParameter ("ROOM_ID", "INTEGER", GetSelectedRoomsId (comboBoxSelectedRoom) );
						commandvar.AddStaticParameter("REPEAT",  "INTEGER", "0" );

						InformCodeItem(commandvar, descriptionvar);
						break;
					}
					// A value outside the seven members is stored but produces no command.
					default:
						break;
				}
			}
		}

		// -------------------------------------------------------------------------------

		// for add rooms combo box
		private void AddRoomsToDropDown(ComboBox dropdown)
		{
			// Selecting index 0 raises SelectedIndexChanged, which emits a command while still
			// inside the constructor. No one can have subscribed yet, so InformCodeItem does
			// nothing. It does, however, set the field to DeleteRoomsSession, because the delete
			// radio starts checked.
			ArrayList rooms = C4System.Instance.ItemManager.GetRoomsInItem((SystemItem)C4System.Instance.SystemRoot);
		
			foreach (Room mRoom in rooms)
			{
				dropdown.Items.Add(mRoom);
			}

			if (dropdown.Items.Count > 0)
			{
				dropdown.SelectedIndex = 0;
			}
		}

		// for add/remove rooms to/from session
		private void AddRoomsToCheckedBoxList(CheckedListBox clb)
		{
			// Queries the rooms again for each list, so both checked lists show the same set of
			// rooms in the same order as the drop-down.
			ArrayList rooms = C4System.Instance.ItemManager.GetRoomsInItem((SystemItem)C4System.Instance.SystemRoot);
		
			foreach (Room mRoom in rooms)
			{
				clb.Items.Add(mRoom);
			}
		}

		public CommandsControl ()
		{
			InitializeComponent();
			// Assigned to the field rather than the property, so no command is built here.
			m_currentButtonSelection = ButtonId.DeleteRoomsSession;

			AddRoomsToDropDown(comboBoxSelectedRoom);											// fill drop down with what rooms exist
			AddRoomsToCheckedBoxList(checkedListBoxAddRoomsToSession);							// fill the drop down check list with rooms
			AddRoomsToCheckedBoxList(checkedListBoxRemoveRoomsFromSession);						// fill drop down check list with rooms
		}

		public CommandsControl (Driver driver)
		{
			InitializeComponent();
			// Here the field is set only indirectly: when rooms exist, the drop-down selection
			// sets it to DeleteRoomsSession; with no rooms, it keeps the enum default
			// AddRoomsToSession until Load runs.
			m_driver = driver;
			AddRoomsToDropDown(comboBoxSelectedRoom);											// fill drop down with what rooms exist
			AddRoomsToCheckedBoxList(checkedListBoxAddRoomsToSession);							// fill the drop down check list with rooms
			AddRoomsToCheckedBoxList(checkedListBoxRemoveRoomsFromSession);						// fill drop down check list with rooms
		}

		private void CommandsControl_Load(object sender, EventArgs e)
		{
			// Load runs after the host has had a chance to subscribe, so this is the first command
			// that can reach a listener.
			currentButtonSelection = ButtonId.DeleteRoomsSession;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// The delete radio is made Checked before its handlers are attached, so that initial check
		/// raises nothing. Both checked lists start disabled and are enabled only by their radio's
		/// CheckedChanged. CheckOnClick lets one click toggle an item.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxSelectedRoom = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.radioButtonAddRoomsToSession = new System.Windows.Forms.RadioButton();
			this.radioButtonRemoveRoomsFromSession = new System.Windows.Forms.RadioButton();
			this.checkedListBoxAddRoomsToSession = new System.Windows.Forms.CheckedListBox();
			this.checkedListBoxRemoveRoomsFromSession = new System.Windows.Forms.CheckedListBox();
			this.radioButtonDeleteRoomsSelection = new System.Windows.Forms.RadioButton();
			this.radioButtonRepeatOn = new System.Windows.Forms.RadioButton();
			this.radioButtonRepeatOff = new System.Windows.Forms.RadioButton();
			this.radioButtonShuffleOn = new System.Windows.Forms.RadioButton();
			this.radioButtonShuffleOff = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// comboBoxSelectedRoom
			// 
			this.comboBoxSelectedRoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSelectedRoom.Location = new System.Drawing.Point(152, 6);
			this.comboBoxSelectedRoom.Name = "comboBoxSelectedRoom";
			this.comboBoxSelectedRoom.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSelectedRoom.TabIndex = 0;
			this.comboBoxSelectedRoom.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectedRoom_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Selected Room:";
			// 
			// radioButtonAddRoomsToSession
			// 
			this.radioButtonAddRoomsToSession.Location = new System.Drawing.Point(32, 80);
			this.radioButtonAddRoomsToSession.Name = "radioButtonAddRoomsToSession";
			this.radioButtonAddRoomsToSession.Size = new System.Drawing.Size(152, 24);
			this.radioButtonAddRoomsToSession.TabIndex = 2;
			this.radioButtonAddRoomsToSession.Text = "Add Rooms";
			this.radioButtonAddRoomsToSession.Click += new System.EventHandler(this.radioButtonAddRoomsToSession_Click);
			this.radioButtonAddRoomsToSession.CheckedChanged += new System.EventHandler(this.radioButtonAddRoomsToSession_CheckedChanged);
			// 
			// radioButtonRemoveRoomsFromSession
			// 
			this.radioButtonRemoveRoomsFromSession.Location = new System.Drawing.Point(32, 192);
			this.radioButtonRemoveRoomsFromSession.Name = "radioButtonRemoveRoomsFromSession";
			this.radioButtonRemoveRoomsFromSession.Size = new System.Drawing.Size(176, 24);
			this.radioButtonRemoveRoomsFromSession.TabIndex = 3;
			this.radioButtonRemoveRoomsFromSession.Text = "Remove Rooms";
			this.radioButtonRemoveRoomsFromSession.Click += new System.EventHandler(this.radioButtonRemoveRoomsFromSession_Click);
			this.radioButtonRemoveRoomsFromSession.CheckedChanged += new System.EventHandler(this.radioButtonRemoveRoomsFromSession_CheckedChanged);
			// 
			// checkedListBoxAddRoomsToSession
			// 
			this.checkedListBoxAddRoomsToSession.CheckOnClick = true;
			this.checkedListBoxAddRoomsToSession.Enabled = false;
			this.checkedListBoxAddRoomsToSession.Location = new System.Drawing.Point(32, 112);
			this.checkedListBoxAddRoomsToSession.Name = "checkedListBoxAddRoomsToSession";
			this.checkedListBoxAddRoomsToSession.Size = new System.Drawing.Size(184, 64);
			this.checkedListBoxAddRoomsToSession.TabIndex = 4;
			this.checkedListBoxAddRoomsToSession.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxAddRoomsToSession_SelectedIndexChanged);
			this.checkedListBoxAddRoomsToSession.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxAddRoomsToSession_ItemCheck);
			// 
			// checkedListBoxRemoveRoomsFromSession
			// 
			this.checkedListBoxRemoveRoomsFromSession.CheckOnClick = true;
			this.checkedListBoxRemoveRoomsFromSession.Enabled = false;
			this.checkedListBoxRemoveRoomsFromSession.Location = new System.Drawing.Point(32, 224);
			this.checkedListBoxRemoveRoomsFromSession.Name = "checkedListBoxRemoveRoomsFromSession";
			this.checkedListBoxRemoveRoomsFromSession.Size = new System.Drawing.Size(184, 64);
			this.checkedListBoxRemoveRoomsFromSession.TabIndex = 5;
			this.checkedListBoxRemoveRoomsFromSession.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxRemoveRoomsFromSession_SelectedIndexChanged);
			this.checkedListBoxRemoveRoomsFromSession.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxRemoveRoomsFromSession_ItemCheck);
			// 
			// radioButtonDeleteRoomsSelection
			// 
			this.radioButtonDeleteRoomsSelection.Checked = true;
			this.radioButtonDeleteRoomsSelection.Location = new System.Drawing.Point(32, 40);
			this.radioButtonDeleteRoomsSelection.Name = "radioButtonDeleteRoomsSelection";
			this.radioButtonDeleteRoomsSelection.Size = new System.Drawing.Size(192, 24);
			this.radioButtonDeleteRoomsSelection.TabIndex = 6;
			this.radioButtonDeleteRoomsSelection.TabStop = true;
			this.radioButtonDeleteRoomsSelection.Text = "Delete Session";
			this.radioButtonDeleteRoomsSelection.Click += new System.EventHandler(this.radioButtonDeleteRoomsSelection_Click);
			this.radioButtonDeleteRoomsSelection.CheckedChanged += new System.EventHandler(this.radioButtonDeleteRoomsSelection_CheckedChanged);
			// 
			// radioButtonRepeatOn
			// 
			this.radioButtonRepeatOn.Location = new System.Drawing.Point(32, 304);
			this.radioButtonRepeatOn.Name = "radioButtonRepeatOn";
			this.radioButtonRepeatOn.Size = new System.Drawing.Size(104, 24);
			this.radioButtonRepeatOn.TabIndex = 7;
			this.radioButtonRepeatOn.Text = "Repeat On";
			this.radioButtonRepeatOn.CheckedChanged += new System.EventHandler(this.radioButtonRepeatOn_CheckedChanged);
			// 
			// radioButtonRepeatOff
			// 
			this.radioButtonRepeatOff.Location = new System.Drawing.Point(144, 304);
			this.radioButtonRepeatOff.Name = "radioButtonRepeatOff";
			this.radioButtonRepeatOff.Size = new System.Drawing.Size(104, 24);
			this.radioButtonRepeatOff.TabIndex = 8;
			this.radioButtonRepeatOff.Text = "Repeat Off";
			this.radioButtonRepeatOff.CheckedChanged += new System.EventHandler(this.radioButtonRepeatOff_CheckedChanged);
			// 
			// radioButtonShuffleOn
			// 
			this.radioButtonShuffleOn.Location = new System.Drawing.Point(32, 344);
			this.radioButtonShuffleOn.Name = "radioButtonShuffleOn";
			this.radioButtonShuffleOn.Size = new System.Drawing.Size(104, 24);
			this.radioButtonShuffleOn.TabIndex = 9;
			this.radioButtonShuffleOn.Text = "Shuffle On";
			this.radioButtonShuffleOn.CheckedChanged += new System.EventHandler(this.radioButtonShuffleOn_CheckedChanged);
			// 
			// radioButtonShuffleOff
			// 
			this.radioButtonShuffleOff.Location = new System.Drawing.Point(144, 344);
			this.radioButtonShuffleOff.Name = "radioButtonShuffleOff";
			this.radioButtonShuffleOff.Size = new System.Drawing.Size(104, 24);
			this.radioButtonShuffleOff.TabIndex = 10;
			this.radioButtonShuffleOff.Text = "Shuffle Off";
			this.radioButtonShuffleOff.CheckedChanged += new System.EventHandler(this.radioButtonShuffleOff_CheckedChanged);
			// 
			// CommandsControl
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.radioButtonShuffleOff);
			this.Controls.Add(this.radioButtonShuffleOn);
			this.Controls.Add(this.radioButtonRepeatOff);
			this.Controls.Add(this.radioButtonRepeatOn);
			this.Controls.Add(this.radioButtonDeleteRoomsSelection);
			this.Controls.Add(this.checkedListBoxRemoveRoomsFromSession);
			this.Controls.Add(this.checkedListBoxAddRoomsToSession);
			this.Controls.Add(this.radioButtonRemoveRoomsFromSession);
			this.Controls.Add(this.radioButtonAddRoomsToSession);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxSelectedRoom);
			this.Name = "CommandsControl";
			this.Size = new System.Drawing.Size(368, 472);
			this.Load += new System.EventHandler(this.CommandsControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		// ------------------------------------------------------------------------------

		private void InformCodeItem(DriverCommand command, string text)
		{
			// With no subscribers the command is dropped. Listeners receive command.Data, not the
			// DriverCommand object.
			if(CodeItemChanged != null)
			CodeItemChanged((CodeItemType)CodeItemType.DriverCommand, text, (string)command.Data);
		}

		/// <summary>
		/// The current mode is rebuilt for the newly selected room.
		/// </summary>
		private void comboBoxSelectedRoom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The three session radios are tested first; for repeat or shuffle, the current mode
			// is reassigned through the setter so that the new room's ID is picked up.
			if (radioButtonDeleteRoomsSelection.Checked)
			{
				currentButtonSelection = ButtonId.DeleteRoomsSession;
			}
			else if (radioButtonAddRoomsToSession.Checked)
			{
				currentButtonSelection = ButtonId.AddRoomsToSession;
			}
			else if (radioButtonRemoveRoomsFromSession.Checked)
			{
				currentButtonSelection = ButtonId.RemoveRoomsFromSession;
			}
			else
			{
				currentButtonSelection = m_currentButtonSelection;
			}
		}

		private void radioButtonDeleteRoomsSelection_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonDeleteRoomsSelection.Checked)
			{
				currentButtonSelection = ButtonId.DeleteRoomsSession;
			}
		}

		private void radioButtonDeleteRoomsSelection_Click(object sender, System.EventArgs e)
		{
			// Clicking an already-checked radio raises Click but not CheckedChanged, so this
			// re-emits the command. Clicking an unchecked one raises both, emitting twice.
			if (radioButtonDeleteRoomsSelection.Checked)
			{
				currentButtonSelection = ButtonId.DeleteRoomsSession;
			}
		}

		private void radioButtonAddRoomsToSession_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonAddRoomsToSession.Checked) 
			{
				currentButtonSelection = ButtonId.AddRoomsToSession;
				// The add list is usable only while its radio is checked; unchecking the radio
				// disables the list again.
				checkedListBoxAddRoomsToSession.Enabled = true;
			}
			else
			{
				checkedListBoxAddRoomsToSession.Enabled = false;
			}
		}

		private void radioButtonAddRoomsToSession_Click(object sender, System.EventArgs e)
		{
			if (radioButtonAddRoomsToSession.Checked)
			{
				currentButtonSelection = ButtonId.AddRoomsToSession;
			}
		}

		private void checkedListBoxAddRoomsToSession_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Setting Checked raises CheckedChanged if the radio was not already on, which emits
			// once; the explicit assignment then emits again with the same content.
			radioButtonAddRoomsToSession.Checked = true;
			currentButtonSelection = ButtonId.AddRoomsToSession;

		}

		/// <summary>
		/// ItemCheck is raised before the item's check state changes, so the command is built
		/// again once the change is made.
		/// </summary>
		private void checkedListBoxAddRoomsToSession_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Forcing the radio on keeps the mode matching the list being edited; any command its
			// CheckedChanged emits now still holds the old checks and is replaced by the deferred
			// call.
			radioButtonAddRoomsToSession.Checked = true;
			BeginInvoke(new MethodInvoker(delegate { currentButtonSelection = ButtonId.AddRoomsToSession; }));
		}

		private void radioButtonRemoveRoomsFromSession_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonRemoveRoomsFromSession.Checked)
			{
				currentButtonSelection = ButtonId.RemoveRoomsFromSession;
				checkedListBoxRemoveRoomsFromSession.Enabled = true;
			}
			else
			{
				checkedListBoxRemoveRoomsFromSession.Enabled = false;
			}
		}

		private void radioButtonRemoveRoomsFromSession_Click(object sender, System.EventArgs e)
		{
			if (radioButtonRemoveRoomsFromSession.Checked)
			{
				currentButtonSelection = ButtonId.RemoveRoomsFromSession;
			}
		}

		private void checkedListBoxRemoveRoomsFromSession_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			radioButtonRemoveRoomsFromSession.Checked = true;
			currentButtonSelection = ButtonId.RemoveRoomsFromSession;
		}

		private void checkedListBoxRemoveRoomsFromSession_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			radioButtonRemoveRoomsFromSession.Checked = true;
			// Deferred like the add list, because ItemCheck fires before the check state changes,
			// so the IDs are read after the change.
			BeginInvoke(new MethodInvoker(delegate { currentButtonSelection = ButtonId.RemoveRoomsFromSession; }));
		}

		/// <summary>
		/// The repeat and shuffle radios have no Click handler, so clicking one that is already
		/// checked emits nothing. They share a parent with the other radios, so checking one
		/// unchecks the rest.
		/// </summary>
		private void radioButtonRepeatOn_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonRepeatOn.Checked)
			{
				currentButtonSelection = ButtonId.RepeatOn;
			}
		}

		private void radioButtonRepeatOff_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonRepeatOff.Checked)
			{
				currentButtonSelection = ButtonId.RepeatOff;
			}
		}

		private void radioButtonShuffleOn_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonShuffleOn.Checked)
			{
				currentButtonSelection = ButtonId.ShuffleOn;
			}
		}

		private void radioButtonShuffleOff_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonShuffleOff.Checked)
			{
				currentButtonSelection = ButtonId.ShuffleOff;
			}
		}
	}
}
